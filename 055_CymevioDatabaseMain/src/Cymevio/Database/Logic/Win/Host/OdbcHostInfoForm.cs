using Cymevio.Database.Logic.Host;
using Cymevio.Database.Provider;

namespace Cymevio.Database.Logic.Win.Host
{
    /// <summary>
    /// What is known of an ODBC data source's host.
    /// </summary>
    public class OdbcHostInfoForm : HostInfoPagesControl
    {
        protected override void AddPages(DatabaseProvider provider)
        {
            var manager = new OdbcInfoManager();
            manager.GetHostInfo();
            AddPage("Host", manager.HostInfo);
        }
    }
}
