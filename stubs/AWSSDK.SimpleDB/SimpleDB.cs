// Stand-in for AWSSDK.SimpleDB, built on the real AWSSDK.Core: the client, config and models 052 uses (requests and responses on the Core bases); AWS can't be reached here, so each call fails as an unreachable endpoint does.
using System.Collections.Generic;
using System.Net;
using Amazon.Runtime;
using Amazon.SimpleDB.Model;

namespace Amazon.SimpleDB
{
    public class AmazonSimpleDBConfig
    {
        public RegionEndpoint RegionEndpoint { get; set; }
    }

    public interface IAmazonSimpleDB
    {
        ListDomainsResponse ListDomains(ListDomainsRequest request);
        SelectResponse Select(SelectRequest request);
    }

    public class AmazonSimpleDBClient : IAmazonSimpleDB
    {
        readonly AmazonSimpleDBConfig config;

        public AmazonSimpleDBClient(string awsAccessKeyId, string awsSecretAccessKey, AmazonSimpleDBConfig clientConfig)
        {
            config = clientConfig;
        }

        /// <summary>
        /// Both calls throw the connect-failure exception from Unreachable without sending
        /// anything. The SDK client would instead sign the request with the keys given to the
        /// constructor and send it to SimpleDB. The stub keeps neither key.
        /// </summary>
        public ListDomainsResponse ListDomains(ListDomainsRequest request) => throw Unreachable();

        public SelectResponse Select(SelectRequest request) => throw Unreachable();

        AmazonServiceException Unreachable()
        {
            return new AmazonServiceException($"Unable to connect to https://sdb.{config.RegionEndpoint?.SystemName}.amazonaws.com", new WebException("Unable to connect to the remote server", WebExceptionStatus.ConnectFailure));
        }
    }
}

namespace Amazon.SimpleDB.Model
{
    public class ListDomainsRequest : AmazonWebServiceRequest
    {
    }

    public class ListDomainsResponse : AmazonWebServiceResponse
    {
        public List<string> DomainNames { get; set; } = new List<string>();
    }

    public class SelectRequest : AmazonWebServiceRequest
    {
        public string SelectExpression { get; set; }
        public string NextToken { get; set; }
    }

    public class SelectResponse : AmazonWebServiceResponse
    {
        public List<Item> Items { get; set; } = new List<Item>();
        public string NextToken { get; set; }
    }

    public class Item
    {
        public string Name { get; set; }
        public List<Attribute> Attributes { get; set; } = new List<Attribute>();
    }

    public class Attribute
    {
        public string Name { get; set; }
        public string Value { get; set; }
    }
}
