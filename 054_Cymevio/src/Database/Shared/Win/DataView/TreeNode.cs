/*
 * Defines the tree node model bound by the WPF tree view and a second way to build trees from
 * data. CreateTree serializes an object to JSON with Json.NET and reads it back with
 * JavaScriptSerializer into dictionaries and lists. BuildTree then walks those results
 * recursively. Keys become named child nodes, and list elements become nodes named "[0]", "[1]"
 * and so on. GetValueAsString supplies the short text shown beside each key.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Web.Script.Serialization;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Cymevio.Common.Framework;
using Cymevio.Database.Objects;
using Cymevio.Database.Provider;
using Cymevio.Scripting.Extensions;

namespace Cymevio.Database.Shared.Win.DataView
{
    public class TreeNode
    {
       
        
        public TreeNode Parent
        {
            get;
            set;
        }

        

        public string Name
        {
            get;
            set;
        }

        public string Value
        {
            get;
            set;
        }

        public string DataType
        {
            get;
            set;
        }

        public object Tag
        {
            get;
            set;
        }

        /// <summary>
        /// Defaults to true, so every node is marked expandable unless a caller clears the flag.
        /// </summary>
        public bool ExpandVisibility { get; set; } = true;

        public bool IsExpanded
        {
            get;
            set;
        }

        public bool IsSelected
        {
            get;
            set;
        }

        public String DataKeyString
        {
            get;
            set;
        }        

        public String DataKey
        {
            get;
            set;
        }                

        public List<TreeNode> SelectedNodes { get; set; } = new List<TreeNode>();

        public List<TreeNode> Children { get; set; } = new List<TreeNode>();

        /// <summary>
        /// Shared serializer used by BuildTree for objects that are not dictionaries, lists or
        /// scalars. CreateTree uses its own local instance.
        /// </summary>
        public static JavaScriptSerializer jss = new JavaScriptSerializer();

        public static TreeNode CreateTree(object obj)
        {

            JavaScriptSerializer jss = new JavaScriptSerializer();
            var str = JsonConvert.SerializeObject(obj);
            // The round trip through JSON reduces any object to string-keyed dictionaries, lists
            // and scalars, which are the types BuildTree knows how to walk.
            Dictionary<string, object> val = jss.Deserialize<Dictionary<string, object>>(str);
            var tree = new TreeNode();            

            tree.Name = "Documents";
            BuildTree(val, tree);
                        
            return tree;
        }

        /// <summary>
        /// Each item is built directly under the root, so a dictionary item contributes its keys as
        /// top-level nodes.
        /// </summary>
        public static TreeNode CreateTree(List<object> items)
        {
            TreeNode tree = new TreeNode();                        
            tree.Name = "Documents";
            foreach (var jtItem in items)
            {                
                BuildTree(jtItem, tree);
            }            
            return tree;
        }

        private static void BuildTree(object item, TreeNode node)
        {
            if (item is KeyValuePair<string, object>)
            {
                var value = (KeyValuePair<String, Object>)item;                
                var childNode = new TreeNode();

                childNode.Name = value.Key;
                childNode.Value = GetValueAsString(value.Value);
                // DataType holds the full type name and stays null when the value is null.
                childNode.DataType = value.Value?.GetType().ToString();

                node.Children.Add(childNode);
                // A null value also recurses. It reaches the final branch, where the serialized
                // "null" deserializes to no dictionary and the empty fallback adds no children.
                if (!(value.Value is ValueType || value.Value is String))
                {
                    BuildTree(value.Value, childNode);
                }
            }
            else if (item is ArrayList)
            {
                var arrList = (item as ArrayList);
                var arrItemCount = 0;
                foreach (var arrItem in arrList)
                {                    
                    var arrItemNode = new TreeNode();
                    // Element names are zero-based, so a three-element list gives the nodes "[0]",
                    // "[1]" and "[2]", each with an empty value.
                    arrItemNode.Name = string.Format("[{0}]", arrItemCount);
                    arrItemNode.Value = "";
                    node.Children.Add(arrItemNode);
                    BuildTree(arrItem, arrItemNode);
                    arrItemCount++;                    
                }
            }
            else if (item is IList) {
                var arrList = (item as IList);
                var arrItemCount = 0;
                foreach (var arrItem in arrList)
                {
                    var arrItemNode = new TreeNode();
                    arrItemNode.Name = string.Format("[{0}]", arrItemCount);
                    arrItemNode.Value = "";
                    node.Children.Add(arrItemNode);
                    BuildTree(arrItem, arrItemNode);
                    arrItemCount++;
                }
            }
            else if (item is Dictionary<string, object>)
            {
                // This test must precede the IEnumerable branch, because a dictionary is
                // enumerable and would otherwise be listed as indexed pairs.
                foreach (var kvItem in (item as Dictionary<string, object>))
                {
                    BuildTree(kvItem, node);                    
                }
            }            
            else if (item is IEnumerable && !(item is String))
            {
                var enumItr = (item as IEnumerable);                
                var arrItemCount = 0;
                foreach (var iteItem in enumItr)
                {
                    var arrItemNode = new TreeNode();
                    arrItemNode.Name = string.Format("[{0}]", arrItemCount);
                    arrItemNode.Value = "";
                    node.Children.Add(arrItemNode);
                    BuildTree(iteItem, arrItemNode);
                    arrItemCount++;
                }
            }
            else if (item is ValueType || item is String)
            {                
                var property = new TreeNode();
                // A scalar list element gets a fixed child named "Name1". For example, the list
                // [5] becomes "[0]" with one child, "Name1", whose value is 5.
                property.Name = "Name1";
                property.Value = item.ToString();
                node.Children.Add(property);
            }
            else
            {
                // Any other object is reduced to its JSON properties, which are added as children
                // of the same node, not under a new node.
                var str = JsonConvert.SerializeObject(item);
                Dictionary<string, object> val = jss.Deserialize<Dictionary<string, object>>(str);
                
                foreach (var keyItem in (val ?? new Dictionary<string, object>()))                
                {
                    TreeNode.BuildTree(keyItem, node);
                }
            }
        }

        private static string GetValueAsString(object value)
        {
            if (value == null)
            {
                return "null";
            }

            var type = value.GetType();

            // Arrays show "[]" without a count. An ArrayList shows its count, so three elements
            // give "[3]".
            if (type.IsArray)
            {
                return "[]";
            }
            if (value is ArrayList)
            {
                var alValue = value as ArrayList;
                return String.Format("[{0}]", alValue.Count);                
            }
                        
            // Any generic type, such as a Dictionary or a List, is shown as "{}". Other values
            // fall back to ToString.
            if (type.IsGenericType)
            {
                return "{}";
            }            
            return value.ToString();
        }        
    }
}
