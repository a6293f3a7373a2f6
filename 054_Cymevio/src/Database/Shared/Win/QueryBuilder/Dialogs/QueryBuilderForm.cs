/*
 * Builds a query text from the user's choices in a dialog. The constructor lays out the lists and
 * option fields, then LoadObjects fills the object list from the provider's current database and
 * selects the first entry. Selecting an object loads its columns through ShowColumns. Every change
 * of object, checked columns, condition, order or limit calls Build, which regenerates the whole
 * statement and overwrites any manual edit in the statement box. The builder type, read once in
 * the constructor, decides whether Build writes a document-store find call or a SELECT shaped by
 * the provider's quoting and paging.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Cymevio.Common.Framework.Services;
using Cymevio.Database.Objects;
using Cymevio.Database.Provider;

namespace Cymevio.Database.Shared.Win.QueryBuilder.Dialogs
{
    /// <summary>
    /// Builds a query on one table or collection of the connection: the columns to show, a
    /// condition, an order and a row limit. "SQL" builders (and "SELECT") write a SELECT
    /// statement; "JQL" and "JSON" builders a document-store find, db.coll.find({...}).sort(...).
    /// The statement stays editable; OK hands it over in SqlStatement.
    /// </summary>
    public class QueryBuilderForm : Form
    {
        private readonly DatabaseProvider provider;
        /// <summary>
        /// Fixed at construction. The type is trimmed and upper-cased before comparison, so "json"
        /// also selects the document form.
        /// </summary>
        private readonly bool documentQuery;
        private readonly ListBox lbObjects = new ListBox { Dock = DockStyle.Fill, IntegralHeight = false };
        private readonly CheckedListBox clbColumns = new CheckedListBox { Dock = DockStyle.Fill, CheckOnClick = true, IntegralHeight = false };
        private readonly TextBox tbWhere = new TextBox { Dock = DockStyle.Fill };
        private readonly TextBox tbOrder = new TextBox { Dock = DockStyle.Fill };
        /// <summary>
        /// Zero means no limit in both query forms.
        /// </summary>
        private readonly NumericUpDown nLimit = new NumericUpDown { Maximum = int.MaxValue, Dock = DockStyle.Left };
        private readonly TextBox tbStatement = new TextBox { Dock = DockStyle.Fill, Multiline = true, ScrollBars = ScrollBars.Both, Font = new Font(FontFamily.GenericMonospace, 9f) };

        public QueryBuilderForm(IFrameworkServiceProvider ifsp, DatabaseProvider provider, string builderType)
        {
            this.provider = provider;
            string type = (builderType ?? string.Empty).Trim().ToUpperInvariant();
            documentQuery = type == "JQL" || type == "JSON";
            Text = "Query Builder";
            Size = new Size(760, 560);
            StartPosition = FormStartPosition.CenterParent;

            var lists = new SplitContainer { Dock = DockStyle.Fill, SplitterDistance = 300 };
            lists.Panel1.Controls.Add(lbObjects);
            lists.Panel1.Controls.Add(new Label { Text = documentQuery ? "Collections" : "Tables", Dock = DockStyle.Top });
            lists.Panel2.Controls.Add(clbColumns);
            lists.Panel2.Controls.Add(new Label { Text = documentQuery ? "Fields" : "Columns", Dock = DockStyle.Top });

            var options = new TableLayoutPanel { Dock = DockStyle.Bottom, ColumnCount = 2, AutoSize = true };
            options.ColumnStyles.Add(new ColumnStyle(SizeType.AutoSize));
            options.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100));
            AddRow(options, documentQuery ? "Filter (JSON):" : "Where:", tbWhere);
            AddRow(options, documentQuery ? "Sort (JSON):" : "Order by:", tbOrder);
            AddRow(options, "Limit (0 = all):", nLimit);

            var statement = new Panel { Dock = DockStyle.Bottom, Height = 140 };
            statement.Controls.Add(tbStatement);
            statement.Controls.Add(new Label { Text = "Statement", Dock = DockStyle.Top });

            var buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, AutoSize = true };
            var cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel };
            var ok = new Button { Text = "OK", DialogResult = DialogResult.OK };
            buttons.Controls.Add(cancel);
            buttons.Controls.Add(ok);
            AcceptButton = ok;
            CancelButton = cancel;

            // Added in this order so the bottom-docked panels stack upward from the buttons, and
            // the fill-docked lists take the remaining space.
            Controls.Add(lists);
            Controls.Add(options);
            Controls.Add(statement);
            Controls.Add(buttons);

            // Shows each object by its Name rather than its ToString.
            lbObjects.Format += (s, e) => e.Value = ((DbObject)e.ListItem).Name;
            lbObjects.SelectedIndexChanged += (s, e) => ShowColumns();
            // ItemCheck fires before the checked state changes, so Build is posted to run
            // afterwards. Calling it directly would miss the item just clicked.
            clbColumns.ItemCheck += (s, e) => BeginInvoke((Action)Build);
            tbWhere.TextChanged += (s, e) => Build();
            tbOrder.TextChanged += (s, e) => Build();
            nLimit.ValueChanged += (s, e) => Build();
            // Runs after the handlers are attached, so selecting the first object already shows
            // its columns and a statement.
            LoadObjects();
        }

        /// <summary>The statement as shown when the dialog closed with OK ("" otherwise).</summary>
        public string SqlStatement
        {
            // Read after ShowDialog; Cancel or any other close yields an empty string.
            get { return DialogResult == DialogResult.OK ? tbStatement.Text.Trim() : string.Empty; }
        }

        static void AddRow(TableLayoutPanel panel, string label, Control control)
        {
            panel.Controls.Add(new Label { Text = label, AutoSize = true, Anchor = AnchorStyles.Left });
            panel.Controls.Add(control);
        }

        void LoadObjects()
        {
            // Without a provider or a current database both lists stay empty, and Build never
            // produces a statement.
            if (provider == null || provider.CurrentDatabase == null)
                return;
            // Gathers the objects of every schema object type the provider reports into one list,
            // type by type.
            foreach (DbObjectType type in provider.GetDataSchemaObjects())
                foreach (DbObject dbo in provider.CurrentDatabase[type])
                    lbObjects.Items.Add(dbo);
            if (lbObjects.Items.Count > 0)
                lbObjects.SelectedIndex = 0;
        }

        void ShowColumns()
        {
            clbColumns.Items.Clear();
            // Only tables list columns; for other objects the column list stays empty and the
            // statement selects everything.
            if (lbObjects.SelectedItem is DbTable table)
            {
                try
                {
                    // Any exception from loading the columns is caught here, and the columns the
                    // table already holds are still listed.
                    table.LoadColumns(false);
                }
                catch (Exception ex)
                {
                    tbStatement.Text = "-- " + ex.Message;
                }
                foreach (DbObject column in table.Columns)
                    clbColumns.Items.Add(column.Name);
            }
            Build();
        }

        void Build()
        {
            var dbo = lbObjects.SelectedItem as DbObject;
            if (dbo == null)
                return;
            // CheckedItems already reflects the latest click, because Build is posted from
            // ItemCheck.
            List<string> columns = clbColumns.CheckedItems.Cast<string>().ToList();
            string where = tbWhere.Text.Trim(), order = tbOrder.Text.Trim();
            int limit = (int)nLimit.Value;

            if (documentQuery)
            {
                // Each checked field becomes a projection entry with value 1. For example, fields
                // name and age give , {"name": 1, "age": 1}.
                string projection = columns.Count == 0 ? string.Empty : ", {" + string.Join(", ", columns.Select(c => "\"" + c + "\": 1")) + "}";
                // An empty filter becomes {}, so the projection still sits in the second argument.
                // Example: collection c, filter {"a": 3}, sort {"a": 1} and limit 10 give
                // db.c.find({"a": 3}).sort({"a": 1}).limit(10).
                string find = "db." + dbo.Name + ".find(" + (where.Length > 0 ? where : "{}") + projection + ")";
                if (order.Length > 0)
                    find += ".sort(" + order + ")";
                if (limit > 0)
                    find += ".limit(" + limit + ")";
                tbStatement.Text = find;
                return;
            }

            // Tables use their quoted name and other objects their qualified name; each checked
            // column name is quoted by the provider.
            string name = dbo is DbTable table ? table.QuotedName : dbo.QualifiedName;
            string sql = "SELECT " + (columns.Count == 0 ? "*" : string.Join(", ", columns.Select(c => provider.QuoteObjectName(c))))
                + Environment.NewLine + "FROM " + name;
            if (where.Length > 0)
                sql += Environment.NewLine + "WHERE " + where;
            if (order.Length > 0)
                sql += Environment.NewLine + "ORDER BY " + order;
            // Row limiting is left to the provider, which receives the finished statement together
            // with its current Offset and the limit, and returns the statement to show.
            if (limit > 0)
                sql = provider.GetSelectCmd(sql, provider.Offset, limit);
            tbStatement.Text = sql;
        }
    }
}
