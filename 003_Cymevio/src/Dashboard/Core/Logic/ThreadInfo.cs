/*
 * Input for a visualiser job: the component, the database providers and the query text.
 * SQLQueryWorker uses only the first provider.
 */
using Cymevio.Database.Provider;
using Cymevio.Dashboard.Core.Data;
using System.Collections.Generic;

namespace Cymevio.Dashboard.Core.Logic
{
    public class ThreadInfo
    {
        public BaseDComponent item;
        public List<DatabaseProvider> providerCol = new List<DatabaseProvider>();
        public string QueryText = string.Empty;
    }
}
