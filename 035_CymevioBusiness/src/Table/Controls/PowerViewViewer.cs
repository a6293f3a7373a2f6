/*
 * Shows the rows of one PowerView in a PowerViewControl grid, with a toolbar above it. InitControl
 * reads the view from its hint and sets up the grid with the provider and services. It then loads
 * data through BindData, unless there is no database provider. BindData fetches a DataTable with
 * PowerViewQuery and hands it to the grid. The toolbar buttons pass export, Excel export and
 * refresh on to the grid or to BindData.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using DevComponents.DotNetBar;

using Cymevio.Business.Framework;
using Cymevio.Common.Framework.Controls;
using Cymevio.Database.Provider;
using Cymevio.Framework.Services;
using Cymevio.Common.Framework.Services;
using Cymevio.Table.Core;
using Cymevio.Table.Core.Controls;

namespace Cymevio.Business.Table.Controls
{
public class PowerViewViewer : BaseWorkControl
{
    /// <summary>
    /// One query helper, reused by every BindData call.
    /// </summary>
    private readonly  PowerViewQuery pvt = new PowerViewQuery();

    /// <summary>
    /// Replaced only after a query succeeds, so a failed reload keeps the last table.
    /// </summary>
    private DataTable       dataSource;
    private bool            edit;
    private IProjectService ips;
    private PowerView       pview;

    private IContainer       components;
    private Bar              toolBar;
    private ButtonItem       btnExport;
    private ButtonItem       btnRefresh;
    private InfoControl      infoControl;
    private ButtonItem       btnExportToExcel;
    private LabelItem        lbInfo;
    public  PowerViewControl powerViewer;

    public PowerViewViewer()
    {
        InitializeComponent();
    }

    #region Control Init & Bind
    public override void InitControl(Form parent, ConnectionData cd, DockContainerItem docItem, IFrameworkServiceProvider ifsp, object hint)
    {
        base.InitControl(parent, cd, docItem, ifsp, hint);

        ips     = ifsp.GetService<IProjectService>();
        // A null hint gives a null view, but a hint of any other type throws InvalidCastException
        // here, before the grid is set up.
        pview   = (PowerView)hint;

        powerViewer.Init(provider, ifsp, pview);

        edit = false;

        // The grid is already initialised above, so only loading is skipped.
        if ( provider == null )
        {
            ims.ShowErrorDialog("Database connection is required");
            return;
        }

        BindData();
    }
    /// <summary>
    /// If the query throws, the error goes to a dialog instead of the caller, and the grid is left
    /// unchanged.
    /// </summary>
    public void BindData()
    {
        try
        {
            DataTable staffs = pvt.GetViewData(provider, pview);
            dataSource = staffs;
            powerViewer.BindData(staffs, pview);
        }
        catch (Exception ex)
        {
            ims.ShowErrorDialog(ex);
        }
    }
    #endregion

    #region Toolbar Events
    /// <summary>
    /// Refresh re-runs the full query, with the same error handling as the first load.
    /// </summary>
    private void btnRefresh_Click(object sender, EventArgs e)
    {
        BindData();
    }
    private void btnExport_Click(object sender, EventArgs e)
    {
        powerViewer.ExportData();
    }
    private void btnReport_Click(object sender, EventArgs e)
    {
        powerViewer.ReportData();
    }
    private void btnExportToExcel_Click(object sender, EventArgs e)
    {
        powerViewer.ExportToExcel();
    }
    #endregion

    #region Component Designer generated code
    protected override void Dispose(bool disposing)
    {
        if (disposing && components != null)
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }

    /// <summary>
    /// The Name is set to PowerViewWorkControl, not to the class name.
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
        this.toolBar.RoundCorners = false;
        this.toolBar.Size = new Size(819, 25);
        this.toolBar.Stretch = true;
        this.toolBar.Style = eDotNetBarStyle.StyleManagerControlled;
        this.toolBar.TabIndex = 1;
        this.toolBar.TabStop = false;
        this.toolBar.Text = "bar1";
        //
        // btnExport
        //
        this.btnExport.ButtonStyle = eButtonStyle.ImageAndText;
        this.btnExport.Image = Cymevio.Business.Table.Properties.Resources.export_data16_h;
        this.btnExport.Name = "btnExport";
        this.btnExport.Text = "Export";
        this.btnExport.Click += new EventHandler(this.btnExport_Click);
        //
        // btnExportToExcel
        //
        this.btnExportToExcel.BeginGroup = true;
        this.btnExportToExcel.ButtonStyle = eButtonStyle.ImageAndText;
        this.btnExportToExcel.Image = Cymevio.Business.Table.Properties.Resources.ExportToEXCEL;
        this.btnExportToExcel.Name = "btnExportToExcel";
        this.btnExportToExcel.Text = "Excel";
        this.btnExportToExcel.Click += new EventHandler(this.btnExportToExcel_Click);
        //
        // btnRefresh
        //
        this.btnRefresh.BeginGroup = true;
        this.btnRefresh.ButtonStyle = eButtonStyle.ImageAndText;
        this.btnRefresh.Image = Cymevio.Business.Table.Properties.Resources.Refresh;
        this.btnRefresh.Name = "btnRefresh";
        this.btnRefresh.Text = "Refresh";
        this.btnRefresh.Click += new EventHandler(this.btnRefresh_Click);
        //
        // lbInfo
        //
        this.lbInfo.ItemAlignment = eItemAlignment.Far;
        this.lbInfo.Name = "lbInfo";
        this.lbInfo.Text = "...";
        this.lbInfo.TextAlignment = StringAlignment.Center;
        //
        // powerViewer
        //
        this.powerViewer.DbProvider = null;
        this.powerViewer.Dock = DockStyle.Fill;
        this.powerViewer.IsDirty = false;
        this.powerViewer.Location = new Point(0, 25);
        this.powerViewer.Name = "powerViewer";
        this.powerViewer.Size = new Size(819, 450);
        this.powerViewer.TabIndex = 2;
        this.powerViewer.Title = "";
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
        // PowerViewViewer
        //
        this.AutoScaleDimensions = new SizeF(6F, 13F);
        this.AutoScaleMode = AutoScaleMode.Font;
        this.Controls.Add(this.powerViewer);
        this.Controls.Add(this.toolBar);
        this.Controls.Add(this.infoControl);
        this.Name = "PowerViewWorkControl";
        this.Size = new Size(819, 475);
        ((ISupportInitialize)(this.toolBar)).EndInit();
        this.ResumeLayout(false);
    }
    #endregion
}
}
