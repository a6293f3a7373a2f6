/*
 * Defines the "Data Edit" command, which opens a BulkEditControl page for the current connection
 * unless the free-version check fires.
 */
#region Using directives

using Cymevio.Business.Framework;
using Cymevio.Database.Shared.Win.Search;

#endregion

namespace Cymevio.Database.Main
{
    public class DbTableBulkEdit : BaseAppCommand
    {
        public DbTableBulkEdit()
        {
            Name = "DbTableSearchEdit";
            Title = "Data Edit";
            TitleShort = "Edit";
            // In WinForms text a doubled ampersand shows as one literal "&" rather than marking a
            // mnemonic.
            Tooltip = "Data Search&&Edit";
            ItemIcon = Common.ImageLib.TableDataBulkEdit16;
            UseProjectItem = false;
        }
        public override bool OnClick(object sender, object obj)
        {
            if (iapp.CheckFreeVersion())
                return false;
            // The command Name doubles as the page key. obj, which may be null, is handed to the
            // control as its data.
            mainService.AddWorkbenchControl<BulkEditControl>(Connection, Common.ImageLib.TableDataBulkEdit16, Name, Title, true, null, obj);
            return true;
        }
    }
}
