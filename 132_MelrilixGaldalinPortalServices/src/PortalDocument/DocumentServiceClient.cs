namespace Melrilix.Galdalin.Portal.Services.PortalDocument
{
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public class DocumentServiceClient : System.ServiceModel.ClientBase<IDocumentService>, IDocumentService
    {
        public DocumentServiceClient()
        {
        }

        public DocumentServiceClient(string endpointConfigurationName) : base(endpointConfigurationName)
        {
        }

        public DocumentServiceClient(string endpointConfigurationName, string remoteAddress) : base(endpointConfigurationName, remoteAddress)
        {
        }

        public DocumentServiceClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : base(endpointConfigurationName, remoteAddress)
        {
        }

        public DocumentServiceClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : base(binding, remoteAddress)
        {
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Melrilix.Galdalin.Portal.Services.PortalDocument.GetServiceHealthResponse Melrilix.Galdalin.Portal.Services.PortalDocument.IDocumentService.GetServiceHealth(Melrilix.Galdalin.Portal.Services.PortalDocument.GetServiceHealthRequest request)
        {
            return base.Channel.GetServiceHealth(request);
        }

        public Melrilix.Galdalin.Portal.Services.PortalDocument.ServiceHealth GetServiceHealth()
        {
            Melrilix.Galdalin.Portal.Services.PortalDocument.GetServiceHealthRequest inValue = new Melrilix.Galdalin.Portal.Services.PortalDocument.GetServiceHealthRequest();
            Melrilix.Galdalin.Portal.Services.PortalDocument.GetServiceHealthResponse retVal = ((Melrilix.Galdalin.Portal.Services.PortalDocument.IDocumentService)(this)).GetServiceHealth(inValue);
            return retVal.GetServiceHealthResult;
        }

        public void AddToRecycleBin(System.Guid fileGuid, long fileIntID, long firmIntID, long portalIntID, string deletedBy, Melrilix.Galdalin.Portal.Services.PortalDocument.DeleteMode deleteMode, string fileArea)
        {
            base.Channel.AddToRecycleBin(fileGuid, fileIntID, firmIntID, portalIntID, deletedBy, deleteMode, fileArea);
        }

        public void AddListToRecycleBin(Melrilix.Galdalin.Portal.Services.PortalDocument.RecycleBinList recycleBinList)
        {
            base.Channel.AddListToRecycleBin(recycleBinList);
        }

        public void DeleteAllRecycleBinFiles(long firmIntID, long userIntID)
        {
            base.Channel.DeleteAllRecycleBinFiles(firmIntID, userIntID);
        }

        public void DeleteRecycleBinForPortal(long firmIntID, long portalIntID)
        {
            base.Channel.DeleteRecycleBinForPortal(firmIntID, portalIntID);
        }

        public void DeleteRecycleBinFiles(long firmIntID, Melrilix.Galdalin.Portal.Services.PortalDocument.RecycleBinList files)
        {
            base.Channel.DeleteRecycleBinFiles(firmIntID, files);
        }

        public void DeleteFilesWithoutRecycleBin(long firmIntID, Melrilix.Galdalin.Portal.Services.PortalDocument.RecycleBinList files)
        {
            base.Channel.DeleteFilesWithoutRecycleBin(firmIntID, files);
        }

        public void RestoreAllRecycleBinFiles(long firmIntID, Melrilix.Galdalin.Portal.Services.PortalDocument.RecycleBinList recycleBinList, string restoredBy)
        {
            base.Channel.RestoreAllRecycleBinFiles(firmIntID, recycleBinList, restoredBy);
        }

        public Melrilix.Galdalin.Portal.Services.PortalDocument.RecycleBinList GetRecycleBinFiles(long firmIntID, long userIntID, Melrilix.Galdalin.Portal.Services.PortalDocument.DeleteMode deleteMode, string userID)
        {
            return base.Channel.GetRecycleBinFiles(firmIntID, userIntID, deleteMode, userID);
        }

        public void EmptyRecycleBin(long firmIntID, long userIntID)
        {
            base.Channel.EmptyRecycleBin(firmIntID, userIntID);
        }

        public long GetCollabRecycleBinCount()
        {
            return base.Channel.GetCollabRecycleBinCount();
        }

        public Melrilix.Galdalin.Portal.Services.PortalDocument.DefaultMetadata GetDefaultMetadataByClientGUID(System.Guid clientGuid)
        {
            return base.Channel.GetDefaultMetadataByClientGUID(clientGuid);
        }

        public void AddDefaultMetadata(Melrilix.Galdalin.Portal.Services.PortalDocument.DefaultMetadata defaultMetadata)
        {
            base.Channel.AddDefaultMetadata(defaultMetadata);
        }

        public void UpdateDefaultMetadata(Melrilix.Galdalin.Portal.Services.PortalDocument.DefaultMetadata defaultMetadata)
        {
            base.Channel.UpdateDefaultMetadata(defaultMetadata);
        }

        public void ZipFiles(Melrilix.Galdalin.Portal.Services.PortalDocument.MetadataList documents, string zipFilePath)
        {
            base.Channel.ZipFiles(documents, zipFilePath);
        }

        public string GetCurrentTime()
        {
            return base.Channel.GetCurrentTime();
        }

        public string AuditAndCompressForDownload(Melrilix.Galdalin.Portal.Services.PortalDocument.longList fileIntIDList, string userID, bool updateFileStatus)
        {
            return base.Channel.AuditAndCompressForDownload(fileIntIDList, userID, updateFileStatus);
        }

        public void SendRequestForDeleteEmail(string from, string to, string cc, string subject, string body, long firmIntID, long portalIntID, System.Guid folderGuid)
        {
            base.Channel.SendRequestForDeleteEmail(from, to, cc, subject, body, firmIntID, portalIntID, folderGuid);
        }

        public Melrilix.Galdalin.Portal.Services.PortalDocument.MetadataList GetFilesNotAccessedReport(long firmIntID, long portalIntID)
        {
            return base.Channel.GetFilesNotAccessedReport(firmIntID, portalIntID);
        }

        public Melrilix.Galdalin.Portal.Services.PortalDocument.FileCountList GetFileCountReport(long userIntID)
        {
            return base.Channel.GetFileCountReport(userIntID);
        }

        public Melrilix.Galdalin.Portal.Services.PortalDocument.UploadedandCheckedInFileList GetUploadedandCheckedInFiles(long firmIntID, long portalIntID, System.DateTime dateBeginCriteria, System.DateTime dateEndCriteria)
        {
            return base.Channel.GetUploadedandCheckedInFiles(firmIntID, portalIntID, dateBeginCriteria, dateEndCriteria);
        }

        public Melrilix.Galdalin.Portal.Services.PortalDocument.FileAppTypeList GetFileAppType()
        {
            return base.Channel.GetFileAppType();
        }

        public Melrilix.Galdalin.Portal.Services.PortalDocument.FileCopyDestinationList CopyToMultipleportals(Melrilix.Galdalin.Portal.Services.PortalDocument.FileCopyDestinationList fileCopyList, long userIntID, string userName, bool sendEmail)
        {
            return base.Channel.CopyToMultipleportals(fileCopyList, userIntID, userName, sendEmail);
        }

        public void PublishFile(Melrilix.Galdalin.Portal.Services.PortalDocument.AssureSignIntegration assureSignInfo, string docName, byte[] docContent, string docID)
        {
            base.Channel.PublishFile(assureSignInfo, docName, docContent, docID);
        }

        public Melrilix.Galdalin.Portal.Services.PortalDocument.AssureSignIntegration GetAssureSignIntegrationDetails(System.Guid tokenGuid)
        {
            return base.Channel.GetAssureSignIntegrationDetails(tokenGuid);
        }

        public System.Guid InsertAssureSignIntegration(Melrilix.Galdalin.Portal.Services.PortalDocument.AssureSignIntegration assureSignIntegration)
        {
            return base.Channel.InsertAssureSignIntegration(assureSignIntegration);
        }

        public Melrilix.Galdalin.Portal.Services.PortalDocument.FileApprovalActionResultList ApprovalAction(System.ComponentModel.BindingList<System.Guid> fileGuids, Melrilix.Galdalin.Portal.Services.PortalDocument.FileApprovalActionData fileApprovalActionData)
        {
            return base.Channel.ApprovalAction(fileGuids, fileApprovalActionData);
        }

        public void ApproverAction(System.Guid fileGUID, Melrilix.Galdalin.Portal.Services.PortalDocument.FileApprovalProcess fileApprovalProcess, string comment, Melrilix.Galdalin.Portal.Services.PortalDocument.PortalEmailEntity mailEntity)
        {
            base.Channel.ApproverAction(fileGUID, fileApprovalProcess, comment, mailEntity);
        }

        public Melrilix.Galdalin.Portal.Services.PortalDocument.FileSearchResultList GetPendingApprovalDocuments(long firmIntID)
        {
            return base.Channel.GetPendingApprovalDocuments(firmIntID);
        }

        public Melrilix.Galdalin.Portal.Services.PortalDocument.PendingApprovalFileList GetPendingApprovalFilesByPortalIntID(long portalIntID)
        {
            return base.Channel.GetPendingApprovalFilesByPortalIntID(portalIntID);
        }

        public long CreateFileAudit(Melrilix.Galdalin.Portal.Services.PortalDocument.FileAudit fileAudit)
        {
            return base.Channel.CreateFileAudit(fileAudit);
        }

        public void UpdateFileAudit(Melrilix.Galdalin.Portal.Services.PortalDocument.FileAudit fileAudit)
        {
            base.Channel.UpdateFileAudit(fileAudit);
        }

        public void DeleteFileAudit(long fileAuditIntID)
        {
            base.Channel.DeleteFileAudit(fileAuditIntID);
        }

        public Melrilix.Galdalin.Portal.Services.PortalDocument.FileAudit GetFileAuditByAuditIntID(long fileAuditIntID)
        {
            return base.Channel.GetFileAuditByAuditIntID(fileAuditIntID);
        }

        public Melrilix.Galdalin.Portal.Services.PortalDocument.FileAuditList GetFileAuditByFileIntID(long fileIntID)
        {
            return base.Channel.GetFileAuditByFileIntID(fileIntID);
        }

        public Melrilix.Galdalin.Portal.Services.PortalDocument.FileAuditList GetFileAuditReport(Melrilix.Galdalin.Portal.Services.PortalDocument.UserAuditActivityReport userAuditActivityReport)
        {
            return base.Channel.GetFileAuditReport(userAuditActivityReport);
        }

        public Melrilix.Galdalin.Portal.Services.PortalDocument.LuFileAuditTypeList GetFileAuditType()
        {
            return base.Channel.GetFileAuditType();
        }

        public long CreateFileVersion(Melrilix.Galdalin.Portal.Services.PortalDocument.FileVersion fileVersion)
        {
            return base.Channel.CreateFileVersion(fileVersion);
        }

        public void UpdateFileVersion(Melrilix.Galdalin.Portal.Services.PortalDocument.FileVersion fileVersion)
        {
            base.Channel.UpdateFileVersion(fileVersion);
        }

        public void DeleteFileVersion(long fileVersionIntID)
        {
            base.Channel.DeleteFileVersion(fileVersionIntID);
        }

        public Melrilix.Galdalin.Portal.Services.PortalDocument.FileVersion GetFileVersionByVersionIntID(long fileVersionIntID)
        {
            return base.Channel.GetFileVersionByVersionIntID(fileVersionIntID);
        }

        public Melrilix.Galdalin.Portal.Services.PortalDocument.MetadataList DownloadDocuments(out string zipFilePath, System.ComponentModel.BindingList<System.Guid> inputFileGuids, bool createFileAudit, string accessType, string userID)
        {
            return base.Channel.DownloadDocuments(out zipFilePath, inputFileGuids, createFileAudit, accessType, userID);
        }

        public void UploadFile(string filePath, byte[] content, int contentLength)
        {
            base.Channel.UploadFile(filePath, content, contentLength);
        }

        public void DeletePhysicalFile(string filePath)
        {
            base.Channel.DeletePhysicalFile(filePath);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Melrilix.Galdalin.Portal.Services.PortalDocument.UploadCompressedDocumentResponse Melrilix.Galdalin.Portal.Services.PortalDocument.IDocumentService.UploadCompressedDocument(Melrilix.Galdalin.Portal.Services.PortalDocument.ZipFileInfo request)
        {
            return base.Channel.UploadCompressedDocument(request);
        }

        public void UploadCompressedDocument(bool CreateNewFile, string FileName, long UserIntID, System.IO.Stream SourceStream)
        {
            Melrilix.Galdalin.Portal.Services.PortalDocument.ZipFileInfo inValue = new Melrilix.Galdalin.Portal.Services.PortalDocument.ZipFileInfo();
            inValue.CreateNewFile = CreateNewFile;
            inValue.FileName = FileName;
            inValue.UserIntID = UserIntID;
            inValue.SourceStream = SourceStream;
            ((Melrilix.Galdalin.Portal.Services.PortalDocument.IDocumentService)(this)).UploadCompressedDocument(inValue);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Melrilix.Galdalin.Portal.Services.PortalDocument.UploadDocumentToScanDirectoryResponse Melrilix.Galdalin.Portal.Services.PortalDocument.IDocumentService.UploadDocumentToScanDirectory(Melrilix.Galdalin.Portal.Services.PortalDocument.FileTransferInfo request)
        {
            return base.Channel.UploadDocumentToScanDirectory(request);
        }

        public void UploadDocumentToScanDirectory(string PhysicalName, System.IO.Stream SourceStream)
        {
            Melrilix.Galdalin.Portal.Services.PortalDocument.FileTransferInfo inValue = new Melrilix.Galdalin.Portal.Services.PortalDocument.FileTransferInfo();
            inValue.PhysicalName = PhysicalName;
            inValue.SourceStream = SourceStream;
            ((Melrilix.Galdalin.Portal.Services.PortalDocument.IDocumentService)(this)).UploadDocumentToScanDirectory(inValue);
        }

        public void DeleteCompressedDocument(string fileName, string userID)
        {
            base.Channel.DeleteCompressedDocument(fileName, userID);
        }

        public Melrilix.Galdalin.Portal.Services.PortalDocument.MetadataList LockDocuments(System.ComponentModel.BindingList<System.Guid> inputFileGuids, string userID)
        {
            return base.Channel.LockDocuments(inputFileGuids, userID);
        }

        public Melrilix.Galdalin.Portal.Services.PortalDocument.MetadataList UnLockDocuments(System.ComponentModel.BindingList<System.Guid> inputFileGuids, string userID)
        {
            return base.Channel.UnLockDocuments(inputFileGuids, userID);
        }

        public void LockFile(Melrilix.Galdalin.Portal.Services.PortalDocument.Metadata fileData, string userID)
        {
            base.Channel.LockFile(fileData, userID);
        }

        public Melrilix.Galdalin.Portal.Services.PortalDocument.MetadataList LockMultipleFile(Melrilix.Galdalin.Portal.Services.PortalDocument.MetadataList fileList, string userID)
        {
            return base.Channel.LockMultipleFile(fileList, userID);
        }

        public void UnLockFile(Melrilix.Galdalin.Portal.Services.PortalDocument.Metadata fileData, string userID)
        {
            base.Channel.UnLockFile(fileData, userID);
        }

        public Melrilix.Galdalin.Portal.Services.PortalDocument.MetadataList UnLockMultipleFile(Melrilix.Galdalin.Portal.Services.PortalDocument.MetadataList fileList, string userID)
        {
            return base.Channel.UnLockMultipleFile(fileList, userID);
        }

        public void WriteFileAudit(System.ComponentModel.BindingList<System.Guid> inputFileGuids, string userID, char fileStatus, char auditAccessType, string auditTransaction, char checkedOutFrom, System.ComponentModel.BindingList<string> binderNames)
        {
            base.Channel.WriteFileAudit(inputFileGuids, userID, fileStatus, auditAccessType, auditTransaction, checkedOutFrom, binderNames);
        }

        public void UpdateFileStatus(long portalIntID, char fileStatus)
        {
            base.Channel.UpdateFileStatus(portalIntID, fileStatus);
        }

        public Melrilix.Galdalin.Portal.Services.PortalDocument.Metadata CopyMoveToCollaborationArea(bool copy, Melrilix.Galdalin.Portal.Services.PortalDocument.Metadata fileToCopy, System.Guid collaborationFolderGuid, Melrilix.Galdalin.Portal.Services.PortalDocument.FileUploadType uploadType, string userName)
        {
            return base.Channel.CopyMoveToCollaborationArea(copy, fileToCopy, collaborationFolderGuid, uploadType, userName);
        }

        public Melrilix.Galdalin.Portal.Services.PortalDocument.ValidationResultList ValidateDocuments(Melrilix.Galdalin.Portal.Services.PortalDocument.MetadataList metadataList)
        {
            return base.Channel.ValidateDocuments(metadataList);
        }

        public Melrilix.Galdalin.Portal.Services.PortalDocument.UploadInformation UploadDocument(Melrilix.Galdalin.Portal.Services.PortalDocument.UploadInformation uploadInfo, string userName)
        {
            return base.Channel.UploadDocument(uploadInfo, userName);
        }

        public Melrilix.Galdalin.Portal.Services.PortalDocument.UploadInformation UploadDocumentWithoutEmail(Melrilix.Galdalin.Portal.Services.PortalDocument.UploadInformation uploadInfo, string userName)
        {
            return base.Channel.UploadDocumentWithoutEmail(uploadInfo, userName);
        }

        public Melrilix.Galdalin.Portal.Services.PortalDocument.UploadMetadata Upload(Melrilix.Galdalin.Portal.Services.PortalDocument.UploadMetadata uploadInfo, string userName, bool sendEmail)
        {
            return base.Channel.Upload(uploadInfo, userName, sendEmail);
        }

        public void SendEmail(string from, string to, string cc, string subject, string body)
        {
            base.Channel.SendEmail(from, to, cc, subject, body);
        }

        public Melrilix.Galdalin.Portal.Services.PortalDocument.Metadata AddFile(Melrilix.Galdalin.Portal.Services.PortalDocument.Metadata metaData, byte[] fileContent, int bytesRead, bool newFile)
        {
            return base.Channel.AddFile(metaData, fileContent, bytesRead, newFile);
        }

        public Melrilix.Galdalin.Portal.Services.PortalDocument.Metadata OverWriteFile(Melrilix.Galdalin.Portal.Services.PortalDocument.Metadata metaData, byte[] fileContent, int bytesRead, char auditAccessType, long userIntID)
        {
            return base.Channel.OverWriteFile(metaData, fileContent, bytesRead, auditAccessType, userIntID);
        }

        public void UpdateDocument(Melrilix.Galdalin.Portal.Services.PortalDocument.Metadata metaDataInfo, char applyFolderRetention)
        {
            base.Channel.UpdateDocument(metaDataInfo, applyFolderRetention);
        }

        public System.IO.Stream DownloadPhysicalFile(string filePhysicalPath)
        {
            return base.Channel.DownloadPhysicalFile(filePhysicalPath);
        }

        public System.IO.Stream DownloadDocument(System.Guid fileGUID)
        {
            return base.Channel.DownloadDocument(fileGUID);
        }

        public System.IO.Stream DownloadNewVersion(System.Guid fileGUID)
        {
            return base.Channel.DownloadNewVersion(fileGUID);
        }

        public string DownloadMultipleFiles(Melrilix.Galdalin.Portal.Services.PortalDocument.MetadataList fileList, string userID)
        {
            return base.Channel.DownloadMultipleFiles(fileList, userID);
        }

        public void DownloadFile(Melrilix.Galdalin.Portal.Services.PortalDocument.Metadata fileData, string userID)
        {
            base.Channel.DownloadFile(fileData, userID);
        }

        public Melrilix.Galdalin.Portal.Services.PortalDocument.MetadataList DeleteDocuments(System.ComponentModel.BindingList<System.Guid> inputFileGuids)
        {
            return base.Channel.DeleteDocuments(inputFileGuids);
        }

        public void DeleteFile(Melrilix.Galdalin.Portal.Services.PortalDocument.Metadata fileData, string userID)
        {
            base.Channel.DeleteFile(fileData, userID);
        }

        public Melrilix.Galdalin.Portal.Services.PortalDocument.MetadataList DeleteFiles(Melrilix.Galdalin.Portal.Services.PortalDocument.MetadataList fileDataList, string userID)
        {
            return base.Channel.DeleteFiles(fileDataList, userID);
        }

        public Melrilix.Galdalin.Portal.Services.PortalDocument.Metadata GetMetadata(System.Guid fileGUID)
        {
            return base.Channel.GetMetadata(fileGUID);
        }

        public void CheckOutDocument(Melrilix.Galdalin.Portal.Services.PortalDocument.Metadata fileData, string comments, string emailAddress, bool sendAttachment, string userID)
        {
            base.Channel.CheckOutDocument(fileData, comments, emailAddress, sendAttachment, userID);
        }

        public string DownloadCheckoutDocument(string sourceFilePath, System.Guid fileGuid)
        {
            return base.Channel.DownloadCheckoutDocument(sourceFilePath, fileGuid);
        }

        public Melrilix.Galdalin.Portal.Services.PortalDocument.MetadataList CheckOutDocuments(System.ComponentModel.BindingList<System.Guid> inputFileGuids, bool isDirectEdited, string userComments, string userID, System.DateTime expectedDate)
        {
            return base.Channel.CheckOutDocuments(inputFileGuids, isDirectEdited, userComments, userID, expectedDate);
        }

        public Melrilix.Galdalin.Portal.Services.PortalDocument.MetadataList CancelCheckOutDocuments(System.ComponentModel.BindingList<System.Guid> inputFileGuids, string userID)
        {
            return base.Channel.CancelCheckOutDocuments(inputFileGuids, userID);
        }

        public void CancelCheckOut(Melrilix.Galdalin.Portal.Services.PortalDocument.Metadata metaData)
        {
            base.Channel.CancelCheckOut(metaData);
        }

        public Melrilix.Galdalin.Portal.Services.PortalDocument.Metadata CheckIn(Melrilix.Galdalin.Portal.Services.PortalDocument.Metadata metaData, byte[] fileContent, int bytesRead,
                                         bool newFile, string oldFileName, string comments, string emailTo, bool attachFile, string userID)
        {
            return base.Channel.CheckIn(metaData, fileContent, bytesRead, newFile, oldFileName, comments, emailTo, attachFile, userID);
        }

        public Melrilix.Galdalin.Portal.Services.PortalDocument.MetadataList CheckInDocuments(Melrilix.Galdalin.Portal.Services.PortalDocument.MetadataList inputDocuments, string userID, string zipFileName,
                                              string comments)
        {
            return base.Channel.CheckInDocuments(inputDocuments, userID, zipFileName, comments);
        }

        public Melrilix.Galdalin.Portal.Services.PortalDocument.CheckinResult CheckInFile(System.Guid fileGuid, string newFileName, string userComments, bool isDirectEdited, bool keepCheckedOut, string userID)
        {
            return base.Channel.CheckInFile(fileGuid, newFileName, userComments, isDirectEdited, keepCheckedOut, userID);
        }

        public Melrilix.Galdalin.Portal.Services.PortalDocument.FileDownloadResultInfo DownloadFiles(System.ComponentModel.BindingList<System.Guid> filesGuidsTobeDownloaded, Melrilix.Galdalin.Portal.Services.PortalDocument.FileDownloadData fileDownloadData)
        {
            return base.Channel.DownloadFiles(filesGuidsTobeDownloaded, fileDownloadData);
        }
    }
}
