/*
 * Declares the WCF contract a client uses to work against a database connection: connecting,
 * running SQL, reading schema objects, and importing or exporting table data. The contract
 * requires sessions, so calls made through one client channel belong to one session. This lets an
 * implementation keep a connection opened by Connect or Connect2 across later calls. Only members
 * marked OperationContract are callable remotely. The rest are ordinary interface members that
 * implementers must still provide but clients cannot reach. Many results come back as byte arrays
 * instead of DataTable or DataSet, which leaves their encoding to the implementation.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Security.Cryptography.X509Certificates;
using System.ServiceModel;
using Cymevio.Common.Utility;
using Cymevio.Database.Provider;
using Cymevio.Database.Objects;
namespace Cymevio.Database.Service
{
    /// <summary>
    /// With SessionMode.Required, WCF refuses to open the service on a binding that cannot carry
    /// sessions, such as BasicHttpBinding.
    /// </summary>
    [ServiceContract(SessionMode = SessionMode.Required)]
    public interface IDatabaseService
    {
        [OperationContract]
        string ConnectionPath();

        [OperationContract]
        string ConnectionString();

        [OperationContract]
        string GetCurrentDatabaseName();

        [OperationContract]
        double DbEngineVersion();

        [OperationContract]
        bool ForceConnectionOpen();

        [OperationContract]
        string ServerInfo();

        [OperationContract]
        string Connect(ProviderType providerType, string connectionString);

        /// <param name="forceOpen">Forces a new connection to a specified open database. If a connection to the specified open database already exists, a new one will not be created.</param>
        /// <returns>connection id</returns>
        [OperationContract]
        string Connect2(string connectionString, bool forceOpen);

        [OperationContract]
        void OpenConnection();

        [OperationContract]
        void CloseConnection();

        [OperationContract]
        void Disconnect();

        [OperationContract]
        void CancelInsertDataTable();

        [OperationContract]
        void CancelProcess();

        [OperationContract]
        void ChangeDatabase(string dbName);

        [OperationContract]
        void CheckSqlCommand(string sqlCmd);

        [OperationContract]
        bool CreateDbObject(string name, DbObjectType dbType);

        /// <summary>
        /// Without OperationContract, DeleteData is not part of the WCF contract and can only be
        /// reached through a direct interface reference. A DataRow could not be sent over the wire
        /// in any case.
        /// </summary>
        void DeleteData(DataTable sourceTable, DataRow row, Guid Id);

        [OperationContract]
        void DisposeResources(Guid Id);

        [OperationContract]
        bool DropDbObject(string name, DbObjectType dbType);

        /// <summary>
        /// executing INSERT, UPDATE or DELETE statement or multiple INSERT statement
        /// </summary>
        /// <param name="sqlCmd"></param>
        /// <returns>rowcount</returns>
        [OperationContract]
        int ExecuteCommand(string sqlCmd);

        /// <summary>
        /// This member is local only. Its values array is typed object[], so it holds whatever the
        /// caller passes.
        /// </summary>
        void ExecuteReader(string sqlCmd, object[] values);

        /// <summary>
        /// Because the return type is object, any returned value that is not a primitive or a type
        /// known to the serializer fails to serialize on its way to the client.
        /// </summary>
        [OperationContract]
        object ExecuteScaler(string sqlCmd);

        [OperationContract]
        byte[] ExecuteQuery4(string queryCmd);

        [OperationContract]
        byte[] ExecuteQuery2(string objectName, string sqlCmd);

        [OperationContract]
        byte[] ExecuteQuery(string sqlCmd, int start, int count);

        [OperationContract]
        byte[] ExecuteQueryAsDS(string sqlCmd);

        [OperationContract]
        byte[] ExecuteQueryAsXmlDocument(string sqlCmd);

        [OperationContract]
        void ExportDataTable(string xmlfileName, DbTable table, int start, int count);

        [OperationContract]
        void ForceCloseConnection();

        [OperationContract]
        void ForceOpenConnection();

        [OperationContract]
        List<string> GetAvailableMetaInfos();

        /// <summary>
        /// This member is local only, unlike the ConnectionString operation above; its name is used
        /// as it stands.
        /// </summary>
        string GetConnecttionString();

        DataTable GetDatabaseConstraints();

        void GetDatabaseInfo(DBase dbi);

        [OperationContract]
        List<string> GetDatabaseList(string connectionString);

        [OperationContract]
        byte[] GetDataSet(bool refresh);

        /// <summary>
        /// This member is local only and turns an Exception into text; exceptions themselves do not
        /// cross the service boundary as return values.
        /// </summary>
        string GetExceptionMessage(Exception exp);

        string GetExplainCommand(string sqlCmd);

        [OperationContract]
        string GetHostInformation();

        List<string> GetList(int index, string sqlCmd);

        /// <summary>
        /// A DataTable returned over WCF must have a non-empty TableName, otherwise serialization
        /// throws.
        /// </summary>
        [OperationContract]
        DataTable GetMetaInfo(string collectionName);

        [OperationContract]
        string GetProcCall(string procName);

        [OperationContract]
        DbProcedure GetProcInfo(DbProcedure dbo);

        
        [OperationContract]
        byte[] GetProcedureList(bool refresh);

        [OperationContract]
        byte[] GetProcPrams(string catalog, string schema, string name);

        [OperationContract]
        int GetRowCount(string tableName);

        [OperationContract]
        string GetSelectCmd(string tableNamex, DbObject dbData);

        [OperationContract]
        string GetSelectCmd2(string sqlCmd, int start, int count);

        [OperationContract]
        string GetSqlSelectCommand(string tableName, int start, int count);

        DataTable GetTableColumnInfo(string tableName);

        DataTable GetTableConstraints(DbTable tableData);

        /// <summary>
        /// This operation returns nothing, so whatever it loads stays on the service side until
        /// another call exposes it.
        /// </summary>
        [OperationContract]
        void GetRelations(bool refresh);

        /// <summary>
        /// Marked Obsolete and left out of the contract. Any caller gets a compiler warning, while
        /// InitSchemaAndRelations takes the same DataSet parameter remotely.
        /// </summary>
        [Obsolete]
        void InitSchema(DataSet ds);

        [OperationContract]
        void InitSchemaAndRelations(DataSet ds);

        [OperationContract]
        void InitTableInfo(DbTable tableData);

        /// <summary>
        /// The ref arguments travel both ways over WCF, so the caller's success, error and
        /// logOutput variables hold the service's values once the call returns.
        /// </summary>
        [OperationContract]
        string InsertDataTable(string sourceFilePath, string tableName, ref long success, ref long error, ref string logOutput, int errorLimit);

        /// <summary>
        /// This member is local only, because it takes a live DatabaseProvider object as its
        /// source.
        /// </summary>
        string InsertDataTable2(DatabaseProvider sourceProvider, string sourceTableName, string targetTableName, ref long success, ref long error, ref string logOutput, int errorLimit);

        
        [OperationContract]
        byte[] LoadData(string dbObjectName, string sqlCmd);

        [OperationContract]
        byte[] LoadData2(string objectName, int start, int count);

        [OperationContract]
        byte[] LoadData3(string tableName, string sqlCmd, int start, int count);

        [OperationContract]
        byte[] LoadDatabaseList(bool refresh);

        /// <summary>
        /// These three LoadSchema operations return nothing; LoadSchema2 and LoadSchema3 work on a
        /// DataSet argument, and LoadSchema3 also takes an item count.
        /// </summary>
        [OperationContract]
        void LoadSchema();

        [OperationContract]
        void LoadSchema2(DataSet ds);

        [OperationContract]
        void LoadSchema3(DataSet ds, int NumerOfItemsToLoad);

        [OperationContract]
        byte[] GetTableColumns(string catalog, string schema, string name, string fullname);

        [OperationContract]
        void LoadDbTable(DbTable tableData);

        [OperationContract]
        void LoadDbTable2(DbTable tableData, bool refresh);

        [OperationContract]
        byte[] LoadTableList(bool refresh);

        [OperationContract]
        void LoadTableList2(string dbName, bool refresh);

        [OperationContract]
        byte[] LoadTableSchema(string tableName);

        [OperationContract]
        byte[] GetIndexList(string catalog, string schema, string name, string fullname);

        [OperationContract]
        byte[] GetTriggerList(string catalog, string schema, string name, string fullname);

        [OperationContract]
        byte[] GetViewColumns(DbView viewData);

        [OperationContract]
        byte[] GetViewList(bool refresh);

        /// <summary>
        /// A returned DataSet is serialized with its tables and relations, and each table needs a
        /// TableName for that to succeed.
        /// </summary>
        [OperationContract]
        DataSet MasterDetailDataSelect(string masterTable, string detailTable);

        [OperationContract]
        void RefreshDatabaseList();

        /// <summary>
        /// Update SELECT resultset
        /// </summary>
        [OperationContract]
        void UpdateData(DataTable sourceTable, DataTable row, Guid Id);

        [OperationContract]
        void UpdateTableInfo(DbTable tableData);
    }
}
