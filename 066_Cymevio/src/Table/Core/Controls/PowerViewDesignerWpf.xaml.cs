/*
 * An editor for a PowerView definition: it copies the view's columns, conditions and footers into
 * three list views, where each item's Tag holds the model object. It also lets the user pick a
 * source table from a DataSet and drives the embedded viewControl as a live preview. BindData must
 * run before the handlers that read pview or ds. Edits are made through PropertyDialog or the
 * property grid. RetrieveData then rebuilds the PowerView's collections from the lists, both
 * before each preview refresh and before Save raises SavingPowerView. InitShield blocks these
 * write-backs while a definition is loading.
 */
using Cymevio.Base.Controls.Wpf;
using Cymevio.Business.Framework;
using Cymevio.Common.Framework.Controls;
using Cymevio.Common.Framework.Services;
using Cymevio.Database.Data;
using Cymevio.Database.Provider;
using Cymevio.Table.Core.Data;
using Cymevio.Table.Core.Dialogs;
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Forms;
using WinFormsControl = System.Windows.Forms;
using WinFormsIntegration = System.Windows.Forms.Integration;
using WpfControl = System.Windows.Controls;

namespace Cymevio.Table.Core.Controls
{
    using Cymevio.Table.Core.Data;
    /// <summary>
    /// Interaction logic for PowerViewDesignerWpf.xaml
    /// </summary>
    public partial class PowerViewDesignerWpf : BaseWorkControlWpf
    {
        /// <summary>
        /// Save raises this with ItemSaveEventSource.Save after RetrieveData has run, so
        /// subscribers see the list contents already written into the PowerView.
        /// </summary>
        public delegate void PowerViewSavingObjectEventHandler(object sender, ItemSaveEventSource e);
        public event PowerViewSavingObjectEventHandler SavingPowerView;

        /// <summary>
        /// While true, RetrieveData and UpdateView return at once. InitControl sets it and leaves
        /// it set, and only the end of InitDefinition clears it, so nothing is written back or
        /// previewed until a definition is loaded.
        /// </summary>
        bool InitShield = false;

        /// <summary>
        /// pview and ds are set by BindData, while itemPath and ips are only passed on to
        /// viewControl.BindData.
        /// </summary>
        PowerView pview;
        DataSet ds;
        string itemPath;
        IProjectService ips;

        public PowerViewDesignerWpf()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// The embedded preview control gets the same initialization arguments as this control.
        /// </summary>
        public override void InitControl(BaseModule module, ConnectionData cd, Form parent, IDockContainerItem docItem, IFrameworkServiceProvider ifsp, Business.Data.Base.ProjectItem pitem, object hint)
        {
            base.InitBaseControl(parent, cd, docItem, ifsp, pitem, hint);
            InitShield = true;
            this.viewControl.InitBaseControl(parent, cd, docItem, ifsp, pitem, hint);
        }

        /// <summary>
        /// Rebuilds the three lists from pview's collections, with Tag holding the model object and
        /// Content its ToString text, and shows pview.Style in the tab's property grid. The shield
        /// keeps any UpdateView triggered during the rebuild from writing half-built lists back.
        /// </summary>
        public void InitDefinition(PowerView pview)
        {
            InitShield = true;
            this.pview = pview;
            Enabler();

            lvConditions.Items.Clear();
            lvFooters.Items.Clear();
            lvColumns.Items.Clear();


            foreach (DataFieldCondition item in pview.Conditions)
            {
                object icon = item.GetAsImage();
                WpfControl.ListViewItem lv = new WpfControl.ListViewItem();
                lv.Tag = item;
                lv.Content = item.ToString();
                lvConditions.Items.Add(lv);
            }

            foreach (FooterDataField item in pview.Footers)
            {
                WpfControl.ListViewItem lv = new WpfControl.ListViewItem();
                lv.Tag = item;
                lv.Content = item.ToString();
                lvFooters.Items.Add(lv);
            }

            foreach (ColumnInfo item in pview.Columns)
            {
                WpfControl.ListViewItem lv = new WpfControl.ListViewItem();
                lv.Tag = item;
                lv.Content = item.ToString();
                lvColumns.Items.Add(lv);
            }

            this.tabpropertyGrid.SelectedObject = pview.Style;

            InitShield = false;
        }

        /// <summary>
        /// ds is assigned after InitDefinition but before the table combo is filled, so a selection
        /// handler that reads ds.Tables while the combo is set finds it.
        /// </summary>
        public void BindData(PowerView pview, DataSet ds, string itemPath, IProjectService ips)
        {
            this.itemPath = itemPath;
            this.ips = ips;
            this.pview = pview;
            this.InitDefinition(pview);

            this.ds = ds;



            // Only a DataSetEx carries a provider, so with a plain DataSet neither this control's
            // nor the preview's provider is changed.
            DataSetEx es = ds as DataSetEx;
            if (es != null)
            {
                this.SetDataProvider(es.Provider);
                viewControl.DbProvider = es.Provider;
            }




            this.cbTables.Items.Clear();

            foreach (DataTable item in ds.Tables)
            {
                this.cbTables.Items.Add(item.TableName);
            }
            // A stored table name is selected by name. With an empty name the first table is
            // chosen instead, e.g. tables "Orders" and "Items" give "Orders".
            if (pview.SourceTable != "")
            {
                this.cbTables.SelectedItem = pview.SourceTable;
            }
            else if (cbTables.Items.Count > 0)
            {
                this.cbTables.SelectedIndex = 0;
            }

            this.viewControl.BindData(pview, ds, itemPath, ips);
        }

        public void Render()
        {
            this.viewControl.Render();
        }


        /// <summary>
        /// The lists are the authority: each collection is cleared and refilled from the list Tags
        /// in list order, so an item removed from a list also drops out of the model here.
        /// SourceTable is updated only when the combo has a selection.
        /// </summary>
        void RetrieveData()
        {
            if (InitShield)
                return;

            pview.Columns.Clear();

            foreach (WpfControl.ListViewItem item in lvColumns.Items)
            {
                pview.Columns.Add((ColumnInfo)item.Tag);
            }

            pview.Conditions.Clear();

            foreach (WpfControl.ListViewItem item in lvConditions.Items)
            {
                pview.Conditions.Add((DataFieldCondition)item.Tag);
            }

            pview.Footers.Clear();
            foreach (WpfControl.ListViewItem item in lvFooters.Items)
            {
                pview.Footers.Add((FooterDataField)item.Tag);
            }


            if (cbTables.SelectedItem != null)
            {
                pview.SourceTable = cbTables.SelectedItem.ToString();
            }

        }
        /// <summary>
        /// Writes the lists back, rebinds the preview to the updated view and redraws it.
        /// </summary>
        public void UpdateView()
        {
            if (InitShield)
                return;


            RetrieveData();
            this.viewControl.BindData(pview, ds, itemPath, ips);
            this.viewControl.Render();
        }


        private void btnSave_Click(object sender, RoutedEventArgs e)
        {
            Save();
        }


        /// <summary>
        /// Always returns true and clears IsDirty after raising the event, whatever the subscribers
        /// do.
        /// </summary>
        public override bool Save()
        {
            RetrieveData();

            if (SavingPowerView != null)
                SavingPowerView(this, ItemSaveEventSource.Save);

            base.IsDirty = false;
            return true;
        }

        /// <summary>
        /// Returns true without adding anything when an existing column's FieldName matches
        /// fieldName ignoring case, e.g. "OrderId" against "orderid". Otherwise it appends a new
        /// ColumnInfo to both pview.Columns and lvColumns and returns false. With a DataColumn, the
        /// name, type and expression are copied from it; without one, the type is string. The list
        /// text is the bare field name, not ColumnInfo.ToString.
        /// </summary>
        private bool AddColumn(string fieldName, DataColumn col)
        {
            foreach (ColumnInfo item in pview.Columns)
            {
                if (item.FieldName.Equals(fieldName, System.StringComparison.OrdinalIgnoreCase))
                    return true;
            }
            WpfControl.ListViewItem i = new WpfControl.ListViewItem();
            i.Content = fieldName;
            ColumnInfo ip = new ColumnInfo();
            ip.ColumnName = fieldName;
            pview.Columns.Add(ip);
            if (col != null)
            {
                ip.ColumnName = col.ColumnName;
                ip.DataType = col.DataType;
                ip.Expression = col.Expression;
                i.Tag = ip;
                lvColumns.Items.Add(i);
            }
            else
            {
                ip.ColumnName = fieldName;
                ip.DataType = typeof(string);
                i.Tag = ip;
                lvColumns.Items.Add(i);
            }

            return false;
        }

        /// <summary>
        /// Acts only when the column list is empty, and stores the DataField itself as the Tag
        /// without adding it to pview.Columns.
        /// </summary>
        private void AddDataFieldItem(DataField dataField)
        {
            if (lvColumns.Items.Count == 0)
            {
                WpfControl.ListViewItem i = new WpfControl.ListViewItem();
                i.Content = dataField.FieldName;
                i.Tag = dataField;
                lvColumns.Items.Add(i);
            }
        }

        private void rbtnTable_CheckedChanged(object sender, RoutedEventArgs e)
        {
            Enabler();
        }

        private void Enabler()
        {
        }

        /// <summary>
        /// Acts only when the selection differs from pview.SourceTable. The new table's columns are
        /// appended to the existing ones; AddColumn's duplicate check skips matching names.
        /// </summary>
        private void cbTables_SelectedIndexChanged(object sender, RoutedEventArgs e)
        {
            if (pview.SourceTable != cbTables.SelectedItem.ToString())
            {
                this.pview.SourceTable = cbTables.SelectedItem.ToString();

                DataTable table = ds.Tables[pview.SourceTable];

                RetrieveColumns(table);
            }
        }

        /// <summary>
        /// Appends every column of the table without clearing existing columns, then marks the
        /// control dirty.
        /// </summary>
        private void RetrieveColumns(DataTable table)
        {
            foreach (DataColumn item in table.Columns)
            {
                this.AddColumn(item.ColumnName, item);
            }

            pview.SourceTable = cbTables.SelectedItem.ToString();

            base.IsDirty = true;
        }

        private void cbSetExcelHeader_Click(object sender, RoutedEventArgs e)
        {

        }

        private void cbAggregates_SelectedIndexChanged(object sender, RoutedEventArgs e)
        {
            UpdateView();
        }

        /// <summary>
        /// Only the first selected item is edited. The dialog gets the Tag object itself, and on OK
        /// the list text is refreshed from it and the control is marked dirty.
        /// </summary>
        private void EditProperties(WpfControl.ListView lv)
        {
            if (lv.SelectedItems.Count == 0)
                return;

            WpfControl.ListViewItem liv = lv.SelectedItems[0] as WpfControl.ListViewItem;

            BaseField bf = (BaseField)liv.Tag;
            ColumnInfo colInfo = bf is ColumnInfo ? (ColumnInfo)bf : null;

            using (PropertyDialog pDlg = new PropertyDialog())
            {
                pDlg.Init(liv.Tag);

                if (pDlg.ShowDialog() == DialogResult.OK)
                {
                    string text = "";
                    if (colInfo != null)
                        text = colInfo.ToString();
                    else
                        text = bf.ToString();
                    liv.Content = text;
                    base.IsDirty = true;
                }
            }
        }

        /// <summary>
        /// The DataTableCollection indexer returns null for an unknown name, so a missing table
        /// fails inside RetrieveColumns. That exception, like any other here, is shown in an error
        /// dialog.
        /// </summary>
        private void btnGetColumns_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (cbTables.SelectedItem != null)
                {
                    pview.SourceTable = cbTables.SelectedItem.ToString();
                }

                DataTable table = ds.Tables[pview.SourceTable];

                RetrieveColumns(table);

            }
            catch (Exception ex)
            {
                base.ims.ShowErrorDialog(ex);
            }
        }

        /// <summary>
        /// The new condition joins pview.Conditions and the list before the dialog opens, so after
        /// Cancel it stays in both, with no text and without marking the control dirty.
        /// </summary>
        private void bntAddCondition_Click(object sender, RoutedEventArgs e)
        {
            DataFieldCondition pc = new DataFieldCondition();
            pview.Conditions.Add(pc);
            WpfControl.ListViewItem li = new WpfControl.ListViewItem();
            li.Tag = pc;
            lvConditions.Items.Add(li);

            using (PropertyDialog pDlg = new PropertyDialog())
            {
                pDlg.Init(pc);

                if (pDlg.ShowDialog() == DialogResult.OK)
                {
                    string text = pc.ToString();
                    li.Content = text;
                    base.IsDirty = true;
                }
            }
        }

        private void bntRemoveCondition_Click(object sender, RoutedEventArgs e)
        {
            RemoveItem(this.lvConditions);
        }



        private void btnEditCond_Click(object sender, RoutedEventArgs e)
        {
            EditProperties(this.lvConditions);
        }

        private void lvConditions_SelectionChanged(object sender, WpfControl.SelectionChangedEventArgs e)
        {
            ViewInPropertyPanel(this.lvConditions);
        }

        /// <summary>
        /// Shows the first selected item's Tag in the property grid, or clears the grid when
        /// nothing is selected. Grid edits go straight to the model object without refreshing the
        /// list text here.
        /// </summary>
        private void ViewInPropertyPanel(WpfControl.ListView liv)
        {
            if (liv.SelectedItems.Count == 0)
            {
                this.propertyGrid.SelectedObject = null;
                return;
            }
            WpfControl.ListViewItem li = liv.SelectedItems[0] as WpfControl.ListViewItem;

            this.propertyGrid.SelectedObject = li.Tag;


        }

        private void btnAddFooter_Click(object sender, RoutedEventArgs e)
        {
            FooterDataField pc = new FooterDataField();
            // The name comes from the current footer count, e.g. with two footers the new one is
            // "Footer2".
            pc.ColumnName = "Footer" + pview.Footers.Count.ToString();
            pview.Footers.Add(pc);
            WpfControl.ListViewItem li = new WpfControl.ListViewItem();
            li.Tag = pc;
            // The object itself is shown until the dialog returns OK, after which its ToString
            // text replaces it.
            li.Content = pc;
            lvFooters.Items.Add(li);

            using (PropertyDialog pDlg = new PropertyDialog())
            {
                pDlg.Init(pc);

                if (pDlg.ShowDialog() == DialogResult.OK)
                {
                    li.Content = pc.ToString();
                    base.IsDirty = true;
                }
            }
        }

        private void btnRemFooter_Click(object sender, RoutedEventArgs e)
        {
            RemoveItem(this.lvFooters);
        }



        private void btnEditFooter_Click(object sender, RoutedEventArgs e)
        {
            EditProperties(this.lvFooters);
        }

        private void lvFooters_SelectionChanged(object sender, WpfControl.SelectionChangedEventArgs e)
        {
            ViewInPropertyPanel(this.lvFooters);
        }

        /// <summary>
        /// Always uses the fixed name "Column1"; a repeat is skipped by AddColumn when an existing
        /// column's FieldName already matches it.
        /// </summary>
        private void btnAddColumn_Click(object sender, RoutedEventArgs e)
        {
            string ret = "Column1";

            if (ret == String.Empty)
                return;
            this.AddColumn(ret, null);
        }

        private void btnRemoveColumn_Click(object sender, RoutedEventArgs e)
        {
            this.RemoveItem(lvColumns);
        }



        private void btnEditColumn_Click(object sender, RoutedEventArgs e)
        {
            this.EditProperties(this.lvColumns);
        }

        private void lvColumns_SelectionChanged(object sender, WpfControl.SelectionChangedEventArgs e)
        {
            ViewInPropertyPanel(this.lvColumns);
        }

        /// <summary>
        /// Removes the first selected item and then selects the last remaining one; removing the
        /// middle of three items selects index 1. UpdateView then pushes the shortened list into
        /// the model and refreshes the preview. Returns the removed item's text, or an empty string
        /// when nothing was selected.
        /// </summary>
        private string RemoveItem(WpfControl.ListView liv)
        {
            if (liv.SelectedItems.Count == 0)
                return "";
            WpfControl.ListViewItem item = liv.SelectedItems[0] as WpfControl.ListViewItem;
            liv.Items.Remove(item);

            if (liv.Items.Count > 0)
            {
                liv.SelectedIndex = liv.Items.Count - 1;
            }
            UpdateView();
            base.IsDirty = true;

            return item.Content != null ? item.Content.ToString() : "";
        }

        /// <summary>
        /// Rebuilds the model from the lists and redraws the preview on demand.
        /// </summary>
        private void btnRefresh_Click(object sender, RoutedEventArgs e)
        {
            this.UpdateView();
        }
    }
}
