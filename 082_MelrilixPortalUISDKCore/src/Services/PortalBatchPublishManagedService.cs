/*
 * Publishes a batch of job files to a portal for a calling system, first resolving a login, then
 * handing the work to a BatchPublishController and returning one JobOut per input job.
 * PublishToPortal checks the request, fills in stored credentials, authenticates (silently or via
 * a WPF dialog), checks admin and source-system rules, and then parses, uploads or shows the
 * publish view according to the interaction mode. The static
 * PortalServiceFactory.CurrentLoginResponce is read at the start and cleared before every return,
 * so a cached login lasts for one call only. Any failure becomes a per-job rejection built by
 * GetReturnListWithErorrInfo. AuthenticateUser separately maps a portal login result to
 * PortalLoginStatus.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Diagnostics.CodeAnalysis;
using MELRILIX.Galdalin.PSI.Infrastructure.Constants.Publishing;
using MELRILIX.Galdalin.PSI.Infrastructure.Provider.Publishing;
using Melrilix.Portal.UI.SDKCore.Common;
using Melrilix.Portal.UI.SDKCore.Dialogs;
using Melrilix.Portal.UI.SDKCore.UIClasses;
using Melrilix.Portal.UI.SDKCore.Views;
using MELRILIX.Nextgen.Portal.Service.Resource;
using Melrilix.Galdalin.Portal.Services.PortalAdmin;
using Melrilix.Galdalin.Portal.Services.PortalCredentialService;
using Melrilix.Galdalin.Portal.Services.PortalDocument;
using Melrilix.Galdalin.Portal.Services.PortalSecurityService;
using Melrilix.Portal.UI.Common;
using Melrilix.Portal.UI.Common.Resources;
using UserArea = Melrilix.Galdalin.Portal.Services.PortalSecurityService.UserArea;


namespace Melrilix.Portal.UI.SDKCore.Services
{
    public class PortalBatchPublishManagedService
    {
        /// <summary>
        /// Set by Initialize only when no WPF Application exists yet; the Dispatcher.Invoke calls
        /// in PublishToPortal then run against this instance through Application.Current.
        /// </summary>
        private System.Windows.Application _myapplication;
        /// <summary>
        /// Empty until Initialize runs; it must be set before the BatchPublishController is built,
        /// because the controller receives it as its working folder.
        /// </summary>
        string SdkTempFolder = string.Empty;
        #region public methods

        public PortalBatchPublishManagedService()
        {
           Utils.SetTLSProtocol();
            // Resource lookups on this thread, including UIResource and error descriptions, then
            // use the product culture rather than the host's.
            System.Globalization.CultureInfo language = new System.Globalization.CultureInfo(CultureProvider.ProductCultureName);
            Thread.CurrentThread.CurrentUICulture = language;
        }
        [SuppressMessage("Microsoft.Reliability", "CA2000:DisposeObjectsBeforeLosingScope")]
        public PortalOutBatchPublishDC PublishToPortal(PortalInBatchPublishDC fileListToPublish)
        {
            // Passing Guid.Empty means the credential lookup by user GUID is skipped, so the
            // request's own UserName and Password are used.
            return this.PublishToPortal(fileListToPublish, Guid.Empty);
        }

        [SuppressMessage("Microsoft.Reliability", "CA2000:DisposeObjectsBeforeLosingScope")]
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        public PortalOutBatchPublishDC PublishToPortal(PortalInBatchPublishDC fileListToPublish, Guid currentLoggedinUserGUID)
        {
            Utils.SetTLSProtocol();
            PortalServiceFactory proxy = null;
            try
            {
                // A cached login whose password has expired cannot be reused; it is dropped and
                // every job is rejected as UserCancelledOperation.
                if (PortalServiceFactory.CurrentLoginResponce != null &&
                    PortalServiceFactory.CurrentLoginResponce.LoginStatus == LoginStatus.PasswordExpired)
                {
                    PortalServiceFactory.CurrentLoginResponce = null;
                    return GetReturnListWithErorrInfo(fileListToPublish,  BatchPublishErrorCodes.UserCancelledOperation);
                }

                // With a cached login the factory reuses its token; otherwise a fresh factory is
                // built and a new login follows below.
                proxy = PortalServiceFactory.CurrentLoginResponce == null ? new PortalServiceFactory() : new PortalServiceFactory(PortalServiceFactory.CurrentLoginResponce.Token);
                // The same factory is shared with BatchEmailHelper for the rest of this call.
                BatchEmailHelper.ServiceFactory = proxy;

                proxy.InitiateExpiredTokenTimer();

                // Must precede any Dispatcher.Invoke and the controller, since it ensures
                // Application.Current exists and sets SdkTempFolder.
                Initialize();
                LoginResponse loginResponse = null;

                // General carries SourceProcessorSystemID, which the checks below dereference, so
                // a null General is rejected here.
                if (fileListToPublish.General == null)
                {
                    PortalServiceFactory.CurrentLoginResponce = null;
                    return GetReturnListWithErorrInfo(fileListToPublish, BatchPublishErrorCodes.SourceSystemIdNull);
                }

                bool isFirmAdmin = false;

                // Stored credentials are fetched only when no user name was supplied and a user
                // GUID was given; if none are found the fields stay blank.
                if (string.IsNullOrEmpty(fileListToPublish.UserName) &&
                    currentLoggedinUserGUID != Guid.Empty)
                {
                    using (PortalCredentialServiceClient serviceClient = new PortalCredentialServiceClient())
                    {
                        PortalLoginCredential cred =
                            serviceClient.GetPortalLoginCredentialByUserGuid(currentLoggedinUserGUID);
                        if (cred != null)
                        {
                            fileListToPublish.UserName = cred.UserName;
                            fileListToPublish.Password = cred.Password;
                        }
                    }
                }

                // Non-interactive runs cannot prompt, so blank or whitespace-only credentials are
                // rejected before any login attempt.
                if (fileListToPublish.mode == PortalInteractionMode.NonInteractive)
                {
                    if (fileListToPublish.UserName == null || fileListToPublish.UserName.Trim() == string.Empty || fileListToPublish.Password == null || fileListToPublish.Password.Trim() == string.Empty)
                    {
                        PortalServiceFactory.CurrentLoginResponce = null;
                        return GetReturnListWithErorrInfo(fileListToPublish, BatchPublishErrorCodes.BlankPasswordOrUserName);
                    }
                }

                if (PortalServiceFactory.CurrentLoginResponce == null)
                {
                    // In interactive and manual modes this attempt may fail on blank credentials;
                    // the failure branch below then falls back to the login dialog.
                    loginResponse = LoginDialog.AuthenticatePortalCredentialsNonInteractive(proxy, fileListToPublish.UserName, fileListToPublish.Password);
                }
                else
                {
                    loginResponse = PortalServiceFactory.CurrentLoginResponce;
                }

                if (loginResponse.LoginStatus == LoginStatus.Success)
                {
                    // Users of an integrated portal may publish only as firm-level admins; such
                    // users are forced into non-interactive mode, so no dialog is shown for them
                    // later.
                    if (LoginDialog.IsUserBelongstoIntegratedPortal(proxy, loginResponse))
                    {
                        if (loginResponse.User.AdminFlg && loginResponse.User.UserArea == UserArea.Firm)
                        {
                            fileListToPublish.mode = PortalInteractionMode.NonInteractive;
                            isFirmAdmin = true;
                        }
                        else
                        {
                            PortalServiceFactory.CurrentLoginResponce = null;
                            return GetReturnListWithErorrInfo(fileListToPublish, UIResource.SDKCore_Msg_PBPMSTheuserbelongstoanintegratedportalbutnotanadmininportal, BatchPublishErrorCodes.InvalidLogin);
                        }
                    }
                    else
                    {
                        isFirmAdmin = false;
                    }
                }
                else
                {
                    if (loginResponse.LoginStatus == LoginStatus.PasswordExpired)
                    {
                        PortalServiceFactory.CurrentLoginResponce = null;
                        return GetReturnListWithErorrInfo(fileListToPublish, BatchPublishErrorCodes.InvalidLogin);
                    }

                    // A failed login in non-interactive mode ends here, since the dialog below is
                    // reached only in interactive or manual modes.
                    if (fileListToPublish.mode == PortalInteractionMode.NonInteractive)
                    {
                        PortalServiceFactory.CurrentLoginResponce = null;
                        return GetReturnListWithErorrInfo(fileListToPublish, BatchPublishErrorCodes.InvalidLogin);
                    }
                    isFirmAdmin = false;
                    // Invoke blocks until the dialog closes on the UI thread; the lambda
                    // overwrites loginResponse, which is checked right after.
                    System.Windows.Application.Current.Dispatcher.Invoke(new Action(() =>
                    {
                        loginResponse = LoginDialog.AuthenticatePortalCredentials(proxy);
                    }));
                    // A null response is reported as UserCancelledOperation; a non-success
                    // response passes its own message through with InvalidLogin.
                    if (loginResponse == null || loginResponse.LoginStatus != LoginStatus.Success)
                    {
                        if (loginResponse == null)
                        {
                            PortalServiceFactory.CurrentLoginResponce = null;
                            return GetReturnListWithErorrInfo(fileListToPublish, BatchPublishErrorCodes.UserCancelledOperation);
                        }
                        else
                        {
                            PortalServiceFactory.CurrentLoginResponce = null;
                            return GetReturnListWithErorrInfo(fileListToPublish, loginResponse.Message, BatchPublishErrorCodes.InvalidLogin);
                        }
                    }
                }

                // The source system ID must match exactly one registered batch client application;
                // SingleOrDefault throws on duplicates, which the catch below reports as UnKnown.
                if (fileListToPublish.mode == PortalInteractionMode.NonInteractive)
                {
                    using (AdminServiceClient adminService = proxy.GetAdminService())
                    {
                        LuBatchClientApplication application = proxy.PortalServiceRetry<LuBatchClientApplicationList>(() => adminService.GetAllFromLuBatchClientApplication()).SingleOrDefault(c => c.ApplicationID == (int)fileListToPublish.General.SourceProcessorSystemID);
                        if (application == null)
                        {
                            PortalServiceFactory.CurrentLoginResponce = null;
                            return GetReturnListWithErorrInfo(fileListToPublish, string.Format(System.Globalization.CultureInfo.CurrentCulture, BatchPublishErrorCodes.SourceSystemIdNotSupported.GetMessageDescription(), fileListToPublish.General.SourceProcessorSystemID.ToString()), BatchPublishErrorCodes.SourceSystemIdNotSupported);
                        }
                    }
                }

                // Source system 8879 skips publishing entirely and instead resolves portal
                // integrations per client through GetPortalIntID.
                if ((int)fileListToPublish.General.SourceProcessorSystemID == 8879)
                {
                    PortalServiceFactory.CurrentLoginResponce = null;
                    return GetPortalIntID(loginResponse, fileListToPublish.Jobs, proxy);
                }
                PortalOutBatchPublishDC returnList = null;
                // The last argument equals isFirmAdmin in practice, because isFirmAdmin becomes
                // true only where the mode is also forced to NonInteractive.
                using (BatchPublishController publishController = new BatchPublishController(proxy, loginResponse, fileListToPublish, this.SdkTempFolder, fileListToPublish.mode == PortalInteractionMode.NonInteractive & isFirmAdmin))
                {
                    // NonInteractive parses and uploads with no UI at all.
                    if (fileListToPublish.mode == PortalInteractionMode.NonInteractive)
                    {
                        publishController.ParseFiles();
                        publishController.UploadFiles();
                    }
                    else if (fileListToPublish.mode == PortalInteractionMode.Interactive)
                    {
                        publishController.ParseFiles();
                        publishController.UploadFiles();
                        // The view opens only if some job needs permission elevation, has no
                        // upload status entry, or its first upload file is not in
                        // STATUS_COMPLETED; otherwise the result is returned without any UI.
                        if (publishController.MetadataToPublish.Any(c => c.IsPremissionElevationNeeded == true || !publishController.UploadStatus.ContainsKey(c.JobInGuid) || publishController.UploadStatus[c.JobInGuid].UploadFileList[0].TransferState != FileUploadProgress.STATUS_COMPLETED))
                        {
                            System.Windows.Application.Current.Dispatcher.Invoke(new Action(() =>
                            {
                                BatchPublishView publishView = new BatchPublishView(proxy, loginResponse, publishController);
                                publishView.ShowDialog();
                            }));
                        }
                    }
                    else if (fileListToPublish.mode == PortalInteractionMode.Manual)
                    {
                        // Manual mode parses only and always shows the view; UploadFiles is not
                        // called from here.
                        publishController.ParseFiles();
                        System.Windows.Application.Current.Dispatcher.Invoke(new Action(() =>
                        {
                            BatchPublishView publishView = new BatchPublishView(proxy, loginResponse, publishController);
                            publishView.ShowDialog();
                        }));
                    }
                    else
                    {
                        PortalServiceFactory.CurrentLoginResponce = null;
                        return GetReturnListWithErorrInfo(fileListToPublish, UIResource.SDKCore_Msg_PBPMSThegivenmodeisnotsupported, BatchPublishErrorCodes.UnKnown);
                    }
                    // The result is read inside the using block, before the controller is
                    // disposed.
                    returnList = publishController.PublishResult;
                }

                // Clears the cached login on the success path too, so the next call starts without
                // it.
                PortalServiceFactory.CurrentLoginResponce = null;
                GC.Collect();

                return returnList;
            }
            catch (Exception ex)
            {
                // Any exception rejects every job with UnKnown and the exception message as its
                // description.
                PortalServiceFactory.CurrentLoginResponce = null;
                return GetReturnListWithErorrInfo(fileListToPublish, ex.Message, BatchPublishErrorCodes.UnKnown);
            }

        }

        /// <summary>
        /// For each job, finds the portal linked to its client and, when one exists, inserts an
        /// integration record whose token GUID is returned as the job's description. Jobs without a
        /// portal can be bound afterwards to one portal chosen in SelectPortalView. The output
        /// array matches publishInputJobs index for index.
        /// </summary>
        private PortalOutBatchPublishDC GetPortalIntID(LoginResponse loginResponse, MJobs[] publishInputJobs, PortalServiceFactory factory)
        {
            bool hasJobWithoutPortal = false;
            MJobs fileListToPublish = null;
            BatchClientIntegrationList clientIntegrations = new BatchClientIntegrationList();

            using (AdminServiceClient adminService = factory.GetAdminService())
            {
                // Application 8879 must be registered; its integer ID is stamped on every search
                // entry built below.
                LuBatchClientApplication application = factory.PortalServiceRetry<LuBatchClientApplicationList>(() => adminService.GetAllFromLuBatchClientApplication()).SingleOrDefault(c => c.ApplicationID == 8879);
                foreach (MJobs job in publishInputJobs)
                {
                    clientIntegrations.Add(new BatchClientIntegration()
                    {
                        ClientGUID = job.ClientGuid,
                        ApplicationIntID = application.BatchClientApplicationIntID,
                        ClientID = job.ClientId,
                        ClientSubID = job.ClientSubId,
                        FirmIntID = loginResponse.User.FirmIntID
                    });
                }
                // The search result is later indexed by the job index i, so it has to hold one
                // entry per input job in input order.
                clientIntegrations = adminService.SearchBatchClientIntegration(clientIntegrations);
            }
            PortalOutBatchPublishDC returnList = new PortalOutBatchPublishDC();
            returnList.Jobs = new JobOut[publishInputJobs.Length];
            for (int i = 0; i < publishInputJobs.Count(); i++)
            {
                fileListToPublish = publishInputJobs[i];

                returnList.Jobs[i] = new JobOut();
                returnList.Jobs[i].Id = fileListToPublish.Id;
                returnList.Jobs[i].FileName = fileListToPublish.FileName;

                // An empty client GUID rejects the job before the portal lookup is consulted.
                if (fileListToPublish.ClientGuid == Guid.Empty)
                {
                    returnList.Jobs[i].ReturnStatus = PublishStatus.RejectFile;
                    returnList.Jobs[i].Description = MELRILIX.Nextgen.Portal.Service.Resource.Common.Portal_Info_ClientGUID_Invalid;
                }
                else if (clientIntegrations[i].PortalIntID == 0)
                {
                    returnList.Jobs[i].ReturnStatus = PublishStatus.RejectFile;
                    returnList.Jobs[i].Description = MELRILIX.Nextgen.Portal.Service.Resource.Common.Portal_SDK_publishListOutput_Description;
                    hasJobWithoutPortal = true;
                }
                else
                {
                    using (DocumentServiceClient documentService = factory.GetDocumentService())
                    {
                        AssureSignIntegration integration = new AssureSignIntegration();
                        integration.PortalIntID = clientIntegrations[i].PortalIntID;
                        integration.UserGuid = loginResponse.User.UserGUID;
                        integration.Mode = Melrilix.Galdalin.Portal.Services.PortalDocument.EntityMode.Insert;
                        // The returned token GUID becomes the accepted job's description, e.g. a
                        // job with a found portal ends as AcceptFile with that GUID as its text.
                        integration.TokenGuid = documentService.InsertAssureSignIntegration(integration);

                        returnList.Jobs[i].ReturnStatus = PublishStatus.AcceptFile;
                        returnList.Jobs[i].Description = integration.TokenGuid.ToString();
                    }
                }
            }

            if (hasJobWithoutPortal)
            {
                // Shown only when at least one job had no linked portal; a SelectedPortalIntID of
                // 0 leaves those jobs rejected.
                SelectPortalView view = new SelectPortalView(factory, loginResponse);
                view.ShowDialog();
                if (view.SelectedPortalIntID != 0)
                {
                    for (int j = 0; j < returnList.Jobs.Count(); j++)
                    {
                        fileListToPublish = publishInputJobs[j];
                        // Jobs still marked by the description set for unlinked clients are
                        // accepted against the chosen portal, so that resource string and this
                        // comparison must stay the same.
                        if (returnList.Jobs[j].Description == MELRILIX.Nextgen.Portal.Service.Resource.Common.Portal_SDK_publishListOutput_Description)
                        {

                            using (DocumentServiceClient documentService = factory.GetDocumentService())
                            {
                                AssureSignIntegration integration = new AssureSignIntegration();
                                integration.PortalIntID = view.SelectedPortalIntID;
                                integration.UserGuid = loginResponse.User.UserGUID;
                                integration.Mode = Melrilix.Galdalin.Portal.Services.PortalDocument.EntityMode.Insert;
                                integration.TokenGuid = documentService.InsertAssureSignIntegration(integration);

                                returnList.Jobs[j].ReturnStatus = PublishStatus.AcceptFile;
                                returnList.Jobs[j].Description = integration.TokenGuid.ToString();
                            }

                        }

                        // Inside the loop, once a portal was chosen, a batch client integration
                        // linking this job's client to the selected portal is added for each job,
                        // whether or not it was just accepted.
                        BatchClientIntegration batchClietn = new BatchClientIntegration();
                        batchClietn.FirmIntID = loginResponse.User.FirmIntID;
                        batchClietn.PortalIntID = view.SelectedPortalIntID;
                        batchClietn.ApplicationIntID = clientIntegrations[j].ApplicationIntID;
                        batchClietn.ClientID = fileListToPublish.ClientId;
                        batchClietn.ClientSubID = fileListToPublish.ClientSubId;
                        batchClietn.ClientGUID = fileListToPublish.ClientGuid;

                        factory.GetAdminService().AddBatchClientIntegration(batchClietn);
                    }
                }
            }
            return returnList;
        }

        /// <summary>
        /// Logs in without a dialog and reduces the portal's LoginResponse to a PortalLoginStatus
        /// with the portal's message as Description. Status and message are matched together:
        /// IncorrectAccountState with the no-active-portals message gives NoActivePortals, while
        /// IncorrectAccountState with any other message falls to Other. PasswordExpired is split
        /// further by message text.
        /// </summary>
        public PortalLoginResponse AuthenticateUser(string userId, string password)
        {
            Utils.SetTLSProtocol(); // Should get called everytime..as setting set by IFDS or Portal might have got disabled.
            // The new factory is also stored in BatchEmailHelper.ServiceFactory, replacing any
            // factory set by an earlier publish call.
            LoginResponse loginResponse = LoginDialog.AuthenticatePortalCredentialsNonInteractive(BatchEmailHelper.ServiceFactory = new PortalServiceFactory(), userId, password);

            PortalLoginResponse result = new PortalLoginResponse();
            result.Description = loginResponse.Message;

            if (loginResponse.LoginStatus == LoginStatus.Success)
            {
                result.LoginStatus = PortalLoginStatus.Success;
            }
            else if (loginResponse.LoginStatus == LoginStatus.IncorrectAccountState && loginResponse.Message == "You cannot login. There are no active portal(s) for the user.")
            {
                result.LoginStatus = PortalLoginStatus.NoActivePortals;
            }
            else if (loginResponse.LoginStatus == LoginStatus.PasswordExpired)
            {
                // Only these exact message texts select the narrower statuses; any other
                // PasswordExpired message yields IncorrectAccountState.
                if (loginResponse.Message == UIResource.SDKCore_Msg_FirmUserAccount)
                {
                    result.LoginStatus = PortalLoginStatus.FirmAccountLoginNotAllowed;
                }
                else if (loginResponse.Message == "You are not licensed to use this product. Please contact your Firm." || loginResponse.Message == "Your portal is temporarily unavailable. Please contact the firm.")
                {
                    result.LoginStatus = PortalLoginStatus.FullFlexFeatureUnavailable;
                }
                else
                {
                    result.LoginStatus = PortalLoginStatus.IncorrectAccountState;
                }
            }
            else if (loginResponse.LoginStatus == LoginStatus.PasswordMismatch)  // Password does not match the user's account.
            {
                result.LoginStatus = PortalLoginStatus.InvalidAccountCredentials;
            }
            else
            {
                result.LoginStatus = PortalLoginStatus.Other;
            }
            return result;
        }

        /// <summary>
        /// Uses the error code's own message description as the text for every job.
        /// </summary>
        private PortalOutBatchPublishDC GetReturnListWithErorrInfo(PortalInBatchPublishDC fileListToPublish, BatchPublishErrorCodes errorNumber)
        {
            return GetReturnListWithErorrInfo(fileListToPublish, errorNumber.GetMessageDescription(), errorNumber);
        }

        /// <summary>
        /// Builds a failure result with one JobOut per input job, each RejectFile and carrying the
        /// same message and the numeric error code formatted as a string. Jobs must be non-null; an
        /// empty Jobs array yields an empty result.
        /// </summary>
        private PortalOutBatchPublishDC GetReturnListWithErorrInfo(PortalInBatchPublishDC fileListToPublish, string errorMessage, BatchPublishErrorCodes errorNumber)
        {
            PortalOutBatchPublishDC errorReturn = new PortalOutBatchPublishDC();
            errorReturn.Jobs = new JobOut[fileListToPublish.Jobs.Length];
            for (int i = 0; i < fileListToPublish.Jobs.Length; i++)
            {
                errorReturn.Jobs[i] = new JobOut();
                errorReturn.Jobs[i].ErrorDescription = errorMessage;
                errorReturn.Jobs[i].ErrorNumber = ((int)errorNumber).ToString(System.Globalization.CultureInfo.CurrentCulture);
                errorReturn.Jobs[i].FileName = fileListToPublish.Jobs[i].FileName;
                errorReturn.Jobs[i].Id = fileListToPublish.Jobs[i].Id;
                errorReturn.Jobs[i].ReturnStatus = MELRILIX.Galdalin.PSI.Infrastructure.Constants.Publishing.PublishStatus.RejectFile;
            }
            return errorReturn;
        }
       #endregion

        /// <summary>
        /// Creates a WPF Application only when none is running, so hosts without one can still show
        /// dialogs through Application.Current.Dispatcher. OnExplicitShutdown keeps that
        /// application alive after the login or publish windows close.
        /// </summary>
        private void Initialize()
        {
            if (System.Windows.Application.Current == null)
            {
                _myapplication = new System.Windows.Application();
                _myapplication.ShutdownMode = ShutdownMode.OnExplicitShutdown;
            }
            // The working folder is PortalSDK under the user's Personal folder; it is created if
            // missing and left in place otherwise.
            SdkTempFolder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), "PortalSDK");
            if (!System.IO.Directory.Exists(SdkTempFolder))
            {
                System.IO.Directory.CreateDirectory(SdkTempFolder);
            }
        }
    }
}
