/*
 * Chart widget for the designer, showing a placeholder image bound to a ChartDComponent.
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
	public partial class ChartWidget
	{
		public ChartWidget()
		{
			this.InitializeComponent();

            //reset the compvis
            this.BaseComponentWpf = new DesignComponentWpf("Chart_Placeholder.PNG");
            this.BaseCompVis = this.CompVis;


		}

        protected override void _Init(Guid id)
        {
            // If this lookup returns null, the ComponentData setter ignores it and the getter
            // later creates a new chart component with a fresh id.
            this.ComponentData = ICSharpCode.XamlDesigner.Shell.Instance.GetComponentById<ChartDComponent>(id);
        }

		public override void CreateComponentData(Guid id)
		{
            this.ComponentData = new ChartDComponent();
            this.ComponentData.Id = id;
		}
	}
}
