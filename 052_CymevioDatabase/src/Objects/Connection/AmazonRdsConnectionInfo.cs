/*
 * Holds an Amazon RDS connection as a source, a database name and a provider type, and turns them
 * into a semicolon-delimited string and back. ToString writes the string and Init parses it. The
 * two steps agree on one escape rule: semicolons inside the source are carried as pipes.
 */
using System;

using System.Data;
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
using Cymevio.Database.Provider.Util;

namespace Cymevio.Database.Objects.Connection
{
    public class AmazonRDSConnectionInfo : DbConnectionString
    {

        ProviderType _ProviderType;

        public ProviderType ProviderType
        {
            get
            {
                return _ProviderType;
            }
            set
            {
                _ProviderType = value;
            }
        }

        public override string ToString()
        {
            string source = Source.Replace(';', '|');

            ConnectionString = string.Format("Source={0};Database={1};ProviderType={2}", source, Database, ProviderType);
            return ConnectionString;
        }

        public override void Init(string conStr)
        {
            string[] conStrParts = SqlUtil.SplitToTokens(conStr);
            Source = SqlUtil.GetValue("Source", conStrParts);
            Source = Source.Replace('|', ';');

            Database = SqlUtil.GetValue("Database", conStrParts);

            Authentication = (Username != string.Empty);
            string pType = SqlUtil.GetValue("ProviderType", conStrParts);
            // An absent ProviderType token keeps the current value. An unrecognised name makes
            // Enum.Parse throw.
            if (pType != string.Empty)
            {
                ProviderType = (ProviderType)Enum.Parse(typeof(ProviderType), pType);
            }
        }

        public AmazonRDSConnectionInfo() : base() { }
    }
}
