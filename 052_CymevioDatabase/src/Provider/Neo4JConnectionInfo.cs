/*
 * Holds Neo4j connection settings for Neo4JProvider. The constructor fills default Url, Username,
 * Password and Database values, which InternConnect reads after calling Init. ToString returns the
 * base connection string.
 */
using Cymevio.Database.Objects.Connection;
using System.Data.Common;

namespace Cymevio.Database.Provider
{
	public class Neo4JConnectionInfo : DbConnectionString
	{
		public Neo4JConnectionInfo() : base()
		{
			Url = "bolt://127.0.0.1:7687";
			Password = "<password>";
			Username = "neo4j";
			Database = "neo4j";
		}


		public override DbConnectionStringBuilder ConnectionStringBuilder()
		{
			return (DbConnectionStringBuilder)this;
		}

		public string Url { get; set; }

		public override string ToString()
		{
			return base.ConnectionString;
		}

		public override void Init(string conStr)
		{
			//Not supported yet
		}
	}
}
