using System.Data;
using Xunit;

namespace Cymevio.Tests.Provider
{
    public class SmokeTests
    {
        [Theory]
        [InlineData("maria")]
        [InlineData("pg")]
        [InlineData("sqlite")]
        [InlineData("fb")]
        public void ConnectsAndQueries(string engine)
        {
            var cd = engine == "maria" ? TestDb.MariaDb() : engine == "pg" ? TestDb.PostgreSql() : engine == "sqlite" ? TestDb.Sqlite() : TestDb.Firebird();
            var provider = TestDb.Connect(cd);
            DataTable t = provider.ExecuteQuery(engine == "fb" ? "SELECT 1 AS X FROM RDB$DATABASE" : "SELECT 1 AS X");
            Assert.Equal(1, System.Convert.ToInt32(t.Rows[0][0]));
        }
    }
}
