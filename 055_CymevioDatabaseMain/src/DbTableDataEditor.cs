/*
 * Defines the "Data Editor" command, which opens an AdvancedDataEditor page for the selected
 * table. It shows a wait cursor while the page is created.
 */
#region Using directives

using System.Windows.Forms;
using Cymevio.Business.Framework;
using Cymevio.Database.Objects;
using Cymevio.Database.Shared.Win.Editor;

#endregion

namespace Cymevio.Database.Main
{
    public class DbTableDataEditor : BaseAppCommand
    {
        public DbTableDataEditor()
        {
            Name = "DbTableDataEditor";
            Title = "Data Editor";
            TitleShort = "Editor";
            Tooltip = "Data Editor";
            ItemIcon = Common.ImageLib.TableDataEdit16;
        }

        /// <summary>
        /// obj must be a DbTable, because tbl.Name is read without a null check after the as-cast.
        /// </summary>
        public override bool OnClick(object sender, object obj)
        {
            if (obj == null)
                return false;
            if (iapp.CheckFreeVersion())
                return false;
            var tbl = obj as DbTable;

            // For a table named "Orders" the two lines give the title "Editing (Orders)...".
            var title = "Editing";
            title += @" (" + tbl.Name + @")...";
            // The wait cursor covers only the AddWorkbenchControl call. The cursor is reset to the
            // default afterwards.
            Cursor.Current = Cursors.WaitCursor;
            mainService.AddWorkbenchControl<AdvancedDataEditor>(Connection, Common.ImageLib.TableDataEdit16,
                                                                "DataEditor", title, false, null, tbl);
            Cursor.Current = Cursors.Default;
            return true;
        }
    }
}
