/*
 * Adds one Processes page from FireBirdInfoManager after the common Server page. A null process
 * list adds no page.
 */
using Cymevio.Database.Logic.Host;
using Cymevio.Database.Provider;

namespace Cymevio.Database.Logic.Win.Host
{
    /// <summary>
    /// Firebird attachments (MON$ATTACHMENTS).
    /// </summary>
    public class FireBirdServerInfoForm : HostInfoPagesControl
    {
        protected override void AddPages(DatabaseProvider provider)
        {
            var manager = new FireBirdInfoManager();
            manager.InitInfo(provider);
            AddPage("Processes", manager.ProcessList);
        }
    }
}
