/*
 * Passes a ValidateDefineWorkpaperRequest to an injected validator and reports the request as
 * handled. The untyped Handle rejects null, then forwards to the typed overload with an `as` cast.
 * A request of any other type becomes null there and throws ArgumentNullException.
 */
using System;
using PostSharp.Extensibility;
using Galdalin.CommonLibrary.Infrastructure.Exceptions;
using Galdalin.CommonLibrary.Infrastructure.Requests;
using Galdalin.CommonLibrary.Tracing;

namespace Galdalin.Engagement.BL.Features.AddWorkpapers
{
    public class ValidateSelectedWorkpaperRequestHandler :
   IRequestHandler<ValidateDefineWorkpaperRequest>, IRequestHandler
   {
       private readonly IValidateDefineWorkpaper _validator;

       public ValidateSelectedWorkpaperRequestHandler(IValidateDefineWorkpaper validator)
       {
           _validator = validator;
       }

       public RequestResult Handle(object request)
       {
           if (request == null)
           {
               throw new ArgumentNullException("request");
           }

           // A request of the wrong type turns into null here, so the typed overload throws its
           // own ArgumentNullException, which has no parameter name.
           return Handle(request as ValidateDefineWorkpaperRequest);
       }

       /// <summary>Handles the validate define workpaper request.</summary>
       /// <exception cref="ArgumentNullException">Thrown when one or more required arguments are null.</exception>
       /// <param name="request">The request.</param>
       /// <returns>A RequestResult.</returns>
       public RequestResult Handle(ValidateDefineWorkpaperRequest request)
       {
            if (request == null)
            {
                throw new ArgumentNullException();
            }
            
             // Whatever Validate produces is not passed back. The method returns
             // RequestResult.Handled whenever validation completes without throwing.
             _validator.Validate(request);
            return RequestResult.Handled;

        }
   }

}
