/*
 * Shows a MongoDB host as Status and Settings pages. The MongoDBInfoManager takes the provider in
 * its constructor, and GetHostInfo must run before either page is read.
 */
using Cymevio.Database.Logic.Host;
using Cymevio.Database.Provider;

namespace Cymevio.Database.Logic.Win.Host
{
    /// <summary>
    /// MongoDB server status and settings.
    /// </summary>
    public class MongoHostInfoForm : HostInfoPagesControl
    {
        protected override void AddPages(DatabaseProvider provider)
        {
            var manager = new MongoDBInfoManager(provider);
            manager.GetHostInfo();
            AddPage("Status", manager.Status);
            AddPage("Settings", manager.Settings);
        }
    }
}
