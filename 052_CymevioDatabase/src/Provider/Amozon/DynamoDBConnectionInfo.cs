/*
 * Holds the DynamoDB connection settings: the SDK config whose region endpoint the provider hands
 * to the client, together with the key id and secret. The constructor fills in default values and
 * the EUCentral1 region, and Init later selects the region by matching RegionEndPointStr against
 * the SDK's region list.
 */
using Amazon;
using Amazon.DynamoDBv2;
using Cymevio.Database.Objects.Connection;
using System;
using System.Data.Common;


namespace Cymevio.Database.Provider.Amozon
{
    /// <summary>
    /// https://aws.amazon.com/sdk-for-net/net/
    /// </summary>
    public class DynamoDBConnectionInfo : Cymevio.Database.Objects.Connection.DbConnectionString
    {
        /// <summary>
        /// Passed whole to the AmazonDynamoDBClient constructor; only its RegionEndpoint is set in
        /// this class.
        /// </summary>
        public AmazonDynamoDBConfig ConnStrBuilder = new AmazonDynamoDBConfig();
       
        public string Schema = String.Empty;

        public String RegionEndPointStr { get; set; } = "";
        public String AccessKeyId { get; set; } = "";
        public String SecretAccessKey { get; set; } = "";

        /// <summary>
        /// Create Credential Reference https://docs.aws.amazon.com/cli/latest/userguide/cli-chap-getting-started.html
        /// </summary>
        public DynamoDBConnectionInfo()
            : base()
        {
            //https://docs.aws.amazon.com/general/latest/gr/rande.html#ramp_region 

            ConnStrBuilder.RegionEndpoint = RegionEndpoint.EUCentral1;
            // Default connection text; ToString returns whatever ConnectionString currently holds.
            this.ConnectionString = @"RegionEndPoint=eu-central-1;
AccessKeyId=YOUR_ACCESS_KEY_ID;
SecretAccessKey=YOUR_SECRET_ACCESS_KEY;
Host=redshift-cluster.example";
            this.Host= "redshift-cluster.example";
            this.AccessKeyId = "YOUR_ACCESS_KEY_ID";
            this.SecretAccessKey = "YOUR_SECRET_ACCESS_KEY";
            this.RegionEndPointStr = "eu - central - 1";
        }

        public override string ToString()
        {
            return this.ConnectionString;
        }

        public override void Init(string conStr)
        {
            // The region comes from the RegionEndPointStr property, not from conStr. The first
            // region whose SystemName matches case-insensitively wins, for example "US-EAST-1"
            // matches us-east-1. With no match, the previous endpoint stays.
            foreach (RegionEndpoint region in RegionEndpoint.EnumerableAllRegions)
            {
                if (region.SystemName.Equals(RegionEndPointStr, StringComparison.OrdinalIgnoreCase))
                {
                    ConnStrBuilder.RegionEndpoint = region;
                    break;
                }
            } 
            // default EUCentral1
            if (RegionEndPointStr == string.Empty)
            {
                ConnStrBuilder.RegionEndpoint = RegionEndpoint.EUCentral1;
            }
        }
    }
}
