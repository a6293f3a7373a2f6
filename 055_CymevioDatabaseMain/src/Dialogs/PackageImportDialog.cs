/*
 * Dialog for importing a data package through PackageImportManager, on the shared file import
 * form. StartImport asks the manager for the tables available in the file and passes them on, each
 * mapped to its own name, together with the error limit.
 */
using System.Collections.Generic;
using Cymevio.Common.Framework.Base;
using Cymevio.Common.Framework.Services;
using Cymevio.Database.Enterprise;
using Cymevio.Database.Provider;

namespace Cymevio.Database.Main.Dialogs
{
    /// <summary>
    /// Imports every table of a data package into the database with PackageImportManager.
    /// </summary>
    public class PackageImportDialog : FileImportDialog
    {
        public PackageImportDialog(DatabaseProvider databaseProvider, IMessageService ims)
            : base("Package Import", "Data Package (*.zip;*.gzip)|*.zip;*.gzip|All files (*.*)|*.*", databaseProvider, ims)
        {
        }

        protected override BaseIEManager CreateManager()
        {
            return new PackageImportManager(LogFile("PackageImport"));
        }

        protected override void StartImport(BaseIEManager manager, string file, int errorLimit)
        {
            var packageManager = (PackageImportManager)manager;
            var tables = new Dictionary<string, string>();
            foreach (var table in packageManager.GetAvailableTables(file, null))
                tables[table] = table;
            packageManager.ImportData(provider, file, tables, null, errorLimit);
        }
    }
}
