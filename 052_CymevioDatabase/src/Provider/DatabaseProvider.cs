using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using Cymevio.Database.Engine;
using Cymevio.Database.Objects;
using Cymevio.Database.Provider.Data.Database;
using Cymevio.Database.Provider.Query;

namespace Cymevio.Database.Provider
{
    /// <summary>
    /// Base of every database provider. It holds the connection and the object tree of the server
    /// (Host: databases, CurrentDatabase: its tables, views, ...), and does the work shared by the
    /// engines through ADO.NET: running queries and commands, paging, reading and saving table
    /// data through a DbDataAdapter and a DbCommandBuilder, and reading the INFORMATION_SCHEMA
    /// catalogue. An engine provider names its ADO.NET client (Factory) and overrides what its
    /// SQL or its catalogue does differently.
    /// </summary>
    public abstract partial class DatabaseProvider : IDisposable
    {
        private DbConnection dbConnection;
        private IDbConnection idbConnection;
        private DBase currentDatabase;
        private string currentDatabaseName = string.Empty;
        private bool disposed;

        protected DatabaseProvider()
        {
            QuotePrefix = "\"";
            QuoteSuffix = "\"";
            Offset = 1;
            Host.DbProvider = this;
        }

        /// <summary>
        /// The provider that connected last.
        /// </summary>
        public static DatabaseProvider Instance { get; private set; }

        #region State

        public ProviderType ProviderType { get; set; }

        public ConnectionData ConnectionData { get; set; }

        public string ConnectionString { get; set; } = string.Empty;

        public string ServerInfo { get; set; } = string.Empty;

        public string DataSource { get; set; } = string.Empty;

        public string HostName { get; set; } = string.Empty;

        public string HostVersion { get; set; } = string.Empty;

        /// <summary>
        /// The engine's version as a number (major.minor), 0 when unknown.
        /// </summary>
        public double DbEngineVersion
        {
            get
            {
                var v = HostVersion ?? string.Empty;
                int i = 0, dots = 0;
                while (i < v.Length && (char.IsDigit(v[i]) || (v[i] == '.' && ++dots < 2)))
                    i++;
                double d;
                return double.TryParse(v.Substring(0, i), System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out d) ? d : 0;
            }
        }

        public string QuotePrefix { get; set; }

        public string QuoteSuffix { get; set; }

        public DataFormat DataFormat { get; set; } = DataFormat.Table;

        public NQueryLanguage QueryLanguage { get; set; } = NQueryLanguage.Sql;

        public PagingStyle PagingStyle { get; set; } = PagingStyle.Number;

        /// <summary>
        /// The number the first row has in the paging calls (start); the SQL offset is start - Offset.
        /// </summary>
        public int Offset { get; set; }

        public int NumberOfTablesToLoad { get; set; } = int.MaxValue;

        public string ProjectDirPath { get; set; } = string.Empty;

        public string ProjectDbFile { get; set; } = string.Empty;

        public bool ServerUse { get; set; }

        public bool IsFileBaseDatabase { get; set; }

        /// <summary>
        /// Set by the application when it runs without a licence: the engines then stop after the
        /// number of items the free mode allows.
        /// </summary>
        public bool IsFreemium { get; set; }

        public bool FilterTables { get; set; } = true;

        public string ConnectionPath => ConnectionData != null ? ConnectionData.ConnectionPath : string.Empty;

        public DbHost Host { get; } = new DbHost();

        public DbObjectCollection<DbObject> Databases => Host[DbObjectType.Database];

        public string CurrentDatabaseName
        {
            get => currentDatabaseName;
            set => currentDatabaseName = value ?? string.Empty;
        }

        public DBase CurrentDatabase
        {
            get
            {
                if (currentDatabase == null)
                    currentDatabase = new DBase(CurrentDatabaseName, this);
                return currentDatabase;
            }
            set
            {
                currentDatabase = value;
                if (value != null)
                    CurrentDatabaseName = value.Name;
            }
        }

        /// <summary>
        /// The ADO.NET connection. Engines set it in InternConnect.
        /// </summary>
        public DbConnection DbConnection
        {
            get => dbConnection;
            set
            {
                dbConnection = value;
                idbConnection = value;
            }
        }

        /// <summary>
        /// The connection of clients that are not DbConnections (ADOMD, ...).
        /// </summary>
        public IDbConnection IDbConnection
        {
            get => idbConnection;
            set => idbConnection = value;
        }

        public DbConnection Connection => dbConnection;

        /// <summary>
        /// A database file named relative to the project folder, as a full path.
        /// </summary>
        public string GetFullDbFilePath(string path)
        {
            if (string.IsNullOrEmpty(path) || System.IO.Path.IsPathRooted(path))
                return path;
            var folder = ProjectDirPath.Length > 0 ? ProjectDirPath : Environment.CurrentDirectory;
            return System.IO.Path.GetFullPath(System.IO.Path.Combine(folder, path));
        }

        /// <summary>
        /// The client used instead of an ADO.NET connection (bridge, files, REST).
        /// </summary>
        public IDataClient DataClient { get; set; }

        public bool IsConnected => idbConnection != null && idbConnection.State == ConnectionState.Open;

        /// <summary>
        /// While set, CloseConnection leaves the connection open (ForceOpenConnection).
        /// </summary>
        public bool ForceConnectionOpen { get; set; }

        /// <summary>
        /// The ADO.NET client of the engine: it makes the connection, commands, adapters, command
        /// builders and parameters.
        /// </summary>
        protected virtual DbProviderFactory Factory => dbConnection != null ? DbProviderFactories.GetFactory(dbConnection) : null;

        public virtual string DriverName => Factory != null ? Factory.GetType().Namespace : string.Empty;

        public virtual string DriverInvariantName => DriverName;

        public virtual IEnumerable<string> GetDriverDlls()
        {
            var list = new List<string>();
            if (Factory != null)
                list.Add(Factory.GetType().Assembly.Location);
            return list;
        }

        #endregion State

        #region Features

        public bool SupportPaging { get; set; } = true;
        public bool SupportDataEdit { get; set; } = true;
        public bool SupportView { get; set; } = true;
        public bool SupportProcedure { get; set; } = true;
        public bool SupportIndexes { get; set; } = true;
        public bool SupportTriggers { get; set; } = true;
        public bool SupportRelations { get; set; } = true;
        public bool SupportNewTable { get; set; } = true;
        public bool SupportDropTable { get; set; } = true;
        public bool SupportEditTable { get; set; } = true;
        public bool SupportExplainPlan { get; set; } = true;
        public bool SupportMaintenance { get; set; }
        public bool SupportAutoIncrement { get; set; } = true;
        public bool SupportDefaultValue { get; set; } = true;
        public bool SupportUniqueColumn { get; set; }
        public bool SupportDateTimePaging { get; set; }
        public bool SupportsBackup { get; set; } = true;
        public bool SupportsCopyBackup { get; set; } = true;
        public bool SupportsSystemBackup { get; set; }
        public bool SupportsCopyTable { get; set; } = true;
        public bool SupportsDatabaseCreate { get; set; } = true;
        public bool SupportsDatabaseCreateFromSQL { get; set; } = true;
        public bool SupportsDatabaseDelete { get; set; } = true;
        public bool SupportsColumnAdd { get; set; } = true;
        public bool SupportsColumnAlter { get; set; } = true;
        public bool SupportsColumnDrop { get; set; } = true;
        public bool SupportsLINQ { get; set; }
        public bool SupportsConsole { get; set; } = true;
        public bool supportsConcurrent { get; set; } = true;

        #endregion Features

        #region Connection

        public virtual void Connect(string connectionString)
        {
            Connect(connectionString, false);
        }

        /// <summary>
        /// Connects through the bridge when the connection asks for it, otherwise opens the
        /// engine's own connection once (InternConnect) to check it and read the server's name,
        /// version and current database. With forceOpen the connection stays open.
        /// </summary>
        public virtual void Connect(string connectionString, bool forceOpen)
        {
            if (IsTunnelOpen)
                connectionString = TunnelConnectionString(connectionString, "127.0.0.1", TunnelPort);
            ConnectionString = connectionString;
            ForceConnectionOpen = forceOpen;
            if (!ConnectToDbBridge())
                InternConnect(connectionString);
            Instance = this;
        }

        internal virtual void InternConnect(string connectionString)
        {
            if (Factory == null)
                throw new InvalidOperationException(ProviderType + ": no client for this engine is installed, the server cannot be reached.");

            ConnectionString = connectionString;
            DbConnection = Factory.CreateConnection();
            DbConnection.ConnectionString = connectionString;
            try
            {
                DbConnection.Open();
                ReadServerInfo();
            }
            finally
            {
                CloseConnection(DbConnection);
            }
        }

        /// <summary>
        /// Reads name, version and current database from the open connection.
        /// </summary>
        protected virtual void ReadServerInfo()
        {
            if (CurrentDatabaseName.Length == 0)
                CurrentDatabaseName = DbConnection.Database;
            DataSource = DbConnection.DataSource;
            HostName = DbConnection.DataSource;
            HostVersion = DbConnection.ServerVersion;
            ServerInfo = ProviderType.FirstName() + " " + HostVersion;
        }

        /// <summary>
        /// Name and version of the server, read from an open connection.
        /// </summary>
        public virtual string GetHostInformation()
        {
            if (DbConnection == null)
                return ServerInfo;
            try
            {
                OpenConnection();
                ReadServerInfo();
            }
            finally
            {
                CloseConnection();
            }
            return ServerInfo;
        }

        /// <summary>
        /// When the connection is set to use the HTTP database bridge, connects through it and
        /// returns true; the queries then go to the bridge.
        /// </summary>
        public bool ConnectToDbBridge()
        {
            if (ConnectionData == null || !ConnectionData.UseDbBridge)
                return false;

            var client = Cymevio.Common.XmlClient.DbEngineFactory.GetDbEngine(
                new Cymevio.Database.Objects.Connection.Db.XmlConnectionInfo { Source = ConnectionData.DbBridgeUrl },
                Cymevio.Data.Base.DatabaseType.WebDbBridge);
            client.Open(ConnectionString, ConnectionData.DbBridgeUrl);
            DataClient = client;
            ServerInfo = "Bridge " + ConnectionData.DbBridgeUrl;
            return true;
        }

        public virtual void ChangeConnectionString(string newConnectionString)
        {
            if (IsConnected)
                throw new InvalidOperationException("The connection must be closed to change the connection string.");
            ConnectionString = newConnectionString;
            if (DbConnection != null)
                DbConnection.ConnectionString = newConnectionString;
        }

        public string GetConnecttionString()
        {
            return ConnectionString;
        }

        public virtual void OpenConnection()
        {
            if (idbConnection != null && idbConnection.State != ConnectionState.Open)
                DoConnect();
        }

        protected virtual void DoConnect()
        {
            idbConnection.Open();
            if (CurrentDatabaseName.Length > 0 && !string.Equals(idbConnection.Database, CurrentDatabaseName, StringComparison.Ordinal) && CanChangeDatabaseOnConnection)
                idbConnection.ChangeDatabase(CurrentDatabaseName);
        }

        protected virtual void DoDisconnect()
        {
            idbConnection.Close();
        }

        /// <summary>
        /// True when the client can switch the database of an open connection.
        /// </summary>
        protected virtual bool CanChangeDatabaseOnConnection => false;

        public virtual void CloseConnection()
        {
            if (!ForceConnectionOpen && idbConnection != null && idbConnection.State != ConnectionState.Closed)
                DoDisconnect();
        }

        public void CloseConnection(DbConnection connection)
        {
            CloseConnection2(connection);
        }

        public void CloseConnection2(IDbConnection connection)
        {
            if (!ForceConnectionOpen && connection != null && connection.State != ConnectionState.Closed)
                connection.Close();
        }

        public void ForceOpenConnection()
        {
            ForceConnectionOpen = true;
            OpenConnection();
        }

        public void ForceCloseConnection()
        {
            ForceConnectionOpen = false;
            CloseConnection();
        }

        public virtual void Disconnect()
        {
            ForceConnectionOpen = false;
            if (idbConnection != null)
            {
                CloseConnection();
                idbConnection.Dispose();
            }
            dbConnection = null;
            idbConnection = null;
            if (DataClient != null)
            {
                DataClient.Close();
                DataClient = null;
            }
            CloseTunnel();
            if (Instance == this)
                Instance = null;
        }

        /// <summary>
        /// Stops a running command of this provider.
        /// </summary>
        public void CancelProcess()
        {
            var cmd = runningCommand;
            if (cmd != null)
                cmd.Cancel();
        }

        public void Dispose()
        {
            if (disposed)
                return;
            disposed = true;
            Disconnect();
            Host.GetDbObjects().Clear();
            if (currentDatabase != null)
                currentDatabase.Dispose();
        }

        #endregion Connection

        public override string ToString()
        {
            return ServerInfo.Length > 0 ? ServerInfo : ProviderType.FirstName();
        }
    }
}
