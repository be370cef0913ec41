/*
 * Forwards callbacks from the Zalmerel SDK to the form given in the constructor. Installment
 * lookup results and errors are the events it acts on. Which form method gets an installment
 * result depends on the form's exact runtime type: ManualCard.paymentDataReturn or
 * CVV.setCardInformation. An error shows a message box and, for a CVV form, also reports a failed
 * lookup with null data.
 */
using ZalmerelSDK;
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace Zalmerel
{
    internal class APIListener : IZalmerelListener
    {
        /// <summary>
        /// Set once in the constructor and read by each handled callback to decide where a result
        /// goes.
        /// </summary>
        private Form principalForm;

        /// <summary>
        /// A null form makes both handled callbacks throw when they call GetType; onError would
        /// throw only after its message box closes.
        /// </summary>
        public APIListener(Form form)
        {
            principalForm = form;
        }

        public void onCardTokenCreated(bool result, Dictionary<string, object> data)
        {
            throw new NotImplementedException();
        }

        public void onCheckoutCreated(bool result, Dictionary<string, object> data)
        {
            throw new NotImplementedException();
        }

        public void onCustomerCreated(bool result, Dictionary<string, object> data)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Shown directly from the callback, with no owner form and no thread marshalling. A CVV form
        /// waits in Load for its lookup, so the error also ends that lookup as a failed one.
        /// </summary>
        public void onError(string message)
        {
            MessageBox.Show(message, "Error al procesar la operación", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            // The exact type comparison means a subclass of CVV does not match, so its lookup is
            // never ended by an error.
            if (principalForm.GetType() == typeof(CVV))
            {
                ((CVV)principalForm).setCardInformation(false, null);
            }
        }

        /// <summary>
        /// Passes result and data through unchanged, so the receiving form must read the dictionary
        /// keys itself.
        /// </summary>
        public void onInstallmentsGetted(bool result, Dictionary<string, object> data)
        {
            // ManualCard is tested first, and the return keeps the CVV test from running after a
            // match.
            if (principalForm.GetType() == typeof(ManualCard))
            {
                ((ManualCard)principalForm).paymentDataReturn(result, data);
                return;
            }
            // Any other form type, including subclasses of these two, falls through both tests, so
            // the result is dropped without notice.
            if(principalForm.GetType() == typeof(CVV))
            {
                ((CVV)principalForm).setCardInformation(result, data);
            }
        }

        public void onIntentCreated(bool result, Dictionary<string, object> data)
        {
            throw new NotImplementedException();
        }

        public void onOperationCaptured(bool result, Dictionary<string, object> data)
        {
            throw new NotImplementedException();
        }

        public void onOperationConfirmed(bool result, Dictionary<string, object> data)
        {
            throw new NotImplementedException();
        }

        public void onOperationData(bool result, Dictionary<string, object> data)
        {
            throw new NotImplementedException();
        }

        public void onOperationRefunded(bool result, Dictionary<string, object> data)
        {
            throw new NotImplementedException();
        }

        public void onOperationsListed(bool result, Dictionary<string, object> data)
        {
            throw new NotImplementedException();
        }

        public void onPosCreated(bool result, Dictionary<string, object> data)
        {
            throw new NotImplementedException();
        }

        public void onRead(bool status, Dictionary<string, object> data)
        {
            throw new NotImplementedException();
        }

        public void onReaderDisconnect(Dictionary<string, object> data)
        {
            throw new NotImplementedException();
        }

        public void onReaderError(Dictionary<string, object> errorData)
        {
            throw new NotImplementedException();
        }

        public void onReaderInformationConsulted(Dictionary<string, object> data)
        {
            throw new NotImplementedException();
        }

        public void onReaderInit(Dictionary<string, object> data)
        {
            throw new NotImplementedException();
        }

        public void onReadNotification(Dictionary<string, object> data)
        {
            throw new NotImplementedException();
        }

        public void onUpdateChecked(Dictionary<string, object> data)
        {
            throw new NotImplementedException();
        }

        public void onUpdateError(Dictionary<string, object> data)
        {
            throw new NotImplementedException();
        }

        public void onUpdateProgress(double percentage)
        {
            throw new NotImplementedException();
        }

        public void onUpdateResult(Dictionary<string, object> data)
        {
            throw new NotImplementedException();
        }
    }
}
