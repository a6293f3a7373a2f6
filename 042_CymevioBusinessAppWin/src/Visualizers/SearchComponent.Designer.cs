namespace Cymevio.Business.App.Win.Visualizers
{
    partial class SearchComponent
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public SearchComponent()
        {
            InitializeComponent();

            sqlWorker.OnFinishedEvent += sqlWorker_OnFinishedEvent;
            sqlWorker.OnWorkEvent += sqlWorker_OnWorkEvent;
        }

        private void sqlWorker_OnWorkEvent(object source, int step, string msg)
        {
            ShowInfo(msg, step);
        }

        private void sqlWorker_OnFinishedEvent(object source, object result, System.Exception exp)
        {
            System.Data.DataTable dt = result as System.Data.DataTable;

            if (dt == null)
            {
                ShowInfo(exp == null ? string.Empty : exp.Message, 100);
                
            }
            else
            {
                ShowInfo("Loading data...", 90);
                ShowInfo("Loading data...", 100);
                StopProgress();
            }
        }

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            searchControl = new Cymevio.Database.Shared.Win.Search.SearchControl();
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

        #endregion
    }
}
