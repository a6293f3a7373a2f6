/*
 * A work control that places a toolbar above a PowerViewControl and turns a source table into the
 * data that control displays. InitControl must come first: it reads the PowerView from the hint
 * and passes it, with the provider and services, to the inner control. Binding can start from a
 * DataSet, which selects the table named by the view's SourceTable, or directly from a table. In
 * both cases the source is kept so Refresh can rebuild from it, and PowerViewQuery produces the
 * table actually shown.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;

using DevComponents.DotNetBar;

using Cymevio.Business.Framework;
using Cymevio.Framework.Services;
using Cymevio.Common.Framework.Services;
using Cymevio.Database.Data;
using Cymevio.Common.Utility;

using Cymevio.Common.Framework.Controls;
using Cymevio.Database.Shared.Win.DataView;
using Cymevio.Common.Object;
using Cymevio.Database.Objects;
using Cymevio.Database.Provider;
using Cymevio.Table.Core.Properties;

namespace Cymevio.Table.Core.Controls
{
    public class PowerViewViewer : BaseWorkControlWin
    {
        private readonly PowerViewQuery pvt = new PowerViewQuery();

        private DataTable powerTable;

        private bool edit;

        private IProjectService ips;

        private PowerView pview;

        private DataTable source;

        private IContainer components;

        private Bar toolBar;

        private ButtonItem btnExport;

        private ButtonItem btnRefresh;

        private InfoControl infoControl;

        private ButtonItem btnExportToExcel;

        private LabelItem lbInfo;

        public PowerViewControl powerViewer;
        public PowerViewViewer()
        {
            this.InitializeComponent();
        }

        public override void InitControl(Form parent, ConnectionData cd, IDockContainerItem docItem, IFrameworkServiceProvider ifsp, object hint)
        {
            base.InitControl(parent, cd, docItem, ifsp, hint);
            this.ips = ifsp.GetService<IProjectService>();
            // The hint must be a PowerView; any other non-null object makes this cast throw.
            this.pview = (PowerView)hint;
            this.powerViewer.Init(base.provider, ifsp, this.pview);
            this.edit = false;
        }

        public void BindData()
        {
            this.BindData(this.source);
        }

        public void BindData(DataSet ds)
        {
            // Only a DataSetEx carries a provider, which goes to both the base class and the inner
            // control; a plain DataSet leaves the existing providers in place.
            bool flag = ds is DataSetEx;
            if (flag)
            {
                base.SetDataProvider(((DataSetEx)ds).Provider);
                this.powerViewer.provider = ((DataSetEx)ds).Provider;
            }
            // The Tables indexer returns null when the DataSet has no table with the SourceTable
            // name.
            this.source = ds.Tables[this.pview.SourceTable];
            this.BindData(this.source);
        }

        /// <summary>
        /// The source is stored before the query runs, so Refresh retries the same table even after
        /// a failure. Errors from the query or from binding are shown through the message service
        /// and are not thrown further.
        /// </summary>
        public void BindData(DataTable table)
        {
            this.source = table;
            try
            {
                this.powerTable = this.pvt.GetViewData(this.pview, table);
                this.powerViewer.BindData(this.powerTable, this.pview);
            }
            catch (Exception ex)
            {
                this.ims.ShowErrorDialog(ex);
            }
        }

        private void btnRefresh_Click(object sender, EventArgs e)
        {
            this.BindData();
        }

        private void btnExport_Click(object sender, EventArgs e)
        {
            this.powerViewer.ExportData();
        }

        private void btnReport_Click(object sender, EventArgs e)
        {
            this.powerViewer.ReportData();
        }

        private void btnExportToExcel_Click(object sender, EventArgs e)
        {
            this.powerViewer.ExportToExcel();
        }

        protected override void Dispose(bool disposing)
        {
            bool flag = disposing && this.components != null;
            if (flag)
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The toolbar holds the Export, Excel and Refresh buttons plus a right-aligned label, and
        /// the viewer fills the space below the toolbar.
        /// </summary>
        private void InitializeComponent()
        {
            this.toolBar = new Bar();
            this.btnExport = new ButtonItem();
            this.btnExportToExcel = new ButtonItem();
            this.btnRefresh = new ButtonItem();
            this.lbInfo = new LabelItem();
            this.powerViewer = new PowerViewControl();
            this.infoControl = new InfoControl();
            ((ISupportInitialize)this.toolBar).BeginInit();
            base.SuspendLayout();
            this.toolBar.AntiAlias = true;
            this.toolBar.Dock = DockStyle.Top;
            this.toolBar.Font = new Font("Tahoma", 8.25f);
            this.toolBar.Items.AddRange(new BaseItem[]
            {
                this.btnExport,
                this.btnExportToExcel,
                this.btnRefresh,
                this.lbInfo
            });
            this.toolBar.Location = new Point(0, 0);
            this.toolBar.Name = "toolBar";
            this.toolBar.RoundCorners = false;
            this.toolBar.Size = new Size(819, 25);
            this.toolBar.Stretch = true;
            this.toolBar.Style = (eDotNetBarStyle)9;
            this.toolBar.TabIndex = 1;
            this.toolBar.TabStop = false;
            this.toolBar.Text = "bar1";
            this.btnExport.ButtonStyle = eButtonStyle.ImageAndText;
            this.btnExport.Image = Resources.export_data16_h;
            this.btnExport.Name = "btnExport";
            this.btnExport.Text = "Export";
            this.btnExport.Click += new EventHandler(this.btnExport_Click);
            this.btnExportToExcel.BeginGroup = true;
            this.btnExportToExcel.ButtonStyle = eButtonStyle.ImageAndText;
            this.btnExportToExcel.Image = Resources.ExportToEXCEL;
            this.btnExportToExcel.Name = "btnExportToExcel";
            this.btnExportToExcel.Text = "Excel";
            this.btnExportToExcel.Click += new EventHandler(this.btnExportToExcel_Click);
            this.btnRefresh.BeginGroup = true;
            this.btnRefresh.ButtonStyle = eButtonStyle.ImageAndText;
            this.btnRefresh.Image = Resources.Refresh;
            this.btnRefresh.Name = "btnRefresh";
            this.btnRefresh.Text = "Refresh";
            this.btnRefresh.Click += new EventHandler(this.btnRefresh_Click);
            this.lbInfo.ItemAlignment = eItemAlignment.Far;
            this.lbInfo.Name = "lbInfo";
            this.lbInfo.Text = "...";
            this.lbInfo.TextAlignment = StringAlignment.Center;
            this.powerViewer.DbProvider = null;
            this.powerViewer.Dock = DockStyle.Fill;
            this.powerViewer.IsDirty = false;
            this.powerViewer.Location = new Point(0, 25);
            this.powerViewer.Name = "powerViewer";
            this.powerViewer.Size = new Size(819, 450);
            this.powerViewer.TabIndex = 2;
            this.powerViewer.Title = "";
            this.infoControl.BackColor = SystemColors.Window;
            this.infoControl.Dock = DockStyle.Fill;
            this.infoControl.Location = new Point(0, 0);
            this.infoControl.Name = "infoControl";
            this.infoControl.Size = new Size(819, 475);
            this.infoControl.TabIndex = 0;
            base.AutoScaleDimensions = new SizeF(6f, 13f);
            base.AutoScaleMode = AutoScaleMode.Font;
            base.Controls.Add(this.powerViewer);
            base.Controls.Add(this.toolBar);
            base.Controls.Add(this.infoControl);
            base.Name = "PowerViewWorkControl";
            base.Size = new Size(819, 475);
            ((ISupportInitialize)this.toolBar).EndInit();
            base.ResumeLayout(false);
        }
    }
}
