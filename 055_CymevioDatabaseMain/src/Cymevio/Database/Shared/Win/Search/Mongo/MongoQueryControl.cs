/*
 * Edits and runs a MongoDB find held in a query definition object. InitControl takes the
 * definition from the project item, or makes a new one. It stores the definition back into the
 * item, so both share one object, and then fills the form from it. UpdateDefinition copies the
 * form back before Execute and Save, so both use what is on screen. Execute passes the
 * definition's string form to the provider as the command and shows the result in the grid.
 */
using System;
using System.Data;
using System.Windows.Forms;
using Cymevio.Business.Data.Base;
using Cymevio.Common.Framework.Controls;
using Cymevio.Common.Framework.Services;
using Cymevio.Database.Objects;
using Cymevio.Database.Provider;

namespace Cymevio.Database.Shared.Win.Search.Mongo
{
    /// <summary>
    /// Edits and runs a MongoDB find (.monquery): collection, query, fields, sort, where, skip and
    /// limit make the find command the provider runs.
    /// </summary>
    public class MongoQueryControl : BaseWorkControlWin
    {
        private readonly ComboBox collectionCombo = new ComboBox { Width = 200 };
        private readonly TextBox queryText = new TextBox { Width = 300, Text = "{}" };
        private readonly TextBox fieldsText = new TextBox { Width = 200 };
        private readonly TextBox sortText = new TextBox { Width = 150 };
        private readonly TextBox whereText = new TextBox { Width = 200 };
        /// <summary>
        /// Skip and limit are limited to 0 to int.MaxValue, which keeps the casts to int in
        /// UpdateDefinition in range.
        /// </summary>
        private readonly NumericUpDown skipNumber = new NumericUpDown { Maximum = int.MaxValue, Width = 70 };
        private readonly NumericUpDown limitNumber = new NumericUpDown { Maximum = int.MaxValue, Width = 70 };
        private readonly DataGridView resultGrid = new DataGridView { Dock = DockStyle.Fill, ReadOnly = true };

        public MongoQueryControl()
        {
            var panel = new FlowLayoutPanel { Dock = DockStyle.Top, Height = 64 };
            Add(panel, "Collection", collectionCombo);
            Add(panel, "Query", queryText);
            Add(panel, "Fields", fieldsText);
            Add(panel, "Sort", sortText);
            Add(panel, "Where", whereText);
            Add(panel, "Skip", skipNumber);
            Add(panel, "Limit", limitNumber);
            var runButton = new Button { Text = "Run" };
            runButton.Click += delegate
            {
                try
                {
                    Execute();
                }
                catch (Exception ex)
                {
                    ims.ShowErrorDialog(ex);
                }
            };
            panel.Controls.Add(runButton);
            var saveButton = new Button { Text = "Save" };
            saveButton.Click += delegate { Save(); };
            panel.Controls.Add(saveButton);
            // The panel is added after the grid. WinForms docks later-added controls first, so the
            // panel takes the top edge and the grid fills the rest.
            Controls.Add(resultGrid);
            Controls.Add(panel);
        }

        private static void Add(Control panel, string label, Control control)
        {
            // The top padding lowers the label text to sit level with the input beside it.
            panel.Controls.Add(new Label { Text = label, AutoSize = true, Padding = new Padding(0, 6, 0, 0) });
            panel.Controls.Add(control);
        }

        public MongoDBQueryDefinition Definition { get; private set; }

        public override void InitControl(Form parent, ConnectionData cd, IDockContainerItem docItem, IFrameworkServiceProvider ifsp, object hint)
        {
            base.InitControl(parent, cd, docItem, ifsp, hint);
            var pitem = hint as ProjectItem;
            // A new definition is used when there is no project item, or when the item's data is
            // not a query definition.
            Definition = (pitem != null ? pitem.Data as MongoDBQueryDefinition : null) ?? new MongoDBQueryDefinition();
            if (pitem != null)
            {
                ProjectItem = pitem;
                // Stores the definition back into the item, so saving the item writes what this
                // form edits.
                pitem.Data = Definition;
                if (DbProvider == null)
                    DbProvider = pitem.DbProvider;
            }
            // A collection picked in the explorer (not a project item) sets the collection name,
            // overriding the saved one.
            if (hint is DbObject && !(hint is ProjectItem))
                Definition.CollectionName = ((DbObject)hint).Name;
            if (DbProvider != null)
                foreach (var dbo in DbProvider.GetDbObjects(DbObjectType.Collection, null, false))
                    collectionCombo.Items.Add(dbo.Name);
            collectionCombo.Text = Definition.CollectionName;
            // An empty saved query is shown as "{}", which matches every document.
            queryText.Text = Definition.QueryExpression.Length > 0 ? Definition.QueryExpression : "{}";
            fieldsText.Text = Definition.FieldsExpression;
            sortText.Text = Definition.SortExpression;
            whereText.Text = Definition.JsWhereExpression;
            skipNumber.Value = Definition.Skip;
            limitNumber.Value = Definition.Limit;
        }

        private void UpdateDefinition()
        {
            Definition.CollectionName = collectionCombo.Text;
            Definition.QueryExpression = queryText.Text;
            Definition.FieldsExpression = fieldsText.Text;
            Definition.SortExpression = sortText.Text;
            Definition.JsWhereExpression = whereText.Text;
            // The up-down controls allow no decimals by default, so the cast keeps the whole
            // value.
            Definition.Skip = (int)skipNumber.Value;
            Definition.Limit = (int)limitNumber.Value;
        }

        public DataTable Execute()
        {
            UpdateDefinition();
            var result = DbProvider.ExecuteQuery(Definition.ToString());
            resultGrid.DataSource = result;
            return result;
        }

        public override bool Save()
        {
            UpdateDefinition();
            if (ProjectItem == null || fileSys == null)
                return true;
            // Without a project item or file service, the method returns true above after updating
            // only the in-memory definition. Here the dirty flag is cleared, and the result is
            // true only when a file name came back.
            string file = fileSys.Save<MongoDBQueryDefinition>(ProjectItem);
            IsDirty = false;
            return !string.IsNullOrEmpty(file);
        }
    }
}
