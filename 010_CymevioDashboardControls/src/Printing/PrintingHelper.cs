using System.Drawing;
using System.Drawing.Printing;
using System.Windows.Forms;

namespace Cymevio.Common.Framework.Printing
{
    /// <summary>
    /// Prints an image on one page, scaled down (never up) to the page margins and centred.
    /// </summary>
    public static class PrintingHelper
    {
        public static void Print(Image image)
        {
            using (PrintDocument doc = CreateDocument(image))
            using (PrintDialog dialog = new PrintDialog { Document = doc, UseEXDialog = true })
            {
                if (dialog.ShowDialog() == DialogResult.OK)
                {
                    doc.Print();
                }
            }
        }

        public static void PrintPreview(Image image)
        {
            using (PrintDocument doc = CreateDocument(image))
            using (PrintPreviewDialog dialog = new PrintPreviewDialog { Document = doc })
            {
                dialog.ShowDialog();
            }
        }

        private static PrintDocument CreateDocument(Image image)
        {
            PrintDocument doc = new PrintDocument();
            doc.PrintPage += (s, e) =>
            {
                Rectangle area = e.MarginBounds;
                float scale = System.Math.Min(1f, System.Math.Min((float)area.Width / image.Width, (float)area.Height / image.Height));
                float w = image.Width * scale, h = image.Height * scale;
                e.Graphics.DrawImage(image, area.Left + (area.Width - w) / 2, area.Top + (area.Height - h) / 2, w, h);
            };
            return doc;
        }
    }
}
