/*
 * Adds no members; it offers the inherited map-reduce query data under another name.
 */
using Cymevio.Database.Provider.Mongo.Data;

namespace Cymevio.Database.Shared.MapReduce
{
    public class MapReduceDefinition : MapReduceQueryData
    {
    }
}
