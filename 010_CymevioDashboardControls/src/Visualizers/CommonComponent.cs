using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Windows.Forms.Design;

using Cymevio.Dashboard.Core.Data;
using Cymevio.Common.Framework.Services;
using Cymevio.Business.Framework;
using Cymevio.Framework.Services;

namespace Cymevio.Dashboard.Controls.Visualizers
{
    /// <summary>
    /// Image panel: shows either a remote URL or a local file in a docked PictureBox.
    /// </summary>
    [Designer(typeof(CommonComponentDesigner))]
    public class CommonComponent : BaseComponent
    {
        ImageDComponent imgitem;
        private System.ComponentModel.IContainer components = null;

        public PictureBox ImgBox { get; set; }

        public CommonComponent()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Visualizes immediately on init, so the image starts loading as soon as the component is
        /// bound.
        /// </summary>
        public override void InitControl(IDashboardService dbService, IProjectService ips, IMainService mainService, IFrameworkServiceProvider ifsp, BaseDComponent item)
        {
            base.InitControl(dbService, ips, mainService, ifsp, item);
            imgitem = item as ImageDComponent;
            _VisualizeItem(false);
        }

        public override void LoadVisualizer()
        {
            try
            {
                this.ImgBox.BringToFront();

                // Each call adds another handler, so calling LoadVisualizer repeatedly runs the
                // completion handler that many times.
                this.ImgBox.LoadCompleted += new AsyncCompletedEventHandler(imgBox_LoadCompleted);
            }
            catch (Exception e)
            {
                ShowError(e);
            }
        }

        /// <summary>
        /// Ends the progress started in _VisualizeItem once the PictureBox has loaded an image.
        /// </summary>
        void imgBox_LoadCompleted(object sender, AsyncCompletedEventArgs e)
        {
            ShowInfo("Loading...", 100);
            StopProgress();
            this.ImgBox.BringToFront(); 
        }

        protected override void _VisualizeItem(bool designMode)
        {
            try
            {
                StartProgress();
                ShowInfo("Loading...", 10);

                // For a remote source the image is loaded from imgitem.Url; any other source reads
                // a local file path.
                if (imgitem.Source == ImageDComponent.ImageSource.Url)
                {
                    this.ImgBox.LoadAsync(this.imgitem.Url);
                }
                else
                {
                    // An empty path skips loading and leaves the current image in place.
                    if (imgitem.Path != string.Empty)
                    {
                        ShowInfo("Loading...", 50);
                        // Image.FromFile keeps the file locked while the image is in use.
                        System.Drawing.Image image = System.Drawing.Image.FromFile(this.imgitem.Path);

                        this.ImgBox.Image = image;
                    }
                }

                // Progress stops at 90 here; only the LoadCompleted handler reports 100 and stops
                // the progress indicator.
                ShowInfo("Loading...", 90);
                this.ImgBox.BringToFront();
            }
            catch (Exception e)
            {
                ShowError(e);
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
            this.ImgBox = new PictureBox();
            ((ISupportInitialize)(this.ImgBox)).BeginInit();
            this.SuspendLayout();
            // 
            // imgBox
            // 
            this.ImgBox.BackColor = System.Drawing.Color.White;
            this.ImgBox.Dock = DockStyle.Fill;
            this.ImgBox.Location = new System.Drawing.Point(0, 0);
            this.ImgBox.Name = "imgBox";
            this.ImgBox.Size = new System.Drawing.Size(467, 324);
            this.ImgBox.TabIndex = 0;
            this.ImgBox.TabStop = false;
            // 
            // CommonComponent
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.ImgBox);
            this.Name = "ImageVisControl";
            this.Size = new System.Drawing.Size(467, 324);
            ((ISupportInitialize)(this.ImgBox)).EndInit();
            this.ResumeLayout(false);
        }
    }

    public class CommonComponentDesigner : System.Windows.Forms.Design.ControlDesigner
    {
        public override void Initialize(IComponent comp)
        {
            base.Initialize(comp);
            CommonComponent control = (CommonComponent)comp;

            EnableDesignMode(control.ImgBox, "ImgBox");
        }

    }
}
