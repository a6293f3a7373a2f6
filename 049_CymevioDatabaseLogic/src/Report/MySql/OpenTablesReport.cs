/*
 * Lists the tables the MySQL server holds open in its table cache: GetReportDataSet runs SHOW OPEN
 * TABLES on the provider and returns the result unchanged in a new DataSet, ignoring the hint.
 */
using System;
using System.Data;

using Cymevio.Database.Provider;

namespace Cymevio.Database.Logic.Report.MySql
{
    public class OpenTablesReport : ReportData
    {
        public OpenTablesReport()
        {
            this.ReportName = "Open Tables Report";
            this.Description = "Reports the lists the non-temporary tables that are currently open in the table cache.";
        }


        public override DataSet GetReportDataSet(Provider.DatabaseProvider provider, Object hintobj)
        {
            DataSet dataset = new DataSet();
 
            DataTable table = provider.ExecuteQuery("SHOW OPEN TABLES");
            dataset.Tables.Add(table);
            return dataset;
        }

    }
}
