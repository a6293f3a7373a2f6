/*
 * Builds the table Export command, whose constructor registers nested sub-commands for document,
 * SQL, JQL, Access, SQLite, JSON, XML and package export. Each sub-command's OnClick resolves a
 * database provider from its own Connection or, failing that, from the active connection, and then
 * opens a modal dialog owned by the main form. The script-style exporters copy the clicked items
 * into a DbObjectCollection, capped at five in freemium mode. They then pair a
 * ScriptExportSettings with an ExportFileFormat and the command's FileExtension. Package export
 * ignores the selection and starts from a newly built PackageExportSettings.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using Cymevio.Business.Framework;
using Cymevio.Common.Framework.Services;
using Cymevio.Common.Shared.Win;
using Cymevio.Database.Logic.Export;
using Cymevio.Database.Main.Dialogs;
using Cymevio.Database.Objects;
using Cymevio.Database.Shared.Settings;

namespace Cymevio.Database.Main
{
    /// <summary>
    /// Parent command that only carries metadata and the list of sub-commands; all per-format
    /// behaviour lives in the nested classes below.
    /// </summary>
    public class DbTableDataExport : BaseAppCommand
    {

        #region Constructors

        public DbTableDataExport() : base()
        {
            Name = "DbTableExport";
            Title = "Export";
            Tooltip = "Export";
            ItemIcon = Common.ImageLib.Export16;
            SmallIcon = Common.ImageLib.Export16;
            AddContextMenu = false;

            LocalizedCategory = "Data";

            // Sub-commands are added in this order. BeginGroup is set true on Access, JSON and
            // Package, so the list falls into four runs: document/SQL/JQL, Access/SQLite, JSON/XML
            // and package.
            SubCommands.Add(new DocumentExport());
            var sqlScriptExport = new SqlScriptExport();
            SubCommands.Add(sqlScriptExport);
            var jqlScriptExport = new JqlScriptExport();
            SubCommands.Add(jqlScriptExport);

            // Only Access and SQLite set RibbonBarName "Export" and RibbonMenuName "Data" here.
            // The explicit BeginGroup = false on SQLite keeps it in the same run as Access.
            var accessExport = new MsAccessDbFileExport() { BeginGroup = true, RibbonBarName = "Export", RibbonMenuName = "Data" };
            SubCommands.Add(accessExport);
            var sqliteExport = new SqliteDbFileExport() {BeginGroup = false, RibbonBarName = "Export", RibbonMenuName = "Data" };
            SubCommands.Add(sqliteExport);

            
            var jsonFileExport = new JsonFileExport() {BeginGroup = true};
            SubCommands.Add(jsonFileExport);
            var xmlFileExport = new XmlFileExport();
            SubCommands.Add(xmlFileExport);
            SubCommands.Add(new PackageExport {BeginGroup = true});
          
        }
      

        #endregion

        #region Nested types

        /// <summary>
        /// Exports a data package from the resolved provider. Unlike the other exporters it
        /// overrides the single-object OnClick, so no selection is collected.
        /// </summary>
        public class PackageExport : BaseAppCommand
        {
            #region Constructors

            public PackageExport() : base()
            {
                Name = "btnPackageExport";
                Title = "Package Export";
                Tooltip = "Data Package Export";
                ItemIcon = Common.ImageLib.PackageExport16;
                LargeIcon = Common.ImageLib.PackageExport32;

                UseProjectItem = false;
            }

            #endregion
            #region Functionality

            public override bool OnClick(object sender, object obj)
            {
                // Prefers the provider of the connection bound to this command; only when
                // Connection is null does it fall back to the ActiveConnection of ips.
                var databaseProvider = Connection != null ? Connection.DbProvider : ips.ActiveConnection.DbProvider;

                // With no provider, no dialog is shown and the click returns false.
                if (databaseProvider == null)
                    return false;

                // A null third argument and a PackageExportSettings built fresh on each click go
                // to the dialog. The using block disposes the dialog once the modal ShowDialog
                // returns.
                using (PackageExportDialog packageExportDlg = new PackageExportDialog(
                           ims, databaseProvider, null, new PackageExportSettings()))
                {
                    packageExportDlg.ShowDialog(mainService.MainForm);
                }

                return true;
            }

            #endregion
        }

        /// <summary>
        /// Opens the shared DataExportDialog in Document mode for the clicked items rather than a
        /// ScriptExportDialog.
        /// </summary>
        public class DocumentExport : BaseAppCommand
        {
            #region Constructors

            public DocumentExport() : base()
            {
                Name = "DbDataExport";
                Title = "Document Export";
                Tooltip = "Document Export";
                ItemIcon = Common.ImageLib.ExportData16;
                LargeIcon = Common.ImageLib.ExportData24;

                LocalizedCategory = "Data";

            }

            #endregion
            #region Functionality

            public override bool OnClick(object sender, List<object> items)
            {
                // The same provider resolution as the other sub-commands: the command's own
                // Connection first, then the active one.
                var databaseProvider = Connection != null ? Connection.DbProvider : ips.ActiveConnection.DbProvider;

                DbObjectCollection<DbObject> selected = new DbObjectCollection<DbObject>();
                foreach (var item in items)
                {
                    // The cap is tested before each add, so in freemium mode at most five items
                    // reach the dialog. With eight selected, items one to five are added and the
                    // loop breaks on the sixth. Outside freemium every item is kept.
                    if (selected.Count >= 5 && iapp.IsFreemium)
                        break;

                    // Every item must be a DbObject; the cast throws InvalidCastException
                    // otherwise.
                    selected.Add((DbObject)item);
                }

                // Passes the title, main service, provider, ims and capped selection to the static
                // DataExportDialog.Show. The click reports true whatever happens in the dialog.
                DataExportDialog.Show("Document Export", mainService, databaseProvider, ims, selected,
                    DataExportType.Document);
                return true;
            }

            #endregion
        }

        /// <summary>
        /// Same flow as DocumentExport, but it selects DataExportType.Csv and uses its own title.
        /// </summary>
        public class CsvExport : BaseAppCommand
        {
            #region Constructors

            public CsvExport() : base()
            {
                Name = "CsvExport";
                Title = "Csv Export";
                Tooltip = "Csv Export";
                ItemIcon = Common.ImageLib.Csv16;
                LargeIcon = Common.ImageLib.Csv16;

                LocalizedCategory = "Data";

            }

            #endregion
            #region Functionality

            public override bool OnClick(object sender, List<object> items)
            {
                var databaseProvider = Connection != null ? Connection.DbProvider : ips.ActiveConnection.DbProvider;

                DbObjectCollection<DbObject> selected = new DbObjectCollection<DbObject>();
                foreach (var item in items)
                {
                    if (selected.Count >= 5 && iapp.IsFreemium)
                        break;

                    selected.Add((DbObject)item);
                }

                DataExportDialog.Show("CSv Export", mainService, databaseProvider, ims, selected, DataExportType.Csv);
                return true;

            }

            #endregion
        }
        /// <summary>
        /// Exports the selected objects as a SQL script through ScriptExportDialog; its
        /// FileExtension "sql" is handed to the dialog together with the format.
        /// </summary>
        public class SqlScriptExport : BaseAppCommand
        {
            #region Constructors

            public SqlScriptExport() : base()
            {
                Name = "btnScriptExport";
                Title = "SQL Export";
                Tooltip = "SQL Export";
                LargeIcon = Common.ImageLib.SQLLetter24;
                ItemIcon = Common.ImageLib.SQLLetter16;
                FileExtension = "sql";
            }

            #endregion
            #region Functionality

            /// <summary>
            /// Returns false with no dialog when no provider resolves; otherwise it returns true
            /// after the dialog closes.
            /// </summary>
            public override bool OnClick(object sender, List<object> items)
            {
                var databaseProvider = Connection != null ? Connection.DbProvider : ips.ActiveConnection.DbProvider;

                if (databaseProvider == null)
                    return false;

                DbObjectCollection<DbObject> selected = new DbObjectCollection<DbObject>();
                foreach (var item in items)
                {
                    // Same five-item freemium cap as DocumentExport, checked before each add.
                    if (selected.Count >= 5 && iapp.IsFreemium)
                        break;

                    selected.Add((DbObject)item);
                }

                // Insert scripts are switched off. The format is given twice, in the settings and
                // as the dialog's own argument, and both say Sql here.
                ScriptExportSettings settings = new ScriptExportSettings() { ExportInsertScript = false, ExportFormat = ExportFileFormat.Sql };

                // The dialog gets the capped selection and is disposed by the using block after
                // ShowDialog returns on the main form.
                using (ScriptExportDialog scriptExportDlg = new ScriptExportDialog(
                           ims, databaseProvider, selected, settings, ExportFileFormat.Sql, FileExtension))
                {
                    scriptExportDlg.ShowDialog(mainService.MainForm);
                }

              
                return true;
            }

            #endregion
        }

        /// <summary>
        /// Mirrors SqlScriptExport with ExportFileFormat.Jql and extension "jql". Only a large icon
        /// is set for it.
        /// </summary>
        public class JqlScriptExport : BaseAppCommand
        {
            #region Constructors

            public JqlScriptExport() : base()
            {
                Name = "btnJqlScriptExport";
                Title = "JQL Export";
                Tooltip = "JQL Export";
                LargeIcon = Common.ImageLib.Jql32;
                FileExtension = "jql";
            }

            #endregion
            #region Functionality

            public override bool OnClick(object sender, List<object> items)
            {
                var databaseProvider = Connection != null ? Connection.DbProvider : ips.ActiveConnection.DbProvider;

                if (databaseProvider == null)
                    return false;

                DbObjectCollection<DbObject> selected = new DbObjectCollection<DbObject>();
                foreach (var item in items)
                {
                    if (selected.Count >= 5 && iapp.IsFreemium)
                        break;

                    selected.Add((DbObject)item);
                }

                // The settings and the dialog argument both name Jql, keeping the pair equal as in
                // the SQL exporter.
                ScriptExportSettings settings = new ScriptExportSettings() { ExportInsertScript = false, ExportFormat = ExportFileFormat.Jql };

                using (ScriptExportDialog scriptExportDlg = new ScriptExportDialog(
                           ims, databaseProvider, selected, settings, ExportFileFormat.Jql, FileExtension))
                {
                    scriptExportDlg.ShowDialog(mainService.MainForm);
                }

                return true;
            }

            #endregion
        }

        /// <summary>
        /// Exports data as JSON through the same ScriptExportDialog used by the script exporters.
        /// </summary>
        public class JsonFileExport : BaseAppCommand
        {
            #region Constructors

            public JsonFileExport() : base()
            {
                Name = "btnJsonFIleExport";
                Title = "JSON Export";
                Tooltip = "JSON Export";
                LargeIcon = Common.ImageLib.Json32;
                ItemIcon = Common.ImageLib.json16;
                FileExtension = "json";
            }

            #endregion
            #region Functionality

            public override bool OnClick(object sender, List<object> items)
            {
                var databaseProvider = Connection != null ? Connection.DbProvider : ips.ActiveConnection.DbProvider;

                if (databaseProvider == null)
                    return false;

                DbObjectCollection<DbObject> selected = new DbObjectCollection<DbObject>();
                foreach (var item in items)
                {
                    if (selected.Count >= 5 && iapp.IsFreemium)
                        break;

                    selected.Add((DbObject)item);
                }

                // Here the format is signalled by JsonDataExport = true instead of ExportFormat,
                // while ExportFileFormat.Json still goes to the dialog as its own argument.
                ScriptExportSettings settings = new ScriptExportSettings() { ExportInsertScript = false, JsonDataExport = true };

                using (ScriptExportDialog scriptExportDlg = new ScriptExportDialog(
                           ims, databaseProvider, selected, settings, ExportFileFormat.Json, FileExtension))
                {
                    scriptExportDlg.ShowDialog(mainService.MainForm);
                }

                return true;
            }

            #endregion
        }
        /// <summary>
        /// Exports data as XML through ScriptExportDialog, with extension "xml".
        /// </summary>
        public class XmlFileExport : BaseAppCommand
        {
            #region Constructors

            public XmlFileExport() : base()
            {
                Name = "btnXmlFileExport";
                Title = "XML Export";
                Tooltip = "XML Export";
                LargeIcon = Common.ImageLib.XmlExport32;
                ItemIcon = Common.ImageLib.XMLFile16;
                FileExtension = "xml";
            }

            #endregion
            #region Functionality

            public override bool OnClick(object sender, List<object> items)
            {
                var databaseProvider = Connection != null ? Connection.DbProvider : ips.ActiveConnection.DbProvider;

                if (databaseProvider == null)
                    return false;

                DbObjectCollection<DbObject> selected = new DbObjectCollection<DbObject>();
                foreach (var item in items)
                {
                    if (selected.Count >= 5 && iapp.IsFreemium)
                        break;

                    selected.Add((DbObject)item);
                }

                // As with JSON, a data flag (XmlDataExport) marks the format in the settings, and
                // ExportFileFormat.Xml is passed separately to the dialog.
                ScriptExportSettings settings = new ScriptExportSettings() { ExportInsertScript = false, XmlDataExport = true };

                using (ScriptExportDialog scriptExportDlg = new ScriptExportDialog(
                           ims, databaseProvider, selected, settings, ExportFileFormat.Xml, FileExtension))
                {
                    scriptExportDlg.ShowDialog(mainService.MainForm);
                }

                return true;
            }

            #endregion
        }

        /// <summary>
        /// Exports into an Access database file with extension "accdb". Its icons come from
        /// ImageLibZip resources at sizes 32 and 16 rather than from ImageLib.
        /// </summary>
        public class MsAccessDbFileExport : BaseAppCommand
        {
            #region Constructors

            public MsAccessDbFileExport() : base()
            {
                Name = "MsAccessFileExport";
                Title = "MSAccess Export";
                Tooltip = "MSAccess Export";

                LargeIcon = Common.ImageLibZip.GetResource("MSAccess", 32);
                ItemIcon = Common.ImageLibZip.GetResource("MSAccess", 16);
                FileExtension = "accdb";
            }

            #endregion
            #region Functionality

            public override bool OnClick(object sender, List<object> items)
            {
                var databaseProvider = Connection != null ? Connection.DbProvider : ips.ActiveConnection.DbProvider;

                if (databaseProvider == null)
                    return false;

                DbObjectCollection<DbObject> selected = new DbObjectCollection<DbObject>();
                foreach (var item in items)
                {
                    if (selected.Count >= 5 && iapp.IsFreemium)
                        break;

                    selected.Add((DbObject)item);
                }

                // ExportFileFormat.MsAccess is set in the settings and passed again as the
                // dialog's format argument.
                ScriptExportSettings settings = new ScriptExportSettings() { ExportInsertScript = false, ExportFormat = ExportFileFormat.MsAccess };

                using (ScriptExportDialog scriptExportDlg = new ScriptExportDialog(
                           ims, databaseProvider, selected, settings, ExportFileFormat.MsAccess, FileExtension))
                {
                    scriptExportDlg.ShowDialog(mainService.MainForm);
                }

                return true;
            }

            #endregion
        }

        /// <summary>
        /// Same flow as the Access exporter, targeting ExportFileFormat.SqlLite with extension
        /// "sqlite" and ImageLibZip icons.
        /// </summary>
        public class SqliteDbFileExport : BaseAppCommand
        {
            #region Constructors

            public SqliteDbFileExport() : base()
            {
                Name = "SqliteFileExport";
                Title = "SQLite Export";
                Tooltip = "SQLite Export";
                LargeIcon = Common.ImageLibZip.GetResource("SQLite", 32);
                ItemIcon = Common.ImageLibZip.GetResource("SQLite", 16);
                FileExtension = "sqlite";
            }

            #endregion
            #region Functionality

            public override bool OnClick(object sender, List<object> items)
            {
                var databaseProvider = Connection != null ? Connection.DbProvider : ips.ActiveConnection.DbProvider;

                if (databaseProvider == null)
                    return false;

                DbObjectCollection<DbObject> selected = new DbObjectCollection<DbObject>();
                foreach (var item in items)
                {
                    if (selected.Count >= 5 && iapp.IsFreemium)
                        break;

                    selected.Add((DbObject)item);
                }

                // Format given in both places as SqlLite, matching the argument passed to the
                // dialog below.
                ScriptExportSettings settings = new ScriptExportSettings() { ExportInsertScript = false, ExportFormat = ExportFileFormat.SqlLite };

                using (ScriptExportDialog scriptExportDlg = new ScriptExportDialog(
                           ims, databaseProvider, selected, settings, ExportFileFormat.SqlLite, FileExtension))
                {
                    scriptExportDlg.ShowDialog(mainService.MainForm);
                }

                return true;
            }

            #endregion
        }
        #endregion
    }
}
