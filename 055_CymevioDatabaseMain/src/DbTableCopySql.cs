/*
 * Defines a context-menu-only command that opens a modal TableSqlCodeDialog for the selected
 * table. It runs only when an item is selected and the free-version check does not fire.
 */
#region Using directives

using Cymevio.Business.Framework;
using Cymevio.Database.Main.Dialogs;
using Cymevio.Database.Objects;

#endregion

namespace Cymevio.Database.Main
{
    public class DbTableCopySql : BaseAppCommand
    {
        public DbTableCopySql()
        {
            Name = "DbTableCopySql";
            Title = "Script Table as";
            Tooltip = "Script Table as";
            ItemIcon = Common.ImageLib.Copy16;
            AddToToolBar = false;
            AddContextMenu = true;
            RequiresItemSelection = true;
        }
        public override bool OnClick(object sender, object obj)
        {
            if (obj == null)
                return false;
            // The null check comes before the free-version check, so an empty selection returns
            // false without triggering that check.
            if (iapp.CheckFreeVersion())
                return false;
            (obj as DbTable).LoadDbTable(false);
            // LoadDbTable runs before the dialog is built from the same table. The using block
            // disposes the dialog once the modal ShowDialog call returns.
            using (var myDialog = new TableSqlCodeDialog(obj as DbTable, ims))
                myDialog.ShowDialog(mainService.MainForm);
            return true;
        }
    }
}
