/*
 * Shows a SQL Server host as three pages. Host is built here as a two-entry table from the
 * manager's name and networkName fields, followed by Variables and Processes, all read once by
 * InitInfo.
 */
using System.Collections.Generic;
using Cymevio.Database.Logic.Host;
using Cymevio.Database.Provider;

namespace Cymevio.Database.Logic.Win.Host
{
    /// <summary>
    /// SQL Server name, server info (sp_server_info) and active processes (sp_who2).
    /// </summary>
    public class SqlServerHostInfoForm : HostInfoPagesControl
    {
        protected override void AddPages(DatabaseProvider provider)
        {
            var manager = new SQLServerInfoManager();
            manager.InitInfo(provider);
            AddPage("Host", new Dictionary<string, string> { { "Name", manager.name }, { "Network Name", manager.networkName } });
            AddPage("Variables", manager.Variables);
            AddPage("Processes", manager.ProcessList);
        }
    }
}
