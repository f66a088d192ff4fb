/*
 * Runs web API calls as an ordered sequence that records every result and stops at the first
 * failure. The session authentication step posts the factory's authenticate request. When neither
 * the sequence nor that call has failed, it stores the returned access token and RSA key info on
 * the shared request factory, so the factory instance holds them after the call.
 */
using PostSharp.Patterns.Diagnostics;
using Galdalin.CommonLibrary.Infrastructure.Requests;
using System;
using Galdalin.Engagement.BL.Features.EngagementOrganizer.DataContracts;

namespace Galdalin.Engagement.BL.WebApi
{
    public abstract class WebApiController<T> where T : WebApiRequestFactory
    {
        protected readonly T WebApiRequestFactory;
        protected IHasFailure WebApiSequenceResult;

        protected WebApiController(IHasFailure webApiSequenceResult, T webApiRequestFactory)
        {
            this.WebApiSequenceResult = webApiSequenceResult;
            this.WebApiRequestFactory = webApiRequestFactory;
        }

        /// <summary>
        /// Steps run in array order, and each result is added to sequenceResult before HasFailure
        /// is checked, so the failing result is kept and the later steps never run. An empty array
        /// returns Success.
        /// </summary>
        public RequestResult ExecuteSteps(Func<WebApiResult>[] steps, WebApiSequenceResult sequenceResult)
        {
            foreach (Func<WebApiResult> step in steps)
            {
                WebApiResult webApiResult = step();
                sequenceResult.WebApiResults.Add(webApiResult);

                if (sequenceResult.HasFailure) return RequestResult.Failure;
            }
            return RequestResult.Success;
        }

        [Log]
        protected WebApiResult AuthenticateSession()
        {
            // Failure is checked on WebApiSequenceResult, which is set in the constructor, and
            // on this call's webApiResult, which that object does not yet track.
            WebApiResult webApiResult = WebApiHandler.PostWebApiRequest(WebApiRequestFactory.CreateAuthenticateRequest());
            if (!WebApiSequenceResult.HasFailure && webApiResult.IsSuccessStatusCode)
            {
                var response = JsonHelper.Deserialize<EngagementOrganizerAuthenticationResponseDto>(webApiResult.ResponseString);
                WebApiRequestFactory.Token = response.access_token;
                // The response's key field is itself a JSON string, deserialized a second time
                // into RsaKeyInfo.
                WebApiRequestFactory.RsaKeyInfo = JsonHelper.Deserialize<RsaKeyInfo>(response.key);
            }

            return webApiResult;
        }
    }
}
