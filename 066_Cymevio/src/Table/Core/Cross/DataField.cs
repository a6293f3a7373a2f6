/*
 * The value field that fills a pivot table's cells: a name, an expression string, a row height
 * that starts at 22, and a WinForms cell style.
 */
using System.Windows.Forms;
using System.Xml.Serialization;
using Cymevio.Common.Object;
using Cymevio.Database.Data.Query;
using Cymevio.Common.Style;

namespace Cymevio.Table.Core.Cross
{
	public class DataField : BaseField
	{
		DataGridViewCellStyle _DataGridViewCellStyle = new DataGridViewCellStyle();
		
		public DataField ()
		{
			
		}

		
		public DataField (string fieldName) 
		{
			this.FieldName = fieldName;
		}
		
		string _Expression = string.Empty;
		public string Expression {
			get { return _Expression; }
			set { _Expression = value; }
		}
		
		int _Height = 22;
		public int Height {
			get {
				return _Height;
			}
			set {
				_Height = value;
			}
		}
		
		/// <summary>
		/// The cell style is left out of XML, so after loading it is a fresh default style.
		/// </summary>
		[XmlIgnore]
		public DataGridViewCellStyle DefaultStyle {
			get { return _DataGridViewCellStyle; }
			set { _DataGridViewCellStyle = value; }
		}
		
		public override string ToString ()
		{
			return this.FieldName;
		}
	}
}
