/*
 * Registers the Search&Edit editor as an IModule export whose constructor only fills in BaseModule
 * properties. It pairs SearchDefinition data with a BulkEditControl view, keeps items in project
 * storage under the .bulkedit extension, needs an open connection and marks MongoDB providers as
 * unsupported.
 */
using System.Windows.Forms;
using System.ComponentModel.Composition;

using Cymevio.Common;
using Cymevio.Database.Provider;
using Cymevio.Common.Framework;
using Cymevio.Common.Framework.Services;
using Cymevio.Business.Framework;
using Cymevio.Business.Data.Base;
using Cymevio.Database.Shared.Win.Search;
using Cymevio.Database.Search;
using Cymevio.Database.Data;

namespace Cymevio.Database.Main
{
    /// <summary>
    /// The MEF Export attribute makes the module discoverable as an IModule; no other registration
    /// is shown here.
    /// </summary>
    [Export(typeof(IModule))]
    public class BulkEditModule : BaseModule
    {
        public const string ext = ".bulkedit";
        /// <summary>
        /// The filter uses the WinForms file dialog form "label|pattern", and its pattern has to
        /// stay in step with ext.
        /// </summary>
        public const string filter = "Search&Edit (*.bulkedit)|*.bulkedit";

        public BulkEditModule()
        {
            IsFree = false;
            RibbonBarName = "Editor";
            RibbonMenuName = "Editor";
            Title = "Search&Edit Editor";
            Tooltip = "Search&Edit Editor";
            Name = "BulkEditModule";
            ModuleName = "SearchAndEdit";
            Priority = 520;
            AddToToolBar = false;
            ConnectionRequired = true;
            ViewPreview = false;
            CanAddMore = true;

            SmallIcon = ImageLibZip.GetResource("DataBulkEdit", 16);
            ItemIcon = SmallIcon;
            LargeIcon = ImageLibZip.GetResource("DataBulkEdit", 32);

            // Items of this module carry a SearchDefinition and are opened in a BulkEditControl.
            DataType = typeof(SearchDefinition);
            ControlType = typeof(BulkEditControl);

            UnSupportedProviderType = ProviderType.MongoDB;

            Filter = filter;
            FileExtensions = ext;

            ProjectStorage = true;

            DataSourceOption = DataSourceOption.None;
        }
    }

}
