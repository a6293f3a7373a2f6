using Cymevio.Database.Provider;
using System;
using System.Collections.Generic;

namespace Cymevio.Database.Logic.Host
{
	public class SQLiteInfoManager
	{
		public Dictionary<string, string> HostInfo = new Dictionary<string, string>();

		public void GetHostInfo(DatabaseProvider provider)
		{
			try
			{
				provider.ForceOpenConnection();

				AddDataRow(provider, "Version", "SELECT sqlite_version()", "SQLite version.");
				AddDataRow(provider, "TextEncoding", "PRAGMA encoding", "The text encoding used by the main database.");
				AddDataRow(provider, "MaxPageCount", "PRAGMA max_page_count", "Maximum number of pages in the database.");
				AddDataRow(provider, "PageSize", "PRAGMA page_size", "Page size of the database.");
				AddDataRow(provider, "JournalSizeLimit", "PRAGMA journal_size_limit", "Journal size limit.");
				AddDataRow(provider, "CacheSize", "PRAGMA cache_size", "Maximum number of database disk pages that SQLite will hold in memory at once per open database file.");
			}
			catch (Exception)
			{
			}
			finally
			{
				provider.ForceCloseConnection();
			}
		}

		void AddDataRow(DatabaseProvider provider, string pro, string sqlCmd, string desc)
		{
			// A null scalar makes ToString throw, and so does a repeated key in Add. The caller's
			// catch absorbs both, so a second GetHostInfo call adds nothing.
			object scaler = provider.ExecuteScaler(sqlCmd);
			HostInfo.Add(pro, scaler.ToString());
		}
	}
}
