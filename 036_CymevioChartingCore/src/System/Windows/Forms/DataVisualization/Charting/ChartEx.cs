/*
 * Chart control subclass that fills itself from a ChartDataContainer and a DataSet. VisualizeData
 * sets the first table as data source and makes sure a chart series exists for each series
 * definition of the first chart. It resets each series' type and points, then either maps column
 * members for data binding or binds parsed fixed values, and finally calls DataBind. A dirty flag
 * is also kept and compared against a stored hash code.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Cymevio.Charting.Core;
using Cymevio.Charting.Core.Data;
using System.Windows.Forms.DataVisualization.Charting;

namespace System.Windows.Forms.DataVisualization.Charting
{
    public class ChartEx : Chart
    {
        private bool _IsDirty = false;
        private int _CurrentHashCode = 0;

        [System.Xml.Serialization.XmlIgnore]
        public int CurrentHashCode
        {
            get { return _CurrentHashCode; }
            set { _CurrentHashCode = value; }
        }

        /// <summary>
        /// True whenever CurrentHashCode differs from this object's current hash code; otherwise
        /// returns the stored flag. Storing GetHashCode() into CurrentHashCode sets the baseline.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore]
        public bool IsDirty
        {
            get
            {
                if (CurrentHashCode != this.GetHashCode())
                    return true;
                return _IsDirty;
            }
            set { _IsDirty = value; }
        }

        /// <summary>
        /// Only the first chart in the container is used, and an empty Charts list throws. A null
        /// or empty dataSet skips the data source and DataBind, but fixed-value series are still
        /// bound.
        /// </summary>
        public void VisualizeData(ChartDataContainer cdatacontainer, DataSet dataSet)
        {
            if (dataSet != null && dataSet.Tables.Count > 0)
                this.DataSource = dataSet.Tables[0];

            ChartData cdata = cdatacontainer.Charts[0];
            if (cdata.Series.Count > 0)
            {
                int index = 0;
                foreach (ChartSerieData cdserie in cdata.Series)
                {
                    bool found = false;
                    Series matched = null;
                    // Names are compared case-insensitively, so a definition named "Sales" reuses
                    // a loaded series named "sales".
                    foreach (Series s in this.Series)
                    {
                        if (s.Name.Equals(cdserie.Name, StringComparison.OrdinalIgnoreCase))
                        {
                            found = true;
                            matched = s;
                            break;
                        }
                    }

                    if (!found)
                    {
                        Series serie = new Series(cdserie.Name);
                        serie.ChartType = ChartUtility.GetMSChartType(cdserie.ChartType);
                        this.Series.Add(serie);
                    }

                    // When no match was found, the series just added is fetched back by the
                    // definition's name.
                    Series sserie = matched ?? this.Series[cdserie.Name];
                    sserie.ChartType = ChartUtility.GetMSChartType(cdserie.ChartType);
                    // Points are cleared so repeated calls do not pile up points from earlier
                    // runs.
                    sserie.Points.Clear();
                    AddDataPoint(sserie, cdserie, dataSet);
                    index = index + 1;
                }
            }

            // DataBind runs after every series has its members set, so column-bound series read
            // from the data source assigned above.
            if (dataSet != null && dataSet.Tables.Count > 0)
                this.DataBind();
        }

        /// <summary>
        /// Column mode needs ValueColumn as "table.column" and throws when it has no dot. When
        /// UseArguments is false the X member is left empty. With no tables it returns before
        /// setting any members.
        /// </summary>
        private void AddDataPoint(Series serie, ChartSerieData cdserie, DataSet ds)
        {
            if (cdserie.DataFromColumn && cdserie.ValueColumn != string.Empty)
            {
                string[] yseries = cdserie.ValueColumn.Split('.');
                string yTable = yseries[0];
                string yColumn = yseries[1];
                string xTable = string.Empty;
                string xColumn = string.Empty;

                if (cdserie.UseArguments)
                {
                    string[] xseries = cdserie.ArgumentColumn.Split('.');
                    xTable = xseries[0];
                    xColumn = xseries[1];
                }

                if (ds == null || ds.Tables.Count == 0)
                    return;

                DataTable dt = ds.Tables[yTable];
                if (dt == null)
                    dt = ds.Tables[0];

                serie.XValueMember = xColumn;
                serie.YValueMembers = yColumn;
                return;
            }


            // Fixed-value mode parses the text using the series' own X and Y value types. For
            // example, YValueAsString "3;5;8" with a Double Y type gives 3.0, 5.0 and 8.0.
            // DataBindY then adds three points that take their index as X.
            List<object> listOfArguments = cdserie.CovnertValuesToList(cdserie.XValueAsString , (int)serie.XValueType);
            List<object> listOfValues = cdserie.CovnertValuesToList(cdserie.YValueAsString, (int)serie.YValueType);

            if (cdserie.UseArguments)
                serie.Points.DataBindXY(listOfArguments, listOfValues);
            else
                serie.Points.DataBindY(listOfValues);

        }

        public void AddSerie(Chart mschart, ChartSerieData cdserie, ChartDataContainer cdatacontainer, DataTable dtable)
        {
            Series serie = new Series(cdserie.Name);
            serie.ChartType = ChartUtility.GetMSChartType(cdserie.ChartType);

        }

    }

}
