/*
 * Builds a property sheet for one PostgreSQL role, although it sits in the MySQL namespace.
 * GetReportDataSet selects the role's row from pg_user using the DbUser passed as the hint.
 * Transformtable pivots that row into property/value pairs. Readable gives known column names
 * display labels, and ConvertValue turns boolean text into Yes/No.
 */
using System;
using System.Data;

using Cymevio.Database.Provider;
using Cymevio.Database.Data.User;
using Cymevio.Database.Objects;
using Cymevio.Common.SQL;

namespace Cymevio.Database.Logic.Report.MySql
{
    public class PostgreUserReport : ReportData
    {
        public PostgreUserReport()
        {
            this.ReportName = "PostgreSQL User Report";
            Description = "Reports user information.";
        }

        public override DataSet GetReportDataSet(DatabaseProvider provider, Object hintobj)
        {
            // The hint must be a DbUser. With null or any other type, entity is null and
            // entity.UserName throws on the next line.
            DbUser entity = hintobj as DbUser;

            DataSet dataset = new DataSet();
            // The name is passed through SqlHelper.NormalizeSqlName before it is placed inside the
            // quoted literal.
            DataTable table = provider.ExecuteQuery("select * from pg_user where usename= '" + SqlHelper.NormalizeSqlName(entity.UserName) + "'");
 
            dataset.Tables.Add(Transformtable(table));
            return dataset;
        }

        /// <summary>
        /// Uses the first row only, so a name with no match in pg_user makes Rows[0] throw. Each
        /// column of that row becomes one output row.
        /// </summary>
        private DataTable Transformtable(DataTable table)
        {
            DataRow dr = table.Rows[0];
            DataTable newtable = new DataTable();
            DataColumn dc1 = new DataColumn("Property", typeof(String));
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
        /// The comparison ignores case, so t, T, true and TRUE all become Yes, and f or False
        /// becomes No. Other text is returned unchanged.
        /// </summary>
        private string ConvertValue(string value)
        {
            if (value.Equals("t", StringComparison.OrdinalIgnoreCase) || value.Equals("True", StringComparison.OrdinalIgnoreCase))
                return "Yes";
            else if (value.Equals("f", StringComparison.OrdinalIgnoreCase) || value.Equals("False", StringComparison.OrdinalIgnoreCase))
                return "No";
            else
                return value;

        }

        /// <summary>
        /// Six names have fixed labels. Any other name has every "use" replaced with " User ", so
        /// "usecatupd" becomes " User catupd", leading space included.
        /// </summary>
        private string Readable(string str)
        {
            if (str == "usecreatedb")
                return "Can Create Database";
            else if (str=="usesuper")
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
                return  str.Replace("use", " User ");
        }

    }
}
