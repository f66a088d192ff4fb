namespace Melrilix.Galdalin.Portal.Services.PortalDocument {
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(Namespace="http://Galdalin.Net/Portal/IDocumentService", ConfigurationName="PortalDocument.IDocumentService")]
    public interface IDocumentService {
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IGaldalinServiceHealth/GetServiceHealth", ReplyAction="http://tempuri.org/IGaldalinServiceHealth/GetServiceHealthResponse")]
        GetServiceHealthResponse GetServiceHealth(GetServiceHealthRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://Galdalin.Net/Portal/IDocumentService/IDocumentService/AddToRecycleBin", ReplyAction="http://Galdalin.Net/Portal/IDocumentService/IDocumentService/AddToRecycleBinResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(Melrilix.Galdalin.Portal.Services.PortalDocument.ValidationFault), Action="http://Galdalin.Net/Portal/IDocumentService/IDocumentService/AddToRecycleBinValidationFaultFau" +
            "lt", Name="ValidationFault", Namespace="http://www.microsoft.com/practices/EnterpriseLibrary/2007/01/wcf/validation")]
        [System.ServiceModel.FaultContractAttribute(typeof(Melrilix.Galdalin.Portal.Services.PortalDocument.SystemFaultContract), Action="http://Galdalin.Net/Portal/IDocumentService/IDocumentService/AddToRecycleBinSystemFaultCont" +
            "ractFault", Name="SystemFaultContract", Namespace="http://Galdalin.Net/Portal/SystemFault")]
        void AddToRecycleBin(System.Guid fileGuid, long fileIntID, long firmIntID, long portalIntID, string deletedBy, Melrilix.Galdalin.Portal.Services.PortalDocument.DeleteMode deleteMode, string fileArea);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://Galdalin.Net/Portal/IDocumentService/IDocumentService/AddListToRecycleBin", ReplyAction="http://Galdalin.Net/Portal/IDocumentService/IDocumentService/AddListToRecycleBinResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(Melrilix.Galdalin.Portal.Services.PortalDocument.ValidationFault), Action="http://Galdalin.Net/Portal/IDocumentService/IDocumentService/AddListToRecycleBinValidati" +
            "onFaultFault", Name="ValidationFault", Namespace="http://www.microsoft.com/practices/EnterpriseLibrary/2007/01/wcf/validation")]
        [System.ServiceModel.FaultContractAttribute(typeof(Melrilix.Galdalin.Portal.Services.PortalDocument.SystemFaultContract), Action="http://Galdalin.Net/Portal/IDocumentService/IDocumentService/AddListToRecycleBinSystemF" +
            "aultContractFault", Name="SystemFaultContract", Namespace="http://Galdalin.Net/Portal/SystemFault")]
        void AddListToRecycleBin(RecycleBinList recycleBinList);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://Galdalin.Net/Portal/IDocumentService/IDocumentService/DeleteAllRecycleBinFiles", ReplyAction="http://Galdalin.Net/Portal/IDocumentService/IDocumentService/DeleteAllRecycleBinFilesResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(Melrilix.Galdalin.Portal.Services.PortalDocument.ValidationFault), Action="http://Galdalin.Net/Portal/IDocumentService/IDocumentService/DeleteAllRecycleBinFilesValida" +
            "tionFaultFault", Name="ValidationFault", Namespace="http://www.microsoft.com/practices/EnterpriseLibrary/2007/01/wcf/validation")]
        [System.ServiceModel.FaultContractAttribute(typeof(Melrilix.Galdalin.Portal.Services.PortalDocument.SystemFaultContract), Action="http://Galdalin.Net/Portal/IDocumentService/IDocumentService/DeleteAllRecycleBinFilesSyste" +
            "mFaultContractFault", Name="SystemFaultContract", Namespace="http://Galdalin.Net/Portal/SystemFault")]
        void DeleteAllRecycleBinFiles(long firmIntID, long userIntID);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://Galdalin.Net/Portal/IDocumentService/IDocumentService/DeleteRecycleBinForPortal", ReplyAction="http://Galdalin.Net/Portal/IDocumentService/IDocumentService/DeleteRecycleBinForPortalResponse" +
            "")]
        [System.ServiceModel.FaultContractAttribute(typeof(Melrilix.Galdalin.Portal.Services.PortalDocument.SystemFaultContract), Action="http://Galdalin.Net/Portal/IDocumentService/IDocumentService/DeleteRecycleBinForPortalSy" +
            "stemFaultContractFault", Name="SystemFaultContract", Namespace="http://Galdalin.Net/Portal/SystemFault")]
        [System.ServiceModel.FaultContractAttribute(typeof(Melrilix.Galdalin.Portal.Services.PortalDocument.ValidationFault), Action="http://Galdalin.Net/Portal/IDocumentService/IDocumentService/DeleteRecycleBinForPortalVa" +
            "lidationFaultFault", Name="ValidationFault", Namespace="http://www.microsoft.com/practices/EnterpriseLibrary/2007/01/wcf/validation")]
        void DeleteRecycleBinForPortal(long firmIntID, long portalIntID);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://Galdalin.Net/Portal/IDocumentService/IDocumentService/DeleteRecycleBinFiles", ReplyAction="http://Galdalin.Net/Portal/IDocumentService/IDocumentService/DeleteRecycleBinFilesResponse" +
            "")]
        [System.ServiceModel.FaultContractAttribute(typeof(Melrilix.Galdalin.Portal.Services.PortalDocument.SystemFaultContract), Action="http://Galdalin.Net/Portal/IDocumentService/IDocumentService/DeleteRecycleBinFilesSyste" +
            "mFaultContractFault", Name="SystemFaultContract", Namespace="http://Galdalin.Net/Portal/SystemFault")]
        [System.ServiceModel.FaultContractAttribute(typeof(Melrilix.Galdalin.Portal.Services.PortalDocument.ValidationFault), Action="http://Galdalin.Net/Portal/IDocumentService/IDocumentService/DeleteRecycleBinFilesValida" +
            "tionFaultFault", Name="ValidationFault", Namespace="http://www.microsoft.com/practices/EnterpriseLibrary/2007/01/wcf/validation")]
        void DeleteRecycleBinFiles(long firmIntID, RecycleBinList files);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://Galdalin.Net/Portal/IDocumentService/IDocumentService/DeleteFilesWithoutRecycleBin", ReplyAction="http://Galdalin.Net/Portal/IDocumentService/IDocumentService/DeleteFilesWithoutRecycleBinRes" +
            "ponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(Melrilix.Galdalin.Portal.Services.PortalDocument.SystemFaultContract), Action="http://Galdalin.Net/Portal/IDocumentService/IDocumentService/DeleteFilesWithoutRecycleB" +
            "inSystemFaultContractFault", Name="SystemFaultContract", Namespace="http://Galdalin.Net/Portal/SystemFault")]
        [System.ServiceModel.FaultContractAttribute(typeof(Melrilix.Galdalin.Portal.Services.PortalDocument.ValidationFault), Action="http://Galdalin.Net/Portal/IDocumentService/IDocumentService/DeleteFilesWithoutRecycleBin" +
            "ValidationFaultFault", Name="ValidationFault", Namespace="http://www.microsoft.com/practices/EnterpriseLibrary/2007/01/wcf/validation")]
        void DeleteFilesWithoutRecycleBin(long firmIntID, RecycleBinList files);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://Galdalin.Net/Portal/IDocumentService/IDocumentService/RestoreAllRecycleBinFiles", ReplyAction="http://Galdalin.Net/Portal/IDocumentService/IDocumentService/RestoreAllRecycleBinFilesR" +
            "esponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(Melrilix.Galdalin.Portal.Services.PortalDocument.SystemFaultContract), Action="http://Galdalin.Net/Portal/IDocumentService/IDocumentService/RestoreAllRecycleBinFilesS" +
            "ystemFaultContractFault", Name="SystemFaultContract", Namespace="http://Galdalin.Net/Portal/SystemFault")]
        [System.ServiceModel.FaultContractAttribute(typeof(Melrilix.Galdalin.Portal.Services.PortalDocument.ValidationFault), Action="http://Galdalin.Net/Portal/IDocumentService/IDocumentService/RestoreAllRecycleBinFilesV" +
            "alidationFaultFault", Name="ValidationFault", Namespace="http://www.microsoft.com/practices/EnterpriseLibrary/2007/01/wcf/validation")]
        void RestoreAllRecycleBinFiles(long firmIntID, RecycleBinList recycleBinList, string restoredBy);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://Galdalin.Net/Portal/IDocumentService/IDocumentService/GetRecycleBinFiles", ReplyAction="http://Galdalin.Net/Portal/IDocumentService/IDocumentService/GetRecycleBinFilesResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(Melrilix.Galdalin.Portal.Services.PortalDocument.ValidationFault), Action="http://Galdalin.Net/Portal/IDocumentService/IDocumentService/GetRecycleBinFilesValidatio" +
            "nFaultFault", Name="ValidationFault", Namespace="http://www.microsoft.com/practices/EnterpriseLibrary/2007/01/wcf/validation")]
        [System.ServiceModel.FaultContractAttribute(typeof(Melrilix.Galdalin.Portal.Services.PortalDocument.SystemFaultContract), Action="http://Galdalin.Net/Portal/IDocumentService/IDocumentService/GetRecycleBinFilesSystemFault" +
            "ContractFault", Name="SystemFaultContract", Namespace="http://Galdalin.Net/Portal/SystemFault")]
        RecycleBinList GetRecycleBinFiles(long firmIntID, long userIntID, Melrilix.Galdalin.Portal.Services.PortalDocument.DeleteMode deleteMode, string userID);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://Galdalin.Net/Portal/IDocumentService/IDocumentService/EmptyRecycleBin", ReplyAction="http://Galdalin.Net/Portal/IDocumentService/IDocumentService/EmptyRecycleBinResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(Melrilix.Galdalin.Portal.Services.PortalDocument.SystemFaultContract), Action="http://Galdalin.Net/Portal/IDocumentService/IDocumentService/EmptyRecycleBinSystemFaultCo" +
            "ntractFault", Name="SystemFaultContract", Namespace="http://Galdalin.Net/Portal/SystemFault")]
        [System.ServiceModel.FaultContractAttribute(typeof(Melrilix.Galdalin.Portal.Services.PortalDocument.ValidationFault), Action="http://Galdalin.Net/Portal/IDocumentService/IDocumentService/EmptyRecycleBinValidationFa" +
            "ultFault", Name="ValidationFault", Namespace="http://www.microsoft.com/practices/EnterpriseLibrary/2007/01/wcf/validation")]
        void EmptyRecycleBin(long firmIntID, long userIntID);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://Galdalin.Net/Portal/IDocumentService/IDocumentService/GetCollabRecycleBinCount", ReplyAction="http://Galdalin.Net/Portal/IDocumentService/IDocumentService/GetCollabRecycleBinCountResponse" +
            "")]
        [System.ServiceModel.FaultContractAttribute(typeof(Melrilix.Galdalin.Portal.Services.PortalDocument.SystemFaultContract), Action="http://Galdalin.Net/Portal/IDocumentService/IDocumentService/GetCollabRecycleBinCountSy" +
            "stemFaultContractFault", Name="SystemFaultContract", Namespace="http://Galdalin.Net/Portal/SystemFault")]
        [System.ServiceModel.FaultContractAttribute(typeof(Melrilix.Galdalin.Portal.Services.PortalDocument.ValidationFault), Action="http://Galdalin.Net/Portal/IDocumentService/IDocumentService/GetCollabRecycleBinCountVa" +
            "lidationFaultFault", Name="ValidationFault", Namespace="http://www.microsoft.com/practices/EnterpriseLibrary/2007/01/wcf/validation")]
        long GetCollabRecycleBinCount();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://Galdalin.Net/Portal/IDocumentService/IDocumentService/GetDefaultMetadataByClientGUID", ReplyAction="http://Galdalin.Net/Portal/IDocumentService/IDocumentService/GetDefaultMetadataByClientGUIDRes" +
            "ponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(Melrilix.Galdalin.Portal.Services.PortalDocument.SystemFaultContract), Action="http://Galdalin.Net/Portal/IDocumentService/IDocumentService/GetDefaultMetadataByClientG" +
            "UIDSystemFaultContractFault", Name="SystemFaultContract", Namespace="http://Galdalin.Net/Portal/SystemFault")]
        Melrilix.Galdalin.Portal.Services.PortalDocument.DefaultMetadata GetDefaultMetadataByClientGUID(System.Guid clientGuid);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://Galdalin.Net/Portal/IDocumentService/IDocumentService/AddDefaultMetadata", ReplyAction="http://Galdalin.Net/Portal/IDocumentService/IDocumentService/AddDefaultMetadataResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(Melrilix.Galdalin.Portal.Services.PortalDocument.SystemFaultContract), Action="http://Galdalin.Net/Portal/IDocumentService/IDocumentService/AddDefaultMetadataSystemFau" +
            "ltContractFault", Name="SystemFaultContract", Namespace="http://Galdalin.Net/Portal/SystemFault")]
        void AddDefaultMetadata(Melrilix.Galdalin.Portal.Services.PortalDocument.DefaultMetadata defaultMetadata);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://Galdalin.Net/Portal/IDocumentService/IDocumentService/UpdateDefaultMetadata", ReplyAction="http://Galdalin.Net/Portal/IDocumentService/IDocumentService/UpdateDefaultMetadataResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(Melrilix.Galdalin.Portal.Services.PortalDocument.SystemFaultContract), Action="http://Galdalin.Net/Portal/IDocumentService/IDocumentService/UpdateDefaultMetadataSystemF" +
            "aultContractFault", Name="SystemFaultContract", Namespace="http://Galdalin.Net/Portal/SystemFault")]
        void UpdateDefaultMetadata(Melrilix.Galdalin.Portal.Services.PortalDocument.DefaultMetadata defaultMetadata);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://Galdalin.Net/Portal/IDocumentService/IDocumentService/ZipFiles", ReplyAction="http://Galdalin.Net/Portal/IDocumentService/IDocumentService/ZipFilesResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(Melrilix.Galdalin.Portal.Services.PortalDocument.SystemFaultContract), Action="http://Galdalin.Net/Portal/IDocumentService/IDocumentService/ZipFilesSystemFaultContractFaul" +
            "t", Name="SystemFaultContract", Namespace="http://Galdalin.Net/Portal/SystemFault")]
        void ZipFiles(MetadataList documents, string zipFilePath);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://Galdalin.Net/Portal/IDocumentService/IDocumentService/GetCurrentTime", ReplyAction="http://Galdalin.Net/Portal/IDocumentService/IDocumentService/GetCurrentTimeResponse")]
        string GetCurrentTime();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://Galdalin.Net/Portal/IDocumentService/IDocumentService/AuditAndCompressForDownload", ReplyAction="http://Galdalin.Net/Portal/IDocumentService/IDocumentService/AuditAndCompressForDownloadRes" +
            "ponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(Melrilix.Galdalin.Portal.Services.PortalDocument.SystemFaultContract), Action="http://Galdalin.Net/Portal/IDocumentService/IDocumentService/AuditAndCompressForDownloadS" +
            "ystemFaultContractFault", Name="SystemFaultContract", Namespace="http://Galdalin.Net/Portal/SystemFault")]
        string AuditAndCompressForDownload(Melrilix.Galdalin.Portal.Services.PortalDocument.longList fileIntIDList, string userID, bool updateFileStatus);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://Galdalin.Net/Portal/IDocumentService/IDocumentService/SendRequestForDeleteEmail", ReplyAction="http://Galdalin.Net/Portal/IDocumentService/IDocumentService/SendRequestForDeleteEmailRespo" +
            "nse")]
        [System.ServiceModel.FaultContractAttribute(typeof(Melrilix.Galdalin.Portal.Services.PortalDocument.SystemFaultContract), Action="http://Galdalin.Net/Portal/IDocumentService/IDocumentService/SendRequestForDeleteEmailSys" +
            "temFaultContractFault", Name="SystemFaultContract", Namespace="http://Galdalin.Net/Portal/SystemFault")]
        void SendRequestForDeleteEmail(string from, string to, string cc, string subject, string body, long firmIntID, long portalIntID, System.Guid folderGuid);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://Galdalin.Net/Portal/IDocumentService/IDocumentService/GetFilesNotAccessedReport", ReplyAction="http://Galdalin.Net/Portal/IDocumentService/IDocumentService/GetFilesNotAccessedReportResp" +
            "onse")]
        [System.ServiceModel.FaultContractAttribute(typeof(Melrilix.Galdalin.Portal.Services.PortalDocument.ValidationFault), Action="http://Galdalin.Net/Portal/IDocumentService/IDocumentService/GetFilesNotAccessedReportValid" +
            "ationFaultFault", Name="ValidationFault", Namespace="http://www.microsoft.com/practices/EnterpriseLibrary/2007/01/wcf/validation")]
        [System.ServiceModel.FaultContractAttribute(typeof(Melrilix.Galdalin.Portal.Services.PortalDocument.SystemFaultContract), Action="http://Galdalin.Net/Portal/IDocumentService/IDocumentService/GetFilesNotAccessedReportSys" +
            "temFaultContractFault", Name="SystemFaultContract", Namespace="http://Galdalin.Net/Portal/SystemFault")]
        MetadataList GetFilesNotAccessedReport(long firmIntID, long portalIntID);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://Galdalin.Net/Portal/IDocumentService/IDocumentService/GetFileCountReport", ReplyAction="http://Galdalin.Net/Portal/IDocumentService/IDocumentService/GetFileCountReportResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(Melrilix.Galdalin.Portal.Services.PortalDocument.SystemFaultContract), Action="http://Galdalin.Net/Portal/IDocumentService/IDocumentService/GetFileCountReportSystemFau" +
            "ltContractFault", Name="SystemFaultContract", Namespace="http://Galdalin.Net/Portal/SystemFault")]
        [System.ServiceModel.FaultContractAttribute(typeof(Melrilix.Galdalin.Portal.Services.PortalDocument.ValidationFault), Action="http://Galdalin.Net/Portal/IDocumentService/IDocumentService/GetFileCountReportValidation" +
            "FaultFault", Name="ValidationFault", Namespace="http://www.microsoft.com/practices/EnterpriseLibrary/2007/01/wcf/validation")]
        Melrilix.Galdalin.Portal.Services.PortalDocument.FileCountList GetFileCountReport(long userIntID);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://Galdalin.Net/Portal/IDocumentService/IDocumentService/GetUploadedandCheckedInFiles", ReplyAction="http://Galdalin.Net/Portal/IDocumentService/IDocumentService/GetUploadedandCheckedInFilesResponse" +
            "")]
        [System.ServiceModel.FaultContractAttribute(typeof(Melrilix.Galdalin.Portal.Services.PortalDocument.ValidationFault), Action="http://Galdalin.Net/Portal/IDocumentService/IDocumentService/GetUploadedandCheckedInFilesVal" +
            "idationFaultFault", Name="ValidationFault", Namespace="http://www.microsoft.com/practices/EnterpriseLibrary/2007/01/wcf/validation")]
        [System.ServiceModel.FaultContractAttribute(typeof(Melrilix.Galdalin.Portal.Services.PortalDocument.SystemFaultContract), Action="http://Galdalin.Net/Portal/IDocumentService/IDocumentService/GetUploadedandCheckedInFilesSy" +
            "stemFaultContractFault", Name="SystemFaultContract", Namespace="http://Galdalin.Net/Portal/SystemFault")]
        Melrilix.Galdalin.Portal.Services.PortalDocument.UploadedandCheckedInFileList GetUploadedandCheckedInFiles(long firmIntID, long portalIntID, System.DateTime dateBeginCriteria, System.DateTime dateEndCriteria);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://Galdalin.Net/Portal/IDocumentService/IDocumentService/GetFileAppType", ReplyAction="http://Galdalin.Net/Portal/IDocumentService/IDocumentService/GetFileAppTypeResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(Melrilix.Galdalin.Portal.Services.PortalDocument.ValidationFault), Action="http://Galdalin.Net/Portal/IDocumentService/IDocumentService/GetFileAppTypeValidationFaul" +
            "tFault", Name="ValidationFault", Namespace="http://www.microsoft.com/practices/EnterpriseLibrary/2007/01/wcf/validation")]
        [System.ServiceModel.FaultContractAttribute(typeof(Melrilix.Galdalin.Portal.Services.PortalDocument.SystemFaultContract), Action="http://Galdalin.Net/Portal/IDocumentService/IDocumentService/GetFileAppTypeSystemFaultCon" +
            "tractFault", Name="SystemFaultContract", Namespace="http://Galdalin.Net/Portal/SystemFault")]
        Melrilix.Galdalin.Portal.Services.PortalDocument.FileAppTypeList GetFileAppType();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://Galdalin.Net/Portal/IDocumentService/IDocumentService/CopyToMultipleportals", ReplyAction="http://Galdalin.Net/Portal/IDocumentService/IDocumentService/CopyToMultipleportalsResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(Melrilix.Galdalin.Portal.Services.PortalDocument.SystemFaultContract), Action="http://Galdalin.Net/Portal/IDocumentService/IDocumentService/CopyToMultipleportalsSy" +
            "stemFaultContractFault", Name="SystemFaultContract", Namespace="http://Galdalin.Net/Portal/SystemFault")]
        [System.ServiceModel.FaultContractAttribute(typeof(Melrilix.Galdalin.Portal.Services.PortalDocument.ValidationFault), Action="http://Galdalin.Net/Portal/IDocumentService/IDocumentService/CopyToMultipleportalsVa" +
            "lidationFaultFault", Name="ValidationFault", Namespace="http://www.microsoft.com/practices/EnterpriseLibrary/2007/01/wcf/validation")]
        Melrilix.Galdalin.Portal.Services.PortalDocument.FileCopyDestinationList CopyToMultipleportals(Melrilix.Galdalin.Portal.Services.PortalDocument.FileCopyDestinationList fileCopyList, long userIntID, string userName, bool sendEmail);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://Galdalin.Net/Portal/IDocumentService/IDocumentService/PublishFile", ReplyAction="http://Galdalin.Net/Portal/IDocumentService/IDocumentService/PublishFileResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(Melrilix.Galdalin.Portal.Services.PortalDocument.SystemFaultContract), Action="http://Galdalin.Net/Portal/IDocumentService/IDocumentService/PublishFileSystemFaultCo" +
            "ntractFault", Name="SystemFaultContract", Namespace="http://Galdalin.Net/Portal/SystemFault")]
        void PublishFile(Melrilix.Galdalin.Portal.Services.PortalDocument.AssureSignIntegration assureSignInfo, string docName, byte[] docContent, string docID);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://Galdalin.Net/Portal/IDocumentService/IDocumentService/GetAssureSignIntegrationDeta" +
            "ils", ReplyAction="http://Galdalin.Net/Portal/IDocumentService/IDocumentService/GetAssureSignIntegrationDetai" +
            "lsResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(Melrilix.Galdalin.Portal.Services.PortalDocument.SystemFaultContract), Action="http://Galdalin.Net/Portal/IDocuments" +
            "ervice/IDocumentService/GetAssureSignIntegrationDetailsSystemFaultContractFa" +
            "ult", Name="SystemFaultContract", Namespace="http://Galdalin.Net/Portal/SystemFault")]
        Melrilix.Galdalin.Portal.Services.PortalDocument.AssureSignIntegration GetAssureSignIntegrationDetails(System.Guid tokenGuid);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://Galdalin.Net/Portal/IDocumentService/IDocumentService/InsertAssureSignIntegratio" +
            "n", ReplyAction="http://Galdalin.Net/Portal/IDocumentService/IDocumentService/InsertAssureSignIntegration" +
            "Response")]
        [System.ServiceModel.FaultContractAttribute(typeof(Melrilix.Galdalin.Portal.Services.PortalDocument.SystemFaultContract), Action="http://Galdalin.Net/Portal/IDocume" +
            "ntService/IDocumentService/InsertAssureSignIntegrationSystemFaultContractFau" +
            "lt", Name="SystemFaultContract", Namespace="http://Galdalin.Net/Portal/SystemFault")]
        System.Guid InsertAssureSignIntegration(Melrilix.Galdalin.Portal.Services.PortalDocument.AssureSignIntegration assureSignIntegration);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://Galdalin.Net/Portal/IDocumentService/IDocumentService/ApprovalAction", ReplyAction="http://Galdalin.Net/Portal/IDocumentService/IDocumentService/ApprovalActionResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(Melrilix.Galdalin.Portal.Services.PortalDocument.SystemFaultContract), Action="http://Galdalin.Net/Portal/IDocumentService/IDocumentService/ApprovalActionSystemFaultC" +
            "ontractFault", Name="SystemFaultContract", Namespace="http://Galdalin.Net/Portal/SystemFault")]
        [System.ServiceModel.FaultContractAttribute(typeof(Melrilix.Galdalin.Portal.Services.PortalDocument.ValidationFault), Action="http://Galdalin.Net/Portal/IDocumentService/IDocumentService/ApprovalActionValidat" +
            "ionFaultFault", Name="ValidationFault", Namespace="http://www.microsoft.com/practices/EnterpriseLibrary/2007/01/wcf/validation")]
        Melrilix.Galdalin.Portal.Services.PortalDocument.FileApprovalActionResultList ApprovalAction(System.ComponentModel.BindingList<System.Guid> fileGuids, Melrilix.Galdalin.Portal.Services.PortalDocument.FileApprovalActionData fileApprovalActionData);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://Galdalin.Net/Portal/IDocumentService/IDocumentService/ApproverAction", ReplyAction="http://Galdalin.Net/Portal/IDocumentService/IDocumentService/ApproverActionResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(Melrilix.Galdalin.Portal.Services.PortalDocument.ValidationFault), Action="http://Galdalin.Net/Portal/IDocumentService/IDocumentService/ApproverActionValidationF" +
            "aultFault", Name="ValidationFault", Namespace="http://www.microsoft.com/practices/EnterpriseLibrary/2007/01/wcf/validation")]
        [System.ServiceModel.FaultContractAttribute(typeof(Melrilix.Galdalin.Portal.Services.PortalDocument.SystemFaultContract), Action="http://Galdalin.Net/Portal/IDocumentService/IDocumentService/ApproverActionSystemFault" +
            "ContractFault", Name="SystemFaultContract", Namespace="http://Galdalin.Net/Portal/SystemFault")]
        void ApproverAction(System.Guid fileGUID, Melrilix.Galdalin.Portal.Services.PortalDocument.FileApprovalProcess fileApprovalProcess, string comment, Melrilix.Galdalin.Portal.Services.PortalDocument.PortalEmailEntity mailEntity);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://Galdalin.Net/Portal/IDocumentService/IDocumentService/GetPendingApprovalDocuments", ReplyAction="http://Galdalin.Net/Portal/IDocumentService/IDocumentService/GetPendingApprovalDocuments" +
            "Response")]
        [System.ServiceModel.FaultContractAttribute(typeof(Melrilix.Galdalin.Portal.Services.PortalDocument.SystemFaultContract), Action="http://Galdalin.Net/Portal/IDocumentService/IDocumentService/GetPendingApprovalDocuments" +
            "SystemFaultContractFault", Name="SystemFaultContract", Namespace="http://Galdalin.Net/Portal/SystemFault")]
        [System.ServiceModel.FaultContractAttribute(typeof(Melrilix.Galdalin.Portal.Services.PortalDocument.ValidationFault), Action="http://Galdalin.Net/Portal/IDocumentService/IDocumentService/GetPendingApprovalDocuments" +
            "ValidationFaultFault", Name="ValidationFault", Namespace="http://www.microsoft.com/practices/EnterpriseLibrary/2007/01/wcf/validation")]
        Melrilix.Galdalin.Portal.Services.PortalDocument.FileSearchResultList GetPendingApprovalDocuments(long firmIntID);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://Galdalin.Net/Portal/IDocumentService/IDocumentService/GetPendingApprovalFilesBy" +
            "PortalIntID", ReplyAction="http://Galdalin.Net/Portal/IDocumentService/IDocumentService/GetPendingApprovalF" +
            "ilesByPortalIntIDResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(Melrilix.Galdalin.Portal.Services.PortalDocument.ValidationFault), Action="http://Galdalin.Net/Portal/IDocumentS" +
            "ervice/IDocumentService/GetPendingApprovalFilesByPortalIntIDValidationFaultF" +
            "ault", Name="ValidationFault", Namespace="http://www.microsoft.com/practices/EnterpriseLibrary/2007/01/wcf/validation")]
        [System.ServiceModel.FaultContractAttribute(typeof(Melrilix.Galdalin.Portal.Services.PortalDocument.SystemFaultContract), Action="http://Galdalin.Net/Portal/IDocume" +
            "ntService/IDocumentService/GetPendingApprovalFilesByPortalIntIDSystemFaultCo" +
            "ntractFault", Name="SystemFaultContract", Namespace="http://Galdalin.Net/Portal/SystemFault")]
        Melrilix.Galdalin.Portal.Services.PortalDocument.PendingApprovalFileList GetPendingApprovalFilesByPortalIntID(long portalIntID);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://Galdalin.Net/Portal/IDocumentService/IDocumentService/CreateFileAudit", ReplyAction="http://Galdalin.Net/Portal/IDocumentService/IDocumentService/CreateFileAuditResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(Melrilix.Galdalin.Portal.Services.PortalDocument.SystemFaultContract), Action="http://Galdalin.Net/Portal/IDocumentService/IDocumentService/CreateFileAuditSystemFaul" +
            "tContractFault", Name="SystemFaultContract", Namespace="http://Galdalin.Net/Portal/SystemFault")]
        [System.ServiceModel.FaultContractAttribute(typeof(Melrilix.Galdalin.Portal.Services.PortalDocument.ValidationFault), Action="http://Galdalin.Net/Portal/IDocumentService/IDocumentService/CreateFileAuditValidati" +
            "onFaultFault", Name="ValidationFault", Namespace="http://www.microsoft.com/practices/EnterpriseLibrary/2007/01/wcf/validation")]
        long CreateFileAudit(Melrilix.Galdalin.Portal.Services.PortalDocument.FileAudit fileAudit);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://Galdalin.Net/Portal/IDocumentService/IDocumentService/UpdateFileAudit", ReplyAction="http://Galdalin.Net/Portal/IDocumentService/IDocumentService/UpdateFileAuditResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(Melrilix.Galdalin.Portal.Services.PortalDocument.ValidationFault), Action="http://Galdalin.Net/Portal/IDocumentService/IDocumentService/UpdateFileAuditValidation" +
            "FaultFault", Name="ValidationFault", Namespace="http://www.microsoft.com/practices/EnterpriseLibrary/2007/01/wcf/validation")]
        [System.ServiceModel.FaultContractAttribute(typeof(Melrilix.Galdalin.Portal.Services.PortalDocument.SystemFaultContract), Action="http://Galdalin.Net/Portal/IDocumentService/IDocumentService/UpdateFileAuditSystemFa" +
            "ultContractFault", Name="SystemFaultContract", Namespace="http://Galdalin.Net/Portal/SystemFault")]
        void UpdateFileAudit(Melrilix.Galdalin.Portal.Services.PortalDocument.FileAudit fileAudit);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://Galdalin.Net/Portal/IDocumentService/IDocumentService/DeleteFileAudit", ReplyAction="http://Galdalin.Net/Portal/IDocumentService/IDocumentService/DeleteFileAuditResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(Melrilix.Galdalin.Portal.Services.PortalDocument.SystemFaultContract), Action="http://Galdalin.Net/Portal/IDocumentService/IDocumentService/DeleteFileAuditSystemFault" +
            "ContractFault", Name="SystemFaultContract", Namespace="http://Galdalin.Net/Portal/SystemFault")]
        void DeleteFileAudit(long fileAuditIntID);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://Galdalin.Net/Portal/IDocumentService/IDocumentService/GetFileAuditByAuditIntID", ReplyAction="http://Galdalin.Net/Portal/IDocumentService/IDocumentService/GetFileAuditByAuditIntIDRespon" +
            "se")]
        [System.ServiceModel.FaultContractAttribute(typeof(Melrilix.Galdalin.Portal.Services.PortalDocument.SystemFaultContract), Action="http://Galdalin.Net/Portal/IDocumentService/IDocumentService/GetFileAuditByAuditIntIDSys" +
            "temFaultContractFault", Name="SystemFaultContract", Namespace="http://Galdalin.Net/Portal/SystemFault")]
        Melrilix.Galdalin.Portal.Services.PortalDocument.FileAudit GetFileAuditByAuditIntID(long fileAuditIntID);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://Galdalin.Net/Portal/IDocumentService/IDocumentService/GetFileAuditByFileIntID", ReplyAction="http://Galdalin.Net/Portal/IDocumentService/IDocumentService/GetFileAuditByFileIntIDRespons" +
            "e")]
        [System.ServiceModel.FaultContractAttribute(typeof(Melrilix.Galdalin.Portal.Services.PortalDocument.SystemFaultContract), Action="http://Galdalin.Net/Portal/IDocumentService/IDocumentService/GetFileAuditByFileIntIDSyst" +
            "emFaultContractFault", Name="SystemFaultContract", Namespace="http://Galdalin.Net/Portal/SystemFault")]
        Melrilix.Galdalin.Portal.Services.PortalDocument.FileAuditList GetFileAuditByFileIntID(long fileIntID);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://Galdalin.Net/Portal/IDocumentService/IDocumentService/GetFileAuditReport", ReplyAction="http://Galdalin.Net/Portal/IDocumentService/IDocumentService/GetFileAuditReportResponse" +
            "")]
        [System.ServiceModel.FaultContractAttribute(typeof(Melrilix.Galdalin.Portal.Services.PortalDocument.SystemFaultContract), Action="http://Galdalin.Net/Portal/IDocumentService/IDocumentService/GetFileAuditReportSystemF" +
            "aultContractFault", Name="SystemFaultContract", Namespace="http://Galdalin.Net/Portal/SystemFault")]
        Melrilix.Galdalin.Portal.Services.PortalDocument.FileAuditList GetFileAuditReport(Melrilix.Galdalin.Portal.Services.PortalDocument.UserAuditActivityReport userAuditActivityReport);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://Galdalin.Net/Portal/IDocumentService/IDocumentService/GetFileAuditType", ReplyAction="http://Galdalin.Net/Portal/IDocumentService/IDocumentService/GetFileAuditTypeResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(Melrilix.Galdalin.Portal.Services.PortalDocument.SystemFaultContract), Action="http://Galdalin.Net/Portal/IDocumentService/IDocumentService/GetFileAuditTypeSystemF" +
            "aultContractFault", Name="SystemFaultContract", Namespace="http://Galdalin.Net/Portal/SystemFault")]
        Melrilix.Galdalin.Portal.Services.PortalDocument.LuFileAuditTypeList GetFileAuditType();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://Galdalin.Net/Portal/IDocumentService/IDocumentService/CreateFileVersion", ReplyAction="http://Galdalin.Net/Portal/IDocumentService/IDocumentService/CreateFileVersionResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(Melrilix.Galdalin.Portal.Services.PortalDocument.SystemFaultContract), Action="http://Galdalin.Net/Portal/IDocumentService/IDocumentService/CreateFileVersionSystemFa" +
            "ultContractFault", Name="SystemFaultContract", Namespace="http://Galdalin.Net/Portal/SystemFault")]
        [System.ServiceModel.FaultContractAttribute(typeof(Melrilix.Galdalin.Portal.Services.PortalDocument.ValidationFault), Action="http://Galdalin.Net/Portal/IDocumentService/IDocumentService/CreateFileVersionVali" +
            "dationFaultFault", Name="ValidationFault", Namespace="http://www.microsoft.com/practices/EnterpriseLibrary/2007/01/wcf/validation")]
        long CreateFileVersion(Melrilix.Galdalin.Portal.Services.PortalDocument.FileVersion fileVersion);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://Galdalin.Net/Portal/IDocumentService/IDocumentService/UpdateFileVersion", ReplyAction="http://Galdalin.Net/Portal/IDocumentService/IDocumentService/UpdateFileVersionResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(Melrilix.Galdalin.Portal.Services.PortalDocument.SystemFaultContract), Action="http://Galdalin.Net/Portal/IDocumentService/IDocumentService/UpdateFileVersionSystem" +
            "FaultContractFault", Name="SystemFaultContract", Namespace="http://Galdalin.Net/Portal/SystemFault")]
        [System.ServiceModel.FaultContractAttribute(typeof(Melrilix.Galdalin.Portal.Services.PortalDocument.ValidationFault), Action="http://Galdalin.Net/Portal/IDocumentService/IDocumentService/UpdateFileVersionValid" +
            "ationFaultFault", Name="ValidationFault", Namespace="http://www.microsoft.com/practices/EnterpriseLibrary/2007/01/wcf/validation")]
        void UpdateFileVersion(Melrilix.Galdalin.Portal.Services.PortalDocument.FileVersion fileVersion);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://Galdalin.Net/Portal/IDocumentService/IDocumentService/DeleteFileVersion", ReplyAction="http://Galdalin.Net/Portal/IDocumentService/IDocumentService/DeleteFileVersionResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(Melrilix.Galdalin.Portal.Services.PortalDocument.SystemFaultContract), Action="http://Galdalin.Net/Portal/IDocumentService/IDocumentService/DeleteFileVersionSystemF" +
            "aultContractFault", Name="SystemFaultContract", Namespace="http://Galdalin.Net/Portal/SystemFault")]
        void DeleteFileVersion(long fileVersionIntID);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://Galdalin.Net/Portal/IDocumentService/IDocumentService/GetFileVersionByVersionIntI" +
            "D", ReplyAction="http://Galdalin.Net/Portal/IDocumentService/IDocumentService/GetFileVersionByVersionIntIDRe" +
            "sponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(Melrilix.Galdalin.Portal.Services.PortalDocument.SystemFaultContract), Action="http://Galdalin.Net/Portal/IDocu" +
            "mentService/IDocumentService/GetFileVersionByVersionIntIDSystemFaultContractF" +
            "ault", Name="SystemFaultContract", Namespace="http://Galdalin.Net/Portal/SystemFault")]
        Melrilix.Galdalin.Portal.Services.PortalDocument.FileVersion GetFileVersionByVersionIntID(long fileVersionIntID);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://Galdalin.Net/Portal/IDocumentService/IDocumentService/DownloadDocuments", ReplyAction="http://Galdalin.Net/Portal/IDocumentService/IDocumentService/DownloadDocumentsResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(Melrilix.Galdalin.Portal.Services.PortalDocument.SystemFaultContract), Action="http://Galdalin.Net/Portal/IDocumentService/IDocumentService/DownloadDocumentsSyste" +
            "mFaultContractFault", Name="SystemFaultContract", Namespace="http://Galdalin.Net/Portal/SystemFault")]
        [System.ServiceModel.FaultContractAttribute(typeof(Melrilix.Galdalin.Portal.Services.PortalDocument.ValidationFault), Action="http://Galdalin.Net/Portal/IDocumentService/IDocumentService/DownloadDocumentsValida" +
            "tionFaultFault", Name="ValidationFault", Namespace="http://www.microsoft.com/practices/EnterpriseLibrary/2007/01/wcf/validation")]
        Melrilix.Galdalin.Portal.Services.PortalDocument.MetadataList DownloadDocuments(out string zipFilePath, System.ComponentModel.BindingList<System.Guid> inputFileGuids, bool createFileAudit, string accessType, string userID);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://Galdalin.Net/Portal/IDocumentService/IDocumentService/UploadFile", ReplyAction="http://Galdalin.Net/Portal/IDocumentService/IDocumentService/UploadFileResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(Melrilix.Galdalin.Portal.Services.PortalDocument.ValidationFault), Action="http://Galdalin.Net/Portal/IDocumentService/IDocumentService/UploadFileValidationFaul" +
            "tFault", Name="ValidationFault", Namespace="http://www.microsoft.com/practices/EnterpriseLibrary/2007/01/wcf/validation")]
        [System.ServiceModel.FaultContractAttribute(typeof(Melrilix.Galdalin.Portal.Services.PortalDocument.SystemFaultContract), Action="http://Galdalin.Net/Portal/IDocumentService/IDocumentService/UploadFileSystemFaultCon" +
            "tractFault", Name="SystemFaultContract", Namespace="http://Galdalin.Net/Portal/SystemFault")]
        void UploadFile(string filePath, byte[] content, int contentLength);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://Galdalin.Net/Portal/IDocumentService/IDocumentService/DeletePhysicalFile", ReplyAction="http://Galdalin.Net/Portal/IDocumentService/IDocumentService/DeletePhysicalFileResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(Melrilix.Galdalin.Portal.Services.PortalDocument.ValidationFault), Action="http://Galdalin.Net/Portal/IDocumentService/IDocumentService/DeletePhysicalFileValidatio" +
            "nFaultFault", Name="ValidationFault", Namespace="http://www.microsoft.com/practices/EnterpriseLibrary/2007/01/wcf/validation")]
        [System.ServiceModel.FaultContractAttribute(typeof(Melrilix.Galdalin.Portal.Services.PortalDocument.SystemFaultContract), Action="http://Galdalin.Net/Portal/IDocumentService/IDocumentService/DeletePhysicalFileSystemFault" +
            "ContractFault", Name="SystemFaultContract", Namespace="http://Galdalin.Net/Portal/SystemFault")]
        void DeletePhysicalFile(string filePath);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://Galdalin.Net/Portal/IDocumentService/IDocumentService/UploadCompressedDocument", ReplyAction="http://Galdalin.Net/Portal/IDocumentService/IDocumentService/UploadCompressedDocumentResponse" +
            "")]
        [System.ServiceModel.FaultContractAttribute(typeof(Melrilix.Galdalin.Portal.Services.PortalDocument.ValidationFault), Action="http://Galdalin.Net/Portal/IDocumentService/IDocumentService/UploadCompressedDocumentVal" +
            "idationFaultFault", Name="ValidationFault", Namespace="http://www.microsoft.com/practices/EnterpriseLibrary/2007/01/wcf/validation")]
        [System.ServiceModel.FaultContractAttribute(typeof(Melrilix.Galdalin.Portal.Services.PortalDocument.SystemFaultContract), Action="http://Galdalin.Net/Portal/IDocumentService/IDocumentService/UploadCompressedDocumentSy" +
            "stemFaultContractFault", Name="SystemFaultContract", Namespace="http://Galdalin.Net/Portal/SystemFault")]
        Melrilix.Galdalin.Portal.Services.PortalDocument.UploadCompressedDocumentResponse UploadCompressedDocument(Melrilix.Galdalin.Portal.Services.PortalDocument.ZipFileInfo request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://Galdalin.Net/Portal/IDocumentService/IDocumentService/UploadDocumentToScanDire" +
            "ctory", ReplyAction="http://Galdalin.Net/Portal/IDocumentService/IDocumentService/UploadDocumentToScan" +
            "DirectoryResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(Melrilix.Galdalin.Portal.Services.PortalDocument.ValidationFault), Action="http://Galdalin.Net/Portal/I" +
            "DocumentService/IDocumentService/UploadDocumentToScanDirectoryValidationFa" +
            "ultFault", Name="ValidationFault", Namespace="http://www.microsoft.com/practices/EnterpriseLibrary/2007/01" +
            "/wcf/validation")]
        [System.ServiceModel.FaultContractAttribute(typeof(Melrilix.Galdalin.Portal.Services.PortalDocument.SystemFaultContract), Action="http://Galdalin.Net/Portal/" +
            "IDocumentService/IDocumentService/UploadDocumentToScanDirectorySyste" +
            "mFaultContractFault", Name="SystemFaultContract", Namespace="http://Galdalin.Net/Portal/SystemFault")]
        Melrilix.Galdalin.Portal.Services.PortalDocument.UploadDocumentToScanDirectoryResponse UploadDocumentToScanDirectory(Melrilix.Galdalin.Portal.Services.PortalDocument.FileTransferInfo request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://Galdalin.Net/Portal/IDocumentService/IDocumentService/DeleteCompressedDocument", ReplyAction="http://Galdalin.Net/Portal/IDocumentService/IDocumentService/DeleteCompressedDocumentRespo" +
            "nse")]
        [System.ServiceModel.FaultContractAttribute(typeof(Melrilix.Galdalin.Portal.Services.PortalDocument.SystemFaultContract), Action="http://Galdalin.Net/Portal/IDocumentService/IDocumentService/DeleteCompressedDocument" +
            "SystemFaultContractFault", Name="SystemFaultContract", Namespace="http://Galdalin.Net/Portal/SystemFault")]
        [System.ServiceModel.FaultContractAttribute(typeof(Melrilix.Galdalin.Portal.Services.PortalDocument.ValidationFault), Action="http://Galdalin.Net/Portal/IDocumentService/IDocumentService/DeleteCompressedDocument" +
            "ValidationFaultFault", Name="ValidationFault", Namespace="http://www.microsoft.com/practices/EnterpriseLibrary/2007/01/wcf/validation")]
        void DeleteCompressedDocument(string fileName, string userID);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://Galdalin.Net/Portal/IDocumentService/IDocumentService/LockDocuments", ReplyAction="http://Galdalin.Net/Portal/IDocumentService/IDocumentService/LockDocumentsResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(Melrilix.Galdalin.Portal.Services.PortalDocument.SystemFaultContract), Action="http://Galdalin.Net/Portal/IDocumentService/IDocumentService/LockDocumentsSystemFaul" +
            "tContractFault", Name="SystemFaultContract", Namespace="http://Galdalin.Net/Portal/SystemFault")]
        Melrilix.Galdalin.Portal.Services.PortalDocument.MetadataList LockDocuments(System.ComponentModel.BindingList<System.Guid> inputFileGuids, string userID);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://Galdalin.Net/Portal/IDocumentService/IDocumentService/UnLockDocuments", ReplyAction="http://Galdalin.Net/Portal/IDocumentService/IDocumentService/UnLockDocumentsResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(Melrilix.Galdalin.Portal.Services.PortalDocument.SystemFaultContract), Action="http://Galdalin.Net/Portal/IDocumentService/IDocumentService/UnLockDocumentsSystemFault" +
            "ContractFault", Name="SystemFaultContract", Namespace="http://Galdalin.Net/Portal/SystemFault")]
        Melrilix.Galdalin.Portal.Services.PortalDocument.MetadataList UnLockDocuments(System.ComponentModel.BindingList<System.Guid> inputFileGuids, string userID);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://Galdalin.Net/Portal/IDocumentService/IDocumentService/LockFile", ReplyAction="http://Galdalin.Net/Portal/IDocumentService/IDocumentService/LockFileResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(Melrilix.Galdalin.Portal.Services.PortalDocument.SystemFaultContract), Action="http://Galdalin.Net/Portal/IDocumentService/IDocumentService/LockFileSystemFaultCont" +
            "ractFault", Name="SystemFaultContract", Namespace="http://Galdalin.Net/Portal/SystemFault")]
        void LockFile(Melrilix.Galdalin.Portal.Services.PortalDocument.Metadata fileData, string userID);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://Galdalin.Net/Portal/IDocumentService/IDocumentService/LockMultipleFile", ReplyAction="http://Galdalin.Net/Portal/IDocumentService/IDocumentService/LockMultipleFileResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(Melrilix.Galdalin.Portal.Services.PortalDocument.SystemFaultContract), Action="http://Galdalin.Net/Portal/IDocumentService/IDocumentService/LockMultipleFileSystem" +
            "FaultContractFault", Name="SystemFaultContract", Namespace="http://Galdalin.Net/Portal/SystemFault")]
        Melrilix.Galdalin.Portal.Services.PortalDocument.MetadataList LockMultipleFile(Melrilix.Galdalin.Portal.Services.PortalDocument.MetadataList fileList, string userID);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://Galdalin.Net/Portal/IDocumentService/IDocumentService/UnLockFile", ReplyAction="http://Galdalin.Net/Portal/IDocumentService/IDocumentService/UnLockFileResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(Melrilix.Galdalin.Portal.Services.PortalDocument.SystemFaultContract), Action="http://Galdalin.Net/Portal/IDocumentService/IDocumentService/UnLockFileSystemFaultC" +
            "ontractFault", Name="SystemFaultContract", Namespace="http://Galdalin.Net/Portal/SystemFault")]
        void UnLockFile(Melrilix.Galdalin.Portal.Services.PortalDocument.Metadata fileData, string userID);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://Galdalin.Net/Portal/IDocumentService/IDocumentService/UnLockMultipleFile", ReplyAction="http://Galdalin.Net/Portal/IDocumentService/IDocumentService/UnLockMultipleFileResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(Melrilix.Galdalin.Portal.Services.PortalDocument.SystemFaultContract), Action="http://Galdalin.Net/Portal/IDocumentService/IDocumentService/UnLockMultipleFileSyste" +
            "mFaultContractFault", Name="SystemFaultContract", Namespace="http://Galdalin.Net/Portal/SystemFault")]
        Melrilix.Galdalin.Portal.Services.PortalDocument.MetadataList UnLockMultipleFile(Melrilix.Galdalin.Portal.Services.PortalDocument.MetadataList fileList, string userID);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://Galdalin.Net/Portal/IDocumentService/IDocumentService/WriteFileAudit", ReplyAction="http://Galdalin.Net/Portal/IDocumentService/IDocumentService/WriteFileAuditResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(Melrilix.Galdalin.Portal.Services.PortalDocument.SystemFaultContract), Action="http://Galdalin.Net/Portal/IDocumentService/IDocumentService/WriteFileAuditSystemFault" +
            "ContractFault", Name="SystemFaultContract", Namespace="http://Galdalin.Net/Portal/SystemFault")]
        void WriteFileAudit(System.ComponentModel.BindingList<System.Guid> inputFileGuids, string userID, char fileStatus, char auditAccessType, string auditTransaction, char checkedOutFrom, System.ComponentModel.BindingList<string> binderNames);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://Galdalin.Net/Portal/IDocumentService/IDocumentService/UpdateFileStatus", ReplyAction="http://Galdalin.Net/Portal/IDocumentService/IDocumentService/UpdateFileStatusResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(Melrilix.Galdalin.Portal.Services.PortalDocument.SystemFaultContract), Action="http://Galdalin.Net/Portal/IDocumentService/IDocumentService/UpdateFileStatusSystemFa" +
            "ultContractFault", Name="SystemFaultContract", Namespace="http://Galdalin.Net/Portal/SystemFault")]
        void UpdateFileStatus(long portalIntID, char fileStatus);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://Galdalin.Net/Portal/IDocumentService/IDocumentService/CopyMoveToCollaboratio" +
            "nArea", ReplyAction="http://Galdalin.Net/Portal/IDocumentService/IDocumentService/CopyMoveToCollaborationArea" +
            "Response")]
        [System.ServiceModel.FaultContractAttribute(typeof(Melrilix.Galdalin.Portal.Services.PortalDocument.SystemFaultContract), Action="http://Galdalin.Net/Portal/IDocume" +
            "ntService/IDocumentService/CopyMoveToCollaborationAreaSystemFaultContra" +
            "ctFault", Name="SystemFaultContract", Namespace="http://Galdalin.Net/Portal/SystemFault")]
        Melrilix.Galdalin.Portal.Services.PortalDocument.Metadata CopyMoveToCollaborationArea(bool copy, Melrilix.Galdalin.Portal.Services.PortalDocument.Metadata fileToCopy, System.Guid collaborationFolderGuid, Melrilix.Galdalin.Portal.Services.PortalDocument.FileUploadType uploadType, string userName);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://Galdalin.Net/Portal/IDocumentService/IDocumentService/ValidateDocuments", ReplyAction="http://Galdalin.Net/Portal/IDocumentService/IDocumentService/ValidateDocumentsResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(Melrilix.Galdalin.Portal.Services.PortalDocument.SystemFaultContract), Action="http://Galdalin.Net/Portal/IDocumentService/IDocumentService/ValidateDocumentsSyste" +
            "mFaultContractFault", Name="SystemFaultContract", Namespace="http://Galdalin.Net/Portal/SystemFault")]
        Melrilix.Galdalin.Portal.Services.PortalDocument.ValidationResultList ValidateDocuments(Melrilix.Galdalin.Portal.Services.PortalDocument.MetadataList metadataList);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://Galdalin.Net/Portal/IDocumentService/IDocumentService/UploadDocument", ReplyAction="http://Galdalin.Net/Portal/IDocumentService/IDocumentService/UploadDocumentResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(Melrilix.Galdalin.Portal.Services.PortalDocument.SystemFaultContract), Action="http://Galdalin.Net/Portal/IDocumentService/IDocumentService/UploadDocumentSystemF" +
            "aultContractFault", Name="SystemFaultContract", Namespace="http://Galdalin.Net/Portal/SystemFault")]
        Melrilix.Galdalin.Portal.Services.PortalDocument.UploadInformation UploadDocument(Melrilix.Galdalin.Portal.Services.PortalDocument.UploadInformation uploadInfo, string userName);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://Galdalin.Net/Portal/IDocumentService/IDocumentService/UploadDocumentWithoutEmail", ReplyAction="http://Galdalin.Net/Portal/IDocumentService/IDocumentService/UploadDocumentWithoutEmailR" +
            "esponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(Melrilix.Galdalin.Portal.Services.PortalDocument.SystemFaultContract), Action="http://Galdalin.Net/Portal/IDocumentService/IDocumentService/UploadDocumentWithoutEma" +
            "ilSystemFaultContractFault", Name="SystemFaultContract", Namespace="http://Galdalin.Net/Portal/SystemFault")]
        Melrilix.Galdalin.Portal.Services.PortalDocument.UploadInformation UploadDocumentWithoutEmail(Melrilix.Galdalin.Portal.Services.PortalDocument.UploadInformation uploadInfo, string userName);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://Galdalin.Net/Portal/IDocumentService/IDocumentService/Upload", ReplyAction="http://Galdalin.Net/Portal/IDocumentService/IDocumentService/UploadResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(Melrilix.Galdalin.Portal.Services.PortalDocument.SystemFaultContract), Action="http://Galdalin.Net/Portal/IDocumentService/IDocumentService/UploadSystemFaultContra" +
            "ctFault", Name="SystemFaultContract", Namespace="http://Galdalin.Net/Portal/SystemFault")]
        Melrilix.Galdalin.Portal.Services.PortalDocument.UploadMetadata Upload(Melrilix.Galdalin.Portal.Services.PortalDocument.UploadMetadata uploadInfo, string userName, bool sendEmail);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://Galdalin.Net/Portal/IDocumentService/IDocumentService/SendEmail", ReplyAction="http://Galdalin.Net/Portal/IDocumentService/IDocumentService/SendEmailResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(Melrilix.Galdalin.Portal.Services.PortalDocument.SystemFaultContract), Action="http://Galdalin.Net/Portal/IDocumentService/IDocumentService/SendEmailSystemFaultCon" +
            "tractFault", Name="SystemFaultContract", Namespace="http://Galdalin.Net/Portal/SystemFault")]
        void SendEmail(string from, string to, string cc, string subject, string body);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://Galdalin.Net/Portal/IDocumentService/IDocumentService/AddFile", ReplyAction="http://Galdalin.Net/Portal/IDocumentService/IDocumentService/AddFileResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(Melrilix.Galdalin.Portal.Services.PortalDocument.SystemFaultContract), Action="http://Galdalin.Net/Portal/IDocumentService/IDocumentService/AddFileSystemFaultCon" +
            "tractFault", Name="SystemFaultContract", Namespace="http://Galdalin.Net/Portal/SystemFault")]
        Melrilix.Galdalin.Portal.Services.PortalDocument.Metadata AddFile(Melrilix.Galdalin.Portal.Services.PortalDocument.Metadata metaData, byte[] fileContent, int bytesRead, bool newFile);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://Galdalin.Net/Portal/IDocumentService/IDocumentService/OverWriteFile", ReplyAction="http://Galdalin.Net/Portal/IDocumentService/IDocumentService/OverWriteFileResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(Melrilix.Galdalin.Portal.Services.PortalDocument.SystemFaultContract), Action="http://Galdalin.Net/Portal/IDocumentService/IDocumentService/OverWriteFileSystemFau" +
            "ltContractFault", Name="SystemFaultContract", Namespace="http://Galdalin.Net/Portal/SystemFault")]
        Melrilix.Galdalin.Portal.Services.PortalDocument.Metadata OverWriteFile(Melrilix.Galdalin.Portal.Services.PortalDocument.Metadata metaData, byte[] fileContent, int bytesRead, char auditAccessType, long userIntID);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://Galdalin.Net/Portal/IDocumentService/IDocumentService/UpdateDocument", ReplyAction="http://Galdalin.Net/Portal/IDocumentService/IDocumentService/UpdateDocumentResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(Melrilix.Galdalin.Portal.Services.PortalDocument.SystemFaultContract), Action="http://Galdalin.Net/Portal/IDocumentService/IDocumentService/UpdateDocumentSystemF" +
            "aultContractFault", Name="SystemFaultContract", Namespace="http://Galdalin.Net/Portal/SystemFault")]
        void UpdateDocument(Melrilix.Galdalin.Portal.Services.PortalDocument.Metadata metaDataInfo, char applyFolderRetention);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://Galdalin.Net/Portal/IDocumentService/IDocumentService/DownloadPhysicalFile", ReplyAction="http://Galdalin.Net/Portal/IDocumentService/IDocumentService/DownloadPhysicalFileRespon" +
            "se")]
        [System.ServiceModel.FaultContractAttribute(typeof(Melrilix.Galdalin.Portal.Services.PortalDocument.SystemFaultContract), Action="http://Galdalin.Net/Portal/IDocumentService/IDocumentService/DownloadPhysicalFileSys" +
            "temFaultContractFault", Name="SystemFaultContract", Namespace="http://Galdalin.Net/Portal/SystemFault")]
        System.IO.Stream DownloadPhysicalFile(string filePhysicalPath);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://Galdalin.Net/Portal/IDocumentService/IDocumentService/DownloadDocument", ReplyAction="http://Galdalin.Net/Portal/IDocumentService/IDocumentService/DownloadDocumentResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(Melrilix.Galdalin.Portal.Services.PortalDocument.SystemFaultContract), Action="http://Galdalin.Net/Portal/IDocumentService/IDocumentService/DownloadDocumentSystem" +
            "FaultContractFault", Name="SystemFaultContract", Namespace="http://Galdalin.Net/Portal/SystemFault")]
        System.IO.Stream DownloadDocument(System.Guid fileGUID);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://Galdalin.Net/Portal/IDocumentService/IDocumentService/DownloadNewVersion", ReplyAction="http://Galdalin.Net/Portal/IDocumentService/IDocumentService/DownloadNewVersionResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(Melrilix.Galdalin.Portal.Services.PortalDocument.SystemFaultContract), Action="http://Galdalin.Net/Portal/IDocumentService/IDocumentService/DownloadNewVersionSy" +
            "stemFaultContractFault", Name="SystemFaultContract", Namespace="http://Galdalin.Net/Portal/SystemFault")]
        System.IO.Stream DownloadNewVersion(System.Guid fileGUID);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://Galdalin.Net/Portal/IDocumentService/IDocumentService/DownloadMultipleFiles", ReplyAction="http://Galdalin.Net/Portal/IDocumentService/IDocumentService/DownloadMultipleFilesResponse" +
            "")]
        [System.ServiceModel.FaultContractAttribute(typeof(Melrilix.Galdalin.Portal.Services.PortalDocument.SystemFaultContract), Action="http://Galdalin.Net/Portal/IDocumentService/IDocumentService/DownloadMultipleFilesSyst" +
            "emFaultContractFault", Name="SystemFaultContract", Namespace="http://Galdalin.Net/Portal/SystemFault")]
        string DownloadMultipleFiles(Melrilix.Galdalin.Portal.Services.PortalDocument.MetadataList fileList, string userID);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://Galdalin.Net/Portal/IDocumentService/IDocumentService/DownloadFile", ReplyAction="http://Galdalin.Net/Portal/IDocumentService/IDocumentService/DownloadFileResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(Melrilix.Galdalin.Portal.Services.PortalDocument.SystemFaultContract), Action="http://Galdalin.Net/Portal/IDocumentService/IDocumentService/DownloadFileSystemFa" +
            "ultContractFault", Name="SystemFaultContract", Namespace="http://Galdalin.Net/Portal/SystemFault")]
        void DownloadFile(Melrilix.Galdalin.Portal.Services.PortalDocument.Metadata fileData, string userID);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://Galdalin.Net/Portal/IDocumentService/IDocumentService/DeleteDocuments", ReplyAction="http://Galdalin.Net/Portal/IDocumentService/IDocumentService/DeleteDocumentsResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(Melrilix.Galdalin.Portal.Services.PortalDocument.SystemFaultContract), Action="http://Galdalin.Net/Portal/IDocumentService/IDocumentService/DeleteDocumentsSystem" +
            "FaultContractFault", Name="SystemFaultContract", Namespace="http://Galdalin.Net/Portal/SystemFault")]
        Melrilix.Galdalin.Portal.Services.PortalDocument.MetadataList DeleteDocuments(System.ComponentModel.BindingList<System.Guid> inputFileGuids);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://Galdalin.Net/Portal/IDocumentService/IDocumentService/DeleteFile", ReplyAction="http://Galdalin.Net/Portal/IDocumentService/IDocumentService/DeleteFileResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(Melrilix.Galdalin.Portal.Services.PortalDocument.SystemFaultContract), Action="http://Galdalin.Net/Portal/IDocumentService/IDocumentService/DeleteFileSystemFa" +
            "ultContractFault", Name="SystemFaultContract", Namespace="http://Galdalin.Net/Portal/SystemFault")]
        void DeleteFile(Melrilix.Galdalin.Portal.Services.PortalDocument.Metadata fileData, string userID);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://Galdalin.Net/Portal/IDocumentService/IDocumentService/DeleteFiles", ReplyAction="http://Galdalin.Net/Portal/IDocumentService/IDocumentService/DeleteFilesResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(Melrilix.Galdalin.Portal.Services.PortalDocument.SystemFaultContract), Action="http://Galdalin.Net/Portal/IDocumentService/IDocumentService/DeleteFilesSystemFa" +
            "ultContractFault", Name="SystemFaultContract", Namespace="http://Galdalin.Net/Portal/SystemFault")]
        Melrilix.Galdalin.Portal.Services.PortalDocument.MetadataList DeleteFiles(Melrilix.Galdalin.Portal.Services.PortalDocument.MetadataList fileDataList, string userID);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://Galdalin.Net/Portal/IDocumentService/IDocumentService/GetMetadata", ReplyAction="http://Galdalin.Net/Portal/IDocumentService/IDocumentService/GetMetadataResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(Melrilix.Galdalin.Portal.Services.PortalDocument.SystemFaultContract), Action="http://Galdalin.Net/Portal/IDocumentService/IDocumentService/GetMetadataSystemFaul" +
            "tContractFault", Name="SystemFaultContract", Namespace="http://Galdalin.Net/Portal/SystemFault")]
        Melrilix.Galdalin.Portal.Services.PortalDocument.Metadata GetMetadata(System.Guid fileGUID);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://Galdalin.Net/Portal/IDocumentService/IDocumentService/CheckOutDocument", ReplyAction="http://Galdalin.Net/Portal/IDocumentService/IDocumentService/CheckOutDocumentResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(Melrilix.Galdalin.Portal.Services.PortalDocument.SystemFaultContract), Action="http://Galdalin.Net/Portal/IDocumentService/IDocumentService/CheckOutDocumentSystem" +
            "FaultContractFault", Name="SystemFaultContract", Namespace="http://Galdalin.Net/Portal/SystemFault")]
        void CheckOutDocument(Melrilix.Galdalin.Portal.Services.PortalDocument.Metadata fileData, string comments, string emailAddress, bool sendAttachment, string userID);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://Galdalin.Net/Portal/IDocumentService/IDocumentService/DownloadCheckoutDocument", ReplyAction="http://Galdalin.Net/Portal/IDocumentService/IDocumentService/DownloadCheckoutDocumentRes" +
            "ponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(Melrilix.Galdalin.Portal.Services.PortalDocument.SystemFaultContract), Action="http://Galdalin.Net/Portal/IDocumentService/IDocumentService/DownloadCheckoutDocumentS" +
            "ystemFaultContractFault", Name="SystemFaultContract", Namespace="http://Galdalin.Net/Portal/SystemFault")]
        string DownloadCheckoutDocument(string sourceFilePath, System.Guid fileGuid);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://Galdalin.Net/Portal/IDocumentService/IDocumentService/CheckOutDocuments", ReplyAction="http://Galdalin.Net/Portal/IDocumentService/IDocumentService/CheckOutDocumentsResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(Melrilix.Galdalin.Portal.Services.PortalDocument.SystemFaultContract), Action="http://Galdalin.Net/Portal/IDocumentService/IDocumentService/CheckOutDocumentsSyste" +
            "mFaultContractFault", Name="SystemFaultContract", Namespace="http://Galdalin.Net/Portal/SystemFault")]
        Melrilix.Galdalin.Portal.Services.PortalDocument.MetadataList CheckOutDocuments(System.ComponentModel.BindingList<System.Guid> inputFileGuids, bool isDirectEdited, string userComments, string userID, System.DateTime expectedDate);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://Galdalin.Net/Portal/IDocumentService/IDocumentService/CancelCheckOutDocuments", ReplyAction="http://Galdalin.Net/Portal/IDocumentService/IDocumentService/CancelCheckOutDocumentsResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(Melrilix.Galdalin.Portal.Services.PortalDocument.SystemFaultContract), Action="http://Galdalin.Net/Portal/IDocumentService/IDocumentService/CancelCheckOutDocuments" +
            "SystemFaultContractFault", Name="SystemFaultContract", Namespace="http://Galdalin.Net/Portal/SystemFault")]
        Melrilix.Galdalin.Portal.Services.PortalDocument.MetadataList CancelCheckOutDocuments(System.ComponentModel.BindingList<System.Guid> inputFileGuids, string userID);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://Galdalin.Net/Portal/IDocumentService/IDocumentService/CancelCheckOut", ReplyAction="http://Galdalin.Net/Portal/IDocumentService/IDocumentService/CancelCheckOutResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(Melrilix.Galdalin.Portal.Services.PortalDocument.SystemFaultContract), Action="http://Galdalin.Net/Portal/IDocumentService/IDocumentService/CancelCheckOutSystem" +
            "FaultContractFault", Name="SystemFaultContract", Namespace="http://Galdalin.Net/Portal/SystemFault")]
        void CancelCheckOut(Melrilix.Galdalin.Portal.Services.PortalDocument.Metadata metaData);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://Galdalin.Net/Portal/IDocumentService/IDocumentService/CheckIn", ReplyAction="http://Galdalin.Net/Portal/IDocumentService/IDocumentService/CheckInResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(Melrilix.Galdalin.Portal.Services.PortalDocument.SystemFaultContract), Action="http://Galdalin.Net/Portal/IDocumentService/IDocumentService/CheckInSystemFaultC" +
            "ontractFault", Name="SystemFaultContract", Namespace="http://Galdalin.Net/Portal/SystemFault")]
        Melrilix.Galdalin.Portal.Services.PortalDocument.Metadata CheckIn(Melrilix.Galdalin.Portal.Services.PortalDocument.Metadata metaData, byte[] fileContent, int bytesRead, bool newFile, string oldFileName, string comments, string emailTo, bool attachFile, string userID);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://Galdalin.Net/Portal/IDocumentService/IDocumentService/CheckInDocuments", ReplyAction="http://Galdalin.Net/Portal/IDocumentService/IDocumentService/CheckInDocumentsResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(Melrilix.Galdalin.Portal.Services.PortalDocument.SystemFaultContract), Action="http://Galdalin.Net/Portal/IDocumentService/IDocumentService/CheckInDocuments" +
            "SystemFaultContractFault", Name="SystemFaultContract", Namespace="http://Galdalin.Net/Portal/SystemFault")]
        Melrilix.Galdalin.Portal.Services.PortalDocument.MetadataList CheckInDocuments(Melrilix.Galdalin.Portal.Services.PortalDocument.MetadataList inputDocuments, string userID, string zipFileName, string comments);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://Galdalin.Net/Portal/IDocumentService/IDocumentService/CheckInFile", ReplyAction="http://Galdalin.Net/Portal/IDocumentService/IDocumentService/CheckInFileResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(Melrilix.Galdalin.Portal.Services.PortalDocument.SystemFaultContract), Action="http://Galdalin.Net/Portal/IDocumentService/IDocumentService/CheckInFileSystemF" +
            "aultContractFault", Name="SystemFaultContract", Namespace="http://Galdalin.Net/Portal/SystemFault")]
        Melrilix.Galdalin.Portal.Services.PortalDocument.CheckinResult CheckInFile(System.Guid fileGuid, string newFileName, string userComments, bool isDirectEdited, bool keepCheckedOut, string userID);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://Galdalin.Net/Portal/IDocumentService/IDocumentService/DownloadFiles", ReplyAction="http://Galdalin.Net/Portal/IDocumentService/IDocumentService/DownloadFilesResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(Melrilix.Galdalin.Portal.Services.PortalDocument.ValidationFault), Action="http://Galdalin.Net/Portal/IDocumentService/IDocumentService/DownloadFilesValidationF" +
            "aultFault", Name="ValidationFault", Namespace="http://www.microsoft.com/practices/EnterpriseLibrary/2007/01/wcf/validation")]
        [System.ServiceModel.FaultContractAttribute(typeof(Melrilix.Galdalin.Portal.Services.PortalDocument.SystemFaultContract), Action="http://Galdalin.Net/Portal/IDocumentService/IDocumentService/DownloadFilesSystemF" +
            "aultContractFault", Name="SystemFaultContract", Namespace="http://Galdalin.Net/Portal/SystemFault")]
        Melrilix.Galdalin.Portal.Services.PortalDocument.FileDownloadResultInfo DownloadFiles(System.ComponentModel.BindingList<System.Guid> filesGuidsTobeDownloaded, Melrilix.Galdalin.Portal.Services.PortalDocument.FileDownloadData fileDownloadData);
    }
    
}
