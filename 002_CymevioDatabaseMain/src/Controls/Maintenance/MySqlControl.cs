/*
 * Lets a user pick tables from the default database provider, run one of four maintenance
 * operations on them through MySQLMaintenance, and see the returned DataTable in a grid.
 * InitEditor must run before any action button is used, because it creates _maintenance, sets
 * provider and fills the check-box list. Each action button passes a fixed operation name to
 * DoWork. DoWork collects the checked table names through GetTableList and calls the matching
 * MySQLMaintenance method. The two toolbar buttons only change which list items are checked.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;
using Cymevio.Common.Framework.Controls;
using Cymevio.Database.Logic.Maintenance;
using Cymevio.Database.Provider;
using Cymevio.Database.Provider.Data;
using Cymevio.Database.Provider.Data.Database;
using Cymevio.Database.Shared;
using Cymevio.Framework;

namespace Cymevio.Database.Main.Controls.Maintenance {
    public class MySqlControl : BaseWorkControl {
        #region Fields
        private IContainer components;
        private DevComponents.DotNetBar.Controls.ListViewEx _tableListView;
        private ColumnHeader _tableNameColumnHeader;
        private ToolStrip _menuToolStrip;
        private DataGridView _maintenanceResultsDataGridView;
        private ToolStripButton _selectAllToolStripButton;
        private SplitContainer splitContainer1;
        private ToolStripButton _selectNoneToolStripButton;
        private ToolStripSeparator _seperatorToolStripSeparator;
        private DevComponents.DotNetBar.ButtonX _selectNoneButton;
        private DevComponents.DotNetBar.ButtonX _analyzeButton;
        private DevComponents.DotNetBar.ButtonX _optimizeButton;
        private DevComponents.DotNetBar.ButtonX _checkButton1;
        /// <summary>
        /// Created in InitEditor; DoWork dereferences it, so clicking an action button before
        /// InitEditor runs throws a NullReferenceException.
        /// </summary>
        private MySQLMaintenance _maintenance;
        #endregion

        #region Code
        #region Construction and Destruction
        // Dispose
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent() {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MySqlControl));
            this._tableListView = new DevComponents.DotNetBar.Controls.ListViewEx();
            this._tableNameColumnHeader = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this._menuToolStrip = new System.Windows.Forms.ToolStrip();
            this._selectAllToolStripButton = new System.Windows.Forms.ToolStripButton();
            this._selectNoneToolStripButton = new System.Windows.Forms.ToolStripButton();
            this._seperatorToolStripSeparator = new System.Windows.Forms.ToolStripSeparator();
            this._maintenanceResultsDataGridView = new System.Windows.Forms.DataGridView();
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this._selectNoneButton = new DevComponents.DotNetBar.ButtonX();
            this._analyzeButton = new DevComponents.DotNetBar.ButtonX();
            this._optimizeButton = new DevComponents.DotNetBar.ButtonX();
            this._checkButton1 = new DevComponents.DotNetBar.ButtonX();
            this._menuToolStrip.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._maintenanceResultsDataGridView)).BeginInit();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.SuspendLayout();
            // 
            // _tableListView
            // 
            this._tableListView.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this._tableListView.Border.Class = "ListViewBorder";
            this._tableListView.CheckBoxes = true;
            this._tableListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this._tableNameColumnHeader});
            this._tableListView.Location = new System.Drawing.Point(0, 0);
            this._tableListView.Name = "_tableListView";
            this._tableListView.Size = new System.Drawing.Size(803, 346);
            this._tableListView.TabIndex = 0;
            this._tableListView.UseCompatibleStateImageBehavior = false;
            this._tableListView.View = System.Windows.Forms.View.Details;
            // 
            // _tableNameColumnHeader
            // 
            this._tableNameColumnHeader.Text = "Table name";
            this._tableNameColumnHeader.Width = 491;
            // 
            // _menuToolStrip
            // 
            this._menuToolStrip.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this._menuToolStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this._selectAllToolStripButton,
            this._seperatorToolStripSeparator,
            this._selectNoneToolStripButton});
            this._menuToolStrip.Location = new System.Drawing.Point(0, 0);
            this._menuToolStrip.Name = "_menuToolStrip";
            this._menuToolStrip.Size = new System.Drawing.Size(910, 25);
            this._menuToolStrip.TabIndex = 7;
            this._menuToolStrip.Text = "toolStrip1";
            // 
            // _selectAllToolStripButton
            // 
            this._selectAllToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this._selectAllToolStripButton.Image = ((System.Drawing.Image)(resources.GetObject("_selectAllToolStripButton.Image")));
            this._selectAllToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this._selectAllToolStripButton.Name = "_selectAllToolStripButton";
            this._selectAllToolStripButton.Size = new System.Drawing.Size(54, 22);
            this._selectAllToolStripButton.Text = "Select All";
            this._selectAllToolStripButton.Click += new System.EventHandler(this._selectAllToolStripButton_Click);
            // 
            // _selectNoneToolStripButton
            // 
            this._selectNoneToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this._selectNoneToolStripButton.Image = ((System.Drawing.Image)(resources.GetObject("_selectNoneToolStripButton.Image")));
            this._selectNoneToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this._selectNoneToolStripButton.Name = "_selectNoneToolStripButton";
            this._selectNoneToolStripButton.Size = new System.Drawing.Size(65, 22);
            this._selectNoneToolStripButton.Text = "Select None";
            this._selectNoneToolStripButton.Click += new System.EventHandler(this._selectNoneToolStripButton_Click);
            // 
            // _seperatorToolStripSeparator
            // 
            this._seperatorToolStripSeparator.Name = "_seperatorToolStripSeparator";
            this._seperatorToolStripSeparator.Size = new System.Drawing.Size(6, 25);
            // 
            // _maintenanceResultsDataGridView
            // 
            this._maintenanceResultsDataGridView.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this._maintenanceResultsDataGridView.Dock = System.Windows.Forms.DockStyle.Fill;
            this._maintenanceResultsDataGridView.Location = new System.Drawing.Point(0, 0);
            this._maintenanceResultsDataGridView.Name = "_maintenanceResultsDataGridView";
            this._maintenanceResultsDataGridView.Size = new System.Drawing.Size(910, 327);
            this._maintenanceResultsDataGridView.TabIndex = 8;
            // 
            // splitContainer1
            // 
            this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer1.Location = new System.Drawing.Point(0, 25);
            this.splitContainer1.Name = "splitContainer1";
            this.splitContainer1.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.Controls.Add(this._selectNoneButton);
            this.splitContainer1.Panel1.Controls.Add(this._analyzeButton);
            this.splitContainer1.Panel1.Controls.Add(this._optimizeButton);
            this.splitContainer1.Panel1.Controls.Add(this._checkButton1);
            this.splitContainer1.Panel1.Controls.Add(this._tableListView);
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.Controls.Add(this._maintenanceResultsDataGridView);
            this.splitContainer1.Size = new System.Drawing.Size(910, 680);
            this.splitContainer1.SplitterDistance = 349;
            this.splitContainer1.TabIndex = 9;
            // 
            // _selectNoneButton
            // 
            this._selectNoneButton.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this._selectNoneButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this._selectNoneButton.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
            this._selectNoneButton.Location = new System.Drawing.Point(809, 99);
            this._selectNoneButton.Name = "_selectNoneButton";
            this._selectNoneButton.Size = new System.Drawing.Size(86, 23);
            this._selectNoneButton.TabIndex = 5;
            this._selectNoneButton.Text = "Repair";
            this._selectNoneButton.Click += new System.EventHandler(this._selectNoneButton_Click);
            // 
            // _analyzeButton
            // 
            this._analyzeButton.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this._analyzeButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this._analyzeButton.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
            this._analyzeButton.Location = new System.Drawing.Point(809, 12);
            this._analyzeButton.Name = "_analyzeButton";
            this._analyzeButton.Size = new System.Drawing.Size(86, 23);
            this._analyzeButton.TabIndex = 4;
            this._analyzeButton.Text = "Analyze";
            this._analyzeButton.Click += new System.EventHandler(this.analyzeButton_Click);
            // 
            // _optimizeButton
            // 
            this._optimizeButton.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this._optimizeButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this._optimizeButton.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
            this._optimizeButton.Location = new System.Drawing.Point(809, 70);
            this._optimizeButton.Name = "_optimizeButton";
            this._optimizeButton.Size = new System.Drawing.Size(86, 23);
            this._optimizeButton.TabIndex = 3;
            this._optimizeButton.Text = "Optimize";
            this._optimizeButton.Click += new System.EventHandler(this._OptimizeButton_Click);
            // 
            // _checkButton1
            // 
            this._checkButton1.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this._checkButton1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this._checkButton1.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
            this._checkButton1.Location = new System.Drawing.Point(809, 41);
            this._checkButton1.Name = "_checkButton1";
            this._checkButton1.Size = new System.Drawing.Size(86, 23);
            this._checkButton1.TabIndex = 2;
            this._checkButton1.Text = "Check";
            this._checkButton1.Click += new System.EventHandler(this._checkButton1_Click);
            // 
            // MySqlControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.splitContainer1);
            this.Controls.Add(this._menuToolStrip);
            this.Name = "MySqlControl";
            this.Size = new System.Drawing.Size(910, 705);
            this._menuToolStrip.ResumeLayout(false);
            this._menuToolStrip.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this._maintenanceResultsDataGridView)).EndInit();
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            this.splitContainer1.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

        #region Initialisation
        //Contruction
        public MySqlControl() {
            InitializeComponent();
        }
        /// <summary>
        /// This will be called when the editor is first loaded
        /// </summary>
        /// <param name="provider"></param>
        /// <param name="parentForm"></param>
        /// <param name="ifsp"></param>
        /// <param name="hint"></param>
        public override void InitEditor(DatabaseProvider provider, Form parentForm, Cymevio.Common.Framework.Services.IFrameworkServiceProvider ifsp, object hint) {
            base.InitEditor(provider, parentForm, ifsp, hint);

            // Created only after base.InitEditor has run, with ims passed as is.
            _maintenance = new MySQLMaintenance( ims );

            // DoWork hands this provider to every maintenance call; PopulateTables also reads its
            // table list from ProviderFactory.GetDefaultProvider.
            this.provider = ProviderFactory.GetDefaultProvider();

            PopulateTables();
        }

        public void PopulateTables() {
            // The cast requires LoadTableList to return a List<DbBaseData>, and the foreach then
            // casts each element to TableData, throwing InvalidCastException on any other element
            // type.
            List<DbBaseData> _tables = (List<DbBaseData>)ProviderFactory.GetDefaultProvider().LoadTableList( false );
            foreach (TableData table in _tables) {
                var item = new ListViewItem( table.Name );
                // The item key is set to the table name because GetTableList reads Name, not Text,
                // to build the list sent to maintenance.
                item.Name = table.Name;
                // Every table starts checked, so an action run right after loading covers all
                // tables.
                item.Checked = true;
                // Items are appended without clearing the list, so each call adds one more row per
                // table.
                _tableListView.Items.Add( item );
            }
        }
        #endregion

        #region Events

        #region Toolbar

        private void analyzeButton_Click( object sender, EventArgs e ) {
            DoWork( "Analyze" );
        }

        private void _checkButton1_Click( object sender, EventArgs e ) {
            DoWork( "Check" );
        }

        private void _OptimizeButton_Click( object sender, EventArgs e ) {
            DoWork( "Optimize" );
        }

        /// <summary>
        /// This handler is wired to the button labelled Repair and runs the repair operation.
        /// </summary>
        private void _selectNoneButton_Click( object sender, EventArgs e ) {
            DoWork( "Repair" );
        }

        private void _selectNoneToolStripButton_Click( object sender, EventArgs e ) {
            foreach (ListViewItem table in _tableListView.Items) {
                table.Checked = false;
            }
        }


        #endregion

        #endregion

        #region Methods

        /// <summary>
        /// workName must match one of the four case labels exactly; any other string leaves
        /// resultsTable null, and binding null empties the grid.
        /// </summary>
        public void DoWork( string workName ) {
            Cursor.Current = Cursors.WaitCursor;
            DataTable resultsTable = null;
            switch (workName) {
                case "Check":
                    // The table list is read at click time, so with nothing checked an empty list
                    // is passed on.
                    resultsTable = _maintenance.Check( provider, GetTableList() );
                    break;
                case "Optimize":
                    resultsTable = _maintenance.Optimize( provider, GetTableList() );
                    break;
                case "Repair":
                    resultsTable = _maintenance.Repair( provider, GetTableList() );
                    break;
                case "Analyze":
                    resultsTable = _maintenance.Analyze( provider, GetTableList() );
                    break;
            }
            _maintenanceResultsDataGridView.DataSource = resultsTable;
            Cursor.Current = Cursors.Default;
        }


        #endregion

        private void _selectAllToolStripButton_Click( object sender, EventArgs e ) {
            foreach (ListViewItem table in _tableListView.Items) {
                table.Checked = true;
            }
        }

        public List<string> GetTableList() {
            var returnValue = new List<string>();
            // Only checked items are collected; with none checked the result is an empty list, not
            // null.
            foreach (ListViewItem item in _tableListView.CheckedItems) {
                returnValue.Add( item.Name );
            }
            return returnValue;
        }
        #endregion
    }
}
