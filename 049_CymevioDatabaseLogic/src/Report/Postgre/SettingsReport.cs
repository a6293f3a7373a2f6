/*
 * Lists PostgreSQL run-time parameters: GetReportDataSet selects every row of pg_settings through
 * the provider and returns the result unchanged in a new DataSet. The hint object is ignored.
 */
using System;
using System.Data;

using Cymevio.Database.Provider;

namespace Cymevio.Database.Logic.Report.Postgre
{
    public class SettingsReport : ReportData
    {
        public SettingsReport()
        {
            this.ReportName = "Settings Report";
            this.Description = "Provides access to run-time parameters of the  PostgreSQL server.";
        }


        public override DataSet GetReportDataSet(Provider.DatabaseProvider provider, Object hintobj)
        {
            DataSet dataset = new DataSet();
            DataTable table = provider.ExecuteQuery("select * from pg_settings");
            dataset.Tables.Add(table);
            return dataset;
        }



    }
}
