/*
 * Dialog for importing a JSON file through JsonImportManager, on the shared file import form. The
 * import type given to the constructor goes into ImportOptions. StartImport passes the file and
 * error limit both as arguments and inside those options, and the manager writes its log to
 * JsonImport.log in the temp folder.
 */
using Cymevio.Common.Framework.Base;
using Cymevio.Common.Framework.Services;
using Cymevio.Database.Enterprise.Import;
using Cymevio.Database.Enterprise.Import.Xml;
using Cymevio.Database.Provider;
using Cymevio.Framework.Services;

namespace Cymevio.Database.Main.Dialogs
{
    /// <summary>
    /// Imports the documents of a JSON file into tables or collections with JsonImportManager.
    /// </summary>
    public class JsonImportDialog : FileImportDialog
    {
        private readonly IMainService mainService;
        private readonly ImportType importType;

        public JsonImportDialog(DatabaseProvider databaseProvider, IMainService mainService, IMessageService ims, ImportType importType)
            : base("JSON Import", "JSON File (*.json)|*.json|All files (*.*)|*.*", databaseProvider, ims)
        {
            this.mainService = mainService;
            this.importType = importType;
        }

        protected override BaseIEManager CreateManager()
        {
            return new JsonImportManager(mainService, LogFile("JsonImport"));
        }

        protected override void StartImport(BaseIEManager manager, string file, int errorLimit)
        {
            ((JsonImportManager)manager).ImportData(provider, file, null, errorLimit, new ImportOptions { ImportType = importType, SourceFullPath = file, ErrorLimit = errorLimit });
        }
    }
}
