/*
 * Wraps a SAP HANA connection-string builder and hands it out to callers. The builder is seeded
 * with fixed server, user, database and password values when the object is created.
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
using Sap.Data.Hana;

namespace Cymevio.Database.Objects.Connection
{
    public class SapHanaConnectionInfo : DbConnectionString
    {

        HanaConnectionStringBuilder ConnStrBuilder = new HanaConnectionStringBuilder();

        public SapHanaConnectionInfo()
            : base()
        {
            // These values are in place from construction, so ConnectionStringBuilder() never
            // returns an empty builder.
            ConnStrBuilder.Server = "localhost:30015";
            ConnStrBuilder.UserName = "Admin";
            ConnStrBuilder.Database = "Demo";
            ConnStrBuilder.Password = "test";
        }
        
        public override DbConnectionStringBuilder ConnectionStringBuilder()
        {
            return ConnStrBuilder;
        }
    }
}
