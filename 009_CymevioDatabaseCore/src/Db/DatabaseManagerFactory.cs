/*
 * Picks the DatabaseManager subclass that matches the provider's type. SQLite and MongoDB get
 * their own managers, and every other type gets the base DatabaseManager. The provider and the
 * message service are passed on unchanged.
 */
using Cymevio.Common.Framework.Services;
using Cymevio.Database.Provider;

namespace Cymevio.Database.Core.Db
{
    public class DatabaseManagerFactory
    {
        public static DatabaseManager CreateDatabaseManager(DatabaseProvider provider, IMessageService ims)
        {
            ProviderType provType = provider.ProviderType;
            switch (provType)
            {
                case ProviderType.SQLite:
                    return new SQLiteDatabaseManager(provider, ims);

                case ProviderType.MongoDB:
                    return new MongoDatabaseManager(provider, ims);

                default:
                    return new DatabaseManager(provider, ims);
            }
        }
    }
}
