/*
 * Dialog for importing an XML file through XmlImportManager, on the shared file import form.
 * StartImport passes the file and error limit both as arguments and inside ImportOptions, together
 * with the import type given to the constructor, and the manager logs to XmlImport.log in the temp
 * folder.
 */
using Cymevio.Common.Framework.Base;
using Cymevio.Common.Framework.Services;
using Cymevio.Database.Enterprise.Import.Xml;
using Cymevio.Database.Provider;
using Cymevio.Framework.Services;

namespace Cymevio.Database.Main.Dialogs
{
    /// <summary>
    /// Imports the data of an XML file into the database with XmlImportManager.
    /// </summary>
    public class XmlImportDialog : FileImportDialog
    {
        private readonly IMainService mainService;
        private readonly ImportType importType;

        public XmlImportDialog(DatabaseProvider databaseProvider, IMainService mainService, IMessageService ims, ImportType importType)
            : base("XML File Import", "XML File (*.xml)|*.xml|All files (*.*)|*.*", databaseProvider, ims)
        {
            this.mainService = mainService;
            this.importType = importType;
        }

        protected override BaseIEManager CreateManager()
        {
            return new XmlImportManager(mainService, LogFile("XmlImport"));
        }

        protected override void StartImport(BaseIEManager manager, string file, int errorLimit)
        {
            ((XmlImportManager)manager).ImportData(provider, file, null, errorLimit, new ImportOptions { ImportType = importType, SourceFullPath = file, ErrorLimit = errorLimit });
        }
    }
}
