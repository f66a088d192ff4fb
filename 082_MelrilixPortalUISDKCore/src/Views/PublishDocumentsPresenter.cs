/*
 * Wraps portal admin and document service calls so that documents can be published to portals on
 * behalf of the user held in View. Each method opens a service client from the factory, and most
 * run the call through PortalServiceRetry. A SystemFaultContract fault is rethrown as an
 * ApplicationException carrying only the fault message; other exceptions pass through unchanged.
 * ValidateMetadata sends an upload with the ServerUpload action and keeps the caller's local-only
 * fields on the reply. UploadToPortal streams the file, sends the Complete action, updates the
 * batch and its completion email, and, when an OutlookFile is given, sets its download link.
 */
#region Imports

using System;
using System.ComponentModel;
using System.Globalization;
using System.IO;
using System.Linq;
using System.ServiceModel;
using Melrilix.Galdalin.Portal.Services.PortalDocument;
using Melrilix.Portal.UI.SDKCore.Common;
using Melrilix.Galdalin.Portal.Services;
using Melrilix.Portal.UI.Common.UIClasses;
using Melrilix.Galdalin.Portal.Services.PortalAdmin;
using Melrilix.Galdalin.Portal.Services.PortalSecurityService;
using Melrilix.Portal.UI.SDKCore.UIClasses;
using UserArea = Melrilix.Galdalin.Portal.Services.PortalSecurityService.UserArea;

#endregion

namespace Melrilix.Portal.UI.SDKCore.Views
{
    /// <summary>
    /// Holds no state of its own beyond the factory and the View, so one instance can serve several
    /// calls in turn.
    /// </summary>
    internal class PublishDocumentsPresenter
    {
        #region Fields

        /// <summary>
        /// Supplies every service client, the retry wrapper and the security-group permission
        /// lookup used below.
        /// </summary>
        private PortalServiceFactory serviceFactory;

        #endregion

        #region Constructors

        public PublishDocumentsPresenter(PortalServiceFactory serviceFactory)
        {
            this.serviceFactory = serviceFactory;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Must be set before calling any method except GetDefaultMetadata and
        /// SearchBatchClientIntegration, since the others read the user's IDs, area or email from
        /// LoginInfo.User.
        /// </summary>
        public ILoginInfo View { get; set; }

        #endregion

        #region Public methods

        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA2201:DoNotRaiseReservedExceptionTypes")]
        public SecurityGroupPermissionList GetPermissionsFortheCurrentUser(bool refresh = false)
        {
            try
            {
                // The refresh flag is passed straight to the factory along with the current user's
                // user and firm IDs.
                return serviceFactory.GetSecurityGroupPermissions(this.View.LoginInfo.User.UserIntID, this.View.LoginInfo.User.FirmIntID, refresh);
            }
            catch (System.ServiceModel.FaultException<Melrilix.Galdalin.Portal.Services.PortalAdmin.SystemFaultContract> ex)
            {
                throw new System.ApplicationException(ex.Message);
            }
        }

        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA2201:DoNotRaiseReservedExceptionTypes")]
        public long GetPortalByTaxClientID(long firmIntID, string taxClientID)
        {
            // Stays 0 unless the service call returns a value.
            var result = 0L;

            try
            {
                using (AdminServiceClient adminService = serviceFactory.GetAdminService())
                {
                    result = this.serviceFactory.PortalServiceRetry(() =>
                    {
                        // The firm sent to the service is the logged-in user's FirmIntID taken
                        // from View.
                        return adminService.GetPortalByTaxClientID(this.View.LoginInfo.User.FirmIntID, taxClientID);
                    });
                }

                return result;
            }
            catch (System.ServiceModel.FaultException<Melrilix.Galdalin.Portal.Services.PortalAdmin.SystemFaultContract> ex)
            {
                throw new System.ApplicationException(ex.Message);
            }
        }

        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA2201:DoNotRaiseReservedExceptionTypes")]
        public ManagePortalInformationList GetPortalsWithAddPermission(SecurityGroupPermissionList permissions)
        {
            try
            {
                ManagePortalInformationList portalList;

                using (AdminServiceClient adminService = serviceFactory.GetAdminService())
                {
                    portalList = this.serviceFactory.PortalServiceRetry(() =>
                    {
                        return adminService.GetManagePortalList(this.View.LoginInfo.User.UserIntID);
                    });
                }

                // The module whose Add permission qualifies a portal depends on the user's area:
                // 705 for service provider users and 405 for everyone else.
                int moduleCodetoCheck;

                if (this.View.LoginInfo.User.UserArea == UserArea.ServiceProvider)
                {
                    moduleCodetoCheck = 705; // Portal setting
                }
                else
                {
                    moduleCodetoCheck = 405; // Collaboration
                }

                // A portal is returned once for each permission row that matches its PortalIntID
                // with the chosen module code and Add set; a portal with no such row is left out,
                // and empty inputs give an empty list.
                return (from perm in permissions
                        join portal in portalList on
                        perm.PortalIntID equals portal.PortalIntID
                        where perm.ModuleCode == moduleCodetoCheck && perm.Add
                        select portal).ToCustomList<ManagePortalInformation, ManagePortalInformationList>();
            }
            catch (System.ServiceModel.FaultException<Melrilix.Galdalin.Portal.Services.PortalAdmin.SystemFaultContract> ex)
            {
                throw new ApplicationException(ex.Message);
            }
        }

        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA2201:DoNotRaiseReservedExceptionTypes")]
        public ManagePortalInformationList GetPortals(SecurityGroupPermissionList permissions)
        {
            try
            {
                ManagePortalInformationList portalList;

                using (AdminServiceClient adminService = serviceFactory.GetAdminService())
                {
                    portalList = this.serviceFactory.PortalServiceRetry(() =>
                    {
                        return adminService.GetManagePortalList(this.View.LoginInfo.User.UserIntID);
                    });
                }

                // Add permission need to be present for a portal, to be able to publish.

                if (this.View.LoginInfo.User.UserArea == UserArea.ServiceProvider)
                {
                    // For service provider users, a portal is kept only when a 705 permission with
                    // Add set exists for that same portal; Distinct collapses repeats when several
                    // such rows match one portal.
                    return (from perm in permissions
                            join portal in portalList on
                            perm.PortalIntID equals portal.PortalIntID
                            where perm.ModuleCode == 705 && perm.Add
                            select portal).Distinct().ToCustomList<ManagePortalInformation, ManagePortalInformationList>();
                }

                // For other users the check is not tied to a portal: one 405 permission with Add
                // set on any portal returns the full list from the service unfiltered.
                if (permissions.Any(perm => perm.ModuleCode == 405 && perm.Add))
                {
                    return portalList;
                }

                // Returns an empty list rather than null when no qualifying permission exists.
                return new ManagePortalInformationList();
            }
            catch (System.ServiceModel.FaultException<Melrilix.Galdalin.Portal.Services.PortalAdmin.SystemFaultContract> ex)
            {
                throw new ApplicationException(ex.Message);
            }
        }

        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA2201:DoNotRaiseReservedExceptionTypes")]
        public PortalCollaborationTemplate GetFolderTemplates(long firmIntID, long portalIntID)
        {
            try
            {
                using (AdminServiceClient adminService = serviceFactory.GetAdminService())
                {
                    return this.serviceFactory.PortalServiceRetry(() =>
                    {
                        // Templates are requested for the given firm and portal but scoped to the
                        // current user's UserIntID.
                        return adminService.GetCollaborationTemplatesForUser(firmIntID, portalIntID, this.View.LoginInfo.User.UserIntID);
                    });
                }
            }
            catch (System.ServiceModel.FaultException<Melrilix.Galdalin.Portal.Services.PortalAdmin.SystemFaultContract> ex)
            {
                throw new System.ApplicationException(ex.Message);
            }
        }

        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA2201:DoNotRaiseReservedExceptionTypes")]
        public UploadInformation ValidateMetadata(UploadInformation upInfo)
        {
            try
            {
                using (DocumentServiceClient service = serviceFactory.GetDocumentService())
                {
                    // The ServerUpload action makes this call send the metadata only; no file
                    // stream is attached here.
                    upInfo.UploadAction = CurrentUploadAction.ServerUpload;
                    // The reply is a new UploadInformation from the service, and only its first
                    // file entry is read below.
                    UploadInformation validateInformation = service.UploadDocumentWithoutEmail(upInfo, this.View.LoginInfo.User.UserID);

                    // The duplicate flag and the error flag are both read from the server's
                    // reply. Either one ends the batch with the error notification.
                    if (validateInformation.UploadFileList[0].IsDuplicate || validateInformation.UploadFileList[0].HasError)
                    {
                        // The batch is closed with the error flag, using the GUID from the
                        // caller's object; the validated reply is still returned afterwards.
                        BatchEmailHelper.SendEmailOnBatchCompletion(upInfo.UploadFileList[0].FileInfo.FileGUID, true);
                    }

                    Metadata origMeta = upInfo.UploadFileList[0].FileInfo;
                    // The remaining fields of the returned metadata come from the service's reply.
                    Metadata validateMeta = validateInformation.UploadFileList[0].FileInfo;

                    // The fields below are copied from the caller's metadata onto the reply, so
                    // the returned object keeps the user's portal, folder, retention, selection,
                    // overwrite, client, check-out, comment, Outlook and job values in place of
                    // whatever the reply held.
                    validateMeta.PortalName = origMeta.PortalName;
                    validateMeta.FolderName = origMeta.FolderName;
                    validateMeta.RetentionPeriod = origMeta.RetentionPeriod;
                    validateMeta.RetentionValue = origMeta.RetentionValue;
                    validateMeta.IsSelected = origMeta.IsSelected;
                    validateMeta.Overwrite = origMeta.Overwrite;
                    validateMeta.ClientGuid = origMeta.ClientGuid;
                    validateMeta.CheckOutuser = origMeta.CheckOutuser;
                    validateMeta.Comments = origMeta.Comments;
                    validateMeta.OutlookFileID = origMeta.OutlookFileID;
                    validateMeta.JobInGuid = origMeta.JobInGuid;
                    // passing back the premission elevation details if it is needed
                    validateMeta.IsPremissionElevationNeeded = origMeta.IsPremissionElevationNeeded;
                    validateMeta.IsPremissionElevationResolved = origMeta.IsPremissionElevationResolved;

                    return validateInformation;
                }
            }
            catch (System.ServiceModel.FaultException<Melrilix.Galdalin.Portal.Services.PortalAdmin.SystemFaultContract> ex)
            {
                throw new System.ApplicationException(ex.Message);
            }
        }

        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA2201:DoNotRaiseReservedExceptionTypes")]
        public void UploadToPortal(UploadInformation upInfo, OutlookFile oFile, bool hasTaxClientID)
        {
            try
            {
                using (DocumentServiceClient fileTransferService = serviceFactory.GetDocumentFileTransferService())
                {
                    // The first call uses the file-transfer client, and the second call below uses
                    // the normal document client.
                    upInfo.UploadAction = CurrentUploadAction.ServerUpload;

                    // Uploads the document to the server's upload folder
                    using (FileStream fileData = File.OpenRead(upInfo.UploadFileList[0].FileInfo.FilePath))
                    {
                        // The size is taken from the opened stream before the transfer, so it
                        // reflects the file on disk at upload time.
                        upInfo.UploadFileList[0].FileInfo.FileSize = fileData.Length;
                        upInfo.UploadFileList[0].FileStream = fileData;
                        upInfo.UploadFileList[0].TransferState = FileUploadProgress.STATUS_UPLOADING;

                        // The bytes are stored under PhysicalFileNameGuid, and the Complete call
                        // below refers to the same upInfo.
                        fileTransferService.UploadDocumentToScanDirectory(upInfo.PhysicalFileNameGuid, fileData);
                    }

                    // Remove stream from the object so that it is not passed to the service with the upload info
                    upInfo.UploadFileList[0].FileStream = null;
                }

                // Ready to send the upload info to the server
                using (DocumentServiceClient client = serviceFactory.GetDocumentService())
                {
                    // With the bytes already on the server, the Complete action asks the service
                    // to finish the upload, and the state shows a virus scan is under way.
                    upInfo.UploadAction = CurrentUploadAction.Complete;
                    upInfo.UploadFileList[0].TransferState = FileUploadProgress.STATUS_SCANNING_FOR_VIRUS;
                    UploadInformation completedUploadInformation = client.UploadDocumentWithoutEmail(upInfo, this.View.LoginInfo.User.UserID);
                    // The batch record is updated with the GUID and name from the server's reply,
                    // not from the caller's object.
                    Melrilix.Portal.UI.SDKCore.UIClasses.BatchEmailHelper.UpdateBatch(completedUploadInformation.UploadFileList[0].FileInfo.FileGUID, completedUploadInformation.UploadFileList[0].FileInfo.Name);

                    // Either outcome ends the batch email; the flag only tells whether the file
                    // was a duplicate or failed.
                    if (completedUploadInformation.UploadFileList[0].IsDuplicate || completedUploadInformation.UploadFileList[0].HasError)
                    {
                        BatchEmailHelper.SendEmailOnBatchCompletion(upInfo.UploadFileList[0].FileInfo.FileGUID, true);
                    }
                    else
                    {
                        BatchEmailHelper.SendEmailOnBatchCompletion(upInfo.UploadFileList[0].FileInfo.FileGUID, false);
                    }

                    // Default metadata is saved only when the caller has no tax client ID and the
                    // file carries a non-empty client GUID; any failure here is swallowed so the
                    // upload still counts as done.
                    if (!hasTaxClientID && (upInfo.UploadFileList[0].FileInfo.ClientGuid != Guid.Empty))
                    {
                        try
                        {
                            Metadata metadata = upInfo.UploadFileList[0].FileInfo;
                            using (DocumentServiceClient documentService = serviceFactory.GetDocumentService())
                            {
                                documentService.UpdateDefaultMetadata(new DefaultMetadata()
                                {
                                    ClientGUID = metadata.ClientGuid,
                                    FolderTemplateDetailGuid = metadata.FolderGuid,
                                    PublishMode = metadata.ReadOnlyModeFlg == "T" ? "R" : "W",
                                    PortalIntID = metadata.PortalIntID,
                                    Keywords = metadata.Keyword,
                                    CreatedBy = this.View.LoginInfo.User.EmailAddress,
                                    LastUpdatedBy = this.View.LoginInfo.User.EmailAddress
                                });
                            }
                        }
                        catch
                        {
                        }
                    }

                    // Delete the local temp file
                    try
                    {
                        // A failed delete is ignored, so a temp file that is locked or already
                        // gone never fails an upload that has already completed.
                        File.Delete(upInfo.UploadFileList[0].FileInfo.FilePath);
                    }
                    catch
                    {
                    }
                }

                // The Outlook item is marked uploaded and gets a link only after the server
                // accepted the upload.
                if (oFile != null)
                {
                    oFile.Uploaded = true;

                    // Generate the DownloadURL
                    String downloadUrl;
                    // A separate file-transfer client is opened here only to read its endpoint
                    // address, and the finally block disposes it.
                    var channel = serviceFactory.GetDocumentFileTransferService();
                    try
                    {
                        downloadUrl = channel.ChannelFactory.Endpoint.Address.Uri.ToString();
                        // The base URL is everything before "document.svc", matched without regard
                        // to case: an endpoint ending ".../Services/Document.svc" keeps
                        // ".../Services/". If the name is absent, IndexOf gives -1 and Substring
                        // throws ArgumentOutOfRangeException, which the fault handler below does
                        // not catch.
                        downloadUrl = downloadUrl.Substring(0, downloadUrl.IndexOf("document.svc", StringComparison.OrdinalIgnoreCase));
                        // The link is the base URL followed by "#Download/" and the file GUID from
                        // the caller's metadata.
                        oFile.HyperLink = String.Format(CultureInfo.CurrentCulture, "{0}#Download/{1}", downloadUrl, upInfo.UploadFileList[0].FileInfo.FileGUID);
                        oFile.FileName = upInfo.UploadFileList[0].FileInfo.Name;
                    }
                    finally
                    {
                        if (channel != null)
                        {
                            ((IDisposable)channel).Dispose();
                        }
                    }
                }

                // Reached only when every step above succeeded; the swallowed metadata and delete
                // failures do not stop it.
                upInfo.UploadFileList[0].TransferState = FileUploadProgress.STATUS_COMPLETED;
                
            }
            catch (System.ServiceModel.FaultException<Melrilix.Galdalin.Portal.Services.PortalAdmin.SystemFaultContract> ex)
            {
                // On a service fault the Outlook item is marked not uploaded and its HyperLink
                // field holds the fault message instead of a link.
                if (oFile != null)
                {
                    oFile.Uploaded = false;
                    oFile.HyperLink = ex.Message;
                }

                // Only service faults set the error state; other exceptions, such as a failed
                // File.OpenRead, leave TransferState at whatever step it had reached.
                upInfo.UploadFileList[0].TransferState = FileUploadProgress.STATUS_ERROR;

                throw new System.ApplicationException(ex.Message);
            }
            
        }

        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA2201:DoNotRaiseReservedExceptionTypes")]
        public DefaultMetadata GetDefaultMetadata(Guid clientGuid)
        {
            try
            {
                using (DocumentServiceClient documentService = serviceFactory.GetDocumentService())
                {
                    return this.serviceFactory.PortalServiceRetry(() =>
                    {
                        // Looks up the default metadata saved for a client GUID, such as the
                        // record UploadToPortal writes through UpdateDefaultMetadata.
                        return documentService.GetDefaultMetadataByClientGUID(clientGuid);
                    });
                }
            }
            catch (System.ServiceModel.FaultException<Melrilix.Galdalin.Portal.Services.PortalAdmin.SystemFaultContract> ex)
            {
                throw new ApplicationException(ex.Message);
            }
        }

        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA2201:DoNotRaiseReservedExceptionTypes")]
        internal BatchClientIntegrationList SearchBatchClientIntegration(long firmIntID, long currentBatchClientApplicationIntID, BindingList<long> portals)
        {
            try
            {
                using (AdminServiceClient adminService = serviceFactory.GetAdminService())
                {
                    return this.serviceFactory.PortalServiceRetry(() =>
                    {
                        // The portal ID list is passed to the service as given, with the firm and
                        // the current batch client application ID.
                        return adminService.SearchBatchClientIntegrationWithFirmIntID(firmIntID, currentBatchClientApplicationIntID, portals);
                    });
                }
            }
            catch (System.ServiceModel.FaultException<Melrilix.Galdalin.Portal.Services.PortalAdmin.SystemFaultContract> ex)
            {
                throw new System.ApplicationException(ex.Message);
            }
        }
        #endregion
    }
}
