/*
 * Parses a JSON text into a WPF tree. Load clears the tree and builds a single root item, "JSON",
 * from the parsed token. ToggleItems then opens or closes that root and every item below it in one
 * recursive pass.
 */
using System.Windows.Controls;
using Newtonsoft.Json.Linq;

namespace Cymevio.Common.Utility.WPF
{
    /// <summary>
    /// Shows a JSON text as a tree of its objects, arrays and values.
    /// </summary>
    public class JsonViewer : UserControl
    {
        private readonly TreeView tree = new TreeView();

        public JsonViewer()
        {
            Content = tree;
        }

        public string Text { get; private set; }

        /// <summary>
        /// Text is set and the tree cleared before parsing, so JSON that JToken.Parse rejects
        /// throws with Text already updated and the tree left empty.
        /// </summary>
        public void Load(string text)
        {
            Text = text;
            tree.Items.Clear();
            tree.Items.Add(CreateItem("JSON", JToken.Parse(text)));
        }

        public void ToggleItems(bool flag)
        {
            foreach (TreeViewItem item in tree.Items)
                Expand(item, flag);
        }

        private static void Expand(TreeViewItem item, bool flag)
        {
            item.IsExpanded = flag;
            foreach (TreeViewItem child in item.Items)
                Expand(child, flag);
        }

        /// <summary>
        /// Objects and arrays become branches: properties by name, elements as "[0]", "[1]" and so
        /// on. Any other token becomes a leaf, "name: value". Example: {"a":[1,"x"]} gives JSON
        /// &gt; a &gt; "[0]: 1" and "[1]: "x"".
        /// </summary>
        private static TreeViewItem CreateItem(string name, JToken token)
        {
            var item = new TreeViewItem { Header = name };
            if (token is JObject obj)
            {
                foreach (var property in obj.Properties())
                    item.Items.Add(CreateItem(property.Name, property.Value));
            }
            else if (token is JArray array)
            {
                for (int i = 0; i < array.Count; i++)
                    item.Items.Add(CreateItem("[" + i + "]", array[i]));
            }
            else
            {
                item.Header = name + ": " + token.ToString(Newtonsoft.Json.Formatting.None);
            }
            return item;
        }
    }
}
