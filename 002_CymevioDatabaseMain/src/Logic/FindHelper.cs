using System;
using System.Text.RegularExpressions;
using Cymevio.Common.Framework.Settings;

namespace Cymevio.Database.Main.Logic
{
    /// <summary>
    /// Builds a search Regex from editor text; the settings decide whether the text is a raw
    /// pattern, a wildcard pattern or a literal string.
    /// </summary>
    public static class FindHelper
    {
        /// <summary>
        /// Returns a Regex constructed from certain editor settings.
        /// </summary>
        public static Regex GetRegEx(string regExString, EditorSettings settings)
        {
            // Escape string if it's not RegEx
            if (!settings.UseRegEx)
            {
                if (settings.UseWildCards)
                {
                    regExString = Regex.Escape(regExString);
                    regExString = regExString.Replace(@"\*", @"\B.*");
                    regExString = regExString.Replace(@"\?", @"\B.");

                    // The lookarounds reject a match that starts or ends inside a word. If
                    // MatchWholeWord is also set, the pattern is wrapped a second time.
                    regExString = String.Format(@"(?!\B\w){0}(?!\w\B)", regExString);
                }
                else
                {
                    // Makes every metacharacter literal, so "a.b" matches only the text "a.b".
                    regExString = Regex.Escape(regExString);
                }
            }

            // Encapsulate the string in a word boundry?
            if (settings.MatchWholeWord)
                regExString = String.Format(@"(?!\B\w){0}(?!\w\B)", regExString);

            // Create the Regex o bject.
            if (settings.MatchCase)
            {
                return new Regex(regExString);
            }

            // Case-insensitive unless MatchCase is set.
            return new Regex(regExString, RegexOptions.IgnoreCase);
        }
    }
}
