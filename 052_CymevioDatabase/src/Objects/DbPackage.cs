using Cymevio.Database.Provider;

namespace Cymevio.Database.Objects
{
    /// <summary>
    /// A package (Oracle, DB2, Informix); its definition comes from the provider.
    /// </summary>
    public class DbPackage : DbSchemaObject
    {
        public DbPackage()
        {
            DbObjectType = DbObjectType.Package;
        }

        public DbPackage(string schema, string name, DatabaseProvider provider) : base(schema, name, provider)
        {
            DbObjectType = DbObjectType.Package;
        }
    }
}
