using System;
using System.Linq;
using System.Threading;
using Cymevio.Database.Objects;
using Cymevio.Database.Provider;
using Xunit;

namespace Cymevio.Tests.DbLogic
{
    /// <summary>A table with awkward values on a test server, and a wait for the managers' background runs.</summary>
    public abstract class DbLogicTest
    {
        protected static string NewName(string prefix) => prefix + Guid.NewGuid().ToString("N").Substring(0, 10);

        protected static DatabaseProvider Connect(string engine) =>
            TestDb.Connect(engine == "maria" ? TestDb.MariaDb() : engine == "pg" ? TestDb.PostgreSql() : TestDb.Sqlite());

        protected static void CreateTable(DatabaseProvider p, string table, bool rows = true)
        {
            p.ExecuteNonQuery($"CREATE TABLE {table} (id INT PRIMARY KEY, name VARCHAR(40), note VARCHAR(40))");
            if (rows)
                p.ExecuteNonQuery($"INSERT INTO {table} (id, name, note) VALUES (1, 'plain', NULL), (2, 'semi;colon, \"q\" it''s', 'x')");
        }

        protected static DbObject Table(DatabaseProvider p, string table) =>
            p.GetDbObjects(DbObjectType.Table, p.CurrentDatabase, true).First(t => t.Name == table);

        /// <summary>Starts a background run and waits for its finish callback; returns what it reported.</summary>
        protected static T Wait<T>(Action<Action<T>> start)
        {
            var done = new ManualResetEventSlim();
            T result = default(T);
            start(r => { result = r; done.Set(); });
            Assert.True(done.Wait(TimeSpan.FromMinutes(2)), "the run did not finish");
            return result;
        }
    }
}
