namespace Cymevio.Database.Provider.Controls.Connection
{
    #region Using Directives

    using System;
    using System.Windows.Forms;

    using Cymevio.Database.Objects.Connection;
    using Cymevio.Database.Provider.Data.Connection;

    #endregion

    /// <summary>
    /// The base control.
    /// </summary>
    public partial class BaseControl : UserControl
    {
        #region Constructors and Destructors

        /// <summary>
        /// Initializes a new instance of the <see cref="BaseControl"/> class.
        /// </summary>
        public BaseControl()
        {
            this.InitializeComponent();
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// The init.
        /// </summary>
        public virtual void Init()
        {
        }

        /// <summary>
        /// The edit data.
        /// </summary>
        /// <param name="connString">
        /// The conn string.
        /// </param>
        /// <param name="useSSH">
        /// The use ssh.
        /// </param>
        /// <param name="sshConStr">
        /// The ssh con str.
        /// </param>
        public virtual void EditData(string connString, bool useSSH, string sshConStr)
        {
        }

        /// <summary>
        /// The set connection string.
        /// </summary>
        public virtual void SetConnectionString()
        {
        }

        /// <summary>
        /// The values as the older panels and the WinForms dialog use them. A panel that works with
        /// a DbConnectionString (BaseConnectionString) is read here through the conversion, so both
        /// dialogs can host every panel.
        /// </summary>
        public DbConnectionInfo ConnectionInfo
        {
            get { return this.baseConnectionString != null ? (DbConnectionInfo)this.baseConnectionString : this.database; }
            set
            {
                this.database = value ?? new DbConnectionInfo();
                this.baseConnectionString = value == null ? null : value.ConnectionStringObject;
            }
        }

        /// <summary>
        /// The connection string object the panel edits; the WPF dialog reads it after
        /// SetConnectionString. A panel that fills only ConnectionInfo is read through the
        /// conversion.
        /// </summary>
        public DbConnectionString BaseConnectionString
        {
            get
            {
                if (this.baseConnectionString == null)
                    this.baseConnectionString = this.database.ToConnectionStringObject();
                return this.baseConnectionString;
            }
            set
            {
                this.baseConnectionString = value;
                if (value == null)
                    this.database = new DbConnectionInfo();
            }
        }

        /// <summary>
        /// The engine the panel is shown for; several engines share one panel class.
        /// </summary>
        public ProviderType ProviderType { get; set; }

        /// <summary>
        /// The connection being edited (set by EditData(ConnectionData)).
        /// </summary>
        public ConnectionData ConnectionData { get; private set; }

        /// <summary>
        /// A name the panel proposes for the connection; empty lets the dialog build one.
        /// </summary>
        public virtual string ConnectionName { get; set; } = string.Empty;

        /// <summary>
        /// Shows the connection being edited; the connection string itself comes through
        /// EditData(string, bool, string).
        /// </summary>
        public virtual void EditData(ConnectionData data)
        {
            this.ConnectionData = data;
            if (data != null && data.ConnectionName.Length > 0)
                this.ConnectionName = data.ConnectionName;
        }

        /// <summary>
        /// Edits the given connection string object.
        /// </summary>
        public virtual void EditData(DbConnectionString connectionString, bool useSSH, string sshConStr)
        {
            this.BaseConnectionString = connectionString;
            this.EditData(connectionString == null ? string.Empty : connectionString.ToString(), useSSH, sshConStr);
        }

        /// <summary>
        /// The validate connection.
        /// </summary>
        /// <returns>
        /// The validate connection.
        /// </returns>
        public virtual bool ValidateConnection()
        {
            // The base panel accepts every connection. Derived panels override this to check their
            // own fields.
            return true;
        }

        #endregion

        #region Methods

        /// <summary>
        /// The select combo box value.
        /// </summary>
        /// <param name="value">
        /// The value.
        /// </param>
        /// <param name="cb">
        /// The cb.
        /// </param>
        /// <returns>
        /// The select combo box value.
        /// </returns>
        public int SelectComboBoxValue(string value, ComboBox cb)
        {
            // Compares each item's ToString with the value, ignoring case, and returns the first
            // matching index.
            for (int i = 0; i < cb.Items.Count; i++)
            {
                string x = cb.Items[i].ToString();
                if (x.Equals(value, StringComparison.OrdinalIgnoreCase))
                {
                    return i;
                }
            }

            // 0 is returned both for a match on the first item and for no match at all. With an
            // empty list, 0 is not a valid index.
            return 0;
        }

        #endregion

        /// <summary>
        /// The database.
        /// </summary>
        DbConnectionInfo database = new DbConnectionInfo();

        DbConnectionString baseConnectionString;

        public bool ValidateDatabase(string dbName)
        {
            // Only the empty string is rejected, so whitespace-only names pass. dbName must not be
            // null.
            if (dbName.Length == 0)
            {
                this.ShowErroDialog("Database name could not be empty.");
                return false;
            }
            return true;
        }

        /// <summary>
        /// Message About Error
        /// </summary>
        /// <param name="msg"></param>
        public void ShowErroDialog(string msg)
        {
            // Passing this as the owner makes the message box modal to the window that holds the
            // panel.
            MessageBox.Show(this, msg, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

    }
}
