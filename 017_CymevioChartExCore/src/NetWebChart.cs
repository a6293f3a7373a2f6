/*
 * ASP.NET version of the chart wrapper. Load restores the chart description and the web control's
 * layout from one XML stream. _Compile reuses the Windows Forms script by switching its chart
 * namespace. _AddData rebinds each series from the table named by its area's description.
 */
using System;
using System.Data;
using System.IO;
using System.Web.UI.DataVisualization.Charting;
using System.Xml;
using Cymevio.Common.Serialization;
using System.Xml.Serialization;
using System.Xml.Schema;


namespace Cymevio.ChartEx.Core {
    public class NetWebChart : NetChart {

        private Chart _ChartWebCtrl = null;

        /// <summary>
        /// Web chart control
        /// </summary>
        [XmlIgnore]
        public Chart WebChartCtrl {
            get { return _ChartWebCtrl; }
            set { this._ChartWebCtrl = value; }
        }

        public void Load(Chart chartCtrl, Stream stream) {
            this.WebChartCtrl = chartCtrl;
            // Any exception while loading is caught and discarded, so a failed load returns
            // normally, leaves what was already assigned, and does not rewind the stream.
            try {
                stream.Position = 0;
                XmlDocument doc = new XmlDocument();
                // With no resolver, external resources that the XML refers to are not fetched
                // during load.
                doc.XmlResolver = null;

                doc.Load(stream);

                // Only the first NetChartInfo element in document order is deserialized; the break
                // ends the loop after it.
                foreach (XmlElement info in doc.GetElementsByTagName("NetChartInfo")) {
                    using (StringReader sricInfo = new StringReader(info.OuterXml)) {
                        using (XmlReader reader = XmlReader.Create(sricInfo)) {
                            ChartInfo = SerializationUtility.DeserializeXml<NetChartInfo>(reader);
                        }
                        break;
                    }
                }

                foreach (XmlElement ch in doc.GetElementsByTagName("Chart")) {
                    string chartnode = ch.OuterXml;
                    // Only the first Chart element is loaded into the control, with its Size
                    // attribute removed first, so the control's own size is not replaced.
                    using (StringReader sricChart = new StringReader(RemoveSizeDefinition(chartnode))) {
                        using (XmlReader reader = XmlReader.Create(sricChart)) {
                            WebChartCtrl.Serializer.Load(reader);
                        }
                        break;
                    }
                }
                stream.Position = 0;

            }
            catch (Exception) {

            }
        }

        internal override void _Compile(string ochartName) {
            string script = ChartInfo.Script;
            // Rewrites every System.Windows.Forms.DataVisualization prefix, such as in
            // System.Windows.Forms.DataVisualization.Charting, to the matching System.Web.UI types
            // before the base class compiles the script.
            script = script.Replace("System.Windows.Forms.DataVisualization", "System.Web.UI.DataVisualization");
            base._Compile(ochartName, script);
        }


        public override object GetChartCtrl() {
            return WebChartCtrl;
        }


        #region private methods
        internal override void _AddData(DataSet dataSet) {
            for (int i = 0; i < WebChartCtrl.Series.Count; i++) {
                Series serie = WebChartCtrl.Series[i];
                if ((serie != null)) {
                    ChartArea area = WebChartCtrl.ChartAreas[serie.ChartArea];
                    // The area description is matched by the control area's name, falling back to
                    // the first description. Points are cleared only once the TableName table is
                    // found, so a series whose table is missing keeps its old points.
                    ChartAreaInfo chartArea = this.ChartInfo.Areas[area.Name];
                    if (chartArea == null && this.ChartInfo.Areas.Count > 0) {
                        chartArea = this.ChartInfo.Areas[0];
                    }
                    if ((chartArea != null && dataSet != null)) {
                        DataTable table = dataSet.Tables[chartArea.TableName];
                        if (table != null) {
                            double[] yValues = GetDataAsDoubleArray(table, serie.YValueMembers);

                            serie.Points.Clear();
                            if (yValues.Length > 0) {
                                // X values are bound only when the series has an X member;
                                // otherwise the points get Y values alone.
                                if (!string.IsNullOrEmpty( serie.XValueMember )) {
                                    Object[] xValues = GetDataAsObjectArray(table, serie.XValueMember);
                                    serie.Points.DataBindXY(xValues, yValues);
                                }
                                else {
                                    serie.Points.DataBindY( yValues );
                                }
                            }
                        }
                    }
                }
            }
        }

        private string RemoveSizeDefinition(string chartDef) {
            string cDefinition = chartDef;
            string chartSizeString = "Size=\"";
            // Cuts the first Size="..." attribute up to its closing quote: <Chart Size="300, 200"
            // Palette="X"> becomes <Chart  Palette="X">, and text without it is returned
            // unchanged.
            var pos = chartDef.IndexOf(chartSizeString);
            if (pos != -1) {
                var pos2 = chartDef.IndexOf("\"",pos + chartSizeString.Length);
                cDefinition = chartDef.Substring(0, pos) + chartDef.Substring(pos2+1);
                chartDef = cDefinition;
            }
            return cDefinition;
        }

        public Stream GenerateStreamFromString(string s) {
            // The writer is flushed but not disposed, so the stream stays open; it is rewound for
            // reading from the start, and the caller must dispose it.
            MemoryStream stream = new MemoryStream();
            StreamWriter writer = new StreamWriter(stream);
            writer.Write(s);
            writer.Flush();
            stream.Position = 0;
            return stream;
        }
        #endregion

    }
}
