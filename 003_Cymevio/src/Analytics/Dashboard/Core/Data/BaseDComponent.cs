/*
 * Common base for serializable dashboard items. It holds a title, kind, placement, connection
 * names, a query list, two background colors and style settings. XmlSerializer cannot write Color
 * directly, so each color property is marked XmlIgnore and paired with a string property that
 * round-trips it through SerializeColor and DeserializeColor. Subclasses add their own fields and
 * reuse these helpers for extra colors.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using Cymevio.Dashboard.Core.Data;
using System.Xml.Serialization;

namespace Cymevio.Analytics.Dashboard.Core.Data
{
    [Serializable]
    public class BaseDComponent
    {
        string title = string.Empty;
        ComponentType visType = ComponentType.None;

        /// <summary>
        /// Location and Size start at zero until set.
        /// </summary>
        Point itemLocation;
        Size itemSize;

        List<string> connections = new List<string>();

        /// <summary>
        /// Query entries this item draws data from; DashboardManager.ParseQueries may replace the
        /// whole collection.
        /// </summary>
        NQueryInfoCollection sqlQueries = new NQueryInfoCollection();

        Color backColor1  = Color.White;
        Color backColor2  = Color.White;  

        NStyleSettings style = new NStyleSettings();

        public string Title
        {
            get { return title; }
            set { title = value; }
        }

        public ComponentType ComponentType
        {
            get { return visType; }
            set { visType = value; }
        }

        public Point Location
        {
            get { return itemLocation; }
            set { itemLocation = value; }
        }

        public Size Size
        {
            get { return itemSize; }
            set { itemSize = value; }
        }

        public List<string> Connections
        {
            get { return connections; }
            set { connections = value; }
        }

        public NQueryInfoCollection Queries
        {
            get { return sqlQueries; }
            set { sqlQueries = value; }
        }

        [XmlIgnore]
        public Color BackColor1
        {
            get { return backColor1; }
            set {
                backColor1 = value;
            }
        }

        /// <summary>
        /// Written to XML in place of BackColor1; the setter parses the stored text back into the
        /// color.
        /// </summary>
        public string BackColor1AsString
        {
            get
            {
                return SerializeColor(this.BackColor1);
            }
            set
            {
                this.BackColor1 = DeserializeColor(value);
            }
        }

        [XmlIgnore]
        public Color BackColor2
        {
            get { return backColor2; }
            set
            {
                backColor2 = value;
            }
        }

        public string BackColor2AsString
        {
            get
            {
                return SerializeColor(this.BackColor2);
            }
            set
            {
                this.BackColor2 = DeserializeColor(value);
            }
        }

        public NStyleSettings Style
        {
            get { return style; }
            set { style = value; }
        }

        /// <summary>Serialize a color for Xml output</summary>
        public string SerializeColor(Color color)
        {
            // Known colors such as White are written by name, e.g. "NamedColor:White". Others are
            // written as alpha and RGB bytes, e.g. "ARGBColor:255:0:128:0".
            if (color.IsNamedColor)
                return string.Format("{0}:{1}", ColorFormat.NamedColor, color.Name);
            else
                return string.Format("{0}:{1}:{2}:{3}:{4}",ColorFormat.ARGBColor,color.A,color.R,color.G,color.B);
        }

        /// <summary>DeSerialize a color for Xml output</summary>
        public Color DeserializeColor(string color)
        {
            // Parsing throws when the prefix is not a ColorFormat name (matched
            // case-insensitively), or when an ARGB part is missing or outside 0 to 255.
            string[] parts = color.Split(':');

            ColorFormat colorFmt = (ColorFormat)Enum.Parse(typeof(ColorFormat), parts[0], true);

            switch (colorFmt)
            {
                case ColorFormat.NamedColor:
                    return Color.FromName(parts[1]);
                case ColorFormat.ARGBColor:
                    byte a = byte.Parse(parts[1]);
                    byte r = byte.Parse(parts[2]);
                    byte g = byte.Parse(parts[3]);
                    byte b = byte.Parse(parts[4]);
                    return Color.FromArgb(a, r, g, b);
                // Reached only by a numeric prefix that Enum.Parse accepts but that matches
                // neither format, e.g. "7:1".
                default:
                    return Color.White;
            }
        }

        public enum ColorFormat
        {
            NamedColor, ARGBColor
        }
    }
}
