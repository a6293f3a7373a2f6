/*
 * Adds DB2 Settings and Processes pages, in that order, after the Server page that
 * HostInfoPagesControl creates.
 */
using Cymevio.Database.Logic.Host;
using Cymevio.Database.Provider;

namespace Cymevio.Database.Logic.Win.Host
{
    /// <summary>
    /// DB2 parameters and processes.
    /// </summary>
    public class DB2HostInfoForm : HostInfoPagesControl
    {
        protected override void AddPages(DatabaseProvider provider)
        {
            var manager = new DB2InfoManager();
            manager.InitInfo(provider);
            AddPage("Settings", manager.Settings);
            AddPage("Processes", manager.ProcessList);
        }
    }
}
