/*
 * Authenticates a request through the injected IAuthenticator, records the outcome on the request
 * itself, and turns it into a RequestResult. The untyped Handle casts with as and forwards to the
 * typed overload, so a non-null object of another type arrives there as null and raises
 * ArgumentNullException.
 */
using Galdalin.CommonLibrary.Infrastructure.Requests;
using Galdalin.Engagement.BL.Features.PasswordRules;
using RequestResult = Galdalin.CommonLibrary.Infrastructure.Requests.RequestResult;

namespace Galdalin.Engagement.BL.Features.Authentication
{
    public class AuthenticationRequestHandler : IRequestHandler<AuthenticationRequest>
    {
        private readonly IAuthenticator _authenticator;

        public AuthenticationRequestHandler(IAuthenticator authenticator)
        {
            _authenticator = authenticator;
        }

        public RequestResult Handle(object request)
        {
            if (request == null)
            {
                throw new System.ArgumentNullException(nameof(request));
            }

            return Handle(request as AuthenticationRequest);
        }

        public RequestResult Handle(AuthenticationRequest request)
        {
            if (request == null)
            {
                throw new System.ArgumentNullException(nameof(request));
            }

            // The authenticator's result is written back onto the request through Apply before
            // this method returns; a failed check answers Unauthorized, any pass Success.
            var result = _authenticator.Authenticate(request);
            request.Apply(result);
            // FailIncorrectCaseOnly is treated the same as Fail; every other result value yields
            // Success.
            return result.Value == PasswordRuleResultValue.Fail || result.Value == PasswordRuleResultValue.FailIncorrectCaseOnly
                ? RequestResult.Unauthorized : RequestResult.Success;
        }
    }
}
