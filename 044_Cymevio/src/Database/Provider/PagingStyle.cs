namespace Cymevio.Database.Provider
{
    /// <summary>
    /// Codes, not bits: None (3) HasFlag Date (1) and String (2) is true; compare with ==.
    /// </summary>
    [System.Flags]
    public enum PagingStyle
    : short
    {
        /// <summary>
        /// By index, such as a default cursor, 0 -> rows.count
        /// </summary>
        Number = 0,

        /// <summary>
        /// By upline Dates such as for STOCK prices, paging by years, or crime stats
        /// </summary>
        Date = 1,

        /// <summary>
        /// By string, such as aphabet, for Genomes
        /// </summary>
        String = 2,

        /// <summary>
        /// Doesn't implement Paging
        /// </summary>
        None = 3,
    }
}
