/*
 * Opens the selected collection in a TreeAdvancedDataView workbench control.
 */
using System.Windows.Forms;

using Cymevio.Database.Shared.Win.DataView;
using Cymevio.Business.Framework;
using Cymevio.Database.Objects;
using Cymevio.Common.Framework.Data;
using Cymevio.Common.Framework;
using Cymevio.Common.Framework.Services;

namespace Cymevio.Database.Main
{
    public class DbCollectionTreeView : BaseAppCommand
    {
        public DbCollectionTreeView()
        {
            Name = "DbCollectionTreeView";
            Title = "Tree View";
            TitleShort = "Tree View";
            Tooltip = "Tree Data View";
            ItemIcon = Common.ImageLib.TreeView16;
            // The command needs a selected item, because OnClick reads the object's Name.
            RequiresItemSelection = true;
        }

        public override bool OnClick(object sender, object obj)
        {
            DbObject collection = obj as DbObject;
            // The collection name serves as both key and caption, and the selected object itself
            // is handed to the view as its data.
            mainService.AddWorkbenchControl<TreeAdvancedDataView>(Connection, SmallIcon, collection.Name, collection.Name, true, null, obj);
            return true;
        }
    }
}
