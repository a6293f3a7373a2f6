/*
 * Defines a paid module, exported to MEF as an IModule, that needs a connection and gathers all
 * the table data export and import commands into ribbon groups. The constructor sets the display
 * metadata. It then builds each command with this module as its parent and adds it to Commands in
 * the order the items will appear. All exports share the Export bar and menu. Imports go to the
 * Import menu, split between a File bar for file formats and a Datasource bar for reading from
 * another connection. BeginGroup true starts a new visual group before that item.
 */
using Cymevio.Business.Framework;
using Cymevio.Common;
using Cymevio.Database.Main.Commands;
using System.ComponentModel.Composition;
using Cymevio.Common.Framework;


namespace Cymevio.Database.Main
{
    [Export(typeof(IModule))]
    public class DataExportImportModule : BaseModule
    {
        public DataExportImportModule()
        {
            // A paid module that needs a connection, so it is offered only under both of those
            // conditions.
            IsFree = false;
            RibbonMenuName = "Export&Import";
            RibbonBarName = "ExportImport";
            Name = "DataExportImportModule";
            Title = "Data Export-Import";
            Tooltip = "Data Export-Import";
            Priority = 530;
            ConnectionRequired = true;
            // The module gets no toolbar or menu bar entry of its own. Only its commands are added
            // to both bars.
            AddToToolBar = false;
            AddToMenuBar = false;

            AddCommandsToolBar = true;
            AddCommandsToMenuBar = true;

            ModuleName = "ExportImport";
            CanAddMore = true;

            // The document export opens the Export group.
            var export = new DbTableDataExport.DocumentExport
            {
                ParentModule = this,
                BeginGroup = true,
                RibbonBarName = "Export",
                RibbonMenuName = "Export"
            };
            Commands.Add(export);

            // CSV export starts its own group, separate from the document export.
            var csvexpot = new DbTableDataExport.CsvExport
            {
                ParentModule = this,
                BeginGroup = true,
                RibbonBarName = "Export",
                RibbonMenuName = "Export"
            };
            Commands.Add(csvexpot);

            // The SQL and JQL script exports follow CSV in the same group, because BeginGroup is
            // false.
            var scriptsqlExport = new DbTableDataExport.SqlScriptExport
            {
                ParentModule = this,
                BeginGroup = false,
                RibbonBarName = "Export",
                RibbonMenuName = "Export"
            };
            Commands.Add(scriptsqlExport);

            var jqlExport = new DbTableDataExport.JqlScriptExport
            {
                ParentModule = this,
                BeginGroup = false,
                RibbonBarName = "Export",
                RibbonMenuName = "Export"
            };
            Commands.Add(jqlExport);

            // JSON begins a new group of structured file formats, and XML follows it.
            var jsonExport = new DbTableDataExport.JsonFileExport
            {
                ParentModule = this,
                BeginGroup = true,
                RibbonBarName = "Export",
                RibbonMenuName = "Export"
            };
            Commands.Add(jsonExport);

            var xmlExport = new DbTableDataExport.XmlFileExport
            {
                ParentModule = this,
                BeginGroup = false,
                RibbonBarName = "Export",
                RibbonMenuName = "Export"
            };
            Commands.Add(xmlExport);

            // Access opens the group of database-file exports. SQLite and package export join it
            // without separators.
            var accessExport = new DbTableDataExport.MsAccessDbFileExport
            {
                ParentModule = this,
                BeginGroup = true,
                RibbonBarName = "Export",
                RibbonMenuName = "Export"
            };
            Commands.Add(accessExport);

            var sqliteExport = new DbTableDataExport.SqliteDbFileExport
            {
                ParentModule = this,
                BeginGroup = false,
                RibbonBarName = "Export",
                RibbonMenuName = "Export"
            };
            Commands.Add(sqliteExport);

            var packageExport = new DbTableDataExport.PackageExport
            {
                ParentModule = this,
                BeginGroup = false,
                RibbonBarName = "Export",
                RibbonMenuName = "Export"
            };
            Commands.Add(packageExport);

            // None of the import commands start a group. The file imports sit on the File bar
            // under Import in this order: SQL, JQL, XML, JSON, CSV, package.
            var sqlFileImport = new DbTableDataImport.SqlScriptImport
            {
                ParentModule = this,
                BeginGroup = false,
                RibbonBarName = "File",
                RibbonMenuName = "Import"
            };
            Commands.Add(sqlFileImport);

            var jqlFileImport = new DbTableDataImport.JqlScriptImport
            {
                ParentModule = this,
                BeginGroup = false,
                RibbonBarName = "File",
                RibbonMenuName = "Import"
            };
            Commands.Add(jqlFileImport);

            var xmlFileImport = new DbTableDataImport.XmlImport
            {
                ParentModule = this,
                BeginGroup = false,
                RibbonBarName = "File",
                RibbonMenuName = "Import"
            };
            Commands.Add(xmlFileImport);


            var jsonFileImport = new DbTableDataImport.JsonImport
            {
                ParentModule = this,
                BeginGroup = false,
                RibbonBarName = "File",
                RibbonMenuName = "Import"
            };
            Commands.Add(jsonFileImport);

            var csvFileImport = new DbTableDataImport.CsvImport
            {
                ParentModule = this,
                BeginGroup = false,
                RibbonBarName = "File",
                RibbonMenuName = "Import"
            };
            Commands.Add(csvFileImport);

            var packageFileImport = new DbTableDataImport.PackageImport
            {
                ParentModule = this,
                BeginGroup = false,
                RibbonBarName = "File",
                RibbonMenuName = "Import"
            };
            Commands.Add(packageFileImport);

            // Importing from another connection has its own Datasource bar, but shares the Import
            // menu with the file imports.
            var serverImport = new DbTableDataImport.DataImportFromConn
            {
                ParentModule = this,
                BeginGroup = false,
                RibbonBarName = "Datasource",
                RibbonMenuName = "Import"
            };
            Commands.Add(serverImport);
        }
    }
}
