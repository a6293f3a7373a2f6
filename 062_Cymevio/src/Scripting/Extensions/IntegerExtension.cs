using System;

namespace Cymevio.Scripting.Extensions
{
    [ExtensionInfo("Core", "Integer Extension")]
    public class IntegerExtension: BaseExtension
    {
        /// <summary>
        /// Integer value.See <a>System.Int32.CompareTo</a>
        /// </summary>
        /// <param name="input">Tool parameter</param><param name="value">The value</param>
        public int CompareTo(int input, object value)
        {
            return input.CompareTo(value);
        }

        /// <summary>
        /// Integer value.See <a>System.Int32.CompareTo</a>
        /// </summary>
        /// <param name="input">Tool parameter</param><param name="value">The value</param>
        public int CompareTo(int input, int value)
        {
            return input.CompareTo(value);
        }

        /// <summary>
        /// Integer value.<see cref="System.Int32.Equals(object)">See .net reference</see>
        /// </summary>
        /// <param name="input">Tool parameter</param><param name="obj">The value</param>
        public bool Equals(int input, object obj)
        {
            return input.Equals(obj);
        }

        /// <summary>
        /// Integer value.<see cref="System.Int32.Equals(object)">See .net reference</see>
        /// </summary>
        /// <param name="input">Tool parameter</param><param name="obj">The value</param>
        public bool Equals(int input, int obj)
        {
            return input.Equals(obj);
        }

        /// <summary>
        /// Integer value.<see cref="System.Int32.GetHashCode()">See .net reference</see>
        /// </summary>
        /// <param name="input">Tool parameter</param>
        public int GetHashCode(int input)
        {
            return input.GetHashCode();
        }

        /// <summary>
        /// Integer value.<see cref="System.Int32.ToString()">See .net reference</see>
        /// </summary>
        /// <param name="input">Tool parameter</param>
        public string Tostring(int input)
        {
            return input.ToString();
        }

        /// <summary>
        /// Integer value.<see cref="System.Int32.ToString(string)">See .net reference</see>
        /// </summary>
        /// <param name="input">Tool parameter</param><param name="format">The format</param>
        public string Tostring(int input, string format)
        {
            return input.ToString(format);
        }

        /// <summary>
        /// Integer value.<see cref="System.Int32.ToString(IFormatProvider)">See .net reference</see>
        /// </summary>
        /// <param name="input">Tool parameter</param><param name="provider">The provider</param>
        public string Tostring(int input, IFormatProvider provider)
        {
            return input.ToString(provider);
        }

        /// <summary>
        /// Integer value.<see cref="System.Int32.ToString(string, IFormatProvider)">See .net reference</see>
        /// </summary>
        /// <param name="input">Tool parameter</param><param name="format">The format</param><param name="provider">The provider</param>
        public string Tostring(int input, string format, IFormatProvider provider)
        {
            return input.ToString(format, provider);
        }

        /// <summary>
        /// Integer value.<see cref="System.Int32.Parse(string)">See .net reference</see>
        /// </summary>
        /// <param name="s">The string value</param>
        public int Parse(string s)
        {
            return int.Parse(s);
        }

        /// <summary>
        /// Integer value.<see cref="System.Int32.Parse(string, System.Globalization.NumberStyles)">See .net reference</see>
        /// </summary>
        /// <param name="s">The string value</param><param name="style">The style</param>
        public int Parse(string s, System.Globalization.NumberStyles style)
        {
            return int.Parse(s, style);
        }

        /// <summary>
        /// Integer value.<see cref="System.Int32.Parse(string, IFormatProvider)">See .net reference</see>
        /// </summary>
        /// <param name="s">The string value</param><param name="provider">The provider</param>
        public int Parse(string s, IFormatProvider provider)
        {
            return int.Parse(s, provider);
        }

        /// <summary>
        /// Integer value.<see cref="System.Int32.Parse(string, System.Globalization.NumberStyles, IFormatProvider)">See .net reference</see>
        /// </summary>
        /// <param name="s">The string value</param><param name="style">The style</param><param name="provider">The provider</param>
        public int Parse(string s, System.Globalization.NumberStyles style, IFormatProvider provider)
        {
            return int.Parse(s, style, provider);
        }

        /// <summary>
        /// Integer value.<see cref="System.Int32.GetTypeCode()">See .net reference</see>
        /// </summary>
        /// <param name="input">Tool parameter</param>
        public TypeCode GetTypeCode(int input)
        {
            return input.GetTypeCode();
        }
        /// <summary>
        /// Integer value.<see cref="System.Int32.GetType()">See .net reference</see>
        /// </summary>
        /// <param name="input">Tool parameter</param>
        public Type GetType(int input)
        {
            return input.GetType();
        }

        /// <summary>
        /// Integer value.<see cref="System.Int32.Equals(int)">See .net reference</see>
        /// </summary>
        /// <param name="input">Tool parameter</param><param name="value">The value</param>
        public bool NotEquals(int input, int value)
        {
            return !(input == value);
        }

        /// <summary>
        /// Integer value.<see cref="System.Int32.CompareTo(int)">See .net reference</see>
        /// </summary>
        /// <param name="input">Tool parameter</param><param name="value">The value</param>
        public bool LessThan(int input, int value)
        {
            return input < value;
        }

        /// <summary>
        /// Integer value.<see cref="System.Int32.CompareTo(int)">See .net reference</see>
        /// </summary>
        /// <param name="input">Tool parameter</param><param name="value">The value</param>
        public bool GreaterThan(int input, int value)
        {
            return input > value;
        }

        /// <summary>
        /// Integer value.<see cref="System.Int32.CompareTo(int)">See .net reference</see>
        /// </summary>
        /// <param name="input">Tool parameter</param><param name="value">The value</param>
        public bool LessThanOrEqual(int input, int value)
        {
            return input <= value;
        }

        /// <summary>
        /// Integer value.<see cref="System.Int32.CompareTo(int)">See .net reference</see>
        /// </summary>
        /// <param name="input">Tool parameter</param><param name="value">The value</param>
        public bool GreaterThanOrEqual(int input, int value)
        {
            return input >= value;
        }
    }
}
