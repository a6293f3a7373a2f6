/*
 * Adds a "Re-Index Collection" command for a single DbCollection. The handler stops early when the
 * free-version check fires or the target is not a DbCollection. Otherwise it reports the
 * collection's re-index result through the message service.
 */
#region Using directive

using Cymevio.Business.Framework;
using Cymevio.Database.Provider.Mongo.Data;
using Cymevio.Database.Shared.QueryBuilder;
using System;
using System.ComponentModel.Composition;

#endregion

namespace Cymevio.Database.Main
{
    public class DbCollectionReIndex : BaseAppCommand
    {
        public DbCollectionReIndex()
        {
            Name = "DbCollectionReIndex";
            Title = "Re-Index Collection";
            Tooltip = "Re-Index Collection";
            ItemIcon = Common.ImageLib.Indexes16;
        }
        /// <summary>
        /// Returns false without showing anything when CheckFreeVersion is true or obj is not a
        /// DbCollection. Once the re-index is attempted, it returns true even if a failure was
        /// shown.
        /// </summary>
        public override bool OnClick(object sender, object obj)
        {
            if (iapp.CheckFreeVersion())
                return false;
            var coll = obj as DbCollection;
            if (coll == null)
                return false;
            try
            {
                // The string that ReIndex returns becomes the body of the info dialog. Any
                // exception goes to the error dialog instead of propagating.
                string result = coll.ReIndex();
                ims.ShowInfoDialog(result);
            }
            catch (Exception ex)
            {
                ims.ShowErrorDialog(ex);
            }
            return true;
        }
    }
}
