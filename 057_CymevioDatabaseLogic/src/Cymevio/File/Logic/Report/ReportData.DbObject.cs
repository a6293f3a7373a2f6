using System;
using Cymevio.Database.Objects;

namespace Cymevio.File.Logic.Report
{
    // Reports are listed in the database explorer and in DbObject collections.
    public partial class ReportData : DbObject
    {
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
