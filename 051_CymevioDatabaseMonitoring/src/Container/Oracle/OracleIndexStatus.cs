/*
 * Lists Oracle index status rows from a stored query and adds an Info column that flags low
 * uniqueness on large tables.
 */
using System;
using System.Data;
using Cymevio.Database.Monitoring.Data;
using Cymevio.Database.Logic;
using Cymevio.Database.Provider;


namespace Cymevio.Database.Monitoring.Container.Oracle
{
    public class OracleIndexStatus : MonitorSubData
    {
        public OracleIndexStatus()
        {
            Title = "Index Status";
            Live = true;
            Visualize = VisualizeStyle.Table;
            QueryCommand = ResHelper.GetResource("Oracle_Index_Status");
        }

        public override DataTable GetMonitorData(DatabaseProvider provider)
        {
            DataTable result = provider.ExecuteQuery(QueryCommand);
            // apply overload checking here.
            result.Columns.Add("Info", typeof(String));
            // An empty result is returned with only the added Info column and no rows.
            if (result.Rows.Count == 0 )
                return result;
            string info = "";
            // Only the first row is checked. Uniqueness under 0.5 together with more than 1000
            // rows, e.g. 0.3 and 5000, sets Info to "QUALITY:" plus that row's QUALITY; otherwise
            // Info is an empty string.
            double uniqueness = double.Parse(result.Rows[0]["UNIQUENESS"].ToString());
            double numrows = double.Parse(result.Rows[0]["NUM_ROWS"].ToString());
            string quality = result.Rows[0]["QUALITY"].ToString();
            if (uniqueness < 0.5 && numrows >1000)
                info += "QUALITY:" + quality;
            result.Rows[0]["Info"] = info;

            return result;
        }
    }
}
