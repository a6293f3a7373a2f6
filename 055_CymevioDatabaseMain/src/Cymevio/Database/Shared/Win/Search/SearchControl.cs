using System;
using System.Data;
using System.Windows.Forms;
using Cymevio.Business.Data.Base;
using Cymevio.Business.Framework;
using Cymevio.Common.Framework.Controls;
using Cymevio.Common.Framework.Services;
using Cymevio.Database.Objects;
using Cymevio.Database.Provider;
using Cymevio.Database.Search;

namespace Cymevio.Database.Shared.Win.Search
{
    /// <summary>
    /// Data search on one table: conditions (field, operator, value, and/or) make a
    /// SearchDefinition that SearchManager runs over the table's rows; the rows found fill the
    /// result grid. A definition kept as a project item (.dsearch) is saved back to it.
    /// </summary>
    public class SearchControl : BaseWorkControlWin
    {
        protected readonly ComboBox tableCombo = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Width = 250 };
        protected readonly DataGridView conditionGrid = NewGrid(false);
        protected readonly DataGridView resultGrid = NewGrid(true);
        protected readonly Label statusLabel = new Label { AutoSize = true, Padding = new Padding(0, 6, 0, 0) };
        protected readonly FlowLayoutPanel toolBar = new FlowLayoutPanel { Dock = DockStyle.Top, Height = 30 };
        protected readonly SplitContainer split = new SplitContainer { Dock = DockStyle.Fill, Orientation = Orientation.Horizontal };
        protected DataTable tableSchema;
        private SearchManager searchManager;
        private bool selecting;

        public SearchControl()
        {
            AddColumn(conditionGrid, "Group", Enum.GetNames(typeof(AndOrOperator)));
            AddColumn(conditionGrid, "Field", new string[0]);
            AddColumn(conditionGrid, "Operator", Enum.GetNames(typeof(SearchOperator)));
            conditionGrid.Columns.Add("Value", "Value");
            conditionGrid.DataError += delegate(object s, DataGridViewDataErrorEventArgs e) { e.ThrowException = false; };

            toolBar.Controls.Add(tableCombo);
            AddButton("Search", delegate { RunSearch(); });
            AddButton("Save", delegate { Save(); });
            toolBar.Controls.Add(statusLabel);
            tableCombo.SelectedIndexChanged += delegate
            {
                if (!selecting)
                    SelectTable(tableCombo.SelectedItem as string);
            };

            split.Panel1.Controls.Add(conditionGrid);
            split.Panel2.Controls.Add(resultGrid);
            Controls.Add(split);
            Controls.Add(toolBar);
        }

        protected static DataGridView NewGrid(bool readOnly)
        {
            return new DataGridView { Dock = DockStyle.Fill, ReadOnly = readOnly, AllowUserToAddRows = !readOnly };
        }

        protected static void AddColumn(DataGridView grid, string name, string[] items)
        {
            var column = new DataGridViewComboBoxColumn { Name = name, HeaderText = name };
            column.Items.AddRange(items);
            grid.Columns.Add(column);
        }

        protected void AddButton(string text, EventHandler click)
        {
            var button = new Button { Text = text };
            button.Click += click;
            toolBar.Controls.Add(button);
        }

        public SearchDefinition Definition { get; private set; }

        /// <summary>
        /// The rows the last search found (for a search and edit: the changed values).
        /// </summary>
        public DataTable Result { get; private set; }

        public bool IsSearching { get; private set; }

        public Exception LastError { get; private set; }

        protected virtual SearchFunction SearchType
        {
            get { return SearchFunction.Search; }
        }

        /// <summary>
        /// The hint is a SearchDefinition, or the project item holding one.
        /// </summary>
        public override void InitControl(Form parent, ConnectionData cd, IDockContainerItem docItem, IFrameworkServiceProvider ifsp, object hint)
        {
            base.InitControl(parent, cd, docItem, ifsp, hint);
            var pitem = hint as ProjectItem;
            if (pitem != null)
            {
                ProjectItem = pitem;
                if (DbProvider == null)
                    DbProvider = pitem.DbProvider;
            }
            Definition = hint as SearchDefinition ?? (pitem != null ? pitem.Data as SearchDefinition : null) ?? new SearchDefinition();
            if (pitem != null)
                pitem.Data = Definition;
            InitShield = true;
            LoadDefinition();
            InitShield = false;
        }

        protected virtual void LoadDefinition()
        {
            tableCombo.Items.Clear();
            if (DbProvider != null)
                foreach (var table in DbProvider.GetDbObjects(DbObjectType.Table, null, false))
                    tableCombo.Items.Add(table.Name);
            conditionGrid.Rows.Clear();
            if (Definition.TableName.Length > 0)
                SelectTable(Definition.TableName);
            foreach (var condition in Definition.Conditions)
                conditionGrid.Rows.Add(condition.GroupOperator.ToString(), condition.FieldName, condition.Operator.ToString(), condition.SearchValueAsText);
        }

        /// <summary>
        /// Reads the table's columns; they are the fields the conditions can name.
        /// </summary>
        public void SelectTable(string tableName)
        {
            if (string.IsNullOrEmpty(tableName))
                return;
            Definition.TableName = tableName;
            tableSchema = DbProvider.GetTableSchema(Definition.Schema, tableName);
            SetFields(conditionGrid);
            if (!tableCombo.Items.Contains(tableName))
                tableCombo.Items.Add(tableName);
            selecting = true;
            tableCombo.SelectedItem = tableName;
            selecting = false;
            IsDirty = true;
        }

        protected virtual void SetFields(DataGridView grid)
        {
            var fields = (DataGridViewComboBoxColumn)grid.Columns["Field"];
            fields.Items.Clear();
            foreach (DataColumn column in tableSchema.Columns)
                fields.Items.Add(column.ColumnName);
        }

        /// <summary>
        /// Adds a condition row; group is And or Or for every condition after the first.
        /// </summary>
        public void AddCondition(AndOrOperator group, string field, SearchOperator op, string value)
        {
            conditionGrid.Rows.Add(group.ToString(), field, op.ToString(), value);
        }

        protected Type FieldType(string field)
        {
            return tableSchema != null && tableSchema.Columns.Contains(field) ? tableSchema.Columns[field].DataType : typeof(string);
        }

        protected static string Cell(DataGridViewRow row, string column)
        {
            var value = row.Cells[column].Value;
            return value == null ? string.Empty : value.ToString();
        }

        /// <summary>
        /// Takes the table and the conditions of the form into the definition.
        /// </summary>
        protected virtual void UpdateDefinition()
        {
            Definition.SearchType = SearchType;
            Definition.Conditions.Clear();
            int id = 0;
            foreach (DataGridViewRow row in conditionGrid.Rows)
            {
                if (row.IsNewRow || Cell(row, "Field").Length == 0)
                    continue;
                var condition = new SearchCondition();
                condition.Id = id++;
                condition.FieldName = Cell(row, "Field");
                condition.FieldType = FieldType(condition.FieldName);
                condition.Operator = (SearchOperator)Enum.Parse(typeof(SearchOperator), Cell(row, "Operator").Length > 0 ? Cell(row, "Operator") : "Equals");
                condition.SearchValueAsText = Cell(row, "Value");
                condition.GroupOperator = id == 1 ? AndOrOperator.None : (AndOrOperator)Enum.Parse(typeof(AndOrOperator), Cell(row, "Group").Length > 0 ? Cell(row, "Group") : "And");
                Definition.Conditions.Add(condition);
            }
        }

        /// <summary>
        /// Starts the search; Result and the grid are filled when SearchManager reports back.
        /// </summary>
        public void Search()
        {
            if (string.IsNullOrEmpty(Definition.TableName))
                throw new InvalidOperationException("Select a table to search.");
            if (tableSchema == null)
                SelectTable(Definition.TableName);
            UpdateDefinition();
            if (searchManager == null)
            {
                searchManager = new SearchManager();
                searchManager.OnSearchEvent += (source, step, msg) => ShowStatus(msg);
                searchManager.OnSearchResultEvent += OnSearchResult;
            }
            Result = null;
            LastError = null;
            IsSearching = true;
            searchManager.DoSearch(DbProvider, tableSchema, Definition);
        }

        private void OnSearchResult(object source, DataTable result, Exception exp)
        {
            Result = result;
            LastError = exp;
            IsSearching = false;
            if (InvokeRequired)
                BeginInvoke(new Action(ShowResult));
            else
                ShowResult();
        }

        private void ShowResult()
        {
            resultGrid.DataSource = Result;
            if (LastError != null)
            {
                ShowStatus(string.Empty);
                ims.ShowErrorDialog(LastError);
            }
            else
                ShowStatus(Result.Rows.Count + " row(s)");
        }

        private void ShowStatus(string text)
        {
            if (InvokeRequired)
                BeginInvoke(new Action<string>(ShowStatus), text);
            else
                statusLabel.Text = text;
        }

        private void RunSearch()
        {
            try
            {
                Search();
            }
            catch (Exception ex)
            {
                IsSearching = false;
                ims.ShowErrorDialog(ex);
            }
        }

        /// <summary>
        /// Stores the definition in its project item; a search opened without one has nothing to
        /// save.
        /// </summary>
        public override bool Save()
        {
            UpdateDefinition();
            if (ProjectItem == null || fileSys == null)
                return true;
            ProjectItem.Data = Definition;
            string file = fileSys.Save<SearchDefinition>(ProjectItem);
            IsDirty = false;
            return !string.IsNullOrEmpty(file);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && searchManager != null)
                searchManager.Dispose();
            base.Dispose(disposing);
        }
    }
}
