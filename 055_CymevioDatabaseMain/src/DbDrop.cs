/*
 * Defines a "Drop Database" command. After one confirmation it calls Drop on every selected item.
 */
#region Using directives

using System.Collections.Generic;
using System.Windows.Forms;
using Cymevio.Business.Framework;
using Cymevio.Common.Framework.Data;
using Cymevio.Database.Objects;

#endregion

namespace Cymevio.Database.Main
{
    public class DbDrop : BaseAppCommand
    {
        public DbDrop()
        {
            Name = "DatabaseDrop";
            Title = "Drop";
            Tooltip = "Drop Database";
            ItemIcon = Common.ImageLib.Delete16;
        }

        /// <summary>
        /// The question is asked even when the list is empty. Every element must be a DbObject, or
        /// the foreach cast throws. There is no catch here, so a failing Drop stops the loop and
        /// leaves earlier items already dropped.
        /// </summary>
        public override bool OnClick(object sender, List<object> items)
        {
            if (ims.ShowQuestionDialog(Resources.DeleteItems) != NMessageBoxResult.Yes)
                return false;
            foreach (DbObject item in items)
                item.Drop();
            return true;
        }
    }
}
