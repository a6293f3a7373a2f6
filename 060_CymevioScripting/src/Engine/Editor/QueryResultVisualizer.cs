/*
 * Turns one query result into a new tab of a DotNetBar TabControl, choosing the viewer by the
 * result's runtime type. A DataTable, and each table of a DataSet, goes to a table view; images go
 * to an image viewer; controls are hosted as they are; chart results go to a chart viewer;
 * anything else goes to a tree view. Each viewer is added to the tab control's Controls and
 * attached to its TabItem, which is returned to the caller. ResultCounter is instance state, so
 * tab names keep counting up across calls on the same visualizer.
 */
using System.Drawing;
using System.Windows.Forms;
using Cymevio.Common.Framework.Charting;
using Cymevio.Common.Framework.Services;
using Cymevio.Database.Logic.Win.Controls;
using Cymevio.Database.Objects;
using Cymevio.Database.Query;
using Cymevio.Database.Shared.Win.DataView;
using Cymevio.Framework.Services;
using DevComponents.DotNetBar;
using Cymevio.Database.Provider;
using TabControl = DevComponents.DotNetBar.TabControl;

namespace Cymevio.Scripting.Engine.Editor
{
    public class QueryResultVisualizer
    {
        /// <summary>
        /// "{0}" is filled with result.Id for single results and with the running counter for each
        /// DataSet table.
        /// </summary>
        private static readonly string titleFormat = "Result({0})";
        /// <summary>
        /// Advances by one per displayed result, even when a DataSet adds several tabs.
        /// </summary>
        int ResultCounter = 0;
        /// <summary>
        /// Display a visual content
        /// </summary>
        /// <param name="result"></param>
        public TabItem AddResultData(TabControl resultTabControl, DatabaseProvider provider, IFrameworkServiceProvider ifsp,
            IMainService mainService, BaseQueryInfo result, bool select, bool textOutput)
        {
           
            // If the data is null, return from the method
            if (result.Value == null)
            {
                // A null Value adds no tab, returns null and leaves ResultCounter unchanged.
                return null;
            }

            // Add the result in a new Tab
            int resultItemCount = resultTabControl.Tabs.Count;
            // One-based number for this call. Example: with ResultCounter at 2, this is 3 and the
            // tab is named "TabItem3".
            int ResultCounter2 = ResultCounter + 1;

            TabItem ti = new TabItem();

            ti.Text = string.Format(titleFormat, result.Id);
            ti.Name = "TabItem" + ResultCounter2.ToString();

            // Display the Result with a Visualizer once we found a non-parsable object
            if (result.Value is System.Data.DataTable)
            {
                TableDataView dataView = new TableDataView();
                dataView.Dock = DockStyle.Fill;
                dataView.InitControl(ifsp, mainService, null, null, null);
                dataView.PopulateData(result.Value, result.Description, provider);
                ti.AttachedControl = dataView;
                resultTabControl.Controls.Add(dataView);
                resultTabControl.Tabs.Add(ti);
            }
            // if the data is a dataset, display all the tables
            else if (result.Value is System.Data.DataSet)
            {
                // Each table gets its own tab item and the last one is returned; an empty
                // DataSet adds no tab but still returns the item.
                foreach (System.Data.DataTable table in ((System.Data.DataSet)result.Value).Tables)
                {
                    ti = new TabItem();
                    ti.Name = "TabItem" + ResultCounter2.ToString();
                    // Example: ResultCounter at 2 and a DataSet of three tables gives TabItem3 to
                    // TabItem5, titled Result(3) to Result(5); ResultCounter then becomes 3, so
                    // the next call's tab is also named "TabItem4".
                    ti.Text = string.Format(titleFormat, ResultCounter2);
                    TableDataView tdView = new TableDataView();
                    tdView.Dock = DockStyle.Fill;
                    tdView.InitControl(ifsp, mainService, null, null, null);
                    tdView.PopulateData(table, result.Description, provider);
                    ti.AttachedControl = tdView;
                    resultTabControl.Controls.Add(tdView);
                    resultTabControl.Tabs.Add(ti);
                    ResultCounter2++;
                }
            }
            // If image
            else if (result.Value is Image)
            {
                ImageVisualizer imageViewer = new ImageVisualizer();
                imageViewer.Dock = DockStyle.Fill;
                // The cast requires a Bitmap; any other Image subtype throws InvalidCastException.
                imageViewer.VisualizeImage((Bitmap)result.Value);
                ti.AttachedControl = imageViewer;
                resultTabControl.Controls.Add(imageViewer);
                resultTabControl.Tabs.Add(ti);
            }
            else if (result.Value is Control)
            {
                // The caller's own control is docked and placed inside the tab control instead of
                // being wrapped.
                Control imageViewer = (Control)result.Value;
                imageViewer.Dock = DockStyle.Fill;
                ti.AttachedControl = imageViewer;
                resultTabControl.Controls.Add(imageViewer);
                resultTabControl.Tabs.Add(ti);
            }
            // if chart
            else if (result.Visualizer == VisualizerType.CHART)
            {
                // Chosen by result.Visualizer rather than by type, so a Value that does not
                // implement IChartContainer throws InvalidCastException here.
                IChartContainer chart = (IChartContainer)result.Value;
                ChartVisualizer imageViewer = new ChartVisualizer();
                imageViewer.VisualizeData(chart);
                imageViewer.Dock = DockStyle.Fill;
                ti.AttachedControl = imageViewer;
                resultTabControl.Controls.Add(imageViewer);
                resultTabControl.Tabs.Add(ti);
            }
            // if object, xml or json
            else
            {
                {
                    TreeAdvancedDataView tdView = new TreeAdvancedDataView();
                    tdView.Dock = DockStyle.Fill;
                    tdView.InitControl(ifsp, mainService);
                    // The "as" cast turns any Value that is not a DataTree into null before it
                    // reaches PopulateData.
                    tdView.PopulateData(provider.ConnectionData, result.Value as DataTree, "");
                    ti.AttachedControl = tdView;
                    resultTabControl.Controls.Add(tdView);
                    resultTabControl.Tabs.Add(ti);
                }
            }
            
            // Reached for every non-null result, including an empty DataSet that added no tab but
            // still returns the unattached item.
            ResultCounter++;
            return ti;
        }
    }
}
