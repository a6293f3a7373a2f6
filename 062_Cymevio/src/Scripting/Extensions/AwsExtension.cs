/*
 * Invokes an AWS Lambda function from scripts and returns its response payload as a string.
 * AwsExtension exposes one Lambda instance through an Extension-marked property. Both Execute
 * overloads turn their input into a JSON string and block on the private ExecuteAsync, which picks
 * the region, calls InvokeAsync and reads the payload.
 */
using System;
using Amazon.Lambda.Model;
using Amazon;
using System.IO;
using System.Threading.Tasks;
using Newtonsoft.Json.Linq;
using System.Data;

namespace Cymevio.Scripting.Extensions
{
    [ExtensionInfo("Amazon", "Amazon AWS")]
    public class AwsExtension : BaseExtension
    {
        [Extension]
        public Lambda Lambda { get => _maps; set { _maps = value; } }
        private Lambda _maps = new Lambda();
    }

    public class Lambda
    {
        public string Execute(string accessKeyId, string secretAccessKey, string regionName, string functionName, string jsonInput)
        {
            // Validate JSON
            var jObj = JObject.Parse(jsonInput);

            // Input that is not a JSON object makes JObject.Parse above throw before any call is
            // made. Task.Run lets Result block without the async continuations needing the
            // caller's context.
            var task = Task.Run(async () => await ExecuteAsync(accessKeyId, secretAccessKey, regionName, functionName, jsonInput));

            return task.Result.ToString();
        }

        public string Execute(string accessKeyId, string secretAccessKey, string regionName, string functionName, DataTable dt)
        {
            // The table becomes the payload through DataTableExtension.ToJson, and no JSON parse
            // check runs on this path.
            string jsonInput = DataTableExtension.ToJson(dt);

            var task = Task.Run(async () => await ExecuteAsync(accessKeyId, secretAccessKey, regionName, functionName, jsonInput));

            return task.Result.ToString();
        }

        private async Task<string> ExecuteAsync(string awsAccessKeyId, string awsSecretAccessKey, string regionName, string FunctionName, string jsonInput)
        {

            try
            {
                // Falls back to EUCentral1 when no region's SystemName matches case-insensitively.
                // "US-EAST-1" picks us-east-1, but a misspelt name silently uses the fallback.
                var region = RegionEndpoint.EUCentral1;
                foreach (var r in RegionEndpoint.EnumerableAllRegions)
                {
                    if (r.SystemName.Equals(regionName, StringComparison.OrdinalIgnoreCase))
                    {
                        region = r;
                        break;
                    }
                }

                var m_accessKey = awsAccessKeyId;
                var m_secretKey = awsSecretAccessKey;
                using (var client = new Amazon.Lambda.AmazonLambdaClient(m_accessKey, m_secretKey,region))
                {

                    var im = new InvokeRequest()
                    {
                        FunctionName = FunctionName,
                        Payload = jsonInput
                    };

                    var response = await client.InvokeAsync(im);
                    using (var sr = new StreamReader(response.Payload))
                    {
                        return await sr.ReadToEndAsync();
                    }
                }
            }
            catch (Exception ex)
            {
                // Failures come back as the exception message in place of the payload, so callers
                // get a string either way.
                return ex.Message;
            }
        }
    }

}
