using Cymevio.Database.Provider.Parser;

namespace Cymevio.Scripting.Engine.Util 
{
	/// <summary>
	/// Summary description for QueryHelper.
	/// </summary>
	public class QueryHelper
	{
		/// <summary>
		/// The class has no members.
		/// </summary>
		public QueryHelper()
		{
			
		}
	}
}
