/*
 * Gives scripts double operations as methods, most taking the value as their first argument. Every
 * method forwards to the matching double member or operator and keeps no state, so results,
 * exceptions and culture handling are those of the framework calls.
 */
using System;

namespace Cymevio.Scripting.Extensions
{
    [ExtensionInfo("Core", "Double Extension")]
    public class DoubleExtension
    {
        public bool IsInfinity(double input, double d)
        {
            return double.IsInfinity(d);
        }

        public bool IsPositiveInfinity(double input, double d)
        {
            return double.IsPositiveInfinity(d);
        }

        public bool IsNegativeInfinity(double input, double d)
        {
            return double.IsNegativeInfinity(d);
        }

        public bool IsNaN(double input, double d)
        {
            return double.IsNaN(d);
        }

        public int CompareTo(double input, object value)
        {
            // Throws ArgumentException when value is not a boxed double, and returns 1 for null.
            return input.CompareTo(value);
        }

        public int CompareTo(double input, double value)
        {
            return input.CompareTo(value);
        }


        /// <summary>
        /// Double value.<see cref="System.Double.Equals(object)">See .net reference</see>
        /// </summary>
        /// <param name="input">Tool parameter</param>
        /// <param name="obj">The value</param>
        public bool Equals(double input, object obj)
        {
            // The boxed types must match: a boxed int 2 compared with 2.0 gives false.
            return input.Equals(obj);
        }


        /// <summary>
        /// Double value.<see cref="System.Double.Equals(object)">See .net reference</see>
        /// </summary>
        /// <param name="input">Tool parameter</param>
        /// <param name="value">The value</param>
        public bool Equals(double input, double value)
        {
            // Uses ==, so NaN never equals NaN here, while the object overload's double.Equals
            // reports NaN equal to itself.
            return input == value;
        }

        public bool NotEquals(double input, double value)
        {
            return input != value;
        }

        public bool LessThan(double input, double value)
        {
            // Ordered comparisons are false when either side is NaN, so LessThan and
            // GreaterThanOrEqual can both return false.
            return input < value;
        }

        public bool GreaterThan(double input, double value)
        {
            return input > value;
        }

        public bool LessThanOrEqual(double input, double value)
        {
            return input <= value;
        }

        public bool GreaterThanOrEqual(double input, double value)
        {
            return input >= value;
        }

        public int GetHashCode(double input)
        {
            return input.GetHashCode();
        }

        public string Tostring(double input)
        {
            // Formats with the current culture, so 1.5 prints as "1,5" where the decimal separator
            // is a comma.
            return input.ToString();
        }

        public string Tostring(double input, string format)
        {
            return input.ToString(format);
        }

        public string Tostring(double input, IFormatProvider provider)
        {
            return input.ToString(provider);
        }

        public string Tostring(double input, string format, IFormatProvider provider)
        {
            return input.ToString(format,provider);
        }

        public double Parse(string s)
        {
            // Uses the current culture and throws FormatException on text it cannot parse.
            return double.Parse(s);
        }

        public double Parse(string s, System.Globalization.NumberStyles style)
        {
            return double.Parse(s,style);
        }

        public double Parse(string s, IFormatProvider provider)
        {
            return double.Parse(s, provider);
        }

        public double Parse(string s, System.Globalization.NumberStyles style, IFormatProvider provider)
        {
            return double.Parse(s,style,provider);
        }

        public double TryParse(string s)
        {
            // Failure leaves result at 0, so "abc" and "0" both return 0 and callers cannot tell
            // them apart.
            double result = 0;
            double.TryParse(s,out result);
            return result;
        }

        public TypeCode GetTypeCode(double input)
        {
            return input.GetTypeCode();

        }

        public Type GetType(double input)
        {
            return input.GetType();

        }
    }
}
