/*
 * Checks the jobs that open windows by running Main in this process through App.RunHere. RunHere's
 * timer hands each open form to a driving callback every 100 ms until Main returns or half a
 * minute passes. A callback is called over and over, so each one checks which form it has and what
 * state its controls are in before it acts. What it saw is kept in captured locals that are
 * asserted after the run. The session tests log in once, which leaves credentials.json in the
 * folder, and later runs reuse or renew that session.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Xunit;

namespace Zalmerel.Tests
{
    /// <summary>
    /// The jobs that go through the program's windows, driven as a person would: find the controls by
    /// name, type into them and press the buttons.
    /// </summary>
    public class WindowTests
    {
        /// <summary>
        /// These settings give an entity in place of the default apiKey, and under them a run asks
        /// for a login.
        /// </summary>
        private static readonly object SessionSettings = new { entity = "comercio-1" };

        [Fact]
        public void LoginWindowGivesASessionAndTheOperationRuns()
        {
            var app = new App(SessionSettings);
            // The flag starts true and is and-ed on every tick, so one check from the wrong thread
            // leaves it false for good.
            bool pinOnWindowThread = true;

            var lines = app.RunHere(form =>
            {
                // The PIN boxes show only in the second login step, after the email.
                if (form is Login && App.Find(form, "txt_pin_1").Visible)
                {
                    // Shown from the api's thread, it must still be the window's, or it neither paints nor takes keys.
                    pinOnWindowThread &= !App.Find(form, "txt_pin_1").InvokeRequired;
                }
                // LogIn returns early on other forms or while the button is disabled, so it can be
                // called on every tick.
                App.LogIn(form);
            }, "-gp", "{\"total\":1000}");

            Assert.True(pinOnWindowThread);
            Assert.Equal(3, App.Result(lines)["installments"].Count());
            // The login leaves a refresh token in the folder's credentials.json.
            Assert.NotNull(JObject.Parse(File.ReadAllText(Path.Combine(app.Folder, "credentials.json")))["refreshToken"]);
        }

        [Fact]
        public void StoredSessionIsRenewedWithoutAWindow()
        {
            var app = new App(SessionSettings);
            app.RunHere(App.LogIn, "-gp", "{\"total\":1000}");
            string credentials = Path.Combine(app.Folder, "credentials.json");
            string refresh = (string)JObject.Parse(File.ReadAllText(credentials))["refreshToken"];
            bool windowOpened = false;

            // The callback only records that some form opened. Its staying false shows the stored
            // session was used without the login window.
            var lines = app.RunHere(form => windowOpened = true, "-gp", "{\"total\":1000}");

            Assert.False(windowOpened);
            Assert.Equal(3, App.Result(lines)["installments"].Count());
            // A changed refresh token shows the session was renewed and not just read back.
            Assert.NotEqual(refresh, (string)JObject.Parse(File.ReadAllText(credentials))["refreshToken"]);
        }

        [Fact]
        public void SessionWithNoEntityIsAnError()
        {
            var app = new App(SessionSettings);
            app.RunHere(App.LogIn, "-gp", "{\"total\":1000}");
            app.Settings(new { apiKey = "" });

            // Run goes out of process and reads the folder's settings.json, now with an empty
            // apiKey and no entity. The stored credentials do not avoid the error.
            var lines = app.Run("-gp", "{\"total\":1000}");

            Assert.Equal("Entity is not defined", (string)lines.Single()["data"]);
        }

        [Fact]
        public void InvalidEmailShowsTheErrorAndLeavesTheButtonUsable()
        {
            var app = new App(SessionSettings);
            bool typedInvalid = false, usableAfterError = false;

            var lines = app.RunHere(form =>
            {
                // After the one invalid attempt, later ticks log in normally so the run can
                // finish.
                if (typedInvalid)
                {
                    App.LogIn(form);
                    return;
                }
                // The text is not an email, so the window rejects it.
                App.Find(form, "txt_user").Text = "cajero";
                App.Click(form, "btn_login");
                typedInvalid = true;
                // These are read on the same tick, right after the click: the error shows, and the
                // button is enabled with its label back.
                usableAfterError = App.Find(form, "txt_error").Visible && App.Find(form, "btn_login").Enabled && App.Find(form, "btn_login").Text == "Ingresar";
            }, "-gp", "{\"total\":1000}");

            Assert.True(usableAfterError);
            Assert.Equal(3, App.Result(lines)["installments"].Count());
        }

        [Fact]
        public void CardWindowGivesTheTokenWithTheBinAndTheChosenPlan()
        {
            var app = new App();
            string it = app.Checkout();
            string description = null;

            var lines = app.RunHere(form =>
            {
                if (!(form is ManualCard))
                {
                    // Any other form, such as a message box, is left alone.
                    return;
                }
                var number = App.Find(form, "txt_cardNumber");
                var plans = (DataGridView)App.Find(form, "dgv_installments");
                if (number.Text.Length == 0)
                {
                    // The first tick types only six digits. The window fills the description and
                    // the plans from them, seen on later ticks.
                    number.Text = "450799";
                }
                else if (number.Text.Length == 6 && plans.Rows.Count == 3 && App.Find(form, "lbl_cardDescription").Text != "")
                {
                    // This stage runs once there are three plans and a description, and then types
                    // the full number and the other fields.
                    description = App.Find(form, "lbl_cardDescription").Text;
                    number.Text = App.Card;
                    App.Find(form, "txt_name").Text = "Ana Paz";
                    App.Find(form, "txt_expiration").Text = "12/30";
                    App.Find(form, "txt_identification").Text = "30123456";
                    // Setting the current cell selects row 1, the second plan, which the assertion
                    // expects to be plan-3.
                    plans.CurrentCell = plans.Rows[1].Cells[0];
                    App.Click(form, "btn_confirm");
                }
            }, "-ct", JsonConvert.SerializeObject(new { it }), "-m");

            Assert.Equal("Visa - Banco Zalmerel", description);
            // Here lines.Find is used instead of App.Result, because the bin and the plan are in
            // the result line's options.
            JObject result = lines.Find(l => (string)l["type"] == "result");
            Assert.NotEmpty((string)result["data"]["data"]["token"]);
            Assert.Equal("450799", (string)result["options"]["bin"]);
            Assert.Equal("plan-3", (string)result["options"]["installment"]["reference"]);
        }

        [Fact]
        public void SecurityCodeWindowConfirmsThePaymentAndOutputsTheCoupon()
        {
            var app = new App();
            string it = app.Checkout();
            string token = app.CardToken(it);
            string folder = Path.Combine(app.Folder, "cupones");
            // Unlike the ticket printer in the command-line test, this printer type gets the whole
            // id in the printer file.
            app.Settings(new { apiKey = "clave", output = new { folder, printer = new { name = "caja", type = "normal" } } });
            string digits = null;

            var lines = app.RunHere(form =>
            {
                if (form is CVV)
                {
                    App.TypeSecurityCode(form);
                    // This value is overwritten on each tick, so it holds the label as last seen
                    // before the window closed.
                    digits = App.Find(form, "lbl_cvv_digits").Text;
                }
            }, "-co", JsonConvert.SerializeObject(new { it, source = new { token, bin = "450799" }, installment = "plan-3" }));

            Assert.Equal("(3 dígitos)", digits);
            JToken operation = App.Result(lines);
            Assert.Equal("200", (string)operation["status"]["code"]);
            // The PDF is named after the operation id in the configured folder.
            Assert.True(File.Exists(Path.Combine(folder, operation["id"] + ".pdf")));
            Assert.Contains((string)operation["id"], File.ReadAllText(Path.Combine(app.Folder, "printer-caja.txt")));
        }

        [Fact]
        public void SecurityCodeWindowClosesWhenItsLookupIsRefused()
        {
            var app = new App();
            string it = app.Checkout();
            string token = app.CardToken(it);
            // The windows pass on no x-api-key pair, so the window's lookup is refused.
            app.Settings(new { xApiKey = "clave", xAccessToken = "acceso" });
            string data = JsonConvert.SerializeObject(new { it, source = new { token, bin = "450799" }, installment = "plan-3" });

            // The refusal's message box runs on the api's thread while the window's thread waits, so another
            // thread answers it; the run is given a minute, not for ever.
            using (new System.Threading.Timer(state =>
            {
                // The box is found by its title from a thread-pool thread, since the window's
                // thread is blocked.
                foreach (Form box in Application.OpenForms.Cast<Form>().Where(f => f.Text == "Error al procesar la operación").ToList())
                {
                    // Close must run on the thread that owns the box, so Invoke marshals the call
                    // there.
                    box.Invoke(new Action(box.Close));
                }
            }, null, 1000, 500))
            {
                // RunHere runs on another task so that the test can put a limit on its wait. The
                // callback does nothing, because the window closes by itself after the refusal.
                var run = Task.Run(() => app.RunHere(form => { }, "-co", data));

                Assert.True(run.Wait(60000));
                // A cancelled run prints only the single error line.
                Assert.Equal("Operation cancelled", (string)run.Result.Single()["data"]);
            }
        }
    }
}
