using System.Globalization;

namespace Cymevio.Database.Enterprise.Import.Xml
{
    using Cymevio.Database.Logic.Export;
    using Cymevio.Database.Provider;

    /// <summary>
    /// Settings for one import; ReadFile gets CultureInfo and ErrorLimit from here.
    /// </summary>
    public class ImportOptions
    {
        public DatabaseProvider sourceProvider;
        /// <summary>
        /// Gets or sets the culture of the data import.
        /// </summary>
        /// <value>The culture of the data import.</value>
        public CultureInfo CultureInfo { get; set; } = CultureInfo.InvariantCulture;
        
        /// <summary>
        /// The type of the data import.
        /// </summary>
        public ImportType ImportType;

        /// <summary>
        /// Gets or sets the full source path.
        /// </summary>
        public string SourceFullPath = string.Empty;

        /// <summary>
        /// Passed to the reader and provider as the error limit; defaults to 1000.
        /// </summary>
        public int ErrorLimit = 1000;
    }
}
