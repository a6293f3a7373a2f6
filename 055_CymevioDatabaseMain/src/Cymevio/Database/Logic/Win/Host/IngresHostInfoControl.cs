/*
 * Shows an Ingres host as two pages, Settings and Processes. Both are read from one
 * IngresHostManager, which InitInfo fills through the provider before either page is added.
 */
using Cymevio.Database.Logic.Host;
using Cymevio.Database.Provider;

namespace Cymevio.Database.Logic.Win.Host
{
    /// <summary>
    /// Ingres settings and processes.
    /// </summary>
    public class IngresHostInfoControl : HostInfoPagesControl
    {
        protected override void AddPages(DatabaseProvider provider)
        {
            var manager = new IngresHostManager();
            manager.InitInfo(provider);
            AddPage("Settings", manager.Settings);
            AddPage("Processes", manager.ProcessList);
        }
    }
}
