/*
 * Chart area description that adds nothing to ChartData's name, table name and 3D flag.
 */
using System.Windows.Forms.DataVisualization.Charting;


namespace Cymevio.ChartEx.Core
{
    public class ChartAreaInfo : ChartData {
        #region Constructor
        public ChartAreaInfo() {
        }

        #endregion


    }
}
