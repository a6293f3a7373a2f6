/*
 * Registers the Project Resources module, whose items are arbitrary files, as an MEF export of
 * IModule. Init creates NewResourceCommand for importing files and OpenResourceCommand, which
 * becomes ExecuteCommand and the target of Execute. Like the other modules, ExecuteItem hands
 * items to the main service's GetDataSetList.
 */
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Data;
using Cymevio.Business.Data.Base;
using Cymevio.Business.Framework;
using Cymevio.Common.Framework.Services;
using Cymevio.Business.NDataSet.Properties;

namespace Cymevio.Business.NDataSet
{
    [Export(typeof(IModule))]
    public class ResourceModule : BaseModule
    {
        public ResourceModule()
        {

            RibbonMenuName = "Project"; //REQUIRED 
            IsFree = true;
            // NewResourceCommand stamps "Resources" on imported items, because it copies the
            // parent module's name.
            ModuleName = "Resources";
            this.Name = "ProjectResources"; //REQUIRED
            this.Title = "Project Resources"; //REQUIRED
            base.TitleShort = "Project Resources";
            this.Tooltip = "Project Resources";
            // Unlike the data page and config modules, this one sets neither ProjectStorage nor
            // StorageName.
            this.FileExtensions = "*.*";
            this.Filter = "All files (*.*)|*.*";

            this.Priority = 10;
            this.ConnectionRequired = false;

            this.ViewPreview = false;

            this.ItemIcon = Resources.Resources16;
            this.LargeIcon = Resources.Resources32;
            this.SmallIcon = Resources.Resources16;


           
        }

        public override List<System.Data.DataSet> ExecuteItem(ProjectItem pitem, Dictionary<string, string> paramsDic)
        {
            return ifsp.GetService<Cymevio.Framework.Services.IMainService>().GetDataSetList(pitem, pitem.Name, paramsDic);

        }


        OpenResourceCommand viewcmd;
        public override BaseAppCommand ExecuteCommand
        {
            get { return viewcmd; }
        }

        /// <summary>
        /// Execute relies on viewcmd, which only this method assigns, so Init must come first.
        /// </summary>
        public override void Init(IApplicationService iapp, IFrameworkServiceProvider ifsp, IProjectService ips)
        {
            base.Init(iapp, ifsp, ips);

            //New Command (Connector).
            NewResourceCommand newCommand = new NewResourceCommand(this);
            newCommand.Init(iapp, ifsp, ips);
            Commands.Add(newCommand);

            //Default open
            viewcmd = new OpenResourceCommand(this);
            viewcmd.Init(iapp, ifsp, ips);
            Commands.Add(viewcmd);

            ExecuteCommand = viewcmd;

        }


        /// <summary>
        /// Calls OpenResourceCommand.OnClick with this module as sender and drops its bool result.
        /// </summary>
        public override void Execute(ProjectItem item)
        {
            ((BaseAppCommand)viewcmd).OnClick(this, item);
        }

    }
}
