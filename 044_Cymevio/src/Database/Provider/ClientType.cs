namespace Cymevio.Database.Provider
{
    /// <summary>
    /// The provider type of the binding source
    /// </summary>
    [System.Flags]
    public enum ClientType
    : short
    {
        /// <summary>
        /// Values are sequential codes, not bits, despite [Flags]: PostgreSql (3) HasFlag MySql (2)
        /// and SqLite (5) HasFlag FireBird (4) both return true, so compare with ==. Most members
        /// copy their ProviderType value, so a cast between the two enums keeps the engine. The
        /// literal members do not follow that pattern: cast to ProviderType, SqlServerCe (40) reads
        /// as SQLServerCompact, JsonSql (51) as JSON, Json (64) as WordPress, FileSystem (65) as
        /// SQLServerCE, Redis (66) as JsonSql, WebDbBridge (67) as FileSystem, and ApacheSparkSQL
        /// (68) matches no ProviderType member.
        /// </summary>
        None = 0,
        /// <summary>
        /// Microsoft SqlServer
        /// </summary>
        SqlServer = ProviderType.SQLServer,

        /// <summary>
        /// MySql
        /// </summary>
        MySql = ProviderType.MySQL,

        /// <summary>
        /// PostgreSql
        /// </summary>
        PostgreSql = ProviderType.PostgreSQL,

        /// <summary>
        /// FireBird
        /// </summary>
        FireBird = ProviderType.FireBird,

        /// <summary>
        /// SqLite
        /// </summary>
        SqLite = ProviderType.SQLite,

        /// <summary>
        /// ODBC
        /// </summary>
        Odbc = ProviderType.Odbc,

        /// <summary>
        /// OLE DB
        /// </summary>
        OleDb = ProviderType.OleDb,

        /// <summary>
        /// Oracle
        /// </summary>
        Oracle = ProviderType.Oracle,

        /// <summary>
        /// IBM DB2
        /// </summary>
        DB2 = ProviderType.DB2,

        /// <summary>
        /// XML
        /// </summary>
        Xml = ProviderType.XML,

        /// <summary>
        /// Ingres
        /// </summary>
        Ingres = ProviderType.Ingres,

        /// <summary>
        /// MongoDb
        /// </summary>
        MongoDb = ProviderType.MongoDB,

        /// <summary>
        /// Cassandra
        /// </summary>
        Cassandra = ProviderType.Cassandra,

        /// <summary>
        /// Informix
        /// </summary>
        Informix = ProviderType.Informix,

        /// <summary>
        /// EffiProz
        /// </summary>
        EffiProz = ProviderType.EffiProz,

        /// <summary>
        /// MsAccess
        /// </summary>
        MsAccess = ProviderType.MSAccess,

        /// <summary>
        /// MsExcel
        /// </summary>
        MsExcel = ProviderType.MSExcel,

        /// <summary>
        /// dBase
        /// </summary>
        DBase = ProviderType.dBase,

        /// <summary>
        /// FoxPro
        /// </summary>
        FoxPro = ProviderType.FoxPro,

        /// <summary>
        /// SharePoint
        /// </summary>
        SharePoint = ProviderType.SharePoint,

        /// <summary>
        /// Interbase
        /// </summary>
        Interbase = ProviderType.Interbase,

        /// <summary>
        /// Netezza
        /// </summary>
        Netezza = ProviderType.Netezza,

        /// <summary>
        /// SqlAzure
        /// </summary>
        SqlAzure = ProviderType.SQLAzure,

        /// <summary>
        /// Sql Server Analysis Service
        /// </summary>
        SSAS = ProviderType.SSAS,

        /// <summary>
        /// NuoDB
        /// </summary>
        NuoDb = ProviderType.NuoDB,

        /// <summary>
        /// SqlServerCe
        /// </summary>
        SqlServerCe = 40,

        /// <summary>
        /// Hive
        /// </summary>
        Hive = ProviderType.Hive,

        /// <summary>
        /// ShapeFile
        /// </summary>
        ShapeFile = ProviderType.ShapeFile,

        /// <summary>
        /// OData
        /// </summary>
        OData = ProviderType.OData,

        /// <summary>
        /// JsonSql
        /// </summary>
        JsonSql = 51,

        /// <summary>
        /// RestService
        /// </summary>
        RestService = ProviderType.RESTService,

        /// <summary>
        /// SoapService
        /// </summary>
        SoapService = ProviderType.SOAPService,

        /// <summary>
        /// TeraData
        /// </summary>
        TeraData = ProviderType.TeraData,

        /// <summary>
        /// CiscoIS
        /// </summary>
        CiscoIS = ProviderType.CiscoIS,

        /// <summary>
        /// WebDbProxy
        /// </summary>
        WebDbProxy = ProviderType.WebDbProxy,

        /// <summary>
        /// A relational analytic Microsft SQL Server database. Based on
        /// local cubes through a local connection string. These can also
        /// be based on datawarehouses in isolation, accessing data through
        /// a name, however it does not allow a user to access relational 
        /// data.
        /// </summary>
        MsAnalysisServices = ProviderType.MSAnalysisServices,

        /// <summary>
        /// Json
        /// </summary>
        Json = 64,

        /// <summary>
        /// FileSystem
        /// </summary>
        FileSystem = 65,

        /// <summary>
        /// Redis
        /// </summary>
        Redis = 66,

        /// <summary>
        /// WebDbBridge
        /// </summary>
        WebDbBridge = 67,

        /// <summary>
        /// Spark SQL
        /// </summary>
        ApacheSparkSQL = 68,
    }
}
