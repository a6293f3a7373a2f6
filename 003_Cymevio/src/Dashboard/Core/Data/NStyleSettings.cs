/*
 * Style values for an item: border style, border colour and two background colours. Each colour is
 * also exposed as a string so it can be written to and read from XML. SerializeColor and
 * DeserializeColor form the round trip that the AsString properties rely on. Background, BackColor
 * and BackColor1 are three views of one field, so setting any of them changes all three.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Drawing.Design;
using System.Xml.Serialization;

namespace Cymevio.Dashboard.Core.Data
{
	public enum ColorFormat
	{
		NamedColor,
		ARGBColor
	}

	public enum BorderStyle
	{
		None,
		FixedSingle
	}

	public class NStyleSettings
	{
		private Color backColor2 = Color.White;
		private BorderStyle _BoredrStyle = BorderStyle.FixedSingle;
		private Color _BorderColor = Color.LightGray;
		private Color backColor1 = Color.White;

		public NStyleSettings()
		{
		}

		[Category("BorderStyle")]
		[Description("Border Style")]
		public BorderStyle BorderStyle
		{
			get
			{
				return this._BoredrStyle;
			}
			set
			{
				this._BoredrStyle = value;
			}
		}
		public Color BorderColor
		{
			get
			{
				return this._BorderColor;
			}
			set
			{
				this._BorderColor = value;
			}
		}
		[Browsable(false)]
		public string BorderColorAsString
		{
			get
			{
				return this.SerializeColor(this.BorderColor);
			}
			set
			{
				this.BorderColor = this.DeserializeColor(value);
			}
		}

		public Color Background
		{
			get
			{
				return this.backColor1;
			}
			set
			{
				this.backColor1 = value;
			}
		}
		[Browsable(false)]
		public Color BackColor
		{
			get
			{
				return this.backColor1;
			}
			set
			{
				this.backColor1 = value;
			}
		}

		/// <summary>
		/// This is hidden from XML, and its value is persisted through BackColor1AsString instead.
		/// </summary>
		[XmlIgnore]
		[Browsable(false)]
		public Color BackColor1
		{
			get
			{
				return this.backColor1;
			}
			set
			{
				this.backColor1 = value;
			}
		}
		[Browsable(false)]
		public string BackColor1AsString
		{
			get
			{
				return this.SerializeColor(this.BackColor1);
			}
			set
			{
				this.BackColor1 = this.DeserializeColor(value);
			}
		}

		[XmlIgnore]
		[Browsable(false)]
		public Color BackColor2
		{
			get
			{
				return this.backColor2;
			}
			set
			{
				this.backColor2 = value;
			}
		}
		[Browsable(false)]
		public string BackColor2AsString
		{
			get
			{
				return this.SerializeColor(this.BackColor2);
			}
			set
			{
				this.BackColor2 = this.DeserializeColor(value);
			}
		}

		/// <summary>
		/// For example, Color.Red gives "NamedColor:Red", and Color.FromArgb(128, 255, 0, 0) is not
		/// a named colour, so it gives "ARGBColor:128:255:0:0".
		/// </summary>
		public string SerializeColor(Color color)
		{
			if (color.IsNamedColor)
			{
				return string.Format("{0}:{1}", ColorFormat.NamedColor, color.Name);
			}
			return string.Format("{0}:{1}:{2}:{3}:{4}", new object[] { ColorFormat.ARGBColor, color.A, color.R, color.G, color.B });
		}

		/// <summary>
		/// Splits on ':' and reads the format case-insensitively. An unknown format, too few parts
		/// or a number above 255 throws. Color.FromName returns a zero-ARGB colour for an unknown
		/// name.
		/// </summary>
		public Color DeserializeColor(string color)
		{
			string[] arr = color.Split(new char[] { ':' });
			ColorFormat format = (ColorFormat)Enum.Parse(typeof(ColorFormat), arr[0], true);
			switch (format)
			{
				case ColorFormat.NamedColor:
					return Color.FromName(arr[1]);
				case ColorFormat.ARGBColor:
					byte a = byte.Parse(arr[1]);
					byte r = byte.Parse(arr[2]);
					byte g = byte.Parse(arr[3]);
					byte b = byte.Parse(arr[4]);
					return Color.FromArgb(a, r, g, b);
			}
			// Reached when Enum.Parse accepts a number outside the enum, such as "5", giving
			// white.
			return Color.White;
		}
	}
}
