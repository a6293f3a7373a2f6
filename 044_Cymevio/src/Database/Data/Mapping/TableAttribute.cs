using System;
using System.Globalization;

namespace Cymevio.Database.Data.Mapping
{
    /// <summary>
    /// Specifies the database table metadata for a model class
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class TableAttribute : Attribute
    {
        private readonly string _name;
        /// <summary>
        /// Null until assigned; the setter refuses blank values, so an assigned schema cannot be
        /// cleared.
        /// </summary>
        private string _schema;

        /// <summary>
        /// Initializes a new instance of the TableAttribute class.
        /// </summary>
        /// <param name="name">The name of the table the class is mapped to.</param>
        public TableAttribute(string name)
        {
            // Name is never null or blank after construction.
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
        /// Returns the name of the table the class is mapped to.
        /// </summary>
        public string Name
        {
            get { return _name; }
        }

        /// <summary>
        /// Returns the database schema of the table the class is mapped to.
        /// </summary>
        public string Schema
        {
            get
            {
                return _schema;
            }

            // Set as a named attribute argument, e.g. [Table("Orders", Schema = "sales")]; a blank
            // value throws when reflection builds the attribute.
            set
            {
                if (string.IsNullOrWhiteSpace(value))
                {
                    throw new ArgumentException(string.Format(CultureInfo.CurrentCulture,
                         "ArgumentIsNullOrWhitespace",
                         "value"));
                }
                _schema = value;
            }
        }
    }
}
