using System;
using System.Globalization;

namespace Cymevio.Database.Data.Mapping
{
    /// <summary>
    /// Specifies column metadata for a model class property
    /// </summary>
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field)]
    public class ColumnAttribute : Attribute
    {
        /// <summary>
        /// Null when the parameterless constructor is used; the named constructor never leaves it
        /// null or blank.
        /// </summary>
        private readonly string _name;
        private string _typeName;
        /// <summary>
        /// -1 means no order. The constructor stores any value, including other negatives; the
        /// Order setter accepts only zero and above.
        /// </summary>
        private int _order = -1;

        /// <summary>
        /// Initializes a new instance of the ColumnAttribute class.
        /// </summary>
        public ColumnAttribute()
        {
        }

        /// <summary>
        /// Initializes a new instance of the ColumnAttribute class.
        /// </summary>
        /// <param name="name">The name of the column the property is mapped to.</param>
        public ColumnAttribute(string name, int order = -1, string typeName = "")
        {
            if (string.IsNullOrWhiteSpace(name))
            {
                throw new ArgumentException(string.Format(
                    CultureInfo.CurrentCulture,
                     "ArgumentIsNullOrWhitespace",
                     "name"));
            }

            _name = name;
            _order = order;
            // typeName is stored unchecked, so an empty TypeName comes only from here; the setter
            // refuses null, empty or whitespace.
            _typeName = typeName;
        }

        /// <summary>
        /// Returns the name of the column the property is mapped to.
        /// </summary>
        public string Name
        {
            get { return _name; }
        }

        /// <summary>
        /// Returns the zero-based column ordered of the property.
        /// </summary>
        public int Order
        {
            get
            {
                return _order;
            }

            set
            {
                // Once an order is set through this property, -1 cannot be restored.
                if (value < 0)
                {
                    throw new ArgumentOutOfRangeException("value");
                }

                _order = value;
            }
        }

        /// <summary>
        /// Returns the name of the complex type the property is mapped to.
        /// </summary>
        public string TypeName
        {
            get
            {
                return _typeName;
            }

            set
            {
                if (string.IsNullOrWhiteSpace(value))
                {
                    throw new ArgumentException(string.Format(
                        CultureInfo.CurrentCulture,
                         "ArgumentIsNullOrWhitespace",
                         "value"));
                }

                _typeName = value;
            }
        }
    }
}
