/*
 * Builds a three-row Property/Value table for a MySQL server. The rows hold the provider's host
 * information under the label MySQL Version, the data source under Host, and a date built from the
 * server's Uptime status value.
 */
using System;

using System.Data;

using Cymevio.Database.Provider;
using Cymevio.Common.Util;

namespace Cymevio.Database.Logic.Report.MySql
{
    public class ServerReport : ReportData
    {

        #region Constructors

        public ServerReport()
        {
            ReportName = "MySQL Server Report";
            Description = "Reports MySQL server information.";
        }

        #endregion


        #region Overrides

        public override DataSet GetReportDataSet(DatabaseProvider provider, object hintobj)
        {
            DataSet ds = new DataSet();

            DataTable table = new DataTable();
            DataColumn col1 = new DataColumn("Property", typeof(String));
            DataColumn col2 = new DataColumn("Value", typeof(String));
            table.Columns.Add(col1);
            table.Columns.Add(col2);
            ds.Tables.Add(table);

            DataRow row0 = table.NewRow();
            row0[0] = "MySQL Version";
            row0[1] = provider.GetHostInformation();
            table.Rows.Add(row0);

            DataRow row00 = table.NewRow();
            row00[0] = "Host";
            row00[1] = provider.DataSource;
            table.Rows.Add(row00);

            //Execute and get the uptime
            DataTable data = provider.ExecuteSelect("show status like 'Uptime%'");

            int cnt = data.Rows.Count;
            string Uptime = "";
            // Rows are scanned from last to first. The test i <= cnt stays true as i falls, so
            // only the break ends the loop. If no row is named Uptime, the index reaches Rows[-1],
            // which throws; with zero rows that happens on the first pass.
            for (int i = cnt; i <= cnt; i--)
            {
                DataRow dr = data.Rows[i - 1];

                string name = dr["Variable_Name"].ToString().TrimEnd();
                if (name.Equals("Uptime", StringComparison.OrdinalIgnoreCase))
                {
                    // Column 1 of the status result holds the value, kept as text for
                    // StringUtil.GetDateTimeFromSecond.
                    Uptime = dr[1].ToString();
                    break;
                }
            }

            DateTime dt = StringUtil.GetDateTimeFromSecond(Uptime);

            DataRow row01 = table.NewRow();
            row01[0] = "Upime Since";
            // The date is formatted with the current culture's default pattern.
            row01[1] = dt.ToString();
            table.Rows.Add(row01);

            return ds;
        }

        #endregion
    }
}
