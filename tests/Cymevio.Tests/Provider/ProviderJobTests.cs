using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;
using System.IO;
using System.Linq;
using System.Threading;
using Cymevio.App.Shell.Logic;
using Cymevio.Database.Objects;
using Cymevio.Database.Provider;
using FirebirdSql.Data.FirebirdClient;
using MongoDB.Bson;
using Newtonsoft.Json.Linq;
using Xunit;

namespace Cymevio.Tests.Provider
{
    /// <summary>
    /// The database jobs through the provider ProviderFactory makes, called as the shell and the
    /// modules call it, on each engine that runs here.
    /// </summary>
    public class ProviderJobTests
    {
        public static TheoryData<string> Engines => new TheoryData<string> { "maria", "pg", "sqlite", "fb" };

        private static ConnectionData Data(string engine) =>
            engine == "maria" ? TestDb.MariaDb() : engine == "pg" ? TestDb.PostgreSql() : engine == "sqlite" ? TestDb.Sqlite() : TestDb.Firebird();

        /// <summary>
        /// Connects with the shell's own DbConnectionManager; the worker's result is the connection
        /// data, or the exception that stopped it.
        /// </summary>
        internal static object ConnectAsTheShell(ConnectionData cd)
        {
            cd.DbProvider = ProviderFactory.CreateProvider(cd);
            var manager = new DbConnectionManager();
            object result = null;
            using (var done = new ManualResetEventSlim())
            {
                manager.ConnectionWorker.RunWorkerCompleted += (s, e) => { result = e.Result; done.Set(); };
                Assert.True(manager.DoConnect(cd));
                Assert.True(done.Wait(60000));
            }
            return result;
        }

        /// <summary>
        /// Connects and creates a table of three rows (id 1..3).
        /// </summary>
        private static DatabaseProvider Open(string engine, out string table)
        {
            var cd = Data(engine);
            Assert.Same(cd, ConnectAsTheShell(cd));
            var provider = cd.DbProvider;
            // The name as the engine's catalogue keeps it (Firebird folds unquoted names to upper case).
            table = "t_" + Guid.NewGuid().ToString("N").Substring(0, 12);
            if (engine == "fb")
                table = table.ToUpperInvariant();
            provider.ExecuteCommand("CREATE TABLE " + table + " (id INT NOT NULL PRIMARY KEY, name VARCHAR(50))");
            for (int i = 1; i <= 3; i++)
                provider.ExecuteCommand("INSERT INTO " + table + " (id, name) VALUES (" + i + ", 'n" + i + "')");
            return provider;
        }

        /// <summary>
        /// Drops the table (dropTable false: Firebird's server may still hold a table it has just
        /// updated), disconnects, and deletes the database files the test made.
        /// </summary>
        private static void Close(DatabaseProvider provider, string table, bool dropTable = true)
        {
            var cs = provider.ConnectionString;
            var fb = provider.DbConnection as FbConnection;
            try
            {
                if (dropTable)
                    provider.ExecuteCommand("DROP TABLE " + table);
            }
            finally
            {
                provider.Disconnect();
                if (fb != null)
                {
                    FbConnection.ClearPool(fb);
                    FbConnection.DropDatabase(cs);
                }
                else if (provider.ProviderType == ProviderType.SQLite)
                    File.Delete(new SQLiteConnectionStringBuilder(cs).DataSource);
            }
        }

        [Theory]
        [MemberData(nameof(Engines))]
        public void BrowsesDatabasesTablesColumnsAndRows(string engine)
        {
            var provider = Open(engine, out var name);
            try
            {
                Assert.False(string.IsNullOrEmpty(provider.GetHostInformation()));
                var dbs = provider.GetDbObjects(DbObjectType.Database, null, true);
                Assert.NotNull(dbs[provider.CurrentDatabaseName]);

                var db = provider.CurrentDatabase;
                var table = db.GetObjects(null, DbObjectType.Table, db, true)[name] as DbTable;
                Assert.NotNull(table);

                var columns = table.GetObjects(null, DbObjectType.Column, table, true).OfType<DbColumn>().ToList();
                Assert.Equal(new[] { "id", "name" }, columns.Select(c => c.Name.ToLowerInvariant()));
                Assert.True(columns[0].IsPrimaryKey && columns[0].NotNull);
                Assert.False(columns[1].IsPrimaryKey || columns[1].NotNull);

                // The query editor's explorer (older model) and the connection dialog's database list.
                var td = provider.Server.CurrentDatabase.Tables.First(t => t.Name == name);
                provider.LoadTableData(td, false);
                Assert.Equal(new[] { "id", "name" }, td.Columns.Items.Select(c => c.Name.ToLowerInvariant()));
                using (var other = ProviderFactory.CreateProvider(provider.ProviderType))
                    Assert.Contains(provider.CurrentDatabaseName, other.GetDatabaseList(provider.ConnectionString));

                Assert.Equal(3, provider.GetRowCountAsLong(table.QualifiedName));
                var rows = table.SelectData(1000).DataTable;
                Assert.Equal(new[] { "n1", "n2", "n3" }, rows.Rows.Cast<DataRow>().Select(r => r[1].ToString()).OrderBy(s => s));
            }
            finally
            {
                Close(provider, name);
            }
        }

        /// <summary>
        /// The structure views of a table: foreign key, index, relation, DDL, and a
        /// view with its definition.
        /// </summary>
        [Theory]
        [MemberData(nameof(Engines))]
        public void ReadsTableStructure(string engine)
        {
            var provider = Open(engine, out var name);
            string child = name + "_c", view = name + "_v", index = name + "_i";
            try
            {
                provider.ExecuteCommand("CREATE TABLE " + child + " (id INT NOT NULL PRIMARY KEY, pid INT REFERENCES " + name + "(id), amount DECIMAL(10,2))");
                provider.ExecuteCommand("CREATE INDEX " + index + " ON " + child + " (amount)");
                provider.ExecuteCommand("CREATE VIEW " + view + " AS SELECT id, name FROM " + name);
                var db = provider.CurrentDatabase;
                var table = (DbTable)db.GetObjects(null, DbObjectType.Table, db, true)[child];
                var pid = table.GetObjects(null, DbObjectType.Column, table, true).OfType<DbColumn>().Single(c => c.IsForeignKey);
                Assert.Equal(name + "(id)", pid.ForeignKeyInfo, StringComparer.OrdinalIgnoreCase);
                Assert.Contains(table.GetObjects(null, DbObjectType.Index, table, true).OfType<DbIndex>(), i => i.Name.Equals(index, StringComparison.OrdinalIgnoreCase) && i.Columns.Single().Equals("amount", StringComparison.OrdinalIgnoreCase));
                Assert.Contains(db.GetObjects(null, DbObjectType.Relation, db, true), r => r.Description.Equals(child + "(pid) -> " + name + "(id)", StringComparison.OrdinalIgnoreCase));
                Assert.Contains("CREATE TABLE", provider.GetDefinition(table), StringComparison.OrdinalIgnoreCase);
                var dbView = db.GetObjects(null, DbObjectType.View, db, true)[view];
                Assert.Contains("SELECT", provider.GetDefinition(dbView), StringComparison.OrdinalIgnoreCase);
                provider.ExecuteCommand("DROP VIEW " + view);
                provider.ExecuteCommand("DROP TABLE " + child);
            }
            finally
            {
                Close(provider, name);
            }
        }

        [Theory]
        [MemberData(nameof(Engines))]
        public void RunsQueriesAndCommands(string engine)
        {
            var provider = Open(engine, out var name);
            try
            {
                Assert.Equal(2, provider.ExecuteCommand("UPDATE " + name + " SET name = 'x' WHERE id > 1"));
                var result = provider.ExecuteQuery("SELECT COUNT(*) FROM " + name + " WHERE name = 'x'");
                Assert.Equal(2, Convert.ToInt32(result.Rows[0][0]));
            }
            finally
            {
                Close(provider, name, engine != "fb");
            }
        }

        /// <summary>
        /// The data view's pages: start counts from 1, a start below 1 (Previous on the first
        /// page) reads from the first row.
        /// </summary>
        [Theory]
        [MemberData(nameof(Engines))]
        public void PagesRows(string engine)
        {
            var provider = Open(engine, out var name);
            try
            {
                var select = "SELECT id FROM " + name + " ORDER BY id";
                Func<int, int, string> page = (start, count) =>
                    string.Join(",", provider.LoadEditData(string.Empty, name, select, start, count).DataTable.Rows.Cast<DataRow>().Select(r => r[0].ToString()));
                Assert.Equal("1,2", page(1, 2));
                Assert.Equal("3", page(3, 2));
                Assert.Equal("1,2,3", page(-999, 1000));
                Assert.Equal("2,3", string.Join(",", provider.ExecuteQuery(select, 2, int.MaxValue).Rows.Cast<DataRow>().Select(r => r[0].ToString())));
            }
            finally
            {
                Close(provider, name);
            }
        }

        /// <summary>
        /// Edited rows of the data view written back (UpdateData), and imported rows inserted with
        /// their values as parameters (a quote in a value stays data).
        /// </summary>
        [Theory]
        [MemberData(nameof(Engines))]
        public void SavesEditedAndImportedRows(string engine)
        {
            var provider = Open(engine, out var name);
            try
            {
                var data = provider.LoadEditData(string.Empty, name, null, 1, 1000).DataTable;
                var row = data.Rows.Cast<DataRow>().First(r => Convert.ToInt32(r[0]) == 2);
                row[1] = "edited";
                provider.UpdateData(data, row);
                data.Rows.Cast<DataRow>().First(r => Convert.ToInt32(r[0]) == 3).Delete();
                provider.SaveTable(data, new DbTable(name, provider));

                var import = data.Clone();
                import.Rows.Add(4, "O'Brien'); DROP TABLE " + name + "; --");
                import.Rows.Add(1, "duplicate key");
                long ok = 0, failed = 0;
                provider.InsertDataTable(import, name, ref ok, ref failed, 10);
                Assert.Equal(1, ok);
                Assert.Equal(1, failed);

                var names = provider.ExecuteQuery("SELECT id, name FROM " + name + " ORDER BY id").Rows.Cast<DataRow>().Select(r => r[0] + "=" + r[1]);
                Assert.Equal(new[] { "1=n1", "2=edited", "4=" + import.Rows[0][1] }, names);
            }
            finally
            {
                Close(provider, name, engine != "fb");
            }
        }

        /// <summary>
        /// A MongoDB document shown as a table: a timestamp field becomes its date.
        /// </summary>
        [Fact]
        public void DocumentTimestampBecomesADate()
        {
            var doc = new BsonDocument { { "name", "a" }, { "ts", new BsonTimestamp(1700000000, 1) } };
            var t = new BsonDocumentToDataSetConverter().ConvertToDataTable(doc, "c");
            Assert.Equal(new DateTime(2023, 11, 14, 22, 13, 20), t.Rows[0]["ts"]);
        }

        /// <summary>
        /// The query rows of the JSON engines (Couchbase, Arango) under a culture whose decimal
        /// separator is a comma keep their numbers.
        /// </summary>
        [Fact]
        public void JsonQueryRowsKeepFractionsUnderCommaCulture()
        {
            var culture = Thread.CurrentThread.CurrentCulture;
            Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo("de-DE");
            try
            {
                var t = Cymevio.Database.Provider.Util.DbUtil.JObjectToDataTable(new List<object> { JObject.Parse("{\"price\": 1.5}") }, null, "items");
                Assert.Equal(1.5f, t.Rows[0]["price"]);
            }
            finally
            {
                Thread.CurrentThread.CurrentCulture = culture;
            }
        }

        /// <summary>
        /// The MySQL database info from a table of sizes holds the total size and the table count.
        /// </summary>
        [Fact]
        public void MySqlDatabaseInfoKeepsSizeAndTableCount()
        {
            var sizes = new DataTable();
            sizes.Columns.Add("DataSize");
            sizes.Columns.Add("IndexSize");
            sizes.Rows.Add("1024", "512");
            sizes.Rows.Add("512", DBNull.Value);
            var dbi = new Cymevio.Database.Provider.MySQL.MySQLDatabase("shop", null);
            Cymevio.Database.Provider.Util.DbUtil.GetMySQLDatabaseInfo(sizes, dbi);
            Assert.Equal("2 KB", dbi.Size);
            Assert.Equal(2, dbi.TableCount);
        }
    }
}
