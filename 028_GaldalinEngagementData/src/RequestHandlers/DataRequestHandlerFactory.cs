/*
 * Picks the data-layer handler for an incoming request by matching the request type's simple name
 * against a fixed set of string cases, then builds a new handler for the match. Nearly every
 * handler gets a delegate that reads DataContext.Instance, so the context is read when the handler
 * calls the delegate, not when the factory runs. Two query helpers are built first and passed to
 * the cases that take queries. An unlisted name yields null rather than an exception, so callers
 * must check the result before using it.
 */
using System;
using Galdalin.CommonLibrary.Infrastructure.Requests;
using Galdalin.Engagement.Data.Commands;
using Galdalin.Engagement.Data.Commands.Binder;
using Galdalin.Engagement.Data.Commands.Binder.StaffAssignment;
using Galdalin.Engagement.Data.Commands.Binder.TeamAssignment;
using Galdalin.Engagement.Data.Commands.Client;
using Galdalin.Engagement.Data.Commands.DatabaseSettings;
using Galdalin.Engagement.Data.Commands.KnowledgeCoach;
using Galdalin.Engagement.Data.Commands.Staff;
using Galdalin.Engagement.Data.Commands.Staff.LicenseAssignment;
using Galdalin.Engagement.Data.Commands.Staff.TeamAssignment;
using Galdalin.Engagement.Data.Commands.Tab;
using Galdalin.Engagement.Data.Commands.TrialBalance;
using Galdalin.Engagement.Data.Commands.Workpaper;
using Galdalin.Engagement.Data.Queries.WmAdmin;

namespace Galdalin.Engagement.Data.RequestHandlers
{
	/// <summary>
	/// The factory holds no state, so every call builds new handler objects and nothing is cached
	/// between requests.
	/// </summary>
	public class DataRequestHandlerFactory : IRequestHandlerFactory
	{
		/// <summary>
		/// Matching uses only Type.Name and ignores namespaces: two request classes with the same
		/// simple name in different namespaces get the same handler, and a renamed request class
		/// falls through to the default null.
		/// </summary>
		public IRequestHandler CreateRequestHandler(Type requestType)
		{
			// Both query objects are created on every call, whatever the requested type, though
			// only the global option case and the old-style password case pass them on; each wraps
			// the DataContext.Instance delegate rather than a resolved context.
			var staffDataQueries = new StaffDataQueries(()=> DataContext.Instance);
			var globalOptionDataQueries = new GlobalOptionDataQueries(() => DataContext.Instance);

			// The string labels must equal the request class names exactly, including case; for
			// example a request of type UpdateFirmDataRequest hits the first case and gets an
			// UpdateFirmDataRequestHandler.
			switch (requestType.Name)
			{
				case "UpdateFirmDataRequest":
					// Each case returns at once, so no case falls through to the next and one
					// handler at most is built per call.
					return new UpdateFirmDataRequestHandler(() => DataContext.Instance);
				case "InsertLicenseTypeDataRequest":
					return new InsertLicenseTypeDataRequestHandler(() => DataContext.Instance);
				case "InsertDocumentDataRequest":
					return new InsertDocumentDataRequestHandler(() => DataContext.Instance);
				case "InsertTemplateDataRequest":
					// The handler name carries its Commands.Binder namespace prefix, so the
					// compiler binds to the class in that namespace.
					return new Commands.Binder.InsertTemplateDataRequestHandler(() => DataContext.Instance);
				case "ReplaceDocumentInCfrDataRequest":
					return new ReplaceDocumentInCfrDataRequestHandler(() => DataContext.Instance);
				case "UpdateStaffEmailDataRequest":
					return new UpdateStaffEmailDataRequestHandler(() => DataContext.Instance);
				case "ChangeGlobalOptionDataRequest":
					// Besides the context delegate, this handler also receives the
					// globalOptionDataQueries instance built above.
					return new ChangeGlobalOptionDataRequestHandler(() => DataContext.Instance, globalOptionDataQueries);
				case "GetOldStylePasswordDataRequest":
					// This case alone passes no context delegate: the handler works only through
					// the staff queries built above, which hold their own DataContext.Instance
					// delegate.
					return new GetOldStylePasswordDataRequestHandler(staffDataQueries);
				case "UpdateStaffXmlDataRequest":
					return new UpdateStaffXmlDataRequestHandler(() => DataContext.Instance);
				case "CreateBinDataRequest":
					return new CreateBinDataRequestHandler(() => DataContext.Instance);
				case "DeleteBinDataRequest":
					return new DeleteBinDataRequestHandler(() => DataContext.Instance);
				case "AssignBinderTeamsDataRequest":
					return new AssignBinderTeamsDataRequestHandler(() => DataContext.Instance);
				case "UnassignBinderTeamsDataRequest":
					return new UnassignBinderTeamsDataRequestHandler(() => DataContext.Instance);
				case "AssignBinderStaffDataRequest":
					return new AssignBinderStaffDataRequestHandler(() => DataContext.Instance);
				case "UnassignBinderStaffDataRequest":
					return new UnassignBinderStaffDataRequestHandler(() => DataContext.Instance);
				case "UpdateWorkpaperPropertiesDataRequest":
					return new UpdateWorkpaperPropertiesDataRequestHandler(() => DataContext.Instance);
				case "AssignLicenseToStaffDataRequest":
					return new AssignLicenseToStaffDataRequestHandler(() => DataContext.Instance);
				case "UnassignLicenseFromStaffDataRequest":
					return new UnassignLicenseFromStaffDataRequestHandler(() => DataContext.Instance);
				case "ConfigureAuthorizationRequest":
					return new ConfigureAuthorizationRequestHandler(() => DataContext.Instance);
				case "ConfigureClrSecurityRequest":
					return new ConfigureClrSecurityRequestHandler(() => DataContext.Instance);
				case "CreateClientDataRequest":
					return new CreateClientDataRequestHandler(() => DataContext.Instance);
				case "CreateFileRoomClientDataRequest":
					return new CreateFileRoomClientDataRequestHandler(() => DataContext.Instance);
				case "UpdateClientDataRequest":
					return new UpdateClientDataRequestHandler(() => DataContext.Instance);
				case "CreateBinderDataRequest":
					return new CreateBinderDataRequestHandler(() => DataContext.Instance);
				case "UpdateBinderDataRequest":
					return new UpdateBinderDataRequestHandler(() => DataContext.Instance);
				case "InsertTrialBalanceDataRequest":
					return new InsertTrialBalanceDataRequestHandler(() => DataContext.Instance);
				case "AddKnowledgeCoachBinderRequest":
					return new AddKnowledgeCoachBinderRequestHandler(() => DataContext.Instance);
				case "RemoveAccountDataDataRequest":
					return new RemoveAccountDataDataRequestHandler(() => DataContext.Instance);
				case "RemoveJournalEntriesDataRequest":
					return new RemoveJournalEntriesDataRequestHandler(() => DataContext.Instance);
				case "CreateStaffDataRequest":
					return new CreateStaffDataRequestHandler(() => DataContext.Instance);
				case "UpdateStaffDataRequest":
					return new UpdateStaffDataRequestHandler(() => DataContext.Instance);
				case "UpdateWorkpaperDataRequest":
					return new UpdateWorkpaperDataRequestHandler(() => DataContext.Instance);
				case "DeleteWorkpaperDataRequest":
					return new DeleteWorkpaperDataRequestHandler(() => DataContext.Instance);
				case "GetStaffLastKnownUseDateDataRequest":
					return new GetStaffLastKnownUseDateDataRequestHandler(() => DataContext.Instance);
                case "DeleteStaffDataRequest":
				    return new DeleteStaffDataRequestHandler(() => DataContext.Instance);
				case "TabAddDataRequest":
					return new TabAddDataRequestHandler(() => DataContext.Instance);
				case "TabUpdateDataRequest":
					return new TabUpdateDataRequestHandler(() => DataContext.Instance);
				case "TabDeleteDataRequest":
					return new TabDeleteDataRequestHandler(() => DataContext.Instance);
				case "TabNoteAddDataRequest":
					return new TabNoteAddDataRequestHandler(() => DataContext.Instance);
				case "BulkTabNoteAddDataRequest":
					return new BulkTabNoteAddDataRequestHandler(() => DataContext.Instance);
				case "DeleteBinderDataRequest":
					return new DeleteBinderDataRequestHandler(() => DataContext.Instance);
				case "ReindexKnowledgeCoachBinDatabasesRequest":
					return new ReindexKnowledgeCoachBinDatabasesRequestHandler(() => DataContext.Instance);
				case "BulkUpdateStaffEmailDataRequest":
					return new BulkUpdateStaffEmailDataRequestHandler(() => DataContext.Instance);
				case "BulkUpdateClientIdDataRequest":
					return new BulkUpdateClientIdDataRequestHandler(() => DataContext.Instance);
				case "BulkWorkpaperNoteAddDataRequest":
					return new BulkWorkpaperNoteAddDataRequestHandler(() => DataContext.Instance);
				case "AddKCWorkpaperRequest":
					return new AddKCWorkpaperRequestHandler( () => DataContext.Instance);
				case "CopyKCWorkpaperRequest":
					return new CopyKCWorkpaperRequestHandler(() => DataContext.Instance);
				case "AddTrialBalanceDataRequest":
					return new AddTrialBalanceDataRequestHandler(() => DataContext.Instance);
				case "UpdateKCWorkpaperRequest":
					return new UpdateKCWorkpaperRequestHandler(() => DataContext.Instance);
				case "AssignUnAssignStaffToTeamDataRequest":
					return new AssignUnAssignStaffToTeamDataRequestHandler(() => DataContext.Instance);
				case "BulkUpdateClientIdNameDataRequest":
					return new BulkUpdateClientIdNameDataRequestHandler(() => DataContext.Instance);
				case "ScheduledTaskHistoryDataRequest":
					return new ScheduledTaskHistoryDataRequestHandler(() => DataContext.Instance);
				// Returning null rather than throwing is how an unrecognised request name is
				// reported; the caller must handle it.
				default:
					return null;

			}

		}
	}


}
