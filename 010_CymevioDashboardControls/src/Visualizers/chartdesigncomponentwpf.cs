/*
 * Design-time chart visualizer built on BaseComponentWpf. Both constructors only build the XAML
 * content, and the load and render overrides are empty. A VisualizeItem call therefore still
 * signals BeginLoad and EndLoad, but draws nothing beyond what the XAML declares.
 */
using Cymevio.Business.Framework;
using Cymevio.Business.Framework.Project;
using Cymevio.ChartEx.Core;
using Cymevio.Common.Framework.Services;
using Cymevio.Database.Objects;
using Cymevio.Database.Provider;
using Cymevio.Dashboard.Core.Data;
using Cymevio.Framework.Services;
using System.Windows.Controls.DataVisualization.Charting;

namespace Cymevio.Dashboard.Controls.Visualizers
{
    /// <summary>
    /// THIS COMPONENT IS USED IN DESIGN TIME FOR CHART.
    /// </summary>
    public partial class ChartDesignComponentWpf : BaseComponentWpf
    {
        /// <summary>
        /// Module in which charts are stored.
        /// </summary>        
        readonly string ModuleName = "Charts";

        private bool InitFailed;

        public ChartDesignComponentWpf()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Builds the same XAML content as the parameterless constructor; the component and
        /// services still reach the control only through InitControl.
        /// </summary>
        public ChartDesignComponentWpf(BaseDComponent bdc, IProjectService ips, IDashboardService ids, IMainService mainService, IFrameworkServiceProvider ifsp)
        {
            InitializeComponent();
        }


        /// <summary>
        /// Overrides the base no-op with another no-op.
        /// </summary>
        public override void LoadVisualizer()
        {
        }

        /// <summary>
        /// Replacing the base hook with an empty body makes VisualizeItem and timer ticks render
        /// nothing.
        /// </summary>
        protected override void _VisualizeItem(bool designMode)
        {
        }
    }
}
