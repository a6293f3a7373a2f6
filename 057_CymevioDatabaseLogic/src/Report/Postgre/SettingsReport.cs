/*
 * Returns every row and column of PostgreSQL's pg_settings view as the only table of a new unnamed
 * DataSet; hintobj is ignored.
 */
using Cymevio.Database.Data;
using Cymevio.Database.Provider;
using System.Data;

namespace Cymevio.Database.Logic.Report.Postgre
{
    public class SettingsReport : ReportData
    {
        public SettingsReport() :
            base()
        {
            ReportName = "Settings Report";
            Description = "Provides access to run-time parameters of the  PostgreSQL server.";
        }

        public override DataSet GetReportDataSet(DatabaseProvider provider, object hintobj)
        {

            DataSet ds = new DataSet();

            // Nothing is filtered or reshaped, so the table keeps the column names of pg_settings.
            DataTable table = provider.ExecuteSelect("select * from pg_settings");
            ds.Tables.Add(table);
            return ds;


        }
    }
}
