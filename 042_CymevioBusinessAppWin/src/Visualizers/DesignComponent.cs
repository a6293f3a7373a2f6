/*
 * Shows a component's preview image in a stretched PictureBox. InitControl reads a PNG named after
 * the item from the project service into the component's DesignImage and then calls VisualizeItem.
 * _VisualizeItem assigns that image to the picture box. Double-clicking the image opens the
 * visualizer editor through visSetup when one is set.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using Cymevio.Business.Framework;
using System.IO;
using System.Windows.Forms;
using Cymevio.Dashboard.Core.Data;

namespace Cymevio.Business.App.Win.Visualizers {
	public class DesignComponent : BaseVisualizer {
		 public Cymevio.Business.App.Win.Dialogs.ChildVisualizerForm DesignerForm;
	
		private Cymevio.Dashboard.Core.Data.BaseDComponent imgitem;
		private System.Windows.Forms.PictureBox imgBox;
		private System.ComponentModel.IContainer components = null;
		public DesignComponent() {
			InitializeComponent();
			this.Dock = System.Windows.Forms.DockStyle.Fill;
			imgBox.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
			imgBox.DoubleClick += new System.EventHandler(imgBox_DoubleClick);
		}

		private void imgBox_DoubleClick(object sender, EventArgs e) {
			if (visSetup != null)
				visSetup.EditVisualizer(comp,null);
		}
		/// <summary>
		/// For item name "Sales", the file read is "Sales_Preview.png" in the item's module. Any
		/// failure while loading is ignored, leaving DesignImage as it was. Copying into a new
		/// Bitmap lets the stream and source image be disposed.
		/// </summary>
		public override void InitControl(Cymevio.Business.Framework.IDashboardService dbService,Cymevio.Business.Framework.IProjectService ips,Cymevio.Framework.Services.IFrameworkServiceProvider ifsp, BaseDComponent item)
		{
			base.InitControl(dbService, ips, ifsp, item);
			imgitem = item;
			try {
				using (Stream stream = ips.TryToGetFile(item.ModuleName, item.ItemName + "_Preview.png")) {
					using (Image img = Image.FromStream(stream)) {
						imgitem.DesignImage = new Bitmap(img);
					}
				}
			}
			catch (Exception) { }
			VisualizeItem();
		}	
		/// <summary>
		/// Each call adds another LoadCompleted handler. PictureBox raises that event only for
		/// asynchronous loads, not for direct Image assignment.
		/// </summary>
		public override void LoadVisualizer() {
			try {
				imgBox.BringToFront();
				imgBox.LoadCompleted +=new System.ComponentModel.AsyncCompletedEventHandler(imgBox_LoadCompleted);
			}
			catch(Exception exp) {
				ShowError(exp);
			}
		}

		void imgBox_LoadCompleted(object sender, AsyncCompletedEventArgs e) {
			ShowInfo("Loading...", 100);
			StopProgress();
			imgBox.BringToFront();
		}

		/// <summary>
		/// The image shown is whatever InitControl left in DesignImage, so visualizing before
		/// InitControl has set imgitem would fail and be shown through ShowError.
		/// </summary>
		protected override void _VisualizeItem(bool designMode) {
			try {
				InfoControlToFront();
				StartProgress();
				ShowInfo("Loading...", 10);
				imgBox.Image = imgitem.DesignImage;
				ShowInfo("Loading...", 90);
				imgBox.BringToFront();
			}
			catch (Exception exp) {
				ShowError(exp);
			}
			finally {
				InfoControlToBack();
			}
		}

		private void imgBox_Click(object sender, EventArgs e) {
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
			imgBox = new System.Windows.Forms.PictureBox();
			((System.ComponentModel.ISupportInitialize)imgBox).BeginInit();
			this.SuspendLayout();
			imgBox.BackColor = System.Drawing.Color.White;
			imgBox.Dock = System.Windows.Forms.DockStyle.Fill;
			imgBox.Location = new System.Drawing.Point(0, 0);
			imgBox.Name = "imgBox";
			imgBox.Size = new System.Drawing.Size(467, 324);
			imgBox.TabIndex = 0;
			imgBox.TabStop = false;
			imgBox.Click += new System.EventHandler(imgBox_Click);
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(imgBox);
			this.Name = "DesignComponent";
			this.Size = new System.Drawing.Size(467, 324);
			((System.ComponentModel.ISupportInitialize)imgBox).EndInit();
			this.ResumeLayout(false);
		}
	}
}
