/*
 * Offers VACUUM and an integrity check on the current database. Each outcome is reported through
 * the message service given to the constructor. VacuumDatabase also returns true or false so
 * callers can react, while IntegrityCheck reports only through dialogs.
 */
using System.Data;
using System.Linq;
using Cymevio.Database.Provider;
using Cymevio.Common.Framework.Services;

namespace Cymevio.Database.Logic.Maintenance {

    public class SQLiteMaintenance {
        readonly IMessageService messageService;
        
        public bool VacuumDatabase( DatabaseProvider provider ) {
            try {
                provider.ExecuteCommand("VACUUM");
                messageService.ShowInfoDialog("The database has been vacuum successfully.");
                return true;
            } catch ( System.Exception ex ) {
                messageService.ShowErrorDialog( ex );
                return false;
            }
        }

        public void IntegrityCheck(DatabaseProvider provider) {
            try {
                // The check returns the single row "ok" when it finds nothing, else one row per
                // problem, which is shown as an error.
                DataTable result = provider.ExecuteQuery("pragma integrity_check");
                // Equals compares against the cell object, so only a one-row result whose first
                // cell is the string ok counts as a pass.
                if (result.Rows.Count == 1 && "ok".Equals(result.Rows[0][0]))
                    messageService.ShowInfoDialog("Integrity check was successfully");
                else
                    messageService.ShowErrorDialog(string.Join("\n", result.Rows.Cast<DataRow>().Select(r => r[0])));
            } catch ( System.Exception ex ) {
                messageService.ShowErrorDialog( ex );

            }
        }

        public SQLiteMaintenance(IMessageService msgService) {
            messageService = msgService;
        }
    }
}
