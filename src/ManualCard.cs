/*
 * A borderless dialog for typing card details by hand and choosing an installment plan. Once the
 * card number has six digits, txt_cardNumber_TextChanged asks ZalmerelAPIConnector for
 * installments, using the intent token and whichever credentials were set. paymentDataReturn takes
 * the result: it stores the valid PAN lengths and the plans, then refreshes the logo, description
 * and grid. Each field's TextChanged handler keeps its own OK flag. Confirm needs every flag plus
 * a selected row before it builds cardData. Cancel leaves cardData null.
 */
using ZalmerelSDK;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.Net.Http;
using System.Threading.Tasks;

namespace Zalmerel
{
    public partial class ManualCard : Form
    {
        private string apiKey, sessionToken, zalmerelEntity, deviceGuid;
        private string intentToken;
        public Dictionary<string, object> cardData;
        /// <summary>
        /// Each flag changes only in its field's handler, so a field that was never edited keeps
        /// its flag false.
        /// </summary>
        private bool panOK, nameOK, dateOK, identificationOK;
        // Longitudes validas PAN
        private String[] PANlengthRequired;
        /// <summary>
        /// Parsed JSON array of plans. Grid rows are added in the same order, so a row index also
        /// indexes this array.
        /// </summary>
        private dynamic paymentInstallments;
        private String installmentReference;
        // Primeros seis dígitos de la última consulta
        private String lookupBin;

        public ManualCard(string it)
        {
            InitializeComponent();
            this.intentToken = it;
            // Runs after InitializeComponent because it writes to the label, picture box and grid.
            initCardDetails();
        }

        public void setAPIKEY(string key)
        {
            this.apiKey = key;
        }

        public void setSessionToken(string token, string entity, string device_ID)
        {
            this.sessionToken = token;
            this.zalmerelEntity = entity;
            this.deviceGuid = device_ID;
        }

        /// <summary>
        /// Called at construction, when the card number is emptied, and when a lookup fails. It
        /// clears the known lengths, plans, chosen plan and logo so that stale data from an earlier
        /// card cannot validate a new one.
        /// </summary>
        public void initCardDetails(string paymentDescription = "")
        {
            panOK = false;
            // An empty array makes every number longer than six digits invalid, and it makes the
            // next keystroke retry the lookup.
            PANlengthRequired = new String[] { };
            paymentInstallments = null;
            installmentReference = null;
            changePaymentDescription(paymentDescription);
            paymentImage.BackgroundImage = null;
            showPaymentInstallments();
        }

        public void paymentDataReturn(bool result, Dictionary<string, dynamic> data)
        {
            if (result)
            {
                // Obtengo las longitudes del PAN : AMERICAN EXPRESS = 15 / VISA-MASTER = 16 (longitud 15 y 16 respectivamente)
                PANlengthRequired = data["data"]["source"]["card"]["product"]["lengths"].ToObject<String[]>();
                // Builds the label text as product name, a dash, then issuer name.
                string paymentName = data["data"]["source"]["card"]["product"]["name"] + " - " + data["data"]["source"]["card"]["issuer"]["name"];
                string paymentLogoUrl = data["data"]["source"]["card"]["product"]["logo"];
                paymentInstallments = data["data"]["installments"];
                changePaymentImage(paymentLogoUrl);
                showPaymentInstallments();
                changePaymentDescription(paymentName);
            }
            else
            {
                // On a failed lookup everything is reset and the label shows that no payment
                // method was detected.
                initCardDetails("Medio de pago no detectado");
            }
        }

        private void changePaymentImage(string paymentLogoUrl)
        {
            if(paymentLogoUrl != null)
            {
                // The logo is downloaded in a background task so typing is not blocked while it
                // loads.
                // It is set on the window's thread, and a logo that can't be had is left out.
                Task loadImage = new Task(async () => 
                {
                    try
                    {
                        using (HttpClient client = new HttpClient())
                        {
                            var result = await client.GetStreamAsync(paymentLogoUrl);
                            Image logo = Image.FromStream(result);
                            paymentImage.Invoke(new System.Action(() => { paymentImage.BackgroundImage = logo; }));
                        }
                    }
                    catch (Exception)
                    {
                    }
                });
                loadImage.Start();
            }
            else
            {
                // A null URL clears the logo at once, with no background task.
                paymentImage.BackgroundImage = null;
            }
        }

        private void changePaymentDescription(string paymentDescription)
        {
            // Lookups may report back off the window's thread, so the label is written through
            // Invoke whenever that is needed.
            if (lbl_cardDescription.InvokeRequired)
            {
                lbl_cardDescription.Invoke(new System.Action(() =>
                {
                    lbl_cardDescription.Text = paymentDescription;
                }));
            }
            else
            {
                lbl_cardDescription.Text = paymentDescription;
            }
        }

        /// <summary>
        /// Called off the window's thread, it marshals to that thread, clears the grid and total,
        /// then adds one row per plan. Called on the window's thread, it only clears them, and only
        /// when no plans are held.
        /// </summary>
        private void showPaymentInstallments()
        {
            if (dgv_installments.InvokeRequired)
            {
                dgv_installments.Invoke(new System.Action(() =>
                {
                    try
                    {
                        lbl_total.Text = "";
                        dgv_installments.Rows.Clear();
                        if(paymentInstallments != null)
                        {
                            foreach (dynamic pi in paymentInstallments)
                            {
                                String name = pi["name"].ToString().ToUpper() + Environment.NewLine;
                                // The description gets its own line only when it is non-empty and
                                // differs from the plan name.
                                if (pi["description"] != pi["name"] && pi["description"] != "")
                                {
                                    name += pi["description"] + Environment.NewLine;
                                }
                                // With count 3 and amount 100 this gives the upper-cased name,
                                // then "3 pagos de $100". With count 1 the text is singular: "1
                                // pago de $...".
                                String plan = name + pi["totals"]["installment"]["count"] + (pi["totals"]["installment"]["count"] == 1 ? " pago de $" : " pagos de $") + pi["totals"]["installment"]["amount"];
                                dgv_installments.Rows.Add(plan, pi["totals"]["total"]);
                            }
                        }
                    }
                    catch (ArgumentException)
                    {
                        // If reading the plan data throws ArgumentException, a message is shown
                        // instead. Rows added before the throw stay in the grid.
                        showNotification("Confirmar Tarjeta", "El medio de pago no se encuentra habilitado", MessageBoxIcon.Error, MessageBoxButtons.OK);
                    }
                }));
            }
            else
            {
                if (paymentInstallments == null)
                {
                    lbl_total.Text = "";
                    dgv_installments.Rows.Clear();
                }
            }
        }

        private void generateCardResult(bool result)
        {
            if (result)
            {
                // The "00/00" mask puts the slash in place, so "12/27" gives month "12" and year
                // "27".
                String[] expirationData = txt_expiration.Text.Split('/');
                cardData = new Dictionary<string, object>();
                cardData.Add("card", new
                {
                    number = txt_cardNumber.Text,
                    expiration_month = expirationData[0],
                    expiration_year = expirationData[1],
                    identification = txt_identification.Text,
                    cardholder = txt_name.Text,
                });
                // Takes the first six digits. Confirm calls this only when panOK is true, and
                // panOK needs at least six digits.
                cardData.Add("bin", txt_cardNumber.Text.Substring(0,6));
                // Holds the reference of the selected plan, as set by the grid's selection
                // handler.
                cardData.Add("installment", new { reference = installmentReference });
            }
            else
            {
                cardData = null;
            }
        }

        private void showNotification(String title, String message, MessageBoxIcon icon, MessageBoxButtons button)
        {
            MessageBox.Show(message, title, button, icon);
        }

        private void setCredentialsInAPI(ZalmerelAPIConnector con)
        {
            // An API key wins when both kinds of credentials are set. If neither is set, the
            // connector gets no credentials.
            if (apiKey != null)
            {
                con.setApiKey(this.apiKey);
            }
            else if (sessionToken != null)
            {
                con.setSessionToken(this.sessionToken);
                con.setZalmerelEntity(this.zalmerelEntity);
                con.setDeviceGUID(this.deviceGuid);
            }
        }

        private void txt_cardNumber_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (!Char.IsDigit(e.KeyChar))
            {
                if (!Char.IsControl(e.KeyChar))
                {
                    // Marking the key handled drops any printable non-digit. Control keys such as
                    // Backspace still pass.
                    e.Handled = true;
                }
            }
        }

        private void txt_cardNumber_TextChanged(object sender, EventArgs e)
        {
            // A lookup fires when exactly six digits are present, and again on every keystroke
            // past six while no valid lengths are known. This keeps retrying until a reply fills
            // PANlengthRequired. Until that reply arrives, the number is treated as invalid.
            // It fires too when the first six digits differ from the last lookup's.
            if (txt_cardNumber.Text.Length == 6 || (txt_cardNumber.Text.Length > 6 && (PANlengthRequired.Length == 0 || !txt_cardNumber.Text.StartsWith(lookupBin))))
            {
                // Saved so that changing any of the first six digits later starts a new lookup.
                lookupBin = txt_cardNumber.Text.Substring(0, 6);
                ZalmerelAPIConnector zalmerelAPIConnector = new ZalmerelAPIConnector(new APIListener(this));
                setCredentialsInAPI(zalmerelAPIConnector);
                zalmerelAPIConnector.getInstallments(intentToken, txt_cardNumber.Text, true);
                // The number stays invalid until the new reply supplies lengths. The check below
                // can still pass if lengths from an earlier reply are already held.
                this.panOK = false;
            }

            if (txt_cardNumber.Text.Length == 0)
            {
                // Clearing the field resets everything, including the label, which goes back to
                // empty.
                initCardDetails();
            }
            else if (txt_cardNumber.Text.Length < 6)
            {
                this.panOK = false;
            }
            else
            {
                // Lengths are compared as strings. With ["15","16"], a 16-digit number sets panOK
                // and a 17-digit one clears it.
                this.panOK = (Array.Exists(PANlengthRequired, item => item == txt_cardNumber.Text.Length.ToString()));
            }
        }

        private void txt_name_TextChanged(object sender, EventArgs e)
        {
            // Needs at least one space, so "Ana Perez" splits into two parts. "Ana " also splits
            // into two, since the part after the space is empty.
            nameOK = txt_name.Text.Split(' ').Length >= 2;
        }

        private void txt_expiration_TextChanged(object sender, EventArgs e)
        {
            // Five characters means two digits, the slash and two more, as in "12/27".
            dateOK = txt_expiration.Text.Length == 5;
        }

        private void btn_confirm_Click(object sender, EventArgs e)
        {
            // The selected row is required as well, so that installmentReference names a plan.
            if (panOK && nameOK && dateOK && identificationOK && dgv_installments.SelectedRows.Count > 0)
            {
                generateCardResult(true);
                this.Close();
            }
            else
            {
                showNotification("Confirmar Tarjeta", "Faltan datos obligatorios", MessageBoxIcon.Warning, MessageBoxButtons.OK);
            }
        }

        private void dgv_installments_SelectionChanged(object sender, EventArgs e)
        {
            if (dgv_installments.SelectedRows.Count == 0)
            {
                // Clearing the grid removes the selection, which also drops the chosen plan.
                installmentReference = null;
            }
            else
            {
                int indexSelected = dgv_installments.SelectedRows[0].Index;
                // The row index points into paymentInstallments because the grid was filled from
                // that array in order.
                installmentReference = paymentInstallments[indexSelected]["reference"];
                // Shows the currency symbol followed by the plan total, for example "Total: $300".
                lbl_total.Text = "Total: " + paymentInstallments[indexSelected]["totals"]["currency"]["symbol"] + paymentInstallments[indexSelected]["totals"]["total"];
            }
        }
        private void btn_cancel_Click(object sender, EventArgs e)
        {
            // Nulls cardData so that the caller can tell a cancel from a confirm.
            this.generateCardResult(false);
            this.Close();
        }

        private void txt_identification_TextChanged(object sender, EventArgs e)
        {
            // Any non-empty text counts as valid, since the key filter below already allows only
            // digits.
            identificationOK = (txt_identification.Text.Length > 0);
        }

        private void txt_identification_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (!Char.IsDigit(e.KeyChar))
            {
                if (!Char.IsControl(e.KeyChar))
                {
                    e.Handled = true;
                }
            }
        }
    }
}
