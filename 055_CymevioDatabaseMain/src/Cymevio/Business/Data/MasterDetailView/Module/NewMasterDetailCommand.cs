/*
 * Starts a new master-detail script: builds a template of comment lines and sample named queries,
 * stores it as the project item's data and opens the item in a query editor set up for .mdview
 * files. MongoDB connections get a JSON template in the JSON query control; every other case, a
 * missing provider included, gets a SQL template in the SQL query control. In both templates each
 * #Name line names the query below it, and later queries refer to an earlier result through @
 * references such as @_employees.EmployeeId.
 */
using Cymevio.Business.Data.Base;
using Cymevio.Business.Framework;
using Cymevio.Common.Framework.Services;
using Cymevio.Common;
using Cymevio.Database.Objects;
using Cymevio.Database.Provider;
using Cymevio.Scripting.Engine.Editor;
using System.Text;

namespace Cymevio.Business.Data.MasterDetailView.Module
{
    public class NewMasterDetailCommand : BaseAppCommand
    {
        public NewMasterDetailCommand(BaseModule parentModule)
            : base(parentModule)
        {
            Name = "NewMasterDetail";
            Title = "New";
            TitleShort = "New";
            Tooltip = "New Master-Detail";
            SmallIcon = ImageLib.New16;
            SingleCommand = true;
            DataSourceOption = DataSourceOption.FileOnly;
            ModuleName = MasterDetailModule.Module_Name;
            FileExtension = ".mdview";
            CommandType = AppCommnadType.CreateNew;
        }

        public override void Init(IApplicationService iapp, IFrameworkServiceProvider ifs, IProjectService ips)
        {
            base.Init(iapp, ifs, ips);
        }

        public override bool OnClick(object sender, object obj)
        {
            ProjectItem dbo = (ProjectItem)obj;

            StringBuilder sb = new StringBuilder();
            sb.AppendLine("-- You can define one or more data source queries to build a Master-Detail views");
            sb.AppendLine("-- Use '@' Key char to add a parameter to query. Example: select * from categories where CategoryID=@CategoryID ");

            BaseNetScriptWorkControlWpf co ; 

            // The provider is checked for null first, so an item without one falls through to the
            // SQL branch.
            if (dbo.DbProvider != null && dbo.DbProvider.ProviderType == ProviderType.MongoDB)
            {
                sb.AppendLine("#Name:Employees");
                sb.AppendLine("var _employees = db.Employees.find({});");
                sb.AppendLine("#Name:Orders");
                sb.AppendLine("db.Orders.find({\"EmployeeId\":\"@_employees.EmployeeId\"});");

                // The template is stored on the item before the control is created from it, so the
                // item already carries the text when it is handed over.
                dbo.Data = sb.ToString();
                co = mainService.AddWorkbenchControl<JsonQueryControlWpf>(dbo);
                co.ScriptName = "JQL";
            }
            else
            {
                sb.AppendLine("#Name:Employees");
                sb.AppendLine("var _employees = SELECT * FROM Employees;");
                sb.AppendLine("#Name:Orders");
                sb.AppendLine("--#Connection:MyOrderDbConnection");
                sb.AppendLine("var _orders = SELECT * FROM Orders WHERE EmployeeId = @_employees.EmployeeId;");
                sb.AppendLine("#Name:OrderDetails");
                sb.AppendLine("SELECT * FROM [Order Details] WHERE OrderId = @_orders.OrderId;");

                dbo.Data = sb.ToString();
                co = mainService.AddWorkbenchControl<SqlQueryControlWpf>(dbo);
                co.ScriptName = "SQL";
            }

            // Both branches assign co, so these settings reach whichever editor was opened.
            co.ModuleName = "MasterDetailView";
            co.FileFilter = "Master-Detail View (*.mdview)|*.mdview| All files (*.*)|*.*";
            co.FileExtension = ".mdview";

            return true;
        }
    }
}
