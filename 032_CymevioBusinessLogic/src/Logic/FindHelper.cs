/*
 * Builds a Regex from search text and editor settings. Unless UseRegEx is set, the text is escaped
 * as a literal. Wildcard mode maps * to \w* and ? to \w and wraps the pattern in \b.
 * MatchWholeWord adds \b again, and matching ignores case unless MatchCase is set.
 */
using Cymevio.Common.Framework.Settings;
using System.Text.RegularExpressions;

namespace Cymevio.Business.Logic.Logic
{
    public static class FindHelper
    {
        public static Regex GetRegEx(string regExString, EditorSettings settings)
        {
            if (!settings.UseRegEx)
            {
                if (settings.UseWildCards)
                {
                    regExString = Regex.Escape(regExString);
                    // Escape turns * into \*, which is replaced here; ab* becomes \bab\w*\b.
                    regExString = regExString.Replace("\\*", "\\w*");
                    regExString = regExString.Replace("\\?", "\\w");
                    regExString = string.Format("{0}{1}{0}", @"\b", regExString);
                }
                else
                    regExString = Regex.Escape(regExString);
            }

            if (settings.MatchWholeWord)
                regExString = string.Format("{0}{1}{0}", @"\b", regExString);

            Regex r;

            if (settings.MatchCase)
                r = new Regex(regExString);
            else
                r = new Regex(regExString, RegexOptions.IgnoreCase);
            return r;
        }
    }
}
