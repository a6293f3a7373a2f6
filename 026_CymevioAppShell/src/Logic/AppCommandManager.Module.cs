using Cymevio.Business.Framework;
using Cymevio.Business.Logic;
using Cymevio.Common.Framework;
using Cymevio.Common.Framework.Services;
using Cymevio.Framework.Services;

namespace Cymevio.App.Shell.Logic
{
    public partial class AppCommandManager
    {
        /// <summary>
        /// For a module explorer, which has no object tree: the commands run against the
        /// explorer's items, within the running program (AppInfo.Instance).
        /// </summary>
        public AppCommandManager(IApplicationService aps, ILocalizationProvider locProvider, IFrameworkServiceProvider ifsp, IProjectService ips, IMainService imainService, IMessageService ims)
            : this(aps, locProvider, ifsp, ips, imainService, ims, new System.Windows.Controls.TreeView(), AppInfo.Instance)
        {
        }
    }
}
