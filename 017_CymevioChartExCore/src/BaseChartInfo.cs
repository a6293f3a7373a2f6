/*
 * Chart description shared by the script-driven chart types. On top of ChartData's name, table and
 * 3D flag, it holds a chart name and alias, the script source text, the script language and a flag
 * saying whether the script is used.
 */
using System.CodeDom.Compiler;

using Microsoft.CSharp;
using System.CodeDom;
using System.Xml.Serialization;


namespace Cymevio.ChartEx.Core {
    public class BaseChartInfo : ChartData {


        #region Properties

        private string _ChartName = string.Empty;
        public string ChartName {
            get { return this._ChartName; }
            set { this._ChartName = value; }
        }

        private string _ChartAlias = string.Empty;
        public string ChartAlias {
            get { return this._ChartAlias; }
            set { this._ChartAlias = value; }
        }

        private string _Script = string.Empty;
        public string Script {
            get { return _Script; }
            set { this._Script = value; }
        }

        /// <summary>
        /// The language defaults to the string C#, and the other text properties start empty rather
        /// than null.
        /// </summary>
        private string _ScriptLanguage = "C#";
        public string ScriptLanguage {
            get { return _ScriptLanguage; }
            set { this._ScriptLanguage = value; }
        }

        private bool _UseScript = false;
        public bool UseScript {
            get { return _UseScript; }
            set { this._UseScript = value; }
        }


        #endregion

    }
}
