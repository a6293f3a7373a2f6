using System;
using Cymevio.Database.Provider.Mongo.Data;

namespace Cymevio.Database.Provider.Query
{
    /// <summary>
    /// A named graph of a graph database (its vertex and edge collections).
    /// </summary>
    [Serializable]
    public class DbGraph : DbCollection
    {
        public DbGraph(string name, DatabaseProvider provider) : base(name, provider)
        {
            DbObjectType = Cymevio.Database.Objects.DbObjectType.Graph;
            Image = ImageLib.Graph16;
        }
    }
}
