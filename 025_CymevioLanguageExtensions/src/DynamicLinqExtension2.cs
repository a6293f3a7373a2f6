/*
 * Query extension named "Linq"; Query returns null for any table and command.
 */
using System.Data;

namespace Cymevio.Language.Extensions
{
	public class DynamicLinqExtension2 : ISqlExtension
	{
		public string FullName()
		{
			return "Linq";
		}
		public void Cancel()
		{
		}
		public void Clear()
		{
		}
		public object Query(DataTable table, string cmd)
		{
			return null;
		}
	}
}
