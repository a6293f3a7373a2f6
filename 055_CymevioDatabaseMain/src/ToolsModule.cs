/*
 * Registers the "Tools" module through MEF, and the module acts as its own item provider for
 * .stool tool files stored in the project. The constructor sets the file filter and extension
 * before creating the New and Open commands, because both copy those values while they are
 * constructed. It then makes Open the module's ExecuteCommand. Init wires the module name,
 * connection and services into each command. GetItems answers item requests for the module.
 */
using Cymevio.Business.Data.Base;
using Cymevio.Business.Framework;
using Cymevio.Common;
using Cymevio.Database.Main.Controls.Maintenance;
using Cymevio.Database.Objects;
using Cymevio.Database.Provider;
using Cymevio.Database.Shared.Win;
using Cymevio.Framework.Services;
using Cymevio.Common.Framework.Services;
using System.ComponentModel.Composition;

namespace Cymevio.Database.Main
{
   [Export(typeof(IModule))]
   
    public class ToolsModule : BaseModule,IModuleItemProvider
    {
          public ToolsModule()
          {
              RibbonBarName = "Modules";
              Name = "Toolbox";
              ModuleName = "Tools";
              Title = "Tools";
              Tooltip = "Tools";
              // Filter and FileExtensions must stay before the command constructors below, which
              // read them from this instance.
              Filter = "Tool File (*.stool)|*.stool|All files (*.*)|*.*";
              FileExtensions = "stool";
              AddToToolBar = true;
              Priority = 510;

              ItemIcon = ImageLib.Tool16;
              SmallIcon = ImageLib.Toolbox16;
              LargeIcon = ImageLib.ToolBox24;
              DataType = typeof(DbTool);
              ConnectionRequired = true;
              ViewPreview = false;
              ProjectStorage = true;
              DataSourceOption = DataSourceOption.ProjectItem;
              Commands.Add(new ToolNew(this));

              var ctool = new ToolOpen(this);
              Commands.Add(ctool);
              // ExecuteCommand is the ToolOpen instance itself, so executing an item opens it.
              ExecuteCommand = ctool;
          }

        /// <summary>
        /// A "Maintenance" DbTool is built, wrapped in a ProjectItem, and given a control type
        /// chosen by comparing Connection.ProviderType.
        /// </summary>
        public override DbObjectCollection<DbObject> GetItems(bool refresh, DbObjectContainer parent, string folder)
        {
            var result = new DbObjectCollection<DbObject>();
            var pi = new ProjectItem();
            var pj = new DbTool {Name = "Maintenance"};
            pi.Data = pj;
            if (Connection.ProviderType == ProviderType.Sqlite)
            {
                pj.ControlType = typeof(SQLiteControl);
                result.Add(pj);
            }
            else if (Connection.ProviderType == ProviderType.Sqlite)
            {
                pj.ControlType = typeof(PostgreControl);
                result.Add(pj);
            }
            else if (Connection.ProviderType == ProviderType.Sqlite)
            {
                pj.ControlType = typeof(MySqlControl);
                result.Add(pj);
            }
            // The method returns whatever ips.GetItems yields for the "Tools" key.
            result = ips.GetItems("Tools");
            return result;
        }
        /// <summary>
        /// In addition to what ProceduresModule copies, this also sets each command's ModuleName.
        /// Every Commands entry must be a BaseAppCommand, or the foreach cast throws.
        /// </summary>
        public override void Init(ConnectionData cd, IFrameworkServiceProvider ifsp)
        {
            base.Init(cd, ifsp);
            ItemProvider = this;
            foreach (BaseAppCommand cmd in Commands)
            {
                cmd.ModuleName = ModuleName;
                cmd.Connection = cd;
                cmd.ims = ims;
                cmd.iapp = iapp;
                cmd.mainService = mainService;
                cmd.ips = ips;
            }
        }

    }
}
