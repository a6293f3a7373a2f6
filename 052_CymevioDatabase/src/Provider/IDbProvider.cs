/*
 * Declares a disposable database provider that extends IDatabaseProvider with connecting,
 * optionally over SSH, forcing its connection open or closed, switching databases and creating
 * tables.
 */
using Cymevio.Database.Objects.Logic;
using System;
using System.Data.Common;
using Cymevio.Database.Objects;
using Cymevio.Database.Engine;
using Cymevio.Database.Query;
using System.Data.Odbc;
using System.Data.OleDb;
using Cymevio.Common;
using Cymevio.Data.Base;

namespace Cymevio.Database.Provider
{
    public interface IDbProvider : IDisposable, IDatabaseProvider
    {
        string CurrentDatabaseName { get; }
        string GetHostInformation();
        void Connect(string connectionString);
        void ForceOpenConnection();
        void ForceCloseConnection();
        bool SSHConnect(string sshConnStr, string host);
        void ChangeDatabase(string dbName);
        /// <summary>
        /// Both current-database members are read-only here; ChangeDatabase is the member that
        /// takes a new database name.
        /// </summary>
        Cymevio.Database.Objects.DBase CurrentDatabase { get; }

        bool CreateTable(DbTable dbTable);
    }
}
