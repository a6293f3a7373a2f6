/*
 * Renders BSON query results into a DevComponents AdvTree, one numbered root node per record with
 * key, value and type columns, and offers static helpers that climb from a selected node to its
 * root document for editing and deleting. The clearing Visualize overload numbers records from a
 * start value, while the parent-node overload appends under an existing node. Both send
 * BsonDocuments through the AddDocument overloads and hand other objects to
 * ObjectDataTreeViewHelper. Document nodes keep the BsonDocument, and AddKeyValue nodes keep the
 * BsonValue, in Tag, which is how GetParentDocument and GetTopDocumentNode later recover
 * documents. FilterSettings and FilterExpressions are XML-serializable holders for a row filter, a
 * sort expression and the filtered column names.
 */
using DevComponents.AdvTree;
using MongoDB.Bson;
using MongoDB.Bson.IO;
using Cymevio.Common.Framework.Data;
using Cymevio.Common.Framework.Services;
using Cymevio.Database.Objects;
using Cymevio.Database.Provider;
using Cymevio.Database.Shared.Win.DataEdit;
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace Cymevio.Database.Shared.Win.DataView
{
    /// <summary>
    /// Both expressions start as empty strings rather than null, so a new instance serializes with
    /// empty values.
    /// </summary>
    [Serializable]
    public class FilterExpressions
    {
        private string rowFilterExp = string.Empty;
        public string RowFilterExpression
        {
            get => rowFilterExp;
            set => rowFilterExp = value;
        }

        private string sortFilterExp = string.Empty;
        public string SortExpression
        {
            get => sortFilterExp;
            set => sortFilterExp = value;
        }
    }

    /// <summary>
    /// XmlRoot names the serialized element "FilterSettings"; Expressions and FilteredColumns are
    /// created with the instance, so readers get non-null defaults unless a setter assigns null.
    /// </summary>
    [Serializable]
    [System.Xml.Serialization.XmlInclude(typeof(FilterExpressions))]
    [System.Xml.Serialization.XmlRoot("FilterSettings")]
    public class FilterSettings
    {
        private FilterExpressions expressions = new FilterExpressions();
        [System.Xml.Serialization.XmlElement(typeof(FilterExpressions))]
        public FilterExpressions Expressions
        {
            get => expressions;
            set => expressions = value;
        }

        private List<string> filteredColumns = new List<string>();
        public List<string> FilteredColumns
        {
            get => filteredColumns;
            set => filteredColumns = value;
        }
    }

    public class BaseDataView
    {
        /// <summary>
        /// Keeps the first 100 characters and appends "...", so a 150-character value becomes 103
        /// characters; text of 100 characters or fewer is returned unchanged, and a null text
        /// throws because Length is read directly.
        /// </summary>
        public string CutString(string text)
        {
            const int maxlength = 100;
            if (text.Length > maxlength)
            {
                return text.Substring(0, maxlength) + "...";
            }

            return text;
        }
    }

    public class MongoDataViewHelper : BaseDataView, IDataViewHelper
    {
        private readonly ObjectDataTreeViewHelper odvHelper = new ObjectDataTreeViewHelper();

        /// <summary>
        /// The n0 specifier adds group separators, so 12345 formats as "Rows:12,345" under an en-US
        /// culture.
        /// </summary>
        public static readonly string rowsCountStr = "Rows:{0:n0}";

        public MongoDataViewHelper()
        {
            this.Count = 0;
        }

        /// <summary>
        /// Set only when the clearing Visualize overload receives a DataTree; other paths keep the
        /// previous value.
        /// </summary>
        public int Count { get; private set; }

        private string recordName = "Document";
        public string RecordName
        {
            get => recordName;
            set => recordName = value;
        }

        /// <summary>
        /// The cast throws InvalidCastException for a component that is not an AdvTree; the call
        /// goes to the clearing overload with forceVis and visChilds both false.
        /// </summary>
        public void Visualize(System.ComponentModel.Component ctrl, object obj, int start, bool visChilds)
        {
            AdvTree treeView = (AdvTree)ctrl;

            this.Visualize(treeView, obj, start, false, false);
        }

        public void Visualize(TreeNode tree, object obj, int start, bool visChilds)
        {
        }

        /// <summary>
        /// Adds under an existing parent node without clearing the tree. Items that are not Bson
        /// values are handed to the object tree helper one item at a time.
        /// </summary>
        public void Visualize(System.ComponentModel.Component ctrl, System.ComponentModel.Component pnode, object obj, bool visChilds)
        {
            AdvTree treeView = (AdvTree)ctrl;
            Node parentNode = (Node)pnode;

            // nr counts only non-null items. Documents are expanded directly under parentNode
            // without a numbered wrapper node, unlike the clearing overload.
            DataTree dataTree = obj as DataTree;
            if (dataTree != null)
            {
                List<object> list = dataTree.Items;
                int nr = 1;
                foreach (object value in list)
                {
                    if (value != null)
                    {
                        if (value is BsonDocument document)
                        {
                            this.AddDocument(treeView, document, parentNode);
                        }
                        else if (value is BsonValue)
                        {
                            // BsonValue.Create(null) yields a BSON null, so AddBsonValue never
                            // takes its array-parent branch here and labels scalars with the key
                            // "item".
                            AddBsonValue(treeView, parentNode, nr, "item", (BsonValue)value, BsonValue.Create(null));
                        }
                        else
                        {
                            AddObject(treeView, parentNode, value, visChilds);
                        }
                        nr++;
                    }
                }
            }
            else if (obj is BsonDocument)
            {
                AddDocument(treeView, (BsonDocument)obj, parentNode);
            }
            else if (obj is BsonValue)
            {
                // A lone BsonValue is added at the tree root rather than under parentNode, with
                // its ToString text and no extra cells.
                Node node = new Node();
                node.Tag = obj;
                node.Text = obj.ToString();
                treeView.Nodes.Add(node);        
            }
            else
            {
                AddObject(treeView, parentNode, obj, visChilds);
            }
        }

        /// <summary>
        /// Projects each document onto the named fields, keeping the source element order; for
        /// example, fields ["name"] applied to {_id:1, name:"a", age:3} give {name:"a"}. The result
        /// is then redrawn and returned. data must be a DataTree whose items are all BsonDocuments;
        /// any other item makes document null, and reading its Elements throws.
        /// </summary>
        public object FilterData(AdvTree treeView, object data, List<string> fields)
        {
            List<object> dataList = (data as DataTree).Items;
            DataTree newData = new DataTree();

            newData.Clear();
            for (int i = 0; i < dataList.Count; i++)
            {
                BsonDocument document = dataList[i] as BsonDocument;
                BsonDocument newDocument = new BsonDocument();

                foreach (BsonElement element in document.Elements)
                {
                    string key = element.Name;
                    if (fields.Contains(key))
                    {
                        newDocument.Add(key, element.Value);
                    }
                }
                newData.Items.Add(newDocument);
            }

            // Overload resolution picks the Component overload, which clears the tree and draws
            // with forceVis off, so only the top-level fields of each projected document are
            // listed.
            this.Visualize(treeView, newData, 1, false);

            return newData;
        }

        /// <summary>
        /// BeginUpdate with EndUpdate in finally makes the tree repaint once, and it is released
        /// even on the early return or an exception. Records are numbered consecutively from start;
        /// for example, start 21 with 20 items gives "21 Document" through "40 Document". A
        /// non-DataTree obj is drawn as one record numbered start.
        /// </summary>
        public void Visualize(AdvTree treeView, object obj, int start, bool foreVis, bool visChilds)
        {
            try
            {
                int nr = start;
                treeView.BeginUpdate();
                treeView.Nodes.Clear();
                DataTree dataTree = obj as DataTree;

                if (dataTree == null)
                {
                    this.AddObject(treeView, nr, obj, foreVis, visChilds);
                    return;
                }

                this.Count = dataTree.Items.Count;
                foreach (object dataObj in dataTree.Items)
                {
                    this.AddObject(treeView, nr, dataObj, foreVis, visChilds);
                    nr++;
                }
            }
            finally
            {
                treeView.EndUpdate();
            }
        }

        /// <summary>
        /// A BsonDocument gets a numbered root node and then its fields beneath it, with forceVis
        /// deciding whether nested documents are filled recursively. Any other object goes to the
        /// object tree helper at root level.
        /// </summary>
        private void AddObject(AdvTree treeView, int _nr, object obj, bool forceVis, bool visChilds)
        {
            BsonDocument bson = obj as BsonDocument;
            string keystr;

            if (bson != null)
            {
                // With a null parent, AddDocument labels the node from the number and RecordName,
                // so the key stays empty.
                keystr = string.Empty;  
                Node dnode = this.AddDocument(treeView, _nr, keystr, bson, null, visChilds);
                this.AddDocument(treeView, bson, dnode, forceVis);
            }
            else
            {
                this.AddObject(treeView, null, obj, visChilds);
            }
        }

        private void AddObject(AdvTree treeV, Node parent, object obj, bool visChilds)
        {
            odvHelper.Visualize(treeV, parent, obj, visChilds);
        }

        /// <summary>
        /// The value of this field fills the second cell of a document node; a document without it
        /// gets an empty cell.
        /// </summary>
        private const string _id = "_id";

        private void AddDocument(AdvTree treeView, BsonDocument doc, Node parentNode)
        {
            this.AddDocument(treeView, doc, parentNode, false);
        }

        /// <summary>
        /// Each element takes one of three shapes. A sub-document gets a node titled with its
        /// element count and is filled only when foreVis is set. An array gets a node plus one
        /// child per item. Anything else becomes a leaf whose value text is cut to 100 characters.
        /// </summary>
        private void AddDocument(AdvTree treeView, BsonDocument doc, Node parentNode, bool foreVis)
        {
            foreach (BsonElement element in doc.Elements)
            {
                BsonDocument childDoc = element.Value as BsonDocument;
                BsonValue bvalue = element.Value;

                if (childDoc != null)
                {
                    Node cnode = this.AddKeyValue(treeView, element.Name, element.Value, string.Empty, bvalue.BsonType, parentNode);
                    // Replaces the key text set by AddKeyValue with the key plus the element
                    // count, for example "address (3)".
                    this.FormatNodeText(cnode, childDoc, element.Name);
                    if (foreVis)
                    {
                        this.AddDocument(treeView, childDoc, cnode, foreVis);
                    }
                }
                else if (element.Value is System.Collections.Generic.IList<MongoDB.Bson.BsonValue>)
                {
                    Node cnode = this.AddKeyValue(treeView, element.Name, bvalue, string.Empty, bvalue.BsonType, parentNode);
                    // Array nodes are made expandable here because AddKeyValue does this only for
                    // the Document type; this also applies to empty arrays.
                    cnode.ExpandVisibility = eNodeExpandVisibility.Visible;
                    System.Collections.Generic.IList<MongoDB.Bson.BsonValue> valueList = element.Value as System.Collections.Generic.IList<MongoDB.Bson.BsonValue>;
                    this.FormatItemInfo(cnode, element.Name, valueList.Count);

                    int nr = 1;
                    foreach (MongoDB.Bson.BsonValue value in valueList)
                    {
                        // Children are numbered from 1 and prefixed to the field name, so tags:
                        // ["a","b"] yields "[1] tags" and "[2] tags".
                        Node vnode = this.AddKeyValue(treeView, "[" + nr.ToString() + "] " + element.Name, value, value.ToString(), value.BsonType, cnode);
                        
                        if (value.IsBsonDocument)
                        {
                            vnode.ExpandVisibility = eNodeExpandVisibility.Visible;
                        }
                        if (foreVis && value.IsBsonDocument)
                        {
                            this.AddDocument(treeView, (BsonDocument)value, vnode, foreVis);
                        }
                        nr++;
                    }
                }
                else
                {
                    this.AddKeyValue(treeView, element.Name, bvalue, element.Value.ToString(), bvalue.BsonType, parentNode);
                }
            }
        }

        /// <summary>
        /// Adds a node for keystr, then one "[n]" child per item, and every child's Tag holds the
        /// whole list value rather than the item. If value is not a System.Collections.IList, list
        /// is null and reading Count throws.
        /// </summary>
        private void AddList(AdvTree treeView, string keystr, BsonValue value, BsonType type, Node parentNode)
        {
            Node node = this.AddKeyValue(treeView, keystr, value, "", type, parentNode);
            System.Collections.IList list = value as System.Collections.IList;

            int nr = 1;
            this.FormatItemInfo(node, keystr, list.Count);
            foreach (object item in list)
            {
                this.AddKeyValue(treeView, "[" + nr.ToString() + "]", value, item.ToString(), type, node);
                nr++;
            }
        }

        /// <summary>
        /// Chooses the node shape from the key and the BSON types, and returns null on every path.
        /// A keyed array gets a node with its count but no item children.
        /// </summary>
        public Node AddBsonValue(AdvTree treeView, Node parent, int nr, string key, BsonValue value, BsonValue parentValue)
        {
            if (key != string.Empty && value.BsonType == BsonType.Document)
            {
                BsonDocument document = value as BsonDocument;
                // Only the document node with its count and _id cells is added here; its fields
                // are not listed.
                this.AddDocument(treeView, nr, key, document, parent, false);
            }
            else if (key != string.Empty && value.BsonType == BsonType.Array)
            {
                BsonArray list = value as BsonArray;
                Node node = this.AddKeyValue(treeView, key, value, string.Empty, value.BsonType, parent);
                this.FormatItemInfo(node, key, list.Count);
            }
            else if (parentValue.BsonType == BsonType.Array)
            {
                BsonArray list = parentValue as BsonArray;
                this.AddKeyValue(treeView, "[" + list.Count.ToString() + "]", value, value.ToString(), value.BsonType, parent);
            }
            else
            {
                this.AddKeyValue(treeView, key, value, value.ToString(), value.BsonType, parent);
            }
            return null;
        }

        /// <summary>
        /// Each node built here has three columns: the key as text, the value cut by CutString with
        /// the same cut tooltip, and the BsonType name. Tag keeps the full BsonValue, so the
        /// untruncated data stays reachable. A null parentNode places the node at the tree root.
        /// </summary>
        private Node AddKeyValue(AdvTree treeView, string key, BsonValue value, string text, BsonType type, Node parentNode)
        {
            string cutStr = this.CutString(text);
            Node newNode = new Node();
            newNode.Tag = value;
            newNode.Text = key;

            newNode.Tag = value;
            newNode.Name = key;
            newNode.DataKeyString = key;
            newNode.DataKey = key;
            newNode.Tooltip = key;

            Cell valueCell = new Cell(cutStr);
            valueCell.Tooltip = cutStr;
            newNode.Cells.Add(valueCell);
            newNode.Cells.Add(new Cell(type.ToString()));

            if (type == BsonType.Document)
            {
                newNode.ExpandVisibility = eNodeExpandVisibility.Visible;
            }

            if (parentNode != null)
            {
                parentNode.Nodes.Add(newNode);
            }
            else
            {
                treeView.Nodes.Add(newNode);
            }

            return newNode;
        }

        /// <summary>
        /// A root document is labelled from nr and RecordName. FormatNodeText then sets the final
        /// text from the local text, not from the key, so nr 5, "Document" and 4 elements give "5
        /// Document (4)". The second and third cells hold the _id string and "Document".
        /// </summary>
        private Node AddDocument(AdvTree treeView, int nr, string key, BsonDocument document, Node parent, bool visChilds)
        {
            Node newNode = null;
            string text = this.RecordName;

            newNode = new Node();
            newNode.ExpandVisibility = eNodeExpandVisibility.Visible;
            newNode.Tag = document;
            newNode.DataKeyString = key;
            newNode.Name = key;
            newNode.DataKey = key;

            if (parent == null)
            {
                text = nr.ToString() + " " + this.RecordName;
                newNode.Text = text;
                treeView.Nodes.Add(newNode);
            }
            else if (key != string.Empty)
            {
                parent.Nodes.Add(newNode);
                newNode.Text = key;
            }
            else
            {
                parent.Nodes.Add(newNode);
                newNode.Text = text;
            }

            this.FormatNodeText(newNode, document, text);
            string id = "";

            if (document.Contains(_id))
            {
                id = (document).GetValue(_id).ToString();
            }

            newNode.Cells.Add(new Cell(id));
            newNode.Cells.Add(new Cell(document.BsonType.ToString()));

            return newNode;
        }

        /// <summary>
        /// Sets the node text to the given text followed by the document's top-level element count.
        /// </summary>
        private void FormatNodeText(Node node, BsonDocument bdoc, string text)
        {
            this.FormatItemInfo(node, text, bdoc.ElementCount);
        }

        private const string itemsFormat = " ({0})";
        private const string itemFormat = " ({0})";

        /// <summary>
        /// itemFormat and itemsFormat are equal, so both branches give "text (count)"; for example,
        /// "Document" with 0 gives "Document (0)".
        /// </summary>
        private void FormatItemInfo(Node node, string text, int count)
        {
            if (count <= 1)
            {
                node.Text = text + string.Format(itemFormat, count);
            }
            else
            {
                node.Text = text + string.Format(itemsFormat, count);
            }
        }

        #region Utility
        /// <summary>
        /// Strips the count suffix by keeping the text before the first '(' and trimming it, so
        /// "address (3)" becomes "address"; a name that itself contains '(' is cut at that point.
        /// </summary>
        public string GetNameWithoutFormat(string text)
        {
            string[] values = text.Split('(');
            if (values.Length != 0)
            {
                return values[0].Trim();
            }

            return text;
        }

        /// <summary>
        /// Serializes the root document of node. With no node, both branches return an empty JSON
        /// object. For MongoDB, the output is the indented ToJson of the root node's Tag; for other
        /// providers, it is the Tag's ToString.
        /// </summary>
        public static string GetTopDocumentAsJson(DatabaseProvider provider, Node node)
        {
            Node topDocumentNode = GetTopDocumentNode(node);

            if(provider.ProviderType == ProviderType.MongoDB && topDocumentNode == null)
            {
                BsonDocument emptyDoc = new BsonDocument();
                return emptyDoc.ToJson(null, null, null);
            }
            else if (provider.ProviderType != ProviderType.MongoDB && topDocumentNode == null)
            {
                return new Newtonsoft.Json.Linq.JObject().ToString();
            }
            else if (provider.ProviderType == ProviderType.MongoDB)
            {
                BsonDocument bdoc = topDocumentNode.Tag as BsonDocument;
                return bdoc.ToJson(new JsonWriterSettings { Indent = true });
            }
            else
            {
                return topDocumentNode.Tag.ToString();
            }
        }

        /// <summary>
        /// Returns the nearest document: the node's own Tag if it is a BsonDocument, otherwise the
        /// first ancestor's. A leaf inside a nested sub-document therefore yields that
        /// sub-document, not the record, and the result is null when no document is found.
        /// </summary>
        public static BsonDocument GetParentDocument(Node node)
        {
            BsonDocument bdoc = node.Tag as BsonDocument;
            if (bdoc != null)
            {
                return bdoc;
            }

            Node parentNode = node.Parent;
            while (parentNode != null)
            {
                bdoc = parentNode.Tag as BsonDocument;
                if (bdoc != null)
                {
                    break;
                }
                parentNode = parentNode.Parent;
            }

            return bdoc;
        }

        /// <summary>
        /// A null node yields a new empty document, while a root whose Tag is not a BsonDocument
        /// yields null.
        /// </summary>
        public static BsonDocument GetTopDocument(Node node)
        {
            Node documentNode = GetTopDocumentNode(node);
            if (documentNode == null)
            {
                return new BsonDocument();
            }

            return documentNode.Tag as BsonDocument;
        }

        /// <summary>
        /// Climbs to the ancestor that has no parent, returning the node itself when it is already
        /// at root level and null when node is null.
        /// </summary>
        public static Node GetTopDocumentNode(Node node)
        {
            if (node is null || node.Parent is null)
            {
                return node;
            }

            Node pnode = node.Parent;
            while (pnode != null)
            {
                if (pnode.Parent == null)
                {
                    break;
                }
                pnode = pnode.Parent;
            }

            return pnode;
        }

        #endregion

        #region Edit
        /// <summary>
        /// The whole root document is passed to Init twice. A null node produces an empty document,
        /// which passes the null check, so the editor opens on an empty document.
        /// </summary>
        public static void EditWithAdvancedEditor(Node node, Control parent, DatabaseProvider provider, IFrameworkServiceProvider ifsp, IMessageService ims, string ObjectName)
        {
            BsonDocument document = MongoDataViewHelper.GetTopDocument(node);
            if (document == null)
            {
                ims.ShowErrorDialog("Please select a document node to edit.");
                return;
            }

            // The using block disposes the editor once the modal ShowDialog returns.
            using (MongoAdvancedEditor em = new MongoAdvancedEditor())
            {
                em.Init(provider, ifsp, document, document, ObjectName);
                em.ShowDialog(parent);
            }
        }

        /// <summary>
        /// A null node yields an empty JSON object rather than an empty string, so the editor still
        /// opens.
        /// </summary>
        public static void EditWithTextEditor(Node node, Control parent, DatabaseProvider provider, IFrameworkServiceProvider ifsp, IMessageService ims, string ObjectName)
        {
            string text = MongoDataViewHelper.GetTopDocumentAsJson(provider, node);
            if (string.IsNullOrEmpty(text))
            {
                ims.ShowErrorDialog("Please select a document node to edit.");
                return;
            }
            
            using (MongoTextEditor em = new MongoTextEditor())
            {
                em.Init(provider, ifsp, text, ObjectName, true);
                em.ShowDialog(parent);
            }
        }
        #endregion

        #region Delete
        /// <summary>
        /// Returns early on an empty selection or a No answer. Each selected node is mapped to its
        /// root document node and deleted on the server, and nodes without a BsonDocument Tag are
        /// skipped. The first failure stops the loop and shows an error, but documents already
        /// deleted are still removed from the tree afterwards.
        /// </summary>
        public static void DeleteDocuments(AdvTree treeView, IMessageService ims, DatabaseProvider provider, string ObjectName)
        {
            if (treeView.SelectedNodes.Count == 0)
            {
                return;
            }
           
            if (ims.ShowQuestionDialog("Do you really want to delete selected document(s)?") == NMessageBoxResult.No)
            {
                return;
            }

            List<Node> deletedNodes = new List<Node>();
            // The cast sits outside the try, so a provider that is not a MongoProvider throws to
            // the caller before anything is deleted.
            MongoProvider mongoProvider = (MongoProvider)provider;

            try
            {
                foreach (object node in treeView.SelectedNodes)
                {          
                    Node documentNode = GetTopDocumentNode((Node)node);
                    BsonDocument doc = documentNode.Tag as BsonDocument;
                    if (doc == null)
                    {
                        continue;
                    }
          
                    mongoProvider.DeleteDocument(ObjectName, doc);
                    deletedNodes.Add(documentNode);
                }
            }
            catch (System.Exception ex)
            {
                ims.ShowErrorDialog(ex);
            }

            DeleteNodes(treeView, ims, deletedNodes);
        }

        /// <summary>
        /// Null entries are skipped and all removals happen in one update batch; EndUpdate and
        /// Refresh run in finally, so the tree repaints even after a failed removal.
        /// </summary>
        public static void DeleteNodes(AdvTree treeView, IMessageService ims, List<Node> deletedNodes)
        {
            try
            {
                treeView.BeginUpdate();
                foreach (Node node in deletedNodes)
                {
                    if (node != null)
                    {
                        node.Remove();
                    }
                }
            }
            catch (System.Exception ex)
            {
                ims.ShowErrorDialog(ex);
            }
            finally
            {
                treeView.EndUpdate();
                treeView.Refresh();
            }
        }
        #endregion
    }
}
