/*
 * Contracts for logging messages and errors tagged with a step number, and for supplying
 * object-creation templates and sample SQL and JQL queries.
 */
namespace Cymevio.Database.Provider{
    using Cymevio.Database.Base;
    using Cymevio.Database.Data;
    using Cymevio.Database.Objects;
    using Cymevio.Database.Objects.Connection;
    using Cymevio.Database.Provider.Data.Common;

    public interface IDbLogService
    {
        void Log(int step, string msg);
        void LogError(int step, string msg);
    }

    public interface ITemplateProvider
    {
        string GetCreateObjectString(Cymevio.Database.Objects.DbObjectType dbObjectType);
        string GetSampleQuery();
        string GetJQLSampleQuery();
    }
}
