using System;
using Cymevio.Database.Data;
using Cymevio.Database.Provider.Data;

namespace Cymevio.Dashboard.Core.Data
{
	/// <summary>
	/// Query definition with names suited to dashboards.
	/// </summary>
	public class NQueryInfo : QueryDefinition
   {
      private string objectName = string.Empty;

      string queryTextParam = string.Empty;

      string _ObjectName = string.Empty;

		#region Properties (3)
		/// <summary>
		/// Alias for the base Text, so both names read and write the same value.
		/// </summary>
		public string QueryText
		{
			get { return base.Text; }
			set { base.Text = value; }
		}

		/// <summary>
		/// Gets or sets the query text with parameters.
		/// </summary>
		public string QueryTextWithParam
		{
			get { return this.queryTextParam; }
			set { this.queryTextParam = value; }
		}

		/// <summary>
		/// Gets or sets the name of the object.
		/// </summary>
		public String ObjectName
		{
			get { return this.Name; }
			set { this.Name = value; }
		}
		#endregion Properties

		#region Overrides (1)

		public override string ToString()
		{
			return this.Name;
		}
		#endregion Overrides
	}
}
