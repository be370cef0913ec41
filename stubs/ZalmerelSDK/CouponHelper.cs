// Stand-in for the outside ZalmerelSDK: the coupon of a stored operation, a printer (it appends the coupon to
// printer-<name>.txt in the stand-in's folder) and the coupon as a PDF.
using System;
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json.Linq;
using PdfSharpCore.Drawing;
using PdfSharpCore.Pdf;

namespace ZalmerelSDK
{
    public static class CouponHelper
    {
        /// <summary>
        /// The coupon's width in characters: "ticket" is a narrow paper roll, anything else a normal page.
        /// </summary>
        public static int getTicketFormat(string type)
        {
            return type == "ticket" ? 32 : 48;
        }

        public static string getCoupon(string uid, TransactionSchema schema, int format)
        {
            JObject operation = Store.Update(store => (JObject)Store.Table(store, "operations")[uid ?? ""]);
            if (operation == null)
            {
                throw new ArgumentException("Operación no encontrada");
            }
            var lines = new List<string> { "ZALMEREL".PadLeft((format + 8) / 2), new string('-', format) };
            lines.AddRange(row("Operación", uid, format));
            lines.AddRange(row("Fecha", (string)operation["created"], format));
            lines.AddRange(row("Referencia", (string)operation["reference"], format));
            lines.AddRange(row("Tarjeta", operation["card"]["product"] + " **** " + operation["card"]["last4"], format));
            lines.AddRange(row("Plan", (string)operation["installment"], format));
            lines.AddRange(row("Total", "$" + operation["total"], format));
            lines.AddRange(row("Estado", (string)operation["status"]["text"], format));
            return string.Join(Environment.NewLine, lines);
        }

        public static void printCoupon(string coupon, string printerName)
        {
            File.AppendAllText(Path.Combine(Store.Folder, "printer-" + printerName + ".txt"), coupon + Environment.NewLine + Environment.NewLine);
        }

        public static void saveCouponToPDF(string coupon, string uid, string folder)
        {
            var document = new PdfDocument();
            XGraphics graphics = XGraphics.FromPdfPage(document.AddPage());
            var font = new XFont("DejaVu Sans Mono", 10);
            double y = 40;
            foreach (string line in coupon.Split(new[] { Environment.NewLine }, StringSplitOptions.None))
            {
                graphics.DrawString(line, font, XBrushes.Black, 40, y);
                y += 14;
            }
            Directory.CreateDirectory(folder);
            document.Save(Path.Combine(folder, uid + ".pdf"));
        }

        /// <summary>
        /// "Label: value" on one line of the coupon's width, the value to the right; a longer one is cut
        /// into lines of that width.
        /// </summary>
        private static IEnumerable<string> row(string label, string value, int width)
        {
            string text = label + ": " + value;
            if (text.Length <= width)
            {
                yield return label + ":" + value.PadLeft(width - label.Length - 1);
                yield break;
            }
            for (int i = 0; i < text.Length; i += width)
            {
                yield return text.Substring(i, Math.Min(width, text.Length - i));
            }
        }
    }
}
