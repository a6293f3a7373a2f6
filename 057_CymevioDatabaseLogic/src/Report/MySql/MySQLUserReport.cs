/*
 * Shows one MySQL account's row from mysql.user as a two-column Privileges/Value list. Each source
 * column becomes one row with a more readable name, and Y/N flags are shown as Yes/No. The hint
 * object must be a UserData naming the account.
 */
using System;

using System.Data;

using Cymevio.Database.Provider;
using Cymevio.Common.Util;
using Cymevio.Database.Data.User;
using Cymevio.Common.SQL;

namespace Cymevio.Database.Logic.Report.MySql
{
    public class MySQLUserReport : ReportData
    {

        #region Constructors

        public MySQLUserReport()
        {
            ReportName = "MySQL User Report";
            Description = "Reports MySQL user information.";
        }

        #endregion


        #region Overrides

        public override DataSet GetReportDataSet(DatabaseProvider provider, object hintobj)
        {
            // hintobj must be a UserData. For any other type the as cast gives null, and reading
            // UserName then throws.
            UserData user = hintobj as UserData;

            DataSet ds = new DataSet();

            DataTable table = provider.ExecuteSelect("select * from mysql.user where user = '" + SqlHelper.NormalizeSqlName(user.UserName) + "'");
            ds.Tables.Add(Transformtable(table));
            return ds;
        }

        #endregion

        private DataTable Transformtable(DataTable table)
        {
            // Only the first row is used. If no account matches, the table has no rows and Rows[0]
            // throws.
            DataRow dr = table.Rows[0];

            DataTable newTable = new DataTable();
            DataColumn col1 = new DataColumn("Privileges", typeof(String));
            DataColumn col2 = new DataColumn("Value", typeof(String));
            newTable.Columns.Add(col1);
            newTable.Columns.Add(col2);

            foreach (DataColumn col in table.Columns)
            {
                DataRow newRow = newTable.NewRow();
                // Example: the column Select_priv with stored value Y becomes the row "Select
                // Privileges" / "Yes".
                newRow[0] = Readable(col.ColumnName.ToString());
                newRow[1] = ConvertValue(dr[col.ColumnName].ToString());
                newTable.Rows.Add(newRow);
            }

            return newTable;
        }

        /// <summary>
        /// Only the exact strings Y and N are mapped. Anything else passes through, including the
        /// empty string that a database null gives.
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

        private string Readable(string str)
        {
            // Every occurrence of "_priv" is replaced, not only one at the end of the name.
            return str.Replace("_priv", " Privileges");
        }



    }
}
