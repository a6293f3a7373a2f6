using Cymevio.Table.Core.Cross;
using System;
using System.Xml.Serialization;

namespace Cymevio.Table.Core.Pivot
{
    /// <summary>
    /// Pivot table column for row data
    /// </summary>
    public class RowHeaderField : BaseField
    {
        public int Width { get; set; } = 100;

        /// <summary>
        /// Parameterless constructor, used by XML deserialization.
        /// </summary>
        public RowHeaderField()
        {
        }

        public RowHeaderField(string fieldName)
        {
            this.FieldName = fieldName;
        }

        /// <summary>
        /// ToString
        /// </summary>
        /// <returns>String</returns>
        public override string ToString()
        {
            // Shows the field name, so lists and editors display this field by its name.
            return FieldName;
        }
    }
}
