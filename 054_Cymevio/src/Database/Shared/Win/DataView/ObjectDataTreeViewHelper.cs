/*
 * Renders an object graph into an AdvTree. WriteObject chooses a shape from the value's runtime
 * type, WriteMember adds a named node and recurses into any value that is not a value type or
 * string, and Write builds each node with a value-text cell and a type-name cell. Visualize starts
 * at depth 0 and each WriteMember call adds one level. Only the reflection branch checks
 * MaxMemberDepth; dictionaries, Json tokens and enumerables are walked without a depth check. A
 * null parent puts nodes at the tree's root.
 */
using System;
using System.Collections;
using System.Reflection;
using DevComponents.AdvTree;
using Newtonsoft.Json.Linq;

namespace Cymevio.Database.Shared.Win.DataView
{
    /// <summary>
    /// Shows an arbitrary result object in an AdvTree (name, value, type columns), the WinForms
    /// counterpart of ObjectDataTreeViewWpfHelper: dictionaries as key/value nodes, Json.NET
    /// tokens as their properties, enumerables as numbered items, other objects by their public
    /// fields and properties. Member objects are walked three levels deep.
    /// </summary>
    public class ObjectDataTreeViewHelper
    {
        /// <summary>
        /// The reflection branch runs only while depth is below 3. Visualize passes 0 and every
        /// WriteMember call adds 1, so a plain object's members are read at depths 0, 1 and 2, and
        /// a deeper object appears only as its own node.
        /// </summary>
        const int MaxMemberDepth = 3;

        public void Visualize(AdvTree tree, Node parentNode, object obj, bool visChilds)
        {
            WriteObject(tree, parentNode, obj, visChilds, 0);
        }

        void WriteObject(AdvTree tree, Node parent, object obj, bool visChilds, int depth)
        {
            if (obj == null)
                return;

            // Dictionaries are tested first, so a dictionary is shown key by key rather than as
            // numbered Items or as its public members.
            if (obj is IDictionary dic)
            {
                foreach (var key in dic.Keys)
                    WriteMember(tree, parent, key.ToString(), dic[key], visChilds, depth);
            }
            else if (obj is ValueType || obj is string)
            {
                // A bare value type or string at this level becomes one node with an empty name.
                Write(tree, parent, "", obj);
            }
            else if (obj is JProperty property)
            {
                // Json.NET tokens are themselves enumerable, so these branches must come before
                // the IEnumerable branch, or they would be listed as Items.
                var node = Write(tree, parent, property.Name, property.Value);
                // Only containers recurse. A property holding a JArray goes to WriteObject and,
                // matching none of the Json branches above, becomes an Items node under the
                // property's node.
                if (property.Value is JContainer)
                    WriteObject(tree, node, property.Value, visChilds, depth + 1);
            }
            else if (obj is JObject jObject)
            {
                if (!visChilds)
                {
                    // When visChilds is false, the whole object is a single node whose value text
                    // is its JSON, cut to 100 characters by Write.
                    Write(tree, parent, "Document", obj);
                    return;
                }
                // Properties go under the same parent at the same depth, so a JObject adds no
                // extra level of its own.
                foreach (var token in jObject.Properties())
                    WriteObject(tree, parent, token, visChilds, depth);
            }
            else if (obj is JValue value)
            {
                Write(tree, parent, "Item", value.Value);
            }
            else if (obj is IEnumerable items)
            {
                // The node is created with a null value, so its value cell reads "null" and its
                // type cell is empty. Its text is replaced after counting: for three items i ends
                // at 4, giving "Items(3)".
                var itemsNode = Write(tree, parent, "Items", null);
                int i = 1;
                foreach (var item in items)
                    WriteMember(tree, itemsNode, "Item " + i++, item, visChilds, depth);
                itemsNode.Text = "Items(" + (i - 1) + ")";
            }
            else if (depth < MaxMemberDepth)
            {
                // Only public instance fields and properties are shown. Other member kinds are
                // skipped, and so are indexers, which cannot be read without index arguments.
                foreach (var member in obj.GetType().GetMembers(BindingFlags.Public | BindingFlags.Instance))
                {
                    var field = member as FieldInfo;
                    var prop = member as PropertyInfo;
                    if ((field == null && prop == null) || (prop != null && prop.GetIndexParameters().Length > 0))
                        continue;
                    object val;
                    try
                    {
                        val = field != null ? field.GetValue(obj) : prop.GetValue(obj, null);
                    }
                    catch (Exception ex)
                    {
                        // A throwing getter does not stop the walk. Its message, taken from the
                        // inner exception when there is one, becomes the shown value, and as a
                        // string it is not walked into.
                        val = "ERROR:" + (ex.InnerException ?? ex).Message;
                    }
                    WriteMember(tree, parent, member.Name, val, visChilds, depth);
                }
            }
        }

        // A simple value is one node; an object gets a node with its content below.
        void WriteMember(AdvTree tree, Node parent, string name, object val, bool visChilds, int depth)
        {
            var node = Write(tree, parent, name, val);
            if (val != null && !(val is ValueType) && !(val is string))
                WriteObject(tree, node, val, visChilds, depth + 1);
        }

        static Node Write(AdvTree tree, Node parent, string name, object value)
        {
            // Null shows as "null", a DateTime as its short date, and value types, strings and
            // Json tokens through ToString. Any other object gets blank text because its content
            // appears as child nodes.
            string text = value == null ? "null"
                : value is DateTime date ? date.ToShortDateString()
                : (value is ValueType || value is string || value is JToken) ? value.ToString() : "";
            // Long texts are capped: a 150-character value shows its first 100 characters followed
            // by "...".
            if (text.Length > 100)
                text = text.Substring(0, 100) + "...";

            // Tag keeps the raw value on the node.
            var node = new Node { Text = name, Name = name, Tag = value };
            node.Cells.Add(new Cell(text));
            node.Cells.Add(new Cell(value == null ? "" : value.GetType().Name));
            if (parent != null)
                parent.Nodes.Add(node);
            else
                tree.Nodes.Add(node);
            return node;
        }
    }
}
