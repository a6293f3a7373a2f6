using System.Data;

using Cymevio.Database.Provider;

namespace Cymevio.Database.Logic.Report.MySql
{
	/// <summary>
	/// Reports all available character sets
	/// </summary>
	public class CharacterSetReport : ReportData
	{
		/// <summary>
		/// Constructs a new object.
		/// </summary>
		public CharacterSetReport()
		{
			ReportName = "Character Set Report";
			Description = "Reports all available character sets";
		}

		/// <summary>
		/// Gets the report data set.
		/// </summary>
		/// <param name="provider">The database provider.</param>
		/// <param name="hintobj">The hint object.</param>
		/// <returns>A report data set.</returns>
		public override System.Data.DataSet GetReportDataSet(DatabaseProvider provider, object hintobj)
		{
			DataSet result = new DataSet();

			DataTable tab = provider.ExecuteQuery("SHOW CHARACTER SET");
			result.Tables.Add(tab);

			return result;
		}
	}
}
