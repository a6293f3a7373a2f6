/*
 * Copies a database object's name, or a string passed in when clicked, to the clipboard. It is a
 * menu command with fixed labels and a copy icon, and it is not stored in the project.
 */
using Cymevio.Business.Framework;
using Cymevio.Common;
using Cymevio.Database.Objects;
using System.Windows;

namespace Cymevio.App.Shell.Logic
{
    public class CopyNameCommand : BaseAppCommand
    {
        public DbObject DbObject { get; set; }

        public CopyNameCommand(DbObject dbo)
        {
            DbObject = dbo;
            Name = "CopyNameCommand";
            Title = "Copy Name";
            TitleShort = "Copy Name";
            Tooltip = "Copy Name";
            ItemIcon = ImageLib.Copy16;
            StoreInProject = false;
            UseProjectItem = false;
        }

        public override bool OnClick(object sender)
        {
            return OnClick(sender, null);
        }

        public override bool OnClick(object sender, object obj)
        {
            string strObj = obj as string;
            // The object takes priority over the string argument. With neither, nothing is copied,
            // but the click still reports true.
            if (DbObject != null)
                Clipboard.SetText(DbObject.Name);
            else if (strObj != null)
                Clipboard.SetText(strObj);
            return true;
        }
    }
}
