/*
 * Builds the reports offered for a PostgreSQL connection: the base constructor first adds the
 * shared Database* reports, then five PostgreSQL reports are appended in the order shown.
 */
using Cymevio.Database.Objects;
using Cymevio.Database.Provider;
using System.Resources;
using Cymevio.Database.Logic.Report.Postgre;
using Cymevio.Database.Logic;

namespace Cymevio.Database.Logic.Report.Postgre
{
    public class PostgreReportCollection : ReportCollection
    {
        public PostgreReportCollection()
            : base()
        {
            #region Add all reports.
            this.Add(new PostgreServerReport());
            this.Add(new PostgreSQLProcessListReport());
            this.Add(new StatisticReport());
            this.Add(new SettingsReport());
            this.Add(new LocsReport());
            #endregion
        }
    }

}
