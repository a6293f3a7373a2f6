/*
 * Database client kinds stored as short values; the explicit numbers leave gaps, and each
 * unnumbered member counts up from the one before.
 */
namespace Cymevio.Database.Provider
{
	#region Enumerations
	/// <summary>
	/// Defines a list of database client names
	/// </summary>
	[System.Flags]
	public enum ClientType : short
	{
		None = 0,
		SqlServer,
		MySql,
		PostgreSql,
		FireBird,
		SqLite,
		Odbc,
		OleDb,
		Oracle,
		DB2 = 10,
		Xml = 13,
		/// <summary>
		/// Implicit members continue from Xml = 13, so Ingres is 14 and MongoDb is 15.
		/// </summary>
		Ingres,
		MongoDb,
		Informix = 18,
		EffiProz,
		MsAccess = 22,
		MsExcel,
		DBase = 27,
		FoxPro,
		SharePoint = 32,
		Interbase,
		Netezza,
		SqlAzure = 37,
		SSAS,
		NuoDb,
		SqlServerCe,
		Hive,
		ShapeFile,
		OData,
		JsonSql = 51,
		RestService,
		SoapService,
		TeraData = 56,
		CiscoIS = 61,
		WebDbProxy,
		MsAnalysisServices,
		Json,
		FileSystem,
		Redis,
		WebDbBridge
	}
	#endregion
}
