/*
 * Base list of reports, whose constructor adds the shared Database* reports. A derived collection
 * gets these through base() unless it clears them, as the MongoDB collection does.
 */
using Cymevio.Database.Objects;
using Cymevio.Database.Provider;
using Cymevio.Database.Logic;

namespace Cymevio.Database.Logic.Report
{
    public class ReportCollection : DbObjectCollection<DbObject>
    {
        public bool IsMetaReportsAdded = false;

        public ReportCollection()
        {
            //Add all reports.
            this.Add(new DatabaseDescReport());
            this.Add(new DatabaseIndexReport());
            this.Add(new DatabaseColumnsReport());
            this.Add(new DatabaseTriggersReport());
            this.Add(new DatabaseRelationsReport());
            this.Add(new DatabaseViewsReport());
            this.Add(new DatabaseProceduresReport());
        }
    }

}
