/*
 * Picks the export manager: a plain DataExportManager for DataTable exports and non-MongoDB
 * providers, and a MongoDataExportManager otherwise.
 */
using Cymevio.Database.Provider.Util;
using Cymevio.Common.IO;
using Cymevio.Database.Provider;
using Cymevio.Database.Enterprise.Export;


namespace Cymevio.Database.Logic.Export
{
    using MongoDB.Bson.IO;
    using Newtonsoft.Json;
    using Cymevio.Database.Objects;

    public class ExportManagerService
    {
        public static DataExportManager GetExportManager(DatabaseProvider provider, bool dataTableExport)
        {
            // This check comes first, so even a MongoDB provider gets the plain manager for a
            // DataTable export.
            if(dataTableExport)
            {
                return new DataExportManager();
            }

            if(provider.ProviderType == ProviderType.MongoDB)
            {
                return new MongoDataExportManager();
            }

            return new DataExportManager();
        }
    }
}
