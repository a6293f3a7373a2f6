/*
 * Edits the series collection of a chart on a page, one list-view item per Series with the Series
 * object kept in the item's Tag. Selecting an item makes that series currentSerie, shows it in the
 * property grid and loads its name, chart type, Y/X columns and label flag into the side controls,
 * whose change handlers write edits straight back into currentSerie. InitData must run first: it
 * stores the designer, chart data and data set, fills the column combos from the first table and
 * binds the chart-type combo. Add, copy and remove change chart.Series and the list together;
 * adding ends in Apply, which pulls the combo values into the current series, validates and asks
 * the designer to redraw.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using DevComponents.DotNetBar;
using DevComponents.DotNetBar.Controls;
using Cymevio.Charting.Core.Data;
using Cymevio.Charting.Win.Dialogs;
using Cymevio.Charting.Win.Pages;

namespace Cymevio.Charting.Win
{
    public partial class MSChartSeries : MSPageBase
    {
        #region Fields...
        /// <summary>
        /// One generator shared by every GetRandomColor call, so successive calls draw from one
        /// sequence.
        /// </summary>
        private readonly Random random = new Random();
        private ChartData chartData;
        private IChartDesigner chartDesigner;
        /// <summary>
        /// Set only from chartDesigner.Chart in InitData; while it is null ChartSerie returns
        /// without styling anything.
        /// </summary>
        private System.Windows.Forms.DataVisualization.Charting.Chart CurrentChart;
        private DataSet dataSet;
        private DataTable table;
        /// <summary>
        /// The Series behind the selected list item; most handlers return early while it is null,
        /// and it keeps pointing at the last series when the selection is cleared.
        /// </summary>
        private Series currentSerie;
        private Bar bar1;
        private ButtonItem btnAddSerie;
        private ButtonItem btnCopy;
        private ButtonItem btnDelete;
        private CheckBox cbShowLabel;
        private ComboBox cbSerieType;
        private ComboBox cbValueX;
        private ComboBox cbValueY;
        private ColumnHeader columnHeader1;
        private ContextMenuStrip contextMenuStrip1;
        private Label label1;
        private Label label3;
        private Label label5;
        private Label label6;
        private LabelItem labelItem1;
        public ListViewEx lvSeries;
        private Panel panel1;
        /// <summary>
        /// Holds the first table's name once InitData finds a table; stays empty otherwise.
        /// </summary>
        private string tableName = string.Empty;
        private TextBox tbSerieName;
        private ToolStripMenuItem addToolStripMenuItem;
        private ToolStripMenuItem copySerieToolStripMenuItem;
        private ToolStripMenuItem removeSerieToolStripMenuItem;
        private ToolStripSeparator toolStripSeparator1;
        private ToolStripSeparator toolStripSeparator2;
        private ToolStripMenuItem propertiesToolStripMenuItem;
        private SplitContainer splitContainer1;
        private SplitContainer splitContainer2;
        private AdvPropertyGridEx advPropertyGrid;
        #endregion

        #region Misc
        public MSChartSeries()
        {
            InitializeComponent();

            Dock = DockStyle.Fill;

            // The detail panel starts hidden; the selection handler hides it again whenever no
            // item is selected.
            panel1.Visible = false;

            // These three Series properties are kept out of the property grid.
            advPropertyGrid.IgnoredProperties = new[] { "Points", "EmptyPointStyle", "ToolTip" };
        }

        public void ChangeVisibility() 
        { 

        }

        /// <summary>
        /// Stores the designer, chart data and data set for later handlers, then fills the combos;
        /// the data set may be null or have no tables, in which case both column lists stay empty.
        /// </summary>
        public override void InitData(IChartDesigner chartDesigner, ChartData cdata, DataSet dataSet)
        {
            if (chartDesigner != null)
            {
                // Without a designer CurrentChart stays null, so chart-area 3D styling in
                // ChartSerie is skipped; chartDesigner itself is still stored, and Apply calls it.
                CurrentChart = chartDesigner.Chart;
            }

            chartData = cdata;
            this.dataSet = dataSet;
            this.chartDesigner = chartDesigner;

            if (dataSet != null && dataSet.Tables.Count > 0)
            {
                table = dataSet.Tables[0];
                tableName = table.TableName;

                // Only the Y list gets a leading empty entry; picking it sets YValueMembers to an
                // empty string. The X list has no such entry.
                cbValueY.Items.Add(string.Empty);
                foreach (DataColumn col in table.Columns)
                {
                    cbValueX.Items.Add(col.ColumnName);
                    cbValueY.Items.Add(col.ColumnName);
                }
            }

            // Binding to every SeriesChartType value makes SelectedItem a boxed SeriesChartType,
            // which RetrieveData and the type handler cast directly.
            cbSerieType.DataSource = Enum.GetValues(typeof(SeriesChartType));
        }

        /// <summary>
        /// Rebuilds the list from chart.Series, one item per existing series, without selecting
        /// any.
        /// </summary>
        public override void AddItems()
        {
            lvSeries.Items.Clear();

            //Add previous loaded one
            foreach (var csdata in chart.Series)
            {
                AddItem(csdata);
            }
        }

        /// <summary>
        /// Checks chartData.Series rather than chart.Series, stops at the first problem, shows one
        /// error dialog and returns false; an empty collection fails at once. A series fails when
        /// it takes data from a column but names none, or uses fixed values but has none.
        /// </summary>
        internal override bool ValidatePage()
        {
            if (chartData.Series.Count == 0)
            {
                ShowErrorDialog("Please add at least one chart series.");
                return false;
            }

            foreach (ChartSerieData csdata in chartData.Series)
            {
                if (csdata.DataFromColumn && csdata.ValueColumn == string.Empty)
                {
                    ShowErrorDialog("Serie '" + csdata.Name + "' value column could not be empty.");
                    return false;
                }

                if (csdata.UseFixedValues && csdata.YValueAsString.Length == 0)
                {
                    ShowErrorDialog("Serie '" + csdata.Name + "' values could not be empty.");
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// The item's Tag carries the Series itself, which the selection, delete and copy paths
        /// read back; returning the item lets callers select it and so fire the selection handler.
        /// </summary>
        ListViewItem AddItem(Series serieData)
        {
            var item = new ListViewItem();
            item.Tag = serieData;
            item.Text = serieData.Name;
            lvSeries.Items.Add(item);
            return item;
        }

        /// <summary>
        /// Setting each control's value fires its change handler whenever the value differs, so the
        /// series receives the same values back while they load.
        /// </summary>
        public void InitSerie(Series csdata)
        {
            tbSerieName.Text = csdata.Name;

            cbSerieType.SelectedItem = csdata.ChartType;

            // A series bound to "Sales" selects that entry; with no member the combo is cleared
            // first, whose handler may store null, and the next line then puts string.Empty back.
            if (currentSerie.YValueMembers.Length > 0)
                cbValueY.SelectedItem = currentSerie.YValueMembers;
            else
            {
                cbValueY.SelectedIndex = -1;
                currentSerie.YValueMembers = string.Empty;
            }

            // Same pattern for the X column: clear the selection, then reset the member to
            // string.Empty after the handler has run.
            if (currentSerie.XValueMember.Length > 0)
                cbValueX.SelectedItem = currentSerie.XValueMember;
            else
            {
                cbValueX.SelectedIndex = -1;
                currentSerie.XValueMember = string.Empty;
            }

            cbShowLabel.Checked = currentSerie.IsValueShownAsLabel;
        }

        /// <summary>
        /// Copies the combo selections into currentSerie; a combo with no selection leaves that
        /// member untouched. Runs before the selection changes and at the start of Apply.
        /// </summary>
        public void RetrieveData()
        {
            if (currentSerie == null)
                return;

            // The cast needs a selected chart type, which the DataSource bound in InitData
            // supplies.
            currentSerie.ChartType = (SeriesChartType)cbSerieType.SelectedItem;

            if (cbValueY.SelectedItem != null)
                currentSerie.YValueMembers = (string)cbValueY.SelectedItem;

            if (cbValueX.SelectedItem != null)
                currentSerie.XValueMember = (string)cbValueX.SelectedItem;
        }

        /// <summary>
        /// Refills both column lists from the named table; unlike InitData, no empty Y entry is
        /// added. Existing X and Y members are then reselected when set.
        /// </summary>
        private void TableSelected(string TableName)
        {
            cbValueY.Items.Clear();
            cbValueX.Items.Clear();

            if (dataSet == null)
                return;

            foreach (DataColumn col in dataSet.Tables[TableName].Columns)
            {
                cbValueY.Items.Add(col.ColumnName);
                cbValueX.Items.Add(col.ColumnName);
            }

            //Update column selection
            if (currentSerie.YValueMembers.Length > 0)
                cbValueY.SelectedItem = currentSerie.YValueMembers;

            if (currentSerie.XValueMember.Length > 0)
                cbValueX.SelectedItem = currentSerie.XValueMember;
        }

        internal override void UpdateChartFromPage()
        {
        }

        /// <summary>
        /// Builds a new series under a fresh name and copies the assigned appearance and binding
        /// properties; the copy starts with no points. Selecting its item makes it current through
        /// the selection handler, and no Apply follows.
        /// </summary>
        private void btnCopy_Click(object sender, EventArgs e)
        {
            if (currentSerie == null)
                return;

            var copy = new Series();

            copy.Name = GetUniqueSerieName();
            copy.BackGradientStyle = currentSerie.BackGradientStyle;
            copy.BorderColor = currentSerie.BorderColor;
            copy.ChartArea = currentSerie.ChartArea;
            copy.ChartType = currentSerie.ChartType;
            copy.Color = currentSerie.Color;
            copy.CustomProperties = currentSerie.CustomProperties;
            copy.Palette = currentSerie.Palette;
            copy.MarkerStyle = currentSerie.MarkerStyle;
            copy.Font = currentSerie.Font;
            copy.Enabled = currentSerie.Enabled;
            copy.BorderDashStyle = currentSerie.BorderDashStyle;
            copy.XValueMember = currentSerie.XValueMember;
            copy.YValueMembers = currentSerie.YValueMembers;
            copy.XAxisType = currentSerie.XAxisType;
            chart.Series.Add(copy);
            var item = AddItem(copy);
            item.Selected = true;
        }

        private void btnAddSerie_Click(object sender, EventArgs e)
        {
            AddNewSerie();


        }

        /// <summary>
        /// CreateNewSerie already adds the series to chart.Series, so this method only lists it,
        /// selects it and runs Apply to redraw.
        /// </summary>
        private void AddNewSerie()
        {
            //Auto generate serie name
            var name = GetUniqueSerieName();

            var serie = CreateNewSerie(name);

            var item = AddItem(serie);
            item.Selected = true;
            Apply();
        }
        /// <summary>
        /// Returns a series already added to chart.Series, so callers must not add it again. Its Y
        /// member is its own name, e.g. "Serie3", and it sits in the "Default" area that ChartSerie
        /// looks up by name.
        /// </summary>
        public Series CreateNewSerie(string serieName)
        {
            var serie = new Series(serieName);
            serie.IsValueShownAsLabel = false;
            serie.YValueMembers = serieName;

            serie.ShadowColor = Color.Transparent;


            serie.BorderColor = Color.FromArgb(180, 26, 59, 105);
            serie.ChartArea = "Default";
            serie.Color = Color.FromArgb(65, 140, 240);
            serie.CustomProperties = "DrawingStyle=Cylinder";
            serie.XValueType = ChartValueType.Auto;
            chart.Series.Add(serie);

            return serie;
        }

        /// <summary>
        /// Averages each random channel (0–255) with the matching channel of mix using integer
        /// division; random red 200 with mix.R 100 gives 150. The result is opaque.
        /// </summary>
        public Color GetRandomColor(Color mix)
        {
            Int32 red = random.Next(256);
            Int32 green = random.Next(256);
            Int32 blue = random.Next(256);

            // mix the color
            red = (red + mix.R) / 2;
            green = (green + mix.G) / 2;
            blue = (blue + mix.B) / 2;

            Color color = Color.FromArgb(red, green, blue);

            return color;
        }

        /// <summary>
        /// Returns "Serie" plus the smallest n from 1 up that no series uses; with Serie1 and
        /// Serie3 present it yields Serie2. The loop ends because the name list is finite.
        /// </summary>
        string GetUniqueSerieName()
        {
            var serieName = "Serie";

            var names = new List<string>(chart.Series.Count);
            foreach (var series in chart.Series)
            {
                names.Add(series.Name);
            }
            var rname = 1;
            while (true)
            {
                serieName = "Serie" + rname;

                if (!names.Contains(serieName))
                {
                    break;
                }

                rname++;

            }

            return serieName;
        }

        /// <summary>
        /// RetrieveData runs before currentSerie is replaced, so the outgoing series receives the
        /// combo values; swapping the order would write the old selections into the new series.
        /// </summary>
        private void listViewEx1_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (lvSeries.SelectedItems.Count == 0)
            {
                panel1.Visible = false;
                return;
            }

            RetrieveData();


            var item = lvSeries.SelectedItems[0];

            // The selected series feeds both the property grid and the side controls.
            currentSerie = item.Tag as Series;
            advPropertyGrid.SelectedObject = currentSerie;

            InitSerie(currentSerie);
        }

        /// <summary>
        /// Renames the series as the user types; a rejected name raises ArgumentException, and the
        /// series and list text then keep their previous value.
        /// </summary>
        private void tbSerieName_TextChanged(object sender, EventArgs e)
        {
            if (currentSerie == null)
                return;

            try
            {
                currentSerie.Name = tbSerieName.Text;
            }
            catch (ArgumentException)
            {
                return;
            }

            // Assumes an item is selected, which holds while a series is loaded through the
            // selection handler.
            var item = lvSeries.SelectedItems[0];
            item.Text = currentSerie.Name;

        }

        private void cbArgCo_SelectedIndexChanged(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// With no selection SelectedItem is null, and null is stored as the Y member.
        /// </summary>
        private void cbValueCol_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (currentSerie == null)
                return;

            currentSerie.YValueMembers = (string)cbValueY.SelectedItem;
        }

        /// <summary>
        /// Removes the selected series from both chart.Series and the list; any exception is
        /// reported in a message box instead of propagating.
        /// </summary>
        private void btnDelete_Click(object sender, EventArgs e)
        {
            if (lvSeries.SelectedItems.Count == 0)
                return;

            try
            {
                var item = lvSeries.SelectedItems[0];
                var serieData = item.Tag as Series;

                chart.Series.Remove(serieData);
                item.Remove();
            }catch(Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        private void cbSerieType_SelectedIndexChanged(object sender, EventArgs e)
        {
        }

        private void cbDataLabel_CheckStateChanged(object sender, EventArgs e)
        {
            var series = currentSerie;
            if (series == null)
                return;
        }

        private void rbtnValueColumn_CheckedChanged(object sender, EventArgs e)
        {
            cbValueY.Enabled = true;
            cbValueX.Enabled = true;
        }

        private void rbFixedValueArgu_CheckedChanged(object sender, EventArgs e)
        {
            cbValueY.Enabled = false;
            cbValueX.Enabled = false;
        }

        /// <summary>
        /// Writes the chosen type to the current series, then applies that type's default styling.
        /// </summary>
        private void cbSerieType_SelectedIndexChanged_1(object sender, EventArgs e)
        {
            var series = currentSerie;
            if (series == null)
                return;

            series.ChartType = (SeriesChartType)cbSerieType.SelectedItem;

            //Update Datapoint sample type for pie chart
            ChartSerie(series);
        }

        private void tbFixValue_TextChanged(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Splits on ';' and drops empty pieces, so "1;;2" gives two parts, then runs the apply
        /// path; any exception appears in a message box with a hand icon.
        /// </summary>
        private void TryToConvertValues(string text)
        {
            try
            {
                var values = text.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries);

                btnApply_Click(null, null);
            }
            catch (Exception ex)
            {
                MessageBox.Show(this, ex.Message, "", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }

        /// <summary>
        /// Rebuilds the column lists from the table named in the chart data.
        /// </summary>
        private void cbTables_SelectedIndexChanged(object sender, EventArgs e)
        {
            TableSelected(chartData.TableName);
        }

        private void cbArguments_CheckedChanged(object sender, EventArgs e)
        {
        }



        /// <summary>
        /// As with Y, an empty selection stores null as the X member.
        /// </summary>
        private void cbValueX_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (currentSerie == null)
                return;

            currentSerie.XValueMember = (string)cbValueX.SelectedItem;
        }

        private void btnApply_Click(object sender, EventArgs e)
        {
            Apply();
        }

        /// <summary>
        /// Order matters: control values go into the series first, validation shows its dialog on
        /// failure, and the designer redraws whichever result ValidatePage returns.
        /// </summary>
        private void Apply()
        {
            RetrieveData();

            //Validate
            ValidatePage();

            chartDesigner.VisualizeChart();
        }

        private void rbValueColumnX_CheckedChanged(object sender, EventArgs e)
        {

        }

        private void tbFixedValueX_TextChanged(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Applies per-type custom properties to a series; Bar is left as is, and Pie and Funnel
        /// also reset the 3D style of the chart area the series uses in CurrentChart.
        /// </summary>
        protected void ChartSerie(Series serie)
        {
            if (CurrentChart == null)
                return;

            if (serie.ChartType == SeriesChartType.Bar)
            {
                return;

            }
            else if (serie.ChartType == SeriesChartType.Pie)
            {
                // Pie settings are string custom properties; the chart area gets inclination 15,
                // rotation 10 and perspective 10 with no walls.
                serie["3DLabelLineSize"] = "100";

                CurrentChart.ChartAreas[serie.ChartArea].Area3DStyle.Inclination = 15;
                CurrentChart.ChartAreas[serie.ChartArea].Area3DStyle.Rotation = 10;
                CurrentChart.ChartAreas[serie.ChartArea].Area3DStyle.Perspective = 10;
                CurrentChart.ChartAreas[serie.ChartArea].Area3DStyle.IsRightAngleAxes = false;
                CurrentChart.ChartAreas[serie.ChartArea].Area3DStyle.WallWidth = 0;
                CurrentChart.ChartAreas[serie.ChartArea].Area3DStyle.IsClustered = false;

                serie["PieDrawingStyle"] = "SoftEdge";
                serie["PieLabelStyle"] = "OutsideInColumn";
                serie["PieOutsideLabelPlacement"] = "Right";
            }
            else if (serie.ChartType == SeriesChartType.Line)
            {

                serie.ChartType = SeriesChartType.Line;
            }
            else if (serie.ChartType == SeriesChartType.Funnel)
            {


                // Set funnel style properties
                serie["FunnelStyle"] = "YIsHeight";
                // Funnel3DDrawingStyle is written twice here; the later CircularBase value is the
                // one that remains.
                serie["FunnelLabelStyle"] = "OutsideInColumn";
                serie["FunnelOutsideLabelPlacement"] = "Right";
                serie["FunnelPointGap"] = "1";
                serie["Funnel3DDrawingStyle"] = "SoftEdge";

                serie.ChartType = SeriesChartType.Funnel;

                // Show funnel in 3D
                serie["Funnel3DRotationAngle"] = "5";
                serie["Funnel3DDrawingStyle"] = "CircularBase";
                serie["FunnelMinPointHeight"] = "0";

                CurrentChart.ChartAreas[serie.ChartArea].Area3DStyle.Inclination = 15;
                CurrentChart.ChartAreas[serie.ChartArea].Area3DStyle.Rotation = 10;
                CurrentChart.ChartAreas[serie.ChartArea].Area3DStyle.Perspective = 10;
                CurrentChart.ChartAreas[serie.ChartArea].Area3DStyle.IsRightAngleAxes = false;
                CurrentChart.ChartAreas[serie.ChartArea].Area3DStyle.WallWidth = 0;
                CurrentChart.ChartAreas[serie.ChartArea].Area3DStyle.IsClustered = false;
            }
            else if (serie.ChartType == SeriesChartType.Area)
            {
                serie.ChartType = SeriesChartType.Area;
            }
            else if (serie.ChartType == SeriesChartType.Pyramid)
            {
                // Pyramid settings touch only the series, not its chart area.
                serie["PyramidLabelStyle"] = "OutsideInColumn";
                serie["PyramidPointGap"] = "1";
                serie["PyramidMinPointHeight"] = "0";
                serie["Pyramid3DRotationAngle"] = "5";
                serie["Pyramid3DDrawingStyle"] = "SquareBase";
                serie["PyramidValueType"] = "Linear";

                serie.ChartType = SeriesChartType.Pyramid;
            }
            else if (serie.ChartType == SeriesChartType.Column)
            {
                serie.ChartType = SeriesChartType.Column;
            }
        }

        #endregion

        /// <summary>
        /// Writes the checkbox state into the current series's label flag; InitSerie triggers this
        /// when the loaded flag differs from the box.
        /// </summary>
        private void cbShowLabel_CheckedChanged(object sender, EventArgs e)
        {
            currentSerie.IsValueShownAsLabel = cbShowLabel.Checked;
        }

        private void cbXValueType_SelectedIndexChanged(object sender, EventArgs e)
        {

        }

        private void cbYValueType_SelectedIndexChanged(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Opens a modal properties dialog on the current series, named after it; the using block
        /// disposes the dialog once it closes.
        /// </summary>
        private void propertiesToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (currentSerie == null)
                return;

            using (ChartPropertiesDialog dialog = new ChartPropertiesDialog(currentSerie.Name))
            {
                dialog.Visualize(currentSerie);
                dialog.ShowDialog();
            }
        }
    }
}
