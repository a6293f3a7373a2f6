/*
 * Reports space usage for the SQL Server table named by the hint. It runs sp_spaceused with the
 * name quoted and single quotes doubled, through the inherited GetReportDataSetBySql.
 */
using System;
using System.Data;

using Cymevio.Database.Provider;

namespace Cymevio.Database.Logic.Report.SQLServer
{
    public class SQLServerTableReport : ReportData
    {
        public SQLServerTableReport()
        {
            this.ReportName = "Table Report";
            this.Description = "Reports table information.";
        }


        public override DataSet GetReportDataSet(Provider.DatabaseProvider provider, Object hintobj)
        {
            string sql = string.Format("exec sp_spaceused '{0}'", Convert.ToString(hintobj).Replace("'", "''"));
            return GetReportDataSetBySql(provider, sql);
        }
    }
}
