/*
 * Provides the menu commands that create data set scripts. NewDataSetsCommand is a group whose
 * Init attaches two subcommands. NewDataSetCommand seeds a query template and opens it in a JSON
 * editor for MongoDB items, or in a SQL editor otherwise. NewDataSetListCommand seeds a list of
 * data set names in the SQL editor. Both write the template into the item's Data before opening
 * the editor, then set the editor's module name, file filter and extension to the .dset or
 * .dsetlist values.
 */
using Cymevio.Business.Framework;
using Cymevio.Common.Framework.Services;
using Cymevio.Common;
using Cymevio.Common.Framework.Data;
using Cymevio.Common.Gui;
using Cymevio.Common.Data;
using Cymevio.Business.Data.Base;
using Cymevio.Scripting.Engine.Editor;
using System.Text;
using Cymevio.Database.Provider;

namespace Cymevio.Business.NDataSet
{
    public class NewDataSetsCommand : BaseAppCommand
    {
        public NewDataSetsCommand(BaseModule parentModule)
             : base(parentModule)
        {
            this.Name = "NewDataSet"; //REQUIRED
            this.Title = "New DataSet"; //REQUIRED
            base.TitleShort = "New"; //REQUIRED
            this.Tooltip = "New DataSets";
            ParentModule = parentModule;

            SmallIcon = ImageLib.New16;
            SingleCommand = false;
            DataSourceOption = DataSourceOption.None;
            ModuleName = ModuleHelper.Module_Name;
           
            // FileExtension comes from ModuleHelper.File_Extension, ".dset", the same value that
            // the NewDataSetCommand subcommand uses.
            FileExtension = ModuleHelper.File_Extension;
            CommandType = AppCommnadType.AddNew;
        }

        public override void Init(IApplicationService iapp,
                                          IFrameworkServiceProvider ifs, IProjectService ips)
        {
            base.Init(iapp, ifs, ips);

            //new dataset
            NewDataSetCommand ncmd_set = new NewDataSetCommand(this.ParentModule);
            ncmd_set.Init(iapp, ifsp, ips);
            this.SubCommands.Add(ncmd_set);

            //new dataset list
            NewDataSetListCommand ncmd_setList = new NewDataSetListCommand(this.ParentModule);
            ncmd_setList.Init(iapp, ifsp, ips);
            this.SubCommands.Add(ncmd_setList);
        }
    }

    public class NewDataSetCommand : BaseAppCommand
    {
        public NewDataSetCommand(BaseModule parentModule)
          : base(parentModule)
        {
            this.Name = "NewDataSet"; //REQUIRED
            this.Title = "New DataSet"; //REQUIRED
            base.TitleShort = "New DataSet"; //REQUIRED
            this.Tooltip = "New DataSet";
            SmallIcon = ImageLib.New16;
            SingleCommand = true;
            DataSourceOption = DataSourceOption.None;
            ModuleName = ModuleHelper.Module_Name;
            FileExtension = ModuleHelper.File_Extension;
            CommandType = AppCommnadType.AddNew;
        }

        public override void Init(IApplicationService iapp,
                                          IFrameworkServiceProvider ifs, IProjectService ips)
        {
            base.Init(iapp, ifs, ips);
        }

     
        /// <summary>
        /// Requires obj to be a non-null ProjectItem. The template starts with two comment lines
        /// and a #DataSetName header, and the branch below adds one sample named query.
        /// </summary>
        public override bool OnClick(object sender, object obj)
        {
            ProjectItem pi = (ProjectItem)obj;
            StringBuilder sq = new StringBuilder();
            sq.AppendLine("-- You can define one or more data source queries to build a result dataset.");
            sq.AppendLine("-- Use '@' Key char to add a parameter to query. Example: select * from categories where CategoryID = @CategoryID ");
            sq.AppendLine("#DataSetName: MainDataSet");
            sq.AppendLine();
            BaseNetScriptWorkControlWpf scriptWorkControl;
            // A MongoDB provider on the item selects a find() sample and the JSON editor. A
            // missing provider, or any other provider type, falls back to the SQL sample and
            // editor.
            if (pi.DbProvider != null && pi.DbProvider.ProviderType == ProviderType.MongoDB)
            {
                sq.AppendLine("#Name: Orders");
                sq.AppendLine("db.Orders.find({});");
                // Data is set before AddWorkbenchControl, so the editor receives the item already
                // holding the template.
                pi.Data = sq.ToString();

                //JSON
                scriptWorkControl = this.MainService.AddWorkbenchControl<JsonQueryControlWpf>(pi);
                scriptWorkControl.ScriptName = "JSON";
            }
            else
            {
                sq.AppendLine("#Name:Orders");
                sq.AppendLine("SELECT * FROM Orders;");
                pi.Data = sq.ToString();

                //SQL
                scriptWorkControl = this.MainService.AddWorkbenchControl<SqlQueryControlWpf>(pi);
                scriptWorkControl.ScriptName = "SQL";
            }

            // After either branch, the editor is labelled for the DataSets module and saves with
            // the .dset filter and extension.
            scriptWorkControl.ModuleName = ModuleHelper.Module_Name;
            scriptWorkControl.FileFilter = "DataSet (*.dset)|*.dset| All files (*.*)|*.*";
            scriptWorkControl.FileExtension = ".dset";

            return true;

        }
    }
    public class NewDataSetListCommand : BaseAppCommand
    {
        public NewDataSetListCommand(BaseModule parentModule)
          : base(parentModule)
        {
            this.Name = "NewDataSetList"; //REQUIRED
            this.Title = "New DataSet List"; //REQUIRED
            base.TitleShort = "New DataSet List"; //REQUIRED
            this.Tooltip = "New DataSet List";
            SmallIcon = ImageLib.New16;
            SingleCommand = true;
            DataSourceOption = DataSourceOption.Project;
            ModuleName = ModuleHelper.Module_Name;
            // The list command uses ModuleHelper.File_DataSets_Extension, ".dsetlist", both here
            // and on the editor below.
            FileExtension = ModuleHelper.File_DataSets_Extension;
            CommandType = AppCommnadType.AddNew;
        }

        public override void Init(IApplicationService iapp,
                                          IFrameworkServiceProvider ifs, IProjectService ips)
        {
            base.Init(iapp, ifs, ips);
        }


        public override bool OnClick(object sender, object obj)
        {
            ProjectItem pi = (ProjectItem)obj;
            // Unlike NewDataSetCommand, this returns false for a null item before any text is
            // built.
            if (pi == null) return false;
           
            StringBuilder sql = new StringBuilder();
            sql.AppendLine("-- You can define one or more DataSet name here to build a list:");
            sql.AppendLine("-- MyDataSet.dset;");
            sql.AppendLine("-- OrdersDataSet.dset;");
            // The only uncommented line, "DataSetName;", follows the one-name-per-line,
            // semicolon-terminated form of the commented examples.
            sql.AppendLine("DataSetName;");
            sql.AppendLine();
            pi.Data = sql.ToString();
            // A data set list always opens in the SQL editor, whatever provider the item has.
            SqlQueryControlWpf scriptWorkControl = this.MainService.AddWorkbenchControl<SqlQueryControlWpf>(pi);

            scriptWorkControl.ScriptName = "SQL";

            scriptWorkControl.ModuleName = ModuleHelper.Module_Name;
            scriptWorkControl.FileFilter = "DataSet List (*.dsetlist)|*.dsetlist| All files (*.*)|*.*";
            scriptWorkControl.FileExtension = ModuleHelper.File_DataSets_Extension;

            return true;

        }
    }
}
