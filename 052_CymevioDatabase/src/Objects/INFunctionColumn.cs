
/*
 * Contracts for database objects: one exposes a provider, and the internal one exposes a table and
 * a name.
 */
namespace Cymevio.Database.Objects{
    public interface IDbObject
    {
        Cymevio.Database.Provider.DatabaseProvider Provider { get; }
    }

    internal interface ITableObject
    {
        DbTable Table { get; set; }
        string Name { get; set; }
    }
}
