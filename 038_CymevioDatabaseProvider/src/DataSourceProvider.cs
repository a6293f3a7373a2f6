/*
 * GetDataTable hands the query to the given provider's ExecuteSelect, passing table name first.
 * errorMsg is set empty beforehand.
 */
using System.Data;
using System.Windows.Forms;
using System.Data.Common;

namespace Cymevio.Database.Provider {
    public abstract class DataSourceProvider
    {
        public DataTable GetDataTable(DatabaseProvider provider,
                string queryCmd, string tableName, bool demo, out string errorMsg) { 
            errorMsg = string.Empty;
            return provider.ExecuteSelect(tableName, queryCmd); 
        }  
    }
}
