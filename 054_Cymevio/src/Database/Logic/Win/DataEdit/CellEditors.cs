/*
 * Three modal cell editors that the caller opens with ShowDialog and then reads back. ImageEditor
 * and TextEditor are filled through InitData first, and their result properties stay null unless
 * the user loads an image or confirms binary text. FileBrowseForm reads the chosen file's bytes on
 * OK. None of them writes to a cell itself; the caller decides what to store from the returned
 * property.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Text;
using System.Windows.Forms;

namespace Cymevio.Database.Logic.Win.DataEdit
{
    /// <summary>
    /// Edits a picture cell: shows the stored image; Load replaces it with an image file.
    /// ImageData holds the new bytes (PNG), or null when nothing was changed.
    /// </summary>
    public class ImageEditor : Form
    {
        private readonly PictureBox picture = new PictureBox { Dock = DockStyle.Fill, SizeMode = PictureBoxSizeMode.Zoom };

        public ImageEditor()
        {
            Text = "Image Editor";
            Size = new Size(500, 400);
            StartPosition = FormStartPosition.CenterParent;
            var load = new Button { Text = "Load...", Dock = DockStyle.Left };
            var ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Dock = DockStyle.Right };
            var cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Dock = DockStyle.Right };
            load.Click += (s, e) => LoadImage();
            var buttons = new Panel { Dock = DockStyle.Bottom, Height = 30 };
            buttons.Controls.AddRange(new Control[] { load, cancel, ok });
            Controls.Add(picture);
            Controls.Add(buttons);
            AcceptButton = ok;
            CancelButton = cancel;
        }

        /// <summary>
        /// Stays null until Load succeeds, so the caller can tell an untouched image from a
        /// replaced one.
        /// </summary>
        public object ImageData { get; private set; }

        public void InitData(object obj)
        {
            // Anything but a non-empty byte[] (null, DBNull, an empty array) leaves the picture
            // empty. Bytes that do not decode as an image raise ArgumentException, which also
            // leaves it empty.
            if (obj is byte[] bytes && bytes.Length > 0)
            {
                try
                {
                    picture.Image = Image.FromStream(new MemoryStream(bytes));
                }
                catch (ArgumentException)
                {
                    picture.Image = null;
                }
            }
        }

        private void LoadImage()
        {
            using (var dlg = new OpenFileDialog { Filter = "Images|*.png;*.jpg;*.jpeg;*.gif;*.bmp|All Files (*.*)|*.*" })
            {
                if (dlg.ShowDialog(this) != DialogResult.OK)
                    return;
                // The file image is disposed after re-encoding, so the preview is decoded again
                // from the PNG bytes rather than kept tied to the file. Example: a JPEG chosen
                // here ends up in ImageData as PNG bytes.
                using (var image = Image.FromFile(dlg.FileName))
                using (var ms = new MemoryStream())
                {
                    image.Save(ms, ImageFormat.Png);
                    ImageData = ms.ToArray();
                    picture.Image = Image.FromStream(new MemoryStream((byte[])ImageData));
                }
            }
        }
    }

    /// <summary>
    /// Edits a text cell, or a byte[] cell as UTF-8 text (BLOBData then holds the new bytes).
    /// </summary>
    public class TextEditor : Form
    {
        private readonly TextBox text = new TextBox { Multiline = true, ScrollBars = ScrollBars.Both, WordWrap = false, Dock = DockStyle.Fill, AcceptsReturn = true, AcceptsTab = true };
        /// <summary>
        /// Set by InitData. When true, OK stores the text as UTF-8 bytes in BLOBData; otherwise the
        /// caller reads textValue.
        /// </summary>
        private bool binary;

        public TextEditor()
        {
            Text = "Text Editor";
            Size = new Size(600, 450);
            StartPosition = FormStartPosition.CenterParent;
            var ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Dock = DockStyle.Right };
            var cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Dock = DockStyle.Right };
            var buttons = new Panel { Dock = DockStyle.Bottom, Height = 30 };
            buttons.Controls.AddRange(new Control[] { cancel, ok });
            Controls.Add(text);
            Controls.Add(buttons);
            // No AcceptButton is set, so with AcceptsReturn the Enter key adds a line to the text
            // instead of closing the form.
            CancelButton = cancel;
            ok.Click += (s, e) =>
            {
                // The Click handler runs before ShowDialog returns, so BLOBData is ready when the
                // caller sees OK.
                if (binary)
                    BLOBData = Encoding.UTF8.GetBytes(text.Text);
            };
        }

        public object BLOBData { get; private set; }

        public string textValue
        {
            get { return text.Text; }
        }

        public void InitData(object data, bool byteArrayEdit)
        {
            binary = byteArrayEdit;
            // A byte[] is shown decoded as UTF-8 text; null and DBNull leave the box unchanged.
            if (data is byte[] bytes)
                text.Text = Encoding.UTF8.GetString(bytes);
            else if (data != null && data != DBNull.Value)
                text.Text = Convert.ToString(data);
        }
    }

    /// <summary>
    /// Picks a file whose contents go into a binary cell; Data holds its bytes.
    /// </summary>
    public class FileBrowseForm : Form
    {
        private readonly TextBox path = new TextBox { Location = new Point(10, 12), Width = 360 };

        public FileBrowseForm()
        {
            Text = "Add File";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MinimizeBox = MaximizeBox = false;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(470, 80);
            var browse = new Button { Text = "...", Location = new Point(380, 10), Width = 75 };
            var ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Location = new Point(300, 45) };
            var cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Location = new Point(380, 45) };
            browse.Click += (s, e) =>
            {
                using (var dlg = new OpenFileDialog())
                    if (dlg.ShowDialog(this) == DialogResult.OK)
                        path.Text = dlg.FileName;
            };
            // A path that does not exist gives null Data, yet the form still closes with OK, so
            // the caller has to check Data. The whole file is read into memory.
            ok.Click += (s, e) => Data = File.Exists(path.Text) ? File.ReadAllBytes(path.Text) : null;
            Controls.AddRange(new Control[] { path, browse, ok, cancel });
            AcceptButton = ok;
            CancelButton = cancel;
        }

        public object Data { get; private set; }
    }
}
