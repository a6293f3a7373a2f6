/*
 * Base of the host information tabs. InitControl runs the base setup and then PopulateData with
 * the connection's provider. The base PopulateData stores the provider, its connection data and
 * the main service, so an override that calls it can rely on these fields.
 */
using System.Windows.Forms;
using Cymevio.Business.Data.Base;
using Cymevio.Business.Framework;
using Cymevio.Common.Framework.Controls;
using Cymevio.Common.Framework.Services;
using Cymevio.Database.Provider;
using Cymevio.Framework.Services;

namespace Cymevio.Database.Logic.Win.Host
{
    /// <summary>
    /// Base of the host (server) information tabs: opened for a connection, each engine's control
    /// fills itself in PopulateData.
    /// </summary>
    public class BaseHostInfoControl : BaseWorkControlWin
    {
        public override void InitControl(BaseModule module, ConnectionData cd, Form parentForm, IDockContainerItem dockItem, IFrameworkServiceProvider ifsp, ProjectItem pitem, object data)
        {
            base.InitControl(module, cd, parentForm, dockItem, ifsp, pitem, data);
            // Runs after the base setup, passing the mainService field as it stands then.
            PopulateData(cd.DbProvider, mainService);
        }

        public virtual void PopulateData(DatabaseProvider provider, IMainService mainService)
        {
            DbProvider = provider;
            DbConnection = provider.ConnectionData;
            this.mainService = mainService;
        }
    }
}
