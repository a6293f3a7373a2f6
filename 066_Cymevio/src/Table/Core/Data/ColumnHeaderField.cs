/*
 * Column header field; the name constructor sets FieldName in the base and again here.
 */
namespace Cymevio.Table.Core.Data
{
    public class ColumnHeaderField : HeaderField
    {
        public ColumnHeaderField()
        {
        }

        public ColumnHeaderField(string fieldName) : base(fieldName)
        {
            this.FieldName = fieldName;
        }
    }
}
