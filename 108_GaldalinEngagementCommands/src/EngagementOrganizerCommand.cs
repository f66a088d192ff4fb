/*
 * Builds and opens an Engagement Organizer link for one binder. InvokeInner reads the base URL
 * from an XML file chosen by locale and brand; with no base URL it returns the marketing URL.
 * Otherwise ValidateAndObtainUrl loads the staff, firm, binder and client, checks binder
 * assignment, may prompt for a work email, and asks the request sink for the URL. Errors are
 * collected into the result rather than thrown. Invoke shows them and launches the URL unless the
 * interface is suppressed.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using Galdalin.CommonLibrary;
using Galdalin.Engagement.BL;
using Galdalin.Engagement.BL.Entities;
using Galdalin.Engagement.BL.Features.Authorization;
using Galdalin.Engagement.BL.Features.EngagementOrganizer;
using Galdalin.Engagement.Data;
using Galdalin.Engagement.Infrastructure.Guids;
using Galdalin.Engagement.UI.StaffEmail;
using PostSharp.Patterns.Diagnostics;

namespace Galdalin.Engagement.Commands
{
	public static class EngagementOrganizerCommand
	{
		[Log(AttributeExclude = true)]
		public static EngagementOrganizerCommandResult Invoke(EngagementOrganizerCommandRequest request)
		{
			var result = InvokeInner(request);

			// Show error if method request was not suppressed
			if (request.SuppressUserInterface)
			{
				return result;
			}

			// Show error if errors were encountered.
			if (result.ErrorMessages.Any())
			{
				// For errors A and B the box shows the title, a blank line, then A and B, each on
				// its own line.
				var message = new List<string> {"Engagement Organizer", string.Empty};
				message.AddRange(result.ErrorMessages);

				AppMessageBox.ShowError(
					string.Join(Environment.NewLine, message));
			}

			// Launch URi if it is available.
			if (!string.IsNullOrEmpty(result.UrlToLaunch))
			{
				Process.Start(result.UrlToLaunch);
			}

			return result;
		}

		private static EngagementOrganizerCommandResult InvokeInner(EngagementOrganizerCommandRequest request)
		{
			EngagementOrganizerCommandResult ret;

			try
			{

				var webUrlXmlFile = WebUrlXmlFile.CreateFromLocaleAndBrandId(request.Locale, request.BrandId, request.WebUrlXmlFilePath);
				var baseUrl = webUrlXmlFile.EngagementOrganizerBaseUrl;

				// An empty or missing base URL skips validation and database access and yields
				// only the marketing URL, with no error messages.
				ret = string.IsNullOrEmpty(baseUrl) == false
					? ValidateAndObtainUrl(request, baseUrl)
					: new EngagementOrganizerCommandResult { UrlToLaunch = webUrlXmlFile.EngagementOrganizerMarketingUrl};
			}

			// Capture and display exceptions
			catch (Exception ex)
			{
				// Exceptions reaching this point, such as from loading the URL file, become a
				// single error message, so InvokeInner returns a result instead of throwing.
				ret = new EngagementOrganizerCommandResult {ErrorMessages = new List<string> { ex.Message}};
			}

			return ret;

		}

		private static EngagementOrganizerCommandResult ValidateAndObtainUrl( 
			EngagementOrganizerCommandRequest request, string baseUrl)
		{
			EngagementOrganizerCommandResult ret = null;

			// Obtain result objects
			var result = new EngagementOrganizerUrlResult();

			// Handle BL Exceptions
			try
			{
				// Operation
				DataContext.SingletonSqlComputerName = request.SqlComputerName;
				DataContext.SingletonIsCentral = request.IsCentral;
				using (var contextInstance = Context.Instance)
				{
					// Obtain entities
					var staff = contextInstance.GetStaff(request.StaffGuid);
					var firm = contextInstance.GetFirm(request.FileRoomGuid);
					var binder = contextInstance.GetBinder(request.FileRoomGuid, request.BinderGuid);
					// The client guid comes from the binder just loaded, so the binder must be
					// retrieved first.
					var client = contextInstance.GetClient(binder.Client.ClientGuid);

					// Validate binder/staff assignment
					if (ValidateBinderAssignment(request.FileRoomGuid, request.BinderGuid, request.StaffGuid, result))
					{
						if (ValidateEmail(request.SuppressUserInterface, staff))
						{
							ObtainUrl(staff, firm, binder, client, baseUrl, result);
						}
					}
				}
			}
			catch (Exception ex)
			{
				// Failures while loading entities or building the URL are stored on the result.
				// The errors returned to the caller come from AllErrorMessages.
				result.WebApiSequenceResult.Exceptions.Add(ex);
			}
			finally
			{
				DataContext.SingletonIsCentral = false;
				DataContext.SingletonSqlComputerName = null;
			}

			ret = new EngagementOrganizerCommandResult
			{
				ErrorMessages = result.WebApiSequenceResult.AllErrorMessages,
				UrlToLaunch = result.UrlToLaunch
			};

			return ret;
		}

		/// <summary>
		/// Blocks only when the interface is shown and the staff member has no work email; in that
		/// case the email orchestrator's answer decides. With the interface suppressed, a missing
		/// email passes.
		/// </summary>
		private static bool ValidateEmail(bool suppressUi, IStaffEntity staff)
		{
			var ret = default(bool);
			var orchstrator = new StaffEmailOrchstrator();

			if (!suppressUi && string.IsNullOrEmpty(staff.WorkEmail))
			{
				ret = orchstrator.Run(staff.StaffGuid);
			}
			else
			{
				ret = true;
			}

			return ret;
		}

		private static bool ValidateBinderAssignment(
			FileRoomGuid fileRoomGuid,
			BinderGuid binderGuid,
			StaffGuid staffGuid,
			EngagementOrganizerUrlResult result)
		{
			// Obtain a value indicating authorization and provide appropriate error messages
			bool ret = CheckBinderAssignment(fileRoomGuid, binderGuid, staffGuid);

			if (ret == false)
			{
				result.WebApiSequenceResult.ErrorMessages.Add("You are not a staff member assigned to this binder.");
				result.WebApiSequenceResult.ErrorMessages.Add("Please have an administrator assign you to the binder staff.");
			}

			return ret;
		}

		private static bool CheckBinderAssignment(
			FileRoomGuid fileRoomGuid,
			BinderGuid binderGuid,
			StaffGuid staffGuid)
		{
			// The request object carries its own results, which the sink fills while handling it.
			var request = new IsStaffAssignedToBinderRequest(fileRoomGuid, binderGuid, staffGuid);

			using (var contextInstance = Context.Instance)
			{
				contextInstance.RequestSink.Handle(request);
				return request.Results.AuthorizationResult.IsAuthorized;
			}
		}

		private static void ObtainUrl(
			IStaffEntity staff, 
			IFirmEntity firm, 
			IBinderEntity binder, 
			IClientEntity client,
			string baseUrl, 
			EngagementOrganizerUrlResult result)
		{
			using (var contextInstance = Context.Instance)
			{
				// The shared result object is passed in, so the URL the handler sets is the
				// UrlToLaunch that ValidateAndObtainUrl returns.
				var request = new EngagementOrganizerUrlRequest
				{
					StaffEntity = staff, 
					FirmEntity = firm, 
					BinderEntity = binder,
					ClientEntity = client,
					BaseUrl = baseUrl, 
					Result = result
				};

				contextInstance.RequestSink.Handle(request);
				if (!string.IsNullOrEmpty(request.Result.ErrorMessage))
				{
					// This error is added to the returned error messages, so Invoke shows it only
					// when the interface is not suppressed.
					result.WebApiSequenceResult.ErrorMessages.Add(request.Result.ErrorMessage);
				}
			}
		}
	}
}
