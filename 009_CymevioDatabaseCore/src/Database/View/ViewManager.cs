/*
 * Creates and drops views. Creation passes caller-written SQL to the inherited BaseCreateDbObject,
 * and dropping runs drop view with the given name.
 */
using System;
using Cymevio.Common.Framework.Base;
using Cymevio.Database.Provider;
using Cymevio.Framework.Services;
using Cymevio.Common.Framework.Services;

namespace Cymevio.Database.Core.Database.View
{
    public class ViewManager : BaseDbObjectManager
    {
        /// <summary>
        /// Sets the inherited provider and msgService fields directly instead of through Init.
        /// </summary>
        public ViewManager(DatabaseProvider dialect, IMessageService ims)
        {
            provider = dialect;
            msgService = ims;
        }

        public override bool CreateDbObject(DatabaseProvider provider, string sqlCmd)
        {
            return BaseCreateDbObject(provider, sqlCmd);
        }

        public override bool DropDbObject(string viewName)
        {
            try
            {
                // For view v1 this runs drop view v1. An error is shown, and execution then falls
                // through to return false.
                provider.ExecuteCommand("drop view " + viewName);
                return true;
            }
            catch (Exception ex)
            {
                msgService.ShowErrorDialog(ex);
            }
            return false;
        }
    }
}
