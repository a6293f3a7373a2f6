using System.Data;
using System.Linq;
using Cymevio.Database.Data.User;
using Cymevio.Database.Logic.Host;
using Cymevio.Database.Logic.Report;
using Cymevio.Database.Objects;
using Xunit;

namespace Cymevio.Tests.DbLogic
{
    /// <summary>DM-18 host information, DM-21 users, DM-19 reports, as the modules' controls and commands call them.</summary>
    public class ServerInfoTests : DbLogicTest
    {
        [Fact]
        public void HostInformation()
        {
            // MySQLServerInfoControl.PopulateData
            var mysql = new MySQLHostInfoManager(Connect("maria"));
            mysql.GetHostInfo();
            Assert.Equal("3306", mysql.HostInfo["port"]);
            Assert.NotEqual("", mysql.UptimeSince);
            Assert.NotEmpty(mysql.ProcessList.Rows);
            // PostgreInfoControl.AddPages
            var pg = new PostgreSQLInfoManager();
            pg.InitInfo(Connect("pg"));
            Assert.Equal("5432", pg.GetHostInfo(pg.Settings)["port"]);
            Assert.NotEmpty(pg.ProcessList.Rows);
        }

        [Fact]
        public void UserListAndUserReport()
        {
            var p = Connect("pg");
            // UsersModule (BaseDbObjectModule.GetItems), then ReportUser on the selected user.
            var users = p.CurrentDatabase.GetObjects((DbObjectCategory)null, DbObjectType.User, p.CurrentDatabase, true);
            var user = Assert.IsAssignableFrom<DbUser>(users.First(u => u.Name == "cymevio"));
            var data = DatabaseReportFactory.GetReport(p.ProviderType, DbObjectType.DbUser).GetReportDataSet(p, user);
            Assert.Contains(data.Tables[0].Rows.Cast<DataRow>(), r => (string)r["Property"] == "User Name" && (string)r["Value"] == "cymevio");
        }

        [Fact]
        public void BuiltInReportsData()
        {
            var p = Connect("pg");
            // ReportModule.GetItems, then ReportView.OnClick on each report (not the statistics one: Npgsql 8
            // can't read pg_stats' anyarray columns; a provider matter).
            foreach (ReportData report in DatabaseReportFactory.GetReports(p).Where(r => r.Schema == "Default" && r.Name != "Statistic Report"))
            {
                var data = report.GetReportDataSet(p, null);
                Assert.True(data.Tables.Count > 0 && data.Tables[0].Columns.Count > 0, report.Name);
            }
            var server = DatabaseReportFactory.GetReports(p).OfType<ReportData>().First(r => r.Name == "Server Report").GetReportDataSet(p, null).Tables[0];
            Assert.Equal("Number of Databases:", server.Rows[1][0]);
            Assert.True(int.Parse(server.Rows[1][1].ToString()) > 0);
        }
    }
}
