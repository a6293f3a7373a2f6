/*
 * Passes the provider to BaseSqlExportEngine and adds no behaviour.
 */
using Cymevio.Database.Provider;

namespace Cymevio.Database.Logic.Export
{
    public class OracleSqlExportEngine : BaseSqlExportEngine
    {
        public OracleSqlExportEngine(DatabaseProvider provider) : base(provider)
        {
        }
    }
}
