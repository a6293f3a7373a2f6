/*
 * Registers a project-stored module named "Config" as an MEF export of IModule; its items are
 * MailConfig data. Init adds a NewMessageCommands group, which itself carries the new e-mail
 * command. It also adds an OpenMailCommand, which serves as ExecuteCommand and as the target of
 * Execute. Like the other modules, ExecuteItem delegates to the main service's GetDataSetList.
 */
using Cymevio.Business.NDataSet.Properties;
using Cymevio.Business.Logic.Message.Data;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Data;
using Cymevio.Business.Data.Base;
using Cymevio.Business.Framework;
using Cymevio.Common.Framework.Services;

namespace Cymevio.Business.NDataSet
{

    [Export(typeof(IModule))]
    public class ConfigModule : BaseModule
    {

        public const string File_Extension = "*.*";
        /// <summary>
        /// NewMessageCommands and NewMailCommand read Module_Name, so their ModuleName matches this
        /// module's.
        /// </summary>
        public const string Module_Name = "Config";
        public const string File_Filter = "E-Mail Cofig (*.mailconfig)|*.mailconfig| All files (*.*)|*.*";


        public ConfigModule()
        {
            this.IsFree = true;
            this.RibbonMenuName = "PROJECT";
            // This one name serves as the ribbon bar name, module name, internal name, title,
            // short title and tooltip.
            this.RibbonBarName = Module_Name; 
            this.ModuleName = Module_Name;
            
            this.Name = Module_Name; //INTERNAL USE
            this.Title = Module_Name; //DISPLAY TEXT
            this.TitleShort = Module_Name;
            this.DataSourceOption = DataSourceOption.Project;

            this.Priority = 10;
            this.ConnectionRequired = false;
            this.Tooltip = Module_Name;
            this.ViewPreview = false;
            
            this.ProjectStorage = true;
            this.ItemIcon = Resources.Gear16;
            this.LargeIcon = Resources.Gear16;
            this.SmallIcon = Resources.Gear16;
            // DataType ties the module's items to MailConfig, the same type that the new and edit
            // commands declare.
            this.DataType = typeof(MailConfig);


           
        }

 
        public override List<System.Data.DataSet> ExecuteItem(ProjectItem pitem,Dictionary<string,string> paramsDic)
        {
            return ifsp.GetService<Cymevio.Framework.Services.IMainService>().GetDataSetList(pitem, pitem.Name,paramsDic);
            
        }


        OpenMailCommand viewcmd;
        public override BaseAppCommand ExecuteCommand
        {
            get { return viewcmd; }
        }

        /// <summary>
        /// Execute depends on viewcmd, which is set only here, so Init has to run first.
        /// </summary>
        public override void Init(IApplicationService iapp, IFrameworkServiceProvider ifsp, IProjectService ips)
        {
            base.Init(iapp, ifsp, ips);

            //New Command (Connector).
            NewMessageCommands newCommand = new NewMessageCommands(this);
            newCommand.Init(iapp, ifsp, ips);
            Commands.Add(newCommand);

            //Default open
            viewcmd = new OpenMailCommand(this);
            viewcmd.Init(iapp, ifsp, ips);
            Commands.Add(viewcmd);
            ExecuteCommand = viewcmd;


        }

        public override void Execute(ProjectItem item)
        {
            ((BaseAppCommand)viewcmd).OnClick(this, item);
        }

    }
}
