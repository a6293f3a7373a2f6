/*
 * Sends one GraphQL query over HTTP with a Newtonsoft serializer and blocks until the response's
 * data comes back as a JObject.
 */
using GraphQL;
using GraphQL.Client.Abstractions.Websocket;
using GraphQL.Client.Serializer.Newtonsoft;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Threading.Tasks;

namespace Cymevio.Database.Client.GraphQL
{
    public class GraphQLDataClient
    {
        public JObject GetData(string url, string query)
        {
            // The query text is parsed as JSON into a GraphQLRequest, so it must be a serialized
            // request object rather than bare GraphQL text.
            GraphQLRequest grapQLReg = JsonConvert.DeserializeObject<GraphQLRequest>(query);

            IGraphQLWebsocketJsonSerializer serializer = new NewtonsoftJsonSerializer();
            global::GraphQL.Client.Http.GraphQLHttpClient graphQLClient = new global::GraphQL.Client.Http.GraphQLHttpClient(url, serializer);
            // Only the response's Data is returned, and any failure surfaces wrapped in an
            // AggregateException through Result.
            var data = Task.Run(async () => await graphQLClient.SendQueryAsync<JObject>(grapQLReg)).Result.Data;
            return data;
        }
    }
}
