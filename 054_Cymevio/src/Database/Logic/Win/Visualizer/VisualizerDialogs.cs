/*
 * Shows values taken from grid cells in small owned windows. ImageVisualizerDialog lays out every
 * value it can decode as a picture side by side, and TextVisualizerDialog joins the values into
 * lines of text. DataVisualizerDialog keeps one static window that shows a single value; it
 * decodes byte arrays as images first and falls back to a text view, and VisualizeIfOpen refills
 * that window in place while it stays open. DataSelectForm is a separate modal prompt for a
 * one-based row number.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Cymevio.Common.Framework.Services;
using Cymevio.Database.Logic.Win.Controls;

namespace Cymevio.Database.Logic.Win.Visualizer
{
    /// <summary>
    /// A tool window showing the selected cells as pictures (byte[] image data or Image values).
    /// </summary>
    public class ImageVisualizerDialog : Form
    {
        /// <summary>
        /// Used only to warn about values that fail to decode as images.
        /// </summary>
        private readonly IMessageService ims;
        /// <summary>
        /// AutoScroll lets many or large pictures overflow the window and be scrolled to.
        /// </summary>
        private readonly FlowLayoutPanel panel = new FlowLayoutPanel { Dock = DockStyle.Fill, AutoScroll = true };

        public ImageVisualizerDialog(IMessageService ims)
        {
            this.ims = ims;
            Text = "Image Visualizer";
            Size = new Size(640, 480);
            ShowInTaskbar = false;
            Controls.Add(panel);
        }

        public void VisualizeData(List<object> list)
        {
            // Clearing first makes each call replace the previous pictures instead of adding to
            // them.
            panel.Controls.Clear();
            foreach (object value in list)
            {
                // Image values are shown as they are, and only non-empty byte arrays are decoded.
                // Nulls, empty arrays and other types are skipped without a warning.
                Image image = value as Image;
                if (image == null && value is byte[] bytes && bytes.Length > 0)
                {
                    try
                    {
                        // Image.FromStream throws ArgumentException for data in no recognised
                        // image format, so each such value gets its own warning and is left out.
                        image = Image.FromStream(new MemoryStream(bytes));
                    }
                    catch (ArgumentException)
                    {
                        ims.ShowWarningDialog("The value is not an image.");
                    }
                }
                if (image != null)
                    panel.Controls.Add(new PictureBox { Image = image, SizeMode = PictureBoxSizeMode.AutoSize });
            }
        }
    }

    /// <summary>
    /// A tool window showing the selected cells as text, one value per line.
    /// </summary>
    public class TextVisualizerDialog : Form
    {
        private readonly TextVisualizer visualizer = new TextVisualizer { Dock = DockStyle.Fill };
        private readonly IMessageService ims;

        public TextVisualizerDialog(IMessageService ims)
        {
            this.ims = ims;
            Text = "Text Visualizer";
            Size = new Size(640, 480);
            ShowInTaskbar = false;
            Controls.Add(visualizer);
        }

        public void VisualizeData(List<object> list)
        {
            // Each value becomes one line. Convert.ToString turns null into an empty string, so a
            // null cell yields an empty line.
            visualizer.VisualizeData(string.Join(Environment.NewLine, list.Select(v => Convert.ToString(v))), ims);
        }
    }

    /// <summary>
    /// Shows the value of a double-clicked cell: pictures as an image, anything else as text. The
    /// window stays open and follows the selection (VisualizeIfOpen) until it is closed.
    /// </summary>
    public static class DataVisualizerDialog
    {
        /// <summary>
        /// The window is shared across calls. It is created on first use and created again after
        /// the user closes it, which disposes it.
        /// </summary>
        private static Form window;
        private static IMessageService messageService;

        public static void Visualize(object cellData, IWin32Window owner, Control view, IMessageService ims)
        {
            messageService = ims;
            // The IsDisposed check makes a closed window get replaced rather than reused.
            if (window == null || window.IsDisposed)
            {
                window = new Form { Text = "Value", Size = new Size(640, 480), ShowInTaskbar = false };
                // When no owner is given, the view itself owns the window.
                window.Show(owner ?? view);
            }
            Show(cellData);
        }

        /// <summary>
        /// Called as the selection moves. It does nothing unless a window opened by Visualize is
        /// still open.
        /// </summary>
        public static void VisualizeIfOpen(object tag)
        {
            if (window != null && !window.IsDisposed)
                Show(tag);
        }

        private static void Show(object value)
        {
            window.Controls.Clear();
            Control c;
            // Image bytes are decoded twice, once by IsImage as a probe and again here for
            // display.
            if (value is byte[] bytes && IsImage(bytes))
            {
                var iv = new ImageVisualizer();
                iv.VisualizeImage(new Bitmap(new MemoryStream(bytes)));
                c = iv;
            }
            else
            {
                var tv = new TextVisualizer();
                // Byte arrays that are not images are shown as hex pairs, so bytes 0x01 and 0xAB
                // become "01-AB". Other values go to the JSON view unchanged.
                tv.VisualizeDataAsJson(value is byte[] b ? BitConverter.ToString(b) : value);
                c = tv;
            }
            c.Dock = DockStyle.Fill;
            window.Controls.Add(c);
        }

        private static bool IsImage(byte[] bytes)
        {
            try
            {
                // The probe image is disposed at once; only whether decoding succeeded matters.
                using (Image.FromStream(new MemoryStream(bytes)))
                    return true;
            }
            catch (ArgumentException)
            {
                return false;
            }
        }
    }

    /// <summary>
    /// Asks for the row number to go to; Start is the chosen first row.
    /// </summary>
    public class DataSelectForm : Form
    {
        /// <summary>
        /// Minimum 1 keeps row numbers one-based, and a Maximum of int.MaxValue keeps the cast in
        /// Start in range.
        /// </summary>
        private readonly NumericUpDown number = new NumericUpDown { Minimum = 1, Maximum = int.MaxValue, Location = new Point(110, 12), Width = 120 };

        public DataSelectForm(int indexToGo, Cymevio.Database.Provider.DatabaseProvider provider)
        {
            Text = "Go to Row";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MinimizeBox = MaximizeBox = false;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(250, 80);
            // Math.Max lifts a zero or negative index to 1, because NumericUpDown throws when
            // Value is set below Minimum.
            number.Value = Math.Max(1, indexToGo);
            var ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Location = new Point(74, 45) };
            var cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Location = new Point(155, 45) };
            Controls.AddRange(new Control[] { new Label { Text = "First row:", Location = new Point(10, 15), AutoSize = true }, number, ok, cancel });
            // Enter and Esc trigger these buttons, and each button's DialogResult closes the form.
            AcceptButton = ok;
            CancelButton = cancel;
        }

        public int Start
        {
            get { return (int)number.Value; }
        }
    }
}
