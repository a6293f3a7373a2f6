/*
 * Shows an image dashboard item in a docked picture box, taken either from a URL or from a file
 * path held by an ImageDComponent. InitControl stores the item and renders it at once through
 * _VisualizeItem, which wraps the load in the inherited progress and info display. LoadVisualizer
 * hooks the picture box's load-completed event, whose handler ends the progress at 100 and brings
 * the image forward. The designer class lets the inner picture box be edited on the design
 * surface.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Cymevio.Business.Framework;
using Cymevio.Dashboard.Core.Data;
using Cymevio.Dashboard.Core.Logic;
using Cymevio.Framework.Services;
using System.Windows.Forms.Design;
using System.IO;


namespace Cymevio.Business.App.Win.Visualizers
{
    [Designer(typeof(ImageComponentDesigner))]
    public partial class ImageComponent : BaseVisualizer
    {
        #region Private Fields
        //Represents component for visualizing image
        private ImageDComponent imgitem;

        private System.ComponentModel.IContainer components = null;

        #endregion Private Fields

        #region Constructors

        /// <summary>
        /// Constructor
        /// </summary>
        public ImageComponent()
        {
            InitializeComponent();
        }

        #endregion Constructors

        #region Overrides

        public override void InitControl(IDashboardService dbService, IProjectService ips, IFrameworkServiceProvider ifsp, BaseDComponent item)
        {
            base.InitControl(dbService, ips, ifsp, item);
            // Null when the item is not an ImageDComponent; the first imgitem access in
            // _VisualizeItem then throws and is reported through ShowError.
            imgitem = item as ImageDComponent;
            _VisualizeItem(false);
        }

        public override void LoadVisualizer()
        {
            try
            {
                imgBox.BringToFront();

                imgBox.LoadCompleted += imgBox_LoadCompleted;
            }
            catch (Exception ex)
            {
                ShowError(ex);
            }
        }

        private void imgBox_LoadCompleted(object sender, AsyncCompletedEventArgs e)
        {
            ShowInfo("Loading...", 100);
            StopProgress();
            imgBox.BringToFront();
        }

        protected override void _VisualizeItem(bool designMode)
        {
            try
            {

            InfoControlToFront();
            StartProgress();
            ShowInfo("Loading...", 10);

            // The item's size mode is copied only when it differs, so an unchanged setting leaves
            // the picture box untouched.
            if (imgBox.SizeMode != imgitem.SizeMode)
                imgBox.SizeMode = imgitem.SizeMode;

            // A Url source takes precedence; otherwise a file is read only when Path is non-empty,
            // and with neither the current image stays.
            if (imgitem.Source == ImageDComponent.ImageSource.Url)
            {
                imgBox.Load(imgitem.Url);

            }
            else if (imgitem.Path != string.Empty)
            {
                ShowInfo("Loading...", 50);
                Image img = Image.FromFile(imgitem.Path);
                imgBox.Image = img;
            }

            ShowInfo("Loading...", 90);
            imgBox.BringToFront();

                
            }
            catch (Exception ex)
            {
                ShowError(ex);
            }
            finally
            {
                // Runs on success and on failure, so the info overlay is sent back even when
                // loading throws.
                InfoControlToBack();
            }
        }

        #endregion Overrides
    }
    public class ImageComponentDesigner : ControlDesigner
    {
        public override void Initialize(IComponent comp)
        {
            base.Initialize(comp);
            var item = ((ImageComponent)comp);
            this.EnableDesignMode(item.ImgBox, "ImgBox");
        }
    }
}
