namespace Cymevio.Database.Objects {
	using System;

	/// <summary>
	/// Represents a sort order of a column.
	/// </summary>
    public class ColumnOrder : ICloneable
    {
		/// <summary>
		/// Clone passes this same DbColumn instance to the copy. Renaming the column shows through
		/// every clone.
		/// </summary>
		readonly DbColumn column;
		OrderType orderType;

		/// <summary>
		/// Creates an instance of <see cref="ColumnOrder"/> class.
		/// </summary>
		/// <param name="column">Column to which the sort must be applied in queries.</param>
        public ColumnOrder(DbColumn column)
        {
			this.column = column;
		}

		/// <summary>
		/// Gets the name of the column.
		/// </summary>
		public string ColumnName {
			// Reads through to the column on every call, so it always reflects the column's
			// current name.
			get { return column.Name; }
		}

		/// <summary>
		/// Gets the quoted name of the column.
		/// </summary>
		public string QuotedName {
			get { return column.QuotedName; }
		}

		/// <summary>
		/// Gets or sets the order type of values in this column.
		/// </summary>
		public OrderType OrderType {
			get {
				return orderType;
			}
			set {

				orderType = value;
			}
		}
        /// <summary>
        /// The explicit ICloneable member forwards to the typed Clone, so both give the same copy.
        /// </summary>
        object ICloneable.Clone()
        {
            return Clone();
        }
		/// <summary>
		/// Creates a copy of this <see cref="ColumnOrder"/> object.
		/// </summary>
		public ColumnOrder Clone() 
        {
			// Shallow copy. The order type is copied by value and the column is shared by
			// reference.
			return new ColumnOrder(this.column) {orderType = this.orderType};
		}

		/// <summary>
		/// Resets the order type to <see cref="OrderType.None"/>.
		/// </summary>
		public void Clear() {
			this.orderType = OrderType.None;
		}
	}
}
