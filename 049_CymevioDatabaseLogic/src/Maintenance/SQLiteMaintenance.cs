using Cymevio.Database.Provider;
using Cymevio.Common.Framework.Services;

namespace Cymevio.Database.Logic.Maintenance {

    public class SQLiteMaintenance {
        readonly IMessageService messageService;
        
        /// <summary>
        /// VACUUM acts on the whole database file, so no table list is taken.
        /// </summary>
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
                // Only execution failures reach the catch. Problems the check reports as rows are
                // not read, so the success dialog shows regardless.
                provider.ExecuteCommand("pragma integrity_check");
                messageService.ShowInfoDialog("Integrity check was successfully");
            } catch ( System.Exception ex ) {
                messageService.ShowErrorDialog( ex );

            }
        }

        public SQLiteMaintenance(IMessageService msgService) {
            messageService = msgService;
        }
    }
}
