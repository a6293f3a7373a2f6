/*
 * Captures Windows Forms controls as serializable snapshots of their property values. CBFormCtrls
 * builds one CBFormCtrlItem per given object and registers a data format named after its own full
 * type name. Each item reads every property through TypeDescriptor and stores it by name in a
 * Hashtable. Child controls recurse into nested items, ListView columns become CBColumnHeader
 * copies, list and tree contents are copied into ArrayLists, and other properties are kept only
 * when their declared type is serializable.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using System.Diagnostics;
using System.ComponentModel;

namespace Cymevio.Dashboard.Controls
{
    /// <summary>
    /// Holds the text, alignment and width of a ListView column, and GetColumnHeader builds a new
    /// ColumnHeader from them.
    /// </summary>
    [Serializable]
    public class CBColumnHeader
    {
        #region Data
        private string _Text;
        private HorizontalAlignment _TextAlign;
        private int _Width;
        #endregion

        #region Interface
        public CBColumnHeader() { }

        public CBColumnHeader(ColumnHeader header)
        {
            Text = header.Text;
            TextAlign = header.TextAlign;
            Width = header.Width;
        }
        public string Text
        {
            get { return _Text; }
            set { _Text = value; }
        }

        public HorizontalAlignment TextAlign
        {
            get { return _TextAlign; }
            set { _TextAlign = value; }
        }

        public int Width
        {
            get { return _Width; }
            set { _Width = value; }
        }

        public ColumnHeader GetColumnHeader()
        {
            return new ColumnHeader()
            {
                Text = Text,
                TextAlign = TextAlign,
                Width = Width
            };
        }
        #endregion

    }

    [Serializable]
    public class CBFormCtrlItem 
    {
        #region Data
        private string ctrlName;
        private string partialName;
        private readonly Hashtable propertyList = new Hashtable();
        #endregion
        #region Interface
        public CBFormCtrlItem() 
        {
            ctrlName = "";
            partialName = "";
        }

        /// <summary>
        /// Records the runtime type's simple name and namespace, then fills PropertyList. A
        /// property whose getter or cast throws is traced and left out, so one failing property
        /// does not stop the snapshot.
        /// </summary>
        public CBFormCtrlItem(Object obj)
        {
            CtrlName = obj.GetType().Name;
            PartialName = obj.GetType().Namespace;

            TabPage page = obj as TabPage;
            // The page is made visible before its properties are read, so the stored Visible value
            // is true.
            if (page != null)
                page.Visible= true;
            PropertyDescriptorCollection pdc = TypeDescriptor.GetProperties(obj);
            foreach (PropertyDescriptor pd in pdc)
            {
                try
                {
                    if (pd.Name == "Controls")
                    {
                        ArrayList ctrlItems = new ArrayList();
                        // Each child becomes its own item, so a nested panel produces a tree of
                        // items that mirrors the control hierarchy.
                        foreach (Object c in ((Control)obj).Controls)
                        {
                            CBFormCtrlItem item = new CBFormCtrlItem((Control)c);
                            ctrlItems.Add(item);
                        }
                        propertyList.Add(pd.Name, ctrlItems);
                    }
                    else if (pd.Name == "Items")
                    {
                        ArrayList itms=null;
                        if (obj is ListView)
                            itms = new ArrayList(((ListView)obj).Items);
                        else if (obj is ListBox)
                            itms = new ArrayList(((ListBox)obj).Items);
                        else if (obj is ComboBox)
                            itms = new ArrayList(((ComboBox)obj).Items);
                        // For a control that is not a ListView, ListBox or ComboBox, "Items" is
                        // stored with a null value.
                        propertyList.Add(pd.Name, itms);
                    }
                    else if (pd.Name == "Columns" && obj is ListView)
                    {
                        ListView lstv = obj as ListView;
                        ArrayList ctrlItems = new ArrayList();
                        foreach (ColumnHeader item in lstv.Columns)
                        {
                            ctrlItems.Add(new CBColumnHeader(item));
                        }
                        propertyList.Add(pd.Name, ctrlItems);
                    }
                    else if (pd.Name == "Nodes" && obj is TreeView)
                    {
                        ArrayList itms = new ArrayList(((TreeView)obj).Nodes);
                        propertyList.Add(pd.Name, itms);
                    }
                    else if (
                        pd.Name != "MdiChildren" &&
                        pd.Name != "OwnedForms" &&
                            pd.PropertyType.IsSerializable)
                        propertyList.Add(pd.Name, pd.GetValue(obj));
                }
                catch (Exception ex)
                {
                    Trace.WriteLine(ex.Message);
                }
            }

        }

        public string CtrlName
        {
            get { return ctrlName; }
            set{ ctrlName=value; }
        }

        public string PartialName
        {
            get { return partialName; }
            set { partialName = value; }
        }

        public Hashtable PropertyList
        {
            get { return propertyList; }
        }
        #endregion
    }

    [Serializable]
    public class CBFormCtrls 
    {
        /// <summary>
        /// GetFormat registers the format name on first use, so every CBFormCtrls snapshot shares
        /// one format id.
        /// </summary>
        static CBFormCtrls()
        {
            Format = DataFormats.GetFormat(typeof(CBFormCtrls).FullName);
        }
        #region Data
        private readonly ArrayList ctrlItemList=new ArrayList();

        #endregion
        #region Interface
        public CBFormCtrls() { }


        /// <summary>
        /// The items follow the order of the array, one per element; an empty array gives an empty
        /// list.
        /// </summary>
        public CBFormCtrls(Object[] objs)
        {
            foreach (Object obj in objs)
            {
                CBFormCtrlItem cbctrl = new CBFormCtrlItem(obj);
                ctrlItemList.Add(cbctrl);
            }
        }

        public static DataFormats.Format Format { get; private set; }

        public ArrayList CtrlItemList
        {
            get { return ctrlItemList; }
        }

        #endregion
    }
}
