/*
 * Observable list of series descriptions that raises change notifications when items are added,
 * removed or replaced.
 */
using System;
using System.Collections.ObjectModel;

using System.Windows.Forms.DataVisualization.Charting;

namespace Cymevio.ChartEx.Core {
     [Serializable()]
    public class ChartSerieDataCollection : ObservableCollection<ChartSerieData> {
        
    }
}
