/*
 * Database object for the Mongo provider that adds settable MongoDatabaseSettings; its constructor
 * passes the name to the base before the provider.
 */
using MongoDB.Bson;
using MongoDB.Driver;

using Cymevio.Database.Provider;
using Cymevio.Database.Provider.Mongo.Data;


namespace Cymevio.Database.Objects
{
	public class MongoDBase : DBase
	{
		public MongoDBase(DatabaseProvider provider, string dbName) : base(dbName, provider) 
		{ 
		}

		public MongoDatabaseSettings Settings { get; set; }

	}
}
