using Cymevio.Database.Client.GraphQL;

// ReSharper disable once CheckNamespace
namespace Cymevio.Database.Engine
{
	// ReSharper disable once InconsistentNaming
	internal class GraphQLClient : RestClient
	{
		/// <summary>
		/// Holds a GraphQL data client created with the instance; nothing here uses it yet.
		/// </summary>
		private readonly GraphQLDataClient _GraphQLClient = new GraphQLDataClient();
	}
}
