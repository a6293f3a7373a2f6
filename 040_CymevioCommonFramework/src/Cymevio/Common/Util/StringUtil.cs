using System;
using System.Collections.Generic;
using System.Text;
using System.Text.RegularExpressions;

namespace Cymevio.Common.Util
{
    /// <summary>
    /// String helpers for the script renderers, the code factory and the explorers.
    /// </summary>
    public static class StringUtil
    {
        /// <summary>
        /// Filter test of the explorers: '*' and '?' are wildcards, without them the filter only
        /// has to occur in the text. Case is ignored.
        /// </summary>
        public static bool IsMatch(string text, string filter)
        {
            if (text == null)
                return false;
            if (filter.IndexOf('*') < 0 && filter.IndexOf('?') < 0)
                return text.IndexOf(filter, StringComparison.OrdinalIgnoreCase) >= 0;
            string pattern = "^" + Regex.Escape(filter).Replace(@"\*", ".*").Replace(@"\?", ".") + "$";
            return Regex.IsMatch(text, pattern, RegexOptions.IgnoreCase);
        }

        /// <summary>
        /// True when the text contains the value, ignoring case.
        /// </summary>
        public static bool IndexOf(string text, string value)
        {
            return text.IndexOf(value, StringComparison.OrdinalIgnoreCase) >= 0;
        }

        /// <summary>
        /// Replaces every occurrence, ignoring case.
        /// </summary>
        public static string Replace(string text, string oldValue, string newValue)
        {
            if (string.IsNullOrEmpty(text) || string.IsNullOrEmpty(oldValue))
                return text;
            return Regex.Replace(text, Regex.Escape(oldValue), (newValue ?? string.Empty).Replace("$", "$$"), RegexOptions.IgnoreCase);
        }

        /// <summary>
        /// Substring that does not throw: a start or length out of range is cut to the text.
        /// </summary>
        public static string Substring(string text, int start, int length)
        {
            if (start < 0)
                start = 0;
            if (start > text.Length)
                return string.Empty;
            if (length < 0 || start + length > text.Length)
                length = text.Length - start;
            return text.Substring(start, length);
        }

        /// <summary>
        /// The text between the first open and the next close character, e.g. "{ds.t1}" gives
        /// "ds.t1"; the whole text when open is missing.
        /// </summary>
        public static string Substring(string text, char open, char close)
        {
            int start = text.IndexOf(open);
            if (start < 0)
                return text;
            int end = text.IndexOf(close, start + 1);
            return end < 0 ? text.Substring(start + 1) : text.Substring(start + 1, end - start - 1);
        }

        /// <summary>
        /// For a bracket pair ('[' ']', '{' '}', '(' ')', '&lt;' '&gt;') the names enclosed in it,
        /// e.g. "[a] + [b]" gives a and b. Otherwise the parts between separators, where the quote
        /// character protects separators: "a,\"b,c\"" split on ',' with '"' gives a and "b,c".
        /// </summary>
        public static string[] Split(string text, char first, char second)
        {
            if ((first == '[' && second == ']') || (first == '{' && second == '}') || (first == '(' && second == ')') || (first == '<' && second == '>'))
            {
                var found = new List<string>();
                int start = text.IndexOf(first);
                while (start >= 0)
                {
                    int end = text.IndexOf(second, start + 1);
                    if (end < 0)
                        break;
                    found.Add(text.Substring(start + 1, end - start - 1));
                    start = text.IndexOf(first, end + 1);
                }
                return found.ToArray();
            }
            return SplitQuoted(text, first, second);
        }

        private static string[] SplitQuoted(string text, char separator, char quote)
        {
            var parts = new List<string>();
            var current = new StringBuilder();
            bool quoted = false;
            foreach (char c in text)
            {
                if (c == quote)
                    quoted = !quoted;
                if (c == separator && !quoted)
                {
                    parts.Add(current.ToString());
                    current.Clear();
                }
                else
                    current.Append(c);
            }
            parts.Add(current.ToString());
            return parts.ToArray();
        }

        /// <summary>
        /// The part between the first open and the last close character, split on the separator
        /// outside quotes, each part trimmed: "f({x|y}, 'a,b')" with '(' ')' ',' '\'' gives
        /// "{x|y}" and "'a,b'".
        /// </summary>
        public static string[] CutAndSplit(string text, char open, char close, char separator, char quote)
        {
            int start = text.IndexOf(open);
            int end = text.LastIndexOf(close);
            string inner = start >= 0 && end > start ? text.Substring(start + 1, end - start - 1) : text;
            string[] parts = SplitQuoted(inner, separator, quote);
            for (int i = 0; i < parts.Length; i++)
                parts[i] = parts[i].Trim();
            return parts;
        }

        /// <summary>
        /// The non-empty, trimmed tokens between the separator (the first char); it does not split
        /// inside a pair of the second and third chars, which stay in the token: "M.[a.b].[c]" with
        /// '.', '[', ']' gives "M", "[a.b]", "[c]".
        /// </summary>
        public static string[] SplitToTokens(string text, params char[] separators)
        {
            var tokens = new List<string>();
            char open = separators.Length > 1 ? separators[1] : separators[0];
            char close = separators.Length > 2 ? separators[2] : open;
            int depth = 0, start = 0;
            for (int i = 0; i <= text.Length; i++)
            {
                if (i < text.Length && text[i] != separators[0] || i < text.Length && depth > 0)
                {
                    if (text[i] == close && depth > 0) depth--;
                    else if (text[i] == open) depth++;
                    continue;
                }
                string t = text.Substring(start, i - start).Trim();
                if (t.Length > 0)
                    tokens.Add(t);
                start = i + 1;
            }
            return tokens.ToArray();
        }

        /// <summary>
        /// A user or object name without surrounding blanks and without quote or bracket
        /// characters, so it can be written into a statement.
        /// </summary>
        public static string NormalizeSqlName(string name)
        {
            var sb = new StringBuilder();
            foreach (char c in name.Trim())
            {
                if ("'\"`[]".IndexOf(c) < 0)
                    sb.Append(c);
            }
            return sb.ToString();
        }

        /// <summary>
        /// The moment that lies the given number of seconds (as text) before now, e.g. a server's
        /// start from its uptime.
        /// </summary>
        public static DateTime GetDateTimeFromSecond(string seconds)
        {
            return DateTime.Now.AddSeconds(-double.Parse(seconds, System.Globalization.CultureInfo.InvariantCulture));
        }

        /// <summary>
        /// The UTF-16 code units of the text as bytes, without any encoding step.
        /// </summary>
        public static byte[] StringToByteArrayNoEncoding(string text)
        {
            var bytes = new byte[text.Length * sizeof(char)];
            Buffer.BlockCopy(text.ToCharArray(), 0, bytes, 0, bytes.Length);
            return bytes;
        }
    }
}
