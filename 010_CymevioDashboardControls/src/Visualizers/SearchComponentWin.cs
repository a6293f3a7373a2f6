/*
 * Wraps a search control docked to fill the component and relays progress from an SQL query worker
 * to the base status display. The worker's progress messages go to ShowInfo. When the worker
 * finishes, a DataTable result marks loading as complete and stops the progress indicator, while
 * any other result reports the exception message instead.
 */
using System;
using System.Windows.Forms;
using System.Data;
using Cymevio.Dashboard.Core.Data;
using Cymevio.Dashboard.Core.Logic;
using Cymevio.Business.Framework;


namespace Cymevio.Dashboard.Controls.Visualizers
{

    public class SearchComponentWin : BaseComponent
    {

        readonly SQLQueryWorker sqlWorker = new SQLQueryWorker();

        private System.ComponentModel.IContainer components;
        private Cymevio.Database.Shared.Win.Search.SearchControl searchControl;
       

        public SearchComponentWin()
        {
            InitializeComponent();
            // The handlers are attached once per instance, in the constructor, so every run of
            // sqlWorker reports through this control.
            sqlWorker.OnFinishedEvent += new SQLQueryWorker.FinishedEventHandler(sqlWorker_OnFinishedEvent);
            sqlWorker.OnWorkEvent += new SQLQueryWorker.WorkEventHandler(sqlWorker_OnWorkEvent);
        }
                    
        void sqlWorker_OnWorkEvent(object source, int step, string msg)
        {
            ShowInfo(msg, step);
        }

        void sqlWorker_OnFinishedEvent(object source, object result, Exception exp)
        {
            DataTable dataTable = result as DataTable;
            // A null or non-DataTable result shows the exception message, or an empty message when
            // there is no exception, at step 100, then returns without calling StopProgress.
            if (dataTable == null)
            {
                ShowInfo(exp != null ? exp.Message : string.Empty, 100);
                return;
            }

            ShowInfo("Loading data...", 90);

            ShowInfo("Loading data...", 100);
            StopProgress();

        }


        #region Overrides

        public override void InitControl(IDashboardService dbService, IProjectService ips, Cymevio.Framework.Services.IMainService mainService, Cymevio.Common.Framework.Services.IFrameworkServiceProvider ifsp, BaseDComponent item)
        {
            base.InitControl(dbService, ips, mainService, ifsp, item);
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
            this.searchControl = new Cymevio.Database.Shared.Win.Search.SearchControl();
            this.SuspendLayout();
            // 
            // searchControl
            // 
            this.searchControl.BackColor = System.Drawing.SystemColors.Window;
            this.searchControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.searchControl.Location = new System.Drawing.Point(0, 0);
            this.searchControl.Name = "searchControl";
            this.searchControl.Size = new System.Drawing.Size(627, 484);
            this.searchControl.TabIndex = 0;
            // 
            // SearchComponent
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.searchControl);
            this.Name = "SearchComponent";
            this.Size = new System.Drawing.Size(627, 484);
            this.ResumeLayout(false);
        }
    }
}
