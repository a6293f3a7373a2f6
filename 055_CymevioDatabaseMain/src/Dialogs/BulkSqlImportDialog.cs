/*
 * Dialog for running a SQL or JQL script file through ScriptImportManager, on the shared file
 * import form. The type string shapes the title and file filter, e.g. "SQL" gives "SQL Script
 * Import" and "*.sql". CreateManager builds a manager with the matching script engine, and
 * StartImport hands it the file and error limit.
 */
using Cymevio.Common.Framework.Base;
using Cymevio.Common.Framework.Services;
using Cymevio.Database.Logic.Import;
using Cymevio.Database.Provider;
using Cymevio.Scripting.Engine;

namespace Cymevio.Database.Main.Dialogs
{
    /// <summary>
    /// Runs a large SQL (or JQL) script file statement by statement with ScriptImportManager.
    /// </summary>
    public class BulkSqlImportDialog : FileImportDialog
    {
        private readonly ScriptImportManager.ImportType importType;

        public BulkSqlImportDialog(DatabaseProvider databaseProvider, IApplicationService iapp, IMessageService ims, string importType)
            : base(importType + " Script Import", importType + " Script (*." + importType.ToLowerInvariant() + ")|*." + importType.ToLowerInvariant() + "|All files (*.*)|*.*", databaseProvider, ims)
        {
            // Only the exact, case-sensitive string "JQL" selects JQL; any other value selects
            // SQL.
            this.importType = importType == "JQL" ? ScriptImportManager.ImportType.JQL : ScriptImportManager.ImportType.SQL;
        }

        protected override BaseIEManager CreateManager()
        {
            var engineType = importType == ScriptImportManager.ImportType.JQL ? ScriptEngineType.JQL : ScriptEngineType.SQL;
            return new ScriptImportManager(LogFile("ScriptImport"), provider, engineType);
        }

        protected override void StartImport(BaseIEManager manager, string file, int errorLimit)
        {
            ((ScriptImportManager)manager).DoImportData(provider, file, errorLimit, importType);
        }
    }
}
