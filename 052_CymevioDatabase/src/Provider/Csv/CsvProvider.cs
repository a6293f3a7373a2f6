using Cymevio.Database.Provider.SQLite;

namespace Cymevio.Database.Provider.Csv
{
    /// <summary>
    /// A delimited text file, read into a temporary SQLite database so it can be queried with SQL.
    /// </summary>
    public class CsvProvider : SQLiteToCsvProvider
    {
        public CsvProvider()
        {
            ProviderType = ProviderType.CSV;
        }
    }
}
