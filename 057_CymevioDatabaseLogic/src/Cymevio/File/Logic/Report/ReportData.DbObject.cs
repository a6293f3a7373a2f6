using System;
using System.Data;
using Cymevio.Database.Objects;

namespace Cymevio.Database.Logic.Report
{
    // What the report list (a DbObject collection) and the report viewer need besides the query.
    public partial class ReportData : DbObject
    {
        private readonly string sql;

        // A report that only runs one SQL statement (the resource-driven Oracle reports).
        public ReportData(string reportName, string description, string sql)
        {
            ReportName = reportName;
            Description = description;
            this.sql = sql;
        }

        public string ReportFileName { get; set; }

        // Name of the schema collection a MetaInfoReport reads.
        public string ReportKey { get; set; }

        // The data last loaded for the viewer.
        public DataSet ReportDataSet { get; set; }

        public string ReportTitle
        {
            get { return ReportName; }
        }

        public override string GetCreateStatement(bool refresh = false)
        {
            throw new NotSupportedException("A report has no CREATE statement.");
        }

        public override string GetExecuteStatement()
        {
            throw new NotSupportedException("A report is run through GetReportDataSet.");
        }
    }
}
