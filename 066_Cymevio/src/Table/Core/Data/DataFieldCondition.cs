/*
 * Holds one numeric rule for a field: a comparison kind, a semicolon-separated list of decimals to
 * compare against and an optional image, plus the inherited styling. Setting ValuesToCompare
 * parses the string into ValuesToCompareAsDec, which IsTrue then reads; the string and the list
 * are kept in step only by that setter. Image and ImageData mirror each other, each setter
 * rebuilding the other form, and only ImageData is XML-serialized. PivotTableDefinition calls
 * IsTrue with a cell value to decide whether the rule's colors and format apply.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Xml.Serialization;
using System.Drawing.Imaging;
namespace Cymevio.Table.Core.Data
{
    public class DataFieldCondition : BaseField
    {
        Image _Image = null;
        byte[] _ImageData = null;
        DataConditon _DataConditon;
        public DataConditon DataConditon
        {
            get { return _DataConditon; }
            set
            {
                _DataConditon = value;
                OnPropertyChanged("DataConditon");
            }
        }


        /// <summary>
        /// Parsed comparison values. They are filled only by the ValuesToCompare setter, or
        /// replaced wholesale through ValuesToCompareAsDec, which leaves the string untouched.
        /// </summary>
        List<decimal> _ValuesToCompare = new List<decimal>();
        string _ValuesToCompareStr = string.Empty;

        [Browsable(false)]
        public List<decimal> ValuesToCompareAsDec
        {
            get { return _ValuesToCompare; }
            set { _ValuesToCompare = value; }
        }

        public string ValuesToCompare
        {
            get { return _ValuesToCompareStr; }
            set
            {
                _ValuesToCompareStr = value;
                // The old values are dropped first, so each assignment replaces the list instead
                // of appending to it. A null string throws at Split, the catch below swallows it,
                // and the list stays empty.
                _ValuesToCompare.Clear();
                try
                {
                    string[] vals = _ValuesToCompareStr.Split(';');
                    foreach (string val in vals)
                    {
                        // Empty pieces from leading, trailing or doubled semicolons are skipped;
                        // for example, ";4;;9;" yields [4, 9].
                        if (val == "")
                        {
                            continue;
                        }
                        else
                        {
                            decimal pricevalue = decimal.MinusOne;
                            // Three parses are tried in turn: the current culture with the default
                            // number style, the invariant culture with any style, and the
                            // invariant culture with no style. A piece that fails all three is
                            // dropped without error. The current culture goes first, so whenever a
                            // piece such as "2.5" parses there, that culture's separators decide
                            // its value.
                            if (decimal.TryParse(val, out pricevalue) == true)
                            {
                                _ValuesToCompare.Add(pricevalue);
                            }
                            else if (decimal.TryParse(val, System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.InvariantCulture, out pricevalue) == true)
                            {
                                _ValuesToCompare.Add(pricevalue);
                            }
                            else if (decimal.TryParse(val, System.Globalization.NumberStyles.None, System.Globalization.CultureInfo.InvariantCulture, out pricevalue) == true)
                            {
                                _ValuesToCompare.Add(pricevalue);
                            }
                        }
                    }
                }
                catch (Exception)
                {
                }
            }
        }
        [XmlIgnore]
        public Image Image
        {
            get
            {
                return _Image;
            }

            set
            {
                _Image = value;
                // Clearing the image also clears the bytes.
                if (_Image == null)
                {
                    _ImageData = null;
                    return;
                }
                // The image is re-encoded in its own raw format when that format is JPEG, PNG,
                // GIF, icon or BMP. For any other format nothing is written, and ImageData becomes
                // an empty array.
                using (MemoryStream ms = new MemoryStream())
                {
                    if (ImageFormat.Jpeg.Equals(_Image.RawFormat))
                    {
                        _Image.Save(ms, ImageFormat.Jpeg);
                    }
                    else if (ImageFormat.Png.Equals(_Image.RawFormat))
                    {
                        _Image.Save(ms, ImageFormat.Png);
                    }
                    else if (ImageFormat.Gif.Equals(_Image.RawFormat))
                    {
                        _Image.Save(ms, ImageFormat.Gif);
                    }
                    else if (ImageFormat.Icon.Equals(_Image.RawFormat))
                    {
                        _Image.Save(ms, ImageFormat.Icon);
                    }
                    else if (ImageFormat.Bmp.Equals(_Image.RawFormat))
                    {
                        _Image.Save(ms, ImageFormat.Bmp);
                    }

                    _ImageData = ms.ToArray();
                }
            }
        }
        [Browsable(false)]
        public byte[] ImageData
        {
            get
            {
                return _ImageData;
            }

            set
            {
                _ImageData = value;

                // The bytes are stored first. If decoding fails, the exception is swallowed and
                // the earlier Image remains, so Image and ImageData then describe different
                // pictures.
                try
                {
                    // The stream is left open because GDI+ needs the source stream of
                    // Image.FromStream to stay open for as long as the image is used.
                    MemoryStream ms = new MemoryStream(value);
                    {
                        _Image = System.Drawing.Image.FromStream(ms);
                    }
                }
                catch (Exception)
                {
                }
            }
        }

        /// <summary>
        /// The value's text is parsed with the current culture; text that does not parse, such as a
        /// word, never matches.
        /// </summary>
        public bool IsTrue(object cvalue)
        {
            decimal val = decimal.MinusOne;
            if (decimal.TryParse(cvalue.ToString(), out val) == true)
            {
                return IsTrue(val);
            }
            return false;
        }
        /// <summary>
        /// Each comparison must hold against every listed value. Equal needs every value to equal
        /// the input, NotEqual needs none to, and the ordering tests compare with each value: with
        /// values 3;7, Greater is true for 8 but false for 5. An empty list, or a condition kind
        /// not handled below, gives false.
        /// </summary>
        public bool IsTrue(decimal cvalue)
        {
            if (this.ValuesToCompareAsDec.Count == 0)
            {
                return false;
            }
            // With values 5;5, an input of 5 matches, but with 5;6 no input can match.
            if (this.DataConditon == DataConditon.Equal)
            {
                foreach (decimal testval in this.ValuesToCompareAsDec)
                {
                    if (testval != cvalue)
                    {
                        return false;
                    }
                }
                return true;
            }
            if (this.DataConditon == DataConditon.NotEqual)
            {
                foreach (decimal testval in this.ValuesToCompareAsDec)
                {
                    if (testval == cvalue)
                    {
                        return false;
                    }
                }
                return true;
            }
            if (this.DataConditon == DataConditon.Greater)
            {
                foreach (decimal testval in this.ValuesToCompareAsDec)
                {
                    if (cvalue <= testval)
                    {
                        return false;
                    }
                }
                return true;

            }
            if (this.DataConditon == DataConditon.GreaterOrEqual)
            {
                foreach (decimal testval in this.ValuesToCompareAsDec)
                {
                    if (cvalue < testval)
                    {
                        return false;
                    }
                }
                return true;
            }
            if (this.DataConditon == DataConditon.Smaller)
            {
                foreach (decimal testval in this.ValuesToCompareAsDec)
                {
                    if (cvalue >= testval)
                    {
                        return false;
                    }
                }
                return true;
            }
            if (this.DataConditon == DataConditon.SmallerOrEqual)
            {
                foreach (decimal testval in this.ValuesToCompareAsDec)
                {
                    if (cvalue > testval)
                    {
                        return false;
                    }
                }
                return true;

            }
            // Between uses only the first two values, in their listed order, and excludes both
            // ends. With 10;20, 15 matches while 10 and 20 do not; with 20;10 nothing matches; any
            // values after the second are ignored.
            if (this.DataConditon == DataConditon.Beetwen)
            {
                if (this.ValuesToCompareAsDec.Count < 2)
                {
                    return false;
                }

                decimal testval1 = this.ValuesToCompareAsDec[0];
                decimal testval2 = this.ValuesToCompareAsDec[1];

                if (cvalue > testval1 && cvalue < testval2)
                {
                    return true;
                }
                return false;

            }
            return false;
        }

        /// <summary>
        /// Built from the stored name, the condition kind and the raw value string, not the parsed
        /// list.
        /// </summary>
        public override string ToString()
        {
            return this.ColumnName + "(" + this.DataConditon.ToString() + ":" + ValuesToCompare + ")";
        }
    }
}
