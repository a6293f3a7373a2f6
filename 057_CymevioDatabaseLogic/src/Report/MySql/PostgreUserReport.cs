/*
 * Reports one PostgreSQL user, passed as UserData in hintobj. It reads that user's pg_user row and
 * turns it into a two-column Property/Value table. Column names become readable labels, and
 * true/false style values become Yes or No.
 */
using Cymevio.Database.Data;
using Cymevio.Database.Data.User;
using Cymevio.Database.Provider;
using System.Data;

namespace Cymevio.Database.Logic.Report.MySql
{
    public class PostgreUserReport : ReportData
    {
        public PostgreUserReport() :
            base()
        {
            ReportName = "PostgreSQL User Report";
            Description = "Reports user information.";
        }


        public override DataSet GetReportDataSet(DatabaseProvider provider, object hintobj)
        {
            // hintobj must be a UserData. Any other type yields null here, and reading UserName
            // then throws.
            UserData user = hintobj as UserData;
            DataSet ds = new DataSet();

            DataTable dt= provider.ExecuteSelect("select * from pg_user where usename= '" + Common.SQL.SqlHelper.NormalizeSqlName(user.UserName) + "'");
            ds.Tables.Add(Transformtable(dt));
            return ds;
        }

        /// <summary>
        /// 将有一行多列的表转换为有两列多行
        /// </summary>
        private DataTable Transformtable(DataTable table)
        {
            // Only the first row is used. An empty result, such as for an unknown user, throws
            // here because Rows[0] does not exist.
            DataRow row0 = table.Rows[0];
            DataTable newTable = new DataTable();
            DataColumn newCol0 = new DataColumn("Property", typeof(string));
            DataColumn newCol1 = new DataColumn("Value", typeof(string));
            newTable.Columns.Add(newCol0);
            newTable.Columns.Add(newCol1);
            // Each source column becomes one output row, in column order, so a row with n columns
            // gives n rows.
            foreach (DataColumn column in table.Columns)
            {               
                DataRow newRow = newTable.NewRow();
               
                newRow[0] = Readable(column.ColumnName.ToString());
                newRow[1] = ConvertValue(row0[column.ColumnName].ToString());
                newTable.Rows.Add(newRow);
            }
            return newTable;

        }
        private string ConvertValue(string value)
        {
            // Matching ignores case: "t" or "true" gives Yes, "f" or "false" gives No. Anything
            // else passes through, including the empty string a database null turns into.
            if (value.Equals("t", System.StringComparison.OrdinalIgnoreCase)
                || value.Equals("True", System.StringComparison.OrdinalIgnoreCase))
                return "Yes";
            else
                if (value.Equals("f", System.StringComparison.OrdinalIgnoreCase)
                  || value.Equals("False", System.StringComparison.OrdinalIgnoreCase))
                    return "No";
                else
                    return value;

        }

        private string Readable(string str)
        {
            // Known pg_user columns get fixed labels. Any other name has "use" replaced by " User
            // ", so "usecatupd" becomes " User catupd", with a leading space.
            if (str == "usecreatedb")
                return "Can Create Database";
            else if (str == "usesuper")
                return "Can Create User (Super User)";
            else if (str == "usesysid")
                return "System Id";
            else if (str == "usename")
                return "User Name";
            else if (str == "valuntil")
                return "Valid Until";
            else if (str == "passwd")
                return "Password";
            else
                return str.Replace("use", " User ");
        }
    }

}
