/*
 * Fetches one MongoDB user's entry by running a system.users find query through the provider, with
 * the hint object giving the user name, and returns the result's DataSet.
 */
using System;
using System.Data;
using System.Data.Common;
using Cymevio.Database.Data.User;
using Cymevio.Database.Objects;
using Cymevio.Database.Provider;

namespace Cymevio.Database.Logic.Report.MySql
{
    public class MongoUserReport : ReportData
    {
        #region constructor
        public MongoUserReport()
        {
            ReportName = "MongoDB User Report";
            Description = "Reports MongoDB user information.";
        }
        #endregion

        #region GetReportDataSet
        public override DataSet GetReportDataSet(DatabaseProvider provider, Object hintobj)
        {
            // hintobj must be a DbUser; anything else makes u null and the next line throws.
            var u=hintobj as DbUser;
            // The user name is escaped before being placed inside the double-quoted JSON string.
            // Example: a"b becomes a\"b.
            var table = provider.ExecuteQuery("db.system.users.find({\"user\":\""+EscapeString(u.UserName)+"\"})");
            // Dots in the table name become underscores, as in "a.b" to "a_b".
            table.TableName=table.TableName.Replace('.','_');
            // A table the query left without a DataSet gets a new one.
            if (table.DataSet == null)
                new DataSet().Tables.Add(table);
            // The table is now always in a DataSet, so this never returns null.
            return table.DataSet;
        }
        #endregion

        #region EscapeString
        private static string EscapeString(string value)
        {
            // Null and empty names both become an empty string.
            if (string.IsNullOrEmpty(value)) return string.Empty;
            // Backslashes are doubled first so that the backslashes added for quotes are not
            // doubled again; swapping the two calls would turn a quote into three backslashes and
            // a quote.
            return value.Replace("\\", "\\\\").Replace("\"", "\\\"");
        }
        #endregion

        #region Transformtable
        private DataTable Transformtable(DataTable table)
        {
            var source=table.Rows[0];
            var dest=new DataTable();

            var namesCol = new DataColumn("Key", typeof(string));
            var  valCol = new DataColumn("Value", typeof(string));

            dest.Columns.Add(namesCol);
            dest.Columns.Add(valCol);
            
            foreach (DataColumn column in table.Columns)
            {
                var r=dest.NewRow();
                r[0]=column.ColumnName;
                r[1] = source[column.ColumnName].ToString();
                dest.Rows.Add(r);   
            }
            return dest;
        }
        #endregion

        #region ConvertValue
        private string ConvertValue(string value)
        {
            if (value == "Y") return "Yes";
            if (value == "N") return "No";
            return value;
        }
        #endregion

        #region Readable
        private string Readable(string str)
        {
            return str.Replace("_priv", " Privileges");
        }
        #endregion
    }
}
