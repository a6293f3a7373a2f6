// Stand-in for the legacy MongoDB.Driver 1.x types MongoServer, MongoDatabaseSettings and SafeModeResult; no MongoDB server can be had here.
using MongoDB.Bson;

namespace MongoDB.Driver
{
    public class MongoServer
    {
    }

    public class MongoDatabaseSettings
    {
    }

    // The outcome of a write acknowledged by the server.
    public class SafeModeResult
    {
        public long DocumentsAffected { get; set; }
        public BsonDocument Response { get; set; }
        public string ErrorMessage { get; set; }
        public string LastErrorMessage { get; set; }
    }
}
