// Stand-in for the IBM Informix .NET provider (IBM.Data.Informix): the connection string builder 038 InformixConnectionInfo maps its fields onto.
using System.Data.Common;

namespace IBM.Data.Informix
{
    public class IfxConnectionStringBuilder : DbConnectionStringBuilder
    {
        public IfxConnectionStringBuilder()
        {
        }

        public IfxConnectionStringBuilder(string connectionString)
        {
            ConnectionString = connectionString;
        }

        public string Host { get => Get("Host"); set => this["Host"] = value; }
        public string Server { get => Get("Server"); set => this["Server"] = value; }
        public string Service { get => Get("Service"); set => this["Service"] = value; }
        public string Protocol { get => Get("Protocol"); set => this["Protocol"] = value; }
        public string Database { get => Get("Database"); set => this["Database"] = value; }
        public string UID { get => Get("UID"); set => this["UID"] = value; }
        public string Pwd { get => Get("Pwd"); set => this["Pwd"] = value; }

        string Get(string key) => TryGetValue(key, out var value) ? value.ToString() : "";
    }
}
