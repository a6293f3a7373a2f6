/*
 * A WinForms designer that edits a PowerView: its columns, conditions and footers, and the source
 * table taken from a DataSet, with a live preview and a property grid. BindData(pview, ds) calls
 * Init, which fills the three list views; each item's Tag holds the model object itself, so
 * dialogs and the property grid edit pview directly. Adding or removing in the lists updates pview
 * at once or later: RetrieveData copies lvColumns, lvConditions and the combo selection back into
 * pview, and Save and UpdateView call it. InitShield blocks that copy while the lists are being
 * filled. Save raises SavingPowerView for the host to store the model.
 */
using System;
using System.Data;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using DevComponents.DotNetBar.Controls;
using DevComponents.AdvTree;
using DevComponents.DotNetBar;
using DevComponents.DotNetBar.Rendering;

using Cymevio.Common.Framework;
using Cymevio.Common.Framework.Controls;
using Cymevio.Common.Utility;
using Cymevio.Database.Data;
using Cymevio.Framework;
using Cymevio.Table.Core.Controls;
using Cymevio.Table.Core.Cross;
using Cymevio.Table.Core.Dialogs;

namespace Cymevio.Table.Core.Designer
{
    public partial class PowerViewDesigner : BaseWorkControlWin
    {
        /// <summary>
        /// True from InitControl until the end of Init; while set, RetrieveData and UpdateView
        /// return at once, so half-filled lists are never written back into pview.
        /// </summary>
        bool InitShield;
        /// <summary>
        /// The model being edited; list item Tags point at its own Columns, Conditions and Footers
        /// objects.
        /// </summary>
        PowerView pview;
        /// <summary>
        /// Set by BindData(pview, ds); UpdateView, the table combo handler and the Retrieve button
        /// look tables up in it by pview.SourceTable, so they need BindData to have run first.
        /// </summary>
        DataSet ds;

        public PowerViewDesigner()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Hands the same arguments to the base control and to the preview, then hooks the preview
        /// grid's Click so that a click shows the whole PowerView in the property grid.
        /// </summary>
        public override void InitControl(Form parent, Cymevio.Database.Provider.ConnectionData cd,
             IDockContainerItem docItem, Cymevio.Common.Framework.Services.IFrameworkServiceProvider ifsp, object hint)
        {
            base.InitControl(parent, cd, docItem, ifsp, hint);

            InitShield = true;
            viewControl.InitControl(parent, cd, docItem, ifsp, hint);
            viewControl.powerViewer.superGrid.Click += new EventHandler(dataGrid_Click); 
        }

        /// <summary>
        /// Shows the model rather than a single field; before Init has run, pview is null and the
        /// grid is cleared.
        /// </summary>
        void dataGrid_Click(object sender, EventArgs e)
        {
            this.propertyGrid.SelectedObject = pview;
        }

        /// <summary>
        /// From a given PowerView, initialize it with Designer UI
        /// </summary>
        /// <param name="pview"></param>
        public void Init(PowerView pview)
        {
            // Raised here and lowered only at the end, so RetrieveData cannot copy the lists back
            // while they are being rebuilt.
            InitShield = true;
            this.pview = pview;

            Enabler();

            // All three lists are emptied so that repeated calls don't duplicate items; imageList
            // is kept and AddImageList overwrites entries by key.
            lvConditions.Items.Clear();
            lvFooters.Items.Clear();
            lvColumns.Items.Clear();

            //conditions

            foreach (DataFieldCondition dc in pview.Conditions)
            {
                // Condition icons are keyed by FieldName, so two conditions on the same field
                // share one key and the later image replaces the earlier one.
                var im = dc.GetAsImage();
                AddImageList(dc.FieldName, im);


                var li = new ListViewItem(dc.ToString());
                li.Tag = dc; li.ImageKey = dc.FieldName;
                lvConditions.Items.Add(li);
            }

            // Footer items get no image key.
            foreach (FooterDataField df in pview.Footers)
            {
                var li = new ListViewItem(df.FieldName);
                li.Tag = df;
                li.Name = df.FieldName;
                lvFooters.Items.Add(li);
            }

            //columns
            foreach (ColumnInfo col in pview.Columns)
            {
                var li = new ListViewItem(col.FieldName);
                li.Tag = col;
                li.Name = col.FieldName;
                lvColumns.Items.Add(li);
            }
            // The main DataField goes after the regular columns, and only when its name isn't
            // empty; RetrieveData leaves it out of pview.Columns by comparing references.
            if (pview.DataField.FieldName != String.Empty)
            {
            //main field
                var li = new ListViewItem(pview.DataField.FieldName);
                li.Tag = pview.DataField;
                li.Name = pview.DataField.FieldName;
                lvColumns.Items.Add(li);

                // Adds only conditions whose object is not already the Tag of an item in
                // lvConditions; the check compares references, not text.
                foreach (DataFieldCondition dc in pview.Conditions)
                {
                    bool listed = false;
                    foreach (ListViewItem ci in lvConditions.Items)
                    {
                        if (ci.Tag == dc)
                            listed = true;
                    }
                    if (listed)
                        continue;

                    var im = dc.GetAsImage();
                    this.AddImageList(dc.FieldName, im);


                    var li1 = new ListViewItem(dc.ToString());
                    li1.Tag = dc; li1.ImageKey = dc.FieldName;
                    lvConditions.Items.Add(li1);
                }
            }

            InitShield = false;
        }
       

        /// <summary>
        /// Removing before adding keeps only the newest image under each key; list items find their
        /// icon through ImageKey, so index shifts after the removal don't matter.
        /// </summary>
        void AddImageList(string key, Image img)
        {
            if (!imageList.Images.ContainsKey(key))
            {
                imageList.Images.Add(key, img);
            }
            else
            {
                imageList.Images.RemoveByKey(key);
                imageList.Images.Add(key, img);
            }
        }

        /// <summary>
        /// Data binding: from a given PowerView and the DataSet, Data field items will be retrieved
        /// </summary>
        /// <param name="pview"></param>
        /// <param name="ds"></param>
        public void BindData(PowerView pview, DataSet ds)
        {
            this.pview = pview;

            // Init rebuilds the lists from pview before the table combo is refilled below.
            Init(pview);

            this.ds = ds;
            // Only a DataSetEx carries a provider; a plain DataSet leaves the base and preview
            // providers unchanged.
            var dsx = ds as DataSetEx;

            if (dsx != null)
            {
                base.SetDataProvider(dsx.Provider);
                this.viewControl.DbProvider = dsx.Provider;
            }

            this.cbTables.Items.Clear();
            

           
            foreach (DataTable table in ds.Tables)
            {
                this.cbTables.Items.Add(table.TableName);
            }

            // Setting SelectedItem can raise cbTables_SelectedIndexChanged, but the name matches
            // pview.SourceTable, so that handler does nothing. Tables[name] returns null when no
            // table has that name, and that null goes to the preview.
            cbTables.SelectedItem = pview.SourceTable;
            DataTable tb = ds.Tables[pview.SourceTable];
            BindData(tb);
        }

        /// <summary>
        /// BInd data 
        /// </summary>
        /// <param name="table"></param>
        public void BindData(DataTable table)
        {
            // Only refreshes the preview; neither pview nor the lists change.
            this.viewControl.BindData(table);       
        }

       

        private void RetrieveData()
        {
            if (InitShield)
                return;

           // Rebuilds Columns in list order, leaving out the main DataField, so [A, B, DataField]
           // in lvColumns becomes [A, B] in pview.Columns.
           this.pview.Columns.Clear();
            foreach (ListViewItem item in lvColumns.Items)
            {
                if (item.Tag == this.pview.DataField)
                    continue;
                this.pview.Columns.Add((ColumnInfo)item.Tag);
            }


            // Conditions removed only from the list, as bntRemoveCondition_Click does, leave the
            // model here. Footers are not rebuilt; the footer buttons edit pview.Footers directly.
            pview.Conditions.Clear();
            foreach (ListViewItem item in lvConditions.Items)
            {
                pview.Conditions.Add((DataFieldCondition)item.Tag);
            }
            if (cbTables.SelectedItem != null)
            {
                pview.SourceTable = cbTables.SelectedItem.ToString();
            }

        }

        /// <summary>
        /// Call this method to refresh the cross table
        /// </summary>
        public void UpdateView()
        {
            if (InitShield)
                return;

            // The lists are copied into pview first, so the preview uses the edited columns and
            // source table.
            RetrieveData();
            DataTable tb = ds.Tables[pview.SourceTable];
            BindData(tb);
        }

        private void CrossTableDesigner_Load(object sender, EventArgs e)
        {

        }
        private void btnSave_Click(object sender, EventArgs e)
        {
            Save();
        }

        public override bool Save()
        {
            // While InitShield is set this copies nothing, and the event then sees pview
            // unchanged.
            this.RetrieveData();
            
            if (SavingPowerView != null)
            {
                SavingPowerView(this, ItemSaveEventSource.Save);
            }

            // The flag is cleared whether or not any handler is attached, and the method returns
            // true on every path that reaches the end.
            base.IsDirty = false;
            return true;
        }
        /// <summary>
        /// Raised by Save with this designer as sender; handlers are expected to store pview.
        /// </summary>
        public delegate void PowerViewSavingObjectEventHandler(object sender, ItemSaveEventSource e);
        public event PowerViewSavingObjectEventHandler SavingPowerView;

        private void btnAddColumn_Click(object sender, EventArgs e)
        {
            // The name is fixed, so a second click finds Column1 already in pview.Columns and adds
            // nothing until the first one is renamed.
            string fname = "Column1";

            if (fname == String.Empty)
                return;

            AddColumn(fname, null);

        }

        private void btnRemoveColumn_Click(object sender, EventArgs e)
        {
            if (lvColumns.SelectedItems.Count <= 0)
                return;
            // The selected ColumnInfo leaves the model and the list together.
            ListViewItem li = lvColumns.SelectedItems[0];
          this.pview.Columns.Remove((ColumnInfo)li.Tag);
            lvColumns.Items.Remove(li);
        }

        private void AddSourceItem(string sourceField)
        {
           
        }

        /// <summary>
        /// Checks pview.Columns, not the list, case-insensitively: with "NAME" already present, a
        /// DataColumn "Name" is skipped. The result is false on both paths, and callers here ignore
        /// it.
        /// </summary>
        private bool AddColumn(string fieldName, DataColumn col)
        {
            bool fExisted = false;
            foreach (ColumnInfo item in this.pview.Columns)
            {
                if (item.FieldName.Equals(fieldName, StringComparison.OrdinalIgnoreCase))
                {
                    fExisted = true;
                }
            }

            if (fExisted)
                return false;

            ListViewItem li = new ListViewItem();

            ColumnInfo df = new ColumnInfo();
           this.pview.Columns.Add(df);
            // A DataColumn supplies name, type and expression; without one the column is a String
            // named fieldName.
            if (col != null)
            {

                df.FieldName = col.ColumnName;
                df.DataType = col.DataType;
                df.Expression = col.Expression;
                li.Tag = df;
                lvColumns.Items.Add(li);
            }
            else
            {
                df.FieldName = fieldName;
                df.DataType = typeof(String);
                li.Tag = df;
                lvColumns.Items.Add(li);
            }

            li.Text = fieldName;
            return false;
        }
        /// <summary>
        /// Removes only the list item; pview.Columns follows at the next RetrieveData.
        /// </summary>
        private void btnRemoveDataField_Click(object sender, EventArgs e)
        {
            if (lvColumns.SelectedItems.Count <= 0)
                return;
            ListViewItem li = lvColumns.SelectedItems[0];

            lvColumns.Items.Remove(li);
        }

        private void AddDataFieldItem(DataField dataField)
        {
            // Adds the item only when lvColumns is empty.
            if (lvColumns.Items.Count == 0)
            {
                ListViewItem li = new ListViewItem(dataField.FieldName);
                li.Text = dataField.FieldName;
                li.Tag = dataField;
                lvColumns.Items.Add(li);
            }
        }

      
        private void rbtnTable_CheckedChanged(object sender, EventArgs e)
        {
            Enabler();
        }

        private void Enabler()
        {

        }


        private void cbTables_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Acts only on a real change of table, so selecting the current SourceTable from code
            // has no effect. Columns of the old table stay: going from (Id, Date) to (Id, Name)
            // adds only Name, leaving Id, Date, Name.
            if (pview.SourceTable != cbTables.SelectedItem.ToString())
            {
                pview.SourceTable = cbTables.SelectedItem.ToString();

                DataTable tb = ds.Tables[pview.SourceTable];

                RetrieveColumns(tb);

                viewControl.BindData(tb);
            }
        }

        /// <summary>
        /// Adds every column of table through AddColumn, skipping names already present, and takes
        /// SourceTable from the combo, which needs a selected item.
        /// </summary>
        void RetrieveColumns(DataTable table)
        {
            foreach (DataColumn col in table.Columns)
            {
                AddColumn(col.ColumnName, col);
            }

            pview.SourceTable = cbTables.SelectedItem.ToString();
            this.IsDirty = true;
        }

        private void cbSetExcelHeader_Click(object sender, EventArgs e)
        {
           
        }

        /// <summary>
        /// Starts a Move drag that carries the ListViewItem; the drop handlers below accept only
        /// that type.
        /// </summary>
        private void lvSource_ItemDrag(object sender, System.Windows.Forms.ItemDragEventArgs e)
        {
            DoDragDrop(e.Item, DragDropEffects.Move);
        }

        private void lvSource_DragDrop(object sender, System.Windows.Forms.DragEventArgs e)
        {
        }

        private void lvRows_DragEnter(object sender, System.Windows.Forms.DragEventArgs e)
        {
            e.Effect = DragDropEffects.Move;
        }

        /// <summary>
        /// Removes the dragged item from the list it came from and adds it nowhere, so a drop here
        /// deletes it.
        /// </summary>
        private void lvRows_DragDrop(object sender, System.Windows.Forms.DragEventArgs e)
        {
            if (e.Data.GetDataPresent(typeof(ListViewItem)))
            {
                ListViewItem li = e.Data.GetData(typeof(ListViewItem)) as ListViewItem;
                li.ListView.Items.Remove(li);
                this.IsDirty = true;
            }
        }

        private void lvColumns_DragEnter(object sender, System.Windows.Forms.DragEventArgs e)
        {
            e.Effect = DragDropEffects.Move;
        }

        /// <summary>
        /// Same as lvRows_DragDrop: the dropped item is removed from its own list and not inserted
        /// here.
        /// </summary>
        private void lvColumns_DragDrop(object sender, System.Windows.Forms.DragEventArgs e)
        {
            if (e.Data.GetDataPresent(typeof(ListViewItem)))
            {
                ListViewItem li = e.Data.GetData(typeof(ListViewItem)) as ListViewItem;
                li.ListView.Items.Remove(li);
                this.IsDirty = true;
            }
        }

       

        /// <summary>
        /// Wired to lvColumns; it marks the designer dirty but moves no item.
        /// </summary>
        private void lvDataField_DragDrop(object sender, System.Windows.Forms.DragEventArgs e)
        {
            if (e.Data.GetDataPresent(typeof(ListViewItem)))
            {

                this.IsDirty = true;
            }
        }

        /// <summary>
        /// Any drag is accepted as Move; the DragDrop handler checks the data type.
        /// </summary>
        private void lvDataField_DragEnter(object sender, System.Windows.Forms.DragEventArgs e)
        {
            e.Effect = DragDropEffects.Move;
        }

      

        private void cbAggregates_SelectedIndexChanged(object sender, EventArgs e)
        {
            UpdateView();
        }

        /// <summary>
        /// Shows the selected column's own object, so edits in the grid change pview at once; when
        /// the selection is cleared, the grid keeps its last object.
        /// </summary>
        private void lvDataField_SelectedIndexChanged(object sender, EventArgs e)
        {
           
            if (lvColumns.SelectedItems.Count == 0)
                return;

            ListViewItem li = lvColumns.SelectedItems[0];
            propertyGrid.SelectedObject = li.Tag;
        }

        private void bntAddCondition_Click(object sender, EventArgs e)
        {
            // The condition goes into pview and the list before the dialog opens; after Cancel it
            // stays in both, with default text and no icon.
            var dc = new DataFieldCondition();
           this.pview.Conditions.Add(dc);

            var li = new ListViewItem(dc.ToString());
            li.Tag = dc;
            lvConditions.Items.Add(li);

            using (PropertyDialog pd = new PropertyDialog())
            {
                pd.Init(dc);

                if (pd.ShowDialog(this) == DialogResult.OK)
                {
                    // After OK, the icon is keyed by the condition's ToString text, while Init
                    // keys icons by FieldName.
                    var txt = dc.ToString();
                    this.AddImageList(txt, dc.GetAsImage());
                    li.Text = txt;
                    li.ImageKey = txt;
                    li.Text = dc.ToString();
                    this.IsDirty = true;
                }
            }
        }

        private void bntRemoveCondition_Click(object sender, EventArgs e)
        {

            if (lvConditions.SelectedItems.Count == 0)
                return;
            // Removes only the list item; pview.Conditions loses it at the next RetrieveData.
            lvConditions.SelectedItems[0].Remove();
            this.IsDirty = true;
        }

        private void btnEditCond_Click(object sender, EventArgs e)
        {
            EditProperties(this.lvConditions);

        }

        private void btnEditColumn_Click(object sender, EventArgs e)
        {
            EditProperties(this.lvColumns);
        }

        /// <summary>
        /// Each Tag must be a BaseField or the cast throws InvalidCastException. After OK the
        /// item's text and image key become the field name, so an edited condition shows its
        /// FieldName instead of its ToString text.
        /// </summary>
        void EditProperties(ListViewEx lv)
        {
            if (lv.SelectedItems.Count == 0)
                return;

            var li = lv.SelectedItems[0];

            var df = (BaseField)li.Tag;
            var df1 = df as ColumnInfo;

            using (PropertyDialog pd = new PropertyDialog())
            {
                pd.Init(li.Tag);

                if (pd.ShowDialog(this) == DialogResult.OK)
                {
                    string text = "";
                    if (df1 != null)
                    {
                        text = df1.FieldName;
                    }
                    else
                    {
                        text = df.FieldName;
                    }
                    this.AddImageList(text, df.GetAsImage());
                    li.Text = text;
                    li.ImageKey = text;
                    this.IsDirty = true;
                }
            }
        }

        /// <summary>
        /// When there are unsaved changes, Yes saves first and No closes without saving; the close
        /// itself is never cancelled.
        /// </summary>
        private void bar1_Closing(object sender, BarClosingEventArgs e)
        {
            if (IsDirty)
            {
                if (this.ShowQuestionDialog("Cross Table has been changed. Do you want to save it?") == DialogResult.Yes)
                {
                    Save();
                }
            }
        }

        /// <summary>
        /// Modal Yes/No question with Application.ProductName as caption.
        /// </summary>
        public DialogResult ShowQuestionDialog(string msg)
        {
            return MessageBoxEx.Show(this, msg, Application.ProductName, MessageBoxButtons.YesNo, MessageBoxIcon.Question);
        }

        private void btnGetColumns_Click(object sender, EventArgs e)
        {
            try
            {
                // Uses the combo's table when one is selected, otherwise the stored SourceTable.
                if (cbTables.SelectedItem != null)
                {
                    pview.SourceTable = cbTables.SelectedItem.ToString();
                }
                DataTable tb = ds.Tables[pview.SourceTable];

                // Errors from the lookup or from RetrieveColumns, such as a null table when no
                // table matches the name, go to an error dialog instead of out of the handler.
                RetrieveColumns(tb);
            }
            catch (Exception ex)
            {
                this.ims.ShowErrorDialog(ex);
            }

            
        }

        private void lvConditions_SelectedIndexChanged(object sender, EventArgs e)
        {

        }

        //Footer
        private void btnAddFooter_Click(object sender, EventArgs e)
        {
            var dc = new FooterDataField();
            // The name uses the count before adding: an empty list gives Footer0, then Footer1;
            // after Footer0 is removed, the count is 1 again and a second Footer1 appears.
            dc.FieldName = "Footer" + this.pview.Footers.Count;
            // Added to the model and the list before the dialog; Cancel keeps the footer.
            this.pview.Footers.Add(dc);

            var li = new ListViewItem(dc.FieldName);
            li.Tag = dc;
            lvFooters.Items.Add(li);

            using (PropertyDialog pd = new PropertyDialog())
            {
                pd.Init(dc);

                if (pd.ShowDialog(this) == DialogResult.OK)
                {
                    li.Text = dc.FieldName;
                    this.IsDirty = true;
                }
            }
        }

        private void btnRemFooter_Click(object sender, EventArgs e)
        {
            if (this.lvFooters.SelectedItems.Count == 0)
                return;
            var li = lvFooters.SelectedItems[0];
            // Footers are removed from the model here because RetrieveData never rebuilds
            // pview.Footers.
            this.pview.Footers.Remove((FooterDataField)li.Tag);
            li.Remove();
            this.IsDirty = true;
        }

        private void btnEditFooter_Click(object sender, EventArgs e)
        {
            EditProperties(this.lvFooters);
        }
    }
}
