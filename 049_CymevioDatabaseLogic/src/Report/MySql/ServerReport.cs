/*
 * Builds a two-column Property/Value table about the connected MySQL server: the string from
 * GetHostInformation, the provider's DataSource, and a value derived from the Uptime status
 * variable.
 */
using System;
using Cymevio.Database.Objects;
using System.Data;
using System.Data.Odbc;
using Cymevio.Database.Provider;
using Cymevio.Common.Util;

namespace Cymevio.Database.Logic.Report.MySql
{
    public class ServerReport : ReportData
    {
        public ServerReport()
        {
            ReportName = "Server Report";
            Description = "Reports MySQL server information.";
        }

        public override DataSet GetReportDataSet(DatabaseProvider provider, object hintobj)
        {
            DataSet dataSet = new DataSet();
            DataTable table = new DataTable();
            DataColumn indexId = new DataColumn("Property", typeof(String));
            DataColumn modelName = new DataColumn("Value", typeof(String));
            table.Columns.Add(indexId);
            table.Columns.Add(modelName);
            dataSet.Tables.Add(table);

            DataRow rowVersion = table.NewRow();
            rowVersion[0] = "MySQL Version";
            rowVersion[1] = provider.GetHostInformation();
            table.Rows.Add(rowVersion);

            DataRow rowHost = table.NewRow();
            rowHost[0] = "Host";
            rowHost[1] = provider.DataSource;
            table.Rows.Add(rowHost);

            // LIKE 'Uptime%' can return more than one variable, e.g. Uptime and
            // Uptime_since_flush_status, so the exact row is picked out below.
            DataTable dt = provider.ExecuteQuery("show status like 'Uptime%'");
            int rc = dt.Rows.Count;
            string upIntServ = "";
            int i = rc;
            // Scans from the last row toward the first. With Uptime and Uptime_since_flush_status,
            // rc is 2: index 1 is checked and skipped, then index 0 matches and its second column
            // is taken.
            while (rc >= i)
            {
                DataRow dr = dt.Rows[i - 1];
                // The name is trimmed and compared case-insensitively, so trailing spaces or
                // another letter case still match.
                string varName = dr["Variable_Name"].ToString().TrimEnd();
                if (varName.Equals("UPTIME", StringComparison.OrdinalIgnoreCase))
                {
                    upIntServ = dr[1].ToString();
                    break;
                }
                i--;
            }

            // The uptime string goes through StringUtil.GetDateTimeFromSecond, and the result is
            // shown with DateTime.ToString, which formats by the current culture.
            DateTime nn = StringUtil.GetDateTimeFromSecond(upIntServ);
            DataRow rowLoadsInfo = table.NewRow();
            rowLoadsInfo[0] = "Upime Since";
            rowLoadsInfo[1] = nn.ToString();
            table.Rows.Add(rowLoadsInfo);

            return dataSet;            
        }

    }

}
