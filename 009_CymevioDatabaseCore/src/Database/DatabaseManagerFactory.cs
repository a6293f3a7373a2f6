/*
 * Picks the DatabaseManager subclass for a provider's type, so callers get the matching create and
 * drop behaviour through the base type.
 */
using Cymevio.Database.Provider;
using Cymevio.Framework.Services;
using Cymevio.Common.Framework.Services;

namespace Cymevio.Database.Core.Database
{

    public class DatabaseManagerFactory
    {
        public static DatabaseManager CreateDatabaseManager(DatabaseProvider provider, IMessageService ims)
        {
            switch (provider.ProviderType)
            {
                // SQLite and MongoDB have their own managers, and every other type falls to the
                // plain DatabaseManager.
                case ProviderType.SQLite:
                    return new SQLiteDatabaseManager(provider, ims);
                case ProviderType.MongoDB:
                    return new MongoDatabaseManager(provider, ims);
                default:
                    return new Database.DatabaseManager(provider, ims);
            }
        }
    }
}
