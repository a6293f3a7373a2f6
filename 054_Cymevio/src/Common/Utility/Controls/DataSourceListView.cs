/*
 * Shows database objects or data sources as checkable rows in a details list, with a bottom bar of
 * check buttons and type filters. AddItem builds each row, keyed to its object through Tag, and
 * files it under a group named after the module or schema. The image list gets one icon per
 * display type. The InitItems and PopulateItems overloads feed items in. The bar handlers check
 * rows by type through CheckItems. Callers read the result back through GetCheckDbObjects,
 * GetCheckedItems or CheckedItems. When MultipleCheck is false, listView_ItemChecked keeps at most
 * one row checked.
 */
using DevComponents.DotNetBar;
using Cymevio.Common.Utility;
using Cymevio.Database.Objects;
using Cymevio.Database.Provider;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace Cymevio.Common.Utility.Controls
{
    public partial class DataSourceListView : UserControl
    {
        /// <summary>
        /// The Checked state AddItem gives each new row; it is only read there, so changing it
        /// affects only rows added afterwards.
        /// </summary>
        public bool CheckItemsOnInit = false;
        /// <summary>
        /// Set by the constructor to the same list instance the control uses, so outside code can
        /// reach the inner list.
        /// </summary>
        public DevComponents.DotNetBar.Controls.ListViewEx ListViewEx { get; set; }

        private int imgIdx;
        /// <summary>
        /// Row last reported by ItemChecked, kept so that single-check mode can uncheck it when
        /// another row is checked.
        /// </summary>
        private ListViewItem lastItemChecked;

        /// <summary>
        /// True by default, which lets any number of rows be checked; false turns on the
        /// single-check rule in listView_ItemChecked.
        /// </summary>
        public bool MultipleCheck
        {
            get
            {
                return _MultipleCheck;
            }
            set
            {
                this._MultipleCheck = value;
            }
        }
        private bool _MultipleCheck = true;

        /// <summary>
        /// Write-only; passes the value straight to the inner list's MultiSelect.
        /// </summary>
        public bool MultipleSelect
        {
            set
            {
                this.listView.MultiSelect = value;
            }
        }

        public DataSourceListView()
        {

            InitializeComponent();
            this.ListViewEx = listView;
            // These run after InitializeComponent, so they replace the button images loaded from
            // resources.
            this.cboxChecked.Image = ImageLib.check_box16;
            this.cboxUnChecked.Image = ImageLib.check_box_uncheck16;
        }

        public void InitItems(DatabaseProvider provider)
        {

        }
        /// <summary>
        /// BeginUpdate and EndUpdate hold off redrawing until every item has gone through AddItem.
        /// </summary>
        public void InitItems(List<SourceData> dsItems)
        {
            listView.BeginUpdate();

            foreach (SourceData sd in dsItems)
            {
                AddItem(sd);
            }
            listView.EndUpdate();
        }

        public void InitItems(List<DbObject> items)
        {
            listView.BeginUpdate();

            foreach (DbObject i in items)
            {
                AddItem(i);
            }
            listView.EndUpdate();
        }

        /// <summary>
        /// Casts each checked row's Tag to DbObject; with nothing checked the list comes back
        /// empty.
        /// </summary>
        public List<DbObject> GetCheckDbObjects()
        {
            var list = new List<DbObject>();
            list.Clear();
            foreach (ListViewItem d in listView.CheckedItems)
            {
                list.Add((DbObject)d.Tag);
            }

            return list;

        }
        public ListView.SelectedListViewItemCollection GetSelectedItems()
        {
            return listView.SelectedItems;
        }

        public ListView.CheckedListViewItemCollection GetCheckedItems()
        {
            return listView.CheckedItems;
        }

        public DbObject GetSelectedItem()
        {
            // Throws when no row is selected; gives null if the first selected row's Tag is not a
            // DbObject.
            return listView.SelectedItems[0].Tag as DbObject;
        }

        public void AddItem(DbObject dbo)
        {
            // The icon key is DbObjectTypeName, or the type's FirstName when that name is empty.
            string displayType = dbo.DbObjectTypeName;
            if (displayType == string.Empty)

                displayType = dbo.DbObjectType.FirstName();

            ListViewItem li = new ListViewItem();
            li.Text = dbo.QualifiedName;
            li.Tag = dbo;
            li.SubItems.Add(dbo.DataSource);
            li.Checked = CheckItemsOnInit;

            // The group name is ModuleName when it is not empty, else Schema, and null becomes "".
            // For example, module "Datasets" becomes group key "DataSets". A group is created only
            // the first time its key is seen.
            string group = "";
            if (dbo != null && dbo.ModuleName != string.Empty)
            {
                group = dbo.ModuleName;
            }
            else
            {
                group = dbo.Schema;
            }
            if (group == null) group = "";

            group = group.Replace("Datasets", "DataSets");
            ListViewGroup g = listView.Groups[group];
            if (g == null)
            {
                g = new ListViewGroup(group, group);
                listView.Groups.Add(g);
            }


            li.Group = g;

            // The first image added for a display type is kept. If a type never had an image,
            // IndexOfKey returns -1 and the row shows no icon.
            if (dbo.Image != null && !imageList1.Images.ContainsKey(displayType))
                imageList1.Images.Add(displayType, dbo.Image);


            li.ImageIndex = imageList1.Images.IndexOfKey(displayType);

            listView.Items.Add(li);
        }

        public void InitItems(List<SourceData> dsList, string tableName)
        {
            InitItems(dsList, tableName, true);
        }
        /// <summary>
        /// Adds one row per source, named and tagged with it, with no group, icon or sub-item.
        /// </summary>
        public void InitItems(List<SourceData> dataSourceList, string tableName, bool selectFirst)
        {

            foreach (SourceData ds in dataSourceList)
            {
                ListViewItem li = new ListViewItem(ds.Name);
                li.Text = ds.Name;
                li.Tag = ds;
                listView.Items.Add(li);
            }
        }

        public void ClearItems()
        {
            // Removes rows only; groups and cached icons stay for the next fill.
            listView.Items.Clear();
        }

        public void PopulateItems(DbObjectCollection<DbObject> items)
        {
            listView.BeginUpdate();
            foreach (DbObject dbo in items)
            {
                AddItem(dbo);
            }
            listView.EndUpdate();
        }

        /// <summary>
        /// True when at least one row is checked; the list is rebuilt on every read.
        /// </summary>
        public bool CheckedItems
        {
            get
            {
                if (GetCheckDbObjects().Count == 0)
                    return false;
                else
                    return true;
            }
        }

        private void btnCheckAll_Click(object sender, EventArgs e)
        {
            foreach (ListViewItem li in listView.Items)
            {
                li.Checked = true;
            }
        }

        private void btnUncheck_Click(object sender, EventArgs e)
        {
            foreach (ListViewItem li in listView.Items)
            {
                li.Checked = false;
            }
        }

        public List<T> GetCheckedItems<T>()
        {

            // Each Tag is cast to T, so a tag of another type throws InvalidCastException.
            List<T> items = new List<T>(listView.CheckedItems.Count);
            foreach (ListViewItem li in listView.CheckedItems)
            {

                items.Add((T)li.Tag);
            }
            return items;
        }

        private void cboxTables_Click(object sender, EventArgs e)
        {
            CheckItems(DbObjectType.Table, cboxTables.Checked);

        }

        private void cboxViews_Click(object sender, EventArgs e)
        {
            CheckItems(DbObjectType.View, cboxViews.Checked);

        }

        /// <summary>
        /// Rows of other types keep their state, so clearing the Tables box unchecks only tables.
        /// Each change raises ItemChecked.
        /// </summary>
        private void CheckItems(DbObjectType dboType, bool check)
        {
            foreach (ListViewItem li in listView.Items)
            {
                if ((li.Tag as DbObject).DbObjectType == dboType)
                {
                    li.Checked = check;
                }
            }
        }

        private void cboxTables_CheckedChanged(object sender, CheckBoxChangeEventArgs e)
        {
            CheckItems(DbObjectType.Table, cboxTables.Checked);
        }

        private void cboxViews_CheckedChanged(object sender, CheckBoxChangeEventArgs e)
        {
            CheckItems(DbObjectType.View, cboxViews.Checked);
        }

        private void cboxUnChecked_CheckedChanged(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Say A is checked and the user checks B. Unchecking A raises this handler again for A,
        /// which does nothing because A is no longer checked, and then B becomes lastItemChecked.
        /// </summary>
        private void listView_ItemChecked(object sender, ItemCheckedEventArgs e)
        {
            if (MultipleCheck)
            {
                return;
            }
            if (lastItemChecked != null && lastItemChecked.Checked && lastItemChecked != e.Item)
            {
                lastItemChecked.Checked = false;
            }
            lastItemChecked = e.Item;
        }

        /// <summary>
        /// Wired to Click, unlike the other type boxes, which react to CheckedChanged.
        /// </summary>
        private void cbDataSet_Click(object sender, EventArgs e)
        {
            CheckItems(DbObjectType.DataSet, cbDataSet.Checked);
        }

        private void cboxCollections_CheckedChanged(object sender, CheckBoxChangeEventArgs e)
        {
            CheckItems(DbObjectType.Collection, cboxCollections.Checked);
        }

        private void cboxDocuments_CheckedChanged(object sender, CheckBoxChangeEventArgs e)
        {
            CheckItems(DbObjectType.Document, cboxDocuments.Checked);
        }
    }
}
