// Stand-in for the Exasol ADO.NET provider (Exasol.EXADataProvider): System.Data.Common classes; no Exasol server can be had here, so Open fails as an unreachable server does.
using System;
using System.Data;
using System.Data.Common;
using Stubs.AdoNet;

namespace Exasol.EXADataProvider
{
    public class EXAConnectionStringBuilder : DbConnectionStringBuilder
    {
        public EXAConnectionStringBuilder()
        {
        }

        public EXAConnectionStringBuilder(string connectionString)
        {
            ConnectionString = connectionString;
        }

        internal string Get(string key) => TryGetValue(key, out var value) ? value.ToString() : "";
    }

    public class EXAConnection : DbConnection
    {
        public override string ConnectionString { get; set; } = "";
        public override string Database => new EXAConnectionStringBuilder(ConnectionString).Get("Schema");
        public override string DataSource => new EXAConnectionStringBuilder(ConnectionString).Get("Server");
        public override string ServerVersion => throw new InvalidOperationException("The connection is not open.");
        /// <summary>
        /// State is fixed at Closed in this stub because Open never succeeds; the real provider
        /// reports Open after connecting.
        /// </summary>
        public override ConnectionState State => ConnectionState.Closed;

        /// <summary>
        /// Open makes no network call here and always throws UnreachableServerException naming the
        /// Server value, unlike the real provider, which connects to the Exasol server.
        /// </summary>
        public override void Open() => throw new UnreachableServerException(DataSource);
        public override void Close() { }
        public override void ChangeDatabase(string databaseName) => throw new InvalidOperationException("The connection is not open.");
        protected override DbTransaction BeginDbTransaction(IsolationLevel isolationLevel) => throw new InvalidOperationException("The connection is not open.");
        protected override DbCommand CreateDbCommand() => new EXACommand { Connection = this };
    }

    public class EXACommand : DbCommand
    {
        readonly ParameterList parameters = new ParameterList();

        public override string CommandText { get; set; }
        public override int CommandTimeout { get; set; } = 30;
        public override CommandType CommandType { get; set; } = CommandType.Text;
        public override UpdateRowSource UpdatedRowSource { get; set; }
        public override bool DesignTimeVisible { get; set; }
        protected override DbConnection DbConnection { get; set; }
        protected override DbParameterCollection DbParameterCollection => parameters;
        protected override DbTransaction DbTransaction { get; set; }

        public override void Cancel() { }
        public override void Prepare() => throw NotOpen();
        /// <summary>
        /// Every execute method throws here because no connection can open; the real command runs
        /// the SQL on the server.
        /// </summary>
        public override int ExecuteNonQuery() => throw NotOpen();
        public override object ExecuteScalar() => throw NotOpen();
        protected override DbDataReader ExecuteDbDataReader(CommandBehavior behavior) => throw NotOpen();
        protected override DbParameter CreateDbParameter() => new EXAParameter();

        static Exception NotOpen() => new InvalidOperationException("The command needs an open connection.");
    }

    public class EXAParameter : DbParameter
    {
        public override DbType DbType { get; set; } = DbType.String;
        public override ParameterDirection Direction { get; set; } = ParameterDirection.Input;
        public override bool IsNullable { get; set; }
        public override string ParameterName { get; set; }
        public override int Size { get; set; }
        public override string SourceColumn { get; set; }
        public override bool SourceColumnNullMapping { get; set; }
        public override object Value { get; set; }

        public override void ResetDbType() => DbType = DbType.String;
    }

    public class EXADataAdapter : DbDataAdapter
    {
    }

    public class EXACommandBuilder : DbCommandBuilder
    {
        protected override void ApplyParameterInfo(DbParameter parameter, DataRow row, StatementType statementType, bool whereClause) { }
        protected override string GetParameterName(int parameterOrdinal) => "p" + parameterOrdinal;
        protected override string GetParameterName(string parameterName) => parameterName;
        protected override string GetParameterPlaceholder(int parameterOrdinal) => "?";
        protected override void SetRowUpdatingHandler(DbDataAdapter adapter) { }
    }
}
