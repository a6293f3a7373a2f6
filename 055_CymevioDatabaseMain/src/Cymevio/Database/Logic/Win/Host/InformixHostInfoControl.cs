/*
 * Shows an Informix host as two pages, Settings and Processes. Both are read from one
 * InformixInfoManager, which InitInfo fills through the provider before either page is added.
 */
using Cymevio.Database.Logic.Host;
using Cymevio.Database.Provider;

namespace Cymevio.Database.Logic.Win.Host
{
    /// <summary>
    /// Informix parameters and processes.
    /// </summary>
    public class InformixHostInfoControl : HostInfoPagesControl
    {
        protected override void AddPages(DatabaseProvider provider)
        {
            var manager = new InformixInfoManager();
            manager.InitInfo(provider);
            AddPage("Settings", manager.Settings);
            AddPage("Processes", manager.ProcessList);
        }
    }
}
