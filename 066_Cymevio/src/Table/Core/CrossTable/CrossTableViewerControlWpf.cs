using System.Data;
using System.Windows.Forms;
using System.Windows.Forms.Integration;
using Cymevio.Base.Controls.Wpf;
using Cymevio.Common.Framework.Controls;
using Cymevio.Common.Framework.Services;
using Cymevio.Database.Provider;
using Cymevio.Database.Query.PivotTable;
using Cymevio.Table.Core.Controls;
using Cymevio.Table.Core.Cross;

namespace Cymevio.Table.Core.CrossTable
{
    /// <summary>
    /// WPF view of a cross table: computes the definition's cross table from its source table in
    /// the data set and shows it in the WinForms CrossTableViewer it hosts.
    /// </summary>
    public class CrossTableViewerControlWpf : BaseWorkControlWpf
    {
        protected readonly CrossTableViewer crossTableViewer = new CrossTableViewer();
        private readonly PivotTableQuery pvt = new PivotTableQuery();
        private PivotTableDefinition ptDef;

        public CrossTableViewerControlWpf()
        {
            Content = new WindowsFormsHost { Child = crossTableViewer };
            pvt.OnFinishedEvent += pvt_OnFinishedEvent;
        }

        public void InitControl(Form parent, ConnectionData cd, IDockContainerItem docItem, IFrameworkServiceProvider ifsp, object hint)
        {
            InitBaseControl(parent, cd, docItem, ifsp, null, hint);
            ims = ifsp.GetService<IMessageService>();
            crossTableViewer.Init(provider, ifsp);
        }

        public virtual void BindData(PivotTableDefinition ptDef, DataSet ds)
        {
            this.ptDef = ptDef;
            BindData(ds, false);
        }

        /// <summary>
        /// Recomputes with the current definition; an incomplete one (no rows, columns or data
        /// field) leaves the view empty, and outside edit mode a missing table is reported.
        /// </summary>
        public void BindData(DataSet ds, bool edit)
        {
            crossTableViewer.ResetDataView();
            if (ds == null || ptDef == null || ptDef.RowFields.Count == 0 || ptDef.ColumnFields.Count == 0
                || ptDef.DataField == null || ptDef.DataField.FieldName == string.Empty)
                return;
            DataTable table = ds.Tables[ptDef.SourceTable];
            if (table == null)
            {
                if (!edit)
                    ims.ShowErrorDialog("Could not find the table:" + ptDef.SourceTable);
                return;
            }
            pvt.DoPivotData(table, ptDef.DataField.FieldName, ptDef.Aggregate, ptDef.Total, ptDef.SubTotal,
                ptDef.GetAsStringArray(ptDef.RowFields), ptDef.GetColumnsAsStringArray(ptDef.ColumnFields), ptDef.ExcelHeader);
        }

        private void pvt_OnFinishedEvent(object source, DataTable pivotData, string msg, System.Exception exp)
        {
            crossTableViewer.BindData(pivotData, ptDef);
            if (exp != null)
                ims.ShowErrorDialog(exp);
        }
    }
}
