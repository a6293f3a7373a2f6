using System;
using System.Drawing;
using System.Xml.Serialization;

namespace Cymevio.Common.Framework.Settings
{
    /// <summary>
    /// Settings of the query and script editors, saved with the application settings. An output
    /// size of 100 or less means the editor keeps its own.
    /// </summary>
    [Serializable]
    public class EditorSettings
    {
        public int OutputHeight { get; set; }
        public int OutputWidth { get; set; }

        [XmlIgnore]
        public Font Font { get; set; } = new Font(FontFamily.GenericMonospace, 10f);

        public bool ShowEOLMarkers { get; set; }
        public bool ShowLineNumbers { get; set; } = true;
        public bool ShowSpaces { get; set; }
        public bool ShowTabs { get; set; }

        public bool MatchCase { get; set; }
        public bool MatchWholeWord { get; set; }
        public bool UseRegEx { get; set; }
        public bool UseWildCards { get; set; }
    }
}
