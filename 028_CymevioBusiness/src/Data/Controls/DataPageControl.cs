/*
 * Shows a data set as one tab per DataTable, each tab holding a DataPage, with a toolbar to add a
 * table, edit the schema of the selected table, or ask the host to save. Init takes the provider
 * and message service, and it must run before any toolbar button is used, because the handlers
 * read both fields. Each tab's text is the table name, and tab changes use that text to look up
 * CurrentDataTable, so the two must stay in step. Saving is left to whoever handles SavingDataSet,
 * and errors from adding or editing a table go to the message service's error dialog.
 */
using DevComponents.DotNetBar;
using Cymevio.Database.Provider.Xml;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

namespace Cymevio.Business.Data.Controls
{
    public class DataPageControl : UserControl
    {
        Cymevio.Database.Base.DataSetProvider dsProvider;
        Cymevio.Common.Framework.Services.IMessageService ims;
        /// <summary>
        /// Set only in superTabControl1_SelectedTabChanged from the selected tab's text, so it
        /// stays null until that event has fired.
        /// </summary>
        DataTable CurrentDataTable = null;

        private IContainer components = null;
        private CheckBoxItem cbNewParts;
        private CheckBoxItem cbRefurbishedParts;
        private CheckBoxItem checkBoxItem1;
        private CheckBoxItem checkBoxItem2;
        private Bar barStandard;
        private ButtonItem cmdNewPage;
        private ButtonItem cmdSave;
        private SuperTabControl superTabControl1;
        private StyleManager styleManager1;
        private ButtonItem cmDeleteTable;
        private ButtonItem cmdEditTable;

        public DataPageControl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Each call adds a tab for every table now in the data set and removes none of the tabs
        /// already present.
        /// </summary>
        public void Init(Cymevio.Database.Base.DataSetProvider dsProvider, Cymevio.Common.Framework.Services.IMessageService ims)
        {
            this.ims = ims;
            this.dsProvider = dsProvider;
            foreach (DataTable dt in dsProvider.TheDataSet.Tables)
            {
                AddTable(dt);
            }
        }

        /// <summary>
        /// The DataPage fills a panel, the tab item is attached to that panel, and both are added
        /// to the tab control. The tab text is set to the table name because the tab-change handler
        /// looks the table up by it.
        /// </summary>
        void AddTable(DataTable dt)
        {
            DataPage dp = new DataPage();
            dp.Init(dt);
            dp.Dock = DockStyle.Fill;
            
            SuperTabControlPanel stcp = new SuperTabControlPanel();
            stcp.Dock = DockStyle.Fill;
            stcp.Controls.Add(dp);

            SuperTabItem sTabItem = new SuperTabItem();
            sTabItem.AttachedControl = stcp;
            sTabItem.GlobalItem = false;
            sTabItem.Name = "tab1" + dt.TableName;
            sTabItem.Text = dt.TableName;
            this.superTabControl1.Controls.Add(stcp);
            this.superTabControl1.Tabs.Add(sTabItem);
        }

        private void cmdSave_Click(object sender, EventArgs e)
        {
            // Only raises the event with the Save source and writes nothing itself, so with no
            // subscriber the click does nothing.
            if (SavingDataSet != null)
                SavingDataSet(this, DataSetSaveEventSource.Save);
        }
        public event DataSetSavingObjectEventHandler SavingDataSet;
        public event ChangedEventHandler DataSetChanged;

        private void cmdNewPage_Click(object sender, EventArgs e)
        {
            try
            {
                XmlProvider dbProvider = new XmlProvider();
                // The proposed name counts the existing tables: with 3 tables the dialog opens on
                // "Table4".
                Cymevio.Database.Logic.Win.UI.TableSetupForm tableSetup = new Cymevio.Database.Logic.Win.UI.TableSetupForm("Table" + (dsProvider.TheDataSet.Tables.Count + 1).ToString(), this.ims, dbProvider);
                tableSetup.CanCreateTable = false;
                tableSetup.Init();
                tableSetup.NewTable("Table" + (dsProvider.TheDataSet.Tables.Count + 1).ToString());
                if (tableSetup.ShowDialog(this) == DialogResult.OK)
                {
                    DataTable newTable = tableSetup.newDbTable.GetAsDataTable();
                    // The table is added to the provider before its tab is made, so a tab never
                    // refers to a table the data set lacks.
                    dsProvider.AddTable(newTable);
                    this.AddTable(newTable);
                }
            }
            catch (Exception ex)
            {
                ims.ShowErrorDialog(ex);
            }
        }

        private void cmdEditTable_Click(object sender, EventArgs e)
        {
            try
            {
                XmlProvider dbProvider = new XmlProvider();
                Cymevio.Database.Logic.Win.UI.TableSetupForm tableSetup = new Cymevio.Database.Logic.Win.UI.TableSetupForm(CurrentDataTable.TableName, ims, dbProvider);
                tableSetup.CanCreateTable = false;
                // Clone copies the schema without rows, so the dialog works on a copy and the live
                // table is only changed by the merge below.
                Cymevio.Database.Objects.DbTable dt = new Cymevio.Database.Objects.DbTable(CurrentDataTable.Clone(), dbProvider);
                tableSetup.EditTable(dt);
                if (tableSetup.ShowDialog(this) == DialogResult.OK)
                {
                    DataTable newTable = tableSetup.newDbTable.GetAsDataTable();

                    // The tab text is renamed together with the table so that later tab changes
                    // still find it by name.
                    if (CurrentDataTable.TableName != newTable.TableName)
                    {
                        CurrentDataTable.TableName = newTable.TableName;
                        this.superTabControl1.SelectedTab.Text = newTable.TableName;
                    }

                    // First pass: every column of the edited schema is matched to a live column
                    // ignoring case, which takes over the new casing and type, or else is added as
                    // a new empty column. For example, a live "price" matched by "Price" is
                    // renamed to "Price". In ADO.NET, changing DataType on a column whose table
                    // already holds rows throws, and that ends in the error dialog.
                    foreach (DataColumn dc in newTable.Columns)
                    {
                        bool ColumnExists = false;
                        foreach (DataColumn dcClone in CurrentDataTable.Columns)
                        {
                            if (dc.ColumnName.Equals(dcClone.ColumnName, StringComparison.OrdinalIgnoreCase))
                            {
                                dcClone.ColumnName = dc.ColumnName;
                                ColumnExists = true;
                                if (dc.DataType != dcClone.DataType)
                                    dcClone.DataType = dc.DataType;
                                break;
                            }
                        }
                        if (!ColumnExists)
                        {
                            DataColumn newDC = new DataColumn(dc.ColumnName, dc.DataType);
                            CurrentDataTable.Columns.Add(newDC);
                        }
                    }
                    // Second pass: live columns with no match in the edited schema are collected
                    // first and removed afterwards, because removing from Columns while
                    // enumerating it throws.
                    List<DataColumn> removeList = new List<DataColumn>();
                    foreach (DataColumn dcClone in CurrentDataTable.Columns)
                    {
                        bool ColumnExists = false;
                        foreach (DataColumn dc in newTable.Columns)
                        {
                            if (dc.ColumnName.Equals(dcClone.ColumnName, StringComparison.OrdinalIgnoreCase))
                            {
                                dcClone.ColumnName = dc.ColumnName;
                                ColumnExists = true;
                                break;
                            }
                        }
                        if (!ColumnExists)
                        {
                            removeList.Add(dcClone);
                        }
                    }
                    foreach (DataColumn dcClone in removeList)
                    {
                        CurrentDataTable.Columns.Remove(dcClone);
                    }

                    
                    ((DataPage)((SuperTabControlPanel)this.superTabControl1.SelectedTab.AttachedControl).Controls[0]).Update(CurrentDataTable);

                    // Raised only after the page has been refreshed with the merged table.
                    if (DataSetChanged != null)
                        DataSetChanged(this, new EventArgs());
                }
            }
            catch (Exception ex)
            {
                ims.ShowErrorDialog(ex);
            }
        }

        private void cmEditDataSet_Click(object sender, EventArgs e)
        {

        }


        public delegate void ChangedEventHandler(object sender, EventArgs e);

        /// <summary>
        /// The second argument tells the handler which kind of save was asked for.
        /// </summary>
        public delegate void DataSetSavingObjectEventHandler(object sender, DataSetSaveEventSource e);

        private void superTabControl1_SelectedTabChanged(object sender, SuperTabStripSelectedTabChangedEventArgs e)
        {
            // DataTableCollection's string indexer returns null when no table has that name.
            CurrentDataTable = dsProvider.TheDataSet.Tables[e.NewValue.Text];
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the toolbar and tab control and wires the button clicks and SelectedTabChanged to
        /// the handlers above.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new Container();
            this.cbNewParts = new CheckBoxItem();
            this.cbRefurbishedParts = new CheckBoxItem();
            this.checkBoxItem1 = new CheckBoxItem();
            this.checkBoxItem2 = new CheckBoxItem();
            this.barStandard = new Bar();
            this.superTabControl1 = new SuperTabControl();
            this.styleManager1 = new StyleManager(this.components);
            this.cmdNewPage = new ButtonItem();
            this.cmdEditTable = new ButtonItem();
            this.cmDeleteTable = new ButtonItem();
            this.cmdSave = new ButtonItem();
            ((ISupportInitialize)(this.barStandard)).BeginInit();
            ((ISupportInitialize)(this.superTabControl1)).BeginInit();
            this.SuspendLayout();
            // 
            // cbNewParts
            // 
            this.cbNewParts.CheckBoxStyle = eCheckBoxStyle.RadioButton;
            this.cbNewParts.Checked = true;
            this.cbNewParts.CheckState = CheckState.Checked;
            this.cbNewParts.Name = "cbNewParts";
            this.cbNewParts.Text = "New Part";
            // 
            // cbRefurbishedParts
            // 
            this.cbRefurbishedParts.CheckBoxStyle = eCheckBoxStyle.RadioButton;
            this.cbRefurbishedParts.Name = "cbRefurbishedParts";
            this.cbRefurbishedParts.Text = "Refurbished Part";
            // 
            // checkBoxItem1
            // 
            this.checkBoxItem1.CheckBoxStyle = eCheckBoxStyle.RadioButton;
            this.checkBoxItem1.Checked = true;
            this.checkBoxItem1.CheckState = CheckState.Checked;
            this.checkBoxItem1.Name = "checkBoxItem1";
            this.checkBoxItem1.Text = "New Part";
            // 
            // checkBoxItem2
            // 
            this.checkBoxItem2.CheckBoxStyle = eCheckBoxStyle.RadioButton;
            this.checkBoxItem2.Name = "checkBoxItem2";
            this.checkBoxItem2.Text = "Refurbished Part";
            // 
            // barStandard
            // 
            this.barStandard.AccessibleDescription = "DotNetBar Bar (barStandard)";
            this.barStandard.AccessibleName = "DotNetBar Bar";
            this.barStandard.AccessibleRole = AccessibleRole.ToolBar;
            this.barStandard.CanHide = true;
            this.barStandard.Dock = DockStyle.Top;
            this.barStandard.DockLine = 1;
            this.barStandard.Font = new Font("Segoe UI", 9F);
            this.barStandard.GrabHandleStyle = eGrabHandleStyle.CaptionDotted;
            this.barStandard.IsMaximized = false;
            this.barStandard.Items.AddRange(new BaseItem[] {
            this.cmdNewPage,
            this.cmdEditTable,
            this.cmDeleteTable,
            this.cmdSave});
            this.barStandard.Location = new Point(0, 0);
            this.barStandard.Name = "barStandard";
            this.barStandard.SaveLayoutChanges = false;
            this.barStandard.Size = new Size(1097, 25);
            this.barStandard.Stretch = true;
            this.barStandard.Style = eDotNetBarStyle.OfficeMobile2014;
            this.barStandard.TabIndex = 2;
            this.barStandard.TabStop = false;
            this.barStandard.Text = "Standard";
            // 
            // superTabControl1
            // 
            this.superTabControl1.ControlBox.CloseBox.Name = "";
            this.superTabControl1.ControlBox.MenuBox.Name = "";
            this.superTabControl1.ControlBox.Name = "";
            this.superTabControl1.ControlBox.SubItems.AddRange(new BaseItem[] {
            this.superTabControl1.ControlBox.MenuBox,
            this.superTabControl1.ControlBox.CloseBox});
            this.superTabControl1.Dock = DockStyle.Fill;
            this.superTabControl1.HorizontalText = false;
            this.superTabControl1.Location = new Point(0, 25);
            this.superTabControl1.Name = "superTabControl1";
            this.superTabControl1.ReorderTabsEnabled = true;
            this.superTabControl1.SelectedTabFont = new Font("Microsoft Sans Serif", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.superTabControl1.SelectedTabIndex = 0;
            this.superTabControl1.Size = new Size(1097, 500);
            this.superTabControl1.TabIndex = 3;
            this.superTabControl1.Text = "superTabControl1";
            this.superTabControl1.SelectedTabChanged += new EventHandler<SuperTabStripSelectedTabChangedEventArgs>(this.superTabControl1_SelectedTabChanged);
            // 
            // styleManager1
            // 
            this.styleManager1.ManagerStyle = eStyle.Windows7Blue;
            this.styleManager1.MetroColorParameters = new DevComponents.DotNetBar.Metro.ColorTables.MetroColorGeneratorParameters(Color.White, Color.FromArgb(255, 163, 26));
            // 
            // cmdNewPage
            // 
            this.cmdNewPage.ButtonStyle = eButtonStyle.ImageAndText;
            this.cmdNewPage.GlobalName = "NewDocument";
            this.cmdNewPage.Image = Cymevio.Business.NDataSet.Properties.Resources.Table_New16;
            this.cmdNewPage.ImageIndex = 10;
            this.cmdNewPage.Name = "cmdNewPage";
            this.cmdNewPage.PopupAnimation = ePopupAnimation.SystemDefault;
            this.cmdNewPage.Shortcuts.Add(eShortcut.CtrlN);
            this.cmdNewPage.Text = "&New Table";
            this.cmdNewPage.Tooltip = "Create new document";
            this.cmdNewPage.Click += new EventHandler(this.cmdNewPage_Click);
            // 
            // cmdEditTable
            // 
            this.cmdEditTable.ButtonStyle = eButtonStyle.ImageAndText;
            this.cmdEditTable.Image = Cymevio.Business.NDataSet.Properties.Resources.Table_Settings16;
            this.cmdEditTable.Name = "cmdEditTable";
            this.cmdEditTable.Text = "Edit Table";
            this.cmdEditTable.Click += new EventHandler(this.cmdEditTable_Click);
            // 
            // cmDeleteTable
            // 
            this.cmDeleteTable.ButtonStyle = eButtonStyle.ImageAndText;
            this.cmDeleteTable.Image = Cymevio.Business.NDataSet.Properties.Resources.Table_Delete16;
            this.cmDeleteTable.Name = "cmDeleteTable";
            this.cmDeleteTable.Text = "Delete";
            this.cmDeleteTable.Click += new EventHandler(this.cmEditDataSet_Click);
            // 
            // cmdSave
            // 
            this.cmdSave.BeginGroup = true;
            this.cmdSave.ButtonStyle = eButtonStyle.ImageAndText;
            this.cmdSave.GlobalName = "SaveDocument";
            this.cmdSave.Image = Cymevio.Business.NDataSet.Properties.Resources.Save16;
            this.cmdSave.ImageIndex = 17;
            this.cmdSave.Name = "cmdSave";
            this.cmdSave.PopupAnimation = ePopupAnimation.SystemDefault;
            this.cmdSave.Shortcuts.Add(eShortcut.CtrlS);
            this.cmdSave.Text = "&Save";
            this.cmdSave.Tooltip = "Save active document";
            this.cmdSave.Click += new EventHandler(this.cmdSave_Click);
            // 
            // DataPageControl
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.superTabControl1);
            this.Controls.Add(this.barStandard);
            this.Name = "DataPageControl";
            this.Size = new Size(1097, 525);
            ((ISupportInitialize)(this.barStandard)).EndInit();
            ((ISupportInitialize)(this.superTabControl1)).EndInit();
            this.ResumeLayout(false);
        }
    }
    /// <summary>
    /// Passed with SavingDataSet; the Save button here only ever sends Save.
    /// </summary>
    public enum DataSetSaveEventSource
    {
        Save, SaveAs, Underfined
    }
}
