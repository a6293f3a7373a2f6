using Cymevio.Scripting.Extensions;

namespace Cymevio.Common.Database.Provider
{
	/// <summary>
	/// An extension call such as "ext.Table.Copy(t)", parsed by 062's ExpressionData: the class and
	/// the first member called on it.
	/// </summary>
	public class ExtensionCommandParser : ExpressionData
	{
		public ExtensionCommandParser(string command) : base(command)
		{
		}

		public string MethodName
		{
			get { return Members.Count > 0 ? Members[0].MemberName : string.Empty; }
		}
	}
}
