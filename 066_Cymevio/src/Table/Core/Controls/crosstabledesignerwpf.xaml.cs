/*
 * Provides a WPF designer for a pivot (cross) table definition, where the user picks a source
 * table and moves its columns into row, column and data-field lists, adds conditions and chooses
 * an aggregate and totals. Each list item's Tag holds the model object (HeaderField, DataField or
 * DataFieldCondition), and RetrieveData copies the lists back into the PivotTableDefinition in
 * list order. UpdateView then rebinds and renders the embedded pivotTableControl as a live
 * preview. The InitShield flag blocks syncing and previews until BindData has run, so the expected
 * order is InitControl, then BindData, then user edits and Save.
 */
namespace Cymevio.Table.Core.Controls
{
	using System;
	using System.Linq;
	using System.Windows;
	using System.Windows.Forms;
	using System.Windows.Controls;
	using System.Data;

	using Cymevio.Business.Framework;
	using Cymevio.Common.Framework.Controls;
	using Cymevio.Database.Data;
	using Cymevio.Database.Data.Query;
	using Cymevio.Database.Provider;

	using Cymevio.Table.Core.Controls;
	using Cymevio.Table.Core.Data;
	using Cymevio.Table.Core.CrossTable;
	using Cymevio.Table.Core.Dialogs;

	using ListView = System.Windows.Controls.ListView;
	using ListViewItem = System.Windows.Controls.ListViewItem;

	public partial class CrossTableDesignerWpf : Cymevio.Base.Controls.Wpf.BaseWorkControlWpf
	{
		public delegate void CrossTableSavingObjectEventHandler(object sender, ItemSaveEventSource e);
		/// <summary>
		/// Raised by Save after the list contents have been copied into the definition, so handlers
		/// see the edited model.
		/// </summary>
		public event CrossTableSavingObjectEventHandler SavingCrossTable;

		/// <summary>
		/// Passed on to the embedded pivot control each time it is bound.
		/// </summary>
		private IProjectService _ips;
		/// <summary>
		/// Definition being edited; the Tags of the row, column, data-field and condition list
		/// items refer to its field objects.
		/// </summary>
		private PivotTableDefinition crossTable;
		/// <summary>
		/// Data set whose tables fill the table combo box and whose columns fill the source list.
		/// </summary>
		private DataSet ds;

		public CrossTableDesignerWpf()
		{
			this.InitializeComponent();
		}

		public override void InitControl(BaseModule module, ConnectionData cd, Form parent, IDockContainerItem docItem, Common.Framework.Services.IFrameworkServiceProvider ifsp, Cymevio.Business.Data.Base.ProjectItem pitem, object hint)
		{
			// The embedded preview control gets the same context as this control.
			base.InitBaseControl(parent, cd, docItem, ifsp, pitem, hint);
			this.pivotTableControl.InitBaseControl(parent, cd, docItem, ifsp, pitem, hint);

			// Holds off RetrieveData and UpdateView until InitDefinition clears the flag during
			// BindData.
			this.InitShield = true;
		}

		public void BindData(PivotTableDefinition pivotDef, DataSet ds)
		{
			if (ds != null)
			{
				foreach (DataTable table in ds.Tables)
				{
					this.cbTables.Items.Add(table.TableName);
					// The combo box selection is set inside the loop, so with several tables the
					// stored source table wins once its name has been added, and otherwise index 0
					// is selected.
					if (pivotDef.SourceTable != "")
						this.cbTables.SelectedItem = pivotDef.SourceTable;
					else
						this.cbTables.SelectedIndex = 0;
				}
			}
			// With no stored source table, the source list is filled from the first table,
			// matching the index-0 selection above.
			if (ds != null && pivotDef.SourceTable == "" && ds.Tables.Count > 0)
			{
				DataTable t = ds.Tables[0];
				this.RetrieveColumns(t);
			}
			this.InitDefinition(pivotDef);
			// The data set is stored only after InitDefinition, so RetrieveColumns above works
			// from the table passed to it and not from this field.
			this.ds = ds;

			// The data provider is set only when the data set is a DataSetEx.
			DataSetEx dx = ds as DataSetEx;
			if (dx != null)
				this.SetDataProvider(dx.Provider);

			this.pivotTableControl.BindData(pivotDef, ds, "", this._ips);
 		}

		private void InitDefinition(PivotTableDefinition crossTable)
		{
			// Keeps the selection and check-box changes below from syncing a half-built view back
			// into the model.
			this.InitShield = true;

			this.crossTable = crossTable;

			foreach (Aggregate a in Enum.GetValues(typeof(Aggregate)))
			{
				this.cbAggregates.Items.Add(a);
			}

			this.cbAggregates.SelectedItem = crossTable.Aggregate;
			this.cbTables.SelectedItem = crossTable.SourceTable;
			this.cbSubTotal.IsChecked = crossTable.SubTotal;
			this.cbTotal.IsChecked = crossTable.Total;

			// Each list item gets the model object as its Tag, so later edits in the property
			// dialog change the definition directly.
			foreach (HeaderField f in crossTable.Rows)
			{
				ListViewItem li = new ListViewItem();
				li.Tag = f;
				li.Content = f.FieldName;
				li.Name = ToElementName(f.FieldName);
				this.lvRows.Items.Add(li);
			}
			foreach (HeaderField f in crossTable.Columns)
			{
				// Null column entries are skipped and get no list item.
				if (f != null)
				{
					ListViewItem li = new ListViewItem();
					li.Content = f.FieldName;
					li.Tag = f;
					li.Name = ToElementName(f.FieldName);
					this.lvColumns.Items.Add(li);
				}
			}

			// Conditions are listed only when the definition has a named data field.
			if (crossTable.DataField.FieldName != string.Empty)
			{
                ListViewItem li = new ListViewItem();
                li.Content = crossTable.DataField.FieldName;
                li.Tag = crossTable.DataField;
                li.Name = ToElementName(crossTable.DataField.FieldName);
                this.lvDataField.Items.Add(li);

				foreach (DataFieldCondition d in crossTable.Conditions)
                {
                    d.GetAsImage();
                    ListViewItem fli = new ListViewItem();

                    fli.Content = d.ToString();
                    fli.Tag = d;
                    this.lvConditions.Items.Add(fli);
                }
			}
			// The style property grid edits the definition's Style object in place.
			this.tabpropertyGrid.SelectedObject = this.crossTable.Style;
			this.InitShield = false;
		}

		/// <summary>
		/// Turns a field name into something usable as an element Name: any non-letter, non-digit
		/// becomes '_' and a leading digit gets a '_' prefix, e.g. "1 Net-Sales" becomes
		/// "1_Net_Sales" and then "_1_Net_Sales". An empty name stays empty.
		/// </summary>
		private static string ToElementName(string fieldName)
		{
			string name = new string(fieldName.Select(c => char.IsLetterOrDigit(c) ? c : '_').ToArray());
			return name.Length > 0 && char.IsDigit(name[0]) ? "_" + name : name;
		}

		#region Drawing

		public void Render()
		{
			this.pivotTableControl.Render();
		}

		#endregion

		#region properties

		/// <summary>
		/// Rebuilds the definition's rows, columns and conditions from the list items in their
		/// current order. Only the first data-field item is used, and when that list is empty the
		/// existing DataField is left as it is.
		/// </summary>
		private void RetrieveData()
		{
			if (this.InitShield) return;
			this.crossTable.Rows.Clear();
			foreach (ListViewItem item in this.lvRows.Items)
			{
				this.crossTable.Rows.Add((HeaderField)item.Tag);
			}
			this.crossTable.Columns.Clear();
			foreach (ListViewItem item in this.lvColumns.Items)
			{
				this.crossTable.Columns.Add((HeaderField)item.Tag);
			}
			foreach (ListViewItem item in this.lvDataField.Items)
			{
				this.crossTable.DataField = (DataField)item.Tag;
				break;
			}

			this.crossTable.Conditions.Clear();
			foreach (ListViewItem item in this.lvConditions.Items)
			{
				this.crossTable.Conditions.Add((DataFieldCondition)item.Tag);
			}

			this.crossTable.Aggregate = Aggregate.Max;
			this.crossTable.Aggregate = (Aggregate)this.cbAggregates.SelectedItem;
			// The source table is kept unchanged when nothing is selected in the combo box.
			if (this.cbTables.SelectedItem != null)
				this.crossTable.SourceTable = this.cbTables.SelectedItem.ToString();
		}

		/// <summary>
		/// Copies the lists into the model, rebinds the preview with the updated definition and
		/// renders it. It does nothing while InitShield is set.
		/// </summary>
		public void UpdateView()
		{
			if (this.InitShield)
				return;

			this.RetrieveData();
			this.pivotTableControl.BindData(this.crossTable, this.ds, "", this._ips);
			this.pivotTableControl.Render();
		}

		private void btnSave_Click(object sender, System.Windows.RoutedEventArgs e)
		{
			this.Save();
		}

		private void btnRefresh_Click(object sender, System.Windows.RoutedEventArgs e)
		{
			this.UpdateView();
		}


		/// <summary>
		/// Copies the lists into the model, lets SavingCrossTable handlers persist it, clears the
		/// dirty flag and reports success.
		/// </summary>
		public override bool Save()
		{
			this.RetrieveData();
			if(this.SavingCrossTable != null)
				this.SavingCrossTable(this, ItemSaveEventSource.Save);

			this.IsDirty = false;
			return true;
		}

		#endregion

		#region columns

		private void btnAddRow_Click(object sender, System.Windows.RoutedEventArgs e)
		{
			System.Data.DataColumn col = this.GetSourceColumn();
			if (col == null) return;
			this.AddRow(col, col.ColumnName);
		}

		/// <summary>
		/// Creates a new HeaderField named after the source column and records its data type name,
		/// then refreshes the preview.
		/// </summary>
		private bool AddRow(System.Data.DataColumn col, string sourceField)
		{
			HeaderField curHeaderField = new HeaderField(sourceField);
			curHeaderField.FieldTypeName = col.DataType.Name;

			ListViewItem li = new ListViewItem();
			li.Tag = curHeaderField;
			li.Content = sourceField;
			this.lvRows.Items.Add(li);
			this.UpdateView();
			this.IsDirty = true;
			return false;
		}

		private void btnRemoveRow_Click(object sender, System.Windows.RoutedEventArgs e)
		{
			if (lvRows.SelectedItems.Count > 0)
			{
				// The removed row's name goes back to the source list without a Tag, so
				// GetSourceColumn later resolves it by name in the selected table.
				ListViewItem li = this.lvRows.SelectedItems[0] as ListViewItem;
				lvRows.Items.Remove(li);
				ListViewItem lx = new ListViewItem();
				lx.Content = li.Content.ToString();
				lvSource.Items.Add(lx);
				this.IsDirty = true;
			}
		}

		/// <summary>
		/// Moves rather than copies. The selected item leaves the source list, and its Tag, or the
		/// column of that name in the selected table, is returned. Gives null when nothing is selected.
		/// </summary>
		private System.Data.DataColumn GetSourceColumn()
		{
			if (this.lvSource.SelectedItems.Count > 0)
			{
				ListViewItem li = this.lvSource.SelectedItems[0] as ListViewItem;
				if (li == null) return null;
				System.Data.DataColumn col = li.Tag as System.Data.DataColumn;
				if (col == null && this.ds != null && this.cbTables.SelectedItem != null && this.ds.Tables.Contains(this.cbTables.SelectedItem.ToString()))
					col = this.ds.Tables[this.cbTables.SelectedItem.ToString()].Columns[li.Content.ToString()];
				if (col == null) return null;
				this.lvSource.Items.Remove(li);
				return col;
			}
			return null;
		}

		private void btnAddColumn_Click(object sender, System.Windows.RoutedEventArgs e)
		{
			System.Data.DataColumn col = this.GetSourceColumn();
			if (col == null) return;
			this.AddColumn(col, col.ColumnName);
		}

		private bool AddColumn(System.Data.DataColumn col, string sourceField)
		{
			HeaderField curHeaderField = new HeaderField(sourceField);
			curHeaderField.FieldTypeName = col.DataType.Name;

			ListViewItem li = new ListViewItem();
            li.Tag = curHeaderField;
            li.Content = sourceField;
			this.lvColumns.Items.Add(li);
			this.UpdateView();
			this.IsDirty = true;
			return true;
		}

		private void btnRemoveColumn_Click(object sender, System.Windows.RoutedEventArgs e)
		{
			if (lvColumns.SelectedItems.Count > 0)
			{
				ListViewItem li = this.lvColumns.SelectedItems[0] as ListViewItem;
				lvColumns.Items.Remove(li);
				// Returns the removed column's name to the source list so it can be placed again.
				this.AddSourceItem(li.Content.ToString());
				this.UpdateView();
				this.IsDirty = true;
			}
		}

		/// <summary>
		/// Source items added here carry only a name and no DataColumn Tag.
		/// </summary>
		private void AddSourceItem(string sourceField)
		{
			ListViewItem li = new ListViewItem();
			li.Content = sourceField;
			this.lvSource.Items.Add(li);
		}

		#endregion

		#region data field

		private void btnAddDataField_Click(object sender, System.Windows.RoutedEventArgs e)
		{
			System.Data.DataColumn col = this.GetSourceColumn();
			if (col == null) return;
			this.AddDateField(col, col.ColumnName);
		}

		/// <summary>
		/// Only one data field is kept. When one is already present, its name goes back to the
		/// source list and its existing DataField object is reused with the new name, so its edited
		/// settings survive. For example, with "Amount" as data field, adding "Qty" puts "Amount"
		/// back in the source list and renames the item to "Qty". The new DataField and item made
		/// below are then left unused.
		/// </summary>
		private bool AddDateField(System.Data.DataColumn col, string sourceField)
		{
			if (lvDataField.Items.Count > 0)
			{
				ListViewItem xli = lvDataField.Items[0] as ListViewItem;
				this.AddSourceItem(xli.Content.ToString());
			}

			DataField dataFieldDefinition = new DataField();
			dataFieldDefinition.FieldTypeName = col.DataType.Name;

			ListViewItem li = new ListViewItem();
			li.Tag = dataFieldDefinition;

			if (lvDataField.Items.Count == 0)
			{
				lvDataField.Items.Add(li);
			}
			else
			{
				li = lvDataField.Items[0] as ListViewItem;
				dataFieldDefinition = (DataField)li.Tag;
			}

			dataFieldDefinition.FieldName = sourceField;
			li.Content = sourceField;
			this.UpdateView();
			this.IsDirty = true;
			return false;
		}

		private void btnEditDataField_Click(object sender, System.Windows.RoutedEventArgs e)
		{
			this.EditProperties(this.lvDataField);
		}

		private void btnRemoveDataField_Click(object sender, System.Windows.RoutedEventArgs e)
		{
			if (lvDataField.SelectedItems.Count > 0)
			{
				ListViewItem li = this.lvDataField.SelectedItems[0] as ListViewItem;
				lvDataField.Items.Remove(li);
				ListViewItem lx = new ListViewItem();
				lx.Content = li.Content;
				this.lvSource.Items.Add(lx);
				this.UpdateView();
				this.IsDirty = true;
			}
		}

		/// <summary>
		/// Adds the data field only when the list is empty.
		/// </summary>
		private void AddDataFieldItem(DataField dataField)
		{
			if (this.lvDataField.Items.Count == 0)
			{
				ListViewItem li = new ListViewItem();
				li.Content = dataField.FieldName;
				li.Tag = dataField;
				this.lvDataField.Items.Add(li);
			}
		}

		#endregion

		private void cbTables_SelectedIndexChanged(object sender, System.Windows.RoutedEventArgs e)
		{
			// Returns until InitDefinition has assigned crossTable, so selection changes made in
			// BindData's table loop do nothing on a first bind.
			if (this.crossTable == null || this.cbTables.SelectedItem == null) return;
			// Reselecting the current source table leaves the source list as it is.
			if (this.crossTable.SourceTable != this.cbTables.SelectedItem.ToString())
			{
				this.crossTable.SourceTable = this.cbTables.SelectedItem.ToString();
				System.Data.DataTable t = this.ds.Tables[cbTables.SelectedItem.ToString()];
				this.RetrieveColumns(t);
			}
		}

		/// <summary>
		/// Refills the source list with the table's columns, leaving out any whose name already
		/// appears in the row, column or data-field list. Conditions are not checked. Each item
		/// keeps its DataColumn as Tag.
		/// </summary>
		private void RetrieveColumns(DataTable table)
		{
			this.lvSource.Items.Clear();
			foreach (DataColumn col in table.Columns)
			{
				bool isAdded = false;
				foreach(ListViewItem liv in this.lvRows.Items)
					if (liv.Content.ToString() == col.ColumnName)
						isAdded = true;
				foreach(ListViewItem liv in this.lvColumns.Items)
					if (liv.Content.ToString() == col.ColumnName)
						isAdded = true;
				foreach(ListViewItem liv in this.lvDataField.Items)
					if (liv.Content.ToString() == col.ColumnName)
						isAdded = true;
                if (!isAdded)
                {
                    ListViewItem li = new ListViewItem();
                    li.Content = col.ColumnName;
                    li.Tag = col;
                    this.lvSource.Items.Add(li);
                }
			}
			this.IsDirty = true;
		}

		private void cbSetExcelHeader_Click(object sender, RoutedEventArgs e)
		{
		}

		private void bntAddCondition_Click(object sender, System.Windows.RoutedEventArgs e)
		{
			// The condition goes into the model at once and shows its default text. If the dialog
			// is cancelled it stays in place with its defaults.
			DataFieldCondition dfc = new DataFieldCondition();
			crossTable.Conditions.Add(dfc);

			ListViewItem li = new ListViewItem();
			li.Content = dfc.ToString();
			li.Tag = dfc;
			this.lvConditions.Items.Add(li);
			this.IsDirty = true;
			using (PropertyDialog diag = new PropertyDialog())
			{

				diag.Init(dfc);
				if(diag.ShowDialog() == DialogResult.OK)
				{
					// The dialog edits dfc in place, so only the label needs refreshing.
					li.Content = dfc.ToString();
				}
			}
		}

		private void bntRemoveCondition_Click(object sender, System.Windows.RoutedEventArgs e)
		{
			this.RemoveItem(this.lvConditions);
		}

		private void btnEditCondition_Click(object sender, System.Windows.RoutedEventArgs e)
		{
			this.EditProperties(this.lvConditions);
		}

		private void cbSubTotal_CheckedChanged(object sender, System.Windows.RoutedEventArgs e)
		{
			this.crossTable.SubTotal = (bool)this.cbSubTotal.IsChecked;
			this.UpdateView();
		}

		private void cbTotal_CheckedChanged(object sender, System.Windows.RoutedEventArgs e)
		{
			this.crossTable.Total = (bool)this.cbTotal.IsChecked;
			this.UpdateView();
		}

		private void btnEditRow_Click(object sender, System.Windows.RoutedEventArgs e)
		{
			this.EditProperties(this.lvRows);
		}

		private void btnEditColumn_Click(object sender, System.Windows.RoutedEventArgs e)
		{
			this.EditProperties(this.lvColumns);
		}

		/// <summary>
		/// Opens the property dialog on the selected item's Tag, which must be a BaseField. After
		/// OK the label becomes the field name, or the condition text for a DataFieldCondition, and
		/// falls back to ToString when that is empty.
		/// </summary>
		private void EditProperties(ListView lv)
		{
			if (lv.SelectedItems.Count == 0)
				return;
			ListViewItem li = lv.SelectedItems[0] as ListViewItem;
			Cymevio.Table.Core.Data.BaseField dfc = (Cymevio.Table.Core.Data.BaseField)li.Tag;
            DataFieldCondition orgCond = dfc as DataFieldCondition;

			using (PropertyDialog diag = new PropertyDialog())
			{

				diag.Init(li.Tag);
				if (diag.ShowDialog() == DialogResult.OK)
				{
					string newName = dfc.FieldName;
					if (orgCond != null)
						newName = orgCond.ToString();
					if (newName == "")
						newName = dfc.ToString();
					li.Content = newName;
                    this.IsDirty = true;
                }
			}
		}

		public System.Windows.Forms.DialogResult ShowQuestionDialog(string msg)
		{
			return System.Windows.Forms.MessageBox.Show(msg, "Question", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
		}

		private void btnGetColumns_Click(object sender, RoutedEventArgs e)
		{
			try
			{
				// Forces the source list to reload even when the selected table has not changed.
				// Errors, such as a missing data set or table, are shown in the error dialog
				// instead of being thrown.
				if (this.cbTables.SelectedItem != null)
				{
					this.crossTable.SourceTable = this.cbTables.SelectedItem.ToString();
					System.Data.DataTable t = this.ds.Tables[this.crossTable.SourceTable];
					this.RetrieveColumns(t);
				}
			}
			catch (Exception x)
			{
				this.ims.ShowErrorDialog(x);
			}
		}

		private void lvConditions_SelectionChanged(object sender, SelectionChangedEventArgs e)
		{
			this.SelectionChanged(this.lvConditions);
		}

		private void bntEditCondition_Click(object sender, RoutedEventArgs e)
		{
			this.EditProperties(this.lvConditions);
		}

		private void cbAggregates_SelectionChanged(object sender, SelectionChangedEventArgs e)
		{
			this.UpdateView();
		}


		/// <summary>
		/// Removes the first selected item, then selects the last remaining item so the property
		/// grid keeps showing something, and refreshes the preview.
		/// </summary>
		private void RemoveItem(ListView liv)
		{
			if (liv.SelectedItems.Count == 0)
				return;
			ListViewItem li = liv.SelectedItems[0] as ListViewItem;
			liv.Items.Remove(li);
			if (liv.Items.Count > 0)
				liv.SelectedIndex = liv.Items.Count - 1;
			this.UpdateView();
			this.IsDirty = true;
		}

		/// <summary>
		/// Shows the first selected item's model object in the property grid, or clears the grid
		/// when nothing is selected.
		/// </summary>
		private void SelectionChanged(ListView liv)
		{
			if (liv.SelectedItems.Count == 0)
			{
				this.propertyGrid.SelectedObject = null;
				return;
			}
			ListViewItem li = liv.SelectedItems[0] as ListViewItem;
			this.propertyGrid.SelectedObject = li.Tag;

		}

		private void lvColumns_SelectionChanged(object sender, SelectionChangedEventArgs e)
		{
			this.SelectionChanged(this.lvColumns);
		}

		private void lvDataField_SelectionChanged(object sender, SelectionChangedEventArgs e)
		{
			this.SelectionChanged(this.lvDataField);
		}

		private void lvRows_SelectionChanged(object sender, SelectionChangedEventArgs e)
		{
			this.SelectionChanged(this.lvRows);
		}

		/// <summary>
		/// Swaps the row and column lists. Items are copied to arrays and both lists are cleared
		/// before re-adding, because a WPF element cannot be added to a second items collection
		/// while it still belongs to the first. The Tags move with their items, so each HeaderField
		/// keeps its settings.
		/// </summary>
		private void btnRotateColsAndRows_Click(object sender, RoutedEventArgs e)
		{
			ListViewItem[] rows = this.lvRows.Items.OfType<ListViewItem>().ToArray();
			ListViewItem[] cols = this.lvColumns.Items.OfType<ListViewItem>().ToArray();

			this.lvRows.Items.Clear();
			this.lvColumns.Items.Clear();

			foreach (ListViewItem col in rows)
			{
				this.lvColumns.Items.Add(col);
			}

			foreach (ListViewItem row in  cols)
			{
				this.lvRows.Items.Add(row);
			}

			this.UpdateView();
		}
	}
}
