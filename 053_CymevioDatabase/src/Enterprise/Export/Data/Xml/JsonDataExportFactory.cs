/*
 * Picks the JSON export engine: MongoJsonDataExportEngine for Mongo providers and
 * JsonDataExportEngine for every other provider type.
 */
using Cymevio.Database.Logic.Export;
using Cymevio.Database.Provider;

namespace Cymevio.Database.Enterprise.Export.Data.Xml
{
    public class JsonDataExportFactory
    {
        public static BaseDataExportEngine CreateExporter(DatabaseProvider provider, DataExportOptions options)
        {
            // provider is dereferenced directly, so it must not be null.
            if (provider.ProviderType == ProviderType.Mongo)
            {
                return new MongoJsonDataExportEngine(provider, options);
            }
            else
            {
                return new JsonDataExportEngine(provider, options);
            }
        }
    }
}
