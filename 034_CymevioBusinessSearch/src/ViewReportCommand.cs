/*
 * Describes the View command for search definitions. Its constructor sets labels, the Searches
 * module, SearchDefinition data with a SearchControl, the View kind and an icon. SearchModule uses
 * it as its default action.
 */
using Cymevio.Business.Framework;
using Cymevio.Database.Search;
using Cymevio.Database.Shared.Win.Search;
using Cymevio.Common;

namespace Cymevio.Business.Search
{
    public class ViewReportCommand : BaseAppCommand
    {
        public ViewReportCommand()
            : base()
        {
            this.Name = "View";
            this.Title = "View Search";
            TitleShort = "View";
            Tooltip = "View Search";

            this.ModuleName = "Searches";
            DataType = typeof(SearchDefinition);
            ControlType = typeof(SearchControl);
            CommandType = AppCommnadType.View;
            Icon = ImageLib.Viewmag16;
        }
    }
}
