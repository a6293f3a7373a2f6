/*
 * Shows a cross table built from a source DataTable using the PivotTableDefinition passed to
 * InitControl as its hint. BindData checks the definition, puts the progress panel in front and
 * hands the work to a PivotTableQuery. That query's work events send progress text to the panel.
 * Its finished event brings the grid back to the front, binds the result and shows its size.
 * BindData(DataSet, bool) reads the stored definition, so InitControl must run first.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using DevComponents.AdvTree;
using DevComponents.DotNetBar;
using DevComponents.DotNetBar.SuperGrid;
using Cymevio.Business.Framework;
using Cymevio.Common.Framework.Controls;
using Cymevio.Common.Utility;
using Cymevio.Database.Provider;
using Cymevio.Database.Query.PivotTable;
using Cymevio.Database.Shared;
using Cymevio.Framework.Services;
using Cymevio.Common.Framework.Services;
using CellStyle = DevComponents.DotNetBar.SuperGrid.Style.CellStyle;
using Cymevio.Database.Shared.Win;
using Cymevio.Table.Core.Cross;
using Cymevio.Table.Core.Properties;

#endregion

namespace Cymevio.Business.Table.Controls
{
	public class CrossTableViewerControl : BaseWorkControlWin
	{
		private DataTable dataSource;
		private bool edit;
		private IProjectService ips;
		private DataTable pivotData;
		/// <summary>
		/// One query instance serves every BindData call; its handlers are attached once, in the
		/// constructor.
		/// </summary>
		private readonly PivotTableQuery pvt = new PivotTableQuery();
		private PivotTableDefinition ptDef;
		private DataSet ds;

		private IContainer components;
		private Bar toolBar;
		private ButtonItem btnExport;
		private Cymevio.Table.Core.Controls.CrossTableViewer dataGrid;
		private ButtonItem btnRefresh;
		private Cymevio.Table.Core.InfoControl infoControl;
		private ButtonItem btnExportToExcel;
		private LabelItem lbInfo;

		public CrossTableViewerControl()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
			pvt.OnWorkEvent += pvt_OnWorkEvent;
			pvt.OnFinishedEvent += pvt_OnFinishedEvent;
		}

		/// <summary>
		/// Initialize
		/// </summary>
		/// <param name="parent">Form</param>
		/// <param name="cd">ConnectionData</param>
		public override void InitControl(Form parent, ConnectionData cd, IDockContainerItem docItem, IFrameworkServiceProvider ifsp, object hint)
		{
			base.InitControl(parent, cd, docItem, ifsp, hint);
			ips = ifsp.GetService<IProjectService>();
			// A hint that is not a PivotTableDefinition throws here; a null hint leaves the
			// definition null, so BindData returns without doing anything.
			ptDef = (PivotTableDefinition) hint;
			dataGrid.Init(provider, ifsp);
			// With edit false, a definition with no row or column fields shows an error dialog
			// instead of returning silently.
			edit = false;
		}

		void pvt_OnFinishedEvent(object source, DataTable pivotData, string msg, Exception exp)
		{
			dataGrid.BringToFront();
			this.pivotData = pivotData;
			dataGrid.BindData(pivotData, ptDef);
			// A null result leaves the label with its previous text; 12 rows by 5 columns shows
			// "12x5".
			if(pivotData != null)
			{
				lbInfo.Text = string.Format("{0}x{1}", pivotData.Rows.Count, pivotData.Columns.Count);
			}

			if (exp != null)
			{
				ims.ShowErrorDialog(exp);
			}
		}

		void pvt_OnWorkEvent(object source, DataTable pivotData, int step, string msg)
		{
			infoControl.DoProgress(msg, step);
		}

		public void BindData()
		{
			// Refresh repeats the last binding with the stored source, definition and edit field.
			BindData(dataSource, ptDef, edit);
		}

		public void BindData(DataSet ds, bool edit)
		{
			this.ds = ds;
			// The table is looked up by the name the definition gives, so a null definition throws
			// here.
			dataSource = ds.Tables[ptDef.SourceTable];
			BindData(dataSource, ptDef, edit);
		}

		public void BindData(DataTable dataSource, PivotTableDefinition ptDef, bool edit)
		{
			// Inputs are stored before the checks, so Refresh retries them even after they were
			// rejected.
			this.dataSource = dataSource;
			this.ptDef = ptDef;
			if (ptDef == null)
			{
				return;
			}
			if (!edit && ptDef.RowFields.Count == 0)
			{
				ims.ShowErrorDialog("Row fields could not be empty.");
				return;
			}
			// In edit mode, missing row or column fields return quietly, with no dialog.
			if (ptDef.RowFields.Count == 0)
			{
				return;
			}
			if (!edit && ptDef.ColumnFields.Count == 0)
			{
				ims.ShowErrorDialog("Column fields could not be empty.");
				return;
			}
			if (ptDef.ColumnFields.Count == 0)
			{
				return;
			}
			// A missing or empty data field returns quietly whether or not edit is set.
			if (ptDef.DataField == null || ptDef.DataField.FieldName == string.Empty)
			{
				return;
			}
			dataGrid.pivotRowCOunt = ptDef.RowFields.Count;
			dataGrid.pivotColumnCOunt = ptDef.ColumnFields.Count;
			dataGrid.ResetDataView();
			// The progress panel stays in front until the finished event brings the grid forward.
			infoControl.BringToFront();
			pvt.DoPivotData(dataSource, ptDef.DataField.FieldName, ptDef.Aggregate, true, ptDef.SubTotal,
							ptDef.GetAsStringArray(ptDef.RowFields), ptDef.GetColumnsAsStringArray(ptDef.ColumnFields), ptDef.ExcelHeader);
		}

		private void btnRefresh_Click(object sender, EventArgs e)
		{
			BindData();
		}

		private void btnExport_Click(object sender, EventArgs e)
		{
			dataGrid.ExportData();
		}

		private void btnReport_Click(object sender, EventArgs e)
		{
			dataGrid.ReportData();
		}

		private void btnExportToExcel_Click(object sender, EventArgs e)
		{
			dataGrid.ExportToExcel();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Component Designer generated code

		/// <summary>
		/// The grid and the progress panel both fill the control, so BringToFront decides which one
		/// is visible.
		/// </summary>
		private void InitializeComponent()
		{
			this.toolBar = new Bar();
			this.btnExport = new ButtonItem();
			this.lbInfo = new LabelItem();
			this.dataGrid = new Cymevio.Table.Core.Controls.CrossTableViewer();
			this.infoControl = new Cymevio.Table.Core.InfoControl();
			this.btnExportToExcel = new ButtonItem();
			this.btnRefresh = new ButtonItem();
			((ISupportInitialize)(this.toolBar)).BeginInit();
			this.SuspendLayout();
			// 
			// toolBar
			// 
			this.toolBar.AntiAlias = true;
			this.toolBar.Dock = DockStyle.Top;
			this.toolBar.Font = new Font("Tahoma", 8.25F);
			this.toolBar.Items.AddRange(new BaseItem[] {
				this.btnExport,
				this.btnExportToExcel,
				this.btnRefresh,
				this.lbInfo});
			this.toolBar.Location = new Point(0, 0);
			this.toolBar.Name = "toolBar";
			this.toolBar.Size = new Size(819, 25);
			this.toolBar.Stretch = true;
			this.toolBar.Style = (eDotNetBarStyle)9;
			this.toolBar.TabIndex = 1;
			this.toolBar.TabStop = false;
			this.toolBar.Text = "bar1";
			// 
			// btnExport
			// 
			this.btnExport.ButtonStyle = eButtonStyle.ImageAndText;
			this.btnExport.Image = Resources.export_data16_h;
			this.btnExport.Name = "btnExport";
			this.btnExport.Text = "Export";
			this.btnExport.Click += new EventHandler(this.btnExport_Click);
			// 
			// lbInfo
			// 
			this.lbInfo.ItemAlignment = eItemAlignment.Far;
			this.lbInfo.Name = "lbInfo";
			this.lbInfo.Text = "...";
			this.lbInfo.TextAlignment = StringAlignment.Center;
			// 
			// dataGrid
			// 
			this.dataGrid.Dock = DockStyle.Fill;
			this.dataGrid.Location = new Point(0, 25);
			this.dataGrid.Name = "dataGrid";
			this.dataGrid.Size = new Size(819, 450);
			this.dataGrid.TabIndex = 2;
			// 
			// infoControl
			// 
			this.infoControl.BackColor = SystemColors.Window;
			this.infoControl.Dock = DockStyle.Fill;
			this.infoControl.Location = new Point(0, 0);
			this.infoControl.Name = "infoControl";
			this.infoControl.Size = new Size(819, 475);
			this.infoControl.TabIndex = 0;
			// 
			// btnExportToExcel
			// 
			this.btnExportToExcel.BeginGroup = true;
			this.btnExportToExcel.ButtonStyle = eButtonStyle.ImageAndText;
			this.btnExportToExcel.Image = Resources.ExportToEXCEL;
			this.btnExportToExcel.Name = "btnExportToExcel";
			this.btnExportToExcel.Text = "Excel";
			this.btnExportToExcel.Click += new EventHandler(this.btnExportToExcel_Click);
			// 
			// btnRefresh
			// 
			this.btnRefresh.BeginGroup = true;
			this.btnRefresh.ButtonStyle = eButtonStyle.ImageAndText;
			this.btnRefresh.Image = Resources.Refresh;
			this.btnRefresh.Name = "btnRefresh";
			this.btnRefresh.Text = "Refresh";
			this.btnRefresh.Click += new EventHandler(this.btnRefresh_Click);
			// 
			// CrossTableViewerControl
			// 
			this.AutoScaleDimensions = new SizeF(6F, 13F);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.Controls.Add(this.dataGrid);
			this.Controls.Add(this.toolBar);
			this.Controls.Add(this.infoControl);
			this.Name = "CrossTableViewerControl";
			this.Size = new Size(819, 475);
			((ISupportInitialize)(this.toolBar)).EndInit();
			this.ResumeLayout(false);
		}

		#endregion
	}
}
