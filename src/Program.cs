/*
 * Runs one payment operation chosen by a command-line flag and prints its outcome to the console
 * as a single JSON line. Main loads credentials from settings.json, or from a stored or renewed
 * login session, and configures a ZalmerelAPIConnector that reports through a shared listener. It
 * then parses the one flag and its JSON argument and dispatches to the matching API call, card
 * reader step or dialog. Each asynchronous call is followed by awaitExecution, which blocks on one
 * AutoResetEvent until showResult, showError, showMessage or, during a refund, one of the token
 * setters signals it. Static fields carry intent tokens, card tokens, reader state and coupon data
 * from those callbacks back into the running flow.
 */
using Zalmerel;
using ZalmerelSDK;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;

namespace Zalmerel
{
    static class Program
    {
        /// <summary>
        /// Written into every JSON output line; it stays "init" for errors raised before an
        /// operation flag has been parsed.
        /// </summary>
        internal static String operation = "init";
        private static string outputFolder = null;
        private static bool testMode = false;
        /// <summary>
        /// The settings output.printer object, kept only when it has both a name and a type; the
        /// type picks the ticket format and the name the target printer.
        /// </summary>
        private static dynamic outputPrinter = null;
        private static string apiKey;
        private static String sessionToken;
        private static String x_api_key;
        private static string x_access_token;
        private static String guid;
        private static string zalmerel_entity;
        private static ZalmerelSDK.ZalmerelAPIConnector API;
        private static ZalmerelListener listener = new ZalmerelListener();
        /// <summary>
        /// Starts unsignaled. Each Set releases one WaitOne, so every awaitExecution needs one
        /// later signal, and a Set made while nobody waits stays pending for the next wait.
        /// </summary>
        private static AutoResetEvent resetEvent = new AutoResetEvent(false);
        private static ZalmerelReaderConnector Reader;
        private static String intent_token;
        private static CardInput inputType;
        private static string card_token;
        private static string operation_installment;
        /// <summary>
        /// Card details added as "options" to a ct result, such as the bin of the entered or read
        /// card.
        /// </summary>
        private static object extraDataToShow;
        private static ReaderModel readerType;
        /// <summary>
        /// Set through initReader; useReader runs the read or info step only when this is true
        /// after the init wait.
        /// </summary>
        private static bool readInited = false;
        /// <summary>
        /// True only when a go request asked to save; outputCouponProcess checks it before printing
        /// or saving.
        /// </summary>
        private static bool goReport = false;
        private static object couponData;

        /// <summary>
        /// Marks the main thread single-threaded apartment, the thread on which the Login,
        /// ManualCard and CVV dialogs are shown with ShowDialog.
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            // The flag's only use is as the default "test" value for cit checkouts.
            testMode = args.Contains("-test");
            try
            {
                dynamic settings = getSettings();
                // isPropertyExist treats an empty-string value like a missing key, so "apiKey": ""
                // counts as unset.
                apiKey = isPropertyExist(settings, "apiKey") ? (string)settings.apiKey : null;
                x_api_key = isPropertyExist(settings, "xApiKey") ? (string)settings.xApiKey : null;
                x_access_token = isPropertyExist(settings, "xAccessToken") ? (string)settings.xAccessToken : null;
                zalmerel_entity = isPropertyExist(settings, "entity") ? (string)settings.entity : null;
                dynamic output = settings.output;
                outputFolder = output != null && isPropertyExist(output, "folder") ? (string)output.folder : null;
                outputPrinter = output != null && output.printer != null && isPropertyExist(output.printer, "name") && isPropertyExist(output.printer, "type") ? output.printer : null;
                // Interactive login runs only when neither an apiKey nor the full xApiKey plus
                // xAccessToken pair is configured; setCredentialsInAPI applies the same
                // precedence.
                if (apiKey == null && (x_api_key == null || x_access_token == null))
                {
                    obtainSessionToken();
                }
                API = new ZalmerelAPIConnector(listener);
                setCredentialsInAPI();
            }
            catch (Exception ex)
            {
                // Settings, login and entity failures print a JSON error and end the program
                // before any operation runs.
                showError(ex.Message);
                return;
            }

            Dictionary<string, Object> option = getOperationOption(args);
            if (option == null)
            {
                showError("Operation is not defined correctly");
                return;
            }
            operation = (string)option["operation"];
            if (!option.ContainsKey("data") || option["data"] == null)
            {
                showError("Operation data is not defined");
                return;
            }
            // Position of the flag in args. ct reads its card input option at index+2 and its
            // reader model at index+3, as in -ct {json} -r BBPOS_CHBT.
            int index = (int)option["index"];
            try
            {
                // Nested JSON objects arrive as JObject and whole numbers as long, which is why
                // the cases below cast to JObject and use Convert.
                var data = JsonConvert.DeserializeObject<Dictionary<string, Object>>((string)option["data"]);
                switch (operation)
                {
                    case "cit":
                        if (!data.ContainsKey("test"))
                        {
                            data.Add("test", testMode);
                        }
                        API.createCheckout(data);
                        awaitExecution();
                        break;
                    case "cp":
                        // The input key selects the POS mode and is removed so it is not sent with
                        // the POS data.
                        POSMode mode = obtainOperationMode((string)data["input"]);
                        data.Remove("input");
                        API.createPOS(mode, data);
                        awaitExecution();
                        break;
                    case "cc":
                        intent_token = (string)data["it"];
                        API.createCustomer(intent_token, ((JObject)data["customer"]).ToObject<Dictionary<string, Object>>());
                        awaitExecution();
                        break;
                    case "gi":
                        intent_token = (string)data["it"];
                        // ToString accepts a bin given either as a JSON number or as a string;
                        // installments defaults to true when absent.
                        API.getInstallments(intent_token, data["bin"].ToString(), data.ContainsKey("installments") ? (bool)data["installments"] : true);
                        awaitExecution();
                        break;
                    case "ct":
                        intent_token = (string)data["it"];
                        inputType = obtainCardInput(args.Length > index + 2 ? args[index + 2] : null);
                        if (inputType == CardInput.Form)
                        {
                            // The dialog returns null when the user cancels; otherwise its card
                            // entry, bin and installment are used.
                            Dictionary<string, Object> cardData = getManualCardData();
                            if (cardData == null)
                            {
                                showError("Operation cancelled");
                                // No await follows, because no asynchronous call was started.
                                break;
                            }
                            extraDataToShow = new Dictionary<string, Object>() { { "bin", cardData["bin"] }, { "installment", cardData["installment"] } };
                            createCardToken(JObject.FromObject(cardData["card"]).ToObject<Dictionary<string, Object>>());
                            awaitExecution();
                        }
                        else if (inputType == CardInput.Reader)
                        {
                            // Reader input waits inside readCardWithReader, so this branch does
                            // not call awaitExecution itself.
                            readCardWithReader(args.Length > index + 3 ? args[index + 3] : null);
                        }
                        else if (inputType == CardInput.QR)
                        {
                            showError("QR input is not available");
                        }
                        else
                        {
                            // Token input (-t) sends the operation data unchanged as the card
                            // data.
                            createCardToken(data);
                            awaitExecution();
                        }
                        break;
                    case "co":
                        intent_token = (string)data["it"];
                        card_token = (string)((JObject)data["source"])["token"];
                        operation_installment = (string)data["installment"];
                        // The security code is asked for in a dialog tied to the intent and the
                        // card bin; a null code means the dialog was cancelled.
                        string code = getSecurityCode((string)((JObject)data["source"])["bin"]);
                        if (code == null)
                        {
                            showError("Operation cancelled");
                            break;
                        }
                        API.confirmOperation(intent_token, card_token, operation_installment, code);
                        awaitExecution();
                        break;
                    case "go":
                        goReport = data.ContainsKey("save") && (bool)data["save"];
                        API.getOperation((string)data["uid"]);
                        awaitExecution();
                        break;
                    case "gos":
                        // Paging defaults to page 0 with 10 items and both keys are removed, so
                        // the remaining keys reach getOperations as filters.
                        int page = data.ContainsKey("page") ? Convert.ToInt32(data["page"]) : 0;
                        int limit = data.ContainsKey("limit") ? Convert.ToInt32(data["limit"]) : 10;
                        data.Remove("page");
                        data.Remove("limit");
                        API.getOperations(page, limit, data);
                        awaitExecution();
                        break;
                    case "gr":
                        API.getOperationByReference((string)data["reference"]);
                        awaitExecution();
                        break;
                    case "ri":
                        readerType = obtainReaderModel((string)data["reader"]);
                        useReader("info");
                        break;
                    case "ro":
                        string uid = (string)data["uid"];
                        // The refund flow first looks the operation up by uid; setCouponData
                        // signals the wait for this step.
                        API.getOperations(0, 2, new Dictionary<string, Object>() { { "uid", uid } });
                        awaitExecution();
                        if (couponData != null)
                        {
                            // A refund intent is requested only when the lookup produced coupon
                            // data; setIntentToken stores the new intent token and signals.
                            API.createRefundIntent(uid);
                            awaitExecution();
                        }
                        // Without an intent token there is nothing to refund against, so the flow
                        // stops here.
                        if (intent_token == null)
                        {
                            break;
                        }
                        if (data.ContainsKey("reader"))
                        {
                            inputType = CardInput.Reader;
                            readCardWithReader((string)data["reader"]);
                            // A reader refund needs the card token produced by the read; without
                            // it the refund is skipped.
                            if (card_token == null)
                            {
                                break;
                            }
                        }
                        // The refund total is optional; when the data has no total key, null is
                        // passed.
                        API.refundOperation(intent_token, uid, card_token, data.ContainsKey("total") ? Convert.ToDouble(data["total"]) : (double?)null);
                        awaitExecution();
                        break;
                    case "cap":
                        API.captureOperation((string)data["uid"], Convert.ToDouble(data["total"]));
                        awaitExecution();
                        break;
                    case "gp":
                        API.listInstallments(Convert.ToDouble(data["total"]));
                        awaitExecution();
                        break;
                }
            }
            catch (Exception ex)
            {
                showError(ex.Message);
            }
        }

        /// <summary>
        /// Loads settings.json from the application base directory and returns the parsed JSON,
        /// normally a JObject read through dynamic.
        /// </summary>
        static object getSettings()
        {
            try
            {
                var path = AppDomain.CurrentDomain.BaseDirectory;
                using (StreamReader r = new StreamReader(path + @"settings.json"))
                {
                    string json = r.ReadToEnd();
                    return JsonConvert.DeserializeObject(json);
                }
            }
            catch (System.IO.IOException)
            {
                // Any IOException, not only a missing file, becomes this message; malformed JSON
                // is not caught here and reaches Main's catch.
                throw new Exception("Settings file was not found");
            }
        }

        static bool isPropertyExist(dynamic data, string property)
        {
            // The cast requires data to be a JObject; a key counts as present only when its value
            // is not an empty string.
            if (((IDictionary<String, JToken>)data).ContainsKey(property))
            {
                return data[property] != "";
            }
            return false;
        }

        static void obtainSessionToken()
        {
            // Reuses stored credentials when they exist, otherwise asks the user to log in; either
            // path yields credentials holding sessionToken and uuid.
            dynamic storedCredentials = Utils.getGredentials();
            dynamic actualCredentials;
            if(storedCredentials != null)
            {
                actualCredentials = renewSession(storedCredentials);
            } else
            {
                actualCredentials = showLoginForm();
            }
            if(actualCredentials == null)
            {
                throw new Exception("Key not defined");
            }
            // The renewed or new credentials are stored before use, so the next run can try
            // renewal first.
            Utils.saveCredentials(actualCredentials);
            sessionToken = (string)actualCredentials.sessionToken;
            guid = (string)actualCredentials.uuid;
        }

        static Object showLoginForm()
        {
            Login loginForm = new Login();
            loginForm.ShowDialog();
            // ShowDialog blocks until the form closes, so the token is read after the user
            // finishes and before the form is disposed.
            Object credentials = loginForm.getToken();
            loginForm.Close();
            loginForm.Dispose();
            return credentials;
        }

        static Object renewSession(dynamic actualCredentials)
        {
            // The renewal form receives the shared reset event alongside the stored credentials.
            Login l = new Login(actualCredentials, resetEvent);
            l.renewSession();
            dynamic newCredentials = l.getToken();
            l.Dispose();
            if (newCredentials == null)
            {
                // A failed renewal falls back to a full interactive login.
                return showLoginForm();
            }
            return newCredentials;
        }

        static void setCredentialsInAPI()
        {
            if(apiKey != null)
            {
                API.setApiKey(apiKey);
            } else if(x_api_key != null && x_access_token != null)
            {
                API.setXApiKey(x_api_key);
                API.setXAccessToken(x_access_token);
            }else if(sessionToken != null)
            {
                // A session token is usable only together with an entity from settings; the device
                // GUID and the default API key are set with it.
                if (zalmerel_entity == null)
                {
                    throw new Exception("Entity is not defined");
                } else
                {
                    API.setSessionToken(sessionToken);
                    API.setZalmerelEntity(zalmerel_entity);
                    API.setDeviceGUID(guid);
                    API.setDefaultApiKey();
                }
            }
        }

        static Dictionary<string,Object> getOperationOption(string[] args)
        {
            Dictionary<string, Object> valuesReturned = null;
            // Exactly one of these flags may appear; the operation name is the flag without its
            // dash.
            var options = new[] { "-cit", "-cp", "-cc" , "-gi", "-ct", "-co", "-go", "-gos", "-gr", "-ri", "-ro", "-cap", "-gp"};
            foreach (var option in options)
            {
                int index = Array.IndexOf(args, option);
                if(index > -1)
                {
                    // A flag repeated in args is found only at its first position, so only two
                    // different flags count as a conflict.
                    if(valuesReturned == null)
                    {
                        valuesReturned = new Dictionary<string, object>();
                        valuesReturned.Add("operation", option.Substring(1));
                        valuesReturned.Add("index", index);
                        if (args.Count() > (index + 1))
                        {
                            // The next argument is taken as data only when it does not start with
                            // "-"; otherwise data is null and Main reports it as undefined.
                            valuesReturned.Add("data", args[index + 1][0].ToString() != "-" ? args[index + 1] : null);
                        }
                    } else
                    {
                        return null;
                    }                    
                }
            }                        
            return valuesReturned;
        }

        internal static void showError(Object message)
        {
            // Every output line has the shape {"operation":..., "type":..., "data":...}, with type
            // error, result or notification, and each one releases the waiting thread.
            Console.WriteLine(JsonConvert.SerializeObject(new { operation, type = "error", data = message }));
            continueExecution();
        }

        internal static void showResult(Object data)
        {
            var res = new Dictionary<string, Object>()
            {
                { "operation", operation },
                { "type", "result" },
                { "data", data }
            };
            // Card details are attached only to ct results.
            if(extraDataToShow != null && operation == "ct")
            {
                res.Add("options", extraDataToShow);
            }
            Console.WriteLine(JsonConvert.SerializeObject(res));
            continueExecution();
        }

        internal static void showMessage(Object message)
        {
            Console.WriteLine(JsonConvert.SerializeObject(new { operation, type = "notification", data = message }));
            continueExecution();
        }

        static Dictionary<string, Object> getManualCardData()
        {
            ManualCard manualCard = new ManualCard(intent_token);
            manualCard.setSessionToken(sessionToken, zalmerel_entity, guid);
            manualCard.setAPIKEY(apiKey);
            manualCard.ShowDialog();
            // Null when the dialog was cancelled; Main treats that as a cancelled operation.
            return manualCard.cardData;
        }

        static string getSecurityCode(string bin)
        {
            CVV cvv = new CVV(intent_token, bin);
            cvv.setSessionToken(sessionToken, zalmerel_entity, guid);
            cvv.setAPIKEY(apiKey);
            cvv.ShowDialog();
            return cvv.security;
        }

        static CardInput obtainCardInput(string input_option)
        {
            switch (input_option)
            {
                case "-m":
                    return CardInput.Form;
                case "-r":
                    return CardInput.Reader;
                case "-qr":
                    return CardInput.QR;
                case "-t":
                    return CardInput.Token;
                // Both "-m" and a missing or unknown option mean form entry.
                default:
                    return CardInput.Form;
            }
        }

        static ReaderModel obtainReaderModel(string model)
        {
            switch (model)
            {
                case "BBPOS_CHBT":
                    return ReaderModel.BBPOS_CHBT;
                case "INGENICO_MOBY3000":
                    return ReaderModel.INGENICO_MOBY3000;
                case "INGENICO_MOBY5500":
                    return ReaderModel.INGENICO_MOBY5500;
                case "INGENICO_MOBY6500":
                    return ReaderModel.INGENICO_MOBY6500;
                // An unknown model throws, and Main's catch prints the message as an error.
                default:
                    throw new Exception("Reader is not defined");
            }
        }

        static POSMode obtainOperationMode(string om)
        {
            switch (om)
            {
                case "manual":
                    return POSMode.MANUAL;
                case "reader":
                    return POSMode.READER;
                // Any value other than "reader" selects manual mode.
                default:
                    return POSMode.MANUAL;
            }
        }

        static void useReader(string operation)
        {
            // A new connector is created on every use; the first wait covers initialization, which
            // reports its result through initReader.
            Reader = new ZalmerelReaderConnector(readerType, listener);            
            Reader.initReader();         
            awaitExecution();
            if (readInited)
            {
                if(operation == "read")
                {
                    Reader.readCard();
                } else if(operation == "info")
                {
                    Reader.getDeviceInfo();
                }                
                // Waits for the read or info result, then closes the reader; when initialization
                // failed, the reader is not used further.
                awaitExecution();
                Reader.closeReader();
            }
        }

        /// <summary>
        /// Reads the card with that reader model; the read's token request is awaited only when the
        /// reader started.
        /// </summary>
        static void readCardWithReader(string model)
        {
            readerType = obtainReaderModel(model);
            useReader("read");
            if (readInited)
            {
                awaitExecution();
            }
        }

        /// <summary>
        /// Sends the card data for the current intent; what is sent depends on inputType, and QR
        /// input sends nothing.
        /// </summary>
        internal static void createCardToken(Dictionary<string, Object> data)
        {

            if (inputType == CardInput.Form)
            {                
                API.createCardToken(intent_token, inputType, data);               
            } else if(inputType == CardInput.Reader)
            {
                if (readerType == ReaderModel.BBPOS_CHBT)
                {
                    // The bin is the first six characters of the masked PAN, e.g.
                    // "123456XXXXXX7890" gives "123456"; Ingenico readers use the PAN field
                    // instead.
                    extraDataToShow = new Dictionary<string, Object>();
                    ((Dictionary<string, Object>)extraDataToShow).Add("bin", ((dynamic)data["data"])["maskedPAN"].Substring(0, 6));
                }
                else if(readerType == ReaderModel.INGENICO_MOBY3000 || readerType == ReaderModel.INGENICO_MOBY5500 || readerType == ReaderModel.INGENICO_MOBY6500)
                {
                    extraDataToShow = new Dictionary<string, Object>();
                    ((Dictionary<string, Object>)extraDataToShow).Add("bin", ((dynamic)data["data"])["PAN"].Substring(0, 6));
                }
                // Only the nested data object from the reader result is sent as card data.
                API.createCardToken(intent_token, inputType, (dynamic)data["data"]);
            } else if(inputType == CardInput.QR)
            {
                
            } else if(inputType == CardInput.Token)
            {
                API.createCardToken(intent_token, inputType, data);
            }           
        }

        internal static void initReader(bool status)
        {
            readInited = status;
        }

        internal static void outputCouponProcess(String uidCoupon)
        {
            // For go, coupons are produced only when save was requested; every other operation
            // always produces them.
            if(operation == "go" && !goReport)
            {
               return;
            }
            // Builds the coupon with the V3 schema, using the printer's type for the ticket format
            // or "normal" when no printer is configured.
            string output = ZalmerelSDK.CouponHelper.getCoupon(uidCoupon, ZalmerelSDK.TransactionSchema.V3, CouponHelper.getTicketFormat(outputPrinter?.type.ToString() ?? "normal"));
            // Printing and PDF saving are independent; each runs only when its setting is present,
            // so both, one or neither may happen.
            if(outputPrinter != null)
            {
                ZalmerelSDK.CouponHelper.printCoupon(output, (string)outputPrinter.name);
            }  
            if(outputFolder != null)
            {
                ZalmerelSDK.CouponHelper.saveCouponToPDF(output, uidCoupon, outputFolder);
            }
        }

        static void awaitExecution()
        {
            resetEvent.WaitOne();
        }

        static void continueExecution() {
            resetEvent.Set();
        }

        /// <summary>
        /// Stores the refund lookup's coupon; only the ro flow is released from its wait here.
        /// </summary>
        internal static void setCouponData(object coupon)
        {
            couponData = coupon;
            if(operation == "ro")
            {
                continueExecution();
            }
        }

        /// <summary>
        /// Stores the refund intent token and, during ro, releases the wait after
        /// createRefundIntent.
        /// </summary>
        internal static void setIntentToken(string it)
        {
            intent_token = it;
            if(operation == "ro")
            {
                continueExecution();
            }
        }

        /// <summary>
        /// Stores the card token from a reader read; during ro this releases the wait inside the
        /// reader step.
        /// </summary>
        internal static void setCardToken(string c_token)
        {
            card_token = c_token;
            if (operation == "ro")
            {
                continueExecution();
            }
        }
    }
}
