/*
 * Reports MySQL table status for the database named by hintobj, as a property/value DataSet. The
 * hint's string is the schema name and also names the DataSet and its table.
 */
using System;
using System.Data;
using Cymevio.Database.Data;
using Cymevio.Database.Provider;
using Cymevio.Database.Logic.Report;
using Cymevio.Common.SQL;

namespace Cymevio.Database.Logic.Report.MySql
{
    public class MySqlDatabaseReport : ReportData
    {
        public MySqlDatabaseReport():base()
        {
            ReportName = "MySQL Database Report";
            Description = "Reports database information.";
            this.IsKeyValueReport = true;
        }
        public override DataSet GetReportDataSet(DatabaseProvider provider, object hintobj)
        {
            DataSet ds = new DataSet(hintobj.ToString());
      
            // Backticks in the name are doubled so it stays one quoted identifier: a`b becomes
            // `a``b`.
            DataTable dt = provider.ExecuteSelect("SHOW TABLE STATUS FROM `" + hintobj.ToString().Replace("`", "``") + "`");
            dt.TableName = hintobj.ToString();
            // The result is reshaped into key/value form, which matches the IsKeyValueReport flag
            // set in the constructor.
            DataTable table = Common.Util.DataTableUtil.TransformTableToKeyValueTable(dt);
            ds.Tables.Add(table);
            return ds;


        }

    }
}
