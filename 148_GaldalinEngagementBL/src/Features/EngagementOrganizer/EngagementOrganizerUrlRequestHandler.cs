/*
 * Checks the staff and client email addresses, then runs a fixed chain of web API posts:
 * authenticate, register the firm, register the firm user, register the organizer. Each step
 * stores its raw response string on request.Result, and the next step reads it: the firm id feeds
 * the user registration, the user id feeds the organizer registration, and the last response
 * becomes UrlToLaunch. The request factory carries the token and RSA key info set during
 * authentication, so authentication must come before the register calls. A failed validation
 * returns NotFound with an ErrorMessage set. A non-success status from any post throws.
 */
using System;
using Galdalin.CommonLibrary.Infrastructure.Requests;
using Galdalin.Engagement.BL.Entities;
using Galdalin.CommonLibrary.Utilities;
using Galdalin.Engagement.BL.Features.EngagementOrganizer.DataContracts;
using Galdalin.Engagement.BL.WebApi;
using PostSharp.Patterns.Diagnostics;

namespace Galdalin.Engagement.BL.Features.EngagementOrganizer
{
	public class EngagementOrganizerUrlRequestHandler : IRequestHandler<EngagementOrganizerUrlRequest>
	{
		/// <summary>
		/// Replaced on every Handle call and then filled with the token and key by
		/// AuthenticateSession.
		/// </summary>
		private EngagementOrganizerWebApiRequestFactory _webApiRequestFactory;

		public RequestResult Handle(object request)
		{
			return Handle(request as EngagementOrganizerUrlRequest);
		}

		[Log]
		public RequestResult Handle(EngagementOrganizerUrlRequest request)
		{
			if (!Validate(request))
				return RequestResult.NotFound;

			// Built from BaseUrl alone, so its Token and RsaKeyInfo stay unset until
			// AuthenticateSession runs.
			_webApiRequestFactory = new EngagementOrganizerWebApiRequestFactory(request.BaseUrl);
			AuthenticateSession();
			RegisterFirm(request);
			RegisterFirmUser(request);
			RegisterOrganizer(request);

			return RequestResult.Success;
		}

		private bool Validate(EngagementOrganizerUrlRequest request)
		{
			if (!EmailValidation.IsValidEmail(request.StaffEntity.WorkEmail))
			{
				if (!string.IsNullOrWhiteSpace(request.StaffEntity.WorkEmail))
				{
					request.Result.ErrorMessage = string.Format("Your staff properties email address \"{0}\" is not in a valid email format.", request.StaffEntity.WorkEmail);
					return false;
				}
			}

			if (!EmailValidation.IsValidEmail(request.ClientEntity.PrimaryEmail))
			{
				// Returning here is the last check, so a blank client email ends validation as a
				// success.
				if (string.IsNullOrWhiteSpace(request.ClientEntity.PrimaryEmail))
					return true;

				request.Result.ErrorMessage = string.Format("Your client email address \"{0}\" is not in a valid email format.", request.ClientEntity.PrimaryEmail);
				return false;
			}

			return true;
		}

		[Log]
		private void AuthenticateSession()
		{
			var webApiResult = WebApiHandler.PostWebApiRequest(_webApiRequestFactory.CreateAuthenticateRequest());
			if (!webApiResult.IsSuccessStatusCode)
				throw new Exception("Failed to authenticate session");

			var authenticateResponse = JsonHelper.Deserialize<EngagementOrganizerAuthenticationResponseDto>(webApiResult.ResponseString);
			_webApiRequestFactory.Token = authenticateResponse.access_token;
			// The key field is itself a JSON string, so it is deserialized a second time into
			// RsaKeyInfo for later requests.
			_webApiRequestFactory.RsaKeyInfo = JsonHelper.Deserialize<RsaKeyInfo>(authenticateResponse.key);
		}

		[Log]
		private void RegisterFirm(EngagementOrganizerUrlRequest request)
		{
			var webApiResult = WebApiHandler.PostWebApiRequest(_webApiRequestFactory.CreateRegisterFirmRequest(request.FirmEntity));
			if (!webApiResult.IsSuccessStatusCode)
				throw new Exception("Failed to register firm.");

			// The whole response body is kept as the firm id and passed to RegisterFirmUser.
			request.Result.FirmUniqueId = webApiResult.ResponseString;
		}

		[Log]
		private void RegisterFirmUser(EngagementOrganizerUrlRequest request)
		{
			var webApiResult = WebApiHandler.PostWebApiRequest(_webApiRequestFactory.CreateRegisterFirmUserRequest(request.Result.FirmUniqueId, request.StaffEntity));
			if (!webApiResult.IsSuccessStatusCode)
				throw new Exception("Failed to register firm user.");

			request.Result.FirmUserUniqueId = webApiResult.ResponseString;
		}

		[Log]
		private void RegisterOrganizer(EngagementOrganizerUrlRequest request)
		{
			var webApiResult = WebApiHandler.PostWebApiRequest(_webApiRequestFactory.CreateRegisterOrganizerRequest(request.Result.FirmUserUniqueId, request.ClientEntity, request.BinderEntity));
			if (!webApiResult.IsSuccessStatusCode)
				throw new Exception("Failed to register firm organizer.");

			// The organizer registration's response body is the URL the caller launches.
			request.Result.UrlToLaunch = webApiResult.ResponseString;
		}
	}

	public class EngagementOrganizerUrlRequest
	{
		public IStaffEntity StaffEntity { get; set; }
		public IFirmEntity FirmEntity { get; set; }
		public IBinderEntity BinderEntity { get; set; }
		public IClientEntity ClientEntity { get; set; }
		public EngagementOrganizerUrlResult Result { get; set; }
		public string BaseUrl { get; set; }
	}
}
