/*
 * Named DbObject whose constructor stores the name and sets DbObjectType to Cluster.
 */
using Cymevio;
using Cymevio.Database.Provider.Logic;
using Cymevio.Database.Objects;
using Cymevio.Common.Data;

namespace Cymevio.Database.Objects
{
    public class DbCluster : DbObject
    {

        public DbCluster(string name)
        {
            Name = name;
            DbObjectType = DbObjectType.Cluster;
        }


    }
}
