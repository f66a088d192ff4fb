/*
 * Maps a request type to a newly built handler, wiring each handler's collaborators by hand. Each
 * call to CreateRequestHandler first builds one object graph: file and path wrappers, a
 * file-access client, a composite workpaper validator, an add-workpaper guard, password-rule
 * objects and an activity logger. It then picks a single handler by the simple name of the request
 * type and passes it the pieces it needs. Several handlers receive the same instances, so within
 * one call they share collaborators. The template-to-binder wiring sits in a separate helper that
 * runs only when that request is matched, and unmatched names yield null.
 */
using Galdalin.Engagement.BL.Features;
using Galdalin.Engagement.BL.Features.AddWorkpapers;
using Galdalin.Engagement.BL.Features.AdminLog;
using Galdalin.Engagement.BL.Features.Authentication;
using Galdalin.Engagement.BL.Features.Authorization;
using Galdalin.Engagement.BL.Features.Binder;
using Galdalin.Engagement.BL.Features.Binder.StaffAssignment;
using Galdalin.Engagement.BL.Features.Binder.Template;
using Galdalin.Engagement.BL.Features.Binder.TeamAssignment;
using Galdalin.Engagement.BL.Features.Binder.Workpaper;
using Galdalin.Engagement.BL.Features.Passwords;
using Galdalin.Engagement.BL.Features.PasswordRules;
using Galdalin.Engagement.BL.Features.DataMigration.ClientExport;
using Galdalin.Engagement.BL.Features.DataMigration.ImportData;
using Galdalin.Engagement.BL.Features.DataMigration.StaffExport;
using Galdalin.Engagement.BL.Features.StaffEmail;
using Galdalin.Engagement.BL.Features.EngagementOrganizer;
using Galdalin.Engagement.BL.Features.FileAccess;
using Galdalin.Engagement.BL.Features.FileEncryptionCompression;
using Galdalin.Engagement.BL.Features.License;
using Galdalin.Engagement.BL.Features.Refresh;
using Galdalin.Engagement.BL.Features.Staff;
using Galdalin.Engagement.BL.Features.Staff.TeamAssignment;
using Galdalin.Engagement.BL.Features.KnowledgeCoach;
using Galdalin.Engagement.BL.Features.TabNote;
using Galdalin.Engagement.BL.Features.TaskScheduler;
using Galdalin.Engagement.BL.Features.WorkpaperDelete;
using Galdalin.Engagement.BL.Features.WorkpaperNotes;
using Galdalin.Engagement.BL.Features.WorkpaperUpdate;
using Galdalin.Engagement.BL.Features.Tab;
using Galdalin.Engagement.BL.Features.TrialBalance;
using Galdalin.Engagement.BL.Socket.FileAccess;
using Galdalin.CommonLibrary.Infrastructure.Requests;
using Galdalin.CommonLibrary.Zip;
using Galdalin.CommonLibrary.Zip.Wrappers;
using Galdalin.Engagement.Services.Version;
using System;
using Galdalin.Engagement.BL.Features.Client;
using Galdalin.Engagement.BL.Features.ClientId;
using Galdalin.Engagement.BL.Features.Refresh.Requests;
using Galdalin.Engagement.BL.Requests;

namespace Galdalin.Engagement.BL.RequestHandlers
{
    /// <summary>
    /// The class has no fields, so every call builds its graph afresh and nothing is carried from
    /// one call to the next.
    /// </summary>
    public class RequestHandlerFactory : IRequestHandlerFactory
    {
        /// <summary>
        /// Returns a handler for requestType, or null when its Name matches no arm; the whole
        /// dependency graph below is built before the name is read, whichever handler is chosen.
        /// </summary>
        public IRequestHandler CreateRequestHandler(Type requestType)
        {
            #region

            // This one file wrapper goes both into the workpaper file system and into the
            // replace-file-with validator; the ExceptionToUserMessageConverter is passed only
            // here.
            IWrapFile file = new FileWrapper(new ExceptionToUserMessageConverter());
            // The same path wrapper serves the replace-file-with validator and, for template
            // requests, the encrypted compressor and the copy request builder in the helper.
            IWrapPath path = new PathWrapper();
         
            IFileAccessCommandFactory fileAccessCommandFactory = new FileAccessCommandFactory();
            IFileAccessLayerFactory fileAccessLayerFactory = new FileAccessLayerFactory();
            // The layer factory is given to this client and also directly to the
            // AddWorkpapersToBinder and RollForwardKnowledgeCoachBinder handlers, so all three use
            // one instance within a call.
            IFileAccessClient fileAccessClient = new FileAccessClient(fileAccessLayerFactory);

            // Needs the client, command factory and file wrapper built above; it is used by the
            // CreateBinderFromTemplate handler and, through the helper, by the template transfer.
            IWorkpaperFileSystem workpaperFileSystem = new WorkpaperFileSystem(fileAccessClient, fileAccessCommandFactory, file);
            // Only the AddTemplatesToBinder handler receives this database object.
            IWorkpaperDatabase workpaperDatabase = new WorkpaperDatabase();
            IValidateDefineWorkpaperIndex validateDefineWorkpaperIndex = new DefineWorkpaperIndexValidator();
            IValidateDefineWorkpaperName validateDefineWorkpaperName = new DefineWorkpaperNameValidator();
            IValidateDefineWorkpaperIndexAndName validateDefineWorkpaperIndexAndName = new DefineWorkpaperIndexAndNameValidator();
            IValidateDefineWorkpaperTabLocation validateDefineWorkpaperTabLocation = new DefineWorkpaperTabLocationValidator();
            IValidateDefineWorkpaperRollForward validateDefineWorkpaperRollForward = new DefineWorkpaperRollForwardValidator();
            IValidateDefineWorkpaperReplaceFileWith validateDefineWorkpaperReplaceFileWith = new DefineWorkpaperReplaceFileWithValidator(file, path);
            IValidationDefineWorkpaperOtherValues validationDefineWorkpaperOtherValues = new DefineWorkpaperOtherValuesValidator();
            // The composite takes the seven field validators in this fixed order; one instance
            // serves the AddWorkpapersToBinder handler,
            // ValidateSelectedWorkpaperFieldRequestHandler (for
            // ValidateDefineWorkpaperFieldRequest) and ValidateSelectedWorkpaperRequestHandler
            // (for ValidateDefineWorkpaperRequest).
            IValidateDefineWorkpaper validateDefineWorkpaper = new DefineWorkpaperValidator(
                validateDefineWorkpaperIndex
                , validateDefineWorkpaperName
                , validateDefineWorkpaperIndexAndName
                , validateDefineWorkpaperTabLocation
                , validateDefineWorkpaperRollForward
                , validateDefineWorkpaperReplaceFileWith
                , validationDefineWorkpaperOtherValues);
            // Kept in its own variable because it feeds both the AuthorizationQueries inside the
            // guard and the IsStaffAssignedToBinder handler.
            IAccessSecurityChecker accessSecurityChecker = new AccessSecurityChecker();
            // The guard wraps AuthorizationQueries built from a new FunctionalSecurityChecker plus
            // the shared access checker; the same guard goes to the AddWorkpapersToBinder and
            // CanAddWorkpaper handlers.
            IWorkpaperGuard workpaperGuard = new AddWorkpaperGuard(new AuthorizationQueries(new FunctionalSecurityChecker(), accessSecurityChecker));

            IBlPasswordRulesFactory blPasswordRulesFactory = new BlPasswordRulesFactory();
            // The authenticator is fetched on every call, even when the request is not
            // AuthenticationRequest, whereas GetPasswordValidator is called inside its own arm and
            // so runs only for ValidateProposedPasswordRequest; the change-password and ruleset
            // handlers receive the rules factory itself.
            IAuthenticator authenticator = blPasswordRulesFactory.GetAuthenticator();
            // One logger instance goes to every handler built with adminLog: the team and staff
            // assign/unassign handlers, the bulk license handlers, the staff and client import
            // handlers and AssignUnAssignTeamsStaff.
            IActivityLogger adminLog = new AdminActivityLog();
            #endregion

            // The context is obtained after the graph above is built and is handed to each handler
            // whose constructor takes a context.
            using (IContext context = Context.Instance)
            {
                // Matching uses Type.Name only, so namespace and assembly are ignored and the
                // request type's own simple name must be listed. For example,
                // typeof(TabAddRequest).Name is "TabAddRequest", giving a TabAddRequestHandler
                // built with the context. The IRefreshRequest arm matches only a type literally
                // named IRefreshRequest; a class implementing it matches only if its own name is
                // listed, as UpdateWorkpaperPropertiesRefreshRequest is through the or pattern.
                // Only the matched arm is evaluated, so the template helper runs just for
                // AddTemplatesToBinderRequest. Any other name falls to the discard arm and returns
                // null.
                return  requestType.Name switch
                {
                    nameof(FreezeUnFreezeRequest) => new FreezeUnFreezeRequestHandler(context),
                    nameof(AddWorkpapersToBinderRequest) => new AddWorkpapersToBinderRequestHandler(context, fileAccessLayerFactory, validateDefineWorkpaper, workpaperGuard),
                    nameof(AddTemplatesToBinderRequest) => new AddTemplatesToBinderRequestHandler(
                        CreateTemplatesToBinderDependencies(path, workpaperFileSystem).templateTransfer,
                        workpaperDatabase),
                    nameof(ValidateApplicationVersionRequest) => new ValidateApplicationVersionRequestHandler(new VersionClientFactory()),
                    nameof(ValidateDefineWorkpaperFieldRequest) => new ValidateSelectedWorkpaperFieldRequestHandler(validateDefineWorkpaper),
                    nameof(ValidateDefineWorkpaperRequest) => new ValidateSelectedWorkpaperRequestHandler(validateDefineWorkpaper),
                    nameof(CanAddWorkpaperRequest) => new CanAddWorkpaperRequestHandler(workpaperGuard),
                    nameof(UpdateStaffEmailRequest) => new UpdateStaffEmailRequestHandler(context),
                    nameof(StaffEmailValidateRequest) => new StaffEmailValidateRequestHandler(),
                    nameof(IsStaffAssignedToBinderRequest) => new IsStaffAssignedToBinderRequestHandler(accessSecurityChecker),
                    nameof(EngagementOrganizerUrlRequest) =>  new EngagementOrganizerUrlRequestHandler(),
                    nameof(EngagementOrganizerHealthCheckRequest) => new EngagementOrganizerHealthCheckRequestHandler(),
                    nameof(EngagementOrganizerSetBinderStructureRequest) => new EngagementOrganizerSetBinderStructureRequestHandler(context),
                    nameof(EngagementOrganizerInsertAttachmentRequest) => new EngagementOrganizerInsertAttachmentRequestHandler(context),
                    nameof(ChangePasswordRequest) => new ChangePasswordRequestHandler(blPasswordRulesFactory),
                    nameof(ChangeStrongPasswordRulesetRequest) => new ChangeStrongPasswordRulesetRequestHandler(blPasswordRulesFactory),
                    nameof(AuthenticationRequest) => new AuthenticationRequestHandler(authenticator),
                    nameof(ValidateProposedPasswordRequest) => new ValidateProposedPasswordRequestHandler(blPasswordRulesFactory.GetPasswordValidator()),
                    nameof(AssignBinderTeamsRequest) => new AssignBinderTeamsRequestHandler(context, adminLog),
                    nameof(UnassignBinderTeamsRequest) => new UnassignBinderTeamsRequestHandler(context, adminLog),
                    nameof(AssignBinderStaffRequest) => new AssignBinderStaffRequestHandler(context, adminLog),
                    nameof(IRefreshRequest)
                    or nameof(UpdateWorkpaperPropertiesRefreshRequest) => new RefreshRequestHandler(),
                    nameof(UpdateWorkpaperModifiedDateRequest) => new UpdateWorkpaperModifiedDateRequestHandler(context),
                    nameof(UpdateWorkpaperRollForwardSettingsRequest) => new UpdateWorkpaperRollforwardSettingsRequestHandler(context),
                    nameof(UnassignBinderStaffRequest) => new UnassignBinderStaffRequestHandler(context, adminLog),
                    nameof(BulkAssignLicenseToStaffRequest)=> new BulkAssignLicenseToStaffRequestHandler(context, adminLog),
                    nameof(BulkUnassignLicenseFromStaffRequest) => new BulkUnassignLicenseFromStaffRequestHandler(context, adminLog),
                    nameof(CreateBinderRequest) => new CreateBinderRequestHandler(context, fileAccessCommandFactory, fileAccessClient),
                    nameof(CreateClientRequest) => new CreateClientRequestHandler(context),
                    nameof(UpdateClientRequest) => new UpdateClientRequestHandler(context),
                    nameof(UpdateBinderRequest) => new UpdateBinderRequestHandler(context),
                    nameof(CreateKnowledgeCoachBinderFromTemplateRequest) => new CreateKnowledgeCoachBinderFromTemplateRequestHandler(context),
                    nameof(CreateTrialBalanceFromTemplateRequest) => new CreateTrialBalanceFromTemplateRequestHandler(context),
                    nameof(CreateBinderFromTemplateRequest) => new CreateBinderFromTemplateRequestHandler(workpaperFileSystem, context, fileAccessCommandFactory, fileAccessClient),
                    nameof(CreateStaffRequest) => new CreateStaffRequestHandler(context),
                    nameof(UpdateStaffRequest) => new UpdateStaffRequestHandler(context),
                    nameof(UpdateWorkpaperRequest) => new UpdateWorkpaperRequestHandler(context),
                    nameof(DeleteWorkpaperRequest) => new DeleteWorkpaperRequestHandler(context),
                    nameof(GetStaffLastKnownUseDateRequest) => new GetStaffLastKnownUseDateRequestHandler(context),
                    nameof(AssignStaffLicenseRequest) => new AssignStaffLicenseRequestHandler(context),
                    nameof(DeleteStaffRequest) => new DeleteStaffRequestHandler(context),
                    nameof(TabAddRequest) => new TabAddRequestHandler(context),
                    nameof(TabUpdateRequest) => new TabUpdateRequestHandler(context),
                    nameof(TabDeleteRequest) => new TabDeleteRequestHandler(context),
                    nameof(DeleteBinderRequest) => new DeleteBinderRequestHandler(context),
                    nameof(ExportStaffRequest) => new ExportStaffRequestHandler(),
                    nameof(ImportStaffDataRequest) => new ImportStaffDataRequestHandler(context, adminLog),
                    nameof(ExportClientRequest) => new ExportClientRequestHandler(),
                    nameof(ImportClientDataRequest) => new ImportClientDataRequestHandler(context, adminLog),
                    nameof(TabNoteAddRequest) => new TabNoteAddRequestHandler(context),
                    nameof(BulkTabNoteAddRequest) => new BulkTabNoteAddRequestHandler(context),
                    nameof(BulkWorkpaperNotesAddRequest) => new BulkWorkpaperNotesAddRequestHandler(context),
                    nameof(AddKCBinderRequest) => new AddKCBinderRequestHandler(context),
                    nameof(RollforwardTrialBalanceRequest) => new RollforwardTrialBalanceRequestHandler(context),
                    nameof(RollForwardKnowledgeCoachBinderRequest) => new RollForwardKnowledgeCoachBinderRequestHandler(context, fileAccessLayerFactory),
                    nameof(AssignUnAssignTeamsStaffRequest) => new AssignUnAssignTeamsStaffRequestHandler(context, adminLog),
                    nameof(BulkUpdateClientIdNameRequest) => new UpdateClientIdAndNameRequestHandler(context),
                    nameof(ScheduledTaskHistoryRequest) => new ScheduledTaskHistoryRequestHandler(context),
                    _ => null
                };
              
            }
        }

        /// <summary>
        /// Builds the template-transfer chain in dependency order and returns all four objects as a
        /// named tuple; the factory reads only templateTransfer from it.
        /// </summary>
        private static (IZipProvider zipProvider, 
            IFileEncryptedCompressor fileEncryptedCompressor,
            ICopyOverWriteFileRequestBuilder copyOverWriteFileRequestBuilder,
            ITemplateTransfer templateTransfer)
            CreateTemplatesToBinderDependencies(IWrapPath path, IWorkpaperFileSystem workpaperFileSystem)
        {
            // A new ZipProviderFactory is created for each call to produce the provider.
            IZipProvider zipProvider = new ZipProviderFactory().CreateZipProvider();
            // The compressor takes the shared path wrapper, the zip provider and the ".szp"
            // extension string.
            IFileEncryptedCompressor fileEncryptedCompressor = new FileEncryptedCompressor(path, zipProvider, 
                ".szp");
            // The builder wraps the compressor, so it has to be created after it.
            ICopyOverWriteFileRequestBuilder copyOverWriteFileRequestBuilder = new CopyOverWriteFileRequestBuilder(fileEncryptedCompressor, path);
            // Combines the workpaper file system from the main graph with the builder; this is the
            // object AddTemplatesToBinderRequestHandler receives.
            ITemplateTransfer templateTransfer = new TemplateTransfer(workpaperFileSystem, copyOverWriteFileRequestBuilder);
            // The elements come back in the order of the tuple declaration, and callers reach them
            // by name.
            return (zipProvider, fileEncryptedCompressor, copyOverWriteFileRequestBuilder, templateTransfer);
        }
    }
}
