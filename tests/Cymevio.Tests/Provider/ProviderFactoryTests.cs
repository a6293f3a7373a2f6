using System;
using System.Data;
using System.IO;
using System.Linq;
using Cymevio.Database.Objects;
using Cymevio.Database.Provider;
using Xunit;

namespace Cymevio.Tests.Provider
{
    public class ProviderFactoryTests
    {
        /// <summary>
        /// Every engine a connection dialog can offer gets a provider of its type; engines without
        /// a client get the plain one.
        /// </summary>
        [Fact]
        public void EveryEngineGetsAProvider()
        {
            foreach (ProviderType type in Enum.GetValues(typeof(ProviderType)))
                Assert.Equal(type, ProviderFactory.CreateProvider(type).ProviderType);
        }

        /// <summary>
        /// A server that does not answer, and an engine with no client here, end the shell's
        /// connect with the error; the provider stays unconnected.
        /// </summary>
        [Theory]
        [InlineData(ProviderType.MariaDB, "Server=127.0.0.1;Port=1;Database=x;Uid=u;Pwd=p;")]
        [InlineData(ProviderType.PostgreSQL, "Host=127.0.0.1;Port=1;Database=x;Username=u;Password=p;")]
        [InlineData(ProviderType.FireBird, "DataSource=127.0.0.1;Port=1;Database=/tmp/x.fdb;User=SYSDBA;Password=masterkey;")]
        [InlineData(ProviderType.DB2, "Server=127.0.0.1:50000;Database=x;")]
        public void UnreachableServerFailsTheConnect(ProviderType type, string connectionString)
        {
            var cd = ConnectionData.NewConnectionData();
            cd.ProviderType = type;
            cd.ConnectionString = connectionString;
            Assert.IsAssignableFrom<Exception>(ProviderJobTests.ConnectAsTheShell(cd));
            Assert.False(cd.DbProvider.IsConnected);
        }

        /// <summary>
        /// File databases the dialogs offer, read through their data clients (XML, JSON) or a
        /// scratch SQLite copy (CSV): tables, columns, rows and the row count; an XML file opens again once closed.
        /// </summary>
        [Theory]
        [InlineData(ProviderType.XML, "<shop><items><id>1</id><name>a</name></items><items><id>2</id><name>b</name></items></shop>")]
        [InlineData(ProviderType.JSON, "{\"items\":[{\"id\":1,\"name\":\"a\"},{\"id\":2,\"name\":\"b\"}]}")]
        [InlineData(ProviderType.CSV, "id,name\n1,a\n2,b\n")]
        public void ReadsFileDatabases(ProviderType type, string content)
        {
            var file = Path.Combine(Path.GetTempPath(), "cymevio_" + Guid.NewGuid().ToString("N") + "." + type.ToString().ToLowerInvariant());
            File.WriteAllText(file, content);
            var cd = ConnectionData.NewConnectionData();
            cd.ProviderType = type;
            cd.ConnectionString = "Source=" + file + ";";
            try
            {
                Assert.Same(cd, ProviderJobTests.ConnectAsTheShell(cd));
                var db = cd.DbProvider.CurrentDatabase;
                var table = db.GetObjects(null, DbObjectType.Table, db, true).OfType<DbTable>().Last();
                Assert.Empty(new[] { "id", "name" }.Except(table.GetObjects(null, DbObjectType.Column, table, true).Select(c => c.Name)));
                Assert.Equal(2, table.SelectData(1000).DataTable.Rows.Count);
                Assert.Equal(2, cd.DbProvider.GetRowCountAsLong(table.QualifiedName));
                if (type == ProviderType.XML)
                {
                    // Closing saves the file with its schema; it opens again.
                    cd.DbProvider.Disconnect();
                    Assert.Same(cd, ProviderJobTests.ConnectAsTheShell(cd));
                }
            }
            finally
            {
                cd.DbProvider.Disconnect();
                File.Delete(file);
            }
        }

        /// <summary>
        /// A query that names its table with an alias reads that table.
        /// </summary>
        [Fact]
        public void QueryWithTableAliasReadsTheTable()
        {
            var file = Path.Combine(Path.GetTempPath(), "alias_" + Guid.NewGuid().ToString("N") + ".xml");
            File.WriteAllText(file, "<shop><items><id>1</id></items><items><id>2</id></items></shop>");
            var cd = ConnectionData.NewConnectionData();
            cd.ProviderType = ProviderType.XML;
            cd.ConnectionString = "Source=" + file + ";";
            try
            {
                Assert.Same(cd, ProviderJobTests.ConnectAsTheShell(cd));
                Assert.Equal(2, cd.DbProvider.ExecuteQuery("SELECT * FROM items AS i").Rows.Count);
            }
            finally
            {
                cd.DbProvider.Disconnect();
                File.Delete(file);
            }
        }

        /// <summary>
        /// The ClickHouse connection editor's user name reaches the connection string.
        /// </summary>
        [Fact]
        public void ClickHouseConnectionStringKeepsTheUser()
        {
            var info = ProviderFactory.GetConnectionString(ProviderType.ClickHouse);
            info.Host = "127.0.0.1";
            info.Port = "8123";
            info.Database = "x";
            info.Username = "reader";
            info.Password = "p";
            Assert.Contains("username=reader", info.ToString(), StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// A Spanner value given for an insert keeps its type, since Spanner takes no string for a
        /// number column.
        /// </summary>
        [Fact]
        public void SpannerParameterKeepsTheValueType()
        {
            var provider = ProviderFactory.CreateProvider(ProviderType.GoogleSpanner);
            Assert.Equal(DbType.Int64, provider.CreateParameter("@p0", (object)5).DbType);
        }

        /// <summary>
        /// An XML database set to keep its schema in its own file: read as plain XML while there is no .xsd, then
        /// (data and .xsd written as Save writes them) with the column types from the .xsd.
        /// </summary>
        [Fact]
        public void XmlWithSeparateSchemaKeepsColumnTypes()
        {
            var file = Path.Combine(Path.GetTempPath(), "schema_" + Guid.NewGuid().ToString("N") + ".xml");
            var ds = new DataSet("shop");
            ds.Tables.Add("items").Columns.Add("id", typeof(int));
            ds.Tables[0].Rows.Add(1);
            ds.Tables[0].Rows.Add(2);
            ds.WriteXml(file, XmlWriteMode.IgnoreSchema);
            try
            {
                foreach (var schemaFile in new[] { false, true })
                {
                    if (schemaFile)
                    {
                        ds.Clone().WriteXml(Path.ChangeExtension(file, ".xsd"), XmlWriteMode.WriteSchema);
                    }
                    var cd = ConnectionData.NewConnectionData();
                    cd.ProviderType = ProviderType.XML;
                    cd.ConnectionString = "Source=" + file + ";WriteSchemaToSeparateFile=True;";
                    Assert.Same(cd, ProviderJobTests.ConnectAsTheShell(cd));
                    var db = cd.DbProvider.CurrentDatabase;
                    var data = db.GetObjects(null, DbObjectType.Table, db, true).OfType<DbTable>().Single().SelectData(1000).DataTable;
                    cd.DbProvider.Disconnect();
                    Assert.Equal(2, data.Rows.Count);
                    Assert.Equal(schemaFile ? typeof(int) : typeof(string), data.Columns["id"].DataType);
                }
            }
            finally
            {
                File.Delete(file);
                File.Delete(Path.ChangeExtension(file, ".xsd"));
            }
        }
    }
}
