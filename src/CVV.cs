/*
 * Collects a card security code in a borderless dialog. On load it asks the Zalmerel connector for
 * installment data for the intent token and card prefix, passing this form to an APIListener. It
 * then blocks the UI thread on eventCont until setCardInformation signals it. That callback either
 * closes the form on failure or sets the required code length, card label and text box limit.
 * Confirm stores the typed code in security only when its length matches, while cancel and failure
 * leave security null. Credentials are read when the form loads, so set them before showing it.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Runtime.CompilerServices;
using ZalmerelSDK;
using System.Windows.Forms;

namespace Zalmerel
{
    public partial class CVV : Form
    {
        private String apiKey = null;
        private String sessionToken = null;
        private String zalmerelEntity = null;
        private String deviceGuid = null;
        private String intent_token = null;
        private String bin = null;
        /// <summary>
        /// Starts unsignaled and is never reset, so it pairs the single wait in CVV_Load with one
        /// setCardInformation call.
        /// </summary>
        private ManualResetEvent eventCont = new ManualResetEvent(false);
        private Boolean cvvOK = false;
        /// <summary>
        /// Stays 0 until setCardInformation fills it from the card product data.
        /// </summary>
        private int cvvLength = 0;
        /// <summary>
        /// Holds the dialog's result: the confirmed code, or null after cancel or a failed lookup.
        /// </summary>
        public String security = null;

        public CVV(String intent_token, String bin)
        {
            this.intent_token = intent_token;
            this.bin = bin;
            InitializeComponent();
        }

        public void setAPIKEY(String key)
        {
            this.apiKey = key;
        }

        public void setSessionToken(String token, String entity, String device_ID)
        {
            this.sessionToken = token;
            this.zalmerelEntity = entity;
            this.deviceGuid = device_ID;
        }

        private void getCardInformation()
        {
            ZalmerelAPIConnector con = new ZalmerelAPIConnector(new APIListener(this));
            setCredentialsInAPI(con);

            con.getInstallments(this.intent_token, this.bin, false);
        }

        public void setCardInformation(bool result, Dictionary<String, dynamic> data)
        {
            // Signals first because the UI thread sits in WaitOne. If a callback on another thread
            // called Invoke through the helpers below before releasing it, both threads would wait
            // on each other forever.
            eventCont.Set();
            if (!result)
            {
                this.security = null;
                closeForm();
                return;
            }

            // Required code length, read from data.source.card.product.code.length in the
            // response.
            cvvLength = data["data"]["source"]["card"]["product"]["code"]["length"];
            changeCardLabel(" " + data["data"]["source"]["card"]["product"]["name"].ToString() + " - " + data["data"]["source"]["card"]["issuer"]["name"].ToString());
            changeCVVDigits("(" + this.cvvLength.ToString() + " dígitos)");
            changeMaxLengthCVV(this.cvvLength);
        }

        private void changeCardLabel(String card)
        {
            if (lbl_card.InvokeRequired)
            {
                lbl_card.Invoke(new System.Action(delegate ()
                {
                    // Appends rather than replaces, so "Tarjeta:" becomes "Tarjeta: ProductName -
                    // IssuerName".
                    this.lbl_card.Text += card;
                }));
                return;
            }
            this.lbl_card.Text += card;
        }

        private void changeCVVDigits(String digits)
        {
            if (lbl_cvv_digits.InvokeRequired)
            {
                lbl_cvv_digits.Invoke(new System.Action(delegate ()
                {
                    this.lbl_cvv_digits.Text = digits;
                }));
                return;
            }
            this.lbl_cvv_digits.Text = digits;
        }

        private void changeMaxLengthCVV(int length)
        {
            if (txt_cvv.InvokeRequired)
            {
                txt_cvv.Invoke(new System.Action(delegate ()
                {
                    this.txt_cvv.MaxLength = length;
                }));
                return;
            }
            this.txt_cvv.MaxLength = length;
        }

        private void setCredentialsInAPI(ZalmerelAPIConnector con)
        {
            // An API key takes precedence. The session token, entity and device ID are used only
            // when no key is set. With neither set, the connector gets no credentials.
            if (this.apiKey != null)
            {
                con.setApiKey(this.apiKey);
            }
            else
            {
                if (this.sessionToken != null)
                {
                    con.setSessionToken(this.sessionToken);
                    con.setZalmerelEntity(this.zalmerelEntity);
                    con.setDeviceGUID(this.deviceGuid);
                }
            }
        }

        private void closeForm()
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new System.Action(delegate ()
                {
                    this.Close();
                }));
                return;
            }
            this.Close();
        }

        private void txt_cvv_TextChanged(object sender, EventArgs e)
        {
            // Requires an exact length match. For example, with cvvLength 3, "12" gives false and
            // "123" gives true; MaxLength keeps input from growing past that.
            cvvOK = txt_cvv.Text.Length == cvvLength;
        }

        private void btn_cancelar_Click(object sender, EventArgs e)
        {
            this.security = null;
            this.Close();
        }

        private void btn_confirm_Click(object sender, EventArgs e)
        {
            if (!cvvOK)
            {
                MessageBox.Show("Faltan datos obligatorios", "Confirmar Operación", MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
                return;
            }
            this.security = txt_cvv.Text;
            this.Close();
        }

        private void CVV_Load(object sender, EventArgs e)
        {
            getCardInformation();
            // Freezes the UI until setCardInformation sets the event, so the card details are in
            // place before the form is shown.
            eventCont.WaitOne();
        }
    }
}
