/*
 * Turns one query result into a tab of a DotNetBar tab control and picks the viewer from the
 * value's runtime type. A DataTable gets a table grid, and a DataSet gets one grid tab per table.
 * An image gets an image viewer, a control is shown as itself, a chart result gets a chart, and
 * anything else gets a tree view of a DataTree. Each viewer is added to the tab control's
 * Controls, and its tab is added to Tabs with AttachedControl linking the two. A per-instance
 * counter supplies the number used in tab names.
 */
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Cymevio.Common.Framework.Charting;
using Cymevio.Database.Logic.Win.Controls;
using Cymevio.Database.Objects;
using Cymevio.Database.Provider;
using Cymevio.Database.Shared.Win.DataView;

namespace Cymevio.Database.Query.Editor
{
    public class QueryResultVisualizer
    {
        private const string titleFormat = "Result({0})";
        /// <summary>
        /// Counts calls that showed a result; the next call names its tab TabItem{ResultCounter +
        /// 1}.
        /// </summary>
        private int ResultCounter = 0;

        //Add Result
        public DevComponents.DotNetBar.TabItem AddResultData(DevComponents.DotNetBar.TabControl resultTabControl, DatabaseProvider provider, 
            global::Cymevio.Common.Framework.Services.IFrameworkServiceProvider ifsp, global::Cymevio.Framework.Services.IMainService mainService,
            BaseQueryInfo result, bool select, bool textOutput)
        {
            // With ResultCounter at 2, all is 3 and the first tab is named TabItem3.
            int all = ResultCounter + 1;
            // A null value adds no tab, leaves the counter unchanged and returns null.
            if (result.Value == null)
            {
                return null;
            }

            DevComponents.DotNetBar.TabItem tabItemEx = new DevComponents.DotNetBar.TabItem();
            // The title uses the result's Id, e.g. Result(5); the DataSet branch overwrites it.
            tabItemEx.Text = string.Format(titleFormat, result.Id);
            tabItemEx.Name = "TabItem" + all;

            if (result.Value is DataTable)
            {
                TableDataView tableDataView = new TableDataView();
                tableDataView.Dock = DockStyle.Fill;
                tableDataView.InitControl(ifsp, mainService);
                tableDataView.PopulateData((object)result.Value, result.Description, provider);
                tabItemEx.AttachedControl = tableDataView;
                resultTabControl.Controls.Add(tableDataView);
                resultTabControl.Tabs.Add(tabItemEx);
            }
            else if (result.Value is DataSet)
            {
                DataSet dataset = (DataSet) result.Value;
                foreach (DataTable table in dataset.Tables)
                {
                    // The first table reuses the tab created above; each later table, detected by
                    // the previous tab already holding a control, gets a new tab.
                    if (tabItemEx.AttachedControl != null)
                    {
                        tabItemEx = new DevComponents.DotNetBar.TabItem();
                        tabItemEx.Name = "TabItem" + all;
                    }
                    // DataSet tabs are titled by the running number: with all starting at 3 and
                    // two tables, they become Result(3)/TabItem3 and Result(4)/TabItem4.
                    tabItemEx.Text = string.Format(titleFormat, all);
                    TableDataView tableDataView = new TableDataView();
                    tableDataView.Dock = DockStyle.Fill;
                    tableDataView.InitControl(ifsp, mainService);
                    tableDataView.PopulateData((object)table, result.Description, provider);
                    tabItemEx.AttachedControl = tableDataView;
                    resultTabControl.Controls.Add(tableDataView);
                    resultTabControl.Tabs.Add(tabItemEx);
                    all = all + 1;
                }
            }
            else
            {
                // Type checks run before the Visualier flag, so an Image or Control value is shown
                // as such even when the flag says Chart.
                if (result.Value is Image)
                {
                    var imageVisualizer = new ImageVisualizer();
                    imageVisualizer.Dock = DockStyle.Fill;
                    // The cast to Bitmap throws InvalidCastException for an Image of another kind.
                    imageVisualizer.VisualizeImage((Bitmap)result.Value);
                    tabItemEx.AttachedControl = imageVisualizer;
                    resultTabControl.Controls.Add(imageVisualizer);
                    resultTabControl.Tabs.Add(tabItemEx);
                }
                else if (result.Value is Control)
                {
                    var control = (Control)result.Value;
                    control.Dock = DockStyle.Fill;
                    tabItemEx.AttachedControl = control;
                    resultTabControl.Controls.Add(control);
                    resultTabControl.Tabs.Add(tabItemEx);
                }
                else if ( result.Visualier == VisualizerType.Chart )
                {
                    // A chart result must implement IChartContainer, or this cast throws.
                    var chartControl = (IChartContainer)result.Value;
                    var chart = new ChartVisualizer();
                    chart.VisualizeData( chartControl );
                    chart.Dock = DockStyle.Fill;
                    tabItemEx.AttachedControl = chart;
                    resultTabControl.Controls.Add(chart);
                    resultTabControl.Tabs.Add(tabItemEx);
                } else
                {
                    //Represent the data tree in a tree view
                    //Add to the tab
                    TreeAdvancedDataView advancedDataView = new TreeAdvancedDataView();
                    advancedDataView.Dock = DockStyle.Fill;
                    advancedDataView.InitControl(ifsp, null, mainService, null, null);

                    // Every remaining value is cast to DataTree, so a value of any other type
                    // throws here.
                    advancedDataView.PopulateData(provider.ConnectionData, (DataTree)result.Value, string.Empty);

                    tabItemEx.AttachedControl = advancedDataView;
                    resultTabControl.Controls.Add(advancedDataView);
                    resultTabControl.Tabs.Add(tabItemEx);
                }
            }

            // The counter grows by one per call, even when a DataSet added several tabs.
            ResultCounter = ResultCounter + 1;

            // For a DataSet this is the last table's tab; with no tables it is a tab that was
            // never added.
            return tabItemEx;
        }
    }
}
