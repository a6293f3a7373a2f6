/*
 * Runs a SQL command on the given provider, asking for count rows from position start.
 */
using System.Data;
using Cymevio.Database.Provider;

namespace Cymevio.Database.Core.SQL
{

    public class SelectManager
    {
        private readonly DatabaseProvider diaprovider;
        public SelectManager(DatabaseProvider dp)
        {
            diaprovider = dp;
        }
 
        public DataTable ExecuteQuery(string sqlCmd, int start, int count)
        {
            return diaprovider.ExecuteQuery(sqlCmd, start, count);
        }
    }
}
