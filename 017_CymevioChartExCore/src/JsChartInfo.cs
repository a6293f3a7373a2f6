/*
 * Script chart description that adds a query text, a data source name and the rendered script
 * output. RenderedScript is XmlIgnore, so XML serialization writes Query and Datasource but leaves
 * the rendered output out.
 */
using System;
using System.Xml.Serialization;


namespace Cymevio.ChartEx.Core {
    [Serializable()]
    public class JsChartInfo : BaseChartInfo {

        #region Properties

        private string _DataSourceQuery = string.Empty;

        public string Query {
            get { return _DataSourceQuery; }
            set { this._DataSourceQuery = value; }
        }

        private string _DataSourceTable = string.Empty;
        public string Datasource {
            get { return _DataSourceTable; }
            set { this._DataSourceTable = value; }
        }

        private string _RenderedScript = string.Empty;
        [XmlIgnore]
        public string RenderedScript {
            get { return _RenderedScript; }
            set { this._RenderedScript = value; }
        }
        #endregion
    }
}
