/*
 * Designer widget for a single text component. The constructor wires a DesignComponentWpf visual,
 * _Init fetches TextDComponent data from the shell by id, and CreateComponentData makes a new one
 * carrying that id.
 */
using Cymevio.Dashboard.Controls.Visualizers;
using Cymevio.Dashboard.Core.Data;
using System;

namespace Cymevio.Dashboard.Designer
{
  public partial class TextWidget : BaseWidgetView
  {
    public TextWidget()
    {
      this.InitializeComponent();
      this.BaseComponentWpf = new DesignComponentWpf();
      this.BaseCompVis = this.CompVis;
    }

    protected override void _Init(Guid id) => this.ComponentData = ICSharpCode.XamlDesigner.Shell.Instance.GetComponentById<TextDComponent>(id);

    public override void CreateComponentData(Guid id)
    {
      this.ComponentData = new TextDComponent();
      this.ComponentData.Id = id;
    }
  }
}
