/*
 * Displays a media item inside a dashboard control. It resolves the item's source through
 * parameter values into a URI, assigns it to a hosted element and reports progress along the way.
 * InitControl must run before visualizing, because it stores the MediaComponent that
 * _VisualizeItem reads. Progress goes from 10 to 90 during loading, and the load-completed handler
 * takes it to 100. A control designer exposes the hosted element for editing at design time.
 */
using Cymevio.Business.Framework;
using Cymevio.Business.Framework.Project;
using Cymevio.Common.Framework.Services;
using Cymevio.Dashboard.Core.Data;
using Cymevio.Framework.Services;
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Windows.Forms.Design;

namespace Cymevio.Dashboard.Controls.Visualizers
{
    [Designer(typeof(ImageComponentDesigner))]
    public partial class MediaComponentWin : BaseComponent
    {
        private MediaComponent imgitem;

        public MediaComponentWin()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Clears any child controls before InitializeComponent adds the designed ones; obj is kept
        /// only in Tag.
        /// </summary>
        public MediaComponentWin(object obj) : base()
        {
            this.Controls.Clear();

            // Add the UserControl to the form. 
            this.InitializeComponent();

            this.Tag = obj;
        }

        #region PROPERTIES
        public System.Windows.Forms.Integration.ElementHost ElementHost1
        {
            get { return elementHost1; }
            set { elementHost1 = value; }
        }
        #endregion

        #region INIT
        public override void InitControl(IDashboardService dbService, IProjectService ips, IMainService mainService,
            IFrameworkServiceProvider ifsp, BaseDComponent item)
        {
            base.InitControl(dbService, ips, mainService, ifsp, item);

            // The as-cast leaves imgitem null when item is not a MediaComponent, and
            // _VisualizeItem then returns without loading anything.
            this.imgitem = item as MediaComponent;
        }

        public override void LoadVisualizer()
        {
        }
        #endregion

        #region HANDLERS
        /// <summary>
        /// Finishes the progress that _VisualizeItem leaves at 90 by reporting 100, then stops it.
        /// </summary>
        private void imgBox_LoadCompleted(object sender, AsyncCompletedEventArgs e)
        {
            ShowInfo("Loading...", 100);
            StopProgress();
        }

        #endregion

        #region VISUALIZE
        protected override void _VisualizeItem(bool designMode)
        {
            if (designMode)
                return;

            try
            {
                if (imgitem == null)
                    return;

                StartProgress();
                ShowInfo("Loading...", 10);
                // If the resolved source text is not a valid URI, the Uri constructor throws and
                // the catch below reports it through ShowError.
                imgBox.Source = new Uri(GetParameterValues(imgitem.Source));
                ShowInfo("Loading...", 90);

            }
            catch (Exception exp)
            {
                ShowError(exp);
            }
        }
        #endregion
    }

    #region WRAPPPER
    /// <summary>
    /// Enables design mode on ElementHost1 under the name "ImgBox", so the hosted element can be
    /// selected and edited at design time.
    /// </summary>
    public class MediaComponentDesigner : ControlDesigner
    {
        public override void Initialize(IComponent comp)
        {
            // chains up
            base.Initialize(comp);

            // to access the designer's control 
            MediaComponentWin cont = (MediaComponentWin)comp;

            // sets design mode for the control inner control
            EnableDesignMode(cont.ElementHost1, "ImgBox");
        }

    }
    #endregion
}
