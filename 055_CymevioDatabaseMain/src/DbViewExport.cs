/*
 * Defines an "Export View" command that opens the data export dialog for the selected DbView on
 * the connection's provider.
 */
using Cymevio.Business.Framework;
using Cymevio.Common;
using Cymevio.Common.Shared.Win;
using Cymevio.Database.Objects;

namespace Cymevio.Database.Main
{
    public class DbViewExport : BaseAppCommand
    {
        public DbViewExport()
        {
            Name = "DbViewExport";
            TitleShort = "Export";
            Title = "Export View";
            SmallIcon = ImageLib.Export16;
            RequiresItemSelection = true;
        }
        /// <summary>
        /// The free-version check runs before the type check. A non-DbView selection returns false
        /// without opening anything.
        /// </summary>
        public override bool OnClick(object sender, object obj)
        {
            if (iapp.CheckFreeVersion())
                return false;
            var db = obj as DbView;
            if (db == null)
                return false;
            // null goes in the third argument position, and the view goes in the fourth.
            DataExportDialog.Show(mainService, Connection.Provider, null, db, ims);
            return true;
        }
    }
}
