/*
 * Reports one PostgreSQL table: GetReportDataSet selects its row from pg_tables by the name passed
 * as the hint, leaves out system schemas, and returns the result in a new DataSet.
 */
using System;
using System.Data;

using Cymevio.Database.Provider;

namespace Cymevio.Database.Logic.Report.Postgre
{
    public class PostgreTableReport : ReportData
    {
        public PostgreTableReport()
        {
            this.ReportName = "Table Report";
            this.Description = "Reports table information.";
        }


        public override DataSet GetReportDataSet(Provider.DatabaseProvider provider, Object hintobj)
        {
            // The hint is converted to a string and each single quote is doubled, so O'Name
            // becomes O''Name inside the literal.
            string sql = string.Format("select * from pg_tables where tablename not like 'pg_%' and schemaname NOT IN ('pg_catalog', 'information_schema') and tablename='{0}'", Convert.ToString(hintobj).Replace("'", "''"));
            DataSet dataset = new DataSet();
            DataTable table = provider.ExecuteQuery(sql);
            dataset.Tables.Add(table);
            return dataset;
        }



    }
}
