// Stand-in for the outside ZalmerelSDK: the enums and listener interfaces that the program uses.
using System.Collections.Generic;

namespace ZalmerelSDK
{
    public enum CardInput { Form, Reader, QR, Token }

    public enum ReaderModel { BBPOS_CHBT, INGENICO_MOBY3000, INGENICO_MOBY5500, INGENICO_MOBY6500 }

    public enum POSMode { MANUAL, READER }

    public enum TransactionSchema { V3 }

    /// <summary>
    /// Callbacks of the payment service and the card readers.
    /// </summary>
    public interface IZalmerelListener
    {
        void onError(string message);
        void onCheckoutCreated(bool result, Dictionary<string, object> data);
        void onPosCreated(bool result, Dictionary<string, object> data);
        void onCustomerCreated(bool result, Dictionary<string, object> data);
        void onInstallmentsGetted(bool result, Dictionary<string, object> data);
        void onCardTokenCreated(bool result, Dictionary<string, object> data);
        void onOperationConfirmed(bool result, Dictionary<string, object> data);
        void onOperationData(bool result, Dictionary<string, object> data);
        void onOperationsListed(bool result, Dictionary<string, object> data);
        void onIntentCreated(bool result, Dictionary<string, object> data);
        void onOperationRefunded(bool result, Dictionary<string, object> data);
        void onOperationCaptured(bool result, Dictionary<string, object> data);
        void onReaderInit(Dictionary<string, object> data);
        void onReadNotification(Dictionary<string, object> data);
        void onReaderInformationConsulted(Dictionary<string, object> data);
        void onRead(bool status, Dictionary<string, object> data);
    }

    /// <summary>
    /// Callbacks of the sign-in service.
    /// </summary>
    public interface IZalmerelLoginListener
    {
        void onError(string message);
        void onSessionCreated(bool result, Dictionary<string, object> data);
        void onUserLogin(bool result, Dictionary<string, object> data);
        void onBiometricCreate(bool result, Dictionary<string, object> data);
        void onBiometricRenew(bool result, Dictionary<string, object> data);
    }
}
