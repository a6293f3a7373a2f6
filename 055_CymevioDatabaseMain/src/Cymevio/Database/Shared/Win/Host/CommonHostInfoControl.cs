using System.Collections.Generic;
using Cymevio.Database.Logic.Win.Host;
using Cymevio.Database.Provider;

namespace Cymevio.Database.Shared.Win.Host
{
    /// <summary>
    /// Host information of engines without a control of their own: what the provider reports.
    /// </summary>
    public class CommonHostInfoControl : HostInfoPagesControl
    {
        protected override void AddPages(DatabaseProvider provider)
        {
            AddPage("Host", new Dictionary<string, string> { { "Host", provider.GetHostInformation() } });
        }
    }
}
