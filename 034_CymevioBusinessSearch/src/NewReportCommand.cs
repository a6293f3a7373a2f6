/*
 * Describes the New command for search definitions. Its constructor sets labels, the Searches
 * module, SearchDefinition data with a SearchControl, the New command kind, an icon and a file
 * extension.
 */
using Cymevio.Business.Framework;
using Cymevio.Database.Search;
using Cymevio.Database.Shared.Win.Search;
using Cymevio.Common;

namespace Cymevio.Business.Search
{
    public class NewReportCommand : BaseAppCommand
    {
        /// <summary>
        /// Passed to FileExtension, and matches the *.dsearch pattern in SearchModule's filter.
        /// </summary>
        string ext = ".dsearch";
        string subFileExtensin = "_Preview.png";
        public NewReportCommand()
            : base()
        {

            this.Name = "New";
            this.Title = "New Search";
            TitleShort = "New";
            Tooltip = "New Search";

            this.ModuleName = "Searches";
            DataType = typeof(SearchDefinition);
            ControlType = typeof(SearchControl);
            CommandType = AppCommnadType.New;
            Icon = ImageLib.New16;
            FileExtension = ext;


        }
    }
}
