/*
 * Shows a statistics DataTable in a SuperGrid, colours cells that meet display conditions, and
 * passes the same table on to reporting and export. Init must run before BindData, because it
 * stores the providers and settings and caches the primary grid in dataGrid, which BindData then
 * binds through. BindData keeps the table it shows so that ReportData and ExportData work on the
 * last bound data. ResetDataView clears both the stored table and the grid's data source.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;
using System.Drawing;
using System.Drawing.Drawing2D;
using Cymevio.Common.Object;
using Cymevio.Common.Framework;
using Cymevio.Common.Utility;
using Cymevio.Database.Shared;
using Cymevio.Database.Shared.Win;
using Cymevio.Database.Objects;
using Cymevio.Database.Objects.Query;
using Cymevio.Database.Provider;
using Cymevio.Framework.Services;
using Cymevio.Common.Framework.Services;
using DevComponents.DotNetBar;
using DevComponents.DotNetBar.SuperGrid;
using DevComponents.DotNetBar.SuperGrid.Style;
using Cymevio.Statistics.Data;
using Cymevio.Database.Shared.Win.DataView;
using Cymevio.Common.Shared.Win;


namespace Cymevio.Business.Statistics 
{
  public class StatisticsDataView : BaseTableDataView
  {
    public GridPanel dataGrid;
    public IFrameworkServiceProvider ifsp;
    public StatisticsData stsData;
    public DataTable table;
    private IContainer components;
    public SuperGridControl superGrid;

    public StatisticsDataView()
    {
      InitializeComponent();
    }

    public void Init(DatabaseProvider provider, IFrameworkServiceProvider ifsp, StatisticsData stsData)
    {
      this.mainService = ifsp.GetService<IMainService>();
      this.ifsp = ifsp;
      this.provider = provider;
      this.stsData = stsData;
      dataGrid = superGrid.PrimaryGrid;

      // Init turns column generation off and clears any columns. BindData turns it back on, so the
      // columns follow the schema of each bound table.
      superGrid.PrimaryGrid.AutoGenerateColumns = false;
      superGrid.PrimaryGrid.Columns.Clear();
    }

    public void ResetDataView()
    {
      this.table = null;
      superGrid.PrimaryGrid.DataSource = null;
    }

    public void BindData(DataTable table, StatisticsData pview)
    {
      this.superGrid.BeginUpdate();
      this.superGrid.PrimaryGrid.BeginDataUpdate();

      this.superGrid.PrimaryGrid.AutoGenerateColumns = true;
      this.superGrid.PrimaryGrid.DefaultRowHeight = pview.RowHeight;
      this.superGrid.PrimaryGrid.ShowRowHeaders = pview.ShowRowHeaders;
      this.superGrid.PrimaryGrid.Caption.Visible = pview.TitleVisible;

      // Converts the settings' grid-line value to SuperGrid's enum by name, ignoring case.
      // Enum.Parse throws if SuperGrid has no member with that name.
      this.superGrid.PrimaryGrid.GridLines = (DevComponents.DotNetBar.SuperGrid.GridLines)Enum.Parse(typeof(DevComponents.DotNetBar.SuperGrid.GridLines), pview.GridLines.ToString(), true);

      this.table = table;

      this.dataGrid.DataSource = this.table;
      // The data update must end before the colouring loop, because that loop reads the columns
      // and rows generated from the newly bound table.
      this.dataGrid.EndDataUpdate();
      this.dataGrid.EnsureVisible();

      // Each condition whose field name equals a column name is tested on that column's cell in
      // every row. A true result sets the cell's background to the condition's colour. When
      // several matching conditions are true for the same cell, the last one in the list wins. The
      // work grows as columns × conditions × rows.
      foreach (GridColumn gridColumn in this.superGrid.PrimaryGrid.Columns)
      {
        foreach (Cymevio.Table.Core.Data.DataFieldCondition condition in pview.Conditions)
        {
          if (condition.FieldName.Equals(gridColumn.Name))
          {
            foreach (GridRow row in this.superGrid.PrimaryGrid.Rows)
            {
              if (condition.IsTrue(row[gridColumn].Value))
              {
                row[gridColumn].CellStyles.Default.Background.Color1 = condition.BackColor;

              }
            }
          }
        }
      }
      this.superGrid.EndUpdate();
    }

    public void ReportData()
    {
      base.ReportData(this.table);
    }

    public void ExportData()
    {
      // The message service is fetched again on every export, before the dialog is given it.
      base.ims = ifsp.GetService<IMessageService>();
      DataExportDialog.Show("Document Export", base.mainService, base.DbProvider, base.ims, this.table, null);
    }

    private void superGrid_Click(object sender, EventArgs e)
    {
    }

    protected override void Dispose(bool disposing)
    {
      if (disposing && components != null)
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    private void InitializeComponent()
    {
      this.superGrid = new SuperGridControl();
      this.SuspendLayout();
      this.superGrid.Dock = DockStyle.Fill;
      this.superGrid.FilterExprColors.SysFunction = Color.DarkRed;
      this.superGrid.LicenseKey = "YOUR-LICENSE-KEY";
      this.superGrid.Location = new Point(0, 0);
      this.superGrid.Name = "superGrid";
      this.superGrid.PrimaryGrid.UseAlternateColumnStyle = true;
      this.superGrid.Size = new Size(633, 451);
      this.superGrid.TabIndex = 0;
      this.superGrid.Text = "superGrid";
      this.superGrid.Click += new EventHandler(this.superGrid_Click);
      this.AutoScaleDimensions = new SizeF(6F, 13F);
      this.AutoScaleMode = AutoScaleMode.Font;
      this.Controls.Add(this.superGrid);
      this.Name = "PowerViewViewer";
      this.Size = new Size(633, 451);
      this.ResumeLayout(false);
    }

  }
}
