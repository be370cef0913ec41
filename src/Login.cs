using System;
using System.Threading;
using System.Windows.Forms;

namespace Zalmerel
{
    public partial class Login : Form
    {
        ZalmerelSDK.ZalmerelAPIConnector api;
        internal string session;
        internal string refresh;
        internal string bearer;
        object token;
        private string step = "email";
        internal AutoResetEvent asyncController;

        /// <summary>
        /// Used for renewal without the UI: InitializeComponent is never called here, so the
        /// controls stay null and only the api and token members may be used. cred is dynamic, so a
        /// missing refreshToken, sessionToken or uuid member fails at run time, not at compile
        /// time.
        /// </summary>
        public Login(dynamic cred, AutoResetEvent flowController)
        {
            this.asyncController = flowController;
            this.refresh = cred.refreshToken;
            this.bearer = cred.sessionToken;
            this.api = new ZalmerelSDK.ZalmerelAPIConnector(new ZalmerelLoginListener(this));
            this.api.setSessionToken(bearer);
            this.api.setDefaultApiKey();
            this.api.setDeviceGUID(cred.uuid);
        }

        public Login()
        {
            // Configuracion de api.
            this.api = new ZalmerelSDK.ZalmerelAPIConnector(new ZalmerelLoginListener(this));
            this.api.setDefaultApiKey();

            // Renderizado de interfaz.
            InitializeComponent();
            // The window and its hidden controls get their handles here, on the window's thread: Mono makes none
            // for a hidden control and answers InvokeRequired with false, so showing it from the api's thread
            // would leave it owned by that thread, unpainted and deaf to keys.
            foreach (Control c in new Control[] { this, txt_pin_1, txt_pin_2, txt_pin_3, txt_pin_4, txt_error }) { IntPtr handle = c.Handle; }
        }



        // GETTERS.
        // --------



        public object getToken()
        {
            return this.token;
        }



        // CONTROLES DE INTERFAZ.
        // ----------------------



        /// <summary>
        /// Muestra un error en la pantalla de login y restablece el estado original del botón.
        /// </summary>
        internal void showError(String message)
        {
            changeTextControl(txt_error, message);
            changeVisibilityControl(txt_error, true);
            // The label follows the current step, so an error after showPINControls shows
            // "Autorizar" and not "Ingresar". Only a button disabled by a pending request is
            // toggled back; after a failed local check it is still enabled and keeps its label.
            if (!btn_login.Enabled)
            {
                alternButtonAspect(this.step == "email" ? "Ingresar" : "Autorizar");
            }
        }



        /// <summary>
        /// Oculta el panel de error.
        /// </summary>
        private void hideErrorPanel()
        {
            changeVisibilityControl(txt_error, false);
        }



        /// <summary>
        /// Oculta el área de texto para ingresar el Email.
        /// </summary>
        internal void hideEmail()
        {
            changeVisibilityControl(txt_user, false);
        }



        /// <summary>
        /// Cambia los controles de interfaz para solicitar el ingreso del PIN.
        /// </summary>
        internal void showPINControls()
        {
            // step must change before alternButtonAspect so that later errors use the PIN label.
            this.step = "pin";
            changeTextControl(lbl_usuario, "PIN");

            // The boxes are cleared so a retry starts from empty and obtainPIN sees no old digits.
            changeTextControl(txt_pin_1, String.Empty);
            changeTextControl(txt_pin_2, String.Empty);
            changeTextControl(txt_pin_3, String.Empty);
            changeTextControl(txt_pin_4, String.Empty);

            changeVisibilityControl(txt_pin_1, true);
            changeVisibilityControl(txt_pin_2, true);
            changeVisibilityControl(txt_pin_3, true);
            changeVisibilityControl(txt_pin_4, true);

            alternButtonAspect("Autorizar");
            makeFocusControl(txt_pin_1);
        }



        /// <summary>
        /// Cambia el texto de un control de tipo Text.
        /// </summary>
        /// <param name="c"></param> El control.
        /// <param name="text"></param> El texto a mostrar.
        private void changeTextControl(Control c, String text)
        {
            // The api listener may call back from a worker thread, so every UI change is
            // marshalled to the control's thread with Invoke.
            if (c.InvokeRequired)
            {
                c.Invoke(new Action(() => {
                    c.Text = text;
                }));
            }
            else
            {
                c.Text = text;
            }
        }



        /// <summary>
        /// Cambia la visibilidad de un control.
        /// </summary>
        private void changeVisibilityControl(Control c, bool visible)
        {
            if (c.InvokeRequired)
            {
                c.Invoke(new Action(() => {
                    c.Visible = visible;
                }));
            }
            else
            { 
                c.Visible = visible;
            }
        }



        /// <summary>
        /// Alterna el aspecto del botón, entre un estado a la espera de acción (disponible), y un estado de carga o yield (No disponible).
        /// </summary>
        private void alternButtonAspect(String text)
        {
            if (btn_login.InvokeRequired)
            {
                btn_login.Invoke(new Action(() => {
                    
                    if (!btn_login.Enabled)
                    {
                        btn_login.Text = text;
                        btn_login.Enabled = true;
                    }
                    else
                    {
                        btn_login.Enabled = false;
                    }

                }));
            }
            else
            {
                if (!btn_login.Enabled)
                {
                    btn_login.Text = text;
                    btn_login.Enabled = true;
                }
                else
                {
                    btn_login.Enabled = false;
                }
            }
        }



        /// <summary>
        /// Hace foco en un control.
        /// </summary>
        private void makeFocusControl(Control c)
        {
            if (c.InvokeRequired)
            {
                c.Invoke(new Action(() => {
                    c.Focus();
                }));
            }
            else
            {
                c.Focus();
            }
        }


        /// <summary>
        /// Cierra la ventana de login.
        /// </summary>
        internal void closeForm()
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new Action(() => { Close(); }));
            }
            else
            {
                Close();
            }
        }



        /// <summary>
        /// Devuelve los carácteres ingresados por el pin en un solo string.
        /// </summary>
        private String obtainPIN()
        {
            // Each box is trimmed, so empty boxes add nothing and the PIN length is the number of
            // filled boxes; btn_login_Click relies on this and rejects anything but 4.
            return this.txt_pin_1.Text.Trim() + this.txt_pin_2.Text.Trim() + this.txt_pin_3.Text.Trim() + this.txt_pin_4.Text.Trim();
        }



        // SESIÓN.
        // -------



        /// <summary>
        /// Establece las credenciales formateadas.
        /// </summary>
        internal void setFormattedToken(bool result = true)
        {
            if (!result)
            {
                this.token = null;
                return;
            }

            // The credentials combine refresh, bearer and the api's device GUID, so this must run
            // after those tokens are stored or it formats the previous values.
            this.token = ZalmerelSDK.Utils.formatCredentials(this.refresh, this.bearer, api.getDeviceGUID());
        }



        /// <summary>
        /// Crea un nuevo token de sesión, con un refresh token.
        /// </summary>
        internal void createRefresh()
        {
            // The session token is set again before createBiometric because bearer may have
            // changed after the constructor last set it.
            api.setSessionToken(this.bearer);
            api.createBiometric();
        }



        /// <summary>
        /// Renueva un token de sesión, con un refresh token.
        /// </summary>
        public void renewSession()
        {
            api.renewBiometric(this.refresh);
            // Blocks the calling thread until flowController is signalled, so the result of
            // renewBiometric must arrive on another thread and something must call Set; otherwise
            // this call never returns.
            this.asyncController.WaitOne();
        }



        // MANEJADORES DE EVENTOS.
        // -----------------------



        private void btn_login_Click(object sender, EventArgs e)
        {
            if (step == "email")
            {
                // Only checks for an "@"; the server gets the trimmed email as is.
                if (txt_user.Text.Trim().Contains("@"))
                {
                    hideErrorPanel();
                    alternButtonAspect("Ingresar");
                    api.createSession(txt_user.Text.Trim());
                }
                else
                {
                    showError("Debe ingresar un email válido");
                }
            }
            else if (step == "pin")
            {
                String pin = this.obtainPIN();

                if (pin.Length == 4)
                {
                    hideErrorPanel();
                    alternButtonAspect("Autorizar");
                    // Sends the session stored in this.session, which must be set before the PIN
                    // step or the call goes out with null.
                    api.validatePIN(pin, this.session);
                }
                else
                {
                    showError("El PIN ingresado no es válido");
                }
            }
        }



        /// <summary>
        /// Maneja control de movimiento de caret automático.
        /// </summary>
        private void txt_pin_1_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Any key that is not a digit is swallowed, including backspace, so the first box
            // can't be cleared with it.
            if (!Char.IsNumber(e.KeyChar))
            {
                e.Handled = true;
                return;
            }

            // If the box already holds a digit, the new digit goes into the next box instead of
            // replacing it, and the key is marked handled so the first box keeps one character.
            if (txt_pin_1.Text.Length == 1)
            {
                txt_pin_2.Text = e.KeyChar.ToString();
                e.Handled = true;
            }

            this.txt_pin_2.Focus();
            this.txt_pin_2.SelectionStart = txt_pin_2.Text.Length;
        }



        /// <summary>
        /// Maneja control de movimiento de caret automático.
        /// </summary>
        private void txt_pin_2_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Backspace on a box holding a digit falls through and deletes it normally; on an
            // empty box it clears the previous box and moves focus back there.
            if (e.KeyChar == (char)Keys.Back)
            {
                if (txt_pin_2.Text.Length == 1) { return; }

                this.txt_pin_1.Text = "";
                this.txt_pin_1.Focus();
                return;
            }

            if (!Char.IsNumber(e.KeyChar))
            {
                e.Handled = true;
                return;
            }

            if (txt_pin_2.Text.Length == 1)
            {
                txt_pin_3.Text = e.KeyChar.ToString();
                e.Handled = true;
            }

            this.txt_pin_3.Focus();
            this.txt_pin_3.SelectionStart = txt_pin_3.Text.Length;
        }



        /// <summary>
        /// Maneja control de movimiento de caret automático.
        /// </summary>
        private void txt_pin_3_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == (char)Keys.Back)
            {
                if (txt_pin_3.Text.Length == 1) { return; }

                this.txt_pin_2.Text = "";
                this.txt_pin_2.Focus();
                return;
            }

            if (!Char.IsNumber(e.KeyChar))
            {
                e.Handled = true;
                return;
            }

            if (txt_pin_3.Text.Length == 1)
            {
                txt_pin_4.Text = e.KeyChar.ToString();
                e.Handled = true;
            }

            this.txt_pin_4.Focus();
            this.txt_pin_4.SelectionStart = txt_pin_4.Text.Length;
        }



        /// <summary>
        /// Maneja control de movimiento de caret automático.
        /// </summary>
        private void txt_pin_4_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == (char)Keys.Back)
            {
                if (txt_pin_4.Text.Length == 1) { return; }

                this.txt_pin_3.Text = "";
                this.txt_pin_3.Focus();
                return;
            }

            if (!Char.IsNumber(e.KeyChar))
            {
                e.Handled = true;
                return;
            }

            // The last box is capped at one digit; further digits are dropped and focus goes to
            // the button so Enter or Space submits.
            if (txt_pin_4.Text.Length == 1)
            {
                e.Handled = true;
            }

            this.btn_login.Focus();
        }
    }
}
