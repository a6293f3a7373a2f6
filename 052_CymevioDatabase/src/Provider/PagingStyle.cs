namespace Cymevio.Database.Provider
{
	#region Enumerations
	/// <summary>
	/// Defines the way that the resulting records will be paged 
	/// when a query is executed using paging
	/// </summary>
	[System.Flags]
	public enum PagingStyle : short
	{
		/// <summary>
		/// The resulting records are paged by number
		/// </summary>
		Number = 0,
		/// <summary>
		/// The resulting records are paged by date
		/// </summary>
		Date,
		/// <summary>
		/// The resulting records are paged by string 
		/// e.g. first name, last name,number
		/// </summary>
		String,
		/// <summary>
		/// The resulting records are not paged
		/// </summary>
		None,
        Finite
    }
	#endregion
}
