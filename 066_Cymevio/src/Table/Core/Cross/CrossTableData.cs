/*
 * Common persistent base for cross table definitions, adding nothing to PersistentObject.
 */
using Cymevio.Common.Object;

namespace Cymevio.Table.Core.Cross
{
	public class CrossTableData : PersistentObject
	{
		public CrossTableData ()
		{
		}
	}
}
