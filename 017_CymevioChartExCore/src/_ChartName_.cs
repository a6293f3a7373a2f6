/*
 * Chart code class named with the same token that NetChartCodeBuilder replaces. BeforeRender keeps
 * the chart and gives it a fixed-colour top-to-bottom gradient into white, a 2-pixel solid border
 * and no border skin. CustomBindData accepts the data set and does nothing.
 */
using System.Data;
using System.Data.SqlClient;
using System.Drawing;


using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;


namespace Cymevio.ChartEx.Core {
    public class _ChartName_ {
        Chart chart1;
        
        public void BeforeRender(Chart chart1, DataSet ds)
        {
                this.chart1 = chart1;
                this.chart1.BackColor = Color.FromArgb(211, 223, 240);
                this.chart1.BackGradientStyle = GradientStyle.TopBottom;
                this.chart1.BackSecondaryColor = Color.White;
                this.chart1.BorderlineColor = Color.FromArgb(26, 59, 105);
                this.chart1.BorderlineDashStyle = ChartDashStyle.Solid;
                this.chart1.BorderlineWidth = 2;
                this.chart1.BorderSkin.SkinStyle = BorderSkinStyle.None;
        }

        public void CustomBindData( DataSet ds )
        {
        }
    }
}
