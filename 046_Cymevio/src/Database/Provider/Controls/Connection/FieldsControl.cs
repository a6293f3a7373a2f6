/*
 * Builds connection panels out of declared fields and maps them to and from connection strings. A
 * subclass constructor calls the Add methods, and each call creates the field's editor and appends
 * it to one scrolling "General" page. EditData fills the editors by matching keys and aliases in
 * the incoming string. SetConnectionString writes the editors back through a builder and copies
 * the values of fields that have a role into the connection string object. ValidateConnection
 * checks required, path and number fields before that object is used. An optional SSH page takes
 * part in all three steps only when AddSshPage has been called.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Cymevio.Database.Objects.Connection;

namespace Cymevio.Database.Provider.Controls.Connection
{
    /// <summary>
    /// What a field of a connection panel stands for in the connection string object.
    /// </summary>
    public enum FieldRole
    {
        /// <summary>
        /// None marks a field that goes only into the key list; every other role is also copied
        /// onto the matching property of the connection string object in SetConnectionString.
        /// </summary>
        None,
        Host,
        Port,
        Database,
        User,
        Password,
        Source,
        Folder,
        CharacterSet
    }

    /// <summary>
    /// Combo is a fixed drop-down list and EditCombo lets the user type freely. OpenFile, SaveFile
    /// and Folder get a browse button, and Check is a check box that carries its own label.
    /// </summary>
    public enum FieldKind
    {
        Text,
        Password,
        Number,
        OpenFile,
        SaveFile,
        Folder,
        Combo,
        EditCombo,
        Check,
        Multiline
    }

    /// <summary>
    /// A field of a connection panel: the key it is written under (and the other names it may
    /// have been written under), its label, its editor and its role.
    /// </summary>
    public class ConnectionField
    {
        /// <summary>
        /// A null Key keeps the field out of the generic key-list reading and writing, so
        /// subclasses that use null keys read and write those values themselves.
        /// </summary>
        public string Key;
        /// <summary>
        /// Aliases are only looked up when reading; writing always uses Key.
        /// </summary>
        public string[] Aliases = new string[0];
        public string Label;
        public FieldKind Kind;
        public FieldRole Role;
        public string Default = string.Empty;
        public string Filter = "All files (*.*)|*.*";
        public string[] Items = new string[0];
        public bool Required;
        /// <summary>
        /// When true the key is written even with an empty value; otherwise an empty value leaves
        /// the key out.
        /// </summary>
        public bool WriteEmpty;
        /// <summary>
        /// Assigned by CreateEditor, so Value and Checked can only be used after the field has been
        /// added to a panel.
        /// </summary>
        public Control Editor;

        public string Value
        {
            get
            {
                // A check box reads as the literal "True" or "False", which BuildConnectionString
                // and the Required check both rely on.
                if (Editor is CheckBox cb)
                    return cb.Checked ? "True" : "False";
                // Text editors are trimmed, so a value of only spaces counts as empty for Required
                // and for the Length checks.
                return Editor.Text.Trim();
            }
            set
            {
                // A null value is treated as an empty string, so clearing a field never throws.
                value = value ?? string.Empty;
                // "True", "1" and "yes" in any casing check the box; any other text, including
                // "False" or empty, unchecks it.
                if (Editor is CheckBox cb)
                    cb.Checked = value.Equals("true", StringComparison.OrdinalIgnoreCase) || value == "1" || value.Equals("yes", StringComparison.OrdinalIgnoreCase);
                else if (Editor is ComboBox combo && combo.DropDownStyle == ComboBoxStyle.DropDownList)
                {
                    // For a fixed list a value that is not one of the items is ignored and the
                    // previous selection stays, so an unknown value read from a string falls back
                    // to the default.
                    int i = combo.FindStringExact(value);
                    if (i >= 0)
                        combo.SelectedIndex = i;
                }
                else
                    Editor.Text = value;
            }
        }

        /// <summary>
        /// False for any field whose editor is not a check box.
        /// </summary>
        public bool Checked => Editor is CheckBox cb && cb.Checked;
    }

    /// <summary>
    /// A connection panel built from a list of fields: each field is read from the connection
    /// string under its key (or one of its aliases) and written back under its key. Engines give
    /// their fields in the constructor and, where their client has one, the client's connection
    /// string builder (NewBuilder); the few engines whose connection string is not a key list
    /// override ReadConnectionString and BuildConnectionString.
    /// </summary>
    public class FieldsControl : BaseControl
    {
        /// <summary>
        /// Order of this list is display order and also the order in which SetConnectionString
        /// applies roles and ValidateConnection reports the first problem.
        /// </summary>
        private readonly List<ConnectionField> fields = new List<ConnectionField>();
        private readonly TabControl tabs = new TabControl();
        private readonly TabPage generalPage = new TabPage("General");
        private readonly Panel fieldPanel = new Panel();
        /// <summary>
        /// Vertical position of the next row; CreateEditor advances it, so fields appear in the
        /// order they are added.
        /// </summary>
        private int nextTop = 12;
        /// <summary>
        /// Stays null unless AddSshPage is called; the null test is how every method decides
        /// whether SSH takes part.
        /// </summary>
        private SSHConnectionControl ssh;

        public FieldsControl()
        {
            fieldPanel.Dock = DockStyle.Fill;
            fieldPanel.AutoScroll = true;
            generalPage.Controls.Add(fieldPanel);
            generalPage.UseVisualStyleBackColor = true;
            tabs.Dock = DockStyle.Fill;
            tabs.TabPages.Add(generalPage);
            Controls.Add(tabs);
        }

        /// <summary>
        /// The fields in the order they are shown.
        /// </summary>
        public IList<ConnectionField> Fields => fields;

        /// <summary>
        /// Case-insensitive match on Key only, not on aliases; gives null when no field has that
        /// key, and the first match when two share it.
        /// </summary>
        public ConnectionField this[string key] => fields.FirstOrDefault(f => string.Equals(f.Key, key, StringComparison.OrdinalIgnoreCase));

        /// <summary>
        /// First field with the role; when several share a role only this one is used here.
        /// </summary>
        public ConnectionField FieldOf(FieldRole role) => fields.FirstOrDefault(f => f.Role == role);

        /// <summary>
        /// The engine whose catalogue lists the databases (the button beside the database field);
        /// none for engines whose database is a file or fixed.
        /// </summary>
        protected ProviderType? DatabaseListProvider { get; set; }

        /// <summary>
        /// Adds a field; the editor is created here.
        /// </summary>
        protected ConnectionField AddField(string key, string label, FieldKind kind = FieldKind.Text, FieldRole role = FieldRole.None, string dflt = "", params string[] aliases)
        {
            // The editor has to exist before Value is set, because the setter writes straight into
            // it.
            var field = new ConnectionField { Key = key, Label = label, Kind = kind, Role = role, Default = dflt ?? string.Empty, Aliases = aliases ?? new string[0] };
            fields.Add(field);
            CreateEditor(field);
            // Setting the default through Value makes a check default of "True" check the box and
            // selects a list default only if it is among the items.
            field.Value = field.Default;
            return field;
        }

        protected ConnectionField AddCombo(string key, string label, bool editable, string dflt, params string[] items)
        {
            // Combos get no role and no aliases, so they are read and written under their key
            // only.
            var field = new ConnectionField { Key = key, Label = label, Kind = editable ? FieldKind.EditCombo : FieldKind.Combo, Default = dflt ?? string.Empty, Items = items };
            fields.Add(field);
            CreateEditor(field);
            field.Value = field.Default;
            return field;
        }

        protected ConnectionField AddFile(string key, string label, string filter, bool save = false, FieldRole role = FieldRole.Source, params string[] aliases)
        {
            // File fields start empty and required; a subclass sets Required to false afterwards
            // for optional files.
            var field = new ConnectionField { Key = key, Label = label, Kind = save ? FieldKind.SaveFile : FieldKind.OpenFile, Role = role, Filter = filter, Aliases = aliases ?? new string[0], Required = true };
            fields.Add(field);
            CreateEditor(field);
            return field;
        }

        protected ConnectionField AddFolder(string key, string label, FieldRole role = FieldRole.Folder, params string[] aliases)
        {
            var field = new ConnectionField { Key = key, Label = label, Kind = FieldKind.Folder, Role = role, Aliases = aliases ?? new string[0], Required = true };
            fields.Add(field);
            CreateEditor(field);
            return field;
        }

        /// <summary>
        /// The usual fields of a database server: host, port, database, user and password.
        /// </summary>
        protected void AddServerFields(int defaultPort, string defaultDatabase = "", string defaultUser = "", string hostKey = "Server", string portKey = "Port", string databaseKey = "Database", string userKey = "User Id", string passwordKey = "Password")
        {
            // The key in use is tried first and then the aliases, so a string written by another
            // tool under "Data Source" or "Address" still fills the host.
            AddField(hostKey, "Host:", FieldKind.Text, FieldRole.Host, "localhost", "Server", "Host", "Data Source", "DataSource", "Address", "Hostname").Required = true;
            // A default port of zero or less leaves out the port field entirely.
            if (defaultPort > 0)
                AddField(portKey, "Port:", FieldKind.Number, FieldRole.Port, defaultPort.ToString(), "Port");
            // DatabaseListProvider must be set before this call, because both the editable combo
            // here and its list button in CreateEditor are chosen when the field is created.
            AddField(databaseKey, "Database:", DatabaseListProvider.HasValue ? FieldKind.EditCombo : FieldKind.Text, FieldRole.Database, defaultDatabase, "Database", "Initial Catalog", "DB");
            AddField(userKey, "Username:", FieldKind.Text, FieldRole.User, defaultUser, "User Id", "UserId", "User", "Username", "UID", "User Name");
            AddField(passwordKey, "Password:", FieldKind.Password, FieldRole.Password, string.Empty, "Password", "PWD");
        }

        /// <summary>
        /// Adds the SSH tunnel page; the ports are the database's default port.
        /// </summary>
        protected void AddSshPage(int port)
        {
            ssh = new SSHConnectionControl { Dock = DockStyle.Fill };
            // Local and remote tunnel ports both start as the database's own port.
            ssh.SetPorts(port, port);
            var page = new TabPage("SSH") { UseVisualStyleBackColor = true };
            page.Controls.Add(ssh);
            tabs.TabPages.Add(page);
        }

        /// <summary>
        /// Adds a page with further controls.
        /// </summary>
        protected TabPage AddPage(string title, Control content)
        {
            var page = new TabPage(title) { UseVisualStyleBackColor = true };
            content.Dock = DockStyle.Fill;
            page.Controls.Add(content);
            tabs.TabPages.Add(page);
            return page;
        }

        private void CreateEditor(ConnectionField field)
        {
            // Labels take the left column and editors start at 145 and stretch with the panel
            // through their right anchor; the browse button sits 5 pixels right of the editor and
            // stays right-anchored.
            const int labelWidth = 130, editorLeft = 145, editorWidth = 300;
            // A check box shows its own text, so it gets no separate label.
            if (field.Kind != FieldKind.Check)
                fieldPanel.Controls.Add(new Label { Text = field.Label, Left = 10, Top = nextTop + 3, Width = labelWidth, AutoEllipsis = true });
            Control editor;
            Button button = null;
            switch (field.Kind)
            {
                case FieldKind.Password:
                    editor = new TextBox { UseSystemPasswordChar = true };
                    break;
                case FieldKind.Combo:
                case FieldKind.EditCombo:
                    var combo = new ComboBox { DropDownStyle = field.Kind == FieldKind.Combo ? ComboBoxStyle.DropDownList : ComboBoxStyle.DropDown };
                    combo.Items.AddRange(field.Items.Cast<object>().ToArray());
                    editor = combo;
                    // The list button is added only for a database combo on an engine with a
                    // catalogue; the handler captures this combo.
                    if (field.Role == FieldRole.Database && DatabaseListProvider.HasValue)
                    {
                        button = new Button { Text = "...", Width = 30 };
                        button.Click += (s, e) => ListDatabases(combo);
                    }
                    break;
                case FieldKind.Check:
                    editor = new CheckBox { Text = field.Label, AutoSize = true };
                    break;
                case FieldKind.Multiline:
                    editor = new TextBox { Multiline = true, ScrollBars = ScrollBars.Vertical, Height = 60 };
                    break;
                case FieldKind.OpenFile:
                case FieldKind.SaveFile:
                case FieldKind.Folder:
                    editor = new TextBox();
                    button = new Button { Text = "...", Width = 30 };
                    // The handler captures the field, so Browse reads Kind and Filter when
                    // clicked, and a subclass may change them after the field is added.
                    button.Click += (s, e) => Browse(field);
                    break;
                default:
                    editor = new TextBox();
                    break;
            }
            editor.Left = editorLeft;
            editor.Top = nextTop;
            editor.Width = editorWidth;
            editor.Anchor = AnchorStyles.Left | AnchorStyles.Top | AnchorStyles.Right;
            field.Editor = editor;
            fieldPanel.Controls.Add(editor);
            if (button != null)
            {
                button.Left = editorLeft + editorWidth + 5;
                button.Top = nextTop - 1;
                button.Height = 22;
                button.Anchor = AnchorStyles.Top | AnchorStyles.Right;
                fieldPanel.Controls.Add(button);
            }
            // Each row advances by the editor height (at least 20) plus an 8 pixel gap; a 60 pixel
            // multiline box moves the next row down by 68.
            nextTop += Math.Max(editor.Height, 20) + 8;
        }

        /// <summary>
        /// The dialog is chosen from the field's current Kind, and any Kind other than Folder or
        /// SaveFile, including Text, opens a file that must exist.
        /// </summary>
        private void Browse(ConnectionField field)
        {
            switch (field.Kind)
            {
                case FieldKind.Folder:
                    using (var dlg = new FolderBrowserDialog { SelectedPath = field.Value })
                    {
                        if (dlg.ShowDialog(this) == DialogResult.OK)
                            field.Value = dlg.SelectedPath;
                    }
                    break;
                case FieldKind.SaveFile:
                    // No overwrite prompt, because picking an existing file here names the
                    // database to open or create, not a file to replace.
                    using (var dlg = new SaveFileDialog { Filter = field.Filter, OverwritePrompt = false, FileName = field.Value })
                    {
                        if (dlg.ShowDialog(this) == DialogResult.OK)
                            field.Value = dlg.FileName;
                    }
                    break;
                default:
                    using (var dlg = new OpenFileDialog { Filter = field.Filter, CheckFileExists = true, FileName = field.Value })
                    {
                        if (dlg.ShowDialog(this) == DialogResult.OK)
                            field.Value = dlg.FileName;
                    }
                    break;
            }
            // Runs after every dialog, whether it was confirmed or cancelled.
            OnSourceChosen(field);
        }

        /// <summary>
        /// Called after a file or folder was picked (the database name can follow the file).
        /// </summary>
        protected virtual void OnSourceChosen(ConnectionField field)
        {
            // Only fills an empty database name from a non-empty source: picking "C:\data\shop.db"
            // sets the database to "shop", and a name already typed is kept.
            var db = FieldOf(FieldRole.Database);
            if (field.Role == FieldRole.Source && db != null && db.Value.Length == 0 && field.Value.Length > 0)
                db.Value = Path.GetFileNameWithoutExtension(field.Value);
        }

        /// <summary>
        /// Fills the database list from the engine's catalogue, connecting with the values entered.
        /// </summary>
        private void ListDatabases(ComboBox combo)
        {
            // The wait cursor is restored in finally, so an error from the catalogue still leaves
            // the cursor normal.
            Cursor.Current = Cursors.WaitCursor;
            try
            {
                // Built in listing mode, so the database key is left out unless
                // KeepDatabaseForListing says the engine needs it.
                var conStr = BuildConnectionString(true);
                using (var provider = ProviderFactory.CreateProvider(DatabaseListProvider.Value))
                {
                    var names = provider.GetDatabaseList(conStr);
                    // Text typed before listing is kept; when it was empty the first listed name
                    // is chosen, and an empty list leaves the combo blank.
                    var text = combo.Text;
                    combo.Items.Clear();
                    foreach (var name in names)
                        combo.Items.Add(name);
                    combo.Text = text.Length > 0 ? text : (combo.Items.Count > 0 ? combo.Items[0].ToString() : string.Empty);
                }
            }
            catch (Exception ex)
            {
                // Any failure, from the connection string or from the catalogue, is shown as a
                // message and leaves the combo's items as they were.
                ShowErroDialog(ex.Message);
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }
        }

        /// <summary>
        /// The builder the connection string is written with: the engine client's own where it has
        /// one, so the keys are checked and quoted as the client reads them.
        /// </summary>
        protected virtual DbConnectionStringBuilder NewBuilder()
        {
            // A plain builder writes keys as given, without checking them against any client.
            return new DbConnectionStringBuilder();
        }

        /// <summary>
        /// The connection string object the panel hands to the dialog.
        /// </summary>
        protected virtual DbConnectionString NewConnectionString()
        {
            return new DbConnectionString();
        }

        public override void EditData(string connString, bool useSSH, string sshConStr)
        {
            // A null string reads as empty, so the fields keep their defaults.
            ReadConnectionString(connString ?? string.Empty);
            if (ssh != null)
                ssh.SetSSHConnection(useSSH, sshConStr);
        }

        /// <summary>
        /// Fills the fields from the key list of the connection string.
        /// </summary>
        protected virtual void ReadConnectionString(string connString)
        {
            // Reading always uses the generic parser, whatever NewBuilder returns, so only the
            // key/value syntax has to be valid here.
            var builder = new DbConnectionStringBuilder();
            try
            {
                builder.ConnectionString = connString;
            }
            catch (ArgumentException)
            {
                // A string that cannot be parsed leaves every field as it was instead of failing.
                return;
            }
            foreach (var field in fields)
            {
                // The key is tried before the aliases and the first one present wins; a field
                // whose names are all absent keeps its current value.
                foreach (var key in new[] { field.Key }.Concat(field.Aliases))
                {
                    if (key != null && builder.TryGetValue(key, out var value) && value != null)
                    {
                        field.Value = value.ToString();
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Writes the fields as the engine's connection string. forListing: for the database list,
        /// written without the database where the engine allows that.
        /// </summary>
        protected virtual string BuildConnectionString(bool forListing)
        {
            // Null-key fields are skipped; check fields are always written as booleans, even when
            // listing.
            var builder = NewBuilder();
            foreach (var field in fields)
            {
                if (field.Key == null)
                    continue;
                var value = field.Value;
                if (field.Kind == FieldKind.Check)
                {
                    builder[field.Key] = field.Checked;
                    continue;
                }
                // When listing, the database is dropped before the empty-value test, so it is left
                // out even if the user typed one.
                if (forListing && field.Role == FieldRole.Database && !KeepDatabaseForListing)
                    continue;
                // Empty values are left out, so the client's own default applies, unless
                // WriteEmpty asks for the key to be written anyway.
                if (value.Length > 0 || field.WriteEmpty)
                    builder[field.Key] = value;
            }
            return builder.ConnectionString;
        }

        /// <summary>
        /// Engines that need a database to connect to (PostgreSQL) keep it when listing.
        /// </summary>
        protected virtual bool KeepDatabaseForListing => false;

        public override void SetConnectionString()
        {
            // The string is built first and the object is initialised from it; the role values
            // assigned next then override whatever Init parsed out of the string.
            var text = BuildConnectionString(false);
            var cs = NewConnectionString();
            cs.Init(text);
            foreach (var field in fields)
            {
                var value = field.Value;
                switch (field.Role)
                {
                    case FieldRole.Host: cs.Host = value; break;
                    case FieldRole.Port: cs.Port = value; break;
                    case FieldRole.Database: cs.Database = value; break;
                    case FieldRole.User: cs.Username = value; break;
                    case FieldRole.Password: cs.Password = value; break;
                    case FieldRole.Source: cs.Source = value; break;
                    // A folder also becomes the source, but only while the source is still empty;
                    // a Source field later in the list overwrites it.
                    case FieldRole.Folder: cs.DatabaseFolder = value; if (cs.Source.Length == 0) cs.Source = value; break;
                    case FieldRole.CharacterSet: cs.CharacterSet = value; break;
                }
            }
            // Authentication is on exactly when a user name was entered.
            cs.Authentication = cs.Username.Length > 0;
            if (ssh != null)
            {
                cs.UseSSH = ssh.UseSSH;
                // The SSH string is only kept when the tunnel is switched on; otherwise it is
                // cleared.
                cs.SshConnectionString = ssh.UseSSH ? ssh.GetSSHConnection() : string.Empty;
            }
            // Assigned only here, after every property is set; ResolvePath reads the project path
            // from this object.
            BaseConnectionString = cs;
        }

        public override bool ValidateConnection()
        {
            foreach (var field in fields)
            {
                // Check boxes never fail Required; the first empty required field is reported and
                // gets focus, and the checks stop there.
                if (field.Required && field.Kind != FieldKind.Check && field.Value.Length == 0)
                {
                    ShowErroDialog(field.Label.TrimEnd(':') + " can't be empty.");
                    field.Editor.Focus();
                    return false;
                }
                // Relative paths are tested against the project folder through ResolvePath;
                // save-file fields are not tested, since their file may not exist yet.
                if (field.Kind == FieldKind.OpenFile && field.Value.Length > 0 && !System.IO.File.Exists(ResolvePath(field.Value)))
                {
                    ShowErroDialog("The file " + field.Value + " does not exist.");
                    return false;
                }
                if (field.Kind == FieldKind.Folder && field.Value.Length > 0 && !Directory.Exists(ResolvePath(field.Value)))
                {
                    ShowErroDialog("The folder " + field.Value + " does not exist.");
                    return false;
                }
                // Ports and other numbers must parse as int: "5432" passes, while "54a" or a value
                // beyond int's range fails.
                if (field.Kind == FieldKind.Number && field.Value.Length > 0 && !int.TryParse(field.Value, out _))
                {
                    ShowErroDialog(field.Label.TrimEnd(':') + " must be a number.");
                    return false;
                }
            }
            // The SSH page is only validated when a tunnel is both present and switched on.
            if (ssh != null && ssh.UseSSH && !ssh.ValidateConnection())
                return false;
            return true;
        }

        /// <summary>
        /// A relative path is relative to the project folder.
        /// </summary>
        protected string ResolvePath(string path)
        {
            // Before a connection string object exists there is no project path, and relative
            // paths are returned unchanged.
            var projectPath = BaseConnectionString != null ? BaseConnectionString.ProjectPath : string.Empty;
            if (!Path.IsPathRooted(path) && projectPath.Length > 0)
                return Path.Combine(projectPath, path);
            return path;
        }
    }

    /// <summary>
    /// A panel whose connection string names a file (Data Source=file unless the key says
    /// otherwise), with an optional password.
    /// </summary>
    public class FileFieldsControl : FieldsControl
    {
        public FileFieldsControl(string key, string label, string filter, bool canCreate, bool withPassword, string passwordKey = "Password", params string[] aliases)
        {
            // Without aliases from the caller, the usual file key names are accepted when reading;
            // canCreate turns the file field into a save dialog, so the file need not exist.
            AddFile(key, label, filter, canCreate, FieldRole.Source, aliases.Length > 0 ? aliases : new[] { "Data Source", "Source", "DataSource", "File" });
            if (withPassword)
                AddField(passwordKey, "Password:", FieldKind.Password, FieldRole.Password, string.Empty, passwordKey, "Password", "PWD");
        }
    }
}
