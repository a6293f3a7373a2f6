/*
 * Holds SimpleDB connection settings: a region name, an access key, a secret key, and an SDK
 * config object whose region defaults to US West 1. Init resolves the region name into that
 * config, and its conStr argument is not read.
 */
using System.Data.Common;

namespace Cymevio.Database.Provider.Amozon{
    using Amazon;
    using Amazon.SimpleDB;
    using Cymevio.Database.Objects.Connection;
    using Cymevio.Database.Data.Query;
    using Cymevio.Database.Provider.Data.Common;
    using Cymevio.Database.Query;
    using Cymevio.Common.Data;
    using Cymevio.Common.XmlClient;
    using Cymevio.Database.Objects;
    using Newtonsoft.Json.Linq;
    using System;
    using Amazon.Runtime;
    using System.Security;

    public class SimpleDBConnectionInfo : DbConnectionString{

        public override string ToString()
        {
            return this.ConnectionString;
        }
        public string RegionEndPointStr { get; set; }
        public string AccessKey { get; set; }
        public string SecretKey { get; set; }



        /// <summary>
        /// Compares the name against each SDK region's system name, ignoring case, so "US-EAST-1"
        /// selects USEast1. An unmatched or null name leaves the current region unchanged, and an
        /// empty name resets it to USWest1.
        /// </summary>
        public override void Init(string conStr)
        {
            foreach (RegionEndpoint re in RegionEndpoint.EnumerableAllRegions)
            {
                if (re.SystemName.Equals(this.RegionEndPointStr, StringComparison.OrdinalIgnoreCase))
                {
                    ConnStrBuilder.RegionEndpoint = re;
                    break;
                }
            }

            if (this.RegionEndPointStr == string.Empty)
            {
                ConnStrBuilder.RegionEndpoint = RegionEndpoint.USWest1;
            }

        }


        /// <summary>
        /// This is initialized before the constructor body runs, and the constructor then sets its
        /// region.
        /// </summary>
        public AmazonSimpleDBConfig ConnStrBuilder = new AmazonSimpleDBConfig();
        public string Schema = string.Empty;
        public SimpleDBConnectionInfo(){
            ConnStrBuilder.RegionEndpoint = RegionEndpoint.USWest1;
        }
    }
}
