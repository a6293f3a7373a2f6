/*
 * Turns MySQL cell values into export text: FormatValueHtml for HTML output and FormatValue for
 * delimited or SQL output. Both choose a branch by the column type and, when the value's text is
 * empty, fall back to defaultValue and then to DBNULLValue. Output uses the inherited encloser and
 * seperator, and strings pass through StringHelper before FormatCell. Both methods call
 * value.ToString() first, so value must not be null; DBNull gives an empty string.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using Cymevio.Common.Drawing;
using Cymevio.Common.IO;
using Cymevio.Common.Util;
using Cymevio.Database.Provider;

namespace Cymevio.Database.Logic.Export.MySql
{
    public class MySqlValueFormatter : BaseValueFormatter
    {
        public MySqlValueFormatter(DatabaseProvider provider) : base(provider)
        {
        }

        public override string FormatValueHtml(object value, string tag, Type type, object defaultValue)
        {
            string str = null;
            str = value.ToString();
            // Matched by type name, so the check needs no reference to the MySQL connector's type.
            if (type.Name == "MySqlDateTime")
            {
                return provider.FormatDateTime(value);
            }
            else if (type == blobType)
            {
                // Blob bytes are saved as a PNG under a temporary path and shown as an <img>
                // pointing to it. If decoding or saving fails, the cell shows "Error:" plus the
                // message, and values that aren't byte arrays show a non-breaking space.
                if (value is byte[])
                {
                    try
                    {
                        string newfile = new TempFile().Path+".png";
                        using (Bitmap bitmap = ImageUtility.BitmapFromArray((byte[])value))
                        {
                            bitmap.Save(newfile, ImageFormat.Png);
                        }
                        str = "<img src=\"" + newfile + "\">";
                    }
                    catch (Exception e)
                    {
                        str = "Error:" + e.Message;
                    }
                }
                else
                {
                    str = "&nbsp;";
                }
                return str;
            }
            else
            {
                // An empty value uses the HTML-encoded default; if that is empty too, a
                // non-breaking space entity is returned. defaultValue must then be non-null.
                if (str.Length == 0)
                {
                    string defValue = defaultValue.ToString();
                    if (defValue.Length > 0)
                    {
                        return System.Net.WebUtility.HtmlEncode(defValue);
                    }
                    else
                    {
                        return "&nbsp";
                    }
                }
                return System.Net.WebUtility.HtmlEncode(str);
            }
        }
        public override string FormatValue(Object value, string tag, Type type, object defaultValue, bool lastField)
        {
            string str = null;
            str = value.ToString();
            if (type == BaseValueFormatter.stringType) // special prepare for string because string can contain '
            {
                if (str.Length == 0)
                {
                    // An empty string is exported as the default value.
                    str = defaultValue.ToString();
                }
                str = StringHelper(str);
                return (FormatCell(str));
            }
            else if (type == BaseValueFormatter.intType)
            {
                // An empty value falls back to the default; if that is also empty, DBNULLValue is
                // written without the encloser. Otherwise, with encloser ' and seperator ",", 42
                // gives '42',.
                if (str.Length == 0)
                {
                    str = defaultValue.ToString();
                    if (str.Length == 0)
                    {
                        return DBNULLValue + seperator;
                    }
                }
                return (encloser + str + encloser + seperator);
            }
            if (type.Name == "MySqlDateTime")
            {
                // Any exception from the provider's formatting falls back to the plain ToString
                // text.
                try
                {
                    str = provider.FormatDateTime(value);
                }
                catch (Exception)
                {
                    str = value.ToString();
                }
                return (FormatCell(str));
            }
            else if (type == BaseValueFormatter.boolType)
            {
                if (str.Length == 0)
                {
                    str = defaultValue.ToString();
                }
                // Only a case-insensitive True becomes 1; any other text, including an empty
                // default, becomes 0.
                if (str.Equals("True", StringComparison.OrdinalIgnoreCase))
                {
                    str = "1";
                }
                else
                {
                    str = "0";
                }
                return (FormatCell(str));
            }
            else if (type == BaseValueFormatter.decimalType || type == BaseValueFormatter.doubleType || type == BaseValueFormatter.floatType)
            {
                // Same default-then-NULL fallback as the integer branch; the emptiness test uses
                // the current-culture text.
                if (str.Length == 0)
                {
                    str = defaultValue.ToString();
                    if (str.Length == 0)
                    {
                        return DBNULLValue + seperator;
                    }
                }
                // Numeric values are written with the invariant culture, so a period is the
                // decimal separator.
                str = value is IFormattable ? ((IFormattable)value).ToString(null, System.Globalization.CultureInfo.InvariantCulture) : str;
                // A culture with comma decimals would render 1.5 as 1,5, but the invariant text
                // written here is 1.5.
                return (FormatCell(str));
            }
            else if (type == BaseValueFormatter.blobType)
            {
                // Blob bytes are hex-encoded by HexEncoding and, unlike other types, written with
                // no encloser and no FormatCell; values that aren't byte arrays give an empty
                // cell.
                if (value is byte[])
                {
                    str = HexEncoding.ToString((byte[])value);
                }
                else
                {
                    str = "";
                }
                return (str + seperator);
            }
            else
            {
                // Any other type follows the same default-then-NULL fallback before FormatCell.
                if (str.Length == 0)
                {
                    str = defaultValue.ToString();
                    if (str.Length == 0)
                    {
                        return DBNULLValue + seperator;
                    }
                }
                return (FormatCell(str));
            }
        }
        /// <summary>
        /// Doubles backslashes and single quotes, then escapes double quotes and semicolons with a backslash: a"b;c
        /// becomes a\"b\;c.
        /// </summary>
        public override string StringHelper(string str)
        {
            // Backslashes are doubled first, so the backslashes inserted below for quotes and
            // semicolons aren't doubled again. Each search restarts at index + 2, past the
            // inserted character and the one it escapes: it's becomes it''s.
            str = str.Replace(@"\", @"\\");
            int index = str.IndexOf('\'');
            while (index != -1)
            {
                str = str.Insert(index, "'");
                index = str.IndexOf('\'', index + 2);
            }

            index = str.IndexOf('"');
            while (index != -1)
            {
                str = str.Insert(index, @"\"); 
                index = str.IndexOf('"', index + 2);
            }

            index = str.IndexOf(';');
            while (index != -1)
            {
                str = str.Insert(index, @"\");
                index = str.IndexOf(';', index + 2);
            }
            return str;
        }
    }
}
