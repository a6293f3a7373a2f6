namespace Cymevio.Dashboard.Core.Data
{
	/// <summary>
	/// A named query text.
	/// </summary>
	public class QueryDefinition
	{
		public string Name { get; set; } = string.Empty;

		public string Text { get; set; } = string.Empty;
	}
}
