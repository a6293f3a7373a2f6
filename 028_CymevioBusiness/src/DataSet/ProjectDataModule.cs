/*
 * Registers the project data page module as an MEF export of IModule, placed in the Project ribbon
 * menu. Init creates three commands in order: new data page, open data page and add connection. It
 * keeps the open command as the one used by ExecuteCommand and Execute. ExecuteItem hands item
 * evaluation to the main service's GetDataSetList. Init must run before Execute, because viewcmd
 * is assigned only there.
 */
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Data;
using Cymevio.Business.Data.Base;
using Cymevio.Business.Framework;
using Cymevio.Common.Framework.Services;

namespace Cymevio.Business.DataSet
{
  
    [Export(typeof(IModule))]
    public class ProjectDataModule : BaseModule
    {
        public ProjectDataModule()
        {

            RibbonMenuName = "Project"; //REQUIRED 
            IsFree = true;

            ModuleName = Cymevio.Business.NDataSet.ModuleHelper.Data_Module_Name;
            // Both the module name and the storage name come from ModuleHelper's static fields and
            // are read here at construction.
            StorageName = Cymevio.Business.NDataSet.ModuleHelper.DataPage_Storage_Name;

            this.Name = "ProjectDataModule"; //REQUIRED
            this.Title = "Project Data"; //REQUIRED
            base.TitleShort = "Project Data";
            this.Tooltip = "Project Data";
            this.FileExtensions = ".xml";
            this.Filter = "XML File (*.xml)|*.xml| All files (*.*)|*.*";

            this.Priority = 11;
            this.ConnectionRequired = false;

            this.ViewPreview = false;
            this.ProjectStorage = true;

            this.ItemIcon = Cymevio.Business.NDataSet.Properties.Resources.Tables16;
            this.LargeIcon = Cymevio.Business.NDataSet.Properties.Resources.Tables32;
            this.SmallIcon = Cymevio.Business.NDataSet.Properties.Resources.Tables16;


           
        }

        public override List<System.Data.DataSet> ExecuteItem(ProjectItem pitem, Dictionary<string, string> paramsDic)
        {
            // Resolves IMainService from ifsp on every call and returns its result unchanged. It
            // passes the item, the item's name and the parameter dictionary.
            return ifsp.GetService<Cymevio.Framework.Services.IMainService>().GetDataSetList(pitem, pitem.Name, paramsDic);

        }


        OpenDataPageCommand viewcmd;
        public override BaseAppCommand ExecuteCommand
        {
            get { return viewcmd; }
        }

        /// <summary>
        /// Each command is initialised with the same services before it is added, so the command
        /// list holds them in the order New, Open, Connect.
        /// </summary>
        public override void Init(IApplicationService iapp, IFrameworkServiceProvider ifsp, IProjectService ips)
        {
            base.Init(iapp, ifsp, ips);

            //New Command (Connector).
            NewDataPageCommand newCommand = new NewDataPageCommand(this);
            newCommand.Init(iapp, ifsp, ips);
            Commands.Add(newCommand);

            //Default open
            viewcmd = new OpenDataPageCommand(this);
            viewcmd.Init(iapp, ifsp, ips);
            Commands.Add(viewcmd);

            ExecuteCommand = viewcmd;

            AddConnectionCommand connect = new AddConnectionCommand(this);
            connect.Init(iapp, ifsp, ips);
            Commands.Add(connect);


        }

        /// <summary>
        /// The call goes through the BaseAppCommand type, but virtual dispatch still reaches
        /// OpenDataPageCommand.OnClick, with this module as sender.
        /// </summary>
        public override void Execute(ProjectItem item)
        {
            ((BaseAppCommand)viewcmd).OnClick(this, item);
        }

    }
}
