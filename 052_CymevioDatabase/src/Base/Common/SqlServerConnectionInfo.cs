/*
 * Converts between a SQL Server connection string and the dialog's fields. Init parses the string
 * into host, port, database, credentials and the Azure server name. ToString writes the fields
 * back through the same builder, so keys the fields do not cover keep their parsed values.
 */
using System.Data.SqlClient;
using Cymevio.Database.Objects.Connection;

namespace Cymevio.Database.Base.Common
{
    /// <summary>
    /// A SQL Server or Azure SQL connection as its dialog edits it, written through the client's
    /// SqlConnectionStringBuilder (ConnStrBuilder, also edited in the settings dialog).
    /// </summary>
    public class SqlServerConnectionInfo : DbConnectionString
    {
        /// <summary>
        /// Init replaces this builder, so a reference taken earlier goes stale.
        /// </summary>
        public SqlConnectionStringBuilder ConnStrBuilder = new SqlConnectionStringBuilder();

        public bool UseIp { get; set; }
        public string Ip { get; set; } = string.Empty;
        public bool UseAzure { get; set; }
        public string AzureServerName { get; set; } = string.Empty;
        public bool IsWindowsAuthentication { get; set; } = true;
        public bool IsUserAuthentication { get; set; }

        public override System.Data.Common.DbConnectionStringBuilder ConnectionStringBuilder()
        {
            return ConnStrBuilder;
        }

        public override void Init(string conStr)
        {
            ConnStrBuilder = new SqlConnectionStringBuilder(conStr);
            var source = ConnStrBuilder.DataSource;
            if (source.StartsWith("tcp:") && source.Contains(".database.windows.net"))
            {
                UseAzure = true;
                // For "tcp:srv.database.windows.net,1433" this gives AzureServerName "srv". Host
                // still receives the whole text before the comma.
                AzureServerName = source.Substring(4, source.IndexOf(".database.windows.net") - 4);
            }
            // Without a comma, or with one at the start, the whole source becomes Host and Port is
            // empty.
            int comma = source.IndexOf(',');
            Host = comma > 0 ? source.Substring(0, comma) : source;
            Port = comma > 0 ? source.Substring(comma + 1) : string.Empty;
            Database = ConnStrBuilder.InitialCatalog;
            IsWindowsAuthentication = ConnStrBuilder.IntegratedSecurity;
            // The two authentication flags are always set as opposites here.
            IsUserAuthentication = !ConnStrBuilder.IntegratedSecurity;
            Username = ConnStrBuilder.UserID;
            Password = ConnStrBuilder.Password;
        }

        public override string ToString()
        {
            // Azure takes priority over the IP, and the IP over Host.
            var server = UseAzure ? "tcp:" + AzureServerName + ".database.windows.net" : (UseIp ? Ip : Host);
            ConnStrBuilder.DataSource = Port.Length > 0 ? server + "," + Port : server;
            ConnStrBuilder.InitialCatalog = Database;
            // Azure always uses a SQL login, whatever the Windows flag says.
            ConnStrBuilder.IntegratedSecurity = IsWindowsAuthentication && !UseAzure;
            // With integrated security, the parsed user and password stay in the builder.
            if (!ConnStrBuilder.IntegratedSecurity)
            {
                ConnStrBuilder.UserID = Username;
                ConnStrBuilder.Password = Password;
            }
            ConnectionString = ConnStrBuilder.ConnectionString;
            return ConnectionString;
        }
    }
}
