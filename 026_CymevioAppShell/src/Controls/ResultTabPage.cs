/*
 * Tab page that hosts one TableDataView filling the page and wired to the given message service.
 * The constructor validates the license before building the view, and disposal releases the view's
 * resources.
 */
using System.ComponentModel;
using System.Windows.Forms;
using Cymevio.Common.Framework.Controls;
using Cymevio.Database.Shared.Win.DataView;
using Cymevio.Framework.Services;
using Cymevio.Common.Framework.Services;

namespace Cymevio.App.Shell.Controls
{
	[global::System.ComponentModel.LicenseProvider(typeof(h.s))]
	public class ResultTabPage : TabPage
	{
		private readonly TableDataView dataVis;

		private bool disposed;

		public ResultTabPage(IMessageService ims)
		{
			System.ComponentModel.LicenseManager.Validate(typeof(ResultTabPage));
			this.dataVis = new TableDataView();
			this.dataVis.ims = ims;
			this.dataVis.Dock = DockStyle.Fill;
			this.Controls.Add(this.dataVis);
		}

		protected override void Dispose(bool disposing)
		{
			// The flag turns repeated Dispose calls into no-ops, so the view's resources and the
			// base cleanup run at most once.
			if (!this.disposed)
			{
				if (disposing && this.dataVis != null)
				{
					((BaseTableDataView)this.dataVis).DisposeResources();
				}
				base.Dispose(disposing);
				this.disposed = true;
			}
		}
	}
}
