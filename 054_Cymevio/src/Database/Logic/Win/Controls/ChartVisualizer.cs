/*
 * Shows database query results and other numeric data as a chart inside a toolbar-topped user
 * control, and lets the user save, load, print, copy and export it. A DataTable comes in through
 * VisualizeData, is kept as otable, and is optionally transposed by Rotate2 into ntable.
 * _VisualizeData then binds ntable, making one series per column other than the chosen X column.
 * The toolbar handlers rerun that path when the X column, rotation or chart type changes, sharing
 * CurrentChartType, NameColumn, otable and ntable. Dictionaries and IChartContainer inputs bypass
 * binding and add points directly.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;

using Cymevio.Common.Gui;
using Cymevio.Common.Shared.Win;
using Cymevio.Database.Shared.Settings;
using Cymevio.Database.Shared.Win;
using Cymevio.Database.Shared.Win.Visualzer;
using Cymevio.Common.Framework;
using Cymevio.Common.Framework.Services;
using Cymevio.Common.Framework.Charting;


namespace Cymevio.Database.Logic.Win.Controls
{
    public class ChartVisualizer : UserControl, IDataVisualizer 
    {
        /// <summary>
        /// Applied to every series created from here on; UpdateChartTypes pushes it onto series
        /// that already exist.
        /// </summary>
        private SeriesChartType CurrentChartType = SeriesChartType.Column;
        private Dictionary<string, List<double>> dataList;
        /// <summary>
        /// Column whose values become the X values; "" means no X column is chosen.
        /// </summary>
        private string NameColumn = "";
        private string ChartFile = "";
        /// <summary>
        /// Table as last passed in, kept so toggling rotation can start again from the untransposed
        /// data.
        /// </summary>
        private DataTable otable;
        /// <summary>
        /// Table actually bound, either otable itself or its transposed copy; reused when only the
        /// X column changes.
        /// </summary>
        private DataTable ntable;
        private VisualizerSettings visSettings;
        private bool _Rotate = false;
        
        public ChartVisualizer()
        {
            // The designer adds two text items to the type combo. They are cleared below and
            // replaced by enum values, which the type handler's cast relies on.
            InitializeComponent();
            this.chart1.ChartAreas[0].AxisX.Enabled = AxisEnabled.False;
            this.chart1.ChartAreas[0].AxisX2.Enabled = AxisEnabled.False;
            this.chart1.ChartAreas[0].AxisY2.Enabled = AxisEnabled.False;

            this.cboxChartType.Items.Clear();
            foreach (object o in Enum.GetValues(typeof(SeriesChartType)))
                this.cboxChartType.Items.Add(o);
            // Fires the type handler, which sets CurrentChartType before the designer's
            // placeholder series is cleared on the next line.
            this.cboxChartType.SelectedItem = SeriesChartType.Column;
            this.chart1.Series.Clear();
        }

        public void UpdateChartTypes()
        {
            foreach (Series s in this.chart1.Series)
            {
                s.ChartType = CurrentChartType;
            }
            this.chart1.Invalidate();
        }

        /// <summary>
        /// Transposes the table: input column names from index 1 become rows, and input rows become
        /// columns named by their first cell. For example, a 2-row, 3-column table gives 3 columns
        /// and 2 rows. All output columns are string columns, so values arrive as text.
        /// </summary>
        private DataTable Rotate2(DataTable inputTable)
        {
            DataTable outputTable = new DataTable();

            // Add columns by looping rows

            // Header row's first column is same as in inputTable
            outputTable.Columns.Add(inputTable.Columns[0].ColumnName.ToString());

            // Header row's second column onwards, 'inputTable's first column taken
            int columnNumber = 1;
            foreach (DataRow Row in inputTable.Rows)
            {
                string newColName = Row[0].ToString();
                // A repeated first-cell value gets the running position appended. With rows "A",
                // "B", "A", the third column is named "A3".
                if (!outputTable.Columns.Contains(newColName))
                    outputTable.Columns.Add(newColName);
                else
                    outputTable.Columns.Add(newColName + columnNumber.ToString());
                columnNumber++;
            }

            // Add rows by looping columns        
            for (int rCount = 1; rCount <= inputTable.Columns.Count - 1; rCount++)
            {
                DataRow newRow = outputTable.NewRow();

                // First column is inputTable's Header row's second column
                newRow[0] = inputTable.Columns[rCount].ColumnName.ToString();
                for (int cCount = 0; cCount <= inputTable.Rows.Count - 1; cCount++)
                {
                    string colValue = inputTable.Rows[cCount][rCount].ToString();
                    newRow[cCount + 1] = colValue;
                }
                outputTable.Rows.Add(newRow);
            }
            return outputTable;
        }

        /// <summary>
        /// Also transposes, but into unnamed columns and keeping the cell objects. NameColumn is
        /// cleared because the old column names no longer exist. Three rows by two columns gives
        /// two rows by four columns, with each original column name in cell 0.
        /// </summary>
        public DataTable Rotate1(DataTable dt)
        {
            NameColumn = "";
            
            DataTable dtn = new DataTable();
            for (int j = 0; j <= dt.Rows.Count; j++)
                dtn.Columns.Add();
            int number;

            //Adding First column values to new DataTable
            number = 0;
            for (int i = 0; i < dt.Columns.Count; i++)
            {
                dtn.Rows.Add();
                dtn.Rows[number][0] = dt.Columns[i].ColumnName;
                number++;
            }

            //adding rest column values to new DataTable
            number = 0;
            for (int i = 0; i < dt.Columns.Count; i++)
            {
                for (int j = 0; j < dt.Rows.Count; j++)
                {
                    dtn.Rows[number][j + 1] = dt.Rows[j][number];
                }
                number++;
            }
            return dtn;
        }

        /// <summary>
        /// Flattens the table into one row per cell, walking column by column, so 2 rows by 3
        /// columns gives 6 rows. Group and XValue hold the column name and YValue holds the cell.
        /// </summary>
        public DataTable KeyValue(DataTable dt)
        {
            DataTable dtn = new DataTable();

            dtn.Columns.Add("Title");
            dtn.Columns.Add("Group");
            dtn.Columns.Add("XValue");
            dtn.Columns.Add("YValue");

            int number = 0;
            for (int i = 0; i < dt.Columns.Count; i++)
            {
                for (int j = 0; j < dt.Rows.Count; j++)
                {
                    dtn.Rows.Add();
                    dtn.Rows[number]["Group"] = dt.Columns[i].ColumnName;
                    // A fresh row's Title is empty, so Title ends up as "." followed by the column
                    // name.
                    dtn.Rows[number]["Title"] = dtn.Rows[number]["Title"].ToString() + "." + dt.Columns[i].ColumnName;
                    dtn.Rows[number]["XValue"] = dt.Columns[i].ColumnName;
                    object o = dt.Rows[j][i];
                    dtn.Rows[number]["YValue"] = o;
                    number++;
                }
            }
            return dtn;
        }

        public DataTable AddXValueMember(DataTable dt)
        {
            dt.Columns.Add("XValueMember");

            int d = 0;
            // The loop includes the added column itself, and every pass overwrites the same cell.
            // The value each row keeps is therefore the one copied from the last original column.
            for (int i = 0; i < dt.Columns.Count; i++)
            {
                for (int j = 0; j < dt.Rows.Count; j++)
                {
                    object o = dt.Rows[j][i];
                    dt.Rows[j]["XValueMember"] = o;
                    d++;
                }
            }
            return dt;
        }

        /// <summary>
        /// Null input leaves the chart and all stored state unchanged.
        /// </summary>
        public void VisualizeData(DataTable otable)
        {
            if (otable == null) return;
            this.otable = otable;
            if (this._Rotate)
            {
                ntable = Rotate2(otable);
            }
            else
            {
                ntable = otable;
            }

            _VisualizeData(ntable);
        }
        /// <summary>
        /// Rebuilds the X-column picker, then the series, then binds. The blank first entry lets
        /// the user choose no X column.
        /// </summary>
        public void _VisualizeData(DataTable table)
        {
            this.cboxName.Items.Clear();
            this.cboxName.Items.Add("");
            bool found = false;
            foreach (DataColumn dc in table.Columns)
            {
                if (dc.ColumnName == NameColumn) found = true;
                this.cboxName.Items.Add(dc.ColumnName);
            }
            // A remembered X column missing from this table is dropped, so the binding never names
            // an absent column.
            if (!found) NameColumn = "";
            // The picker's handler only redraws when the selection differs from NameColumn, so
            // this assignment does not rebind again.
            this.cboxName.SelectedItem = NameColumn;
          
            this.chart1.ChartAreas[0].AxisX.Enabled = AxisEnabled.False;
            this.chart1.Series.Clear();
            foreach (DataColumn column in table.Columns)
            {
                // Binary columns cannot be plotted and get no series.
                if (column.DataType == typeof(Byte[]))
                    continue;
                // These three types accept one series. The check runs before the X-column test, so
                // the message appears as soon as a second column follows the first series.
                if (   this.CurrentChartType==SeriesChartType.Renko
                    || this.CurrentChartType==SeriesChartType.ThreeLineBreak
                    || this.CurrentChartType==SeriesChartType.Kagi)
                        if (this.chart1.Series.Count==1){
                            MessageBox.Show(this,"For '"+this.CurrentChartType.ToString()+"' chart type only one data serie is allowed.","Error",MessageBoxButtons.OK,MessageBoxIcon.Error);
                            break;
                        }
                
                if (column.ColumnName != NameColumn){
                    Series serie = new Series(column.ColumnName);
                    // With NameColumn empty, no column is named for X.
                    serie.XValueMember = NameColumn;
                    serie.YValueMembers = column.ColumnName;
                    serie.IsValueShownAsLabel = true;
                    serie.ChartType = this.CurrentChartType;
                    serie.Palette = ChartColorPalette.BrightPastel;
                    this.chart1.Series.Add(serie);
                    
                }
            }
            this.chart1.ChartAreas[0].AxisX.LabelStyle.Enabled = true;
            this.chart1.ChartAreas[0].AxisX.Enabled = AxisEnabled.True;
            this.chart1.Tag=table.TableName;
            // Binding happens only at DataBind below; the series read their values from the named
            // columns then.
            this.chart1.DataSource = table;
            
            this.chart1.DataBind();
        }
        
        /// <summary>
        /// Adds points directly instead of binding, one series per key, with X taken from each
        /// value's position in its list.
        /// </summary>
        public void VisualizeData(Dictionary<string, List<double>> dataList)
        {
            this.dataList = dataList;
            chart1.Series.Clear();

            ChartColorPalette palette = ChartColorPalette.Pastel;

            foreach (string name in dataList.Keys)
            {
                if (   this.CurrentChartType==SeriesChartType.Renko
                    || this.CurrentChartType==SeriesChartType.ThreeLineBreak
                    || this.CurrentChartType==SeriesChartType.Kagi)
                        if (this.chart1.Series.Count==1){
                            MessageBox.Show(this,"For '"+this.CurrentChartType.ToString()+"' chart type only one data serie is allowed.","Error",MessageBoxButtons.OK,MessageBoxIcon.Error);
                            break;
                        }
                Series s = new Series(name);
                s.Palette = ChartColorPalette.BrightPastel;
                chart1.Series.Add(s);
                s.ChartType = this.CurrentChartType;
                // This palette overrides the one set above, so these series use Pastel.
                s.Palette = palette;
                List<double> l = dataList[name];
                for (int i = 0; i < l.Count; i++)
                {
                    s.Points.AddY(l[i]);
                }
            }
        }
        public void VisualizeData(object data, IMessageService ims)
        {
            return;
        }

        public void ClearVisulizer()
        {
        }

        /// <summary>
        /// Setting the index fires the type handler. visSettings is assigned first, so the handler
        /// writes the same index back.
        /// </summary>
        public void InitSettings(VisualizerSettings visSet)
        {
            this.visSettings = visSet;
            this.cboxChartType.SelectedIndex = visSet.LastUsedChart;
        }

        public void InitData(DataTable data)
        {
            return;
        }

        private void cb3DChart_Click(object sender, EventArgs e)
        {
            this.chart1.ChartAreas[0].Area3DStyle.Enable3D = this.cb3DChart.Checked;
        }

        private void btnProp_Click(object sender, EventArgs e)
        {
            using (PropertiesDialog pd = new PropertiesDialog())
            {
                pd.Visualize(chart1);
                pd.ShowDialog(this);
            }
        }
        private void btnFullScreen_Click(object sender, EventArgs e)
        {
            GuiHelper.ShowFullScreen(this);
        }

        /// <summary>
        /// Puts the given chart in place of the current one. BringToFront matters because a
        /// Fill-docked control must be frontmost to take only the space left below the top-docked
        /// bar.
        /// </summary>
        public void VisualizeChart(Chart chart)
        {
            if (this.chart1 != null)
            {
                this.Controls.Remove(this.chart1);
                this.chart1 = chart;
                this.Controls.Add(this.chart1);
                this.chart1.BringToFront();
            }
            chart.Dock = DockStyle.Fill;
            this.chart1.Invalidate();
        }

        /// <summary>
        /// Chart types come from each container series, so the type picker is hidden to keep it
        /// from overriding them. Points are added by Y only.
        /// </summary>
        public void VisualizeData(IChartContainer chartContainer)
        {
            cboxChartType.Visible = false;
            chart1.Series.Clear();
            foreach (var series in chartContainer.Series)
            {		
                Series newseries = new Series();
            	newseries.ChartArea =this.chart1.ChartAreas[0].Name;
				newseries.ChartType=GetChartType(series.ChartType);
				foreach (var dat in series.Data)			
					newseries.Points.AddY(dat);
        	   	chart1.Series.Add(newseries);
			}
            chart1.Invalidate();
        }

        /// <summary>
        /// Matches an enum name ignoring case, so "line" gives Line. A name that matches nothing,
        /// such as "foo", falls back to Spline.
        /// </summary>
        private SeriesChartType GetChartType(string chartType)
        {
            foreach (SeriesChartType type in Enum.GetValues(typeof(SeriesChartType)))
            {
                if (String.Equals(type.ToString(), chartType, StringComparison.OrdinalIgnoreCase))
                {
                    return type;
                }
            }
            return SeriesChartType.Spline;
        }

        private void SetSize()
        {
            chart1.Location = new Point(10, 10);
            chart1.Size = new Size(ClientRectangle.Width - 20, ClientRectangle.Height - 20);
        }

        private void cboxRotate_CheckedChanged(object sender, DevComponents.DotNetBar.CheckBoxChangeEventArgs e)
        {
            // Ignored until a table has been shown, since there is nothing to rotate.
            if (otable == null)
                return;
            this._Rotate = this.cboxRotate.Checked;
            // Always starts from otable, so turning rotation off restores the untransposed table.
            this.VisualizeData(otable);
        }

        private void cboxChartType_SelectedIndexChanged_1(object sender, EventArgs e)
        {
            // The cast holds because the constructor filled the combo with SeriesChartType values
            // only.
            this.CurrentChartType = (SeriesChartType)this.cboxChartType.SelectedItem;
            UpdateChartTypes();
            if (visSettings != null) visSettings.LastUsedChart = this.cboxChartType.SelectedIndex;
        }

        private void cboxChartType_Click(object sender, EventArgs e)
        {

        }

        private void chart1_Click(object sender, EventArgs e)
        {

        }

        private void cboxName_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The blank entry yields "", which means no X column.
            string colName = this.cboxName.SelectedItem as string;
            if (this.NameColumn != colName)
            {
                this.NameColumn = colName;
                // Rebinds ntable rather than otable, keeping the current rotation.
                this._VisualizeData(this.ntable);
            }

        }

        /// <summary>
        /// Writes the chart's serialized layout and data. The file is chosen only the first time;
        /// later saves, including after Open, overwrite the same path without asking.
        /// </summary>
        private void saveToolStripButton_Click(object sender, EventArgs e)
        {
            try
            {
                this.chart1.Serializer.Content = SerializationContents.Default;
                MemoryStream ms = new MemoryStream();
                this.chart1.Serializer.Save(ms);
                // A path returned empty leaves ChartFile empty, so the next save asks again.
                if (this.ChartFile==""){
                    this.ChartFile=GuiUtil.SaveFile(null, ".mschart", "MSChart File (*.mschart)|*.mschart");
				}
				if (this.ChartFile.Length>0)
					File.WriteAllBytes(this.ChartFile, ms.ToArray());
                
            }catch(Exception ex) {
				MessageBox.Show(this,ex.Message);
			}
        }

        /// <summary>
        /// Renders the chart to BMP in memory and puts the resulting bitmap on the clipboard.
        /// </summary>
        private void copyToolStripButton_Click(object sender, EventArgs e)
        {
            try {
				MemoryStream ms = new MemoryStream();
				chart1.SaveImage(ms, ImageFormat.Bmp);
				Clipboard.SetDataObject(new Bitmap(ms));
			
			}catch(Exception ex) {
				MessageBox.Show(ex.Message);
			}
        }

        private void btnPrint_Click(object sender, EventArgs e)
        {
            try
            {
				// Passing true shows the print dialog first.
				chart1.Printing.Print(true);
			}
			catch(Exception ex) {
				MessageBox.Show(this,ex.Message);
			}
        }

        private void btnExport_Click(object sender, EventArgs e)
        {
            try {
				SaveFileDialog sd = new SaveFileDialog();
                sd.Filter="Bitmap (*.bmp)|*.bmp|" +
                    "JPEG (*.jpg)|*.jpg|" +
                    "EMF (*.emf)|*.emf|" +
                    "PNG (*.png)|*.png|" +
                    "SVG (*.svg)|*.svg|" +
                    "GIF (*.gif)|*.gif|" +
                    "TIFF (*.tif)|*.tif";
                // The filter index is 1-based, so 2 preselects JPEG.
                sd.FilterIndex=2;
                sd.RestoreDirectory=true;
				if (sd.ShowDialog()==System.Windows.Forms.DialogResult.OK){
                    ChartImageFormat format=ChartImageFormat.Bmp;
                    // The format is chosen from the name's ending, case-sensitively. Endings not
                    // listed, including upper-case ones, are saved as BMP. The chart can't write
                    // SVG, so that ending is refused instead of getting BMP data.
                    if (sd.FileName.EndsWith("bmp")) 
                        format=ChartImageFormat.Bmp;
                    else if (sd.FileName.EndsWith("jpg"))
                        format=ChartImageFormat.Jpeg;
                    else if (sd.FileName.EndsWith("emf"))
                        format=ChartImageFormat.Emf;
                    else if (sd.FileName.EndsWith("gif"))
                        format=ChartImageFormat.Gif;
                    else if (sd.FileName.EndsWith("png"))
                        format=ChartImageFormat.Png;
                    else if (sd.FileName.EndsWith("tif"))
                        format=ChartImageFormat.Tiff;
                    else if (sd.FileName.EndsWith("svg"))
                        throw new NotSupportedException("The chart can't be saved as SVG.");
					chart1.SaveImage(sd.FileName, format);
                }
			}
			catch(Exception ex) {
				MessageBox.Show(this,ex.Message);
			}
        }

        /// <summary>
        /// Replaces the chart's content with a saved .mschart file. The path is remembered so a
        /// later Save writes back to it.
        /// </summary>
        private void btnLoad_Click(object sender, EventArgs e)
        {
            try
            {
                string[] files = GuiUtil.OpenFile(null, "MSChart File (*.mschart)|*.mschart",false);
				// Only the first selected file is used.
				if (files.Length>0){
                    MemoryStream ms = new MemoryStream(File.ReadAllBytes(files[0])); 
                    ms.Seek(0, SeekOrigin.Begin);
                    this.chart1.Serializer.Load(ms); 
                    ms.Close();
                    this.ChartFile=files[0];
                }
            }catch(Exception ex) {
				MessageBox.Show(this,ex.Message);
			}
            
        }

        /// <summary>
        /// Holds designer components that need disposal; Dispose releases them with the control.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private DevComponents.DotNetBar.Bar bar1;
        private DevComponents.DotNetBar.ButtonItem btnSave;
        private DevComponents.DotNetBar.ButtonItem btnCopy;
        private DevComponents.DotNetBar.ComboBoxItem cboxChartType;
        private DevComponents.Editors.ComboItem comboItem1;
        private DevComponents.Editors.ComboItem comboItem2;
        private DevComponents.DotNetBar.LabelItem labelItem1;
        private DevComponents.DotNetBar.CheckBoxItem cb3DChart;
        private DevComponents.DotNetBar.ButtonItem btnProp;
        private DevComponents.DotNetBar.ButtonItem btnFullScreen;
        private System.Windows.Forms.DataVisualization.Charting.Chart chart1;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip1;
        private System.Windows.Forms.SplitContainer splitContainer2;
        private DevComponents.DotNetBar.ComboBoxItem comboBoxItem1;
        private DevComponents.Editors.ComboItem comboItem3;
        private DevComponents.Editors.ComboItem comboItem4;
        private DevComponents.DotNetBar.ComboBoxItem cboxName;
        private DevComponents.DotNetBar.CheckBoxItem cboxRotate;
        private DevComponents.DotNetBar.LabelItem labelItem2;
        private DevComponents.DotNetBar.ButtonItem btnPrint;
        private DevComponents.DotNetBar.ButtonItem btnExport;
        private DevComponents.DotNetBar.ButtonItem btnLoad;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer-generated layout. It docks the toolbar to the top and the chart to fill the
        /// rest, and wires each toolbar item to its handler. The two "Curve" and "Bar" entries in
        /// the type combo are discarded by the constructor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ChartVisualizer));
            System.Windows.Forms.DataVisualization.Charting.ChartArea chartArea1 = new System.Windows.Forms.DataVisualization.Charting.ChartArea();
            System.Windows.Forms.DataVisualization.Charting.Legend legend1 = new System.Windows.Forms.DataVisualization.Charting.Legend();
            System.Windows.Forms.DataVisualization.Charting.Series series1 = new System.Windows.Forms.DataVisualization.Charting.Series();
            this.bar1 = new DevComponents.DotNetBar.Bar();
            this.btnSave = new DevComponents.DotNetBar.ButtonItem();
            this.btnCopy = new DevComponents.DotNetBar.ButtonItem();
            this.labelItem1 = new DevComponents.DotNetBar.LabelItem();
            this.cboxChartType = new DevComponents.DotNetBar.ComboBoxItem();
            this.comboItem1 = new DevComponents.Editors.ComboItem();
            this.comboItem2 = new DevComponents.Editors.ComboItem();
            this.comboBoxItem1 = new DevComponents.DotNetBar.ComboBoxItem();
            this.comboItem3 = new DevComponents.Editors.ComboItem();
            this.comboItem4 = new DevComponents.Editors.ComboItem();
            this.labelItem2 = new DevComponents.DotNetBar.LabelItem();
            this.cboxName = new DevComponents.DotNetBar.ComboBoxItem();
            this.cboxRotate = new DevComponents.DotNetBar.CheckBoxItem();
            this.btnProp = new DevComponents.DotNetBar.ButtonItem();
            this.cb3DChart = new DevComponents.DotNetBar.CheckBoxItem();
            this.btnFullScreen = new DevComponents.DotNetBar.ButtonItem();
            this.chart1 = new System.Windows.Forms.DataVisualization.Charting.Chart();
            this.splitContainer2 = new System.Windows.Forms.SplitContainer();
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.btnPrint = new DevComponents.DotNetBar.ButtonItem();
            this.btnExport = new DevComponents.DotNetBar.ButtonItem();
            this.btnLoad = new DevComponents.DotNetBar.ButtonItem();
            ((System.ComponentModel.ISupportInitialize)(this.bar1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chart1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer2)).BeginInit();
            this.splitContainer2.SuspendLayout();
            this.SuspendLayout();
            // 
            // bar1
            // 
            this.bar1.Dock = System.Windows.Forms.DockStyle.Top;
            this.bar1.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.bar1.IsMaximized = false;
            this.bar1.Items.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.btnSave,
            this.btnLoad,
            this.btnPrint,
            this.btnExport,
            this.btnCopy,
            this.labelItem1,
            this.cboxChartType,
            this.labelItem2,
            this.cboxName,
            this.cboxRotate,
            this.btnProp,
            this.cb3DChart,
            this.btnFullScreen});
            this.bar1.Location = new System.Drawing.Point(0, 0);
            this.bar1.Name = "bar1";
            this.bar1.RoundCorners = false;
            this.bar1.Size = new System.Drawing.Size(973, 27);
            this.bar1.Stretch = true;
            this.bar1.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.bar1.TabIndex = 8;
            this.bar1.TabStop = false;
            this.bar1.Text = "bar1";
            // 
            // btnSave
            // 
            this.btnSave.Image = Images.save;
            this.btnSave.Name = "btnSave";
            this.btnSave.Text = "Save";
            this.btnSave.Click += new System.EventHandler(this.saveToolStripButton_Click);
            // 
            // btnCopy
            // 
            this.btnCopy.Image = Images.copyhs;
            this.btnCopy.Name = "btnCopy";
            this.btnCopy.Text = "Copy";
            this.btnCopy.Click += new System.EventHandler(this.copyToolStripButton_Click);
            // 
            // labelItem1
            // 
            this.labelItem1.BeginGroup = true;
            this.labelItem1.Name = "labelItem1";
            this.labelItem1.Text = " Type: ";
            // 
            // cboxChartType
            // 
            this.cboxChartType.ComboWidth = 120;
            this.cboxChartType.DropDownHeight = 106;
            this.cboxChartType.ItemHeight = 16;
            this.cboxChartType.Items.AddRange(new object[] {
            this.comboItem1,
            this.comboItem2});
            this.cboxChartType.Name = "cboxChartType";
            this.cboxChartType.SubItems.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.comboBoxItem1});
            this.cboxChartType.SelectedIndexChanged += new System.EventHandler(this.cboxChartType_SelectedIndexChanged_1);
            this.cboxChartType.Click += new System.EventHandler(this.cboxChartType_Click);
            // 
            // comboItem1
            // 
            this.comboItem1.Text = "Curve";
            // 
            // comboItem2
            // 
            this.comboItem2.Text = "Bar";
            // 
            // comboBoxItem1
            // 
            this.comboBoxItem1.ComboWidth = 150;
            this.comboBoxItem1.DropDownHeight = 106;
            this.comboBoxItem1.ItemHeight = 16;
            this.comboBoxItem1.Items.AddRange(new object[] {
            this.comboItem3,
            this.comboItem4});
            this.comboBoxItem1.Name = "comboBoxItem1";
            // 
            // comboItem3
            // 
            this.comboItem3.Text = "Curve";
            // 
            // comboItem4
            // 
            this.comboItem4.Text = "Bar";
            // 
            // labelItem2
            // 
            this.labelItem2.BeginGroup = true;
            this.labelItem2.Name = "labelItem2";
            this.labelItem2.Text = " X-Column:";
            // 
            // cboxName
            // 
            this.cboxName.ComboWidth = 120;
            this.cboxName.DropDownHeight = 106;
            this.cboxName.ItemHeight = 16;
            this.cboxName.Name = "cboxName";
            this.cboxName.SelectedIndexChanged += new System.EventHandler(this.cboxName_SelectedIndexChanged);
            // 
            // cboxRotate
            // 
            this.cboxRotate.Name = "cboxRotate";
            this.cboxRotate.Text = "Rotate Data";
            this.cboxRotate.CheckedChanged += new DevComponents.DotNetBar.CheckBoxChangeEventHandler(this.cboxRotate_CheckedChanged);
            // 
            // btnProp
            // 
            this.btnProp.BeginGroup = true;
            this.btnProp.ButtonStyle = DevComponents.DotNetBar.eButtonStyle.ImageAndText;
            this.btnProp.Image = Images.PropertiesHS;
            this.btnProp.ItemAlignment = DevComponents.DotNetBar.eItemAlignment.Far;
            this.btnProp.Name = "btnProp";
            this.btnProp.Text = "Properties";
            this.btnProp.Click += new System.EventHandler(this.btnProp_Click);
            // 
            // cb3DChart
            // 
            this.cb3DChart.BeginGroup = true;
            this.cb3DChart.Name = "cb3DChart";
            this.cb3DChart.Text = "3D";
            this.cb3DChart.Click += new System.EventHandler(this.cb3DChart_Click);
            // 
            // btnFullScreen
            // 
            this.btnFullScreen.BeginGroup = true;
            this.btnFullScreen.ButtonStyle = DevComponents.DotNetBar.eButtonStyle.ImageAndText;
            this.btnFullScreen.Image = ((System.Drawing.Image)(resources.GetObject("btnFullScreen.Image")));
            this.btnFullScreen.ItemAlignment = DevComponents.DotNetBar.eItemAlignment.Far;
            this.btnFullScreen.Name = "btnFullScreen";
            this.btnFullScreen.Text = "FullScreen";
            this.btnFullScreen.Tooltip = "Show FullScreen (Press Esc to Close)";
            this.btnFullScreen.Click += new System.EventHandler(this.btnFullScreen_Click);
            // 
            // chart1
            // 
            chartArea1.AxisX.MajorGrid.Enabled = false;
            chartArea1.AxisY.MajorGrid.Enabled = false;
            chartArea1.Name = "ChartArea1";
            this.chart1.ChartAreas.Add(chartArea1);
            this.chart1.Dock = System.Windows.Forms.DockStyle.Fill;
            legend1.Name = "Legend1";
            this.chart1.Legends.Add(legend1);
            this.chart1.Location = new System.Drawing.Point(0, 27);
            this.chart1.Name = "chart1";
            series1.ChartArea = "ChartArea1";
            series1.Legend = "Legend1";
            series1.Name = "Series1";
            this.chart1.Series.Add(series1);
            this.chart1.Size = new System.Drawing.Size(973, 404);
            this.chart1.TabIndex = 0;
            this.chart1.Text = "chart1";
            // 
            // splitContainer2
            // 
            this.splitContainer2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer2.Location = new System.Drawing.Point(0, 0);
            this.splitContainer2.Name = "splitContainer2";
            this.splitContainer2.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.splitContainer2.Size = new System.Drawing.Size(236, 404);
            this.splitContainer2.SplitterDistance = 123;
            this.splitContainer2.TabIndex = 2;
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            this.contextMenuStrip1.Size = new System.Drawing.Size(61, 4);
            // 
            // btnPrint
            // 
            this.btnPrint.BeginGroup = true;
            this.btnPrint.Image = Images.Printer16;
            this.btnPrint.Name = "btnPrint";
            this.btnPrint.Text = "Print";
            this.btnPrint.Click += new System.EventHandler(this.btnPrint_Click);
            // 
            // btnExport
            // 
            this.btnExport.Image = Images.export_data16_h;
            this.btnExport.Name = "btnExport";
            this.btnExport.Text = "Export";
            this.btnExport.Click += new System.EventHandler(this.btnExport_Click);
            // 
            // btnLoad
            // 
            this.btnLoad.Image = Images.open_document16;
            this.btnLoad.Name = "btnLoad";
            this.btnLoad.Text = "Open";
            this.btnLoad.Click += new System.EventHandler(this.btnLoad_Click);
            // 
            // ChartVisualizer
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.chart1);
            this.Controls.Add(this.bar1);
            this.Name = "ChartVisualizer";
            this.Size = new System.Drawing.Size(973, 431);
            ((System.ComponentModel.ISupportInitialize)(this.bar1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chart1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer2)).EndInit();
            this.splitContainer2.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
