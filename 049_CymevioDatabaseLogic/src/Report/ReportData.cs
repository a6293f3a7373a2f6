using System.Data;
using Cymevio.Database.Provider;

namespace Cymevio.Database.Logic.Report
{
    /// <summary>
    /// A database report: the query side (GetReportDataSet) comes from Cymevio.File.Logic.Report.ReportData;
    /// this adds the layout file, the meta-info key and the data last loaded for the viewer.
    /// </summary>
    public class ReportData : Cymevio.File.Logic.Report.ReportData
    {
        private readonly string sql;

        public ReportData()
        {
        }

        // A report that only runs one SQL statement (the resource-driven Oracle reports).
        public ReportData(string reportName, string description, string sql)
        {
            ReportName = reportName;
            Description = description;
            this.sql = sql;
        }

        public override DataSet GetReportDataSet(DatabaseProvider provider, object hintobj)
        {
            return sql == null ? base.GetReportDataSet(provider, hintobj) : GetReportDataSetBySql(provider, sql);
        }

        // The report's name is also its name in the explorer list.
        public new string ReportName
        {
            get { return base.ReportName; }
            set { base.ReportName = value; Name = value; }
        }

        public string ReportFileName { get; set; }

        // Name of the schema collection a MetaInfoReport reads.
        public string ReportKey { get; set; }

        public DataSet ReportDataSet { get; set; }

        public string ReportTitle
        {
            get { return ReportName; }
        }
    }
}
