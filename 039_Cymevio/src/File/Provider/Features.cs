namespace Cymevio.Common.FileDataProvider
{
    /// <summary>
    /// The list of possible features.
    /// </summary>
    public enum Features
    {
        /// <summary>
        /// The numeric values are set explicitly, so existing members keep their numbers if new
        /// ones are added.
        /// </summary>
        Tables = 0,
        SQL = 1,        
        Search = 2,
        Zip = 3,
        Pdf = 4,
        Shape = 5,
        DataExport = 6,
        SQLScriptExport = 7
    }
}
