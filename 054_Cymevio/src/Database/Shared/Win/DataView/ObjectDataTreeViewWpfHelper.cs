/*
 * Turns any object into a tree of TreeNode items for display. CreateTree makes a "Documents" root
 * and calls Visualize, which lists the items of a DataTree as "Item n" nodes or writes a single
 * object directly. WriteObject dispatches on the runtime type: dictionaries, Json.NET tokens,
 * collections and plain objects read by reflection. Write and AddSubNode attach each new node to
 * the given parent, or to the root when no parent is given. Nested JSON objects and
 * reference-typed members are stored in node Tags, not expanded, so they can be rendered later
 * through the parentNode overload of Visualize.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using FieldInfo = System.Reflection.FieldInfo;
using System.Web.Script.Serialization;
using Newtonsoft.Json.Linq;
using Cymevio.Common.Framework;
using Cymevio.Database.Objects;
using Cymevio.Database.Provider;
using Cymevio.Scripting.Extensions;

namespace Cymevio.Database.Shared.Win.DataView
{
    public class ObjectDataTreeViewWpfHelper
    {
        /// <summary>
        /// Count starts at zero and is not changed anywhere in this class.
        /// </summary>
        public ObjectDataTreeViewWpfHelper()
        {
            this.Count = 0;
        }

        /// <summary>
        /// Always passes visChilds as true, so JSON objects at the top level are expanded into
        /// their properties rather than shown as a single "Document" node.
        /// </summary>
        public static TreeNode CreateTree(object obj)
        {

            var tree = new TreeNode();

            tree.Name = "Documents";
            ObjectDataTreeViewWpfHelper helper = new ObjectDataTreeViewWpfHelper();
            helper.Visualize(tree, obj, 0, true);

            return tree;
        }

        public int Count { get; private set; }

        public object FilterData(object data, List<string> fields)
        {
            return null;
        }

        public void Visualize(TreeNode tree, object obj, int start, bool visChilds)
        {
            // Clearing first lets the same root be filled again without leaving old nodes behind.
            tree.Children.Clear();

            if (obj is DataTree)
            {
                // Item numbering starts at 1, so a DataTree with two items produces the nodes
                // "Item 1" and "Item 2" directly under the root.
                var i = 1;
                var dataTree = (DataTree)obj;
                foreach (var item in dataTree.Items)
                {
                    var node = this.Write(tree, null, "Item " + i.ToString(), null, null, item.GetType().Name);
                    this.WriteObject(tree, node, item, visChilds);                    
                    i++;
                }
            }
            else
            {
                this.WriteObject(tree, null, obj, visChilds);
            }            
        }
        

        /// <summary>
        /// Renders obj beneath an existing node without clearing anything, which suits filling in a
        /// node that was first added with only its Tag set.
        /// </summary>
        public void Visualize(TreeNode tree, TreeNode parentNode, object obj, Boolean visChilds)
        {
            WriteObject(tree, parentNode, obj, visChilds);
        }

        private void WriteObject(TreeNode tree, TreeNode parentNode, object obj, Boolean visChilds)
        {
            // A null object adds no node at all.
            if (obj == null)
            {
                return;
            }

            if (obj is IDictionary)
            {
                IDictionary objDic = (IDictionary)obj;

                foreach (var dicItem in objDic.Keys)
                {
                    var objValue = objDic[dicItem];
                    // A null entry value is neither ValueType nor String, so it is routed to
                    // WriteValue explicitly, which shows it as "null".
                    if (objValue == null || objValue is ValueType || objValue is String)
                    {
                        // Scalars and null values become leaf nodes. Any other value gets a node
                        // named after its key and is then rendered recursively beneath it.
                        this.WriteValue(tree, parentNode, dicItem.ToString(), objValue, visChilds);
                    }
                    else
                    {
                        var childNode = this.Write(tree, parentNode, dicItem.ToString(), objValue, "", objValue.GetType().Name);
                        this.WriteObject(tree, childNode, objValue, visChilds);
                    }
                }                
            }
            else
            {
                if (obj is ValueType || obj is String)
                {
                    // A bare scalar gets a node with an empty name, its text as the value and its
                    // runtime type name as the data type.
                    var child1 = this.Write(tree, parentNode, "", obj, obj.ToString(), obj.GetType().Name);
                    return;
                }
                else if (obj is JProperty)
                {
                    JProperty jProperty = (JProperty)obj;
                    // Only one node is written for the property. Its value, even when it is a
                    // nested object or array, stays in Tag and its text in Value, and no children
                    // are built here.
                    var propertyNode = this.Write(tree, parentNode, jProperty.Name, jProperty.Value, jProperty.Value.ToString(), jProperty.Value.Type.ToString());
                    if (jProperty.Value.Type == JTokenType.Object || jProperty.Value.Type == JTokenType.Array || jProperty.Value.Type == JTokenType.Raw
                        || jProperty.Value.Type == JTokenType.Property)
                    {
                        propertyNode.ExpandVisibility = true;
                    }
                }                
                else if (!visChilds && obj is JObject)
                {
                    
                    JObject jObject = (JObject)obj;
                    // Without visChilds, a whole JSON object becomes a single "Document" node that
                    // holds the object in Tag and has no children.
                    var document  = this.Write(tree, parentNode, "Document", obj, "", obj.GetType().Name);
                    document.ExpandVisibility = true;
                }
                else if (visChilds && obj is JObject)
                {
                    JObject jObject = (JObject)obj;

                    JToken jValue = null;
                    jValue = jObject.First;
                    // Walks the direct child tokens of the object, which are JProperty items, from
                    // First through Next, and writes them flat under parentNode.
                    while (jValue != null)
                    {
                        this.WriteObject(tree, parentNode, jValue, visChilds);
                        jValue = jValue.Next;
                    }
                }
                else if (obj is JValue)
                {
                    // JToken types are enumerable, so the JProperty, JObject and JValue branches
                    // must be tested before the IEnumerable branch. Otherwise they would be listed
                    // as "Items".
                    this.WriteValue(tree, parentNode, "Item", obj.ToString(), visChilds);
                }                
                else if (obj is IEnumerable)
                {
                    var enumrableObj = (IEnumerable)obj;
                    var subNode = this.Write(tree, parentNode, "Items", null, "", obj.GetType().Name);                    
                    var i = 1;
                    
                    // Strings never reach this point, because the scalar branch above catches them
                    // first.
                    foreach (var item in enumrableObj)
                    {                        
                        // A null element in the collection gets an empty type name.
                        var node = this.Write(tree, subNode, "Item " + i.ToString(), null, "", item == null ? string.Empty : item.GetType().Name);
                        this.WriteObject(tree, node, item, visChilds);
                        i++;
                        
                    }
                    // Once counting is done, i is one past the last item. For three elements, i
                    // ends at 4 and the node is named "Items(3)".
                    subNode.Name = "Items" + "(" + (i - 1).ToString() + ")";                    
                }                              
                else
                {
                    // Plain objects are shown through their public instance fields and properties.
                    // Methods, events and other member kinds are skipped.
                    foreach (var memberInfo in obj.GetType().GetMembers(BindingFlags.Public|BindingFlags.Instance))
                    {
                        var fieldInfo = memberInfo as FieldInfo;
                        var propInfo = memberInfo as PropertyInfo;

                        if (fieldInfo != null || propInfo != null)
                        {                            
                            var fieldOrPropType = fieldInfo != null ? fieldInfo.FieldType : propInfo.PropertyType;
                            var IsIndexProp = false;
                            if (propInfo != null)
                            {
                                // Indexed properties cannot be read without arguments, so they are
                                // left out.
                                IsIndexProp = propInfo.GetIndexParameters().Count() > 0; 
                            }
                            
                            if (!IsIndexProp)
                            {
                                var val = default(object);

                                if (!IsIndexProp)
                                {
                                    try
                                    {
                                        val = fieldInfo != null ? fieldInfo.GetValue(obj) : propInfo.GetValue(obj, null);
                                    }
                                    catch (Exception ex)
                                    {
                                        // A getter that throws is reported through its inner
                                        // exception when one exists, and the node text becomes
                                        // "ERROR:" followed by that exception.
                                        Exception e = ex.InnerException == null ? ex : ex.InnerException;
                                        val = "ERROR:" + e.ToString();
                                    }
                                }

                                // The declared type decides the branch. A null in a nullable or
                                // string member gets empty value and type strings, while
                                // reference-typed members go to AddSubNode without being expanded.
                                if (fieldOrPropType.IsValueType || fieldOrPropType == typeof(string))
                                {
                                    if (val != null)
                                    {
                                        this.Write(tree, parentNode, memberInfo.Name, val, (val).ToString(), val.GetType().Name);
                                    }
                                    else
                                    {
                                        this.Write(tree, parentNode, memberInfo.Name, val, string.Empty, string.Empty);
                                    }
                                }
                                else
                                {
                                    AddSubNode(tree, parentNode, memberInfo, val);
                                }
                            }
                        }
                    }
                }
            }            
        }

        private void WriteValue(TreeNode tree, TreeNode parentNode, string name, object obj, Boolean visChilds)
        {
            if (obj == null)
            {
                // A null value is shown as the text "null" with an empty type.
                this.Write(tree, parentNode, name, obj, "null", "");
                return;
            }
            if (obj is DateTime)
            {
                // Dates show only the short date in the current culture, so the time of day is not
                // displayed.
                this.Write(tree, parentNode, name, obj, ((DateTime)obj).ToShortDateString(), obj.GetType().Name);
            }
            else if (obj is ValueType || obj is String)
            {
                this.Write(tree, parentNode, name, obj, obj.ToString(), obj.GetType().Name);
            }
            else if (obj is IEnumerable)
            {
                // An enumerable value is written under the same parent without a node of its own,
                // so the key name is not shown.
                this.WriteObject(tree, parentNode, obj, visChilds);
            }
        }

        

        private TreeNode Write(TreeNode tree, TreeNode parentNode, string name, object value, string str, string type)
        {
            var node = new TreeNode();
            node.Name = name;
            node.Tag = value;
            node.Value = str;
            node.DataType = type;
            // A node is added under parentNode when there is one, otherwise to the root. When both
            // are null, it is returned detached.
            if (parentNode != null)
            {
                parentNode.Children.Add(node);
            }
            else if(tree!=null)
            {
                tree.Children.Add(node);
            }
            return node;
        }

        /// <summary>
        /// Creates a placeholder node with an empty value and the member value in Tag, and does not
        /// recurse. The value is expanded only when Visualize renders it later.
        /// </summary>
        private TreeNode AddSubNode(TreeNode tree, TreeNode parentNode, MemberInfo memberInfo, object val)
        {         
            var node = new TreeNode();
            node.Name = memberInfo.Name;
            node.Tag = val;
            node.Value = "";
           
            if (parentNode != null)
            {
                parentNode.Children.Add(node);
            }
            else if (tree != null)
            {
                tree.Children.Add(node);
            }

            if (val != null)
            {
                node.ExpandVisibility = true;
            }

            return node;
        }
    }
}
