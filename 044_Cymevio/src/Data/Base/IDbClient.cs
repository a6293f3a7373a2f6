/*
 * Defines the connection-level operations a data client exposes. It connects by connection string,
 * runs text commands that return a table, a row count or a single value, creates adapters,
 * commands and parameters, and manages transactions and the open or closed state of the
 * connection.
 */
using System.Data.Common;
using System.Data;

namespace Cymevio.Data.Base
{
    public interface IDbClient
    {
        void ChangeDatabase(string dbName);
        System.Data.DataTable GetSchema(string schemaName, string[] restrictions);
        string DataSource { get; }
        System.Data.DataTable ExecuteQuery(string commandText);
        System.Data.Common.DbDataAdapter CreateAdapter(string commandText);
        DbParameter CreateParameter(string paramName, object value);
        void Connect(string connStr);
        void Disconnect();
        int ExecuteNonQuery(string commandText);
        object ExecuteScaler(string commandText);
        void BeginTransaction();
        void RollbackTransaction();
        void CommitTransaction();
        void ForceOpenConnection();
        void ForceCloseConnection();
        void OpenConnection();
        void CloseConnection();
        IDbCommand CreateCommand(string commandText);
        IDbConnection IDbConnection { get; }
    }
}
