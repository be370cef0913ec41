using System;
using System.Collections.Generic;
using System.Windows.Forms;
using MobbexSDK.cards;
using static MobbexSDK.MPOS.MposAPI;

namespace Zalmerel
{
    public partial class CVV : Form
    {
        public CVV()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Shows the card method and number; on failure only the message is shown and the label
        /// keeps its previous text.
        /// </summary>
        public void setCardInformation(bool result, Dictionary<string, object> data)
        {
            if (!result)
            {
                MessageBox.Show((string)data["message"], "Error al procesar la operación", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return;
            }
            var installmentData = ((Dictionary<string, object>)data["installments"]);
            // Throws if "card" or its "number" is missing or null.
            var number = ((Dictionary<string, object>)data["card"])["number"].ToString();
            lblTarjeta.Text = installmentData["method"] + ": " + number;
        }

        private void CVV_Load(object sender, EventArgs e)
        {

        }
    }
}
