/*
 * Edits and runs a MongoDB map/reduce held in a definition object. InitControl takes the
 * definition from the project item, or makes a new one. It stores the definition back into the
 * item, so the item and the control share one object, and then fills the editors from it.
 * UpdateDefinition copies the editors back into the definition. Execute and Save each call it
 * first, so both work on the text on screen. Execute builds one mapReduce shell command from the
 * definition and shows its inline result in the grid.
 */
using System;
using System.Data;
using System.Windows.Forms;
using Cymevio.Business.Data.Base;
using Cymevio.Common.Framework.Controls;
using Cymevio.Common.Framework.Services;
using Cymevio.Database.Objects;
using Cymevio.Database.Provider;
using Cymevio.Database.Shared.MapReduce;

namespace Cymevio.Database.Shared.Win.MapReduce
{
    /// <summary>
    /// Edits and runs a MongoDB map/reduce (.monmapr): collection, map and reduce functions and a
    /// query; the inline result fills the grid.
    /// </summary>
    public class MongoMapReduceControl : BaseWorkControlWin
    {
        private readonly ComboBox collectionCombo = new ComboBox { Width = 200 };
        /// <summary>
        /// The default map emits each document's _id with the value 1.
        /// </summary>
        private readonly TextBox mapText = NewEditor("function() { emit(this._id, 1); }");
        /// <summary>
        /// The default reduce sums those values. Together with the default map, the result is a
        /// count per _id.
        /// </summary>
        private readonly TextBox reduceText = NewEditor("function(key, values) { return Array.sum(values); }");
        private readonly TextBox queryText = new TextBox { Width = 300, Text = "{}" };
        private readonly DataGridView resultGrid = new DataGridView { Dock = DockStyle.Fill, ReadOnly = true };

        public MongoMapReduceControl()
        {
            var bar = new FlowLayoutPanel { Dock = DockStyle.Top, Height = 30 };
            bar.Controls.Add(new Label { Text = "Collection", AutoSize = true, Padding = new Padding(0, 6, 0, 0) });
            bar.Controls.Add(collectionCombo);
            bar.Controls.Add(new Label { Text = "Query", AutoSize = true, Padding = new Padding(0, 6, 0, 0) });
            bar.Controls.Add(queryText);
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
            bar.Controls.Add(runButton);
            var saveButton = new Button { Text = "Save" };
            saveButton.Click += delegate { Save(); };
            bar.Controls.Add(saveButton);

            var functions = new SplitContainer { Dock = DockStyle.Fill };
            functions.Panel1.Controls.Add(mapText);
            functions.Panel2.Controls.Add(reduceText);
            var split = new SplitContainer { Dock = DockStyle.Fill, Orientation = Orientation.Horizontal };
            split.Panel1.Controls.Add(functions);
            split.Panel2.Controls.Add(resultGrid);
            // The bar is added after the split container. WinForms docks later-added controls
            // first, so the bar takes the top edge and the split fills the rest.
            Controls.Add(split);
            Controls.Add(bar);
        }

        private static TextBox NewEditor(string text)
        {
            return new TextBox { Dock = DockStyle.Fill, Multiline = true, AcceptsReturn = true, ScrollBars = ScrollBars.Both, Text = text };
        }

        public MapReduceDefinition Definition { get; private set; }

        public override void InitControl(Form parent, ConnectionData cd, IDockContainerItem docItem, IFrameworkServiceProvider ifsp, object hint)
        {
            base.InitControl(parent, cd, docItem, ifsp, hint);
            var pitem = hint as ProjectItem;
            // A new, empty definition is used when there is no project item, or when the item's
            // data is not a map/reduce definition.
            Definition = (pitem != null ? pitem.Data as MapReduceDefinition : null) ?? new MapReduceDefinition();
            if (pitem != null)
            {
                ProjectItem = pitem;
                // Stores the definition back into the item, so saving the item writes what this
                // control edits.
                pitem.Data = Definition;
                if (DbProvider == null)
                    DbProvider = pitem.DbProvider;
            }
            // A collection picked in the explorer (a database object that is not a project item)
            // sets the collection name. This overrides the name in the definition.
            if (hint is DbObject && !(hint is ProjectItem))
                Definition.CollectionName = ((DbObject)hint).Name;
            // The collection list needs a provider. Without one, the combo stays empty but can
            // still be typed into.
            if (DbProvider != null)
                foreach (var dbo in DbProvider.GetDbObjects(DbObjectType.Collection, null, false))
                    collectionCombo.Items.Add(dbo.Name);
            collectionCombo.Text = Definition.CollectionName;
            // Empty saved functions keep the default map and reduce text.
            if (!string.IsNullOrEmpty(Definition.Map))
                mapText.Text = Definition.Map;
            if (!string.IsNullOrEmpty(Definition.Reduce))
                reduceText.Text = Definition.Reduce;
            if (!string.IsNullOrEmpty(Definition.Query))
                queryText.Text = Definition.Query;
        }

        private void UpdateDefinition()
        {
            Definition.CollectionName = collectionCombo.Text;
            Definition.Map = mapText.Text;
            Definition.Reduce = reduceText.Text;
            Definition.Query = queryText.Text;
        }

        public DataTable Execute()
        {
            UpdateDefinition();
            // With collection "orders" and an empty query, the command is
            // "db.orders.mapReduce(<map>, <reduce>, { query: {}, out: { inline: 1 } })". Inline
            // output returns the results with the command instead of writing them to a collection.
            string command = "db." + Definition.CollectionName + ".mapReduce(" + Definition.Map + ", " + Definition.Reduce +
                ", { query: " + (string.IsNullOrEmpty(Definition.Query) ? "{}" : Definition.Query) + ", out: { inline: 1 } })";
            var result = DbProvider.ExecuteQuery(command);
            resultGrid.DataSource = result;
            return result;
        }

        public override bool Save()
        {
            UpdateDefinition();
            // Without a project item or file service, the definition is updated in memory only,
            // and the method reports success.
            if (ProjectItem == null || fileSys == null)
                return true;
            string file = fileSys.Save<MapReduceDefinition>(ProjectItem);
            // The dirty flag is cleared once the save call returns. The return value is true only
            // when a file name came back.
            IsDirty = false;
            return !string.IsNullOrEmpty(file);
        }
    }
}
