/*
 * Passes the provider to BaseSqlExportEngine and adds no behaviour.
 */
using Cymevio.Database.Provider;

namespace Cymevio.Database.Logic.Export
{
    public class PostgreSqlExportEngine : BaseSqlExportEngine
    {
        public PostgreSqlExportEngine(DatabaseProvider provider) : base(provider)
        {
        }
    }
}
