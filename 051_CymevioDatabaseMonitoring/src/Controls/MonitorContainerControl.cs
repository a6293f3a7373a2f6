/*
 * Hosts monitoring groups as a vertical strip of tiles on the left and a fill panel on the right
 * that shows the selected group's workbench. Init builds one tile and one MonitorWorkbench per
 * group and links the two through their Tag and TileItem properties. Clicking a tile stops the
 * group shown before and starts the chosen one. A single shared timer then polls the live items of
 * every running group. Stopping everything, and disposing, both end by disconnecting and disposing
 * the provider.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Cymevio.Common.Framework;
using Cymevio.Database.Logic;
using Cymevio.Database.Monitoring.Data;
using Cymevio.Database.Provider;
using DevComponents.DotNetBar;
using DevComponents.DotNetBar.Metro;
using DevComponents.DotNetBar.Controls;

namespace Cymevio.Database.Monitoring.Controls
{
    public class MonitorContainerControl : SlidePanel
    {
        private DatabaseProvider provider;
        private ConnectionData cd;


        public MonitorContainerControl()
        {
            InitializeComponent();
            Dock = DockStyle.Fill;

            // The interval is in milliseconds, so running groups are polled every 5 seconds.
            timerRealTime.Interval = 5000;
        }

        /// <summary>
        /// Exceptions from disconnecting or disposing are swallowed, so Stop and Dispose always
        /// continue.
        /// </summary>
        protected void Disconnect()
        {
            try
            {
                if (provider != null)
                {
                    provider.Disconnect();
                    provider.Dispose();
                }
            }
            catch (Exception)
            {
                
            }
        }

        /// <summary>
        /// Init replaces this. Until then, Stop, the tick handler and button1_Click all walk this
        /// empty container.
        /// </summary>
        MonitorDataContainer mondc = new MonitorDataContainer(); 
        /// <summary>
        /// Clears and rebuilds the tile strip. It first copies cd into each group and each of its
        /// items, so they all share one connection.
        /// </summary>
        public void Init(ConnectionData cd,MonitorDataContainer mondc)
        {
            metroTilePanel1.Items.Clear();
            this.cd = cd;
            var isFirstStart = true;
            this.mondc = mondc;
            this.mondc = mondc;
            var i = 1;

            foreach (var item in mondc.Items)
            {
                // The counter is incremented before use. The first group gets i = 2 and the tile
                // name "metroTileItem12"; the second gets i = 3 and "metroTileItem13".
                i++;
               
                item.Connection = cd;

                foreach (var jItem in item.Items)
                {
                   jItem.Connection = cd;
                }
                var wp = new MonitorWorkbench();
                wp.MonitorContainer = this;
                wp.Tag = item;

                wp.AutoScroll = true;
                wp.Dock = DockStyle.Fill;


                var mti = new MetroTileItem();
                mti.TileStyle.CornerType = eCornerType.Rounded;
                mti.TileStyle.PaddingBottom = 2;
                mti.TileStyle.PaddingLeft = 0;
                mti.TileStyle.PaddingRight = 0;
                mti.TileStyle.PaddingTop = 0;
                mti.Name = "metroTileItem1" + i;
                mti.TileSize = new Size(150, 80);
                mti.ImageTextAlignment = ContentAlignment.TopLeft;
                mti.ItemAlignment = eItemAlignment.Near;
                mti.TitleTextAlignment = ContentAlignment.BottomLeft;
                mti.TitleText = item.Title;
                mti.Tag = wp;
                mti.Click += metroTileItem1_Click;


                // The group's position picks the tile color. With i = 2, the tile gets the enum
                // member whose integer value is 2.
                var color = (eMetroTileColor) i;


                mti.TileColor = color;

                mti.AnimationEnabled = true;
                mti.AnimationDuration = 1000;
                mti.AutoRotateFramesInterval = 2000;

                // The tile's Tag points to the workbench and the workbench's TileItem points back
                // to the tile. The workbench's Tag holds the group data that the click handler
                // reads.
                wp.TileItem = mti;
                metroTilePanel1.Items.Add(mti);
               // isFirstStart is never changed, so every workbench is initialised here with the
               // provider and its group.
               if(isFirstStart)
                   wp.InitMonitor(provider,item);
            }

             
        }

        /// <summary>
        /// Returns Teal for MongoDB connections and the default color otherwise.
        /// </summary>
        private eMetroTileColor GetColor(ConnectionData cd)
        {
            if(cd.ProviderType== ProviderType.MongoDB)
                return eMetroTileColor.Teal;
               
            return eMetroTileColor.Default;
        }

        private void animator_AllAnimationsCompleted(object sender, EventArgs e)
        {
        }
        MetroTileItem currentmti;
        MonitorWorkbench CurrentPanel;
        MonitorWorkbench PrePanel;
        /// <summary>
        /// A workbench is added to mainPanel on its first selection and kept there. Later switches
        /// only bring it to the front instead of recreating it.
        /// </summary>
        private void metroTileItem1_Click(object sender, EventArgs e)
        {
            var mti = sender as MetroTileItem;


            if (currentmti == mti)
                return;
            currentmti = mti;
            // Stopping the old group clears its IsRunning flag, so the timer no longer polls it.
            if (CurrentPanel != null)
                Stop(CurrentPanel.Tag as MonitorData);

            var panel = mti.Tag as MonitorWorkbench;
            if (!mainPanel.Controls.Contains(panel))
            {
                mainPanel.Controls.Add(panel);  
            }

            panel.BringToFront();

            PrePanel = CurrentPanel;
            CurrentPanel = panel;

            Start(CurrentPanel.Tag as MonitorData);
        }


        void button1_Click(object sender, EventArgs e)
        {
            foreach (var mdata in mondc.Items)
            {
                foreach (var item in mdata.Items)
                {
                    item.Item.Start();
                }
            }
        }

        /// <summary>
        /// The timer is shared, so stopping one group halts polling for all groups until Start is
        /// called again.
        /// </summary>
        public void Stop(MonitorData monData)
        {
            monData.IsRunning = false;
            timerRealTime.Stop();
        }

        /// <summary>
        /// Stops each non-null item in every group, then drops the connection. Any exception is
        /// swallowed.
        /// </summary>
        public void Stop()
        {
            try
            {
                foreach (var mdata in mondc.Items)
                {
                    foreach (var item in mdata.Items)
                    {
                        if (item.Item != null)
                        {
                           item.Item.Stop();
                        }
                    }
                }
                Disconnect();
            }
            catch (Exception)
            {

             
            }
        }

        public void Start()
        {
            foreach (var item in mondc.Items)
            {
            }
        }

        /// <summary>
        /// Sets the flag that the tick handler checks and restarts the shared timer before starting
        /// any items.
        /// </summary>
        public void Start(MonitorData monData)
        {

            monData.IsRunning = true;
         
            timerRealTime.Start();


            // When the group itself acts as the item, only its own Item is started and its
            // sub-items are not.
            if (monData.UseGroupasItem)
            {
                monData.Item.Start();
                return;
            }

            foreach (var jItem in monData.Items)
            {
                if (jItem.Item != null)
                {
                    jItem.Item.Start(); 
                }
            }
        }


        private void tabControl_TabItemClose(object sender, TabStripActionEventArgs e)
        {
        }

        /// <summary>
        /// Skips groups whose IsRunning is false. Only entries with a non-null Item and Live set
        /// get DoWork.
        /// </summary>
        private void timerRealTime_Tick(object sender, EventArgs e)
        {
            foreach (var monitorData in mondc.Items)
            {
                if(!monitorData.IsRunning)continue;
                foreach (var jItem in monitorData.Items)
                {
                    if (jItem.Item !=null && jItem.Live)
                    {
                        jItem.Item.DoWork();                         
                    }
                }
            }

        }


        #region 释放资源

        /// <summary>
        /// Disposing components also disposes timerRealTime, because the timer was created inside
        /// that container.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            Disconnect();
            base.Dispose(disposing);
        }
        #endregion
        #region Component Designer generated code

        private DevComponents.DotNetBar.PanelEx mainPanel;

        DevComponents.DotNetBar.Metro.MetroTilePanel metroTilePanel1;
        private ItemContainer itemContainer1;
        private MetroTileItem metroTileItem1;
        private IContainer components;
        private Timer timerRealTime;


        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MonitorContainerControl));
            mainPanel = new DevComponents.DotNetBar.PanelEx();
            metroTilePanel1 = new MetroTilePanel();
            itemContainer1 = new DevComponents.DotNetBar.ItemContainer();
            metroTileItem1 = new DevComponents.DotNetBar.Metro.MetroTileItem();
            timerRealTime = new System.Windows.Forms.Timer(components);
            SuspendLayout();
            // 
            // mainPanel
            // 
            mainPanel.ColorSchemeStyle = DevComponents.DotNetBar.eDotNetBarStyle.Metro;
            mainPanel.DisabledBackColor = System.Drawing.Color.Empty;
            mainPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            mainPanel.Location = new System.Drawing.Point(182, 0);
            mainPanel.Name = "tabControl";
            mainPanel.Size = new System.Drawing.Size(916, 531);
            mainPanel.Style.Alignment = System.Drawing.StringAlignment.Center;
            mainPanel.Style.BackColor1.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
            mainPanel.Style.BackgroundImagePosition = DevComponents.DotNetBar.eBackgroundImagePosition.Tile;
            mainPanel.Style.BorderColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.ItemBorder;
            mainPanel.Style.ForeColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.ItemText;
            mainPanel.Style.GradientAngle = 90;
            mainPanel.StyleMouseDown.Alignment = System.Drawing.StringAlignment.Center;
            mainPanel.StyleMouseOver.Alignment = System.Drawing.StringAlignment.Center;
            mainPanel.TabIndex = 2;
            // 
            // metroTilePanel1
            // 
            metroTilePanel1.BackColor = Color.FromArgb(211, 223, 240);
            metroTilePanel1.BackgroundStyle.Class = "MetroTilePanel";
            metroTilePanel1.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            metroTilePanel1.ContainerControlProcessDialogKey = true;
            metroTilePanel1.Dock = System.Windows.Forms.DockStyle.Left;
            metroTilePanel1.DragDropSupport = true;
            metroTilePanel1.Items.AddRange(new DevComponents.DotNetBar.BaseItem[] {itemContainer1});
            metroTilePanel1.ItemSpacing = 5;
            metroTilePanel1.LayoutOrientation = DevComponents.DotNetBar.eOrientation.Vertical;
            metroTilePanel1.LicenseKey = "F962CEC7-CD8F-4911-A9E9-CAB39962FC1F";
            metroTilePanel1.Location = new System.Drawing.Point(0, 0);
            metroTilePanel1.Margin = new System.Windows.Forms.Padding(0);
            metroTilePanel1.Name = "metroTilePanel1";
            metroTilePanel1.Size = new System.Drawing.Size(182, 531);
            metroTilePanel1.Style = DevComponents.DotNetBar.eDotNetBarStyle.Metro;
            metroTilePanel1.TabIndex = 0;
            metroTilePanel1.Text = "metroTilePanel1";
            // 
            // itemContainer1
            // 
            itemContainer1.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            itemContainer1.LayoutOrientation = DevComponents.DotNetBar.eOrientation.Vertical;
            itemContainer1.Name = "itemContainer1";
            itemContainer1.SubItems.AddRange(new DevComponents.DotNetBar.BaseItem[] {metroTileItem1});
            itemContainer1.TitleStyle.Class = "MetroTileGroupTitle";
            itemContainer1.TitleStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            itemContainer1.TitleText = "First";
            // 
            // metroTileItem1
            // 
            metroTileItem1.Name = "metroTileItem1";
            metroTileItem1.SymbolColor = System.Drawing.Color.Empty;
            metroTileItem1.TileColor = DevComponents.DotNetBar.Metro.eMetroTileColor.Default;
            metroTileItem1.TileSize = new System.Drawing.Size(150, 90);
            metroTileItem1.TileStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            // 
            // timerRealTime
            // 
            timerRealTime.Tick += new System.EventHandler(timerRealTime_Tick);


            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            BackColor = System.Drawing.SystemColors.Control;
            Controls.Add(mainPanel);
            Controls.Add(metroTilePanel1);
            Name = "MonitorContainerControl";
            Size = new System.Drawing.Size(1098, 531);
            ResumeLayout(false);
        }

        #endregion
    }
}
