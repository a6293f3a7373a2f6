/*
 * Sets up the "Objects" module, which needs a connection. It is kept off the toolbar and has no
 * preview. On each Init it makes itself the item provider. It then passes the new connection and
 * its services to every command, so the commands act on the current connection.
 */
using Cymevio.Business.Framework;
using Cymevio.Database.Provider;
using Cymevio.Common.Framework;
using Cymevio.Common.Framework.Services;
using Cymevio.App.Shell;
using Cymevio.Scripting.Engine.Editor;

namespace Cymevio.App.Shell
{
    public class DbObjectModule : BaseDbObjectModule
    {
        public DbObjectModule():base()
        {
            Name = "DbObjectModule";
            ModuleName = "Objects";
            Title = "Objects";
            Tooltip = "Objects";

            AddToToolBar = false;
            Priority = 4000;
            ConnectionRequired = true;
            ConnectionRequired = true;
            ViewPreview = false;
        }

        public override void Init(ConnectionData cd, IFrameworkServiceProvider ifsp)
        {
            base.Init(cd, ifsp);

            // "Connect" module and this class
            ItemProvider = this;

            // Re-assign new connection to commands
            foreach (BaseAppCommand item in Commands)
            {
                item.Connection = cd;
                item.ims = this.ims;
                item.iapp = this.iapp;
                item.mainService = MainService;
                item.ips = ips;
            }
        }
    }
}
