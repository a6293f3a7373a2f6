/*
 * Lists MySQL system variables: GetReportDataSet runs SHOW VARIABLES on the provider and returns
 * the raw result as the only table of a new DataSet. The hint object is not used.
 */
using System;
using System.Data;

using Cymevio.Database.Provider;

namespace Cymevio.Database.Logic.Report.MySql
{
    public class VeriablesReport : ReportData
    {
        public VeriablesReport()
        {
            this.ReportName = "Variables Report";
            this.Description = "Reports the values of MySQL system variables.";
        }


        public override DataSet GetReportDataSet(Provider.DatabaseProvider provider, Object hintobj)
        {
            DataSet dataset = new DataSet();
            DataTable table = provider.ExecuteQuery("SHOW VARIABLES");
            dataset.Tables.Add(table);
            return dataset;
        }




    }
}
