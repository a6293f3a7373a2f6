/*
 * Two MySQL reports driven by a name passed as the hint: one lists a table's columns, the other
 * lists a database's table status and reshapes it with
 * DataTableUtil.TransformTableToKeyValueTable. Both wrap the name as a backtick-quoted identifier
 * before joining it into the SQL.
 */
using Cymevio.Database.Objects;
using System.Data;
using System.Data.Odbc;
using Cymevio.Database.Provider;
using Cymevio.Common.Util;

namespace Cymevio.Database.Logic.Report.MySql
{
    public class MySqlTableReport : ReportData
    {
        public MySqlTableReport()
        {
            ReportName = "Table Report";
            Description = "Reports table information.";
        }

        public override DataSet GetReportDataSet(DatabaseProvider provider, object hintobj)
        {
            // FULL sits in a MySQL versioned comment, so servers at or above the encoded version
            // apply it and older ones skip it as a comment.
            string cmdtext = "SHOW /*!32332 FULL */ COLUMNS FROM " + QuoteIdentifier(hintobj.ToString());
            DataSet dataset = new DataSet("TableReport");
            DataTable dt = provider.ExecuteQuery(cmdtext);
            dt.TableName = "TableReport";
            dataset.Tables.Add(dt);
            return dataset;
        }

        /// <summary>
        /// Wraps the name in backticks and doubles any backtick inside, e.g. my`tab becomes
        /// `my``tab`, so the name cannot close the identifier early.
        /// </summary>
        private static string QuoteIdentifier(string name)
        {
            return "`" + name.Replace("`", "``") + "`";
        }
    }

    public class MySqlDatabaseReport : ReportData
    {
        public MySqlDatabaseReport()
        {
            ReportName = "MySQL Database Report";
            Description = "Reports database information.";
            // Set together with the key/value transform applied to this report's result below.
            IsKeyValueReport = true;
        }

        public override DataSet GetReportDataSet(DatabaseProvider provider, object hintobj)
        {
            string cmdtext = "SHOW TABLE STATUS FROM " + QuoteIdentifier(hintobj.ToString());
            DataSet dataset = new DataSet(hintobj.ToString());
            DataTable dt = provider.ExecuteQuery(cmdtext);
            // The status table is named after the database before the transform; only the
            // transformed table is added to the set.
            dt.TableName = hintobj.ToString();
            DataTable dt2 = DataTableUtil.TransformTableToKeyValueTable(dt);
            dataset.Tables.Add(dt2);
            return dataset;
        }

        private static string QuoteIdentifier(string name)
        {
            return "`" + name.Replace("`", "``") + "`";
        }
    }

}
