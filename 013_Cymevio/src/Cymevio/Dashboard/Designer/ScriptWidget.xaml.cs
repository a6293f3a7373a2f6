/*
 * Designer widget for script components, hosted in a DesignComponentWpf created with no arguments.
 * _Init reads its ScriptDComponent from the shell by id.
 */
using Cymevio.Dashboard.Controls.Visualizers;
using Cymevio.Dashboard.Core.Data;
using System;

namespace Cymevio.Dashboard.Designer
{
  [Serializable]
  public partial class ScriptWidget : BaseWidgetView
  {
    public ScriptWidget()
    {
      this.InitializeComponent();
      this.BaseComponentWpf = new DesignComponentWpf();
      // CompVis is set only once InitializeComponent has run, so this order matters.
      this.BaseCompVis = this.CompVis;
    }

    protected override void _Init(Guid id) => this.ComponentData = ICSharpCode.XamlDesigner.Shell.Instance.GetComponentById<ScriptDComponent>(id);

    public override void CreateComponentData(Guid id) => this.ComponentData = new ScriptDComponent();
  }
}
