/*
 * Turns a wildcard pattern into an anchored regex: * matches any run of characters, ? matches
 * exactly one, and the rest matches literally. For example a*b? becomes ^a.*b.$.
 */
using System;
using System.Text.RegularExpressions;

namespace Cymevio.Database.Search
{
    public class Wildcard : Regex
    {
        public Wildcard(string pattern)
            : base(WildcardToRegex(pattern))
        {
        }

        public Wildcard(string pattern, RegexOptions options)
            : base(WildcardToRegex(pattern), options)
        {
        }

        public static string WildcardToRegex(string pattern)
        {
            return "^" + Regex.Escape(pattern)
                              .Replace("\\*", ".*")
                              .Replace("\\?", ".")
                   + "$";
        }
    }
}
