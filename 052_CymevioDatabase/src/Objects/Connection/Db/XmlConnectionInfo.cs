/*
 * Parses and rebuilds the key list of a file or URL data source: Init reads the keys into
 * properties, and ToString writes them back in the same format.
 */
using Cymevio.Database.Provider.Util;

namespace Cymevio.Database.Objects.Connection.Db
{
    /// <summary>
    /// The connection string of a file or URL data source (XML, JSON, CSV, REST):
    /// Source=...;SchemaSource=...;WriteSchema=...;WriteSchemaToSeparateFile=...
    /// </summary>
    public class XmlConnectionInfo : DbConnectionString
    {
        public XmlConnectionInfo()
        {
        }

        public XmlConnectionInfo(string connectionString)
        {
            Init(connectionString);
        }

        public string SchemaSource { get; set; } = string.Empty;

        public bool WriteSchema { get; set; } = true;

        public bool WriteSchemaToSeparateFile { get; set; }

        public override void Init(string conStr)
        {
            var items = SqlUtil.SplitToTokens(conStr);
            Source = SqlUtil.GetValue("Source", items);
            // Data Source is read only when Source is empty.
            if (Source.Length == 0)
                Source = SqlUtil.GetValue("Data Source", items);
            SchemaSource = SqlUtil.GetValue("SchemaSource", items);
            // Only the exact text False turns writing off; false in lower case leaves it on.
            WriteSchema = SqlUtil.GetValue("WriteSchema", items) != "False";
            // Only the exact text True turns this on. ToString writes True or False, so a round
            // trip keeps both flags.
            WriteSchemaToSeparateFile = SqlUtil.GetValue("WriteSchemaToSeparateFile", items) == "True";
            Username = SqlUtil.GetValue("Username", items);
            Password = SqlUtil.GetValue("Password", items);
        }

        public override string ToString()
        {
            ConnectionString = "Source=" + Source + ";" + (SchemaSource.Length > 0 ? "SchemaSource=" + SchemaSource + ";" : string.Empty)
                + "WriteSchema=" + WriteSchema + ";WriteSchemaToSeparateFile=" + WriteSchemaToSeparateFile + ";"
                + (Username.Length > 0 ? "Username=" + Username + ";Password=" + Password + ";" : string.Empty);
            return ConnectionString;
        }
    }
}
