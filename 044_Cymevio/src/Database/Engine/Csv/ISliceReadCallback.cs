using System.Data;

namespace Cymevio.Database.Engine.Csv
{
    /// <summary>
    /// This is called from a method under reading a slice loop.
    /// The SubResult is inside the loop. Recall because this is a callback
    /// interface. The result is compromised.
    /// </summary>
    public interface ISliceReadCallback
    {
        /// <summary>
        /// Invoked from inside the slice-reading loop, so one read may call it many times.
        /// </summary>
        void SubResult(DataTable table, bool hasHeaders);
    }
}
