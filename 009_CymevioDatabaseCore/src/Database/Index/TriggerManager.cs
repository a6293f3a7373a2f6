/*
 * Runs trigger DDL through a DatabaseProvider passed on each call and reports the outcome with the
 * IMessageService given at construction. Both methods catch any exception, show it in an error
 * dialog and return false. A true result always follows a success dialog.
 */
using System;
using Cymevio.Database.Provider;
using Cymevio.Framework.Services;
using Cymevio.Common.Framework.Services;
using System.Windows.Forms;

namespace Cymevio.Database.Core.Database.Index
{
    public class TriggerManager
    {
        private IMessageService ims;

        public TriggerManager(IMessageService ims)
        {
            this.ims = ims;
        }

        public bool CreateTrigger(DatabaseProvider provider, string sqlCmd)
        {
            try
            {
                provider.ExecuteCommand(sqlCmd);
                ims.ShowInfoDialog("The trigger successfully created.");

                return true;
            }
            catch (Exception e)
            {
                ims.ShowErrorDialog(e);

                return false;
            }

        }

        public bool DeleteTrigger(DatabaseProvider provider, Provider.Data.Trigger.TriggerData indexData)
        {
            try
            {
                // The trigger name goes straight into the statement, e.g. a trigger named
                // audit_log gives "DROP TRIGGER audit_log".
                string sqlCmd = string.Format("DROP TRIGGER {0}", indexData.Name);

                provider.ExecuteCommand(sqlCmd);
                ims.ShowInfoDialog("The trigger '" + indexData.Name + "' successfully deleted.");

                return true;
            }
            catch (Exception ex)
            {
                ims.ShowErrorDialog(ex);

                return false;
            }
        }
    }
}
