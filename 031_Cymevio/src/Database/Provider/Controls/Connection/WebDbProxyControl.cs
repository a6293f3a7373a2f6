/*
 * Hosts a single-tab editor for a web database proxy connection, whose values live in a
 * WebDbProxyConnectionInfo held by the control. EditData parses an existing connection string into
 * that object and copies its fields to the text boxes and the authentication sub-control.
 * SetConnectionString does the reverse and passes the object to the base class. ValidateConnection
 * requires a non-empty address and database name. The constructor also works out a
 * Config\DbProxies folder beside the application, shows it on a link label and opens it when the
 * link is clicked.
 */
using System;
using System.ComponentModel;
using System.Data.Sql;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

using MongoDB.Bson;
using MongoDB.Driver;

using Cymevio.Common;
using Cymevio.Common.Utility;
using Cymevio.Database.Objects.Connection;
using Cymevio.Database.Provider.Schema;
using Cymevio.Database.Provider.Util;

using MySql.Data.MySqlClient;

namespace Cymevio.Database.Provider.Controls.Connection
{
    public class WebDbProxyControl : BaseControl
    {
        private IContainer components;
        private TabControl tabControl1;
        private TabPage tabPage1;
        private Label label1;
        private TextBox tbNewDb;
        private TextBox tbOpenDb;
        private Label label2;
        private TextBox tbUri;
        private HttpAuthenticationCtrl cbAuthentication;
        private TextBox tbSecPwd;
        private Label label5;
        private LinkLabel linkLabel1;
        private Label label7;
        private TextBox tbDatabase;
        private Label label4;

        /// <summary>
        /// Folder of sample proxy files, set once in the constructor and opened by the link label.
        /// </summary>
        readonly string path = "";
        private WebDbProxyConnectionInfo database = new WebDbProxyConnectionInfo();

        public WebDbProxyControl()
        {
            InitializeComponent();

            // Everything before the first case-sensitive "Bin" is kept, e.g. C:\App\Bin\tool.exe
            // gives C:\App\Config\DbProxies. Without it, a "bin" folder in any case is used, and
            // failing that the executable's own folder.
            path = Application.ExecutablePath;
            int pos = path.IndexOf("Bin");
            if (pos < 0)
            {
                pos = path.IndexOf("\\bin\\", StringComparison.OrdinalIgnoreCase);
                // Step past the leading backslash so it stays in the kept prefix:
                // C:\App\bin\tool.exe finds the match at 6, so pos becomes 7 and C:\App\ is kept.
                if (pos >= 0) pos++;
            }
            // Fallback: cut off only the file name, so the executable's folder with its trailing
            // separator is kept.
            if (pos < 0) pos = path.Length - Path.GetFileName(path).Length;
            path = path.Substring(0, pos) + "Config\\DbProxies";
            linkLabel1.Text = linkLabel1.Text + path;
        }

        public WebDbProxyConnectionInfo ConnectionInfo
        {
            get { return database; }
            set { database = value; }
        }

        public override void Init()
        {
            base.Init();
        }

        /// <summary>
        /// Loads the stored string into the connection object, then fills the form; the SSH
        /// arguments are not used here. The address is normalised as it is shown, so it already
        /// carries a scheme.
        /// </summary>
        public override void EditData(string conStr, bool useSSH, string sshConStr)
        {
            database.Init(conStr);

            tbUri.Text = database.Source;
            CheckUriPath();

            tbSecPwd.Text = database.SecurityPassword;
            cbAuthentication.cbAuthentication.Checked = database.Authentication;
            cbAuthentication.tbUsername.Text = database.Username;
            cbAuthentication.tbPassword.Text = database.Password;

            tbDatabase.Text = database.DatabaseName;
        }

        private void CheckUriPath()
        {
            if (!tbUri.Text.StartsWith("http://", System.StringComparison.OrdinalIgnoreCase)
                && !tbUri.Text.StartsWith("https://", System.StringComparison.OrdinalIgnoreCase))
            {
                tbUri.Text = "http://" + tbUri.Text;
            }

            tbUri.Text = tbUri.Text.Replace('\\', '/');
        }

        /// <summary>
        /// Normalises the address first, then copies each field from the form into the connection
        /// object and publishes it through base.ConnectionInfo. The database name ends up as the
        /// text of the Database box.
        /// </summary>
        public override void SetConnectionString()
        {
            CheckUriPath();
            string source = tbUri.Text;
            database.Source = source;
	    database.DatabaseName = Path.GetFileName(source);

            database.Authentication = this.cbAuthentication.cbAuthentication.Checked;
            database.Username = this.cbAuthentication.tbUsername.Text;
            database.Password = this.cbAuthentication.tbPassword.Text;
            database.SecurityPassword = tbSecPwd.Text;
            database.DatabaseName = tbDatabase.Text;

            database.ToString();

            base.ConnectionInfo = database;
        }

        /// <summary>
        /// Checks the raw box text without normalising it, showing an error box and returning false
        /// at the first empty field; text made only of spaces passes.
        /// </summary>
        public override bool ValidateConnection()
        {
            if (tbUri.Text.Length == 0)
            {
                MessageBox.Show("The Uri(Url) address could not be empty.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }

            if(tbDatabase.Text.Length == 0)
            {
                MessageBox.Show("Database could not be empty.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }

            return true;
        }

        private void linkLabel1_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // Hands the folder path to Process.Start; any failure, such as a missing folder, is
            // shown in a message box instead of being thrown.
            try
            {
                Process.Start(path);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }

        }

        private void tabPage1_Click(object sender, EventArgs e)
        {

        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.tabControl1 = new TabControl();
            this.tabPage1 = new TabPage();
            this.tbDatabase = new TextBox();
            this.label4 = new Label();
            this.label7 = new Label();
            this.linkLabel1 = new LinkLabel();
            this.tbSecPwd = new TextBox();
            this.label5 = new Label();
            this.cbAuthentication = new HttpAuthenticationCtrl();
            this.label2 = new Label();
            this.tbUri = new TextBox();
            this.tbOpenDb = new TextBox();
            this.tbNewDb = new TextBox();
            this.label1 = new Label();
            this.tabControl1.SuspendLayout();
            this.tabPage1.SuspendLayout();
            this.SuspendLayout();
            // 
            // tabControl1
            // 
            this.tabControl1.Controls.Add(this.tabPage1);
            this.tabControl1.Dock = DockStyle.Fill;
            this.tabControl1.Location = new Point(0, 0);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new Size(580, 350);
            this.tabControl1.TabIndex = 0;
            // 
            // tabPage1
            // 
            this.tabPage1.Controls.Add(this.tbDatabase);
            this.tabPage1.Controls.Add(this.label4);
            this.tabPage1.Controls.Add(this.label7);
            this.tabPage1.Controls.Add(this.linkLabel1);
            this.tabPage1.Controls.Add(this.tbSecPwd);
            this.tabPage1.Controls.Add(this.label5);
            this.tabPage1.Controls.Add(this.cbAuthentication);
            this.tabPage1.Controls.Add(this.label2);
            this.tabPage1.Controls.Add(this.tbUri);
            this.tabPage1.Location = new Point(4, 22);
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.Padding = new Padding(3);
            this.tabPage1.Size = new Size(572, 324);
            this.tabPage1.TabIndex = 0;
            this.tabPage1.Text = "Connection";
            this.tabPage1.UseVisualStyleBackColor = true;
            this.tabPage1.Click += new EventHandler(this.tabPage1_Click);
            // 
            // tbDatabase
            // 
            this.tbDatabase.Location = new Point(120, 85);
            this.tbDatabase.Name = "tbDatabase";
            this.tbDatabase.Size = new Size(220, 20);
            this.tbDatabase.TabIndex = 3;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new Point(10, 88);
            this.label4.Name = "label4";
            this.label4.Size = new Size(56, 13);
            this.label4.TabIndex = 48;
            this.label4.Text = "Database:";
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new Point(10, 36);
            this.label7.Name = "label7";
            this.label7.Size = new Size(76, 13);
            this.label7.TabIndex = 30;
            this.label7.Text = "Remote Proxy:";
            // 
            // linkLabel1
            // 
            this.linkLabel1.AutoSize = true;
            this.linkLabel1.Location = new Point(12, 135);
            this.linkLabel1.Name = "linkLabel1";
            this.linkLabel1.Size = new Size(95, 13);
            this.linkLabel1.TabIndex = 29;
            this.linkLabel1.TabStop = true;
            this.linkLabel1.Text = "Sample Proxy files:";
            this.linkLabel1.LinkClicked += new LinkLabelLinkClickedEventHandler(this.linkLabel1_LinkClicked);
            // 
            // tbSecPwd
            // 
            this.tbSecPwd.Location = new Point(120, 59);
            this.tbSecPwd.Name = "tbSecPwd";
            this.tbSecPwd.Size = new Size(220, 20);
            this.tbSecPwd.TabIndex = 2;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new Point(10, 66);
            this.label5.Name = "label5";
            this.label5.Size = new Size(97, 13);
            this.label5.TabIndex = 26;
            this.label5.Text = "Security Password:";
            // 
            // cbAuthentication
            // 
            this.cbAuthentication.AutoSize = true;
            this.cbAuthentication.Location = new Point(13, 197);
            this.cbAuthentication.Name = "cbAuthentication";
            this.cbAuthentication.Size = new Size(543, 100);
            this.cbAuthentication.TabIndex = 25;
            // 
            // label2
            // 
            this.label2.ForeColor = Color.Green;
            this.label2.Location = new Point(117, 9);
            this.label2.Name = "label2";
            this.label2.Size = new Size(439, 19);
            this.label2.TabIndex = 0;
            this.label2.Text = "Please provide a proxy datasource code to connect.";
            // 
            // tbUri
            // 
            this.tbUri.BackColor = SystemColors.Window;
            this.tbUri.Location = new Point(120, 33);
            this.tbUri.Name = "tbUri";
            this.tbUri.Size = new Size(436, 20);
            this.tbUri.TabIndex = 1;
            this.tbUri.Text = "http://myweb.com/mydbproxy.php";
            // 
            // tbOpenDb
            // 
            this.tbOpenDb.BackColor = SystemColors.Window;
            this.tbOpenDb.Location = new Point(35, 53);
            this.tbOpenDb.Name = "tbOpenDb";
            this.tbOpenDb.Size = new Size(395, 20);
            this.tbOpenDb.TabIndex = 0;
            // 
            // tbNewDb
            // 
            this.tbNewDb.BackColor = SystemColors.Window;
            this.tbNewDb.Location = new Point(35, 137);
            this.tbNewDb.Name = "tbNewDb";
            this.tbNewDb.Size = new Size(395, 20);
            this.tbNewDb.TabIndex = 2;
            this.tbNewDb.Visible = false;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.ForeColor = Color.Green;
            this.label1.Location = new Point(32, 83);
            this.label1.Name = "label1";
            this.label1.Size = new Size(321, 13);
            this.label1.TabIndex = 4;
            this.label1.Text = "Please note that not all XML files can be used as a XML database.";
            // 
            // WebDbProxyControl
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.tabControl1);
            this.Name = "WebDbProxyControl";
            this.Size = new Size(580, 350);
            this.tabControl1.ResumeLayout(false);
            this.tabPage1.ResumeLayout(false);
            this.tabPage1.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}
