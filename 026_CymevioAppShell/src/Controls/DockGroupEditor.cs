/*
 * Editor container whose only own state is a designer component container, which Dispose releases
 * before the base cleanup.
 */
using System.ComponentModel;
using System.Windows.Forms;

namespace Cymevio.App.Shell.Controls
{
	[global::System.ComponentModel.LicenseProvider(typeof(h.s))]
	public class DockGroupEditor : BaseEditorContainer
	{
		private IContainer components;

		protected override void Dispose(bool disposing)
		{
			// components stays null until InitializeComponent runs, hence the null check.
			if (disposing && this.components != null)
			{
				this.components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.components = new Container();
			this.AutoScaleMode = AutoScaleMode.Font;
		}
	}
}
