/*
 * Defines the command that opens the cross table designer for a project item and saves its
 * definition when the designer asks. The item's PivotTableDefinition and the default data set of
 * its data source go to the designer. A save handler then writes the definition back as XML under
 * this command's module name and the item's name. The Edit command reuses this flow.
 */
using Cymevio.Base;
using Cymevio.Business.Data.Base;
using Cymevio.Business.Framework;
using Cymevio.Common;
using Cymevio.Common.Serialization;
using Cymevio.Framework.Data;
using Cymevio.Table.Core;
using Cymevio.Table.Core.Cross;
using Cymevio.Table.Core.Designer;
using System.Data;

namespace Cymevio.Business.OLAP
{
    public class NewCorssTableCommand : BaseAppCommand
    {

        public NewCorssTableCommand(BaseModule parentModule)
            : base(parentModule)
        {
            this.Name = "btnNewPivot";
            this.Title = "New";
            base.Tooltip = "New Cross Table";
            this.ModuleName = "OLAP";
            base.FileExtension = ".pitable";
            this.DataType = typeof(PivotTableDefinition);
            base.CommandType = AppCommnadType.New;
            this.ItemIcon = ImageLib.New16;
            this.ItemIcon = ImageLib.New16;
            base.DataSourceOption = DataSourceOption.Query;
        }



        public override void OnClick(object sender, object item)
        {
            var pitem = item as ProjectItem;

            PivotTableDefinition crossTable = (PivotTableDefinition)pitem.Data;


            var cds = this.mainService.GetDefaultDataSet(pitem.DataSource, null);

            var crossTableDesigner = this.mainService.AddWorkbenchControl<CrossTableDesigner>(pitem);
            crossTableDesigner.Init(crossTable, cds);

            // The handler serializes the same definition instance that was passed to Init, so it
            // saves whatever state that object holds when the event fires.
            crossTableDesigner.SavingCrossTable += (obj, e) =>
                {
                    var s = SerializationUtility.SerializeXml<PivotTableDefinition>(crossTable);
                    this.ips.SaveFile(this.ModuleName, pitem.Name, s);
                };
        }



    }
}
