/*
 * WinForms visualizer that shows the first table of a dashboard dataset in a TableDataView grid.
 * InitControl subscribes the SQLQueryWorker events, initializes the grid and keeps the component
 * as a DataSetDComponent. _VisualizeItem is reached through the base VisualizeItem. It fetches the
 * DataSet from the dashboard service and hands the first table to the same finished handler the
 * worker uses. That handler fills the grid using provider and brings the grid forward.
 * DataEditorDesigner exposes the inner grid to the forms designer.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using Cymevio.Database.Base;
using Cymevio.Database.Provider;
using System.Data.Common;
using Cymevio.Dashboard.Core.Data;
using Cymevio.Business.Framework;
using Cymevio.Dashboard.Core.Logic;
using Cymevio.Business.Data;
using Cymevio.Framework.Services;
using Cymevio.Database.Provider.Access;
using System.Xml.XPath;
using Cymevio.Common.Framework.Services;
using System.ComponentModel;
using Cymevio.Dashboard.Core.Parameters;
using Cymevio.Database.Shared.Win.DataView;

namespace Cymevio.Dashboard.Controls.Visualizers
{
    [Designer(typeof(TableViewDesigner))]
    public partial class DataEditorVisualizer : BaseComponent
    {
        /// <summary>
        /// Passed to PopulateData when the grid is filled; it stays null unless a caller assigns
        /// it.
        /// </summary>
        public DatabaseProvider provider = null;
        BaseDComponent basecomp = null;
        /// <summary>
        /// Null when the component is not a DataSetDComponent, which _VisualizeItem turns into an
        /// error.
        /// </summary>
        DataSetDComponent qcomp = null;
        DataProvider dataProvider = null;
        private readonly Cymevio.Dashboard.Core.Logic.SQLQueryWorker sqlWorker = new Cymevio.Dashboard.Core.Logic.SQLQueryWorker();

        private readonly ThreadInfo ti = new ThreadInfo();
        public DataEditorVisualizer()
            : base()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Fills the grid with an empty "Design" table with Id and Name columns through an Access
        /// provider, so placeholder columns show.
        /// </summary>
        public DataEditorVisualizer(BaseDComponent bdc)
            : base()
        {
            InitializeComponent();

            qcomp = bdc as DataSetDComponent;

            DataTable dt = new DataTable("Design");
            dt.Columns.Add("Id");
            dt.Columns.Add("Name");
            var dbp = new MsAccessProvider();
            DataGridView.PopulateData(dt, "", dbp);
        }

        public TableDataView DataGridView { get; private set; }

        private void sqlWorker_OnWorkEvent(object source, int step, string msg)
        {
            ShowInfo(msg, step);
        }

        /// <summary>
        /// Serves both worker completion and the direct call from _VisualizeItem. A result that is
        /// not a DataTable is shown as text at step 100 and the grid is left as it was. The exp
        /// argument is not read.
        /// </summary>
        private void sqlWorker_OnFinishedEvent(object source, object result, Exception exp)
        {
            DataTable dt = result as DataTable;
            if (dt == null)
            {
                ShowInfo(result.ToString(), 100);
                return;
            }

            ShowInfo("Loading data...", 90);
            DataGridView.PopulateData(dt, string.Empty, provider);
            ShowInfo("Loading data...", 100);
            StopProgress();
            DataGridView.BringToFront();
        }

        /// <summary>
        /// The worker handlers are attached before the base state is stored.
        /// </summary>
        public override void InitControl(IDashboardService dbService, IProjectService ips, IMainService mainService,
            IFrameworkServiceProvider ifsp, BaseDComponent basecomp)
        {

            sqlWorker.OnFinishedEvent += new Cymevio.Dashboard.Core.Logic.BaseVisualiserWorker.FinishedEventHandler(sqlWorker_OnFinishedEvent);
            sqlWorker.OnWorkEvent += new Cymevio.Dashboard.Core.Logic.BaseVisualiserWorker.WorkEventHandler(sqlWorker_OnWorkEvent);
            dataProvider = new DataProvider();

            DataGridView.InitControl(ifsp, null, mainService, null, null);

            base.InitControl(dbService, ips, mainService, ifsp, basecomp);
            // The cast yields null for other component types, which _VisualizeItem later rejects.
            qcomp = basecomp as DataSetDComponent;
            this.basecomp = basecomp;
            DataGridView.InitControl(ifsp, null, mainService, null, null);
        }

        protected override void _VisualizeItem(bool designMode)
        {
            try
            {
                if (qcomp == null)
                    throw new Exception("Could not find the query.");

                InfoControlToFront();

                ShowInfo("Loading Data...", 10);

                ShowInfo("Loading Data...", 40);

                string errMsg = string.Empty;
                DataProvider dp = new DataProvider();
                Dictionary<string, string> parameters = ids.GetPrameters();
                // Dataset name comes from comp.Name unless it is empty, and otherwise from
                // projItem.DataSource. For example, Name "Sales" loads "Sales", while "" uses the
                // project item, which must then be set.
                DataSet ds = ids.GetDataSet(comp.Name != string.Empty ? comp.Name : projItem.DataSource, parameters, designMode);

                if (errMsg.Length > 0)
                    throw new Exception(errMsg);

                // Only Tables[0] is shown. A DataSet with no tables throws here, and ShowError
                // below catches and reports it.
                sqlWorker_OnFinishedEvent(this, ds.Tables[0], null);
            }
            catch (Exception exp)
            {
                // Caught here, so the base VisualizeItem catch is not reached. InfoControlToBack
                // in finally runs even on error.
                ShowError(exp);
            }
            finally
            {
                InfoControlToBack();
            }
        }
    }

    public class DataEditorDesigner : System.Windows.Forms.Design.ControlDesigner
    {

        /// <summary>
        /// The cast throws if the designed component is not a DataEditorVisualizer. The inner grid
        /// is then made editable on the design surface under the name "DataGridView".
        /// </summary>
        public override void Initialize(System.ComponentModel.IComponent comp)
        {

            base.Initialize(comp);

            DataEditorVisualizer qrv = (DataEditorVisualizer)comp;

            this.EnableDesignMode(qrv.DataGridView, "DataGridView");
        }
    }
}
