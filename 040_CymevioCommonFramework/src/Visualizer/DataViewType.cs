/*
 * Ways of displaying data, numbered 0 to 5 with Default first.
 */
namespace Cymevio.Common.Framework.Visualizer
{
    public enum DataViewType
    {
        Default = 0,
        Advantage = 1,
        TableView = 2,
        AdvantageTableView = 3,
        TreeView = 4,
        WPFTreeView = 5
    }
}
