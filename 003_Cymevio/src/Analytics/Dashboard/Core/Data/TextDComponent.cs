/*
 * Dashboard item for styled text: a content string, a foreground color, a reflection flag and a
 * font. The Font object is not serialized; XML carries FontArt and FontSize instead. Each of their
 * setters rebuilds the font through SetFont, which keeps the Font property in step with them.
 * Setting Font directly copies its name and size back into those two fields.
 */
using System;
using System.Drawing;
using System.Xml.Serialization;

namespace Cymevio.Analytics.Dashboard.Core.Data
{
    [Serializable]
    public class TextDComponent : BaseDComponent
    {
        bool reflection;

        Font font = new Font("Arial", 12);
        string fontArt = "Arial";
        float  fontSize = 12;

        Color foreColor = Color.Black;

        string htmlContent = string.Empty;

        public TextDComponent()
        {
        }

        private void SetFont()
        {
            // The catch swallows any Font constructor failure, such as a size of zero or less. The
            // previous font stays in place while fontSize still holds the new value.
            try
            {
                // "Courier New" is swapped for the generic monospace family at the chosen size.
                if (fontArt != "Courier New")
                {
                    font = new Font(fontArt, fontSize, FontStyle.Regular);
                }
                else
                {
                    font = new Font(FontFamily.GenericMonospace, fontSize);
                }
            }
            catch (Exception)
            {
            }
        }

        private Font GetFont()
        {
            if (font == null)
                font = new Font(fontArt,fontSize, FontStyle.Regular);
            return font;
        }

        [XmlIgnore]
        public Font     Font
        {
            get {
                return font;
            }
            set {
                font = value;
                // Passing null here throws NullReferenceException when its name is read.
                fontArt = font.Name;
                fontSize = font.Size;
            }
        }

        public bool    Reflection
        {
            get { return reflection; }
            set { reflection = value; }
        }

        public string FontArt
        {
            get { return fontArt; }
            set {
                fontArt = value;
                SetFont();
            }
        }

        public float FontSize
        {
            get { return fontSize; }
            set {
                fontSize = value;
                // Example: setting FontArt to "Verdana" and then FontSize to 10 yields a regular
                // Verdana font of 10 points.
                SetFont();
            }
        }

        [XmlIgnore]
        public Color ForeColor
        {
            get { return foreColor; }
            set { foreColor = value; }                
        }

        public string ForeColorAsString
        {
            get
            {
                return SerializeColor(this.ForeColor);
            }
            set
            {
                this.ForeColor = DeserializeColor(value);
            }
        }

        public string     Content
        {
            get { return htmlContent; }
            set { htmlContent = value; }
        }
    }
}
