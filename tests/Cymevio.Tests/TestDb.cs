using System;
using System.IO;
using Cymevio.Database.Provider;
using FirebirdSql.Data.FirebirdClient;

namespace Cymevio.Tests
{
    /// <summary>
    /// The test databases .ci/databases starts on this machine (account cymevio/cymevio, database
    /// cymevio_test; Firebird SYSDBA/masterkey); CYMEVIO_TEST_HOST points the tests at another host.
    /// </summary>
    public static class TestDb
    {
        public static string Host => Environment.GetEnvironmentVariable("CYMEVIO_TEST_HOST") ?? "127.0.0.1";

        public static ConnectionData MariaDb() =>
            Data(ProviderType.MariaDB, $"Server={Host};Port=3306;Database=cymevio_test;Uid=cymevio;Pwd=cymevio;");

        public static ConnectionData PostgreSql() =>
            Data(ProviderType.PostgreSQL, $"Host={Host};Port=5432;Database=cymevio_test;Username=cymevio;Password=cymevio;");

        /// <summary>A new SQLite database file in the temp folder.</summary>
        public static ConnectionData Sqlite() =>
            Data(ProviderType.SQLite, $"Data Source={Path.Combine(Path.GetTempPath(), "cymevio_" + Guid.NewGuid().ToString("N") + ".db")};");

        /// <summary>A new Firebird database created on the server, in /tmp.</summary>
        public static ConnectionData Firebird()
        {
            var cs = $"DataSource={Host};Port=3050;Database=/tmp/cymevio_{Guid.NewGuid():N}.fdb;User=SYSDBA;Password=masterkey;Charset=UTF8;";
            FbConnection.CreateDatabase(cs, 8192, true, true);
            return Data(ProviderType.FireBird, cs);
        }

        /// <summary>A provider made and connected as the program does it.</summary>
        public static DatabaseProvider Connect(ConnectionData cd)
        {
            var provider = ProviderFactory.CreateProvider(cd);
            provider.Connect(cd.ConnectionString);
            return provider;
        }

        private static ConnectionData Data(ProviderType type, string connectionString)
        {
            var cd = ConnectionData.NewConnectionData();
            cd.ProviderType = type;
            cd.ConnectionString = connectionString;
            return cd;
        }
    }
}
