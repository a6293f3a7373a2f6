/*
 * HTML widget for the designer, bound to an HtmlTextDComponent found by id in the shell or newly
 * created.
 */
#region

#region

using Cymevio.Dashboard.Controls.Visualizers;
using Cymevio.Dashboard.Core.Data;
using System;

#endregion

#endregion

namespace Cymevio.Dashboard.Designer
{
	public partial class HtmlWidget
	{
		public HtmlWidget()
		{
			this.InitializeComponent();
            //reset the compvis
            this.BaseComponentWpf = new DesignComponentWpf();
            this.BaseCompVis = this.CompVis;
		}

        protected override void _Init(Guid id)
        {
            // Runs once, through BaseWidgetView.Init, and only for a non-empty id; InitControl
            // follows.
            this.ComponentData = ICSharpCode.XamlDesigner.Shell.Instance.GetComponentById<HtmlTextDComponent>(id);
        }

		public override void CreateComponentData(Guid id)
		{
            this.ComponentData = new HtmlTextDComponent();
            this.ComponentData.Id = id;
		}

	}
}
