/*
 * This is a serializable typed collection of TableData, with all behaviour inherited.
 */
namespace Cymevio.Database.Provider.Data.Database
{
    using System;

    [Serializable]
    public class TableDataCollection : DbBaseDataCollection<TableData>
    {
    }
}
