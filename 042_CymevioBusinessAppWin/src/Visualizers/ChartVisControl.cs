using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Cymevio.Business.Framework;
using Cymevio.Charting.Core;
using Cymevio.Charting.Core.Data;
using Cymevio.Charting.Win;
using Cymevio.Dashboard.Core;
using Cymevio.Dashboard.Core.Data;
using Cymevio.Dashboard.Core.Logic;
using Cymevio.Framework.Services;
using System.Windows.Forms.Design;

namespace Cymevio.Business.App.Win.Visualizers
{
    /// <summary>
    /// Class for visualising charts
    /// </summary>
	[Designer(typeof(ChartComponentDesigner))]
    public partial class ChartComponent : BaseVisualizer
    {
        #region Private Fields

        //Chart (cht) definition file manager
        private readonly ChartFileManager cfManager = new ChartFileManager();
        //Represents the chart in dashboard tree
        private ChartDComponent chartcomp = null;
        //Contains methods for getting data from db
        private DataProvider dataProvider = null;
        //Name of the module of charts
        private readonly string ModuleName = "Charts";
        //Remembers if init failed for not showing two same error boxes
        private bool InitFailed = false;
        /// <summary>
        /// Backing field for ChartViewer; InitializeComponent assigns the chart control through
        /// that property, so this is null only until the constructor runs it.
        /// </summary>
        private Cymevio.Charting.Win.MSChartControl m = null;

        private System.ComponentModel.IContainer components = null;

        private IProjectService ips = null;

        #endregion Private Fields

        #region Constructors

        /// <summary>
        /// Constructor
        /// </summary>
        public ChartComponent()
        {
            // Parameterless constructor used by the designer; it builds the child controls only,
            // so chartcomp, ips and dataProvider stay null until InitControl is called.
            InitializeComponent();
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="bdc">Chart item</param>
        /// <param name="ips">Project service</param>
        /// <param name="ids">Dashboard service</param>
        /// <param name="ifsp">Framework service</param>
        public ChartComponent(BaseDComponent bdc, IProjectService ips, IDashboardService ids, IFrameworkServiceProvider ifsp)
        {
            InitializeComponent();
            // Must run before the PropertyChanged subscription below, because chartcomp is only
            // assigned inside InitControl; if bdc is not a ChartDComponent it stays null and the
            // next line throws.
            InitControl(ids, ips, ifsp, bdc);
            //Register change of the item
            chartcomp.PropertyChanged += new PropertyChangedEventHandler(chartItem_PropertyChanged);
            // Loads the chart definition before the demo render; a failure here is shown once and
            // sets InitFailed, so later visualizing returns early instead of showing the same
            // error again.
            LoadVisualizer();
            ChartViewer.VisualizeDemo(null);
        }

        #endregion Constructors

        #region Public Properties

        /// <summary>
        /// Content serialization lets the designer persist the chart control's own properties, not
        /// just a reference to it.
        /// </summary>
        [System.ComponentModel.DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Content)]
        public MSChartControl ChartViewer
        {
            get { return m; }
            private set { m = value; }
        }

        #endregion Public Properties

        #region Event Handlers

        /// <summary>
        /// Any change to the chart item redraws demo content only; real data is drawn on the next
        /// visualize pass.
        /// </summary>
        private void chartItem_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            ChartViewer.VisualizeDemo(null);
        }

        #endregion Event Handlers

        #region Overrides

        /// <summary>
        /// The data provider is created before the base call, and the project item and query
        /// parameters are resolved from ChartName after it; a comp that is not a ChartDComponent
        /// leaves chartcomp null and the ChartName lookup throws.
        /// </summary>
        public override void InitControl(IDashboardService dbService, IProjectService ips, IFrameworkServiceProvider ifsp, BaseDComponent comp)
        {
            this.ips = ips;
            dataProvider = new DataProvider();
            base.InitControl(dbService, ips, ifsp, comp);
            //Getting component (not only definition, but also name, title, etc.)
            chartcomp = comp as ChartDComponent;
            //Getting project item from semantic layer
            projItem = ips.GetProjectItem(ModuleName, this.chartcomp.ChartName);
            //Getting query parameters if they exist
            dbService.ParseQueries(chartcomp);
        }

        /// <summary>
        /// Loads actual visualisation component
        /// </summary>
        public override void LoadVisualizer()
        {
            // An empty file leaves the previous definition in cfManager, and InitFailed stays
            // false, so visualizing still goes on with that earlier definition.
            try
            {
                //Get the file from the project manager
                var cht = ips.GetFile(ModuleName, chartcomp.ChartName);
                //If possible load it
                if (cht.Length > 0)
                {
                    // Load chart definition from file
                    cfManager.OpenFile(cht);
                    // Initialize chart array
                    ChartViewer.LoadChart(cfManager.ChartDefinition);
                }
            }
            catch (Exception ex)
            { 
                ShowError(ex);
                InitFailed = true;
            }
        }

        /// <summary>
        /// Loads the data
        /// </summary>
        /// <param name="designMode"></param>
        protected override void _VisualizeItem(bool designMode)
        {
            //if initialization failed, exit
            if (InitFailed)
                return;
            //Get provider from project service in class init
            //when designer mode is in run, design mode is closed
            if (!designMode)
                GetProvider();
            //Show progress
            StartProgress();
            // Progress steps run 10, 30, 50, 100; in design mode the data steps are skipped, so
            // only 10 and 30 are shown before progress stops.
            ShowInfo("Loading Chart...", 10);
            //Resolving and creating parameters
            GetParameterValues(chartcomp);
            ShowInfo("Viewing Chart...", 30);
            //Visualizing component
            string msg = string.Empty;
            // In design mode no query is run and the chart keeps its demo content.
            if (!designMode)
            {
                //Getting query result dataset in temp table
                DataSet resultDS = dataProvider.GetDataSet(ips, provider, chartcomp.Queries, false, out msg);
                // A non-empty message from the provider is treated as failure and thrown, so
                // StopProgress is not reached on that path.
                if (msg.Length > 0)
                    throw new Exception(msg);
                ShowInfo("Rendering Chart......", 50);
                ChartViewer.VisualizeData(cfManager.ChartContainer, resultDS);
                ShowInfo("Rendering Chart......", 100);
            }
            StopProgress();
            // Moves the chart above any info or progress overlay shown during loading.
            ChartViewer.BringToFront();
            ChartViewer.BackColor = Color.Transparent;
        }

        #endregion Overrides
    }
    /// <summary>
    /// Lets the embedded ChartViewer be selected and edited on the design surface as its own child
    /// component.
    /// </summary>
    public class ChartComponentDesigner : ControlDesigner
    {
        public override void Initialize(IComponent comp)
        {
            base.Initialize(comp);
            var item = ((ChartComponent)comp);
            // The name given here is the one the designer uses for the child, and it matches the
            // ChartViewer property.
            this.EnableDesignMode(item.ChartViewer, "ChartViewer");
        }
    }
}
