/*
 * Adds five PostgreSQL server reports after the base constructor has already added the seven
 * shared description reports.
 */
using Cymevio.Database.Objects;

namespace Cymevio.Database.Logic.Report.Postgre {
    public class PostgreReportCollection : ReportCollection {
        public PostgreReportCollection() {
            Add(new PostgreServerReport());
            Add(new PostgreSQLProcessListReport());            
            Add(new StatisticReport());
            Add(new SettingsReport());
            Add(new LocsReport());
        }
    }
}
