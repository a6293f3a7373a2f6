/*
 * Class declared with no members, state or behavior.
 */
namespace Cymevio.Analytics.Dashboard.Core.Logic
{
    public class DashboardItemManager
    {
    }
}
