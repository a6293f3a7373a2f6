/*
 * Produces chart script source from the ChartCodeTemplate resource by replacing every _ChartName_
 * token with the name passed through ChartUtility.GetClassName, so "Sales Q1" becomes "Sales_Q1".
 * Both variants return the same text.
 */
using System;
using System.CodeDom;
using System.CodeDom.Compiler;
using Microsoft.CSharp;
using System.Resources;
using Cymevio.ChartEx.Core.Properties;


namespace Cymevio.ChartEx.Core {
    public class NetChartCodeBuilder {

        public static string GetWinChartCode(string chartName) {
            chartName = ChartUtility.GetClassName(chartName);
            return Resources.ChartCodeTemplate.Replace("_ChartName_", chartName);            
        }

        public static string GetWebChartCode(string chartName) {
            chartName = ChartUtility.GetClassName(chartName);
            return Resources.ChartCodeTemplate.Replace("_ChartName_", chartName);
        }
    }
}
