using System;

namespace Cymevio.Database.Provider
{
    /// <summary>
    /// A serial idea of how entities are connected in a persistence
    /// engine. Serial databases are displayed gears and interlocking
    /// like pipes
    /// </summary>
    [Flags]
    public enum ProviderType
    : short
    {
        /// <summary>
        /// Values are codes, not bits, despite [Flags]: PostgreSQL (3) HasFlag SQLServer (1) is
        /// true, and an undefined 9 (8 | 1) prints as two names. Compare with ==.
        /// </summary>
        None,
        /// <summary>
        /// SQLServer through OleDb are implicit, 1 to 7; a member inserted above XML would renumber
        /// them and every stored value.
        /// </summary>
        SQLServer,

        /// <summary>
        /// An Open Source Dbms excurting Sql + variancies
        /// </summary>
        MySQL,      // 2

        /// <summary>
        /// An Open Source Dbms excurting Sql + variancies
        /// </summary>
        PostgreSQL, //3

        /// <summary>
        /// An Open Source Dbms excurting Sql + variancies
        /// </summary>
        FireBird,   // 4

        /// <summary>
        /// An Open Source Dbms excurting Sql + variancies
        /// </summary>
        SQLite,

        /// <summary>
        /// ODBC line driveer (uses DSN)
        /// </summary>
        Odbc,

        /// <summary>
        ///  Ole Db driver (uses DSN)
        /// </summary>
        OleDb,

        /// <summary>
        /// Explicit numbering starts here; 8 and 10 belong to Oracle and DB2, declared further
        /// down.
        /// </summary>
        XML = 13,
        /// <summary>
        /// Implicit after XML: Ingres is 14, MongoDB 15.
        /// </summary>
        Ingres,
        MongoDB,
        EffiProz = 19,
        Couchbase = 20,
        File = 21,
        MSAccess = 22,
        MSExcel = 23,
        AutoCADDCFX = 24,
        CSV = 25,
        Text = 26,
        dBase = 27,
        FoxPro = 28,
        SharePoint = 32,
        Interbase = 33,
        NuoDB = 39,
        ShapeFile = 42,
        OData = 43,
        XMLHttp = 48,
        XMLDB = 49,
        JSONHttp = 50,
        JSON = 51,
        RESTService = 52,
        SOAPService = 53,
        AutoCADPD = 54,
        ObjectProvider = 58,
        WCF = 59,
        CiscoIS = 61,
        WebDbProxy = 62,
        WordPress = 64,
        JsonSql = 66,
        FileSystem = 67,
        Redis = 69,
        MariaDB = 70,
        MicroDB = 96,
        MemSQL = 97,
        LinqToExcel = 98,

        ArangoDB = 76,
        WebDbBridge = 77,
        SapHana = 78,
        ZipDB = 79,
        GoogleAnalytics = 80,
        GoogleService = 81,
        GoogleBigQuery = 82,
        GoogleSearch = 83,
        GoogleMaps = 84,
        GoogleSpanner = 185,

        LinqProvider = 95,
        LinqToDll = 90,
        LinqToXml = 91,
        LinqToSQL = 92,
        LinqToEF = 93,
        LinqToJson = 94,
        ApacheTrift = 201,
        /// <summary>
        /// Shares 95 with LinqProvider, so the two are the same value and ToString may print
        /// either.
        /// </summary>
        ApacheSparkSQL = 95,
        Hive = 41,

        Cassandra = 16,

        Kafka = 202,
        
        /// <summary>
        /// AutoCADPD + 17 = 54 + 17 = 71.
        /// </summary>
        EsriOleDB=AutoCADPD+17,
        PersonalGDB = 73,
        FileGDB = 74,
        EsriGeoDB = 75,

        AmazonDynamoDB = 99,
        AmazonSimpleDB = 100,
        AmazonSDS = 102,
        AmazonAurora = 103,
        AmazonAuroraMySQL = 130,
        AmazonAuroraPostgreSQL = 131,
        AmazonRDS = 104,
        AmazonLambda = 105,
        AmazonRedshift = 85,

        /// <summary>
        /// SQLServerCE (65) and SQLServerCompact (40) are different values; ClientType.SqlServerCe
        /// is 40.
        /// </summary>
        SQLServerCE = 65,  
        SQLAzure = 37,
        AzureSQL = 151,
        AzureCosmosDB = 152,
        AzureFunctions = 153,
        AzureSynapse = 154,
        AzureDocumentDB = 86,
        AzureStorage = 88,
        AzureDatabricks = 89,

        SSAS = 38,
        SQLServerCompact = 40,

        /// <summary>
        /// A relational analytic Microsft SQL Server database. Based on
        /// local cubes through a local connection string. These can also
        /// be based on datawarehouses in isolation, accessing data through
        /// a name, however it does not allow a user to access relational 
        /// data.
        /// </summary>
        MSAnalysisServices = 63,

        /// <summary>
        /// Structual Query Language DBMS -- A flat table\file based transactional database with serial interelations
        /// </summary>
        /// <seealso cref="">
        /// http://msdn.microsoft.com/library/gg153933(v=SQL.105).aspx
        /// http://technet.microsoft.com/en-us/library/dd207003(v=sql.105).aspx
        /// </seealso>
        DB2 = 10,
        Netezza = 34,
        Informix = 18,
        Informix2 = 55,
        TeraData = 56,
        IBMNotes = 60,

        /// <summary>
        /// Structual Query Language DBMS -- A flat table\file based transactional database with serial interelations
        /// </summary>
        /// <seealso cref="">
        /// http://msdn.microsoft.com/library/gg153933(v=SQL.105).aspx
        /// http://technet.microsoft.com/en-us/library/dd207003(v=sql.105).aspx
        /// </seealso>
        Oracle = 8,

        GraphQL = 106,
        OmniSciDB = 107,
        HL7 = 108,
        Project = 109,
        Neo4J = 111,
        SugarCRM = 112,

        Snowflake = 113,
        Exasol = 114,
        ClickHouse = 115,
        Dremio = 116,
        Splunk = 117,
        Log4Net =118,
        Jira = 119,
        S7 = 120,
        CSVSQL = 121,
        Instagram = 122,
        Linkedin = 123,

        // Other names the code uses for the same engines.
        ARANGODB = ArangoDB, AWS_DYNAMODB = AmazonDynamoDB, Access = MSAccess, ArangoDb = ArangoDB, AzureSql = AzureSQL, BigQuery = GoogleBigQuery,
        /// <summary>
        /// Each alias shares its target's value, so ToString may print any name of that value, e.g.
        /// SQLServer as MSSQL; persist the number, not the name.
        /// </summary>
        CASSANDRA = Cassandra, CSV2 = CSVSQL, CouchDb = Couchbase, DB2_UDB = DB2, DBF = dBase, Db2 = DB2,
        DynamoDB = AmazonDynamoDB, Efz = EffiProz, EsriGDB = EsriGeoDB, FILE = File, FIREBIRD = FireBird, FLATFILE = Text,
        FireBirdSql = FireBird, Firebird = FireBird, FirebirdADO_NETProvider = FireBird, GRAPHQL = GraphQL, Hive2 = Hive, IbmDB2 = DB2,
        /// <summary>
        /// Json and JsonHttp alias JSON (51) and JSONHttp (50); JsonSql (66) is a different value.
        /// </summary>
        Jet = MSAccess, Json = JSON, JsonHttp = JSONHttp, LinqToDb = LinqToSQL, Log = Log4Net, MONGODB = MongoDB,
        MSMySql = MySQL, MSSQL = SQLServer, MSSQL2005 = SQLServer, MSSQLAzure = SQLAzure, MSSQLServer = SQLServer, MSSql = SQLServer,
        MYSQL = MySQL, MariaDb = MariaDB, MemSql = MemSQL, Mongo = MongoDB, MongoDb = MongoDB, MongoProvider = MongoDB,
        Mongodb = MongoDB, MsAccess = MSAccess, MsSql = SQLServer, MySQL5 = MySQL, MySQLServer = MySQL, MySql = MySQL,
        /// <summary>
        /// NPgsql aliases Npgsql (342), declared in the block below.
        /// </summary>
        NEO4J = Neo4J, NPgsql = Npgsql, Neo4j = Neo4J, NuoDb = NuoDB, ODBC = Odbc, ORACLE = Oracle,
        OleDB = OleDb, Oledb = OleDb, OracleClient = Oracle, POSTGRESQL = PostgreSQL, Postgre = PostgreSQL, PostgreSql = PostgreSQL,
        Postgres = PostgreSQL, REDIS = Redis, REST_Service = RESTService, SAPHANA = SapHana, SQLITE = SQLite,
        SQLServerSSAS = SSAS, SQL_SERVER = SQLServer, Sap_Hana = SapHana, Shape = ShapeFile, SnowFlake = Snowflake, Spark = ApacheSparkSQL,
        SqLite = SQLite, SqlAzure = SQLAzure, SqlCE = SQLServerCE, SqlCe = SQLServerCE, SqlClient = SQLServer, SqlServer = SQLServer,
        SqlServerCe = SQLServerCE, SqlSvr = SQLServer, Sqlite = SQLite, System_Sqlite = SQLite, Teradata = TeraData, XmlDB = XMLDB,
        XmlFile = XML,

        // Drivers and engines the connection lists name besides the ones above.
        Amazon = 300, AnsiSql = 301, Azure = 302, Cloudscape = 303, CodeStoreDB = 304, Composite = 305,
        /// <summary>
        /// CouchDB (306) differs from the alias CouchDb (20, Couchbase) only by case, so
        /// case-insensitive Enum.Parse of "couchdb" may return either.
        /// </summary>
        CouchDB = 306, CustomObjects = 307, CymevioMongo = 308, DB2L = 309, DB2_ODBC = 310, DataFile = 311,
        DataSet = 312, Db2AS400 = 313, Db2Unix = 314, Devart = 315, ELASTIC = 316, EfzMemory = 317,
        Elasticsearch = 318, ElasticsearchSql = 319, Excel2003 = 320, Excel2007 = 321, Excel2010 = 322, Excel2013 = 323,
        Excel2016 = 324, Extended = 325, FaunaDb = 326, Google = 327, GoogleAnalytics4 = 328, InformixOdbc = 329,
        JSON_File = 330, JSON_file_stream = 331, MSAccess2007 = 332, MSExcel2007 = 333, MSSQL2000 = 334, MSSQL2000OleDB = 335,
        /// <summary>
        /// Aliases here leave 338, 360, 365 and 375 unused; a new distinct member needs an unused
        /// number such as one above 379.
        /// </summary>
        MSSQLAzureMFA = 336, MSSQLAzureODBC = 337, MsSql2000 = MSSQL2000, MySQL5_2 = 339, NET_MONGODB = 340, NewSql = 341,
        Npgsql = 342, ObjectConnection = 343, OpenSqlEdge = 344, OracleDirectX = 345, OracleODBC = 346, OracleOLEDB = 347,
        Paradox = 348, Pervasive = 349, PostgreSQL_ODBC = 350, Proxy_XML = 351, REST_Service_Editable = 352, RavenDB = 353,
        SQLAnywhere = 354, SQLCECF = 355, SQLCECompact = 356, SQLCEDesktop = 357, SQLiteCF = 358, SapDB = 359,
        SqlAnywhere = SQLAnywhere, SqlCeServer40 = 361, SqliteMono = 362, SqlitePCL = 363, SurrealDB = 364, SurrealDb = SurrealDB,
        Sybase = 366, SybaseASA = 367, SybaseASE = 368, TiDb = 369, Unknown = 370, VISIONDB = 371,
        VectorWise = 372, Vertica = 373, VistaDB = 374, VistaDb = VistaDB, WebApi = 376, XMLOleDB = 377,
        /// <summary>
        /// SQLLITE is its own value, 379, not an alias of SQLite (5).
        /// </summary>
        XmlDataProvider = 378, SQLLITE = 379
    }
}
