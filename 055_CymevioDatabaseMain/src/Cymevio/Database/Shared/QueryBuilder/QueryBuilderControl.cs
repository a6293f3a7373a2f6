/*
 * Work control that builds a query from form choices and shows its result in a grid. InitControl
 * takes a string hint as the query language and lists tables, or collections for JSON. Choosing
 * one through the combo or SelectTable loads its columns into the column list, the order combo and
 * the field choices of the condition grid. BuildQuery reads those controls and writes either a
 * parameterised SELECT or a find command, showing its text, and Execute runs it into the result
 * grid. The parameters list is refilled by each build.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Text;
using System.Windows.Forms;
using Cymevio.Common.Framework.Controls;
using Cymevio.Common.Framework.Services;
using Cymevio.Database.Objects;
using Cymevio.Database.Provider;

namespace Cymevio.Database.Shared.QueryBuilder
{
    /// <summary>
    /// Visual query builder: a table (or collection), the columns to show, conditions and a sort
    /// column make a SELECT (hint "SQL") or a find query (hint "JSON"), which runs into the grid.
    /// </summary>
    public class QueryBuilderControl : BaseWorkControlWin
    {
        /// <summary>
        /// Operator choices of the condition grid; BuildJson maps these to query operators and
        /// turns any it does not map, such as LIKE, into $regex.
        /// </summary>
        private static readonly string[] Operators = { "=", "<>", "<", ">", "<=", ">=", "LIKE" };
        private readonly ComboBox tableCombo = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Width = 250 };
        private readonly CheckedListBox columnList = new CheckedListBox { Dock = DockStyle.Left, Width = 200, CheckOnClick = true };
        private readonly DataGridView conditionGrid = new DataGridView { Dock = DockStyle.Fill };
        private readonly ComboBox orderCombo = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Width = 150 };
        private readonly TextBox queryText = new TextBox { Dock = DockStyle.Bottom, Height = 70, Multiline = true, ReadOnly = true, ScrollBars = ScrollBars.Vertical };
        private readonly DataGridView resultGrid = new DataGridView { Dock = DockStyle.Fill, ReadOnly = true };
        /// <summary>
        /// SQL parameters of the last BuildSql, named p0, p1 and so on after the provider's prefix;
        /// BuildQuery clears them each time.
        /// </summary>
        private readonly List<DbParameter> parameters = new List<DbParameter>();
        /// <summary>
        /// True while SelectTable sets the combo itself, so the change event does not call
        /// SelectTable a second time.
        /// </summary>
        private bool selecting;

        public QueryBuilderControl()
        {
            var fieldColumn = new DataGridViewComboBoxColumn { Name = "Field", HeaderText = "Field" };
            conditionGrid.Columns.Add(fieldColumn);
            var operatorColumn = new DataGridViewComboBoxColumn { Name = "Operator", HeaderText = "Operator" };
            operatorColumn.Items.AddRange(Operators);
            conditionGrid.Columns.Add(operatorColumn);
            conditionGrid.Columns.Add("Value", "Value");
            // Grid data errors, such as a cell whose value is not among its combo column's items,
            // are swallowed instead of raising an exception.
            conditionGrid.DataError += delegate(object s, DataGridViewDataErrorEventArgs e) { e.ThrowException = false; };

            var bar = new FlowLayoutPanel { Dock = DockStyle.Top, Height = 30 };
            bar.Controls.Add(tableCombo);
            bar.Controls.Add(new Label { Text = "Order by", AutoSize = true, Padding = new Padding(0, 6, 0, 0) });
            bar.Controls.Add(orderCombo);
            var runButton = new Button { Text = "Run" };
            runButton.Click += delegate
            {
                // Errors from building or running the query are shown by the message service
                // rather than thrown.
                try
                {
                    Execute();
                }
                catch (Exception ex)
                {
                    ims.ShowErrorDialog(ex);
                }
            };
            bar.Controls.Add(runButton);
            tableCombo.SelectedIndexChanged += delegate
            {
                if (!selecting)
                    SelectTable(tableCombo.SelectedItem as string);
            };

            var design = new Panel { Dock = DockStyle.Fill };
            design.Controls.Add(conditionGrid);
            design.Controls.Add(columnList);
            design.Controls.Add(queryText);
            var split = new SplitContainer { Dock = DockStyle.Fill, Orientation = Orientation.Horizontal };
            split.Panel1.Controls.Add(design);
            split.Panel2.Controls.Add(resultGrid);
            // The split is added before the bar so the bar docks at the top and the split fills
            // the rest.
            Controls.Add(split);
            Controls.Add(bar);
        }

        /// <summary>
        /// "SQL" or "JSON".
        /// </summary>
        public string QueryLanguage { get; private set; } = "SQL";

        /// <summary>
        /// A string hint sets the language; any other hint keeps the current value, SQL by default.
        /// Only exactly "JSON" lists Collection objects, and anything else lists Table objects.
        /// Without a provider the list stays empty.
        /// </summary>
        public override void InitControl(Form parent, ConnectionData cd, IDockContainerItem docItem, IFrameworkServiceProvider ifsp, object hint)
        {
            base.InitControl(parent, cd, docItem, ifsp, hint);
            if (hint is string)
                QueryLanguage = (string)hint;
            tableCombo.Items.Clear();
            if (DbProvider == null)
                return;
            var type = QueryLanguage == "JSON" ? DbObjectType.Collection : DbObjectType.Table;
            foreach (var dbo in DbProvider.GetDbObjects(type, null, false))
                tableCombo.Items.Add(dbo.Name);
        }

        /// <summary>
        /// Ignores null or empty names and adds any name that is not listed yet. The flag brackets
        /// the combo assignment so its change event does not re-enter. Columns, order choices and
        /// field choices are replaced; the order list starts with an empty entry meaning no sort.
        /// Existing condition rows are kept, and every column starts unchecked.
        /// </summary>
        public void SelectTable(string tableName)
        {
            if (string.IsNullOrEmpty(tableName))
                return;
            if (!tableCombo.Items.Contains(tableName))
                tableCombo.Items.Add(tableName);
            selecting = true;
            tableCombo.SelectedItem = tableName;
            selecting = false;
            columnList.Items.Clear();
            orderCombo.Items.Clear();
            orderCombo.Items.Add(string.Empty);
            var fields = (DataGridViewComboBoxColumn)conditionGrid.Columns["Field"];
            fields.Items.Clear();
            var table = new DbTable(tableName, DbProvider);
            table.LoadDbTable(false);
            foreach (var column in table.Columns)
            {
                columnList.Items.Add(column.Name, false);
                orderCombo.Items.Add(column.Name);
                fields.Items.Add(column.Name);
            }
        }

        /// <summary>
        /// Checks exactly the named columns and unchecks all others. Unknown names are ignored, and
        /// calling it with none makes BuildSql select *.
        /// </summary>
        public void SetColumns(params string[] columns)
        {
            for (int i = 0; i < columnList.Items.Count; i++)
                columnList.SetItemChecked(i, Array.IndexOf(columns, columnList.Items[i].ToString()) >= 0);
        }

        /// <summary>
        /// Appends a condition row whose cells are, in order, Field, Operator and Value.
        /// </summary>
        public void AddCondition(string field, string op, string value)
        {
            conditionGrid.Rows.Add(field, op, value);
        }

        /// <summary>
        /// Selecting the empty entry means no ORDER BY and no sort.
        /// </summary>
        public void SetOrder(string column)
        {
            orderCombo.SelectedItem = column;
        }

        /// <summary>
        /// Builds the query of the form; SQL conditions take their values as parameters.
        /// </summary>
        public string BuildQuery()
        {
            string table = tableCombo.SelectedItem as string;
            // With no table selected it throws; from the Run button this shows as an error dialog.
            if (string.IsNullOrEmpty(table))
                throw new InvalidOperationException("Select a table.");
            parameters.Clear();
            var columns = new List<string>();
            foreach (var item in columnList.CheckedItems)
                columns.Add(item.ToString());
            var conditions = new List<string[]>();
            foreach (DataGridViewRow row in conditionGrid.Rows)
            {
                // Skips the grid's blank new row and any row without a field. A missing operator
                // counts as = and a missing value as empty text.
                if (row.IsNewRow || row.Cells["Field"].Value == null)
                    continue;
                conditions.Add(new[] { row.Cells["Field"].Value.ToString(), (row.Cells["Operator"].Value ?? "=").ToString(), (row.Cells["Value"].Value ?? string.Empty).ToString() });
            }
            string order = orderCombo.SelectedItem as string;
            // Only SQL uses the checked columns; a find command always returns whole documents.
            string query = QueryLanguage == "JSON" ? BuildJson(table, conditions, order) : BuildSql(table, columns, conditions, order);
            queryText.Text = query;
            return query;
        }

        private string BuildSql(string table, List<string> columns, List<string[]> conditions, string order)
        {
            var sb = new StringBuilder("SELECT ");
            if (columns.Count == 0)
                sb.Append("*");
            for (int i = 0; i < columns.Count; i++)
                sb.Append(i > 0 ? ", " : string.Empty).Append(DbProvider.QuoteObjectName(columns[i]));
            sb.Append(" FROM ").Append(DbProvider.QuoteObjectName(table));
            // Oracle parameters take a colon prefix; every other provider uses @.
            string prefix = DbProvider.ProviderType == ProviderType.Oracle ? ":" : "@";
            // Conditions are joined with AND only, the operator text is written as chosen, and
            // each parameter name uses the condition's index.
            for (int i = 0; i < conditions.Count; i++)
            {
                string name = prefix + "p" + i;
                sb.Append(i == 0 ? " WHERE " : " AND ").Append(DbProvider.QuoteObjectName(conditions[i][0])).Append(' ').Append(conditions[i][1]).Append(' ').Append(name);
                parameters.Add(DbProvider.CreateParameter(name, conditions[i][2]));
            }
            if (!string.IsNullOrEmpty(order))
                sb.Append(" ORDER BY ").Append(DbProvider.QuoteObjectName(order));
            return sb.ToString();
        }

        /// <summary>
        /// Equality writes the value directly and other operators write {"$op": value}. Every value
        /// is a JSON string. For example, collection items with Name = Bob, Age &gt;= 21 and order
        /// Age gives db.items.find({"Name": "Bob", "Age": {"$gte": "21"}}).sort({"Age": 1}), which
        /// compares Age with the text "21".
        /// </summary>
        private static string BuildJson(string collection, List<string[]> conditions, string order)
        {
            var sb = new StringBuilder("db." + collection + ".find({");
            for (int i = 0; i < conditions.Count; i++)
            {
                // Each grid operator is mapped; anything else, including LIKE, becomes $regex, so
                // its value is read as a pattern.
                string op = conditions[i][1] == "=" ? null : conditions[i][1] == "<>" ? "$ne" : conditions[i][1] == "<" ? "$lt" : conditions[i][1] == ">" ? "$gt" : conditions[i][1] == "<=" ? "$lte" : conditions[i][1] == ">=" ? "$gte" : "$regex";
                string value = Newtonsoft.Json.JsonConvert.ToString(conditions[i][2]);
                sb.Append(i > 0 ? ", " : string.Empty).Append(Newtonsoft.Json.JsonConvert.ToString(conditions[i][0])).Append(": ");
                sb.Append(op == null ? value : "{\"" + op + "\": " + value + "}");
            }
            sb.Append("})");
            if (!string.IsNullOrEmpty(order))
                sb.Append(".sort({\"" + order + "\": 1})");
            return sb.ToString();
        }

        /// <summary>
        /// Rebuilds the query first, so the parameters belong to this query. A JSON command runs as
        /// text, while SQL runs with the selected table name and those parameters. The result is
        /// both bound to the grid and returned.
        /// </summary>
        public DataTable Execute()
        {
            string query = BuildQuery();
            var result = QueryLanguage == "JSON"
                ? DbProvider.ExecuteQuery(query)
                : DbProvider.ExecuteQuery(null, tableCombo.SelectedItem as string, query, parameters.ToArray());
            resultGrid.DataSource = result;
            return result;
        }
    }
}
