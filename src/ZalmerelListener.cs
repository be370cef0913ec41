/*
 * Routes every SDK callback to static members of Program, picking the path by the success flag
 * and, for several callbacks, by the shared Program.operation string, which must already be set
 * when the callback arrives. Most successes go to showResult and failures to showError. Some
 * callbacks instead pass a value back into Program (card token, intent token, coupon data) so that
 * a multi-step flow keeps going from the callback. The reader init and disconnect events also
 * update reader state through initReader.
 */
using ZalmerelSDK;
using System.Collections.Generic;

namespace Zalmerel
{
    class ZalmerelListener : IZalmerelListener
    {
        /// <summary>
        /// On success, "ct" prints the whole response, while "ro" hands only the token on to
        /// setCardToken. Any other operation value does nothing on success.
        /// </summary>
        public void onCardTokenCreated(bool result, Dictionary<string, object> data)
        {
            if (result)
            {
                if (Program.operation == "ct")
                {
                    Program.showResult(data);
                }
                else if (Program.operation == "ro")
                {
                    // The nested data["data"]["token"] lookup is bound at runtime through dynamic,
                    // so the compiler does not check the response shape.
                    Program.setCardToken(((dynamic)data["data"])["token"].ToString());
                }
            }
            else
            {
                Program.showError(data);
            }
        }

        public void onInstallmentsGetted(bool result, Dictionary<string, object> data)
        {
            if (result)
            {
                Program.showResult(data);
            }
            else
            {
                Program.showError(data);
            }
        }

        public void onOperationConfirmed(bool result, Dictionary<string, object> data)
        {
            if (result)
            {
                // The id is passed to outputCouponProcess before the full response is shown. The
                // string cast is bound at runtime and depends on the node holding a string.
                Program.outputCouponProcess((string)((dynamic)data["data"])["id"]);
                Program.showResult(data);
            }
            else
            {
                Program.showError(data);
            }
        }

        public void onOperationData(bool result, Dictionary<string, object> data)
        {
            if (result)
            {
                // Only "go" reads the deeper transaction.payment.id path. Every other operation
                // shows the response without it.
                if (Program.operation == "go")
                {
                    Program.outputCouponProcess((string)((dynamic)data["data"])["transaction"]["payment"]["id"]);
                }

                Program.showResult(data);
            }
            else
            {
                Program.showError(data);
            }
        }

        public void onRead(bool status, Dictionary<string, object> data)
        {
            // Successful read data goes straight to createCardToken, and its outcome comes back
            // through onCardTokenCreated. A failure shows only the "message" entry, so that key
            // must be present.
            if (status) Program.createCardToken(data);
            else Program.showError(data["message"].ToString());
        }

        public void onReadNotification(Dictionary<string, object> data)
        {
            Program.showMessage(data);
        }

        public void onReaderDisconnect(Dictionary<string, object> data)
        {
            // Reader state is marked as not initialised before the disconnect message is shown.
            Program.initReader(false);
            Program.showMessage(data);
        }

        public void onReaderError(Dictionary<string, object> errorData)
        {
            Program.showError(errorData);
        }

        public void onReaderInformationConsulted(Dictionary<string, object> data)
        {
            Program.showMessage(data);
        }

        public void onReaderInit(Dictionary<string, object> data)
        {
            // Reader state is marked as initialised before the message is shown, the mirror of
            // onReaderDisconnect.
            Program.initReader(true);
            Program.showMessage(data);
        }

        public void onOperationRefunded(bool result, Dictionary<string, object> data)
        {
            if (result)
            {
                Program.showResult(data);
            }
            else
            {
                Program.showError(data);
            }
        }

        public void onOperationCaptured(bool result, Dictionary<string, object> data)
        {
            if (result)
            {
                Program.showResult(data);
            }
            else
            {
                Program.showError(data);
            }
        }

        public void onUpdateError(Dictionary<string, object> data)
        {
        }

        public void onUpdateChecked(Dictionary<string, object> data)
        {
        }

        public void onUpdateProgress(double percentage)
        {
        }

        public void onUpdateResult(Dictionary<string, object> data)
        {
        }

        public void onError(string message)
        {
            // This is the only error path that receives a plain string instead of a response
            // dictionary.
            Program.showError(message);
        }

        public void onCustomerCreated(bool result, Dictionary<string, object> data)
        {
            if (result)
            {
                Program.showResult(data);
            }
            else
            {
                Program.showError(data);
            }
        }

        public void onOperationsListed(bool result, Dictionary<string, object> data)
        {
            if(result)
            {
                // "ro" needs exactly one listed document. For example, a Count of 0 or 2 gives the
                // "UID not valid for refund" error instead of setting coupon data. "gos" shows the
                // list, and other operations do nothing on success.
                if(Program.operation == "ro")
                {
                    if(((dynamic)data["data"])["docs"].Count == 1)
                    {
                        Program.setCouponData(((dynamic)data["data"])["docs"][0]);
                    }
                    else Program.showError("UID not valid for refund");
                }
                else if(Program.operation == "gos")
                {
                    Program.showResult(data);
                }
            }
            else
            {
                Program.showError(data);
            }
        }

        public void onIntentCreated(bool result, Dictionary<string, object> data)
        {
            if (result)
            {
                if (Program.operation == "ro")
                {
                    // Takes .Value of the token node rather than its ToString result, unlike
                    // onCardTokenCreated. Only "ro" uses the intent token, and other operations
                    // ignore a successful result.
                    Program.setIntentToken(((dynamic)data["data"])["token"].Value);
                }
            }
            else
            {
                Program.showError(data);
            }
        }

        public void onCheckoutCreated(bool result, Dictionary<string, object> data)
        {
            if (result)
            {
                Program.showResult(data);
            }
            else
            {
                Program.showError(data);
            }
        }

        public void onPosCreated(bool result, Dictionary<string, object> data)
        {
            if (result)
            {
                Program.showResult(data);
            }
            else
            {
                Program.showError(data);
            }
        }
    }
}
