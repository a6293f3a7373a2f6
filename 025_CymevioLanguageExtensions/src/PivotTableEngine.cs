using System.Data;
using Cymevio.Database.Data.Query;
using Cymevio.Database.Query.PivotTable;

namespace Cymevio.Common.Database.Provider
{
	/// <summary>
	/// The cross table of the "Pivot" SQL extension, computed by 066's PivotTableQuery with a total
	/// column.
	/// </summary>
	public class PivotTableEngine
	{
		private readonly PivotTableQuery query = new PivotTableQuery();

		// The table comes again with each GetPivotData call.
		public PivotTableEngine(DataTable table)
		{
		}

		public DataTable GetPivotData(DataTable table, string fieldName, Aggregate aggregate, bool subTotal,
			string[] columnFields, string[] rowFields, bool excelHeader)
		{
			return query.GetPivotData(table, fieldName, aggregate, true, subTotal, rowFields, columnFields, excelHeader);
		}

		// GetPivotData runs on the caller's thread and has returned before anyone can cancel it.
		public void Cancel()
		{
		}
	}
}
