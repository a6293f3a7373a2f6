/*
 * Maps a database provider to the SQL parser subclass for its dialect. Each known provider type
 * gets its own subclass, and a null provider or any unlisted type falls back to the generic
 * SqlParser.
 */
using Cymevio.Database.Provider;

namespace Cymevio.Scripting.Engine.Sql
{
    public class ParserFactory
    {
        public static SqlParser GetSqlParser(DatabaseProvider provider)
        {
            // A null provider is allowed and gets the generic parser.
            if (provider == null)
                return new SqlParser();
            switch (provider.ProviderType)
            {
                case ProviderType.MySQL:
                    return new MySqlParser();
                case ProviderType.PostgreSQL:
                    return new PostgreParser();
                case ProviderType.Oracle:
                    return new OracleParser();
                case ProviderType.FireBird:
                    return new FireBirdParser();
                case ProviderType.SQLServer:
                    return new SQLServerParser();
                case ProviderType.Informix:
                    return new InformixParser();
                case ProviderType.OleDb:
                    return new OleDbParser();
                case ProviderType.Odbc:
                    return new OdbcParser();
                case ProviderType.SQLite:
                    return new SQLiteParser();
                // Provider types without a case here, MongoDB among them, are parsed with the
                // generic rules.
                default:
                    return new SqlParser();
            }
        }
    }

}
