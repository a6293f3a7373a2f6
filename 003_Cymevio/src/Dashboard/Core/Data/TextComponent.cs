/*
 * Text item with layout, font and colour settings, most of which raise a property-changed
 * notification so bound views can refresh. The font is kept in two forms, a Font object and
 * separate family, size and style fields. Setting Font copies its parts into the fields, and
 * setting any single part rebuilds Font through UpdateFont. TextAlignment keeps
 * HorizontalAlignment in step, and ForeColor is persisted as a string through SerializeColor and
 * DeserializeColor.
 */
using System;
using Cymevio.Dashboard.Core.Style;
using System.Drawing;
using System.ComponentModel;
using System.Xml.Serialization;

namespace Cymevio.Dashboard.Core.Data
{
	[Serializable]
	public class TextComponent : BaseDComponent, IComponentBorder
	{
		public TextComponent()
		{
			CanTransform = true;
			Title = "Title1";
		}

		private bool _AutoWidth;
		[Category("Layout")]
		[Browsable(false)]
		public bool AutoWidth
		{
			get
			{
				return this._AutoWidth;
			}
			// Unlike the guarded setters here, this one notifies on every assignment, even when
			// the value is unchanged.
			set
			{
				this._AutoWidth = value;
				OnPropertyChanged("AutoWidth");
			}
		}

		/// <summary>
		/// The image is XmlIgnore, so it is never saved with the dashboard.
		/// </summary>
		[Category("Appearance")]
		[Description("The image that will be displayed on the face of the item.")]
		[Browsable(false)]
		[DefaultValue("")]
		[XmlIgnore]
		public Image Image
		{
			get;
			set;
		}

		//horizontal alignment for stringformat
		private StringAlignment _TextAlignment = StringAlignment.Near;
		[Category("Text Layout")]
		[Description("Indicates text alignment.")]
		[Browsable(false)]
		public StringAlignment TextAlignment
		{
			get { return _TextAlignment; }
			// Maps Near to Left, Center to Center and Far to Right. The HorizontalAlignment setter
			// raises its own notification before TextAlignment's. Setting HorizontalAlignment
			// directly does not update TextAlignment.
			set
			{
				if (this._TextAlignment != value)
				{
					this._TextAlignment = value;
					if (value == StringAlignment.Near)
					{
						HorizontalAlignment = HorizontalAlignment.Left;
					}
					else if (value == StringAlignment.Center)
					{
						HorizontalAlignment = HorizontalAlignment.Center;
					}
					else if (value == StringAlignment.Far)
					{
						HorizontalAlignment = HorizontalAlignment.Right;
					}
					OnPropertyChanged("TextAlignment");
				}
			}
		}

		private VerticalAlignment _VerticalAlignment = VerticalAlignment.Center;

		[Category("Text Layout")]
		[Description("Vertical Text Alignment")]
		[Browsable(true)]
		public VerticalAlignment VerticalAlignment
		{
			get
			{
				return this._VerticalAlignment;
			}
			set
			{
				this._VerticalAlignment = value;
				OnPropertyChanged("VerticalAlignment");
			}
		}

		/// <summary>
		/// Defaults to Left, the first member with value 0, which matches the Near default of
		/// TextAlignment.
		/// </summary>
		private HorizontalAlignment _HorizontalAlignment;
		[Category("Text Layout")]
		[Description("Horizontal Text Alignment")]
		[Browsable(true)]
		public HorizontalAlignment HorizontalAlignment
		{
			get
			{
				return _HorizontalAlignment;
			}
			set
			{
				if (_HorizontalAlignment != value)
				{
					_HorizontalAlignment = value;
					OnPropertyChanged("HorizontalAlignment");
				}
			}
		}
		/// <summary>
		/// enable or disable word wrap in the text area.
		/// </summary>
		[Category("Text Layout")]
		[DefaultValue(false)]
		[Browsable(true)]
		[Description("Gets or sets a value that determines whether text is displayed in multiple lines or one long line.")]
		public bool TextWrap
		{
			// This auto-property raises no change notification.
			get;
			set;
		}

		private double _TextTransformAngle;
		[Category("Text Layout")]
		public double TextTransformAngle
		{
			get { return _TextTransformAngle; }
			set
			{
				if (this._TextTransformAngle != value)
				{
					this._TextTransformAngle = value;
					OnPropertyChanged("TextTransformAngle");
				}
			}
		}

		/// <summary>
		/// Gets or sets a value that indicates whether the text component is displayed horizontally or vertically.
		/// </summary>
		private NOrientation _TextOrientation;
		[Category("Text Layout")]
		[Description("Indicates text-orientation")]
		public NOrientation TextOrientation
		{
			get
			{
				return this._TextOrientation;
			}
			set
			{
				if (_TextOrientation != value)
				{
					this._TextOrientation = value;
					OnPropertyChanged("TextOrientation");
				}
			}
		}

		private System.Drawing.Font _font = new Font("Arial", 12);
		/// <summary>
		/// Written to XML under the element name "Font". The getter turns Font into text through
		/// the Font type converter and returns null when Font is null.
		/// </summary>
		[XmlElement("Font")]
		[Browsable(false)]
		public string FontAsString
		{
			get
			{
				if (Font != null)
				{
					return System.ComponentModel.TypeDescriptor.GetConverter(typeof(Font)).ConvertToString(Font);
				}
				return null;
			}
			set
			{
				System.ComponentModel.TypeDescriptor.GetConverter(typeof(Font));
			}
		}


		[Browsable(false)]
		[XmlIgnore]
		public System.Drawing.Font Font
		{
			get { return _font; }
			// Writes the backing fields directly, not through the FontFamily, FontSize and
			// FontStyle properties, so it never calls UpdateFont again.
			set
			{
				_font = value;
				_fontFamily = _font.FontFamily.Name;
				_fontSize = _font.Size;
				_FontStyle = _font.Style;
				OnPropertyChanged("Font");
			}
		}
		/// <summary>
		/// Builds a new Font from the three fields. For example, setting FontSize to 20 stores 20,
		/// calls this, and raises "Font" before "FontSize".
		/// </summary>
		public void UpdateFont()
		{
			this.Font = new Font(FontFamily, FontSize, FontStyle);
		}
		private string _fontFamily = "Arial";

		[PropertyTools.DataAnnotations.FontFamilySelectorAttribute]
		[Category("Font")]
		public string FontFamily
		{
			get { return _fontFamily; }
			set
			{
				if (_fontFamily != value)
				{
					_fontFamily = value;
					UpdateFont();
					OnPropertyChanged("FontFamily");
				}
			}
		}

		private FontStyle _FontStyle;
		[Category("Font")]
		public FontStyle FontStyle
		{
			get { return _FontStyle; }
			set
			{
				if (_FontStyle != value)
				{
					_FontStyle = value;
					UpdateFont();
					OnPropertyChanged("FontStyle");
				}
			}
		}

		private float _fontSize = 16;
		[Category("Font")]
		public float FontSize
		{
			get { return _fontSize; }
			set
			{
				if (_fontSize != value)
				{
					_fontSize = value;
					UpdateFont();
					OnPropertyChanged("FontSize");
				}
			}
		}

		private System.Drawing.Color foreColor = Color.Black;
		/// <summary>
		/// ForeColor is XmlIgnore, so the colour reaches XML only through its string and integer
		/// forms.
		/// </summary>
		[XmlIgnore]
		public Color ForeColor
		{
			get { return this.foreColor; }
			set
			{
				this.foreColor = value;
				this.OnPropertyChanged("ForeColor");
			}
		}
		[Browsable(false)]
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
		/// <summary>
		/// The same colour as a packed ARGB integer: Color.Black gives -16777216 (0xFF000000).
		/// Color.FromArgb returns an unnamed colour even when the value matches a named one.
		/// </summary>
		[Browsable(false)]
		public int ForeColorARGB
		{
			get
			{
				return this.ForeColor.ToArgb();
			}
			set
			{
				this.ForeColor = Color.FromArgb(value);
			}
		}

		private string _dataSourceExpression = string.Empty;
		[Browsable(false)]
		public string DataSourceExpression
		{
			get { return _dataSourceExpression; }
			set
			{
				_dataSourceExpression = value;
			}
		}

		private string _Expression = string.Empty;
		[Browsable(false)]
		public string Expression
		{
			get { return _Expression; }
			set { _Expression = value; }
		}

		/// <summary>
		/// Grid cell position, 0 until set, held in plain auto-properties without notification.
		/// </summary>
		[Browsable(false)]
		public int GridRow
		{
			get;
			set;
		}

		[Browsable(false)]
		public int GridColumn
		{
			get;
			set;
		}
	}
}
