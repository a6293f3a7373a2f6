/*
 * Lists the output modes of a map-reduce result, with explicit values 0 through 4.
 */
using MongoDB.Bson;
using MongoDB.Driver;
using Cymevio.Database.Provider;

namespace Cymevio.Database.Provider.Mongo.Data
{
    public enum MapReduceOutputMode
    {
        Collection=0, Replace=1,Inline=2,Merge=3,Reduce=4
    }
}
