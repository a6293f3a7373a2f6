/*
 * A restore dialog built on FileImportDialog. It filters for zip backups and adds a
 * target-database option preset to the provider's current database. It also supplies a
 * BackupImportManager that logs to the BackupImport log file.
 */
using Cymevio.Common.Framework.Base;
using Cymevio.Common.Framework.Services;
using Cymevio.Database.Logic.Import;
using Cymevio.Database.Main.Dialogs;
using Cymevio.Database.Provider;

namespace Cymevio.Database.Logic.Win
{
    /// <summary>
    /// Restores a backup file into a database (by default the current one) with
    /// BackupImportManager.
    /// </summary>
    public class BackupImportDialog : FileImportDialog
    {
        public BackupImportDialog(DatabaseProvider dbProvider, IMessageService ims, string file)
            : base("Restore Backup", "Database Backup (*.zip)|*.zip|All files (*.*)|*.*", dbProvider, ims)
        {
            AddTableOption("Target database");
            tableText.Text = dbProvider.CurrentDatabaseName;
            FilePath = file;
        }

        protected override BaseIEManager CreateManager()
        {
            return new BackupImportManager(LogFile("BackupImport"), provider);
        }

        /// <summary>
        /// The cast expects the manager made by CreateManager. The target database text is read
        /// only when the import starts, so any edit made before then still counts.
        /// </summary>
        protected override void StartImport(BaseIEManager manager, string file, int errorLimit)
        {
            ((BackupImportManager)manager).DoImportData(file, tableText.Text, errorLimit);
        }
    }
}
