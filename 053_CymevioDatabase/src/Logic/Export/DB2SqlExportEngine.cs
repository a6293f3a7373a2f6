/*
 * Passes the provider to BaseSqlExportEngine and adds no behaviour.
 */
using Cymevio.Database.Provider;

namespace Cymevio.Database.Logic.Export
{
    public class DB2SqlExportEngine : BaseSqlExportEngine
    {
        public DB2SqlExportEngine(DatabaseProvider provider) : base(provider)
        {
        }
    }
}
