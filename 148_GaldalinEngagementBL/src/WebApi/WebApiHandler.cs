/*
 * Sends a blocking JSON POST to a Web API and wraps the outcome in a WebApiResult. Both methods
 * build a fresh HttpClient and choose bearer or anonymous headers from the request's token. They
 * block on the post, let the request's TransformResult callback adjust the result, then trace it
 * and return it. The stream variant copies the body to a caller's stream instead of keeping it as
 * text.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using Galdalin.CommonLibrary.Tracing;

namespace Galdalin.Engagement.BL.WebApi
{
    public class WebApiHandler
    {
        public static WebApiResult PostWebApiRequest(WebApiRequest request)
        {
            using (var client = new HttpClient())
            {
                // This ServicePointManager setting is process-wide, so it forces TLS 1.2 for every
                // later connection in the process, not just this client.
                ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;
                client.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));
                // Null and empty tokens both fall through to the anonymous header.
                if (!string.IsNullOrEmpty(request.Token))
                {
                    client.DefaultRequestHeaders.Add("Authorization", "Bearer " + request.Token);
                }
                else
                {
                    // Azure functions
                    client.DefaultRequestHeaders.Add("authorizationLevel", "Anonymous");
                }

                // Blocking on Result wraps any failure in an AggregateException.
                // WebApiSequenceResult.AllErrorMessages skips that wrapper and reports its inner
                // exceptions.
                using (var response = client.PostAsync(request.WebApiUrl, request.Content).Result)
                {
                    var responseString = response.Content.ReadAsStringAsync();

                    var webApiResult = new WebApiResult()
                    {
                        Request = request,
                        HttpStatusCode = response.StatusCode,
                        ReasonPhrase = response.ReasonPhrase,
                        ResponseString = responseString.Result
                    };

                    // The callback runs before tracing, so the traced text reflects any change it
                    // makes to the result.
                    if (request.TransformResult != null)
                    {
                        request.TransformResult(webApiResult);
                    }

                    GaldalinTrace.WriteLineWithContext(webApiResult.ToString());
                    return webApiResult;
                }
            }
        }

        public static WebApiResult PostStreamWebApiRequest(WebApiRequest request, Stream outputStream)
        {
            using (var client = new HttpClient())
            {
                ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;
                client.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));
                if (!string.IsNullOrEmpty(request.Token))
                {
                    client.DefaultRequestHeaders.Add("Authorization", "Bearer " + request.Token);
                }
                else
                {
                    // Azure functions
                    client.DefaultRequestHeaders.Add("authorizationLevel", "Anonymous");
                }

                using (var response = client.PostAsync(request.WebApiUrl, request.Content).Result)
                {
                    using (var stream = response.Content.ReadAsStreamAsync().Result)
                    {
                        var webApiResult = new WebApiResult()
                        {
                            Request = request,
                            HttpStatusCode = response.StatusCode,
                            ReasonPhrase = response.ReasonPhrase,
                            ResponseString = string.Empty
                        };
                        // The body is copied whatever the status code. The output stream is
                        // neither rewound nor closed here, so the caller keeps ownership of it.
                        stream.CopyTo(outputStream);

                        if (request.TransformResult != null)
                        {
                            request.TransformResult(webApiResult);
                        }

                        GaldalinTrace.WriteLineWithContext(webApiResult.ToString());
                        return webApiResult;
                    }
                }
            }
        }
    }
}
