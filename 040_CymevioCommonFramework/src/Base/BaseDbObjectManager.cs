/*
 * Provides a base for classes that create and drop database objects by running SQL text, reporting
 * the outcome in dialogs. Init stores the provider and the message service that the methods below
 * rely on.
 */
using Cymevio.Common.Framework.Services;
using Cymevio.Database.Provider;
using System;
using System.Windows.Forms;

namespace Cymevio.Common.Framework.Base
{
    public abstract class BaseDbObjectManager
    {
        public IMessageService msgService;
        public DatabaseProvider provider;

        public abstract bool CreateDbObject(DatabaseProvider provider, string sqlCmd);

        public abstract bool DropDbObject(string sqlCmd);

        public void Init(DatabaseProvider provider, IMessageService msgService)
        {
            this.provider = provider;
            this.msgService = msgService;
        }

        /// <summary>
        /// Runs sqlCmd on the provider passed in, not on the stored field, and needs msgService set
        /// by Init first. Errors are shown rather than rethrown and return false, and the wait
        /// cursor is reset in finally either way.
        /// </summary>
        public bool BaseCreateDbObject(DatabaseProvider provider, string sqlCmd)
        {
            Cursor.Current = Cursors.WaitCursor;
            try
            {
                provider.ExecuteNonQuery(sqlCmd);
                msgService.ShowInfoDialog("The object has been successfully created.");
                return true;
            }
            catch (Exception exp)
            {
                msgService.ShowErrorDialog(string.Format("Failed to create object."), exp);
                return false;
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }
        }
    }
}
