/*
 * Opens the WPF designer for a newly created .pitable item whose Data already holds a
 * PivotTableDefinition. It binds that definition to the item's default data set and renders it,
 * then handles the designer's save event by serializing the definition to XML and saving it
 * through the project service under the module and item names.
 */
using Cymevio.Business.Data.Base;
using Cymevio.Business.Framework;
using Cymevio.Common;
using Cymevio.Common.Serialization;
using Cymevio.Database.Objects;
using Cymevio.Framework.Data;
using Cymevio.Table.Core.CrossTable;
using Cymevio.Table.Core.CrossTable.Data;
using Cymevio.Table.Core.Controls;
using Cymevio.Table.Core.Data;
using System.Data;

namespace Cymevio.Business.OLAP
{
    public class NewCorssTableCommand : BaseAppCommand
    {
        public NewCorssTableCommand(BaseModule parentModule)
            : base(parentModule)
        {
            Name = "btnNewPivot";
            Title = "New";
            Tooltip = "New Cross Table";
            ModuleName = "OLAP";

            FileExtension = ".pitable";
            DataType = typeof(PivotTableDefinition);
            CommandType = AppCommnadType.NewItem;

            ItemIcon = ImageLib.New16;
            ItemIcon = ImageLib.New16;
            DataSourceOption = DataSourceOption.Default;
        }

        public override bool OnClick(object sender, object obj)
        {
            ProjectItem pitem = obj as ProjectItem;
            // A direct cast, so Data of another type throws InvalidCastException, while null Data
            // passes through to the designer.
            PivotTableDefinition crossTable = (PivotTableDefinition)pitem.Data;
            var ds = mainService.GetDefaultDataSet(pitem.DataSource);

            var des = mainService.AddWorkbenchControl<CrossTableDesignerWpf>(pitem);

            des.BindData(crossTable, ds);
            des.Render();
            // The handler captures the instance given to BindData, so a save writes whatever
            // changes the designer made to that object.
            des.SavingCrossTable += (oobj, e) =>
            {
                var ms = SerializationUtility.SerializeXml(crossTable);
                ips.SaveFile(ModuleName, pitem.Name, ms);
            };
            return true;
        }
    }
}
