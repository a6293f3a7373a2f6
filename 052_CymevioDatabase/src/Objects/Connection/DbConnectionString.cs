using System;
using System.ComponentModel;
using System.Data.Common;
using Cymevio.Database.Provider.Util;

namespace Cymevio.Database.Objects.Connection
{
    /// <summary>
    /// A connection string as the connection dialogs edit it: the keys of the string (this
    /// builder, or the client's own builder returned by ConnectionStringBuilder) and the values
    /// the dialogs show apart (host, port, user, database, file) and the tunnel settings, which
    /// are not part of the string.
    /// </summary>
    public class DbConnectionString : DbConnectionStringBuilder
    {
        [Browsable(false)] public string Host { get; set; } = string.Empty;
        [Browsable(false)] public string Port { get; set; } = string.Empty;
        [Browsable(false)] public string Database { get; set; } = string.Empty;
        [Browsable(false)] public string Username { get; set; } = string.Empty;
        [Browsable(false)] public string Password { get; set; } = string.Empty;
        [Browsable(false)] public string Source { get; set; } = string.Empty;
        [Browsable(false)] public string CharacterSet { get; set; } = string.Empty;
        [Browsable(false)] public string DatabaseFolder { get; set; } = string.Empty;
        [Browsable(false)] public string ProjectPath { get; set; } = string.Empty;
        [Browsable(false)] public bool Authentication { get; set; }
        [Browsable(false)] public bool UseRelativePath { get; set; }
        [Browsable(false)] public bool UseSSH { get; set; }
        [Browsable(false)] public string SshConnectionString { get; set; } = string.Empty;
        [Browsable(false)] public bool UseDbBridge { get; set; }
        [Browsable(false)] public string DbBridgeUrl { get; set; } = string.Empty;

        [Browsable(false)]
        public string DatabaseName
        {
            get => Database;
            set => Database = value;
        }

        private string rawConnectionString;

        /// <summary>
        /// The connection string: the key list, or the string as given when it is not one.
        /// </summary>
        public override string ToString()
        {
            return rawConnectionString ?? ConnectionString;
        }

        public virtual DbConnectionStringBuilder ConnectionStringBuilder()
        {
            return this;
        }

        /// <summary>
        /// Takes the keys of the string and the values shown apart, under their usual key names.
        /// </summary>
        public void BaseInit(string connectionString)
        {
            connectionString = connectionString ?? string.Empty;
            try
            {
                ConnectionString = connectionString;
                rawConnectionString = null;
            }
            catch (ArgumentException)
            {
                // Not a key list (a URI, host:port,options): kept as it is.
                Clear();
                rawConnectionString = connectionString;
                return;
            }
            var items = SqlUtil.SplitToTokens(connectionString);
            Host = First(items, "Host", "Server", "Data Source", "Address", "Url");
            Port = First(items, "Port");
            Database = First(items, "Database", "Initial Catalog");
            Username = First(items, "User Id", "UserId", "User", "Username", "UID", "User Name");
            Password = First(items, "Password", "PWD");
            Source = First(items, "Source", "Data Source", "File", "DataFile");
            CharacterSet = First(items, "CharSet", "Character Set", "Encoding");
            Authentication = Username.Length > 0;
        }

        private static string First(string[] items, params string[] keys)
        {
            foreach (var key in keys)
            {
                var value = SqlUtil.GetValue(key, items);
                if (value.Length > 0)
                    return value;
            }
            return string.Empty;
        }

        public virtual void Init(string conStr)
        {
            BaseInit(conStr);
        }

        /// <summary>
        /// The host the string names: Host, else the server or data source key.
        /// </summary>
        public string GetHost()
        {
            if (Host.Length > 0)
                return Host;
            var items = SqlUtil.SplitToTokens(ConnectionStringBuilder().ConnectionString);
            return First(items, "Server", "Data Source", "Host", "Address");
        }
    }
}
