/*
 * Defines the connection panels of the file-based and source-based engines, each built on
 * FieldsControl. The constructors only declare fields, and the base class reads them from existing
 * connection strings through their keys and aliases. Where an engine's string is not a plain key
 * list, or its provider depends on the file, the class overrides BuildConnectionString and
 * sometimes ReadConnectionString. The OLE DB panels share one builder that takes the provider and
 * the extended properties from the file's extension. Several panels keep values under a null key,
 * which the generic code skips, so those values are handled only by their own overrides.
 */
using System;
using System.Data.Common;
using System.Data.OleDb;
using System.Data.SQLite;
using System.IO;
using System.Linq;
using Cymevio.Database.Objects.Connection;
using Cymevio.Database.Objects.Connection.Db;
using Cymevio.Database.Provider.Connection;

namespace Cymevio.Database.Provider.Controls.Connection
{
    /// <summary>
    /// A SQLite database file; a file that does not exist yet is created on connect.
    /// </summary>
    public class SQLiteControl : FieldsControl
    {
        public SQLiteControl()
        {
            // Save dialog, because picking a file that does not exist yet is allowed.
            AddFile("Data Source", "Database file:", "SQLite databases (*.db;*.db3;*.sqlite;*.sqlite3)|*.db;*.db3;*.sqlite;*.sqlite3|All files (*.*)|*.*", true, FieldRole.Source, "DataSource", "Source", "Uri");
            AddField("Password", "Password:", FieldKind.Password, FieldRole.Password, string.Empty, "PWD");
            AddCombo("Journal Mode", "Journal mode:", false, "Delete", "Delete", "Truncate", "Persist", "Memory", "Wal", "Off");
            // The default "False" leaves the box unchecked.
            AddField("Read Only", "Read only", FieldKind.Check, FieldRole.None, "False");
        }

        protected override DbConnectionStringBuilder NewBuilder()
        {
            // Version 3 is set on every builder this panel makes, both in BuildConnectionString
            // here and wherever the base class asks for one.
            return new SQLiteConnectionStringBuilder { Version = 3 };
        }

        protected override string BuildConnectionString(bool forListing)
        {
            // The string is written key by key from the named fields rather than from the field
            // loop, so the indexer lookups here depend on the keys given in the constructor.
            var builder = (SQLiteConnectionStringBuilder)NewBuilder();
            builder.DataSource = this["Data Source"].Value;
            // An empty password is left out of the string altogether.
            if (this["Password"].Value.Length > 0)
                builder.Password = this["Password"].Value;
            // The journal mode is always written, since its fixed list always holds a selection.
            builder["Journal Mode"] = this["Journal Mode"].Value;
            // Read only is written only when checked, so an unchecked box leaves the client's
            // default.
            if (this["Read Only"].Checked)
                builder.ReadOnly = true;
            return builder.ConnectionString;
        }
    }

    /// <summary>
    /// A file opened through an OLE DB provider (Access, Excel, dBASE, FoxPro): the provider and
    /// its extended properties follow from the file's extension.
    /// </summary>
    public abstract class OleDbFileControl : FieldsControl
    {
        /// <summary>
        /// A folder source gets a folder dialog; otherwise it gets an open-file dialog, so the file
        /// has to exist.
        /// </summary>
        protected OleDbFileControl(string label, string filter, bool folder, bool withPassword)
        {
            if (folder)
                AddFolder("Data Source", label, FieldRole.Source, "Source", "DataSource");
            else
                AddFile("Data Source", label, filter, false, FieldRole.Source, "Source", "DataSource");
            if (withPassword)
                AddField("Jet OLEDB:Database Password", "Password:", FieldKind.Password, FieldRole.Password, string.Empty, "Password", "PWD");
        }

        /// <summary>
        /// The OLE DB provider for the file.
        /// </summary>
        protected abstract string OleDbProvider(string source);

        /// <summary>
        /// The provider's extended properties for the file; empty for none.
        /// </summary>
        protected virtual string ExtendedProperties(string source)
        {
            return string.Empty;
        }

        protected override string BuildConnectionString(bool forListing)
        {
            var source = this["Data Source"].Value;
            // The provider and the extended properties are both derived from the current source,
            // so changing the file changes them on the next build.
            var builder = new OleDbConnectionStringBuilder { Provider = OleDbProvider(source), DataSource = source };
            var extended = ExtendedProperties(source);
            if (extended.Length > 0)
                builder["Extended Properties"] = extended;
            // Every other field with a key and a non-empty value is added, such as the Jet
            // password; null-key fields and check boxes are skipped, since their values already
            // went into the extended properties.
            foreach (var field in Fields.Where(f => f.Key != null && f.Key != "Data Source" && f.Value.Length > 0 && f.Kind != FieldKind.Check))
                builder[field.Key] = field.Value;
            return builder.ConnectionString;
        }

        protected static string Extension(string source)
        {
            // Lowercase with the dot, and empty for a null or extension-less source: "Book.XLSX"
            // gives ".xlsx".
            return Path.GetExtension(source ?? string.Empty).ToLowerInvariant();
        }
    }

    /// <summary>
    /// A Microsoft Access database (.mdb with Jet, .accdb with ACE).
    /// </summary>
    public class MSAccessControl : OleDbFileControl
    {
        public MSAccessControl() : base("Database file:", "Access databases (*.accdb;*.mdb)|*.accdb;*.mdb|All files (*.*)|*.*", false, true)
        {
        }

        protected override string OleDbProvider(string source)
        {
            // A 32-bit process opens .mdb with Jet; .accdb, or any file in a 64-bit process, goes
            // to ACE.
            return Extension(source) == ".mdb" && !Environment.Is64BitProcess ? "Microsoft.Jet.OLEDB.4.0" : "Microsoft.ACE.OLEDB.12.0";
        }
    }

    /// <summary>
    /// A Microsoft Excel workbook; each sheet is a table.
    /// </summary>
    public class MSExcelControl : OleDbFileControl
    {
        public MSExcelControl() : base("Workbook:", "Excel workbooks (*.xlsx;*.xlsm;*.xlsb;*.xls)|*.xlsx;*.xlsm;*.xlsb;*.xls|All files (*.*)|*.*", false, false)
        {
            // Both options have null keys, so they stay out of the key list and only shape the
            // extended properties; their order here is the order that ExtendedProperties and
            // ReadConnectionString index by.
            AddField(null, "First row holds the column names", FieldKind.Check, FieldRole.None, "True");
            AddField(null, "Read mixed columns as text (IMEX=1)", FieldKind.Check, FieldRole.None, "True");
        }

        protected override string OleDbProvider(string source)
        {
            // Only a .xls file in a 32-bit process uses Jet; every other case uses ACE.
            return Extension(source) == ".xls" && !Environment.Is64BitProcess ? "Microsoft.Jet.OLEDB.4.0" : "Microsoft.ACE.OLEDB.12.0";
        }

        protected override string ExtendedProperties(string source)
        {
            string version;
            switch (Extension(source))
            {
                case ".xls": version = "Excel 8.0"; break;
                case ".xlsm": version = "Excel 12.0 Macro"; break;
                case ".xlsb": version = "Excel 12.0"; break;
                // Any extension other than .xls, .xlsm and .xlsb, including .xlsx or none, is
                // treated as an XML workbook.
                default: version = "Excel 12.0 Xml"; break;
            }
            var checks = Fields.Where(f => f.Kind == FieldKind.Check).ToList();
            // Index 0 is the header option and index 1 is IMEX: "a.xlsx" with both boxes checked
            // gives "Excel 12.0 Xml;HDR=YES;IMEX=1", and with both unchecked gives "Excel 12.0
            // Xml;HDR=NO".
            return version + ";HDR=" + (checks[0].Checked ? "YES" : "NO") + (checks[1].Checked ? ";IMEX=1" : string.Empty);
        }

        protected override void ReadConnectionString(string connString)
        {
            base.ReadConnectionString(connString);
            var checks = Fields.Where(f => f.Kind == FieldKind.Check).ToList();
            // Upper-casing and dropping spaces lets "hdr = no" match as well; the options are
            // found by searching the whole string, without parsing the extended properties.
            var upper = (connString ?? string.Empty).ToUpperInvariant().Replace(" ", string.Empty);
            // The header box defaults to checked unless HDR=NO is present, and IMEX is checked
            // only when IMEX=1 is present.
            checks[0].Value = upper.Contains("HDR=NO") ? "False" : "True";
            checks[1].Value = upper.Contains("IMEX=1") ? "True" : "False";
        }
    }

    /// <summary>
    /// The dBASE files (.dbf) of a folder, through the Jet dBASE ISAM.
    /// </summary>
    public class dBaseControl : OleDbFileControl
    {
        public dBaseControl() : base("Folder of the .dbf files:", null, true, false)
        {
            // The version combo has a null key and is the last field, which is how
            // ExtendedProperties and ReadConnectionString find it.
            AddCombo(null, "dBASE version:", false, "dBASE IV", "dBASE III", "dBASE IV", "dBASE 5.0");
        }

        protected override string OleDbProvider(string source)
        {
            // Chosen by process bitness alone, since the source is a folder and has no extension
            // to go by.
            return Environment.Is64BitProcess ? "Microsoft.ACE.OLEDB.12.0" : "Microsoft.Jet.OLEDB.4.0";
        }

        protected override string ExtendedProperties(string source)
        {
            // The selected version text, such as "dBASE IV", is used as the whole extended
            // properties value.
            return Fields.Last().Value;
        }

        protected override void ReadConnectionString(string connString)
        {
            base.ReadConnectionString(connString);
            var builder = new DbConnectionStringBuilder();
            try
            {
                builder.ConnectionString = connString;
                // The version is restored from Extended Properties; the fixed list selects it only
                // if it matches an item, and otherwise keeps the current selection.
                if (builder.TryGetValue("Extended Properties", out var ext) && ext != null)
                    Fields.Last().Value = ext.ToString();
            }
            catch (ArgumentException)
            {
            }
        }
    }

    /// <summary>
    /// A Visual FoxPro database (.dbc) or a folder of free tables, through the VFP OLE DB provider.
    /// </summary>
    public class FoxProControl : OleDbFileControl
    {
        public FoxProControl() : base("Database (.dbc) or folder:", null, false, false)
        {
            var source = this["Data Source"];
            // Switching to Text after the editor exists keeps its browse button (Browse opens a
            // file dialog for Text), while the base validation no longer requires a file, so a
            // folder is accepted too.
            source.Kind = FieldKind.Text;
            // Read by Browse when the button is clicked, so setting it after creation still
            // changes the dialog.
            source.Filter = "FoxPro databases (*.dbc)|*.dbc|All files (*.*)|*.*";
        }

        protected override string OleDbProvider(string source)
        {
            return "VFPOLEDB.1";
        }

        public override bool ValidateConnection()
        {
            // The source may be a database file or a folder; a relative value is resolved against
            // the project folder before either is checked.
            var source = ResolvePath(this["Data Source"].Value);
            if (!System.IO.File.Exists(source) && !Directory.Exists(source))
            {
                ShowErroDialog("The database or folder " + source + " does not exist.");
                return false;
            }
            return base.ValidateConnection();
        }
    }

    /// <summary>
    /// A data file read through the OLE DB text and Excel ISAMs (read only).
    /// </summary>
    public class FileControl : OleDbFileControl
    {
        public FileControl() : base("Data file:", "Data files (*.xlsx;*.xls;*.csv;*.txt)|*.xlsx;*.xls;*.csv;*.txt|All files (*.*)|*.*", false, false)
        {
        }

        protected override string OleDbProvider(string source)
        {
            return "Microsoft.ACE.OLEDB.12.0";
        }

        protected override string BuildConnectionString(bool forListing)
        {
            var source = this["Data Source"].Value;
            var ext = Extension(source);
            // For a .csv or .txt file the folder goes in as Data Source; other files go through
            // the Excel path of the base builder.
            if (ext == ".csv" || ext == ".txt")
            {
                // The text ISAM opens the folder; each file in it is a table.
                var builder = new OleDbConnectionStringBuilder { Provider = OleDbProvider(source), DataSource = Path.GetDirectoryName(source) };
                builder["Extended Properties"] = "text;HDR=YES;FMT=Delimited";
                return builder.ConnectionString;
            }
            return base.BuildConnectionString(forListing);
        }

        protected override string ExtendedProperties(string source)
        {
            // Header row always on: .xls gives "Excel 8.0;HDR=YES" and any other extension gives
            // "Excel 12.0 Xml;HDR=YES".
            return Extension(source) == ".xls" ? "Excel 8.0;HDR=YES" : "Excel 12.0 Xml;HDR=YES";
        }
    }

    /// <summary>
    /// A delimited text file (Source, Encoding, HasHeaders, Delimiter, Quote).
    /// </summary>
    public class CSVControl : FieldsControl
    {
        public CSVControl()
        {
            AddFile("Source", "CSV file:", "CSV files (*.csv;*.txt;*.tsv)|*.csv;*.txt;*.tsv|All files (*.*)|*.*", false, FieldRole.Source, "Data Source", "File");
            AddCombo("Delimiter", "Delimiter:", true, ",", ",", ";", "\\t", "|");
            AddCombo("Quote", "Quote:", true, "\"", "\"", "'");
            AddCombo("Encoding", "Encoding:", true, "utf-8", "utf-8", "utf-16", "iso-8859-1", "windows-1252", "us-ascii");
            AddField("HasHeaders", "First row holds the column names", FieldKind.Check, FieldRole.None, "True");
        }

        protected override string BuildConnectionString(bool forListing)
        {
            var builder = new Cymevio.Database.Base.Definition.CsvConnectionStringBuilder();
            // Every field is written, empty ones too, with the header option as a boolean, so each
            // key is always present in the result.
            foreach (var field in Fields)
                builder[field.Key] = field.Kind == FieldKind.Check ? (object)field.Checked : field.Value;
            return builder.ConnectionString;
        }
    }

    /// <summary>
    /// A data source reached through a data client: a file, folder or URL (Source=...), with an
    /// optional account (XML, JSON, objects, file systems, logs).
    /// </summary>
    public class SourceFieldsControl : FieldsControl
    {
        public SourceFieldsControl(string label, string filter, FieldKind kind, bool withAccount)
        {
            // Folder kind gives a folder dialog and Text kind a plain box for paths or addresses;
            // any other kind gives a file dialog, which is a save dialog only for SaveFile.
            var source = kind == FieldKind.Folder
                ? AddFolder("Source", label, FieldRole.Source, "Data Source", "Url")
                : kind == FieldKind.Text
                    ? AddField("Source", label, FieldKind.Text, FieldRole.Source, string.Empty, "Data Source", "Url")
                    : AddFile("Source", label, filter, kind == FieldKind.SaveFile, FieldRole.Source, "Data Source", "File");
            // Needed for the Text branch, since only AddFile and AddFolder mark a field as
            // required.
            source.Required = true;
            if (withAccount)
            {
                AddField("Username", "Username:", FieldKind.Text, FieldRole.User, string.Empty, "User Id", "User");
                AddField("Password", "Password:", FieldKind.Password, FieldRole.Password, string.Empty, "PWD");
            }
        }

    }

    /// <summary>
    /// An XML data file, optionally with its schema file.
    /// </summary>
    public class XmlControl : FieldsControl
    {
        public XmlControl()
        {
            AddFile("Source", "XML file:", "XML files (*.xml)|*.xml|All files (*.*)|*.*", true, FieldRole.Source, "Data Source");
            // Optional, and picked through a save dialog, so a schema file that does not exist yet
            // can be named.
            AddFile("SchemaSource", "Schema file (optional):", "XML schemas (*.xsd)|*.xsd|All files (*.*)|*.*", true, FieldRole.None).Required = false;
            AddField("WriteSchema", "Write the schema with the data", FieldKind.Check, FieldRole.None, "True");
            AddField("WriteSchemaToSeparateFile", "Write the schema to its own file", FieldKind.Check, FieldRole.None, "False");
        }

        protected override DbConnectionString NewConnectionString()
        {
            // SetConnectionString initialises this type from the text BuildConnectionString makes,
            // so the two must agree on the format.
            return new XmlConnectionInfo();
        }

        protected override string BuildConnectionString(bool forListing)
        {
            var info = new XmlConnectionInfo
            {
                Source = this["Source"].Value,
                SchemaSource = this["SchemaSource"].Value,
                WriteSchema = this["WriteSchema"].Checked,
                WriteSchemaToSeparateFile = this["WriteSchemaToSeparateFile"].Checked
            };
            return info.ToString();
        }
    }

    /// <summary>
    /// JSON read from a file or an HTTP address.
    /// </summary>
    public class JsonHttpControl : SourceFieldsControl
    {
        public JsonHttpControl() : base("JSON file or URL:", null, FieldKind.Text, true)
        {
        }

        public override bool ValidateConnection()
        {
            var source = this["Source"].Value;
            // A value that parses as an absolute non-file address skips the existence check; a
            // relative name or a file address has to exist, resolved against the project folder.
            if (!Uri.TryCreate(source, UriKind.Absolute, out var uri) || uri.IsFile)
            {
                if (!System.IO.File.Exists(ResolvePath(source)))
                {
                    ShowErroDialog("The file " + source + " does not exist.");
                    return false;
                }
            }
            return base.ValidateConnection();
        }

        protected override string BuildConnectionString(bool forListing)
        {
            // The source and account are carried in an XmlConnectionInfo, so the string has that
            // type's format.
            var info = new XmlConnectionInfo { Source = this["Source"].Value, Username = this["Username"].Value, Password = this["Password"].Value };
            return info.ToString();
        }
    }

    /// <summary>
    /// An EffiProz database file.
    /// </summary>
    public class EfzControl : FieldsControl
    {
        public EfzControl()
        {
            // The database file is written under "Initial Catalog", while "Data Source" and
            // "Source" in older strings are still read into it.
            AddFile("Initial Catalog", "Database file:", "EffiProz databases (*.efz;*.script)|*.efz;*.script|All files (*.*)|*.*", true, FieldRole.Source, "Data Source", "Source");
            AddCombo("Connection Type", "Connection type:", false, "File", "File", "Memory");
            // The user defaults to "sa".
            AddField("User", "Username:", FieldKind.Text, FieldRole.User, "sa", "User Id", "Username");
            AddField("Password", "Password:", FieldKind.Password, FieldRole.Password, string.Empty);
        }
    }

    /// <summary>
    /// A SQL Server Compact database (.sdf).
    /// </summary>
    public class SqlCEControl : FileFieldsControl
    {
        public SqlCEControl() : base("Data Source", "Database file:", "SQL Server Compact databases (*.sdf)|*.sdf|All files (*.*)|*.*", true, true)
        {
        }
    }

    /// <summary>
    /// A shape file (.shp with its .dbf attributes).
    /// </summary>
    public class ShapeFileControl : SourceFieldsControl
    {
        public ShapeFileControl() : base("Shape file:", "Shape files (*.shp)|*.shp|All files (*.*)|*.*", FieldKind.OpenFile, false)
        {
        }
    }

    /// <summary>
    /// An AutoCAD drawing's data (DWG/DXF).
    /// </summary>
    public class AutoCADPDControl : SourceFieldsControl
    {
        public AutoCADPDControl() : base("Drawing:", "AutoCAD drawings (*.dwg;*.dxf)|*.dwg;*.dxf|All files (*.*)|*.*", FieldKind.OpenFile, false)
        {
        }
    }

    /// <summary>
    /// An Esri file geodatabase (a .gdb folder).
    /// </summary>
    public class EsriFileGDBControl : SourceFieldsControl
    {
        public EsriFileGDBControl() : base("File geodatabase (.gdb folder):", null, FieldKind.Folder, false)
        {
        }
    }

    /// <summary>
    /// An Esri geodatabase through the Esri OLE DB provider.
    /// </summary>
    public class EsriOleDBControl : OleDbFileControl
    {
        public EsriOleDBControl() : base("Geodatabase:", "Personal geodatabases (*.mdb)|*.mdb|All files (*.*)|*.*", false, false)
        {
            // A Text kind accepts either an .mdb file or a .gdb folder, and the base validation no
            // longer requires a file to exist.
            var source = this["Data Source"];
            source.Kind = FieldKind.Text;
        }

        protected override string OleDbProvider(string source)
        {
            return "ESRI.GeoDB.OLEDB.1";
        }

        protected override string ExtendedProperties(string source)
        {
            // Only an existing directory whose name ends in .gdb is opened as a file geodatabase;
            // any other source, even a missing .gdb folder, is opened as a personal geodatabase.
            return Directory.Exists(source) && source.EndsWith(".gdb", StringComparison.OrdinalIgnoreCase)
                ? "WorkspaceType=esriDataSourcesGDB.FileGDBWorkspaceFactory.1;Geometry=WKB"
                : "WorkspaceType=esriDataSourcesGDB.AccessWorkspaceFactory.1;Geometry=WKB";
        }
    }

    /// <summary>
    /// The files of a folder as a database.
    /// </summary>
    public class FileSystemControl : SourceFieldsControl
    {
        public FileSystemControl() : base("Folder:", null, FieldKind.Folder, false)
        {
            // The folder field is the source, and the database name travels in its own key.
            AddField("Database", "Database name:", FieldKind.Text, FieldRole.Database, string.Empty);
        }
    }

    /// <summary>
    /// Log files (a file or a folder of them) read as tables.
    /// </summary>
    public class LogControl : SourceFieldsControl
    {
        public LogControl() : base("Log file or folder:", null, FieldKind.Text, false)
        {
            AddCombo("Format", "Format:", true, "Auto", "Auto", "W3C", "IIS", "Apache", "Syslog", "Csv", "Text");
        }

        public override bool ValidateConnection()
        {
            var source = ResolvePath(this["Source"].Value);
            // An empty source passes this check and is then reported by the base Required test,
            // while a non-empty one must be an existing file or folder.
            if (source.Length > 0 && !System.IO.File.Exists(source) && !Directory.Exists(source))
            {
                ShowErroDialog("The file or folder " + source + " does not exist.");
                return false;
            }
            return base.ValidateConnection();
        }
    }

    /// <summary>
    /// .NET objects: an assembly (or a data set file) whose types or tables are read.
    /// </summary>
    public class ObjectConnectionControl : SourceFieldsControl
    {
        public ObjectConnectionControl() : base("Assembly or data file:", "Assemblies and data sets (*.dll;*.exe;*.xml;*.json)|*.dll;*.exe;*.xml;*.json|All files (*.*)|*.*", FieldKind.OpenFile, false)
        {
            AddField("Database", "Type or data set name:", FieldKind.Text, FieldRole.Database, string.Empty);
        }
    }

    /// <summary>
    /// LINQ queries over an assembly's types or a file (LinqToXConnectionString).
    /// </summary>
    public class LinqProviderCtrl : SourceFieldsControl
    {
        public LinqProviderCtrl() : base("Assembly or file:", "Assemblies (*.dll;*.exe)|*.dll;*.exe|All files (*.*)|*.*", FieldKind.OpenFile, false)
        {
            AddField("Database", "Context type:", FieldKind.Text, FieldRole.Database, string.Empty);
            // The last field, with a null key, holds the references one per line;
            // ReadConnectionString and BuildConnectionString both reach it through Fields.Last().
            AddField(null, "Further references (one a line):", FieldKind.Multiline, FieldRole.None, string.Empty);
        }

        protected override DbConnectionString NewConnectionString()
        {
            return new LinqToXConnectionString();
        }

        protected override void ReadConnectionString(string connString)
        {
            base.ReadConnectionString(connString);
            // The references are parsed by LinqToXConnectionString itself, not by the key list,
            // and are shown one per line.
            Fields.Last().Value = string.Join(Environment.NewLine, new LinqToXConnectionString(connString).References);
        }

        protected override string BuildConnectionString(bool forListing)
        {
            var cs = new LinqToXConnectionString
            {
                Source = this["Source"].Value,
                Database = this["Database"].Value,
                References = Fields.Last().Value.Split(new[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries).Select(r => r.Trim()).Where(r => r.Length > 0).ToList()
            };
            return cs.ToString();
        }
    }

    /// <summary>
    /// An IBM Notes (Domino) database: the server and the .nsf file.
    /// </summary>
    public class IBMNotesControl : FieldsControl
    {
        public IBMNotesControl()
        {
            AddField("Server", "Server (empty for local):", FieldKind.Text, FieldRole.Host, string.Empty);
            AddFile("Database", "Database (.nsf):", "Notes databases (*.nsf)|*.nsf|All files (*.*)|*.*", false, FieldRole.Database);
            // Set to Text after the editor exists, so the .nsf path is not checked on disk (a
            // server database need not be local), while Required stays on from AddFile.
            this["Database"].Kind = FieldKind.Text;
            AddField("Password", "Password:", FieldKind.Password, FieldRole.Password, string.Empty);
        }
    }

    /// <summary>
    /// Several connections of the project queried together: their names, one a line.
    /// </summary>
    public class CompositeControl : FieldsControl
    {
        public CompositeControl()
        {
            // The only field, so Fields[0] is this box; its null key keeps the generic reading and
            // writing away from it.
            AddField(null, "Connections (one a line):", FieldKind.Multiline, FieldRole.None, string.Empty).Required = true;
        }

        protected override void ReadConnectionString(string connString)
        {
            var builder = new DbConnectionStringBuilder();
            try
            {
                builder.ConnectionString = connString;
            }
            catch (ArgumentException)
            {
                // An unparsable string leaves the box as it was.
                return;
            }
            if (builder.TryGetValue("Connections", out var value) && value != null)
                Fields[0].Value = string.Join(Environment.NewLine, value.ToString().Split('|'));
        }

        protected override string BuildConnectionString(bool forListing)
        {
            // Lines are trimmed and blank ones dropped before joining, so the lines "Sales" and "
            // HR " are stored as Connections=Sales|HR.
            var names = Fields[0].Value.Split(new[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries).Select(n => n.Trim()).Where(n => n.Length > 0);
            var builder = new DbConnectionStringBuilder();
            builder["Connections"] = string.Join("|", names);
            return builder.ConnectionString;
        }
    }
}
