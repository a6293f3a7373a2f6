using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Text.RegularExpressions;
using Cymevio.Business.Framework;

namespace Cymevio.Business.Logic.Renderer
{
    /// <summary>
    /// Fills the placeholders of a text. "{Source.Table.Column}" takes the column's value in the
    /// first row of the data set Source (which may itself hold dots, e.g. "{Sales.dset.Orders.Total}");
    /// "{Name}" or "{@Name}" takes a parameter's value. Any other placeholder stays as written.
    /// </summary>
    public class BaseRenderer
    {
        private static readonly Regex placeholder = new Regex(@"\{([^{}]+)\}");

        public string Content { get; set; }

        public string ContentRendered { get; set; }

        public void Render(IDashboardService ids, Dictionary<string, string> param)
        {
            ContentRendered = placeholder.Replace(Content ?? string.Empty, m =>
            {
                string key = m.Groups[1].Value.Trim();
                string value;
                if (param != null && (param.TryGetValue(key, out value) || param.TryGetValue(key.TrimStart('@'), out value)))
                {
                    return value;
                }
                if (ids == null || GetSourceAndPathFromBinding(key)["Source"] == string.Empty)
                {
                    return m.Value;
                }
                object data = ids.GetData(m.Value, param);
                return data == null ? m.Value : Convert.ToString(data, CultureInfo.CurrentCulture);
            });
        }

        /// <summary>
        /// Splits a binding into "Source", "Table" and "Column" (all three keys always present):
        /// the last part is the column, the one before it the table, the rest the source.
        /// "{Orders.Amount}" has no source.
        /// </summary>
        public static Dictionary<string, string> GetSourceAndPathFromBinding(string binding)
        {
            string[] parts = binding.Trim().TrimStart('{').TrimEnd('}').Split('.');
            var result = new Dictionary<string, string> { { "Source", string.Empty }, { "Table", string.Empty }, { "Column", parts[parts.Length - 1] } };
            if (parts.Length > 1)
            {
                result["Table"] = parts[parts.Length - 2];
                result["Source"] = string.Join(".", parts, 0, parts.Length - 2);
            }
            return result;
        }

        /// <summary>
        /// The row's value in bindCol as text, formatted with format when given (e.g. "N2",
        /// "yyyy-MM-dd"); empty for a missing column or a null value.
        /// </summary>
        public static string GetValueFromRow(DataTable dt, DataRow drow, string bindCol, string format, string ptype)
        {
            if (drow == null || !dt.Columns.Contains(bindCol))
            {
                return string.Empty;
            }
            object value = drow[bindCol];
            if (value == DBNull.Value)
            {
                return string.Empty;
            }
            IFormattable formattable = value as IFormattable;
            if (!string.IsNullOrEmpty(format) && formattable != null)
            {
                return formattable.ToString(format, CultureInfo.CurrentCulture);
            }
            return Convert.ToString(value, CultureInfo.CurrentCulture);
        }
    }
}
