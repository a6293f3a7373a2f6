/*
 * Builds a two-column privilege sheet for one MySQL account. GetReportDataSet reads the user name
 * from the DbUser passed as the hint and selects that account's row from mysql.user.
 * Transformtable then turns the row sideways, one output row per column, and the two helpers
 * relabel column names and replace Y/N flags with Yes/No.
 */
using System;
using System.Data;

using Cymevio.Database.Provider;
using Cymevio.Database.Data.User;
using Cymevio.Database.Objects;
using Cymevio.Common.SQL;

namespace Cymevio.Database.Logic.Report.MySql
{
    public class MySQLUserReport : ReportData
    {
        public MySQLUserReport()
        {
            this.ReportName = "MySQL User Report";
            Description = "Reports MySQL user information.";
        }

        public override DataSet GetReportDataSet(DatabaseProvider provider, Object hintobj)
        {
            // The hint must be a DbUser. Any other value, including null, leaves entity null, and
            // reading entity.UserName on the next line then throws.
            DbUser entity = hintobj as DbUser;

            DataSet dataset = new DataSet();
            DataTable table = provider.ExecuteQuery("select * from mysql.user where user = '" + SqlHelper.NormalizeSqlName(entity.UserName) + "'");
            dataset.Tables.Add(Transformtable(table));
            return dataset;
        }

        /// <summary>
        /// Pivots only the first row: each source column becomes a row of label and value. An empty
        /// result makes Rows[0] throw. Example: column Select_priv holding Y becomes ("Select
        /// Privileges", "Yes").
        /// </summary>
        private DataTable Transformtable(DataTable table)
        {
            DataRow dr = table.Rows[0];
            DataTable newtable = new DataTable();
            DataColumn dc1 = new DataColumn("Privileges", typeof(String));
            DataColumn dc2 = new DataColumn("Value", typeof(String));
            newtable.Columns.Add(dc1);
            newtable.Columns.Add(dc2);
            foreach (DataColumn dc in table.Columns)
            {
                DataRow row = newtable.NewRow();
                row[0] = Readable(dc.ColumnName);
                row[1] = ConvertValue(dr[dc.ColumnName].ToString()); 
                newtable.Rows.Add(row);
            }
            return newtable;
        }

        /// <summary>
        /// Only the exact, case-sensitive strings Y and N are mapped; any other value passes
        /// through unchanged.
        /// </summary>
        private string ConvertValue(string value)
        {
            if (value == "Y")
                return "Yes";
            else if (value == "N")
                return "No";
            else
                return value;

        }

        /// <summary>
        /// Replaces every occurrence of "_priv", not only a suffix.
        /// </summary>
        private string Readable(string str)
        {
             return str.Replace("_priv", " Privileges");
        }

    }
}
