/*
 * Checks a staff email address with EmailValidation and writes the verdict back onto the request
 * object. It also returns a matching RequestResult, so callers can read either.
 */
using System;
using Galdalin.CommonLibrary.Infrastructure.Requests;
using Galdalin.CommonLibrary.Utilities;

namespace Galdalin.Engagement.BL.Features.StaffEmail
{
  public class StaffEmailValidateRequestHandler : IRequestHandler<StaffEmailValidateRequest>, IRequestHandler
  {
    /// <summary>
    /// Validates the specified request.
    /// </summary>
    /// <param name="request">The request.</param>
    /// <returns></returns>
    public RequestResult Handle(object request)
    {
      // The as-cast turns any other request type into null, which makes the typed overload throw
      // ArgumentNullException.
      return Handle(request as StaffEmailValidateRequest);
    }

    /// <summary>
    /// Validates the specified request.
    /// </summary>
    /// <param name="request">The request.</param>
    /// <returns></returns>
    public RequestResult Handle(StaffEmailValidateRequest request)
    {
      if (request == null)
        throw new ArgumentNullException();

      if (!EmailValidation.IsValidEmail(request.StaffEmailAddress))
      {

        // ErrorMessage is set only on failure. A later successful check leaves any earlier message
        // in place.
        request.ErrorMessage = "Email must be in the format local-name@domain-name.";
        request.Isvalid = false;
        return RequestResult.ValidationFailure;
      }

      request.Isvalid = true;
      return RequestResult.Success;
    }

  }

        /// <summary>
        /// A mutable request that also carries the result. Isvalid defaults to false until a
        /// handler sets it.
        /// </summary>
        public class StaffEmailValidateRequest
  {
    public string StaffEmailAddress { get; set; }
    public string ErrorMessage { get; set; }
    public bool Isvalid { get; set; }
  }
}
