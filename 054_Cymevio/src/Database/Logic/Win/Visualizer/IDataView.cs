using Cymevio.Database.Shared.Win.DataView;

namespace Cymevio.Database.Logic.Win.Visualizer
{
    /// <summary>
    /// A data view that can show its table filtered, sorted and with chosen columns.
    /// </summary>
    public interface IDataView
    {
        void FilterDataView(FilterSettings filterSet);
    }
}
