using System;
using System.ComponentModel;
using System.Drawing;
using System.Xml.Serialization;
using Cymevio.Common.Object;

namespace Cymevio.Common.Style
{
    /// <summary>
    /// Display style of a table field or condition: colours, font and value format, written to
    /// grid cells and HTML. Colours and font are stored through their ARGB/text forms.
    /// </summary>
    [Serializable]
    public class BaseStyle : PersistentObject
    {
        private Color _BackColor = Color.White;
        private Color _ForeColor = Color.Black;
        private Font _Font = new Font("Arial", 12);
        private string _Format = string.Empty;

        [XmlIgnore]
        public Color BackColor
        {
            get { return _BackColor; }
            set { _BackColor = value; OnPropertyChanged("BackColor"); }
        }

        [XmlIgnore]
        public Color ForeColor
        {
            get { return _ForeColor; }
            set { _ForeColor = value; OnPropertyChanged("ForeColor"); }
        }

        [XmlIgnore]
        public Font Font
        {
            get { return _Font; }
            set { _Font = value; OnPropertyChanged("Font"); }
        }

        /// <summary>
        /// Composite format applied to the value, e.g. "{0:N2}"; empty shows the value as is.
        /// </summary>
        public string Format
        {
            get { return _Format; }
            set { _Format = value ?? string.Empty; OnPropertyChanged("Format"); }
        }

        [Browsable(false)]
        public int BackColorARGB
        {
            get { return _BackColor.ToArgb(); }
            set { _BackColor = Color.FromArgb(value); }
        }

        [Browsable(false)]
        public int ForeColorARGB
        {
            get { return _ForeColor.ToArgb(); }
            set { _ForeColor = Color.FromArgb(value); }
        }

        [Browsable(false)]
        public string FontAsString
        {
            get { return TypeDescriptor.GetConverter(typeof(Font)).ConvertToInvariantString(_Font); }
            set { _Font = (Font)TypeDescriptor.GetConverter(typeof(Font)).ConvertFromInvariantString(value); }
        }

        [Browsable(false)]
        public string BackColorHtmlCode
        {
            get { return ToHtmlCode(_BackColor); }
        }

        [Browsable(false)]
        public string ForeColorHtmlCode
        {
            get { return ToHtmlCode(_ForeColor); }
        }

        /// <summary>
        /// A 16x16 sample of the style (a letter in the fore colour on the back colour), the icon
        /// the designers show beside a field or condition.
        /// </summary>
        public Image GetAsImage()
        {
            Bitmap bmp = new Bitmap(16, 16);
            using (Graphics g = Graphics.FromImage(bmp))
            using (Brush back = new SolidBrush(_BackColor))
            using (Brush fore = new SolidBrush(_ForeColor))
            using (Font font = new Font(_Font.FontFamily, 8f))
            {
                g.FillRectangle(back, 0, 0, 16, 16);
                g.DrawRectangle(Pens.Gray, 0, 0, 15, 15);
                g.DrawString("A", font, fore, 2f, 1f);
            }
            return bmp;
        }

        private static string ToHtmlCode(Color color)
        {
            return string.Format("#{0:X2}{1:X2}{2:X2}", color.R, color.G, color.B);
        }
    }
}
