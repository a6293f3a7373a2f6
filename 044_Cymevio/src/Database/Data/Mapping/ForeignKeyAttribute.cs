/*
 * Marks a property or field as a foreign key that carries the key's name.
 */
using System;
using System.Globalization;

namespace Cymevio.Database.Data.Mapping
{
    /// <summary>
    /// Derives from KeyAttribute, so lookups for KeyAttribute that include derived types also find
    /// this one.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field)]
    public class ForeignKeyAttribute : KeyAttribute
    {
        private readonly string _name;

        public ForeignKeyAttribute(string name)
        {
            // An empty or whitespace name throws ArgumentException with the literal message
            // ArgumentIsNullOrWhitespace, since the format string has no placeholder.
            if (string.IsNullOrWhiteSpace(name))
            {
                throw new ArgumentException(string.Format(
                    CultureInfo.CurrentCulture,
                     "ArgumentIsNullOrWhitespace",
                     "name"));
            }

            _name = name;
        }

        /// <summary>
        /// Returns the name of the foreign key.
        /// </summary>
        public string Name
        {
            get { return _name; }
        }
    }
}
