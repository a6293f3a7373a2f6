/*
 * Describes the Edit command for search definitions. Its constructor only sets metadata on
 * BaseAppCommand: labels, the Searches module, SearchDefinition data shown in a SearchControl, the
 * Edit command kind and an icon.
 */
using Cymevio.Business.Framework;
using Cymevio.Database.Search;
using Cymevio.Database.Shared.Win.Search;
using Cymevio.Common;

namespace Cymevio.Business.Search
{
    public class EditReportCommand : BaseAppCommand
    {
        public EditReportCommand()
            : base()
        {
            this.Name = "Edit";
            this.Title = "Edit Search";
            TitleShort = "Edit";
            Tooltip = "Edit Search";

            this.ModuleName = "Searches";
            DataType = typeof(SearchDefinition);
            ControlType = typeof(SearchControl);
            CommandType = AppCommnadType.Edit;

            Icon = ImageLib.Edit16;

        }
    }
}
