/*
 * Base for row and column header fields. It adds a width, 120 by default, that raises a change
 * notification when set.
 */
using System.ComponentModel;
namespace Cymevio.Table.Core.Data
{
    public class HeaderField : BaseField
    {
        private int _Width = 120;
        public HeaderField()
        {
        }
        public HeaderField(string fieldName)
        {
            this.FieldName = fieldName;
        }

        [Browsable(false)]
        public int Width
        {
            get { return _Width; }
            set
            {
                _Width = value;
                OnPropertyChanged("Width");
            }
        }

        /// <summary>
        /// Display text falls back to the name, so an unlabeled field prints its name three times
        /// before the format.
        /// </summary>
        public override string ToString()
        {
            return this.FieldName + "(" + this.DisplayText + ":" + this.ColumnName + ":" + this.Format + ")";
        }
    }
}
