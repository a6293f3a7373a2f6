/*
 * A data field that adds an expression string and a row height, 22 by default, to the base field;
 * neither setter raises a change notification.
 */
namespace Cymevio.Table.Core.Data
{
    public class DataField : BaseField
    {
        private string _Expression = string.Empty;
        private int _Height = 22;
        public DataField()
        {
        }
        public DataField(string fieldName)
        {
            this.FieldName = fieldName;
        }

        public string Expression
        {
            get { return _Expression; }
            set { _Expression = value; }
        }
        public int Height
        {
            get { return _Height; }
            set { _Height = value; }
        }

        /// <summary>
        /// ColumnName repeats FieldName here, because both read the same stored name.
        /// </summary>
        public override string ToString()
        {
            return this.FieldName + "(" + this.DisplayText + ":" + this.ColumnName + ":" + this.Format + ")";
        }
    }
}
