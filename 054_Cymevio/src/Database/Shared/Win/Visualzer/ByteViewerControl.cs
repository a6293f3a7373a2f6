/*
 * Turns a byte array into hex-dump text in a read-only, monospaced, unwrapped text box, and each
 * SetBytes call rebuilds the whole text.
 */
using System;
using System.Drawing;
using System.Text;
using System.Windows.Forms;

namespace Cymevio.Database.Shared.Win.Visualzer
{
    /// <summary>
    /// Hex dump of a binary value: offset, 16 bytes in hex and their printable characters per line.
    /// </summary>
    public class ByteViewerControl : UserControl
    {
        private readonly TextBox text = new TextBox { Multiline = true, ReadOnly = true, ScrollBars = ScrollBars.Both, WordWrap = false, Dock = DockStyle.Fill };

        public ByteViewerControl()
        {
            text.Font = new Font(FontFamily.GenericMonospace, 9f);
            Controls.Add(text);
        }

        public void SetBytes(byte[] bytes)
        {
            var sb = new StringBuilder();
            for (int i = 0; i < bytes.Length; i += 16)
            {
                // n is the number of bytes in this row. It is 16 on every row except possibly the
                // last, so 20 bytes give rows of 16 and 4.
                int n = Math.Min(16, bytes.Length - i);
                sb.Append(i.ToString("X8")).Append("  ");
                for (int j = 0; j < 16; j++)
                    sb.Append(j < n ? bytes[i + j].ToString("X2") + " " : "   ");
                sb.Append(' ');
                for (int j = 0; j < n; j++)
                {
                    char c = (char)bytes[i + j];
                    // Only bytes 32 to 126 are shown as themselves, and every other byte appears
                    // as a dot.
                    sb.Append(c >= 32 && c < 127 ? c : '.');
                }
                sb.AppendLine();
            }
            text.Text = sb.ToString();
        }
    }
}
