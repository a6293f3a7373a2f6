/*
 * Edits one StatisticsData document in a docked work control: the user picks a source table or
 * types a SQL query, loads that source's columns, and keeps lists of statistic fields and filter
 * conditions, each of which can be inspected in the property grid or a property dialog.
 * InitControl receives the document as its hint, fills the table combo, then calls Init to load
 * the lists while InitShield is set. Event handlers change stadata and the list views directly and
 * set IsDirty. RetrieveData copies the list, combo and query state back into stadata before Save
 * writes it through IFileSystem. Closing the bar while dirty offers to save.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.IO;
using System.Text.RegularExpressions;
using System.Windows.Forms;

using DevComponents.DotNetBar;

using Cymevio.Business.Framework;
using Cymevio.Business.Table;
using Cymevio.Business.Table.Dialogs;
using Cymevio.Business.Table.Pivot;
using Cymevio.Common.Drawing;
using Cymevio.Common.Framework.Controls;
using Cymevio.Database.Objects;
using Cymevio.Database.Provider;
using Cymevio.Framework.Services;

namespace Cymevio.Business.Statistics
{
    public partial class StatisticsDesigner : BaseWorkControl
    {
        #region Fields

        /// <summary>
        /// File system service from the framework provider; Save writes both the document and its
        /// preview image through it.
        /// </summary>
        IFileSystem ifs;
        /// <summary>
        /// Set while Init loads controls from stadata, so that RetrieveData and UpdateView return
        /// at once instead of writing half-loaded control state back into the document.
        /// </summary>
        private bool InitShield;
        IProjectService ips;
        /// <summary>
        /// The document being edited. Every handler reads or changes this one shared instance; it
        /// is replaced in InitControl and again in Init.
        /// </summary>
        private StatisticsData stadata;

        private StatisticsViewer viewControl;
        private GroupBox gbDataField;
        private ButtonItem btnSave;
        private Panel panel1;
        private Bar bar1;
        private ButtonItem btnSave1;
        private SplitContainer splitContainer1;
        private DevComponents.DotNetBar.Controls.ComboBoxEx cbTables;
        private GroupBox groupBox1;
        private ButtonX bntRemCond;
        private ButtonX bntAddCond;
        private ButtonX btnEditCond;
        private ImageList imageList;
        private RadioButton rbTable;
        private RadioButton rbQuery;
        private DevComponents.DotNetBar.Controls.RichTextBoxEx rtfQuery;
        private ButtonX btnGetColumns;
        private DevComponents.DotNetBar.Controls.ListViewEx lvStaFields;
        private ColumnHeader columnHeader1;
        private DevComponents.DotNetBar.Controls.ListViewEx lvConditions;
        private ColumnHeader columnHeader5;
        private ButtonX btnAddSta;
        private ButtonX btnEditFooter;
        private ButtonX btnRemFooter;
        private DevComponents.DotNetBar.Controls.ListViewEx lvSource;
        private ColumnHeader columnHeader2;
        private PropertyGrid propertyGrid;

        #endregion Fields

        #region Constructors

        public StatisticsDesigner()
            : base()
        {
            InitializeComponent();
            // ModuleName is passed to ifs.Save as the module for both the .sta file and its
            // preview.
            ModuleName = "Statistics";
        }

        #endregion Constructors

        #region Methods

        /// <summary>
        /// The hint must be a StatisticsData, or the cast throws. The table combo is filled before
        /// Init runs, because Init selects stadata.SourceTable by value and can only match a name
        /// that is already in the item list.
        /// </summary>
        public override void InitControl(Form parent, ConnectionData cd, DockContainerItem docItem, Cymevio.Framework.Services.IFrameworkServiceProvider ifsp, object hint)
        {
            base.InitControl(parent, cd, docItem, ifsp, hint);
            stadata = (StatisticsData)hint;
            this.provider = this.provider;
            this.InitShield = true;
            this.Title = stadata.Name;

            ips = ifsp.GetService<IProjectService>();
            ifs = ifsp.GetService<IFileSystem>();

            foreach (DbObject table in mainService.GetDataSourceObjects(provider))
            {
                this.cbTables.Items.Add(table.Name);
            }

            DataTable dataSource = null;
            // The null table is passed on, but Init loads its lists only from the document.
            Init(dataSource, stadata);
            // The embedded viewer is initialised last, with the same arguments this control
            // received.
            viewControl.InitControl(parent, cd, docItem, ifsp, hint);
        }

        private void superGrid_GotFocus(object sender, EventArgs e)
        {
        }

        private void dataGrid_MouseClick(object sender, MouseEventArgs e)
        {
        }

        private void dataGrid_Click(object sender, EventArgs e)
        {
            // Clicking the viewer shows the whole document, not a single field, in the property
            // grid.
            this.propertyGrid.SelectedObject = stadata;
        }

        /// <summary>
        /// Loads the source settings, conditions and statistic fields from stsData into the
        /// controls. Items are appended without first clearing either list, so a second call adds
        /// them again. Setting the radio buttons here raises their CheckedChanged handlers, which
        /// also write to stadata.
        /// </summary>
        public void Init(DataTable source, StatisticsData stsData)
        {
            this.InitShield = true;
            stadata = stsData;

            this.cbTables.SelectedItem = stsData.SourceTable;
            this.rbTable.Checked = stsData.UseTableAsSource;
            this.rbQuery.Checked = !stsData.UseTableAsSource;

            this.rtfQuery.Text = stsData.SourceQuery;

            Enabler();

            // Each condition gets an image registered under its FieldName, and the list item uses
            // that key; the condition object itself goes in Tag so RetrieveData and the edit
            // dialogs can use it later.
            foreach (DataFieldCondition item in stsData.Conditions)
            {
                Image img = item.GetAsImage();
                AddImageList(item.FieldName, img);

                ListViewItem li = new ListViewItem(item.ToString());
                li.Tag = item;
                li.ImageKey = item.FieldName;

                lvConditions.Items.Add(li);
            }

            foreach (StaDataField item in stsData.StaItems)
            {
                ListViewItem li = new ListViewItem(item.FieldName);
                li.Tag = item;
                li.Name = item.FieldName;
                lvStaFields.Items.Add(li);
            }

            InitShield = false;
        }

        /// <summary>
        /// ImageList keys are unique. An existing key is removed and added again so that a changed
        /// condition shows its new image rather than the old one.
        /// </summary>
        private void AddImageList(string key, Image img)
        {
            if (!this.imageList.Images.ContainsKey(key))
            {
                this.imageList.Images.Add(key, img);
            }
            else
            {
                this.imageList.Images.RemoveByKey(key);
                this.imageList.Images.Add(key, img);
            }
        }

        /// <summary>
        /// The table argument is not used; the viewer rebinds from its own state.
        /// </summary>
        public void BindData(DataTable table)
        {
            viewControl.BindData();
        }

        /// <summary>
        /// Writes control state back into stadata. Conditions are rebuilt from the list view items
        /// in their current order, so removing a list item is enough to drop a condition from the
        /// saved document.
        /// </summary>
        private void RetrieveData()
        {
            if (InitShield)
            {
                return;
            }

            stadata.Conditions.Clear();

            foreach (ListViewItem item in this.lvConditions.Items)
            {
                stadata.Conditions.Add((DataFieldCondition)item.Tag);
            }

            if (this.cbTables.SelectedItem != null)
                stadata.SourceTable = this.cbTables.SelectedItem.ToString();

            if (this.rbQuery.Checked)
            {
                stadata.SourceQuery = this.rtfQuery.Text;
            }
            else
            {
                // In table mode the query is derived from the selection, e.g. selecting "Orders"
                // gives "select * from Orders".
                stadata.SourceQuery = "select * from " + this.cbTables.SelectedItem;
            }

        }

        /// <summary>
        /// Syncs the document from the controls, then asks the viewer to rebind; both steps are
        /// skipped while InitShield is set.
        /// </summary>
        public void UpdateView()
        {
            if (InitShield)
            {
                return;
            }
            RetrieveData();

            DataTable dataSource = null;
            BindData(dataSource);
        }

        private void PivotTableDesigner_Load(object sender, EventArgs e)
        {

        }

        private void btnSave_Click(object sender, EventArgs e)
        {
            Save();
        }

        /// <summary>
        /// Steps run in this order: sync from the controls, save the document, clear the dirty
        /// flag, then try to write a preview. Title takes the string that ifs.Save returns.
        /// </summary>
        public override bool Save()
        {
            RetrieveData();

            Title = ifs.Save<StatisticsData>(ModuleName, stadata.FilePath, "Statistics (*.sta)| *.sta", ".sta", stadata);

            base.IsDirty = false;

            // The preview is a PNG of this control saved next to the document as FilePath +
            // "_Preview.png". Any exception here is caught and ignored, so Save still returns
            // true.
            try
            {
                MemoryStream ms = ImageUtility.GetControlAsPreview(this);
                string path = stadata.FilePath + "_Preview.png";
                ifs.Save(this.ModuleName, path, "", ".png", ms);
            }
            catch (Exception)
            {
            }
            base.IsDirty = false;

            return true;
        }

        private void btnAddColumn_Click(object sender, EventArgs e)
        {
            // Adds a source column with the fixed name "Column1" and a default DataColumn.
            string result = "Column1";

            if (result == string.Empty) return;

            AddColumn(result, new DataColumn(result));
        }

        private void btnRemoveColumn_Click(object sender, EventArgs e)
        {
        }

        private void AddSourceItem(string sourceField)
        {
        }

        /// <summary>
        /// The list item's Tag holds a ColumnInfo copied from the column's name, type and
        /// expression, not the DataColumn itself.
        /// </summary>
        private bool AddColumn(string fieldName, DataColumn col)
        {
            ListViewItem column = new ListViewItem(col.ColumnName);

            ColumnInfo ci = new ColumnInfo();
            ci.ColumnName = col.ColumnName;
            ci.DataType = col.DataType;
            ci.Expression = col.Expression;
            
            column.Tag = ci;

            this.lvSource.Items.Add(column);
            
            return false;
        }


        private void btnRemoveDataField_Click(object sender, EventArgs e)
        {
        }

        private void AddDataFieldItem(DataField dataField)
        {
        }

        /// <summary>
        /// Sets the document to table mode and calls Enabler, which has an empty body.
        /// </summary>
        private void rbtnTable_CheckedChanged(object sender, EventArgs e)
        {
            stadata.UseTableAsSource = true;
            Enabler();
        }

        private void rbtnQuery_CheckedChanged(object sender, EventArgs e)
        {
            stadata.UseTableAsSource = false;
            Enabler();
        }

        private void Enabler()
        {
        }

        /// <summary>
        /// The schema is fetched again only when the selected name differs from the stored
        /// SourceTable, so choosing the same table again does no database work.
        /// </summary>
        private void cbTables_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (stadata.SourceTable != this.cbTables.SelectedItem.ToString())
            {
                stadata.SourceTable = this.cbTables.SelectedItem.ToString();

                DataTable dataSource = mainService.GetSchema(this.cbTables.SelectedItem.ToString(), provider);
                RetrieveColumns(dataSource);
            }
        }

        /// <summary>
        /// Replaces the source column list with the columns of table and marks the document dirty.
        /// The table's rows are not read.
        /// </summary>
        private void RetrieveColumns(DataTable table)
        {
            this.lvSource.Items.Clear();

            foreach (DataColumn col in table.Columns)
            {
                AddColumn(col.ColumnName, col);
            }

            if (this.cbTables.SelectedItem != null)
                stadata.SourceTable = this.cbTables.SelectedItem.ToString(); 

            base.IsDirty = true;
        }

        private void cbSetExcelHeader_Click(object sender, EventArgs e)
        {
        }

        private void lvSource_ItemDrag(object sender, ItemDragEventArgs e)
        {
            // Starts a move drag that carries the ListViewItem itself; the drop handlers below
            // test for that type.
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
        /// Removes the dropped item from whichever list view owns it, so dropping works as a
        /// delete.
        /// </summary>
        private void lvRows_DragDrop(object sender, DragEventArgs e)
        {
            if (e.Data.GetDataPresent(typeof(ListViewItem)))
            {
                ListViewItem collection = (ListViewItem)
                    e.Data.GetData(typeof(ListViewItem));

                collection.ListView.Items.Remove(collection);

                base.IsDirty = true;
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
                ListViewItem collection = (ListViewItem)
                    e.Data.GetData(typeof(ListViewItem));

                collection.ListView.Items.Remove(collection);

                base.IsDirty = true;
            }
        }

        private void lvDataField_DragDrop(object sender, DragEventArgs e)
        {
            if (e.Data.GetDataPresent(typeof(ListViewItem)))
            {
                base.IsDirty = true;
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
        /// The handler also runs when the selection is cleared, which is why an empty selection
        /// returns early.
        /// </summary>
        private void lvDataField_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (this.lvStaFields.SelectedItems.Count == 0) return;

            ListViewItem item = this.lvStaFields.SelectedItems[0];

            this.propertyGrid.SelectedObject = item.Tag;
        }

        /// <summary>
        /// The new condition is added to the document and the list before the dialog opens, so
        /// cancelling leaves a default condition in place. On OK the image is keyed by the
        /// condition's text, not its FieldName as in Init.
        /// </summary>
        private void bntAddCondition_Click(object sender, EventArgs e)
        {
            DataFieldCondition cond = new DataFieldCondition();
            stadata.Conditions.Add(cond);

            ListViewItem li = new ListViewItem(cond.ToString());
            li.Tag = cond;

            lvConditions.Items.Add(li);

            using (PropertyDialog pd = new PropertyDialog())
            {
                pd.Init(cond);
                if (pd.ShowDialog(this) == DialogResult.OK)
                {
                    string text = cond.ToString();

                    AddImageList(text, cond.GetAsImage());

                    li.Text = text;
                    li.ImageKey = text;
                    li.Text = cond.ToString();
                    base.IsDirty = true;
                }
            }

        }

        /// <summary>
        /// Removes only the list item; stadata.Conditions keeps the condition until RetrieveData
        /// rebuilds the list from the remaining items.
        /// </summary>
        private void bntRemoveCondition_Click(object sender, EventArgs e)
        {
            if (this.lvConditions.SelectedItems.Count == 0) return;

            ListViewItem li = this.lvConditions.SelectedItems[0];

            li.Remove();

            base.IsDirty = true;
        }

        private void btnEditCond_Click(object sender, EventArgs e)
        {
            EditProperties(this.lvConditions);
        }

        private void cbSubTotal_CheckedChanged(object sender, EventArgs e)
        {
        }


        private void btnEditColumn_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Shared by the condition and statistic field lists. Each item's Tag must be a BaseField
        /// or the cast throws. The dialog is given the tag object itself, and on OK the item's text
        /// and image are refreshed from its FieldName.
        /// </summary>
        private void EditProperties(DevComponents.DotNetBar.Controls.ListViewEx lv)
        {
            if (lv.SelectedItems.Count == 0) return;

            ListViewItem li = lv.SelectedItems[0];

            BaseField bf = (BaseField)li.Tag;

            using (PropertyDialog pd = new PropertyDialog())
            {
                pd.Init(li.Tag);
                if (pd.ShowDialog(this) == DialogResult.OK)
                {
                    li.Text = bf.FieldName;

                    AddImageList(li.Text, bf.GetAsImage());
                    base.IsDirty = true;
                }
            }
        }

        private void buttonX3_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// When the bar closes with unsaved changes, Yes saves; No closes without saving.
        /// </summary>
        private void bar1_Closing(object sender, BarClosingEventArgs e)
        {
            if (IsDirty)
            {
                DialogResult result = ShowQuestionDialog("Statistics data has been changed. Do you want to save it?");

                if (result == DialogResult.Yes)
                {
                    Save();
                }
            }
        }

        /// <summary>
        /// Yes/No question box with the application's product name as its caption.
        /// </summary>
        public DialogResult
            ShowQuestionDialog(string msg)
        {
            return MessageBoxEx.Show(this,
                msg,
                Application.ProductName,
                MessageBoxButtons.YesNo,
                MessageBoxIcon.Question
                );
        }

        /// <summary>
        /// Table mode: the combo is enabled and the query box and Retrieve button are disabled;
        /// rbQuery_CheckedChanged does the reverse. Each radio change raises both handlers, and
        /// each marks the document dirty.
        /// </summary>
        private void rbTable_CheckedChanged(object sender, EventArgs e)
        {
            this.stadata.UseTableAsSource = true;
            this.cbTables.Enabled = true;
            this.rtfQuery.Enabled = false;
            this.btnGetColumns.Enabled = false;
            base.IsDirty = true;
        }

        private void rbQuery_CheckedChanged(object sender, EventArgs e)
        {
            this.cbTables.Enabled = false;
            this.rtfQuery.Enabled = true;
            this.btnGetColumns.Enabled = true;
            this.stadata.UseTableAsSource = false;
            base.IsDirty = true;
        }

        /// <summary>
        /// Every edit copies the text straight into the document, so SourceQuery follows the box
        /// even before RetrieveData runs.
        /// </summary>
        private void rtfQuery_TextChanged(object sender, EventArgs e)
        {
            stadata.SourceQuery = this.rtfQuery.Text;
            base.IsDirty = true;
        }

        /// <summary>
        /// Loads only the query's column schema by adding a condition that no row can meet. If
        /// "where" occurs, every whole-word match is replaced: "select a from t where x=1" becomes
        /// "select a from t  where 1=2 and  x=1". Otherwise the filter goes before the first GROUP
        /// BY or ORDER BY, or is appended: "select a from t order by a" becomes "select a from t
        /// where 1=2 order by a". Query or database errors are shown in an error dialog.
        /// </summary>
        private void btnGetColumns_Click(object sender, EventArgs e)
        {
            try
            {
                string sql = this.rtfQuery.Text;
                if (Regex.IsMatch(sql, @"\bwhere\b", RegexOptions.IgnoreCase))
                {
                    sql = Regex.Replace(sql, @"\bwhere\b", " where 1=2 and ", RegexOptions.IgnoreCase);
                }
                else
                {
                    Match clause = Regex.Match(sql, @"\b(group|order)\s+by\b", RegexOptions.IgnoreCase);
                    sql = clause.Success ? sql.Insert(clause.Index, " where 1=2 ") : sql + " where 1=2";
                }

                DataTable schema = provider.ExecuteQuery(sql);
                this.RetrieveColumns(
                    schema
                    );
            }
            catch (Exception ex)
            {
                ims.ShowErrorDialog(ex);
            }
        }

        private void lvConditions_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (this.lvConditions.SelectedItems.Count == 0) return;

            ListViewItem item = this.lvConditions.SelectedItems[0];

            this.propertyGrid.SelectedObject = item.Tag;
        }

        /// <summary>
        /// Default names follow the current item count, e.g. with two statistic fields the new one
        /// is "Footer2". As with conditions, the field is added to the document and the list before
        /// the dialog opens, so cancelling keeps it.
        /// </summary>
        private void btnAddFooter_Click(object sender, EventArgs e)
        {
            StaDataField f = new StaDataField();
            f.FieldName = "Footer" + this.stadata.StaItems.Count.ToString();
            stadata.StaItems.Add(f);

            ListViewItem li = new ListViewItem(f.FieldName);
            li.Tag = f;
            this.lvStaFields.Items.Add(li);

            using (PropertyDialog dlg = new PropertyDialog())
            {
                dlg.Init(f);

                if (dlg.ShowDialog(this) == DialogResult.OK)
                {
                    li.Text = f.FieldName;
                    base.IsDirty = true;
                }
            }
        }

        /// <summary>
        /// Unlike condition removal, this removes the field from stadata.StaItems at once, since
        /// RetrieveData does not rebuild that list.
        /// </summary>
        private void btnRemFooter_Click(object sender, EventArgs e)
        {
            if (this.lvStaFields.SelectedItems.Count == 0) return;

            ListViewItem item = this.lvStaFields.SelectedItems[0];

            stadata.StaItems.Remove((StaDataField)item.Tag);

            item.Remove();
            base.IsDirty = true;
        }

        private void btnEditFooter_Click(object sender, EventArgs e)
        {
            EditProperties(this.lvStaFields);
        }

        #endregion Methods
    }
}
