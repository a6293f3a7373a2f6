/*
 * Declares the free, file-only master-detail view module, stored in the project and usable without
 * a connection, and holds the module name, .mdview extension and dialog filter as constants;
 * NewMasterDetailCommand reads the module name from here. Init, after the base setup, creates the
 * New, Edit and View commands bound to this module, initialises each with the same services and
 * adds them in that order; the View command is also made the execute command.
 */
using Cymevio.Business.Framework;
using Cymevio.Common.Framework.Services;

namespace Cymevio.Business.Data.MasterDetailView.Module
{
    using Cymevio.Database.Main;

    public class MasterDetailModule : BaseModule
    {
        public const string Module_Name = "MasterDetailView";

        public const string File_Extension = ".mdview";

        /// <summary>
        /// The filter text uses the description|pattern pairs of file dialogs: master-detail files
        /// first, then all files.
        /// </summary>
        public const string File_Filter = "Master-Detail View (*.mdview)|*.mdview| All files (*.*)|*.*";

        public MasterDetailModule()
        {
            IsFree = true;
            ModuleName = Module_Name;
            Name = "MasterDetailModule";
            RibbonMenuName = "Home";
            RibbonBarName = "Query";
            Title = "Master&Detail Views";
            TitleShort = "Master&Detail Views";
            Tooltip = "Master&Detail Views";
            FileExtensions = File_Extension;
            Filter = File_Filter;
            Priority = 99;
            ConnectionRequired = false;
            ViewPreview = false;
            ProjectStorage = true;
            DataSourceOption = DataSourceOption.FileOnly;
            ItemIcon = Resources.MasterDetail16;
            LargeIcon = Resources.MasterDetail32;
            SmallIcon = Resources.MasterDetail16;
        }

        public override void Init(IApplicationService iapp, IFrameworkServiceProvider ifsp, IProjectService ips)
        {
            base.Init(iapp, ifsp, ips);

            NewMasterDetailCommand reportCommand = new NewMasterDetailCommand(this);
            reportCommand.Init(iapp, ifsp, ips);
            Commands.Add(reportCommand);

            EditMasterDetailCommand editor = new EditMasterDetailCommand(this);
            editor.Init(iapp, ifsp, ips);
            Commands.Add(editor);

            ShowMasterDetailViewCommand viewCommand = new ShowMasterDetailViewCommand(this);
            viewCommand.Init(iapp, ifsp, ips);
            Commands.Add(viewCommand);

            ExecuteCommand = viewCommand;
        }
    }
}
