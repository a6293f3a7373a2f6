/*
 * Shows a power view as HTML: BindData keeps the data set and view definition, then Render builds
 * view data from the source table and loads the generated HTML into the browser.
 */
using System;
using System.Data;

using Cymevio.Business.Framework;
using Cymevio.Common.Object;
using Cymevio.Table.Core.CrossTable;
using Cymevio.Table.Core.Data;
using Cymevio.Web.Controls;

namespace Cymevio.Table.Core.Controls
{
  using Cymevio.Table.Core.Data;
  /// <summary>
  /// PowerView control.
  /// </summary>
  public class PowerViewControlWpf : CrossTableViewerWpf
  {
    private DataSet ds;
    private PowerView powerView;
    private DataTable powerTable;
    private PowerViewQuery pvq = new PowerViewQuery();

    /// <summary>
    /// Default constructor.
    /// </summary>
    public PowerViewControlWpf()
    {
    }

    public override void BindData(BaseTableDefinition ptDef, DataSet ds, string filePath, IProjectService ips)
    {
      powerView = ptDef as PowerView;
      // ptDef must be a PowerView, since the as cast yields null otherwise; an empty source table
      // name falls back to the first table in ds.
      if (powerView.SourceTable == "") powerView.SourceTable = ds.Tables[0].TableName;
      this.ds = ds;
    }

    public override void Render()
    {
      // Needs BindData first; a name absent from ds gives null and the explicit exception.
      DataTable table = ds.Tables[powerView.SourceTable];
      if (table == null)  throw new Exception("Could not find the table:" + powerView.SourceTable);

      DataSet powerSet = pvq.GetViewData(powerView, table);

      powerTable = powerSet.Tables[powerView.SourceTable];

      string html = powerView.ToDesktopHtml(powerTable);
      webBrowser.ViewHtml(html, "PowerViews");
    }
  }
}
