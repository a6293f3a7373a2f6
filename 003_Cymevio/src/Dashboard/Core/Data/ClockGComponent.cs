/*
 * Clock dashboard component that holds text layout, a font and a foreground colour, and enables
 * transforms when constructed. The font is kept as one Font object plus mirrored family, size and
 * style fields. Setting any of those three rebuilds the Font through UpdateFont, and setting the
 * Font refreshes the mirrors, so the two stay in step. Font itself is excluded from XML, but the
 * public FontFamily, FontStyle and FontSize properties are written out and rebuild the Font when
 * they are read back. ForeColor is exposed both as a format string and as a packed ARGB integer,
 * and a companion TypeConverter lets a property grid expand the clock's properties.
 */
using System;
using System.ComponentModel;
using System.Xml.Serialization;
using System.Drawing;

namespace Cymevio.Dashboard.Core.Data
{
    [Serializable()]
    public class ClockGComponent : BaseDComponent, IComponentBorder
    {
        public ClockGComponent()
        {
            this.CanTransform = true;
        }

        #region Text

        [Category("Layout"), Description("Indicates text alignment."), Browsable(true)]
        public StringAlignment TextAlignment { get; set; }

        [Category("Layout"), Description("Indicates text-orientation")]
        public NOrientation TextOrientation { get; set; }

        #endregion

        #region Font

        [XmlElement("Font")]
        [Browsable(false)]
        public string FontAsString
        {
            get
            {
                if (this.Font != null)
                {
                    System.ComponentModel.TypeConverter cvt = System.ComponentModel.TypeDescriptor.GetConverter(typeof(Font));
                    return cvt.ConvertToString(this.Font);

                }
                return null;
            }
            set
            {
                System.ComponentModel.TypeConverter cvt = System.ComponentModel.TypeDescriptor.GetConverter(typeof(Font));
            }
        }

        [XmlIgnore]
        public Font Font
        {
            get
            {
                return this.font;
            }
            // The value must not be null, because its family name, size and style are copied into
            // the mirror fields before PropertyChanged fires.
            set
            {
                this.font = value;
                this._fontFamily = font.FontFamily.Name;
                this._fontSize = font.Size;
                this._FontStyle = font.Style;
                OnPropertyChanged("Font");
            }
        }

        /// <summary>
        /// Builds a new Font from the three mirror fields and assigns it through the Font setter,
        /// which raises "Font" and re-reads the family name from the created font. A size of zero
        /// or less makes the Font constructor throw.
        /// </summary>
        public void UpdateFont()
        {
            this.Font = new Font(this.FontFamily, this.FontSize, this.FontStyle);
        }

        [Browsable(false)]
        public string FontFamily
        {
            get { return this._fontFamily; }
            // Each of these setters stores its field first and then calls UpdateFont, so one
            // assignment raises "Font" followed by its own property name.
            set
            {
                this._fontFamily = value;
                this.UpdateFont();
                OnPropertyChanged("FontFamily");
            }
        }
        
        private FontStyle _FontStyle = FontStyle.Regular;
        [Browsable(false)]
        public FontStyle FontStyle
        {
            get { return this._FontStyle; }
            set
            {
                this._FontStyle = value;
                this.UpdateFont();
                OnPropertyChanged("FontStyle");
            }
        }

        public float FontSize
        {
            get { return this._fontSize; }
            set
            {
                this._fontSize = value;
                this.UpdateFont();
                OnPropertyChanged("FontSize");
            }
        }

        [XmlIgnore]
        public Color ForeColor
        {
            get
            {
                return this.foreColor;
            }
            set
            {
                this.foreColor = value;
            }
        }
        
        [Browsable(false)]
        public string ForeColorAsString
        {
            get
            {
                return SerializeColor(ForeColor);
            }
            set
            {
                ForeColor = DeserializeColor(value);
            }
        }

        /// <summary>
        /// Packs the colour into one 32-bit ARGB integer, so opaque black reads as -16777216
        /// (0xFF000000). The setter builds an unnamed Color, so a name such as Black does not
        /// survive the round trip.
        /// </summary>
        [Browsable(false)]
        public int ForeColorARGB
        {
            get
            {
                return ForeColor.ToArgb();
            }
            set
            {
                ForeColor = Color.FromArgb(value);
            }
        }

        [Category("Layout")]
        public int GridRow { get; set; }
        [Category("Layout")]
        public int GridColumn { get; set; }
        [Category("Layout")]
        public double TextTransformAngle { get; set; }

        #endregion



        #region Data

        private Color foreColor = Color.Black;
        private Font font = new Font("Arial", 12);
        string _fontFamily = "Arial";
        float _fontSize = 12;

        #endregion

    }

    /// <summary>
    /// Returns the ClockGComponent property set for any value passed in, so a property grid can
    /// expand such an object into its individual properties.
    /// </summary>
    public class ClockComponentConverter : TypeConverter
    {
        public override bool GetPropertiesSupported(ITypeDescriptorContext context)
        {
            //Sets the GetProperties method to be supported.
            return true;
        }

        public override PropertyDescriptorCollection GetProperties(ITypeDescriptorContext context, object value, Attribute[] attributes)
        {
            return TypeDescriptor.GetProperties(typeof(ClockGComponent));

        }



    }



}
