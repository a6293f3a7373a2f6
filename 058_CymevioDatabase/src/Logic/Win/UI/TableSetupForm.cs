/*
 * Lets the user design a table's columns in a grid, then builds that design into a DbTable and can
 * create or alter the table in the database through a TableManager. The constructor builds the
 * grid columns from what the provider supports and loads its type list. EditTable or NewTable then
 * fills in the grid or the name, one row per table column, with each row's Tag holding its
 * ColumnData. On OK/Apply, ExtractTableColumns reads the rows back into newTableData by fixed cell
 * position, and CreateDataTable checks the name and builds newDbTable. It then either stops,
 * creates the table and raises OnAddTable, or, after a confirmation, alters currentTableData into
 * newTableData. InitColumns, AddNewColumn and ExtractTableColumns must keep the same cell order.
 */
namespace Cymevio.Database.Logic.Win.UI
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;
    using DevComponents.DotNetBar;
    using DevComponents.DotNetBar.Controls;
    using Cymevio.Framework.Services;
    using Cymevio.Common.Framework.Services;
    using Cymevio.Database.Core.Database.Table;
    using Cymevio.Common.Controls;
    using Cymevio.Database.Core.Database;
    using Cymevio.Database.Provider.Data.Database;
    using Cymevio.Database.Provider;
    using Cymevio.Database.Objects;


    /// <summary>
    /// Table design dialog; callers pick the mode with NewTable or one of the EditTable overloads
    /// before showing it.
    /// </summary>
    public class TableSetupForm : Form
    {
        private IContainer components;
        private Label lbTableName;
        private DataGridViewX tableDataGridView;
        private ButtonX btnCancel;
        private ButtonX btnApply;
        private ButtonX btnAdd;
        private ButtonX btnRemove;
        private TextBoxX tbTableName;
        private LineSperator lineSperator1;
        private Label lbDesc;
        private LineSperator lineSperator2;
        /// <summary>
        /// Raised only after a new table has been created in the database, never after an alter or
        /// a design-only apply.
        /// </summary>
        public event AddTable OnAddTable;

        public delegate void AddTable(TableData tableData);
        /// <summary>
        /// Set by EditTable; it makes Apply alter the table instead of creating one, and it makes
        /// the auto-increment cells of the loaded rows read-only.
        /// </summary>
        public bool editTable;

        /// <summary>
        /// The table as loaded for editing; AlterTable uses it as the starting point and it is
        /// replaced by newTableData after a successful alter.
        /// </summary>
        public TableData currentTableData = new TableData("", null);
        /// <summary>
        /// Rebuilt from the grid on every Apply; its columns are cleared first, so repeated clicks
        /// do not pile up duplicates.
        /// </summary>
        public TableData newTableData = new TableData("", null);

        // Without CanCreateTable the dialog only designs the table: Apply leaves the database
        // alone. Either way the applied design is in newDbTable.
        public bool CanCreateTable = true;
        public DbTable newDbTable;
        private TableManager tableManager;

        private DatabaseProvider provider;
        private IMessageService ims;

        private DataGridViewCheckBoxColumn columnPrimaryKey;
        private DataGridViewTextBoxColumn columnName;
        private DataGridViewComboBoxColumn columnType;
        private DataGridViewCheckBoxColumn columnNotNull;
        private DataGridViewTextBoxColumn defaultValue;
        private DataGridViewCheckBoxColumn uniqueColumn;
        private DataGridViewCheckBoxColumn autoIncrement;
        /// <summary>
        /// The provider's supported type names, filled by PopulateTypes; AddNewColumn reads it, so
        /// it must be loaded before any row is added.
        /// </summary>
        private List<string> dataTypes;

        private ColumnData colData;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer-style layout; it also wires the grid, button and name-box events that drive the
        /// rest of the form.
        /// </summary>
        private void InitializeComponent()
        {
            DataGridViewCellStyle style = new DataGridViewCellStyle();
            lbTableName = new Label();
            tableDataGridView = new DataGridViewX();
            btnCancel = new ButtonX();
            btnApply = new ButtonX();
            btnAdd = new ButtonX();
            btnRemove = new ButtonX();
            tbTableName = new TextBoxX();
            lineSperator1 = new LineSperator();
            lbDesc = new Label();
            lineSperator2 = new LineSperator();
            ((ISupportInitialize)(tableDataGridView)).BeginInit();
            SuspendLayout();
            // 
            // lbTableName
            // 
            lbTableName.Location = new System.Drawing.Point(9, 14);
            lbTableName.Name = "lbTableName";
            lbTableName.Size = new System.Drawing.Size(95, 18);
            lbTableName.TabIndex = 4;
            lbTableName.Text = "Table Name:";
            lbTableName.Click += new EventHandler(lbTableName_Click);
            // 
            // tableDataGridView
            // 
            tableDataGridView.AllowUserToAddRows = false;
            tableDataGridView.Anchor = ((AnchorStyles.Top | AnchorStyles.Bottom)
            | AnchorStyles.Left)
            | AnchorStyles.Right;
            tableDataGridView.BackgroundColor = SystemColors.Window;
            tableDataGridView.BorderStyle = BorderStyle.Fixed3D;
            tableDataGridView.ColumnHeadersBorderStyle = DataGridViewHeaderBorderStyle.Single;
            tableDataGridView.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            style.Alignment = DataGridViewContentAlignment.MiddleLeft;
            style.BackColor = SystemColors.Window;
            style.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            style.ForeColor = SystemColors.ControlText;
            style.SelectionBackColor = SystemColors.Highlight;
            style.SelectionForeColor = SystemColors.ControlText;
            style.WrapMode = DataGridViewTriState.False;
            tableDataGridView.DefaultCellStyle = style;
            tableDataGridView.EditMode = DataGridViewEditMode.EditOnEnter;
            tableDataGridView.GridColor = Color.FromArgb(208, 215, 229);
            tableDataGridView.Location = new System.Drawing.Point(4, 47);
            tableDataGridView.Name = "tableDataGridView";
            tableDataGridView.RowHeadersWidth = 15;
            tableDataGridView.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            tableDataGridView.Size = new System.Drawing.Size(802, 442);
            tableDataGridView.TabIndex = 7;
            tableDataGridView.RowEnter += new DataGridViewCellEventHandler(tableDataGridView_RowEnter);
            tableDataGridView.CellValidating += new DataGridViewCellValidatingEventHandler(tableDataGridView_CellValidating);
            tableDataGridView.RowsAdded += new DataGridViewRowsAddedEventHandler(tableDataGridView_RowsAdded);
            tableDataGridView.CellEndEdit += new DataGridViewCellEventHandler(tableDataGridView_CellEndEdit);
            tableDataGridView.EditingControlShowing += new DataGridViewEditingControlShowingEventHandler(tableDataGridView_EditingControlShowing);
            tableDataGridView.RowsRemoved += new DataGridViewRowsRemovedEventHandler(tableDataGridView_RowsRemoved);
            tableDataGridView.CellContentClick += new DataGridViewCellEventHandler(tableDataGridView_CellContentClick);
            // 
            // btnCancel
            // 
            btnCancel.AccessibleRole = AccessibleRole.PushButton;
            btnCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            btnCancel.ColorTable = eButtonColor.OrangeWithBackground;
            btnCancel.Location = new System.Drawing.Point(765, 537);
            btnCancel.Name = "btnCancel";
            btnCancel.Size = new System.Drawing.Size(95, 26);
            btnCancel.TabIndex = 4;
            btnCancel.Text = "&Close";
            btnCancel.Click += new EventHandler(btnClose_Click);
            // 
            // btnApply
            // 
            btnApply.AccessibleRole = AccessibleRole.PushButton;
            btnApply.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            btnApply.ColorTable = eButtonColor.OrangeWithBackground;
            btnApply.Location = new System.Drawing.Point(664, 537);
            btnApply.Name = "btnApply";
            btnApply.Size = new System.Drawing.Size(95, 26);
            btnApply.TabIndex = 3;
            btnApply.Text = "&OK";
            btnApply.Click += new EventHandler(btnApply_Click);
            // 
            // btnAdd
            // 
            btnAdd.AccessibleRole = AccessibleRole.PushButton;
            btnAdd.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            btnAdd.ColorTable = eButtonColor.OrangeWithBackground;
            btnAdd.Location = new System.Drawing.Point(809, 47);
            btnAdd.Name = "btnAdd";
            btnAdd.Size = new System.Drawing.Size(60, 23);
            btnAdd.TabIndex = 1;
            btnAdd.Text = "Add";
            btnAdd.Click += new EventHandler(btnAddColumn_Click);
            // 
            // btnRemove
            // 
            btnRemove.AccessibleRole = AccessibleRole.PushButton;
            btnRemove.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            btnRemove.ColorTable = eButtonColor.OrangeWithBackground;
            btnRemove.Location = new System.Drawing.Point(809, 76);
            btnRemove.Name = "btnRemove";
            btnRemove.Size = new System.Drawing.Size(60, 23);
            btnRemove.TabIndex = 2;
            btnRemove.Text = "Remove";
            btnRemove.Click += new EventHandler(btnRemove_Click);
            // 
            // tbTableName
            // 
            tbTableName.Border.Class = "TextBoxBorder";
            tbTableName.Location = new System.Drawing.Point(108, 12);
            tbTableName.Name = "tbTableName";
            tbTableName.Size = new System.Drawing.Size(453, 20);
            tbTableName.TabIndex = 0;
            tbTableName.TextChanged += new EventHandler(tbTableName_TextChanged_1);
            // 
            // lineSperator1
            // 
            lineSperator1.Anchor = ((AnchorStyles.Bottom | AnchorStyles.Left)
            | AnchorStyles.Right);
            lineSperator1.Location = new System.Drawing.Point(12, 532);
            lineSperator1.MaximumSize = new Size(2000, 2);
            lineSperator1.MinimumSize = new Size(0, 2);
            lineSperator1.Name = "lineSperator1";
            lineSperator1.Size = new System.Drawing.Size(848, 2);
            lineSperator1.TabIndex = 13;
            // 
            // lbDesc
            // 
            lbDesc.Anchor = ((AnchorStyles.Bottom | AnchorStyles.Left)
            | AnchorStyles.Right);
            lbDesc.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            lbDesc.Location = new System.Drawing.Point(6, 492);
            lbDesc.Name = "lbDesc";
            lbDesc.Size = new System.Drawing.Size(800, 37);
            lbDesc.TabIndex = 15;
            // 
            // lineSperator2
            // 
            lineSperator2.Anchor = ((AnchorStyles.Top | AnchorStyles.Left)
            | AnchorStyles.Right);
            lineSperator2.Location = new System.Drawing.Point(8, 39);
            lineSperator2.MaximumSize = new Size(2000, 2);
            lineSperator2.MinimumSize = new Size(0, 2);
            lineSperator2.Name = "lineSperator2";
            lineSperator2.Size = new System.Drawing.Size(860, 2);
            lineSperator2.TabIndex = 16;
            // 
            // TableSetupForm
            // 
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new System.Drawing.Size(872, 573);
            Controls.Add(lineSperator2);
            Controls.Add(lbDesc);
            Controls.Add(lineSperator1);
            Controls.Add(tbTableName);
            Controls.Add(lbTableName);
            Controls.Add(btnCancel);
            Controls.Add(tableDataGridView);
            Controls.Add(btnAdd);
            Controls.Add(btnApply);
            Controls.Add(btnRemove);
            MaximizeBox = false;
            MinimizeBox = false;
            MinimumSize = new System.Drawing.Size(850, 500);
            Name = "TableSetupForm";
            ShowIcon = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = "New Table";
            ((ISupportInitialize)(tableDataGridView)).EndInit();
            ResumeLayout(false);
        }

        /// <summary>
        /// Raises OnAddTable when there is at least one subscriber.
        /// </summary>
        public void FireNewTableEvent(TableData newTableData)
        {
            if (OnAddTable != null)
            {
                OnAddTable(newTableData);
            }
        }

        /// <summary>
        /// The order matters: provider must be set before InitColumns, which checks its
        /// capabilities, and Init must follow InitColumns because PopulateTypes fills the type
        /// column that InitColumns creates. Enabler then starts with Apply disabled for an empty
        /// name and Remove disabled for an empty grid.
        /// </summary>
        public TableSetupForm(string title, IMessageService ims, DatabaseProvider provider)
        {
            this.InitializeComponent();
            this.Text = title;

            this.ims = ims;
            this.provider = provider;

            newTableData.Provider = provider;
            currentTableData.Provider = provider;
            InitColumns();

            tableManager = new TableManager(provider, ims);
            newTableData.Provider = provider;
            currentTableData.Provider = provider;
            Init();
            Enabler();
        }

        /// <summary>
        /// Adds the grid columns; the position of each column is the cell index that
        /// ExtractTableColumns reads back.
        /// </summary>
        private void InitColumns()
        {
            this.SuspendLayout();

            // PrimaryKey
            this.columnPrimaryKey = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            // 
            // columnPrimaryKey
            // 
            this.columnPrimaryKey.FalseValue = "";
            this.columnPrimaryKey.HeaderText = "Primary Key?";
            this.columnPrimaryKey.Name = "columnPrimaryKey";
            this.columnPrimaryKey.Width = 75;

            // Name
            // 
            // columnName
            // 
            this.columnName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.columnName.HeaderText = "Column Name";
            this.columnName.Name = "columnName";
            this.columnName.Width = 210;

            // Type
            // 
            // columnType
            // 
            this.columnType = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.columnType.HeaderText = "Column Type";
            this.columnType.MaxDropDownItems = 30;
            this.columnType.Name = "columnType";
            this.columnType.Width = 190;

            // NotNull
            // 
            // columnNotNull
            // 
            this.columnNotNull = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.columnNotNull.FalseValue = "";
            this.columnNotNull.HeaderText = "Not Null?";
            this.columnNotNull.Name = "columnNotNull";
            this.columnNotNull.Width = 70;

            this.defaultValue = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.defaultValue.HeaderText = "Default";
            this.defaultValue.Name = "defaultValue";
            this.defaultValue.Width = 90;


            this.autoIncrement = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.autoIncrement.FalseValue = "";
            this.autoIncrement.HeaderText = "Auto Increment?";
            this.autoIncrement.Name = "autoIncrement";
            this.autoIncrement.Width = 95;

            this.uniqueColumn = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.uniqueColumn.HeaderText = "Unique?";
            this.uniqueColumn.Name = "uniqueColumn";
            this.uniqueColumn.Width = 60;

            this.tableDataGridView.ColumnHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.Single;
            this.tableDataGridView.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            // These five columns are always present, at cell indexes 0 to 4: primary key, name,
            // type, not null, default.
            this.tableDataGridView.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] { this.columnPrimaryKey, this.columnName, this.columnType, this.columnNotNull, this.defaultValue });

            // When supported, auto-increment takes cell index 5.
            if (this.provider.SupportAutoIncrement)
            {
                this.tableDataGridView.Columns.Add(this.autoIncrement);
            }
            // The unique column follows, for providers that support it, as AddNewColumn's cells do.
            if (this.provider.SupportUniqueColumn)
            {
                this.tableDataGridView.Columns.Add(this.uniqueColumn);
            }

            this.ResumeLayout(false);

        }

        /// <summary>
        /// At construction editTable is still false, so the read-only branch only takes effect when
        /// Init is called after EditTable.
        /// </summary>
        public void Init()
        {
            if (editTable)
                this.autoIncrement.ReadOnly = true;

            PopulateTypes();
            this.newTableData.IsRead = true;
        }

        /// <summary>
        /// Apply depends here only on the name being non-empty, so with a name and no rows Apply
        /// stays enabled; CreateDataTable then rejects the empty column list.
        /// </summary>
        private void Enabler()
        {
            if (tbTableName.Text.Length == 0)
            {
                btnApply.Enabled = false;
            }
            else
            {
                btnApply.Enabled = true;
            }

            if (tableDataGridView.Rows.Count == 0)
            {
                btnRemove.Enabled = false;
            }
            else
            {
                btnRemove.Enabled = true;
            }
        }

        /// <summary>
        /// Fills the type column's drop-down; AddNewColumn builds its own per-cell item list from
        /// the same dataTypes.
        /// </summary>
        private void PopulateTypes()
        {
            this.dataTypes = this.provider.GetSupportedTypes();
            foreach (string dataType in this.dataTypes)
            {
                columnType.Items.Add(dataType);

            }
        }

        /// <summary>
        /// Loads an existing table: the title and buttons switch to edit wording, the name box is
        /// filled (which runs Enabler), and one grid row is added per column.
        /// </summary>
        public void EditTable(TableData tidata)
        {
            this.btnApply.Text = "Apply";
            this.btnCancel.Text = "Cancel";

            this.Text = "Edit Table:" + tidata.Name;
            this.currentTableData = tidata;
            this.editTable = true;
            tbTableName.Text = tidata.Name;

            //List column values
            foreach (ColumnData cid in tidata.Columns.Items)
            {
                AddNewColumn(cid);
            }
        }

        /// <summary>
        /// Setting the text raises TextChanged, which runs Enabler and so enables Apply for a
        /// non-empty name.
        /// </summary>
        public void NewTable(string name)
        {
            tbTableName.Text = name;
        }

        // A table of the object model, edited through its columns.
        public void EditTable(DbTable table)
        {
            var data = new TableData(table.Name, provider);
            foreach (DbColumn col in table.Columns.OfType<DbColumn>())
                data.Columns.Items.Add(new ColumnData
                {
                    Name = col.Name, ColumnTypeName = col.ColumnTypeName, IsPrimaryKey = col.IsPrimaryKey, NotNull = col.NotNull,
                    DefaultValue = col.DefaultValue, AutoIncrement = col.AutoIncrement, Unique = col.Unique
                });
            EditTable(data);
        }

        /// <summary>
        /// Turns the extracted design into a DbTable; AllowDBNull is the inverse of NotNull, so a
        /// NotNull column gets AllowDBNull false.
        /// </summary>
        private DbTable ToDbTable(TableData data)
        {
            var table = new DbTable(data.Name, provider);
            foreach (ColumnData c in data.Columns.Items)
                table.Columns.Add(new DbColumn(table)
                {
                    Name = c.Name, ColumnTypeName = c.ColumnTypeName, IsPrimaryKey = c.IsPrimaryKey, NotNull = c.NotNull,
                    AllowDBNull = !c.NotNull, DefaultValue = c.DefaultValue, AutoIncrement = c.AutoIncrement, Unique = c.Unique
                });
            return table;
        }

        /// <summary>
        /// Builds one grid row from cid and keeps cid in the row's Tag, where ExtractTableColumns
        /// later reads it back. Cells are added in the same order as the columns from InitColumns,
        /// and the optional cells are skipped when the provider lacks the matching column.
        /// </summary>
        private void AddNewColumn(ColumnData cid)
        {
            DataGridViewRow newRow = new DataGridViewRow();
            newRow.Tag = cid;

            DataGridViewCheckBoxCell colPKCell = new DataGridViewCheckBoxCell();
            colPKCell.Value = cid.IsPrimaryKey;
            newRow.Cells.Add(colPKCell);


            DataGridViewTextBoxCell colNameCell = new DataGridViewTextBoxCell();
            colNameCell.Value = cid.Name;
            newRow.Cells.Add(colNameCell);

            DataGridViewComboBoxCell colTypeCell = new DataGridViewComboBoxCell();
            // A combo cell's value must be one of its items, so a type the provider does not list,
            // such as one read from an existing table, is put first in that cell's list.
            if (!dataTypes.Contains(cid.ColumnTypeName))
            {
                colTypeCell.Items.Add(cid.ColumnTypeName);
            }
            foreach (string str in this.dataTypes)
            {
                colTypeCell.Items.Add(str);
            }
            colTypeCell.Value = cid.ColumnTypeName;
            newRow.Cells.Add(colTypeCell);

            DataGridViewCheckBoxCell colFKCell = new DataGridViewCheckBoxCell();
            colFKCell.Value = cid.NotNull;
            newRow.Cells.Add(colFKCell);


            DataGridViewTextBoxCell colDefaultValue = new DataGridViewTextBoxCell();
            colDefaultValue.Value = cid.DefaultValue;
            newRow.Cells.Add(colDefaultValue);

            DataGridViewCheckBoxCell autoIncCell = null;
            if (provider.SupportAutoIncrement)
            {
                autoIncCell = new DataGridViewCheckBoxCell();
                autoIncCell.Value = cid.AutoIncrement;
                newRow.Cells.Add(autoIncCell);
            }



            DataGridViewCheckBoxCell uniqueCell;
            if (provider.SupportUniqueColumn)
            {
                uniqueCell = new DataGridViewCheckBoxCell();
                uniqueCell.Value = cid.Unique;
                newRow.Cells.Add(uniqueCell);
            }


            tableDataGridView.Rows.Add(newRow);
            // autoIncCell is only null when auto-increment is unsupported, and this check also
            // tests that, so the dereference happens only when the cell exists.
            if (provider.SupportAutoIncrement && this.editTable)
            {
                autoIncCell.ReadOnly = true;
            }
        }

        /// <summary>
        /// The first row defaults to a primary key "Id" INTEGER NOT NULL column; later rows get
        /// VARCHAR(30) named by position, e.g. with two rows already present the new one is
        /// "Name3".
        /// </summary>
        private ColumnData GetTemplateColumn(bool isPKColumn)
        {
            ColumnData cid = new ColumnData();
            if (!isPKColumn)
            {
                cid.ColumnTypeName = "VARCHAR(30)";
                cid.Name = "Name" + (tableDataGridView.Rows.Count + 1);
            }
            else
            {

                cid.IsPrimaryKey = true;
                cid.NotNull = true;
                cid.ColumnTypeName = "INTEGER";
                cid.Name = "Id";

            }
            return cid;
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// The first column added to an empty grid becomes the primary-key template. Adding the row
        /// also raises RowsAdded, which runs Enabler before ApplyButtonValidate runs here.
        /// </summary>
        private void btnAddColumn_Click(object sender, EventArgs e)
        {
            bool isPKColumn = this.tableDataGridView.Rows.Count == 0;
            AddNewColumn(this.GetTemplateColumn(isPKColumn));
            if (!btnRemove.Enabled && tableDataGridView.Rows.Count != 0)
            {
                btnRemove.Enabled = true;
            }
            ApplyButtonValidate();
        }

        /// <summary>
        /// Any exception from the checks or from the database calls, including a missing column
        /// name or type, is caught here and shown in an error dialog.
        /// </summary>
        private void btnApply_Click(object sender, EventArgs e)
        {
            Cursor.Current = Cursors.WaitCursor;
            try
            {
                //check user data
                bool success = ExtractTableColumns();
                if (!success)
                {
                    return;
                }

                CreateDataTable();
                // A failed check, a failed create or alter, or a declined alter leaves the
                // dialog open with the user's design; only a success sets DialogResult.
                if (DialogResult == DialogResult.OK)
                {
                    Close();
                }
            }
            catch (Exception ex)
            {
                this.ims.ShowErrorDialog(ex);
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }
        }

        /// <summary>
        /// Reads every row into a fresh ColumnData. Identity, AutoIncrement and DefaultValue are
        /// first copied from the row's Tag and then overwritten by any cell that has a value.
        /// Returns false only when there is no primary key and the user does not answer Yes.
        /// </summary>
        private bool ExtractTableColumns()
        {
            newTableData.Columns.Items.Clear();

            bool hasPrimaryKeyColumn = false;
            foreach (DataGridViewRow row in this.tableDataGridView.Rows)
            {
                ColumnData oldCol = row.Tag as ColumnData;
                ColumnData newCol = new ColumnData();


                newCol.Identity = oldCol.Identity;
                newCol.AutoIncrement = oldCol.AutoIncrement;
                newCol.DefaultValue = oldCol.DefaultValue;

                DataGridViewCell cell;
                cell = row.Cells[0];
                if (cell.Value != null)
                {
                    // A cleared primary-key box can hold the empty string, the column's
                    // FalseValue, instead of false, so only a non-empty value is cast to bool.
                    if (cell.Value.ToString() != "")
                    {
                        newCol.IsPrimaryKey = (bool)cell.Value;
                    }
                }
                if (newCol.IsPrimaryKey)
                {
                    hasPrimaryKeyColumn = true;
                }

                cell = row.Cells[1];
                if (cell.Value != null)
                {
                    newCol.Name = cell.Value.ToString();
                }
                else
                {
                    // An empty name is not null and passes this check; only a cell that was never
                    // given a value throws here.
                    throw new Exception("Column name must be definied.");
                }

                cell = row.Cells[2];
                if (cell.Value != null)
                {
                    newCol.ColumnTypeName = cell.Value.ToString();
                }
                else
                {
                    throw new Exception("Column type must be definied.");
                }

                cell = row.Cells[3];
                if (cell.Value != null)
                {
                    newCol.NotNull = (bool)cell.Value;
                }
                cell = row.Cells[4];
                if (cell.Value != null)
                {
                    newCol.DefaultValue = cell.Value.ToString();
                }
                else
                {
                    newCol.DefaultValue = string.Empty;
                }

                if(provider.SupportAutoIncrement)
                {
                    cell = row.Cells[5];
                    if (cell.Value != null)
                    {
                        newCol.AutoIncrement = (bool)cell.Value;
                    }

                }

                if (provider.SupportUniqueColumn)
                {
                    // Cell 5 when there is no auto-increment cell before it.
                    cell = row.Cells[provider.SupportAutoIncrement ? 6 : 5];
                    if (cell.Value != null)
                    {
                        newCol.Unique = (bool)cell.Value;
                    }

                }




                newTableData.Columns.Items.Add(newCol);
            }

            if (!hasPrimaryKeyColumn)
            {
                string msg = "The table doesn't contains any primary key column but a table should have a primary key.Do you want to continue?";
                Cymevio.Common.Framework.Data.NMessageBoxResult dr = ims.ShowQuestionDialog(msg);

                if(dr != Cymevio.Common.Framework.Data.NMessageBoxResult.Yes)
                {
                    return false;
                }   
            }

            return true;
        }

        /// <summary>
        /// Checks that there is at least one column and that the name has no space, then stores the
        /// name and builds newDbTable. After that there are three paths: a design-only dialog
        /// succeeds at once, a new table is created and announced, or an edited table is altered
        /// after the user confirms. DialogResult is set to OK only on success.
        /// </summary>
        private void CreateDataTable()
        {

            bool created = false;
            if(newTableData.Columns.Items.Count == 0)
            {
                ims.ShowErrorDialog("The table doesn't count any columns.");
                return;
            }

            // A rejected name returns before newDbTable is rebuilt, so newDbTable still holds the
            // result of any earlier apply.
            if (this.tbTableName.Text.IndexOf(' ') != -1)
            {
                ims.ShowWarningDialog("Empty space is not allowed as table name. Use underscore '_' instead of empty space.");
                return;
            }


            newTableData.Name = this.tbTableName.Text;
            newDbTable = ToDbTable(newTableData);
            if (!CanCreateTable)
            {
                DialogResult = DialogResult.OK;
                return;
            }

            if (!this.editTable)
            {
                // The table is created from the string form of newTableData; a false result leaves
                // DialogResult unset, so the dialog stays open.
                created = this.tableManager.CreateDbObject(provider,newTableData.ToString());
                if (created)
                {
                    FireNewTableEvent(this.newTableData);
                    DialogResult = DialogResult.OK;
                }
            }
            else if (this.editTable)
            {
                Cymevio.Common.Framework.Data.NMessageBoxResult dr = ims.ShowQuestionDialog(Localized.ApplyTableChanges);
                if (dr == Cymevio.Common.Framework.Data.NMessageBoxResult.Yes)
                {
                    created = this.tableManager.AlterTable(currentTableData, newTableData);
                    if (created) //no error
                    {
                        // From now on the applied design becomes the starting point for the next
                        // alter.
                        this.currentTableData = newTableData;
                        DialogResult = DialogResult.OK;
                    }
                }
            }
        }

        /// <summary>
        /// Removes each selected row; with no rows left Remove is disabled, and Apply is checked
        /// again because an empty grid cannot be applied.
        /// </summary>
        private void btnRemove_Click(object sender, EventArgs e)
        {
            foreach (DataGridViewRow row in tableDataGridView.SelectedRows)
            {
                tableDataGridView.Rows.Remove(row);
            }
            tableDataGridView.Refresh();
            if (tableDataGridView.Rows.Count == 0)
            {
                btnRemove.Enabled = false;
            }

            ApplyButtonValidate();
        }

        /// <summary>
        /// Stricter than Enabler: Apply also needs at least one row.
        /// </summary>
        private void ApplyButtonValidate()
        {
            if (tableDataGridView.Rows.Count == 0 ||
            tbTableName.Text.Length == 0)
            {
                btnApply.Enabled = false;
            }
            else
            {
                btnApply.Enabled = true;
            }
        }


        /// <summary>
        /// Makes the type drop-down editable so a type that is not in the list can be typed, for
        /// example a length other than the template's VARCHAR(30).
        /// </summary>
        private void tableDataGridView_EditingControlShowing(object sender, DataGridViewEditingControlShowingEventArgs e)
        {
            DataGridViewComboBoxEditingControl comboBox = e.Control as DataGridViewComboBoxEditingControl;
            if (comboBox != null && comboBox.DropDownStyle != ComboBoxStyle.DropDown)
            {
                comboBox.DropDownStyle = ComboBoxStyle.DropDown;
            }
        }

        /// <summary>
        /// Works together with the editable drop-down above: typed text that is not yet an item is
        /// inserted at index 0 and made the cell's value, so the combo cell accepts the custom type
        /// instead of raising a data error.
        /// </summary>
        private void tableDataGridView_CellValidating(object sender, DataGridViewCellValidatingEventArgs e)
        {
            DataGridViewComboBoxCell comboBoxCell = tableDataGridView.CurrentCell as DataGridViewComboBoxCell;
            if (comboBoxCell != null && !(comboBoxCell.Items.Contains(e.FormattedValue)))
            {
                comboBoxCell.Items.Insert(0, e.FormattedValue);

                if (tableDataGridView.IsCurrentCellDirty)
                {
                    tableDataGridView.CommitEdit(DataGridViewDataErrorContexts.Commit);
                }
                comboBoxCell.Value = comboBoxCell.Items[0];
            }
        }

        private void btnAddRelation_Click(object sender, EventArgs e)
        {
        }

        private void cbParentTable_SelectedIndexChanged(object sender, EventArgs e)
        {

        }



        private void tabControl1_SelectedTabChanging(object sender, TabStripTabChangingEventArgs e)
        {
        }



        private void AddChildTableColumns()
        {

        }

        private void AddParentTableColumns(List<ColumnData> columns)
        {

        }

        private void btnRelationRemove_Click(object sender, EventArgs e)
        {
            this.RemoveRelation();
        }

        private void AddRelation(RelationData relData)
        {

        }

        private void RemoveRelation()
        {

        }

        private void dataGridViewRelations_RowsAdded(object sender, DataGridViewRowsAddedEventArgs e)
        {

        }

        /// <summary>
        /// Each change to the name re-runs the button enabling.
        /// </summary>
        private void tbTableName_TextChanged_1(object sender, EventArgs e)
        {
            this.Enabler();
        }

        /// <summary>
        /// Adding or removing rows, by a button or by loading a table, keeps Remove and Apply in
        /// step with the grid.
        /// </summary>
        private void tableDataGridView_RowsAdded(object sender, DataGridViewRowsAddedEventArgs e)
        {
            this.Enabler();
        }

        private void tableDataGridView_RowsRemoved(object sender, DataGridViewRowsRemovedEventArgs e)
        {
            this.Enabler();
        }

        private void lbTableName_Click(object sender, EventArgs e)
        {

        }

        private void tableDataGridView_RowEnter(object sender, DataGridViewCellEventArgs e)
        {

        }

        public void SetDetailInfo(ColumnData colData)
        {
           

        }

        public void GetDetailColumnInof(ColumnData colData)
        {
            

        }

        private void cboxAutoInc_CheckedChanged(object sender, EventArgs e)
        {
            

        }

        private void tbDefaultValue_TextChanged(object sender, EventArgs e)
        {
            
        }

        private void tableDataGridView_CellClick(object sender, DataGridViewCellEventArgs e)
        {

        }
        /// <summary>
        /// Shows the provider's description of a value, such as a type name, in the label under the
        /// grid.
        /// </summary>
        public void VisualizeInfo(string cellValue)
        {
            string info = this.provider.GetDescription(cellValue);
            lbDesc.Text = info;
        }

        private void tableDataGridView_CellEndEdit(object sender, DataGridViewCellEventArgs e)
        {

        }

        /// <summary>
        /// Clicks on headers carry index -1 and are ignored; for a cell that has a value, its text
        /// is passed to VisualizeInfo.
        /// </summary>
        private void tableDataGridView_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {
            if (e.RowIndex == -1 || e.ColumnIndex == -1)
                return;

            DataGridViewCell cell = this.tableDataGridView.Rows[e.RowIndex].Cells[e.ColumnIndex];
            if (cell.Value != null)
            {
                VisualizeInfo(cell.Value.ToString());
            }
        }


    }
}
