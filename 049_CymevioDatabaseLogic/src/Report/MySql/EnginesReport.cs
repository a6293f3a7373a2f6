/*
 * Exposes the MySQL SHOW ENGINES result as a report: the constructor sets its display name and
 * description, and GetReportDataSet runs the query on the given provider and returns the raw
 * result table as the only table of a new DataSet.
 */
using System;
using System.Data;

using Cymevio.Database.Provider;

namespace Cymevio.Database.Logic.Report.MySql
{
    public class EnginesReport : ReportData
    {
        public EnginesReport()
        {
            this.ReportName = "Storage Engines Report";
            this.Description = "Displays status information about the server's storage engines.";
        }


        /// <summary>
        /// The hint object is ignored.
        /// </summary>
        public override DataSet GetReportDataSet(Provider.DatabaseProvider provider, Object hintobj)
        {
            DataSet dataset = new DataSet();
            DataTable table = provider.ExecuteQuery("SHOW ENGINES");
            dataset.Tables.Add(table);            
            return dataset;
        }

    }
}
