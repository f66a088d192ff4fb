/*
 * Sends a field validation request to the injected IValidateDefineWorkpaper and reports the
 * request as handled. The untyped Handle uses an as cast, so an object of any other type reaches
 * the typed overload as null and is rejected with ArgumentNullException.
 */
using Galdalin.CommonLibrary.Infrastructure.Requests;
using System;

namespace Galdalin.Engagement.BL.Features.AddWorkpapers
{
	public class ValidateSelectedWorkpaperFieldRequestHandler : IRequestHandler<ValidateDefineWorkpaperFieldRequest>
	{

		private readonly IValidateDefineWorkpaper _validator;

		public ValidateSelectedWorkpaperFieldRequestHandler(IValidateDefineWorkpaper validator)
		{
			_validator = validator;
		}

		public RequestResult Handle(object request)
		{
			if (request == null)
				throw new ArgumentNullException(nameof(request));

			return Handle(request as ValidateDefineWorkpaperFieldRequest);
		}

		public RequestResult Handle(ValidateDefineWorkpaperFieldRequest request)
		{
			if (request == null)
				throw new ArgumentNullException();

			// Whatever ValidateField produces is not used here, and Handled is returned for every
			// non-null request.
			_validator.ValidateField(request);

			return RequestResult.Handled;
		}

	}
}
