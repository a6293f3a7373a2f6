/*
 * Attribute that attaches a fixed string to any kind of code element. The string is set once in
 * the constructor and read back through Value.
 */
using System;

namespace Cymevio.Database.Engine.Reporting
{
    [AttributeUsage(AttributeTargets.All)]
    public sealed class StringValueAttribute : System.Attribute
    {
        private string _value;

        public StringValueAttribute(string value)
        {
            _value = value;
        }

        public string Value
        {
            get { return _value; }
        }

    }
}
