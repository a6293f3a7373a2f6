/*
 * Builds a two-row PostgreSQL server summary in a Property/Value table: the host information
 * string from the provider, then the number of databases. The table is added to the DataSet first
 * and the rows are filled in after that. The hint is ignored.
 */
using System;
using System.Data;

using Cymevio.Database.Provider;

namespace Cymevio.Database.Logic.Report.Postgre
{
    public class PostgreServerReport : ReportData
    {
        public PostgreServerReport()
        {
            this.ReportName = "Server Report";
            this.Description = "Reports the PostgreSQL server information and data size.";
        }


        public override DataSet GetReportDataSet(Provider.DatabaseProvider provider, Object hintobj)
        {
            DataSet dataset = new DataSet(); 
            DataTable table = new DataTable();
            DataColumn dc1 = new DataColumn("Property", typeof(String));
            DataColumn dc2 = new DataColumn("Value", typeof(String));
            table.Columns.Add(dc1);
            table.Columns.Add(dc2);
            dataset.Tables.Add(table);

            DataRow row = table.NewRow();
            row[0] = "PostgreSQL Version:";
            // The second column is typed String, so the value is stored as text.
            row[1] = provider.GetHostInformation();
            table.Rows.Add(row);

            // The list is loaded here, before provider.Databases.Count is read for the next row.
            provider.LoadDatabaseList(false);
            row = table.NewRow();
            row[0] = "Number of Databases:";
            // The integer count is stored in the String column as text.
            row[1] = provider.Databases.Count;
            table.Rows.Add(row);
            return dataset;
        }

    }
}
