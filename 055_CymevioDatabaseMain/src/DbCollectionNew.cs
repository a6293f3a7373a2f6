/*
 * Offers two ways to create a collection as subcommands of one "New" command. One is the generic
 * DbItemNew route for Collection objects. The other is the nested NewDbCollectionWithEditor
 * command, which opens a CollectionSetupForm backed by a CollectionManager for the connection's
 * provider.
 */
using System.Windows.Forms;

using Cymevio.Business.Framework;
using Cymevio.Database.Objects;
using Cymevio.Common.Framework.Data;
using Cymevio.Common.Framework;
using Cymevio.Common.Framework.Services;
using Cymevio.Database.Shared.Data;
using Cymevio.Database.Provider;
using Cymevio.Database.Core.Collection;
using Cymevio.Database.Main.Dialogs;
using Cymevio.Database.Main.Commands;

namespace Cymevio.Database.Main
{
    public class DbCollectionNew : BaseAppCommand
    {
        public DbCollectionNew()
        {
            Name = "DbCollectionNewWithEditor";
            Title = "New";
            Tooltip = "New Collection";
            ItemIcon = Cymevio.Common.ImageLib.New16;
            StoreInProject = false;


            // Both subcommands are Activity commands for the Collection object type, with the
            // generic DbItemNew route added first and the editor route second.
            SubCommands.Add(new DbItemNew(ParentModule) { DbObjectType = DbObjectType.Collection, CommandType = AppCommnadType.Activity });

            SubCommands.Add(new NewDbCollectionWithEditor(ParentModule) { DbObjectType = DbObjectType.Collection, CommandType = AppCommnadType.Activity });
        }

        #region NewDbCollectionWithEditor

        public class NewDbCollectionWithEditor : BaseAppCommand
        {
            /// <summary>
            /// The parent module is taken from the argument.
            /// </summary>
            public NewDbCollectionWithEditor(BaseModule parentModule)
            {
                ParentModule = parentModule;

                Name = "DbCollectionNewWithEditor";
                Title = "Use Editor";
                TitleShort = "Use Editor";
                Tooltip = "Use Editor";
                ItemIcon = Cymevio.Common.ImageLib.Collection16;

                UseProjectItem = false;
                StoreInProject = false;
                UseProjectItem = false;
            }
            /// <summary>
            /// Ignores obj. It builds a CollectionManager from Connection.DbProvider and ims, shows
            /// the setup form modally with the main form as owner, and the using block disposes the
            /// form once it closes. It always returns true.
            /// </summary>
            public override bool OnClick(object sender, object obj)
            {
                var manager = new CollectionManager(Connection.DbProvider, ims);
                using (var dlg = new CollectionSetupForm(manager, Connection.DbProvider, ims))
                {
                    dlg.ShowDialog(mainService.MainForm);
                }

                return true;
            }

        }
        #endregion
    }
}
