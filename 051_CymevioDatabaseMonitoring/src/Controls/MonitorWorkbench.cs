/*
 * Lays out one MonitorItemControl per monitored item in a table and keeps them running.
 * InitControl takes the MonitorData from the hint, gives it the connection's provider, builds the
 * grid through InitMonitor and then calls Start, which hands the workbench's DbConnection to each
 * item control and starts it. A five-second timer calls DoWork on every live sub item until
 * DisposeControl, called from Dispose, stops and releases it.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

using Cymevio.Common.Drawing;
using Cymevio.Business.Framework;
using Cymevio.Common.Framework.Controls;
using Cymevio.Common.Framework.Services;
using Cymevio.Database.Monitoring.Data;
using Cymevio.Database.Monitoring.Logic;
using Cymevio.Database.Monitoring.Visualizer;
using Cymevio.Database.Provider;
using Cymevio.Database.Objects;
using Cymevio.Business.Data.Base;
using DevComponents.DotNetBar.Metro;
using Cymevio.Common.Utility;
using ImageUtil = Cymevio.Database.Monitoring.Logic.ImageUtil;

namespace Cymevio.Database.Monitoring.Controls
{
    public partial class MonitorWorkbench : BaseWorkControlWin
    {
        private MonitorData mondata;

        public MonitorWorkbench()
        {
            InitializeComponent();
            AutoScroll = true;
            tableLayoutPanel1.Margin = new Padding(0);
            tableLayoutPanel1.Padding = new Padding(0);

            // _timer is created by its field initializer before this body runs, so it can be
            // configured here.
            _timer.Enabled = true;
            _timer.Interval = 5000;
            _timer.Tick += timerRealTimeData_Tick;
        }

        private System.Windows.Forms.Timer timerRealTime;

        public override void InitControl(Business.Framework.BaseModule module, ConnectionData cd, Form parent, IDockContainerItem dockItem, IFrameworkServiceProvider ifsp, ProjectItem pitem, object hint)
        {
            base.InitBaseControl(parent, cd, dockItem, ifsp, pitem, hint);

            // hint must be a MonitorData; any other object makes this cast throw.
            mondata = (MonitorData)hint;
            mondata.Provider = cd.Provider;

            timerRealTime = new System.Windows.Forms.Timer();
            timerRealTime.Tick += new EventHandler(timerRealTime_Tick);

            // The grid is built before Start because Start reaches each control through the Item
            // reference that MonitorItemControl.InitMonitor sets.
            InitMonitor(cd.Provider, mondata);
            Start(mondata);
        }

        public DevComponents.DotNetBar.Metro.MetroTileItem TileItem;

        private void Start(MonitorData monData)
        {
            monData.IsRunning = true;
            // A group shown as one item has its single control in monData.Item; otherwise each sub
            // item that got a control is started.
            if (monData.UseGroupasItem)
            {
                monData.Connection = DbConnection;
                monData.Item.Start();
            }
            else
            {
                foreach (MonitorSubData item in monData.Items)
                {
                    if (item.Item != null)
                    {
                        // With Provider cleared, MonitorItemControl.Start sees no provider and
                        // calls Connect.
                        item.Provider = null;
                        item.Connection = DbConnection;
                        item.Item.Start();
                    }
                }
            }
        }

        private void timerRealTime_Tick(object sender, EventArgs e)
        {
        }

        private void tableLayoutPanel1_CellPaint(object sender, TableLayoutCellPaintEventArgs e)
        {
        }

        #region CONTROL MANAGEMENT
        public void DisposeControl()
        {

            // Ticks are stopped and the handler detached before the timer is released, so DoWork
            // is no longer called once the control is disposed.
            _timer.Stop();
            _timer.Tick -= timerRealTimeData_Tick;
            _timer.Dispose();

        }

        private void timerRealTimeData_Tick(object sender, EventArgs e)
        {
            foreach (MonitorSubData subItem in mondata.Items)
            {
                // Only sub items that received a control and are Live are refreshed.
                if (subItem.Item != null && subItem.Live == true)
                {
                    subItem.Item.DoWork();
                }
            }
        }

        #endregion

        public List<BaseVisualizer> Visualizers = new List<BaseVisualizer>();

        internal System.Windows.Forms.Timer _timer = new System.Windows.Forms.Timer();

        #region TILE MANAGEMENT
        private void GetTileImage()
        {
            // With zero width or height no thumbnail is made and the tile image stays as it was;
            // otherwise a 142 by 60 thumbnail is passed to OvalImage with 15.
            if (Width > 0 && Height > 0)
            {
                using (MemoryStream ms = ImageUtility.GetControlAsThumbnailStream(this, 142, 60))
                {
                    using (Bitmap bMap = new Bitmap(ms))
                    {
                        if (TileItem != null)
                        {
                            TileItem.Image = ImageUtil.OvalImage(bMap, 15);
                        }
                    }
                }
            }
        }
        #endregion

        /// <summary>
        /// Initialize the monitor dashboard
        /// </summary>
        public void InitMonitor(DatabaseProvider provider, MonitorData monGroup)
        {
            this.tableLayoutPanel1.RowStyles.Clear();
            this.tableLayoutPanel1.ColumnStyles.Clear();

            this.tableLayoutPanel1.ColumnCount = 1;
            this.tableLayoutPanel1.RowCount = 1;

            #region MonitorData as MonitorItem
            // MonitorData derives from MonitorSubData, so the group itself can fill cell (0,0) as
            // one control; returning skips the per-item grid.
            if (monGroup.UseGroupasItem)
            {
                MonitorSubData monData = monGroup as MonitorSubData;

                MonitorItemControl chartCtrl = new MonitorItemControl();

                chartCtrl.InitMonitor(provider, monData);
                this.tableLayoutPanel1.Controls.Add(chartCtrl, 0, 0);

                // Add the visualizer to the parent list
                this.Visualizers.Add(chartCtrl.baseVisualizer);

                return;
            }
            #endregion
            #region MonitorData as Items Row
            else if (monGroup.Items.Count == 1)
            {
                // One item fills the table with a 100% column and row.
                this.tableLayoutPanel1.ColumnCount = 1;
                this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100.0f));

                this.tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Percent, 100.0f));
            }
            else if (monGroup.Items.Count == 2)
            {
                // Two items are stacked in one column of two 50% rows.
                this.tableLayoutPanel1.ColumnCount = 1;
                this.tableLayoutPanel1.RowCount = 2;

                this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100.0f));
                this.tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Percent, 50.0f));
                this.tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Percent, 50.0f));
            }
            else if (monGroup.Items.Count == 3 ||
                     monGroup.Items.Count == 4)
            {
                // Three or four items share a 2 by 2 grid of 50% cells. For zero or more than four
                // items no styles are added and both counts stay 1.
                this.tableLayoutPanel1.ColumnCount = 2;
                this.tableLayoutPanel1.RowCount = 2;

                this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50.0f));
                this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50.0f));

                this.tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Percent, 50.0f));
                this.tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Percent, 50.0f));
            }
            #endregion

            // Trace: total becomes 2, 3, 4, 5 after each add and the row branch below sets column
            // last, so items land at (column,row) (0,0), (0,1), (1,0), (1,1), down the first
            // column and then the second.
            int column = 0;
            int row = 0;
            int total = 1;

            foreach (MonitorSubData monData in monGroup.Items)
            {
                MonitorItemControl chartCtrl = new MonitorItemControl();

                chartCtrl.InitMonitor(provider, monData);

                this.tableLayoutPanel1.Controls.Add(chartCtrl, column, row);
                // Add the visualizer to the parent list
                this.Visualizers.Add(chartCtrl.baseVisualizer);

                total++;

                if (total == 1 || total == 2)
                {
                    column++;
                }
                else if (total == 3)
                {
                    column = 0;
                }

                // Leaving row 0 gives column (total-1)/2, e.g. total 2 gives 0 and total 4 gives
                // 1; leaving row 1 gives column 1.
                if (row == 0)
                {
                    row = 1;
                    column = (total - 1) / 2;
                }
                else
                {
                    row = 0;
                    column = 1;
                }
            }
        }
    }
}
