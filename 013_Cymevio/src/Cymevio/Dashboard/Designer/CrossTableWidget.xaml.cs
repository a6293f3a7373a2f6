/*
 * Cross-table widget for the designer, binding a PivotTableDComponent found by id in the shell or
 * newly made.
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
	public partial class CrossTableWidget
	{
		public CrossTableWidget()
		{
			this.InitializeComponent();

            //reset the compvis
            this.BaseComponentWpf = new DesignComponentWpf();
            // BaseWidgetView.InitControl works with both BaseComponentWpf and this CompVis
            // element, so each must be set before Init runs.
            this.BaseCompVis = this.CompVis;
		}

        protected override void _Init(Guid id)
        {
            this.ComponentData = ICSharpCode.XamlDesigner.Shell.Instance.GetComponentById<PivotTableDComponent>(id);
        }

        public override void CreateComponentData(Guid id)
        {
            this.ComponentData = new PivotTableDComponent();
            this.ComponentData.Id = id;
        }
	}
}
