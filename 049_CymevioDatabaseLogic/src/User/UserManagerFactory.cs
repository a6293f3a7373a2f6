/*
 * Picks a user manager by provider type. MySql, PostgreSQL and MongoDB each get their own manager,
 * and any other type gets CommonUserManager. Every manager receives the same provider and message
 * service.
 */
using Cymevio.Database.Provider;
using Cymevio.Common.Framework.Services;

namespace Cymevio.Database.Logic.User {

    public class UserManagerFactory {
        public static UserManager GetUserManager( DatabaseProvider provider, IMessageService ims ) {
            switch ( provider.ProviderType ) {
                case ProviderType.MySql:
                    return new MySQLUserManager( provider, ims );
                case ProviderType.PostgreSQL:
                    return new PostgreUserManager( provider, ims );
                case ProviderType.MongoDB:
                    return new MongoDBUserManager( provider, ims );
                default:
                    return new CommonUserManager( provider, ims );
            }
        }
    }
}
