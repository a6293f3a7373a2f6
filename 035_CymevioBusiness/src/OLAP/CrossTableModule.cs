/*
 * Registers a cross-table module, exported through MEF as an IModule, that owns items saved as
 * .pitable files and maps that extension to PivotTableDefinition. Init builds three commands: a
 * New group holding a desktop and a web sub-command, Edit, and View. The View command is also kept
 * in a field, which ExecuteCommand returns and Execute runs, so Init must run before either of
 * them. ExecuteItem runs a pivot on its own, without a designer: it loads the item's data sets,
 * pivots the named source table with the definition's settings and returns the result.
 */
using Cymevio.Business.Data.Base;
using Cymevio.Business.Framework;
using Cymevio.Business.Table.CrossTable;
using Cymevio.Business.Table.Properties;
using Cymevio.Common;
using Cymevio.Common.Framework.Services;
using Cymevio.Database.Objects;
using Cymevio.Framework.Data;
using Cymevio.Table.Core.CrossTable.Data;
using System.ComponentModel.Composition;
using Cymevio.Table.Core.Data;
using Cymevio.Scripting.Engine;
using System.Data;
using System.Collections.Generic;
using Cymevio.Database.Query.PivotTable;
using System;

namespace Cymevio.Business.OLAP
{
    [Export(typeof(IModule))]
    public class CrossTableModule : BaseModule
    {
        /// <summary>
        /// The filter string follows the file-dialog format of description and pattern pairs
        /// separated by '|', so it offers .pitable files first and then all files.
        /// </summary>
        public CrossTableModule()
        {
            IsFree = true;
            RibbonBarName = "Visualization";
            ModuleName = "OLAP";
            Name = "Cross Tables";
            Title = "Cross Tables";
            TitleShort = "Cross Tables";
            Tooltip = "Cross Tables";
            Filter = "Cross Table (*.pitable)|*.pitable| All files (*.*)|*.*";
            FileExtensions = "*.pitable";
            ItemIcon = Resources.pivottable16;
            SmallIcon = Resources.pivottable16;
            LargeIcon = Resources.pivottable32;
            Priority = 205;
        }

        /// <summary>
        /// The match ignores case, so "Sales.PITABLE" yields PivotTableDefinition and any other
        /// name yields null; a null itemName throws.
        /// </summary>
        public override System.Type GetDataType(string itemName)
        {
            if (itemName.EndsWith(".pitable", StringComparison.OrdinalIgnoreCase))
                return typeof(PivotTableDefinition);

            return null;
        }

        /// <summary>
        /// Set only in Init, so it stays null until then: ExecuteCommand returns null and Execute
        /// throws if called earlier.
        /// </summary>
        private ViewPivotTableCommand viewcmd;
        public override List<DataSet> ExecuteItem(ProjectItem pitem, Dictionary<string, string> paramsDic)
        {
            var cTable = pitem.Data as PivotTableDefinition;
            // A missing definition or an empty source table name returns an empty list, while the
            // later failures return null, so callers must handle both results.
            if (cTable == null || String.IsNullOrEmpty(cTable.SourceTable))
                return new List<DataSet>();

            List<DataSet> dslist = mainService.GetDataSetList(pitem, pitem.DataSource, paramsDic);
            if (dslist.Count == 0)
                return null;

            // Only the first data set is used, and the table is found by name; a name that is not
            // in the set gives a null DataTable.
            DataTable sourceTable = dslist[0].Tables[cTable.SourceTable];
            var pivotQuery = new PivotTableQuery();

            // The definition held in pitem.Data keeps this change after the call returns.
            cTable.ExcelHeader = false;
            // The pivot takes the data field, the aggregate, the total and subtotal flags, and the
            // row and column field names as string arrays.
            var dt = pivotQuery.GetPivotData(sourceTable, cTable.DataField.FieldName, cTable.Aggregate, cTable.Total, cTable.SubTotal, cTable.GetAsStringArray(cTable.Rows), cTable.GetColumnsAsStringArray(cTable.Columns), cTable.ExcelHeader);
            if (dt.DataSet == null)
                return null;

            // The 'as' cast puts a null entry in the list, not an exception, when the result set
            // is not a DataSetEx.
            return new List<DataSet>() { dt.DataSet as Cymevio.Database.Data.DataSetEx };
        }

        public override BaseAppCommand ExecuteCommand
        {
            get { return viewcmd; }
        }

        /// <summary>
        /// base.Init runs first so the module's services are ready before the commands are built.
        /// Only NewCommand is initialized here, because its Init builds its sub-commands; Edit and
        /// View just get this module as their parent.
        /// </summary>
        public override void Init(IApplicationService iapp, IFrameworkServiceProvider ifsp, IProjectService ips)
        {
            base.Init(iapp, ifsp, ips);

            var cmdNew = new NewCommand();

            cmdNew.Init(iapp, ifsp, ips);

            commands.Add(cmdNew);

            var cmdEdit = new EditPivotTableCommand(this);

            commands.Add(cmdEdit);

            viewcmd = new ViewPivotTableCommand(this);
            commands.Add(viewcmd);
        }

        public override void Execute(ProjectItem item)
        {
            viewcmd.OnClick(this, item);
        }

        /// <summary>
        /// A grouping command built with no parent module; its own click behavior comes from the
        /// base, and its Init adds two sub-commands, one that designs a .pitable definition and one
        /// that designs an HTML page.
        /// </summary>
        public class NewCommand : BaseAppCommand
        {
            public NewCommand()
            {
                Name = "New";
                Title = "New Cross Table";
                TitleShort = "New";
                Tooltip = "New Cross Table";
                ModuleName = ModuleHelper.ModuleName;

                CommandType = AppCommnadType.NewItem;
                DataSourceOption = DataSourceOption.Optional;
            }

            public override void Init(IApplicationService iapp, IFrameworkServiceProvider ifs, IProjectService ips)
            {
                base.Init(iapp, ifs, ips);

                // Each sub-command is initialized and gets the module name before it is added, so
                // both report under the same module as this group.
                var cmdNew = new NewCorssTableCommand(ParentModule);

                cmdNew.Init(iapp, ifsp, ips);
                cmdNew.ModuleName = ModuleHelper.ModuleName;
                SubCommands.Add(cmdNew);

                var cmdWNew = new NewWebCorssTableCommand(ParentModule);

                cmdWNew.Init(iapp, ifsp, ips);
                cmdWNew.ModuleName = ModuleHelper.ModuleName;
                SubCommands.Add(cmdWNew);
            }
        }
    }
}
