/*
 * Shows a single picture for an image dashboard item inside a docked PictureBox. InitControl keeps
 * the item as an ImageDComponent, LoadVisualizer hooks the PictureBox completion event, and
 * _VisualizeItem takes the image either from Url, loaded asynchronously, or from Path, read
 * synchronously; both values first pass through GetParameterValues. Progress moves through
 * ShowInfo steps of 10, 50 and 90, and the completion handler finishes it for the asynchronous
 * branch. Errors from either branch go to ShowError.
 */
using System;
using Cymevio.Dashboard.Core;
using System.Windows.Forms;
using Cymevio.Dashboard.Core.Data;
using System.ComponentModel;

namespace Cymevio.Dashboard.Controls.Visualizers
{
    [System.ComponentModel.Designer(typeof(ImageComponentDesigner))]
    public class ImageComponentWin : BaseComponent
    {
        /// <summary>
        /// Null when the item passed to InitControl is not an ImageDComponent; _VisualizeItem then
        /// draws nothing.
        /// </summary>
        ImageDComponent imgitem;

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.PictureBox imgBox;

        public ImageComponentWin()
        {
            InitializeComponent();
        }

        public override void InitControl(Cymevio.Business.Framework.IDashboardService dbService, Cymevio.Business.Framework.IProjectService ips, Cymevio.Framework.Services.IMainService mainService, Cymevio.Common.Framework.Services.IFrameworkServiceProvider ifsp, BaseDComponent item)
        {
            base.InitControl(dbService, ips, mainService, ifsp, item);
            this.imgitem = item as ImageDComponent;
        }

        public override void LoadVisualizer()
        {
            try
            {
                imgBox.BringToFront();
                // PictureBox raises LoadCompleted only for asynchronous loads such as the
                // LoadAsync call in _VisualizeItem, so the handler is attached here before the
                // first visualization.
                imgBox.LoadCompleted += new System.ComponentModel.AsyncCompletedEventHandler(imgBox_LoadCompleted);
            }
            catch (Exception ex)
            {
                ShowError(ex);
            }
        }

        /// <summary>
        /// Finishes the asynchronous load: reports any load error, moves progress to 100, stops it
        /// and raises the PictureBox above sibling controls.
        /// </summary>
        void imgBox_LoadCompleted(object sender, System.ComponentModel.AsyncCompletedEventArgs e)
        {
            if (e.Error != null)
                ShowError(e.Error);
            ShowInfo("Loading...", 100);
            StopProgress();
            imgBox.BringToFront();
        }

        protected override void _VisualizeItem(bool designMode)
        { 
 
            // Design mode skips loading entirely, including the progress display.
            if (designMode)
                return;

            try
            {

                if (imgitem == null)
                    return;

                StartProgress();
                ShowInfo("Loading...", 10);
                // The "file" source loads Url through PictureBox.LoadAsync. Other sources read Path
                // with Image.FromFile. Both values pass through GetParameterValues first. An empty
                // Path leaves the current image in place.
                if (imgitem.Source == ImageDComponent.ImageSource.Url)
                {
                    string file = GetParameterValues(imgitem.Url);
                    imgBox.LoadAsync(file);
                }
                else
                {
                    if (imgitem.Path != string.Empty)
                    {
                        ShowInfo("Loading...", 50);
                        System.Drawing.Image img=System.Drawing.Image.FromFile(GetParameterValues(imgitem.Path));
                        imgBox.Image = img;
                    }
                }
  
                ShowInfo("Loading...", 90);
                imgBox.BringToFront();
            }
            catch (Exception ex)
            {
                ShowError(ex);
            }
 
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.imgBox = new System.Windows.Forms.PictureBox();
            ((System.ComponentModel.ISupportInitialize)(this.imgBox)).BeginInit();
            this.SuspendLayout();
            // 
            // imgBox
            // 
            this.imgBox.BackColor = System.Drawing.Color.White;
            this.imgBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.imgBox.Location = new System.Drawing.Point(0, 0);
            this.imgBox.Name = "imgBox";
            this.imgBox.Size = new System.Drawing.Size(467, 324);
            this.imgBox.TabIndex = 0;
            this.imgBox.TabStop = false;
            // 
            // ImageVisControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.imgBox);
            this.Name = "ImageVisControl";
            this.Size = new System.Drawing.Size(467, 324);
            ((System.ComponentModel.ISupportInitialize)(this.imgBox)).EndInit();
            this.ResumeLayout(false);
        }

        public System.Windows.Forms.PictureBox ImgBox
        {
            get { return imgBox; }
            set { imgBox = value; }
        }
    }

    public class ImageComponentDesigner : System.Windows.Forms.Design.ControlDesigner
    {
        public override void Initialize(System.ComponentModel.IComponent comp)
        {
            base.Initialize(comp);
            ImageComponentWin ugCom = (ImageComponentWin)comp;
            // Lets the designer select and edit the inner PictureBox as a child named ImgBox,
            // reached through the public ImgBox property.
            this.EnableDesignMode(ugCom.ImgBox, "ImgBox");
        }
    }

}
