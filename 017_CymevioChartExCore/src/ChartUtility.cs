/*
 * Helpers that turn a chart name into an identifier-style string and map SerieChartType onto the
 * Windows Forms and ASP.NET SeriesChartType enums by member name.
 */
using System;
using System.Web.UI.WebControls;
using System.IO;
using Microsoft.CSharp;
using System.CodeDom.Compiler;
using System.CodeDom;
using System.Windows.Forms.DataVisualization.Charting;
using Cymevio.ChartEx.Core;


namespace Cymevio.ChartEx.Core {
    public class ChartUtility {
        public static string GetClassName(string name) {
            string nname = name.Replace('.', '_');
            nname = nname.Replace(' ', '_');
            // Splitting on the invalid file-name characters and joining with underscores turns
            // each such character into one underscore; with the earlier steps, "Sales Q1.v2"
            // becomes "Sales_Q1_v2".
            return String.Join("_", nname.Split(Path.GetInvalidFileNameChars()));
        }

        public static SeriesChartType GetMSChartType( SerieChartType serieChartType )
        {

            string[] names = Enum.GetNames( typeof( SeriesChartType ) );

            Array Items = Enum.GetValues( typeof( SeriesChartType ) );
            string cr = serieChartType.ToString();
            int i = 0;
            foreach ( SeriesChartType item in Items )
            {
                // Names are compared ordinally and case-sensitively, so SerieChartType.Spline maps
                // to SeriesChartType.Spline; a name with no match in the target enum falls back to
                // Spline.
                if ( cr.Equals( item.ToString(), StringComparison.Ordinal ) ) {
                    return item;
                }
                i++;
            }
            return SeriesChartType.Spline;
        }

        public static System.Web.UI.DataVisualization.Charting.SeriesChartType GetMSWebChartType( SerieChartType serieChartType )
        {

            string[] names = Enum.GetNames( typeof( SeriesChartType ) );

            Array Items = Enum.GetValues( typeof( System.Web.UI.DataVisualization.Charting.SeriesChartType ) );
            string cr = serieChartType.ToString();
            int i = 0;
            foreach ( System.Web.UI.DataVisualization.Charting.SeriesChartType item in Items )
            {
                // Uses the same name match against the ASP.NET chart enum, with the same Spline
                // fallback.
                if ( cr.Equals( item.ToString(), StringComparison.Ordinal ) )
                {
                    return item;
                }
                i++;
            }
            return System.Web.UI.DataVisualization.Charting.SeriesChartType.Spline;
        }
    }
}
