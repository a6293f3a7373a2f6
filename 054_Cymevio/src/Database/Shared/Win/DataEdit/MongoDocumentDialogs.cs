/*
 * Dialogs for MongoDB collections. MongoAdvancedEditor shows a document as a tree whose nodes
 * carry their container and key. It hands the selected value to a MongoValueEditorControl and
 * writes each edit, reported back through IMongoDataEdit.ValueChanged, straight into the
 * BsonDocument. MongoTextEditor edits a document as JSON text. Both save through
 * MongoDocumentWriter, which wraps a shell-style save or insert command in a JsonQueryData and
 * runs it on the provider. MongoQueryDialog gathers find options into a MongoDBQueryDefinition and
 * passes it, with its query text, to the TreeAdvancedDataView.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using MongoDB.Bson;
using Cymevio.Common.Framework.Services;
using Cymevio.Database.Objects;
using Cymevio.Database.Provider;
using Cymevio.Database.Shared.Mongo;
using Cymevio.Database.Shared.Win.DataEdit.MongoDB;
using Cymevio.Database.Shared.Win.DataView;
using Cymevio.Database.Shared.Win.Editor;

namespace Cymevio.Database.Shared.Win.DataEdit
{
    /// <summary>
    /// Writes documents of a collection through the provider: save replaces the document with the
    /// same _id (or adds it), insert adds a new one.
    /// </summary>
    static class MongoDocumentWriter
    {
        /// <summary>
        /// For collection "users" with replace set, the command text is db.users.save( followed by
        /// the document's JSON and ")". ExecuteSave runs only on a NoSqlProvider; any other
        /// provider, or replace false, goes through ExecuteInsert.
        /// </summary>
        public static void Write(DatabaseProvider provider, string collection, BsonDocument doc, bool replace)
        {
            var qd = new JsonQueryData();
            qd.Init("db." + collection + "." + (replace ? "save(" : "insert(") + doc.ToJson() + ")", string.Empty, 1, 1);
            var nosql = provider as NoSqlProvider;
            if (replace && nosql != null)
                nosql.ExecuteSave(qd);
            else
                provider.ExecuteInsert(qd);
        }

        /// <summary>
        /// Shared by all three dialogs for their button rows; the button is returned so that a
        /// caller can make it the AcceptButton.
        /// </summary>
        public static Button AddButton(Control parent, string text, EventHandler click)
        {
            var button = new Button { Text = text, AutoSize = true };
            button.Click += click;
            parent.Controls.Add(button);
            return button;
        }
    }

    /// <summary>
    /// Edits a document field by field: its fields as a tree, the selected value in the typed
    /// value editor. New fields start as empty strings. Save writes the top document (the one in
    /// the collection) back; without a document a new one is inserted.
    /// </summary>
    public class MongoAdvancedEditor : Form, IMongoDataEdit
    {
        private readonly TreeView tree = new TreeView { Dock = DockStyle.Fill, HideSelection = false };
        private readonly MongoValueEditorControl valueEditor = new MongoValueEditorControl { Dock = DockStyle.Fill };
        private readonly TextBox tbField = new TextBox { Width = 150 };
        /// <summary>
        /// May be any provider, but values can be edited only when it is a MongoProvider (see
        /// ShowValue).
        /// </summary>
        private DatabaseProvider provider;
        private IMessageService ims;
        /// <summary>
        /// The document written on Save; editDoc is either this document or a sub-document of it,
        /// so edits made in editDoc are part of what gets saved.
        /// </summary>
        private BsonDocument topDoc;
        private BsonDocument editDoc;
        private string collection;
        /// <summary>
        /// Chooses insert over save; it is cleared after the first successful save.
        /// </summary>
        private bool isNew;

        public MongoAdvancedEditor()
        {
            Text = "Document Editor";
            Size = new Size(700, 480);
            StartPosition = FormStartPosition.CenterParent;
            var split = new SplitContainer { Dock = DockStyle.Fill, SplitterDistance = 300 };
            split.Panel1.Controls.Add(tree);
            split.Panel2.Controls.Add(valueEditor);
            var buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, AutoSize = true };
            buttons.Controls.Add(new Label { Text = "Field:", AutoSize = true, Anchor = AnchorStyles.Left });
            buttons.Controls.Add(tbField);
            MongoDocumentWriter.AddButton(buttons, "Add Field", (s, e) => AddField());
            MongoDocumentWriter.AddButton(buttons, "Remove Field", (s, e) => RemoveField());
            MongoDocumentWriter.AddButton(buttons, "Save", (s, e) => SaveChanges());
            MongoDocumentWriter.AddButton(buttons, "Close", (s, e) => Close());
            Controls.Add(split);
            Controls.Add(buttons);
            // Edits made in the value editor come back through this form's ValueChanged.
            valueEditor.Init(this);
            tree.AfterSelect += (s, e) => ShowValue();
        }

        /// <summary>
        /// parentDoc is the document shown (a sub-document of topDoc or topDoc itself); null
        /// documents start a new one.
        /// </summary>
        public void Init(DatabaseProvider provider, IFrameworkServiceProvider ifsp, BsonDocument topDoc, BsonDocument parentDoc, string collName)
        {
            this.provider = provider;
            // With no service provider, ims stays null and messages fall back to MessageBox.
            ims = ifsp == null ? null : ifsp.GetService<IMessageService>();
            isNew = topDoc == null;
            // With no topDoc an empty document is created, and if parentDoc is also null that new
            // document is the one edited.
            this.topDoc = topDoc ?? new BsonDocument();
            editDoc = parentDoc ?? this.topDoc;
            collection = collName;
            Text = (isNew ? "New Document: " : "Edit Document: ") + collName;
            Fill();
        }

        /// <summary>
        /// Rebuilds the whole tree from editDoc; this runs after adding or removing a field,
        /// because node Tags hold array indexes that can shift.
        /// </summary>
        void Fill()
        {
            tree.BeginUpdate();
            tree.Nodes.Clear();
            AddNodes(tree.Nodes, editDoc);
            tree.ExpandAll();
            tree.EndUpdate();
        }

        // A node's Tag is its place: the containing document or array and the field name or index.
        static void AddNodes(TreeNodeCollection nodes, BsonValue container)
        {
            // Example: {a: 1, b: [x, y]} gives the nodes "a: 1" and "b (Array)", with the children
            // "[0]: x" and "[1]: y" whose Tags are (array, 0) and (array, 1).
            if (container is BsonDocument doc)
            {
                foreach (var element in doc)
                    AddNode(nodes, element.Name, element.Value, Tuple.Create(container, (object)element.Name));
            }
            else if (container is BsonArray array)
            {
                for (int i = 0; i < array.Count; i++)
                    AddNode(nodes, "[" + i + "]", array[i], Tuple.Create(container, (object)i));
            }
        }

        static void AddNode(TreeNodeCollection nodes, string name, BsonValue value, Tuple<BsonValue, object> place)
        {
            // Documents and arrays get a type label and child nodes instead of their value text.
            bool nested = value.IsBsonDocument || value.IsBsonArray;
            var node = nodes.Add(nested ? name + " (" + value.BsonType + ")" : name + ": " + value);
            node.Tag = place;
            if (nested)
                AddNodes(node.Nodes, value);
        }

        static BsonValue ValueAt(Tuple<BsonValue, object> place)
        {
            // Documents are indexed by the field name and arrays by the int index, matching the
            // Tag that AddNodes built.
            return place.Item1 is BsonDocument doc ? doc[(string)place.Item2] : place.Item1.AsBsonArray[(int)place.Item2];
        }

        void ShowValue()
        {
            var place = tree.SelectedNode == null ? null : tree.SelectedNode.Tag as Tuple<BsonValue, object>;
            var mongo = provider as MongoProvider;
            // With no selected node, or a provider that is not a MongoProvider, the value editor
            // is emptied.
            if (place == null || mongo == null)
            {
                valueEditor.ClearDataEditor();
                return;
            }
            // The field name or index is passed as text, and editDoc is passed even when the value
            // sits in a nested container.
            valueEditor.EditData(mongo, editDoc, place.Item2.ToString(), ValueAt(place));
        }

        /// <summary>
        /// The val argument is not used; the full value is read again from the value editor.
        /// </summary>
        public void ValueChanged(object val)
        {
            var node = tree.SelectedNode;
            var place = node == null ? null : node.Tag as Tuple<BsonValue, object>;
            if (place == null)
                return;
            BsonValue value;
            try
            {
                // GetValue throws FormatException while the text is not yet a valid value of its
                // type; such edits are skipped and the old value stays.
                value = valueEditor.GetValue();
            }
            catch (FormatException)
            {
                return; // not a valid value of the type yet
            }
            // The value is written in place into its container, which is part of topDoc, so Save
            // picks it up. Only the node's text changes, so the tree and the selection stay as
            // they are.
            if (place.Item1 is BsonDocument doc)
            {
                doc[(string)place.Item2] = value;
                node.Text = place.Item2 + ": " + value;
            }
            else
            {
                place.Item1.AsBsonArray[(int)place.Item2] = value;
                node.Text = "[" + place.Item2 + "]: " + value;
            }
        }

        void AddField()
        {
            string name = tbField.Text.Trim();
            // Empty or existing names are refused; the field is always added to editDoc, never to
            // a nested document.
            if (name.Length == 0 || editDoc.Contains(name))
            {
                Inform("Please enter a field name the document does not have yet.");
                return;
            }
            editDoc[name] = new BsonString(string.Empty);
            tbField.Clear();
            // The tree is rebuilt so that the new field appears.
            Fill();
        }

        void RemoveField()
        {
            var place = tree.SelectedNode == null ? null : tree.SelectedNode.Tag as Tuple<BsonValue, object>;
            if (place == null)
                return;
            // Removing an array element shifts later indexes, so Fill rebuilds the tree with fresh
            // Tags.
            if (place.Item1 is BsonDocument doc)
                doc.Remove((string)place.Item2);
            else
                place.Item1.AsBsonArray.RemoveAt((int)place.Item2);
            Fill();
        }

        public void SaveChanges()
        {
            try
            {
                // A new document is inserted; an existing one is saved, which replaces the stored
                // document by its _id.
                MongoDocumentWriter.Write(provider, collection, topDoc, !isNew);
                // After the first insert, later saves from this form replace the stored document
                // instead of adding another.
                isNew = false;
                Inform("The document has been saved.");
            }
            catch (Exception ex)
            {
                // Any failure shows an error and leaves isNew unchanged, so a retry inserts again.
                if (ims != null) ims.ShowErrorDialog(ex); else MessageBox.Show(this, ex.Message);
            }
        }

        void Inform(string msg)
        {
            if (ims != null) ims.ShowInfoDialog(msg); else MessageBox.Show(this, msg);
        }
    }

    /// <summary>
    /// Edits a document as JSON text. Save parses it and writes it to the collection: an edited
    /// document replaces the one with its _id, a new one is inserted.
    /// </summary>
    public class MongoTextEditor : Form
    {
        private readonly ScriptEditor editor = new ScriptEditor { Dock = DockStyle.Fill };
        private DatabaseProvider provider;
        private IMessageService ims;
        private string collection;
        private bool edit;

        public MongoTextEditor()
        {
            Text = "Document Editor";
            Size = new Size(600, 450);
            StartPosition = FormStartPosition.CenterParent;
            var buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, AutoSize = true, FlowDirection = FlowDirection.RightToLeft };
            MongoDocumentWriter.AddButton(buttons, "Close", (s, e) => Close());
            MongoDocumentWriter.AddButton(buttons, "Save", (s, e) => Save());
            Controls.Add(editor);
            Controls.Add(buttons);
        }

        public void Init(DatabaseProvider provider, IFrameworkServiceProvider ifsp, string json, string collName, bool isEdit)
        {
            this.provider = provider;
            ims = ifsp == null ? null : ifsp.GetService<IMessageService>();
            collection = collName;
            edit = isEdit;
            Text = (isEdit ? "Edit Document: " : "New Document: ") + collName;
            editor.InitEditor(Cymevio.Language.Framework.Language.JSON);
            // A null json starts an empty editor.
            editor.TextContent = json ?? string.Empty;
        }

        void Save()
        {
            try
            {
                // Parse throws on invalid JSON; that error, like any write error, goes to the
                // error dialog and nothing is written.
                var doc = BsonDocument.Parse(editor.TextContent);
                // In edit mode the document replaces the one with its _id; otherwise it is
                // inserted.
                MongoDocumentWriter.Write(provider, collection, doc, edit);
                if (ims != null) ims.ShowInfoDialog("The document has been saved."); else MessageBox.Show(this, "The document has been saved.");
            }
            catch (Exception ex)
            {
                if (ims != null) ims.ShowErrorDialog(ex); else MessageBox.Show(this, ex.Message);
            }
        }
    }

    /// <summary>
    /// Find dialog of a collection view: filter, fields, sort, JavaScript condition, limit and
    /// skip. Find runs the query in the view, which keeps it for the next time.
    /// </summary>
    public class MongoQueryDialog : Form
    {
        private readonly TreeAdvancedDataView view;
        private readonly TextBox tbQuery = Box(), tbFields = Box(), tbSort = Box(), tbWhere = Box();
        /// <summary>
        /// A Maximum of int.MaxValue keeps the (int) casts in Find in range.
        /// </summary>
        private readonly NumericUpDown nLimit = new NumericUpDown { Maximum = int.MaxValue }, nSkip = new NumericUpDown { Maximum = int.MaxValue };
        private readonly string collection;

        static TextBox Box()
        {
            return new TextBox { Width = 380 };
        }

        public MongoQueryDialog(TreeAdvancedDataView view, MongoDBQueryDefinition queryDef, JsonQueryData queryData, string objectName)
        {
            this.view = view;
            collection = objectName;
            Text = "Find: " + objectName;
            StartPosition = FormStartPosition.CenterParent;
            AutoSize = true;
            AutoSizeMode = AutoSizeMode.GrowAndShrink;
            var grid = new TableLayoutPanel { ColumnCount = 2, AutoSize = true, Dock = DockStyle.Fill, Padding = new Padding(8) };
            foreach (var row in new[] { Tuple.Create("Query:", (Control)tbQuery), Tuple.Create("Fields:", (Control)tbFields),
                Tuple.Create("Sort:", (Control)tbSort), Tuple.Create("Where (JavaScript):", (Control)tbWhere),
                Tuple.Create("Limit:", (Control)nLimit), Tuple.Create("Skip:", (Control)nSkip) })
            {
                grid.Controls.Add(new Label { Text = row.Item1, AutoSize = true, Anchor = AnchorStyles.Left });
                grid.Controls.Add(row.Item2);
            }
            var buttons = new FlowLayoutPanel { AutoSize = true, FlowDirection = FlowDirection.RightToLeft, Dock = DockStyle.Bottom };
            MongoDocumentWriter.AddButton(buttons, "Close", (s, e) => Close());
            // Setting AcceptButton makes Enter run Find.
            AcceptButton = MongoDocumentWriter.AddButton(buttons, "Find", (s, e) => Find());
            Controls.Add(grid);
            Controls.Add(buttons);

            // With no earlier definition, the fields start from a new MongoDBQueryDefinition, and
            // an empty query is shown as "{}".
            var def = queryDef ?? new MongoDBQueryDefinition();
            tbQuery.Text = string.IsNullOrEmpty(def.QueryExpression) ? "{}" : def.QueryExpression;
            tbFields.Text = def.FieldsExpression;
            tbSort.Text = def.SortExpression;
            tbWhere.Text = def.JsWhereExpression;
            // NumericUpDown throws on a Value below its Minimum, which is 0 by default, so
            // negative limit or skip values are shown as 0.
            nLimit.Value = Math.Max(0, def.Limit);
            nSkip.Value = Math.Max(0, def.Skip);
        }

        /// <summary>
        /// Builds a new definition on each Find from the trimmed texts and hands the view both the
        /// definition and its JSON query text.
        /// </summary>
        void Find()
        {
            var def = new MongoDBQueryDefinition
            {
                CollectionName = collection,
                QueryExpression = tbQuery.Text.Trim(),
                FieldsExpression = tbFields.Text.Trim(),
                SortExpression = tbSort.Text.Trim(),
                JsWhereExpression = tbWhere.Text.Trim(),
                Limit = (int)nLimit.Value,
                Skip = (int)nSkip.Value
            };
            var qd = new JsonQueryData();
            qd.Init(def.ToJsonQuery(), string.Empty, 1, 1);
            view.SelectData(def, qd);
        }
    }
}
