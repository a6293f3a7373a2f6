/*
 * Wraps a ClickHouse connection-string builder. ToString copies the shared host, database,
 * credential and port properties into the builder and renders it. Init swaps in a builder parsed
 * from a string.
 */
using System.Data.Common;
using System.Data.SqlClient;

using System.Security.Cryptography;
using System.Xml.Serialization;
using System.ComponentModel.Design;
using Cymevio.Common.Utility;
using Cymevio.Database.Provider;
using Oracle.ManagedDataAccess.Client;
using Amazon;
using Amazon.Redshift;
using ClickHouse.Client.ADO;

namespace Cymevio.Database.Objects.Connection
{
    public class ClickhouseConnectionInfo : DbConnectionString
    {

        /// <summary>
        /// This field is public and is also returned by ConnectionStringBuilder(), so callers edit
        /// this same instance.
        /// </summary>
        public ClickHouseConnectionStringBuilder ConnStrBuilder = new ClickHouseConnectionStringBuilder();

        public ClickhouseConnectionInfo()
            : base()
        {
        }
        
        public override DbConnectionStringBuilder ConnectionStringBuilder()
        {
            return ConnStrBuilder;
        }

        public override string ToString()
        {
            // Fills the builder from the shared base properties each time, so changes made
            // directly on the builder to these five fields are overwritten.
            ConnStrBuilder.Host = Host;
            ConnStrBuilder.Database = Database;
            ConnStrBuilder.Username = Username;
            ConnStrBuilder.Password = Password;

            // Port must hold a number from 0 to 65535. An empty or non-numeric value makes
            // ushort.Parse throw.
            ConnStrBuilder.Port = ushort.Parse(Port);


            ConnectionString = ConnStrBuilder.ToString();
            return ConnectionString;
        }
        public override void Init(string conStr)
        {
            // Only the builder is replaced here; the base properties stay as they were. The next
            // ToString copies those base values over the parsed host, database, credentials and
            // port.
            ConnStrBuilder = new ClickHouse.Client.ADO.ClickHouseConnectionStringBuilder(conStr);
        }
    }

}
