/*
 * Shows the result of a component's SQL query in an embedded TableDataView grid. InitControl
 * stores the component and hooks the SQL worker's events. LoadVisualizer then resolves the
 * database provider through the base class, and _VisualizeItem substitutes parameters and runs the
 * query. The first table of the result goes to the same handler the worker's finished event uses,
 * which fills the grid and brings it to the front. A companion designer exposes the inner grid for
 * design-time editing.
 */
using System;
using System.ComponentModel.Design;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using Cymevio.Business.Framework.TypeConverter.ItemEditor;
using Cymevio.Database.Provider;
using Cymevio.Database.Provider.Access;
using Cymevio.Dashboard.Core.Logic;
using Cymevio.Dashboard.Core.Data;
using Cymevio.Business.Logic;
using System.Windows.Forms;

namespace Cymevio.Business.App.Win.Visualizers {
	[Designer(typeof(TableViewDesigner))]
	public class DataEditorVisualizer : BaseVisualizer {
		/// <summary>
		/// Set by InitControl to the component that was passed in.
		/// </summary>
		BaseDComponent basecomp;
		DataProvider dataProvider;
		/// <summary>
		/// Null when the component is not a QueryDComponent, which makes _VisualizeItem report that
		/// the query could not be found.
		/// </summary>
		QueryDComponent qcomp;
		readonly SQLQueryWorker sqlWorker = new SQLQueryWorker();
		/// <summary>
		/// Collects the provider and component in LoadVisualizer and the parameter-resolved query
		/// text in _VisualizeItem.
		/// </summary>
		readonly ThreadInfo ti = new ThreadInfo();
		Cymevio.Database.Shared.Win.DataView.TableDataView g;
		private System.ComponentModel.IContainer components = null;

		public DataEditorVisualizer() {
			InitializeComponent();
		}

		/// <summary>
		/// Fills the grid with an empty two-column "Design" table through an Access provider so it
		/// has a layout before any real data exists.
		/// </summary>
		public DataEditorVisualizer(BaseDComponent bdc)
		{
			InitializeComponent();
			qcomp = bdc as QueryDComponent;
			DataTable db = new DataTable("Design");
			db.Columns.Add("Id");
			db.Columns.Add("Name");
			DatabaseProvider provdier = new MsAccessProvider();
			DataGridView.PopulateData(db,"", provdier);
		}
		public Cymevio.Database.Shared.Win.DataView.TableDataView DataGridView {
			get {
				return g;
			}
			private set {
				g = value;
			}
		}
		void sqlWorker_OnWorkEvent(object source, int step, string msg) {
			ShowInfo(msg, step);
		}

		/// <summary>
		/// A result that is not a DataTable is displayed as text at full progress. A table is
		/// loaded into the grid using the provider field.
		/// </summary>
		void sqlWorker_OnFinishedEvent(object source, object result, Exception exp) {
			DataTable dt = result as DataTable;
			if (dt == null) {
				ShowInfo(result.ToString(), 100);
			}
			else {
				ShowInfo("Loading data...", 90);
				DataGridView.PopulateData(dt, string.Empty, provider);
				ShowInfo("Loading data...", 100);
				StopProgress();
				DataGridView.BringToFront();
			}
		}
		public override void InitControl(Cymevio.Business.Framework.IDashboardService dbService, Cymevio.Business.Framework.IProjectService ips, Cymevio.Framework.Services.IFrameworkServiceProvider ifsp, BaseDComponent basecomp) {
			sqlWorker.OnFinishedEvent += new BaseVisualiserWorker.FinishedEventHandler(sqlWorker_OnFinishedEvent);
			sqlWorker.OnWorkEvent += new BaseVisualiserWorker.WorkEventHandler(sqlWorker_OnWorkEvent);
			dataProvider = new DataProvider();
			DataGridView.InitControl(ifsp, null, null);
			base.InitControl(dbService, ips, ifsp, basecomp);
			qcomp = basecomp as QueryDComponent;
			this.basecomp = basecomp;
			DataGridView.InitControl(ifsp, null, null);
		}
		public override void LoadVisualizer() {
			try {
				DatabaseProvider dbp = GetProvider();
				ti.providerCol.Add(dbp);
				ti.item = comp;
			}
			catch (Exception exp) {
				ShowError(exp);
			}
		}

		/// <summary>
		/// Replaces qcomp.Queries with one query named after the title, with spaces turned into
		/// underscores: "Sales Report" becomes "Sales_Report". It runs the query synchronously on
		/// the provider field that GetProvider fills, so LoadVisualizer should have run first. A
		/// non-empty error string is raised and then shown through ShowError.
		/// </summary>
		protected override void _VisualizeItem(bool designMode) {
			try {
				if (qcomp == null) {
					throw new Exception("Could not find the query.");
				}
				InfoControlToFront();
				ShowInfo("Loading Data...", 10);
				string qt = GetParameterValues(qcomp.QueryText);
				ti.QueryText = qt;
				ShowInfo("Loading Data...", 40);
				qcomp.Queries.Clear();
				NQueryInfo nqi = new NQueryInfo();
				nqi.QueryText = qcomp.QueryText;
				nqi.ObjectName = comp.Title.Replace(' ', '_');
				nqi.QueryTextWithParam = qt;
				qcomp.Queries.Add(nqi);
				string error = string.Empty;
				DataProvider dp = new DataProvider();
				DataSetManager dsm = new DataSetManager();
				// Only Tables[0] is used below, so the query is expected to return at least one
				// table.
				DataSet ds = dp.GetDataSet(null, provider, qcomp.Queries, false, out error);
				if (error.Length > 0)
					throw new Exception(error);
				sqlWorker_OnFinishedEvent(this, ds.Tables[0], null);
			}
			catch (Exception exp) {
				ShowError(exp);
			}
			finally {
				InfoControlToBack();
			}
		}

		protected override void Dispose(bool disposing) {
			if (disposing && components != null) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent() {
			DataGridView = new Cymevio.Database.Shared.Win.DataView.TableDataView();
			this.SuspendLayout();
			DataGridView.Dock = System.Windows.Forms.DockStyle.Fill;
			DataGridView.Location = new System.Drawing.Point(0, 0);
			DataGridView.Name = "DataGridView";
			DataGridView.Size = new System.Drawing.Size(459, 355);
			DataGridView.TabIndex = 0;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(DataGridView);
			this.Name = "DbTableVisControl";
			this.Size = new System.Drawing.Size(459, 355);
			this.ResumeLayout(false);
		}
	}

	public class DataEditorDesigner : System.Windows.Forms.Design.ControlDesigner {
		/// <summary>
		/// Enables design-time editing of the inner grid under the name "DataGridView".
		/// </summary>
		public override void Initialize(IComponent comp) {
			base.Initialize(comp);
			// Get a reference to the control that this designer is designing.
			DataEditorVisualizer dc = (DataEditorVisualizer)comp;
			EnableDesignMode(dc.DataGridView, "DataGridView");
		}
	}
}
