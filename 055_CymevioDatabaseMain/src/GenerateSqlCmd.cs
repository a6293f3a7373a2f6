/*
 * Shows the "Script Table as" dialog for the selected table, modal over the main form. The table
 * is loaded with LoadDbTable(false) first so the dialog gets its definition. The command is
 * offered in context menus and is kept off the toolbar.
 */
using Cymevio.Business.Framework;
using Cymevio.Common;
using Cymevio.Database.Core.Table;
using Cymevio.Database.Main.Dialogs;
using Cymevio.Database.Objects;

namespace Cymevio.Database.Main
{
    public class GenerateSqlCmd : BaseAppCommand
    {
        public GenerateSqlCmd()
        {
            Name = "GenerateSqlCmd";
            Title = "Script Table as";
            Tooltip = "Script Table as";
            ItemIcon = ImageLib.Script16;
            AddToToolBar = false;
            AddContextMenu = true;
            RequiresItemSelection = true;
        }

        public override bool OnClick(object sender, object obj)
        {
            if (obj == null)
                return false;

            (obj as DbTable).LoadDbTable(false);

            using (var rsf = new TableSqlCodeDialog(obj as DbTable,ims))
            {
                rsf.ShowDialog(mainService.MainForm);
            }

            return true;
        }
    }
}
