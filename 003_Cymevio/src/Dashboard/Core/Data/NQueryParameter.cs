/*
 * Pairs a query parameter's name with its value as two strings, both empty by default.
 */
namespace Cymevio.Dashboard.Core.Data
{
	public class NQueryParameter
	{
		private string columnName = string.Empty;
		private string paremeterId = string.Empty;

		public NQueryParameter() { }

		/// <summary>
		/// The first argument becomes ParemeterName and the second becomes ParameterValue.
		/// </summary>
		public NQueryParameter(string id, string name)
		{
			this.paremeterId = id;
			this.columnName = name;
		}

		public string ParemeterName
		{
			get { return this.paremeterId; }
			set { this.paremeterId = value; }
		}

		public string ParameterValue
		{
			get { return this.columnName; }
			set { this.columnName = value; }
		}
	}
}
