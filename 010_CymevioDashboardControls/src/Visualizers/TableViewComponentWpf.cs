/*
 * WPF visualizer that shows the first table of a data set in a grid and publishes the selected row
 * as parameters. InitControl keeps the item as a DataSetDComponent, sets the grid height from it
 * and subscribes to row selection. A selection stores the row's column-value pairs for
 * GetParameters. When SelectedRowAsParamter is set, the selection also asks ids to refresh all
 * components. _IgnoreShield lets this grid skip its own reload during that refresh.
 */
using Cymevio.Dashboard.Core;
using Cymevio.Dashboard.Core.Data;

using System;
using System.Collections.Generic;
using System.Data;
using System.Windows;

using Cymevio.Business.Framework;
using Cymevio.Common.Framework.Services;
using Cymevio.Common.Object;
using Cymevio.Database.Data;
using Cymevio.Database.Objects;
using Cymevio.Database.Provider.Access;
using Cymevio.Database.Shared.Win.DataView;
using Cymevio.Framework.Services;

namespace Cymevio.Dashboard.Controls.Visualizers
{
    [System.ComponentModel.Designer(typeof(TableViewDesigner))]
    public partial class TableViewComponentWpf : BaseComponentWpf, IParameterDComponent
    {
        /// <summary>
        /// Starts empty, so GetParameters returns an empty dictionary before any row is selected.
        /// </summary>
        private Dictionary<string, string> paramsDic = new Dictionary<string, string>();
        private DataSetDComponent dscomp;

        public TableViewComponentWpf()
        {
            this.InitializeComponent();
            CanTransform = true;
        }

        private void VisualizeData(Object source, Object result, Exception exp)
        {
            var data = result as DataTable;
            if (data == null)
            {
                return;
            }

            this.DataGridView.PopulateData(data, string.Empty, null);

            StopProgress();
        }

        public override void InitControl(IDashboardService dbService, IProjectService ips, IMainService mainService, IFrameworkServiceProvider ifsp, BaseDComponent basecomp)
        {
            // dscomp must be non-null here, because its Height is read below.
            dscomp = basecomp as DataSetDComponent;
            base.InitControl(dbService, ips, mainService, ifsp, basecomp);
            DataGridView.InitControl(ifsp, null, mainService, null, null);
            DataGridView.SetDataGridHeight(dscomp.Height);
            DataGridView.OnRowSelectionChanged += OnRowSelectionEventHandler;
        }

        public Dictionary<string, string> GetParameters()
        {
            return paramsDic;
        }

        private bool _IgnoreShield = false;
        public void OnRowSelectionEventHandler(object sender, RowSelectionChangedEventArgs rseva)
        {
            // Replaced even when SelectedRowAsParamter is false, so GetParameters always reflects
            // the latest selection.
            paramsDic = rseva.RowAsDictionary;
            if (dscomp.SelectedRowAsParamter)
            {
                // While this flag is set, any call that reaches this control's _VisualizeItem
                // during RefreshAll returns early. This keeps the grid's rows and selection while
                // the other components reload with the new parameters.
                _IgnoreShield = true;
                ids.RefreshAll();
                _IgnoreShield = false;
            }
        }

        public override void LoadVisualizer()
        {
        }

        protected override void _VisualizeItem(bool designMode)
        {
            if (_IgnoreShield)
            {
                return;
            }

            // Nothing is loaded at design time, or when there is neither a component name nor a
            // project item.
            if (designMode || (comp.Name == "" && projItem == null))
            {
                return;
            }

            var error = string.Empty;
            var parameter = ids.GetPrameters();
            var name = comp.Name != string.Empty ? comp.Name : projItem.DataSource;
            var data = (DataSetEx)ids.GetDataSet(name, parameter, designMode);

            if (error.Length > 0)
            {
                throw new Exception(error);
            }

            // Only the first table is shown; non-table results are ignored by VisualizeData
            // without stopping progress.
            if (data.Tables.Count > 0)
            {
                VisualizeData(this, data.Tables[0], null);
            }
        }
    }
}
