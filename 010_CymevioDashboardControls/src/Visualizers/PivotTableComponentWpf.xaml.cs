/*
 * Shows an OLAP pivot table. LoadVisualizer reads the component's project item and its stored
 * definition; _VisualizeItem then fetches data with the current dashboard parameters, binds it to
 * the viewer and renders. A load failure is reported once through ShowError and leaves the view
 * empty on later visualizations.
 */
namespace Cymevio.Dashboard.Controls.Visualizers
{
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.IO;
    using Cymevio.Business.Framework;
    using Cymevio.Dashboard.Core.Data;
    using Cymevio.Table.Core.Data;



    /// <summary>
    /// Interaction logic for PivotTableComponentWpf.xaml
    /// </summary>
    public partial class PivotTableComponentWpf : BaseComponentWpf
    {

        PivotTableDefinition ptDef;
        bool InitFailed;


        public PivotTableComponentWpf()
        {
            InitializeComponent();
        }

        #region Overrides

        public override void LoadVisualizer()
        {
      
            // An unnamed component, or design mode, skips loading and leaves ptDef null, so
            // _VisualizeItem draws nothing.
            if (comp.Name == "")
                return;
        
            if (DesignMode)
                return;

            
            try
            {
                // The project item and the definition stream both come from the OLAP category
                // under the component name; a failure in either one, or in deserialization, sets
                // InitFailed.
                projItem = ips.GetProjectItem("OLAP", comp.Name);

                Stream ivStream = ips.GetFile("OLAP", comp.Name);

                this.ptDef = PivotTableDefinition.Deserialize(ivStream);
 

            }
            catch (Exception ex)
            {
                ShowError(ex);
                InitFailed = true;
            }

        }


        protected override void _VisualizeItem(bool designMode)
        {

            
            if (designMode)
                return;

            if (InitFailed || this.ptDef == null)
                return;

            pivotTableViewerControl1.InitControl(null, null, null, null, this.ifsp, this.projItem, this.ptDef);


            string errorMessage = string.Empty;

            Dictionary<string,string> prms = this.ids.GetPrameters();
            // A non-empty DataSource on the component overrides the one stored with the pivot
            // project item.
            string dataSource = comp.DataSource != string.Empty? comp.DataSource : projItem.DataSource;


            DataSet ds = ids.GetDataSet(dataSource, prms, designMode);
                       


            if (errorMessage.Length > 0)                
                throw new Exception(errorMessage);




            pivotTableViewerControl1.BindData(this.ptDef, ds, "", ips);


            pivotTableViewerControl1.Render();


            this.pivotTableViewerControl1.BringIntoView();


        }



        #endregion
    }
}
