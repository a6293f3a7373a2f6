/*
 * Hosts one monitored item: a toolbar with title, refresh-interval combo, optional parameter combo
 * and Start/Stop buttons above a panel holding a visualizer. InitMonitor must run first; it stores
 * the provider and item, links the item back to this control, picks a ChartControl or DbTableView
 * and initializes it. Start, Stop, the interval combo and DoWork then all act through that
 * visualizer, and the buttons are refreshed from its isStoped flag after each change.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Windows.Forms;

using Cymevio.Business.Framework;
using Cymevio.Database.Monitoring.Data;
using Cymevio.Database.Monitoring.Visualizer;
using Cymevio.Database.Provider;
using Cymevio.Common.Framework.Controls;
using Cymevio.Database.Objects;
using Cymevio.Database.Logic;
using Cymevio.Common.Framework;
using Cymevio.Common.Framework.Services;
using Cymevio.Database.Monitoring.Logic;
using System.Windows.Forms.DataVisualization.Charting;
using DevComponents.DotNetBar;
using DevComponents.Editors;


namespace Cymevio.Database.Monitoring.Controls
{
    /// <summary>
    /// Workbench item for Monitoring data. Shows a chart or a table representing current
    /// Activity of the specific data.
    /// </summary>
    public partial class MonitorItemControl 
        : UserControl
        , IMonitorItem
    {
        private MonitorSubData monItem;
        private DatabaseProvider provider;

        public BaseVisualizer baseVisualizer;

        public MonitorItemControl()
        {
            InitializeComponent();

            Dock = DockStyle.Fill;
        }

        /// <summary>
        /// Initialize the Monitor
        /// </summary>
        public void InitMonitor(DatabaseProvider provider, MonitorSubData monItem)
        {
            this.provider = provider;
            this.monItem = monItem;

            // The back reference lets MonitorWorkbench reach this control through the data item,
            // both to start it and to call DoWork on each timer tick.
            this.monItem.Item = this;
            // Init the titles and parameters lists
            lbTitle.Text = monItem.Title;
            // Index 2 is the "5 sec." entry of the designer's list. If this raises
            // SelectedIndexChanged, the handler returns at once because baseVisualizer is not yet
            // assigned on the first call.
            cbTimeInterval.SelectedIndex = 2;

            if (monItem.UseParameter)
            {
                this.lbParameter.Text = monItem.ParameterName;
                lbParameter.Visible = true;
                cbParameter.Visible = true;
            }

            // Live does not change the choice: Chart and ChartAndTable both get a ChartControl
            // with or without Live, and only Table gets a DbTableView.
            if (monItem.Live && monItem.Visualize == MonitorSubData.VisualizeStyle.ChartAndTable)
            {
                baseVisualizer = new ChartControl();
            }
            else if (monItem.Live && monItem.Visualize == MonitorSubData.VisualizeStyle.Chart)
            {
                baseVisualizer = new ChartControl();
            }
            else if (!monItem.Live && monItem.Visualize == MonitorSubData.VisualizeStyle.Chart)
            {
                baseVisualizer = new ChartControl();
            }
            else if (!monItem.Live && monItem.Visualize == MonitorSubData.VisualizeStyle.ChartAndTable)
            {
                baseVisualizer = new ChartControl();
            }
            else if (monItem.Visualize == MonitorSubData.VisualizeStyle.Table)
            {
                baseVisualizer = new DbTableView();
            }

            // Initialize user control items
            baseVisualizer.ParentControl = this;
            panelMain.Controls.Add(baseVisualizer);
            baseVisualizer.Init(provider, monItem);

            EnableStopStartBtns();
        }

        public void ShowError(string msg)
        {
            // The visualizer is removed so the panel's own text, the message, is what shows;
            // CleanError adds the same instance back.
            if (panelMain.Controls.Count > 0)
            {
                panelMain.Controls.Clear();
            }
            panelMain.Text = msg;
        }

        public void CleanError()
        {
            panelMain.Controls.Add(baseVisualizer);
        }

        private void EnableStopStartBtns()
        {
            // Exactly one button is enabled at a time, following the visualizer's isStoped flag.
            btnStart.Enabled = baseVisualizer.isStoped;
            btnStop.Enabled = !baseVisualizer.isStoped;
        }

        public void GetParameterValues()
        {
            // Values are appended to the combo, and when any exist the first one is selected.
            List<string> values = baseVisualizer.monItem.GetParametersData();
            foreach (string s in values)
            {
                cbParameter.Items.Add(s);
            }
            if (values.Count > 0)
            {
                cbParameter.SelectedIndex = 0;
            }
        }

        public void Start()
        {
            // A missing or disconnected provider triggers Connect, which is why the workbench
            // clears Provider before starting each sub item.
            if (monItem.Provider == null || !monItem.Provider.IsConnected)
                monItem.Connect();

            if (baseVisualizer.monItem.UseParameter)
            {
                GetParameterValues();
            }

            if (baseVisualizer != null) baseVisualizer.Start();
            EnableStopStartBtns();
        }

        public void Stop()
        {
            if (baseVisualizer != null) baseVisualizer.Stop();
            EnableStopStartBtns();
        }

        public void DoWork()
        {
            // Runs one refresh by calling the visualizer's tick handler directly, so an outside
            // timer such as the workbench's can drive live items.
            baseVisualizer.timerRealTimeData_Tick(this, new EventArgs());
        }

        private void btnOpen_Click(object sender, EventArgs e)
        {
            Start();
        }

        private void btnStop_Click(object sender, EventArgs e)
        {
            Stop();
        }

        private void cbParameter_Click(object sender, EventArgs e)
        {
            if (this.cbParameter.SelectedItem == null) return;
            // The value is copied to the item only on a click; a null selection keeps the previous
            // value.
            this.monItem.CurrentParameterValue = this.cbParameter.SelectedItem.ToString();
        }

        public void StartDateTimer()
        {
            baseVisualizer.StartDataTimer();
        }

        public void StopDateTimer()
        {
            baseVisualizer.StopDataTimer();
        }

        private void cbTimeInterval_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (baseVisualizer == null) return;
            // The text is split at the space into number and unit: "15 sec." gives 15 and "sec"
            // after trimming dots, so UpdateTimer gets Seconds, 15 and 15000 ms; "1 min." gives
            // Minutes, 1, 60000; "500 mil.sec." gives Milliseconds, 500, 500. A non-integer first
            // token makes int.Parse throw.
            string[] splitTime = ((sender as ComboBoxItem).Text).Split(' ');
            int time = int.Parse(splitTime[0].Trim());
            int originalTime = int.Parse(splitTime[0].Trim());

            if (splitTime[1].Trim(new char[] { '.' }) == "min")
            {
                time = time * 60 * 1000;
                baseVisualizer.UpdateTimer(DateTimeIntervalType.Minutes, originalTime, time);
            }
            else if (splitTime[1].Trim(new char[] { '.' }) == "sec")
            {
                time = time * 1000;
                baseVisualizer.UpdateTimer(DateTimeIntervalType.Seconds, originalTime, time);

            }
            else if (splitTime[1].Trim(new char[] { '.' }) == "mil.sec")
            {
                baseVisualizer.UpdateTimer(DateTimeIntervalType.Milliseconds, originalTime, time);
            }
        }

        private void cbTimeInterval_Click(object sender, EventArgs e)
        {
        }

        #region IMonitorItem Members


        /// <summary>
        /// Handler slots required by IMonitorItem; this class stores them but never reads or raises
        /// them.
        /// </summary>
        public EventHandler saveToolStripButton_Click
        {
            get;
            set;
        }

        public EventHandler openToolStripButton_Click
        {
            get;
            set;
        }

        public EventHandler copyToolStripButton_Click
        {
            get;
            set;
        }

        #endregion
    }
}
