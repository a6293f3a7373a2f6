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
        None,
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

        XML = 13,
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
        ApacheSparkSQL = 95,
        Hive = 41,

        Cassandra = 16,

        Kafka = 202,
        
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
        Linkedin = 123
    }
}
