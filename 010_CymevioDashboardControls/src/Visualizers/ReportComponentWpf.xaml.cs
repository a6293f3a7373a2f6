/*
 * Shows a stored report. LoadVisualizer prepares the report viewer and loads the report file named
 * by the component; _VisualizeItem then collects a list of data sets using the dashboard
 * parameters and hands it to the viewer.
 */
namespace Cymevio.Dashboard.Controls.Visualizers
{
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.IO;
    using Cymevio.Business.Framework;
    using Cymevio.Dashboard.Core.Data;

    /// <summary>
    /// Interaction logic for ReportComponentWpf.xaml
    /// </summary>
    public partial class ReportComponentWpf : BaseComponentWpf
    {
       

        bool InitFailed;


        public ReportComponentWpf()
        {
            InitializeComponent();

            this.CanTransform = true;
        }

        #region Overrides

        public override void LoadVisualizer()
        {

            // Without a project service nothing is loaded, so projItem stays null and
            // _VisualizeItem returns early.
            if (this.ips == null)
                return;

            
            try
            {
                // The viewer is initialised before Load receives the report stream.
                reportViewerControl.Init(ips, null);

                projItem = ips.GetProjectItem("Reports", comp.Name);
           
                Stream ivStream = ips.GetFile("Reports", comp.Name);
                reportViewerControl.Load(comp.Name,ivStream);


            }
            catch (Exception ex)
            {
                ShowError(ex);
                InitFailed = true;
            }

        }

        protected override void _VisualizeItem(bool designMode)
        {



            if (InitFailed)
                return;

            if (projItem == null)
                return;

            
            // In design mode the loaded report gets no data.
            if (!designMode)
            {

                Dictionary<string, string> prms = this.ids.GetPrameters();

                // The component's DataSource wins when it is non-empty; otherwise the report
                // project item's DataSource is used.
                string dataSource = comp.DataSource != string.Empty ? comp.DataSource : projItem.DataSource ;
                List<DataSet> dsL = this.ids.GetDataSetList(null, dataSource, prms);

                reportViewerControl.View(null, dsL);
            }


        }


        #endregion
    }
}
