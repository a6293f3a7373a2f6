/*
 * String helpers built on one shared loop: find the pattern with IndexOf, copy the text before it,
 * write a replacement, the match or nothing, then continue after the match. Matches are found left
 * to right and never overlap. The replace, insert and remove helpers return null for null input
 * and return the input itself for an empty pattern. Trim, TrimStart and TrimEnd instead treat
 * pattern as a set of characters to strip.
 */
using System;

namespace Cymevio.Database.Search
{
    public class StringUtil
    {
        public static string Replace(string original, string pattern, string replacement)
        {
            // Without a comparison type, matching ignores case: Replace("A-a", "a", "x") gives
            // "x-x".
            return Replace(original, pattern, replacement, StringComparison.OrdinalIgnoreCase, -1);
        }

        public static string Replace(string original, string pattern, string replacement, StringComparison comparisonType)
        {
            return Replace(original, pattern, replacement, comparisonType, -1);
        }

        public static string Replace(string str, string pattern, string replace, StringComparison compType, int strBuilderInitialSize)
        {
            if (str == null)
                return null;
            // An empty pattern would match at every position without moving forward, so the input
            // is returned unchanged.
            if (string.IsNullOrEmpty(pattern))
                return str;

            int prevPos = 0;
            int pos = 0;
            int count = pattern.Length;
            pos = str.IndexOf(pattern, compType);

            // A negative size means Math.Min(4096, length): a 10000-character input starts with a
            // capacity of 4096.
            var strBuilder = new System.Text.StringBuilder(strBuilderInitialSize < 0 ? Math.Min(4096, str.Length) : strBuilderInitialSize);
            while (pos >= 0)
            {
                strBuilder.Append(str, prevPos , pos - prevPos);
                strBuilder.Append(replace);
                // The search resumes after the whole match, so matches never overlap: replacing aa
                // with b in aaa gives ba.
                prevPos = pos + count;
                pos = str.IndexOf(pattern, prevPos, compType);
            }
            // Copies the text after the last match, or the whole input when nothing matched.
            strBuilder.Append(str, prevPos, str.Length - prevPos);
            return strBuilder.ToString();
        }

        public static string InsertBefore(string str, string pattern, string replace, StringComparison strcomp)
        {
            if (str == null)
                return null;
            if (string.IsNullOrEmpty(pattern))
                return str;

            int prevPos = 0;
            int pos = 0;
            int count2 = pattern.Length;
            int count = replace.Length;

            pos = str.IndexOf(pattern, strcomp);
            var strBuilder = new System.Text.StringBuilder(Math.Min(4096, str.Length));
            while (pos >= 0)
            {
                strBuilder.Append(str, prevPos, pos - prevPos);
                strBuilder.Append(replace);
                // The match is copied from the input, so its original case survives a
                // case-insensitive search: "a,b" with pattern "," and " " gives "a ,b".
                strBuilder.Append(str, pos, count2);
                prevPos = pos + count2;
                pos = str.IndexOf(pattern, prevPos, strcomp);
            }

            strBuilder.Append(str, prevPos, str.Length - prevPos);
            return strBuilder.ToString();
        }

        public static string InsertAfter(string str, string pattern, string replace, StringComparison compType)
        {
            if (str == null)
                return null;
            if (string.IsNullOrEmpty(pattern))
                return str;

            int prevPos = 0;
            int pos = 0;
            int count2 = pattern.Length;
            int count = replace.Length;

            pos = str.IndexOf(pattern, compType);

            var strBuilder = new System.Text.StringBuilder(Math.Min(4096, str.Length));
            while (pos >= 0)
            {
                strBuilder.Append(str, prevPos, pos - prevPos);
                // The match comes first, then the inserted text: "a,b" with "," and " " gives "a,
                // b".
                strBuilder.Append(str, pos, count2);
                strBuilder.Append(replace);

                prevPos = pos + count2;
                pos = str.IndexOf(pattern, prevPos, compType);
            }

            strBuilder.Append(str, prevPos, str.Length - prevPos);
            return strBuilder.ToString();
        }

        public static string Remove(string str, string pattern, string replace, StringComparison compType)
        {
            if (str == null)
                return null;
            if (str == string.Empty)
                return string.Empty;
            if (string.IsNullOrEmpty(pattern))
                return str;

            int prevPos = 0;
            int pos = 0;
            int count = pattern.Length;
            pos = str.IndexOf(pattern, compType);

            var strBuilder = new System.Text.StringBuilder(Math.Min(4096, str.Length));
            while (pos >= 0)
            {
                // Only the text between matches is copied: removing - from a-b-c gives abc.
                strBuilder.Append(str, prevPos, pos - prevPos);
                prevPos = pos + count;
                pos = str.IndexOf(pattern, prevPos, compType);
            }

            strBuilder.Append(str, prevPos, str.Length - prevPos);
            return strBuilder.ToString();
        }

        public static string Trim(string str, string pattern, string replace) 
        {
            if (str == null)
                return null;

            // Only an empty pattern trims whitespace; a null pattern reaches the foreach and
            // throws NullReferenceException.
            if (pattern == string.Empty)
            {
                return str.Trim();
            }
            else
            {
                string trimStr = str;

                // Each character except ',' is trimmed in its own pass, in pattern order, so
                // commas can separate the characters but are never trimmed. A character only
                // exposed by a later pass stays: yxa with x,y gives xa.
                foreach (char c in pattern)
                {
                    if (c == ',')
                        continue;

                    trimStr = trimStr.Trim(c);
                }

                return trimStr;
            }
        }

        public static string TrimStart(string str, string pattern, string replace) 
        {
            if (str == null)
                return null;

            if (pattern == string.Empty)
            {
                return str.TrimStart();
            }
            else
            {
                string trimStr = str;

                // Same pass-per-character rule as Trim, applied only to the start.
                foreach (char c in pattern)
                {
                    if (c == ',')
                        continue;

                    trimStr = trimStr.TrimStart(c);
                }

                return trimStr;
            }
        }
        public static string TrimEnd(string str, string pattern, string replace)
        {
            if (str == null)
                return null;

            if (pattern == string.Empty)
            {
                return str.TrimEnd();
            }
            else
            {
                string trimStr = str;

                // Same pass-per-character rule as Trim, applied only to the end.
                foreach (char c in pattern)
                {
                    if (c == ',')
                        continue;

                    trimStr = trimStr.TrimEnd(c);
                }

                return trimStr;
            }
        }
    }
}
