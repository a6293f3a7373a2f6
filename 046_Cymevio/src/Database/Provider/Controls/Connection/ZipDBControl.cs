/*
 * A WinForms panel for editing a ZipDB connection. EditData parses a connection string into the
 * held ZipDBConnectionInfo and fills the file, database and password boxes. SetConnectionString
 * copies those boxes back into the same object and assigns it to BaseConnectionString. The Open
 * and New buttons fill in the file path from a file dialog. The password box is enabled only while
 * its checkbox is ticked.
 */
using System;
using System.Windows.Forms;
using Cymevio.Database.Objects.Connection;
using Cymevio.Database.Provider.Util;

namespace Cymevio.Database.Provider.Controls.Connection
{
    public class ZipDBControl : BaseControl
    {
        private const string filter = "ZipDB Database (*.zdb)|*.zdb";
        private System.ComponentModel.IContainer components;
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
        /// <summary>
        /// Shared by EditData and SetConnectionString, so values parsed in EditData persist until
        /// SetConnectionString overwrites them; the ConnectionInfo setter replaces the whole
        /// object.
        /// </summary>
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
            tbDb.Text = database.Database;
            tbPassword.Text = database.Password;

            // Setting Checked raises cbPassword_CheckedChanged, which enables the password box
            // when a password exists, or disables it otherwise.
            cbPassword.Checked = tbPassword.Text.Length > 0;
            Application.DoEvents();
        }

        public override void SetConnectionString()
        {
            var path = string.Empty;

            path = tbOpenDb.Text;

            // An empty path shows a message and returns before anything is written, so neither the
            // connection info nor BaseConnectionString changes.
            if (path.Length == 0)
            {
                MessageBox.Show("Database file must be specified.");
                return;
            }

            // An unticked box clears the stored password, so one loaded earlier by EditData is not
            // carried into the new connection.
            if (cbPassword.Checked)
            {
                database.Password = tbPassword.Text;
            }
            else
            {
                database.Password = string.Empty;
            }

            database.Database = tbDb.Text;
            database.Source = path;

            if (cbPassword.Checked)
            {
                database.Password = tbPassword.Text;
            }

            database.ToString();
            BaseConnectionString = database;
        }

        private void btnSave_Click(object sender, EventArgs e)
        {
            var file = GuiHelper.SaveFile("db3", filter);

            // An empty result leaves the current path in the box unchanged.
            if (file != string.Empty)
            {
                tbOpenDb.Text = file;
            }
        }

        private void btnBrowse_Click(object sender, EventArgs e)
        {
            var files = GuiHelper.OpenFile(null, filter, false);

            // Only the first returned path is used.
            if (files.Length != 0)
            {
                tbOpenDb.Text = files[0];
            }
        }

        private void cbPassword_CheckedChanged(object sender, EventArgs e)
        {
            if (cbPassword.Checked)
            {
                tbPassword.Enabled = true;
            }
            else
            {
                tbPassword.Enabled = false;
                // Clearing the text means unticking discards a typed password; ticking again
                // starts from an empty box.
                tbPassword.Text = string.Empty;
            }
        }

        public override bool ValidateConnection()
        {
            // Only checks that the file and database name are non-empty; it does not check that
            // the file exists, and the password is never checked.
            if (tbOpenDb.Text.Length == 0)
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
            cbPassword = new CheckBox();
            tbPassword = new TextBox();
            label7 = new Label();
            tbOpenDb = new TextBox();
            btnSaveDb = new Button();
            btnOpenDb = new Button();
            tabControl1 = new TabControl();
            tabPage1 = new TabPage();
            label2 = new Label();
            label1 = new Label();
            tbDb = new TextBox();
            tabControl1.SuspendLayout();
            tabPage1.SuspendLayout();
            SuspendLayout();
            cbPassword.AutoSize = true;
            cbPassword.BackColor = System.Drawing.Color.Transparent;
            cbPassword.Location = new System.Drawing.Point(13, 97);
            cbPassword.Name = "cbPassword";
            cbPassword.Size = new System.Drawing.Size(75, 17);
            cbPassword.TabIndex = 5;
            cbPassword.Text = "Password:";
            cbPassword.UseVisualStyleBackColor = false;
            cbPassword.CheckedChanged += new EventHandler(cbPassword_CheckedChanged);
            tbPassword.Location = new System.Drawing.Point(94, 95);
            tbPassword.Name = "tbPassword";
            tbPassword.PasswordChar = '*';
            tbPassword.Size = new System.Drawing.Size(251, 20);
            tbPassword.TabIndex = 6;
            label7.AutoSize = true;
            label7.BackColor = System.Drawing.Color.Transparent;
            label7.Location = new System.Drawing.Point(105, 17);
            label7.Name = "label7";
            label7.Size = new System.Drawing.Size(242, 13);
            label7.TabIndex = 4;
            label7.Text = "Please provide an ZipDB database file to connect";
            tbOpenDb.BackColor = System.Drawing.SystemColors.Window;
            tbOpenDb.Location = new System.Drawing.Point(94, 42);
            tbOpenDb.Name = "tbOpenDb";
            tbOpenDb.Size = new System.Drawing.Size(345, 20);
            tbOpenDb.TabIndex = 0;
            btnSaveDb.Location = new System.Drawing.Point(511, 40);
            btnSaveDb.Name = "btnSaveDb";
            btnSaveDb.Size = new System.Drawing.Size(55, 23);
            btnSaveDb.TabIndex = 3;
            btnSaveDb.Text = "New";
            btnSaveDb.UseVisualStyleBackColor = true;
            btnSaveDb.Click += new EventHandler(btnSave_Click);
            btnOpenDb.Location = new System.Drawing.Point(445, 39);
            btnOpenDb.Name = "btnOpenDb";
            btnOpenDb.Size = new System.Drawing.Size(60, 23);
            btnOpenDb.TabIndex = 1;
            btnOpenDb.Text = "Open";
            btnOpenDb.UseVisualStyleBackColor = true;
            btnOpenDb.Click += new EventHandler(btnBrowse_Click);
            tabControl1.Controls.Add(tabPage1);
            tabControl1.Dock = DockStyle.Fill;
            tabControl1.Location = new System.Drawing.Point(0, 0);
            tabControl1.Name = "tabControl1";
            tabControl1.SelectedIndex = 0;
            tabControl1.Size = new System.Drawing.Size(580, 350);
            tabControl1.TabIndex = 2;
            tabPage1.Controls.Add(label2);
            tabPage1.Controls.Add(label1);
            tabPage1.Controls.Add(tbDb);
            tabPage1.Controls.Add(btnSaveDb);
            tabPage1.Controls.Add(btnOpenDb);
            tabPage1.Controls.Add(cbPassword);
            tabPage1.Controls.Add(tbPassword);
            tabPage1.Controls.Add(label7);
            tabPage1.Controls.Add(tbOpenDb);
            tabPage1.Location = new System.Drawing.Point(4, 22);
            tabPage1.Name = "tabPage1";
            tabPage1.Padding = new Padding(3);
            tabPage1.Size = new System.Drawing.Size(572, 324);
            tabPage1.TabIndex = 0;
            tabPage1.Text = "Connection";
            tabPage1.UseVisualStyleBackColor = true;
            label2.AutoSize = true;
            label2.BackColor = System.Drawing.Color.Transparent;
            label2.Location = new System.Drawing.Point(10, 45);
            label2.Name = "label2";
            label2.Size = new System.Drawing.Size(26, 13);
            label2.TabIndex = 9;
            label2.Text = "File:";
            label1.AutoSize = true;
            label1.BackColor = System.Drawing.Color.Transparent;
            label1.Location = new System.Drawing.Point(10, 72);
            label1.Name = "label1";
            label1.Size = new System.Drawing.Size(56, 13);
            label1.TabIndex = 8;
            label1.Text = "Database:";
            tbDb.Location = new System.Drawing.Point(94, 69);
            tbDb.Name = "tbDb";
            tbDb.Size = new System.Drawing.Size(251, 20);
            tbDb.TabIndex = 7;
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(tabControl1);
            Name = "ZipDBControl";
            Size = new System.Drawing.Size(580, 350);
            tabControl1.ResumeLayout(false);
            tabPage1.ResumeLayout(false);
            tabPage1.PerformLayout();
            ResumeLayout(false);
        }
    }
}
