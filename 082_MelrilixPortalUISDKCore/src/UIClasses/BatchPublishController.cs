/*
 * Publishes a batch of local files to portals. Each input file is copied to a temporary folder,
 * its client mapping is resolved to a portal and folder, its metadata is validated through a
 * presenter, and then it is uploaded on the thread pool while the caller waits; the result is
 * recorded per job. The constructor loads the user's permissions and portals, ParseFiles builds
 * the per-job state, and UploadFiles calls Validate, queues the uploads and blocks until every
 * queued upload finishes. JobDetails, keyed by input job Id, ties each input job to its metadata
 * and to its output entry. PublishResult.Jobs keeps the input order, and UploadStatus collects the
 * upload information that Validate produced. UpdateMapping writes portal mapping changes back
 * through the admin service under a lock shared by all instances.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using Melrilix.Galdalin.Portal.Services;
using Melrilix.Galdalin.Portal.Services.PortalAdmin;
using Melrilix.Galdalin.Portal.Services.PortalDocument;
using Melrilix.Galdalin.Portal.Services.PortalSecurityService;
using Melrilix.Portal.UI.SDKCore.Common;
using Melrilix.Portal.UI.SDKCore.Views;
using MELRILIX.Nextgen.Portal.Service.Resource;
using MELRILIX.Galdalin.PSI.Infrastructure;
using MELRILIX.Galdalin.PSI.Infrastructure.Constants;
using MELRILIX.Galdalin.PSI.Infrastructure.Constants.Publishing;
using MELRILIX.Galdalin.PSI.Infrastructure.Provider.Publishing;

namespace Melrilix.Portal.UI.SDKCore.UIClasses
{
    /// <summary>
    /// Acts as the presenter's view and exposes the login through ILoginInfo. UploadFiles only
    /// works on entries that ParseFiles created, so ParseFiles must run first; an instance is meant
    /// for one batch.
    /// </summary>
    internal sealed class BatchPublishController : IDisposable,ILoginInfo
    {
        /// <summary>
        /// Input batch; its Jobs array length fixes the size of PublishResult.Jobs in the
        /// constructor.
        /// </summary>
        public PortalInBatchPublishDC PublishInput;
        /// <summary>
        /// Output batch; Jobs[i] is filled by ParseFiles for the i-th input job, and its status
        /// fields are later changed by Validate and by the upload workers.
        /// </summary>
        public PortalOutBatchPublishDC PublishResult;
        public LoginResponse LoginResponse;
        /// <summary>
        /// Every job whose file was copied successfully adds one Metadata here, in input order,
        /// including jobs that later fail validation.
        /// </summary>
        public MetadataList MetadataToPublish;
        /// <summary>
        /// Keyed by input job Id. Metadata is null for jobs whose file was missing or could not be
        /// copied, and every later step skips those jobs. Two input jobs with the same Id make Add
        /// throw while parsing.
        /// </summary>
        internal Dictionary<Guid, JobDetail> JobDetails;
        /// <summary>
        /// Filled by Validate and returned from it, so UploadFiles and the silent-mode cleanup both
        /// read this same dictionary, not a copy.
        /// </summary>
        public Dictionary<Guid, UploadInformation> UploadStatus;

        /// <summary>
        /// Held per controller instance. UploadFiles sets it to the number of validated entries,
        /// then counts it down once per skipped entry and once per finished worker.
        /// </summary>
        private int _pendingUploadsCount = 0;
        private PortalServiceFactory _factory;
        private string _sdkTempFolder;
        private bool _isNonInteractiveIntegratedPortalUser;
        /// <summary>
        /// Set only by ParseFiles when PublishInput.General is present; UpdateMapping does nothing
        /// while it is null.
        /// </summary>
        private LuBatchClientApplicationList _allClientApplications;
        /// <summary>
        /// Per-portal cache used by GetCollaborationFolder, so each portal's templates are fetched
        /// and extended at most once.
        /// </summary>
        private Dictionary<long, PortalCollaborationTemplate> CollaborationTemplates;
        /// <summary>
        /// Stays null for non-interactive integrated users, because Intitialize skips loading it
        /// for them.
        /// </summary>
        public SecurityGroupPermissionList Permissions { get; private set; }
        /// <summary>
        /// Portals the user may add to, with a placeholder entry at index 0. When it is null,
        /// ParseFiles skips the permission check on mapped portals.
        /// </summary>
        public ManagePortalInformationList AllPortals { get; private set; }
        private PublishDocumentsPresenter _publishDocumentPresenter;
        /// <summary>
        /// Set by ParseFiles. In interactive mode it is looked up from the client applications
        /// list; otherwise it is taken directly from the source system id. When it has no value,
        /// the mapping search is skipped.
        /// </summary>
        public Nullable<long> CurrentBatchClientApplicationIntID;
        /// <summary>
        /// Maps a job key to its client integration. A null value means the key was searched for
        /// but no integration came back.
        /// </summary>
        public Dictionary<string, BatchClientIntegration> mappingSearchResult;
        /// <summary>
        /// Static, so UpdateMapping calls are serialized across every controller instance, not only
        /// within this one.
        /// </summary>
        private static object mappingLockObject = new object();
        private bool _isdisposed;
        /// <summary>
        /// Can run only once, guarded by _isdisposed. JobDetails and CollaborationTemplates are
        /// cleared without a null check. _allClientApplications is null-checked because ParseFiles
        /// may not have set it. Permissions and AllPortals are null-checked because Intitialize
        /// leaves them unset for non-interactive integrated users.
        /// </summary>
        public void Dispose()
        {
            if (!_isdisposed)
            {
                PublishInput = null;
                PublishResult = null;
                LoginResponse = null;
                JobDetails.Clear();
                JobDetails = null;
                _factory = null;
                if (_allClientApplications != null)
                {
                    _allClientApplications.Clear();
                }
                _allClientApplications = null;
                CollaborationTemplates.Clear();
                CollaborationTemplates = null;
                _publishDocumentPresenter = null;
                if (this.Permissions != null)
                {
                    this.Permissions.Clear();
                    this.Permissions = null;
                }
                if (this.AllPortals != null)
                {
                    this.AllPortals.Clear();
                    this.AllPortals = null;
                }
                _isdisposed = true;
            }
        }

        public BatchPublishController(PortalServiceFactory factory, LoginResponse response, PortalInBatchPublishDC publishInput, string sdkTempFolder, bool isNonInteractiveIntegratedPortalUser)
        {
            // The constructor stores its inputs before any presenter call, because Intitialize and
            // the later methods read them.
            _factory = factory;
            PublishInput = publishInput;
            _sdkTempFolder = sdkTempFolder;
            LoginResponse = response;
            _isNonInteractiveIntegratedPortalUser = isNonInteractiveIntegratedPortalUser;
            MetadataToPublish = new MetadataList();
            JobDetails = new Dictionary<Guid, JobDetail>();
            PublishResult = new PortalOutBatchPublishDC();
            this.UploadStatus = new Dictionary<Guid, UploadInformation>();
            // Sized to the input job count, so ParseFiles can write slot i for the i-th job; an
            // input with no jobs gives an empty array.
            PublishResult.Jobs = new MELRILIX.Galdalin.PSI.Infrastructure.Provider.Publishing.JobOut[PublishInput.Jobs.Length];
            CollaborationTemplates = new Dictionary<long, PortalCollaborationTemplate>();
            _publishDocumentPresenter = new PublishDocumentsPresenter(_factory);
            // The view is assigned before Intitialize runs, so the presenter calls made there
            // already see this controller.
            _publishDocumentPresenter.View = this;
            Intitialize();
        }

        public void Intitialize()
        {
            // Non-interactive integrated users get no permission or portal lists; later code
            // treats the null lists as "no check".
            if (!_isNonInteractiveIntegratedPortalUser)
            {
                Permissions = _publishDocumentPresenter.GetPermissionsFortheCurrentUser(true);
                AllPortals = _publishDocumentPresenter.GetPortalsWithAddPermission(Permissions);
                // Adds a placeholder portal with id -1 and an empty name at the front. This shifts
                // the real portals to index 1 onward, and no real mapping will match it.
                AllPortals.Insert(0, new ManagePortalInformation() { PortalIntID = -1, PortalName = string.Empty });
            }
        }

        /// <summary>
        /// Returns the cached template for the portal when one exists. Otherwise it fetches the
        /// firm's templates and appends the portal's custom folders to them.
        /// </summary>
        public PortalCollaborationTemplate GetCollaborationFolder(long portalIntID)
        {
            PortalCollaborationTemplate template;
            if (this.CollaborationTemplates.TryGetValue(portalIntID, out template))
            {
                return template;
            }
            // The fetch is scoped to the logged-in user's firm and to the requested portal.
            template = _publishDocumentPresenter.GetFolderTemplates(LoginResponse.User.FirmIntID, portalIntID);
            // When custom folders are present, the template must hold at least one collaboration
            // folder template, because each folder is copied field by field into the detail list
            // of the first one.
            if (template.PortalCustomFolders != null)
            {
                foreach (PortalCustomFolder folder in template.PortalCustomFolders)
                {
                    CollaborationFolderTemplateDetail newRootDetail = new CollaborationFolderTemplateDetail();
                    newRootDetail.CollaborationFolderTemplateDetailGUID = folder.PortalCustomFolderGUID;
                    newRootDetail.CreatedBy = folder.CreatedBy;
                    newRootDetail.CreatedDtTm = folder.CreatedDtTm;
                    newRootDetail.FirmIntID = folder.FirmIntID;
                    newRootDetail.FolderLevel = folder.FolderLevel;
                    newRootDetail.HasPermission = folder.HasPermission;
                    newRootDetail.IsSecured = folder.IsSecured;
                    newRootDetail.LastUpdatedBy = folder.LastUpdatedBy;
                    newRootDetail.LastUpdatedDtTm = folder.LastUpdatedDtTm;
                    newRootDetail.Name = folder.Name;
                    newRootDetail.ParentFolderTemplateDetailGUID = folder.ParentFolderGUID;
                    newRootDetail.FolderColorID = folder.FolderColorID;
                    newRootDetail.Timestamp = folder.Timestamp;
                    template.CollaborationFolderTemplates[0].collaborationFolderTemplateDetails.Add(newRootDetail);
                }
            }
            // The fetched template is cached only after the folders are appended, so a cache hit
            // returns the extended template and the folders are never added twice.
            this.CollaborationTemplates.Add(portalIntID, template);
            return template;
        }

        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        public void ParseFiles()
        {
            mappingSearchResult = new Dictionary<string, BatchClientIntegration>();
            bool allowElevatedPermissionFlg = false;
            // Without General there is no source system to match, so no mappings are searched and
            // _allClientApplications stays null.
            if (PublishInput.General != null)
            {
                using (AdminServiceClient adminService = _factory.GetAdminService())
                {
                    // The firm configuration decides whether interactive users may be offered a
                    // permission elevation for a mapped portal they cannot add to.
                    var firmConfig = _factory.PortalServiceRetry(() => adminService.GetFirmConfigurationByFirmID(LoginResponse.User.FirmIntID));
                    if (firmConfig != null)
                    {
                        allowElevatedPermissionFlg = firmConfig.AllowElevatedPermissionFlg;
                    }
                    _allClientApplications = _factory.PortalServiceRetry(() => adminService.GetAllFromLuBatchClientApplication());
                    if (!_isNonInteractiveIntegratedPortalUser)
                    {
                        // SingleOrDefault throws if two client applications share the same
                        // ApplicationID, and returns null when none matches, which leaves the id
                        // without a value.
                        var clientApplication = _allClientApplications.SingleOrDefault(c => c.ApplicationID == (int)PublishInput.General.SourceProcessorSystemID);
                        CurrentBatchClientApplicationIntID = clientApplication != null ? (Nullable<long>)clientApplication.BatchClientApplicationIntID : default(Nullable<long>);
                    }
                    else
                    {
                        CurrentBatchClientApplicationIntID = (long)(int)PublishInput.General.SourceProcessorSystemID;
                    }
                    if (CurrentBatchClientApplicationIntID.HasValue)
                    {
                        BatchClientIntegrationList clientIntegration = new BatchClientIntegrationList();
                        BatchClientIntegration search;
                        // Builds one search entry per distinct job key. For example, three jobs
                        // for the same client produce one search entry and one null placeholder in
                        // mappingSearchResult.
                        foreach (var jobin in PublishInput.Jobs)
                        {
                            string Key = jobin.GetKey();
                            if (!mappingSearchResult.ContainsKey(Key))
                            {
                                search = new BatchClientIntegration();
                                search.ClientGUID = jobin.ClientGuid;
                                search.ApplicationIntID = CurrentBatchClientApplicationIntID.Value;
                                search.ClientID = jobin.ClientId;
                                search.ClientSubID = jobin.ClientSubId;
                                search.FirmIntID = LoginResponse.User.FirmIntID;
                                clientIntegration.Add(search);
                                // Every job key is pre-seeded with null. That lets the per-job
                                // loop below index mappingSearchResult safely whenever the
                                // dictionary is non-empty, and it leaves unmatched keys null.
                                mappingSearchResult.Add(Key, null);
                            }
                        }
                        // The search is done once for the whole batch; each integration that is
                        // returned replaces the placeholder stored under its own key.
                        clientIntegration = adminService.SearchBatchClientIntegration(clientIntegration);
                        foreach (var integration in clientIntegration)
                        {
                            mappingSearchResult[integration.GetKey()] = integration;
                        }
                    }
                }
            }
            // Index into PublishResult.Jobs. Each branch below advances it exactly once per job,
            // so output slot i always matches input job i.
            int currentIndex = 0;
            foreach (var jobin in PublishInput.Jobs)
            {
                Metadata metadataObject = new Metadata();
                var jobOut = new MELRILIX.Galdalin.PSI.Infrastructure.Provider.Publishing.JobOut();
                PublishResult.Jobs[currentIndex] = jobOut;
                jobOut.Id = jobin.Id;
                jobOut.FileName = jobin.FileName;
                if (File.Exists(jobin.FileName))
                {
                    // The copy gets a new GUID file name that keeps the original extension, so
                    // files with the same name from different folders do not collide in the
                    // temporary folder.
                    string iCopiedToFilePath = Path.Combine(_sdkTempFolder, Guid.NewGuid() + Path.GetExtension(jobin.FileName));
                    try
                    {
                        File.Copy(jobin.FileName, iCopiedToFilePath);
                        // The read-only bit is cleared on the copy so that the copy can later be
                        // deleted or modified.
                        ResetReadOnlyAttributeOfFileIfAny(iCopiedToFilePath);
                    }
                    catch (Exception ex)
                    {
                        jobOut.ErrorDescription = ex.Message;
                        jobOut.ReturnStatus = PublishStatus.Failed;
                        JobDetails.Add(jobin.Id, new JobDetail(jobin, null, jobOut));
                        currentIndex++;
                        continue;
                    }
                    jobOut.ReturnStatus = PublishStatus.Failed;  //fail only in the cases like validation error or error during publish. Its change to success at the end if everything is as planned.
                    metadataObject = new Metadata();
                    metadataObject.IsSelected = true;
                    metadataObject.FilePath = iCopiedToFilePath;
                    metadataObject.JobInGuid = jobin.Id;
                    metadataObject.Name = Path.GetFileName(jobin.FileName);
                    metadataObject.ReadOnlyModeFlg = "T";  //So that it will not checkOut to the files that are uploaded to power user portal from Office12 client or NEXTGEN client
                    metadataObject.Overwrite = jobin.Overwrite;

                    // Mapping is applied only when a search ran and this job's key came back
                    // resolved. Otherwise PortalIntID is left as the Metadata default, and
                    // Validate reports the job as having no mapping.
                    if (mappingSearchResult != null && mappingSearchResult.Count > 0 && mappingSearchResult[jobin.GetKey()] != null && mappingSearchResult[jobin.GetKey()].Resolved)
                    {
                        var mapping = mappingSearchResult[jobin.GetKey()];
                        // The permission check runs only when AllPortals was loaded, that is, for
                        // interactive users, and fails when the mapped portal is not among the
                        // portals the user may add to.
                        if (AllPortals != null && AllPortals.SingleOrDefault(c => c.PortalIntID == mapping.PortalIntID) == null)
                        {
                            if (PublishInput.mode == PortalInteractionMode.Silent)
                            {
                                // In silent mode an unauthorized mapped portal fails the job
                                // immediately. The job gets no JobDetail entry, so it appears only
                                // in PublishResult.Jobs with the security error.
                                jobOut.ErrorDescription = BatchPublishErrorCodes.SecurityException.GetMessageDescription();
                                jobOut.ErrorNumber = ((int)BatchPublishErrorCodes.SecurityException).ToString(CultureInfo.CurrentCulture);
                                jobOut.ReturnStatus = PublishStatus.Failed;
                                currentIndex++;
                                continue;
                            }
                            else if (PublishInput.mode != PortalInteractionMode.Silent && allowElevatedPermissionFlg)
                            {
                                metadataObject.PortalIntID = mapping.PortalIntID;
                                metadataObject.PortalName = mapping.PortalName;
                                metadataObject.FolderGuid = mapping.FolderGuid;
                                metadataObject.FolderName = mapping.FolderName;
                                metadataObject.IsPremissionElevationNeeded = true;
                                metadataObject.IsPremissionElevationResolved = false;

                            }
                            else
                            {
                                // Without elevation the portal is not assigned, so Validate later
                                // reports this job as having no mapping.
                                metadataObject.HasPermissionProblems = true;
                            }
                        }
                        else
                        {
                            metadataObject.PortalIntID = mapping.PortalIntID;
                            metadataObject.FolderGuid = mapping.FolderGuid;
                            if (PublishInput.mode != PortalInteractionMode.Silent)  //for background publish we should not incorporate the folder/portal that client has given for the window display
                            {
                                metadataObject.PortalName = mapping.PortalName;
                                metadataObject.FolderName = mapping.FolderName;
                            }
                        }
                    }
                    // Example: with a source system id of GoFileRoomDesktop, the comment reads
                    // "Uploaded from GoFileRoomDesktop.", using the enum name.
                    metadataObject.Comments = PublishInput.General == null ? "Uploaded from unknown application." : "Uploaded from " + PublishInput.General.SourceProcessorSystemID.ToString() + ".";

                    //Task logs should display which application performed the publish
                    if (PublishInput.General != null)
                    {
                        // The numeric source system id, formatted as a string, is stored in
                        // CheckOutuser.
                        metadataObject.CheckOutuser = ((int)PublishInput.General.SourceProcessorSystemID).ToString(CultureInfo.CurrentCulture);
                    }
                    this.MetadataToPublish.Add(metadataObject);
                    currentIndex++;
                }
                else
                {
                    // A missing source file fails the job with the generic error number and null
                    // metadata, and no copy is made.
                    jobOut.ErrorDescription = "File not found.";
                    jobOut.ErrorNumber = CommonConstants.ZERO_ERROR_NUMBER.ToString(CultureInfo.CurrentCulture);  // adding ToString() for calling String.Format()
                    jobOut.ReturnStatus = PublishStatus.Failed;
                    JobDetails.Add(jobin.Id, new JobDetail(jobin, null, jobOut));
                    currentIndex++;
                    continue;
                }
                // Reached only for jobs whose copy succeeded and that did not fail the silent-mode
                // permission check.
                JobDetails.Add(jobin.Id, new JobDetail(jobin, metadataObject, jobOut));
            }
        }

        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        public static void ResetReadOnlyAttributeOfFileIfAny(string filePath)
        {
            try
            {
                FileAttributes attributes = File.GetAttributes(filePath);
                if ((attributes & FileAttributes.ReadOnly) > 0)
                {
                    File.SetAttributes(filePath, attributes & ~(FileAttributes.ReadOnly));
                }
            }
            catch { }
        }

        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        public void UploadFiles()
        {
            foreach (KeyValuePair<Guid, JobDetail> jobDetails in JobDetails)
            {
                if (jobDetails.Value.Metadata == null)
                {
                    continue;
                }
                // The GUID must be assigned before the email registration below and before
                // Validate, because both read FileGUID.
                jobDetails.Value.Metadata.FileGUID = Guid.NewGuid();
                jobDetails.Value.Metadata.FirmIntID = LoginResponse.User.FirmIntID;
            }
            // Registers one email entry per job with metadata, marked as not completed, including
            // jobs that Validate will reject.
            BatchEmailHelper.AddBatch(JobDetails.Values.Where(x => x.Metadata != null).Select(x => new EmailData()
                {
                    FileGuid = x.Metadata.FileGUID,
                    FileName = x.Metadata.Name,
                    FirmIntID = x.Metadata.FirmIntID,
                    FolderGuid = x.Metadata.FolderGuid,
                    FolderPath = x.Metadata.FolderPathString,
                    PortalIntID = x.Metadata.PortalIntID,
                    UserID = LoginResponse.User.UserID,
                    UploadCompleted = false
                }).ToList());
            Dictionary<Guid, UploadInformation> filesForPublish = Validate();
            // Example: if Validate returns three entries and one is a duplicate, the count starts
            // at 3, the loop lowers it to 2, and each of the two workers lowers it once; the
            // worker that brings it to 0 sets the event.
            _pendingUploadsCount = filesForPublish.Count;
            ManualResetEvent allUploadsCompletedEvent = new ManualResetEvent(false);
            foreach (KeyValuePair<Guid, UploadInformation> kvp in filesForPublish)
            {
                //If there is error in the file in file size, file name or duplicate file then don't upload.
                if (kvp.Value.UploadFileList[0].HasError || kvp.Value.UploadFileList[0].IsDuplicate)
                {
                    BatchEmailHelper.SendEmailOnBatchCompletion(kvp.Value.UploadFileList[0].FileInfo.FileGUID, true);
                    Interlocked.Decrement(ref _pendingUploadsCount);
                    continue;
                }
                ThreadPool.QueueUserWorkItem(state =>
                {
                    // The pair is passed as the work-item state, so each worker gets its own entry
                    // rather than a shared loop variable.
                    KeyValuePair<Guid, UploadInformation> kvpInfo = (KeyValuePair<Guid, UploadInformation>)state;
                    try
                    {
                        // Only a successful upload sets the job to Success; otherwise the Failed
                        // status set by ParseFiles stays.
                        _publishDocumentPresenter.UploadToPortal(kvpInfo.Value, null, false);
                        JobDetails[kvpInfo.Key].JobOut.ReturnStatus = PublishStatus.Success;
                        kvpInfo.Value.UploadFileList[0].TransferState = FileUploadProgress.STATUS_COMPLETED;
                    }
                    catch (Exception ex)
                    {
                        kvpInfo.Value.UploadFileList[0].HasError = true;
                        kvpInfo.Value.UploadFileList[0].TransferState = FileUploadProgress.STATUS_ERROR;
                        kvpInfo.Value.UploadFileList[0].ErrorMessage = ServiceMessageProvider.GetString(ex.Message);
                        JobDetails[kvpInfo.Key].JobOut.ReturnStatus = PublishStatus.Failed;
                        JobDetails[kvpInfo.Key].JobOut.ErrorDescription = ex.Message;
                        JobDetails[kvpInfo.Key].JobOut.ErrorNumber = CommonConstants.ZERO_ERROR_NUMBER.ToString(CultureInfo.CurrentCulture); // adding ToString() for calling String.Format()
                    }
                    finally
                    {
                        // The decrement is in finally, so a failing upload still counts down and
                        // the waiting caller is released.
                        if (Interlocked.Decrement(ref _pendingUploadsCount) == 0)
                        {
                            allUploadsCompletedEvent.Set();
                        }
                    }
                }, kvp);
            }
            // When every entry was skipped the count is already 0 and no worker will set the
            // event, so the wait is skipped.
            if (_pendingUploadsCount > 0)
            {
                allUploadsCompletedEvent.WaitOne();
            }
            // Only copies listed in UploadStatus are deleted, and each delete error is ignored.
            if (PublishInput.mode == PortalInteractionMode.Silent)
            {
                //As the publish is completed for the publish input, delete the files that was created in the tempelate path.
                foreach (KeyValuePair<Guid, UploadInformation> kvp in UploadStatus)
                {
                    try
                    {
                        File.Delete(kvp.Value.UploadFileList[0].FileInfo.FilePath);
                    }
                    catch
                    { }
                }
            }
        }

        /// <summary>
        /// Records that a job's client should map to the given portal. It updates an existing
        /// resolved integration when the portal differs, or creates a new integration when the job
        /// carries a client GUID or id.
        /// </summary>
        public void UpdateMapping(MJobs jobin, long portalIntId)
        {
            // A non-null _allClientApplications means ParseFiles ran with General present, so
            // mappingSearchResult and PublishInput.General can be used below.
            if (_allClientApplications != null)
            {
                string key = jobin.GetKey();
                BatchClientIntegration integrationToUpdate;
                lock (mappingLockObject)
                {
                    if (mappingSearchResult.TryGetValue(key, out integrationToUpdate) && integrationToUpdate != null && integrationToUpdate.Resolved)
                    {
                        if (integrationToUpdate.PortalIntID != portalIntId)
                        {
                            // The cached entry is changed first. The service record is then
                            // fetched again by its id and saved with the new portal, and the fetch
                            // goes through the retry wrapper.
                            integrationToUpdate.PortalIntID = portalIntId;
                            using (AdminServiceClient adminService = _factory.GetAdminService())
                            {
                                BatchClientIntegration bindedValue = _factory.PortalServiceRetry(() => adminService.GetBatchClientIntegrationByBatchClientIntegrationIntID(integrationToUpdate.BatchClientIntegrationIntID, LoginResponse.User.FirmIntID)[0]);
                                bindedValue.PortalIntID = portalIntId;
                                adminService.UpdateBatchClientIntegration(bindedValue);
                            }
                        }
                    }
                    else if (jobin.ClientGuid != Guid.Empty || !string.IsNullOrEmpty(jobin.ClientId))
                    {
                        var clientApplication = _allClientApplications.SingleOrDefault(c => c.ApplicationID == (int)PublishInput.General.SourceProcessorSystemID);
                        if (clientApplication != null)
                        {
                            using (AdminServiceClient adminService = _factory.GetAdminService())
                            {
                                integrationToUpdate = new BatchClientIntegration()
                                {
                                    FirmIntID = LoginResponse.User.FirmIntID,
                                    PortalIntID = portalIntId,
                                    ApplicationIntID = clientApplication.BatchClientApplicationIntID,
                                    ClientName = string.Empty,
                                    ClientGUID = jobin.ClientGuid == Guid.Empty ? default(Nullable<Guid>) : jobin.ClientGuid,
                                    ClientID = string.IsNullOrEmpty(jobin.ClientId) ? null : jobin.ClientId,
                                    ClientSubID = string.IsNullOrEmpty(jobin.ClientSubId) ? null : jobin.ClientSubId
                                };
                                integrationToUpdate.BatchClientIntegrationIntID = adminService.AddBatchClientIntegration(integrationToUpdate);
                            }
                            // The new integration, carrying the id returned by the service, is
                            // cached under the job key, so a later call with the same key reads it
                            // from the cache.
                            mappingSearchResult[key] = integrationToUpdate;
                        }
                    }
                }
            }
        }

        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        public Dictionary<Guid, UploadInformation> Validate()
        {
            foreach (var jobDetail in JobDetails)
            {
                if (jobDetail.Value.Metadata != null && !jobDetail.Value.Metadata.IsPremissionElevationNeeded)
                {
                    // Jobs without a portal get an error number and description but are not added
                    // to UploadStatus. Their status stays Failed from ParseFiles, and they are
                    // never uploaded.
                    if (jobDetail.Value.Metadata.PortalIntID == 0)  // the GUID didn't resolve to a valid Portal mapping
                    {
                        jobDetail.Value.JobOut.ErrorNumber = ((int)BatchPublishErrorCodes.BatchClientMappingNotAvailable).ToString(CultureInfo.CurrentCulture);  // adding ToString() for calling String.Format()
                        jobDetail.Value.JobOut.ErrorDescription = BatchPublishErrorCodes.BatchClientMappingNotAvailable.GetMessageDescription();
                    }
                    else
                    {
                        Metadata metadataObj = jobDetail.Value.Metadata;
                        metadataObj.FileArea = "C";
                        metadataObj.SourceFileName = metadataObj.Name;
                        // "P" is the source code used when none of the three recognized source
                        // systems below matches, or when the user is non-interactive or General is
                        // missing.
                        metadataObj.Source = "P";
                        if (!_isNonInteractiveIntegratedPortalUser && PublishInput.General != null)
                        {
                            if (PublishInput.General.SourceProcessorSystemID == SystemId.GoFileRoomDesktop)
                            {
                                metadataObj.Source = "G";
                            }
                            else if (PublishInput.General.SourceProcessorSystemID == SystemId.NextGenDesktop)
                            {
                                metadataObj.Source = "N";
                            }
                            else if (PublishInput.General.SourceProcessorSystemID == SystemId.WorkStationOnline)
                            {
                                metadataObj.Source = "W";
                            }
                        }
                        //Reset the expiration date. this is to ensure default expiry values are being set in a later phase.
                        metadataObj.ExpiryDate = null;
                        // Each job is validated as a single-file list, so index 0 is always this
                        // job's file in everything below.
                        UploadFile temporaryNewFile = new UploadFile();
                        temporaryNewFile.FileInfo = metadataObj;
                        temporaryNewFile.DuplicateFileList = null;
                        temporaryNewFile.ErrorDescription = string.Empty;
                        temporaryNewFile.HasError = false;
                        temporaryNewFile.IsDuplicate = false;
                        temporaryNewFile.OverwriteOrAppendFile = null;
                        temporaryNewFile.UploadType = FileUploadType.NewFile;
                        UploadFileList uploadFile = new UploadFileList();
                        uploadFile.Add(temporaryNewFile);
                        UploadInformation tempUploadInformation = new UploadInformation();
                        tempUploadInformation.UploadFileList = uploadFile;
                        tempUploadInformation.UploadAction = CurrentUploadAction.NoAction;
                        tempUploadInformation.UploadFileList[0].TransferState = FileUploadProgress.STATUS_PREPARING;
                        try
                        {
                            tempUploadInformation = _publishDocumentPresenter.ValidateMetadata(tempUploadInformation);
                        }
                        catch (Exception ex)
                        {
                            BatchEmailHelper.SendEmailOnBatchCompletion(tempUploadInformation.UploadFileList[0].FileInfo.FileGUID, true);
                            tempUploadInformation.UploadFileList[0].HasError = true;
                            tempUploadInformation.UploadFileList[0].TransferState = FileUploadProgress.STATUS_ERROR;
                            tempUploadInformation.UploadFileList[0].ErrorMessage = ServiceMessageProvider.GetString(ex.Message);
                            jobDetail.Value.JobOut.ErrorNumber = CommonConstants.ZERO_ERROR_NUMBER.ToString(CultureInfo.CurrentCulture); // adding ToString() for calling String.Format()
                            jobDetail.Value.JobOut.ErrorDescription = ex.Message;
                            jobDetail.Value.JobOut.ReturnStatus = PublishStatus.Failed;
                            UploadStatus.Add(jobDetail.Key, tempUploadInformation);
                            continue;
                        }

                        // The file size is read from the temporary copy after validation, so the
                        // copy must still exist at this point.
                        tempUploadInformation.UploadFileList[0].FileInfo.FileSize = new FileInfo(temporaryNewFile.FileInfo.FilePath).Length;
                        if (tempUploadInformation.UploadFileList[0].HasError)
                        {
                            tempUploadInformation.UploadFileList[0].TransferState = FileUploadProgress.STATUS_ERROR;
                            tempUploadInformation.UploadFileList[0].ErrorMessage = ServiceMessageProvider.GetString(tempUploadInformation.UploadFileList[0].ErrorDescription);
                            jobDetail.Value.JobOut.ErrorNumber = CommonConstants.ZERO_ERROR_NUMBER.ToString(CultureInfo.CurrentCulture); // adding ToString() for calling String.Format()
                            jobDetail.Value.JobOut.ErrorDescription = ServiceMessageProvider.GetString(tempUploadInformation.UploadFileList[0].ErrorDescription);
                            jobDetail.Value.JobOut.ReturnStatus = PublishStatus.Failed;
                            UploadStatus.Add(jobDetail.Key, tempUploadInformation);
                        }
                        else if (tempUploadInformation.UploadFileList[0].IsDuplicate)
                        {
                            // With Overwrite set, the duplicate is revalidated as an overwrite of
                            // the first existing file found, so DuplicateFileList must contain at
                            // least one entry.
                            if (jobDetail.Value.JobIn.Overwrite)
                            {
                                UploadFileList duplicateFileUploadList = new UploadFileList();
                                duplicateFileUploadList.Add(tempUploadInformation.UploadFileList[0]);
                                UploadInformation duplicateFileUploadInformation = new UploadInformation();
                                duplicateFileUploadInformation.UploadFileList = duplicateFileUploadList;
                                duplicateFileUploadInformation.UploadAction = CurrentUploadAction.NoAction;
                                duplicateFileUploadInformation.UploadFileList[0].SelectedDuplicateFileOption = FileUploadActions.DuplicateFileOverwrite;
                                duplicateFileUploadInformation.UploadFileList[0].UploadType = FileUploadType.DuplicateFileOverWrite;
                                duplicateFileUploadInformation.UploadFileList[0].OverwriteOrAppendFile = duplicateFileUploadInformation.UploadFileList[0].DuplicateFileList[0];
                                duplicateFileUploadInformation.UploadFileList[0].IsDuplicate = false;
                                duplicateFileUploadInformation.UploadFileList[0].TransferState = FileUploadProgress.STATUS_PREPARING;
                                duplicateFileUploadInformation = _publishDocumentPresenter.ValidateMetadata(duplicateFileUploadInformation);  // sets the folder on check / overwrite
                                // If the overwrite validation still reports an error or a
                                // duplicate, the job fails with the overwrite error code and the
                                // detailed message is appended after a blank line.
                                if (duplicateFileUploadInformation.UploadFileList[0].HasError || duplicateFileUploadInformation.UploadFileList[0].IsDuplicate)
                                {
                                    duplicateFileUploadInformation.UploadFileList[0].TransferState = FileUploadProgress.STATUS_ERROR;
                                    duplicateFileUploadInformation.UploadFileList[0].ErrorMessage = ServiceMessageProvider.GetString(duplicateFileUploadInformation.UploadFileList[0].ErrorDescription);
                                    jobDetail.Value.JobOut.ErrorNumber = ((int)BatchPublishErrorCodes.DuplicateFileOverwriteFailed).ToString(CultureInfo.CurrentCulture);  // adding ToString() for calling String.Format()
                                    jobDetail.Value.JobOut.ErrorDescription = BatchPublishErrorCodes.DuplicateFileOverwriteFailed.GetMessageDescription() + "\n\n" + ServiceMessageProvider.GetString(duplicateFileUploadInformation.UploadFileList[0].ErrorDescription);
                                    jobDetail.Value.JobOut.ReturnStatus = PublishStatus.Failed;
                                }
                                else
                                {
                                    duplicateFileUploadInformation.UploadFileList[0].TransferState = FileUploadProgress.STATUS_UPLOADING;
                                }
                                // Added in both outcomes. UploadFiles uploads it only if neither
                                // HasError nor IsDuplicate is set.
                                UploadStatus.Add(jobDetail.Key, duplicateFileUploadInformation);
                            }
                            else
                            {
                                // Without Overwrite a duplicate fails the job with the
                                // duplicate-file code and is kept in UploadStatus, so UploadFiles
                                // skips it and closes its email entry.
                                tempUploadInformation.UploadFileList[0].TransferState = FileUploadProgress.STATUS_ERROR;
                                tempUploadInformation.UploadFileList[0].ErrorMessage = ServiceMessageProvider.GetString(tempUploadInformation.UploadFileList[0].ErrorDescription);
                                jobDetail.Value.JobOut.ErrorNumber = ((int)BatchPublishErrorCodes.DuplicateFile).ToString(CultureInfo.CurrentCulture);  // adding ToString() for calling String.Format()
                                jobDetail.Value.JobOut.ErrorDescription = BatchPublishErrorCodes.DuplicateFile.GetMessageDescription();
                                jobDetail.Value.JobOut.ReturnStatus = PublishStatus.Failed;
                                UploadStatus.Add(jobDetail.Key, tempUploadInformation);
                            }
                        }
                        else
                        {
                            // A clean entry is marked uploading and added; this is the only path,
                            // apart from a successful overwrite, that leads to an upload.
                            tempUploadInformation.UploadFileList[0].TransferState = FileUploadProgress.STATUS_UPLOADING;
                            UploadStatus.Add(jobDetail.Key, tempUploadInformation);
                        }
                    }
                }
            }
            return UploadStatus;
        }

        /// <summary>
        /// Explicit interface member that gives the presenter the login held by this controller.
        /// </summary>
        LoginResponse ILoginInfo.LoginInfo
        {
            get { return LoginResponse; }
        }

        /// <summary>
        /// Links an input job, its metadata (null when the file was missing or the copy failed),
        /// and the output entry that is also stored in PublishResult.Jobs, so status changes made
        /// through it appear in the result.
        /// </summary>
        internal class JobDetail
        {
            public JobDetail(MJobs jobIn, Metadata metadata, MELRILIX.Galdalin.PSI.Infrastructure.Provider.Publishing.JobOut jobOut)
            {
                JobIn = jobIn;
                Metadata = metadata;
                JobOut = jobOut;
            }

            public MJobs JobIn { get; set; }
            public Metadata Metadata { get; set; }
            public MELRILIX.Galdalin.PSI.Infrastructure.Provider.Publishing.JobOut JobOut { get; set; }
        }
    }
}
