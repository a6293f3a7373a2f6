/*
 * PostgreSQL report that returns the pg_tables row for the table named by the hint object. It
 * leaves out the pg_catalog and information_schema schemas and names matching 'pg_%'.
 */
using System;

using System.Data;

using Cymevio.Database.Provider;

namespace Cymevio.Database.Logic.Report.Postgre
{
    public class PostgreTableReport : ReportData
    {

        #region Constructors

        public PostgreTableReport()
        {
            ReportName = "Table Report";
            Description = "Reports table information.";
        }

        #endregion


        #region Overrides

        public override DataSet GetReportDataSet(DatabaseProvider provider, object hintobj)
        {
            string sql = string.Format("select * from pg_tables where " +
            "tablename not like 'pg_%' and schemaname NOT IN ('pg_catalog', 'information_schema') " +
            "and tablename='{0}'", hintobj.ToString().Replace("'", "''"));

            DataSet ds = new DataSet();

            DataTable table = provider.ExecuteSelect(sql);
            ds.Tables.Add(table);
           
            return ds;
        }

        #endregion
    }

}
