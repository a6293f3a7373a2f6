/*
 * Lets the user pick file-based data sources and registers each one as a project connection plus a
 * project item. For every chosen path, a provider is created only to learn its ProviderType, and
 * the connection string comes from ProviderFactory. The full path serves as both the connection
 * name and the item's Connection value, which ties the two entries together.
 */
using Cymevio.Business.Data.Base;
using Cymevio.Business.Framework;
using Cymevio.Common.Framework.Services;
using Cymevio.Common.Gui;
using Cymevio.Database.Objects;
using Cymevio.Database.Provider;
using System.IO;

namespace Cymevio.Database.Main.Commands
{
    public class OpenFileDbCommand : BaseAppCommand
    {
        /// <summary>
        /// Alternating display texts and patterns for the file dialog, separated by pipe
        /// characters.
        /// </summary>
        private const string filterFileDB = "SQLite (*.db3;*.sqlite)|*db3;*.sqlite|XML File (*.xml;*.xsd;*.xhtml) |*.xml;*.xsd;*.xhtml|CSV File (*.csv) |*.csv|TSV File (*.tsv) |*.tsv|MS Access (*.mdb;*.mde;*.accdb;*.accde)|*.mdb;*.mde;*.accdb;*.accde|MS Excel (*.xlsx;*.xls;*.xlsb;*.xlsm)|*.xlsx;*.xls;*.xlsb;*.xlsm";

        public OpenFileDbCommand()
        {
            RibbonBarName = "Project";
            Name = "OpenFile";
            Title = "Open";
            TitleShort = "Open";
            Tooltip = "Connect to File Datasource";
            ConnectionRequired = false;
            AddToToolBar = true;
            BeginGroup = false;
            CanAddMore = false;



            this.SmallIcon = Cymevio.Common.ImageLibZip.GetResource("DbOpen", 16);
            this.LargeIcon = Cymevio.Common.ImageLibZip.GetResource("DbOpen", 32);

            this.ItemIcon = this.SmallIcon;
        }

        /// <summary>
        /// Overridden with an empty body, so the base initialisation is not run for this command.
        /// </summary>
        public override void Init(IApplicationService iapp, IFrameworkServiceProvider ifsp, IProjectService ips)
        {

        }

        public override bool OnClick(object sender)
        {
            // Expects the caller to pass the project service as sender.
            var projectService = (sender as IProjectService);
            string[] fileString = GuiUtil.OpenFile(filterFileDB, true);


            // If no file is chosen, nothing is added and the method still returns true.
            foreach (var file in fileString)
            {

                var ds = ProviderFactory.CreateProvider(file);

                var con = new ConnectionData();
                con.ConnectionString = ProviderFactory.GetConnectionString(file);
                con.ConnectionName = file;
                con.ProviderType = ds.ProviderType;

                projectService.AddConnection(con);

                var item = new ProjectItem();
                item.Name = Path.GetFileName(file);
                item.FilePath = file;
                item.FullPath = file;
                item.Connection = file;
                item.ModuleName = "Files";
                projectService.Items.Add(item);
            }

            return true;
        }
    }


}
