/*
 * Registers the OLAP cross-table module as an MEF export so a host can discover it as an IModule.
 * The constructor sets its ribbon placement, file filter and icons for .pitable items whose data
 * is a PivotTableDefinition. Init must run before anything else: it creates the New, Edit and View
 * commands. The View command it stores is what ExecuteCommand returns and what Execute delegates
 * to. ExecuteItem computes the pivot result without any UI and returns it to callers as a list of
 * data sets.
 */
using Cymevio.Base;
using Cymevio.Business.Data.Base;
using Cymevio.Business.Framework;
using Cymevio.Common;
using Cymevio.Common.Serialization;
using Cymevio.Common.Utility;
using Cymevio.Database.Data;
using Cymevio.Database.Objects;
using Cymevio.Database.Query.PivotTable;
using Cymevio.Table.Core.Cross;
using Cymevio.Table.Core.CrossTable;
using Cymevio.Table.Core.Designer;
using Cymevio.Table.Core.Statistics;
using System.Collections.Generic;
using System.Data;
using Features = System.ComponentModel.Composition;

namespace Cymevio.Business.OLAP
{
    [Features.Export(typeof(IModule))]
    public class CrossTableModule : BaseModule
    {
        /// <summary>
        /// Stays null until Init runs, so before that ExecuteCommand returns null and Execute
        /// throws.
        /// </summary>
        ViewPivotTableCommand viewcmd = null;
        public CrossTableModule()
        {
            this.RibbonBarName = "Analysis";
            this.ModuleName = "OLAP";
            this.Name = "Cross Tables";
            this.Title = "Cross Tables";
            this.TitleShort = "Cross Tables";
            this.Tooltip = "Cross Tables";
            this.Filter = "Cross Table (*.pitable)|*.pitable| All files (*.*)|*.*";
            this.FileExtensions = "*.pitable";
            this.ItemIcon = Cymevio.Business.Table.Properties.Resources.pivottable16;
            this.SmallIcon = Cymevio.Business.Table.Properties.Resources.pivottable16;
            this.LargeIcon = Cymevio.Business.Table.Properties.Resources.pivottable24;
            this.Priority = 205;
            this.DataType = typeof(PivotTableDefinition);
        }

        /// <summary>
        /// Expects pitem.Data to be a PivotTableDefinition. Returns null in three cases: the
        /// definition names no source table, the item's data source yields no data sets, or the
        /// pivot query produces no DataSet.
        /// </summary>
        public override List<DataSet> ExecuteItem(ProjectItem pitem, Dictionary<string, string> paramsDic)
        {
            var crossTable = pitem.Data as PivotTableDefinition;

            if (string.IsNullOrEmpty(crossTable.SourceTable))
            {
                return null;
            }

            var json = this.ips.GetFileContent(pitem.ModuleName, pitem.Name);

            var dss = this.mainService.GetDataSetList(pitem.DataSource, paramsDic);

            if (dss.Count == 0)
            {
                return null;
            }

            // Only the first data set is searched for the source table, and the table is looked up
            // by name.
            var table = dss[0].Tables[crossTable.SourceTable];


            var ptq = new PivotTableQuery();
            // The definition itself turns the row fields and column fields into string arrays
            // before the query aggregates the data field with the chosen totals and subtotals.
            var pvt = ptq.GetPivotData(table, crossTable.DataField.FieldName, crossTable.Aggregate, crossTable.Total, crossTable.SubTotal, crossTable.GetAsStringArray(crossTable.RowFields), crossTable.GetColumnsAsStringArray(crossTable.ColumnFields),crossTable.ExcelHeader);

            if (pvt.DataSet == null)
            {
                return null;
            }

            return new List<DataSet>() { pvt.DataSet as DataSetEx };
        }


        public override BaseAppCommand ExecuteCommand
        {
            get
            {
                return this.viewcmd;
            }
        }

        public override void Init(Cymevio.Framework.Services.IApplicationService iapp,   Cymevio.Framework.Services.IFrameworkServiceProvider ifsp, IProjectService ips)
        {
            base.Init(iapp,  ifsp, ips);
            var cmdNewTable = new NewCorssTableCommand(this);
            this.commands.Add(cmdNewTable);
            var cmdEditTable = new EditPivotTableCommand(this);
            this.commands.Add(cmdEditTable);
            this.viewcmd = new ViewPivotTableCommand(this);
            this.commands.Add(viewcmd);
        }

        public override void Execute(ProjectItem item)
        {
            viewcmd.OnClick(this, item);
        }

    }
}
