/*
 * Drives a scrolling real-time chart. Init hooks a timer's Tick to RealTimeData_Tick, and
 * BeforeRender must run before the first tick because it stores the chart and data service that
 * each tick uses. It also sets a 30-second X-axis window starting now. Each tick reads the first
 * table of the service's data set, pairs its Freight values with its OrderDate times, and appends
 * them to every series.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;

using System.Linq;

using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using Cymevio.ChartEx.Core.Services;


namespace Cymevio.ChartEx.Core {
    public class Live_Chart3_mschart {
        private DateTime minValue;
        private DateTime maxValue;
        private Chart chart1;
        private Random rand = new Random();
        private IChartDataService callbackDataService;

        public void Init(
            Timer timer
            ) {
            timer.Tick += RealTimeData_Tick;
        }

        public void BeforeRender(Chart chart1, DataSet ds, IChartDataService callbackDataService)
        {
                this.chart1 = chart1;
                this.callbackDataService = callbackDataService;


                // set X-axis minimum and maximum
                minValue = System.DateTime.Now;
                maxValue = minValue.AddSeconds(30);
                this.chart1.ChartAreas[0].AxisX.Minimum = minValue.ToOADate();
                this.chart1.ChartAreas[0].AxisX.Maximum = maxValue.ToOADate();

                   
        }


        // Add new point(s) into the chart series
        public void RealTimeData_Tick(object sender, EventArgs e)
        {

            DataTable table = this.callbackDataService.GetData().Tables[0];
             

            // Adding a new point to each series
            var timeStamp = DateTime.Now;

            var vals = this.GetDataAsObjectArray(table, "Freight");
            var times = this.GetDataAsObjectArray(table, "OrderDate");
            
            foreach (Series ser in this.chart1.Series) {

                var i = 0;
                // Values and times are paired by position in their filtered arrays, and pairing
                // stops when the times run out; each time must be a DateTime or the cast throws.
                foreach ( object val in vals ) {
                    if (i >= times.Length) break;
                    var tt = times[i++];
                    this.AddNewPoint((DateTime)tt, ser, val);
                }
            
            }

        }

        /// <summary>
        /// Keeps the points within 45 seconds before the new point's time. The new point is newer
        /// than that cutoff, so trimming stops before the series empties and Points[0] still
        /// exists. The axis then starts at the oldest kept point and spans 60 seconds. Example: a
        /// point at 12:00:50 drops those before 12:00:05, giving an axis of 12:00:05 to 12:01:05 if
        /// 12:00:05 is the oldest left.
        /// </summary>
        public void AddNewPoint(DateTime timeStamp, Series ptSeries, object yval) {

            // Add a new data point
            ptSeries.Points.AddXY(timeStamp.ToOADate(), yval);

            // We want to remove points that are outside the view. 
            double removeBefore = timeStamp.AddSeconds((double)(30 + 15) * (-1)).ToOADate();

            // Remove underflow data from beginning of series. 
            while (ptSeries.Points[0].XValue < removeBefore) {
                ptSeries.Points.RemoveAt(0);
            }

            this.chart1.ChartAreas[0].AxisX.Minimum = ptSeries.Points[0].XValue;
            this.chart1.ChartAreas[0].AxisX.Maximum = DateTime.FromOADate(ptSeries.Points[0].XValue).AddSeconds(60).ToOADate();

            this.chart1.Invalidate();
        }

        internal object[] GetDataAsObjectArray( DataTable table, string fieldName) {
            List<Object> data = new List<object>();
            DataColumn column = table.Columns[fieldName];
            // A missing column gives an empty array, and null and DBNull cells are skipped, so the
            // result can be shorter than the row count.
            if (column == null) {
                return data.ToArray();
            }

            string dataColumn = column.ColumnName;

            foreach (DataRow row in table.Rows) {
                Object val = row[dataColumn];
                if (val != null && val != DBNull.Value) {
                    data.Add(val);
                }
            }

            return data.ToArray();
        }
    }
}
