using Cymevio.Business.Framework;
using Cymevio.Common.Framework.Services;
using Cymevio.Dashboard.Core.Data;
using Cymevio.Framework.Services;

namespace Cymevio.Dashboard.Controls.Visualizers
{
    /// <summary>
    /// A widget's visualizer on a dashboard: gets the dashboard's services and its component,
    /// loads, then draws the component's data inside its frame.
    /// </summary>
    public interface IVisualizerControl
    {
        IComponentVisualizer ComponentVisualizer { get; set; }

        void InitControl(IDashboardService dbService, IProjectService ips, IMainService mainService, IFrameworkServiceProvider ifsp, BaseDComponent comp);

        void LoadVisualizer();

        void VisualizeItem();
    }

    /// <summary>
    /// Opens the settings of a visualizer's component (a design-time visualizer calls it on a
    /// double-click).
    /// </summary>
    public interface IVisualizerSetup
    {
        void EditVisualizer(BaseDComponent comp, object sender);
    }
}
