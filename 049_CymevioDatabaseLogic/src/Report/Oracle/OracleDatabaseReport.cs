/*
 * Returns one table named Database that holds the rows of Oracle's V$DATABASE view, after copying
 * them with DataTableUtil.CopyDataTableAndData.
 */
using Cymevio.Database.Objects;
using System.Data;
using Cymevio.Database.Provider;
using Cymevio.Common.Util;

namespace Cymevio.Database.Logic.Report.Oracle
{
    public class OracleDatabaseReport : ReportData
    {
        public OracleDatabaseReport()
        {
            ReportName = "Database Report";
            Description = "Shows what database you are login plus lots of information about the database such as controlfile information.";
        }

        public override DataSet GetReportDataSet(DatabaseProvider provider, object hintobj)
        {
            string cmdtext = "SELECT * FROM V$DATABASE";
            DataSet dataset = new DataSet();
            DataTable dt = provider.ExecuteQuery(cmdtext);
            // Renaming and adding happen on the copy; the provider's table is not referenced after
            // this line.
            dt = DataTableUtil.CopyDataTableAndData(dt);
            dt.TableName = "Database";
            dataset.Tables.Add(dt);
            return dataset;
        }
    }

}
