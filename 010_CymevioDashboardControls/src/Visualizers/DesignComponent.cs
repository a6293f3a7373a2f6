/*
 * Shows a picture box that fills its parent and swaps it with the base class's info and progress
 * display while the item loads. InitControl runs the base setup first, keeps the item and then
 * visualizes it, so base state such as visSetup and comp is set before _VisualizeItem runs.
 * Double-clicking the image asks the visualizer setup, when one is present, to edit the component.
 */
using System;
using System.ComponentModel;
using Cymevio.Dashboard.Core.Data;
using Cymevio.Database.Provider;
using Cymevio.Business.Framework;
using Cymevio.Framework.Services;
using Cymevio.Common.Framework.Services;

namespace Cymevio.Dashboard.Controls.Visualizers
{
    public partial class DesignComponent : BaseComponent
    {
        private BaseDComponent imgitem;

        public DesignComponent()
        {
            InitializeComponent();

            this.Dock = System.Windows.Forms.DockStyle.Fill;
            imgBox.DoubleClick += new System.EventHandler(imgBox_DoubleClick);
        }

        private void imgBox_DoubleClick(object sender, EventArgs e)
        {
            // Until a visualizer setup is available, double-clicks do nothing.
            if (visSetup != null)
                visSetup.EditVisualizer(comp, null);
        }

        public override void InitControl(IDashboardService dbService, IProjectService ips, IMainService mainService,
            IFrameworkServiceProvider ifsp, BaseDComponent item)
        {
            base.InitControl(dbService, ips, mainService, ifsp, item);
            imgitem = item;
            VisualizeItem();
        }

        public override void LoadVisualizer()
        {
            try
            {
                imgBox.BringToFront();
                // Each call adds this handler, which reports completion, stops progress and raises
                // the image once an asynchronous image load ends.
                imgBox.LoadCompleted += new System.ComponentModel.AsyncCompletedEventHandler(imgBox_LoadCompleted);
            }
            catch (Exception exp)
            {
                ShowError(exp);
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
                // The two steps move the progress from 10 to 90; the final 100 is shown only by
                // imgBox_LoadCompleted.
                ShowInfo("Loading...", 10);
                ShowInfo("Loading...", 90);
                imgBox.BringToFront();
            }
            catch (Exception exp)
            {
                ShowError(exp);
            }
            finally
            {
                // Runs after errors as well, so the info control is sent back whether or not
                // loading failed.
                InfoControlToBack();
            }
        }

        private void imgBox_Click(object sender, EventArgs e)
        {

        }
    }
}
