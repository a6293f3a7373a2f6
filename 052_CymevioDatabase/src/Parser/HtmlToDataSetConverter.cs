/*
 * Fills the given DataTable from the first table in an HTML string, using regular expressions.
 * Each tr's th and td cells are stripped of inner tags, HTML-decoded and trimmed. A row of only th
 * cells names the columns while the table has none; every other row gains missing ColumnN columns
 * and is added as data.
 */
using System.Data;
using System.Linq;
using System.Net;
using System.Text.RegularExpressions;

namespace Cymevio.Database.Parser
{
    /// <summary>
    /// Reads the first HTML table of a web reply into a DataTable: a header row of th cells names
    /// the columns (otherwise Column1, Column2, ...), each other tr becomes a row.
    /// </summary>
    public class HtmlToDataSetConverter
    {
        static readonly Regex tableRx = new Regex(@"<table[^>]*>(.*?)</table>", RegexOptions.IgnoreCase | RegexOptions.Singleline);
        static readonly Regex rowRx = new Regex(@"<tr[^>]*>(.*?)</tr>", RegexOptions.IgnoreCase | RegexOptions.Singleline);
        static readonly Regex cellRx = new Regex(@"<(th|td)[^>]*>(.*?)</\1>", RegexOptions.IgnoreCase | RegexOptions.Singleline);
        static readonly Regex tagRx = new Regex(@"<[^>]+>", RegexOptions.Singleline);

        public void Convert(DataTable result, string html)
        {
            Match table = tableRx.Match(html ?? string.Empty);
            if (!table.Success)
                return;
            foreach (Match row in rowRx.Matches(table.Groups[1].Value))
            {
                var cells = cellRx.Matches(row.Groups[1].Value).Cast<Match>().ToList();
                // A tr with no th or td cells adds nothing.
                if (cells.Count == 0)
                    continue;
                var values = cells.Select(c => WebUtility.HtmlDecode(tagRx.Replace(c.Groups[2].Value, string.Empty)).Trim()).ToArray();
                bool header = cells.All(c => c.Groups[1].Value.ToLowerInvariant() == "th");
                // A header row is taken only while the table has no columns, so a later all-th
                // row, or one in a table that already has columns, is added as data.
                if (header && result.Columns.Count == 0)
                {
                    foreach (string name in values)
                        result.Columns.Add(name);
                    continue;
                }
                // With two columns, a three-cell row adds "Column3"; a shorter row leaves its
                // remaining columns null.
                while (result.Columns.Count < values.Length)
                    result.Columns.Add("Column" + (result.Columns.Count + 1));
                result.Rows.Add(values.Cast<object>().ToArray());
            }
        }
    }
}
