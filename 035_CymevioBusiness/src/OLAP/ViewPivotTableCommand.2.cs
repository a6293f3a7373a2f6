/*
 * Defines the View command for cross tables. It shows a stored PivotTableDefinition in a WPF
 * viewer bound to the default data set of the item's data source. The cross table module keeps
 * this command and routes its Execute calls here.
 */
using Cymevio.Base;
using Cymevio.Business.Data.Base;
using Cymevio.Business.Framework;
using Cymevio.Business.OLAP;
using Cymevio.Table.Core.Cross;
using System.Data;
using Cymevio.Common;
using Cymevio.Framework.Data;
using Cymevio.Table.Core.Designer;
using Cymevio.Common.Serialization;
using Cymevio.Table.Core.CrossTable;
namespace Cymevio.Business.OLAP
{
    public class ViewPivotTableCommand : BaseAppCommand
    {
        private CrossTableViewerControlWpf viewer = null;
        public ViewPivotTableCommand(BaseModule parentModule)
            : base(parentModule)
        {
            this.Name = "View";
            this.Title = "View";
            this.ModuleName = "OLAP";
            base.FileExtension = ".pitable";
            this.DataType = typeof(PivotTableDefinition);
            // ControlType records the viewer type that OnClick adds to the workbench.
            this.ControlType = typeof(CrossTableViewerControlWpf);
            base.CommandType = AppCommnadType.View;
            this.ItemIcon = ImageLib.Viewmag16;
            this.ItemIcon = ImageLib.Execute16;
        }

        public override void OnClick(object sender, object item)
        {
            ProjectItem pitem = item as ProjectItem;
            var crossTable = pitem.Data as PivotTableDefinition;          

            var cds = mainService.GetDefaultDataSet(pitem.DataSource, null);
            // If the default data set has no table named by the definition's SourceTable, the
            // command returns without opening a viewer.
            if (cds.Tables[crossTable.SourceTable] == null) return;

            var crossTableViewerUI = mainService.AddWorkbenchControl<CrossTableViewerControlWpf>(pitem);
            crossTableViewerUI.BindData(crossTable, cds);
        }
    }
}
