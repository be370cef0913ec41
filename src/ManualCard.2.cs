using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using MobbexSDK.cards;
using MobbexSDK;
using static MobbexSDK.MPOS.MposAPI;
using System.Windows.Forms.VisualStyles;

namespace Zalmerel
{
    public partial class ManualCard : Form
    {
        /// <summary>
        /// Holds the last successful installment response so the payment request can send it back
        /// with the chosen installment.
        /// </summary>
        private Dictionary<string, object> cardInformation;
        private MposAPI mposApi;

        public ManualCard(MposAPI mposApi)
        {
            InitializeComponent();
            this.mposApi = mposApi;
        }

        /// <summary>
        /// Write-only; safe to set from a non-UI thread because it marshals onto the button's
        /// thread when needed.
        /// </summary>
        public bool ActivarBotonCuotas
        {
            set
            {
                bool enable = (bool)value;
                if (btcontinuar.InvokeRequired)
                {
                    btcontinuar.Invoke(new MethodInvoker(delegate
                    {
                        btcontinuar.Enabled = enable;
                    }));
                }
                else
                {
                    btcontinuar.Enabled = enable;
                }
            }
        }

        /// <summary>
        /// A failed response shows its message and disables the continue button, leaving any
        /// previously listed installments in the box.
        /// </summary>
        public void paymentDataReturn(bool result, Dictionary<string, object> data)
        {
            if(!result)
            {
                MessageBox.Show((string)data["message"], "Error al procesar la operación", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                ActivarBotonCuotas = false;
                return;
            }
            this.cardInformation = data;
            // Expects "installments" to hold a "list" of entries with an int "index" and a string
            // "description"; a missing key or other type throws.
            var installmentsData = (Dictionary<string, object>)data["installments"];
            var installmentsList = (List<Dictionary<string, object>>)installmentsData["list"];
            // Cleared first so a repeated response replaces the options instead of appending
            // duplicates.
            cbCuotas.Items.Clear();
            foreach (var installment in installmentsList)
            {
                var installmentInfo = new KeyValuePair<int, string>((int)installment["index"], (string)installment["description"]);
                this.cbCuotas.Items.Add(installmentInfo);
            }
            this.ActivarBotonCuotas = true;
            lbTarjeta.ForeColor = Color.Blue;
            lbTarjeta.Text = (string)installmentsData["method"] + " $" + new Price(((float)data["total"])).ToString();
            // Every dot in the label becomes a comma, including any inside the method name, not
            // only the decimal separator.
            lbTarjeta.Text = lbTarjeta.Text.Replace(".", ",");
            this.Show();
        }

        private void ManualCard_Enter(object sender, EventArgs e)
        {

        }

        private void lbTarjeta_Click(object sender, EventArgs e)
        {

        }

        private void ManualCard_Load(object sender, EventArgs e)
        {
        }

        private void txCuotas_TextChanged(object sender, EventArgs e)
        {
        }

        private void btcontinuar_Click(object sender, EventArgs e)
        {
            if(cbCuotas.SelectedItem == null)
            {
                MessageBox.Show("Debe seleccionar una cantidad de cuotas para continuar", "Cuotas no seleccionadas", MessageBoxButtons.OK);
                return;
            }
            // The key is the installment "index" stored when the list was filled.
            var installmentCode = ((KeyValuePair<int, string>)cbCuotas.SelectedItem).Key;
            Console.WriteLine("Installment Exits? " + installmentCode.ToString());
            // If the installment check fails nothing happens and the form stays open with no
            // message.
            if(mposApi.HasInstallment(installmentCode, false))
            {
                Dictionary<string, object> data = new Dictionary<string, object>();
                data.Add("installment", installmentCode);
                data.Add("cardInformation", this.cardInformation);
                mposApi.ExecutePayment(data);
                // Hidden, not closed, so the same instance can be shown again by the next
                // installment response.
                this.Hide();
            }
        }
    }
}
