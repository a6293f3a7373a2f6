/*
 * Lists the full column definitions of the table named by hintobj. The SHOW COLUMNS result comes
 * back unchanged as one table named TableReport.
 */
using System.Data;
using Cymevio.Database.Data;
using Cymevio.Database.Provider;
using Cymevio.Common.SQL;

namespace Cymevio.Database.Logic.Report.MySql
{
      public class MySqlTableReport:ReportData
    {
          public MySqlTableReport():base()
        {
            ReportName = "Table Report";
            Description = "Reports table information.";
        }
          public override DataSet GetReportDataSet(DatabaseProvider provider, object hintobj)
          {
              DataSet ds = new DataSet("TableReport");

              // hintobj's string is inserted as it is, so it must already be a usable table name,
              // quoted if needed.
              DataTable dt = provider.ExecuteSelect("SHOW /*!32332 FULL */ COLUMNS FROM " + hintobj.ToString());
              dt.TableName = "TableReport";
              ds.Tables.Add(dt);
              return ds;
          }
    }
}
