/*
 * Collects server status and settings as key/value tables. The constructor keeps the provider only
 * if it is a MongoProvider. GetHostInfo then replaces the empty Status and Settings tables with
 * transformed query results.
 */
using Cymevio.Common.Util;
using Cymevio.Database.Provider;
using System.Collections.Generic;
using System.Data;

namespace Cymevio.Database.Logic.Host
{
	public class MongoDBInfoManager : HostInfoManager
	{
		public Dictionary<string, string> HostInfo = new Dictionary<string, string>();
		readonly MongoProvider mongoProvider;
		DataTable settings = new DataTable();
		DataTable status = new DataTable();
		public MongoDBInfoManager(DatabaseProvider provider)
		{
			// The as cast stores null for any other provider type, and GetHostInfo then fails at
			// its first provider call.
			mongoProvider = provider as MongoProvider;
		}

		public DataTable Status
		{
			get { return status; }
		}

		public DataTable Settings
		{
			get { return settings; }
		}


		public void GetHostInfo()
		{
			// A second call throws here, because Host is already a key.
			HostInfo.Add("Host", "");
			HostInfo.Add("Version", "");
			DataTable status = mongoProvider.ExecuteResult("{serverStatus:1}");
			DataTable settings = mongoProvider.GetServerSettings();
			this.status = DataTableUtil.TransformTableToKeyValueTable(status);
			this.settings = DataTableUtil.TransformTableToKeyValueTable(settings);
		}
	}
}
