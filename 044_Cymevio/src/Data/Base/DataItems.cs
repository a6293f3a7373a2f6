using System.Collections.Generic;

namespace Cymevio.Data.Base
{
	/// <summary>
	/// Represents a kind of strongly typed
	/// generic list of dataitems. 
	/// </summary>
	public class DataItems<T> : List<T>
	{
		/// <summary>
		/// Contructs a basic list of T 
		/// </summary>
		public DataItems()
		{
		}

		/// <summary>
		/// Constructs a pre-sized
		/// dataitems object.
		/// </summary>
		/// <param name="count">Initial capacity of the list.</param>
		public DataItems(int count) : base(count)
		{
		}
	}
}
