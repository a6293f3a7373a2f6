using Cymevio.Common.Framework.Services;

namespace Cymevio.Database.Shared.Win.Visualzer
{
    /// <summary>
    /// A control that shows one value (a cell, a document, a table) in a particular way.
    /// </summary>
    public interface IDataVisualizer
    {
        void VisualizeData(object data, IMessageService ims);

        void ClearVisulizer();
    }
}
