/*
 * Defines two search modules exported through MEF and the commands they use. The full-text module
 * needs a connection, sits on the toolbar and pairs SearchDefinition data with
 * FullTextSearchControl. The data search module keeps .dsearch files in the project; its Init adds
 * a New command and a View command and makes View the execute command. All three command types
 * pair SearchDefinition with SearchControl and differ in command type: CreateNew, Action or
 * EditData.
 */
using Cymevio.Business.Data.Base;
using Cymevio.Business.Framework;
using Cymevio.Common.Framework.Services;
using static Cymevio.Common.ImageLib;
using Cymevio.Database.Search;
using Cymevio.Database.Shared.Win.Search;
using System.ComponentModel.Composition;

namespace Cymevio.Database.Data.Search
{
    [Export(typeof(IModule))]
    public class FulltextSearchModule : BaseModule
    {
        public FulltextSearchModule()
        {
            IsFree = true;
            Name = "FulltextSearchModule";
            ModuleName = "FullTextSearch";
            RibbonMenuName = "HOME";
            RibbonBarName = "Search";
            Title = "Full-Text Search";
            TitleShort = "Full-Text Search";
            Tooltip = "Full-Text Search";
            Priority = 150;
            ConnectionRequired = true;
            AddToToolBar = true;
            DataType = typeof(SearchDefinition);
            ControlType = typeof(FullTextSearchControl);
            CanAddMore = true;
            SmallIcon = Find16;
            LargeIcon = Find32;
            // SmallIcon is assigned just above, so the item icon copies Find16; moving this line
            // up would copy the earlier value instead.
            ItemIcon = SmallIcon;
        }
    }

    [Export(typeof(IModule))]
    public class AdvancedSearchModule : BaseModule
    {
        /// <summary>
        /// NewSearchCommand reads this constant for its file extension, so the module's filter and
        /// new files agree on .dsearch.
        /// </summary>
        public const string ext = ".dsearch";
        /// <summary>
        /// A single description|pattern pair, so the dialog lists only .dsearch files.
        /// </summary>
        public const string filter = "Data Search (*.dsearch)|*.dsearch";
        private string subFileExtensin = "_Preview.png";

        public AdvancedSearchModule()
        {
            IsFree = true;
            RibbonBarName = "Search";
            RibbonMenuName = "HOME";
            Name = "AdvancedSearchModule";
            ModuleName = "DataSearch";
            Title = "Data Search";
            TitleShort = "Data Search";
            Tooltip = "Advanced Data Search";
            Priority = 151;
            DataType = typeof(SearchDefinition);
            ItemIcon = TableSearch16;
            SmallIcon = TableSearch16;
            LargeIcon = TableSearch32;
            Filter = filter;
            FileExtensions = ext;
            ProjectStorage = true;
            DataSourceOption = DataSourceOption.FileOnly;
        }

        public override void Init(IApplicationService iapp, IFrameworkServiceProvider ifsp, IProjectService ips)
        {
            base.Init(iapp, ifsp, ips);

            NewSearchCommand reportCommand = new NewSearchCommand();
            // Only the New command has its ModuleName replaced with this module's DataSearch; the
            // View command keeps the Searches name from its constructor.
            reportCommand.ModuleName = ModuleName;
            Commands.Add(reportCommand);
            ViewSearchCommand reportEditor = new ViewSearchCommand();
            ExecuteCommand = reportEditor;
            Commands.Add(reportEditor);
        }
    }

    public class ViewSearchCommand : BaseAppCommand
    {
        public ViewSearchCommand()
        {
            Name = "View";
            Title = "View Search";
            TitleShort = "View";
            Tooltip = "View Search";
            ModuleName = "Searches";
            DataType = typeof(SearchDefinition);
            ControlType = typeof(SearchControl);
            CommandType = AppCommnadType.Action;
            SmallIcon = Viewmag16;
        }
    }

    public class EditReportCommand : BaseAppCommand
    {
        public EditReportCommand()
        {
            Name = "Edit";
            Title = "Edit Search";
            TitleShort = "Edit";
            Tooltip = "Edit Search";
            ModuleName = "Searches";
            DataType = typeof(SearchDefinition);
            ControlType = typeof(SearchControl);
            CommandType = AppCommnadType.EditData;
            SmallIcon = Edit16;
        }
    }

    public class NewSearchCommand : BaseAppCommand
    {
        /// <summary>
        /// Field initialisers run before the constructor body, so ext already holds .dsearch when
        /// FileExtension is set below.
        /// </summary>
        private readonly string ext = AdvancedSearchModule.ext;
        private string subFileExtensin = "_Preview.png";

        public NewSearchCommand()
        {
            Name = "New";
            Title = "New Search";
            TitleShort = "New";
            Tooltip = "New Search";
            ModuleName = "Searches";
            DataType = typeof(SearchDefinition);
            ControlType = typeof(SearchControl);
            CommandType = AppCommnadType.CreateNew;
            SmallIcon = New16;
            FileExtension = ext;
            DataSourceOption = DataSourceOption.FileOnly;
        }
    }
}
