/*
 * Shows a NuoDB host as a single Processes page, taken from a NuoDbInfoManager's ProcessList after
 * InitInfo has read it through the provider.
 */
using Cymevio.Database.Logic.Host;
using Cymevio.Database.Provider;

namespace Cymevio.Database.Logic.Win.Host
{
    /// <summary>
    /// NuoDB local connections.
    /// </summary>
    public class NuoDbHostInfoForm : HostInfoPagesControl
    {
        protected override void AddPages(DatabaseProvider provider)
        {
            var manager = new NuoDbInfoManager();
            manager.InitInfo(provider);
            AddPage("Processes", manager.ProcessList);
        }
    }
}
