// Stand-in for the AWSSDK.SimpleNotificationService package, which is served only for AWSSDK.Core 3
// and does not load beside the AWSSDK.Core 4 that DynamoDB and SQS need. It holds only what the
// config program calls: the client and PublishAsync, sending a real SigV4-signed SNS Publish
// request (signed with AWSSDK.Core's AWS4Signer) to the endpoint that AWS_ENDPOINT_URL names, else
// to the region's SNS endpoint.
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;
using Amazon.Runtime;
using Amazon.Runtime.Internal.Auth;
using Amazon.SimpleNotificationService.Model;
using Amazon.Util;

namespace Amazon.SimpleNotificationService
{
    public class AmazonSimpleNotificationServiceClient : IDisposable
    {
        readonly ImmutableCredentials credentials;
        readonly RegionEndpoint region;
        readonly HttpClient http = new HttpClient();

        public AmazonSimpleNotificationServiceClient(string awsAccessKeyId, string awsSecretAccessKey, RegionEndpoint region)
        {
            credentials = new ImmutableCredentials(awsAccessKeyId, awsSecretAccessKey, null);
            this.region = region;
        }

        public async Task<PublishResponse> PublishAsync(string topicArn, string message)
        {
            string endpoint = Environment.GetEnvironmentVariable("AWS_ENDPOINT_URL");
            Uri uri = new Uri(String.IsNullOrEmpty(endpoint) ? "https://sns." + region.SystemName + ".amazonaws.com/" : endpoint);
            string body = "Action=Publish&Version=2010-03-31&TopicArn=" + Uri.EscapeDataString(topicArn)
                          + "&Message=" + Uri.EscapeDataString(message);
            string bodyHash = AWSSDKUtils.ToHex(AWS4Signer.ComputeHash(body), true);

            var headers = new Dictionary<string, string>
            {
                { "content-type", "application/x-www-form-urlencoded; charset=utf-8" },
                { "x-amz-content-sha256", bodyHash }
            };
            DateTime signedAt = AWS4Signer.InitializeHeaders(headers, uri, DateTime.UtcNow);
            var sortedHeaders = new SortedDictionary<string, string>(headers, StringComparer.OrdinalIgnoreCase);
            var canonicalHeaders = new StringBuilder();
            foreach (var header in sortedHeaders)
            {
                canonicalHeaders.Append(header.Key.ToLowerInvariant()).Append(':').Append(header.Value.Trim()).Append('\n');
            }
            string signedHeaders = String.Join(";", sortedHeaders.Keys).ToLowerInvariant();
            string canonicalRequest = "POST\n" + uri.AbsolutePath + "\n\n" + canonicalHeaders + "\n" + signedHeaders + "\n" + bodyHash;
            AWS4SigningResult signature = AWS4Signer.ComputeSignature(credentials, region.SystemName, signedAt, "sns", signedHeaders, canonicalRequest);

            using (var request = new HttpRequestMessage(HttpMethod.Post, uri))
            {
                request.Content = new StringContent(body, Encoding.UTF8, "application/x-www-form-urlencoded");
                request.Headers.TryAddWithoutValidation("X-Amz-Date", headers["X-Amz-Date"]);
                request.Headers.TryAddWithoutValidation("x-amz-content-sha256", bodyHash);
                request.Headers.TryAddWithoutValidation("Authorization", signature.ForAuthorizationHeader);
                using (HttpResponseMessage response = await http.SendAsync(request).ConfigureAwait(false))
                {
                    // A 4xx or 5xx reply still returns a response carrying that status code here,
                    // whereas the SDK's client throws an AmazonSimpleNotificationServiceException
                    // for error replies.
                    return new PublishResponse { HttpStatusCode = response.StatusCode };
                }
            }
        }

        public void Dispose()
        {
            http.Dispose();
        }
    }
}

namespace Amazon.SimpleNotificationService.Model
{
    public class PublishResponse
    {
        /// <summary>
        /// The only member of the response in this stub; the SDK's PublishResponse also carries the
        /// MessageId.
        /// </summary>
        public System.Net.HttpStatusCode HttpStatusCode { get; set; }
    }
}
