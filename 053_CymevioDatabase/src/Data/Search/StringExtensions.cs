using Cymevio.Common.SystemX;
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;

namespace Cymevio.Database.Data.Search
{
    public static class StringExtensions
    {
        public static bool ContainsIgnoreCase(this string input,
                                              string search)
        {
            return input.IndexOf(search, StringComparison.OrdinalIgnoreCase)
                   >= 0;
        }

        /// <summary>
        /// oldValue is used as a regular expression, not as literal text.
        /// </summary>
        public static string ContainsIgnoreCase(this string input,
                                                string oldValue,
                                                string newValue)
        {
            return Regex.Replace(input, oldValue, newValue,
                                 RegexOptions.IgnoreCase);
        }

        /// <summary>
        /// Replaces every occurrence. The search resumes after the inserted text, so a replacement
        /// is never scanned again. For example, replacing "a" with "ab" in "aXa" gives "abXab".
        /// </summary>
        public static string Replace(this string source, string oldString,
            string newString, StringComparison comp)
        {
            int index = source.IndexOf(oldString, comp);

            // Determine if we found a match or not.
            bool MatchFound = (index >= 0);

            if (MatchFound)
            {
                // Remove the old text.
                source = source.Remove(index, oldString.Length);

                // Insert the replacement text.
                source = source.Insert(index, newString);
            }

            // With an empty oldString, IndexOf returns 0, so newString is inserted once at the
            // front and the method stops there.
            if (MatchFound && oldString.Length > 0)
            {
                int next = index + newString.Length;
                if (source.IndexOf(oldString, next, comp) != -1)
                {
                    source = source.Substring(0, next) + source.Substring(next).Replace(oldString, newString, comp);
                }
            }

            return source;
        }

        /// <summary>
        /// Only replaces exact word matched, and returns the result.
        /// </summary>
        /// <param name="input"></param>
        /// <param name="oldString"></param>
        /// <param name="newString"></param>
        /// <param name="regexOptions"></param>
        /// <returns></returns>
        public static string ExactWordMatchAndReplace(this string input,
                                                      string oldString, string newString, RegexOptions regexOptions)
        {
            var regex = new Regex(oldString, regexOptions);
            return regex.Replace(input,
                                 match => Wrap(match, input, newString));
        }

        /// <summary>
        /// Converts Whitespaces to Single Spaces.
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public static string ConvertWhitespacesToSingleSpaces(this string value)
        {
            return Regex.Replace(value, @"\s+", " ");
        }

        /// <summary>
        /// Replaces a match only when it is not directly touched by a letter or digit on either
        /// side. format receives the matched text as {0}, so "[{0}]" turns "cat" into "[cat]".
        /// </summary>
        public static string Wrap(Match m, string original, string format)
        {
            // if we are not selecting the entire match refine this slightly
            if (m.Length != original.Length)
            {
                // check if the character preceding the match 
                // is a letter or digit and return the original if so
                if (m.Index != 0 && char.IsLetterOrDigit(original[m.Index - 1]))
                    return m.Value;

                // check if the character following the target 
                // is a letter or digit return the original if so
                if (m.Index + m.Length != original.Length && char.IsLetterOrDigit(original[m.Index + m.Length]))
                    return m.Value;
            }
            return string.Format(format, m.Value);
        }

    }
}
