/*
 * Shows a query result in a grid with a paging toolbar and a context menu, and hands most actions
 * on to other methods such as First, Next, CopyData and SearchData. Init must run before any data
 * or toolbar action. It stores the application, provider and message and report services, disables
 * the paging controls when paging is off, and fills the table combo from the supplied items.
 * PopulateData then sets the page window (Start, End and Diff from SqlPagingCount), selects the
 * matching combo entry and passes the table to InternalPopulateData, which binds it and sets the
 * button states. The paging buttons and PageData reload through that window, and visualizer
 * dialogs are created on demand, then reused and refreshed on grid mouse-ups.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using System.Diagnostics;

using DevComponents.DotNetBar;
using DevComponents.Editors;

using Cymevio.Database.Logic.Win.Visualizer;
using Cymevio.Common.Office;
using Cymevio.Common.Office.Excel;
using Cymevio.Database.Main.Dialogs;
using Cymevio.Common.Report;
using Cymevio.Framework.Services;
using Cymevio.Common.Framework.Services;
using Cymevio.Database.Provider;
using Cymevio.Language.Framework;
using Cymevio.Database.Provider.Data;
using Cymevio.Database.Main.DataView;
using Cymevio.Database.Provider.Stats;

namespace Cymevio.Database.Shared.Win.DataView
{
	/// <summary>
	/// DataView for Sql Commands
	/// </summary>
	public class DefaultDataView: BaseDataView
	{
		#region Members

		/// <summary>
		/// When false, Init disables the navigation controls and PopulateData shows the returned
		/// row count instead of the page size as the end value. The paging branches in
		/// PopulateData, InternalPopulateData and PageData all check this flag.
		/// </summary>
		private bool supportsPaging = false;

		/// <summary>
		/// The dock container item used to display the Dataview
		/// </summary>
		private DockContainerItem conItem = null;

        /// <summary>
        /// The standard data view events
        /// </summary>
        public IDataViewEvents dataViewEvents;

		/// <summary>
		/// The text visualizer dialog used to show the texts
		/// </summary>
		private TextVisualizerDialog textVis = null;

		/// <summary>
		/// The Image visualizer dialog used to show the images
		/// </summary>
		private ImageVisualizerDialog imgVis = null;
		#endregion
        /// <summary>
        /// Designer container that owns the context menu cms, so Dispose(bool) releases the menu
        /// along with the control.
        /// </summary>
        private IContainer components;
        private ContextMenuStrip cms;
        private ToolStripMenuItem copyAllToolStripMenuItem;
        private ToolStripMenuItem visualizeToolStripMenuItem;
        private ToolStripMenuItem textVisualizerToolStripMenuItem;
        private ToolStripMenuItem imageVisualizerToolStripMenuItem;
        private ToolStripSeparator toolStripSeparator2;
        /// <summary>
        /// Public so other code can reach the grid. Every copy, select, visualize, save and delete
        /// action here reads from or acts on it, and InitializeComponent wires its MouseUp,
        /// CellEnter and DataError events.
        /// </summary>
        public Shared.Win.Controls.DataGridViewEx dataGridView;
        private ToolStripMenuItem searchToolStripMenuItem;
        private ToolStripMenuItem googleToolStripMenuItem;
        private ToolStripMenuItem editDataToolStripMenuItem;
        private ToolStripMenuItem saveToolStripMenuItem;
        private ToolStripMenuItem saveToFileToolStripMenuItem;
        private ToolStripMenuItem saveAsImageToolStripMenuItem;
        private ToolStripSeparator toolStripSeparator5;
        private ToolStripMenuItem refreshToolStripMenuItem;
        private ToolStripMenuItem selectToolStripMenuItem;
        private ToolStripSeparator toolStripSeparator4;
        private ToolStripSeparator toolStripSeparator6;
        private ToolStripSeparator toolStripSeparator8;
        private ToolStripMenuItem coToolStripMenuItem;
        private ToolStripMenuItem selectFullColumnToolStripMenuItem;
        private ToolStripMenuItem selectFullRowToolStripMenuItem;
        private ToolStripSeparator toolStripSeparator10;
        private ToolStripMenuItem deleteSelectedDataToolStripMenuItem;
        private Bar bar1;
        private ButtonItem btnBack;
        private LabelItem tbStart;
        private LabelItem tbEnd;
        private ButtonItem btnNext;
        private ButtonItem btnRefresh2;
        private ButtonItem tsbGoData;
        private ButtonItem btnEditData;
        private ButtonItem buttonItem5;
        private ButtonItem buttonItem6;
        private ButtonItem buttonItem7;
        private ButtonItem buttonItem8;
        private ComboBoxItem cboxTables;
        private LabelItem lbRows;
        private ToolStripMenuItem copyColumnNameToolStripMenuItem;
        private TextBoxItem tbSearch;
        private ButtonItem btnFirst;
        private ButtonItem btnLast;
        private ToolStripMenuItem hakiaSemanticToolStripMenuItem;
        private ButtonItem btnDelete;
        private ButtonItem btnAddDataRow;

        /// <summary>
        /// Reset to dataEdit each time InternalPopulateData runs.
        /// </summary>
        private bool canEditData = true;

        /// <summary>
        /// Builds only the controls. Init must be called afterwards, because the data and toolbar
        /// actions dereference iapp, provider and ims.
        /// </summary>
        public DefaultDataView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// InitializeComponent has to come first, because Init sets Enabled on toolbar items and
        /// adds entries to cboxTables, and those objects only exist after it runs.
        /// </summary>
        public DefaultDataView(IApplicationService iapp,
            DatabaseProvider provider,
            DockContainerItem conItem,
            IFrameworkServiceProvider ifsp,
            bool supportsPaging,
            int sqlPagingCount,
            DbBaseData currentData,
            List<DbBaseData> items)
        {
            InitializeComponent();
            this.Init(iapp, provider, conItem, ifsp, supportsPaging, sqlPagingCount, currentData, items);
        }

        /// <summary>
        /// Diff starts equal to sqlPagingCount, and later becomes the page size used for End. Both
        /// provider and ifsp are dereferenced, so neither may be null, and ifsp must supply the
        /// message service that every error path uses.
        /// </summary>
        public void Init(IApplicationService iapp, DatabaseProvider provider, DockContainerItem conItem, IFrameworkServiceProvider ifsp, bool supportsPaging, int sqlPagingCount, DbBaseData currentData, List<DbBaseData> items)
        {
            this.iapp = iapp;
            this.provider = provider;
            this.supportsPaging = supportsPaging;
            this.conItem = conItem;
            this.CurrentData = currentData;
            this.DbDataItems = items;
            this.ims = ifsp.GetService<IMessageService>();
            this.reportService = ifsp.GetService<IReportService>();
            this.SqlPagingCount = sqlPagingCount;
            this.Dock = DockStyle.Fill;
            this.Diff = this.SqlPagingCount;
            // Each control is set to supportsPaging, which is false inside this branch, so this
            // disables all of them. When paging is on they keep the state the designer gave them.
            if (!supportsPaging)
            {
                this.btnBack.Enabled = this.supportsPaging;
                this.btnFirst.Enabled = this.supportsPaging;
                this.btnNext.Enabled = this.supportsPaging;
                this.tbEnd.Enabled = this.supportsPaging;
                this.tbStart.Enabled = this.supportsPaging;
                this.tsbGoData.Enabled = this.supportsPaging;
                this.btnLast.Enabled = this.supportsPaging;
            }

            // Each item becomes a combo entry that shows its Name and keeps the item itself in
            // Tag. cboxTables_SelectedIndexChanged reads that Tag back to switch CurrentData. A
            // null list leaves the combo empty.
            if (items != null)
            {
                foreach (DbBaseData d in items)
                {
                    ComboItem ci = new ComboItem(d.Name);
                    ci.Tag = d;
                    this.cboxTables.Items.Add(ci);
                }
            }

            // Only MongoDB providers get both delete controls enabled here. InternalPopulateData
            // disables them again whenever the view is filtered.
            if (provider.ProviderType == ProviderType.MongoDB)
            {
                deleteSelectedDataToolStripMenuItem.Enabled = true;
                btnDelete.Enabled = true;
            }
        }

        /// <summary>
        /// Unbinds the grid first, then the base and the provider release their resources, the
        /// provider doing so for this view's DataAdapterId. Any exception is caught and ignored,
        /// and a failure in an earlier step skips the steps after it.
        /// </summary>
        public override void DisposeResources()
        {
            try
            {
                this.dataGridView.DataSource = null;
                base.DisposeResources();
                provider.DisposeResources(this.DataAdapterId);
            }
            catch (Exception)
            {
            }
        }

		/// <summary>
		/// Populates new data form the provider
		/// </summary>
        /// <param name="data">The data.</param>
        /// <param name="sqlCmd">The SQL command.</param>
        /// <param name="dataEdit">Indicates if data can be edited or not</param>
		public virtual void PopulateData(DataTable data, string sqlCmd, bool dataEdit, int start, int pagingCount)
		{
            InitData(provider, data);

			// Resets the window to one page. With SqlPagingCount 100 and start 101, Start becomes
			// 101 and End becomes 100, so End holds the page size rather than the last row number.
			this.Diff = this.SqlPagingCount;
			this.Start = start;
			this.End = this.Diff;
            this.currentTable = data.TableName;
			this.sqlCommand = sqlCmd;

            // With paging, tbEnd shows the page size. Without paging it shows the rows actually
            // returned, for example 37 for a 37-row result.
            if (supportsPaging)
            {
                this.tbEnd.Text = this.Diff.ToString();
                this.tbStart.Text = this.Start.ToString();
            }
            else
            {
                this.tbEnd.Text = data.Rows.Count.ToString();
                this.tbStart.Text = this.Start.ToString();
            }

			this.dataEdit = dataEdit;
			this.currentTable = data.TableName;

            // Back and First only apply past the first page, so start 1 disables them. Without
            // paging, neither branch runs and they stay as Init left them.
            if (supportsPaging && start == 1)
            {
                this.btnBack.Enabled = false;
                this.btnFirst.Enabled = false;
            }
            else if (supportsPaging)
            {
                this.btnBack.Enabled = true;
                this.btnFirst.Enabled = true;
            }

            // Selects the combo entry whose text matches the table name ignoring case, so "Orders"
            // matches "ORDERS". The resulting SelectedIndexChanged returns early because
            // currentTable already holds this name. If nothing matches, the selection is left
            // unchanged.
            int i = 0;
            foreach(ComboItem ci in this.cboxTables.Items)
            {
                if (ci.Text.Equals(data.TableName, StringComparison.OrdinalIgnoreCase))
                {
                    this.cboxTables.SelectedIndex = i;
                    break;
                }
                i++;
            }

			// Binding comes last so that Start, Diff, dataEdit and currentTable are all set before
			// InternalPopulateData reads them.
			this.InternalPopulateData(data);
		}

		/// <summary>
		/// Binds the table and derives the toolbar state from the current fields. dataTable and
		/// dataTableCopy both get a reference to the same table. Export, report and SetFilteredData
		/// read dataTableCopy.
		/// </summary>
		protected override void InternalPopulateData(DataTable data)
		{
            this.canEditData = this.dataEdit;
			this.btnEditData.Enabled = this.dataEdit;
			this.editDataToolStripMenuItem.Enabled = this.dataEdit;
			this.dataTableCopy = data;
			this.dataTable = data;
            this.dataGridView.RowIndex = this.Start;
            this.dataGridView.DataSource = data;
            this.lbRows.Text = string.Format(rowsCountStr, data.Rows.Count);
            // The dock tab title is built by the application service from currentTable, so conItem
            // must be set before data is shown.
            this.conItem.Text = iapp.FormatDataViewTitle(this.currentTable);
			// A short page means no more rows. With Diff 100 and 37 rows returned, Next and Last
			// are disabled. A full 100-row page enables them, even when no further rows exist.
			if (supportsPaging && data.Rows.Count < this.Diff)
			{
				this.btnNext.Enabled = false;
                this.btnLast.Enabled = false;
			}
            else if (supportsPaging)
			{
				this.btnNext.Enabled = true;
                this.btnLast.Enabled = true;
			}

            // A filtered view disables edit and delete regardless of dataEdit or provider,
            // overriding the MongoDB enabling done in Init.
            if (this.isFiltered)
            {
                this.btnEditData.Enabled = false;
                deleteSelectedDataToolStripMenuItem.Enabled = false;
                btnDelete.Enabled = false;
            }
        }

        /// <summary>
        /// Rebinds the grid to dataTableCopy and recounts rows from it. Paging state and buttons
        /// are left as they are.
        /// </summary>
        public override void SetFilteredData()
        {
            this.dataGridView.DataSource = this.dataTableCopy;
            this.lbRows.Text = string.Format(rowsCountStr, dataTableCopy.Rows.Count);
        }

		#region Methods

		#region Back
		/// <summary>
		/// Gets the previous data views.
		/// </summary>
		protected void btnBack_Click(object sender, EventArgs e)
		{
            // Moving back leaves at least one later page, so Next and Last are re-enabled after
            // Back returns.
            this.Back();
            this.btnLast.Enabled = true;
            this.btnNext.Enabled = true;
		}
		#endregion Back

		#region Next
		/// <summary>
		/// Gets the next data views.
        /// </summary>
        protected void btnNext_Click(object sender, EventArgs e)
		{
            this.Next();
		}
		#endregion Next

		#region First
		/// <summary>
		/// Gets the first data views
		/// </summary>
        private void btnFirst_Click(object sender, EventArgs e)
		{
            // After jumping to the first page, later pages exist again, so Next and Last are
            // re-enabled.
            this.First();
			this.btnLast.Enabled = true;
			this.btnNext.Enabled = true;
        }
		#endregion First

		#region Last
		/// <summary>
		/// Gets the last data views.
        /// </summary>
        private void btnLast_Click(object sender, EventArgs e)
		{
            // No page follows the last one, so Next and Last are disabled after Last returns.
            this.Last();
			this.btnLast.Enabled=false;
			this.btnNext.Enabled = false;
        }
		#endregion Last

        /// <summary>
        /// Shared by the toolbar Refresh button and the F5 context-menu entry, and reloads the
        /// current window.
        /// </summary>
        protected void btnRefresh_Click(object sender, EventArgs e)
        {
            this.PageData();
        }

		#region PageData
		/// <summary>
		/// Pages data based on SqlPagingCount
        /// </summary>
        public override void PageData()
        {
            // The wait cursor goes back to default only if SelectAndPopulateData returns normally,
            // because nothing in this method catches exceptions.
            Cursor.Current = Cursors.WaitCursor;
            this.tbStart.Text = Start.ToString();
            this.tbEnd.Text = End.ToString();

            // Start at or below 1 is clamped to the first page. For example, Start 0 becomes 1,
            // End becomes Diff (say 100), and both labels are rewritten with these values.
            if (this.Start <= 1)
            {
                this.btnBack.Enabled = false;
                this.btnFirst.Enabled = false;
                this.Start = 1;
                this.End = this.Diff;
                this.tbStart.Text = Start.ToString();
                this.tbEnd.Text = End.ToString();
            }
            else
            {
                this.btnBack.Enabled = true;
                this.btnFirst.Enabled = true;
            }

            // Without paging, Back and First are disabled here, but the next check enables them
            // again whenever Start is above 1, so their final state depends on Start.
            if (!supportsPaging)
            {
                this.btnBack.Enabled = false;
                this.btnFirst.Enabled = false;
            }

            if (this.Start > 1)
            {
                this.btnBack.Enabled = true;
                this.btnFirst.Enabled = true;
            }

            // Reloads using the Start and End settled above.
            this.SelectAndPopulateData();
            Cursor.Current = Cursors.Default;
        }
		#endregion PageData
		#endregion Methods

		#region Events

		#region Export
		/// <summary>
		/// Used to export the data
		/// </summary>
		private void btnExport_Click(object sender, EventArgs e)
		{
			// When CheckFreeVersion returns true, nothing is exported. Otherwise the whole
			// dataTableCopy, not just the selected cells, goes to the export dialog under its
			// table name.
			if (iapp.CheckFreeVersion())
			{
				return;
			}

            DataExportDialog.Show(provider, this.dataTableCopy, this.dataTableCopy.TableName, this.ims);
		}
		#endregion Export

		#region Report
		/// <summary>
		/// Used to exprot data to report
		/// </summary>
		private void btnReport_Click(object sender, EventArgs e)
		{
			if (iapp.CheckFreeVersion())
			{
				return;
			}

            // Uses dataTableCopy, the table last bound by InternalPopulateData, just as the export
            // does.
            this.ReportData(this.dataTableCopy, reportService);
        }

        /// <summary>
        /// Bound to Ctrl+C in the context menu, and does the same as btnCopy_Click, copying through
        /// CopyData on the grid.
        /// </summary>
        private void copyAllToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.CopyData(dataGridView);
        }
		#endregion Report

		#region Visualize

        /// <summary>
        /// Visualizes an image with ImageView Dialog
        /// </summary>
        private void imageVisualizerToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.VisualizeImage();
        }

        /// <summary>
        /// Visualizes the text with TextView Dialog
        /// </summary>
        private void textVisualizerToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.VisualizeText();
        }

		/// <summary>
		/// Shows the text visualizer
		/// </summary>
		private void VisualizeText()
		{
			// Creates the dialog and shows it modeless, owned by this control, only when none
			// exists or the previous one was closed and disposed. An open dialog is reused and
			// just receives the current selection. Failures go to the error dialog.
			try
			{
				if (this.textVis == null || this.textVis.IsDisposed)
				{
					this.textVis = new TextVisualizerDialog(ims);
					this.textVis.Show(this);
				}

				if (this.textVis != null)
				{
					this.textVis.VisualizeData(this.GetSelectedList());
				}
			}
			catch (Exception ex)
			{
				this.ims.ShowErrorDialog(ex);
			}
        }

		/// <summary>
		/// Shows the Image visualizer
		/// </summary>
		private void VisualizeImage()
		{
			// Follows the same create-once-and-reuse pattern as VisualizeText. On failure it shows
			// only the exception message after a fixed prefix.
			try
			{
				if (this.imgVis == null || this.imgVis.IsDisposed)
				{
					this.imgVis= new ImageVisualizerDialog(ims);
					this.imgVis.Show(this);
				}

				if (this.imgVis != null)
				{
					this.imgVis.VisualizeData(this.GetSelectedList());
				}
			}
				catch (Exception ex)
			{
                this.ims.ShowErrorDialog("Could not visualize the image:" + ex.Message);
			}
		}

		#endregion Visualize

		#region EditData

        /// <summary>
        /// Opens or Closes the DataEditor
        /// </summary>
        private void btnAddDataRow_Click(object sender, EventArgs e)
        {
            // Calls the same DataViewHelper.EditData as the Edit action, but without the
            // free-version check and without reloading through PageData afterwards.
            DataViewHelper.EditData(this.iapp,
                this,
                this.provider,
                dataGridView,
                dataTable,
                this.ims,
                this.DataAdapterId);
        }

        /// <summary>
        /// Opens or Closes the DataEditor
        /// </summary>
		private void btnEditData_Click(object sender, EventArgs e)
		{
            // Delegates to the menu handler so that the toolbar button and Ctrl+E share the
            // free-version check and the reload.
            this.editDataToolStripMenuItem_Click(sender, e);
        }
		#endregion EditData

		#region Copy
		/// <summary>
		/// Copies te cell's value to the clipboard
		/// </summary>
		private void btnCopy_Click(object sender, EventArgs e)
		{
			this.CopyData(dataGridView);
		}
		#endregion Copy

		#region Deselect
		/// <summary>
		/// Cleared all selections made the the user
		/// </summary>
		private void btnDeselect_Click(object sender, EventArgs e)
		{
			this.DeselectAll();
		}
		#endregion Deselect

		#region Select
		/// <summary>
		/// Selects all data rows
		/// </summary>
		private void btnSelect_Click(object sender, EventArgs e)
		{
			this.SelectAll();
		}
		#endregion Select

		#region GetSelectedList
		/// <summary>
		/// Gets the slected list of data
		/// </summary>
		/// <returns>The selected data as a List</returns>
		private List<object> GetSelectedList()
		{
			// Collects the Value of each selected cell, with GetCellCount on the Selected state as
			// the bound. An empty selection gives an empty list, which SaveData treats as nothing
			// to save.
			List<object> ml = new List<object>();
			int count = this.dataGridView.GetCellCount(DataGridViewElementStates.Selected);
			for(int i=0;i< count; i++)
			{
				ml.Add(this.dataGridView.SelectedCells[i].Value);
			}
			return ml;
		}
		#endregion GetSelectedList

		#region SelectAll
		/// <summary>
		/// Slectes all data
		/// </summary>
		private void SelectAll()
		{
			this.dataGridView.SelectAll();
		}
		#endregion SelectAll

		#region DeselectAll
		/// <summary>
		/// Deselects all data
		/// </summary>
		private void DeselectAll()
		{
			foreach(DataGridViewRow dr in this.dataGridView.Rows)
			{
				dr.Selected = false;
			}
		}
		#endregion DeselectAll

		#region ToExcel
		private void btnExportExcel_Click(object sender, EventArgs e)
		{
			this.ToExcel();
		}

		/// <summary>
		/// Returns silently under the free-version check. A missing Excel installation is raised as
		/// an exception so that it reaches the error dialog through the same catch. The cursor is
		/// restored after the catch, whether or not the export succeeded.
		/// </summary>
		public void ToExcel()
		{
			if(iapp.CheckFreeVersion())
			{
				return;
			}

			Cursor.Current = Cursors.WaitCursor;

			try
            {
                if (!Cymevio.Common.Office.AbstractDataGridViewExporter.IsExcelInstalled)
				{
					throw new Exception("Could not export data. Microsoft Excel is not installed!");
				}

				if (Cymevio.Common.Office.AbstractDataGridViewExporter.IsExcelInstalled)
				{
					// The exporter is built from the grid control rather than from dataTableCopy.
					// Making the worksheet's application visible hands the generated file to the
					// user.
					DataGridViewExporter frm = new DataGridViewExporter(dataGridView, true);
					// Export the Sheet to Excel and show the user the Excel file which has been generated.
					Worksheet ws = frm.ToExcel();
                    ws.IsApplicationVisible = true;
				}
			}
			catch (Exception ex)
			{
				this.ims.ShowErrorDialog(ex);
			}

			Cursor.Current = Cursors.Default;
        }
        #region CSV Export

        public void ToCsv()
        {
        }
        #endregion CSV Export
		#endregion ToExcel

		#region Search

		#region Google
		/// <summary>
		/// Searches the web for the text of SelectedCells[0], escaped with Uri.EscapeDataString so
		/// that spaces and symbols survive in the query. Process.Start opens the result. With no
		/// selection a warning is shown instead, and a null cell value throws on ToString and ends
		/// in the error dialog.
		/// </summary>
		private void googleToolStripMenuItem_Click(object sender, EventArgs e)
		{
			try
			{
				if (this.dataGridView.SelectedCells.Count > 0)
				{
					string sText = this.dataGridView.SelectedCells[0].Value.ToString();
					string urlAdress = "http://www.google.at/search?q=" + Uri.EscapeDataString(sText);
					Process.Start(urlAdress);
				}
				else
				{
					this.ims.ShowWarningDialog("Please select a data row.");
				}
			}
			catch (Exception ex)
			{
				this.ims.ShowErrorDialog(ex);
			}
		}
		#endregion Google

		#region HakiaSemantic
		/// <summary>
		/// Follows the same flow as the web search above, sending the escaped cell text to a
		/// different search address.
		/// </summary>
		private void semanticToolStripMenuItem_Click(object sender, EventArgs e)
		{
			try
			{
				if (this.dataGridView.SelectedCells.Count > 0)
				{
					string sText = this.dataGridView.SelectedCells[0].Value.ToString();
					string urlAdress = "http://www.hakia.com/web?q=" + Uri.EscapeDataString(sText);
					Process.Start(urlAdress);
				}
				else
				{
					this.ims.ShowWarningDialog("Please select a data row.");
				}
			}
			catch (Exception ex)
			{
				this.ims.ShowErrorDialog(ex);
			}
		}
		#endregion HakiaSemantic

		#endregion Search

		#region editDataToolStripMenuItem_Click
		/// <summary>
		/// Stops when CheckFreeVersion returns true. After the edit dialog returns, PageData
		/// reloads the current window.
		/// </summary>
		private void editDataToolStripMenuItem_Click(object sender, EventArgs e)
		{
			if (iapp.CheckFreeVersion())
			{
				return;
			}

            DataViewHelper.EditData(this.iapp, 
                this, 
                this.provider,
                dataGridView, 
                dataTable, 
                ims, 
                this.DataAdapterId);
            this.PageData();
		}
		#endregion editDataToolStripMenuItem_Click

		#region Save

		#region saveToFileToolStripMenuItem_Click
		private void saveToFileToolStripMenuItem_Click(object sender, EventArgs e)
		{
			// Passes an empty extension and a catch-all filter. The image variant below differs
			// only in its filter list.
			this.SaveData("", "All files (*.*)|*.*");
		}
		#endregion saveToFileToolStripMenuItem_Click

		#region saveAsImageToolStripMenuItem_Click
		private void saveAsImageToolStripMenuItem_Click(object sender, EventArgs e)
		{
			this.SaveData("", "PNG |*.png|JPEG |*.jpg|GIF |*.gif|TIFF|*.tiff|Bitmap|*.bmp|All files (*.*)|*.*");
		}
		#endregion saveAsImageToolStripMenuItem_Click

		#region SaveData
		/// <summary>
		/// Does nothing when no cell is selected. Otherwise the selected values go to the SaveData
		/// overload that takes a list.
		/// </summary>
		private void SaveData(string ext, string filter)
		{
			List<object> l = this.GetSelectedList();
			if (l.Count == 0)
			{
				return;
			}
			this.SaveData(l, ext, filter);

		}
		#endregion SaveData
		#endregion Save

		#region UserControl.dataGridView_MouseUp
		/// <summary>
        /// Visualizes the selected data
		/// </summary>
		private void dataGridView_MouseUp(object sender, MouseEventArgs e)
		{
			// visual tools
			if (this.textVis != null && !this.textVis.IsDisposed)
			{
				// While a text visualizer is open, each mouse-up refreshes it with the new
				// selection and skips the image visualizer. The image one is refreshed only when
				// no text visualizer is open.
				this.VisualizeText();
                return;
            }

            if (this.imgVis != null && !this.imgVis.IsDisposed)
			{
				this.VisualizeImage();
			}
		}
		#endregion UserControl.dataGridView_MouseUp


		#region tsbFilter_Click
        private void tsbFilter_Click(object sender, EventArgs e)
        {
            this.FilterDataViewClick();
        }
		#endregion tsbFilter_Click

		#region tsbGoData_Click
        private void tsbGoData_Click(object sender, EventArgs e)
        {
            this.GoToDataRow();
        }
		#endregion tsbGoData_Click

		#region cboxTables_SelectedIndexChanged
		/// <summary>
		/// Ignores a cleared selection and a reselection of the current table, compared ignoring
		/// case, so PopulateData's own SelectedIndex change does not reload. Otherwise CurrentData
		/// takes the Tag set in Init before ChangeTable loads the table by its name.
		/// </summary>
		protected void cboxTables_SelectedIndexChanged(object sender, EventArgs e)
		{
            ComboItem ci = (ComboItem)this.cboxTables.SelectedItem;
            if (ci == null || ci.Text.Equals(this.currentTable, StringComparison.OrdinalIgnoreCase))
            {
                return;
            }
            this.CurrentData = (DbBaseData) ci.Tag;

            this.ChangeTable(ci.Text);
		}
		#endregion cboxTables_SelectedIndexChanged

		#region dataGridView_DataError
        /// <summary>
        /// Having this handler attached stops the grid from showing its default error dialog when a
        /// cell value cannot be formatted or parsed. The error is otherwise ignored.
        /// </summary>
        protected void dataGridView_DataError(object sender, DataGridViewDataErrorEventArgs e)
        {
        }
		#endregion dataGridView_DataError

        private void coToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Copies every column name of the grid, while copyColumnNameToolStripMenuItem_Click
            // copies only the columns of selected cells.
            this.CopyOnlyColumnNames(dataGridView);
        }

        /// <summary>
        /// Builds a string with one comma-prefixed column name per selected cell, so two cells in
        /// the same column add that name twice. Cells with ColumnIndex -1 are skipped, and with no
        /// selection the clipboard is left untouched.
        /// </summary>
        private void copyColumnNameToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                if (dataGridView.SelectedCells.Count > 0)
                {
                    string cols = "";

                    foreach (DataGridViewCell cell in this.dataGridView.SelectedCells)
                    {
                        int cellIndex = cell.ColumnIndex;
                        if (cellIndex != -1)
                        {
                            cols+="," + dataGridView.Columns[cellIndex].Name;
                        }
                    }

                    Clipboard.SetDataObject(cols);
                }
            }
            catch (Exception ex)
            {
                this.ims.ShowErrorDialog(ex);
            }
        }

        public void Find()
        {
        }

        private void selectFullColumnToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.SelectFullColumn(dataGridView);
        }

        private void selectFullRowToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.SelectFullRow(dataGridView);
        }

        /// <summary>
        /// Shared by the context-menu entry and the toolbar Delete button.
        /// </summary>
        private void deleteSelectedDataToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.DeleteData(this.dataGridView);
        }

        /// <summary>
        /// Runs on every keystroke, so each character typed starts a new search with the full box
        /// text.
        /// </summary>
        private void tbSearch_TextChanged(object sender, EventArgs e)
        {
            stopSearh = true;
            this.SearchData(this.tbSearch.Text);
        }

        /// <summary>
        /// Forwards cell entry to an optional listener, and does nothing when dataViewEvents is
        /// unset.
        /// </summary>
        private void dataGridView_CellEnter(object sender, DataGridViewCellEventArgs e)
        {
            if (this.dataViewEvents != null)
            {
                this.dataViewEvents.CellEnter();
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the layout: a read-only grid with user add and delete turned off, using cms as
        /// its context menu and filling the space below the docked toolbar bar1. Several handlers
        /// are shared: btnRefresh_Click serves Refresh and F5,
        /// deleteSelectedDataToolStripMenuItem_Click serves both delete entries, and
        /// btnSelect_Click serves Select All.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            DataGridViewCellStyle dataGridViewCellStyle1 = new DataGridViewCellStyle();
            this.cms = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.copyColumnNameToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.coToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator6 = new System.Windows.Forms.ToolStripSeparator();
            this.selectFullRowToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.selectFullColumnToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator10 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripSeparator8 = new System.Windows.Forms.ToolStripSeparator();
            this.visualizeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.textVisualizerToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.imageVisualizerToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            this.searchToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.hakiaSemanticToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.googleToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator5 = new System.Windows.Forms.ToolStripSeparator();
            this.dataGridView = new Cymevio.Database.Shared.Win.Controls.DataGridViewEx();
            this.bar1 = new DevComponents.DotNetBar.Bar();
            this.tbStart = new DevComponents.DotNetBar.LabelItem();
            this.tbEnd = new DevComponents.DotNetBar.LabelItem();
            this.cboxTables = new DevComponents.DotNetBar.ComboBoxItem();
            this.lbRows = new DevComponents.DotNetBar.LabelItem();
            this.tbSearch = new DevComponents.DotNetBar.TextBoxItem();
            this.copyAllToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.selectToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.editDataToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.deleteSelectedDataToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.saveToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.saveToFileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.saveAsImageToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.refreshToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.btnFirst = new DevComponents.DotNetBar.ButtonItem();
            this.btnBack = new DevComponents.DotNetBar.ButtonItem();
            this.btnNext = new DevComponents.DotNetBar.ButtonItem();
            this.btnLast = new DevComponents.DotNetBar.ButtonItem();
            this.btnRefresh2 = new DevComponents.DotNetBar.ButtonItem();
            this.tsbGoData = new DevComponents.DotNetBar.ButtonItem();
            this.btnAddDataRow = new DevComponents.DotNetBar.ButtonItem();
            this.btnEditData = new DevComponents.DotNetBar.ButtonItem();
            this.btnDelete = new DevComponents.DotNetBar.ButtonItem();
            this.buttonItem5 = new DevComponents.DotNetBar.ButtonItem();
            this.buttonItem6 = new DevComponents.DotNetBar.ButtonItem();
            this.buttonItem7 = new DevComponents.DotNetBar.ButtonItem();
            this.buttonItem8 = new DevComponents.DotNetBar.ButtonItem();
            this.cms.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.bar1)).BeginInit();
            this.SuspendLayout();
            // 
            // cms
            // 
            this.cms.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.copyAllToolStripMenuItem,
            this.copyColumnNameToolStripMenuItem,
            this.coToolStripMenuItem,
            this.toolStripSeparator6,
            this.selectToolStripMenuItem,
            this.selectFullRowToolStripMenuItem,
            this.selectFullColumnToolStripMenuItem,
            this.toolStripSeparator10,
            this.editDataToolStripMenuItem,
            this.toolStripSeparator2,
            this.deleteSelectedDataToolStripMenuItem,
            this.toolStripSeparator8,
            this.visualizeToolStripMenuItem,
            this.toolStripSeparator4,
            this.saveToolStripMenuItem,
            this.searchToolStripMenuItem,
            this.toolStripSeparator5,
            this.refreshToolStripMenuItem});
            this.cms.Name = "cms";
            this.cms.Size = new System.Drawing.Size(227, 304);
            // 
            // copyColumnNameToolStripMenuItem
            // 
            this.copyColumnNameToolStripMenuItem.Name = "copyColumnNameToolStripMenuItem";
            this.copyColumnNameToolStripMenuItem.Size = new System.Drawing.Size(226, 22);
            this.copyColumnNameToolStripMenuItem.Text = "Copy Column Names";
            this.copyColumnNameToolStripMenuItem.Click += new System.EventHandler(this.copyColumnNameToolStripMenuItem_Click);
            // 
            // coToolStripMenuItem
            // 
            this.coToolStripMenuItem.Name = "coToolStripMenuItem";
            this.coToolStripMenuItem.Size = new System.Drawing.Size(226, 22);
            this.coToolStripMenuItem.Text = "Copy All Column Names";
            this.coToolStripMenuItem.Click += new System.EventHandler(this.coToolStripMenuItem_Click);
            // 
            // toolStripSeparator6
            // 
            this.toolStripSeparator6.Name = "toolStripSeparator6";
            this.toolStripSeparator6.Size = new System.Drawing.Size(223, 6);
            // 
            // selectFullRowToolStripMenuItem
            // 
            this.selectFullRowToolStripMenuItem.Name = "selectFullRowToolStripMenuItem";
            this.selectFullRowToolStripMenuItem.Size = new System.Drawing.Size(226, 22);
            this.selectFullRowToolStripMenuItem.Text = "Select Full Row";
            this.selectFullRowToolStripMenuItem.Click += new System.EventHandler(this.selectFullRowToolStripMenuItem_Click);
            // 
            // selectFullColumnToolStripMenuItem
            // 
            this.selectFullColumnToolStripMenuItem.Name = "selectFullColumnToolStripMenuItem";
            this.selectFullColumnToolStripMenuItem.Size = new System.Drawing.Size(226, 22);
            this.selectFullColumnToolStripMenuItem.Text = "Select Full Column";
            this.selectFullColumnToolStripMenuItem.Click += new System.EventHandler(this.selectFullColumnToolStripMenuItem_Click);
            // 
            // toolStripSeparator10
            // 
            this.toolStripSeparator10.Name = "toolStripSeparator10";
            this.toolStripSeparator10.Size = new System.Drawing.Size(223, 6);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(223, 6);
            // 
            // toolStripSeparator8
            // 
            this.toolStripSeparator8.Name = "toolStripSeparator8";
            this.toolStripSeparator8.Size = new System.Drawing.Size(223, 6);
            // 
            // visualizeToolStripMenuItem
            // 
            this.visualizeToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.textVisualizerToolStripMenuItem,
            this.imageVisualizerToolStripMenuItem});
            this.visualizeToolStripMenuItem.Name = "visualizeToolStripMenuItem";
            this.visualizeToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.V)));
            this.visualizeToolStripMenuItem.Size = new System.Drawing.Size(226, 22);
            this.visualizeToolStripMenuItem.Text = "Visualize...";
            // 
            // textVisualizerToolStripMenuItem
            // 
            this.textVisualizerToolStripMenuItem.Name = "textVisualizerToolStripMenuItem";
            this.textVisualizerToolStripMenuItem.Size = new System.Drawing.Size(162, 22);
            this.textVisualizerToolStripMenuItem.Text = "Text Visualizer";
            this.textVisualizerToolStripMenuItem.Click += new System.EventHandler(this.textVisualizerToolStripMenuItem_Click);
            // 
            // imageVisualizerToolStripMenuItem
            // 
            this.imageVisualizerToolStripMenuItem.Name = "imageVisualizerToolStripMenuItem";
            this.imageVisualizerToolStripMenuItem.Size = new System.Drawing.Size(162, 22);
            this.imageVisualizerToolStripMenuItem.Text = "Image Visualizer";
            this.imageVisualizerToolStripMenuItem.Click += new System.EventHandler(this.imageVisualizerToolStripMenuItem_Click);
            // 
            // toolStripSeparator4
            // 
            this.toolStripSeparator4.Name = "toolStripSeparator4";
            this.toolStripSeparator4.Size = new System.Drawing.Size(223, 6);
            // 
            // searchToolStripMenuItem
            // 
            this.searchToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.hakiaSemanticToolStripMenuItem,
            this.googleToolStripMenuItem});
            this.searchToolStripMenuItem.Name = "searchToolStripMenuItem";
            this.searchToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.F)));
            this.searchToolStripMenuItem.Size = new System.Drawing.Size(226, 22);
            this.searchToolStripMenuItem.Text = "Search in...";
            // 
            // hakiaSemanticToolStripMenuItem
            // 
            this.hakiaSemanticToolStripMenuItem.Name = "hakiaSemanticToolStripMenuItem";
            this.hakiaSemanticToolStripMenuItem.Size = new System.Drawing.Size(158, 22);
            this.hakiaSemanticToolStripMenuItem.Text = "Hakia-Semantic";
            this.hakiaSemanticToolStripMenuItem.Click += new System.EventHandler(this.semanticToolStripMenuItem_Click);
            // 
            // googleToolStripMenuItem
            // 
            this.googleToolStripMenuItem.Name = "googleToolStripMenuItem";
            this.googleToolStripMenuItem.Size = new System.Drawing.Size(158, 22);
            this.googleToolStripMenuItem.Text = "Google...";
            this.googleToolStripMenuItem.Click += new System.EventHandler(this.googleToolStripMenuItem_Click);
            // 
            // toolStripSeparator5
            // 
            this.toolStripSeparator5.Name = "toolStripSeparator5";
            this.toolStripSeparator5.Size = new System.Drawing.Size(223, 6);
            // 
            // dataGridView
            // 
            this.dataGridView.AllowUserToAddRows = false;
            this.dataGridView.AllowUserToDeleteRows = false;
            this.dataGridView.AllowUserToOrderColumns = true;
            this.dataGridView.BackgroundColor = System.Drawing.SystemColors.Window;
            this.dataGridView.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.dataGridView.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridView.ContextMenuStrip = this.cms;
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.dataGridView.DefaultCellStyle = dataGridViewCellStyle1;
            this.dataGridView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dataGridView.GridColor = System.Drawing.Color.FromArgb(((int)(((byte)(208)))), ((int)(((byte)(215)))), ((int)(((byte)(229)))));
            this.dataGridView.Location = new System.Drawing.Point(0, 26);
            this.dataGridView.Name = "dataGridView";
            this.dataGridView.ReadOnly = true;
            this.dataGridView.RowHeadersWidth = 30;
            this.dataGridView.Size = new System.Drawing.Size(942, 774);
            this.dataGridView.TabIndex = 3;
            this.dataGridView.CellEnter += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridView_CellEnter);
            this.dataGridView.DataError += new System.Windows.Forms.DataGridViewDataErrorEventHandler(this.dataGridView_DataError);
            this.dataGridView.MouseUp += new System.Windows.Forms.MouseEventHandler(this.dataGridView_MouseUp);
            // 
            // bar1
            // 
            this.bar1.Dock = System.Windows.Forms.DockStyle.Top;
            this.bar1.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.bar1.Items.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.btnFirst,
            this.btnBack,
            this.tbStart,
            this.tbEnd,
            this.btnNext,
            this.btnLast,
            this.btnRefresh2,
            this.tsbGoData,
            this.btnAddDataRow,
            this.btnEditData,
            this.btnDelete,
            this.buttonItem5,
            this.buttonItem6,
            this.buttonItem7,
            this.buttonItem8,
            this.cboxTables,
            this.lbRows,
            this.tbSearch});
            this.bar1.Location = new System.Drawing.Point(0, 0);
            this.bar1.Name = "bar1";
            this.bar1.Size = new System.Drawing.Size(942, 26);
            this.bar1.Stretch = true;
            this.bar1.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.bar1.TabIndex = 4;
            this.bar1.TabStop = false;
            this.bar1.Text = "bar1";
            // 
            // tbStart
            // 
            this.tbStart.BorderType = DevComponents.DotNetBar.eBorderType.SingleLine;
            this.tbStart.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            this.tbStart.Name = "tbStart";
            this.tbStart.Text = "0";
            this.tbStart.Width = 50;
            // 
            // tbEnd
            // 
            this.tbEnd.BorderType = DevComponents.DotNetBar.eBorderType.SingleLine;
            this.tbEnd.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            this.tbEnd.Name = "tbEnd";
            this.tbEnd.Text = "0";
            this.tbEnd.Width = 50;
            // 
            // cboxTables
            // 
            this.cboxTables.BeginGroup = true;
            this.cboxTables.ComboWidth = 150;
            this.cboxTables.DropDownHeight = 106;
            this.cboxTables.Name = "cboxTables";
            this.cboxTables.SelectedIndexChanged += new System.EventHandler(this.cboxTables_SelectedIndexChanged);
            // 
            // lbRows
            // 
            this.lbRows.ItemAlignment = DevComponents.DotNetBar.eItemAlignment.Far;
            this.lbRows.Name = "lbRows";
            this.lbRows.SingleLineColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            this.lbRows.Text = "Rows";
            // 
            // tbSearch
            // 
            this.tbSearch.BeginGroup = true;
            this.tbSearch.ItemAlignment = DevComponents.DotNetBar.eItemAlignment.Far;
            this.tbSearch.Name = "tbSearch";
            this.tbSearch.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.tbSearch.TextBoxWidth = 120;
            this.tbSearch.WatermarkColor = System.Drawing.SystemColors.GrayText;
            this.tbSearch.WatermarkText = "Search in View...";
            this.tbSearch.TextChanged += new System.EventHandler(this.tbSearch_TextChanged);
            // 
            // copyAllToolStripMenuItem
            // 
            this.copyAllToolStripMenuItem.Image = global::Cymevio.Database.Shared.Resource.Images.copyhs;
            this.copyAllToolStripMenuItem.Name = "copyAllToolStripMenuItem";
            this.copyAllToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.C)));
            this.copyAllToolStripMenuItem.Size = new System.Drawing.Size(226, 22);
            this.copyAllToolStripMenuItem.Text = "Copy Selected Cell(s)";
            this.copyAllToolStripMenuItem.Click += new System.EventHandler(this.copyAllToolStripMenuItem_Click);
            // 
            // selectToolStripMenuItem
            // 
            this.selectToolStripMenuItem.Image = global::Cymevio.Database.Shared.Resource.Images.select16_h;
            this.selectToolStripMenuItem.Name = "selectToolStripMenuItem";
            this.selectToolStripMenuItem.Size = new System.Drawing.Size(226, 22);
            this.selectToolStripMenuItem.Text = "Select All";
            this.selectToolStripMenuItem.ToolTipText = "Select All";
            this.selectToolStripMenuItem.Click += new System.EventHandler(this.btnSelect_Click);
            // 
            // editDataToolStripMenuItem
            // 
            this.editDataToolStripMenuItem.Image = global::Cymevio.Database.Shared.Resource.Images.edit_table_structure16;
            this.editDataToolStripMenuItem.Name = "editDataToolStripMenuItem";
            this.editDataToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.E)));
            this.editDataToolStripMenuItem.Size = new System.Drawing.Size(226, 22);
            this.editDataToolStripMenuItem.Text = "Edit Data...";
            this.editDataToolStripMenuItem.Click += new System.EventHandler(this.editDataToolStripMenuItem_Click);
            // 
            // deleteSelectedDataToolStripMenuItem
            // 
            this.deleteSelectedDataToolStripMenuItem.Image = global::Cymevio.Database.Shared.Resource.Images.delete_16;
            this.deleteSelectedDataToolStripMenuItem.Name = "deleteSelectedDataToolStripMenuItem";
            this.deleteSelectedDataToolStripMenuItem.Size = new System.Drawing.Size(226, 22);
            this.deleteSelectedDataToolStripMenuItem.Text = "Delete Selected Row(s)";
            this.deleteSelectedDataToolStripMenuItem.Click += new System.EventHandler(this.deleteSelectedDataToolStripMenuItem_Click);
            // 
            // saveToolStripMenuItem
            // 
            this.saveToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.saveToFileToolStripMenuItem,
            this.saveAsImageToolStripMenuItem});
            this.saveToolStripMenuItem.Image = global::Cymevio.Database.Shared.Resource.Images.save;
            this.saveToolStripMenuItem.Name = "saveToolStripMenuItem";
            this.saveToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.S)));
            this.saveToolStripMenuItem.Size = new System.Drawing.Size(226, 22);
            this.saveToolStripMenuItem.Text = "Save...";
            // 
            // saveToFileToolStripMenuItem
            // 
            this.saveToFileToolStripMenuItem.Name = "saveToFileToolStripMenuItem";
            this.saveToFileToolStripMenuItem.Size = new System.Drawing.Size(156, 22);
            this.saveToFileToolStripMenuItem.Text = "Save as File";
            this.saveToFileToolStripMenuItem.Click += new System.EventHandler(this.saveToFileToolStripMenuItem_Click);
            // 
            // saveAsImageToolStripMenuItem
            // 
            this.saveAsImageToolStripMenuItem.Name = "saveAsImageToolStripMenuItem";
            this.saveAsImageToolStripMenuItem.Size = new System.Drawing.Size(156, 22);
            this.saveAsImageToolStripMenuItem.Text = "Save as Image";
            this.saveAsImageToolStripMenuItem.Click += new System.EventHandler(this.saveAsImageToolStripMenuItem_Click);
            // 
            // refreshToolStripMenuItem
            // 
            this.refreshToolStripMenuItem.Image = global::Cymevio.Database.Shared.Resource.Images.refresh_16x16;
            this.refreshToolStripMenuItem.Name = "refreshToolStripMenuItem";
            this.refreshToolStripMenuItem.ShortcutKeys = System.Windows.Forms.Keys.F5;
            this.refreshToolStripMenuItem.Size = new System.Drawing.Size(226, 22);
            this.refreshToolStripMenuItem.Text = "Refresh";
            this.refreshToolStripMenuItem.Click += new System.EventHandler(this.btnRefresh_Click);
            // 
            // btnFirst
            // 
            this.btnFirst.Image = global::Cymevio.Database.Shared.Resource.Images.first_square16_h;
            this.btnFirst.Name = "btnFirst";
            this.btnFirst.Text = "First";
            this.btnFirst.Tooltip = "First";
            this.btnFirst.Click += new System.EventHandler(this.btnFirst_Click);
            // 
            // btnBack
            // 
            this.btnBack.Image = global::Cymevio.Database.Shared.Resource.Images.previous_square16_h;
            this.btnBack.Name = "btnBack";
            this.btnBack.Text = "Back";
            this.btnBack.Tooltip = "Back";
            this.btnBack.Click += new System.EventHandler(this.btnBack_Click);
            // 
            // btnNext
            // 
            this.btnNext.Image = global::Cymevio.Database.Shared.Resource.Images.next_square16_h;
            this.btnNext.Name = "btnNext";
            this.btnNext.Text = "Next";
            this.btnNext.Tooltip = "Next";
            this.btnNext.Click += new System.EventHandler(this.btnNext_Click);
            // 
            // btnLast
            // 
            this.btnLast.Image = global::Cymevio.Database.Shared.Resource.Images.last_square16_h;
            this.btnLast.Name = "btnLast";
            this.btnLast.Text = "Last";
            this.btnLast.Tooltip = "Last";
            this.btnLast.Click += new System.EventHandler(this.btnLast_Click);
            // 
            // btnRefresh2
            // 
            this.btnRefresh2.BeginGroup = true;
            this.btnRefresh2.Image = global::Cymevio.Database.Shared.Resource.Images.refresh_16x16;
            this.btnRefresh2.Name = "btnRefresh2";
            this.btnRefresh2.Text = "Refresh";
            this.btnRefresh2.Tooltip = "Refresh";
            this.btnRefresh2.Click += new System.EventHandler(this.btnRefresh_Click);
            // 
            // tsbGoData
            // 
            this.tsbGoData.BeginGroup = true;
            this.tsbGoData.Image = global::Cymevio.Database.Shared.Resource.Images.ArrowLeft;
            this.tsbGoData.Name = "tsbGoData";
            this.tsbGoData.Text = "Go";
            this.tsbGoData.Tooltip = "Go to Row...";
            this.tsbGoData.Click += new System.EventHandler(this.tsbGoData_Click);
            // 
            // btnAddDataRow
            // 
            this.btnAddDataRow.BeginGroup = true;
            this.btnAddDataRow.ButtonStyle = DevComponents.DotNetBar.eButtonStyle.ImageAndText;
            this.btnAddDataRow.Image = global::Cymevio.Database.Shared.Resource.Images.Add_16;
            this.btnAddDataRow.Name = "btnAddDataRow";
            this.btnAddDataRow.Text = "Add";
            this.btnAddDataRow.Click += new System.EventHandler(this.btnAddDataRow_Click);
            // 
            // btnEditData
            // 
            this.btnEditData.ButtonStyle = DevComponents.DotNetBar.eButtonStyle.ImageAndText;
            this.btnEditData.Image = global::Cymevio.Database.Shared.Resource.Images.edit_table_structure16;
            this.btnEditData.Name = "btnEditData";
            this.btnEditData.Text = "Edit";
            this.btnEditData.Tooltip = "Edit Data...";
            this.btnEditData.Click += new System.EventHandler(this.btnEditData_Click);
            // 
            // btnDelete
            // 
            this.btnDelete.ButtonStyle = DevComponents.DotNetBar.eButtonStyle.ImageAndText;
            this.btnDelete.Image = global::Cymevio.Database.Shared.Resource.Images.delete_16;
            this.btnDelete.Name = "btnDelete";
            this.btnDelete.Text = "Delete";
            this.btnDelete.Tooltip = "Delete Selected Row(s)";
            this.btnDelete.Click += new System.EventHandler(this.deleteSelectedDataToolStripMenuItem_Click);
            // 
            // buttonItem5
            // 
            this.buttonItem5.BeginGroup = true;
            this.buttonItem5.ButtonStyle = DevComponents.DotNetBar.eButtonStyle.ImageAndText;
            this.buttonItem5.Image = global::Cymevio.Database.Shared.Resource.Images.export_data16_h;
            this.buttonItem5.Name = "buttonItem5";
            this.buttonItem5.Text = "Export";
            this.buttonItem5.Tooltip = "Exprot Data...";
            this.buttonItem5.Click += new System.EventHandler(this.btnExport_Click);
            // 
            // buttonItem6
            // 
            this.buttonItem6.ButtonStyle = DevComponents.DotNetBar.eButtonStyle.ImageAndText;
            this.buttonItem6.Image = global::Cymevio.Database.Shared.Resource.Images.Report16;
            this.buttonItem6.Name = "buttonItem6";
            this.buttonItem6.Text = "Report";
            this.buttonItem6.Tooltip = "Report Data...";
            this.buttonItem6.Click += new System.EventHandler(this.btnReport_Click);
            // 
            // buttonItem7
            // 
            this.buttonItem7.BeginGroup = true;
            this.buttonItem7.ButtonStyle = DevComponents.DotNetBar.eButtonStyle.ImageAndText;
            this.buttonItem7.Image = global::Cymevio.Database.Shared.Resource.Images.iconexcel16;
            this.buttonItem7.Name = "buttonItem7";
            this.buttonItem7.Tooltip = "Excel Export";
            this.buttonItem7.Click += new System.EventHandler(this.btnExportExcel_Click);
            // 
            // buttonItem8
            // 
            this.buttonItem8.BeginGroup = true;
            this.buttonItem8.ButtonStyle = DevComponents.DotNetBar.eButtonStyle.ImageAndText;
            this.buttonItem8.Image = global::Cymevio.Database.Shared.Resource.Images.filter16_h;
            this.buttonItem8.Name = "buttonItem8";
            this.buttonItem8.Text = "Filter";
            this.buttonItem8.Tooltip = "Filter Data View...";
            this.buttonItem8.Click += new System.EventHandler(this.tsbFilter_Click);
            // 
            // DefaultDataView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.dataGridView);
            this.Controls.Add(this.bar1);
            this.Name = "DefaultDataView";
            this.Size = new System.Drawing.Size(942, 800);
            this.cms.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.bar1)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion Events
    }
}
