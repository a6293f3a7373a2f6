/*
 * Fills the host information pages for a PostgreSQL connection. An info manager reads from the
 * provider once, and its settings and its process list each become one named page.
 */
using Cymevio.Database.Logic.Host;
using Cymevio.Database.Logic.Win.Host;
using Cymevio.Database.Provider;

namespace Cymevio.Database.Shared.Win.Host
{
    /// <summary>
    /// PostgreSQL settings (pg_settings) and sessions (pg_stat_activity).
    /// </summary>
    public class PostgreInfoControl : HostInfoPagesControl
    {
        protected override void AddPages(DatabaseProvider provider)
        {
            var manager = new PostgreSQLInfoManager();
            manager.InitInfo(provider);
            AddPage("Settings", manager.Settings);
            AddPage("Processes", manager.ProcessList);
        }
    }
}
