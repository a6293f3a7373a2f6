/*
 * Schema object with no members of its own; its constructor hands schema, name and provider
 * straight to DbSchemaObject.
 */
using MongoDB.Bson;
using MongoDB.Driver;
using Cymevio.Database.Engine;
using Newtonsoft.Json;
using System;
using Cymevio.Database.Objects;
using Cymevio.Database.Provider;
using Cymevio.Database.Provider.Mongo;
namespace Cymevio.Database.Objects
{
	[Serializable]

	public class DbEvent : DbSchemaObject
	{
		public DbEvent(string schema, string name, DatabaseProvider provider) : base(schema, name, provider) 
		{ 
		}
	}
}
