/*
 * Exposes .NET string operations as script-callable methods, plus three custom parsers for
 * delimited and bracketed text. Each wrapper takes the string it acts on as its first argument,
 * input, and forwards to the matching instance or static System.String member. Wrappers over
 * static members (Join, Compare, Format, Concat and others) take input but do not use it, and work
 * only on their later arguments. Instance wrappers call through input, so a null input throws
 * NullReferenceException; IsNullOrEmpty and IsNullOrWhiteSpace accept null. None of these methods
 * reads or writes fields, so they can be called in any order.
 */
using System;
using System.Collections.Generic;

namespace Cymevio.Scripting.Extensions
{
    [ExtensionInfo("Core", "String Extension")]
    public class StringExtension : BaseExtension
    {
        #region JoinFunctionality

        /// <summary>
        /// Joins value with separator and ignores input, so every input gives the same result:
        /// Join(x, "-", ["a","b"]) returns "a-b".
        /// </summary>
        public string Join(string input, String separator, String[] value)
        {
            return String.Join(separator, value);
        }

        /// <summary>
        /// Object overload: each element is turned into text with ToString before joining, so [1,
        /// 2] with "," gives "1,2".
        /// </summary>
        public String Join(string input, String separator, Object[] values)
        {
            return String.Join(separator, values);
        }

        /// <summary>
        /// Joins count elements beginning at startIndex: ["a","b","c","d"] with ",", 1, 2 gives
        /// "b,c". A range past the array end throws.
        /// </summary>
        public String Join(string input, String separator, String[] value, Int32 startIndex, Int32 count)
        {
            return String.Join(separator, value, startIndex, count);
        }

        /// <summary>
        /// True only when obj is a string with the same characters in the same order.
        /// </summary>
        public bool Equals(string input, Object obj)
        {
            return input.Equals(obj);
        }

        /// <summary>
        /// Ordinal, case-sensitive comparison of input with value.
        /// </summary>
        public bool Equals(string input, String value)
        {
            return input.Equals(value);
        }

        public bool Equals(string input, String value, StringComparison comparisonType)
        {
            return input.Equals(value, comparisonType);
        }

        /// <summary>
        /// Static form: compares a with b, ignores input, and returns true when both are null.
        /// </summary>
        public bool Equals(string input, String a, String b)
        {
            return String.Equals(a, b);
        }

        /// <summary>
        /// Same as the previous overload, but uses the given comparison rules, so OrdinalIgnoreCase
        /// makes "A" equal "a".
        /// </summary>
        public bool Equals(string input, String a, String b, StringComparison comparisonType)
        {
            return String.Equals(a, b, comparisonType);
        }

        /// <summary>
        /// Fills the caller's destination array in place and returns that same array. For example,
        /// "hello" with sourceIndex 1 and count 3 into a 3-char array at index 0 gives e, l, l.
        /// </summary>
        public Char[] CopyTo(string input, Int32 sourceIndex, Char[] destination, Int32 destinationIndex, Int32 count)
        {
            input.CopyTo(sourceIndex, destination, destinationIndex, count);
            return destination;
        }

        public Char[] ToCharArray(string input)
        {
            return input.ToCharArray();
        }

        /// <summary>
        /// Copies length characters, starting at startIndex, into a new array.
        /// </summary>
        public Char[] ToCharArray(string input, Int32 startIndex, Int32 length)
        {
            return input.ToCharArray(startIndex, length);
        }

        /// <summary>
        /// Works on a null input and returns true for it.
        /// </summary>
        public bool IsNullOrEmpty(string input)
        {
            return String.IsNullOrEmpty(input);
        }

        /// <summary>
        /// Also returns true for null and for text made only of whitespace, such as "  ".
        /// </summary>
        public bool IsNullOrWhiteSpace(string input)
        {
            return String.IsNullOrWhiteSpace(input);
        }

        /// <summary>
        /// Adjacent separators give empty entries, so "a,,b" gives ["a","","b"].
        /// </summary>
        public String[] Split(String input, char seperator)
        {
            return input.Split(seperator);
        }

        /// <summary>
        /// A null or empty separator array splits on whitespace instead.
        /// </summary>
        public String[] Split(String input, char[] separator)
        {
            return input.Split(separator);
        }

        /// <summary>
        /// Returns at most count parts, and the last part holds the unsplit rest: "a,b,c" with
        /// count 2 gives ["a","b,c"].
        /// </summary>
        public String[] Split(String input, Char[] separator, Int32 count)
        {
            return input.Split(separator, count);
        }

        /// <summary>
        /// RemoveEmptyEntries drops the empty parts, so "a,,b" gives ["a","b"].
        /// </summary>
        public String[] Split(String input, Char[] separator, StringSplitOptions options)
        {
            return input.Split(separator, options);
        }

        public String[] Split(String input, Char[] separator, Int32 count, StringSplitOptions options)
        {
            return input.Split(separator, count, options);
        }

        /// <summary>
        /// Splits on whole substrings: "a::b" with ["::"] gives ["a","b"].
        /// </summary>
        public String[] Split(String input, String[] separator, StringSplitOptions options)
        {
            return input.Split(separator, options);
        }

        public String[] Split(String input, String[] separator, Int32 count, StringSplitOptions options)
        {
            return input.Split(separator, count, options);
        }

        /// <summary>
        /// startIndex may equal the length, which gives an empty string; a negative or larger value
        /// throws.
        /// </summary>
        public String Substring(String input, Int32 startIndex)
        {
            return input.Substring(startIndex);
        }

        public String Substring(String input, Int32 startIndex, Int32 length)
        {
            return input.Substring(startIndex, length);
        }

        /// <summary>
        /// A null or empty trimChars trims whitespace instead.
        /// </summary>
        public String Trim(String input, char[] trimChars)
        {
            return input.Trim(trimChars);
        }

        public String TrimStart(String input, char[] trimChars)
        {
            return input.TrimStart(trimChars);
        }

        public String TrimEnd(String input, char[] trimChars)
        {
            return input.TrimEnd(trimChars);
        }

        /// <summary>
        /// Without a form argument, the check is against Unicode normalization form C.
        /// </summary>
        public Boolean IsNormalized(String input)
        {
            return input.IsNormalized();
        }

        public Boolean IsNormalized(String input, System.Text.NormalizationForm normalizationForm)
        {
            return input.IsNormalized(normalizationForm);
        }

        /// <summary>
        /// Returns the text converted to normalization form C.
        /// </summary>
        public String Normalize(String input)
        {
            return input.Normalize();
        }

        public String Normalize(String input, System.Text.NormalizationForm normalizationForm)
        {
            return input.Normalize(normalizationForm);
        }

        /// <summary>
        /// Culture-sensitive comparison that ignores input. The result is negative when strA sorts
        /// first, zero when the two are equal and positive otherwise.
        /// </summary>
        public Int32 Compare(String input, String strA, String strB)
        {
            return String.Compare(strA, strB);
        }

        public Int32 Compare(String input, String strA, String strB, Boolean ignoreCase)
        {
            return String.Compare(strA, strB, ignoreCase);
        }

        public Int32 Compare(String input, String strA, String strB, StringComparison comparisonType)
        {
            return String.Compare(strA, strB, comparisonType);
        }

        public Int32 Compare(String input, String strA, String strB, System.Globalization.CultureInfo culture, System.Globalization.CompareOptions options)
        {
            return String.Compare(strA, strB, culture, options);
        }

        public Int32 Compare(String input, String strA, String strB, Boolean ignoreCase, System.Globalization.CultureInfo culture)
        {
            return String.Compare(strA, strB, ignoreCase, culture);
        }

        /// <summary>
        /// Compares at most length characters, starting at indexA in strA and at indexB in strB.
        /// </summary>
        public Int32 Compare(String input, String strA, Int32 indexA, String strB, Int32 indexB, Int32 length, Boolean ignoreCase, System.Globalization.CultureInfo culture)
        {
            return String.Compare(strA, indexA, strB, indexB, length, ignoreCase, culture);
        }

        public Int32 Compare(String input, String strA, Int32 indexA, String strB, Int32 indexB, Int32 length, System.Globalization.CultureInfo culture, System.Globalization.CompareOptions options)
        {
            return String.Compare(strA, indexA, strB, indexB, length, culture, options);
        }

        public Int32 Compare(String input, String strA, Int32 indexA, String strB, Int32 indexB, Int32 length, StringComparison comparisonType)
        {
            return String.Compare(strA, indexA, strB, indexB, length, comparisonType);
        }

        /// <summary>
        /// Throws when value is not a string. A null value sorts before any string, so the result
        /// is 1.
        /// </summary>
        public Int32 CompareTo(String input, Object value)
        {
            return input.CompareTo(value);
        }

        public Int32 CompareTo(String input, String strB)
        {
            return input.CompareTo(strB);
        }

        /// <summary>
        /// Compares by character code instead of culture: "a" against "B" is positive because 'a'
        /// is 97 and 'B' is 66.
        /// </summary>
        public Int32 CompareOrdinal(String input, String strA, String strB)
        {
            return String.CompareOrdinal(strA, strB);
        }

        public Int32 CompareOrdinal(String input, String strA, Int32 indexA, String strB, Int32 indexB, Int32 length)
        {
            return String.CompareOrdinal(strA, indexA, strB, indexB, length);
        }

        /// <summary>
        /// Ordinal search, and an empty value always returns true.
        /// </summary>
        public Boolean Contains(String input, String value)
        {
            return input.Contains(value);
        }

        /// <summary>
        /// Culture-sensitive test; use the StringComparison overload below for ordinal matching.
        /// </summary>
        public Boolean EndsWith(String input, String value)
        {
            return input.EndsWith(value);
        }

        public Boolean EndsWith(String input, String value, StringComparison comparisonType)
        {
            return input.EndsWith(value, comparisonType);
        }

        public Boolean EndsWith(String input, String value, Boolean ignoreCase, System.Globalization.CultureInfo culture)
        {
            return input.EndsWith(value, ignoreCase, culture);
        }

        /// <summary>
        /// Returns -1 when the character does not occur.
        /// </summary>
        public Int32 IndexOf(String input, Char value)
        {
            return input.IndexOf(value);
        }

        public Int32 IndexOf(String input, Char value, Int32 startIndex)
        {
            return input.IndexOf(value, startIndex);
        }

        public Int32 IndexOfAny(String input, Char[] anyOf)
        {
            return input.IndexOfAny(anyOf);
        }

        public Int32 IndexOfAny(String input, Char[] anyOf, Int32 startIndex)
        {
            return input.IndexOfAny(anyOf, startIndex);
        }

        /// <summary>
        /// Culture-sensitive; an empty value returns 0.
        /// </summary>
        public Int32 IndexOf(String input, String value)
        {
            return input.IndexOf(value);
        }

        public Int32 IndexOf(String input, String value, Int32 startIndex)
        {
            return input.IndexOf(value, startIndex);
        }

        /// <summary>
        /// Searches only the count characters that begin at startIndex.
        /// </summary>
        public Int32 IndexOf(String input, String value, Int32 startIndex, Int32 count)
        {
            return input.IndexOf(value, startIndex, count);
        }

        public Int32 IndexOf(String input, String value, StringComparison comparisonType)
        {
            return input.IndexOf(value, comparisonType);
        }

        public Int32 IndexOf(String input, String value, Int32 startIndex, StringComparison comparisonType)
        {
            return input.IndexOf(value, startIndex, comparisonType);
        }

        public Int32 IndexOf(String input, String value, Int32 startIndex, Int32 count, StringComparison comparisonType)
        {
            return input.IndexOf(value, startIndex, count, comparisonType);
        }

        public Int32 LastIndexOf(String input, Char value)
        {
            return input.LastIndexOf(value);
        }

        /// <summary>
        /// Searches backward from startIndex toward the start of the string.
        /// </summary>
        public Int32 LastIndexOf(String input, Char value, Int32 startIndex)
        {
            return input.LastIndexOf(value, startIndex);
        }

        public Int32 LastIndexOfAny(String input, Char[] anyOf)
        {
            return input.LastIndexOfAny(anyOf);
        }

        public Int32 LastIndexOfAny(String input, Char[] anyOf, Int32 startIndex)
        {
            return input.LastIndexOfAny(anyOf, startIndex);
        }

        public Int32 LastIndexOf(String input, String value)
        {
            return input.LastIndexOf(value);
        }

        /// <summary>
        /// Searches backward, so the match must end at or before startIndex.
        /// </summary>
        public Int32 LastIndexOf(String input, String value, Int32 startIndex)
        {
            return input.LastIndexOf(value, startIndex);
        }

        public Int32 LastIndexOf(String input, String value, Int32 startIndex, Int32 count)
        {
            return input.LastIndexOf(value, startIndex, count);
        }

        public Int32 LastIndexOf(String input, String value, StringComparison comparisonType)
        {
            return input.LastIndexOf(value, comparisonType);
        }

        public Int32 LastIndexOf(String input, String value, Int32 startIndex, StringComparison comparisonType)
        {
            return input.LastIndexOf(value, startIndex, comparisonType);
        }

        public Int32 LastIndexOf(String input, String value, Int32 startIndex, Int32 count, StringComparison comparisonType)
        {
            return input.LastIndexOf(value, startIndex, count, comparisonType);
        }

        /// <summary>
        /// Pads on the left with spaces up to totalWidth: "7" with 3 gives "  7". A width below the
        /// current length returns the text unchanged, and a negative width throws.
        /// </summary>
        public String PadLeft(String input, Int32 totalWidth)
        {
            return input.PadLeft(totalWidth);
        }

        public String PadLeft(String input, Int32 totalWidth, Char paddingChar)
        {
            return input.PadLeft(totalWidth, paddingChar);
        }

        /// <summary>
        /// Pads on the right, so "7" with 3 gives "7  ".
        /// </summary>
        public String PadRight(String input, Int32 totalWidth)
        {
            return input.PadRight(totalWidth);
        }

        public String PadRight(String input, Int32 totalWidth, Char paddingChar)
        {
            return input.PadRight(totalWidth, paddingChar);
        }

        public Boolean StartsWith(String input, String value)
        {
            return input.StartsWith(value);
        }

        public Boolean StartsWith(String input, String value, StringComparison comparisonType)
        {
            return input.StartsWith(value, comparisonType);
        }

        public Boolean StartsWith(String input, String value, Boolean ignoreCase, System.Globalization.CultureInfo culture)
        {
            return input.StartsWith(value, ignoreCase, culture);
        }

        /// <summary>
        /// Uses the current culture's casing rules, so the result can depend on the machine's
        /// settings.
        /// </summary>
        public String ToLower(String input)
        {
            return input.ToLower();
        }

        public String ToLower(String input, System.Globalization.CultureInfo culture)
        {
            return input.ToLower(culture);
        }

        /// <summary>
        /// Culture-independent lowering, which gives the same result on every machine.
        /// </summary>
        public String ToLowerInvariant(String input)
        {
            return input.ToLowerInvariant();
        }

        public String ToUpper(String input)
        {
            return input.ToUpper();
        }

        public String ToUpper(String input, System.Globalization.CultureInfo culture)
        {
            return input.ToUpper(culture);
        }

        public String ToUpperInvariant(String input)
        {
            return input.ToUpperInvariant();
        }

        /// <summary>
        /// Returns input itself.
        /// </summary>
        public String ToString(String input)
        {
            return input.ToString();
        }

        public String ToString(String input, IFormatProvider provider)
        {
            return input.ToString(provider);
        }

        /// <summary>
        /// Returns the same string instance, not a copy.
        /// </summary>
        public Object Clone(String input)
        {
            return input.Clone();
        }

        public String Trim(String input)
        {
            return input.Trim();
        }

        public String Insert(String input, Int32 startIndex, String value)
        {
            return input.Insert(startIndex, value);
        }

        /// <summary>
        /// Replaces every occurrence, not just the first.
        /// </summary>
        public String Replace(String input, Char oldChar, Char newChar)
        {
            return input.Replace(oldChar, newChar);
        }

        /// <summary>
        /// A null newValue removes each occurrence of oldValue; an empty oldValue throws.
        /// </summary>
        public String Replace(String input, String oldValue, String newValue)
        {
            return input.Replace(oldValue, newValue);
        }

        public String Remove(String input, Int32 startIndex, Int32 count)
        {
            return input.Remove(startIndex, count);
        }

        /// <summary>
        /// Removes everything from startIndex to the end: "hello" with 2 gives "he".
        /// </summary>
        public String Remove(String input, Int32 startIndex)
        {
            return input.Remove(startIndex);
        }

        /// <summary>
        /// Builds text from format and ignores input: Format(x, "{0}-{0}", 5) gives "5-5".
        /// </summary>
        public String Format(String input, String format, Object arg0)
        {
            return String.Format(format, arg0);
        }

        public String Format(String input, String format, Object arg0, Object arg1)
        {
            return String.Format(format, arg0, arg1);
        }

        public String Format(String input, String format, Object arg0, Object arg1, Object arg2)
        {
            return String.Format(format, arg0, arg1, arg2);
        }

        /// <summary>
        /// provider controls culture-specific formatting, such as the decimal separator.
        /// </summary>
        public String Format(String input, IFormatProvider provider, string format, Object arg0)
        {
            return String.Format(provider, format, arg0);
        }

        public String Format(String input, IFormatProvider provider, string format, Object arg0, Object arg1)
        {
            return String.Format(provider, format, arg0, arg1);
        }

        public String Format(String input, IFormatProvider provider, string format, Object arg0, Object arg1, Object arg2)
        {
            return String.Format(provider, format, arg0, arg1, arg2);
        }

        /// <summary>
        /// Returns a new instance with the same characters as str, ignoring input.
        /// </summary>
        public String Copy(String input, String str)
        {
            return String.Copy(str);
        }
        /// <summary>
        /// A null arg0 gives an empty string.
        /// </summary>
        public String Concat(string input, Object arg0)
        {
            return String.Concat(arg0);
        }
        public String Concat(string input, Object arg0, Object arg1)
        {
            return String.Concat(arg0, arg1);
        }

        public String Concat(string input, Object arg0, Object arg1, Object arg2)
        {
            return String.Concat(arg0, arg1, arg2);
        }

        public String Concat(string input, Object arg0, Object arg1, Object arg2, Object arg3)
        {
            return String.Concat(arg0, arg1, arg2, arg3);
        }

        public String Concat(string input, Object[] args)
        {
            return String.Concat(args);
        }

        /// <summary>
        /// Takes no separate input parameter, so every argument is joined in order, the first one
        /// included: ("a","b","c") gives "abc".
        /// </summary>
        public String Concat(params String[] values)
        {
            return String.Concat(values);
        }

        /// <summary>
        /// The + operator treats a null operand as empty, so (x, null, "b") gives "b".
        /// </summary>
        public String Concat(string input, String str0, String str1)
        {
            return str0 + str1;
        }

        public String Concat(string input, String str0, String str1, String str2)
        {
            return str0 + str1 + str2;
        }

        public String Concat(string input, String str0, String str1, String str2, String str3)
        {
            return str0 + str1 + str2 + str3;
        }

        public String Concat(string input, String[] values)
        {
            return String.Concat(values);
        }

        /// <summary>
        /// Returns the pooled reference for str and adds str to the pool if it is not there yet.
        /// </summary>
        public String Intern(string input, String str)
        {
            return String.Intern(str);
        }

        /// <summary>
        /// Returns null when str is not in the intern pool.
        /// </summary>
        public String IsInterned(string input, String str)
        {
            return String.IsInterned(str);
        }

        public TypeCode GetTypeCode(string input)
        {
            return input.GetTypeCode();
        }

        /// <summary>
        /// Enumerates the characters of input one at a time.
        /// </summary>
        public CharEnumerator GetEnumerator(string input)
        {
            return input.GetEnumerator();
        }

        /// <summary>
        /// Takes no input parameter; separator is the first argument.
        /// </summary>
        public String Join(String separator, String[] values)
        {
            return String.Join(separator, values);
        }

        /// <summary>
        /// Returns the single character at index. An index outside 0 to Length-1 throws.
        /// </summary>
        public Char GetChars(string input, Int32 index)
        {
            return input[index];
        }
        /// <summary>
        /// Returns the count of UTF-16 code units in input.
        /// </summary>
        public Int32 get_Length(string input)
        {
            return input.Length;
        }

        public Int32 IndexOf(String input, Char value, Int32 startIndex, Int32 count)
        {
            return input.IndexOf(value, startIndex, count);
        }

        public Int32 IndexOfAny(String input, Char[] anyOf, Int32 startIndex, Int32 count)
        {
            return input.IndexOfAny(anyOf, startIndex, count);
        }

        /// <summary>
        /// Searches backward through count characters, ending at startIndex.
        /// </summary>
        public Int32 LastIndexOf(String input, Char value, Int32 startIndex, Int32 count)
        {
            return input.LastIndexOf(value, startIndex, count);
        }

        public Int32 LastIndexOfAny(String input, Char[] anyOf, Int32 startIndex, Int32 count)
        {
            return input.LastIndexOfAny(anyOf, startIndex, count);
        }

        /// <summary>
        /// Takes no input parameter; s is itself the format, so ("{0}+{1}", 1, 2) gives "1+2".
        /// </summary>
        public String Format(string s, params object[] args)
        {
            return String.Format(s, args);
        }


        #endregion

        #region  Custom Extensions

        /// <summary>
        /// Splits at delimeter only where the nesting depth is zero, so grouped text stays whole:
        /// "a,f(b,c),d" with ',', '(' and ')' gives ["a","f(b,c)","d"]. Grouping characters stay in
        /// the tokens. Empty tokens are dropped, so "a,,b" gives two tokens.
        /// </summary>
        public List<string> SplitToTokens(string input, char delimeter, char ignoreStart, char ignoreEnd)
        {
            List<string> funcsList = new List<string>();

            // findIndex marks where the current token starts, and ignoreCounter is the current
            // nesting depth.
            int findIndex = 0;
            int strLen = input.Length;
            int ignoreCounter = 0;

            for (int i = 0; i < strLen; i++)
            {
                char ch = input[i];

                // The delimiter test runs first, so at depth zero a delimeter that is also
                // ignoreStart or ignoreEnd splits the text instead of changing the depth.
                if (ch == delimeter && ignoreCounter == 0)
                {
                    // In the example, at index 8 findIndex is 2, so Substring(2, 6) gives
                    // "f(b,c)".
                    string sub = input.Substring(findIndex, i - findIndex);
                    // Skipping empty pieces drops what a leading delimiter or two adjacent
                    // delimiters would produce.
                    if (sub.Length > 0)
                    {
                        funcsList.Add(sub);
                    }
                    findIndex = i + 1;
                }
                else if (ch == ignoreStart)
                {
                    ignoreCounter++;
                }
                else if (ch == ignoreEnd)
                {
                    // An unmatched ignoreEnd drives the depth below zero. Delimiters then stay
                    // inside tokens until a later ignoreStart brings the depth back to zero.
                    ignoreCounter--;
                }
            }

            // For empty input this piece is empty, so the list comes back empty.
            string last = input.Substring(findIndex); // Adding last part
            if (last.Length > 0)
            {
                funcsList.Add(last);
            }

            return funcsList;
        }

        /// <summary>
        /// Splits at delimeter except between a pair of ignoreBeetwen characters, which toggle an
        /// ignored state: "x;'a;b';y" with ';' and '\'' gives ["x","'a;b'","y"]. The quote
        /// characters stay in the token, and empty tokens are dropped.
        /// </summary>
        public List<string> SplitToTokens(string input, char delimeter, char ignoreBeetwen)
        {
            List<string> funcsList = new List<string>();

            // Empty input returns an empty list before the loop; a null input throws here on
            // Length.
            if (input.Length == 0)
            {
                return funcsList;
            }

            int findIndex = 0;
            int strLen = input.Length;
            bool ignored = false;

            for (int i = 0; i < strLen; i++)
            {
                char ch = input[i];

                // The quote test comes before the delimiter test, so a delimeter equal to
                // ignoreBeetwen only toggles and never splits.
                if (ch == ignoreBeetwen && !ignored)
                {
                    ignored = true;
                }
                else if (ch == ignoreBeetwen && ignored)
                {
                    ignored = false;
                }
                else if (ch == delimeter && !ignored)
                {
                    // In the example, the split at index 7 takes Substring(2, 5), which is the
                    // quoted token.
                    string sub = input.Substring(findIndex, i - findIndex);
                    if (sub.Length > 0)
                    {
                        funcsList.Add(sub);
                    }
                    findIndex = i + 1;
                }
            }

            // If a quote is never closed, ignored stays set, so all text after it ends up in this
            // last token.
            string last = input.Substring(findIndex); // Adding last part
            if (last.Length > 0)
            {
                funcsList.Add(last);
            }

            return funcsList;
        }

        /// <summary>
        /// Returns the text between the first delStart and its matching delEnd, leaving out those
        /// two outer characters. Delimiters inside ignoreBeetwen pairs are not counted: "call(x,
        /// g(1), ')')" with '(' ')' '\'' gives "x, g(1), ')'". A later top-level group is appended
        /// as well, so "f(a)(b)" gives "ab". With no delStart the result is empty.
        /// </summary>
        public string Substring(string input, char delStart, char delEnd, char ignoreBeetwen)
        {
            string ret = "";
            int len = input.Length;
            // bracketCount is the nesting depth, and quotationCount is true while inside a quoted
            // span.
            int bracketCount = 0;
            bool quotationCount = false;

            for (int i = 0; i < len; i++)
            {
                char ch = input[i];

                // Delimiters are counted only outside quotes. Inside quotes no branch matches, and
                // the character is copied if the depth is positive.
                if (ch == delStart && !quotationCount)
                {
                    bracketCount++;
                    // The opener that raises the depth from 0 to 1 is not copied; deeper openers
                    // fall through and are copied.
                    if (bracketCount == 1)
                    {
                        continue; // skips first added
                    }
                }
                else if (ch == delEnd && !quotationCount)
                {
                    // The closer that brings the depth back to 0 fails the test below, so it is
                    // not copied.
                    bracketCount--;
                }
                else if (ch == ignoreBeetwen && !quotationCount)
                {
                    // Both quote branches flip the state, and the quote character itself is still
                    // copied when the depth is positive.
                    quotationCount = !quotationCount;
                }
                else if (ch == ignoreBeetwen && quotationCount)
                {
                    quotationCount = !quotationCount;
                }

                // Only characters at depth one or more reach ret, so text before the first
                // delStart and after its match is dropped.
                if (bracketCount > 0)
                {
                    ret += ch;
                }
            }

            return ret;
        }
        #endregion
    }
}
