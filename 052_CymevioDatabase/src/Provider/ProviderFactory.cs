/*
 * Maps a ProviderType to a DatabaseProvider subclass. NewProvider picks the class in a switch
 * where many variants of an engine share one class. CreateProvider then sets the requested type,
 * the connection string and the connection data on the new object, in that order. File paths go to
 * FileProviderFactory instead, and a second switch picks the connection string object for the
 * editor. Any type the switch does not name, including several offered in Providers, yields an
 * UnavailableProvider, which stores the connection string and then throws when it connects.
 */
using System;
using System.Collections.Generic;
using Cymevio.Common.FileDataProvider;
using Cymevio.Database.Objects.Connection;
using Cymevio.Database.Provider.Access;
using Cymevio.Database.Provider.Amozon;
using Cymevio.Database.Provider.Apache;
using Cymevio.Database.Provider.Csv;
using Cymevio.Database.Provider.EffiProz;
using Cymevio.Database.Provider.FireBird;
using Cymevio.Database.Provider.ISAM;
using Cymevio.Database.Provider.Linq;
using Cymevio.Database.Provider.MySQL;
using Cymevio.Database.Provider.Odbc;
using Cymevio.Database.Provider.OleDb;
using Cymevio.Database.Provider.Oracle;
using Cymevio.Database.Provider.SQLite;
using Cymevio.Database.Provider.SQLServer;
using Cymevio.Database.Provider.Xml;

namespace Cymevio.Database.Provider
{
    /// <summary>
    /// Makes the provider of a connection from its ProviderType. Engines whose client is not
    /// installed get an UnavailableProvider, which fails at Connect like an unreachable server.
    /// </summary>
    public class ProviderFactory
    {
        /// <summary>
        /// The engines the connection dialogs offer (a new list on each call).
        /// </summary>
        public static List<ProviderType> Providers => new List<ProviderType>
        {
            ProviderType.SQLServer, ProviderType.SQLAzure, ProviderType.MySQL, ProviderType.MariaDB, ProviderType.PostgreSQL,
            ProviderType.Oracle, ProviderType.FireBird, ProviderType.SQLite, ProviderType.MSAccess, ProviderType.MSExcel,
            ProviderType.Odbc, ProviderType.OleDb, ProviderType.DB2, ProviderType.Informix, ProviderType.TeraData, ProviderType.Netezza,
            ProviderType.Ingres, ProviderType.NuoDB, ProviderType.SapHana, ProviderType.Snowflake, ProviderType.Exasol,
            ProviderType.GoogleSpanner, ProviderType.SSAS, ProviderType.AmazonRedshift, ProviderType.AmazonAurora,
            ProviderType.MongoDB, ProviderType.Couchbase, ProviderType.ArangoDB, ProviderType.Neo4J, ProviderType.Splunk,
            ProviderType.AmazonDynamoDB, ProviderType.AmazonSimpleDB, ProviderType.CSV, ProviderType.XML, ProviderType.dBase,
            ProviderType.FoxPro, ProviderType.ZipDB, ProviderType.JSONHttp, ProviderType.RESTService, ProviderType.OData,
            ProviderType.SharePoint, ProviderType.WordPress, ProviderType.FileSystem, ProviderType.WebDbBridge, ProviderType.WebDbProxy,
            ProviderType.ClickHouse, ProviderType.AmazonRDS, ProviderType.Redis, ProviderType.Cassandra, ProviderType.Hive,
            ProviderType.GoogleAnalytics, ProviderType.GoogleBigQuery, ProviderType.LinqToDll, ProviderType.EffiProz,
        };

        public static DatabaseProvider CreateProvider(ProviderType providerType)
        {
            // Every branch of NewProvider returns a new object, so provider is never null here.
            var provider = NewProvider(providerType);
            // Set after construction, so it overrides the constructor's value: a MariaDB request
            // gives a MySQLProvider whose ProviderType is MariaDB, and AmazonRedshift gives a
            // PostgreSQLProvider that reports AmazonRedshift.
            provider.ProviderType = providerType;
            return provider;
        }

        public static DatabaseProvider CreateProvider(ProviderType providerType, string connectionString)
        {
            var provider = CreateProvider(providerType);
            // A null connection string is stored as an empty string.
            provider.ConnectionString = connectionString ?? string.Empty;
            return provider;
        }

        public static DatabaseProvider CreateProvider(ConnectionData connectionData)
        {
            // The type and string come from connectionData, and the object itself is attached
            // last.
            var provider = CreateProvider(connectionData.ProviderType, connectionData.ConnectionString);
            provider.ConnectionData = connectionData;
            return provider;
        }

        /// <summary>
        /// The provider for a database file, chosen by its extension.
        /// </summary>
        public static DatabaseProvider CreateProvider(string fileFullPath)
        {
            // This path does not go through NewProvider or the type stamping above;
            // FileProviderFactory picks the class.
            return FileProviderFactory.CreateProvider(fileFullPath);
        }

        public static string GetConnectionString(string fileFullPath)
        {
            // The file's provider is made first, so FileProviderManager can build a string that
            // fits that provider.
            return FileProviderManager.GetConnectionString(fileFullPath, CreateProvider(fileFullPath));
        }

        /// <summary>
        /// The connection string object the generic connection editor edits for the engine.
        /// </summary>
        public static DbConnectionString GetConnectionString(ProviderType providerType)
        {
            // Only engines with their own connection settings get a subclass here. GoogleAnalytics
            // shares GoogleService's class, and every other type, common ones like SQLServer and
            // PostgreSQL included, gets the plain DbConnectionString.
            switch (providerType)
            {
                case ProviderType.Snowflake: return new SnowflakeConnectionString();
                case ProviderType.Exasol: return new ExasolConnectionString();
                case ProviderType.SapHana: return new SapHanaConnectionInfo();
                case ProviderType.Neo4J: return new Neo4JConnectionInfo();
                case ProviderType.ArangoDB: return new ArrangoConnectionInfo();
                case ProviderType.Splunk: return new SplunkConnectionInfo();
                case ProviderType.ClickHouse: return new ClickhouseConnectionInfo();
                case ProviderType.GoogleSpanner: return new GoogleSpannerConnectionString();
                case ProviderType.GoogleAnalytics:
                case ProviderType.GoogleService: return new GoogleServicesConnectionString();
                case ProviderType.AmazonDynamoDB: return new DynamoDBConnectionInfo();
                case ProviderType.AmazonSimpleDB: return new SimpleDBConnectionInfo();
                case ProviderType.AmazonRDS: return new AmazonRDSConnectionInfo();
                default: return new DbConnectionString();
            }
        }

        /// <summary>
        /// The provider that connected last.
        /// </summary>
        public static DatabaseProvider GetDefaultProvider()
        {
            // Returns the shared DatabaseProvider.Instance; no provider is created.
            return DatabaseProvider.Instance;
        }

        private static DatabaseProvider NewProvider(ProviderType type)
        {
            // Cases grouped together share one class. For example, PostgreSQL, Npgsql,
            // AmazonRedshift and AmazonAuroraPostgreSQL all get PostgreSQLProvider, and only the
            // type stamped afterwards tells them apart.
            switch (type)
            {
                case ProviderType.SQLServer:
                case ProviderType.SQLAzure:
                case ProviderType.AzureSQL:
                case ProviderType.AzureSynapse:
                case ProviderType.MSSQL2000:
                case ProviderType.MSSQLAzureMFA:
                    return new SqlServerProvider();
                // The MySQL-protocol engines, Aurora's MySQL flavour among them, all use
                // MySQLProvider.
                case ProviderType.MySQL:
                case ProviderType.MariaDB:
                case ProviderType.MemSQL:
                case ProviderType.AmazonAurora:
                case ProviderType.AmazonAuroraMySQL:
                case ProviderType.MySQL5_2:
                case ProviderType.TiDb:
                    return new MySQLProvider();
                case ProviderType.PostgreSQL:
                case ProviderType.Npgsql:
                case ProviderType.AmazonRedshift:
                case ProviderType.AmazonAuroraPostgreSQL:
                    return new PostgreSQLProvider();
                case ProviderType.FireBird:
                case ProviderType.Interbase:
                    return new FireBirdProvider();
                case ProviderType.SQLite:
                case ProviderType.SqliteMono:
                case ProviderType.SqlitePCL:
                case ProviderType.SQLiteCF:
                    return new SQLiteProvider();
                case ProviderType.Oracle:
                case ProviderType.OracleDirectX:
                    return new OracleProvider();
                // ODBC variants of other engines use the generic OdbcProvider, not the engine's
                // own; OracleODBC, for instance, does not get OracleProvider.
                case ProviderType.Odbc:
                case ProviderType.DB2_ODBC:
                case ProviderType.InformixOdbc:
                case ProviderType.PostgreSQL_ODBC:
                case ProviderType.MSSQLAzureODBC:
                case ProviderType.OracleODBC:
                    return new OdbcProvider();
                case ProviderType.NuoDB:
                    return new NuoDBOdc();
                // The OLE DB variants of SQL Server and Oracle likewise use the generic
                // OleDbProvider.
                case ProviderType.OleDb:
                case ProviderType.MSSQL2000OleDB:
                case ProviderType.OracleOLEDB:
                    return new OleDbProvider();
                case ProviderType.MongoDB:
                case ProviderType.NET_MONGODB:
                case ProviderType.CymevioMongo:
                    return new MongoProvider();
                // From here to ApacheTrift each engine has a class of its own.
                case ProviderType.Snowflake:
                    return new SnowflakeProvider();
                case ProviderType.SapHana:
                    return new SapHanaProvider();
                case ProviderType.Exasol:
                    return new ExasolProvider();
                case ProviderType.GoogleSpanner:
                    return new GoogleSpannerProvider();
                case ProviderType.SSAS:
                case ProviderType.MSAnalysisServices:
                    return new SSASProvider();
                case ProviderType.Couchbase:
                    return new CouchbaseProvider();
                case ProviderType.ArangoDB:
                    return new ArangoProvider();
                case ProviderType.Neo4J:
                    return new Neo4JProvider();
                case ProviderType.Splunk:
                    return new SplunkProvider();
                case ProviderType.AmazonDynamoDB:
                    return new AmazonDynamoDBProvider();
                case ProviderType.AmazonSimpleDB:
                    return new AmazonSimpleDBProvider();
                case ProviderType.ApacheTrift:
                    return new ApacheTriftProvider();
                case ProviderType.MSAccess:
                case ProviderType.MSAccess2007:
                    return new MSAccessProvider();
                // All the Excel variants and the generic File and DataFile types are served by
                // FileProvider.
                case ProviderType.MSExcel:
                case ProviderType.MSExcel2007:
                case ProviderType.Excel2003:
                case ProviderType.Excel2007:
                case ProviderType.Excel2010:
                case ProviderType.Excel2013:
                case ProviderType.Excel2016:
                case ProviderType.File:
                case ProviderType.DataFile:
                    return new FileProvider();
                case ProviderType.dBase:
                    return new dBaseProvider();
                case ProviderType.FoxPro:
                    return new FoxProDriver();
                case ProviderType.CSV:
                case ProviderType.CSVSQL:
                case ProviderType.Text:
                    return new CsvProvider();
                // XmlProvider serves this whole group, which also holds the JSON types and
                // SQLLITE; SQLLITE is a separate case from SQLite above.
                case ProviderType.XML:
                case ProviderType.XMLDB:
                case ProviderType.XMLHttp:
                case ProviderType.Proxy_XML:
                case ProviderType.XmlDataProvider:
                case ProviderType.SQLLITE:
                case ProviderType.JSON:
                case ProviderType.JSONHttp:
                case ProviderType.JSON_File:
                    return new XmlProvider();
                case ProviderType.EffiProz:
                case ProviderType.EfzMemory:
                    return new EffiProzProvider();
                case ProviderType.LinqToDll:
                    return new LinqToDllProvider();
                case ProviderType.AutoCADDCFX:
                    return new AutoCadDCFXProvider();
                // Object-based and web sources, REST, OData and SharePoint among them, all use
                // ObjectDataProvider.
                case ProviderType.ObjectProvider:
                case ProviderType.ObjectConnection:
                case ProviderType.DataSet:
                case ProviderType.CustomObjects:
                case ProviderType.FileSystem:
                case ProviderType.WebDbBridge:
                case ProviderType.WebDbProxy:
                case ProviderType.RESTService:
                case ProviderType.REST_Service_Editable:
                case ProviderType.OData:
                case ProviderType.SharePoint:
                    return new ObjectDataProvider();
                // Types offered in Providers that have no case above land here. These include DB2,
                // Informix, TeraData, Netezza, Ingres, ClickHouse, Redis, Cassandra, Hive,
                // GoogleAnalytics, GoogleBigQuery, ZipDB, WordPress and AmazonRDS.
                default:
                    return new UnavailableProvider();
            }
        }
    }

    /// <summary>
    /// The provider of an engine that has no client in this build: Connect fails as it does
    /// when the server cannot be reached.
    /// </summary>
    public class UnavailableProvider : DatabaseProvider
    {
        internal override void InternConnect(string connectionString)
        {
            // The connection string is kept before the throw, so the attempted string stays on the
            // provider afterwards.
            ConnectionString = connectionString;
            // ProviderType appears twice in the message; for Redis it reads "Unable to connect to
            // the Redis server: no client for Redis is installed."
            throw new InvalidOperationException("Unable to connect to the " + ProviderType + " server: no client for " + ProviderType + " is installed.");
        }
    }
}
