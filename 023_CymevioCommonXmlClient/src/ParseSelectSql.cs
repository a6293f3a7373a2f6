using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;

namespace Cymevio.Common.XmlClient
{
    /// <summary>
    /// Parses the query text of the non-SQL clients: "SELECT ... FROM table keyword value ...".
    /// Subclasses register their keywords in PreParse and read the values in PostParse; a
    /// keyword's value runs to the next keyword or the end of the text.
    /// </summary>
    public class ParseSelectSql
    {
        private readonly Dictionary<string, bool> keyWords = new Dictionary<string, bool>(StringComparer.OrdinalIgnoreCase);
        private readonly Dictionary<string, string> values = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);

        public string TableName { get; set; } = string.Empty;
        public int Count { get; set; }
        public int Start { get; set; }

        public virtual void PreParse(string sql)
        {
        }

        public virtual void PostParse(string cmd)
        {
        }

        public virtual string GetSample()
        {
            return "SELECT * FROM TableName";
        }

        /// <summary>
        /// Registers a keyword; a case-sensitive one is found only as written.
        /// </summary>
        public void ReqisterQueryKeyWord(string keyWord, bool caseSensitive)
        {
            keyWords[keyWord.Trim()] = caseSensitive;
        }

        public void Parse(string cmd)
        {
            values.Clear();
            TableName = string.Empty;
            PreParse(cmd);

            Match from = Regex.Match(cmd, @"\bFROM\b", RegexOptions.IgnoreCase);
            string rest = from.Success ? cmd.Substring(from.Index + from.Length) : cmd;

            var found = new List<Tuple<int, int, string>>();
            foreach (var kw in keyWords)
            {
                Match m = Regex.Match(rest, @"(?<![\w$])" + Regex.Escape(kw.Key) + @"(?!\w)", kw.Value ? RegexOptions.None : RegexOptions.IgnoreCase);
                if (m.Success)
                    found.Add(Tuple.Create(m.Index, m.Length, kw.Key));
            }
            found.Sort((a, b) => a.Item1.CompareTo(b.Item1));

            TableName = (found.Count > 0 ? rest.Substring(0, found[0].Item1) : rest).Trim().TrimEnd(';').Trim();
            for (int i = 0; i < found.Count; i++)
            {
                int start = found[i].Item1 + found[i].Item2;
                int end = i + 1 < found.Count ? found[i + 1].Item1 : rest.Length;
                values[found[i].Item3] = rest.Substring(start, end - start).Trim().TrimEnd(';').Trim();
            }

            PostParse(cmd);
        }

        public bool ContainsKey(string keyWord)
        {
            return values.ContainsKey(keyWord.Trim());
        }

        /// <summary>
        /// The value given after the keyword; empty when the query has none.
        /// </summary>
        public string GetQueryValue(string keyWord, bool caseSensitive)
        {
            string value;
            return values.TryGetValue(keyWord.Trim(), out value) ? value : string.Empty;
        }

        public int GetQueryValueAsInt(string keyWord, bool caseSensitive)
        {
            int n;
            int.TryParse(GetQueryValue(keyWord, caseSensitive), out n);
            return n;
        }
    }
}
