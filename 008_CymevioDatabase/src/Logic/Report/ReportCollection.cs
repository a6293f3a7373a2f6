/*
 * Holds the seven generic description reports that derived collections, such as the PostgreSQL
 * one, inherit first. IsMetaReportsAdded lets the factory append meta-info reports only once per
 * collection.
 */
using Cymevio.Database.Objects;

namespace Cymevio.Database.Logic.Report {
    public class ReportCollection : DbObjectCollection<DbObject> {
        public bool IsMetaReportsAdded;

        public ReportCollection() {
            Add(new DatabaseDescReport());
            Add(new DatabaseIndexReport());
            Add(new DatabaseColumnsReport());
            Add(new DatabaseTriggersReport());
            Add(new DatabaseRelationsReport());
            Add(new DatabaseViewsReport());
            Add(new DatabaseProceduresReport());
        }
    }
}
