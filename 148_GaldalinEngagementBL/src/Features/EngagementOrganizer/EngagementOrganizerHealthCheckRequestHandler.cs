/*
 * Runs a health check as two web API posts. It first authenticates, storing the returned access
 * token and the deserialized RSA key info on the shared request factory, then posts a health
 * request built by that same factory. Authentication runs first so the factory already holds these
 * values when the health request is created. Either post returning a non-success status throws, so
 * Success is returned only when both posts succeed.
 */
using System;
using Galdalin.CommonLibrary.Infrastructure.Requests;
using Galdalin.Engagement.BL.Features.EngagementOrganizer.DataContracts;
using Galdalin.Engagement.BL.WebApi;

namespace Galdalin.Engagement.BL.Features.EngagementOrganizer
{
    public class EngagementOrganizerHealthCheckRequestHandler : IRequestHandler<EngagementOrganizerHealthCheckRequest>
    {
        private readonly EngagementOrganizerWebApiRequestFactory _webApiRequestFactory;

        public EngagementOrganizerHealthCheckRequestHandler()
        {
            _webApiRequestFactory = new EngagementOrganizerWebApiRequestFactory();
        }

        public RequestResult Handle(object request)
        {
            // An object of any other type becomes null through the as cast and is passed on as
            // null.
            return Handle(request as EngagementOrganizerHealthCheckRequest);
        }

        public RequestResult Handle(EngagementOrganizerHealthCheckRequest request)
        {
            AuthenticateSession();
            PostHealth(request);

            return RequestResult.Success;
        }

        private void AuthenticateSession()
        {
            var result = WebApiHandler.PostWebApiRequest(_webApiRequestFactory.CreateAuthenticateRequest());
            if (result.IsSuccessStatusCode == false)
            {
                throw new Exception("Failed to authenticate session");
            }

            var responseDto = JsonHelper.Deserialize<EngagementOrganizerAuthenticationResponseDto>(result.ResponseString);
            _webApiRequestFactory.Token = responseDto.access_token;
            // The key field is itself a JSON string, so it is deserialized a second time into
            // RsaKeyInfo.
            _webApiRequestFactory.RsaKeyInfo = JsonHelper.Deserialize<RsaKeyInfo>(responseDto.key);
        }

        private void PostHealth(EngagementOrganizerHealthCheckRequest request)
        {
            var result = WebApiHandler.PostWebApiRequest(_webApiRequestFactory.CreateHealthRequest(request));

            if (result.IsSuccessStatusCode == false)
            {
                throw new Exception("Failed to post health");
            }
        }
    }
}
