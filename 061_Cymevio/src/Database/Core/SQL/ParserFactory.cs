/*
 * Chooses a SQL parser from the provider's type. PostgreSQL and NPgsql share one parser, and any
 * type not listed falls back to the base SqlParser.
 */
using Cymevio.Database.Provider;

namespace Cymevio.Database.Core.SQL
{
	public class ParserFactory
	{
		public static SqlParser GetSqlParser(DatabaseProvider provider)
		{
			switch (provider.ProviderType)
			{
				case ProviderType.MSMySql:
					return new MySqlParser();
				case ProviderType.PostgreSQL:
				case ProviderType.NPgsql:
					return new PostgreParser();
				case ProviderType.OracleClient:
					return new OracleParser();
				case ProviderType.FireBirdSql:
					return new FireBirdParser();
				case ProviderType.SqlClient:
					return new SQLServerParser();
				case ProviderType.IbmDB2:
					return new DB2Parser();

				case ProviderType.Informix:
					return new InformixParser();
				case ProviderType.OleDB:
					return new OleDbParser();
				case ProviderType.Odbc:
					return new OdbcParser();
				case ProviderType.System_Sqlite:
					return new SQLiteParser();
				case ProviderType.VectorWise:
					return  new IngresParser();
				default:
					return new SqlParser();
			}
		}
	}
}
