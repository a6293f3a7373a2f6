/*
 * A column-level pivot field: a name, which it shows as its text, and a width that starts at 100.
 */
namespace Cymevio.Table.Core.Cross
{
	public class ColumnHeaderField: BaseField
	{
		public ColumnHeaderField ()
		{
		}
		
		public ColumnHeaderField (string fieldName)
		{
			FieldName = fieldName;
		}
		
		int _Width = 100;

        public int Width {
            get {
                return _Width;
            }
            set {
                _Width = value;
            }
        }
		
		public override string ToString ()
		{
			return this.FieldName;
		}
	}
}
