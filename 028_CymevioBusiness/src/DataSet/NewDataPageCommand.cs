/*
 * Creates a new data page for a project item. It opens a DataPageControlWpf in the workbench,
 * builds an empty DataSetProvider named after the item, binds both to the item, and then registers
 * a matching data connection. AddConnectionCommand also calls the static AddProjectDataConnection,
 * so both commands build connections the same way.
 */
using System;
using Cymevio.Common.Framework.Services;
using Cymevio.Business.Framework;
using Cymevio.Business.Data.Base;
using Cymevio.Database.Base;
using Cymevio.Business.NDataSet.Controls;
using Cymevio.Database.Provider;
using Cymevio.Database.Objects;
using Cymevio.Common;

namespace Cymevio.Business.DataSet
{
    public class NewDataPageCommand : BaseAppCommand
    {
        public NewDataPageCommand(BaseModule parentModule)
            : base(parentModule)
        {
            this.Name = "NewDataPage"; //REQUIRED
            this.Title = "New DataPage"; //REQUIRED
            base.TitleShort = "New"; //REQUIRED
            this.Tooltip = "New DataPage";
            ParentModule = parentModule;

            SmallIcon = ImageLib.New16;
            SingleCommand = true;
            DataSourceOption = DataSourceOption.Project;
            ModuleName = Cymevio.Business.NDataSet.ModuleHelper.Data_Module_Name;
       
            FileExtension = ".xml";
            CommandType = AppCommnadType.AddNew;
        }

        public override void Init(IApplicationService iapp,
                                          IFrameworkServiceProvider ifs, IProjectService ips)
        {
            base.Init(iapp, ifs, ips);
        }

       /// <summary>
       /// Builds a SQLite connection description under the Data folder but neither opens nor
       /// registers it. For dbName "Sales.xml" it yields ConnectionName "Project.Data.Sales.xml"
       /// and ConnectionString "Source=Data/Sales.xml;Database=Sales.xml;Folder=Data".
       /// </summary>
       public static ConnectionData AddProjectDataConnection(string dbName)
        {
            ConnectionData cd = new ConnectionData()
            {
                ProviderType = ProviderType.SQLLITE,
                ConnectionName = $"Project.Data.{dbName}",
                ConnectionString = $"Source=Data/{dbName};Database={dbName};Folder=Data"
            };

            return cd;
        }


        public override bool OnClick(object sender, object obj)
        {
            try
            {

                ProjectItem pi = (ProjectItem)obj;
                if (pi == null) return false;

                DataPageControlWpf wc = this.MainService.AddWorkbenchControl<DataPageControlWpf>(pi);


                // The dataset uses the name without its extension ("Sales.xml" gives "Sales"). The
                // connection below is built from the full item name.
                string dbName = System.IO.Path.GetFileNameWithoutExtension(pi.Name);

                DataSetProvider db = new DataSetProvider();
                db.NewDataSet("", dbName);

                wc.Init(pi,db,ims, ips);

                //Create connection - Auto
                ConnectionData cd = AddProjectDataConnection(pi.Name);
                ips.AddConnection(cd);
            }
            catch (Exception ex)
            {
                // Any failure is shown in a dialog and the method still returns true. Steps after
                // the failing one, such as registering the connection, are skipped.
                ims.ShowErrorDialog(ex);
            }

            return true;
        }



    }
}
