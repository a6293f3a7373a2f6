/*
 * Designer widget for report components, drawn through a DesignComponentWpf built from an image
 * file name. Its data is either looked up in the shell by id or created new with that id.
 */
using Cymevio.Dashboard.Controls.Visualizers;
using Cymevio.Dashboard.Core.Data;
using System;

namespace Cymevio.Dashboard.Designer
{
  [Serializable]
  public partial class ReportWidget : BaseWidgetView
  {
    public ReportWidget()
    {
      this.InitializeComponent();
      this.BaseComponentWpf = new DesignComponentWpf("Report_Placeholder.PNG");
      this.BaseCompVis = this.CompVis;
    }

    /// <summary>
    /// This reads existing ReportDComponent data from the shell singleton rather than constructing
    /// it.
    /// </summary>
    protected override void _Init(Guid id) => this.ComponentData = ICSharpCode.XamlDesigner.Shell.Instance.GetComponentById<ReportDComponent>(id);

    public override void CreateComponentData(Guid id)
    {
      this.ComponentData = new ReportDComponent();
      this.ComponentData.Id = id;
    }
  }
}
