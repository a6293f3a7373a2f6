using System;
using System.Collections.Generic;
using System.Data;
using Cymevio.Database.Provider;

namespace Cymevio.Database.Logic.Host
{
	/// <summary>
	/// Implementation of HostInfoManager for db2 database engine
	/// </summary>
	public class DB2InfoManager : HostInfoManager
	{
		private DatabaseProvider provider;
		/// <summary>
		/// Parameter setting
		/// </summary>
		public DataTable Settings;
		/// <summary>
		/// List of server processes
		/// </summary>
		public DataTable ProcessList;
		/// <summary>
		/// Generic host informations
		/// </summary>
		public Dictionary<string, string> HostInfo;


		/// <summary>
		/// Constructor
		/// </summary>
		public DB2InfoManager()
		{

		}

		/// <summary>
		/// Init data for host informations
		/// </summary>
		/// <param name="provider"></param>
		public void InitInfo(DatabaseProvider provider)
		{
			// The provider is kept so that GetProcessList can query again later, so InitInfo must
			// run before GetProcessList.
			this.provider = provider;
			// Each query has its own try block, so a failed settings read still lets the process
			// list load. On failure the field keeps its earlier value, which is null on the first
			// call.
			try
			{
				Settings = provider.ExecuteSelect(@"select NAME AS PNAME, NUM, TYPE,VALUE,DISPLAY_VALUE,ISDEFAULT,ISSES_MODIFIABLE,ISSYS_MODIFIABLE,ISMODIFIED,ISADJUSTED,  DESCRIPTION,UPDATE_COMMENT from v$parameter");
			}
			catch (Exception) { }

			try
			{
				ProcessList =provider.ExecuteSelect("select * from v$process");
			}
			catch (Exception) { }
		}

		/// <summary>
		/// Reloads ProcessList through the provider stored by InitInfo.
		/// </summary>
		public void GetProcessList()
		{
			try
			{
				ProcessList = provider.ExecuteSelect("select * from v$process");
			}
			catch (Exception) { }
		}

		/// <summary>
		/// Create generic host info from table
		/// </summary>
		/// <param name="data"></param>
		/// <returns></returns>
		public Dictionary<string, string> GetHostInfo(DataTable data)
		{
			Dictionary<string, string> info = new Dictionary<string, string>();
			// Rows must have "name" and "setting" columns. A repeated name makes Add throw, and
			// DBNull values become empty strings.
			foreach (DataRow row in data.Rows)
			{
				string property = row["name"].ToString();
				string value = row["setting"].ToString();
				info.Add(property, value);
			}
			return info;
		}

	}
}
