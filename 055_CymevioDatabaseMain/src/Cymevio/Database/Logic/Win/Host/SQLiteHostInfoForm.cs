using Cymevio.Database.Logic.Host;
using Cymevio.Database.Provider;

namespace Cymevio.Database.Logic.Win.Host
{
    /// <summary>
    /// SQLite version and pragmas (encoding, page size, cache size…).
    /// </summary>
    public class SQLiteHostInfoForm : HostInfoPagesControl
    {
        protected override void AddPages(DatabaseProvider provider)
        {
            var manager = new SQLiteInfoManager();
            manager.GetHostInfo(provider);
            AddPage("Settings", manager.HostInfo);
        }
    }
}
