namespace Cymevio.Database.Logic.Maintenance
{
    using System;
    using System.Data;
    using System.Linq;
    using Database.Provider;
    using Cymevio.Framework.Services;
    using Cymevio.Common.Framework.Services;

    /// <summary>
    /// Class that represents the maintenance for SQLite database.
    /// </summary>
    public class SQLiteMaintenance
    {
        /// <summary>
        /// All user feedback goes through this service; the class never reports results any other
        /// way.
        /// </summary>
        private IMessageService messageService;
        
        /// <summary>
        /// Initializes a new instance of the <see cref="SQLiteMaintenance"/> class.
        /// </summary>
        /// <param name="msgService">A message service to perform message operation on.</param>
        public SQLiteMaintenance(IMessageService msgService)
        {
            this.messageService = msgService;
        }

        /// <summary>
        /// Performs a vacuum database operation.
        /// </summary>
        /// <param name="provider">Database provider.</param>
        /// <returns>A boolean indicating of the vacuuming was successfull or not.</returns>
        public bool VacuumDatabase(DatabaseProvider provider)
        {
            // Every exception is caught and shown in a dialog, so callers learn of failure only
            // from the false return value.
            try
            {
                // VACUUM rebuilds the whole database file, so it can take a long time on large
                // files and needs free disk space.
                provider.ExecuteCommand("VACUUM");
                // The success message is shown only once the command has returned without
                // throwing.
                messageService.ShowInfoDialog(Localized.VacuumDatabase);
                return true;
            }
            catch (Exception ex)
            {
                messageService.ShowErrorDialog(ex);
                return false;
            }
        }

        /// <summary>
        /// Performs a integrity check operation.
        /// </summary>
        /// <param name="provider">Database provider.</param>
        public void IntegrityCheck(DatabaseProvider provider)
        {
            // Failures are shown as dialogs and nothing is returned, so callers cannot tell
            // whether the check succeeded.
            try
            {
                DataTable result = provider.ExecuteQuery("pragma integrity_check");
                if (result.Rows.Count == 1 && "ok".Equals(result.Rows[0][0]))
                    messageService.ShowInfoDialog("Integrity check was successfully");
                else
                    messageService.ShowErrorDialog(string.Join("\n", result.Rows.Cast<DataRow>().Select(r => r[0])));
            }
            catch (Exception ex)
            {
                messageService.ShowErrorDialog(ex);
            }
        }
    }
}
