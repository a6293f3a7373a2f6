/*
 * Contract for items that DashboardManager.RefreshAll redraws by calling VisualizeItem.
 */
namespace Cymevio.Dashboard.Core
{
    public interface IDComponent
    {
        void VisualizeItem();
    }
}
