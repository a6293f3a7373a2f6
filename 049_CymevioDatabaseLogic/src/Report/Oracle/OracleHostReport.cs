/*
 * Lists the rows of Oracle's v$version view in a one-column Version table, keeping only the first
 * column of each row as text. The connection is forced open for the query and forced closed in a
 * finally block.
 */
using System;
using System.Linq;
using Cymevio.Database.Objects;
using System.Data;
using Cymevio.Database.Provider;

namespace Cymevio.Database.Logic.Report.Oracle
{
    public class OracleHostReport : ReportData
    {
        public OracleHostReport()
        {
            ReportName = "Host Version Report";
            Description = "Reports the Oracle version information.";
        }

        public override DataSet GetReportDataSet(DatabaseProvider provider, object hintobj)
        {
            DataSet dataset = new DataSet("DatabaseReport");
            // The table is attached to the set before it is filled, so the set comes back with
            // this table even when the query returns no rows.
            DataTable table = new DataTable("DatabaseReport");
            table.Columns.Add("Version");
            dataset.Tables.Add(table);

            try
            {
                provider.ForceOpenConnection();
                string cmdtext = "select * from v$version";
                DataTable dt = provider.ExecuteQuery(cmdtext);
                foreach (DataRow sourceRow in dt.Rows)
                {
                    DataRow row = table.NewRow();
                    row[0] = sourceRow[0].ToString();
                    table.Rows.Add(row);
                }
            }
            finally
            {
                // Runs even when the query throws, so the forced-open connection is closed before
                // the exception leaves the method.
                provider.ForceCloseConnection();
            }

            return dataset;
        }

        private void AddDataRow(DatabaseProvider provider, DataTable data, string pro, string sqlCmd)
        {
            object value = provider.ExecuteScaler(sqlCmd);
            DataRow row = data.NewRow();
            row[0] = pro;
            row[1] = value.ToString();
            data.Rows.Add(row);
        }
    }

}
