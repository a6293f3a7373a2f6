/*
 * Derives from the shared user data and adds no members.
 */
namespace Cymevio.Database.Data.User
{
    public class MongoDBUserData : UserData
    {
        public MongoDBUserData()
        {
        }
    }
}
