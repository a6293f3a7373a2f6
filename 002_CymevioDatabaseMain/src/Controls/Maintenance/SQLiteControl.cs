/*
 * A maintenance panel whose two buttons run a vacuum and an integrity check through a
 * SQLiteMaintenance helper. InitEditor must be called before either button is clicked, because it
 * creates the helper that both click handlers use. Each click passes the provider returned by
 * ProviderLocator.GetProvider() at that moment, not the provider handed to InitEditor.
 */
namespace Cymevio.Database.Main.Controls.Maintenance
{
    using DevComponents.DotNetBar;
    using global::Cymevio.Common.Framework.Controls;
    using global::Cymevio.Database.Logic.Maintenance;
    using global::Cymevio.Database.Provider;
    using global::Cymevio.Framework.Services;
    using global::Cymevio.Common.Framework.Services;
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;

    public class SQLiteControl : BaseWorkControl
    {
        private IContainer components;
        private ButtonX butVacuum;
        private ButtonX butIntegrity;
        private GroupBox groupMaintenance;
        /// <summary>
        /// Stays null until InitEditor runs.
        /// </summary>
        private SQLiteMaintenance maintenance;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Places both buttons at the same x offset inside the group box, one below the other, and
        /// wires their Click events to the handlers below.
        /// </summary>
        private void InitializeComponent()
        {
            this.butVacuum = new ButtonX();
            this.butIntegrity = new ButtonX();
            this.groupMaintenance = new GroupBox();
            this.groupMaintenance.SuspendLayout();
            base.SuspendLayout();
            this.butVacuum.AccessibleRole = AccessibleRole.PushButton;
            this.butVacuum.BackColor = SystemColors.Control;
            this.butVacuum.Location = new Point(0x65, 0x2e);
            this.butVacuum.Name = "butVacuum";
            this.butVacuum.Size = new Size(0xe1, 0x17);
            this.butVacuum.TabIndex = 0;
            this.butVacuum.Text = "Vacuum Database";
            this.butVacuum.Click += new EventHandler(this.but_VacuumDatabase);
            this.butIntegrity.AccessibleRole = AccessibleRole.PushButton;
            this.butIntegrity.BackColor = SystemColors.Control;
            this.butIntegrity.Location = new Point(0x65, 0x55);
            this.butIntegrity.Name = "butIntegrity";
            this.butIntegrity.Size = new Size(0xe1, 0x17);
            this.butIntegrity.TabIndex = 1;
            this.butIntegrity.Text = "Run Integrity Check";
            this.butIntegrity.Click += new EventHandler(this.but_IntegrityCheck);
            this.groupMaintenance.Controls.Add(this.butVacuum);
            this.groupMaintenance.Controls.Add(this.butIntegrity);
            this.groupMaintenance.Location = new Point(0x10, 14);
            this.groupMaintenance.Name = "groupMaintenance";
            this.groupMaintenance.Size = new Size(0x1c8, 0x9d);
            this.groupMaintenance.TabIndex = 2;
            this.groupMaintenance.TabStop = false;
            this.groupMaintenance.Text = "SQLite Maintenance";
            base.AutoScaleDimensions = new SizeF(6f, 13f);
            base.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = SystemColors.Window;
            base.Controls.Add(this.groupMaintenance);
            base.Name = "SQLiteControl";
            base.Size = new Size(700, 0x233);
            this.groupMaintenance.ResumeLayout(false);
            base.ResumeLayout(false);
        }

        public SQLiteControl()
        {
            this.InitializeComponent();
        }

        private void but_IntegrityCheck(object sender, EventArgs e)
        {
            this.maintenance.IntegrityCheck(ProviderLocator.GetProvider());
        }

        private void but_VacuumDatabase(object sender, EventArgs e)
        {
            this.maintenance.VacuumDatabase(ProviderLocator.GetProvider());
        }

        public override void InitEditor(DatabaseProvider provider, Form parentForm, IFrameworkServiceProvider ifsp, object hint)
        {
            base.InitEditor(provider, parentForm, ifsp, hint);
            // Built after the base InitEditor call and given the inherited ims member.
            this.maintenance = new SQLiteMaintenance(this.ims);
        }
    }
}
