/*
 * Contract with one member, VisualizeItem, which takes no arguments and returns nothing.
 */
namespace Cymevio.Dashboard.Core
{
	public interface IDWidget
	{
		void VisualizeItem();
	}
}
