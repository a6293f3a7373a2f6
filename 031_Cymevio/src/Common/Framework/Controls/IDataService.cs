using System.Data;
using Cymevio.Database.Provider;

namespace Cymevio.Common.Framework.Controls
{
    /// <summary>
    /// Data side of the main service (IMainService) as the work controls see it.
    /// </summary>
    public interface IDataService
    {
        /// <summary>The rows of a table of the provider.</summary>
        DataTable GetDataTable(string tableName, DatabaseProvider provider);

        /// <summary>The columns of a table of the provider, without rows.</summary>
        DataTable GetSchema(string tableName, DatabaseProvider provider);
    }
}
