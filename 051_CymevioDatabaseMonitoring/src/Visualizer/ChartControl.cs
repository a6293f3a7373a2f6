/*
 * Shows the data of one monitor item, or of each child item of a group, as a chart inside a
 * BaseVisualizer. Init styles the chart, builds one chart area per item and hooks the timer; each
 * tick registers the item's prepared series once and starts a fetch through GetData, and the
 * DoWorkCompleted overrides handle a fetched table or an exception. In live mode each result adds
 * points stamped with the current time and the X axis is held to a six-hour window; otherwise the
 * result table becomes the chart's data source.
 */
using System;
using System.Data;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;

using Cymevio.Business.Framework;
using Cymevio.Common.Utility;
using Cymevio.Database.Logic;
using Cymevio.Database.Monitoring.Logic;


namespace Cymevio.Database.Monitoring.Visualizer
{
    public partial class ChartControl : BaseVisualizer
    {
        /// <summary>
        /// Width of the live window in seconds: 3600 * 6 = 21600, six hours.
        /// </summary>
        private int intervalAsSecond = 3600 * 6;
        /// <summary>
        /// The colour list is static in RandomPastelColorGenerator, so separate charts continue one
        /// shared cycle rather than each starting at Red.
        /// </summary>
        RandomPastelColorGenerator rcgen = new RandomPastelColorGenerator();
        /// <summary>
        /// Kept so AddNewPoint can test whether a column holds doubles and cast without conversion.
        /// </summary>
        static Type dtype = typeof(double);
        /// <summary>
        /// Running count of points added by AddData across all series.
        /// </summary>
        int pointIndex;
        /// <summary>
        /// isRegistered guards RegisterTable and _RegisterSeries guards RegisterSeries; once set,
        /// neither is cleared for the life of the control.
        /// </summary>
        bool isRegistered;
        bool _RegisterSeries;

        /// <summary>
        /// Constructor.
        /// </summary>
        public ChartControl()
        {
            //
            // The InitializeComponent() call is required for Windows Forms designer support.
            //
            InitializeComponent();

            // Fills the container the visualizer is placed in, overriding the designer size.
            this.Dock = DockStyle.Fill;
        }

        public override void DoWorkCompleted(DataTable result)
        {
            // Clear status bar if UI is on error and the new fetching results success then remove error status.
            if (this.onError)
            {
                ParentControl.CleanError();
                this.onError = false;
            }

            // Series are created from the result's columns first, so the live branch below already
            // has them to append to.
            if (monItem.AddSeriesFromColumns)
                RegisterSeries(result);

            if (monItem.Live)
            {
                // Every series gets the same timestamp, so points from one fetch line up
                // vertically.
                DateTime timeStamp = timeStamp = DateTime.Now;
                foreach (Series s in chart.Series)
                {
                    AddNewPoint(timeStamp, result, s);
                }
            }
            else
                chart.DataSource = result;
        }

        /// <summary>
        /// Records the failure so the next successful result clears the message through
        /// ParentControl.CleanError.
        /// </summary>
        public override void DoWorkCompleted(Exception exp)
        {
            this.onError = true;
            this.ParentControl.ShowError(exp.Message);
        }


        #region timerRealTimeData_Tick

        public override void timerRealTimeData_Tick(object sender, EventArgs e)
        {
            // Skips the tick while IsBusy reports a fetch in progress, so a slow fetch is not
            // started a second time.
            if (IsBusy) return;

            try
            {
                // RegisterTable runs on the first tick only. isRegistered is set before it runs,
                // so if it throws, the error is shown once and later ticks go on fetching.
                if (!isRegistered)
                {
                    isRegistered = true;
                    RegisterTable();
                }

                GetData(provider, monItem);
            }
            catch (Exception ex)
            {
                // The error is reported and swallowed, so the timer keeps ticking and tries again
                // on the next interval.
                MessageBox.Show(ex.Message);
            }
        }


        /// <summary>
        /// Appends one point per non-null row of the column the series is bound to, all at
        /// timeStamp, then trims the series to the window ending at timeStamp. A missing column
        /// adds a single 0 point, so the line still advances with time.
        /// </summary>
        public void AddNewPoint(DateTime timeStamp, DataTable table, Series ptSeries)
        {
            if (table.Columns.Contains(ptSeries.YValueMembers))
            {
                // Only double columns take the direct cast; int or long columns go through string
                // conversion below.
                bool numeric = table.Columns[ptSeries.YValueMembers].DataType == dtype;

                int index = table.Columns[ptSeries.YValueMembers].Ordinal;

                for (int i = 0; i < table.Rows.Count; i++)
                {
                    object yval = table.Rows[i][index];

                    if (yval == DBNull.Value)
                        continue;

                    if (numeric)
                        ptSeries.Points.AddXY(timeStamp.ToOADate(), (double)yval);
                    else
                    {
                        try
                        {
                            // A value that does not convert is reported in a message box and
                            // skipped; the remaining rows are still added.
                            double val = System.Convert.ToDouble(yval.ToString());
                            ptSeries.Points.AddXY(timeStamp.ToOADate(), val);
                        }
                        catch (Exception e)
                        {
                            MessageBox.Show("" + e.Message + ":" + yval.ToString());
                        }
                    }
                }
            }
            else
            {
                ptSeries.Points.AddXY(timeStamp.ToOADate(), 0);
            }

            if (ptSeries.Points.Count > 0)
            {
                // Keep a constant number of points by removing them from the left

                DateTime dt = timeStamp.AddSeconds(intervalAsSecond * -1);

                // Points older than timeStamp minus 21600 seconds are dropped from the front,
                // which relies on points being appended in time order.
                double startingPoint = dt.ToOADate();

                while (ptSeries.Points.Count > 0 && ptSeries.Points[0].XValue < startingPoint)
                {
                    ptSeries.Points.RemoveAt(0);
                }

                if (ptSeries.Points.Count == 0)
                    return;

                // The axis starts at the oldest kept point and spans six hours from it. Example:
                // at 12:00 points before 06:00 go; if the oldest left is 07:30, the axis shows
                // 07:30 to 13:30.
                chart.ChartAreas[0].AxisX.Minimum = ptSeries.Points[0].XValue;

                dt = DateTime.FromOADate(ptSeries.Points[0].XValue);
                dt = dt.AddSeconds(intervalAsSecond);

                chart.ChartAreas[0].AxisX.Maximum = dt.ToOADate();
            }
        }

        /// <summary>
        /// Appends each row's value of every series' bound column at the current time, then trims
        /// only the first series to the last 90 seconds and sets the X axis to two minutes from its
        /// oldest point.
        /// </summary>
        private void AddData(DataTable table)
        {
            int maxPoint = monItem.NumberOfPointsInChart;
            DateTime timeStamp = timeStamp = DateTime.Now;

            // Add/update new data in chart.
            foreach (Series s in chart.Series)
            {
                for (int i = 0; i < table.Rows.Count; i++)
                {
                    if (table.Columns.Contains(s.YValueMembers))
                    {
                        double value = Convert.ToDouble(table.Rows[i][s.YValueMembers]);
                        s.Points.AddXY(timeStamp.ToOADate(), value);
                        pointIndex++;
                    }
                }
            }
            chart.ResetAutoValues();

            if (chart.ChartAreas[0].AxisX.Maximum < pointIndex)
                chart.ChartAreas[0].AxisX.Maximum = pointIndex;

            // Keep a constant number of points by removing them from the left
            double startingPoint;

            // -60 * 1.5 is 90 seconds back from now.
            startingPoint = timeStamp.AddSeconds(-60 * 1.5).ToOADate();

            if (chart.Series.Count > 0)
            {
                if (chart.Series[0].Points.Count > 0)
                {
                    while (chart.Series[0].Points[0].XValue < startingPoint)
                        chart.Series[0].Points.RemoveAt(0);

                    chart.ChartAreas[0].AxisX.Minimum = chart.Series[0].Points[0].XValue;

                    DateTime dt = DateTime.FromOADate(chart.Series[0].Points[0].XValue);
                    dt = dt.AddMinutes(2.0);
                    chart.ChartAreas[0].AxisX.Maximum = dt.ToOADate();
                }
            }
            chart.Invalidate();
        }
        #endregion

        #region Override

        /// <summary>
        /// Leaves the timer disabled with its interval taken from the item's TimeInterval. The
        /// designer's chart areas are cleared so only areas built here remain: a MonitorData group
        /// gets one per child item in Items order, any other item gets one of its own.
        /// </summary>
        public override void Init(Cymevio.Database.Provider.DatabaseProvider provider, Cymevio.Database.Monitoring.Data.MonitorSubData monItem)
        {
            this.monItem = monItem;
            this.provider = provider;

            this._timer.Enabled = false;
            this._timer.Interval = monItem.TimeInterval;
            this._timer.Tick += timerRealTimeData_Tick;

            this.chart.AntiAliasing = AntiAliasingStyles.All;
            this.chart.TextAntiAliasingQuality = TextAntiAliasingQuality.High;
            this.chart.BackColor = System.Drawing.Color.WhiteSmoke;
            this.chart.BackGradientStyle = GradientStyle.None;
            this.chart.BorderlineWidth = 0;
            this.chart.BorderSkin.SkinStyle = BorderSkinStyle.None;
            this.chart.Palette = ChartColorPalette.Pastel;
            this.chart.Name = "chart1";
            this.chart.TabIndex = 1;

            this.chart.ChartAreas.Clear();

            var mg = monItem as Monitoring.Data.MonitorData;

            if (mg != null) {
                foreach (var it in mg.Items) {
                   this.InitAreas(it);   
                }
            } else {
                InitAreas(monItem);
            }
         
        }

        public void InitAreas(Cymevio.Database.Monitoring.Data.MonitorSubData monItem) {
            // A blank name is replaced on the item itself, so later reads of monItem.Name see
            // Default1.
            if (monItem.Name == string.Empty) {
                monItem.Name = "Default1";
            }

            // Areas are named by position, Default1, Default2 and so on, regardless of the item's
            // name.
            ChartArea default1 = new ChartArea("Default" + (this.chart.ChartAreas.Count + 1));
            this.chart.ChartAreas.Add(default1);

            // 3D is on, but with zero inclination, rotation and perspective the view stays
            // flat-on.
            default1.Area3DStyle.Enable3D = true;
            default1.Area3DStyle.IsClustered = true;
            default1.Area3DStyle.IsRightAngleAxes = false;
            default1.Area3DStyle.Inclination = 0;
            default1.Area3DStyle.Perspective = 0;
            default1.Area3DStyle.Rotation = 0;
            default1.Area3DStyle.WallWidth = 0;

            default1.AxisX.IsLabelAutoFit = false;
            default1.AxisX.Title = monItem.AxisXTitle;
            default1.AxisX.LabelStyle.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Bold);
            default1.AxisX.LineColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            default1.AxisX.MajorGrid.LineColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            default1.AxisY.IsLabelAutoFit = false;
            default1.AxisY.Title = monItem.AxisYTitle;
            default1.AxisY.LabelStyle.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Bold);
            default1.AxisY.LineColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            default1.AxisY.MajorGrid.LineColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            default1.BackColor = System.Drawing.Color.Transparent;
            default1.BackGradientStyle = GradientStyle.None;
            default1.BackSecondaryColor = System.Drawing.Color.Transparent;
            default1.BorderColor = System.Drawing.Color.Transparent;
            default1.BorderDashStyle = ChartDashStyle.NotSet;
            default1.BorderWidth = 1;
            default1.AxisY.IsLabelAutoFit = false;
            default1.AxisY.LabelStyle.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Bold);
            default1.AxisY.LineColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            default1.AxisY.MajorGrid.LineColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));

            default1.AxisY2.MajorGrid.Enabled = false;
            default1.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            default1.ShadowColor = System.Drawing.Color.Transparent;
            default1.Area3DStyle.Inclination = 0;
            default1.Area3DStyle.IsClustered = true;
            default1.Area3DStyle.IsRightAngleAxes = false;
            default1.Area3DStyle.Perspective = 0;
            default1.Area3DStyle.Rotation = 0;
            default1.Area3DStyle.WallWidth = 0;
            // Several properties are set a second time from here on; the later values, such as the
            // Trebuchet MS fonts and the gradient background, are the ones that take effect.
            default1.AxisX.LabelStyle.Font = new System.Drawing.Font("Trebuchet MS", 8.25F, System.Drawing.FontStyle.Bold);
            default1.AxisX.LabelStyle.Format = "hh:mm:ss";
            // Labels, grid lines and tick marks all use ChartInterval and
            // ChartDateTimeIntervalType, so they stay aligned.
            default1.AxisX.LabelStyle.Interval = ChartInterval;
            default1.AxisX.LabelStyle.IntervalType = ChartDateTimeIntervalType;

            default1.AxisX.LineColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            default1.AxisX.MajorGrid.Interval = ChartInterval;
            default1.AxisX.MajorGrid.IntervalType = ChartDateTimeIntervalType;
            default1.AxisX.MajorGrid.LineColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            default1.AxisX.MajorTickMark.Interval = ChartInterval;
            default1.AxisX.MajorTickMark.IntervalType = ChartDateTimeIntervalType;

            default1.AxisY.IsLabelAutoFit = false;
            // Y does not force zero into range, so small changes around a large value remain
            // visible.
            default1.AxisY.IsStartedFromZero = false;
            default1.AxisY.LabelStyle.Font = new System.Drawing.Font("Trebuchet MS", 8.25F, System.Drawing.FontStyle.Bold);
            default1.AxisY.LineColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            default1.AxisY.MajorGrid.LineColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            default1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(165)))), ((int)(((byte)(191)))), ((int)(((byte)(228)))));
            default1.BackGradientStyle = System.Windows.Forms.DataVisualization.Charting.GradientStyle.TopBottom;
            default1.BackSecondaryColor = System.Drawing.Color.White;
            default1.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            default1.BorderDashStyle = ChartDashStyle.Solid;
            default1.InnerPlotPosition.Auto = true;

            Legend legend = new Legend();
            legend.BackColor = System.Drawing.Color.Transparent;
            legend.Enabled = false;
            legend.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Bold);
            legend.IsTextAutoFit = false;
            legend.Name = "legend" + monItem.Name;

            Title title = new Title();
            title.Text = monItem.Title;
            title.Name = "tit" + monItem.Name;

            title.Font = new System.Drawing.Font("Segoe UI", 18F, System.Drawing.FontStyle.Bold);
        }

        /// <summary>
        /// Creates one series per result column the first time any column qualifies; afterwards the
        /// flag makes this a no-op. If every column is omitted or already charted, the flag stays
        /// clear and the next result is tried again.
        /// </summary>
        public void RegisterSeries(DataTable table)
        {
            if (_RegisterSeries)
            {
                return;
            }

            foreach (DataColumn col in table.Columns)
            {
                // OmitFields is searched as one string with IndexOf, so a column is skipped when
                // its name appears anywhere in it: with "Total,Name", columns Name and Tot are
                // both skipped.
                if (monItem.OmitFields.Length > 0 && monItem.OmitFields.IndexOf(col.ColumnName) != -1)
                    continue;

                bool exists = false;

                foreach (Series s in chart.Series)
                    if (col.ColumnName.Equals(s.Name))
                        exists = true;

                if (exists)
                    continue;

                Series serie = new Series(col.ColumnName);
                serie.XValueMember = col.ColumnName;
                // New series copy the first series' chart type, so a type set on the item's series
                // carries over to generated ones.
                serie.ChartType = chart.Series.Count > 0 ? chart.Series[0].ChartType : SeriesChartType.Line;

                serie.YValueMembers = col.ColumnName;

                serie.BorderWidth = 2;
                serie.XValueType = ChartValueType.DateTime;
                serie.Color = this.rcgen.GetNext();

                chart.Series.Add(serie);
                _RegisterSeries = true;
            }
        }

        public void RegisterTable()
        {
            foreach (var d in monItem.Series)
            {
                // Naming each series after its bound column lets RegisterSeries see it as already
                // present for that column.
                d.Name = d.YValueMembers;
                d.Color = this.rcgen.GetNext();
                d.BorderWidth = 2;
                d.IsValueShownAsLabel = false;
                chart.Series.Add(d);
            }
        }

        /// <summary>
        /// Returns true for Int32, Int16, Int64 and Double columns only; decimal, float and other
        /// types count as non-numeric.
        /// </summary>
        bool IsNumeric(DataColumn col)
        {
            if (col.DataType == typeof(int) ||
    col.DataType == typeof(System.Int16) ||
    col.DataType == typeof(System.Int64) ||
    col.DataType == typeof(double))
            {

                return true;
            }

            return false;
        }

        #endregion
    }
}
