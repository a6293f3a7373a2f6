/*
 * Empty base class with only a parameterless constructor; ChartExportManager derives from it and
 * adds the behaviour.
 */
using System.Web.UI;
using System.Windows.Forms.DataVisualization.Charting;
using System.CodeDom.Compiler;
using Microsoft.CSharp;
using System.CodeDom;
using System.Runtime.CompilerServices;



namespace Cymevio.ChartEx.Core 
{
    public class BaseChartManager 
    {
        #region Constructor
        public BaseChartManager() {
        }

        

        #endregion

    }
}
