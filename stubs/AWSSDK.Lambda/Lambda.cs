// Stand-in for AWSSDK.Lambda, built on the real AWSSDK.Core: the client and invoke models 062 AwsExtension uses; AWS can't be reached here, so Invoke fails as an unreachable endpoint does.
using System;
using System.IO;
using System.Net;
using System.Threading.Tasks;
using Amazon.Lambda.Model;
using Amazon.Runtime;

namespace Amazon.Lambda
{
    public class AmazonLambdaClient : IDisposable
    {
        readonly RegionEndpoint region;

        public AmazonLambdaClient(string awsAccessKeyId, string awsSecretAccessKey, RegionEndpoint region)
        {
            this.region = region;
        }

        public Task<InvokeResponse> InvokeAsync(InvokeRequest request)
        {
            var error = new AmazonServiceException($"Unable to connect to https://lambda.{region.SystemName}.amazonaws.com", new WebException("Unable to connect to the remote server", WebExceptionStatus.ConnectFailure));
            return Task.FromException<InvokeResponse>(error);
        }

        public void Dispose()
        {
        }
    }
}

namespace Amazon.Lambda.Model
{
    public class InvokeRequest : AmazonWebServiceRequest
    {
        public string FunctionName { get; set; }
        public string Payload { get; set; }
    }

    public class InvokeResponse : AmazonWebServiceResponse
    {
        public MemoryStream Payload { get; set; }
    }
}
