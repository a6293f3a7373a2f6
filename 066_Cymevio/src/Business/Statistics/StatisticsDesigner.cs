/*
 * Edits a statistics definition: a source table chosen by name from a DataSet, a list of filter
 * conditions and a list of statistic items, each shown in a list view and edited through a
 * property grid or a modal property dialog. InitControl prepares the base control and the viewer
 * and raises InitShield; Init then fills both lists from the definition and calls BindData, which
 * fills the table combo and hands the definition and DataSet to the viewer, before lowering the
 * shield. Statistic items are written into the definition as soon as they are added or removed,
 * while conditions are copied back from the list only by RetrieveData, which Save runs before
 * raising SavingStatistics.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using DevComponents.DotNetBar;
using Cymevio.Common.Utility;
using Cymevio.Business.Logic;
using Cymevio.Statistics.Data;
using Cymevio.Database.Provider;
using Cymevio.Common.Framework.Controls;
using Cymevio.Common.Framework.Services;
using Cymevio.Business.Data.Base;
using Cymevio.Common.Framework.Data;
using Cymevio.Table.Core.Data;
using Cymevio.Table.Core;
using ColumnInfo = Cymevio.Table.Core.Data.ColumnInfo;
using Cymevio.Table.Core.Dialogs;
using DevComponents.Editors;
using DevComponents.DotNetBar.SuperGrid;
using Cymevio.Common.Object;
using Cymevio.Business.Framework;

namespace Cymevio.Business.Statistics
{
    public partial class StatisticsDesigner : BaseWorkControlWin
    {
        /// <summary>
        /// Raised synchronously by Save with ItemSaveEventSource.Save, after the definition has
        /// been synced from the lists and before IsDirty is cleared.
        /// </summary>
        public delegate void StatisticsSavingObjectEventHandler(object sender, ItemSaveEventSource e);
        public event StatisticsSavingObjectEventHandler SavingStatistics;

        /// <summary>
        /// While true, RetrieveData and UpdateView return at once. InitControl sets it and only the
        /// end of Init clears it, so Save skips syncing the conditions until Init has run.
        /// </summary>
        bool InitShield = false;
        /// <summary>
        /// Definition under edit. Handlers dereference it without a check, so Init must run before
        /// any button or combo event fires.
        /// </summary>
        Cymevio.Statistics.Data.StatisticsData staDef = null;
        /// <summary>
        /// Set by BindData(DataSet); table names from the combo are resolved against it.
        /// </summary>
        DataSet ds = null;
        DataTable table = null;

        // Methods        
        public StatisticsDesigner()
        {
            this.InitializeComponent();
            ModuleName = "Statistics";
        }

        /// <summary>
        /// Gives the viewer the same parent, connection and services as this control so both work
        /// against one context.
        /// </summary>
        public override void InitControl(BaseModule module, ConnectionData cd, Form parent, IDockContainerItem docItem, IFrameworkServiceProvider ifsp, ProjectItem pitem, Object hint)
        {
            base.InitBaseControl(parent, cd, docItem, ifsp, pitem, hint);
           
            InitShield = true;
            viewControl.InitBaseControl(parent, cd, docItem, ifsp, pitem, hint);
        }

        private void superGrid_GotFocus(object sender, EventArgs e)
        {
           
        } 

        private void dataGrid_MouseClick(object sender, MouseEventArgs e)
        {
        }

        /// <summary>
        /// Wired to the viewer's Click, so clicking the preview shows the whole definition in the
        /// property grid.
        /// </summary>
        private void dataGrid_Click(object sender, EventArgs e)
        {
            propertyGrid.SelectedObject = staDef;
        }


        public void Init(Cymevio.Statistics.Data.StatisticsData stsData, DataSet ds)
        {
            InitShield = true;

            staDef = stsData;
            // The combo can still be empty here; BindData sets the selection again after adding
            // the table names.
            cbTables.SelectedItem = stsData.SourceTable;
           
            foreach (Cymevio.Table.Core.Data.DataFieldCondition con in stsData.Conditions)
            {
                // Images are keyed by FieldName, so two conditions on the same field share
                // whichever image was registered last.
                Image img = con.GetAsImage();
                AddImageList(con.FieldName, img);

                // The Tag keeps the condition object so RetrieveData and the property grid can get
                // it back from the list item.
                ListViewItem lvItem = new ListViewItem(con.ToString());
                lvItem.Tag = con;
                lvItem.ImageKey = con.FieldName;
                lvConditions.Items.Add(lvItem);
            }

            foreach (StaDataField fn in stsData.StaItems)
            {
               ListViewItem lvItem = new ListViewItem(fn.FieldName);
               lvItem.Tag = fn;
               lvItem.Name = fn.FieldName;
               lvStaFields.Items.Add(lvItem);
            }

            // Runs while InitShield is still set. The selection change it causes finds SourceTable
            // already equal to the chosen name, so cbTables_SelectedIndexChanged does not rebind.
            BindData(ds);

            InitShield = false;
        }

        /// <summary>
        /// An ImageList key cannot simply be overwritten, so an existing entry is removed and the
        /// new image is added at the end of the collection under the same key.
        /// </summary>
        private void AddImageList(string key, Image img)
        {
            if (!imageList.Images.ContainsKey(key))
                imageList.Images.Add(key, img);
            else
            {
                imageList.Images.RemoveByKey(key);
                imageList.Images.Add(key, img);
            }
        }

        /// <summary>
        /// Table names are appended to whatever the combo already holds. A SourceTable that names
        /// no table gives a null from the Tables indexer.
        /// </summary>
        public void BindData(DataSet ds)
        {
            this.ds = ds;

            foreach (DataTable tab in ds.Tables)
            {
                cbTables.Items.Add(tab.TableName);
            }
            cbTables.SelectedItem = staDef.SourceTable;
            DataTable newTable = ds.Tables[staDef.SourceTable];
            BindData(newTable);
        }

        /// <summary>
        /// Only stores the table; the viewer is always rebound from the full definition and
        /// DataSet, not from this argument.
        /// </summary>
        public void BindData(DataTable table)
        {
            this.table = table;

            viewControl.BindData(staDef, ds);
        }

        /// <summary>
        /// Rebuilds Conditions in list order, so removals and reordering done only in lvConditions
        /// reach the definition here. SourceTable is overwritten only when a table is selected.
        /// </summary>
        private void RetrieveData()
        {
            if (InitShield) return;
            
            staDef.Conditions.Clear();
            foreach (ListViewItem item in lvConditions.Items)
            {
                staDef.Conditions.Add((Cymevio.Table.Core.Data.DataFieldCondition)item.Tag);
            }

            if (cbTables.SelectedItem != null)
            {
                staDef.SourceTable = cbTables.SelectedItem.ToString();
            }
        }

        /// <summary>
        /// Syncs the definition, then refreshes the viewer through BindData with a null table,
        /// which also clears the stored table field.
        /// </summary>
        public void UpdateView()
        {
            if (InitShield)
                return;
            RetrieveData();

            DataTable table = null;
            BindData(table);
        }

        private void CrossTableDesigner_Load(object sender, EventArgs e)
        {

        }

        private void btnSave_Click(object sender, EventArgs e)
        {
            Save();
        }

        /// <summary>
        /// Returns true in every case; the result does not depend on what subscribers do.
        /// </summary>
        public override bool Save()
        {
            RetrieveData();

            if (SavingStatistics != null)
                SavingStatistics(this, ItemSaveEventSource.Save);

            IsDirty = false;
            return true;
        }

        private void btnAddColumn_Click(object sender, EventArgs e)
        {
            string colName = "Column1";
            if (colName == String.Empty) return;

            AddColumn(colName, new DataColumn(colName));
        }
      
        private void btnRemoveColumn_Click(object sender, EventArgs e)
        {
        }

       

        void AddSourceItem(string sourceField)
        {
        }

        /// <summary>
        /// Wraps the column's name, type and expression in a ColumnInfo held in the Tag, so the
        /// source list carries column metadata and not the DataColumn itself.
        /// </summary>
        bool AddColumn(string fieldName, DataColumn col)
        {
 
            ListViewItem lvItem = new ListViewItem(col.ColumnName);
            ColumnInfo colInfo = new ColumnInfo();
            colInfo.FieldName = col.ColumnName;
            colInfo.DataType = col.DataType;
            colInfo.Expression = col.Expression;
            lvItem.Tag = colInfo;
            lvSource.Items.Add(lvItem);

            return false;
        }
        
        private void btnRemoveDataField_Click(object sender, EventArgs e)
        {
        }

        void AddDataFieldItem(DataField dataField)
        {
        }

        /// <summary>
        /// The comparison skips the reload when the selection is set to the current source table,
        /// as happens during BindData. On a real change the source columns are listed and the
        /// viewer is bound to the new table.
        /// </summary>
        private void cbTables_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (staDef.SourceTable != cbTables.SelectedItem.ToString())
            {
                staDef.SourceTable = cbTables.SelectedItem.ToString();
                DataTable ntable = ds.Tables[cbTables.SelectedItem.ToString()];
                RetrieveColumns(ntable);

                viewControl.BindData(ntable);
            }
        }

        /// <summary>
        /// Clears the list first so columns from a previously chosen table do not remain, then
        /// marks the definition dirty.
        /// </summary>
        private void RetrieveColumns(DataTable table)
        {
            lvSource.Items.Clear();
            foreach (DataColumn col in table.Columns)
            {
                AddColumn(col.ColumnName, col);
            }
            staDef.SourceTable = cbTables.SelectedItem.ToString();
            IsDirty = true;
        }

       

        private void cbSetExcelHeader_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Starts a move drag carrying the ListViewItem; the drop handlers below look for that
        /// type.
        /// </summary>
        private void lvSource_ItemDrag(object sender, ItemDragEventArgs e)
        {
            DoDragDrop(e.Item, DragDropEffects.Move);
        }

        private void lvSource_DragDrop(object sender, DragEventArgs e)
        {
        }

        private void lvRows_DragEnter(object sender, DragEventArgs e)
        {
            e.Effect = DragDropEffects.Move;
        }

        /// <summary>
        /// Removes the dropped item from whichever list owns it.
        /// </summary>
        private void lvRows_DragDrop(object sender, DragEventArgs e)
        {
            if (e.Data.GetDataPresent(typeof(ListViewItem)))
            {
                ListViewItem item = e.Data.GetData(typeof(ListViewItem)) as ListViewItem;
                item.ListView.Items.Remove(item);

                IsDirty = true;
            }
        }

        private void lvColumns_DragEnter(object sender, DragEventArgs e)
        {
            e.Effect = DragDropEffects.Move;
        }

        private void lvColumns_DragDrop(object sender, DragEventArgs e)
        {
            if (e.Data.GetDataPresent(typeof(ListViewItem)))
            {
                ListViewItem item = e.Data.GetData(typeof(ListViewItem)) as ListViewItem;
                item.ListView.Items.Remove(item);

                IsDirty = true;
            }
        }

        /// <summary>
        /// Only marks the editor dirty; no item is moved or removed.
        /// </summary>
        private void lvDataField_DragDrop(object sender, DragEventArgs e)
        {
            if (e.Data.GetDataPresent(typeof(ListViewItem)))
            {
                IsDirty = true;
            }
        }

        private void lvDataField_DragEnter(object sender, DragEventArgs e)
        {
            e.Effect = DragDropEffects.Move;
        }

        private void cbAggregates_SelectedIndexChanged(object sender, EventArgs e)
        {
            UpdateView();
        }

      
        /// <summary>
        /// The grid edits the StaDataField in place; the list text is not refreshed after such
        /// edits.
        /// </summary>
        private void lvDataField_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (lvStaFields.SelectedItems.Count == 0)
                return;
            ListViewItem item = lvStaFields.SelectedItems[0];

            propertyGrid.SelectedObject = item.Tag;
        }

        /// <summary>
        /// The condition joins the definition and the list before the dialog opens, so on Cancel it
        /// stays with its default text and no image. The image key here is ToString(), while Init
        /// and EditProperties use FieldName.
        /// </summary>
        private void bntAddCondition_Click(object sender, EventArgs e)
        {
            Cymevio.Table.Core.Data.DataFieldCondition field = new Cymevio.Table.Core.Data.DataFieldCondition();

            staDef.Conditions.Add(field);
            ListViewItem lvItem = new ListViewItem(field.ToString());
            lvItem.Tag = field;
            lvConditions.Items.Add(lvItem);

            using (PropertyDialog dialog = new PropertyDialog())
            {
                dialog.Init(field);
                if (dialog.ShowDialog(this) == DialogResult.OK)
                {
                    string key = field.ToString();
                    AddImageList(key, field.GetAsImage());
                    lvItem.Text = key;
                    lvItem.ImageKey = key;
                    lvItem.Text = field.ToString();
                    IsDirty = true;
                }
            }
        }

        /// <summary>
        /// Removes only the list item; the definition loses the condition at the next RetrieveData,
        /// as run by Save.
        /// </summary>
        private void bntRemoveCondition_Click(object sender, EventArgs e)
        {
            if (lvConditions.SelectedItems.Count == 0)
                return;
            lvConditions.SelectedItems[0].Remove();

            IsDirty = true;
        }

        private void btnEditCond_Click(object sender, EventArgs e)
        {
            EditProperties(lvConditions);
        }

        private void btnEditColumn_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Tag objects must derive from BaseField. The dialog edits that object in place; on OK the
        /// text becomes FieldName and an image is registered under that name, but ImageKey is left
        /// unchanged, so the item shows the new image only when its key already equals FieldName.
        /// </summary>
        void EditProperties(DevComponents.DotNetBar.Controls.ListViewEx lv)
        {
            if (lv.SelectedItems.Count == 0)
                return;
            ListViewItem item = lv.SelectedItems[0];

            BaseField oldcol = (BaseField)item.Tag;

            using (PropertyDialog dialog = new PropertyDialog())
            {
                dialog.Init(item.Tag);

                if (dialog.ShowDialog(this) == DialogResult.OK)
                {
                    item.Text = oldcol.FieldName;
                    AddImageList(item.Text, oldcol.GetAsImage());
                    IsDirty = true;
                }
            }
        }

        /// <summary>
        /// Asks only when there are unsaved changes; the answer decides only whether Save runs and
        /// does not change whether the bar closes.
        /// </summary>
        private void bar1_Closing(object sender, BarClosingEventArgs e)
        {
            if (IsDirty)
            {
                if (ShowQuestionDialog("Statistics data has been changed. Do you want to save it?") == DialogResult.Yes)
                {
                    Save();
                }
            }
        }

        public DialogResult ShowQuestionDialog(string msg)
        {
            return MessageBoxEx.Show(this, msg, Application.ProductName, MessageBoxButtons.YesNo, MessageBoxIcon.Question);
        }

        /// <summary>
        /// A name missing from the DataSet yields a null table, which makes RetrieveColumns throw;
        /// the catch passes that and any other exception to ims.ShowErrorDialog.
        /// </summary>
        private void btnGetColumns_Click(object sender, EventArgs e)
        {
            try
            {
                if (cbTables.SelectedItem != null)
                {
                    staDef.SourceTable = cbTables.SelectedItem.ToString();
                }
                DataTable ntable = ds.Tables[staDef.SourceTable];
                RetrieveColumns(ntable);
            }
            catch (Exception ex)
            {
                ims.ShowErrorDialog(ex);
            }
        }

        

        private void lvConditions_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (lvConditions.SelectedItems.Count == 0)
                return;
            ListViewItem item = lvConditions.SelectedItems[0];

            propertyGrid.SelectedObject = item.Tag;
        }

        /// <summary>
        /// Names follow the current count, e.g. with two items the new one is "Footer2". After
        /// removing Footer0 from Footer0 and Footer1, the count is 1 and a second "Footer1" is
        /// created. The item stays on Cancel.
        /// </summary>
        private void btnAddFooter_Click(object sender, EventArgs e)
        {
            StaDataField field = new StaDataField();
            field.FieldName = "Footer" + staDef.StaItems.Count.ToString();

            staDef.StaItems.Add(field);
            ListViewItem lvItem = new ListViewItem(field.FieldName);
            lvItem.Tag = field;
            lvStaFields.Items.Add(lvItem);

            using (PropertyDialog dialog = new PropertyDialog())
            {
                dialog.Init(field);
                if (dialog.ShowDialog(this) == DialogResult.OK)
                {
                    lvItem.Text = field.FieldName;
                    IsDirty = true;
                }
            }
        }

        /// <summary>
        /// Unlike conditions, removal updates both the definition and the list at once.
        /// </summary>
        private void btnRemFooter_Click(object sender, EventArgs e)
        {
            if (lvStaFields.SelectedItems.Count == 0)
                return;
            ListViewItem item = lvStaFields.SelectedItems[0];
            staDef.StaItems.Remove((StaDataField)item.Tag);

            item.Remove();

            IsDirty = true;
        }

        private void btnEditFooter_Click(object sender, EventArgs e)
        {
            EditProperties(lvStaFields);
        }
    }
}
