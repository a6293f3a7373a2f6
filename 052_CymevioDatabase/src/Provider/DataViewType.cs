namespace Cymevio.Database.Provider
{
    /// <summary>
    /// How a data view shows rows: as a grid, a tree or a text format.
    /// </summary>
    public enum DataViewType
    {
        DataView,
        Grid,
        Detailed,
        BaseView,
        AdvancedView,
        CrosstabView,
        Tree,
        TreeView,
        Html,
        Json,
        Xml,
        Csv,
        Tab,
        Custom
    }
}
