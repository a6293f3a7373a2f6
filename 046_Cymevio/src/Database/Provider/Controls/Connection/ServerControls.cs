using System;
using System.Data.Common;
using System.Data.Odbc;
using System.Data.OleDb;
using System.Linq;
using System.Text.RegularExpressions;
using Cymevio.Database.Objects.Connection;
using FirebirdSql.Data.FirebirdClient;
using MySql.Data.MySqlClient;
using Npgsql;

namespace Cymevio.Database.Provider.Controls.Connection
{
    /// <summary>
    /// MySQL, MariaDB and the MySQL-compatible servers (MySql.Data keys).
    /// </summary>
    public class MySqlControl : FieldsControl
    {
        public MySqlControl()
        {
            DatabaseListProvider = ProviderType.MySQL;
            // Passes only the defaults; PostgreSQL, Netezza and Teradata also name their host,
            // user or port keys here.
            AddServerFields(3306, string.Empty, "root");
            // utf8mb4 is both the starting value and the first offered item; Role marks the combo
            // as the character set, and Aliases lists other spellings of its key.
            var charset = AddCombo("CharSet", "Character set:", true, "utf8mb4", "utf8mb4", "utf8", "latin1", "ascii", "ucs2", "cp1250", "cp1251", "cp1252");
            charset.Role = FieldRole.CharacterSet;
            charset.Aliases = new[] { "Character Set", "CharacterSet" };
            AddCombo("SslMode", "SSL mode:", false, "Preferred", "None", "Preferred", "Required", "VerifyCA", "VerifyFull").Aliases = new[] { "Ssl Mode", "Ssl-Mode" };
            AddSshPage(3306);
        }

        protected override DbConnectionStringBuilder NewBuilder()
        {
            return new MySqlConnectionStringBuilder();
        }
    }

    /// <summary>
    /// PostgreSQL (Npgsql keys). A database is always needed to connect, "postgres" by default.
    /// </summary>
    public class PostgreSQLControl : FieldsControl
    {
        public PostgreSQLControl()
        {
            DatabaseListProvider = ProviderType.PostgreSQL;
            // Npgsql names the server and account keys Host and Username, so these names are
            // passed, unlike in MySqlControl.
            AddServerFields(5432, "postgres", "postgres", hostKey: "Host", userKey: "Username");
            AddCombo("SSL Mode", "SSL mode:", false, "Prefer", "Disable", "Allow", "Prefer", "Require", "VerifyCA", "VerifyFull").Aliases = new[] { "SslMode" };
            AddField("Search Path", "Search path:", FieldKind.Text, FieldRole.None, string.Empty, "SearchPath");
            AddSshPage(5432);
        }

        /// <summary>
        /// PostgreSQL opens a database on every connection, so the database is kept even in the
        /// string used to list the others.
        /// </summary>
        protected override bool KeepDatabaseForListing => true;

        protected override DbConnectionStringBuilder NewBuilder()
        {
            return new NpgsqlConnectionStringBuilder();
        }
    }

    /// <summary>
    /// Firebird and InterBase: the server and the database file's path on it.
    /// </summary>
    public class FireBirdControl : FieldsControl
    {
        public FireBirdControl()
        {
            AddField("DataSource", "Host:", FieldKind.Text, FieldRole.Host, "localhost", "Data Source", "Server", "Host").Required = true;
            AddField("Port", "Port:", FieldKind.Number, FieldRole.Port, "3050");
            // Required because the Firebird connection opens this file.
            var db = AddField("Database", "Database file:", FieldKind.Text, FieldRole.Database, string.Empty, "Initial Catalog");
            db.Required = true;
            AddField("User", "Username:", FieldKind.Text, FieldRole.User, "SYSDBA", "User Id", "UserId", "Username", "UID");
            AddField("Password", "Password:", FieldKind.Password, FieldRole.Password, string.Empty, "PWD");
            AddField("Role", "Role:", FieldKind.Text, FieldRole.None, string.Empty);
            var charset = AddCombo("Charset", "Character set:", true, "UTF8", "UTF8", "NONE", "ISO8859_1", "WIN1250", "WIN1251", "WIN1252");
            charset.Role = FieldRole.CharacterSet;
            AddCombo("Dialect", "Dialect:", false, "3", "1", "3");
            AddCombo("ServerType", "Server type:", false, "Default", "Default", "Embedded").Aliases = new[] { "Server Type" };
            AddSshPage(3050);
        }

        protected override DbConnectionStringBuilder NewBuilder()
        {
            return new FbConnectionStringBuilder();
        }

        protected override string BuildConnectionString(bool forListing)
        {
            // Firebird lists no databases: its "database" is the file the connection opens.
            return base.BuildConnectionString(false);
        }
    }

    /// <summary>
    /// Oracle: host, port and service name, written as a connect descriptor; a host without
    /// service is taken as a TNS alias.
    /// </summary>
    public class OracleControl : FieldsControl
    {
        public OracleControl()
        {
            // Host, port and service carry no key: BuildConnectionString joins them into Data
            // Source, and ReadConnectionString takes them back out of it.
            AddField(null, "Host or TNS alias:", FieldKind.Text, FieldRole.Host, "localhost").Required = true;
            AddField(null, "Port:", FieldKind.Number, FieldRole.Port, "1521");
            AddField(null, "Service name:", FieldKind.Text, FieldRole.Database, "ORCL");
            AddField("User Id", "Username:", FieldKind.Text, FieldRole.User, string.Empty, "UserId", "User", "UID");
            AddField("Password", "Password:", FieldKind.Password, FieldRole.Password, string.Empty, "PWD");
            AddSshPage(1521);
        }

        /// <summary>
        /// Base parsing fills the keyed User Id and Password. Data Source is then read a second
        /// time with a separate parser, and a string that parser rejects leaves only what the base
        /// filled.
        /// </summary>
        protected override void ReadConnectionString(string connString)
        {
            base.ReadConnectionString(connString);
            var builder = new DbConnectionStringBuilder();
            try
            {
                builder.ConnectionString = connString;
            }
            catch (ArgumentException)
            {
                return;
            }
            if (!builder.TryGetValue("Data Source", out var ds) || ds == null)
                return;
            var source = ds.ToString();
            // Three readings of Data Source: the key=value pairs of a connect descriptor, or the
            // easy-connect form host[:port]/service with optional leading slashes.
            var host = Regex.Match(source, @"HOST\s*=\s*([^)\s]+)", RegexOptions.IgnoreCase);
            var port = Regex.Match(source, @"PORT\s*=\s*(\d+)", RegexOptions.IgnoreCase);
            var service = Regex.Match(source, @"(?:SERVICE_NAME|SID)\s*=\s*([^)\s]+)", RegexOptions.IgnoreCase);
            var ez = Regex.Match(source, @"^/*([^:/]+)(?::(\d+))?/(.+)$");
            // A descriptor wins over easy connect.
            // (DESCRIPTION=(ADDRESS=(PROTOCOL=TCP)(HOST=db1)(PORT=1522))(CONNECT_DATA=(SERVICE_NAME=sales)))
            // gives db1, 1522 and sales, and //db1:1522/sales gives the same through ez; a missing
            // part becomes empty.
            if (host.Success)
            {
                FieldOf(FieldRole.Host).Value = host.Groups[1].Value;
                FieldOf(FieldRole.Port).Value = port.Success ? port.Groups[1].Value : string.Empty;
                FieldOf(FieldRole.Database).Value = service.Success ? service.Groups[1].Value : string.Empty;
            }
            else if (ez.Success)
            {
                FieldOf(FieldRole.Host).Value = ez.Groups[1].Value;
                FieldOf(FieldRole.Port).Value = ez.Groups[2].Value;
                FieldOf(FieldRole.Database).Value = ez.Groups[3].Value;
            }
            else
            {
                // Neither form matched, so the whole text is taken as a TNS alias.
                FieldOf(FieldRole.Host).Value = source;
                FieldOf(FieldRole.Port).Value = string.Empty;
                FieldOf(FieldRole.Database).Value = string.Empty;
            }
        }

        /// <summary>
        /// forListing is ignored. With no service name, Data Source is the host alone, as an alias.
        /// Otherwise it is a descriptor with port 1521 when none is given, so db1, an empty port
        /// and sales give ...(HOST=db1)(PORT=1521)...(SERVICE_NAME=sales). Only Data Source, User
        /// Id and Password are written.
        /// </summary>
        protected override string BuildConnectionString(bool forListing)
        {
            var host = FieldOf(FieldRole.Host).Value;
            var port = FieldOf(FieldRole.Port).Value;
            var service = FieldOf(FieldRole.Database).Value;
            var builder = new DbConnectionStringBuilder();
            builder["Data Source"] = service.Length == 0
                ? host
                : "(DESCRIPTION=(ADDRESS=(PROTOCOL=TCP)(HOST=" + host + ")(PORT=" + (port.Length > 0 ? port : "1521") + "))(CONNECT_DATA=(SERVICE_NAME=" + service + ")))";
            builder["User Id"] = FieldOf(FieldRole.User).Value;
            builder["Password"] = FieldOf(FieldRole.Password).Value;
            return builder.ConnectionString;
        }
    }

    /// <summary>
    /// Servers whose connection string names the server as host:port (DB2, NuoDB).
    /// </summary>
    public class HostPortFieldsControl : FieldsControl
    {
        /// <summary>
        /// Key that holds host and port joined as host:port.
        /// </summary>
        private readonly string serverKey;

        public HostPortFieldsControl(string serverKey, int port, string userKey, string passwordKey)
        {
            this.serverKey = serverKey;
            // Host and port have no key, so the keyed loop in BuildConnectionString skips them and
            // they appear only inside serverKey.
            AddField(null, "Host:", FieldKind.Text, FieldRole.Host, "localhost").Required = true;
            AddField(null, "Port:", FieldKind.Number, FieldRole.Port, port.ToString());
            AddField("Database", "Database:", FieldKind.Text, FieldRole.Database, string.Empty).Required = true;
            AddField(userKey, "Username:", FieldKind.Text, FieldRole.User, string.Empty, "User", "UID", "User Id", "Username");
            AddField(passwordKey, "Password:", FieldKind.Password, FieldRole.Password, string.Empty, "Password", "PWD");
        }

        protected override void ReadConnectionString(string connString)
        {
            base.ReadConnectionString(connString);
            var builder = new DbConnectionStringBuilder();
            try
            {
                builder.ConnectionString = connString;
            }
            catch (ArgumentException)
            {
                return;
            }
            // db2srv:50001 gives host db2srv and port 50001. With no colon the port is cleared,
            // and pieces after a second colon are dropped.
            if (builder.TryGetValue(serverKey, out var server) && server != null)
            {
                var parts = server.ToString().Split(':');
                FieldOf(FieldRole.Host).Value = parts[0];
                FieldOf(FieldRole.Port).Value = parts.Length > 1 ? parts[1] : string.Empty;
            }
        }

        protected override string BuildConnectionString(bool forListing)
        {
            var host = FieldOf(FieldRole.Host).Value;
            var port = FieldOf(FieldRole.Port).Value;
            var builder = new DbConnectionStringBuilder();
            // An empty port leaves the host alone in serverKey, without a trailing colon.
            builder[serverKey] = port.Length > 0 ? host + ":" + port : host;
            // Keyed fields with text are copied under their main key, and empty ones are left out;
            // forListing does not change the result.
            foreach (var field in Fields.Where(f => f.Key != null && f.Value.Length > 0))
                builder[field.Key] = field.Value;
            return builder.ConnectionString;
        }
    }

    /// <summary>
    /// IBM DB2 and Cloudscape (IBM data server keys: Server=host:port;Database;UID;PWD).
    /// </summary>
    public class DB2Control : HostPortFieldsControl
    {
        /// <summary>
        /// Base arguments: the server key, default port 50000, and UID and PWD as the account key
        /// names.
        /// </summary>
        public DB2Control() : base("Server", 50000, "UID", "PWD")
        {
            AddField("CurrentSchema", "Schema:", FieldKind.Text, FieldRole.None, string.Empty);
        }
    }

    /// <summary>
    /// NuoDB through its ODBC driver (Driver;Server=host:port;Database;User;Password;Schema).
    /// </summary>
    public class NuoDBControl : HostPortFieldsControl
    {
        public NuoDBControl() : base("Server", 48004, "User", "Password")
        {
            AddField("Schema", "Schema:", FieldKind.Text, FieldRole.None, string.Empty);
            // A keyed field like the rest, so HostPortFieldsControl.BuildConnectionString writes
            // the driver name along with the other keys.
            AddField("Driver", "ODBC driver:", FieldKind.Text, FieldRole.None, "{NuoDB ODBC Driver}");
        }
    }

    /// <summary>
    /// IBM Netezza.
    /// </summary>
    public class NetezzaControl : FieldsControl
    {
        public NetezzaControl()
        {
            // Netezza passes Server and UserName as its key names for host and user.
            AddServerFields(5480, "system", "admin", hostKey: "Server", userKey: "UserName");
        }
    }

    /// <summary>
    /// Teradata (Teradata .NET keys).
    /// </summary>
    public class TeraDataControl : FieldsControl
    {
        public TeraDataControl()
        {
            // Teradata keeps the port under Port Number, so portKey is passed as well.
            AddServerFields(1025, string.Empty, "dbc", hostKey: "Data Source", portKey: "Port Number");
        }
    }

    /// <summary>
    /// Ingres and Actian (Ingres .NET keys; the port is a listen address such as II7).
    /// </summary>
    public class IngresControl : FieldsControl
    {
        public IngresControl()
        {
            AddField("Host", "Host:", FieldKind.Text, FieldRole.Host, "localhost", "Server").Required = true;
            // A text field rather than a number, since the listen address can be letters such as
            // II7.
            AddField("Port", "Port (listen address):", FieldKind.Text, FieldRole.Port, "II7");
            AddField("Database", "Database:", FieldKind.Text, FieldRole.Database, string.Empty, "DB").Required = true;
            AddField("User ID", "Username:", FieldKind.Text, FieldRole.User, string.Empty, "User Id", "UID", "User");
            AddField("Password", "Password:", FieldKind.Password, FieldRole.Password, string.Empty, "PWD");
        }
    }

    /// <summary>
    /// MongoDB, written as a mongodb:// URI.
    /// </summary>
    public class MongoDbControl : FieldsControl
    {
        public MongoDbControl()
        {
            // The five parts of the URI body carry no key; only the keyed fields below become
            // query options.
            AddField(null, "Host:", FieldKind.Text, FieldRole.Host, "localhost").Required = true;
            AddField(null, "Port:", FieldKind.Number, FieldRole.Port, "27017");
            AddField(null, "Database:", FieldKind.Text, FieldRole.Database, string.Empty);
            AddField(null, "Username:", FieldKind.Text, FieldRole.User, string.Empty);
            AddField(null, "Password:", FieldKind.Password, FieldRole.Password, string.Empty);
            AddField("authSource", "Authentication database:", FieldKind.Text, FieldRole.None, "admin");
            AddField("replicaSet", "Replica set:", FieldKind.Text, FieldRole.None, string.Empty);
            AddField("ssl", "Use TLS/SSL", FieldKind.Check, FieldRole.None, "False");
            AddSshPage(27017);
        }

        protected override void ReadConnectionString(string connString)
        {
            // Anything not starting with mongodb goes to the base key=value parsing.
            if (!connString.StartsWith("mongodb", StringComparison.OrdinalIgnoreCase))
            {
                base.ReadConnectionString(connString);
                return;
            }
            var m = Regex.Match(connString, @"^mongodb(?:\+srv)?://(?:([^:@/]*)(?::([^@/]*))?@)?([^:/?,]+)(?::(\d+))?[^/?]*(?:/([^?]*))?(?:\?(.*))?$");
            // A URI the pattern rejects leaves every field as it was.
            if (!m.Success)
                return;
            FieldOf(FieldRole.User).Value = Uri.UnescapeDataString(m.Groups[1].Value);
            FieldOf(FieldRole.Password).Value = Uri.UnescapeDataString(m.Groups[2].Value);
            FieldOf(FieldRole.Host).Value = m.Groups[3].Value;
            FieldOf(FieldRole.Port).Value = m.Groups[4].Value;
            FieldOf(FieldRole.Database).Value = m.Groups[5].Value;
            foreach (var option in m.Groups[6].Value.Split(new[] { '&' }, StringSplitOptions.RemoveEmptyEntries))
            {
                var kv = option.Split(new[] { '=' }, 2);
                // Options without a matching field are skipped, and one given without = gets an
                // empty value.
                var field = this[kv[0]];
                if (field != null)
                    field.Value = kv.Length > 1 ? Uri.UnescapeDataString(kv[1]) : string.Empty;
            }
        }

        protected override string BuildConnectionString(bool forListing)
        {
            var user = FieldOf(FieldRole.User).Value;
            var password = FieldOf(FieldRole.Password).Value;
            var port = FieldOf(FieldRole.Port).Value;
            var uri = "mongodb://";
            if (user.Length > 0)
                uri += Uri.EscapeDataString(user) + (password.Length > 0 ? ":" + Uri.EscapeDataString(password) : string.Empty) + "@";
            uri += FieldOf(FieldRole.Host).Value + (port.Length > 0 ? ":" + port : string.Empty) + "/";
            if (!forListing)
                uri += FieldOf(FieldRole.Database).Value;
            var options = Fields.Where(f => f.Key != null && f.Value.Length > 0 && !(f.Kind == FieldKind.Check && !f.Checked))
                .Where(f => !(f.Key == "authSource" && user.Length == 0))
                .Select(f => f.Key + "=" + Uri.EscapeDataString(f.Kind == FieldKind.Check ? "true" : f.Value))
                .ToList();
            if (options.Count > 0)
                uri += "?" + string.Join("&", options);
            return uri;
        }
    }

    /// <summary>
    /// Redis (host:port,password=...,defaultDatabase=n,ssl=true).
    /// </summary>
    public class RedisControl : FieldsControl
    {
        /// <summary>
        /// Host and port have no key and form the leading endpoint; the keyed fields become comma
        /// options.
        /// </summary>
        public RedisControl()
        {
            AddField(null, "Host:", FieldKind.Text, FieldRole.Host, "localhost").Required = true;
            AddField(null, "Port:", FieldKind.Number, FieldRole.Port, "6379");
            AddField("defaultDatabase", "Database number:", FieldKind.Number, FieldRole.Database, "0");
            AddField("user", "Username:", FieldKind.Text, FieldRole.User, string.Empty);
            AddField("password", "Password:", FieldKind.Password, FieldRole.Password, string.Empty);
            AddField("ssl", "Use TLS/SSL", FieldKind.Check, FieldRole.None, "False");
        }

        /// <summary>
        /// The base parser is not used. The first comma piece must be the endpoint, and if it holds
        /// = nothing is read. cache1:6380,password=x,ssl=true gives host cache1, port 6380,
        /// password x and ssl true; a missing port becomes 6379, and unknown or value-less options
        /// are skipped.
        /// </summary>
        protected override void ReadConnectionString(string connString)
        {
            var parts = connString.Split(',');
            if (parts.Length == 0 || parts[0].Contains("="))
                return;
            var endpoint = parts[0].Split(':');
            FieldOf(FieldRole.Host).Value = endpoint[0];
            FieldOf(FieldRole.Port).Value = endpoint.Length > 1 ? endpoint[1] : "6379";
            foreach (var part in parts.Skip(1))
            {
                var kv = part.Split(new[] { '=' }, 2);
                var field = this[kv[0].Trim()];
                if (field != null && kv.Length > 1)
                    field.Value = kv[1];
            }
        }

        /// <summary>
        /// forListing is ignored, and options follow field order. cache1, 6380, database 0,
        /// password x and ssl checked give cache1:6380,defaultDatabase=0,password=x,ssl=true; the
        /// empty user is left out.
        /// </summary>
        protected override string BuildConnectionString(bool forListing)
        {
            var port = FieldOf(FieldRole.Port).Value;
            var text = FieldOf(FieldRole.Host).Value + (port.Length > 0 ? ":" + port : string.Empty);
            foreach (var field in Fields.Where(f => f.Key != null && f.Value.Length > 0))
            {
                if (field.Kind == FieldKind.Check)
                {
                    if (field.Checked)
                        text += "," + field.Key + "=true";
                }
                else
                    text += "," + field.Key + "=" + field.Value;
            }
            return text;
        }
    }

    /// <summary>
    /// Apache Cassandra (DataStax keys).
    /// </summary>
    public class CassandraControl : FieldsControl
    {
        public CassandraControl()
        {
            AddField("Contact Points", "Hosts (comma separated):", FieldKind.Text, FieldRole.Host, "localhost", "Host", "Server").Required = true;
            AddField("Port", "Port:", FieldKind.Number, FieldRole.Port, "9042");
            AddField("Default Keyspace", "Keyspace:", FieldKind.Text, FieldRole.Database, string.Empty, "Keyspace", "Database");
            AddField("Username", "Username:", FieldKind.Text, FieldRole.User, string.Empty, "User", "User Id");
            AddField("Password", "Password:", FieldKind.Password, FieldRole.Password, string.Empty);
        }
    }

    /// <summary>
    /// An OLE DB data source: the OLE DB provider, its data source and account, and any further
    /// keys of the provider.
    /// </summary>
    public class OleDbControl : FieldsControl
    {
        public OleDbControl()
        {
            // Offers the providers found by OleDbProviderNames, starting at the ACE provider.
            AddCombo("Provider", "OLE DB provider:", true, "Microsoft.ACE.OLEDB.12.0", OleDbProviderNames()).Required = true;
            AddField("Data Source", "Data source:", FieldKind.Text, FieldRole.Source, string.Empty, "Server").Required = true;
            AddField("Initial Catalog", "Catalog:", FieldKind.Text, FieldRole.Database, string.Empty, "Database");
            AddField("User ID", "Username:", FieldKind.Text, FieldRole.User, string.Empty, "User Id", "UID");
            AddField("Password", "Password:", FieldKind.Password, FieldRole.Password, string.Empty, "PWD");
            // Must stay the last field, since ReadConnectionString and BuildConnectionString reach
            // it through Fields.Last(). It has no key and holds key=value text of its own.
            AddField(null, "Other keys:", FieldKind.Multiline, FieldRole.None, string.Empty);
        }

        /// <summary>
        /// The OLE DB providers registered on this machine, else the usual ones.
        /// </summary>
        private static string[] OleDbProviderNames()
        {
            // Keeps rows whose SOURCES_TYPE column equals 1, sorted by name. A table without that
            // column, an empty result or any exception falls back to the fixed list.
            try
            {
                var table = new OleDbEnumerator().GetElements();
                var names = table.Rows.Cast<System.Data.DataRow>()
                    .Where(r => table.Columns.Contains("SOURCES_TYPE") && Convert.ToInt32(r["SOURCES_TYPE"]) == 1)
                    .Select(r => r["SOURCES_NAME"].ToString())
                    .OrderBy(n => n)
                    .ToArray();
                if (names.Length > 0)
                    return names;
            }
            catch (Exception)
            {
                // No OLE DB on this machine: the usual names are offered.
            }
            return new[] { "Microsoft.ACE.OLEDB.12.0", "Microsoft.Jet.OLEDB.4.0", "MSOLEDBSQL", "SQLOLEDB", "OraOLEDB.Oracle", "VFPOLEDB.1", "MSDASQL" };
        }

        protected override DbConnectionStringBuilder NewBuilder()
        {
            return new OleDbConnectionStringBuilder();
        }

        /// <summary>
        /// After base parsing, every key that matches no field key or alias, compared without case,
        /// is moved into the last field. Provider=X;Data Source=y;Persist Security Info=False
        /// leaves only the Persist Security Info pair there.
        /// </summary>
        protected override void ReadConnectionString(string connString)
        {
            base.ReadConnectionString(connString);
            var builder = new DbConnectionStringBuilder();
            try
            {
                builder.ConnectionString = connString;
            }
            catch (ArgumentException)
            {
                return;
            }
            // Keyless fields are skipped, which keeps the free-text field itself out of the known
            // names.
            var known = Fields.Where(f => f.Key != null).SelectMany(f => new[] { f.Key }.Concat(f.Aliases)).ToList();
            var others = builder.Keys.Cast<string>().Where(k => !known.Any(n => string.Equals(n, k, StringComparison.OrdinalIgnoreCase)))
                .Select(k => k + "=" + builder[k]);
            Fields.Last().Value = string.Join(";", others);
        }

        protected override string BuildConnectionString(bool forListing)
        {
            // The base string is reparsed by the OLE DB builder so that the extra keys can be set
            // on it.
            var builder = new OleDbConnectionStringBuilder(base.BuildConnectionString(forListing));
            var others = Fields.Last().Value;
            if (others.Length > 0)
            {
                // Each line of the box becomes one key=value pair, and a key already set from a
                // field is overwritten. Text the parser rejects throws ArgumentException out of
                // this method.
                var extra = new DbConnectionStringBuilder { ConnectionString = others.Replace("\r\n", ";").Replace("\n", ";") };
                foreach (string key in extra.Keys)
                    builder[key] = extra[key];
            }
            return builder.ConnectionString;
        }
    }

    /// <summary>
    /// An ODBC data source: a DSN of this machine or a driver connection string.
    /// </summary>
    public class OdbcControl : FieldsControl
    {
        public OdbcControl()
        {
            // Offers the DSNs found by DataSourceNames, starting empty.
            AddCombo("Dsn", "Data source name:", true, string.Empty, DataSourceNames());
            AddField("Uid", "Username:", FieldKind.Text, FieldRole.User, string.Empty, "User Id", "User", "UID");
            AddField("Pwd", "Password:", FieldKind.Password, FieldRole.Password, string.Empty, "Password", "PWD");
            AddField("Database", "Database:", FieldKind.Text, FieldRole.Database, string.Empty);
            // Must stay last, since the other members reach it through Fields.Last().
            AddField(null, "Driver connection string (instead of a DSN):", FieldKind.Multiline, FieldRole.None, string.Empty);
        }

        /// <summary>
        /// The user and system DSNs registered on this machine.
        /// </summary>
        private static string[] DataSourceNames()
        {
            // Collects value names under ODBC Data Sources in the current user's hive and then the
            // machine's. The case-insensitive set sorts them and keeps one copy of a name found in
            // both; a hive that fails to open is skipped while the other is still read.
            var names = new System.Collections.Generic.SortedSet<string>(StringComparer.OrdinalIgnoreCase);
            foreach (var root in new[] { Microsoft.Win32.Registry.CurrentUser, Microsoft.Win32.Registry.LocalMachine })
            {
                try
                {
                    using (var key = root.OpenSubKey(@"Software\ODBC\ODBC.INI\ODBC Data Sources"))
                    {
                        if (key != null)
                            foreach (var name in key.GetValueNames())
                                names.Add(name);
                    }
                }
                catch (Exception)
                {
                    // No registry access: the name is typed in.
                }
            }
            return names.ToArray();
        }

        protected override void ReadConnectionString(string connString)
        {
            base.ReadConnectionString(connString);
            // true selects ODBC parsing rules, so braced values such as Driver={...} are read the
            // ODBC way.
            var builder = new DbConnectionStringBuilder(true);
            try
            {
                builder.ConnectionString = connString;
            }
            catch (ArgumentException)
            {
                return;
            }
            // Without a Dsn key, the whole string is taken as a driver connection string and
            // copied into the last field. Uid, Pwd and Database found by the base parse also stay
            // in their own fields.
            if (!builder.ContainsKey("Dsn"))
                Fields.Last().Value = connString;
        }

        protected override string BuildConnectionString(bool forListing)
        {
            var driver = Fields.Last().Value;
            // The driver text, with lines joined by semicolons, is the starting point. Keyed
            // fields with text are set on top of it and win over the same keys there; forListing
            // is ignored.
            var builder = new OdbcConnectionStringBuilder(driver.Length > 0 ? driver.Replace("\r\n", ";").Replace("\n", ";") : string.Empty);
            foreach (var field in Fields.Where(f => f.Key != null && f.Value.Length > 0))
                builder[field.Key] = field.Value;
            return builder.ConnectionString;
        }

        public override bool ValidateConnection()
        {
            // One of the two must be filled before the base checks run.
            if (this["Dsn"].Value.Length == 0 && Fields.Last().Value.Length == 0)
            {
                ShowErroDialog("Choose a data source name or enter a driver connection string.");
                return false;
            }
            return base.ValidateConnection();
        }
    }
}
