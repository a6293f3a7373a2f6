/*
 * Schema object for domains; both constructors set Name and DbObjectType.Domain, and the second
 * also hands name and provider to the DbSchemaObject base constructor.
 */
using Cymevio.Database.Provider.Logic;
using Cymevio.Database.Objects;


namespace Cymevio.Database.Objects
{
    public class DbDomain : DbSchemaObject
    {
        public DbDomain(string name)
        {
            Name = name;
            DbObjectType = Cymevio.Database.Objects.DbObjectType.Domain;

        }

        public DbDomain(string name, Cymevio.Database.Provider.DatabaseProvider provider)
            : base(name, provider)
        {
            Name = name;
            DbObjectType = Cymevio.Database.Objects.DbObjectType.Domain;

        }

    }
}
