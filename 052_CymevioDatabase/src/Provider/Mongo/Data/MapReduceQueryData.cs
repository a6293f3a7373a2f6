using System;

namespace Cymevio.Database.Provider.Mongo.Data
{
    /// <summary>
    /// A saved MongoDB map/reduce job (.monmapr): the collection, the JavaScript map and reduce
    /// functions, an optional query filter and where the result goes.
    /// </summary>
    [Serializable]
    public class MapReduceQueryData
    {
        public string CollectionName { get; set; }

        public string Map { get; set; }

        public string Reduce { get; set; }

        public string Query { get; set; }

        public MapReduceOutputMode OutputMode { get; set; } = MapReduceOutputMode.Inline;
    }
}
