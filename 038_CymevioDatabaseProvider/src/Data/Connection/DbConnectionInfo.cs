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
