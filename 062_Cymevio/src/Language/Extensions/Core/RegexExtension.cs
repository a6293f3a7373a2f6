/*
 * Exposes regular-expression helpers to scripts. Each public method builds a Regex from the given
 * pattern on every call and forwards to Matches, Match, IsMatch or Replace; Split instead pulls
 * out delimited spans.
 */
using System.Collections.Generic;
using System.Text.RegularExpressions;
using Cymevio.Scripting.Extensions;

namespace Cymevio.Language.Extensions.Core
{
    [ExtensionInfo("Core", "Regex Extension")]
    public class RegexExtension : BaseExtension
    {
        public MatchCollection Matches(string input, string pattern)
        {
            var regex = new Regex(pattern);
            return regex.Matches(input);
        } 
        public string[] Split(string input, char begin, char end)
        {
            // The lazy .*? stops at the first end character, so with begin '[' and end ']' the
            // input "a[b]c[d]" yields "[b]" and "[d]" with their delimiters, and text outside any
            // pair is dropped.
            var regex = new Regex($@"\{begin}.*?\{end}");
            var matches = regex.Matches(input);
            var array = new List<string>(matches.Count);
            foreach(Match match in matches)
            {
                array.Add(match.Value);
            }
            return array.ToArray();
        }

        public Match Match(string input, string pattern)
        {
            var regex = new Regex(pattern);
            return regex.Match(input);
        }        


        public bool IsMatch(string input, string pattern)
        {
            var regex = new Regex(pattern);
            return regex.IsMatch(input);
        }

        /// <summary>
        /// Arguments are reordered: replacement is the second parameter here but the third in
        /// Regex.Replace, after the pattern.
        /// </summary>
        public string Replace(string input, string replacement, string pattern)
        {
            return Regex.Replace(input,pattern,replacement);
        }

        private int WordCount(string word, string text)
        {
            // The \b word boundaries and IgnoreCase make "the" count 2 in "The then the", skipping
            // "then".
            var regex = new Regex($"\\b{word}\\b", RegexOptions.IgnoreCase);
            return regex.Matches(text).Count;
        }
    }
}
