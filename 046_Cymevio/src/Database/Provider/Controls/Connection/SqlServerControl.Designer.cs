using System.ComponentModel;
using System.Windows.Forms;
namespace Cymevio.Database.Provider.Controls.Connection
{
    partial class SqlServerControl
    {
        private IContainer components = null;
        private RadioButton rbWindowsAuth;
        private RadioButton rbSQLServerAuth;
        private ComboBox cbHostName;
        private Label label1;
        private Label label2;
        private GroupBox groupBoxHost;
        private TextBox tbUsername;
        private TextBox tbPassword;
        private Button btnRetrieveHost;
        private RadioButton radbtnUseName;
        private RadioButton radbtnUseIp;
        private TextBox tbPort;
        private TextBox tbIP;
        private Label label5;
        private TabControl tabControl1;
        private TabPage tabPage1;
        private Label lbSQLAzure;
        private TextBox tbAzureServerName;
        private Button btnRetrieve;
        private Label label4;
        private ComboBox cbDatabaseList;
        private Panel panelSQLServer;
        private Panel panelSQLAzure;
        private Panel panelHost;
        private Label lbAzureConStr;
        private TabPage tabPage3;
        private SSHConnectionControl sshConnectionControl1;
        private GroupBox groupBox1;
        private Button btnMoreSettings;

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.rbWindowsAuth = new System.Windows.Forms.RadioButton();
            this.rbSQLServerAuth = new System.Windows.Forms.RadioButton();
            this.cbHostName = new System.Windows.Forms.ComboBox();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.tbPassword = new System.Windows.Forms.TextBox();
            this.tbUsername = new System.Windows.Forms.TextBox();
            this.groupBoxHost = new System.Windows.Forms.GroupBox();
            this.panelHost = new System.Windows.Forms.Panel();
            this.panelSQLAzure = new System.Windows.Forms.Panel();
            this.lbAzureConStr = new System.Windows.Forms.Label();
            this.tbAzureServerName = new System.Windows.Forms.TextBox();
            this.lbSQLAzure = new System.Windows.Forms.Label();
            this.panelSQLServer = new System.Windows.Forms.Panel();
            this.btnRetrieveHost = new System.Windows.Forms.Button();
            this.tbIP = new System.Windows.Forms.TextBox();
            this.tbPort = new System.Windows.Forms.TextBox();
            this.label5 = new System.Windows.Forms.Label();
            this.radbtnUseIp = new System.Windows.Forms.RadioButton();
            this.radbtnUseName = new System.Windows.Forms.RadioButton();
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.tabPage1 = new System.Windows.Forms.TabPage();
            this.btnMoreSettings = new System.Windows.Forms.Button();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.btnRetrieve = new System.Windows.Forms.Button();
            this.label4 = new System.Windows.Forms.Label();
            this.cbDatabaseList = new System.Windows.Forms.ComboBox();
            this.tabPage3 = new System.Windows.Forms.TabPage();
            this.sshConnectionControl1 = new Cymevio.Database.Provider.Controls.Connection.SSHConnectionControl();
            this.groupBoxHost.SuspendLayout();
            this.panelHost.SuspendLayout();
            this.panelSQLAzure.SuspendLayout();
            this.panelSQLServer.SuspendLayout();
            this.tabControl1.SuspendLayout();
            this.tabPage1.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.tabPage3.SuspendLayout();
            this.SuspendLayout();
            // 
            // rbWindowsAuth
            // 
            this.rbWindowsAuth.AutoSize = true;
            this.rbWindowsAuth.Location = new System.Drawing.Point(25, 23);
            this.rbWindowsAuth.Name = "rbWindowsAuth";
            this.rbWindowsAuth.Size = new System.Drawing.Size(162, 17);
            this.rbWindowsAuth.TabIndex = 2;
            this.rbWindowsAuth.TabStop = true;
            this.rbWindowsAuth.Text = "Use Windows Authentication";
            this.rbWindowsAuth.UseVisualStyleBackColor = true;
            this.rbWindowsAuth.Click += new System.EventHandler(this.rbWindowsAuth_Click);
            // 
            // rbSQLServerAuth
            // 
            this.rbSQLServerAuth.AutoSize = true;
            this.rbSQLServerAuth.Location = new System.Drawing.Point(25, 45);
            this.rbSQLServerAuth.Name = "rbSQLServerAuth";
            this.rbSQLServerAuth.Size = new System.Drawing.Size(173, 17);
            this.rbSQLServerAuth.TabIndex = 3;
            this.rbSQLServerAuth.TabStop = true;
            this.rbSQLServerAuth.Text = "Use SQL Server Authentication";
            this.rbSQLServerAuth.UseVisualStyleBackColor = true;
            this.rbSQLServerAuth.CheckedChanged += new System.EventHandler(this.rbSQLServerAuth_CheckedChanged);
            // 
            // cbHostName
            // 
            this.cbHostName.FormattingEnabled = true;
            this.cbHostName.Location = new System.Drawing.Point(109, 8);
            this.cbHostName.Name = "cbHostName";
            this.cbHostName.Size = new System.Drawing.Size(194, 21);
            this.cbHostName.TabIndex = 0;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(55, 70);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(58, 13);
            this.label1.TabIndex = 7;
            this.label1.Text = "Username:";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(57, 96);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(56, 13);
            this.label2.TabIndex = 8;
            this.label2.Text = "Password:";
            // 
            // tbPassword
            // 
            this.tbPassword.Location = new System.Drawing.Point(112, 93);
            this.tbPassword.Name = "tbPassword";
            this.tbPassword.PasswordChar = '*';
            this.tbPassword.Size = new System.Drawing.Size(227, 20);
            this.tbPassword.TabIndex = 14;
            // 
            // tbUsername
            // 
            this.tbUsername.Location = new System.Drawing.Point(112, 67);
            this.tbUsername.Name = "tbUsername";
            this.tbUsername.Size = new System.Drawing.Size(227, 20);
            this.tbUsername.TabIndex = 13;
            // 
            // groupBoxHost
            // 
            this.groupBoxHost.Controls.Add(this.panelHost);
            this.groupBoxHost.Location = new System.Drawing.Point(10, 10);
            this.groupBoxHost.Name = "groupBoxHost";
            this.groupBoxHost.Size = new System.Drawing.Size(501, 95);
            this.groupBoxHost.TabIndex = 11;
            this.groupBoxHost.TabStop = false;
            this.groupBoxHost.Text = "Database Host";
            // 
            // panelHost
            // 
            this.panelHost.Controls.Add(this.panelSQLServer);
            this.panelHost.Controls.Add(this.panelSQLAzure);
            this.panelHost.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelHost.Location = new System.Drawing.Point(3, 16);
            this.panelHost.Name = "panelHost";
            this.panelHost.Size = new System.Drawing.Size(495, 76);
            this.panelHost.TabIndex = 16;
            // 
            // panelSQLAzure
            // 
            this.panelSQLAzure.Controls.Add(this.lbAzureConStr);
            this.panelSQLAzure.Controls.Add(this.tbAzureServerName);
            this.panelSQLAzure.Controls.Add(this.lbSQLAzure);
            this.panelSQLAzure.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelSQLAzure.Location = new System.Drawing.Point(0, 0);
            this.panelSQLAzure.Name = "panelSQLAzure";
            this.panelSQLAzure.Size = new System.Drawing.Size(495, 76);
            this.panelSQLAzure.TabIndex = 20;
            // 
            // lbAzureConStr
            // 
            this.lbAzureConStr.AutoSize = true;
            this.lbAzureConStr.Location = new System.Drawing.Point(10, 53);
            this.lbAzureConStr.Name = "lbAzureConStr";
            this.lbAzureConStr.Size = new System.Drawing.Size(16, 13);
            this.lbAzureConStr.TabIndex = 19;
            this.lbAzureConStr.Text = "...";
            // 
            // tbAzureServerName
            // 
            this.tbAzureServerName.Location = new System.Drawing.Point(10, 26);
            this.tbAzureServerName.Name = "tbAzureServerName";
            this.tbAzureServerName.Size = new System.Drawing.Size(470, 20);
            this.tbAzureServerName.TabIndex = 0;
            this.tbAzureServerName.TextChanged += new System.EventHandler(this.tbAzureServerName_TextChanged);
            // 
            // lbSQLAzure
            // 
            this.lbSQLAzure.AutoSize = true;
            this.lbSQLAzure.Location = new System.Drawing.Point(10, 10);
            this.lbSQLAzure.Name = "lbSQLAzure";
            this.lbSQLAzure.Size = new System.Drawing.Size(126, 13);
            this.lbSQLAzure.TabIndex = 18;
            this.lbSQLAzure.Text = "SQL Azure Server Name:";
            // 
            // panelSQLServer
            // 
            this.panelSQLServer.Controls.Add(this.cbHostName);
            this.panelSQLServer.Controls.Add(this.btnRetrieveHost);
            this.panelSQLServer.Controls.Add(this.tbIP);
            this.panelSQLServer.Controls.Add(this.tbPort);
            this.panelSQLServer.Controls.Add(this.label5);
            this.panelSQLServer.Controls.Add(this.radbtnUseIp);
            this.panelSQLServer.Controls.Add(this.radbtnUseName);
            this.panelSQLServer.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelSQLServer.Location = new System.Drawing.Point(0, 0);
            this.panelSQLServer.Name = "panelSQLServer";
            this.panelSQLServer.Size = new System.Drawing.Size(495, 76);
            this.panelSQLServer.TabIndex = 19;
            // 
            // btnRetrieveHost
            // 
            this.btnRetrieveHost.Location = new System.Drawing.Point(309, 6);
            this.btnRetrieveHost.Name = "btnRetrieveHost";
            this.btnRetrieveHost.Size = new System.Drawing.Size(77, 23);
            this.btnRetrieveHost.TabIndex = 1;
            this.btnRetrieveHost.Text = "Retrieve";
            this.btnRetrieveHost.UseVisualStyleBackColor = true;
            this.btnRetrieveHost.Click += new System.EventHandler(this.btnRetrieveHost_Click);
            // 
            // tbIP
            // 
            this.tbIP.Location = new System.Drawing.Point(109, 44);
            this.tbIP.Name = "tbIP";
            this.tbIP.Size = new System.Drawing.Size(194, 20);
            this.tbIP.TabIndex = 2;
            this.tbIP.Text = "127.0.0.1";
            // 
            // tbPort
            // 
            this.tbPort.Location = new System.Drawing.Point(368, 45);
            this.tbPort.Name = "tbPort";
            this.tbPort.Size = new System.Drawing.Size(77, 20);
            this.tbPort.TabIndex = 3;
            this.tbPort.Text = "1433";
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(329, 48);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(29, 13);
            this.label5.TabIndex = 15;
            this.label5.Text = "Port:";
            // 
            // radbtnUseIp
            // 
            this.radbtnUseIp.AutoSize = true;
            this.radbtnUseIp.Location = new System.Drawing.Point(10, 46);
            this.radbtnUseIp.Name = "radbtnUseIp";
            this.radbtnUseIp.Size = new System.Drawing.Size(83, 17);
            this.radbtnUseIp.TabIndex = 13;
            this.radbtnUseIp.TabStop = true;
            this.radbtnUseIp.Text = "Use TCP/IP";
            this.radbtnUseIp.UseVisualStyleBackColor = true;
            this.radbtnUseIp.CheckedChanged += new System.EventHandler(this.radbtnUseIp_CheckedChanged);
            // 
            // radbtnUseName
            // 
            this.radbtnUseName.AutoSize = true;
            this.radbtnUseName.Location = new System.Drawing.Point(10, 12);
            this.radbtnUseName.Name = "radbtnUseName";
            this.radbtnUseName.Size = new System.Drawing.Size(100, 17);
            this.radbtnUseName.TabIndex = 14;
            this.radbtnUseName.TabStop = true;
            this.radbtnUseName.Text = "Use Host Name";
            this.radbtnUseName.UseVisualStyleBackColor = true;
            this.radbtnUseName.CheckedChanged += new System.EventHandler(this.radbtnUseName_CheckedChanged);
            // 
            // tabControl1
            // 
            this.tabControl1.Controls.Add(this.tabPage1);
            this.tabControl1.Controls.Add(this.tabPage3);
            this.tabControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControl1.Location = new System.Drawing.Point(0, 0);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(580, 350);
            this.tabControl1.TabIndex = 0;
            // 
            // tabPage1
            // 
            this.tabPage1.Controls.Add(this.btnMoreSettings);
            this.tabPage1.Controls.Add(this.groupBox1);
            this.tabPage1.Controls.Add(this.btnRetrieve);
            this.tabPage1.Controls.Add(this.label4);
            this.tabPage1.Controls.Add(this.cbDatabaseList);
            this.tabPage1.Controls.Add(this.groupBoxHost);
            this.tabPage1.Location = new System.Drawing.Point(4, 22);
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage1.Size = new System.Drawing.Size(572, 324);
            this.tabPage1.TabIndex = 0;
            this.tabPage1.Text = "Connection";
            this.tabPage1.UseVisualStyleBackColor = true;
            // 
            // btnMoreSettings
            // 
            this.btnMoreSettings.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnMoreSettings.Location = new System.Drawing.Point(10, 283);
            this.btnMoreSettings.Name = "btnMoreSettings";
            this.btnMoreSettings.Size = new System.Drawing.Size(150, 26);
            this.btnMoreSettings.TabIndex = 76;
            this.btnMoreSettings.Text = "Advanced Settings";
            this.btnMoreSettings.UseVisualStyleBackColor = true;
            this.btnMoreSettings.Visible = false;
            this.btnMoreSettings.Click += new System.EventHandler(this.btnMoreSettings_Click_1);
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.tbPassword);
            this.groupBox1.Controls.Add(this.rbWindowsAuth);
            this.groupBox1.Controls.Add(this.tbUsername);
            this.groupBox1.Controls.Add(this.label2);
            this.groupBox1.Controls.Add(this.rbSQLServerAuth);
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Location = new System.Drawing.Point(10, 152);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(501, 124);
            this.groupBox1.TabIndex = 10;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Server Authentication";
            // 
            // btnRetrieve
            // 
            this.btnRetrieve.Location = new System.Drawing.Point(345, 115);
            this.btnRetrieve.Name = "btnRetrieve";
            this.btnRetrieve.Size = new System.Drawing.Size(65, 22);
            this.btnRetrieve.TabIndex = 8;
            this.btnRetrieve.Text = "Retrieve";
            this.btnRetrieve.UseVisualStyleBackColor = true;
            this.btnRetrieve.Click += new System.EventHandler(this.btnRetrieve_Click);
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(20, 120);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(56, 13);
            this.label4.TabIndex = 7;
            this.label4.Text = "Database:";
            // 
            // cbDatabaseList
            // 
            this.cbDatabaseList.FormattingEnabled = true;
            this.cbDatabaseList.Location = new System.Drawing.Point(122, 115);
            this.cbDatabaseList.Name = "cbDatabaseList";
            this.cbDatabaseList.Size = new System.Drawing.Size(217, 21);
            this.cbDatabaseList.TabIndex = 4;
            // 
            // tabPage3
            // 
            this.tabPage3.Controls.Add(this.sshConnectionControl1);
            this.tabPage3.Location = new System.Drawing.Point(4, 22);
            this.tabPage3.Name = "tabPage3";
            this.tabPage3.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage3.Size = new System.Drawing.Size(572, 324);
            this.tabPage3.TabIndex = 2;
            this.tabPage3.Text = "SSH Tunnel";
            this.tabPage3.UseVisualStyleBackColor = true;
            // 
            // sshConnectionControl1
            // 
            this.sshConnectionControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.sshConnectionControl1.Location = new System.Drawing.Point(3, 3);
            this.sshConnectionControl1.Name = "sshConnectionControl1";
            this.sshConnectionControl1.Size = new System.Drawing.Size(566, 318);
            this.sshConnectionControl1.TabIndex = 1;
            // 
            // SqlServerControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.tabControl1);
            this.Name = "SqlServerControl";
            this.Size = new System.Drawing.Size(580, 350);
            this.groupBoxHost.ResumeLayout(false);
            this.panelHost.ResumeLayout(false);
            this.panelSQLAzure.ResumeLayout(false);
            this.panelSQLAzure.PerformLayout();
            this.panelSQLServer.ResumeLayout(false);
            this.panelSQLServer.PerformLayout();
            this.tabControl1.ResumeLayout(false);
            this.tabPage1.ResumeLayout(false);
            this.tabPage1.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.tabPage3.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion
    }
}
