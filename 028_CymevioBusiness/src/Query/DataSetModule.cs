/*
 * Registers a DataSets module through MEF so the host can discover it as an IModule. The
 * constructor sets display metadata, the .dset extension and filter from ModuleHelper, and icons
 * from the generated resources. Init builds a new-dataset command and an open command, adds both
 * to Commands, and makes the open command the module's execute command. Execute hands an item to
 * that same command, so Init must run before Execute.
 */
#region Imports

using System.Windows;
using System.Windows.Controls;
using System.ComponentModel.Composition;

using Cymevio.Business.Framework;
using Cymevio.Base;
using Cymevio.Framework;
using Cymevio.Framework.Services;

using Cymevio.Business.Data.Base;
using Cymevio.Scripting.Engine;

using Cymevio.Business.Data;
using Cymevio.Common.Data;
using Cymevio.Common;
using Cymevio.Common.Service;
using Cymevio.Scripting.Engine.Models;
using Cymevio.Common.Utility;


#endregion Imports

namespace Cymevio.Business.Query
{
    [Export(typeof(IModule))]
    public class DataSetModule : BaseModule
    {
        private OpenQueryCommand viewcmd;


        public DataSetModule()
        {
            RibbonBarName = "Data Source";
            this.IsFree = false;
            this.ModuleName = ModuleHelper.Module_Name;
            this.Name = ModuleHelper.Module_Name;
            this.Title = ModuleHelper.Module_Name;
            this.TitleShort = ModuleHelper.Module_Name;
            this.Tooltip = ModuleHelper.Module_Name;
            this.FileExtensions = ModuleHelper.File_Extension;
            this.Filter = ModuleHelper.File_Filter;
            this.Priority = 10;
            this.ConnectionRequired = false;
            this.ViewPreview = false;
            this.DataSourceOption = DataSourceOption.None;
            this.ItemIcon = Cymevio.Business.DataSet.Properties.Resources.Dataset16;
            this.LargeIcon = Cymevio.Business.DataSet.Properties.Resources.Dataset32;
            this.SmallIcon = Cymevio.Business.DataSet.Properties.Resources.Dataset16;
        }

        /// <summary>
        /// Returns the private field rather than the base value, so it is null until Init runs.
        /// </summary>
        public override BaseAppCommand ExecuteCommand
        {
            get
            {
                return viewcmd;
            }
        }

        public override void Init(IApplicationService iapp, IFrameworkServiceProvider ifsp, IProjectService ips)
        {
            base.Init(iapp, ifsp, ips);

            var cmd = new NewDataSetCommand(this);
            cmd.Init(iapp, ifsp, ips);
            Commands.Add(cmd);

            viewcmd = new OpenQueryCommand(this);
            viewcmd.Init(iapp, ifsp, ips);
            Commands.Add(viewcmd);
            // Keeps the base property in step with the override above, which reads viewcmd.
            base.ExecuteCommand = viewcmd;
        }

        public override void Execute(ProjectItem item)
        {
            // Opening an item reuses the open command, which picks the JSON or SQL editor from the
            // item's provider.
            viewcmd.OnClick(this, item);
        }
    }
}
