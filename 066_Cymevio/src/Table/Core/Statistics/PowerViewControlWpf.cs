/*
 * Binds a power view: takes the definition's SourceTable from the data set, reshapes it with
 * PowerViewQuery.GetViewData, and passes the result and definition to the inherited
 * crossTableViewer.
 */
using System.Data;
using System.Windows;
using System.Windows.Controls;
using Cymevio.Table.Core.Cross;
using Cymevio.Table.Core.CrossTable;

namespace Cymevio.Table.Core.Statistics
{
	public class PowerViewControlWpf: CrossTableViewerControlWpf
	{
		public PowerViewControlWpf ()
		{
			
		}
		
		public override void BindData (Cymevio.Table.Core.Cross.PivotTableDefinition ptDef, System.Data.DataSet ds)
		{
			// A null data set binds nothing.
			if( ds == null) {
				return;
			}
			PowerView power = ptDef as PowerView;
			DataTable table = ds.Tables [power.SourceTable];
			
			PowerViewQuery query = new PowerViewQuery ();
			DataTable tbl = query.GetViewData (power, table);
			
			
			this.crossTableViewer.BindData (tbl, ptDef);
		}
	}
}
