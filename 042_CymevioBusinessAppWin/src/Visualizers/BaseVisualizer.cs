/*
 * Base Windows Forms control for dashboard visualizers: it holds the services and component passed
 * to InitControl, resolves a database provider, substitutes query parameters and shows progress or
 * errors in an overlay InfoControl. Subclasses override _VisualizeItem with the actual rendering.
 * The public VisualizeItem wraps that call, putting the overlay on top before the work and
 * removing it afterwards. Errors are caught and shown in the overlay instead of being thrown. The
 * provider is resolved lazily and cached in a public field that subclasses read directly.
 */
using System;
using System.ComponentModel;
using System.Collections.Generic;
using Cymevio.Database.Provider;
using Cymevio.Dashboard.Core;
using Cymevio.Business.Data;
using Cymevio.Dashboard.Core.Data;
using Cymevio.Business.Framework;

namespace Cymevio.Business.App.Win.Visualizers {
	public class BaseVisualizer : System.Windows.Forms.UserControl,IDWidget{
		public Cymevio.Dashboard.Core.Data.BaseDComponent comp;
		public Cymevio.Business.App.Win.Dialogs.ChildVisualizerForm DesignerForm;
		public Cymevio.Business.Framework.IDashboardService ids;
		public Cymevio.Framework.Services.IFrameworkServiceProvider ifsp;
		InfoControl infoControl;
		public Cymevio.Business.Framework.IProjectService ips;
		public Cymevio.Business.Data.Base.ProjectItem projItem;
		public Cymevio.Database.Provider.DatabaseProvider provider;
		public Cymevio.Business.App.Win.Logic.IVisualizerSetup visSetup;
		/// <summary>
		/// When false, both VisualizeItem overloads return without doing anything.
		/// </summary>
		public bool CanVisualize = true;
		/// <summary>
		/// Controls whether VisualizeItem shows and removes the overlay around _VisualizeItem.
		/// </summary>
		protected bool showProgress = true;
		private System.ComponentModel.IContainer components = null;

		public BaseVisualizer() {
			InitializeComponent();
		}

		public virtual void VisualizeItem() {
			if (CanVisualize)
				VisualizeItem(false);
		}
		/// <summary>
		/// Each call creates a new InfoControl, docks it over the whole control and replaces the
		/// field's reference, so only the latest overlay can later be removed through the field.
		/// </summary>
		public void AddInfoControl() {
			infoControl = new InfoControl();
			infoControl.BackColor = System.Drawing.SystemColors.Window;
			infoControl.Dock = System.Windows.Forms.DockStyle.Fill;
			infoControl.Location = new System.Drawing.Point(0, 0);
			infoControl.Name = "infoControl";
			infoControl.TabIndex = 0;
			Controls.Add(infoControl);
			infoControl.BringToFront();
		}
		public void InfoControlToFront() {
			AddInfoControl();
		}
		/// <summary>
		/// Removes the overlay from the control tree but keeps the field set, so later ShowInfo or
		/// ShowError calls reuse it without adding it back.
		/// </summary>
		public void InfoControlToBack() {
			Controls.Remove(infoControl);
		}
		public void StartProgress() {
		}
		public void StopProgress() {
			if (infoControl != null)
				infoControl.StopProgress();
		}
		public void ShowInfo(string msg, int step) {
			if (infoControl == null)
				InfoControlToFront();
			infoControl.DoProgress(msg, step);
		}
		/// <summary>
		/// Progress is stopped first, and the overlay is created if needed and raised so the error
		/// is not hidden behind the subclass's own controls.
		/// </summary>
		public void ShowError(Exception exp) {
			StopProgress();
			if (infoControl == null)
				InfoControlToFront();
			infoControl.BringToFront();
			infoControl.VisualizeError(exp);
		}
		public virtual void InitControl(Cymevio.Business.Framework.IDashboardService dbService, Cymevio.Business.Framework.IProjectService ips, Cymevio.Framework.Services.IFrameworkServiceProvider ifsp, BaseDComponent item) {
			comp = item;
			ids = dbService;
			this.ifsp = ifsp;
			this.ips = ips;
		}

		/// <summary>
		/// Takes the cached provider if there is one, otherwise the first data source of projItem,
		/// then the first connection of comp. If comp is reached it must be non-null. When nothing
		/// resolves, the exception names the last source tried, or is empty when no source was
		/// tried.
		/// </summary>
		public Cymevio.Database.Provider.DatabaseProvider GetProvider() {
			string ds = "";
			if (provider == null && projItem != null && projItem.DataSources.Count > 0) {
				ds = projItem.DataSources[0];
				provider = ids.GetProvider(ds);
			}
			if (provider == null && comp.Connections.Count > 0) {
				ds = comp.Connections[0];
				provider = ids.GetProvider(ds);
			}
			if (provider == null)
				throw new Exception(string.Format("Could not find the database connection:{0}", ds));
			return provider;
		}
		/// <summary>
		/// When showProgress is set, the overlay is added before _VisualizeItem and removed after
		/// it returns. An exception instead leaves the overlay showing the error, and progress is
		/// stopped in every case.
		/// </summary>
		public virtual void VisualizeItem(bool designMode) {
			if (!CanVisualize)
				return;
			try {
				if (showProgress)
					InfoControlToFront();
				if (showProgress)
					StartProgress();

				_VisualizeItem(designMode);

				if (showProgress)
					InfoControlToBack();
			}
			catch (Exception exp) {
				ShowError(exp);
			}
			finally {
				if (showProgress)
					StopProgress();
			}
		}
		protected virtual void _VisualizeItem(bool designMode) { }
		public virtual void LoadVisualizer() {
		}

		/// <summary>
		/// Fills QueryTextWithParam for every query of dcomp by text replacement, with the same
		/// rules as the string overload below.
		/// </summary>
		public void GetParameterValues(BaseDComponent dcomp) {
			Dictionary<string, string> paramDic = ids.GetPrameters();
			foreach (NQueryInfo nqi in dcomp.Queries) {
				nqi.QueryTextWithParam = nqi.QueryText;
				foreach (string key in paramDic.Keys) {
					string pkey = key;
					if (!pkey.StartsWith("@"))
						pkey = "@" + key;
					if (nqi.QueryText.Contains(pkey))
						nqi.QueryTextWithParam = nqi.QueryTextWithParam.Replace(pkey, paramDic[key]);
				}
			}
		}
		public string GetParameterValues(string QueryText) {
			Dictionary<string, string> paramDic = ids.GetPrameters();
			string QueryTextWithParam = QueryText;
			foreach (string key in paramDic.Keys) {
				string pkey = key;
				if (!pkey.StartsWith("@"))
					pkey = "@" + key;
				if (QueryText.Contains(pkey))
					QueryTextWithParam = QueryTextWithParam.Replace(pkey, paramDic[key]);
			}
			return QueryTextWithParam;
		}

		public void OnClick() {
			if (DesignerForm != null)
				DesignerForm.OnClick();
		}

		protected override void Dispose(bool disposing) {
			if (disposing && components != null) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent() {
			this.SuspendLayout();
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Name = "BaseDComponentControl";
			this.Size = new System.Drawing.Size(374, 211);
			this.ResumeLayout(false);
		}
	}
}
