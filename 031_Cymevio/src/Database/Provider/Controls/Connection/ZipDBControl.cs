/*
 * Provides a single-tab editor for a ZipDB file connection, backed by a ZipDBConnectionInfo held
 * by the control. EditData parses a connection string into that object and shows its file,
 * database name and password. SetConnectionString copies the form back and hands the object to the
 * base class. The Open and New buttons only fill the file box from a file dialog, and the password
 * check box enables or clears the password field.
 */
using System;
using System.ComponentModel;
using System.Data.Sql;
using System.Drawing;
using System.Windows.Forms;

using Cymevio.Common.Shared.Win;
using Cymevio.Common.Utility;
using Cymevio.Database.Objects.Connection;
using Cymevio.Database.Provider.Schema;
using Cymevio.Database.Provider.Util;

using MySql.Data.MySqlClient;

namespace Cymevio.Database.Provider.Controls.Connection
{
    public class ZipDBControl : BaseControl
    {
        /// <summary>
        /// Dialog filter shared by the Open and New buttons, listing only .zdb files.
        /// </summary>
        const string filter = "ZipDB Database (*.zdb)|*.zdb";

        private IContainer components;
        private Button btnSaveDb;
        private Button btnOpenDb;
        private TextBox tbOpenDb;
        private TabControl tabControl1;
        private TabPage tabPage1;
        private Label label7;
        private CheckBox cbPassword;
        private TextBox tbPassword;
        private Label label1;
        private TextBox tbDb;
        private Label label2;

        private ZipDBConnectionInfo database = new ZipDBConnectionInfo();

        public ZipDBControl()
        {
            InitializeComponent();
        }

        public ZipDBConnectionInfo ConnectionInfo
        {
            get { return database; }
            set { database = value; }
        }

        public override void EditData(string conStr, bool useSSH, string sshConStr)
        {
            database.Init(conStr);

            tbOpenDb.Text = database.Source;
            tbDb.Text = database.DatabaseName;
            tbPassword.Text = database.Password;
            // Checking the box here raises cbPassword_CheckedChanged, which enables the field; an
            // empty stored password leaves the box unchecked.
            cbPassword.Checked = tbPassword.Text.Length > 0;
            Application.DoEvents();
        }

        /// <summary>
        /// With no file chosen this shows a message and returns before base.ConnectionInfo is set,
        /// so the earlier value stays. An unchecked password box stores an empty password whatever
        /// the text holds.
        /// </summary>
        public override void SetConnectionString()
        {
            string fileName = string.Empty;

            fileName = tbOpenDb.Text;

            if (fileName.Length == 0)
            {
                MessageBox.Show("Database file must be specified.");
                return;
            }

            if (cbPassword.Checked)
            {
                database.Password = tbPassword.Text;
            }
            else
                database.Password = string.Empty;

            database.DatabaseName = tbDb.Text;
            database.Source = fileName;

            if (cbPassword.Checked)
                database.Password = tbPassword.Text;

            database.ToString();

            base.ConnectionInfo = database;
        }

        private void btnSave_Click(object sender, EventArgs e)
        {
            // An empty string result leaves the current path in place.
            string file = GuiHelper.SaveFile("db3", filter);
            if (file != string.Empty)
            {
                tbOpenDb.Text = file;
            }
        }

        private void btnBrowse_Click(object sender, EventArgs e)
        {
            // Single selection: only the first returned path is used, and an empty array leaves
            // the box unchanged.
            string[] files = GuiHelper.OpenFile(null, filter, false);
            if (files.Length > 0)
            {
                tbOpenDb.Text = files[0];
            }
        }

        /// <summary>
        /// Unchecking also clears the text, so checking the box again starts from an empty
        /// password.
        /// </summary>
        private void cbPassword_CheckedChanged(object sender, EventArgs e)
        {
            if (cbPassword.Checked)
            {
                tbPassword.Enabled = true;
            }
            else
            {
                tbPassword.Enabled = false;
                tbPassword.Text = string.Empty;
            }
        }

        /// <summary>
        /// Requires a file path and a database name, stopping with an error box at the first one
        /// that is empty; the password is not checked.
        /// </summary>
        public override bool ValidateConnection()
        {
            string fileName = tbOpenDb.Text;

            if (fileName.Length == 0)
            {
                MessageBox.Show("Database file could not be empty.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }

            if (tbDb.Text.Length == 0)
            {
                MessageBox.Show("Database name could not be empty.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }

            return true;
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
            this.cbPassword = new CheckBox();
            this.tbPassword = new TextBox();
            this.label7 = new Label();
            this.tbOpenDb = new TextBox();
            this.btnSaveDb = new Button();
            this.btnOpenDb = new Button();
            this.tabControl1 = new TabControl();
            this.tabPage1 = new TabPage();
            this.label2 = new Label();
            this.label1 = new Label();
            this.tbDb = new TextBox();
            this.tabControl1.SuspendLayout();
            this.tabPage1.SuspendLayout();
            this.SuspendLayout();
            // 
            // cbPassword
            // 
            this.cbPassword.AutoSize = true;
            this.cbPassword.BackColor = Color.Transparent;
            this.cbPassword.Location = new Point(13, 97);
            this.cbPassword.Name = "cbPassword";
            this.cbPassword.Size = new Size(75, 17);
            this.cbPassword.TabIndex = 5;
            this.cbPassword.Text = "Password:";
            this.cbPassword.UseVisualStyleBackColor = false;
            this.cbPassword.CheckedChanged += new EventHandler(this.cbPassword_CheckedChanged);
            // 
            // tbPassword
            // 
            this.tbPassword.Location = new Point(94, 95);
            this.tbPassword.Name = "tbPassword";
            this.tbPassword.PasswordChar = '*';
            this.tbPassword.Size = new Size(251, 20);
            this.tbPassword.TabIndex = 6;
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.BackColor = Color.Transparent;
            this.label7.Location = new Point(105, 17);
            this.label7.Name = "label7";
            this.label7.Size = new Size(242, 13);
            this.label7.TabIndex = 4;
            this.label7.Text = "Please provide an ZipDB database file to connect";
            // 
            // tbOpenDb
            // 
            this.tbOpenDb.BackColor = SystemColors.Window;
            this.tbOpenDb.Location = new Point(94, 42);
            this.tbOpenDb.Name = "tbOpenDb";
            this.tbOpenDb.Size = new Size(345, 20);
            this.tbOpenDb.TabIndex = 0;
            // 
            // btnSaveDb
            // 
            this.btnSaveDb.Location = new Point(511, 40);
            this.btnSaveDb.Name = "btnSaveDb";
            this.btnSaveDb.Size = new Size(55, 23);
            this.btnSaveDb.TabIndex = 3;
            this.btnSaveDb.Text = "New";
            this.btnSaveDb.UseVisualStyleBackColor = true;
            this.btnSaveDb.Click += new EventHandler(this.btnSave_Click);
            // 
            // btnOpenDb
            // 
            this.btnOpenDb.Location = new Point(445, 39);
            this.btnOpenDb.Name = "btnOpenDb";
            this.btnOpenDb.Size = new Size(60, 23);
            this.btnOpenDb.TabIndex = 1;
            this.btnOpenDb.Text = "Open";
            this.btnOpenDb.UseVisualStyleBackColor = true;
            this.btnOpenDb.Click += new EventHandler(this.btnBrowse_Click);
            // 
            // tabControl1
            // 
            this.tabControl1.Controls.Add(this.tabPage1);
            this.tabControl1.Dock = DockStyle.Fill;
            this.tabControl1.Location = new Point(0, 0);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new Size(580, 350);
            this.tabControl1.TabIndex = 2;
            // 
            // tabPage1
            // 
            this.tabPage1.Controls.Add(this.label2);
            this.tabPage1.Controls.Add(this.label1);
            this.tabPage1.Controls.Add(this.tbDb);
            this.tabPage1.Controls.Add(this.btnSaveDb);
            this.tabPage1.Controls.Add(this.btnOpenDb);
            this.tabPage1.Controls.Add(this.cbPassword);
            this.tabPage1.Controls.Add(this.tbPassword);
            this.tabPage1.Controls.Add(this.label7);
            this.tabPage1.Controls.Add(this.tbOpenDb);
            this.tabPage1.Location = new Point(4, 22);
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.Padding = new Padding(3);
            this.tabPage1.Size = new Size(572, 324);
            this.tabPage1.TabIndex = 0;
            this.tabPage1.Text = "Connection";
            this.tabPage1.UseVisualStyleBackColor = true;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.BackColor = Color.Transparent;
            this.label2.Location = new Point(10, 45);
            this.label2.Name = "label2";
            this.label2.Size = new Size(26, 13);
            this.label2.TabIndex = 9;
            this.label2.Text = "File:";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.BackColor = Color.Transparent;
            this.label1.Location = new Point(10, 72);
            this.label1.Name = "label1";
            this.label1.Size = new Size(56, 13);
            this.label1.TabIndex = 8;
            this.label1.Text = "Database:";
            // 
            // tbDb
            // 
            this.tbDb.Location = new Point(94, 69);
            this.tbDb.Name = "tbDb";
            this.tbDb.Size = new Size(251, 20);
            this.tbDb.TabIndex = 7;
            // 
            // ZipDBControl
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.tabControl1);
            this.Name = "ZipDBControl";
            this.Size = new Size(580, 350);
            this.tabControl1.ResumeLayout(false);
            this.tabPage1.ResumeLayout(false);
            this.tabPage1.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}
