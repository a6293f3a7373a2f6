/*
 * Formats SQLite cell values for delimited or SQL export. Each branch wraps its text in the
 * inherited encloser and adds the seperator, except that an empty value with an empty default
 * becomes DBNULLValue with no encloser. The branch is chosen by the column type, and
 * value.ToString() is taken first, so value must not be null.
 */
using Cymevio.Common.Drawing;
using Cymevio.Common.Util;
using Cymevio.Database.Provider;
using System;
using System.Drawing.Imaging;

namespace Cymevio.Database.Logic.Export.SQLite
{
    public class SQLiteValueFormatter : BaseValueFormatter
    {
        public SQLiteValueFormatter(DatabaseProvider provider) : base(provider)
        {
        }
        public override string FormatValue(Object value, string tag, Type type, object defaultValue, bool lastField)
        {
            string str;
            str = value.ToString();
            if (type == stringType) // special prepare for string because string can contain '
            {
                // Empty strings stay empty and get no default: with encloser ' they give '',.
                str = StringHelper(str);
                return (encloser + str + encloser + seperator);
            }
            if (type == intType)
            {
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
            if (type == dateType)
            {
                // An empty date becomes the zero timestamp; other dates use the sortable s
                // pattern, yyyy-MM-ddTHH:mm:ss.
                if (str.Length == 0)
                {
                    str = "0000-00-00T00:00:00";
                }
                else
                {
                    str = string.Format("{0:s}", value);
                }
                return (encloser + str + encloser + seperator);
            }
            if (type == boolType)
            {
                if (str.Length == 0)
                {
                    str = defaultValue.ToString();
                }
                // Boolean text is True or False, so the case-insensitive match maps True to 1 and
                // everything else, including an empty default, to 0.
                if (str.Equals("true", StringComparison.OrdinalIgnoreCase))
                {
                    str = "1";
                }
                else
                {
                    str = "0";
                }
                return (encloser + str + encloser + seperator);
            }
            if (type == decimalType || type == doubleType ||
                type == floatType)
            {
                if (str.Length == 0)
                {
                    str = defaultValue.ToString();
                    if (str.Length == 0)
                    {
                        return DBNULLValue + seperator;
                    }
                }
                // Turns a comma decimal separator from the current culture into a period: 1,5
                // becomes 1.5.
                str = str.Replace(',', '.'); // replace for leop error
                return (encloser + str + encloser + seperator);
            }
            if (type == blobType)
            {
                if (value is byte[])
                {
                    str = HexEncoding.ToString((byte[])value);
                }
                else
                {
                    str = "";
                }
                // Unlike the MySQL formatter, hex text here is enclosed, and values that aren't
                // byte arrays give an enclosed empty string.
                return (encloser + str + encloser + seperator);
            }
            else
            {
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
        }

        public override string StringHelper(string str)
        {
            // Doubles each single quote; restarting at index + 2 skips the quote just doubled, so
            // O'Neil becomes O''Neil.
            int index = str.IndexOf('\'');
            while (index != -1)
            {
                str = str.Insert(index, "'");
                index = str.IndexOf('\'', index + 2);
            }
            return str;
        }
    }
}
