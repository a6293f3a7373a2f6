/*
 * Copies values from an HTML document's elements into a DataRow, converting each string to the
 * type of the column it is bound to. GetValuesFromElement walks every element with a given tag
 * name and reads its value, binding and format attributes, treating missing ones as empty strings.
 * It passes them to SetRowValue. SetRowValue finds the target column from the binding text,
 * ignoring case, and parses the value according to the column's data type. The format can select
 * currency or float parsing for some numeric types.
 */
using mshtml;
using Cymevio.Common.SystemX;
using Cymevio.Common.Util;
using System;
using System.Data;
using System.Globalization;

namespace Cymevio.Business.Editing.Controls
{
    public class DataEditorHelper
    {
        /// <summary>
        /// Each call handles all elements of one tag name in document order. An exception from
        /// SetRowValue stops the loop, leaving earlier columns already written.
        /// </summary>
        public void GetValuesFromElement(mshtml.IHTMLDocument3 htmldoc3, System.Data.DataTable dt, System.Data.DataRow drow, string elemName)
        {
            mshtml.IHTMLElementCollection t = htmldoc3.getElementsByTagName(elemName);

            foreach (mshtml.IHTMLElement e in t)
            {
                var val = e.getAttribute("value");
                // A missing value becomes "", which SetRowValue stores as DBNull.
                var value = (val == null) ? "" : val.ToString();

                var v = (e.getAttribute("binding") == null) ? "" : e.getAttribute("binding").ToString();

                var f = (e.getAttribute("format") == null) ? "" : e.getAttribute("format").ToString();

                this.SetRowValue(dt, drow, v, value, f);
            }
        }
        /// <summary>
        /// The binding must contain at least one dot. "{Orders.Total}" trims to "Orders.Total" and
        /// selects column "Total", and "{a.b.c}" selects "c". A binding with no dot, including the
        /// empty string from a missing attribute, makes bindings[1] throw IndexOutOfRangeException.
        /// </summary>
        public void SetRowValue(DataTable dt, DataRow drow, string inbinding, string invalue, string inputFormat)
        {
            // TrimEnd and TrimStart remove every repeated brace at each end, not just one.
            inbinding = inbinding.TrimEnd('}');
            inbinding = inbinding.TrimStart('{');

            var bindings = inbinding.Split('.');

            string colName = bindings[1];

            // With three or more parts the third is used, and any further parts are ignored.
            if (bindings.Length > 2)
                colName = bindings[2];

            DataColumn dc = null;
            // The first column whose name matches without regard to case wins.
            foreach (DataColumn d in dt.Columns)
            {
                if (d.ColumnName.Equals(colName, StringComparison.OrdinalIgnoreCase))
                {
                    dc = d;
                    break;
                }
            }

            if (dc == null)
                throw new Exception("Could not find the field:" + colName);

            // Null or empty text becomes DBNull before any type check, so empty input never
            // reaches a parser.
            if (string.IsNullOrEmpty(invalue))
            {
                drow[dc] = System.DBNull.Value;
            }
            else if (dc.DataType == typeof(DateTime))
            {
                // This parse uses the current culture. Unparseable text throws FormatException,
                // leaving columns set by earlier calls in place.
                drow[dc] = DateTime.Parse(invalue);
            }
            else if (dc.DataType == typeof(string))
            {
                drow[dc] = invalue;
            }
            else if (dc.DataType == typeof(int))
            {
                drow[dc] = int.Parse(invalue);
            }
            else if (dc.DataType == typeof(long))
            {
                // Money or Currency accepts the current culture's currency symbol, group
                // separators and parentheses; in en-US "$1,234" parses to 1234. Other formats use
                // plain long.Parse.
                if (inputFormat.Equals("Money", StringComparison.OrdinalIgnoreCase) || inputFormat.Equals("Currency", StringComparison.OrdinalIgnoreCase))
                    drow[dc] = long.Parse(invalue, NumberStyles.Currency, System.Globalization.CultureInfo.CurrentCulture);
                else
                    drow[dc] = long.Parse(invalue);
            }
            else if (dc.DataType == typeof(short))
            {
                drow[dc] = short.Parse(invalue);
            }
            else if (dc.DataType == SystemTypeUtil.doubleType)
            {
                // Float style, unlike the default double parse, rejects group separators, so
                // "1,000" fails there.
                if (inputFormat.Equals("Money", StringComparison.OrdinalIgnoreCase) || inputFormat.Equals("Currency", StringComparison.OrdinalIgnoreCase))
                    drow[dc] = double.Parse(invalue, NumberStyles.Currency, System.Globalization.CultureInfo.CurrentCulture);
                else if (inputFormat.Equals("Float", StringComparison.OrdinalIgnoreCase))
                    drow[dc] = double.Parse(invalue, NumberStyles.Float, System.Globalization.CultureInfo.CurrentCulture);
                else
                    drow[dc] = double.Parse(invalue);
            }
            else if (dc.DataType == SystemTypeUtil.floatType)
            {
                if (inputFormat.Equals("Money", StringComparison.OrdinalIgnoreCase) || inputFormat.Equals("Currency", StringComparison.OrdinalIgnoreCase))
                    drow[dc] = float.Parse(invalue, NumberStyles.Currency, System.Globalization.CultureInfo.CurrentCulture);
                else if (inputFormat.Equals("Float", StringComparison.OrdinalIgnoreCase))
                    drow[dc] = float.Parse(invalue, NumberStyles.Float, System.Globalization.CultureInfo.CurrentCulture);
                else
                    drow[dc] = float.Parse(invalue);
            }
            else if (dc.DataType == SystemTypeUtil.decimalType)
            {
                if (inputFormat.Equals("Money", StringComparison.OrdinalIgnoreCase) || inputFormat.Equals("Currency", StringComparison.OrdinalIgnoreCase))
                    drow[dc] = decimal.Parse(invalue, NumberStyles.Currency, System.Globalization.CultureInfo.CurrentCulture);
                else
                    drow[dc] = decimal.Parse(invalue);
            }
            else if (dc.DataType == typeof(bool))
            {
                // "true", "false", "1" and "0" are matched in any case. Other text goes to
                // bool.Parse, which throws unless it reads as a boolean.
                if (invalue.Equals("true", StringComparison.OrdinalIgnoreCase) || invalue.Equals("1", StringComparison.OrdinalIgnoreCase))
                    drow[dc] = true;
                else if (invalue.Equals("false", StringComparison.OrdinalIgnoreCase) || invalue.Equals("0", StringComparison.OrdinalIgnoreCase))
                    drow[dc] = false;
                else
                    drow[dc] = bool.Parse(invalue);
            }
            else if (dc.DataType == SystemTypeUtil.byteArray)
            {
                // The string is converted with the StringUtil helper and the array stored as is.
                byte[] bytes = StringUtil.StringToByteArrayNoEncoding(invalue);
                drow[dc] = bytes;
            }
            else
            {
                // Any other column type receives the raw string, and converting or rejecting it is
                // left to the column.
                drow[dc] = invalue;
            }
        }
    }
}
