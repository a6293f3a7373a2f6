/*
 * Declares the contract for a data client: opening a source by connection string or file path,
 * reading and saving data, fetching tables and schema, running non-query commands, and accepting
 * or rejecting pending changes. Flags such as IsDataPaged, ExecuteInMemoryDb and
 * ExecuteOnTheServer are plain settable properties, so what they do rests with each
 * implementation.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Data;
using System.IO;
using Cymevio.Database.Data;
using Cymevio.Database.Objects;
using Cymevio.Database.Provider;
using Cymevio.Database.Query;
using Cymevio.Common.XmlClient;
using System.Reflection;
using Cymevio.Data.Base;

namespace Cymevio.Database.Engine
{
    public interface IDataClient
    {
        long GetRowCount(string tableName);
        List<string> GetDatabaseList();
        bool IsDataPaged { get; set; }
        string FilePath { get; set; }
        System.IO.Stream FileAsStream { get; set; }
        /// <summary>
        /// Set-only, so callers can hand a DataSetEx to the client but cannot read it back through
        /// this interface.
        /// </summary>
        DataSetEx TheDataSet { set;  }
        List<BaseQueryInfo> QueryList { get; set; }
        DbTable CreateDbTable(string tableName, DatabaseProvider provider);
        ParseSelectSql GetSelectParser();
        string DataSourceProductName { get; }
        DatabaseType DatabaseType { get; set; }
        string DataSource { get; set; }
        bool LoadDataOnConnection { get; set; }
        string DatabaseName { get; set; }

        /// <summary>
        /// Typed as object, so callers must cast it to the concrete client type they expect.
        /// </summary>
        object InternalClient { get; set; }
        System.Reflection.Assembly ObjectAssembly { get; set; }
        QueryExecutionType ExecutionType { get; set; }
        bool ExecuteInMemoryDb { get; set; }
        bool ExecuteOnTheServer { get; set; }

        System.Data.DataTable GetSchema();
        System.Data.DataTable GetSchema(string collectionName, string[] args);

        void ReadData();
        void Open(string connStr, string filePath);
        void Close();
        void Save();
        void Dispose();
        void SaveRows(string tableName, DbCommandBuilder cmdBuilder, DbTable dbTable, DataTable dataTable, DataRow[] rows);
        void Drop(string tableName);
        void AcceptChanges();
        void RejectChanges();
        void AddDataTable(System.Data.DataTable table);
        DataTable GetDataTable(string tableName, DataTableEx result);
        /// <summary>
        /// Same as the overload above, but it also receives a parsed select and the SQL text it
        /// came from.
        /// </summary>
        DataTable GetDataTable(string tableName, DataTableEx result, ParseSelectSql sqlobj, string sql);
        int ExecuteNonQuery(string cmd);
        void ChangeDatabase(string dbName);
        DataTable ConvertToDataTable(Object obj);

    }
}
