/*
 * Drops the selected database objects after a Yes/No confirmation, casting each selected item to
 * DbObject and calling Drop on it in list order.
 */
using System.Collections.Generic;
using System.Windows.Forms;

using Cymevio.Business.Framework;
using Cymevio.Database.Objects;
using Cymevio.Common.Framework.Data;
using Cymevio.Common.Framework;
using Cymevio.Common.Framework.Services;
using Cymevio.Database.Provider.Mongo.Data;

namespace Cymevio.Database.Main
{
    public class DbCollectionDrop : BaseAppCommand
    {
        public DbCollectionDrop()
        {
            Name = "DbCollectionDrop";
            Title = "Drop";
            Tooltip = "Drop Collection";
            ItemIcon = Cymevio.Common.ImageLib.Delete16;
        }
        /// <summary>
        /// Nothing is dropped unless the answer is Yes. The method returns true whether or not the
        /// user confirmed, and an item that is not a DbObject makes the cast throw.
        /// </summary>
        public override bool OnClick(object sender, List<object> items)
        {
            if (ims.ShowQuestionDialog(Resources.DeleteItems) == NMessageBoxResult.Yes)
            {
                foreach (object o in items)
                {
                    ((DbObject)o).Drop();
                }
            }
            return true;
        }

    }
}
