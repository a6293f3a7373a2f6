/*
 * Lists Oracle tablespace usage from a stored query and adds an Info column that notes high usage.
 */
using System;
using System.Data;
using Cymevio.Database.Monitoring.Data;
using Cymevio.Database.Logic;
using Cymevio.Database.Provider;


namespace Cymevio.Database.Monitoring.Container.Oracle
{
    public class OracleTablespaceUsage : MonitorSubData
    {
        public OracleTablespaceUsage()
        {
            Title = "Tablespace Usage";
            Live = true;
            Visualize = VisualizeStyle.Table;
            QueryCommand = ResHelper.GetResource("Oracle_Tablespace_Usage");
        }

        public override DataTable GetMonitorData(DatabaseProvider provider)
        {
            DataTable result = provider.ExecuteQuery(QueryCommand);
            // apply overload checking here.
            result.Columns.Add("Info", typeof(String));
            // With no rows, a single row whose Info reads "No Data" is returned, so the table
            // still has a row to show.
            if (result.Rows.Count == 0)
            {
                result.Rows.Add(result.NewRow());
                result.Rows[0]["Info"] = "No Data";
                return result;
            }
            string info = "";
            // Only the first row's PercentUsed is checked. Above 85, e.g. 91.5, Info becomes "Free
            // space:91.5"; otherwise it is an empty string.
            double usage = double.Parse(result.Rows[0]["PercentUsed"].ToString());
            if (usage > 85)
                info += "Free space:" + usage.ToString();
            result.Rows[0]["Info"] = info;

            return result;
        }
    }
}
