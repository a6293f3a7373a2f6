using Cymevio.Business.Framework;
using Cymevio.Database.Shared.Win.Search;
using System.ComponentModel.Composition;
using Cymevio.Common;
using Cymevio.Database.Search;

namespace Cymevio.Database.Main
{

    /// <summary>
    /// Registers the "Data Search" module through MEF as a declarative module: SearchControl pages
    /// backed by SearchDefinition data, stored under "Searches", with several allowed and a
    /// connection required. The file defines no commands or overrides.
    /// </summary>
    [Export(typeof(IModule))]
    public class TableDataSearchModule : BaseModule
    {
        /// <summary>
        /// Priority 530 and RibbonBarName "Data" decide where the module sits among other modules.
        /// Its ItemIcon reuses the small find icon.
        /// </summary>
        public TableDataSearchModule()
        {
            RibbonBarName = "Data";
            Name = "Data Search";
            Title = "Data Search";
            Tooltip = "Data Search";
            Priority = 530;
            DataType = typeof(SearchDefinition);
            ConnectionRequired = true;
            AddToToolBar = true;
            ControlType = typeof(SearchControl);
            ModuleName = "Searches";
            CanAddMore = true;
            SmallIcon = ImageLib.Find16;
            LargeIcon = ImageLib.Find32;
            ItemIcon = SmallIcon;
        }
    }
}
