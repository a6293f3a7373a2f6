/*
 * Declares the source a live chart polls for a fresh DataSet on each timer tick.
 */
using System.Windows.Forms;

using System.Data;

namespace Cymevio.ChartEx.Core.Services
{
    public interface IChartDataService
    {
        DataSet GetData();

    }
}
