/*
 * Checks each job that needs no window by running it as its own mono process in a fresh App folder
 * and reading the JSON lines it prints. Most tests first build their inputs with earlier jobs in
 * the same folder. App.Checkout gives the intent token that later jobs take as it. App.Pay
 * completes a payment in process, so refunds, captures and lookups have an operation to act on.
 * App.Result requires exactly one line of type result and returns its data.data node. The error
 * cases instead expect a single line of type error whose data is the message.
 */
using System.IO;
using System.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Xunit;

namespace Zalmerel.Tests
{
    /// <summary>
    /// The jobs that need no window, each run as Zalmerel.exe under mono in a folder of its own.
    /// </summary>
    public class CommandLineTests
    {
        [Fact]
        public void CreateCheckoutGivesTheIntentToken()
        {
            // The -test flag comes after the JSON data, and the result's test field being true
            // shows the flag reached the checkout.
            JToken checkout = App.Result(new App().Run("-cit", "{\"total\":1500,\"description\":\"Compra\",\"reference\":\"pedido-1\"}", "-test"));

            Assert.NotEmpty((string)checkout["intent"]["token"]);
            Assert.True((bool)checkout["test"]);
        }

        [Fact]
        public void CreatePointOfSaleTakesTheModeFromTheInput()
        {
            // The input is given in lower case and the mode comes back in upper case, so the job
            // derives the mode from the input instead of echoing it.
            JToken pos = App.Result(new App().Run("-cp", "{\"input\":\"reader\",\"name\":\"Caja 1\"}"));

            Assert.Equal("READER", (string)pos["mode"]);
            Assert.Equal("Caja 1", (string)pos["name"]);
        }

        [Fact]
        public void CreateCustomerAddsItToTheIntent()
        {
            var app = new App();
            // The customer job needs an intent that already exists, so a checkout runs first in
            // the same App folder.
            string it = app.Checkout();

            JToken customer = App.Result(app.Run("-cc", JsonConvert.SerializeObject(new { it, customer = new { email = "ana@correo.com" } })));

            Assert.Equal("ana@correo.com", (string)customer["email"]);
        }

        [Fact]
        public void GetInstallmentsGivesTheCardAndThePlansWithTotals()
        {
            var app = new App();
            string it = app.Checkout();

            // Only the first six digits are sent, and from them the job gives the card's product,
            // its issuer and the plans.
            JToken result = App.Result(app.Run("-gi", JsonConvert.SerializeObject(new { it, bin = "450799" })));

            Assert.Equal("Visa", (string)result["source"]["card"]["product"]["name"]);
            Assert.Equal("Banco Zalmerel", (string)result["source"]["card"]["issuer"]["name"]);
            JToken plan = result["installments"].Single(p => (string)p["reference"] == "plan-3");
            // Worked numbers: plan-3 on a total of 1500 comes to 1650, a tenth more, and 1650 / 3
            // gives 550 for each installment.
            Assert.Equal(1650, (double)plan["totals"]["total"]);
            Assert.Equal(550, (double)plan["totals"]["installment"]["amount"]);
        }

        [Fact]
        public void CardTokenFromAReaderGivesNotificationsThenTheTokenWithTheBin()
        {
            var app = new App();
            string it = app.Checkout();
            // PresentCard writes reader-card.json into the folder before the run, so the reader
            // has a card to read.
            app.PresentCard();

            var lines = app.Run("-ct", JsonConvert.SerializeObject(new { it }), "-r", "BBPOS_CHBT");

            // Two notifications come before the result. The bin is reported in the result line's
            // options, beside data and not inside it.
            Assert.Equal(new[] { "notification", "notification", "result" }, lines.Select(l => (string)l["type"]));
            Assert.NotEmpty((string)App.Result(lines)["token"]);
            Assert.Equal("450799", (string)lines[2]["options"]["bin"]);
        }

        [Fact]
        public void CardTokenFromTheDataGivesTheToken()
        {
            var app = new App();

            JToken token = App.Result(app.Run("-ct", JsonConvert.SerializeObject(new { it = app.Checkout(), number = App.Card, expiration_month = "12", expiration_year = "30", cardholder = "Ana Paz", identification = "1" }), "-t"));

            Assert.NotEmpty((string)token["token"]);
            // The description keeps only the last four digits of the number, after the product
            // name.
            Assert.Equal("Visa **** 4905", (string)token["description"]);
        }

        [Fact]
        public void GetOperationOutputsTheCouponOnlyWhenSaveIsAsked()
        {
            var app = new App();
            string uid = app.Pay();
            string folder = Path.Combine(app.Folder, "cupones");
            // The settings are rewritten after the payment, so only the -go runs see the output
            // folder and the printer named caja.
            app.Settings(new { apiKey = "clave", output = new { folder, printer = new { name = "caja", type = "ticket" } } });

            JToken first = App.Result(app.Run("-go", JsonConvert.SerializeObject(new { uid })));
            // Without save, the lookup still gives the operation but writes no PDF.
            Assert.False(File.Exists(Path.Combine(folder, uid + ".pdf")));
            app.Run("-go", JsonConvert.SerializeObject(new { uid, save = true }));

            Assert.Equal(uid, (string)first["transaction"]["payment"]["id"]);
            Assert.True(File.Exists(Path.Combine(folder, uid + ".pdf")));
            // Only a 20-character prefix of the uid is looked for, so the uid must be at least
            // that long or Substring throws.
            Assert.Contains(uid.Substring(0, 20), File.ReadAllText(Path.Combine(app.Folder, "printer-caja.txt")));
        }

        [Fact]
        public void ListOperationsGivesTheOnesThatMatchTheFilter()
        {
            var app = new App();
            string uid = app.Pay("pedido-1");

            JToken matching = App.Result(app.Run("-gos", "{\"reference\":\"pedido-1\"}"));
            // The limit of 5 leaves an empty match empty.
            JToken none = App.Result(app.Run("-gos", "{\"reference\":\"otro\",\"limit\":5}"));

            // Single also asserts that exactly one operation carries the reference.
            Assert.Equal(uid, (string)matching["docs"].Single()["uid"]);
            Assert.Empty(none["docs"]);
        }

        [Fact]
        public void GetOperationByReferenceGivesThePayment()
        {
            var app = new App();
            // A reference of its own ties the lookup to this payment.
            string uid = app.Pay("pedido-7");

            JToken result = App.Result(app.Run("-gr", "{\"reference\":\"pedido-7\"}"));

            Assert.Equal(uid, (string)result["transaction"]["payment"]["id"]);
        }

        [Fact]
        public void ReaderInformationTellsTheReaderIsReadyAndItsDevice()
        {
            var lines = new App().Run("-ri", "{\"reader\":\"INGENICO_MOBY3000\"}");

            // No card is presented, because reader information needs none. The second notification
            // carries the reader model in its data.
            Assert.Equal(2, lines.Count(l => (string)l["type"] == "notification"));
            Assert.Equal("INGENICO_MOBY3000", (string)lines[1]["data"]["model"]);
        }

        [Fact]
        public void RefundWithAReaderReadsTheCardThenRefundsWhatRemains()
        {
            var app = new App();
            string uid = app.Pay();
            app.PresentCard();

            var lines = app.Run("-ro", JsonConvert.SerializeObject(new { uid, reader = "INGENICO_MOBY5500" }));

            // The refund is the 1650 charged with installments, not the checkout's 1500.
            Assert.Equal(1650, (double)App.Result(lines)["refunded"]);
            Assert.Equal("601", (string)App.Result(lines)["status"]["code"]);
        }

        [Fact]
        public void RefundOfAnUnknownUidIsAnError()
        {
            var lines = new App().Run("-ro", "{\"uid\":\"no-existe\"}");

            // No result line is printed, so App.Result would fail here and the single error line
            // is read directly.
            Assert.Equal("UID not valid for refund", (string)lines.Single()["data"]);
        }

        [Fact]
        public void CaptureMarksTheOperationCaptured()
        {
            var app = new App();
            string uid = app.Pay();

            // The capture total is 1650, the amount actually charged for plan-3.
            JToken operation = App.Result(app.Run("-cap", JsonConvert.SerializeObject(new { uid, total = 1650 })));

            Assert.True((bool)operation["captured"]);
        }

        [Fact]
        public void PlansForAnAmountGivesEachPlanTotal()
        {
            JToken result = App.Result(new App().Run("-gp", "{\"total\":1000}"));

            // The first plan adds nothing and each later one adds another tenth. The second plan's
            // 1100 on 1000 matches plan-3's 1650 on 1500.
            Assert.Equal(new[] { 1000.0, 1100.0, 1200.0 }, result["installments"].Select(p => (double)p["totals"]["total"]));
        }

        /// <summary>
        /// The cases are no job at all, two jobs at once, a job with no data, and a reader model
        /// the program does not know.
        /// </summary>
        [Theory]
        [InlineData("Operation is not defined correctly")]
        [InlineData("Operation is not defined correctly", "-gp", "{\"total\":1}", "-cit", "{\"total\":1}")]
        [InlineData("Operation data is not defined", "-gp")]
        [InlineData("Reader is not defined", "-ct", "{\"it\":\"x\"}", "-r", "OTRO_LECTOR")]
        public void CommandLineMistakesAnswerWithAnErrorLine(string error, params string[] args)
        {
            var lines = new App().Run(args);

            Assert.Equal("error", (string)lines.Single()["type"]);
            Assert.Equal(error, (string)lines.Single()["data"]);
        }
    }
}
