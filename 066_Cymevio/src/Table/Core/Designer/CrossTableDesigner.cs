/*
 * Edits a pivot definition through its list views. Source column names in lvSource move into the
 * row, column and data field lists by button or drag-drop, and each list item's Tag holds the
 * field object built for it. RetrieveData copies the lists back into the shared crossTable, and
 * UpdateView then rebinds the embedded WPF viewer to ds. InitShield blocks both from InitControl
 * until Init(PivotTableDefinition) ends. Init(pivotDef, ds) has to run before list or combo
 * events, since the handlers use crossTable and ds. Save raises SavingCrossTable and clears
 * IsDirty.
 */
using System;
using System.Collections.Generic;
using System.Data;

using System.Windows.Forms;

using Cymevio.Table.Core.Cross;
using Cymevio.Table.Core.CrossTable;

using Cymevio.Database.Data.Query;
using System.Drawing;
using Cymevio.Common.Framework.Controls;
using Cymevio.Common.Framework;
using Cymevio.Framework.Services;
using Cymevio.Common.Framework.Services;
using Cymevio.Database.Provider;
using Cymevio.Common.Object;
using Cymevio.Table.Core.Pivot;
using Cymevio.Table.Core.Dialogs;
using Cymevio.Database.Data;
using DevComponents.Editors.Events;
using DevComponents.DotNetBar;
using DevComponents.DotNetBar.Controls;



namespace Cymevio.Table.Core.Designer
{
    public partial class CrossTableDesigner : BaseWorkControlWin
    {

        /// <summary>
        /// While true, RetrieveData and UpdateView return at once, so filling the controls during
        /// loading cannot write half-loaded lists back into the definition.
        /// </summary>
        bool InitShield;
        /// <summary>
        /// The definition being edited. RetrieveData overwrites its row and column fields,
        /// conditions, aggregate and source table from the controls.
        /// </summary>
        PivotTableDefinition crossTable;
        /// <summary>
        /// Supplies the source tables, which are looked up by name when columns are retrieved. It
        /// is also what the viewer is bound to.
        /// </summary>
        DataSet ds;


        /// <summary>
        /// Raised by Save with ItemSaveEventSource.Save, after the definition has been refreshed
        /// from the controls.
        /// </summary>
        public delegate void CrossTableSavingObjectEventHandler(object sender, ItemSaveEventSource e);

        public event CrossTableSavingObjectEventHandler SavingCrossTable;


        public CrossTableDesigner()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Passes the same host context to the embedded viewer. It also raises InitShield so that
        /// no refresh runs before a definition is loaded.
        /// </summary>
        public override void InitControl(Form parent, ConnectionData cd, IDockContainerItem docItem,
            IFrameworkServiceProvider ifsp, object hint)
        {
            base.InitControl(parent, cd, docItem, ifsp, hint);
            pivotTableControl.InitControl(parent, cd, docItem, ifsp, hint);
            InitShield = true;
        }

        /// <summary>
        /// Fills every control from the definition. Selecting SourceTable here only works if that
        /// name is already in cbTables; the public Init selects it again after adding table names.
        /// </summary>
        private void Init(PivotTableDefinition crossTable)
        {
            InitShield = true;
            this.crossTable = crossTable;

            foreach (Aggregate agg in Enum.GetValues(typeof(Aggregate)))
            {
                cbAggregates.Items.Add(agg);

            }

            cbAggregates.SelectedItem = crossTable.Aggregate;
            cbTables.SelectedItem = crossTable.SourceTable;
            cbSubTotal.Checked = crossTable.SubTotal;
            cbTotal.Checked = crossTable.Total;

            foreach (RowHeaderField field in crossTable.RowFields)
            {
                ListViewItem li = new ListViewItem(field.FieldName);
                li.Tag = field;
                li.Name = field.FieldName;
                lvRows.Items.Add(li);
            }

            foreach (ColumnHeaderField field in crossTable.ColumnFields)
            {
                // Null entries in ColumnFields are skipped; RowFields gets no such check.
                if (field == null) continue;

                ListViewItem li = new ListViewItem(field.FieldName);
                li.Tag = field;
                li.Name = field.FieldName;
                lvColumns.Items.Add(li);
            }

            // Conditions are shown only when a data field is named. With an empty FieldName the
            // condition list stays empty, and the next RetrieveData clears crossTable.Conditions.
            if (crossTable.DataField.FieldName != String.Empty)
            {
                ListViewItem li = new ListViewItem(crossTable.DataField.FieldName);
                li.Tag = crossTable.DataField;
                li.Name = crossTable.DataField.FieldName;
                lvDataField.Items.Add(li);

                foreach (DataFieldCondition cond in crossTable.Conditions)
                {
                    // Each condition's image is stored under its FieldName and used through
                    // ImageKey. Conditions sharing a FieldName therefore share one image, the last
                    // one stored.
                    Image img = cond.GetAsImage();
                    AddImageList(cond.FieldName, img);

                    ListViewItem lvi = new ListViewItem(cond.ToString());
                    lvi.Tag = cond;
                    lvi.ImageKey = cond.FieldName;
                    lvConditions.Items.Add(lvi);
                }
            }


            InitShield = false;
        }

        /// <summary>
        /// Removes any image already stored under the key before adding, so every item whose
        /// ImageKey is that key shows the newest image.
        /// </summary>
        private void AddImageList(string key, Image img)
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
        /// Public entry point. It loads the definition, keeps the dataset, passes a DataSetEx's
        /// provider on, lists tables and binds the viewer. The loop breaks after the first table,
        /// so with tables "Orders" and "Lines" only "Orders" is listed, and pivotDef.SourceTable is
        /// selected only if it equals "Orders". That selection fires cbTables_SelectedIndexChanged,
        /// which skips reloading columns because the names match.
        /// </summary>
        public void Init(PivotTableDefinition pivotDef, DataSet ds)
        {
            Init(pivotDef);

            this.ds = ds;

            DataSetEx dataset = ds as DataSetEx;

            if (dataset != null)
                SetDataProvider(dataset.Provider);

            if (ds != null)
            {
                foreach (DataTable table in ds.Tables)
                {
                    cbTables.Items.Add(table.TableName);
                    cbTables.SelectedItem = pivotDef.SourceTable;
                    break;

                }

            }

            pivotTableControl.BindData(pivotDef, ds);

        }

        /// <summary>
        /// Rebuilds row and column fields from the item Tags in list order, so list order is pivot
        /// order. Only the first data field item is taken; an empty lvDataField leaves the previous
        /// DataField in place. The cast of cbAggregates.SelectedItem needs an aggregate to be
        /// selected.
        /// </summary>
        private void RetrieveData()
        {
            if (InitShield)
            {
                return;
            }

            crossTable.RowFields.Clear();
            foreach (ListViewItem li in lvRows.Items)
            {
                crossTable.RowFields.Add((RowHeaderField)li.Tag);

            }

            crossTable.ColumnFields.Clear();
            foreach (ListViewItem li in lvColumns.Items)
            {
                crossTable.ColumnFields.Add((ColumnHeaderField)li.Tag);

            }

            foreach (ListViewItem li in lvDataField.Items)
            {
                crossTable.DataField = (DataField)li.Tag;
                break;
            }

            crossTable.Conditions.Clear();

            foreach (ListViewItem li in lvConditions.Items)
            {
                crossTable.Conditions.Add(((DataFieldCondition)li.Tag));
            }


            crossTable.Aggregate = Aggregate.Count;
            crossTable.Aggregate = (Aggregate)cbAggregates.SelectedItem;

            // The source table is replaced only when a table is selected; otherwise the stored
            // name stays.
            if (cbTables.SelectedItem != null)
                crossTable.SourceTable = cbTables.SelectedItem.ToString();

        }

        /// <summary>
        /// Copies the controls into the definition, then rebinds the viewer to ds. It does nothing
        /// while loading.
        /// </summary>
        public void UpdateView()
        {
            if (InitShield)
            {
                return;
            }

            RetrieveData();
            pivotTableControl.BindData(ds, true);
        }

        private void PivotTableDesigner_Load(object sender, EventArgs e)
        {

        }

        private void btnSave_Click(object sender, EventArgs e)
        {
            Save();
        }

        private void btnRefresh_Click(object sender, EventArgs e)
        {
            UpdateView();
        }

        /// <summary>
        /// RetrieveData is still skipped if InitShield is set. IsDirty is cleared after the event
        /// whatever the handlers do, and the method returns true in every case.
        /// </summary>
        public override bool Save()
        {
            RetrieveData();

            if (SavingCrossTable != null)
                SavingCrossTable(this, ItemSaveEventSource.Save);


            IsDirty = false;

            return true;
        }

        private void btnAddRow_Click(object sender, EventArgs e)
        {
            // GetSourceColumn has already removed the selected item from lvSource. An empty result
            // means nothing was selected.
            string sourceColumn = GetSourceColumn();

            if (sourceColumn == String.Empty) return;

            AddRow(sourceColumn);
            IsDirty = true;
        }

        /// <summary>
        /// Builds a new RowHeaderField with no check for duplicates, and refreshes the view at
        /// once. Unlike items made in Init, the item gets no Name. It returns false, which
        /// lvRows_DragDrop ignores.
        /// </summary>
        private bool AddRow(string sourceField)
        {
            RowHeaderField field = new RowHeaderField(sourceField);
            ListViewItem li = new ListViewItem(sourceField);
            li.Tag = field;
            lvRows.Items.Add(li);
            UpdateView();

            return false;
        }


        /// <summary>
        /// Only the text goes back to lvSource. The field object in the Tag, with any edited
        /// properties, is dropped. The viewer is not refreshed until the next UpdateView.
        /// </summary>
        private void btnRemoveRow_Click(object sender, EventArgs e)
        {
            if (lvRows.SelectedItems.Count > 0)
            {
                ListViewItem lvi = lvRows.SelectedItems[0];
                lvRows.Items.Remove(lvi);
                lvSource.Items.Add(new ListViewItem(lvi.Text));
                IsDirty = true;
            }
        }

        /// <summary>
        /// Removing the selected item is a side effect, so every caller must place the returned
        /// name somewhere or it leaves the source list.
        /// </summary>
        private string GetSourceColumn()
        {
            if (lvSource.SelectedItems.Count > 0)
            {
                ListViewItem lvi = lvSource.SelectedItems[0];
                lvSource.Items.Remove(lvi);
                return lvi.Text;
            }

            return String.Empty;
        }

        private void btnAddColumn_Click(object sender, EventArgs e)
        {
            string sourceColumn = GetSourceColumn();

            if (sourceColumn == String.Empty) return;

            AddColumn(sourceColumn);
            IsDirty = true;
        }

        /// <summary>
        /// Same as AddRow but for column fields. It returns true.
        /// </summary>
        private bool AddColumn(string sourceField)
        {


            ColumnHeaderField field = new ColumnHeaderField(sourceField);
            ListViewItem li = new ListViewItem(sourceField);
            li.Tag = field;
            lvColumns.Items.Add(li);
            UpdateView();

            return true;
        }


        private void btnRemoveColumn_Click(object sender, EventArgs e)
        {

            if (lvColumns.SelectedItems.Count > 0)
            {
                ListViewItem lvi = lvColumns.SelectedItems[0];
                lvColumns.Items.Remove(lvi);
                AddSourceItem(lvi.Text);
                IsDirty = true;
            }
        }

        private void AddSourceItem(string sourceField)
        {
            lvSource.Items.Add(new ListViewItem(sourceField));
        }

        private void btnAddDataField_Click(object sender, EventArgs e)
        {
            string sourceColumn = GetSourceColumn();

            if (sourceColumn == String.Empty) return;

            AddDateField(sourceColumn);
            IsDirty = true;

        }

        /// <summary>
        /// Keeps at most one data field. If lvDataField holds "Amount" and "Qty" is added, "Amount"
        /// goes back to lvSource and the existing item and its DataField are renamed "Qty". The new
        /// item and field made above are then dropped, and edited properties of the old field carry
        /// over.
        /// </summary>
        private bool AddDateField(string sourceField)
        {
            if (lvDataField.Items.Count > 0)
                AddSourceItem(lvDataField.Items[0].Text);

            ListViewItem li = new ListViewItem();
            DataField field = new DataField();
            li.Tag = field;

            if (lvDataField.Items.Count == 0)
            {
                lvDataField.Items.Add(li);
            }
            else
            {
                li = lvDataField.Items[0];
                field = (DataField)lvDataField.Items[0].Tag;
            }

            field.FieldName = sourceField;
            li.Text = sourceField;

            UpdateView();


            return true;
        }

        /// <summary>
        /// crossTable.DataField keeps its last value after this, because RetrieveData assigns it
        /// only from an item that is present.
        /// </summary>
        private void btnRemoveDataField_Click(object sender, EventArgs e)
        {

            if (lvDataField.SelectedItems.Count > 0)
            {
                ListViewItem lvi = lvDataField.SelectedItems[0];
                lvDataField.Items.Remove(lvi);
                IsDirty = true;
                lvSource.Items.Add(new ListViewItem(lvi.Text));
            }
        }

        private void AddDataFieldItem(DataField dataField)
        {
            if (lvDataField.Items.Count == 0)
            {
                ListViewItem li = new ListViewItem(dataField.FieldName);
                li.Text = dataField.FieldName;
                li.Tag = dataField;
                lvDataField.Items.Add(li);
            }

        }

        /// <summary>
        /// Columns are reloaded only when the selection names a table other than the stored one.
        /// SourceTable is updated before the lookup.
        /// </summary>
        private void cbTables_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (crossTable.SourceTable != cbTables.SelectedItem.ToString())
            {
                crossTable.SourceTable = cbTables.SelectedItem.ToString();
                DataTable table = ds.Tables[cbTables.SelectedItem.ToString()];
                RetrieveColumns(table);
            }

        }

        /// <summary>
        /// Replaces lvSource with every column of the table. Fields already placed in the row,
        /// column or data lists stay there, so their names can appear in both places.
        /// </summary>
        private void RetrieveColumns(DataTable table)
        {
            lvSource.Items.Clear();
            foreach (DataColumn column in table.Columns)
            {
                lvSource.Items.Add(column.ColumnName);
            }

            IsDirty = true;
        }


        private void cbSetExcelHeader_Click(object sender, EventArgs e)
        {

        }


        /// <summary>
        /// Starts a move drag carrying the ListViewItem itself. Drop targets read it with
        /// GetData(typeof(ListViewItem)) and remove it from whichever list owns it.
        /// </summary>
        private void lvSource_ItemDrag(object sender, ItemDragEventArgs e)
        {

            DoDragDrop(e.Item, DragDropEffects.Move);
        }

        private void lvSource_DragDrop(object sender, DragEventArgs e)
        {
            DoDragDrop(lvSource.SelectedItems[0], DragDropEffects.Move);
        }

        private void lvRows_DragEnter(object sender, DragEventArgs e)
        {
            e.Effect = DragDropEffects.Move;
        }

        /// <summary>
        /// AddRow refreshes the view before the dragged item is taken out of its own list, which is
        /// lvSource for drags started there.
        /// </summary>
        private void lvRows_DragDrop(object sender, DragEventArgs e)
        {
            if (e.Data.GetDataPresent(typeof(ListViewItem)))
            {
                ListViewItem lvi = (e.Data.GetData(typeof(ListViewItem))) as ListViewItem;
                AddRow(lvi.Text);
                lvi.ListView.Items.Remove(lvi);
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
                ListViewItem lvi = (e.Data.GetData(typeof(ListViewItem))) as ListViewItem;
                AddColumn(lvi.Text);
                lvi.ListView.Items.Remove(lvi);
                IsDirty = true;
            }
        }

        /// <summary>
        /// The dragged item is removed only when AddDateField reports success, which it does in
        /// every path shown.
        /// </summary>
        private void lvDataField_DragDrop(object sender, DragEventArgs e)
        {
            if (e.Data.GetDataPresent(typeof(ListViewItem)))
            {
                ListViewItem lvi = (e.Data.GetData(typeof(ListViewItem))) as ListViewItem;

                if (AddDateField(lvi.Text))
                {
                    lvi.ListView.Items.Remove(lvi);
                }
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

        private void lvDataField_SelectedIndexChanged(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// The condition goes into crossTable.Conditions and the list before the dialog opens, so
        /// cancelling keeps it with its default values. No ImageKey is set here.
        /// </summary>
        private void bntAddCondition_Click(object sender, EventArgs e)
        {
            DataFieldCondition condition = new DataFieldCondition();
            crossTable.Conditions.Add(condition);
            ListViewItem lvi = new ListViewItem(condition.ToString());
            lvi.Tag = condition;
            lvConditions.Items.Add(lvi);
            IsDirty = true;

            using (PropertyDialog dlg = new PropertyDialog())
            {
                dlg.Init(condition);

                if (dlg.ShowDialog(this) == DialogResult.OK)
                {
                    lvi.Text = condition.ToString();
                }

            }

        }

        /// <summary>
        /// Removes only the list item; crossTable.Conditions follows at the next RetrieveData.
        /// </summary>
        private void bntRemoveCondition_Click(object sender, EventArgs e)
        {

            if (lvConditions.SelectedItems.Count == 0) return;
            lvConditions.SelectedItems[0].Remove();
            IsDirty = true;
        }

        private void btnEditCond_Click(object sender, EventArgs e)
        {
            EditProperties(lvConditions);
        }

        /// <summary>
        /// Writes straight into the definition without refreshing. The viewer shows the change
        /// after the next UpdateView.
        /// </summary>
        private void cbSubTotal_CheckedChanged(object sender, EventArgs e)
        {
            crossTable.SubTotal = cbSubTotal.Checked;
        }

        private void cbTotal_CheckedChanged(object sender, EventArgs e)
        {
            crossTable.Total = cbTotal.Checked;
        }

        private void btnEditRow_Click(object sender, EventArgs e)
        {

            EditProperties(lvRows);
        }

        private void btnEditColumn_Click(object sender, EventArgs e)
        {
            EditProperties(lvColumns);
        }

        /// <summary>
        /// Opens the property dialog on the selected item's Tag. After OK, the item's text and
        /// ImageKey become the field name, read through DataFieldCondition for conditions, and its
        /// image is stored under that key. Condition items loaded by Init show ToString(), so after
        /// an edit they show the name instead. The view is not refreshed.
        /// </summary>
        private void EditProperties(ListViewEx lv)
        {
            if (lv.SelectedItems.Count == 0) return;
            ListViewItem lvi = lv.SelectedItems[0];
            BaseField baseField = (BaseField)lvi.Tag;
            DataFieldCondition condition = baseField as DataFieldCondition;

            using (PropertyDialog dlg = new PropertyDialog())
            {
                dlg.Init(lvi.Tag);

                if (dlg.ShowDialog(this) == DialogResult.OK)
                {
                    string key = (baseField).FieldName;

                    if (condition != null)
                    {
                        key = condition.FieldName;
                    }

                    AddImageList(key, baseField.GetAsImage());
                    lvi.Text = key;
                    lvi.ImageKey = key;
                    IsDirty = true;
                }

            }


        }

        private void buttonX3_Click(object sender, EventArgs e)
        {
            EditProperties(lvDataField);
        }

        /// <summary>
        /// Asks to save when there are unsaved changes. Answering No does not stop the bar from
        /// closing.
        /// </summary>
        private void bar1_Closing(object sender, BarClosingEventArgs e)
        {
            if (IsDirty && (ShowQuestionDialog("Cross Table has been changed. Do you want to save it?") == DialogResult.Yes))
            {
                Save();

            }
        }

        public DialogResult ShowQuestionDialog(string msg)
        {
            return MessageBoxEx.Show(this, msg, Application.ProductName, MessageBoxButtons.YesNo,
                MessageBoxIcon.Question);
        }

        private void rbTable_CheckedChanged(object sender, EventArgs e)
        {
            cbTables.Enabled = true;
        }

        private void rbQuery_CheckedChanged(object sender, EventArgs e)
        {

            cbTables.Enabled = false;
        }

        private void rtfQuery_TextChanged(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Unlike the combo handler, this reloads columns even when the selected table is
        /// unchanged. Any exception is shown through ims.ShowErrorDialog.
        /// </summary>
        private void btnGetColumns_Click(object sender, EventArgs e)
        {
            try
            {
                if (cbTables.SelectedItem != null)
                {
                    crossTable.SourceTable = cbTables.SelectedItem.ToString();
                    DataTable table = ds.Tables[crossTable.SourceTable];
                    RetrieveColumns(table);

                }
            }
            catch (Exception ex)
            {
                ims.ShowErrorDialog(ex);
            }
        }
    }
}
