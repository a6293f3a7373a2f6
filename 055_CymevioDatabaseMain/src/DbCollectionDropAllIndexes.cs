/*
 * Drops every index of one selected collection and reports the outcome in a dialog.
 */
using System;

using Cymevio.Business.Framework;
using Cymevio.Database.Objects;
using Cymevio.Common.Framework.Data;
using Cymevio.Common.Framework;
using Cymevio.Common.Framework.Services;
using Cymevio.Database.Provider.Mongo.Data;

namespace Cymevio.Database.Main
{
    public class DbCollectionDropAllIndexes : BaseAppCommand
    {
        public DbCollectionDropAllIndexes()
        {
            Name = "DbCollectionDropAllIndexes";
            Title = "Drop All Indexes";
            Tooltip = "Drop All Indexes";
            ItemIcon = Common.ImageLib.Indexes16;
        }

        public override bool OnClick(object sender, object obj)
        {
            DbCollection collection = obj as DbCollection;
            // Any selection that is not a DbCollection ends the command with false and no dialog.
            if (collection == null)
            {
                return false;
            }
            try
            {
                // The text returned by DropAllIndexes is shown to the user unchanged.
                string s = collection.DropAllIndexes();
                ims.ShowInfoDialog(s);
            }
            catch (Exception ex)
            {
                ims.ShowErrorDialog(ex);
            }
            return true;
        }

    }
}
