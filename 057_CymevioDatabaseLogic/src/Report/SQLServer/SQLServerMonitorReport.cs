/*
 * SQL Server report that runs sp_monitor and reshapes its result with ReportHelper.Transformtable.
 * The reshaped table is named MonitorReport and returned in a data set of the same name; the hint
 * object is not used.
 */
using System.Data;

using Cymevio.Database.Provider;

namespace Cymevio.Database.Logic.Report.SQLServer
{
    public class SQLServerMonitorReport : ReportData
    {

        #region Constructors

        public SQLServerMonitorReport()
        {
            ReportName = "Monitor Report";
            Description = "Displays statistic information about SQL Server.";
        }

        #endregion


        #region Overrides

        public override DataSet GetReportDataSet(DatabaseProvider provider, object hintobj)
        {
            string sql = "EXEC sp_monitor";

            DataSet ds = new DataSet("MonitorReport");
            DataTable table = provider.ExecuteSelect(sql);
            DataTable newTable = ReportHelper.Transformtable(table);
            newTable.TableName = "MonitorReport";
            ds.Tables.Add(newTable);

            return ds;
        }

        #endregion
    }
}
