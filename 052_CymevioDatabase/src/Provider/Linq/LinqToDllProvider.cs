using Cymevio.Database.Objects.Connection;
using Cymevio.Database.Provider.Util;

namespace Cymevio.Database.Provider.Linq
{
    /// <summary>
    /// Objects of a .NET assembly queried with LINQ; the assembly is named by the connection
    /// string (Source) and is referenced when the scripts are compiled.
    /// </summary>
    public class LinqToDllProvider : ObjectDataProvider
    {
        public LinqToDllProvider()
        {
            ProviderType = ProviderType.LinqToDll;
            SupportDataEdit = false;
        }
    }
}

namespace Cymevio.Database.Provider.Connection
{
    /// <summary>
    /// Source=assembly or file;Database=...: the source a LINQ query runs on.
    /// </summary>
    public class LinqToXConnectionString : BaseConnectionInfo
    {
        public LinqToXConnectionString()
        {
        }

        public LinqToXConnectionString(string connectionString)
        {
            Init(connectionString);
        }
    }
}
