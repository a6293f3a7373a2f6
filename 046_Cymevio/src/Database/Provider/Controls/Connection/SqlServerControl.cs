/*
 * Edits a SQL Server connection by copying fields between the form's controls and the
 * SqlServerConnectionInfo held in `database`, which is also handed to the base class as
 * BaseConnectionString. EditData loads a connection string into the controls, SetConnectionString
 * copies the controls back into `database`, and ValidateConnection checks required fields before
 * use. SQLAzure must be set before Init runs, because Init chooses the visible host panel and, for
 * Azure, forces SQL Server authentication. The database Retrieve button first calls
 * SetConnectionString, so the provider queries with what is currently typed.
 */
using System;
using System.Data.Sql;
using System.Windows.Forms;
using Cymevio.Database.Base.Common;
using Cymevio.Database.Objects.Connection;
using Cymevio.Database.Provider;
using Cursors =  System.Windows.Forms.Cursors;


namespace Cymevio.Database.Provider.Controls.Connection
{
    public partial class SqlServerControl : BaseControl
    {
        /// <summary>
        /// Read by Init, SetConnectionString and ValidateConnection; changing it after Init leaves
        /// the shown panel as it was until Init runs again.
        /// </summary>
        public bool SQLAzure;
        /// <summary>
        /// Shared by every method; the ConnectionInfo setter replaces it without updating
        /// BaseConnectionString, which is reassigned only in the constructor and in
        /// SetConnectionString.
        /// </summary>
        SqlServerConnectionInfo database = new SqlServerConnectionInfo();
        public SqlServerControl()
        {
            InitializeComponent();
            this.cbHostName.Text = "";
            this.cbDatabaseList.Text = "master";
            this.rbWindowsAuth.Select();
            this.rbWindowsAuth.Checked = true;
            // Raises radbtnUseName_CheckedChanged, so the control starts in host-name mode with
            // the IP and port boxes disabled.
            this.radbtnUseName.Checked = true;
            // Both SSH port values start at 1433, the same value tbPort starts with.
            sshConnectionControl1.SetPorts(1433, 1433);
            BaseConnectionString = database;
        }

        public SqlServerConnectionInfo ConnectionInfo
        {
            get { return database; }
            set { database = value; }
        }

        public override void Init()
        {
            if (SQLAzure)
            {
                panelSQLAzure.BringToFront();
                // Called with null arguments; it disables Windows authentication and checks SQL
                // Server authentication, whose CheckedChanged handler enables the username and
                // password boxes.
                radbtnAzure_CheckedChanged(null, null);
            }
            else
            {
                panelSQLServer.BringToFront();
            }
        }


        public override void EditData(string conStr, bool useSSH, string sshConStr)
        {
            database.Init(conStr);
            cbHostName.Text = database.Host;
            this.tbPort.Text = database.Port;
            tbIP.Text = database.Ip;
            tbUsername.Text = database.Username;
            tbPassword.Text = database.Password;
            // Name mode is set first so that, when database.UseIp is false, the next line leaves
            // name mode checked; when it is true, IP mode replaces it.
            this.radbtnUseName.Checked = true;
            this.cbDatabaseList.Text = database.Database;
            this.radbtnUseIp.Checked = database.UseIp;
            this.tbAzureServerName.Text = database.AzureServerName;
            // Setting Checked does not raise rbWindowsAuth's Click, so only
            // rbSQLServerAuth_CheckedChanged runs here, and it enables the credential boxes
            // whenever the choice changes.
            rbWindowsAuth.Checked = database.IsWindowsAuthentication;
            rbSQLServerAuth.Checked = database.IsUserAuthentication;
            sshConnectionControl1.SetSSHConnection(useSSH, sshConStr);
        }

        public override void SetConnectionString()
        {
            database.UseIp = radbtnUseIp.Checked;
            database.UseAzure = SQLAzure;
            database.Database = cbDatabaseList.Text;
            database.Host = cbHostName.Text;
            database.Username = tbUsername.Text;
            database.Password = tbPassword.Text;
            database.IsWindowsAuthentication = rbWindowsAuth.Checked;
            database.IsUserAuthentication = rbSQLServerAuth.Checked;
            database.Ip = tbIP.Text;
            database.Port = tbPort.Text;
            database.AzureServerName = tbAzureServerName.Text;
            database.UseSSH = sshConnectionControl1.UseSSH;
            database.SshConnectionString = sshConnectionControl1.GetSSHConnection();
            database.ToString();
            // Reassigned so the base class holds the current object even if ConnectionInfo was
            // replaced after construction.
            BaseConnectionString = database;
        }


        public override bool ValidateConnection()
        {
            // A host name is required only outside Azure and in name mode; in IP mode an empty IP
            // box passes this check.
            if(!SQLAzure)
            {   if(this.radbtnUseName.Checked)
                {
                    if (this.cbHostName.Text.Length == 0)
                    {
                        ShowErroDialog("Server field can't be empty.");
                        return false;
                    }
                }
            }

            // Credentials are checked before the server name, so only the first failing rule is
            // reported.
            if(SQLAzure)
            {
                if (tbUsername.Text.Length == 0 || tbPassword.Text.Length == 0)
                {
                    ShowErroDialog("Username and Password fields could not be empty.");
                    return false;
                }

                if (tbAzureServerName.Text.Length == 0)
                {
                    ShowErroDialog("Azure server name could not be empty.");
                    return false;
                }
            }

            if (!ValidateDatabase(cbDatabaseList.Text))
                return false;
            return true;
        }

        /// <summary>
        /// Runs on both checking and unchecking, so any change of authentication choice enables the
        /// boxes.
        /// </summary>
        private void rbSQLServerAuth_CheckedChanged(object sender, EventArgs e)
        {
            tbPassword.Enabled = true;
            tbUsername.Enabled = true;
        }

        private void rbWindowsAuth_Click(object sender, EventArgs e)
        {
            tbPassword.Enabled = false;
            tbUsername.Enabled = false;
        }

        #region "events"

        private void btnRetrieve_Click(object sender, EventArgs e)
        {
            Cursor.Current = Cursors.WaitCursor;
            try
            {
                // Saves the current fields first so database.ConnectionString matches what the
                // user typed.
                SetConnectionString();

                // The list is emptied before the query, so it stays empty if the provider throws.
                this.cbDatabaseList.Items.Clear();
                using (DatabaseProvider prov = ProviderFactory.CreateProvider(ProviderType.SQLServer))
                {
                    var result = prov.GetDatabaseList(database.ConnectionString);
                    if (result.Count > 0)
                        this.cbDatabaseList.Items.Clear();
                    foreach(var s in result)
                        this.cbDatabaseList.Items.Add(s);
                    if (this.cbDatabaseList.Items.Count > 0)
                        this.cbDatabaseList.SelectedIndex = 0;
                }
            }
            catch (Exception ex)
            {
                ShowErroDialog(ex.Message);
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }
        }

        private void btnRetrieveHost_Click(object sender, EventArgs e)
        {
            Cursor.Current = Cursors.WaitCursor;
            try
            {
                this.cbHostName.Items.Clear();
                // GetDataSources returns a table with ServerName and InstanceName columns; for
                // example, server "A" with instance "B" becomes "A\B", and with no instance just
                // "A".
                var dataSources = SqlDataSourceEnumerator.Instance.GetDataSources();
                foreach(System.Data.DataRow dr in dataSources.Rows)
                {
                    string serverName = dr["ServerName"]?.ToString();
                    string instanceName = dr["InstanceName"]?.ToString();
                    if (string.IsNullOrEmpty(instanceName))
                        cbHostName.Items.Add(serverName);
                    else
                        cbHostName.Items.Add(serverName + "\\" +instanceName);
                }
                if (this.cbHostName.Items.Count > 0)
                    this.cbHostName.SelectedIndex = 0;
            }

            catch (Exception ex)
            {
                ShowErroDialog(ex.Message);
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }
        }

        /// <summary>
        /// Also runs when this button is unchecked, so it cannot rely on being the newly chosen
        /// mode.
        /// </summary>
        private void radbtnUseName_CheckedChanged(object sender, EventArgs e)
        {
            cbHostName.Enabled = true;
            btnRetrieveHost.Enabled = true;
            rbWindowsAuth.Enabled = true;
            tbIP.Enabled = false;
            tbPort.Enabled = false;
            tbAzureServerName.Enabled = false;
        }

        private void radbtnUseIp_CheckedChanged(object sender, EventArgs e)
        {
            cbHostName.Enabled = false;
            rbWindowsAuth.Enabled = true;
            tbAzureServerName.Enabled = false;
            btnRetrieveHost.Enabled = false;
            tbIP.Enabled = true ;
            tbPort.Enabled = true;    
        }

        /// <summary>
        /// Reached only from Init; no control raises it.
        /// </summary>
        private void radbtnAzure_CheckedChanged(object sender, EventArgs e)
        {
            rbWindowsAuth.Enabled = false;
            rbSQLServerAuth.Checked = true;
            tbAzureServerName.Enabled = true;
            tbIP.Enabled = false;
            tbPort.Enabled = false;
            cbHostName.Enabled = false;
        }

        private void tbAzureServerName_TextChanged(object sender, EventArgs e)
        {
            // Only a preview; for "abc" the label reads "tcp:abc.database.windows.net", while
            // SetConnectionString stores only the typed name.
            lbAzureConStr.Text = string.Format("tcp:{0}.database.windows.net", tbAzureServerName.Text); 
        }

        private void btnMoreSettings_Click(object sender, EventArgs e)
        {

        }

        private void btnMoreSettings_Click_1(object sender, EventArgs e)
        {
            // Saves the fields first so the dialog edits a builder that reflects the current form;
            // the button is hidden by default.
            SetConnectionString();
            ConnectionSettingsDialog.Show(this,database.ConnStrBuilder);

        }
    }
    #endregion
}
