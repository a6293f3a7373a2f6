/*
 * Opens an index editor for the selected collection as a workbench control.
 */
using System.Windows.Forms;

using Cymevio.Business.Framework;
using Cymevio.Database.Objects;
using Cymevio.Common.Framework.Data;
using Cymevio.Common.Framework;
using Cymevio.Common.Framework.Services;
using Cymevio.Database.Provider.Mongo.Data;

namespace Cymevio.Database.Main
{
    public class DbCollectionIndexes : BaseAppCommand
    {
        public DbCollectionIndexes()
        {
            Name = "DbCollectionIndexes";
            Title = "Indexes";
            Tooltip = "Indexes";
            ItemIcon = Common.ImageLib.Indexes16;
        }

        public override bool OnClick(object sender, object obj)
        {
            DbCollection collection = obj as DbCollection;
            // A selection that is not a DbCollection returns false and opens nothing.
            if (collection == null)
            {
                return false;
            }
            // The key is derived from the collection name, for example "orders" gives
            // "orders\Indexes", so each collection gets its own index view.
            string controlKey = collection.Name + "\\Indexes";

            // The IndexModule receives ifsp and keeps the collection as its Tag, and the
            // collection is also passed as the control's data.
            mainService.AddWorkbenchControl(Connection, new IndexModule() { ifsp = ifsp, Tag = obj }, controlKey, null, obj);
            return true;
        }
    }
}
