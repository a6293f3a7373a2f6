/*
 * Lets the user build a pivot table definition by moving source columns into row, column and
 * data-field lists, setting conditions and an aggregate, and shows the result live in the embedded
 * viewer. InitControl fills the table combo, reads the source data with GetDataSource, lets Init
 * fill every list from the definition, and then calls UpdateView once. Later edits call
 * UpdateView, which copies the lists back into the shared pivotData through RetrieveData, reads
 * the source again and binds it to the viewer. The InitShield flag stops that write-back while
 * Init is still filling controls. Save writes the definition and a preview image through the file
 * system service.
 */
using Cymevio.Business.Framework;
using Cymevio.Table.Core.Dialogs;
using Cymevio.Table.Core.Cross;
using Cymevio.Table.Core.Pivot;
using Cymevio.Common.Drawing;
using Cymevio.Common.Framework;
using Cymevio.Common.Framework.Controls;
using Cymevio.Database.Data.Query;
using Cymevio.Database.Objects;
using Cymevio.Database.Provider;
using Cymevio.Framework.Services;
using Cymevio.Common.Framework.Services;
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.IO;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace Cymevio.Business.Table.Designer
{
    /// <summary>
    /// Class used for designer the PivotTable
    /// </summary>
    public partial class PivotTableDesigner : BaseWorkControl
    {
        /// <summary>
        /// File system service, used only by Save for both the definition file and its preview
        /// image.
        /// </summary>
        private IFileSystem ifs;
        /// <summary>
        /// While true, RetrieveData and UpdateView return at once, so change events raised while
        /// Init fills the controls cannot copy half-filled lists into pivotData.
        /// </summary>
        private bool InitShield;
        private IProjectService ips;

        /// <summary>
        /// The definition being edited. List item Tags hold its field and condition objects, so
        /// property edits change them in place, and RetrieveData copies the lists back into it.
        /// </summary>
        private PivotTableDefinition pivotData;

        public PivotTableDesigner()
            : base()
        {
            this.InitializeComponent();
            // ModuleName is passed as the module argument to every ifs.Save call.
            ModuleName = "OLAP";
        }

        /// <summary>
        /// The hint must be a PivotTableDefinition, because the cast throws on any other type.
        /// pivotData is assigned before GetDataSource runs, since that method reads its source
        /// settings.
        /// </summary>
        public override void InitControl(Form parent, ConnectionData cd, DevComponents.DotNetBar.DockContainerItem docItem, IFrameworkServiceProvider ifsp, object hint)
        {
            base.InitControl(parent, cd, docItem, ifsp, hint);

            pivotTableControl.InitControl(parent, cd, docItem, ifsp, hint);
            ips = ifsp.GetService<IProjectService>();
            ifs = ifsp.GetService<IFileSystem>();
            pivotData = (PivotTableDefinition)hint;
            Title = pivotData.Name;
            InitShield = true;
            provider = provider;

            // Only fills the combo with data source object names; the matching entry is selected
            // later in Init.
            foreach (DbObject p in mainService.GetDataSourceObjects(provider))
            {
                this.cbTables.Items.Add(p.Name);
            }

            // Loaded before Init so that its columns can fill lvSource. Because Init ends with
            // InitShield false, the UpdateView call that follows renders the first view.
            DataTable source = GetDataSource();
           
            Init(source, pivotData);            
            UpdateView();
        }

        /// <summary>
        /// Fills all controls from ptDef with InitShield set. Aggregate values are appended to
        /// cbAggregates without clearing the list first.
        /// </summary>
        public void Init(DataTable source, PivotTableDefinition ptDef)
        {
            InitShield = true;

            pivotData = ptDef;

            foreach (Aggregate pt in Enum.GetValues(typeof(Aggregate)))
            {
                this.cbAggregates.Items.Add(pt);
            }

            // Setting SelectedItem raises the change handlers. cbAggregates_SelectedIndexChanged
            // reaches UpdateView, which returns under the shield. cbTables_SelectedIndexChanged
            // finds the selection equal to ptDef.SourceTable, so no schema reload takes place.
            this.cbAggregates.SelectedItem = pivotData.Aggregate;
            this.cbTables.SelectedItem = ptDef.SourceTable;
            this.cbSubTotal.Checked = ptDef.SubTotal;
            // Both radio buttons are set, and their CheckedChanged handlers write UseTableAsSource
            // back and switch which of cbTables and rtfQuery is enabled.
            this.rbTable.Checked = ptDef.UseTableAsSource;
            this.rbQuery.Checked = ! ptDef.UseTableAsSource;
            this.rtfQuery.Text = ptDef.SourceQuery;

            Enabler();

            // A null source leaves lvSource empty. Each item's Tag here is the DataColumn, whereas
            // items that the remove buttons put back carry only text.
            if (source != null)
            {
                foreach (DataColumn col in source.Columns)
                {
                    ListViewItem item = new ListViewItem(col.ColumnName);
                    item.Name = col.ColumnName;
                    item.Tag = col;
                    this.lvSource.Items.Add(item);
                }
            }

            // The Tag is the definition's own RowHeaderField, so RetrieveData puts the same
            // objects back, together with any edits made to them.
            foreach (RowHeaderField fld in ptDef.RowFields)
            {
                ListViewItem item = new ListViewItem(fld.FieldName);
                item.Tag = fld;
                item.Name = fld.FieldName;
                
                this.lvRows.Items.Add(item);
            }

            // Null entries in ColumnFields are skipped and never reach lvColumns.
            foreach (ColumnHeaderField fld in ptDef.ColumnFields)
            {
                if (fld != null)
                {
                    ListViewItem item = new ListViewItem(fld.FieldName);
                    item.Tag = fld;
                    item.Name = fld.FieldName;
                    this.lvColumns.Items.Add(item);
                }
            }

            // The data field and its conditions are listed only when the data field has a
            // non-empty FieldName.
            if (ptDef.DataField.FieldName != string.Empty)
            {
                ListViewItem item = new ListViewItem(ptDef.DataField.FieldName);
                item.Tag = ptDef.DataField;
                item.Name = ptDef.DataField.FieldName;
                this.lvDataField.Items.Add(item);

                foreach (DataFieldCondition cond in ptDef.Conditions)
                {
                    // Each condition's image is stored under its FieldName key, so two conditions
                    // on the same field end up showing the image that was added last.
                    Image img = cond.GetAsImage();
                    AddImageList(cond.FieldName, img);
                    ListViewItem it = new ListViewItem(cond.ToString());
                    it.Tag = cond;
                    it.ImageKey = cond.FieldName;
                    this.lvConditions.Items.Add(it);
                }
            }

            InitShield = false;
        }

        /// <summary>
        /// Replaces the image when the key already exists. For example, adding "Amount" twice
        /// leaves only the second image under "Amount".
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

        public void BindData(DataTable table)
        {
            pivotTableControl.BindData(table, pivotData, true);
        }

        /// <summary>
        /// Rebuilds pivotData from the list views in their display order, so the order of items in
        /// lvRows and lvColumns becomes the order of the row and column fields.
        /// </summary>
        private void RetrieveData()
        {
            if (InitShield)
                return;

            pivotData.RowFields.Clear();

            foreach (ListViewItem item in this.lvRows.Items)
            {
                pivotData.RowFields.Add((RowHeaderField)item.Tag);
            }

            pivotData.ColumnFields.Clear();
            foreach (ListViewItem item in this.lvColumns.Items)
            {
                pivotData.ColumnFields.Add((ColumnHeaderField)item.Tag);
            }

            // Only the first item counts. When the list is empty, pivotData.DataField is an
            // empty DataField.
            pivotData.DataField = new DataField();
            pivotData.DataField.FieldName = string.Empty;
            foreach (ListViewItem item in this.lvDataField.Items)
            {
                pivotData.DataField = ((DataField)item.Tag);
                break;
            }

            pivotData.Conditions.Clear();

            foreach (ListViewItem item in this.lvConditions.Items)
            {
                pivotData.Conditions.Add((DataFieldCondition)item.Tag);
            }

            // The aggregate always comes from the current combo selection.
            pivotData.Aggregate = Aggregate.Sum;
            pivotData.Aggregate = (Aggregate)cbAggregates.SelectedItem;

            // With no table selected, SourceTable keeps its previous value.
            if (this.cbTables.SelectedItem != null)
                pivotData.SourceTable = this.cbTables.SelectedItem.ToString();

            // In table mode the query is derived from the table name. For example, with "Orders"
            // selected SourceQuery becomes "select * from Orders".
            if (rbQuery.Checked == true)
            {
                pivotData.SourceQuery = rtfQuery.Text;
            }
            else
            {
                pivotData.SourceQuery = "select * from " + this.cbTables.SelectedItem;
            }
        }

        public DataTable GetDataSource()
        {
            // Reads by pivotData.SourceTable through mainService, or runs SourceQuery when the
            // definition uses a query.
            DataTable t;
            if (pivotData.UseTableAsSource)
                t = mainService.GetDataTable(pivotData.SourceTable, this.provider);
            else
                t = provider.ExecuteQuery(pivotData.SourceQuery);
            return t;
        }

        /// <summary>
        /// RetrieveData must run first so that GetDataSource reads the current SourceTable and
        /// SourceQuery instead of stale ones.
        /// </summary>
        public void UpdateView()
        {
            if (InitShield)
                return;

            RetrieveData();            

            DataTable source = GetDataSource();
            BindData(source);
        }

        private void PivotTableDesigner_Load(object sender, EventArgs e)
        {
        }

        private void btnSave_Click(object sender, EventArgs e)
        {
            this.Save();
        }

        /// <summary>
        /// RetrieveData runs first so the saved file matches the lists. ifs.Save returns the title,
        /// and that value replaces the current Title.
        /// </summary>
        public override bool Save()
        {
            RetrieveData();            
            Title = ifs.Save<PivotTableDefinition>(ModuleName, pivotData.FilePath, "Pivot Table (*.pitable)| *.pitable", ".pitable", pivotData);
            IsDirty = false;

            try
            {
                // The preview is stored next to the definition, so a FilePath of "Sales.pitable"
                // gives "Sales.pitable_Preview.png". Any exception while making or writing it is
                // ignored, and Save still returns true.
                MemoryStream ms = ImageUtility.GetControlAsPreview(this);
                string fileImg = pivotData.FilePath + "_Preview.png";
                ifs.Save(ModuleName, fileImg, "", ".png", ms);
            }
            catch (Exception)
            {
            }

            IsDirty = false;
            return true;
        }

        /// <summary>
        /// GetSourceColumn returns an empty string when nothing is selected in lvSource, and in
        /// that case nothing changes.
        /// </summary>
        private void btnAddRow_Click(object sender, EventArgs e)
        {
            string field = GetSourceColumn();
            if (field == string.Empty)
                return;

            AddRow(field);
            IsDirty = true;
        }

        /// <summary>
        /// Wraps the column name in a RowHeaderField with default settings, then calls UpdateView
        /// to re-render. The caller ignores the return value.
        /// </summary>
        private bool AddRow(string sourceField)
        {
            RowHeaderField rhf = new RowHeaderField(sourceField);
            ListViewItem item = new ListViewItem(sourceField);

            item.Tag = rhf;

            this.lvRows.Items.Add(item);

            UpdateView();
            return false;
        }

        /// <summary>
        /// The row goes back to lvSource as a text-only item. UpdateView is not called here, so
        /// pivotData and the viewer keep the row until the next UpdateView or Save.
        /// </summary>
        private void btnRemoveRow_Click(object sender, EventArgs e)
        {
            if (this.lvRows.SelectedItems.Count > 0)
            {
                ListViewItem item = this.lvRows.SelectedItems[0];

                this.lvRows.Items.Remove(item);

                this.lvSource.Items.Add(new ListViewItem(item.Text));
                IsDirty = true;
            }
        }

        /// <summary>
        /// Takes the first selected source column and removes it from lvSource, so adding a field
        /// moves the column out of the source list.
        /// </summary>
        private string GetSourceColumn()
        {
            if (this.lvSource.SelectedItems.Count > 0)
            {
                ListViewItem item = this.lvSource.SelectedItems[0];
                this.lvSource.Items.Remove(item);
                return item.Text;
            }

            return string.Empty;
        }

        private void btnAddColumn_Click(object sender, EventArgs e)
        {
            string field = GetSourceColumn();
            if (field == string.Empty)
                return;

            AddColumn(field);
            IsDirty = true;
        }

        private bool AddColumn(string sourceField)
        {
            ColumnHeaderField chf = new ColumnHeaderField(sourceField);
            ListViewItem item = new ListViewItem(sourceField);
            item.Tag = chf;

            this.lvColumns.Items.Add(item);

            UpdateView();
            return true;
        }

        /// <summary>
        /// Like row removal, this does not call UpdateView, so the change reaches pivotData only
        /// through a later UpdateView or Save.
        /// </summary>
        private void btnRemoveColumn_Click(object sender, EventArgs e)
        {
            if (this.lvColumns.SelectedItems.Count > 0)
            {
                ListViewItem item = this.lvColumns.SelectedItems[0];
                this.lvColumns.Items.Remove(item);
                AddSourceItem(item.Text);
                IsDirty = true;
            }
        }

        private void AddSourceItem(string sourceField)
        {
            this.lvSource.Items.Add(new ListViewItem(sourceField));
        }

        private void btnAddDataField_Click(object sender, EventArgs e)
        {
            string field = GetSourceColumn();
            if (field == string.Empty)
                return;

            AddDateField(field);
            IsDirty = true;
        }

        /// <summary>
        /// Only one data field is kept. If one exists, its name goes back to lvSource, and the
        /// existing item and DataField object are reused under the new name, so properties edited
        /// earlier stay. For example, replacing "Amount" with "Qty" returns "Amount" to the source
        /// list and the item then reads "Qty".
        /// </summary>
        private bool AddDateField(string sourceField)
        {
            if (this.lvDataField.Items.Count > 0)
            {
                AddSourceItem(this.lvDataField.Items[0].Text);
            }

            ListViewItem item = new ListViewItem();
            DataField df = new DataField();
            item.Tag = df;

            if (this.lvDataField.Items.Count == 0)
            {
                this.lvDataField.Items.Add(item);
            }
            else
            {
                item = this.lvDataField.Items[0];
                df = (DataField)this.lvDataField.Items[0].Tag;
            }

            df.FieldName = sourceField;
            item.Text = sourceField;

            UpdateView();
            return true;
        }

        /// <summary>
        /// Returns the data field to lvSource as a text-only item and does not re-render.
        /// </summary>
        private void btnRemoveDataField_Click(object sender, EventArgs e)
        {
            if (this.lvDataField.SelectedItems.Count > 0)
            {
                ListViewItem item = this.lvDataField.SelectedItems[0];
                this.lvDataField.Items.Remove(item);
                this.lvSource.Items.Add(new ListViewItem(item.Text));
                IsDirty = true;
            }
        }

        /// <summary>
        /// Adds the given DataField only when the list is empty; otherwise it does nothing.
        /// </summary>
        private void AddDataFieldItem(DataField dataField)
        {
            if (this.lvDataField.Items.Count == 0)
            {
                ListViewItem item = new ListViewItem(dataField.FieldName);
                item.Text = dataField.FieldName;
                item.Tag = dataField;
                this.lvDataField.Items.Add(item);
            }
        }

        private void rbtnTable_CheckedChanged(object sender, EventArgs e)
        {
            this.pivotData.UseTableAsSource = true;
            Enabler();
        }

        private void rbtnQuery_CheckedChanged(object sender, EventArgs e)
        {
            this.pivotData.UseTableAsSource = false;
            Enabler();
        }

        private void Enabler()
        {
        }

        /// <summary>
        /// Reloads the source columns only when the selection differs from the stored SourceTable,
        /// so selecting the already stored table leaves lvSource as it is.
        /// </summary>
        private void cbTables_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (this.pivotData.SourceTable != this.cbTables.SelectedItem.ToString())
            {
                DataTable table = mainService.GetSchema(this.cbTables.SelectedItem.ToString(), provider);
                RetrieveColumns(table);
            }
        }

        /// <summary>
        /// Replaces the source list with the table's column names but leaves the row, column and
        /// data lists untouched. It also records the combo selection as SourceTable, including when
        /// called from btnGetColumns.
        /// </summary>
        private void RetrieveColumns(DataTable table)
        {
            this.lvSource.Items.Clear();
            foreach (DataColumn col in table.Columns)
            {
                this.lvSource.Items.Add(col.ColumnName);
            }

            this.pivotData.SourceTable = this.cbTables.SelectedItem.ToString();
            this.IsDirty = true;
        }

        private void cbSetExcelHeader_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// The dragged ListViewItem itself is the drag data, which is why every drop target checks
        /// for the ListViewItem type.
        /// </summary>
        private void lvSource_ItemDrag(object sender, ItemDragEventArgs e)
        {
            this.DoDragDrop(e.Item, DragDropEffects.Move);
        }

        private void lvSource_DragDrop(object sender, DragEventArgs e)
        {
            this.DoDragDrop(this.lvSource.SelectedItems[0], DragDropEffects.Move);
        }

        private void lvRows_DragEnter(object sender, DragEventArgs e)
        {
            e.Effect = DragDropEffects.Move;
        }

        /// <summary>
        /// The row is added first and the dragged item is then removed from whichever list view it
        /// came from.
        /// </summary>
        private void lvRows_DragDrop(object sender, DragEventArgs e)
        {
            if (e.Data.GetDataPresent(typeof(ListViewItem)) == true)
            {
                ListViewItem item = e.Data.GetData(typeof(ListViewItem)) as ListViewItem;
                AddRow(item.Text);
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
            if (e.Data.GetDataPresent(typeof(ListViewItem)) == true)
            {
                ListViewItem item = e.Data.GetData(typeof(ListViewItem)) as ListViewItem;
                AddColumn(item.Text);
                item.ListView.Items.Remove(item);
                IsDirty = true;
            }
        }

        private void lvDataField_DragDrop(object sender, DragEventArgs e)
        {
            if (e.Data.GetDataPresent(typeof(ListViewItem)) == true)
            {
                ListViewItem item = e.Data.GetData(typeof(ListViewItem)) as ListViewItem;
                // AddDateField always returns true, so the dragged item is always removed from its
                // list.
                if (AddDateField(item.Text) == true)
                {
                    item.ListView.Items.Remove(item);
                }
                IsDirty = true;
            }
        }

        private void lvDataField_DragEnter(object sender, DragEventArgs e)
        {
            e.Effect = DragDropEffects.Move;
        }

        /// <summary>
        /// Any aggregate change triggers a full re-render, except during Init, where the shield
        /// stops it.
        /// </summary>
        private void cbAggregates_SelectedIndexChanged(object sender, EventArgs e)
        {
            UpdateView();
        }

        private void lvDataField_SelectedIndexChanged(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// The condition is added to pivotData and to the list before the dialog opens, so pressing
        /// Cancel still keeps a condition with default values. Its item gets no image key.
        /// </summary>
        private void bntAddCondition_Click(object sender, EventArgs e)
        {
            DataFieldCondition cond = new DataFieldCondition();
            pivotData.Conditions.Add(cond);

            ListViewItem item = new ListViewItem(cond.ToString());
            item.Tag = cond;
            lvConditions.Items.Add(item);
            IsDirty = true;

            using (PropertyDialog frm = new PropertyDialog())
            {
                frm.Init(cond);
                if (frm.ShowDialog(this) == DialogResult.OK)
                {
                    item.Text = cond.ToString();
                }
            }
        }

        /// <summary>
        /// Only the list item is removed; pivotData.Conditions loses the condition when
        /// RetrieveData next rebuilds it from lvConditions.
        /// </summary>
        private void bntRemoveCondition_Click(object sender, EventArgs e)
        {
            if (lvConditions.SelectedItems.Count == 0)
                return;

            ListViewItem item = lvConditions.SelectedItems[0];
            item.Remove();
            IsDirty = true;
        }

        private void btnEditCond_Click(object sender, EventArgs e)
        {
            EditProperties(lvConditions);
        }

        /// <summary>
        /// Written straight into pivotData without re-rendering the viewer.
        /// </summary>
        private void cbSubTotal_CheckedChanged(object sender, EventArgs e)
        {
            pivotData.SubTotal = cbSubTotal.Checked;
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
        /// Edits the Tag of the first selected item, which must be a BaseField, in a
        /// PropertyDialog. After OK, the item's text and image key become the field name (for a
        /// condition, its FieldName), so a condition item stops showing its ToString text.
        /// </summary>
        private void EditProperties(DevComponents.DotNetBar.Controls.ListViewEx lv)
        {
            if (lv.SelectedItems.Count == 0)
                return;

            ListViewItem item = lv.SelectedItems[0];
            BaseField obj = (BaseField)item.Tag;
            DataFieldCondition cond = obj as DataFieldCondition;

            using (PropertyDialog frm = new PropertyDialog())
            {
                frm.Init(item.Tag);
                if (frm.ShowDialog(this) == DialogResult.OK)
                {
                    string key = obj.FieldName;

                    if (cond != null)
                        key = cond.FieldName;

                    AddImageList(key, obj.GetAsImage());
                    item.Text = key;
                    item.ImageKey = key;
                    IsDirty = true;
                }
            }
        }

        private void buttonX3_Click(object sender, EventArgs e)
        {
            EditProperties(lvDataField);
        }

        /// <summary>
        /// On closing with unsaved changes the user is asked whether to save; answering No closes
        /// without saving.
        /// </summary>
        private void bar1_Closing(object sender, DevComponents.DotNetBar.BarClosingEventArgs e)
        {
            if( IsDirty == true)
            {
                DialogResult dlg = ShowQuestionDialog("Pivot Table has been changed. Do you want to save it?");

                if( dlg == DialogResult.Yes)
                    this.Save();
            }
        }

        public DialogResult ShowQuestionDialog(string msg)
        {
            return DevComponents.DotNetBar.MessageBoxEx.Show(this,
                        msg,
                        Application.ProductName,
                        MessageBoxButtons.YesNo,
                        MessageBoxIcon.Question);
        }

        /// <summary>
        /// Runs on every change of Checked, not only when the button becomes checked, and it
        /// overwrites UseTableAsSource each time.
        /// </summary>
        private void rbTable_CheckedChanged(object sender, EventArgs e)
        {
            pivotData.UseTableAsSource = true;
            this.cbTables.Enabled = true;
            this.rtfQuery.Enabled = false;
        }

        private void rbQuery_CheckedChanged(object sender, EventArgs e)
        {
            this.cbTables.Enabled = false;
            this.rtfQuery.Enabled = true;
            pivotData.UseTableAsSource = false;
        }

        /// <summary>
        /// Every edit of the query text is copied into pivotData at once.
        /// </summary>
        private void rtfQuery_TextChanged(object sender, EventArgs e)
        {
            pivotData.SourceQuery = rtfQuery.Text;
        }

        private void btnGetColumns_Click(object sender, EventArgs e)
        {
            try
            {
                string query = rtfQuery.Text;

                if (Regex.IsMatch(query, @"\bwhere\b", RegexOptions.IgnoreCase))
                {
                    // Regex.Replace rewrites every case-insensitive match of the word "where", so each
                    // WHERE in the text gets the guard. For example "select * from Orders where Id
                    // > 5" becomes "select * from Orders  where 1=2 and  Id > 5".
                    query = Regex.Replace(query, @"\bwhere\b", " where 1=2 and ", RegexOptions.IgnoreCase);
                }
                else
                {
                    // Adding "where 1=2" (before any group by or order by) makes the query return
                    // no rows but still carry its column schema, which is all RetrieveColumns needs.
                    Match clause = Regex.Match(query, @"\b(group|order)\s+by\b", RegexOptions.IgnoreCase);
                    // For example, "select a, count(*) from T group by a" gets " where 1=2 "
                    // inserted just before "group".
                    if (clause.Success)
                        query = query.Insert(clause.Index, " where 1=2 ");
                    else
                        query = query + " where 1=2";
                }

                // The rewritten query is used only to read the column schema. Any failure, whether
                // from the provider or from RetrieveColumns, is reported through
                // ims.ShowErrorDialog.
                DataTable t = provider.ExecuteQuery(query);
                RetrieveColumns(t);                
            }
            catch (Exception ex)
            {
                ims.ShowErrorDialog(ex);
            }
        }
    }
}
