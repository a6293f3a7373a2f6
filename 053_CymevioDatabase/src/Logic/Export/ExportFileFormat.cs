/*
 * Export file formats valued 0 to 6, then ORCL_SQL_FILE at 7 and PSQL_SQL_FILE at 8; every other
 * name is an alias of one of the first six.
 */
namespace Cymevio.Database.Logic.Export
{
    public enum ExportFileFormat { MSAccess, SQLite, SQL, JQL, JSON, XML, None,
        // Names the callers use (043, 055, 054 ScriptExportDialog).
        ORCL_SQL_FILE, PSQL_SQL_FILE, MsAccess = MSAccess, SqlLite = SQLite, Sql = SQL, Jql = JQL, Json = JSON, Xml = XML,
        SQL_FILE = SQL, EDB_FILE = JQL, JSON_FILE = JSON, XML_FILE = XML };
}
