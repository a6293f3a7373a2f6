/*
 * Reads the table names after FROM and JOIN out of an SQL text. When the query touches one table
 * and its conditions are only col = literal parts joined by AND, it builds a
 * db.<table>.find({...}) string from them. The constructor does all the parsing and fills
 * tableList, conditions and CanConvertToJson; ToJson only formats what was stored.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;

namespace Cymevio.Database.Query.Engine
{
    /// <summary>
    /// Takes an SQL SELECT apart for a document database: the tables (collections) it reads, and,
    /// for a plain single-table select with AND-ed equality conditions, the equivalent find call.
    /// </summary>
    public class SqlQuerySlicer
    {
        private static readonly Regex tableRx = new Regex(@"\b(?:FROM|JOIN)\s+([`""\[]?[\w.$]+[`""\]]?)", RegexOptions.IgnoreCase);
        private static readonly Regex whereRx = new Regex(@"\bWHERE\b(.*)$", RegexOptions.IgnoreCase | RegexOptions.Singleline);
        private static readonly Regex condRx = new Regex(@"^\s*([\w.]+)\s*=\s*('(?:[^']|'')*'|-?\d+(?:\.\d+)?)\s*$");
        private readonly List<string> tableList = new List<string>();
        private readonly List<KeyValuePair<string, string>> conditions = new List<KeyValuePair<string, string>>();

        public SqlQuerySlicer(string query)
        {
            foreach (Match m in tableRx.Matches(query))
            {
                string name = m.Groups[1].Value.Trim('`', '"', '[', ']');
                if (!tableList.Contains(name))
                    tableList.Add(name);
            }
            // Counts distinct names, so a subquery on another table also rules the conversion out.
            bool simple = tableList.Count == 1 && !Regex.IsMatch(query, @"\b(JOIN|GROUP\s+BY|UNION|HAVING)\b", RegexOptions.IgnoreCase);
            Match where = whereRx.Match(query.TrimEnd(';', ' ', '\r', '\n'));
            if (simple && where.Success)
            {
                // Every AND-separated part must be column = literal; e.g. WHERE a = 1 ORDER BY b
                // fails, as its only part is "a = 1 ORDER BY b".
                foreach (string part in Regex.Split(where.Groups[1].Value, @"\bAND\b", RegexOptions.IgnoreCase))
                {
                    Match c = condRx.Match(part);
                    if (!c.Success)
                    {
                        simple = false;
                        break;
                    }
                    // String values keep their quotes here; ToJson tells them from numbers by the
                    // leading quote.
                    conditions.Add(new KeyValuePair<string, string>(c.Groups[1].Value, c.Groups[2].Value));
                }
            }
            CanConvertToJson = simple;
        }

        public IEnumerable<string> tables
        {
            get { return tableList; }
        }

        public bool CanConvertToJson { get; set; }

        public string ToJson()
        {
            var sb = new StringBuilder("db." + tableList.First() + ".find({");
            // e.g. qty = 5 AND s = 'O''Brien' on orders gives db.orders.find({"qty": 5, "s":
            // "O'Brien"}); with no WHERE it gives find({}).
            sb.Append(string.Join(", ", conditions.Select(c => "\"" + c.Key + "\": " +
                (c.Value.StartsWith("'") ? "\"" + c.Value.Substring(1, c.Value.Length - 2).Replace("''", "'").Replace("\"", "\\\"") + "\"" : c.Value))));
            sb.Append("})");
            return sb.ToString();
        }
    }
}
