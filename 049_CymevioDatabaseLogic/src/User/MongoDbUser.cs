using Cymevio.Database.Data.User;

namespace Cymevio.Database.Logic.User
{
    /// <summary>
    /// A MongoDB database user; MongoProvider.AddUser/DropUser take it.
    /// </summary>
    public class MongoDbUser : DbUser
    {
    }
}
