/*
 * Declares a column-collection contract and a sort order whose zero default, None, means no
 * ordering.
 */
namespace Cymevio.Database.Objects{
    using Cymevio.Database.Provider.Data.Common;
    using Newtonsoft.Json.Linq;
using System.Data.Common;

    public interface IDbColumn
    {
        DbObjectCollection<DbObject> Columns { get; }
    }

    public enum OrderType
    {
        None = 0,
        Ascending = 1,
        Descending = 2,
    }
}
