/*
 * Builds the data Import command, whose constructor registers nested sub-commands for importing
 * from another data source, from SQL and JQL scripts, from XML and JSON files, and from data
 * packages. Each sub-command's OnClick resolves a provider from its own Connection or else the
 * active connection, and returns false when none is found. Otherwise it opens one modal import
 * dialog owned by the main form and disposes it after the dialog closes. No OnClick here reads the
 * clicked object. The SQL and JQL importers differ only in the dialect string they pass to the
 * shared BulkSqlImportDialog.
 */
using System.Windows.Forms;
using Cymevio.Business.Framework;
using Cymevio.Common.Framework.Services;
using Cymevio.Common.Shared.Win;
using Cymevio.Database.Enterprise.Import.Xml;
using Cymevio.Database.Main.Dialogs;
using Cymevio.Database.Objects;
using Cymevio.Database.Provider;

namespace Cymevio.Database.Main
{
    /// <summary>
    /// Parent command holding metadata and the list of import sub-commands; the behaviour lives in
    /// the nested classes.
    /// </summary>
    public class DbTableDataImport : BaseAppCommand
    {

        #region Constructors

        public DbTableDataImport(string importFormat)
            : base()
        {
            Name = "DbTableImport";
            Title = "Import";
            Tooltip = "Import";
            ItemIcon = Common.ImageLib.Import16;
            SmallIcon = Common.ImageLib.Import16;
            LocalizedCategory = "Data";
            AddContextMenu = false;

            // Added in this order. Only XmlImport sets BeginGroup, so the list splits into two
            // runs: datasource/SQL/JQL and XML/JSON/package.
            SubCommands.Add(new DataImportFromConn());
            var sqlScriptImport = new SqlScriptImport();
            SubCommands.Add(sqlScriptImport);
            SubCommands.Add(new JqlScriptImport());
            SubCommands.Add(new XmlImport() { BeginGroup = true });
            SubCommands.Add(new JsonImport());
            SubCommands.Add(new PackageImport());
        }


        #endregion
        #region Nested types

        /// <summary>
        /// Opens PackageImportDialog for the resolved provider. Unlike package export, no settings
        /// object is supplied.
        /// </summary>
        public class PackageImport : BaseAppCommand
        {
            #region Constructors

            public PackageImport()
                : base()
            {
                Name = "DataPackageImport";
                Title = "Package Import";
                Tooltip = "Data Package Import";
                ItemIcon = Common.ImageLib.PackageImport16;
                LargeIcon = Common.ImageLib.Package32;
            }

            #endregion
            #region Functionality

            public override bool OnClick(object sender, object obj)
            {
                // The command's own Connection comes first and the ActiveConnection of ips second;
                // with neither yielding a provider the click returns false.
                var databaseProvider = Connection != null ? Connection.DbProvider : ips.ActiveConnection.DbProvider;
                if (databaseProvider == null) return false;

                using (PackageImportDialog packageImportDlg = new PackageImportDialog(databaseProvider, ims))
                {
                    packageImportDlg.ShowDialog(mainService.MainForm);
                }

                return true;
            }


            #endregion
        }

        /// <summary>
        /// Imports data from another data source into the resolved provider through
        /// DataImportDialog2.
        /// </summary>
        public class DataImportFromConn : BaseAppCommand
        {
            #region Constructors

            public DataImportFromConn()
                : base()
            {
                Name = "DataImport";
                Title = "Import Datasource";
                Tooltip = "Data Import Datasource";
                ItemIcon = Common.ImageLib.ImportData16;
                LargeIcon = Common.ImageLib.ImportData24;
                LocalizedCategory = "Data";
            }

            #endregion
            #region Functionality

            public override bool OnClick(object sender, object obj)
            {
                var databaseProvider = Connection != null ? Connection.DbProvider : ips.ActiveConnection.DbProvider;

                if (databaseProvider == null)
                    return false;

                // The progress bar service is looked up from ifsp on every click and handed to the
                // dialog together with the provider and ims.
                IProgressBarService progService = ifsp.GetService<IProgressBarService>();
                using (DataImportDialog2 dlg = new DataImportDialog2(databaseProvider, ims, progService))
                {
                    dlg.ShowDialog(mainService.MainForm);
                }
                return true;
            }


            #endregion
        }

        /// <summary>
        /// Imports an XML file through XmlImportDialog, which also receives the main service.
        /// </summary>
        public class XmlImport : BaseAppCommand
        {
            #region Constructors

            public XmlImport()
                : base()
            {
                Name = "XmlImport";
                Title = "XML File Import";
                Tooltip = "XML File Import";
                ItemIcon = Common.ImageLib.ImportXML16;
                LargeIcon = Common.ImageLib.XmlImport32;
                LocalizedCategory = "Data";
            }

            #endregion
            #region Functionality

            public override bool OnClick(object sender, object obj)
            {
                var databaseProvider = Connection != null ? Connection.DbProvider : ips.ActiveConnection.DbProvider;

                if (databaseProvider == null) return false;

                // ImportType.XmlFile is the enum value that separates this from JsonImport, which
                // passes ImportType.JsonFile.
                using (XmlImportDialog xmlImportDlg = new XmlImportDialog(databaseProvider, mainService, ims, ImportType.XmlFile))
                {
                    xmlImportDlg.ShowDialog(mainService.MainForm);
                }

                return true;
            }


            #endregion
        }

        /// <summary>
        /// Opens CsvImportDialog with the provider, main service and ims; unlike the XML and JSON
        /// importers, no ImportType value is passed.
        /// </summary>
        public class CsvImport : BaseAppCommand
        {
            #region Constructors

            public CsvImport()
                : base()
            {
                Name = "CsvImport";
                Title = "Csv Import";
                Tooltip = "Csv Import";
                ItemIcon = Common.ImageLib.Csv16;
                LargeIcon = Common.ImageLib.Csv16;

                LocalizedCategory = "Data";

            }

            #endregion
            #region Functionality

            public override bool OnClick(object sender, object obj)
            {
                var databaseProvider = Connection != null ? Connection.DbProvider : ips.ActiveConnection.DbProvider;

                if (databaseProvider == null)
                    return false;

                using (CsvImportDialog csvImportDlg = new CsvImportDialog(databaseProvider, mainService, ims))
                {
                    csvImportDlg.ShowDialog(mainService.MainForm);
                }
                return true;
            }

            #endregion
        }

        /// <summary>
        /// Imports a JSON file through JsonImportDialog, following the same steps as XmlImport.
        /// </summary>
        public class JsonImport : BaseAppCommand
        {
            #region Constructors

            public JsonImport()
                : base()
            {
                Name = "JSONImport";
                Title = "JSON Import";
                Tooltip = "JSON Import";
                ItemIcon = Common.ImageLib.json16;
                LargeIcon = Common.ImageLib.Json32;
                LocalizedCategory = "Data";
            }

            #endregion
            #region Overrides

            public override bool OnClick(object sender, object obj)
            {
                var databaseProvider = Connection != null ? Connection.DbProvider : ips.ActiveConnection.DbProvider;

                if (databaseProvider == null)
                    return false;

                using (JsonImportDialog frm = new JsonImportDialog(databaseProvider, mainService, ims, ImportType.JsonFile))
                {
                    frm.ShowDialog(mainService.MainForm);
                }

                return true;
            }

            #endregion
        }

        public class SqlScriptImport : BaseAppCommand
        {
            /// <summary>
            /// Dialect string handed to BulkSqlImportDialog on each click. As a public field it can
            /// be changed before OnClick runs. Inside this class the simple name ImportType refers
            /// to this field, not to the enum used by XmlImport.
            /// </summary>
            public string ImportType = "SQL";
            #region Constructors

            public SqlScriptImport()
                : base()
            {
                Name = "SqlScriptImport";
                Title = "SQL Import";
                Tooltip = "SQL Script Import";
                ItemIcon = Common.ImageLib.SQLLetter16;
                LargeIcon = Common.ImageLib.SQLLetter24;
            }

            #endregion
            #region Functionality

            public override bool OnClick(object sender, object obj)
            {
                var databaseProvider = Connection != null ? Connection.DbProvider : ips.ActiveConnection.DbProvider;

                if (databaseProvider == null)
                    return false;

                // Unlike the file importers, iapp is passed here, along with the dialect string.
                using (BulkSqlImportDialog scriptImportDlg = new BulkSqlImportDialog(databaseProvider, iapp, ims, ImportType))
                {
                    scriptImportDlg.ShowDialog(mainService.MainForm);
                }

                return true;
            }


            #endregion
        }

        /// <summary>
        /// Identical to SqlScriptImport except that its dialect string is "JQL".
        /// </summary>
        public class JqlScriptImport : BaseAppCommand
        {
            public string ImportType = "JQL";
            #region Constructors

            public JqlScriptImport()
                : base()
            {
                Name = "JqlScriptImport";
                Title = "JQL Import";
                Tooltip = "JQL Script Import";
                ItemIcon = Common.ImageLib.Jql16;
                LargeIcon = Common.ImageLib.Jql32;
            }

            #endregion
            #region Functionality

            public override bool OnClick(object sender, object obj)
            {
                var databaseProvider = Connection != null ? Connection.DbProvider : ips.ActiveConnection.DbProvider;

                if (databaseProvider == null)
                    return false;

                using (BulkSqlImportDialog scriptImportDlg = new BulkSqlImportDialog(databaseProvider, iapp, ims, ImportType))
                {
                    scriptImportDlg.ShowDialog(mainService.MainForm);
                }

                return true;
            }


            #endregion
        }

        #endregion
    }
}
