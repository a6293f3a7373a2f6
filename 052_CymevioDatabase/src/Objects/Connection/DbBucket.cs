using System;
using Cymevio.Database.Provider;
using Cymevio.Database.Provider.Mongo.Data;

namespace Cymevio.Database.Objects.Connection
{
    /// <summary>
    /// A bucket of a key-value/document store (Couchbase).
    /// </summary>
    [Serializable]
    public class DbBucket : DbCollection
    {
        public DbBucket(string name, DatabaseProvider provider) : base(name, provider)
        {
            DbObjectType = DbObjectType.Bucket;
        }
    }
}
