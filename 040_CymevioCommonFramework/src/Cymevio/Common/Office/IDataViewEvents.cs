using System.Data;

namespace Cymevio.Common.Office
{
    /// <summary>
    /// Listener of a data view: the current cell moved, or new data was shown.
    /// </summary>
    public interface IDataViewEvents
    {
        void CellEnter();

        void UpdateData(DataTable dataTable);
    }
}
