/*
 * Opens the code factory dialog modally for the current connection. It passes the dialog the
 * connection's database provider, the message service and the shared path from the main service.
 */
using Cymevio.Business.Framework;
using Cymevio.Database.Main.Dialogs;

namespace Cymevio.Database.Main
{
    public class CodeFactoryCmd : BaseAppCommand
    {
        public CodeFactoryCmd()
        {
            Name = "CodeFactoryCmd";
            Title = "Factory";
            Tooltip = "Code Factory";
            ItemIcon = Resources.factory;
            UseProjectItem = false;
            RequiresItemSelection = false;
        }

        public override bool OnClick(object sender, object obj)
        {
            // Without a connection there is no provider to pass on, so the click reports failure.
            if (Connection == null)
                return false;

            using (var dialog = new CodeFactoryDialog(Connection.DbProvider, ims, mainService.SharedPath))
            {
                dialog.ShowDialog();
            }

            return true;
        }
    }
}
