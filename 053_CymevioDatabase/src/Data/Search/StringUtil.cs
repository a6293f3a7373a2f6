using System;
using System.Text;
using System.Text.RegularExpressions;

namespace Cymevio.Database.Data.Search
{
    /// <summary>
    ///     Utility class of common methods for strings.
    /// </summary>
    public class StringUtil
    {
        /// <summary>
        ///     Replace all instances of the search query with a new string.
        /// </summary>
        /// <example>
        ///     longString.Replace("helloo", "hello");
        /// </example>
        /// <param name="source">The initial string</param>
        /// <param name="oldString">The query</param>
        /// <param name="newString">The replacement</param>
        /// <returns>A new string with all instances of the query replaced</returns>
        public static string Replace(string source, string oldString, string newString)
        {
            // Ordinal comparison is case sensitive; passing -1 lets _Replace size the buffer from
            // the input, at most 4096 characters.
            return _Replace(source, oldString, newString, StringComparison.Ordinal, -1);
        }

        /// <summary>
        ///     Replace all instances of the search query with a new string.
        /// </summary>
        /// <param name="input">The initial string</param>
        /// <param name="oldString">The query</param>
        /// <param name="newString">The replacement</param>
        /// <param name="comp">The string comparison.</param>
        /// <returns>A new string with all instances of the query replaced</returns>
        public static string Replace(string input, string oldString, string newString, StringComparison comp)
        {
            // Null or empty input comes back as null, not as the input, because _Replace checks
            // with IsNullOrEmpty.
            return _Replace(input, oldString, newString, comp, -1);
        }

        /// <summary>
        ///     Replace all instances of the search query with a new string.
        /// </summary>
        /// <example>
        ///     longString.ReplaceIgnoreCase("heLLo", "hello");
        /// </example>
        /// <param name="input">The initial string</param>
        /// <param name="oldString">The query</param>
        /// <param name="newString">The replacement</param>
        /// <returns>A new string with all instances of the query replaced</returns>
        public static string ReplaceIgnoreCase(string input, string oldString, string newString)
        {
            // Matches ignore case, but the text between matches keeps its original casing.
            return _Replace(input, oldString, newString, StringComparison.OrdinalIgnoreCase, -1);
        }

        /// <summary>
        ///     Exact Word Match And Replace.
        /// </summary>
        /// <example>
        ///     const string Text = "The<<sdf>>d quick<< l<<fbrown >>fox >> jump<<setting<<fsd<<pokp
        ///     <<dota<<foo<<<<error>>ed >>over<<the <<d lazy dog<<.<<dotatest<< dummytest >>";
        ///     const string NewChar = " ";
        ///     const string OldChar1 = "<<dota";
        ///     const string OldChar2 = "<<dota<<foo";
        ///     Console.Out.WriteLine("Orignal : " + Text);
        ///     Console.Out.WriteLine("C# String Replace Test : " + Text.Replace(OldChar1, NewChar));
        ///     Console.Out.WriteLine("Exact Word Match And Replace Test [ Case Sensitive ] : " + StringUtil.ExactWordMatchAndReplace(Text, OldChar1, NewChar));
        ///     Console.Out.WriteLine("Exact Word Match And Replace Test [ Ignore Case ] : " + StringUtil.ExactWordMatchAndReplaceIgnoreCase(Text, OldChar1, NewChar));
        ///     Console.WriteLine();
        ///     Console.Out.WriteLine("C# String Replace Test : " + Text.Replace(OldChar2, NewChar));
        ///     Console.Out.WriteLine("Exact Word Match And Replace Test [ Case Sensitive ] : " + StringUtil.ExactWordMatchAndReplace(Text, OldChar2, NewChar));
        ///     Console.Out.WriteLine("Exact Word Match And Replace Test [ Ignore Case ] : " + StringUtil.ExactWordMatchAndReplaceIgnoreCase(Text, OldChar2, NewChar));
        ///     Console.ReadLine();
        /// </example>
        /// <param name="input">The original string.</param>
        /// <param name="oldString">The word to replace.</param>
        /// <param name="newString">The replacement word.</param>
        /// <returns>A new string with all instances of the query replaced</returns>
        public static string ExactWordMatchAndReplace(string input, string oldString, string newString)
        {
            // This resolves to an extension method on string, so a null input does not get the
            // null checks that the other helpers in this class make.
            return input.ExactWordMatchAndReplace(oldString, newString, RegexOptions.None);
        }

        /// <summary>
        ///     Exact Word Match And Replace ( Ignore Case ).
        /// </summary>
        /// <example>
        ///     const string Text = "The<<sdf>>d quick<< l<<fbrown >>fox >> jump<<setting<<fsd<<pokp
        ///     <<dota<<foo<<<<error>>ed >>over<<the <<d lazy dog<<.<<dotatest<< dummytest >>";
        ///     const string NewChar = " ";
        ///     const string OldChar1 = "<<dota";
        ///     const string OldChar2 = "<<dota<<foo";
        ///     Console.Out.WriteLine("Orignal : " + Text);
        ///     Console.Out.WriteLine("C# String Replace Test : " + Text.Replace(OldChar1, NewChar));
        ///     Console.Out.WriteLine("Exact Word Match And Replace Test [ Case Sensitive ] : " + StringUtil.ExactWordMatchAndReplace(Text, OldChar1, NewChar));
        ///     Console.Out.WriteLine("Exact Word Match And Replace Test [ Ignore Case ] : " + StringUtil.ExactWordMatchAndReplaceIgnoreCase(Text, OldChar1, NewChar));
        ///     Console.WriteLine();
        ///     Console.Out.WriteLine("C# String Replace Test : " + Text.Replace(OldChar2, NewChar));
        ///     Console.Out.WriteLine("Exact Word Match And Replace Test [ Case Sensitive ] : " + StringUtil.ExactWordMatchAndReplace(Text, OldChar2, NewChar));
        ///     Console.Out.WriteLine("Exact Word Match And Replace Test [ Ignore Case ] : " + StringUtil.ExactWordMatchAndReplaceIgnoreCase(Text, OldChar2, NewChar));
        ///     Console.ReadLine();
        /// </example>
        /// <param name="input">The original string.</param>
        /// <param name="oldString">The word to replace.</param>
        /// <param name="newString">The replacement word.</param>
        /// <returns>A new string with all instances of the query replaced</returns>
        public static string ExactWordMatchAndReplaceIgnoreCase(string input, string oldString, string newString)
        {
            return input.ExactWordMatchAndReplace(oldString, newString, RegexOptions.IgnoreCase);
        }

        /// <summary>
        ///     Insert a string before the oldValue.
        /// </summary>
        /// <param name="str">The string to process</param>
        /// <param name="oldValue">The old value to find and insert before</param>
        /// <param name="newValue">The new value to insert</param>
        /// <param name="strcomp">The comparison type to use for running the search and replace</param>
        /// <returns>The new string with the replaced value</returns>
        public static string InsertBefore(string str, string oldValue, string newValue, StringComparison strcomp)
        {
            #region Validate Parameters -----------------------

            // A null string stays null, and an empty or null oldValue returns the input unchanged,
            // so the search loop below never sees an empty pattern.
            if (str == null) return null;
            if (string.IsNullOrEmpty(oldValue)) return str;

            #endregion Validate Parameters -----------------------

            var startIndex = 0;
            var oldValueLength = oldValue.Length;
            var newValueLength = newValue.Length;

            // The comparison type decides what counts as a match, but the appended oldValue is the
            // argument's text, not the matched slice of str. With OrdinalIgnoreCase, "AB" searched
            // for "ab" comes out as newValue + "ab".
            var pos = str.IndexOf(oldValue, strcomp);

            var buffor = new StringBuilder(Math.Min(4096, str.Length));

            while (pos >= 0)
            {
                // Copies the unmatched run between the previous match end and this match.
                buffor.Append(str, startIndex, pos - startIndex);

                #region Action     ---------------------------

                buffor.Append(newValue);
                buffor.Append(oldValue);
                // The search resumes after the whole match, so matches never overlap: "aaa" with
                // oldValue "aa" gets only one insertion.
                startIndex = pos + oldValueLength;

                #endregion Action-----------------------

                pos = str.IndexOf(oldValue, startIndex, strcomp);
            }
            // The tail after the last match is always copied; with no match this copies all of
            // str.
            buffor.Append(str, startIndex, str.Length - startIndex);
            return buffor.ToString();
        }

        /// <summary>
        ///     Insert a string after the oldValue.
        /// </summary>
        /// <param name="str">The string to process</param>
        /// <param name="oldValue">The old value to find and insert after</param>
        /// <param name="newValue">The new value to insert</param>
        /// <param name="compType">The comparison type to use for running the search and replace</param>
        public static string InsertAfter(string str, string oldValue, string newValue, StringComparison compType)
        {
            #region Validate Parameters -----------------------

            // Same guards as InsertBefore: null stays null, and an empty or null oldValue returns
            // str unchanged.
            if (str == null) return null;
            if (string.IsNullOrEmpty(oldValue)) return str;

            #endregion Validate Parameters -----------------------

            var startIndex = 0;
            var oldValueLength = oldValue.Length;
            var newValueLength = newValue.Length;

            var pos = str.IndexOf(oldValue, compType);

            var buffor = new StringBuilder(Math.Min(4096, str.Length));

            while (pos >= 0)
            {
                buffor.Append(str, startIndex, pos - startIndex);

                #region Action     ---------------------------

                // The oldValue argument is written back in place of the matched text, so under a
                // case-insensitive comparison the match takes the argument's casing.
                buffor.Append(oldValue);
                buffor.Append(newValue);
                // The insertion goes after each whole match, and the scan resumes after that
                // match, so the inserted text is never searched.
                startIndex = pos + oldValueLength;

                #endregion Action-----------------------

                pos = str.IndexOf(oldValue, startIndex, compType);
            }
            buffor.Append(str, startIndex, str.Length - startIndex);
            return buffor.ToString();
        }

        /// <summary>
        ///     Removes the specified old value.
        /// </summary>
        /// <param name="str">The original string.</param>
        /// <param name="oldValue">The old value to remove.</param>
        /// <param name="newValue">
        ///     The new value to replace.
        ///     No Effect ( This is kept under consideration as a future enhancement so as to
        ///     keep the number of parameters same as that of Replace, InsertBefore & InsertAfter
        /// </param>
        /// <param name="compType">The string comparison type.</param>
        public static string Remove(string str, string oldValue, string newValue, StringComparison compType)
        {
            #region Validate Parameters -----------------------

            // Empty input short-circuits before oldValue is checked. Null stays null.
            if (str == null) return null;
            if (str == string.Empty) return string.Empty;
            if (string.IsNullOrEmpty(oldValue)) return str;

            #endregion Validate Parameters -----------------------

            var startIndex = 0;
            var oldValueLength = oldValue.Length;

            var pos = str.IndexOf(oldValue, compType);

            var buffor = new StringBuilder(Math.Min(4096, str.Length));

            while (pos >= 0)
            {
                // Only the text before each match is kept, so each match is dropped by being
                // skipped over.
                buffor.Append(str, startIndex, pos - startIndex);

                #region Action     ---------------------------

                // The scan does not run again over the joined result, so "aabb" minus "ab" gives
                // "ab", not "".
                startIndex = pos + oldValueLength;

                #endregion Action-----------------------

                // Matches are found left to right and never overlap, as in the insert helpers.
                pos = str.IndexOf(oldValue, startIndex, compType);
            }
            buffor.Append(str, startIndex, str.Length - startIndex);
            return buffor.ToString();
        }

        /// <summary>
        ///     Equal to the java string trim method.
        /// </summary>
        /// <param name="str">The string to trim.</param>
        /// <param name="oldValue">The characters to trim if null is passed then acts like String.Trim method( just trims the white spaces ).</param>
        /// <param name="newValue">No Effect will be removed later( keeping it for preserving number of parameter).</param>
        public static string Trim(string str, string oldValue, string newValue)
        {
            #region Validate Parameters -----------------------

            if (str == null) return null;

            // With no characters given, this falls back to string.Trim, which removes whitespace
            // only.
            if (string.IsNullOrEmpty(oldValue)) return str.Trim();

            #endregion Validate Parameters -----------------------

            var tempString = str;
            // Each character is trimmed in turn from both ends, and commas are skipped so a list
            // such as "x,y" can be passed. The order matters: with oldValue "ab", "bab" gives "ba"
            // after trimming 'a', then "a" after trimming 'b'. A comma itself can never be
            // trimmed.
            foreach (var chr in oldValue)
                if (chr != ',')
                    tempString = tempString.Trim(chr);

            return tempString;
        }

        /// <summary>
        ///     Equal to the java string trim method.
        /// </summary>
        /// <param name="str">The string to trim.</param>
        /// <param name="oldValue">The characters to trim if null is passed then acts like String.TrimStart method( just trims the white spaces ).</param>
        /// <param name="newValue">No Effect will be removed later( keeping it for preserving number of parameter).</param>
        public static string TrimStart(string str, string oldValue, string newValue)
        {
            #region Validate Parameters -----------------------

            if (str == null) return null;

            // With no characters given, only leading whitespace is removed.
            if (string.IsNullOrEmpty(oldValue)) return str.TrimStart();

            #endregion Validate Parameters -----------------------

            var tempString = str;
            // Commas are skipped, and one pass is made per character in order, so a later
            // character can expose an earlier one that is then left in place.
            foreach (var chr in oldValue)
                if (chr != ',')
                    tempString = tempString.TrimStart(chr);

            return tempString;
        }

        /// <summary>
        ///     Equal to the java string trim method.
        /// </summary>
        /// <param name="str">The string to trim.</param>
        /// <param name="oldValue">The characters to trim if null is passed then acts like String.TrimEnd method( just trims the white spaces ).</param>
        /// <param name="newValue">No Effect will be removed later( keeping it for preserving number of parameter).</param>
        public static string TrimEnd(string str, string oldValue, string newValue)
        {
            #region Validate Parameters -----------------------

            if (str == null) return null;

            // With no characters given, only trailing whitespace is removed.
            if (string.IsNullOrEmpty(oldValue)) return str.TrimEnd();

            #endregion Validate Parameters -----------------------

            var tempString = str;
            // This follows the same per-character, comma-skipping rule as Trim and TrimStart, but
            // works on the end only.
            foreach (var chr in oldValue)
                if (chr != ',')
                    tempString = tempString.TrimEnd(chr);

            return tempString;
        }


        /// <summary>
        ///     Replace all instances of the search query with replacement.
        /// </summary>
        static string _Replace(string str, string orioldValue, string orinewValue, StringComparison compType,
            int strBuilderInitialSize)
        {
            #region Validate Parameters -----------------------

            // Unlike the other helpers, an empty input returns null here, not an empty string.
            if (string.IsNullOrEmpty(str)) return null;
            if (string.IsNullOrEmpty(orioldValue)) return str;

            #endregion Validate Parameters -----------------------

            var startIndex = 0;
            var oldValue = orioldValue;
            var newValue = orinewValue;

            var oldValueLength = oldValue.Length;

            // strBuilderInitialSize only tunes the initial capacity; the builder grows as needed,
            // so results longer than 4096 characters still work.
            var pos = str.IndexOf(oldValue, compType);

            //Passing -1 for the strBuilderInitialSize lets the buffer size be calculated from the input length.
            var buffor = new StringBuilder(strBuilderInitialSize < 0 ? Math.Min(4096, str.Length) : strBuilderInitialSize);

            while (pos >= 0)
            {
                buffor.Append(str, startIndex, pos - startIndex);

                #region Action     ---------------------------

                buffor.Append(newValue);
                // The next search starts after the whole match, so the replacement text is never
                // searched again. Replacing "a" with "aa" cannot loop.
                startIndex = pos + oldValueLength;

                #endregion Action-----------------------

                pos = str.IndexOf(oldValue, startIndex, compType);
            }
            buffor.Append(str, startIndex, str.Length - startIndex);
            return buffor.ToString();
        }
    }
}
