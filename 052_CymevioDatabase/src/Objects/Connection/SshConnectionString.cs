using System;
using System.Data.Common;

namespace Cymevio.Database.Objects.Connection
{
    /// <summary>
    /// The SSH tunnel of a connection, kept apart from the database's connection string:
    /// Host=ssh server;Port=22;Username=...;Password=...;KeyFile=...;PassPhrase=...;
    /// LocalPort=port opened here;RemotePort=the database's port as the SSH server sees it.
    /// </summary>
    public class SshConnectionString : DbConnectionStringBuilder
    {
        public SshConnectionString()
        {
        }

        public SshConnectionString(string connectionString)
        {
            ConnectionString = connectionString ?? string.Empty;
        }

        private string Get(string key, string dflt = "")
        {
            return TryGetValue(key, out var value) && value != null && value.ToString().Length > 0 ? value.ToString() : dflt;
        }

        private void Set(string key, string value)
        {
            if (string.IsNullOrEmpty(value))
                Remove(key);
            else
                this[key] = value;
        }

        public string Host { get => Get("Host"); set => Set("Host", value); }

        public int Port
        {
            get => int.TryParse(Get("Port", "22"), out var p) ? p : 22;
            set => Set("Port", value.ToString());
        }

        public string Username { get => Get("Username"); set => Set("Username", value); }

        public string Password { get => Get("Password"); set => Set("Password", value); }

        public string KeyFile { get => Get("KeyFile"); set => Set("KeyFile", value); }

        public string PassPhrase { get => Get("PassPhrase"); set => Set("PassPhrase", value); }

        public int LocalPort
        {
            get => int.TryParse(Get("LocalPort"), out var p) ? p : 0;
            set => Set("LocalPort", value > 0 ? value.ToString() : null);
        }

        public int RemotePort
        {
            get => int.TryParse(Get("RemotePort"), out var p) ? p : 0;
            set => Set("RemotePort", value > 0 ? value.ToString() : null);
        }

        /// <summary>
        /// The host the database runs on, as the SSH server sees it; empty means the SSH server
        /// itself (localhost there).
        /// </summary>
        public string RemoteHost { get => Get("RemoteHost"); set => Set("RemoteHost", value); }

        public bool UseKeyFile => KeyFile.Length > 0;
    }
}
