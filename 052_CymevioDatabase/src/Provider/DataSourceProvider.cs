/*
 * Base for data-source providers: GetDataTable runs queryCmd through the given provider's
 * ExecuteQuery with tableName and a null first argument, and reports an empty errorMsg.
 */
using System.Data;
using Cymevio.Database.Objects;

namespace Cymevio.Database.Provider
{
    public abstract class DataSourceProvider
    {
        public DataTable GetDataTable(DatabaseProvider provider, string queryCmd, string tableName, bool demo, out string errorMsg)
        {
            errorMsg = string.Empty;
            var ds = provider.ExecuteQuery(null, tableName, queryCmd);

            return ds;
        }
    }
}
