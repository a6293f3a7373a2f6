/*
 * Data-set widget for the designer, showing a table placeholder image bound to a DataSetDComponent
 * from the shell or newly created.
 */
#region

using Cymevio.Dashboard.Controls.Visualizers;
using Cymevio.Dashboard.Core.Data;
using System;
#endregion

namespace Cymevio.Dashboard.Designer
{
	public partial class DataSetWidget
	{
		public DataSetWidget()
		{
			this.InitializeComponent();
            //reset the compvis
            this.BaseComponentWpf = new DesignComponentWpf("Table_Placeholder.png");
            this.BaseCompVis = this.CompVis;
		}

        protected override void _Init(Guid id)
        {
            this.ComponentData = ICSharpCode.XamlDesigner.Shell.Instance.GetComponentById<DataSetDComponent>(id);
        }

		public override void CreateComponentData(Guid id)
		{
            // The base ComponentData getter calls this when it holds no data, then sets the same
            // id again.
            this.ComponentData = new DataSetDComponent();
            this.ComponentData.Id = id;
		}
	}
}
