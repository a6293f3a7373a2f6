namespace Cymevio.Database.Provider.Controls.Connection
{
    #region Using Directives

    using System;
    using System.Windows.Forms;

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
        /// Gets or sets the database.
        /// </summary>
        public DbConnectionInfo ConnectionInfo { get { return this.database; } set { this.database = value; } }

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
