/*
 * A conditional-format rule for numeric cells: it holds a comparison kind, a semicolon-separated
 * list of decimals to compare against, colours and format inherited from BaseStyle, and an
 * optional image. Setting ValuesToCompare parses the text into the decimal list that IsTrue reads.
 * The Image and ImageData setters keep the picture and its bytes in step, and only the bytes are
 * written to XML. PivotTableDefinition calls IsTrue to choose a cell's style.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Xml.Serialization;
using Cymevio.Common.Object;
using Cymevio.Database.Data.Query;
using Cymevio.Common.Style;
using System.Windows.Media;

namespace Cymevio.Table.Core.Cross
{
	public class DataFieldCondition : BaseField
	{
  
       
		Image _Image;
		
		byte[] _ImageData;
		
		
		DataConditon _DataConditon;
		public DataConditon DataConditon{
			get { return _DataConditon; }
			set { _DataConditon = value;
				NotifyPropertyChanged("DataConditon");
			}
		}
		
		/// <summary>
		/// Parsed form of ValuesToCompare, read by IsTrue; assigning this list directly leaves the
		/// text unchanged and out of step with it.
		/// </summary>
		List<decimal> _ValuesToCompare = new List<decimal>();
		
		[System.ComponentModel.Browsable(false)]
		public List<decimal> ValuesToCompareAsDec{
			get{return _ValuesToCompare; }
			set{ _ValuesToCompare = value;
				
			}
		}
		
		
		string _ValuesToCompareStr = string.Empty;
		public string ValuesToCompare {
			get { return _ValuesToCompareStr; }
			set { _ValuesToCompareStr = value;
				// The old numbers are dropped first, then each ';'-separated part is parsed with
				// the current culture. Parsing stops at the first bad part and keeps what came
				// before: "1;3;x;4" yields 1 and 3, and an empty string yields an empty list.
				this._ValuesToCompare.Clear(); 
				try {
					string[] values = _ValuesToCompareStr.Split(new char[]{';'});
					foreach (var item in values) {
						decimal _decimal = decimal.Parse(item);
						_ValuesToCompare.Add(_decimal);
					}
				} catch(Exception) {
					
				}
			}
		}
		
		
		
		[XmlIgnore]
		public Image Image{
			get { return _Image; }
			set { _Image = value; 
				if (_Image == null) {
					_ImageData = null;
					return;
				}
				// The bytes are re-encoded in the image's own raw format when it is JPEG, PNG,
				// GIF, icon or BMP; any other format writes nothing, leaving an empty array.
				using (MemoryStream memoryStream = new MemoryStream()) {
                    if (System.Drawing.Imaging.ImageFormat.Jpeg.Equals(_Image.RawFormat)) {
                        _Image.Save(memoryStream, System.Drawing.Imaging.ImageFormat.Jpeg);
                    }else if (System.Drawing.Imaging.ImageFormat.Png.Equals(_Image.RawFormat)) {
                        _Image.Save(memoryStream, System.Drawing.Imaging.ImageFormat.Png);
                    }else if (System.Drawing.Imaging.ImageFormat.Gif.Equals(_Image.RawFormat)) {
                        _Image.Save(memoryStream, System.Drawing.Imaging.ImageFormat.Gif);
                    }else if (System.Drawing.Imaging.ImageFormat.Icon.Equals(_Image.RawFormat)) {
                        _Image.Save(memoryStream, System.Drawing.Imaging.ImageFormat.Icon);
                    }else if (System.Drawing.Imaging.ImageFormat.Bmp.Equals(_Image.RawFormat)) {
                        _Image.Save(memoryStream, System.Drawing.Imaging.ImageFormat.Bmp);
                    }
					_ImageData = memoryStream.ToArray();
				}
			}
		}
		
		[System.ComponentModel.Browsable(false)]
		public byte[] ImageData{
			get {return _ImageData; }
			set {_ImageData = value; 
				try {
					// Image data that cannot be decoded leaves the previous Image in place while
					// ImageData already holds the new bytes.
					// The stream stays open for the lifetime of the image, as GDI+ requires.
					MemoryStream ms = new MemoryStream(value);
					_Image = Image.FromStream(ms);
				} catch(Exception) {
				}
			}
		}
		
		public bool IsTrue(object cvalue){
			decimal _result = -1;
			// A value whose text isn't a decimal never matches.
			if( decimal.TryParse(cvalue.ToString(), out _result)) {
				return this.IsTrue(_result);
			}
			return false;
		}
		
		public bool IsTrue(decimal cvalue){
			// Each single comparison must hold against every listed value, so Greater with 5;10
			// needs a value above 10. With an empty list the six single comparisons return true,
			// while Between and any other kind return false.
			switch (_DataConditon) {
				case(DataConditon.Equal):
					foreach (decimal item in this.ValuesToCompareAsDec) {
						if(item != cvalue) {
							return false;
						}
					}
					return true;
			     case(DataConditon.NotEqual):
					foreach (decimal item in this.ValuesToCompareAsDec) {
						if(item == cvalue) {
							return false;
						}
					}
					return true;
			     case(DataConditon.Greater):
					foreach (decimal item in this.ValuesToCompareAsDec) {
						if(cvalue <= item) {
							return false;
						}
					}
					return true;
			     case(DataConditon.GreaterOrEqual):
					foreach (decimal item in this.ValuesToCompareAsDec) {
						if(cvalue < item) {
							return false;
						}
					}
					return true;
			     case(DataConditon.Smaller):
					foreach (decimal item in this.ValuesToCompareAsDec) {
						if(cvalue >= item) {
							return false;
						}
					}
					return true;
			     case(DataConditon.SmallerOrEqual):
					foreach (decimal item in this.ValuesToCompareAsDec) {
						if(cvalue > item) {
							return false;
						}
					}
					return true;
			     case(DataConditon.Beetwen):
					// Between uses only the first two values, as exclusive bounds: with 10;20, 15
					// matches but 10 and 20 don't.
					if(ValuesToCompareAsDec.Count< 2) {
						return false;
					}
					decimal left = ValuesToCompareAsDec[0];
			     	decimal right = ValuesToCompareAsDec[1];
					if(cvalue > left && cvalue < right) {
						return true;
					}
					return false;
			}
			return false;
		}

		public override string ToString()
		{
			// Gives, for example, Amount(Greater:100), built from the raw text rather than the
			// parsed list.
			return FieldName + "("+ this.DataConditon +":" + this.ValuesToCompare + ")";
		}
	}
}
