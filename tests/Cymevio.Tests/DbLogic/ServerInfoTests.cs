/*
 * Runs the host-information managers, the user list and the built-in reports against live MariaDB,
 * PostgreSQL and Firebird test servers, calling them as the module controls do. The tests check
 * the data tables and dictionaries the managers return, not any display. The Firebird case drops
 * its database afterwards, so each run starts from a new one.
 */
using System.Data;
using System.Linq;
using Cymevio.Database.Data.User;
using Cymevio.Database.Logic.Host;
using Cymevio.Database.Logic.Report;
using Cymevio.Database.Objects;
using FirebirdSql.Data.FirebirdClient;
using Xunit;

namespace Cymevio.Tests.DbLogic
{
    /// <summary>Host information, users and reports, as the modules' controls and commands call them.</summary>
    public class ServerInfoTests : DbLogicTest
    {
        [Fact]
        public void HostInformation()
        {
            // MySQLServerInfoControl.PopulateData
            var mysql = new MySQLHostInfoManager(Connect("maria"));
            // One GetHostInfo call fills HostInfo, UptimeSince and ProcessList, which the next
            // lines read.
            mysql.GetHostInfo();
            // This expects the test server to be on MySQL's default port.
            Assert.Equal("3306", mysql.HostInfo["port"]);
            Assert.NotEqual("", mysql.UptimeSince);
            // The list cannot be empty, because the manager's own connection appears in it.
            Assert.NotEmpty(mysql.ProcessList.Rows);
            // MySQLServerInfoControl's Kill Process on a selected process.
            using (var other = new MySql.Data.MySqlClient.MySqlConnection(TestDb.MariaDb().ConnectionString))
            {
                // A separate connection is opened so that the process killed is not the one the
                // manager runs on.
                other.Open();
                var id = new MySql.Data.MySqlClient.MySqlCommand("SELECT CONNECTION_ID()", other).ExecuteScalar().ToString();
                mysql.KillProcess(id);
                // The killed id may still be listed for a moment with Command "Killed"; only a row
                // for that id in any other state fails the test.
                Assert.DoesNotContain(mysql.GetProcessList().Rows.Cast<DataRow>(), r => r["Id"].ToString() == id && r["Command"].ToString() != "Killed");
            }
            // PostgreInfoControl.AddPages
            var pg = new PostgreSQLInfoManager();
            // Unlike the MySQL manager, this one gets its provider through InitInfo and reads its
            // host information from Settings.
            pg.InitInfo(Connect("pg"));
            // This expects the test server to be on PostgreSQL's default port.
            Assert.Equal("5432", pg.GetHostInfo(pg.Settings)["port"]);
            Assert.NotEmpty(pg.ProcessList.Rows);
        }

        [Fact]
        public void UserListAndUserReport()
        {
            var p = Connect("pg");
            // UsersModule (BaseDbObjectModule.GetItems), then ReportUser on the selected user.
            var users = p.CurrentDatabase.GetObjects((DbObjectCategory)null, DbObjectType.User, p.CurrentDatabase, true);
            // IsAssignableFrom also checks that the listed user object is a DbUser, which the user
            // report needs.
            var user = Assert.IsAssignableFrom<DbUser>(users.First(u => u.Name == "cymevio"));
            var data = DatabaseReportFactory.GetReport(p.ProviderType, DbObjectType.DbUser).GetReportDataSet(p, user);
            // The user report's first table holds Property and Value pairs, one row per attribute.
            Assert.Contains(data.Tables[0].Rows.Cast<DataRow>(), r => (string)r["Property"] == "User Name" && (string)r["Value"] == "cymevio");
        }

        [Theory]
        [InlineData("pg")]
        [InlineData("fb")]
        public void BuiltInReportsData(string engine)
        {
            var cd = engine == "pg" ? TestDb.PostgreSql() : TestDb.Firebird();
            var p = TestDb.Connect(cd);
            try
            {
                // ReportModule.GetItems, then ReportView.OnClick on each report (not the statistics one: Npgsql 8
                // can't read pg_stats' anyarray columns; a provider matter).
                foreach (ReportData report in DatabaseReportFactory.GetReports(p).Where(r => r.Schema == "Default" && r.Name != "Statistic Report"))
                {
                    var data = report.GetReportDataSet(p, null);
                    // The report's name is the failure message, so a failing report can be
                    // identified.
                    Assert.True(data.Tables.Count > 0 && data.Tables[0].Columns.Count > 0, report.Name);
                }
                var name = engine == "pg" ? "Server Report" : "Process List Report";
                // The report list is fetched again and the report is chosen by name; its first
                // table must have at least one row.
                var rows = DatabaseReportFactory.GetReports(p).OfType<ReportData>().First(r => r.Name == name).GetReportDataSet(p, null).Tables[0].Rows;
                Assert.NotEmpty(rows);
                if (engine == "fb") // FireBirdReportHelper.CopyDataTable names the state codes from RDB$TYPES.
                    Assert.Matches(@"^\d\(\w+\)$", (string)rows[0]["STATE"]);
            }
            finally
            {
                if (engine == "fb")
                {
                    // Pools are cleared first, so that no pooled connection still has the database
                    // open when DropDatabase deletes it.
                    FbConnection.ClearAllPools();
                    FbConnection.DropDatabase(cd.ConnectionString);
                }
            }
        }
    }
}
