using System.Xml.Serialization;

namespace Cymevio.Framework.Data
{
	/// <summary>
	/// A project item is an object of the tree (a DbObject): it has no SQL of its own, and
	/// carries its loaded content in Data.
	/// </summary>
	public partial class BaseProjectItem
	{
		/// <summary>
		/// The loaded content: text, or an object of the owning command's data type.
		/// </summary>
		[XmlIgnore]
		public object Data { get; set; }

		public override string GetExecuteStatement()
		{
			return string.Empty;
		}

		public override string GetCreateStatement(bool refresh = false)
		{
			return string.Empty;
		}
	}
}
