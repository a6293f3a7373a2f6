/*
 * Designer widget for parameter components: component data is either fetched from the designer
 * shell by id through _Init or created fresh with that id by CreateComponentData.
 */
using Cymevio.Dashboard.Controls.Visualizers;
using Cymevio.Dashboard.Core.Data;
using System;

namespace Cymevio.Dashboard.Designer
{
  [Serializable]
  public partial class ParameterWidget : BaseWidgetView
  {
    public ParameterWidget()
    {
      this.InitializeComponent();
      this.BaseComponentWpf = new ParameterComponentWpf();
      // This has to come after InitializeComponent, because that call assigns the named CompVis
      // element.
      this.BaseCompVis = this.CompVis;
    }

    protected override void _Init(Guid id) => this.ComponentData = ICSharpCode.XamlDesigner.Shell.Instance.GetComponentById<ParameterDComponent>(id);

    public override void CreateComponentData(Guid id)
    {
      this.ComponentData = new ParameterDComponent();
      this.ComponentData.Id = id;
    }
  }
}
