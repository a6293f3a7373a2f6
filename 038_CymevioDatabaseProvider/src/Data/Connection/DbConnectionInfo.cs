using Cymevio.Database.Objects.Connection;
using Cymevio.Database.Provider.Util;

namespace Cymevio.Database.Provider.Data.Connection
{
    /// <summary>
    /// The values of a connection as the older connection panels fill them; each engine's
    /// subclass writes them as its connection string (ToConnectionString) and reads them back.
    /// </summary>
    public class DbConnectionInfo
    {
        public string Host { get; set; } = string.Empty;
        public string Port { get; set; } = string.Empty;
        public string DatabaseName { get; set; } = string.Empty;
        public string DatabaseFile { get; set; } = string.Empty;
        public string DatabaseFolder { get; set; } = string.Empty;
        public string Username { get; set; } = string.Empty;
        public string Password { get; set; } = string.Empty;
        public string CharacterSet { get; set; } = string.Empty;
        public string ConnectionString { get; set; } = string.Empty;
        public bool UseSSH { get; set; }
        public string SshConnectionString { get; set; } = string.Empty;

        /// <summary>
        /// Writes ConnectionString from the values (server, port, database, user, password).
        /// </summary>
        public virtual void ToConnectionString()
        {
            ConnectionString = "Server=" + Host + ";" + (Port.Length > 0 ? "Port=" + Port + ";" : string.Empty)
                + "Database=" + DatabaseName + ";User Id=" + Username + ";Password=" + Password + ";";
        }

        /// <summary>
        /// The connection string object these values came from, when they were converted from one.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore]
        [System.ComponentModel.Browsable(false)]
        public DbConnectionString ConnectionStringObject { get; set; }

        /// <summary>
        /// The values of a connection string object; the object itself is kept in
        /// ConnectionStringObject.
        /// </summary>
        public static implicit operator DbConnectionInfo(DbConnectionString cs)
        {
            if (cs == null)
                return null;
            return new DbConnectionInfo
            {
                Host = cs.Host.Length > 0 ? cs.Host : cs.GetHost(),
                Port = cs.Port,
                DatabaseName = cs.Database,
                DatabaseFile = cs.Source,
                DatabaseFolder = cs.DatabaseFolder,
                Username = cs.Username,
                Password = cs.Password,
                CharacterSet = cs.CharacterSet,
                ConnectionString = cs.ToString(),
                UseSSH = cs.UseSSH,
                SshConnectionString = cs.SshConnectionString,
                ConnectionStringObject = cs
            };
        }

        /// <summary>
        /// A connection string object with these values (the object they came from, if any).
        /// </summary>
        public DbConnectionString ToConnectionStringObject()
        {
            if (ConnectionStringObject != null)
                return ConnectionStringObject;
            var cs = new DbConnectionString
            {
                Host = Host,
                Port = Port,
                Database = DatabaseName,
                Source = DatabaseFile,
                DatabaseFolder = DatabaseFolder,
                Username = Username,
                Password = Password,
                CharacterSet = CharacterSet,
                UseSSH = UseSSH,
                SshConnectionString = SshConnectionString
            };
            try
            {
                cs.ConnectionString = ConnectionString;
            }
            catch (System.ArgumentException)
            {
                // Not in key=value form: the values above still describe the connection.
            }
            return cs;
        }

        public virtual void FromConnectionString(string conStr)
        {
            ConnectionString = conStr;
            var items = SqlUtil.SplitToTokens(conStr);
            Host = SqlUtil.GetValue("Server", items);
            Port = SqlUtil.GetValue("Port", items);
            DatabaseName = SqlUtil.GetValue("Database", items);
            Username = SqlUtil.GetValue("User Id", items);
            Password = SqlUtil.GetValue("Password", items);
        }
    }
}
