// Stand-in for NReco.PdfGenerator's HtmlToPdfConverter: runs the wkhtmltopdf program (on PATH) on the HTML and returns the PDF bytes.
using System;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Text;

namespace NReco.PdfGenerator
{
    // Page margins in millimetres.
    public class PageMargins
    {
        /// <summary>
        /// Only Top and Bottom exist here; the real PageMargins also has Left and Right.
        /// </summary>
        public float? Top { get; set; }
        public float? Bottom { get; set; }
    }

    /// <summary>
    /// This stub runs wkhtmltopdf found on PATH, whereas the real converter uses its own bundled
    /// copy of the tool.
    /// </summary>
    public class HtmlToPdfConverter
    {
        public PageMargins Margins { get; set; } = new PageMargins();

        public byte[] GeneratePdf(string htmlContent)
        {
            var dir = Path.Combine(Path.GetTempPath(), "pdfgen-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            try
            {
                var input = Path.Combine(dir, "page.html");
                var output = Path.Combine(dir, "page.pdf");
                File.WriteAllText(input, htmlContent, Encoding.UTF8);
                var args = new StringBuilder("-q ");
                if (Margins?.Top != null)
                    args.Append("-T " + Margins.Top.Value.ToString(CultureInfo.InvariantCulture) + "mm ");
                if (Margins?.Bottom != null)
                    args.Append("-B " + Margins.Bottom.Value.ToString(CultureInfo.InvariantCulture) + "mm ");
                args.Append($"\"{input}\" \"{output}\"");
                var info = new ProcessStartInfo("wkhtmltopdf", args.ToString())
                {
                    UseShellExecute = false,
                    RedirectStandardError = true,
                    CreateNoWindow = true
                };
                using (var process = Process.Start(info))
                {
                    var error = process.StandardError.ReadToEnd();
                    process.WaitForExit();
                    if (process.ExitCode != 0 || !File.Exists(output))
                        throw new Exception($"wkhtmltopdf failed (exit code {process.ExitCode}): {error}");
                }
                return File.ReadAllBytes(output);
            }
            finally
            {
                Directory.Delete(dir, true);
            }
        }
    }
}
