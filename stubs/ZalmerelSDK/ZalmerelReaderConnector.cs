// Stand-in for the outside ZalmerelSDK: a card reader device. The card presented to it is reader-card.json in
// the stand-in's folder (number, expiration, cardholder); each call's callbacks come in order on one new thread.
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using Newtonsoft.Json.Linq;

namespace ZalmerelSDK
{
    public class ZalmerelReaderConnector
    {
        private readonly ReaderModel model;
        private readonly IZalmerelListener listener;

        public ZalmerelReaderConnector(ReaderModel model, IZalmerelListener listener)
        {
            this.model = model;
            this.listener = listener;
        }

        public void initReader()
        {
            run(() => listener.onReaderInit(message("Lector " + model + " listo")));
        }

        public void readCard()
        {
            run(() =>
            {
                listener.onReadNotification(message("Acerque, inserte o deslice la tarjeta"));
                // The time a person takes to present the card.
                Thread.Sleep(500);
                string path = Path.Combine(Store.Folder, "reader-card.json");
                if (!File.Exists(path))
                {
                    listener.onRead(false, message("No se presentó ninguna tarjeta"));
                    return;
                }
                JObject card = JObject.Parse(File.ReadAllText(path));
                string number = (string)card["number"];
                var read = new Dictionary<string, object> { { "expiration", (string)card["expiration"] }, { "cardholder", (string)card["cardholder"] } };
                if (model == ReaderModel.BBPOS_CHBT)
                {
                    read["maskedPAN"] = number.Substring(0, 6) + new string('*', number.Length - 10) + number.Substring(number.Length - 4);
                }
                else
                {
                    read["PAN"] = number;
                }
                listener.onRead(true, new Dictionary<string, object> { { "data", read } });
            });
        }

        public void getDeviceInfo()
        {
            run(() => listener.onReaderInformationConsulted(new Dictionary<string, object> { { "model", model.ToString() }, { "serial", "SN-" + model } }));
        }

        public void closeReader()
        {
        }

        private static void run(Action callbacks)
        {
            new Thread(() => callbacks()).Start();
        }

        private static Dictionary<string, object> message(string text)
        {
            return new Dictionary<string, object> { { "message", text } };
        }
    }
}
