/*
 * Creates a new dataset document. It builds a starter script with comment lines, a #DataSetName
 * header and one sample #Name query, and stores it in the project item's Data. It then opens the
 * item in a JSON query editor for MongoDB providers or a SQL query editor otherwise. Finally it
 * gives that editor the module name, filter and extension from ModuleHelper.
 */
using System.Linq;
using System.Text;

using Cymevio.Business.Data.Base;
using Cymevio.Business.Data;
using Cymevio.Business.Framework;
using Cymevio.Common;

namespace Cymevio.Business.Query
{
    public class NewDataSetCommand : BaseAppCommand
    {
        public NewDataSetCommand(BaseModule parentModule) : base(parentModule)
        {
            Name = "NewDataSet";
            Title = "New DataSet";
            TitleShort = "New";
            Tooltip = "New DataSet";
            this.Icon = ImageLib.New16;
            this.SingleCommand = true;
            this.DataSourceOption = DataSourceOption.None;
            this.ModuleName = ModuleHelper.Module_Name;
            this.FileExtension = ModuleHelper.File_Extension;
            this.CommandType = AppCommnadType.NewCommand;
        }

        private string subFileExtensin = "_Preview.png";

        public override void Init(Framework.Services.IApplicationService iapp, Framework.Services.IFrameworkServiceProvider ifs, IProjectService ips)
        {
            base.Init(iapp, ifs, ips);
        }
        public override void OnClick(object sender, object obj)
        {
            // A direct cast, so obj must be a ProjectItem; a null obj fails at the DbProvider
            // check below.
            ProjectItem data = (ProjectItem)obj;

            var sb = new StringBuilder();
            sb.AppendLine("-- You can define one or more data source queries to build a result dataset.");
            sb.AppendLine("-- Use '@' Key char to add a parameter to query. Example: select * from categories where CategoryID = @CategoryID ");
            sb.AppendLine("#DataSetName: MainDataSet");
            sb.AppendLine();

            Scripting.Engine.Editor.BaseNetScriptWorkControlWpf c;
            // A null DbProvider falls to the SQL branch, so an item with no provider gets the
            // SELECT template.
            if (data.DbProvider != null && data.DbProvider.ProviderType == Database.Provider.ProviderType.MongoDB)
            {
                sb.AppendLine("#Name: Orders");
                sb.AppendLine("db.Orders.find({});");
                // Data is filled before the item is passed to AddWorkbenchControl, so the item
                // already carries the template when the editor is created.
                data.Data = sb.ToString();
                c = mainService.AddWorkbenchControl<Scripting.Engine.Editor.JsonQueryControlWpf>(data);
                c.ScriptName = "JSON";
            }
            else
            {
                sb.AppendLine("#Name:Orders");
                sb.AppendLine("SELECT * FROM Orders;");
                data.Data = sb.ToString();
                c = mainService.AddWorkbenchControl<Scripting.Engine.Editor.SqlQueryControlWpf>(data);
                c.ScriptName = "SQL";
            }
            // Set after either branch so both editor types share the same .dset save settings.
            c.ModuleName = ModuleHelper.Module_Name;
            c.FileFilter = ModuleHelper.File_Filter;
            c.FileExtension = ModuleHelper.File_Extension;
        }
    }
}
