/*
 * Base UserControl that gives monitor visualizers a shared load cycle. Init stores the provider
 * and the monitor item and copies the item's TimeInterval into the WinForms timer. Start connects
 * the item if needed and runs the tick handler once directly. A derived tick handler calls
 * GetData, which skips work when stopped or busy, runs DoWork synchronously and passes the table
 * to DoWorkCompleted. Stop sets the stopped flag, and DisposeControl also releases the item's
 * provider.
 */
using System;
using System.Windows.Forms;
using Cymevio.Database.Provider;
using System.Data;
using Cymevio.Common.Data;
using System.Windows.Forms.DataVisualization.Charting;
using Cymevio.Database.Monitoring.Data;
using Cymevio.Database.Monitoring.Controls;
using Cymevio.Common.Utility;

namespace Cymevio.Database.Monitoring.Visualizer
{
    public class BaseVisualizer : UserControl
    {
        private System.ComponentModel.IContainer components;

        public Timer _timer = new Timer();

        public DatabaseProvider provider;

        public DateTimeIntervalType ChartDateTimeIntervalType = DateTimeIntervalType.Minutes;
        public int ChartInterval = 60;

        public DbTableView TableView;

        public MonitorSubData monItem;

        public MonitorItemControl ParentControl;

        /// <summary>
        /// Derived classes set this after a failed load so the next successful load can clear the
        /// error display.
        /// </summary>
        internal bool onError = false;

        public BaseVisualizer()
        {
            InitializeComponent();
            _timer.Enabled = false;
            _timer.Tick += new EventHandler(timerRealTimeData_Tick);
        }

        public virtual void DisposeControl()
        {
            Stop();
            _timer.Tick -= new EventHandler(timerRealTimeData_Tick);
            // Requires Init to have run, since monItem is read here; the provider disposed is the
            // item's Provider, not the provider field.
            if (monItem.Provider != null) monItem.Provider.Dispose();
        }

        public virtual void timerRealTimeData_Tick(object sender, EventArgs e)
        {

        }

        public virtual void StartDataTimer()
        {

        }

        public virtual void StopDataTimer()
        {

        }

        internal bool isStoped = false;

        protected bool IsBusy;

        public virtual void Start()
        {
            isStoped = false;

            if (!monItem.Connected)
            {
                monItem.Connect();
            }

            if (monItem.Live)
            {
                // For live items, an enabled timer is switched off before the direct load below.
                if (_timer.Enabled) _timer.Enabled = false;
            }

            timerRealTimeData_Tick(this, new EventArgs());


        }

        public virtual void Stop()
        {
            isStoped = true;
            if (monItem.Live)
            {
                _timer.Stop();
                _timer.Enabled = false;
            }
        }

        public void UpdateTimer(DateTimeIntervalType dtInttype, int time, int timeAsMilSec)
        {

        }

        public virtual void Init(DatabaseProvider provider, MonitorSubData monItem)
        {
            this.provider = provider;
            this.monItem = monItem;
            _timer.Interval = monItem.TimeInterval;
        }



        #region asyncWorker



        public void GetData(DatabaseProvider provider, MonitorSubData item)
        {
            // isStoped drops calls made after Stop, and IsBusy drops a call made while one is
            // still running. There is no catch: an exception from DoWork or DoWorkCompleted
            // reaches the caller, and the finally block still clears IsBusy so later calls are not
            // blocked.
            if (isStoped) return;

            if (IsBusy) return;
            IsBusy = true;

            try
            {
                DataTable result = this.DoWork(item);
                this.DoWorkCompleted(result);
            }
            finally
            {
                this.IsBusy = false;
            }
        }

        public virtual DataTable DoWork(MonitorSubData item)
        {
            // Reads the monItem field set by Init. Its DataManager may be the group's shared one,
            // and Provider is whatever Connect cached, which is null if Connect failed.
            MonitorSubData monitor = monItem as MonitorSubData;
            return monitor.DataManager.GetData(monitor.Provider, monitor);
        }

        public virtual void DoWorkCompleted(DataTable result)
        {

        }

        public virtual void DoWorkCompleted(Exception exp)
        {
            MessageBox.Show(exp.ToString());
        }
        #endregion

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        }

    }
}
