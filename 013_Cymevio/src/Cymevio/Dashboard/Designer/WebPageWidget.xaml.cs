/*
 * Designer widget for web page components. _Init reads a WebDComponent from the shell by id, while
 * CreateComponentData builds a new WebDComponent and stamps the given id on it.
 */
using Cymevio.Dashboard.Controls.Visualizers;
using Cymevio.Dashboard.Core.Data;
using System;

namespace Cymevio.Dashboard.Designer
{
  public partial class WebPageWidget : BaseWidgetView
  {
    public WebPageWidget()
    {
      this.InitializeComponent();
      // This uses the argument-free DesignComponentWpf, unlike the image-based report and text box
      // widgets.
      this.BaseComponentWpf = new DesignComponentWpf();
      this.BaseCompVis = this.CompVis;
    }

    protected override void _Init(Guid id) => this.ComponentData = ICSharpCode.XamlDesigner.Shell.Instance.GetComponentById<WebDComponent>(id);

    public override void CreateComponentData(Guid id)
    {
      this.ComponentData = new WebDComponent();
      this.ComponentData.Id = id;
    }
  }
}
