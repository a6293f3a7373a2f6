/*
 * Picks a value formatter by provider type: MySQL and SQLite get their own formatters, while a
 * null provider, Json and any other type get BaseValueFormatter.
 */
using Cymevio.Database.Logic.Export.MySql;
using Cymevio.Database.Logic.Export.SQLite;
using Cymevio.Database.Provider;

namespace Cymevio.Database.Logic.Export
{
    public class FormatFactory
    {
        public static BaseValueFormatter GetFormater(DatabaseProvider provider)
        {
            // Checked first, because reading ProviderType from null would throw.
            if (provider == null)
            {
                return new BaseValueFormatter(provider);
            }
            switch (provider.ProviderType)
            {
                case ProviderType.MySql:
                    return new MySqlValueFormatter(provider);
                case ProviderType.SQLite:
                    return new SQLiteValueFormatter(provider);
                case ProviderType.Json:
                    return new BaseValueFormatter(provider);
                default:
                    return new BaseValueFormatter(provider);
            }
        }
    }
}
