using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Xunit;

// The in-process runs share Program's static state, the test folder's settings.json and the console.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Zalmerel.Tests
{
    /// <summary>
    /// The program installed in a folder of its own: the build output, its own settings.json, and the
    /// stand-in's files beside them.
    /// </summary>
    internal class App
    {
        internal const string Card = "4507990000004905";
        internal readonly string Folder = Path.Combine(Path.GetTempPath(), "zalmerel-" + Guid.NewGuid().ToString("N"));

        internal App(object settings = null)
        {
            Directory.CreateDirectory(Folder);
            foreach (string file in Directory.GetFiles(AppDomain.CurrentDomain.BaseDirectory))
            {
                File.Copy(file, Path.Combine(Folder, Path.GetFileName(file)));
            }
            Settings(settings ?? new { apiKey = "clave-de-prueba" });
        }

        internal void Settings(object settings)
        {
            File.WriteAllText(Path.Combine(Folder, "settings.json"), JsonConvert.SerializeObject(settings));
        }

        /// <summary>
        /// Runs Zalmerel.exe under mono, as a user does, and reads the JSON lines it prints.
        /// </summary>
        internal List<JObject> Run(params string[] args)
        {
            var start = new ProcessStartInfo("mono", "Zalmerel.exe " + string.Join(" ", args.Select(a => "\"" + a.Replace("\"", "\\\"") + "\"")))
            {
                WorkingDirectory = Folder,
                UseShellExecute = false,
                RedirectStandardOutput = true
            };
            start.EnvironmentVariables.Remove("ZALMEREL_STUB_HOME");
            using (Process process = Process.Start(start))
            {
                var output = process.StandardOutput.ReadToEndAsync();
                if (!output.Wait(60000))
                {
                    process.Kill();
                }
                return Lines(output.Result);
            }
        }

        /// <summary>
        /// Runs the program's Main in this process with this folder's settings and stand-in files, so that
        /// its windows can be driven: drive gets every open window on each tick of a timer; after half a
        /// minute the windows are closed instead.
        /// </summary>
        internal List<JObject> RunHere(Action<Form> drive, params string[] args)
        {
            // Where Program.getSettings looks: the test host's base directory may lack the trailing separator.
            File.Copy(Path.Combine(Folder, "settings.json"), AppDomain.CurrentDomain.BaseDirectory + "settings.json", true);
            Environment.SetEnvironmentVariable("ZALMEREL_STUB_HOME", Folder);
            // As in a new process, the wait starts unsignalled: a cancelled run leaves it set.
            ((System.Threading.AutoResetEvent)typeof(Login).Assembly.GetType("Zalmerel.Program").GetField("resetEvent", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null)).Reset();
            TextWriter console = Console.Out;
            var output = new StringWriter();
            Console.SetOut(output);
            DateTime end = DateTime.Now.AddSeconds(30);
            var timer = new Timer { Interval = 100 };
            timer.Tick += (sender, e) =>
            {
                foreach (Form form in Application.OpenForms.Cast<Form>().ToList())
                {
                    if (DateTime.Now > end) form.Close();
                    else drive(form);
                }
            };
            timer.Start();
            try
            {
                typeof(Login).Assembly.EntryPoint.Invoke(null, new object[] { args });
            }
            finally
            {
                timer.Dispose();
                Console.SetOut(console);
                Environment.SetEnvironmentVariable("ZALMEREL_STUB_HOME", null);
            }
            return Lines(output.ToString());
        }

        internal string Checkout(string reference = "pedido-1")
        {
            return (string)Result(Run("-cit", JsonConvert.SerializeObject(new { total = 1500, description = "Compra", reference })))["intent"]["token"];
        }

        internal string CardToken(string it)
        {
            var card = new { it, number = Card, expiration_month = "12", expiration_year = "30", cardholder = "Ana Paz", identification = "30123456" };
            return (string)Result(Run("-ct", JsonConvert.SerializeObject(card), "-t"))["token"];
        }

        /// <summary>
        /// Pays a checkout of 1500 with the test card in 3 installments (1650 in all) through the security
        /// code window; returns the operation's uid.
        /// </summary>
        internal string Pay(string reference = "pedido-1")
        {
            string it = Checkout(reference);
            var data = new { it, source = new { token = CardToken(it), bin = "450799" }, installment = "plan-3" };
            return (string)Result(RunHere(TypeSecurityCode, "-co", JsonConvert.SerializeObject(data)))["id"];
        }

        internal void PresentCard()
        {
            File.WriteAllText(Path.Combine(Folder, "reader-card.json"), JsonConvert.SerializeObject(new { number = Card, expiration = "12/30", cardholder = "Ana Paz" }));
        }

        /// <summary>
        /// The data of the one result line.
        /// </summary>
        internal static JToken Result(List<JObject> lines)
        {
            return lines.Single(l => (string)l["type"] == "result")["data"]["data"];
        }

        internal static Control Find(Form form, string name)
        {
            return form.Controls.Find(name, true)[0];
        }

        internal static void Click(Form form, string button)
        {
            ((Button)Find(form, button)).PerformClick();
        }

        /// <summary>
        /// Logs in with the stand-in's account: its email, then its PIN in the four boxes.
        /// </summary>
        internal static void LogIn(Form form)
        {
            if (!(form is Login) || !Find(form, "btn_login").Enabled)
            {
                return;
            }
            if (Find(form, "txt_pin_1").Visible)
            {
                for (int i = 1; i <= 4; i++)
                {
                    Find(form, "txt_pin_" + i).Text = i.ToString();
                }
            }
            else
            {
                Find(form, "txt_user").Text = "cajero@zalmerel.local";
            }
            Click(form, "btn_login");
        }

        /// <summary>
        /// Types a 3-digit code once the window shows the code's length, as a person reads it first.
        /// </summary>
        internal static void TypeSecurityCode(Form form)
        {
            if (form is CVV && Find(form, "lbl_cvv_digits").Text != "")
            {
                Find(form, "txt_cvv").Text = "123";
                Click(form, "btn_confirm");
            }
        }

        private static List<JObject> Lines(string output)
        {
            return output.Split('\n').Where(l => l.Trim().Length > 0).Select(JObject.Parse).ToList();
        }
    }
}
