/*
 * Picks a data-set converter by provider type: MySQL providers get MySQLDataConverter, and every
 * other type gets DefaultDataConverter.
 */
using Cymevio.Database.Provider;
using System;


namespace Cymevio.Business.Logic.Converter
{
    public class ConverterFactory
    {
        public static IDataConverter CreateDataConverter(DatabaseProvider provider)
        {
            if (provider.ProviderType == ProviderType.MySQL)
            {
                return new MySQLDataConverter();
            }
            return new DefaultDataConverter();
        }
    }
}
