// Stand-in for GraphQL.Client: GraphQLHttpClient posts the request as JSON to the endpoint and reads {data, errors} back through the serializer.
using System;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;
using GraphQL.Client.Abstractions.Websocket;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace GraphQL
{
    public class GraphQLRequest
    {
        [JsonProperty("query")]
        public string Query { get; set; }

        [JsonProperty("operationName", NullValueHandling = NullValueHandling.Ignore)]
        public string OperationName { get; set; }

        [JsonProperty("variables", NullValueHandling = NullValueHandling.Ignore)]
        public JObject Variables { get; set; }
    }

    public class GraphQLResponse<T>
    {
        [JsonProperty("data")]
        public T Data { get; set; }

        [JsonProperty("errors")]
        public JArray Errors { get; set; }
    }
}

namespace GraphQL.Client.Abstractions.Websocket
{
    public interface IGraphQLWebsocketJsonSerializer
    {
        string SerializeToString(GraphQLRequest request);
        GraphQLResponse<T> DeserializeResponse<T>(string json);
    }
}

namespace GraphQL.Client.Serializer.Newtonsoft
{
    public class NewtonsoftJsonSerializer : IGraphQLWebsocketJsonSerializer
    {
        public string SerializeToString(GraphQLRequest request) => JsonConvert.SerializeObject(request);

        public GraphQLResponse<T> DeserializeResponse<T>(string json) => JsonConvert.DeserializeObject<GraphQLResponse<T>>(json);
    }
}

namespace GraphQL.Client.Http
{
    public class GraphQLHttpClient
    {
        readonly HttpClient http = new HttpClient();
        readonly Uri endPoint;
        readonly IGraphQLWebsocketJsonSerializer serializer;

        public GraphQLHttpClient(string endPoint, IGraphQLWebsocketJsonSerializer serializer)
        {
            this.endPoint = new Uri(endPoint);
            this.serializer = serializer;
        }

        public async Task<GraphQLResponse<T>> SendQueryAsync<T>(GraphQLRequest request)
        {
            var content = new StringContent(serializer.SerializeToString(request), Encoding.UTF8, "application/json");
            using (var response = await http.PostAsync(endPoint, content).ConfigureAwait(false))
            {
                var body = await response.Content.ReadAsStringAsync().ConfigureAwait(false);
                // Throws a plain HttpRequestException, unlike GraphQL.Client, which throws its own
                // GraphQLHttpRequestException carrying the status code and body.
                if (!response.IsSuccessStatusCode)
                    throw new HttpRequestException($"{(int)response.StatusCode} {response.ReasonPhrase}: {body}");
                return serializer.DeserializeResponse<T>(body);
            }
        }
    }
}
