/*
 * Row header field; the name is set by the base constructor and again here.
 */
namespace Cymevio.Table.Core.Data
{
    public class RowHeaderField : HeaderField
    {
        public RowHeaderField()
        {
        }

        public RowHeaderField(string fieldName) : base(fieldName)
        {
            this.FieldName = fieldName;
        }
    }
}
