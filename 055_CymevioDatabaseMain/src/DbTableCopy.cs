/*
 * Copies the selected table through a modal dialog owned by the main form. The table is first
 * loaded with LoadDbTable(false) so the dialog works on the loaded object.
 */
using Cymevio.Business.Framework;
using Cymevio.Common;
using Cymevio.Database.Core.Database.Table;
using Cymevio.Database.Main.Dialogs;
using Cymevio.Database.Objects;

namespace Cymevio.Database.Main
{
    public class DbTableCopy : BaseAppCommand
    {
        public DbTableCopy()
        {
            Name = "DbTableClone";
            Title = "Copy";
            Tooltip = "Copy Table";
            ItemIcon = ImageLib.Copy16;
        }

        public override bool OnClick(object sender, object obj)
        {
            if (obj == null)
                return false;


            // The dialog receives a TableManager built from the connection's provider and the
            // message service, and it uses that manager to perform the copy.
            var tableManager = new TableManager(Connection.DbProvider, ims);

            (obj as DbTable).LoadDbTable(false);

            using (var rsf = new TableCopyDialog(obj as DbTable, tableManager, ims))
            {
                rsf.ShowDialog(mainService.MainForm);
            }

            return true;
        }
    }
}
