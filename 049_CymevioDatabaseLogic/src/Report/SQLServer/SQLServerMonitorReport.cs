/*
 * Runs sp_monitor and pivots its single-row result into Property/Value rows with
 * ReportHelper.Transformtable. The pivoted table, not the raw result, goes into a DataSet named
 * "MonitorReport". The hint is ignored.
 */
using System;
using System.Data;
using Cymevio.Database.Objects;
using Cymevio.Database.Provider;

namespace Cymevio.Database.Logic.Report.SQLServer
{
    public class SQLServerMonitorReport : ReportData
    {
        public SQLServerMonitorReport()
        {
            this.ReportName = "Monitor Report";
            this.Description = "Displays statistic about SQL Server.";
        }

        public override DataSet GetReportDataSet(Provider.DatabaseProvider provider, Object hintobj)
        {
            string sql = "EXEC sp_monitor";

            DataSet dstSQL = new DataSet("MonitorReport");
            DataTable monitortable = provider.ExecuteQuery(sql);
            // The pivot reads only the first row of the sp_monitor result, so an empty result
            // throws.
            DataTable newtable = ReportHelper.Transformtable(monitortable);    
            // Names the pivoted table that is added to the DataSet.
            newtable.TableName = "MonitorReport";
            dstSQL.Tables.Add(newtable);

            return dstSQL;

        }
   }
}
