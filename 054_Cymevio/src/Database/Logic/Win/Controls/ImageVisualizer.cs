/*
 * Shows a bitmap scaled to fit with its aspect ratio kept, and a toolbar button that saves the
 * shown image to a file.
 */
using System.Drawing;
using System.Windows.Forms;

namespace Cymevio.Database.Logic.Win.Controls
{
    /// <summary>
    /// Shows an image (a picture cell or a plotted chart), with a toolbar to save it.
    /// </summary>
    public class ImageVisualizer : UserControl
    {
        private readonly PictureBox picture = new PictureBox { Dock = DockStyle.Fill, SizeMode = PictureBoxSizeMode.Zoom };
        private readonly ToolStrip toolStrip = new ToolStrip();

        public ImageVisualizer()
        {
            var save = new ToolStripButton("Save...");
            save.Click += (s, e) => SaveImage();
            toolStrip.Items.Add(save);
            Controls.Add(picture);
            Controls.Add(toolStrip);
        }

        public bool ToolBarVisible
        {
            // Write-only; hiding the strip lets the picture, docked to fill, take its space.
            set { toolStrip.Visible = value; }
        }

        public void VisualizeImage(Bitmap bitmap)
        {
            picture.Image = bitmap;
        }

        /// <summary>
        /// The image is written as PNG whatever its source format. Nothing happens when no image is
        /// shown or the dialog is cancelled.
        /// </summary>
        private void SaveImage()
        {
            if (picture.Image == null)
                return;
            using (var dlg = new SaveFileDialog { Filter = "PNG Image (*.png)|*.png" })
                if (dlg.ShowDialog(this) == DialogResult.OK)
                    picture.Image.Save(dlg.FileName, System.Drawing.Imaging.ImageFormat.Png);
        }
    }
}
