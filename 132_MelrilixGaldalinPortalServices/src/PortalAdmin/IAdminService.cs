namespace Melrilix.Galdalin.Portal.Services.PortalAdmin {

    // The service contract of the portal admin service that AdminServiceClient calls; written from the
    // client's own methods (this file was not in the tree), in the form of the other contracts of this part.
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(Namespace="http://Galdalin.Net/Portal/IAdminService", ConfigurationName="PortalAdmin.IAdminService")]
    public interface IAdminService {

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IGaldalinServiceHealth/GetServiceHealth", ReplyAction="http://tempuri.org/IGaldalinServiceHealth/GetServiceHealthResponse")]
        GetServiceHealthResponse GetServiceHealth(GetServiceHealthRequest request);

        [System.ServiceModel.OperationContractAttribute(Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/GetAllFromLuBatchClientApplication", ReplyAction="http://Galdalin.Net/Portal/IAdminService/IAdminService/GetAllFromLuBatchClientApplicationResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(SystemFaultContract), Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/GetAllFromLuBatchClientApplicationSystemFaultContractFault", Name="SystemFaultContract", Namespace="http://Galdalin.Net/Portal/SystemFault")]
        [System.ServiceModel.FaultContractAttribute(typeof(ValidationFault), Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/GetAllFromLuBatchClientApplicationValidationFaultFault", Name="ValidationFault", Namespace="http://www.microsoft.com/practices/EnterpriseLibrary/2007/01/wcf/validation")]
        LuBatchClientApplicationList GetAllFromLuBatchClientApplication();

        [System.ServiceModel.OperationContractAttribute(Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/CreateBatchPublishUploadfolder", ReplyAction="http://Galdalin.Net/Portal/IAdminService/IAdminService/CreateBatchPublishUploadfolderResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(SystemFaultContract), Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/CreateBatchPublishUploadfolderSystemFaultContractFault", Name="SystemFaultContract", Namespace="http://Galdalin.Net/Portal/SystemFault")]
        [System.ServiceModel.FaultContractAttribute(typeof(ValidationFault), Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/CreateBatchPublishUploadfolderValidationFaultFault", Name="ValidationFault", Namespace="http://www.microsoft.com/practices/EnterpriseLibrary/2007/01/wcf/validation")]
        void CreateBatchPublishUploadfolder(BatchClientFolder batchClientFolder);

        [System.ServiceModel.OperationContractAttribute(Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/UpdateBatchPublishUploadFolderList", ReplyAction="http://Galdalin.Net/Portal/IAdminService/IAdminService/UpdateBatchPublishUploadFolderListResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(SystemFaultContract), Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/UpdateBatchPublishUploadFolderListSystemFaultContractFault", Name="SystemFaultContract", Namespace="http://Galdalin.Net/Portal/SystemFault")]
        [System.ServiceModel.FaultContractAttribute(typeof(ValidationFault), Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/UpdateBatchPublishUploadFolderListValidationFaultFault", Name="ValidationFault", Namespace="http://www.microsoft.com/practices/EnterpriseLibrary/2007/01/wcf/validation")]
        void UpdateBatchPublishUploadFolderList(BatchClientFolderList batchClientFolderList);

        [System.ServiceModel.OperationContractAttribute(Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/UpdateBatchPublishUploadFolder", ReplyAction="http://Galdalin.Net/Portal/IAdminService/IAdminService/UpdateBatchPublishUploadFolderResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(SystemFaultContract), Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/UpdateBatchPublishUploadFolderSystemFaultContractFault", Name="SystemFaultContract", Namespace="http://Galdalin.Net/Portal/SystemFault")]
        [System.ServiceModel.FaultContractAttribute(typeof(ValidationFault), Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/UpdateBatchPublishUploadFolderValidationFaultFault", Name="ValidationFault", Namespace="http://www.microsoft.com/practices/EnterpriseLibrary/2007/01/wcf/validation")]
        void UpdateBatchPublishUploadFolder(BatchClientFolder batchClientFolder);

        [System.ServiceModel.OperationContractAttribute(Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/DeleteBatchPublishUploadFolder", ReplyAction="http://Galdalin.Net/Portal/IAdminService/IAdminService/DeleteBatchPublishUploadFolderResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(SystemFaultContract), Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/DeleteBatchPublishUploadFolderSystemFaultContractFault", Name="SystemFaultContract", Namespace="http://Galdalin.Net/Portal/SystemFault")]
        [System.ServiceModel.FaultContractAttribute(typeof(ValidationFault), Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/DeleteBatchPublishUploadFolderValidationFaultFault", Name="ValidationFault", Namespace="http://www.microsoft.com/practices/EnterpriseLibrary/2007/01/wcf/validation")]
        void DeleteBatchPublishUploadFolder(long batchClientFolderIntID);

        [System.ServiceModel.OperationContractAttribute(Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/GetBatchPublishUploadFolderByFirmIntIDAndApplicationIntID", ReplyAction="http://Galdalin.Net/Portal/IAdminService/IAdminService/GetBatchPublishUploadFolderByFirmIntIDAndApplicationIntIDResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(SystemFaultContract), Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/GetBatchPublishUploadFolderByFirmIntIDAndApplicationIntIDSystemFaultContractFault", Name="SystemFaultContract", Namespace="http://Galdalin.Net/Portal/SystemFault")]
        [System.ServiceModel.FaultContractAttribute(typeof(ValidationFault), Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/GetBatchPublishUploadFolderByFirmIntIDAndApplicationIntIDValidationFaultFault", Name="ValidationFault", Namespace="http://www.microsoft.com/practices/EnterpriseLibrary/2007/01/wcf/validation")]
        BatchClientFolderList GetBatchPublishUploadFolderByFirmIntIDAndApplicationIntID(long ApplicationIntID, long firmIntID);

        [System.ServiceModel.OperationContractAttribute(Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/GetBatchPublishUploadFolderByFirmIntIDAndFolderTemplateIntID", ReplyAction="http://Galdalin.Net/Portal/IAdminService/IAdminService/GetBatchPublishUploadFolderByFirmIntIDAndFolderTemplateIntIDResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(SystemFaultContract), Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/GetBatchPublishUploadFolderByFirmIntIDAndFolderTemplateIntIDSystemFaultContractFault", Name="SystemFaultContract", Namespace="http://Galdalin.Net/Portal/SystemFault")]
        [System.ServiceModel.FaultContractAttribute(typeof(ValidationFault), Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/GetBatchPublishUploadFolderByFirmIntIDAndFolderTemplateIntIDValidationFaultFault", Name="ValidationFault", Namespace="http://www.microsoft.com/practices/EnterpriseLibrary/2007/01/wcf/validation")]
        BatchClientFolderList GetBatchPublishUploadFolderByFirmIntIDAndFolderTemplateIntID(long FolderTemplateIntID, long firmIntID);

        [System.ServiceModel.OperationContractAttribute(Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/GetFolderGuid", ReplyAction="http://Galdalin.Net/Portal/IAdminService/IAdminService/GetFolderGuidResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(SystemFaultContract), Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/GetFolderGuidSystemFaultContractFault", Name="SystemFaultContract", Namespace="http://Galdalin.Net/Portal/SystemFault")]
        [System.ServiceModel.FaultContractAttribute(typeof(ValidationFault), Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/GetFolderGuidValidationFaultFault", Name="ValidationFault", Namespace="http://www.microsoft.com/practices/EnterpriseLibrary/2007/01/wcf/validation")]
        BatchClientFolderList GetFolderGuid(long applicationID, long firmIntID, long portalIntID);

        [System.ServiceModel.OperationContractAttribute(Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/CreateFirmConfiguration", ReplyAction="http://Galdalin.Net/Portal/IAdminService/IAdminService/CreateFirmConfigurationResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(SystemFaultContract), Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/CreateFirmConfigurationSystemFaultContractFault", Name="SystemFaultContract", Namespace="http://Galdalin.Net/Portal/SystemFault")]
        [System.ServiceModel.FaultContractAttribute(typeof(ValidationFault), Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/CreateFirmConfigurationValidationFaultFault", Name="ValidationFault", Namespace="http://www.microsoft.com/practices/EnterpriseLibrary/2007/01/wcf/validation")]
        void CreateFirmConfiguration(FirmConfiguration firmConfig);

        [System.ServiceModel.OperationContractAttribute(Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/UpdateFirmConfiguration", ReplyAction="http://Galdalin.Net/Portal/IAdminService/IAdminService/UpdateFirmConfigurationResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(SystemFaultContract), Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/UpdateFirmConfigurationSystemFaultContractFault", Name="SystemFaultContract", Namespace="http://Galdalin.Net/Portal/SystemFault")]
        [System.ServiceModel.FaultContractAttribute(typeof(ValidationFault), Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/UpdateFirmConfigurationValidationFaultFault", Name="ValidationFault", Namespace="http://www.microsoft.com/practices/EnterpriseLibrary/2007/01/wcf/validation")]
        void UpdateFirmConfiguration(FirmConfiguration firmConfig);

        [System.ServiceModel.OperationContractAttribute(Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/GetFirmConfigurationByFirmID", ReplyAction="http://Galdalin.Net/Portal/IAdminService/IAdminService/GetFirmConfigurationByFirmIDResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(SystemFaultContract), Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/GetFirmConfigurationByFirmIDSystemFaultContractFault", Name="SystemFaultContract", Namespace="http://Galdalin.Net/Portal/SystemFault")]
        [System.ServiceModel.FaultContractAttribute(typeof(ValidationFault), Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/GetFirmConfigurationByFirmIDValidationFaultFault", Name="ValidationFault", Namespace="http://www.microsoft.com/practices/EnterpriseLibrary/2007/01/wcf/validation")]
        FirmConfiguration GetFirmConfigurationByFirmID(long firmIntID);

        [System.ServiceModel.OperationContractAttribute(Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/GetFirmConfiguration", ReplyAction="http://Galdalin.Net/Portal/IAdminService/IAdminService/GetFirmConfigurationResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(SystemFaultContract), Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/GetFirmConfigurationSystemFaultContractFault", Name="SystemFaultContract", Namespace="http://Galdalin.Net/Portal/SystemFault")]
        [System.ServiceModel.FaultContractAttribute(typeof(ValidationFault), Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/GetFirmConfigurationValidationFaultFault", Name="ValidationFault", Namespace="http://www.microsoft.com/practices/EnterpriseLibrary/2007/01/wcf/validation")]
        FirmConfiguration GetFirmConfiguration();

        [System.ServiceModel.OperationContractAttribute(Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/GetPortalListReport", ReplyAction="http://Galdalin.Net/Portal/IAdminService/IAdminService/GetPortalListReportResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(SystemFaultContract), Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/GetPortalListReportSystemFaultContractFault", Name="SystemFaultContract", Namespace="http://Galdalin.Net/Portal/SystemFault")]
        [System.ServiceModel.FaultContractAttribute(typeof(ValidationFault), Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/GetPortalListReportValidationFaultFault", Name="ValidationFault", Namespace="http://www.microsoft.com/practices/EnterpriseLibrary/2007/01/wcf/validation")]
        PortalDetailList GetPortalListReport(long firmIntID);

        [System.ServiceModel.OperationContractAttribute(Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/GetUserNotLoggedIn", ReplyAction="http://Galdalin.Net/Portal/IAdminService/IAdminService/GetUserNotLoggedInResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(SystemFaultContract), Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/GetUserNotLoggedInSystemFaultContractFault", Name="SystemFaultContract", Namespace="http://Galdalin.Net/Portal/SystemFault")]
        [System.ServiceModel.FaultContractAttribute(typeof(ValidationFault), Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/GetUserNotLoggedInValidationFaultFault", Name="ValidationFault", Namespace="http://www.microsoft.com/practices/EnterpriseLibrary/2007/01/wcf/validation")]
        UserNotLoggedInList GetUserNotLoggedIn(long firmIntID);

        [System.ServiceModel.OperationContractAttribute(Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/GetPortalUsagePortalUser", ReplyAction="http://Galdalin.Net/Portal/IAdminService/IAdminService/GetPortalUsagePortalUserResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(SystemFaultContract), Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/GetPortalUsagePortalUserSystemFaultContractFault", Name="SystemFaultContract", Namespace="http://Galdalin.Net/Portal/SystemFault")]
        [System.ServiceModel.FaultContractAttribute(typeof(ValidationFault), Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/GetPortalUsagePortalUserValidationFaultFault", Name="ValidationFault", Namespace="http://www.microsoft.com/practices/EnterpriseLibrary/2007/01/wcf/validation")]
        PortalUsageList GetPortalUsagePortalUser(long firmIntID, long portalIntID);

        [System.ServiceModel.OperationContractAttribute(Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/GetFirmUserAccessPortalsReport", ReplyAction="http://Galdalin.Net/Portal/IAdminService/IAdminService/GetFirmUserAccessPortalsReportResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(SystemFaultContract), Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/GetFirmUserAccessPortalsReportSystemFaultContractFault", Name="SystemFaultContract", Namespace="http://Galdalin.Net/Portal/SystemFault")]
        [System.ServiceModel.FaultContractAttribute(typeof(ValidationFault), Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/GetFirmUserAccessPortalsReportValidationFaultFault", Name="ValidationFault", Namespace="http://www.microsoft.com/practices/EnterpriseLibrary/2007/01/wcf/validation")]
        PortalAccessList GetFirmUserAccessPortalsReport(long firmIntID, long portalIntID);

        [System.ServiceModel.OperationContractAttribute(Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/GetPortalApproverListReport", ReplyAction="http://Galdalin.Net/Portal/IAdminService/IAdminService/GetPortalApproverListReportResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(SystemFaultContract), Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/GetPortalApproverListReportSystemFaultContractFault", Name="SystemFaultContract", Namespace="http://Galdalin.Net/Portal/SystemFault")]
        [System.ServiceModel.FaultContractAttribute(typeof(ValidationFault), Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/GetPortalApproverListReportValidationFaultFault", Name="ValidationFault", Namespace="http://www.microsoft.com/practices/EnterpriseLibrary/2007/01/wcf/validation")]
        PortalAccessList GetPortalApproverListReport(long userIntID);

        [System.ServiceModel.OperationContractAttribute(Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/GetPortalStroageReport", ReplyAction="http://Galdalin.Net/Portal/IAdminService/IAdminService/GetPortalStroageReportResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(SystemFaultContract), Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/GetPortalStroageReportSystemFaultContractFault", Name="SystemFaultContract", Namespace="http://Galdalin.Net/Portal/SystemFault")]
        [System.ServiceModel.FaultContractAttribute(typeof(ValidationFault), Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/GetPortalStroageReportValidationFaultFault", Name="ValidationFault", Namespace="http://www.microsoft.com/practices/EnterpriseLibrary/2007/01/wcf/validation")]
        PortalStorageList GetPortalStroageReport(long firmIntID);

        [System.ServiceModel.OperationContractAttribute(Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/CreateFolderRetention", ReplyAction="http://Galdalin.Net/Portal/IAdminService/IAdminService/CreateFolderRetentionResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(SystemFaultContract), Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/CreateFolderRetentionSystemFaultContractFault", Name="SystemFaultContract", Namespace="http://Galdalin.Net/Portal/SystemFault")]
        [System.ServiceModel.FaultContractAttribute(typeof(ValidationFault), Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/CreateFolderRetentionValidationFaultFault", Name="ValidationFault", Namespace="http://www.microsoft.com/practices/EnterpriseLibrary/2007/01/wcf/validation")]
        void CreateFolderRetention(FolderRetention folderRetention);

        [System.ServiceModel.OperationContractAttribute(Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/UpdateFolderRetention", ReplyAction="http://Galdalin.Net/Portal/IAdminService/IAdminService/UpdateFolderRetentionResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(SystemFaultContract), Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/UpdateFolderRetentionSystemFaultContractFault", Name="SystemFaultContract", Namespace="http://Galdalin.Net/Portal/SystemFault")]
        [System.ServiceModel.FaultContractAttribute(typeof(ValidationFault), Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/UpdateFolderRetentionValidationFaultFault", Name="ValidationFault", Namespace="http://www.microsoft.com/practices/EnterpriseLibrary/2007/01/wcf/validation")]
        void UpdateFolderRetention(FolderRetention folderRetention);

        [System.ServiceModel.OperationContractAttribute(Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/DeleteFolderRetention", ReplyAction="http://Galdalin.Net/Portal/IAdminService/IAdminService/DeleteFolderRetentionResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(SystemFaultContract), Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/DeleteFolderRetentionSystemFaultContractFault", Name="SystemFaultContract", Namespace="http://Galdalin.Net/Portal/SystemFault")]
        [System.ServiceModel.FaultContractAttribute(typeof(ValidationFault), Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/DeleteFolderRetentionValidationFaultFault", Name="ValidationFault", Namespace="http://www.microsoft.com/practices/EnterpriseLibrary/2007/01/wcf/validation")]
        void DeleteFolderRetention(long portalIntID, System.Guid folderGuid);

        [System.ServiceModel.OperationContractAttribute(Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/GetFolderRetentionByFirmIntID", ReplyAction="http://Galdalin.Net/Portal/IAdminService/IAdminService/GetFolderRetentionByFirmIntIDResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(SystemFaultContract), Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/GetFolderRetentionByFirmIntIDSystemFaultContractFault", Name="SystemFaultContract", Namespace="http://Galdalin.Net/Portal/SystemFault")]
        [System.ServiceModel.FaultContractAttribute(typeof(ValidationFault), Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/GetFolderRetentionByFirmIntIDValidationFaultFault", Name="ValidationFault", Namespace="http://www.microsoft.com/practices/EnterpriseLibrary/2007/01/wcf/validation")]
        FolderRetentionList GetFolderRetentionByFirmIntID(long firmIntID);

        [System.ServiceModel.OperationContractAttribute(Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/GetFolderRetentionByFirmIntIDPortalIntIDFolderGUID", ReplyAction="http://Galdalin.Net/Portal/IAdminService/IAdminService/GetFolderRetentionByFirmIntIDPortalIntIDFolderGUIDResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(SystemFaultContract), Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/GetFolderRetentionByFirmIntIDPortalIntIDFolderGUIDSystemFaultContractFault", Name="SystemFaultContract", Namespace="http://Galdalin.Net/Portal/SystemFault")]
        [System.ServiceModel.FaultContractAttribute(typeof(ValidationFault), Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/GetFolderRetentionByFirmIntIDPortalIntIDFolderGUIDValidationFaultFault", Name="ValidationFault", Namespace="http://www.microsoft.com/practices/EnterpriseLibrary/2007/01/wcf/validation")]
        FolderRetention GetFolderRetentionByFirmIntIDPortalIntIDFolderGUID(long firmIntID, System.Guid folderGUID, long portalIntID);

        [System.ServiceModel.OperationContractAttribute(Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/IsFileExpiresOnRetention", ReplyAction="http://Galdalin.Net/Portal/IAdminService/IAdminService/IsFileExpiresOnRetentionResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(SystemFaultContract), Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/IsFileExpiresOnRetentionSystemFaultContractFault", Name="SystemFaultContract", Namespace="http://Galdalin.Net/Portal/SystemFault")]
        [System.ServiceModel.FaultContractAttribute(typeof(ValidationFault), Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/IsFileExpiresOnRetentionValidationFaultFault", Name="ValidationFault", Namespace="http://www.microsoft.com/practices/EnterpriseLibrary/2007/01/wcf/validation")]
        bool IsFileExpiresOnRetention(System.Guid folderGuid, long fileIntID, long portalIntID, int retention, string periodType);

        [System.ServiceModel.OperationContractAttribute(Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/SavePortalSDKCredential", ReplyAction="http://Galdalin.Net/Portal/IAdminService/IAdminService/SavePortalSDKCredentialResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(SystemFaultContract), Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/SavePortalSDKCredentialSystemFaultContractFault", Name="SystemFaultContract", Namespace="http://Galdalin.Net/Portal/SystemFault")]
        [System.ServiceModel.FaultContractAttribute(typeof(ValidationFault), Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/SavePortalSDKCredentialValidationFaultFault", Name="ValidationFault", Namespace="http://www.microsoft.com/practices/EnterpriseLibrary/2007/01/wcf/validation")]
        void SavePortalSDKCredential(PortalSDKCredential portalSDK);

        [System.ServiceModel.OperationContractAttribute(Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/GetFirmIntID", ReplyAction="http://Galdalin.Net/Portal/IAdminService/IAdminService/GetFirmIntIDResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(SystemFaultContract), Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/GetFirmIntIDSystemFaultContractFault", Name="SystemFaultContract", Namespace="http://Galdalin.Net/Portal/SystemFault")]
        [System.ServiceModel.FaultContractAttribute(typeof(ValidationFault), Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/GetFirmIntIDValidationFaultFault", Name="ValidationFault", Namespace="http://www.microsoft.com/practices/EnterpriseLibrary/2007/01/wcf/validation")]
        long GetFirmIntID(string password, string userID);

        [System.ServiceModel.OperationContractAttribute(Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/UpdateTaxMapping", ReplyAction="http://Galdalin.Net/Portal/IAdminService/IAdminService/UpdateTaxMappingResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(SystemFaultContract), Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/UpdateTaxMappingSystemFaultContractFault", Name="SystemFaultContract", Namespace="http://Galdalin.Net/Portal/SystemFault")]
        [System.ServiceModel.FaultContractAttribute(typeof(ValidationFault), Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/UpdateTaxMappingValidationFaultFault", Name="ValidationFault", Namespace="http://www.microsoft.com/practices/EnterpriseLibrary/2007/01/wcf/validation")]
        void UpdateTaxMapping(TaxMappingList taxMapping);

        [System.ServiceModel.OperationContractAttribute(Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/GetTaxMappingByFirmIntID", ReplyAction="http://Galdalin.Net/Portal/IAdminService/IAdminService/GetTaxMappingByFirmIntIDResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(SystemFaultContract), Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/GetTaxMappingByFirmIntIDSystemFaultContractFault", Name="SystemFaultContract", Namespace="http://Galdalin.Net/Portal/SystemFault")]
        [System.ServiceModel.FaultContractAttribute(typeof(ValidationFault), Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/GetTaxMappingByFirmIntIDValidationFaultFault", Name="ValidationFault", Namespace="http://www.microsoft.com/practices/EnterpriseLibrary/2007/01/wcf/validation")]
        TaxMappingList GetTaxMappingByFirmIntID(long firmIntID);

        [System.ServiceModel.OperationContractAttribute(Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/UpdateThemes", ReplyAction="http://Galdalin.Net/Portal/IAdminService/IAdminService/UpdateThemesResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(SystemFaultContract), Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/UpdateThemesSystemFaultContractFault", Name="SystemFaultContract", Namespace="http://Galdalin.Net/Portal/SystemFault")]
        [System.ServiceModel.FaultContractAttribute(typeof(ValidationFault), Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/UpdateThemesValidationFaultFault", Name="ValidationFault", Namespace="http://www.microsoft.com/practices/EnterpriseLibrary/2007/01/wcf/validation")]
        void UpdateThemes(ThemesList themeLst);

        [System.ServiceModel.OperationContractAttribute(Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/GetThemesByFirmIntID", ReplyAction="http://Galdalin.Net/Portal/IAdminService/IAdminService/GetThemesByFirmIntIDResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(SystemFaultContract), Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/GetThemesByFirmIntIDSystemFaultContractFault", Name="SystemFaultContract", Namespace="http://Galdalin.Net/Portal/SystemFault")]
        [System.ServiceModel.FaultContractAttribute(typeof(ValidationFault), Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/GetThemesByFirmIntIDValidationFaultFault", Name="ValidationFault", Namespace="http://www.microsoft.com/practices/EnterpriseLibrary/2007/01/wcf/validation")]
        ThemesList GetThemesByFirmIntID(long firmIntID);

        [System.ServiceModel.OperationContractAttribute(Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/GetThemesByThemeName", ReplyAction="http://Galdalin.Net/Portal/IAdminService/IAdminService/GetThemesByThemeNameResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(SystemFaultContract), Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/GetThemesByThemeNameSystemFaultContractFault", Name="SystemFaultContract", Namespace="http://Galdalin.Net/Portal/SystemFault")]
        [System.ServiceModel.FaultContractAttribute(typeof(ValidationFault), Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/GetThemesByThemeNameValidationFaultFault", Name="ValidationFault", Namespace="http://www.microsoft.com/practices/EnterpriseLibrary/2007/01/wcf/validation")]
        ThemesList GetThemesByThemeName(string themeName);

        [System.ServiceModel.OperationContractAttribute(Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/GetPortalUserListbyAccount", ReplyAction="http://Galdalin.Net/Portal/IAdminService/IAdminService/GetPortalUserListbyAccountResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(SystemFaultContract), Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/GetPortalUserListbyAccountSystemFaultContractFault", Name="SystemFaultContract", Namespace="http://Galdalin.Net/Portal/SystemFault")]
        [System.ServiceModel.FaultContractAttribute(typeof(ValidationFault), Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/GetPortalUserListbyAccountValidationFaultFault", Name="ValidationFault", Namespace="http://www.microsoft.com/practices/EnterpriseLibrary/2007/01/wcf/validation")]
        PortalUserList GetPortalUserListbyAccount(long firmIntID, long portalIntID);

        [System.ServiceModel.OperationContractAttribute(Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/GetPortalAccessSummary", ReplyAction="http://Galdalin.Net/Portal/IAdminService/IAdminService/GetPortalAccessSummaryResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(SystemFaultContract), Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/GetPortalAccessSummarySystemFaultContractFault", Name="SystemFaultContract", Namespace="http://Galdalin.Net/Portal/SystemFault")]
        [System.ServiceModel.FaultContractAttribute(typeof(ValidationFault), Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/GetPortalAccessSummaryValidationFaultFault", Name="ValidationFault", Namespace="http://www.microsoft.com/practices/EnterpriseLibrary/2007/01/wcf/validation")]
        string GetPortalAccessSummary(long firmIntID, long userIntID);

        [System.ServiceModel.OperationContractAttribute(Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/SendSFEFileInfo", ReplyAction="http://Galdalin.Net/Portal/IAdminService/IAdminService/SendSFEFileInfoResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(SystemFaultContract), Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/SendSFEFileInfoSystemFaultContractFault", Name="SystemFaultContract", Namespace="http://Galdalin.Net/Portal/SystemFault")]
        [System.ServiceModel.FaultContractAttribute(typeof(ValidationFault), Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/SendSFEFileInfoValidationFaultFault", Name="ValidationFault", Namespace="http://www.microsoft.com/practices/EnterpriseLibrary/2007/01/wcf/validation")]
        bool SendSFEFileInfo(SFESendFile sendFile);

        [System.ServiceModel.OperationContractAttribute(Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/GetSMESendFileEmailText", ReplyAction="http://Galdalin.Net/Portal/IAdminService/IAdminService/GetSMESendFileEmailTextResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(SystemFaultContract), Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/GetSMESendFileEmailTextSystemFaultContractFault", Name="SystemFaultContract", Namespace="http://Galdalin.Net/Portal/SystemFault")]
        [System.ServiceModel.FaultContractAttribute(typeof(ValidationFault), Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/GetSMESendFileEmailTextValidationFaultFault", Name="ValidationFault", Namespace="http://www.microsoft.com/practices/EnterpriseLibrary/2007/01/wcf/validation")]
        string GetSMESendFileEmailText();

        [System.ServiceModel.OperationContractAttribute(Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/GetSMERequestFileEmailText", ReplyAction="http://Galdalin.Net/Portal/IAdminService/IAdminService/GetSMERequestFileEmailTextResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(SystemFaultContract), Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/GetSMERequestFileEmailTextSystemFaultContractFault", Name="SystemFaultContract", Namespace="http://Galdalin.Net/Portal/SystemFault")]
        [System.ServiceModel.FaultContractAttribute(typeof(ValidationFault), Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/GetSMERequestFileEmailTextValidationFaultFault", Name="ValidationFault", Namespace="http://www.microsoft.com/practices/EnterpriseLibrary/2007/01/wcf/validation")]
        string GetSMERequestFileEmailText();

        [System.ServiceModel.OperationContractAttribute(Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/GetSFEUrl", ReplyAction="http://Galdalin.Net/Portal/IAdminService/IAdminService/GetSFEUrlResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(SystemFaultContract), Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/GetSFEUrlSystemFaultContractFault", Name="SystemFaultContract", Namespace="http://Galdalin.Net/Portal/SystemFault")]
        [System.ServiceModel.FaultContractAttribute(typeof(ValidationFault), Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/GetSFEUrlValidationFaultFault", Name="ValidationFault", Namespace="http://www.microsoft.com/practices/EnterpriseLibrary/2007/01/wcf/validation")]
        string GetSFEUrl();

        [System.ServiceModel.OperationContractAttribute(Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/SaveSFEUrl", ReplyAction="http://Galdalin.Net/Portal/IAdminService/IAdminService/SaveSFEUrlResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(SystemFaultContract), Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/SaveSFEUrlSystemFaultContractFault", Name="SystemFaultContract", Namespace="http://Galdalin.Net/Portal/SystemFault")]
        [System.ServiceModel.FaultContractAttribute(typeof(ValidationFault), Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/SaveSFEUrlValidationFaultFault", Name="ValidationFault", Namespace="http://www.microsoft.com/practices/EnterpriseLibrary/2007/01/wcf/validation")]
        void SaveSFEUrl(string urlField);

        [System.ServiceModel.OperationContractAttribute(Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/GetIncomingFiles", ReplyAction="http://Galdalin.Net/Portal/IAdminService/IAdminService/GetIncomingFilesResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(SystemFaultContract), Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/GetIncomingFilesSystemFaultContractFault", Name="SystemFaultContract", Namespace="http://Galdalin.Net/Portal/SystemFault")]
        [System.ServiceModel.FaultContractAttribute(typeof(ValidationFault), Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/GetIncomingFilesValidationFaultFault", Name="ValidationFault", Namespace="http://www.microsoft.com/practices/EnterpriseLibrary/2007/01/wcf/validation")]
        SFEFileMetadataList GetIncomingFiles(SFEIncomingFileRequest request);

        [System.ServiceModel.OperationContractAttribute(Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/DeleteFileByFirmUserGUID", ReplyAction="http://Galdalin.Net/Portal/IAdminService/IAdminService/DeleteFileByFirmUserGUIDResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(SystemFaultContract), Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/DeleteFileByFirmUserGUIDSystemFaultContractFault", Name="SystemFaultContract", Namespace="http://Galdalin.Net/Portal/SystemFault")]
        [System.ServiceModel.FaultContractAttribute(typeof(ValidationFault), Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/DeleteFileByFirmUserGUIDValidationFaultFault", Name="ValidationFault", Namespace="http://www.microsoft.com/practices/EnterpriseLibrary/2007/01/wcf/validation")]
        bool DeleteFileByFirmUserGUID(System.Guid firmUserGUID);

        [System.ServiceModel.OperationContractAttribute(Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/GetSFEStorageDetails", ReplyAction="http://Galdalin.Net/Portal/IAdminService/IAdminService/GetSFEStorageDetailsResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(SystemFaultContract), Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/GetSFEStorageDetailsSystemFaultContractFault", Name="SystemFaultContract", Namespace="http://Galdalin.Net/Portal/SystemFault")]
        [System.ServiceModel.FaultContractAttribute(typeof(ValidationFault), Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/GetSFEStorageDetailsValidationFaultFault", Name="ValidationFault", Namespace="http://www.microsoft.com/practices/EnterpriseLibrary/2007/01/wcf/validation")]
        SFEStorageDetail GetSFEStorageDetails();

        [System.ServiceModel.OperationContractAttribute(Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/FirmLogoUpload", ReplyAction="http://Galdalin.Net/Portal/IAdminService/IAdminService/FirmLogoUploadResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(SystemFaultContract), Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/FirmLogoUploadSystemFaultContractFault", Name="SystemFaultContract", Namespace="http://Galdalin.Net/Portal/SystemFault")]
        [System.ServiceModel.FaultContractAttribute(typeof(ValidationFault), Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/FirmLogoUploadValidationFaultFault", Name="ValidationFault", Namespace="http://www.microsoft.com/practices/EnterpriseLibrary/2007/01/wcf/validation")]
        FirmLogoResponce FirmLogoUpload(System.IO.Stream logo);

        [System.ServiceModel.OperationContractAttribute(Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/GetPortalWithPagintaion", ReplyAction="http://Galdalin.Net/Portal/IAdminService/IAdminService/GetPortalWithPagintaionResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(SystemFaultContract), Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/GetPortalWithPagintaionSystemFaultContractFault", Name="SystemFaultContract", Namespace="http://Galdalin.Net/Portal/SystemFault")]
        [System.ServiceModel.FaultContractAttribute(typeof(ValidationFault), Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/GetPortalWithPagintaionValidationFaultFault", Name="ValidationFault", Namespace="http://www.microsoft.com/practices/EnterpriseLibrary/2007/01/wcf/validation")]
        PortalSearchResponse GetPortalWithPagintaion(PortalSearchRequest request);

        [System.ServiceModel.OperationContractAttribute(Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/GetCurrentUserPortalList", ReplyAction="http://Galdalin.Net/Portal/IAdminService/IAdminService/GetCurrentUserPortalListResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(SystemFaultContract), Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/GetCurrentUserPortalListSystemFaultContractFault", Name="SystemFaultContract", Namespace="http://Galdalin.Net/Portal/SystemFault")]
        [System.ServiceModel.FaultContractAttribute(typeof(ValidationFault), Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/GetCurrentUserPortalListValidationFaultFault", Name="ValidationFault", Namespace="http://www.microsoft.com/practices/EnterpriseLibrary/2007/01/wcf/validation")]
        PortalListResponce GetCurrentUserPortalList(System.Nullable<long> batchClientAppid);

        [System.ServiceModel.OperationContractAttribute(Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/GetCurrentFirmSecurityGroup", ReplyAction="http://Galdalin.Net/Portal/IAdminService/IAdminService/GetCurrentFirmSecurityGroupResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(SystemFaultContract), Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/GetCurrentFirmSecurityGroupSystemFaultContractFault", Name="SystemFaultContract", Namespace="http://Galdalin.Net/Portal/SystemFault")]
        [System.ServiceModel.FaultContractAttribute(typeof(ValidationFault), Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/GetCurrentFirmSecurityGroupValidationFaultFault", Name="ValidationFault", Namespace="http://www.microsoft.com/practices/EnterpriseLibrary/2007/01/wcf/validation")]
        SecurityGroupList GetCurrentFirmSecurityGroup(SecurityGroupType securityGroupType);

        [System.ServiceModel.OperationContractAttribute(Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/GetCurretnFirmAccessGroupByPortalIntIDAndMode", ReplyAction="http://Galdalin.Net/Portal/IAdminService/IAdminService/GetCurretnFirmAccessGroupByPortalIntIDAndModeResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(SystemFaultContract), Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/GetCurretnFirmAccessGroupByPortalIntIDAndModeSystemFaultContractFault", Name="SystemFaultContract", Namespace="http://Galdalin.Net/Portal/SystemFault")]
        [System.ServiceModel.FaultContractAttribute(typeof(ValidationFault), Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/GetCurretnFirmAccessGroupByPortalIntIDAndModeValidationFaultFault", Name="ValidationFault", Namespace="http://www.microsoft.com/practices/EnterpriseLibrary/2007/01/wcf/validation")]
        AccessGroupPortalList GetCurretnFirmAccessGroupByPortalIntIDAndMode(long portalIntID, string mode);

        [System.ServiceModel.OperationContractAttribute(Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/CanCreatePortal", ReplyAction="http://Galdalin.Net/Portal/IAdminService/IAdminService/CanCreatePortalResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(SystemFaultContract), Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/CanCreatePortalSystemFaultContractFault", Name="SystemFaultContract", Namespace="http://Galdalin.Net/Portal/SystemFault")]
        [System.ServiceModel.FaultContractAttribute(typeof(ValidationFault), Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/CanCreatePortalValidationFaultFault", Name="ValidationFault", Namespace="http://www.microsoft.com/practices/EnterpriseLibrary/2007/01/wcf/validation")]
        bool CanCreatePortal();

        [System.ServiceModel.OperationContractAttribute(Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/GetCurrentBatchClientApplicationId", ReplyAction="http://Galdalin.Net/Portal/IAdminService/IAdminService/GetCurrentBatchClientApplicationIdResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(SystemFaultContract), Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/GetCurrentBatchClientApplicationIdSystemFaultContractFault", Name="SystemFaultContract", Namespace="http://Galdalin.Net/Portal/SystemFault")]
        [System.ServiceModel.FaultContractAttribute(typeof(ValidationFault), Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/GetCurrentBatchClientApplicationIdValidationFaultFault", Name="ValidationFault", Namespace="http://www.microsoft.com/practices/EnterpriseLibrary/2007/01/wcf/validation")]
        System.Nullable<long> GetCurrentBatchClientApplicationId(int systemId);

        [System.ServiceModel.OperationContractAttribute(Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/HasOverwritePermission", ReplyAction="http://Galdalin.Net/Portal/IAdminService/IAdminService/HasOverwritePermissionResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(SystemFaultContract), Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/HasOverwritePermissionSystemFaultContractFault", Name="SystemFaultContract", Namespace="http://Galdalin.Net/Portal/SystemFault")]
        [System.ServiceModel.FaultContractAttribute(typeof(ValidationFault), Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/HasOverwritePermissionValidationFaultFault", Name="ValidationFault", Namespace="http://www.microsoft.com/practices/EnterpriseLibrary/2007/01/wcf/validation")]
        bool HasOverwritePermission(long portalIntId, string fileArea, UserArea userArea);

        [System.ServiceModel.OperationContractAttribute(Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/GetRecentlyAccessedPortalsByUser", ReplyAction="http://Galdalin.Net/Portal/IAdminService/IAdminService/GetRecentlyAccessedPortalsByUserResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(SystemFaultContract), Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/GetRecentlyAccessedPortalsByUserSystemFaultContractFault", Name="SystemFaultContract", Namespace="http://Galdalin.Net/Portal/SystemFault")]
        [System.ServiceModel.FaultContractAttribute(typeof(ValidationFault), Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/GetRecentlyAccessedPortalsByUserValidationFaultFault", Name="ValidationFault", Namespace="http://www.microsoft.com/practices/EnterpriseLibrary/2007/01/wcf/validation")]
        RecentlyAccessedPortalsList GetRecentlyAccessedPortalsByUser();

        [System.ServiceModel.OperationContractAttribute(Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/GetAnnouncementsByPortalIntID", ReplyAction="http://Galdalin.Net/Portal/IAdminService/IAdminService/GetAnnouncementsByPortalIntIDResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(SystemFaultContract), Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/GetAnnouncementsByPortalIntIDSystemFaultContractFault", Name="SystemFaultContract", Namespace="http://Galdalin.Net/Portal/SystemFault")]
        [System.ServiceModel.FaultContractAttribute(typeof(ValidationFault), Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/GetAnnouncementsByPortalIntIDValidationFaultFault", Name="ValidationFault", Namespace="http://www.microsoft.com/practices/EnterpriseLibrary/2007/01/wcf/validation")]
        PortalAnnouncementsList GetAnnouncementsByPortalIntID(long portalIntID, bool newAnnouncements);

        [System.ServiceModel.OperationContractAttribute(Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/GetLookupPasswordQuestionsRest", ReplyAction="http://Galdalin.Net/Portal/IAdminService/IAdminService/GetLookupPasswordQuestionsRestResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(SystemFaultContract), Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/GetLookupPasswordQuestionsRestSystemFaultContractFault", Name="SystemFaultContract", Namespace="http://Galdalin.Net/Portal/SystemFault")]
        [System.ServiceModel.FaultContractAttribute(typeof(ValidationFault), Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/GetLookupPasswordQuestionsRestValidationFaultFault", Name="ValidationFault", Namespace="http://www.microsoft.com/practices/EnterpriseLibrary/2007/01/wcf/validation")]
        LuPasswordQuestionList GetLookupPasswordQuestionsRest();

        [System.ServiceModel.OperationContractAttribute(Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/CheckForOrphanFiles", ReplyAction="http://Galdalin.Net/Portal/IAdminService/IAdminService/CheckForOrphanFilesResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(SystemFaultContract), Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/CheckForOrphanFilesSystemFaultContractFault", Name="SystemFaultContract", Namespace="http://Galdalin.Net/Portal/SystemFault")]
        [System.ServiceModel.FaultContractAttribute(typeof(ValidationFault), Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/CheckForOrphanFilesValidationFaultFault", Name="ValidationFault", Namespace="http://www.microsoft.com/practices/EnterpriseLibrary/2007/01/wcf/validation")]
        void CheckForOrphanFiles(System.ComponentModel.BindingList<long> portalIntIdList);

        [System.ServiceModel.OperationContractAttribute(Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/GetDownloadKey", ReplyAction="http://Galdalin.Net/Portal/IAdminService/IAdminService/GetDownloadKeyResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(SystemFaultContract), Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/GetDownloadKeySystemFaultContractFault", Name="SystemFaultContract", Namespace="http://Galdalin.Net/Portal/SystemFault")]
        [System.ServiceModel.FaultContractAttribute(typeof(ValidationFault), Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/GetDownloadKeyValidationFaultFault", Name="ValidationFault", Namespace="http://www.microsoft.com/practices/EnterpriseLibrary/2007/01/wcf/validation")]
        string GetDownloadKey(string downloadKey, string time, string FileIds, string filename);

        [System.ServiceModel.OperationContractAttribute(Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/SaveUser", ReplyAction="http://Galdalin.Net/Portal/IAdminService/IAdminService/SaveUserResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(SystemFaultContract), Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/SaveUserSystemFaultContractFault", Name="SystemFaultContract", Namespace="http://Galdalin.Net/Portal/SystemFault")]
        [System.ServiceModel.FaultContractAttribute(typeof(ValidationFault), Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/SaveUserValidationFaultFault", Name="ValidationFault", Namespace="http://www.microsoft.com/practices/EnterpriseLibrary/2007/01/wcf/validation")]
        string SaveUser(string text);

        [System.ServiceModel.OperationContractAttribute(Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/LoadUser", ReplyAction="http://Galdalin.Net/Portal/IAdminService/IAdminService/LoadUserResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(SystemFaultContract), Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/LoadUserSystemFaultContractFault", Name="SystemFaultContract", Namespace="http://Galdalin.Net/Portal/SystemFault")]
        [System.ServiceModel.FaultContractAttribute(typeof(ValidationFault), Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/LoadUserValidationFaultFault", Name="ValidationFault", Namespace="http://www.microsoft.com/practices/EnterpriseLibrary/2007/01/wcf/validation")]
        string LoadUser(string text);

        [System.ServiceModel.OperationContractAttribute(Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/PortalSDKDataOnLogin", ReplyAction="http://Galdalin.Net/Portal/IAdminService/IAdminService/PortalSDKDataOnLoginResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(SystemFaultContract), Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/PortalSDKDataOnLoginSystemFaultContractFault", Name="SystemFaultContract", Namespace="http://Galdalin.Net/Portal/SystemFault")]
        [System.ServiceModel.FaultContractAttribute(typeof(ValidationFault), Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/PortalSDKDataOnLoginValidationFaultFault", Name="ValidationFault", Namespace="http://www.microsoft.com/practices/EnterpriseLibrary/2007/01/wcf/validation")]
        UserAndFirmInformation PortalSDKDataOnLogin();

        [System.ServiceModel.OperationContractAttribute(Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/GetAuditTrialConfigByFirmIntID", ReplyAction="http://Galdalin.Net/Portal/IAdminService/IAdminService/GetAuditTrialConfigByFirmIntIDResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(SystemFaultContract), Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/GetAuditTrialConfigByFirmIntIDSystemFaultContractFault", Name="SystemFaultContract", Namespace="http://Galdalin.Net/Portal/SystemFault")]
        [System.ServiceModel.FaultContractAttribute(typeof(ValidationFault), Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/GetAuditTrialConfigByFirmIntIDValidationFaultFault", Name="ValidationFault", Namespace="http://www.microsoft.com/practices/EnterpriseLibrary/2007/01/wcf/validation")]
        AuditTrialConfigList GetAuditTrialConfigByFirmIntID(long firmIntID);

        [System.ServiceModel.OperationContractAttribute(Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/CreateUserAccessAudit", ReplyAction="http://Galdalin.Net/Portal/IAdminService/IAdminService/CreateUserAccessAuditResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(SystemFaultContract), Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/CreateUserAccessAuditSystemFaultContractFault", Name="SystemFaultContract", Namespace="http://Galdalin.Net/Portal/SystemFault")]
        [System.ServiceModel.FaultContractAttribute(typeof(ValidationFault), Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/CreateUserAccessAuditValidationFaultFault", Name="ValidationFault", Namespace="http://www.microsoft.com/practices/EnterpriseLibrary/2007/01/wcf/validation")]
        System.Guid CreateUserAccessAudit(long firmIntID, long userIntID);

        [System.ServiceModel.OperationContractAttribute(Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/UpdateUserAccessAudit", ReplyAction="http://Galdalin.Net/Portal/IAdminService/IAdminService/UpdateUserAccessAuditResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(SystemFaultContract), Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/UpdateUserAccessAuditSystemFaultContractFault", Name="SystemFaultContract", Namespace="http://Galdalin.Net/Portal/SystemFault")]
        [System.ServiceModel.FaultContractAttribute(typeof(ValidationFault), Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/UpdateUserAccessAuditValidationFaultFault", Name="ValidationFault", Namespace="http://www.microsoft.com/practices/EnterpriseLibrary/2007/01/wcf/validation")]
        void UpdateUserAccessAudit(System.Guid currentSessionGuid);

        [System.ServiceModel.OperationContractAttribute(Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/GetUserAccessAudit", ReplyAction="http://Galdalin.Net/Portal/IAdminService/IAdminService/GetUserAccessAuditResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(SystemFaultContract), Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/GetUserAccessAuditSystemFaultContractFault", Name="SystemFaultContract", Namespace="http://Galdalin.Net/Portal/SystemFault")]
        [System.ServiceModel.FaultContractAttribute(typeof(ValidationFault), Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/GetUserAccessAuditValidationFaultFault", Name="ValidationFault", Namespace="http://www.microsoft.com/practices/EnterpriseLibrary/2007/01/wcf/validation")]
        UserAccessAuditResultEntity GetUserAccessAudit(UserAccessAuditConstraint userAccessAuditConstraint);

        [System.ServiceModel.OperationContractAttribute(Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/CreateUserEntityAudit", ReplyAction="http://Galdalin.Net/Portal/IAdminService/IAdminService/CreateUserEntityAuditResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(SystemFaultContract), Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/CreateUserEntityAuditSystemFaultContractFault", Name="SystemFaultContract", Namespace="http://Galdalin.Net/Portal/SystemFault")]
        [System.ServiceModel.FaultContractAttribute(typeof(ValidationFault), Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/CreateUserEntityAuditValidationFaultFault", Name="ValidationFault", Namespace="http://www.microsoft.com/practices/EnterpriseLibrary/2007/01/wcf/validation")]
        void CreateUserEntityAudit(UserEntityAudit userEntityAudit);

        [System.ServiceModel.OperationContractAttribute(Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/UpdateUserEntityAudit", ReplyAction="http://Galdalin.Net/Portal/IAdminService/IAdminService/UpdateUserEntityAuditResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(SystemFaultContract), Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/UpdateUserEntityAuditSystemFaultContractFault", Name="SystemFaultContract", Namespace="http://Galdalin.Net/Portal/SystemFault")]
        [System.ServiceModel.FaultContractAttribute(typeof(ValidationFault), Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/UpdateUserEntityAuditValidationFaultFault", Name="ValidationFault", Namespace="http://www.microsoft.com/practices/EnterpriseLibrary/2007/01/wcf/validation")]
        void UpdateUserEntityAudit(UserEntityAudit userEntityAudit);

        [System.ServiceModel.OperationContractAttribute(Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/DeleteUserEntityAudit", ReplyAction="http://Galdalin.Net/Portal/IAdminService/IAdminService/DeleteUserEntityAuditResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(SystemFaultContract), Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/DeleteUserEntityAuditSystemFaultContractFault", Name="SystemFaultContract", Namespace="http://Galdalin.Net/Portal/SystemFault")]
        [System.ServiceModel.FaultContractAttribute(typeof(ValidationFault), Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/DeleteUserEntityAuditValidationFaultFault", Name="ValidationFault", Namespace="http://www.microsoft.com/practices/EnterpriseLibrary/2007/01/wcf/validation")]
        void DeleteUserEntityAudit(long userEntityAuditIntID);

        [System.ServiceModel.OperationContractAttribute(Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/GetUserEntityAuditByUserEntityAuditIntID", ReplyAction="http://Galdalin.Net/Portal/IAdminService/IAdminService/GetUserEntityAuditByUserEntityAuditIntIDResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(SystemFaultContract), Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/GetUserEntityAuditByUserEntityAuditIntIDSystemFaultContractFault", Name="SystemFaultContract", Namespace="http://Galdalin.Net/Portal/SystemFault")]
        [System.ServiceModel.FaultContractAttribute(typeof(ValidationFault), Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/GetUserEntityAuditByUserEntityAuditIntIDValidationFaultFault", Name="ValidationFault", Namespace="http://www.microsoft.com/practices/EnterpriseLibrary/2007/01/wcf/validation")]
        UserEntityAudit GetUserEntityAuditByUserEntityAuditIntID(long userEntityAuditIntID);

        [System.ServiceModel.OperationContractAttribute(Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/GetUserEntityAuditReport", ReplyAction="http://Galdalin.Net/Portal/IAdminService/IAdminService/GetUserEntityAuditReportResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(SystemFaultContract), Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/GetUserEntityAuditReportSystemFaultContractFault", Name="SystemFaultContract", Namespace="http://Galdalin.Net/Portal/SystemFault")]
        [System.ServiceModel.FaultContractAttribute(typeof(ValidationFault), Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/GetUserEntityAuditReportValidationFaultFault", Name="ValidationFault", Namespace="http://www.microsoft.com/practices/EnterpriseLibrary/2007/01/wcf/validation")]
        UserEntityAuditList GetUserEntityAuditReport(UserAuditActivityReport userAuditActivityReport);

        [System.ServiceModel.OperationContractAttribute(Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/GetEntityAuditType", ReplyAction="http://Galdalin.Net/Portal/IAdminService/IAdminService/GetEntityAuditTypeResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(SystemFaultContract), Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/GetEntityAuditTypeSystemFaultContractFault", Name="SystemFaultContract", Namespace="http://Galdalin.Net/Portal/SystemFault")]
        [System.ServiceModel.FaultContractAttribute(typeof(ValidationFault), Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/GetEntityAuditTypeValidationFaultFault", Name="ValidationFault", Namespace="http://www.microsoft.com/practices/EnterpriseLibrary/2007/01/wcf/validation")]
        LuUserEntityAuditTypeList GetEntityAuditType();

        [System.ServiceModel.OperationContractAttribute(Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/ArchiveUserAudit", ReplyAction="http://Galdalin.Net/Portal/IAdminService/IAdminService/ArchiveUserAuditResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(SystemFaultContract), Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/ArchiveUserAuditSystemFaultContractFault", Name="SystemFaultContract", Namespace="http://Galdalin.Net/Portal/SystemFault")]
        [System.ServiceModel.FaultContractAttribute(typeof(ValidationFault), Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/ArchiveUserAuditValidationFaultFault", Name="ValidationFault", Namespace="http://www.microsoft.com/practices/EnterpriseLibrary/2007/01/wcf/validation")]
        bool ArchiveUserAudit(UserAuditActivityReport userAuditActivityReport, string senderEmail, string recepientemail, long userIntID);

        [System.ServiceModel.OperationContractAttribute(Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/PurgeUserAudit", ReplyAction="http://Galdalin.Net/Portal/IAdminService/IAdminService/PurgeUserAuditResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(SystemFaultContract), Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/PurgeUserAuditSystemFaultContractFault", Name="SystemFaultContract", Namespace="http://Galdalin.Net/Portal/SystemFault")]
        [System.ServiceModel.FaultContractAttribute(typeof(ValidationFault), Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/PurgeUserAuditValidationFaultFault", Name="ValidationFault", Namespace="http://www.microsoft.com/practices/EnterpriseLibrary/2007/01/wcf/validation")]
        bool PurgeUserAudit(long firmIntID, System.DateTime startDate, System.DateTime endDate);

        [System.ServiceModel.OperationContractAttribute(Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/CreateMELRILIXAuditLog", ReplyAction="http://Galdalin.Net/Portal/IAdminService/IAdminService/CreateMELRILIXAuditLogResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(SystemFaultContract), Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/CreateMELRILIXAuditLogSystemFaultContractFault", Name="SystemFaultContract", Namespace="http://Galdalin.Net/Portal/SystemFault")]
        [System.ServiceModel.FaultContractAttribute(typeof(ValidationFault), Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/CreateMELRILIXAuditLogValidationFaultFault", Name="ValidationFault", Namespace="http://www.microsoft.com/practices/EnterpriseLibrary/2007/01/wcf/validation")]
        void CreateMELRILIXAuditLog(MELRILIXAuditLog melriLixAuditLogData);

        [System.ServiceModel.OperationContractAttribute(Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/UpdateMELRILIXAuditLog", ReplyAction="http://Galdalin.Net/Portal/IAdminService/IAdminService/UpdateMELRILIXAuditLogResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(SystemFaultContract), Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/UpdateMELRILIXAuditLogSystemFaultContractFault", Name="SystemFaultContract", Namespace="http://Galdalin.Net/Portal/SystemFault")]
        [System.ServiceModel.FaultContractAttribute(typeof(ValidationFault), Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/UpdateMELRILIXAuditLogValidationFaultFault", Name="ValidationFault", Namespace="http://www.microsoft.com/practices/EnterpriseLibrary/2007/01/wcf/validation")]
        void UpdateMELRILIXAuditLog(MELRILIXAuditLog melriLixAuditLogData);

        [System.ServiceModel.OperationContractAttribute(Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/DeleteMELRILIXAuditLog", ReplyAction="http://Galdalin.Net/Portal/IAdminService/IAdminService/DeleteMELRILIXAuditLogResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(SystemFaultContract), Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/DeleteMELRILIXAuditLogSystemFaultContractFault", Name="SystemFaultContract", Namespace="http://Galdalin.Net/Portal/SystemFault")]
        [System.ServiceModel.FaultContractAttribute(typeof(ValidationFault), Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/DeleteMELRILIXAuditLogValidationFaultFault", Name="ValidationFault", Namespace="http://www.microsoft.com/practices/EnterpriseLibrary/2007/01/wcf/validation")]
        void DeleteMELRILIXAuditLog(long melriLixAuditLogIntID);

        [System.ServiceModel.OperationContractAttribute(Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/GetMELRILIXAuditLogByMELRILIXAuditLogIntID", ReplyAction="http://Galdalin.Net/Portal/IAdminService/IAdminService/GetMELRILIXAuditLogByMELRILIXAuditLogIntIDResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(SystemFaultContract), Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/GetMELRILIXAuditLogByMELRILIXAuditLogIntIDSystemFaultContractFault", Name="SystemFaultContract", Namespace="http://Galdalin.Net/Portal/SystemFault")]
        [System.ServiceModel.FaultContractAttribute(typeof(ValidationFault), Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/GetMELRILIXAuditLogByMELRILIXAuditLogIntIDValidationFaultFault", Name="ValidationFault", Namespace="http://www.microsoft.com/practices/EnterpriseLibrary/2007/01/wcf/validation")]
        MELRILIXAuditLog GetMELRILIXAuditLogByMELRILIXAuditLogIntID(long melriLixAuditLogIntID);

        [System.ServiceModel.OperationContractAttribute(Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/GetMELRILIXAuditLogByFirmIntID", ReplyAction="http://Galdalin.Net/Portal/IAdminService/IAdminService/GetMELRILIXAuditLogByFirmIntIDResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(SystemFaultContract), Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/GetMELRILIXAuditLogByFirmIntIDSystemFaultContractFault", Name="SystemFaultContract", Namespace="http://Galdalin.Net/Portal/SystemFault")]
        [System.ServiceModel.FaultContractAttribute(typeof(ValidationFault), Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/GetMELRILIXAuditLogByFirmIntIDValidationFaultFault", Name="ValidationFault", Namespace="http://www.microsoft.com/practices/EnterpriseLibrary/2007/01/wcf/validation")]
        MELRILIXAuditLogList GetMELRILIXAuditLogByFirmIntID(long firmIntID);

        [System.ServiceModel.OperationContractAttribute(Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/CreateAuditLogStorage", ReplyAction="http://Galdalin.Net/Portal/IAdminService/IAdminService/CreateAuditLogStorageResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(SystemFaultContract), Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/CreateAuditLogStorageSystemFaultContractFault", Name="SystemFaultContract", Namespace="http://Galdalin.Net/Portal/SystemFault")]
        [System.ServiceModel.FaultContractAttribute(typeof(ValidationFault), Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/CreateAuditLogStorageValidationFaultFault", Name="ValidationFault", Namespace="http://www.microsoft.com/practices/EnterpriseLibrary/2007/01/wcf/validation")]
        void CreateAuditLogStorage(AuditLogStorage auditLogStorageData);

        [System.ServiceModel.OperationContractAttribute(Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/UpdateAuditLogStorage", ReplyAction="http://Galdalin.Net/Portal/IAdminService/IAdminService/UpdateAuditLogStorageResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(SystemFaultContract), Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/UpdateAuditLogStorageSystemFaultContractFault", Name="SystemFaultContract", Namespace="http://Galdalin.Net/Portal/SystemFault")]
        [System.ServiceModel.FaultContractAttribute(typeof(ValidationFault), Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/UpdateAuditLogStorageValidationFaultFault", Name="ValidationFault", Namespace="http://www.microsoft.com/practices/EnterpriseLibrary/2007/01/wcf/validation")]
        void UpdateAuditLogStorage(AuditLogStorage auditLogStorageData);

        [System.ServiceModel.OperationContractAttribute(Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/DeleteAuditLogStorage", ReplyAction="http://Galdalin.Net/Portal/IAdminService/IAdminService/DeleteAuditLogStorageResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(SystemFaultContract), Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/DeleteAuditLogStorageSystemFaultContractFault", Name="SystemFaultContract", Namespace="http://Galdalin.Net/Portal/SystemFault")]
        [System.ServiceModel.FaultContractAttribute(typeof(ValidationFault), Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/DeleteAuditLogStorageValidationFaultFault", Name="ValidationFault", Namespace="http://www.microsoft.com/practices/EnterpriseLibrary/2007/01/wcf/validation")]
        void DeleteAuditLogStorage(long auditLogStorageIntID);

        [System.ServiceModel.OperationContractAttribute(Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/GetAuditLogStorage", ReplyAction="http://Galdalin.Net/Portal/IAdminService/IAdminService/GetAuditLogStorageResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(SystemFaultContract), Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/GetAuditLogStorageSystemFaultContractFault", Name="SystemFaultContract", Namespace="http://Galdalin.Net/Portal/SystemFault")]
        [System.ServiceModel.FaultContractAttribute(typeof(ValidationFault), Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/GetAuditLogStorageValidationFaultFault", Name="ValidationFault", Namespace="http://www.microsoft.com/practices/EnterpriseLibrary/2007/01/wcf/validation")]
        AuditLogStorage GetAuditLogStorage();

        [System.ServiceModel.OperationContractAttribute(Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/CreateLicenseUsed", ReplyAction="http://Galdalin.Net/Portal/IAdminService/IAdminService/CreateLicenseUsedResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(SystemFaultContract), Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/CreateLicenseUsedSystemFaultContractFault", Name="SystemFaultContract", Namespace="http://Galdalin.Net/Portal/SystemFault")]
        [System.ServiceModel.FaultContractAttribute(typeof(ValidationFault), Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/CreateLicenseUsedValidationFaultFault", Name="ValidationFault", Namespace="http://www.microsoft.com/practices/EnterpriseLibrary/2007/01/wcf/validation")]
        void CreateLicenseUsed(LicenseUsed licenseUsedData);

        [System.ServiceModel.OperationContractAttribute(Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/UpdateLicenseUsed", ReplyAction="http://Galdalin.Net/Portal/IAdminService/IAdminService/UpdateLicenseUsedResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(SystemFaultContract), Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/UpdateLicenseUsedSystemFaultContractFault", Name="SystemFaultContract", Namespace="http://Galdalin.Net/Portal/SystemFault")]
        [System.ServiceModel.FaultContractAttribute(typeof(ValidationFault), Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/UpdateLicenseUsedValidationFaultFault", Name="ValidationFault", Namespace="http://www.microsoft.com/practices/EnterpriseLibrary/2007/01/wcf/validation")]
        void UpdateLicenseUsed(LicenseUsedList licenseUsedList);

        [System.ServiceModel.OperationContractAttribute(Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/DeleteLicenseUsed", ReplyAction="http://Galdalin.Net/Portal/IAdminService/IAdminService/DeleteLicenseUsedResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(SystemFaultContract), Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/DeleteLicenseUsedSystemFaultContractFault", Name="SystemFaultContract", Namespace="http://Galdalin.Net/Portal/SystemFault")]
        [System.ServiceModel.FaultContractAttribute(typeof(ValidationFault), Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/DeleteLicenseUsedValidationFaultFault", Name="ValidationFault", Namespace="http://www.microsoft.com/practices/EnterpriseLibrary/2007/01/wcf/validation")]
        void DeleteLicenseUsed(long licenseUsedIntID);

        [System.ServiceModel.OperationContractAttribute(Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/GetLicenseUsedByLicenseUsedIntID", ReplyAction="http://Galdalin.Net/Portal/IAdminService/IAdminService/GetLicenseUsedByLicenseUsedIntIDResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(SystemFaultContract), Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/GetLicenseUsedByLicenseUsedIntIDSystemFaultContractFault", Name="SystemFaultContract", Namespace="http://Galdalin.Net/Portal/SystemFault")]
        [System.ServiceModel.FaultContractAttribute(typeof(ValidationFault), Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/GetLicenseUsedByLicenseUsedIntIDValidationFaultFault", Name="ValidationFault", Namespace="http://www.microsoft.com/practices/EnterpriseLibrary/2007/01/wcf/validation")]
        LicenseUsed GetLicenseUsedByLicenseUsedIntID(long licenseUsedIntID);

        [System.ServiceModel.OperationContractAttribute(Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/GetLicenseUsed", ReplyAction="http://Galdalin.Net/Portal/IAdminService/IAdminService/GetLicenseUsedResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(SystemFaultContract), Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/GetLicenseUsedSystemFaultContractFault", Name="SystemFaultContract", Namespace="http://Galdalin.Net/Portal/SystemFault")]
        [System.ServiceModel.FaultContractAttribute(typeof(ValidationFault), Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/GetLicenseUsedValidationFaultFault", Name="ValidationFault", Namespace="http://www.microsoft.com/practices/EnterpriseLibrary/2007/01/wcf/validation")]
        LicenseUsedList GetLicenseUsed();

        [System.ServiceModel.OperationContractAttribute(Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/GetLoginPanelData", ReplyAction="http://Galdalin.Net/Portal/IAdminService/IAdminService/GetLoginPanelDataResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(SystemFaultContract), Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/GetLoginPanelDataSystemFaultContractFault", Name="SystemFaultContract", Namespace="http://Galdalin.Net/Portal/SystemFault")]
        [System.ServiceModel.FaultContractAttribute(typeof(ValidationFault), Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/GetLoginPanelDataValidationFaultFault", Name="ValidationFault", Namespace="http://www.microsoft.com/practices/EnterpriseLibrary/2007/01/wcf/validation")]
        LoginPanelDataList GetLoginPanelData();

        [System.ServiceModel.OperationContractAttribute(Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/GetLicenseUsedByFirmGuid", ReplyAction="http://Galdalin.Net/Portal/IAdminService/IAdminService/GetLicenseUsedByFirmGuidResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(SystemFaultContract), Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/GetLicenseUsedByFirmGuidSystemFaultContractFault", Name="SystemFaultContract", Namespace="http://Galdalin.Net/Portal/SystemFault")]
        [System.ServiceModel.FaultContractAttribute(typeof(ValidationFault), Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/GetLicenseUsedByFirmGuidValidationFaultFault", Name="ValidationFault", Namespace="http://www.microsoft.com/practices/EnterpriseLibrary/2007/01/wcf/validation")]
        LicenseUsedList GetLicenseUsedByFirmGuid(System.Guid firmGuid);

        [System.ServiceModel.OperationContractAttribute(Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/CreateDiskSpaceUsage", ReplyAction="http://Galdalin.Net/Portal/IAdminService/IAdminService/CreateDiskSpaceUsageResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(SystemFaultContract), Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/CreateDiskSpaceUsageSystemFaultContractFault", Name="SystemFaultContract", Namespace="http://Galdalin.Net/Portal/SystemFault")]
        [System.ServiceModel.FaultContractAttribute(typeof(ValidationFault), Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/CreateDiskSpaceUsageValidationFaultFault", Name="ValidationFault", Namespace="http://www.microsoft.com/practices/EnterpriseLibrary/2007/01/wcf/validation")]
        void CreateDiskSpaceUsage(DiskSpaceUsage diskSpaceUsageData);

        [System.ServiceModel.OperationContractAttribute(Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/UpdateDiskSpaceUsage", ReplyAction="http://Galdalin.Net/Portal/IAdminService/IAdminService/UpdateDiskSpaceUsageResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(SystemFaultContract), Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/UpdateDiskSpaceUsageSystemFaultContractFault", Name="SystemFaultContract", Namespace="http://Galdalin.Net/Portal/SystemFault")]
        [System.ServiceModel.FaultContractAttribute(typeof(ValidationFault), Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/UpdateDiskSpaceUsageValidationFaultFault", Name="ValidationFault", Namespace="http://www.microsoft.com/practices/EnterpriseLibrary/2007/01/wcf/validation")]
        void UpdateDiskSpaceUsage(DiskSpaceUsage diskSpaceUsageData);

        [System.ServiceModel.OperationContractAttribute(Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/DeleteDiskSpaceUsage", ReplyAction="http://Galdalin.Net/Portal/IAdminService/IAdminService/DeleteDiskSpaceUsageResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(SystemFaultContract), Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/DeleteDiskSpaceUsageSystemFaultContractFault", Name="SystemFaultContract", Namespace="http://Galdalin.Net/Portal/SystemFault")]
        [System.ServiceModel.FaultContractAttribute(typeof(ValidationFault), Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/DeleteDiskSpaceUsageValidationFaultFault", Name="ValidationFault", Namespace="http://www.microsoft.com/practices/EnterpriseLibrary/2007/01/wcf/validation")]
        void DeleteDiskSpaceUsage(long diskSpaceUsageIntID);

        [System.ServiceModel.OperationContractAttribute(Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/GetDiskSpaceUsageByDiskSpaceUsageIntID", ReplyAction="http://Galdalin.Net/Portal/IAdminService/IAdminService/GetDiskSpaceUsageByDiskSpaceUsageIntIDResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(SystemFaultContract), Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/GetDiskSpaceUsageByDiskSpaceUsageIntIDSystemFaultContractFault", Name="SystemFaultContract", Namespace="http://Galdalin.Net/Portal/SystemFault")]
        [System.ServiceModel.FaultContractAttribute(typeof(ValidationFault), Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/GetDiskSpaceUsageByDiskSpaceUsageIntIDValidationFaultFault", Name="ValidationFault", Namespace="http://www.microsoft.com/practices/EnterpriseLibrary/2007/01/wcf/validation")]
        DiskSpaceUsage GetDiskSpaceUsageByDiskSpaceUsageIntID(long licenseUsedIntID);

        [System.ServiceModel.OperationContractAttribute(Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/GetDiskSpaceByFirmIntIDAndUserGuid", ReplyAction="http://Galdalin.Net/Portal/IAdminService/IAdminService/GetDiskSpaceByFirmIntIDAndUserGuidResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(SystemFaultContract), Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/GetDiskSpaceByFirmIntIDAndUserGuidSystemFaultContractFault", Name="SystemFaultContract", Namespace="http://Galdalin.Net/Portal/SystemFault")]
        [System.ServiceModel.FaultContractAttribute(typeof(ValidationFault), Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/GetDiskSpaceByFirmIntIDAndUserGuidValidationFaultFault", Name="ValidationFault", Namespace="http://www.microsoft.com/practices/EnterpriseLibrary/2007/01/wcf/validation")]
        DiskSpaceList GetDiskSpaceByFirmIntIDAndUserGuid(long firmIntID, System.Guid userGuid);

        [System.ServiceModel.OperationContractAttribute(Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/GetDiskSpaceByFirmIntIDAndPortalIntID", ReplyAction="http://Galdalin.Net/Portal/IAdminService/IAdminService/GetDiskSpaceByFirmIntIDAndPortalIntIDResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(SystemFaultContract), Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/GetDiskSpaceByFirmIntIDAndPortalIntIDSystemFaultContractFault", Name="SystemFaultContract", Namespace="http://Galdalin.Net/Portal/SystemFault")]
        [System.ServiceModel.FaultContractAttribute(typeof(ValidationFault), Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/GetDiskSpaceByFirmIntIDAndPortalIntIDValidationFaultFault", Name="ValidationFault", Namespace="http://www.microsoft.com/practices/EnterpriseLibrary/2007/01/wcf/validation")]
        DiskSpace GetDiskSpaceByFirmIntIDAndPortalIntID(long firmIntID, long portalIntID);

        [System.ServiceModel.OperationContractAttribute(Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/GetPortalDiskSpaceByFirmIntID", ReplyAction="http://Galdalin.Net/Portal/IAdminService/IAdminService/GetPortalDiskSpaceByFirmIntIDResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(SystemFaultContract), Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/GetPortalDiskSpaceByFirmIntIDSystemFaultContractFault", Name="SystemFaultContract", Namespace="http://Galdalin.Net/Portal/SystemFault")]
        [System.ServiceModel.FaultContractAttribute(typeof(ValidationFault), Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/GetPortalDiskSpaceByFirmIntIDValidationFaultFault", Name="ValidationFault", Namespace="http://www.microsoft.com/practices/EnterpriseLibrary/2007/01/wcf/validation")]
        PortalDiskSpaceList GetPortalDiskSpaceByFirmIntID(long firmIntID);

        [System.ServiceModel.OperationContractAttribute(Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/GetPortalDiskSpaceByFirmIntIDandPortalIntID", ReplyAction="http://Galdalin.Net/Portal/IAdminService/IAdminService/GetPortalDiskSpaceByFirmIntIDandPortalIntIDResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(SystemFaultContract), Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/GetPortalDiskSpaceByFirmIntIDandPortalIntIDSystemFaultContractFault", Name="SystemFaultContract", Namespace="http://Galdalin.Net/Portal/SystemFault")]
        [System.ServiceModel.FaultContractAttribute(typeof(ValidationFault), Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/GetPortalDiskSpaceByFirmIntIDandPortalIntIDValidationFaultFault", Name="ValidationFault", Namespace="http://www.microsoft.com/practices/EnterpriseLibrary/2007/01/wcf/validation")]
        PortalDiskSpaceList GetPortalDiskSpaceByFirmIntIDandPortalIntID(long firmIntID, long portalIntID);

        [System.ServiceModel.OperationContractAttribute(Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/GetStorageDetails", ReplyAction="http://Galdalin.Net/Portal/IAdminService/IAdminService/GetStorageDetailsResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(SystemFaultContract), Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/GetStorageDetailsSystemFaultContractFault", Name="SystemFaultContract", Namespace="http://Galdalin.Net/Portal/SystemFault")]
        [System.ServiceModel.FaultContractAttribute(typeof(ValidationFault), Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/GetStorageDetailsValidationFaultFault", Name="ValidationFault", Namespace="http://www.microsoft.com/practices/EnterpriseLibrary/2007/01/wcf/validation")]
        StorageDetailsList GetStorageDetails();

        [System.ServiceModel.OperationContractAttribute(Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/GetStorageDetailsByFirmGuid", ReplyAction="http://Galdalin.Net/Portal/IAdminService/IAdminService/GetStorageDetailsByFirmGuidResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(SystemFaultContract), Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/GetStorageDetailsByFirmGuidSystemFaultContractFault", Name="SystemFaultContract", Namespace="http://Galdalin.Net/Portal/SystemFault")]
        [System.ServiceModel.FaultContractAttribute(typeof(ValidationFault), Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/GetStorageDetailsByFirmGuidValidationFaultFault", Name="ValidationFault", Namespace="http://www.microsoft.com/practices/EnterpriseLibrary/2007/01/wcf/validation")]
        StorageDetailsList GetStorageDetailsByFirmGuid(System.Guid firmGuid);

        [System.ServiceModel.OperationContractAttribute(Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/CreateRecentlyAccessedPortal", ReplyAction="http://Galdalin.Net/Portal/IAdminService/IAdminService/CreateRecentlyAccessedPortalResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(SystemFaultContract), Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/CreateRecentlyAccessedPortalSystemFaultContractFault", Name="SystemFaultContract", Namespace="http://Galdalin.Net/Portal/SystemFault")]
        [System.ServiceModel.FaultContractAttribute(typeof(ValidationFault), Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/CreateRecentlyAccessedPortalValidationFaultFault", Name="ValidationFault", Namespace="http://www.microsoft.com/practices/EnterpriseLibrary/2007/01/wcf/validation")]
        void CreateRecentlyAccessedPortal(RecentlyAccessedPortals recentlyAccessedPortals);

        [System.ServiceModel.OperationContractAttribute(Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/GetRecentlyAccessedPortals", ReplyAction="http://Galdalin.Net/Portal/IAdminService/IAdminService/GetRecentlyAccessedPortalsResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(SystemFaultContract), Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/GetRecentlyAccessedPortalsSystemFaultContractFault", Name="SystemFaultContract", Namespace="http://Galdalin.Net/Portal/SystemFault")]
        [System.ServiceModel.FaultContractAttribute(typeof(ValidationFault), Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/GetRecentlyAccessedPortalsValidationFaultFault", Name="ValidationFault", Namespace="http://www.microsoft.com/practices/EnterpriseLibrary/2007/01/wcf/validation")]
        RecentlyAccessedPortalsList GetRecentlyAccessedPortals(long userIntID);

        [System.ServiceModel.OperationContractAttribute(Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/SynchronizePortalCustomFolders", ReplyAction="http://Galdalin.Net/Portal/IAdminService/IAdminService/SynchronizePortalCustomFoldersResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(SystemFaultContract), Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/SynchronizePortalCustomFoldersSystemFaultContractFault", Name="SystemFaultContract", Namespace="http://Galdalin.Net/Portal/SystemFault")]
        [System.ServiceModel.FaultContractAttribute(typeof(ValidationFault), Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/SynchronizePortalCustomFoldersValidationFaultFault", Name="ValidationFault", Namespace="http://www.microsoft.com/practices/EnterpriseLibrary/2007/01/wcf/validation")]
        void SynchronizePortalCustomFolders(PortalCustomFolderList documentCustomFolderLst, long firmIntID, long portalIntID);

        [System.ServiceModel.OperationContractAttribute(Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/CreateAccessGroup", ReplyAction="http://Galdalin.Net/Portal/IAdminService/IAdminService/CreateAccessGroupResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(SystemFaultContract), Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/CreateAccessGroupSystemFaultContractFault", Name="SystemFaultContract", Namespace="http://Galdalin.Net/Portal/SystemFault")]
        [System.ServiceModel.FaultContractAttribute(typeof(ValidationFault), Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/CreateAccessGroupValidationFaultFault", Name="ValidationFault", Namespace="http://www.microsoft.com/practices/EnterpriseLibrary/2007/01/wcf/validation")]
        void CreateAccessGroup(AccessGroupList accessGroupListData);

        [System.ServiceModel.OperationContractAttribute(Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/UpdateAccessGroupwithAGUserandAGPortal", ReplyAction="http://Galdalin.Net/Portal/IAdminService/IAdminService/UpdateAccessGroupwithAGUserandAGPortalResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(SystemFaultContract), Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/UpdateAccessGroupwithAGUserandAGPortalSystemFaultContractFault", Name="SystemFaultContract", Namespace="http://Galdalin.Net/Portal/SystemFault")]
        [System.ServiceModel.FaultContractAttribute(typeof(ValidationFault), Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/UpdateAccessGroupwithAGUserandAGPortalValidationFaultFault", Name="ValidationFault", Namespace="http://www.microsoft.com/practices/EnterpriseLibrary/2007/01/wcf/validation")]
        void UpdateAccessGroupwithAGUserandAGPortal(AccessGroup accessGroup, AccessGroupUserList _accessGroupUsersList, AccessGroupPortalList _accessGroupPortalList);

        [System.ServiceModel.OperationContractAttribute(Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/UpdateAccessGroup", ReplyAction="http://Galdalin.Net/Portal/IAdminService/IAdminService/UpdateAccessGroupResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(SystemFaultContract), Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/UpdateAccessGroupSystemFaultContractFault", Name="SystemFaultContract", Namespace="http://Galdalin.Net/Portal/SystemFault")]
        [System.ServiceModel.FaultContractAttribute(typeof(ValidationFault), Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/UpdateAccessGroupValidationFaultFault", Name="ValidationFault", Namespace="http://www.microsoft.com/practices/EnterpriseLibrary/2007/01/wcf/validation")]
        void UpdateAccessGroup(AccessGroupList accessGroupListData);

        [System.ServiceModel.OperationContractAttribute(Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/DeleteAccessGroup", ReplyAction="http://Galdalin.Net/Portal/IAdminService/IAdminService/DeleteAccessGroupResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(SystemFaultContract), Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/DeleteAccessGroupSystemFaultContractFault", Name="SystemFaultContract", Namespace="http://Galdalin.Net/Portal/SystemFault")]
        [System.ServiceModel.FaultContractAttribute(typeof(ValidationFault), Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/DeleteAccessGroupValidationFaultFault", Name="ValidationFault", Namespace="http://www.microsoft.com/practices/EnterpriseLibrary/2007/01/wcf/validation")]
        void DeleteAccessGroup(AccessGroupList accessGroupListData);

        [System.ServiceModel.OperationContractAttribute(Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/GetAccessGroupByAccessGroupIntID", ReplyAction="http://Galdalin.Net/Portal/IAdminService/IAdminService/GetAccessGroupByAccessGroupIntIDResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(SystemFaultContract), Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/GetAccessGroupByAccessGroupIntIDSystemFaultContractFault", Name="SystemFaultContract", Namespace="http://Galdalin.Net/Portal/SystemFault")]
        [System.ServiceModel.FaultContractAttribute(typeof(ValidationFault), Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/GetAccessGroupByAccessGroupIntIDValidationFaultFault", Name="ValidationFault", Namespace="http://www.microsoft.com/practices/EnterpriseLibrary/2007/01/wcf/validation")]
        AccessGroup GetAccessGroupByAccessGroupIntID(long AccessGroupIntID);

        [System.ServiceModel.OperationContractAttribute(Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/GetAccessGroupByFirmIntID", ReplyAction="http://Galdalin.Net/Portal/IAdminService/IAdminService/GetAccessGroupByFirmIntIDResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(SystemFaultContract), Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/GetAccessGroupByFirmIntIDSystemFaultContractFault", Name="SystemFaultContract", Namespace="http://Galdalin.Net/Portal/SystemFault")]
        [System.ServiceModel.FaultContractAttribute(typeof(ValidationFault), Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/GetAccessGroupByFirmIntIDValidationFaultFault", Name="ValidationFault", Namespace="http://www.microsoft.com/practices/EnterpriseLibrary/2007/01/wcf/validation")]
        AccessGroupList GetAccessGroupByFirmIntID(long firmIntID);

        [System.ServiceModel.OperationContractAttribute(Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/GetAccessGroupByPortalIntIDAndMode", ReplyAction="http://Galdalin.Net/Portal/IAdminService/IAdminService/GetAccessGroupByPortalIntIDAndModeResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(SystemFaultContract), Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/GetAccessGroupByPortalIntIDAndModeSystemFaultContractFault", Name="SystemFaultContract", Namespace="http://Galdalin.Net/Portal/SystemFault")]
        [System.ServiceModel.FaultContractAttribute(typeof(ValidationFault), Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/GetAccessGroupByPortalIntIDAndModeValidationFaultFault", Name="ValidationFault", Namespace="http://www.microsoft.com/practices/EnterpriseLibrary/2007/01/wcf/validation")]
        AccessGroupPortalList GetAccessGroupByPortalIntIDAndMode(long firmIntID, long portalIntID, string mode);

        [System.ServiceModel.OperationContractAttribute(Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/CreateAccessGroupPortal", ReplyAction="http://Galdalin.Net/Portal/IAdminService/IAdminService/CreateAccessGroupPortalResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(SystemFaultContract), Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/CreateAccessGroupPortalSystemFaultContractFault", Name="SystemFaultContract", Namespace="http://Galdalin.Net/Portal/SystemFault")]
        [System.ServiceModel.FaultContractAttribute(typeof(ValidationFault), Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/CreateAccessGroupPortalValidationFaultFault", Name="ValidationFault", Namespace="http://www.microsoft.com/practices/EnterpriseLibrary/2007/01/wcf/validation")]
        void CreateAccessGroupPortal(AccessGroupPortalList accessGroupPortalListData);

        [System.ServiceModel.OperationContractAttribute(Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/UpdateAccessGroupPortal", ReplyAction="http://Galdalin.Net/Portal/IAdminService/IAdminService/UpdateAccessGroupPortalResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(SystemFaultContract), Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/UpdateAccessGroupPortalSystemFaultContractFault", Name="SystemFaultContract", Namespace="http://Galdalin.Net/Portal/SystemFault")]
        [System.ServiceModel.FaultContractAttribute(typeof(ValidationFault), Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/UpdateAccessGroupPortalValidationFaultFault", Name="ValidationFault", Namespace="http://www.microsoft.com/practices/EnterpriseLibrary/2007/01/wcf/validation")]
        void UpdateAccessGroupPortal(AccessGroupPortalList accessGroupPortalListData);

        [System.ServiceModel.OperationContractAttribute(Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/DeleteAccessGroupPortal", ReplyAction="http://Galdalin.Net/Portal/IAdminService/IAdminService/DeleteAccessGroupPortalResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(SystemFaultContract), Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/DeleteAccessGroupPortalSystemFaultContractFault", Name="SystemFaultContract", Namespace="http://Galdalin.Net/Portal/SystemFault")]
        [System.ServiceModel.FaultContractAttribute(typeof(ValidationFault), Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/DeleteAccessGroupPortalValidationFaultFault", Name="ValidationFault", Namespace="http://www.microsoft.com/practices/EnterpriseLibrary/2007/01/wcf/validation")]
        void DeleteAccessGroupPortal(long accessGroupPortalIntID);

        [System.ServiceModel.OperationContractAttribute(Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/GetAccessGroupPortalByAccessGroupeIntID", ReplyAction="http://Galdalin.Net/Portal/IAdminService/IAdminService/GetAccessGroupPortalByAccessGroupeIntIDResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(SystemFaultContract), Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/GetAccessGroupPortalByAccessGroupeIntIDSystemFaultContractFault", Name="SystemFaultContract", Namespace="http://Galdalin.Net/Portal/SystemFault")]
        [System.ServiceModel.FaultContractAttribute(typeof(ValidationFault), Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/GetAccessGroupPortalByAccessGroupeIntIDValidationFaultFault", Name="ValidationFault", Namespace="http://www.microsoft.com/practices/EnterpriseLibrary/2007/01/wcf/validation")]
        AccessGroupPortalList GetAccessGroupPortalByAccessGroupeIntID(long AccessGroupIntID);

        [System.ServiceModel.OperationContractAttribute(Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/GetAccessGroupPortalByPortalIntID", ReplyAction="http://Galdalin.Net/Portal/IAdminService/IAdminService/GetAccessGroupPortalByPortalIntIDResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(SystemFaultContract), Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/GetAccessGroupPortalByPortalIntIDSystemFaultContractFault", Name="SystemFaultContract", Namespace="http://Galdalin.Net/Portal/SystemFault")]
        [System.ServiceModel.FaultContractAttribute(typeof(ValidationFault), Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/GetAccessGroupPortalByPortalIntIDValidationFaultFault", Name="ValidationFault", Namespace="http://www.microsoft.com/practices/EnterpriseLibrary/2007/01/wcf/validation")]
        AccessGroupPortalList GetAccessGroupPortalByPortalIntID(long portalIntID);

        [System.ServiceModel.OperationContractAttribute(Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/CreateAccessGroupUser", ReplyAction="http://Galdalin.Net/Portal/IAdminService/IAdminService/CreateAccessGroupUserResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(SystemFaultContract), Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/CreateAccessGroupUserSystemFaultContractFault", Name="SystemFaultContract", Namespace="http://Galdalin.Net/Portal/SystemFault")]
        [System.ServiceModel.FaultContractAttribute(typeof(ValidationFault), Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/CreateAccessGroupUserValidationFaultFault", Name="ValidationFault", Namespace="http://www.microsoft.com/practices/EnterpriseLibrary/2007/01/wcf/validation")]
        void CreateAccessGroupUser(AccessGroupUserList accessGroupUserListData);

        [System.ServiceModel.OperationContractAttribute(Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/UpdateAccessGroupUser", ReplyAction="http://Galdalin.Net/Portal/IAdminService/IAdminService/UpdateAccessGroupUserResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(SystemFaultContract), Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/UpdateAccessGroupUserSystemFaultContractFault", Name="SystemFaultContract", Namespace="http://Galdalin.Net/Portal/SystemFault")]
        [System.ServiceModel.FaultContractAttribute(typeof(ValidationFault), Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/UpdateAccessGroupUserValidationFaultFault", Name="ValidationFault", Namespace="http://www.microsoft.com/practices/EnterpriseLibrary/2007/01/wcf/validation")]
        void UpdateAccessGroupUser(AccessGroupUserList accessGroupUserListData);

        [System.ServiceModel.OperationContractAttribute(Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/DeleteAccessGroupUser", ReplyAction="http://Galdalin.Net/Portal/IAdminService/IAdminService/DeleteAccessGroupUserResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(SystemFaultContract), Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/DeleteAccessGroupUserSystemFaultContractFault", Name="SystemFaultContract", Namespace="http://Galdalin.Net/Portal/SystemFault")]
        [System.ServiceModel.FaultContractAttribute(typeof(ValidationFault), Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/DeleteAccessGroupUserValidationFaultFault", Name="ValidationFault", Namespace="http://www.microsoft.com/practices/EnterpriseLibrary/2007/01/wcf/validation")]
        void DeleteAccessGroupUser(long accessGroupUserIntID);

        [System.ServiceModel.OperationContractAttribute(Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/GetAccessGroupUserByAccessGroupIntID", ReplyAction="http://Galdalin.Net/Portal/IAdminService/IAdminService/GetAccessGroupUserByAccessGroupIntIDResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(SystemFaultContract), Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/GetAccessGroupUserByAccessGroupIntIDSystemFaultContractFault", Name="SystemFaultContract", Namespace="http://Galdalin.Net/Portal/SystemFault")]
        [System.ServiceModel.FaultContractAttribute(typeof(ValidationFault), Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/GetAccessGroupUserByAccessGroupIntIDValidationFaultFault", Name="ValidationFault", Namespace="http://www.microsoft.com/practices/EnterpriseLibrary/2007/01/wcf/validation")]
        AccessGroupUserList GetAccessGroupUserByAccessGroupIntID(long AccessGroupIntID);

        [System.ServiceModel.OperationContractAttribute(Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/GetAccessGroupUserByUserIntID", ReplyAction="http://Galdalin.Net/Portal/IAdminService/IAdminService/GetAccessGroupUserByUserIntIDResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(SystemFaultContract), Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/GetAccessGroupUserByUserIntIDSystemFaultContractFault", Name="SystemFaultContract", Namespace="http://Galdalin.Net/Portal/SystemFault")]
        [System.ServiceModel.FaultContractAttribute(typeof(ValidationFault), Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/GetAccessGroupUserByUserIntIDValidationFaultFault", Name="ValidationFault", Namespace="http://www.microsoft.com/practices/EnterpriseLibrary/2007/01/wcf/validation")]
        AccessGroupUserList GetAccessGroupUserByUserIntID(long userIntID);

        [System.ServiceModel.OperationContractAttribute(Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/CheckFileExistsForCustomFolder", ReplyAction="http://Galdalin.Net/Portal/IAdminService/IAdminService/CheckFileExistsForCustomFolderResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(SystemFaultContract), Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/CheckFileExistsForCustomFolderSystemFaultContractFault", Name="SystemFaultContract", Namespace="http://Galdalin.Net/Portal/SystemFault")]
        [System.ServiceModel.FaultContractAttribute(typeof(ValidationFault), Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/CheckFileExistsForCustomFolderValidationFaultFault", Name="ValidationFault", Namespace="http://www.microsoft.com/practices/EnterpriseLibrary/2007/01/wcf/validation")]
        void CheckFileExistsForCustomFolder(long portalCustomFolderIntID);

        [System.ServiceModel.OperationContractAttribute(Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/CheckFileExistsForCustomFolderByGuid", ReplyAction="http://Galdalin.Net/Portal/IAdminService/IAdminService/CheckFileExistsForCustomFolderByGuidResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(SystemFaultContract), Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/CheckFileExistsForCustomFolderByGuidSystemFaultContractFault", Name="SystemFaultContract", Namespace="http://Galdalin.Net/Portal/SystemFault")]
        [System.ServiceModel.FaultContractAttribute(typeof(ValidationFault), Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/CheckFileExistsForCustomFolderByGuidValidationFaultFault", Name="ValidationFault", Namespace="http://www.microsoft.com/practices/EnterpriseLibrary/2007/01/wcf/validation")]
        void CheckFileExistsForCustomFolderByGuid(System.Guid customFolderGuid);

        [System.ServiceModel.OperationContractAttribute(Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/GetPortalSecuringFolderByPortalIntIDFolderGUID", ReplyAction="http://Galdalin.Net/Portal/IAdminService/IAdminService/GetPortalSecuringFolderByPortalIntIDFolderGUIDResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(SystemFaultContract), Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/GetPortalSecuringFolderByPortalIntIDFolderGUIDSystemFaultContractFault", Name="SystemFaultContract", Namespace="http://Galdalin.Net/Portal/SystemFault")]
        [System.ServiceModel.FaultContractAttribute(typeof(ValidationFault), Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/GetPortalSecuringFolderByPortalIntIDFolderGUIDValidationFaultFault", Name="ValidationFault", Namespace="http://www.microsoft.com/practices/EnterpriseLibrary/2007/01/wcf/validation")]
        PortalSecuringFolderList GetPortalSecuringFolderByPortalIntIDFolderGUID(long firmIntID, long portalIntId, System.Guid folderGuid, string portalArea, string userArea);

        [System.ServiceModel.OperationContractAttribute(Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/SavePortalSecuringFolders", ReplyAction="http://Galdalin.Net/Portal/IAdminService/IAdminService/SavePortalSecuringFoldersResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(SystemFaultContract), Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/SavePortalSecuringFoldersSystemFaultContractFault", Name="SystemFaultContract", Namespace="http://Galdalin.Net/Portal/SystemFault")]
        [System.ServiceModel.FaultContractAttribute(typeof(ValidationFault), Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/SavePortalSecuringFoldersValidationFaultFault", Name="ValidationFault", Namespace="http://www.microsoft.com/practices/EnterpriseLibrary/2007/01/wcf/validation")]
        void SavePortalSecuringFolders(PortalSecuringFolderList secureFolderList);

        [System.ServiceModel.OperationContractAttribute(Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/DeleteSecuringFolders", ReplyAction="http://Galdalin.Net/Portal/IAdminService/IAdminService/DeleteSecuringFoldersResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(SystemFaultContract), Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/DeleteSecuringFoldersSystemFaultContractFault", Name="SystemFaultContract", Namespace="http://Galdalin.Net/Portal/SystemFault")]
        [System.ServiceModel.FaultContractAttribute(typeof(ValidationFault), Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/DeleteSecuringFoldersValidationFaultFault", Name="ValidationFault", Namespace="http://www.microsoft.com/practices/EnterpriseLibrary/2007/01/wcf/validation")]
        void DeleteSecuringFolders(long firmIntID, long portalIntId, System.Guid folderGuid, string portalArea, string userArea);

        [System.ServiceModel.OperationContractAttribute(Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/GetPortalSecureFolderAccess", ReplyAction="http://Galdalin.Net/Portal/IAdminService/IAdminService/GetPortalSecureFolderAccessResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(SystemFaultContract), Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/GetPortalSecureFolderAccessSystemFaultContractFault", Name="SystemFaultContract", Namespace="http://Galdalin.Net/Portal/SystemFault")]
        [System.ServiceModel.FaultContractAttribute(typeof(ValidationFault), Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/GetPortalSecureFolderAccessValidationFaultFault", Name="ValidationFault", Namespace="http://www.microsoft.com/practices/EnterpriseLibrary/2007/01/wcf/validation")]
        bool GetPortalSecureFolderAccess(long firmIntID, long portalIntID, long userIntID, System.Guid folderGUID, string portalArea);

        [System.ServiceModel.OperationContractAttribute(Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/ImportGaldalinClientIDMapping", ReplyAction="http://Galdalin.Net/Portal/IAdminService/IAdminService/ImportGaldalinClientIDMappingResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(SystemFaultContract), Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/ImportGaldalinClientIDMappingSystemFaultContractFault", Name="SystemFaultContract", Namespace="http://Galdalin.Net/Portal/SystemFault")]
        [System.ServiceModel.FaultContractAttribute(typeof(ValidationFault), Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/ImportGaldalinClientIDMappingValidationFaultFault", Name="ValidationFault", Namespace="http://www.microsoft.com/practices/EnterpriseLibrary/2007/01/wcf/validation")]
        GaldalinClientIDMappingList ImportGaldalinClientIDMapping(byte[] excelFile);

        [System.ServiceModel.OperationContractAttribute(Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/ProcessGaldalinClientIDMappings", ReplyAction="http://Galdalin.Net/Portal/IAdminService/IAdminService/ProcessGaldalinClientIDMappingsResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(SystemFaultContract), Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/ProcessGaldalinClientIDMappingsSystemFaultContractFault", Name="SystemFaultContract", Namespace="http://Galdalin.Net/Portal/SystemFault")]
        [System.ServiceModel.FaultContractAttribute(typeof(ValidationFault), Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/ProcessGaldalinClientIDMappingsValidationFaultFault", Name="ValidationFault", Namespace="http://www.microsoft.com/practices/EnterpriseLibrary/2007/01/wcf/validation")]
        ImportGaldalinClientIDResult ProcessGaldalinClientIDMappings(GaldalinClientIDMappingList mappings);

        [System.ServiceModel.OperationContractAttribute(Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/CreateReminder", ReplyAction="http://Galdalin.Net/Portal/IAdminService/IAdminService/CreateReminderResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(SystemFaultContract), Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/CreateReminderSystemFaultContractFault", Name="SystemFaultContract", Namespace="http://Galdalin.Net/Portal/SystemFault")]
        [System.ServiceModel.FaultContractAttribute(typeof(ValidationFault), Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/CreateReminderValidationFaultFault", Name="ValidationFault", Namespace="http://www.microsoft.com/practices/EnterpriseLibrary/2007/01/wcf/validation")]
        void CreateReminder(Reminder reminder);

        [System.ServiceModel.OperationContractAttribute(Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/GetReminderByUserIntID", ReplyAction="http://Galdalin.Net/Portal/IAdminService/IAdminService/GetReminderByUserIntIDResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(SystemFaultContract), Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/GetReminderByUserIntIDSystemFaultContractFault", Name="SystemFaultContract", Namespace="http://Galdalin.Net/Portal/SystemFault")]
        [System.ServiceModel.FaultContractAttribute(typeof(ValidationFault), Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/GetReminderByUserIntIDValidationFaultFault", Name="ValidationFault", Namespace="http://www.microsoft.com/practices/EnterpriseLibrary/2007/01/wcf/validation")]
        ReminderList GetReminderByUserIntID(long userIntId);

        [System.ServiceModel.OperationContractAttribute(Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/DeleteReminder", ReplyAction="http://Galdalin.Net/Portal/IAdminService/IAdminService/DeleteReminderResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(SystemFaultContract), Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/DeleteReminderSystemFaultContractFault", Name="SystemFaultContract", Namespace="http://Galdalin.Net/Portal/SystemFault")]
        [System.ServiceModel.FaultContractAttribute(typeof(ValidationFault), Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/DeleteReminderValidationFaultFault", Name="ValidationFault", Namespace="http://www.microsoft.com/practices/EnterpriseLibrary/2007/01/wcf/validation")]
        void DeleteReminder(long reminderIntID);

        [System.ServiceModel.OperationContractAttribute(Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/UpdateReminder", ReplyAction="http://Galdalin.Net/Portal/IAdminService/IAdminService/UpdateReminderResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(SystemFaultContract), Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/UpdateReminderSystemFaultContractFault", Name="SystemFaultContract", Namespace="http://Galdalin.Net/Portal/SystemFault")]
        [System.ServiceModel.FaultContractAttribute(typeof(ValidationFault), Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/UpdateReminderValidationFaultFault", Name="ValidationFault", Namespace="http://www.microsoft.com/practices/EnterpriseLibrary/2007/01/wcf/validation")]
        void UpdateReminder(Reminder reminder);

        [System.ServiceModel.OperationContractAttribute(Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/CreateTask", ReplyAction="http://Galdalin.Net/Portal/IAdminService/IAdminService/CreateTaskResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(SystemFaultContract), Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/CreateTaskSystemFaultContractFault", Name="SystemFaultContract", Namespace="http://Galdalin.Net/Portal/SystemFault")]
        [System.ServiceModel.FaultContractAttribute(typeof(ValidationFault), Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/CreateTaskValidationFaultFault", Name="ValidationFault", Namespace="http://www.microsoft.com/practices/EnterpriseLibrary/2007/01/wcf/validation")]
        void CreateTask(TaskList taskListData);

        [System.ServiceModel.OperationContractAttribute(Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/UpdateTask", ReplyAction="http://Galdalin.Net/Portal/IAdminService/IAdminService/UpdateTaskResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(SystemFaultContract), Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/UpdateTaskSystemFaultContractFault", Name="SystemFaultContract", Namespace="http://Galdalin.Net/Portal/SystemFault")]
        [System.ServiceModel.FaultContractAttribute(typeof(ValidationFault), Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/UpdateTaskValidationFaultFault", Name="ValidationFault", Namespace="http://www.microsoft.com/practices/EnterpriseLibrary/2007/01/wcf/validation")]
        void UpdateTask(TaskList taskListData);

        [System.ServiceModel.OperationContractAttribute(Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/DeleteTask", ReplyAction="http://Galdalin.Net/Portal/IAdminService/IAdminService/DeleteTaskResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(SystemFaultContract), Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/DeleteTaskSystemFaultContractFault", Name="SystemFaultContract", Namespace="http://Galdalin.Net/Portal/SystemFault")]
        [System.ServiceModel.FaultContractAttribute(typeof(ValidationFault), Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/DeleteTaskValidationFaultFault", Name="ValidationFault", Namespace="http://www.microsoft.com/practices/EnterpriseLibrary/2007/01/wcf/validation")]
        void DeleteTask(TaskList taskList);

        [System.ServiceModel.OperationContractAttribute(Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/GetTaskByTaskIntID", ReplyAction="http://Galdalin.Net/Portal/IAdminService/IAdminService/GetTaskByTaskIntIDResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(SystemFaultContract), Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/GetTaskByTaskIntIDSystemFaultContractFault", Name="SystemFaultContract", Namespace="http://Galdalin.Net/Portal/SystemFault")]
        [System.ServiceModel.FaultContractAttribute(typeof(ValidationFault), Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/GetTaskByTaskIntIDValidationFaultFault", Name="ValidationFault", Namespace="http://www.microsoft.com/practices/EnterpriseLibrary/2007/01/wcf/validation")]
        Task GetTaskByTaskIntID(long taskIntID);

        [System.ServiceModel.OperationContractAttribute(Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/GetTaskCreatedBy", ReplyAction="http://Galdalin.Net/Portal/IAdminService/IAdminService/GetTaskCreatedByResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(SystemFaultContract), Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/GetTaskCreatedBySystemFaultContractFault", Name="SystemFaultContract", Namespace="http://Galdalin.Net/Portal/SystemFault")]
        [System.ServiceModel.FaultContractAttribute(typeof(ValidationFault), Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/GetTaskCreatedByValidationFaultFault", Name="ValidationFault", Namespace="http://www.microsoft.com/practices/EnterpriseLibrary/2007/01/wcf/validation")]
        TaskList GetTaskCreatedBy(long userIntID);

        [System.ServiceModel.OperationContractAttribute(Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/GetTaskAssignedTo", ReplyAction="http://Galdalin.Net/Portal/IAdminService/IAdminService/GetTaskAssignedToResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(SystemFaultContract), Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/GetTaskAssignedToSystemFaultContractFault", Name="SystemFaultContract", Namespace="http://Galdalin.Net/Portal/SystemFault")]
        [System.ServiceModel.FaultContractAttribute(typeof(ValidationFault), Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/GetTaskAssignedToValidationFaultFault", Name="ValidationFault", Namespace="http://www.microsoft.com/practices/EnterpriseLibrary/2007/01/wcf/validation")]
        TaskList GetTaskAssignedTo(long userIntID);

        [System.ServiceModel.OperationContractAttribute(Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/UpdateTaskAssigned", ReplyAction="http://Galdalin.Net/Portal/IAdminService/IAdminService/UpdateTaskAssignedResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(SystemFaultContract), Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/UpdateTaskAssignedSystemFaultContractFault", Name="SystemFaultContract", Namespace="http://Galdalin.Net/Portal/SystemFault")]
        [System.ServiceModel.FaultContractAttribute(typeof(ValidationFault), Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/UpdateTaskAssignedValidationFaultFault", Name="ValidationFault", Namespace="http://www.microsoft.com/practices/EnterpriseLibrary/2007/01/wcf/validation")]
        void UpdateTaskAssigned(TaskList taskListData);

        [System.ServiceModel.OperationContractAttribute(Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/CreateUserHomePagePanel", ReplyAction="http://Galdalin.Net/Portal/IAdminService/IAdminService/CreateUserHomePagePanelResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(SystemFaultContract), Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/CreateUserHomePagePanelSystemFaultContractFault", Name="SystemFaultContract", Namespace="http://Galdalin.Net/Portal/SystemFault")]
        [System.ServiceModel.FaultContractAttribute(typeof(ValidationFault), Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/CreateUserHomePagePanelValidationFaultFault", Name="ValidationFault", Namespace="http://www.microsoft.com/practices/EnterpriseLibrary/2007/01/wcf/validation")]
        void CreateUserHomePagePanel(UserHomePagePanel userHomePagePanel);

        [System.ServiceModel.OperationContractAttribute(Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/UpdateUserHomePagePanel", ReplyAction="http://Galdalin.Net/Portal/IAdminService/IAdminService/UpdateUserHomePagePanelResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(SystemFaultContract), Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/UpdateUserHomePagePanelSystemFaultContractFault", Name="SystemFaultContract", Namespace="http://Galdalin.Net/Portal/SystemFault")]
        [System.ServiceModel.FaultContractAttribute(typeof(ValidationFault), Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/UpdateUserHomePagePanelValidationFaultFault", Name="ValidationFault", Namespace="http://www.microsoft.com/practices/EnterpriseLibrary/2007/01/wcf/validation")]
        void UpdateUserHomePagePanel(UserHomePagePanel userHomePagePanel);

        [System.ServiceModel.OperationContractAttribute(Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/DeleteUserHomePagePanel", ReplyAction="http://Galdalin.Net/Portal/IAdminService/IAdminService/DeleteUserHomePagePanelResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(SystemFaultContract), Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/DeleteUserHomePagePanelSystemFaultContractFault", Name="SystemFaultContract", Namespace="http://Galdalin.Net/Portal/SystemFault")]
        [System.ServiceModel.FaultContractAttribute(typeof(ValidationFault), Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/DeleteUserHomePagePanelValidationFaultFault", Name="ValidationFault", Namespace="http://www.microsoft.com/practices/EnterpriseLibrary/2007/01/wcf/validation")]
        void DeleteUserHomePagePanel(long userHomePagePanelIntID);

        [System.ServiceModel.OperationContractAttribute(Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/GetUserHomePagePanel", ReplyAction="http://Galdalin.Net/Portal/IAdminService/IAdminService/GetUserHomePagePanelResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(SystemFaultContract), Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/GetUserHomePagePanelSystemFaultContractFault", Name="SystemFaultContract", Namespace="http://Galdalin.Net/Portal/SystemFault")]
        [System.ServiceModel.FaultContractAttribute(typeof(ValidationFault), Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/GetUserHomePagePanelValidationFaultFault", Name="ValidationFault", Namespace="http://www.microsoft.com/practices/EnterpriseLibrary/2007/01/wcf/validation")]
        UserHomePagePanel GetUserHomePagePanel();

        [System.ServiceModel.OperationContractAttribute(Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/UpdatePortalListSortOrderByUserIntID", ReplyAction="http://Galdalin.Net/Portal/IAdminService/IAdminService/UpdatePortalListSortOrderByUserIntIDResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(SystemFaultContract), Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/UpdatePortalListSortOrderByUserIntIDSystemFaultContractFault", Name="SystemFaultContract", Namespace="http://Galdalin.Net/Portal/SystemFault")]
        [System.ServiceModel.FaultContractAttribute(typeof(ValidationFault), Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/UpdatePortalListSortOrderByUserIntIDValidationFaultFault", Name="ValidationFault", Namespace="http://www.microsoft.com/practices/EnterpriseLibrary/2007/01/wcf/validation")]
        void UpdatePortalListSortOrderByUserIntID(long userIntID, string portalSortOrder);

        [System.ServiceModel.OperationContractAttribute(Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/UpdateUserFirstLoginAfterReleaseByUserIntID", ReplyAction="http://Galdalin.Net/Portal/IAdminService/IAdminService/UpdateUserFirstLoginAfterReleaseByUserIntIDResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(SystemFaultContract), Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/UpdateUserFirstLoginAfterReleaseByUserIntIDSystemFaultContractFault", Name="SystemFaultContract", Namespace="http://Galdalin.Net/Portal/SystemFault")]
        [System.ServiceModel.FaultContractAttribute(typeof(ValidationFault), Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/UpdateUserFirstLoginAfterReleaseByUserIntIDValidationFaultFault", Name="ValidationFault", Namespace="http://www.microsoft.com/practices/EnterpriseLibrary/2007/01/wcf/validation")]
        void UpdateUserFirstLoginAfterReleaseByUserIntID(long userIntID, string firstLoginAfterRelease);

        [System.ServiceModel.OperationContractAttribute(Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/GetLoggedInUsers", ReplyAction="http://Galdalin.Net/Portal/IAdminService/IAdminService/GetLoggedInUsersResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(SystemFaultContract), Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/GetLoggedInUsersSystemFaultContractFault", Name="SystemFaultContract", Namespace="http://Galdalin.Net/Portal/SystemFault")]
        [System.ServiceModel.FaultContractAttribute(typeof(ValidationFault), Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/GetLoggedInUsersValidationFaultFault", Name="ValidationFault", Namespace="http://www.microsoft.com/practices/EnterpriseLibrary/2007/01/wcf/validation")]
        UserList GetLoggedInUsers();

        [System.ServiceModel.OperationContractAttribute(Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/GetDuplicateEmails", ReplyAction="http://Galdalin.Net/Portal/IAdminService/IAdminService/GetDuplicateEmailsResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(SystemFaultContract), Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/GetDuplicateEmailsSystemFaultContractFault", Name="SystemFaultContract", Namespace="http://Galdalin.Net/Portal/SystemFault")]
        [System.ServiceModel.FaultContractAttribute(typeof(ValidationFault), Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/GetDuplicateEmailsValidationFaultFault", Name="ValidationFault", Namespace="http://www.microsoft.com/practices/EnterpriseLibrary/2007/01/wcf/validation")]
        stringList GetDuplicateEmails(long firmIntID, System.Xml.Linq.XElement emailstoCheck);

        [System.ServiceModel.OperationContractAttribute(Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/CreatePortalIntegration", ReplyAction="http://Galdalin.Net/Portal/IAdminService/IAdminService/CreatePortalIntegrationResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(SystemFaultContract), Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/CreatePortalIntegrationSystemFaultContractFault", Name="SystemFaultContract", Namespace="http://Galdalin.Net/Portal/SystemFault")]
        [System.ServiceModel.FaultContractAttribute(typeof(ValidationFault), Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/CreatePortalIntegrationValidationFaultFault", Name="ValidationFault", Namespace="http://www.microsoft.com/practices/EnterpriseLibrary/2007/01/wcf/validation")]
        void CreatePortalIntegration(PortalIntegration portalIntegration);

        [System.ServiceModel.OperationContractAttribute(Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/UpdatePortalIntegration", ReplyAction="http://Galdalin.Net/Portal/IAdminService/IAdminService/UpdatePortalIntegrationResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(SystemFaultContract), Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/UpdatePortalIntegrationSystemFaultContractFault", Name="SystemFaultContract", Namespace="http://Galdalin.Net/Portal/SystemFault")]
        [System.ServiceModel.FaultContractAttribute(typeof(ValidationFault), Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/UpdatePortalIntegrationValidationFaultFault", Name="ValidationFault", Namespace="http://www.microsoft.com/practices/EnterpriseLibrary/2007/01/wcf/validation")]
        void UpdatePortalIntegration(PortalIntegration portalintegrationData);

        [System.ServiceModel.OperationContractAttribute(Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/DeletePortalIntegration", ReplyAction="http://Galdalin.Net/Portal/IAdminService/IAdminService/DeletePortalIntegrationResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(SystemFaultContract), Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/DeletePortalIntegrationSystemFaultContractFault", Name="SystemFaultContract", Namespace="http://Galdalin.Net/Portal/SystemFault")]
        [System.ServiceModel.FaultContractAttribute(typeof(ValidationFault), Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/DeletePortalIntegrationValidationFaultFault", Name="ValidationFault", Namespace="http://www.microsoft.com/practices/EnterpriseLibrary/2007/01/wcf/validation")]
        void DeletePortalIntegration(System.Guid FirmGuid);

        [System.ServiceModel.OperationContractAttribute(Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/GetPortalIntegrationByFirmIntID", ReplyAction="http://Galdalin.Net/Portal/IAdminService/IAdminService/GetPortalIntegrationByFirmIntIDResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(SystemFaultContract), Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/GetPortalIntegrationByFirmIntIDSystemFaultContractFault", Name="SystemFaultContract", Namespace="http://Galdalin.Net/Portal/SystemFault")]
        [System.ServiceModel.FaultContractAttribute(typeof(ValidationFault), Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/GetPortalIntegrationByFirmIntIDValidationFaultFault", Name="ValidationFault", Namespace="http://www.microsoft.com/practices/EnterpriseLibrary/2007/01/wcf/validation")]
        PortalIntegration GetPortalIntegrationByFirmIntID(long firmIntID);

        [System.ServiceModel.OperationContractAttribute(Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/GetPortalIntegrationByFirmGuid", ReplyAction="http://Galdalin.Net/Portal/IAdminService/IAdminService/GetPortalIntegrationByFirmGuidResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(SystemFaultContract), Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/GetPortalIntegrationByFirmGuidSystemFaultContractFault", Name="SystemFaultContract", Namespace="http://Galdalin.Net/Portal/SystemFault")]
        [System.ServiceModel.FaultContractAttribute(typeof(ValidationFault), Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/GetPortalIntegrationByFirmGuidValidationFaultFault", Name="ValidationFault", Namespace="http://www.microsoft.com/practices/EnterpriseLibrary/2007/01/wcf/validation")]
        PortalIntegration GetPortalIntegrationByFirmGuid(System.Guid firmGuid);

        [System.ServiceModel.OperationContractAttribute(Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/UpdatePortalIntegrationFirmDetails", ReplyAction="http://Galdalin.Net/Portal/IAdminService/IAdminService/UpdatePortalIntegrationFirmDetailsResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(SystemFaultContract), Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/UpdatePortalIntegrationFirmDetailsSystemFaultContractFault", Name="SystemFaultContract", Namespace="http://Galdalin.Net/Portal/SystemFault")]
        [System.ServiceModel.FaultContractAttribute(typeof(ValidationFault), Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/UpdatePortalIntegrationFirmDetailsValidationFaultFault", Name="ValidationFault", Namespace="http://www.microsoft.com/practices/EnterpriseLibrary/2007/01/wcf/validation")]
        void UpdatePortalIntegrationFirmDetails(long oldFirmIntID, long newFirmIntID, System.Guid firmGuid);

        [System.ServiceModel.OperationContractAttribute(Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/GetLookupPasswordQuestions", ReplyAction="http://Galdalin.Net/Portal/IAdminService/IAdminService/GetLookupPasswordQuestionsResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(SystemFaultContract), Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/GetLookupPasswordQuestionsSystemFaultContractFault", Name="SystemFaultContract", Namespace="http://Galdalin.Net/Portal/SystemFault")]
        [System.ServiceModel.FaultContractAttribute(typeof(ValidationFault), Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/GetLookupPasswordQuestionsValidationFaultFault", Name="ValidationFault", Namespace="http://www.microsoft.com/practices/EnterpriseLibrary/2007/01/wcf/validation")]
        LuPasswordQuestionList GetLookupPasswordQuestions();

        [System.ServiceModel.OperationContractAttribute(Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/GetUserPasswordQuestionByUserIntID", ReplyAction="http://Galdalin.Net/Portal/IAdminService/IAdminService/GetUserPasswordQuestionByUserIntIDResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(SystemFaultContract), Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/GetUserPasswordQuestionByUserIntIDSystemFaultContractFault", Name="SystemFaultContract", Namespace="http://Galdalin.Net/Portal/SystemFault")]
        [System.ServiceModel.FaultContractAttribute(typeof(ValidationFault), Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/GetUserPasswordQuestionByUserIntIDValidationFaultFault", Name="ValidationFault", Namespace="http://www.microsoft.com/practices/EnterpriseLibrary/2007/01/wcf/validation")]
        UserPasswordQuestionList GetUserPasswordQuestionByUserIntID(long userIntID);

        [System.ServiceModel.OperationContractAttribute(Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/UpdateUserPasswordQuestions", ReplyAction="http://Galdalin.Net/Portal/IAdminService/IAdminService/UpdateUserPasswordQuestionsResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(SystemFaultContract), Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/UpdateUserPasswordQuestionsSystemFaultContractFault", Name="SystemFaultContract", Namespace="http://Galdalin.Net/Portal/SystemFault")]
        [System.ServiceModel.FaultContractAttribute(typeof(ValidationFault), Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/UpdateUserPasswordQuestionsValidationFaultFault", Name="ValidationFault", Namespace="http://www.microsoft.com/practices/EnterpriseLibrary/2007/01/wcf/validation")]
        void UpdateUserPasswordQuestions(UserPasswordQuestionList userPasswordQuestionList);

        [System.ServiceModel.OperationContractAttribute(Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/SynchronizeTemplateIDs", ReplyAction="http://Galdalin.Net/Portal/IAdminService/IAdminService/SynchronizeTemplateIDsResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(SystemFaultContract), Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/SynchronizeTemplateIDsSystemFaultContractFault", Name="SystemFaultContract", Namespace="http://Galdalin.Net/Portal/SystemFault")]
        [System.ServiceModel.FaultContractAttribute(typeof(ValidationFault), Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/SynchronizeTemplateIDsValidationFaultFault", Name="ValidationFault", Namespace="http://www.microsoft.com/practices/EnterpriseLibrary/2007/01/wcf/validation")]
        void SynchronizeTemplateIDs(long firmIntID, long collabFolderIntID, long documentCollabFolderIntId, System.Xml.Linq.XElement documentFolderTemplateDetail);

        [System.ServiceModel.OperationContractAttribute(Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/FinishSynchronizeCollabTemplates", ReplyAction="http://Galdalin.Net/Portal/IAdminService/IAdminService/FinishSynchronizeCollabTemplatesResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(SystemFaultContract), Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/FinishSynchronizeCollabTemplatesSystemFaultContractFault", Name="SystemFaultContract", Namespace="http://Galdalin.Net/Portal/SystemFault")]
        [System.ServiceModel.FaultContractAttribute(typeof(ValidationFault), Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/FinishSynchronizeCollabTemplatesValidationFaultFault", Name="ValidationFault", Namespace="http://www.microsoft.com/practices/EnterpriseLibrary/2007/01/wcf/validation")]
        void FinishSynchronizeCollabTemplates(long firmIntId);

        [System.ServiceModel.OperationContractAttribute(Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/GetAnnouncementsByFirmIntID", ReplyAction="http://Galdalin.Net/Portal/IAdminService/IAdminService/GetAnnouncementsByFirmIntIDResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(SystemFaultContract), Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/GetAnnouncementsByFirmIntIDSystemFaultContractFault", Name="SystemFaultContract", Namespace="http://Galdalin.Net/Portal/SystemFault")]
        [System.ServiceModel.FaultContractAttribute(typeof(ValidationFault), Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/GetAnnouncementsByFirmIntIDValidationFaultFault", Name="ValidationFault", Namespace="http://www.microsoft.com/practices/EnterpriseLibrary/2007/01/wcf/validation")]
        AnnouncementsList GetAnnouncementsByFirmIntID(long firmIntID);

        [System.ServiceModel.OperationContractAttribute(Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/DeleteAnnouncementsByFirmIntId", ReplyAction="http://Galdalin.Net/Portal/IAdminService/IAdminService/DeleteAnnouncementsByFirmIntIdResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(SystemFaultContract), Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/DeleteAnnouncementsByFirmIntIdSystemFaultContractFault", Name="SystemFaultContract", Namespace="http://Galdalin.Net/Portal/SystemFault")]
        [System.ServiceModel.FaultContractAttribute(typeof(ValidationFault), Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/DeleteAnnouncementsByFirmIntIdValidationFaultFault", Name="ValidationFault", Namespace="http://www.microsoft.com/practices/EnterpriseLibrary/2007/01/wcf/validation")]
        void DeleteAnnouncementsByFirmIntId(long firmIntID);

        [System.ServiceModel.OperationContractAttribute(Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/PortalIntegrationUpdateUserGuids", ReplyAction="http://Galdalin.Net/Portal/IAdminService/IAdminService/PortalIntegrationUpdateUserGuidsResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(SystemFaultContract), Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/PortalIntegrationUpdateUserGuidsSystemFaultContractFault", Name="SystemFaultContract", Namespace="http://Galdalin.Net/Portal/SystemFault")]
        [System.ServiceModel.FaultContractAttribute(typeof(ValidationFault), Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/PortalIntegrationUpdateUserGuidsValidationFaultFault", Name="ValidationFault", Namespace="http://www.microsoft.com/practices/EnterpriseLibrary/2007/01/wcf/validation")]
        void PortalIntegrationUpdateUserGuids(string UserIDGuidXML);

        [System.ServiceModel.OperationContractAttribute(Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/PortalIntegrationResetFileStatus", ReplyAction="http://Galdalin.Net/Portal/IAdminService/IAdminService/PortalIntegrationResetFileStatusResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(SystemFaultContract), Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/PortalIntegrationResetFileStatusSystemFaultContractFault", Name="SystemFaultContract", Namespace="http://Galdalin.Net/Portal/SystemFault")]
        [System.ServiceModel.FaultContractAttribute(typeof(ValidationFault), Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/PortalIntegrationResetFileStatusValidationFaultFault", Name="ValidationFault", Namespace="http://www.microsoft.com/practices/EnterpriseLibrary/2007/01/wcf/validation")]
        void PortalIntegrationResetFileStatus(long firmIntID, string userId);

        [System.ServiceModel.OperationContractAttribute(Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/ChangeStoragePaths", ReplyAction="http://Galdalin.Net/Portal/IAdminService/IAdminService/ChangeStoragePathsResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(SystemFaultContract), Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/ChangeStoragePathsSystemFaultContractFault", Name="SystemFaultContract", Namespace="http://Galdalin.Net/Portal/SystemFault")]
        [System.ServiceModel.FaultContractAttribute(typeof(ValidationFault), Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/ChangeStoragePathsValidationFaultFault", Name="ValidationFault", Namespace="http://www.microsoft.com/practices/EnterpriseLibrary/2007/01/wcf/validation")]
        void ChangeStoragePaths(long firmIntID, long oldFirmIntID);

        [System.ServiceModel.OperationContractAttribute(Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/GetPortalsWithRelatedUser", ReplyAction="http://Galdalin.Net/Portal/IAdminService/IAdminService/GetPortalsWithRelatedUserResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(SystemFaultContract), Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/GetPortalsWithRelatedUserSystemFaultContractFault", Name="SystemFaultContract", Namespace="http://Galdalin.Net/Portal/SystemFault")]
        [System.ServiceModel.FaultContractAttribute(typeof(ValidationFault), Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/GetPortalsWithRelatedUserValidationFaultFault", Name="ValidationFault", Namespace="http://www.microsoft.com/practices/EnterpriseLibrary/2007/01/wcf/validation")]
        PortalExtendedDetailList GetPortalsWithRelatedUser(long firmIntID);

        [System.ServiceModel.OperationContractAttribute(Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/UpdatePortalApprovers", ReplyAction="http://Galdalin.Net/Portal/IAdminService/IAdminService/UpdatePortalApproversResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(SystemFaultContract), Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/UpdatePortalApproversSystemFaultContractFault", Name="SystemFaultContract", Namespace="http://Galdalin.Net/Portal/SystemFault")]
        [System.ServiceModel.FaultContractAttribute(typeof(ValidationFault), Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/UpdatePortalApproversValidationFaultFault", Name="ValidationFault", Namespace="http://www.microsoft.com/practices/EnterpriseLibrary/2007/01/wcf/validation")]
        void UpdatePortalApprovers(System.Xml.Linq.XElement approverlist);

        [System.ServiceModel.OperationContractAttribute(Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/RollbackPortalIntegration", ReplyAction="http://Galdalin.Net/Portal/IAdminService/IAdminService/RollbackPortalIntegrationResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(SystemFaultContract), Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/RollbackPortalIntegrationSystemFaultContractFault", Name="SystemFaultContract", Namespace="http://Galdalin.Net/Portal/SystemFault")]
        [System.ServiceModel.FaultContractAttribute(typeof(ValidationFault), Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/RollbackPortalIntegrationValidationFaultFault", Name="ValidationFault", Namespace="http://www.microsoft.com/practices/EnterpriseLibrary/2007/01/wcf/validation")]
        void RollbackPortalIntegration(System.Guid firmGuid);

        [System.ServiceModel.OperationContractAttribute(Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/GetUserProfileByEmailAddressAndFirmIntID", ReplyAction="http://Galdalin.Net/Portal/IAdminService/IAdminService/GetUserProfileByEmailAddressAndFirmIntIDResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(SystemFaultContract), Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/GetUserProfileByEmailAddressAndFirmIntIDSystemFaultContractFault", Name="SystemFaultContract", Namespace="http://Galdalin.Net/Portal/SystemFault")]
        [System.ServiceModel.FaultContractAttribute(typeof(ValidationFault), Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/GetUserProfileByEmailAddressAndFirmIntIDValidationFaultFault", Name="ValidationFault", Namespace="http://www.microsoft.com/practices/EnterpriseLibrary/2007/01/wcf/validation")]
        User GetUserProfileByEmailAddressAndFirmIntID(string emailAddress, long firmIntID, bool checkPermission);

        [System.ServiceModel.OperationContractAttribute(Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/GetUserListByEmailAddress", ReplyAction="http://Galdalin.Net/Portal/IAdminService/IAdminService/GetUserListByEmailAddressResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(SystemFaultContract), Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/GetUserListByEmailAddressSystemFaultContractFault", Name="SystemFaultContract", Namespace="http://Galdalin.Net/Portal/SystemFault")]
        [System.ServiceModel.FaultContractAttribute(typeof(ValidationFault), Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/GetUserListByEmailAddressValidationFaultFault", Name="ValidationFault", Namespace="http://www.microsoft.com/practices/EnterpriseLibrary/2007/01/wcf/validation")]
        UserList GetUserListByEmailAddress(string emailAddress, bool checkPermission);

        [System.ServiceModel.OperationContractAttribute(Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/GetUsers", ReplyAction="http://Galdalin.Net/Portal/IAdminService/IAdminService/GetUsersResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(SystemFaultContract), Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/GetUsersSystemFaultContractFault", Name="SystemFaultContract", Namespace="http://Galdalin.Net/Portal/SystemFault")]
        [System.ServiceModel.FaultContractAttribute(typeof(ValidationFault), Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/GetUsersValidationFaultFault", Name="ValidationFault", Namespace="http://www.microsoft.com/practices/EnterpriseLibrary/2007/01/wcf/validation")]
        UserList GetUsers();

        [System.ServiceModel.OperationContractAttribute(Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/CreateEula", ReplyAction="http://Galdalin.Net/Portal/IAdminService/IAdminService/CreateEulaResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(SystemFaultContract), Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/CreateEulaSystemFaultContractFault", Name="SystemFaultContract", Namespace="http://Galdalin.Net/Portal/SystemFault")]
        [System.ServiceModel.FaultContractAttribute(typeof(ValidationFault), Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/CreateEulaValidationFaultFault", Name="ValidationFault", Namespace="http://www.microsoft.com/practices/EnterpriseLibrary/2007/01/wcf/validation")]
        void CreateEula(EULA eula);

        [System.ServiceModel.OperationContractAttribute(Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/UpdateEula", ReplyAction="http://Galdalin.Net/Portal/IAdminService/IAdminService/UpdateEulaResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(SystemFaultContract), Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/UpdateEulaSystemFaultContractFault", Name="SystemFaultContract", Namespace="http://Galdalin.Net/Portal/SystemFault")]
        [System.ServiceModel.FaultContractAttribute(typeof(ValidationFault), Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/UpdateEulaValidationFaultFault", Name="ValidationFault", Namespace="http://www.microsoft.com/practices/EnterpriseLibrary/2007/01/wcf/validation")]
        void UpdateEula(EULA eula);

        [System.ServiceModel.OperationContractAttribute(Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/PublishEULA", ReplyAction="http://Galdalin.Net/Portal/IAdminService/IAdminService/PublishEULAResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(SystemFaultContract), Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/PublishEULASystemFaultContractFault", Name="SystemFaultContract", Namespace="http://Galdalin.Net/Portal/SystemFault")]
        [System.ServiceModel.FaultContractAttribute(typeof(ValidationFault), Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/PublishEULAValidationFaultFault", Name="ValidationFault", Namespace="http://www.microsoft.com/practices/EnterpriseLibrary/2007/01/wcf/validation")]
        void PublishEULA(long firmIntID);

        [System.ServiceModel.OperationContractAttribute(Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/DeleteEula", ReplyAction="http://Galdalin.Net/Portal/IAdminService/IAdminService/DeleteEulaResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(SystemFaultContract), Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/DeleteEulaSystemFaultContractFault", Name="SystemFaultContract", Namespace="http://Galdalin.Net/Portal/SystemFault")]
        [System.ServiceModel.FaultContractAttribute(typeof(ValidationFault), Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/DeleteEulaValidationFaultFault", Name="ValidationFault", Namespace="http://www.microsoft.com/practices/EnterpriseLibrary/2007/01/wcf/validation")]
        void DeleteEula(long eulaIntID);

        [System.ServiceModel.OperationContractAttribute(Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/GetEULAByFirmIntID", ReplyAction="http://Galdalin.Net/Portal/IAdminService/IAdminService/GetEULAByFirmIntIDResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(SystemFaultContract), Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/GetEULAByFirmIntIDSystemFaultContractFault", Name="SystemFaultContract", Namespace="http://Galdalin.Net/Portal/SystemFault")]
        [System.ServiceModel.FaultContractAttribute(typeof(ValidationFault), Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/GetEULAByFirmIntIDValidationFaultFault", Name="ValidationFault", Namespace="http://www.microsoft.com/practices/EnterpriseLibrary/2007/01/wcf/validation")]
        EULA GetEULAByFirmIntID(long firmIntID);

        [System.ServiceModel.OperationContractAttribute(Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/GetEULAByUseIntIDAndFirmIntID", ReplyAction="http://Galdalin.Net/Portal/IAdminService/IAdminService/GetEULAByUseIntIDAndFirmIntIDResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(SystemFaultContract), Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/GetEULAByUseIntIDAndFirmIntIDSystemFaultContractFault", Name="SystemFaultContract", Namespace="http://Galdalin.Net/Portal/SystemFault")]
        [System.ServiceModel.FaultContractAttribute(typeof(ValidationFault), Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/GetEULAByUseIntIDAndFirmIntIDValidationFaultFault", Name="ValidationFault", Namespace="http://www.microsoft.com/practices/EnterpriseLibrary/2007/01/wcf/validation")]
        EULAAcceptance GetEULAByUseIntIDAndFirmIntID(long userIntID, long firmIntID);

        [System.ServiceModel.OperationContractAttribute(Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/UpdateEulaAcceptance", ReplyAction="http://Galdalin.Net/Portal/IAdminService/IAdminService/UpdateEulaAcceptanceResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(SystemFaultContract), Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/UpdateEulaAcceptanceSystemFaultContractFault", Name="SystemFaultContract", Namespace="http://Galdalin.Net/Portal/SystemFault")]
        [System.ServiceModel.FaultContractAttribute(typeof(ValidationFault), Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/UpdateEulaAcceptanceValidationFaultFault", Name="ValidationFault", Namespace="http://www.microsoft.com/practices/EnterpriseLibrary/2007/01/wcf/validation")]
        void UpdateEulaAcceptance(long userIntID, long firmIntID, string eulaAcceptanceFlg);

        [System.ServiceModel.OperationContractAttribute(Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/AddBatchClientIntegration", ReplyAction="http://Galdalin.Net/Portal/IAdminService/IAdminService/AddBatchClientIntegrationResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(SystemFaultContract), Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/AddBatchClientIntegrationSystemFaultContractFault", Name="SystemFaultContract", Namespace="http://Galdalin.Net/Portal/SystemFault")]
        [System.ServiceModel.FaultContractAttribute(typeof(ValidationFault), Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/AddBatchClientIntegrationValidationFaultFault", Name="ValidationFault", Namespace="http://www.microsoft.com/practices/EnterpriseLibrary/2007/01/wcf/validation")]
        long AddBatchClientIntegration(BatchClientIntegration batchClientIntegration);

        [System.ServiceModel.OperationContractAttribute(Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/UpdateBatchClientIntegrationList", ReplyAction="http://Galdalin.Net/Portal/IAdminService/IAdminService/UpdateBatchClientIntegrationListResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(SystemFaultContract), Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/UpdateBatchClientIntegrationListSystemFaultContractFault", Name="SystemFaultContract", Namespace="http://Galdalin.Net/Portal/SystemFault")]
        [System.ServiceModel.FaultContractAttribute(typeof(ValidationFault), Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/UpdateBatchClientIntegrationListValidationFaultFault", Name="ValidationFault", Namespace="http://www.microsoft.com/practices/EnterpriseLibrary/2007/01/wcf/validation")]
        void UpdateBatchClientIntegrationList(BatchClientIntegrationList batchClientIntegrationList);

        [System.ServiceModel.OperationContractAttribute(Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/UpdateBatchClientIntegration", ReplyAction="http://Galdalin.Net/Portal/IAdminService/IAdminService/UpdateBatchClientIntegrationResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(SystemFaultContract), Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/UpdateBatchClientIntegrationSystemFaultContractFault", Name="SystemFaultContract", Namespace="http://Galdalin.Net/Portal/SystemFault")]
        [System.ServiceModel.FaultContractAttribute(typeof(ValidationFault), Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/UpdateBatchClientIntegrationValidationFaultFault", Name="ValidationFault", Namespace="http://www.microsoft.com/practices/EnterpriseLibrary/2007/01/wcf/validation")]
        void UpdateBatchClientIntegration(BatchClientIntegration batchClientIntegration);

        [System.ServiceModel.OperationContractAttribute(Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/DeleteBatchClientIntegration", ReplyAction="http://Galdalin.Net/Portal/IAdminService/IAdminService/DeleteBatchClientIntegrationResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(SystemFaultContract), Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/DeleteBatchClientIntegrationSystemFaultContractFault", Name="SystemFaultContract", Namespace="http://Galdalin.Net/Portal/SystemFault")]
        [System.ServiceModel.FaultContractAttribute(typeof(ValidationFault), Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/DeleteBatchClientIntegrationValidationFaultFault", Name="ValidationFault", Namespace="http://www.microsoft.com/practices/EnterpriseLibrary/2007/01/wcf/validation")]
        void DeleteBatchClientIntegration(long batchClientIntegrationIntID);

        [System.ServiceModel.OperationContractAttribute(Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/GetBatchClientIntegrationByBatchClientIntegrationIntID", ReplyAction="http://Galdalin.Net/Portal/IAdminService/IAdminService/GetBatchClientIntegrationByBatchClientIntegrationIntIDResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(SystemFaultContract), Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/GetBatchClientIntegrationByBatchClientIntegrationIntIDSystemFaultContractFault", Name="SystemFaultContract", Namespace="http://Galdalin.Net/Portal/SystemFault")]
        [System.ServiceModel.FaultContractAttribute(typeof(ValidationFault), Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/GetBatchClientIntegrationByBatchClientIntegrationIntIDValidationFaultFault", Name="ValidationFault", Namespace="http://www.microsoft.com/practices/EnterpriseLibrary/2007/01/wcf/validation")]
        BatchClientIntegrationList GetBatchClientIntegrationByBatchClientIntegrationIntID(long batchClientIntegrationIntID, long firmIntID);

        [System.ServiceModel.OperationContractAttribute(Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/GetBatchClientIntegrationByFirmIntIDAndPortalIntID", ReplyAction="http://Galdalin.Net/Portal/IAdminService/IAdminService/GetBatchClientIntegrationByFirmIntIDAndPortalIntIDResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(SystemFaultContract), Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/GetBatchClientIntegrationByFirmIntIDAndPortalIntIDSystemFaultContractFault", Name="SystemFaultContract", Namespace="http://Galdalin.Net/Portal/SystemFault")]
        [System.ServiceModel.FaultContractAttribute(typeof(ValidationFault), Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/GetBatchClientIntegrationByFirmIntIDAndPortalIntIDValidationFaultFault", Name="ValidationFault", Namespace="http://www.microsoft.com/practices/EnterpriseLibrary/2007/01/wcf/validation")]
        BatchClientIntegrationList GetBatchClientIntegrationByFirmIntIDAndPortalIntID(long firmIntID, long portalIntID);

        [System.ServiceModel.OperationContractAttribute(Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/SearchBatchClientIntegration", ReplyAction="http://Galdalin.Net/Portal/IAdminService/IAdminService/SearchBatchClientIntegrationResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(SystemFaultContract), Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/SearchBatchClientIntegrationSystemFaultContractFault", Name="SystemFaultContract", Namespace="http://Galdalin.Net/Portal/SystemFault")]
        [System.ServiceModel.FaultContractAttribute(typeof(ValidationFault), Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/SearchBatchClientIntegrationValidationFaultFault", Name="ValidationFault", Namespace="http://www.microsoft.com/practices/EnterpriseLibrary/2007/01/wcf/validation")]
        BatchClientIntegrationList SearchBatchClientIntegration(BatchClientIntegrationList batchClientIntegrationInput);

        [System.ServiceModel.OperationContractAttribute(Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/SearchBatchClientIntegrationWithFirmIntID", ReplyAction="http://Galdalin.Net/Portal/IAdminService/IAdminService/SearchBatchClientIntegrationWithFirmIntIDResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(SystemFaultContract), Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/SearchBatchClientIntegrationWithFirmIntIDSystemFaultContractFault", Name="SystemFaultContract", Namespace="http://Galdalin.Net/Portal/SystemFault")]
        [System.ServiceModel.FaultContractAttribute(typeof(ValidationFault), Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/SearchBatchClientIntegrationWithFirmIntIDValidationFaultFault", Name="ValidationFault", Namespace="http://www.microsoft.com/practices/EnterpriseLibrary/2007/01/wcf/validation")]
        BatchClientIntegrationList SearchBatchClientIntegrationWithFirmIntID(long firmintId, long batchClientApplicationIntID, System.ComponentModel.BindingList<long> portals);

        [System.ServiceModel.OperationContractAttribute(Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/GetBatchClientIntegrationByFirmIntIDAndApplID", ReplyAction="http://Galdalin.Net/Portal/IAdminService/IAdminService/GetBatchClientIntegrationByFirmIntIDAndApplIDResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(SystemFaultContract), Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/GetBatchClientIntegrationByFirmIntIDAndApplIDSystemFaultContractFault", Name="SystemFaultContract", Namespace="http://Galdalin.Net/Portal/SystemFault")]
        [System.ServiceModel.FaultContractAttribute(typeof(ValidationFault), Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/GetBatchClientIntegrationByFirmIntIDAndApplIDValidationFaultFault", Name="ValidationFault", Namespace="http://www.microsoft.com/practices/EnterpriseLibrary/2007/01/wcf/validation")]
        BatchClientIntegrationList GetBatchClientIntegrationByFirmIntIDAndApplID(long firmIntID, long applicationIntID);

        [System.ServiceModel.OperationContractAttribute(Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/GetBatchClientIntegrationByFirmIntIDPortalIntIDAndAppID", ReplyAction="http://Galdalin.Net/Portal/IAdminService/IAdminService/GetBatchClientIntegrationByFirmIntIDPortalIntIDAndAppIDResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(SystemFaultContract), Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/GetBatchClientIntegrationByFirmIntIDPortalIntIDAndAppIDSystemFaultContractFault", Name="SystemFaultContract", Namespace="http://Galdalin.Net/Portal/SystemFault")]
        [System.ServiceModel.FaultContractAttribute(typeof(ValidationFault), Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/GetBatchClientIntegrationByFirmIntIDPortalIntIDAndAppIDValidationFaultFault", Name="ValidationFault", Namespace="http://www.microsoft.com/practices/EnterpriseLibrary/2007/01/wcf/validation")]
        BatchClientIntegration GetBatchClientIntegrationByFirmIntIDPortalIntIDAndAppID(long firmIntID, long portalIntID, long appID);

        [System.ServiceModel.OperationContractAttribute(Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/GetBatchClientIntegrationByFirmIntID", ReplyAction="http://Galdalin.Net/Portal/IAdminService/IAdminService/GetBatchClientIntegrationByFirmIntIDResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(SystemFaultContract), Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/GetBatchClientIntegrationByFirmIntIDSystemFaultContractFault", Name="SystemFaultContract", Namespace="http://Galdalin.Net/Portal/SystemFault")]
        [System.ServiceModel.FaultContractAttribute(typeof(ValidationFault), Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/GetBatchClientIntegrationByFirmIntIDValidationFaultFault", Name="ValidationFault", Namespace="http://www.microsoft.com/practices/EnterpriseLibrary/2007/01/wcf/validation")]
        BatchClientIntegrationList GetBatchClientIntegrationByFirmIntID(long firmIntID);

        [System.ServiceModel.OperationContractAttribute(Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/ImportBatchClientFromExcel", ReplyAction="http://Galdalin.Net/Portal/IAdminService/IAdminService/ImportBatchClientFromExcelResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(SystemFaultContract), Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/ImportBatchClientFromExcelSystemFaultContractFault", Name="SystemFaultContract", Namespace="http://Galdalin.Net/Portal/SystemFault")]
        [System.ServiceModel.FaultContractAttribute(typeof(ValidationFault), Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/ImportBatchClientFromExcelValidationFaultFault", Name="ValidationFault", Namespace="http://www.microsoft.com/practices/EnterpriseLibrary/2007/01/wcf/validation")]
        ImportClientResult ImportBatchClientFromExcel(byte[] excelFile, System.ComponentModel.BindingList<System.ComponentModel.BindingList<string>> DataLst, long firmIntID, long applicationIntID);

        [System.ServiceModel.OperationContractAttribute(Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/UpdateBatchClientIntegrationForIntegrated", ReplyAction="http://Galdalin.Net/Portal/IAdminService/IAdminService/UpdateBatchClientIntegrationForIntegratedResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(SystemFaultContract), Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/UpdateBatchClientIntegrationForIntegratedSystemFaultContractFault", Name="SystemFaultContract", Namespace="http://Galdalin.Net/Portal/SystemFault")]
        [System.ServiceModel.FaultContractAttribute(typeof(ValidationFault), Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/UpdateBatchClientIntegrationForIntegratedValidationFaultFault", Name="ValidationFault", Namespace="http://www.microsoft.com/practices/EnterpriseLibrary/2007/01/wcf/validation")]
        void UpdateBatchClientIntegrationForIntegrated(BatchClientIntegration batchClientIntegrationList);

        [System.ServiceModel.OperationContractAttribute(Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/DeleteBatchClientIntegrationForIntegrated", ReplyAction="http://Galdalin.Net/Portal/IAdminService/IAdminService/DeleteBatchClientIntegrationForIntegratedResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(SystemFaultContract), Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/DeleteBatchClientIntegrationForIntegratedSystemFaultContractFault", Name="SystemFaultContract", Namespace="http://Galdalin.Net/Portal/SystemFault")]
        [System.ServiceModel.FaultContractAttribute(typeof(ValidationFault), Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/DeleteBatchClientIntegrationForIntegratedValidationFaultFault", Name="ValidationFault", Namespace="http://www.microsoft.com/practices/EnterpriseLibrary/2007/01/wcf/validation")]
        void DeleteBatchClientIntegrationForIntegrated(long firmIntID, long portalIntID, int applicationID);

        [System.ServiceModel.OperationContractAttribute(Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/CreateGlobalStorage", ReplyAction="http://Galdalin.Net/Portal/IAdminService/IAdminService/CreateGlobalStorageResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(SystemFaultContract), Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/CreateGlobalStorageSystemFaultContractFault", Name="SystemFaultContract", Namespace="http://Galdalin.Net/Portal/SystemFault")]
        [System.ServiceModel.FaultContractAttribute(typeof(ValidationFault), Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/CreateGlobalStorageValidationFaultFault", Name="ValidationFault", Namespace="http://www.microsoft.com/practices/EnterpriseLibrary/2007/01/wcf/validation")]
        long CreateGlobalStorage(GlobalStorage globalStorageData);

        [System.ServiceModel.OperationContractAttribute(Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/UpdateGlobalStorage", ReplyAction="http://Galdalin.Net/Portal/IAdminService/IAdminService/UpdateGlobalStorageResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(SystemFaultContract), Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/UpdateGlobalStorageSystemFaultContractFault", Name="SystemFaultContract", Namespace="http://Galdalin.Net/Portal/SystemFault")]
        [System.ServiceModel.FaultContractAttribute(typeof(ValidationFault), Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/UpdateGlobalStorageValidationFaultFault", Name="ValidationFault", Namespace="http://www.microsoft.com/practices/EnterpriseLibrary/2007/01/wcf/validation")]
        void UpdateGlobalStorage(GlobalStorage globalStorageData);

        [System.ServiceModel.OperationContractAttribute(Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/DeleteGlobalStorage", ReplyAction="http://Galdalin.Net/Portal/IAdminService/IAdminService/DeleteGlobalStorageResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(SystemFaultContract), Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/DeleteGlobalStorageSystemFaultContractFault", Name="SystemFaultContract", Namespace="http://Galdalin.Net/Portal/SystemFault")]
        [System.ServiceModel.FaultContractAttribute(typeof(ValidationFault), Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/DeleteGlobalStorageValidationFaultFault", Name="ValidationFault", Namespace="http://www.microsoft.com/practices/EnterpriseLibrary/2007/01/wcf/validation")]
        void DeleteGlobalStorage(long storageIntID, string globalstoragePath);

        [System.ServiceModel.OperationContractAttribute(Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/GetGlobalStorage", ReplyAction="http://Galdalin.Net/Portal/IAdminService/IAdminService/GetGlobalStorageResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(SystemFaultContract), Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/GetGlobalStorageSystemFaultContractFault", Name="SystemFaultContract", Namespace="http://Galdalin.Net/Portal/SystemFault")]
        [System.ServiceModel.FaultContractAttribute(typeof(ValidationFault), Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/GetGlobalStorageValidationFaultFault", Name="ValidationFault", Namespace="http://www.microsoft.com/practices/EnterpriseLibrary/2007/01/wcf/validation")]
        GlobalStorage GetGlobalStorage(long storageIntID);

        [System.ServiceModel.OperationContractAttribute(Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/GetAllGlobalStorage", ReplyAction="http://Galdalin.Net/Portal/IAdminService/IAdminService/GetAllGlobalStorageResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(SystemFaultContract), Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/GetAllGlobalStorageSystemFaultContractFault", Name="SystemFaultContract", Namespace="http://Galdalin.Net/Portal/SystemFault")]
        [System.ServiceModel.FaultContractAttribute(typeof(ValidationFault), Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/GetAllGlobalStorageValidationFaultFault", Name="ValidationFault", Namespace="http://www.microsoft.com/practices/EnterpriseLibrary/2007/01/wcf/validation")]
        GlobalStorageList GetAllGlobalStorage();

        [System.ServiceModel.OperationContractAttribute(Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/CreatePortalConfiguration", ReplyAction="http://Galdalin.Net/Portal/IAdminService/IAdminService/CreatePortalConfigurationResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(SystemFaultContract), Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/CreatePortalConfigurationSystemFaultContractFault", Name="SystemFaultContract", Namespace="http://Galdalin.Net/Portal/SystemFault")]
        [System.ServiceModel.FaultContractAttribute(typeof(ValidationFault), Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/CreatePortalConfigurationValidationFaultFault", Name="ValidationFault", Namespace="http://www.microsoft.com/practices/EnterpriseLibrary/2007/01/wcf/validation")]
        long CreatePortalConfiguration(PortalConfiguration portalConfigData);

        [System.ServiceModel.OperationContractAttribute(Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/UpdatePortalConfiguration", ReplyAction="http://Galdalin.Net/Portal/IAdminService/IAdminService/UpdatePortalConfigurationResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(SystemFaultContract), Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/UpdatePortalConfigurationSystemFaultContractFault", Name="SystemFaultContract", Namespace="http://Galdalin.Net/Portal/SystemFault")]
        [System.ServiceModel.FaultContractAttribute(typeof(ValidationFault), Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/UpdatePortalConfigurationValidationFaultFault", Name="ValidationFault", Namespace="http://www.microsoft.com/practices/EnterpriseLibrary/2007/01/wcf/validation")]
        void UpdatePortalConfiguration(PortalConfiguration portalConfigData);

        [System.ServiceModel.OperationContractAttribute(Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/DeletePortalConfiguration", ReplyAction="http://Galdalin.Net/Portal/IAdminService/IAdminService/DeletePortalConfigurationResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(SystemFaultContract), Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/DeletePortalConfigurationSystemFaultContractFault", Name="SystemFaultContract", Namespace="http://Galdalin.Net/Portal/SystemFault")]
        [System.ServiceModel.FaultContractAttribute(typeof(ValidationFault), Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/DeletePortalConfigurationValidationFaultFault", Name="ValidationFault", Namespace="http://www.microsoft.com/practices/EnterpriseLibrary/2007/01/wcf/validation")]
        void DeletePortalConfiguration(long configSerial, byte[] timestamp);

        [System.ServiceModel.OperationContractAttribute(Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/GetPortalConfiguration", ReplyAction="http://Galdalin.Net/Portal/IAdminService/IAdminService/GetPortalConfigurationResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(SystemFaultContract), Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/GetPortalConfigurationSystemFaultContractFault", Name="SystemFaultContract", Namespace="http://Galdalin.Net/Portal/SystemFault")]
        [System.ServiceModel.FaultContractAttribute(typeof(ValidationFault), Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/GetPortalConfigurationValidationFaultFault", Name="ValidationFault", Namespace="http://www.microsoft.com/practices/EnterpriseLibrary/2007/01/wcf/validation")]
        PortalConfigurationList GetPortalConfiguration(long portalIntID);

        [System.ServiceModel.OperationContractAttribute(Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/ImportPortalsFromExcel", ReplyAction="http://Galdalin.Net/Portal/IAdminService/IAdminService/ImportPortalsFromExcelResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(SystemFaultContract), Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/ImportPortalsFromExcelSystemFaultContractFault", Name="SystemFaultContract", Namespace="http://Galdalin.Net/Portal/SystemFault")]
        [System.ServiceModel.FaultContractAttribute(typeof(ValidationFault), Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/ImportPortalsFromExcelValidationFaultFault", Name="ValidationFault", Namespace="http://www.microsoft.com/practices/EnterpriseLibrary/2007/01/wcf/validation")]
        ImportResult ImportPortalsFromExcel(byte[] excelFile, bool disableEmailNotifications, long firmIntID, string userName);

        [System.ServiceModel.OperationContractAttribute(Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/CreateStandAlonePortals", ReplyAction="http://Galdalin.Net/Portal/IAdminService/IAdminService/CreateStandAlonePortalsResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(SystemFaultContract), Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/CreateStandAlonePortalsSystemFaultContractFault", Name="SystemFaultContract", Namespace="http://Galdalin.Net/Portal/SystemFault")]
        [System.ServiceModel.FaultContractAttribute(typeof(ValidationFault), Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/CreateStandAlonePortalsValidationFaultFault", Name="ValidationFault", Namespace="http://www.microsoft.com/practices/EnterpriseLibrary/2007/01/wcf/validation")]
        ImportResult CreateStandAlonePortals(PortalInformationList portalDataList, bool disableEmailNotifications);

        [System.ServiceModel.OperationContractAttribute(Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/CreateIntegratedPortal", ReplyAction="http://Galdalin.Net/Portal/IAdminService/IAdminService/CreateIntegratedPortalResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(SystemFaultContract), Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/CreateIntegratedPortalSystemFaultContractFault", Name="SystemFaultContract", Namespace="http://Galdalin.Net/Portal/SystemFault")]
        [System.ServiceModel.FaultContractAttribute(typeof(ValidationFault), Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/CreateIntegratedPortalValidationFaultFault", Name="ValidationFault", Namespace="http://www.microsoft.com/practices/EnterpriseLibrary/2007/01/wcf/validation")]
        PortalResponse CreateIntegratedPortal(PortalInformation portalData, UserList userDataList);

        [System.ServiceModel.OperationContractAttribute(Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/SendPortalCreationEmail", ReplyAction="http://Galdalin.Net/Portal/IAdminService/IAdminService/SendPortalCreationEmailResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(SystemFaultContract), Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/SendPortalCreationEmailSystemFaultContractFault", Name="SystemFaultContract", Namespace="http://Galdalin.Net/Portal/SystemFault")]
        [System.ServiceModel.FaultContractAttribute(typeof(ValidationFault), Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/SendPortalCreationEmailValidationFaultFault", Name="ValidationFault", Namespace="http://www.microsoft.com/practices/EnterpriseLibrary/2007/01/wcf/validation")]
        void SendPortalCreationEmail(long firmIntId, long portalIntID);

        [System.ServiceModel.OperationContractAttribute(Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/SendPortalUserCreationEmail", ReplyAction="http://Galdalin.Net/Portal/IAdminService/IAdminService/SendPortalUserCreationEmailResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(SystemFaultContract), Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/SendPortalUserCreationEmailSystemFaultContractFault", Name="SystemFaultContract", Namespace="http://Galdalin.Net/Portal/SystemFault")]
        [System.ServiceModel.FaultContractAttribute(typeof(ValidationFault), Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/SendPortalUserCreationEmailValidationFaultFault", Name="ValidationFault", Namespace="http://www.microsoft.com/practices/EnterpriseLibrary/2007/01/wcf/validation")]
        void SendPortalUserCreationEmail(long firmIntId, string userID);

        [System.ServiceModel.OperationContractAttribute(Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/CreatePortal", ReplyAction="http://Galdalin.Net/Portal/IAdminService/IAdminService/CreatePortalResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(SystemFaultContract), Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/CreatePortalSystemFaultContractFault", Name="SystemFaultContract", Namespace="http://Galdalin.Net/Portal/SystemFault")]
        [System.ServiceModel.FaultContractAttribute(typeof(ValidationFault), Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/CreatePortalValidationFaultFault", Name="ValidationFault", Namespace="http://www.microsoft.com/practices/EnterpriseLibrary/2007/01/wcf/validation")]
        PortalResponse CreatePortal(PortalInformation portalData, UserList userDataList, AccessGroupPortalList accessGroupPortalList, UserSecurityGroupList userSecurityGroupList);

        [System.ServiceModel.OperationContractAttribute(Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/UpdatePortal", ReplyAction="http://Galdalin.Net/Portal/IAdminService/IAdminService/UpdatePortalResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(SystemFaultContract), Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/UpdatePortalSystemFaultContractFault", Name="SystemFaultContract", Namespace="http://Galdalin.Net/Portal/SystemFault")]
        [System.ServiceModel.FaultContractAttribute(typeof(ValidationFault), Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/UpdatePortalValidationFaultFault", Name="ValidationFault", Namespace="http://www.microsoft.com/practices/EnterpriseLibrary/2007/01/wcf/validation")]
        void UpdatePortal(PortalInformation portalData);

        [System.ServiceModel.OperationContractAttribute(Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/UpdateIntegratedPortal", ReplyAction="http://Galdalin.Net/Portal/IAdminService/IAdminService/UpdateIntegratedPortalResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(SystemFaultContract), Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/UpdateIntegratedPortalSystemFaultContractFault", Name="SystemFaultContract", Namespace="http://Galdalin.Net/Portal/SystemFault")]
        [System.ServiceModel.FaultContractAttribute(typeof(ValidationFault), Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/UpdateIntegratedPortalValidationFaultFault", Name="ValidationFault", Namespace="http://www.microsoft.com/practices/EnterpriseLibrary/2007/01/wcf/validation")]
        void UpdateIntegratedPortal(PortalInformation portalData, UserList userDataList, bool deleteClientAreaFiles, AccessGroupPortalList accessGroupPortalList, UserSecurityGroupList userSecurityGroupList, bool overwriteFlg);

        [System.ServiceModel.OperationContractAttribute(Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/DeletePortal", ReplyAction="http://Galdalin.Net/Portal/IAdminService/IAdminService/DeletePortalResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(SystemFaultContract), Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/DeletePortalSystemFaultContractFault", Name="SystemFaultContract", Namespace="http://Galdalin.Net/Portal/SystemFault")]
        [System.ServiceModel.FaultContractAttribute(typeof(ValidationFault), Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/DeletePortalValidationFaultFault", Name="ValidationFault", Namespace="http://www.microsoft.com/practices/EnterpriseLibrary/2007/01/wcf/validation")]
        void DeletePortal(long firmIntID, long portalIntID, string fromEmailAddress, bool deleteClientArea);

        [System.ServiceModel.OperationContractAttribute(Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/DeletePortalWithFiles", ReplyAction="http://Galdalin.Net/Portal/IAdminService/IAdminService/DeletePortalWithFilesResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(SystemFaultContract), Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/DeletePortalWithFilesSystemFaultContractFault", Name="SystemFaultContract", Namespace="http://Galdalin.Net/Portal/SystemFault")]
        [System.ServiceModel.FaultContractAttribute(typeof(ValidationFault), Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/DeletePortalWithFilesValidationFaultFault", Name="ValidationFault", Namespace="http://www.microsoft.com/practices/EnterpriseLibrary/2007/01/wcf/validation")]
        void DeletePortalWithFiles(PortalLicenseList PortalLicenseList);

        [System.ServiceModel.OperationContractAttribute(Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/DeletePortals", ReplyAction="http://Galdalin.Net/Portal/IAdminService/IAdminService/DeletePortalsResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(SystemFaultContract), Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/DeletePortalsSystemFaultContractFault", Name="SystemFaultContract", Namespace="http://Galdalin.Net/Portal/SystemFault")]
        [System.ServiceModel.FaultContractAttribute(typeof(ValidationFault), Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/DeletePortalsValidationFaultFault", Name="ValidationFault", Namespace="http://www.microsoft.com/practices/EnterpriseLibrary/2007/01/wcf/validation")]
        void DeletePortals(PortalInformationList portalInformationList);

        [System.ServiceModel.OperationContractAttribute(Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/DeletePortalClientArea", ReplyAction="http://Galdalin.Net/Portal/IAdminService/IAdminService/DeletePortalClientAreaResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(SystemFaultContract), Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/DeletePortalClientAreaSystemFaultContractFault", Name="SystemFaultContract", Namespace="http://Galdalin.Net/Portal/SystemFault")]
        [System.ServiceModel.FaultContractAttribute(typeof(ValidationFault), Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/DeletePortalClientAreaValidationFaultFault", Name="ValidationFault", Namespace="http://www.microsoft.com/practices/EnterpriseLibrary/2007/01/wcf/validation")]
        void DeletePortalClientArea(PortalLicenseList PortalLicenseList);

        [System.ServiceModel.OperationContractAttribute(Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/GetPortal", ReplyAction="http://Galdalin.Net/Portal/IAdminService/IAdminService/GetPortalResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(SystemFaultContract), Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/GetPortalSystemFaultContractFault", Name="SystemFaultContract", Namespace="http://Galdalin.Net/Portal/SystemFault")]
        [System.ServiceModel.FaultContractAttribute(typeof(ValidationFault), Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/GetPortalValidationFaultFault", Name="ValidationFault", Namespace="http://www.microsoft.com/practices/EnterpriseLibrary/2007/01/wcf/validation")]
        PortalInformationList GetPortal(long firmIntID);

        [System.ServiceModel.OperationContractAttribute(Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/GetPortalByPortalIntID", ReplyAction="http://Galdalin.Net/Portal/IAdminService/IAdminService/GetPortalByPortalIntIDResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(SystemFaultContract), Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/GetPortalByPortalIntIDSystemFaultContractFault", Name="SystemFaultContract", Namespace="http://Galdalin.Net/Portal/SystemFault")]
        [System.ServiceModel.FaultContractAttribute(typeof(ValidationFault), Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/GetPortalByPortalIntIDValidationFaultFault", Name="ValidationFault", Namespace="http://www.microsoft.com/practices/EnterpriseLibrary/2007/01/wcf/validation")]
        PortalInformation GetPortalByPortalIntID(long firmIntID, long portalIntID);

        [System.ServiceModel.OperationContractAttribute(Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/GetPortalByPortalIntIDWithAccessCount", ReplyAction="http://Galdalin.Net/Portal/IAdminService/IAdminService/GetPortalByPortalIntIDWithAccessCountResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(SystemFaultContract), Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/GetPortalByPortalIntIDWithAccessCountSystemFaultContractFault", Name="SystemFaultContract", Namespace="http://Galdalin.Net/Portal/SystemFault")]
        [System.ServiceModel.FaultContractAttribute(typeof(ValidationFault), Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/GetPortalByPortalIntIDWithAccessCountValidationFaultFault", Name="ValidationFault", Namespace="http://www.microsoft.com/practices/EnterpriseLibrary/2007/01/wcf/validation")]
        PortalInformation GetPortalByPortalIntIDWithAccessCount(long firmIntID, long portalIntID);

        [System.ServiceModel.OperationContractAttribute(Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/GetPortalByTaxClientID", ReplyAction="http://Galdalin.Net/Portal/IAdminService/IAdminService/GetPortalByTaxClientIDResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(SystemFaultContract), Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/GetPortalByTaxClientIDSystemFaultContractFault", Name="SystemFaultContract", Namespace="http://Galdalin.Net/Portal/SystemFault")]
        [System.ServiceModel.FaultContractAttribute(typeof(ValidationFault), Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/GetPortalByTaxClientIDValidationFaultFault", Name="ValidationFault", Namespace="http://www.microsoft.com/practices/EnterpriseLibrary/2007/01/wcf/validation")]
        long GetPortalByTaxClientID(long firmIntID, string taxClientID);

        [System.ServiceModel.OperationContractAttribute(Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/GetCollaborationTemplates", ReplyAction="http://Galdalin.Net/Portal/IAdminService/IAdminService/GetCollaborationTemplatesResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(SystemFaultContract), Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/GetCollaborationTemplatesSystemFaultContractFault", Name="SystemFaultContract", Namespace="http://Galdalin.Net/Portal/SystemFault")]
        [System.ServiceModel.FaultContractAttribute(typeof(ValidationFault), Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/GetCollaborationTemplatesValidationFaultFault", Name="ValidationFault", Namespace="http://www.microsoft.com/practices/EnterpriseLibrary/2007/01/wcf/validation")]
        PortalCollaborationTemplate GetCollaborationTemplates(long firmIntID, long portalIntID);

        [System.ServiceModel.OperationContractAttribute(Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/GetCollaborationTemplatesForUser", ReplyAction="http://Galdalin.Net/Portal/IAdminService/IAdminService/GetCollaborationTemplatesForUserResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(SystemFaultContract), Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/GetCollaborationTemplatesForUserSystemFaultContractFault", Name="SystemFaultContract", Namespace="http://Galdalin.Net/Portal/SystemFault")]
        [System.ServiceModel.FaultContractAttribute(typeof(ValidationFault), Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/GetCollaborationTemplatesForUserValidationFaultFault", Name="ValidationFault", Namespace="http://www.microsoft.com/practices/EnterpriseLibrary/2007/01/wcf/validation")]
        PortalCollaborationTemplate GetCollaborationTemplatesForUser(long firmIntID, long portalIntID, long userIntID);

        [System.ServiceModel.OperationContractAttribute(Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/GetCollaborationTemplatesForIntegration", ReplyAction="http://Galdalin.Net/Portal/IAdminService/IAdminService/GetCollaborationTemplatesForIntegrationResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(SystemFaultContract), Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/GetCollaborationTemplatesForIntegrationSystemFaultContractFault", Name="SystemFaultContract", Namespace="http://Galdalin.Net/Portal/SystemFault")]
        [System.ServiceModel.FaultContractAttribute(typeof(ValidationFault), Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/GetCollaborationTemplatesForIntegrationValidationFaultFault", Name="ValidationFault", Namespace="http://www.microsoft.com/practices/EnterpriseLibrary/2007/01/wcf/validation")]
        PortalCollaborationTemplate GetCollaborationTemplatesForIntegration(long firmIntID, long portalIntID, long userIntID);

        [System.ServiceModel.OperationContractAttribute(Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/UpdateFileExpiryDate", ReplyAction="http://Galdalin.Net/Portal/IAdminService/IAdminService/UpdateFileExpiryDateResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(SystemFaultContract), Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/UpdateFileExpiryDateSystemFaultContractFault", Name="SystemFaultContract", Namespace="http://Galdalin.Net/Portal/SystemFault")]
        [System.ServiceModel.FaultContractAttribute(typeof(ValidationFault), Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/UpdateFileExpiryDateValidationFaultFault", Name="ValidationFault", Namespace="http://www.microsoft.com/practices/EnterpriseLibrary/2007/01/wcf/validation")]
        void UpdateFileExpiryDate(long firmIntID, long portalIntID);

        [System.ServiceModel.OperationContractAttribute(Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/UpdateUserPortal", ReplyAction="http://Galdalin.Net/Portal/IAdminService/IAdminService/UpdateUserPortalResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(SystemFaultContract), Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/UpdateUserPortalSystemFaultContractFault", Name="SystemFaultContract", Namespace="http://Galdalin.Net/Portal/SystemFault")]
        [System.ServiceModel.FaultContractAttribute(typeof(ValidationFault), Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/UpdateUserPortalValidationFaultFault", Name="ValidationFault", Namespace="http://www.microsoft.com/practices/EnterpriseLibrary/2007/01/wcf/validation")]
        void UpdateUserPortal(long firmintId, long portalIntId, UserList userDataList);

        [System.ServiceModel.OperationContractAttribute(Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/GetManagePortalList", ReplyAction="http://Galdalin.Net/Portal/IAdminService/IAdminService/GetManagePortalListResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(SystemFaultContract), Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/GetManagePortalListSystemFaultContractFault", Name="SystemFaultContract", Namespace="http://Galdalin.Net/Portal/SystemFault")]
        [System.ServiceModel.FaultContractAttribute(typeof(ValidationFault), Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/GetManagePortalListValidationFaultFault", Name="ValidationFault", Namespace="http://www.microsoft.com/practices/EnterpriseLibrary/2007/01/wcf/validation")]
        ManagePortalInformationList GetManagePortalList(long userIntID);

        [System.ServiceModel.OperationContractAttribute(Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/GetManagePortalListWithInactivePortals", ReplyAction="http://Galdalin.Net/Portal/IAdminService/IAdminService/GetManagePortalListWithInactivePortalsResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(SystemFaultContract), Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/GetManagePortalListWithInactivePortalsSystemFaultContractFault", Name="SystemFaultContract", Namespace="http://Galdalin.Net/Portal/SystemFault")]
        [System.ServiceModel.FaultContractAttribute(typeof(ValidationFault), Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/GetManagePortalListWithInactivePortalsValidationFaultFault", Name="ValidationFault", Namespace="http://www.microsoft.com/practices/EnterpriseLibrary/2007/01/wcf/validation")]
        ManagePortalInformationList GetManagePortalListWithInactivePortals(long userIntID);

        [System.ServiceModel.OperationContractAttribute(Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/GetManagePortalListWithInactivePortalsAndCount", ReplyAction="http://Galdalin.Net/Portal/IAdminService/IAdminService/GetManagePortalListWithInactivePortalsAndCountResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(SystemFaultContract), Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/GetManagePortalListWithInactivePortalsAndCountSystemFaultContractFault", Name="SystemFaultContract", Namespace="http://Galdalin.Net/Portal/SystemFault")]
        [System.ServiceModel.FaultContractAttribute(typeof(ValidationFault), Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/GetManagePortalListWithInactivePortalsAndCountValidationFaultFault", Name="ValidationFault", Namespace="http://www.microsoft.com/practices/EnterpriseLibrary/2007/01/wcf/validation")]
        ManagePortalInformationList GetManagePortalListWithInactivePortalsAndCount(long userIntID);

        [System.ServiceModel.OperationContractAttribute(Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/GetPortalLicenseList", ReplyAction="http://Galdalin.Net/Portal/IAdminService/IAdminService/GetPortalLicenseListResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(SystemFaultContract), Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/GetPortalLicenseListSystemFaultContractFault", Name="SystemFaultContract", Namespace="http://Galdalin.Net/Portal/SystemFault")]
        [System.ServiceModel.FaultContractAttribute(typeof(ValidationFault), Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/GetPortalLicenseListValidationFaultFault", Name="ValidationFault", Namespace="http://www.microsoft.com/practices/EnterpriseLibrary/2007/01/wcf/validation")]
        PortalLicenseList GetPortalLicenseList(long userIntID);

        [System.ServiceModel.OperationContractAttribute(Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/GetRecentManagePortalList", ReplyAction="http://Galdalin.Net/Portal/IAdminService/IAdminService/GetRecentManagePortalListResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(SystemFaultContract), Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/GetRecentManagePortalListSystemFaultContractFault", Name="SystemFaultContract", Namespace="http://Galdalin.Net/Portal/SystemFault")]
        [System.ServiceModel.FaultContractAttribute(typeof(ValidationFault), Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/GetRecentManagePortalListValidationFaultFault", Name="ValidationFault", Namespace="http://www.microsoft.com/practices/EnterpriseLibrary/2007/01/wcf/validation")]
        ManagePortalInformationList GetRecentManagePortalList(long userIntID);

        [System.ServiceModel.OperationContractAttribute(Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/GetRecentManagePortalListWithCount", ReplyAction="http://Galdalin.Net/Portal/IAdminService/IAdminService/GetRecentManagePortalListWithCountResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(SystemFaultContract), Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/GetRecentManagePortalListWithCountSystemFaultContractFault", Name="SystemFaultContract", Namespace="http://Galdalin.Net/Portal/SystemFault")]
        [System.ServiceModel.FaultContractAttribute(typeof(ValidationFault), Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/GetRecentManagePortalListWithCountValidationFaultFault", Name="ValidationFault", Namespace="http://www.microsoft.com/practices/EnterpriseLibrary/2007/01/wcf/validation")]
        ManagePortalInformationList GetRecentManagePortalListWithCount(long userIntID);

        [System.ServiceModel.OperationContractAttribute(Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/GetManagePortalByPortalIntID", ReplyAction="http://Galdalin.Net/Portal/IAdminService/IAdminService/GetManagePortalByPortalIntIDResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(SystemFaultContract), Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/GetManagePortalByPortalIntIDSystemFaultContractFault", Name="SystemFaultContract", Namespace="http://Galdalin.Net/Portal/SystemFault")]
        [System.ServiceModel.FaultContractAttribute(typeof(ValidationFault), Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/GetManagePortalByPortalIntIDValidationFaultFault", Name="ValidationFault", Namespace="http://www.microsoft.com/practices/EnterpriseLibrary/2007/01/wcf/validation")]
        ManagePortalInformation GetManagePortalByPortalIntID(long portalIntID, long userIntID);

        [System.ServiceModel.OperationContractAttribute(Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/CreateAnnouncement", ReplyAction="http://Galdalin.Net/Portal/IAdminService/IAdminService/CreateAnnouncementResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(SystemFaultContract), Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/CreateAnnouncementSystemFaultContractFault", Name="SystemFaultContract", Namespace="http://Galdalin.Net/Portal/SystemFault")]
        [System.ServiceModel.FaultContractAttribute(typeof(ValidationFault), Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/CreateAnnouncementValidationFaultFault", Name="ValidationFault", Namespace="http://www.microsoft.com/practices/EnterpriseLibrary/2007/01/wcf/validation")]
        long CreateAnnouncement(Announcements announcementData);

        [System.ServiceModel.OperationContractAttribute(Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/UpdateAnnouncement", ReplyAction="http://Galdalin.Net/Portal/IAdminService/IAdminService/UpdateAnnouncementResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(SystemFaultContract), Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/UpdateAnnouncementSystemFaultContractFault", Name="SystemFaultContract", Namespace="http://Galdalin.Net/Portal/SystemFault")]
        [System.ServiceModel.FaultContractAttribute(typeof(ValidationFault), Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/UpdateAnnouncementValidationFaultFault", Name="ValidationFault", Namespace="http://www.microsoft.com/practices/EnterpriseLibrary/2007/01/wcf/validation")]
        void UpdateAnnouncement(Announcements announcementData);

        [System.ServiceModel.OperationContractAttribute(Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/DeleteAnnouncement", ReplyAction="http://Galdalin.Net/Portal/IAdminService/IAdminService/DeleteAnnouncementResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(SystemFaultContract), Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/DeleteAnnouncementSystemFaultContractFault", Name="SystemFaultContract", Namespace="http://Galdalin.Net/Portal/SystemFault")]
        [System.ServiceModel.FaultContractAttribute(typeof(ValidationFault), Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/DeleteAnnouncementValidationFaultFault", Name="ValidationFault", Namespace="http://www.microsoft.com/practices/EnterpriseLibrary/2007/01/wcf/validation")]
        void DeleteAnnouncement(long ancmentIntID, byte[] timestamp);

        [System.ServiceModel.OperationContractAttribute(Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/SynchronizeAnnouncements", ReplyAction="http://Galdalin.Net/Portal/IAdminService/IAdminService/SynchronizeAnnouncementsResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(SystemFaultContract), Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/SynchronizeAnnouncementsSystemFaultContractFault", Name="SystemFaultContract", Namespace="http://Galdalin.Net/Portal/SystemFault")]
        [System.ServiceModel.FaultContractAttribute(typeof(ValidationFault), Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/SynchronizeAnnouncementsValidationFaultFault", Name="ValidationFault", Namespace="http://www.microsoft.com/practices/EnterpriseLibrary/2007/01/wcf/validation")]
        void SynchronizeAnnouncements(long firmIntID, AnnouncementsList documentAnnouncementsList);

        [System.ServiceModel.OperationContractAttribute(Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/GetAnnouncements", ReplyAction="http://Galdalin.Net/Portal/IAdminService/IAdminService/GetAnnouncementsResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(SystemFaultContract), Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/GetAnnouncementsSystemFaultContractFault", Name="SystemFaultContract", Namespace="http://Galdalin.Net/Portal/SystemFault")]
        [System.ServiceModel.FaultContractAttribute(typeof(ValidationFault), Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/GetAnnouncementsValidationFaultFault", Name="ValidationFault", Namespace="http://www.microsoft.com/practices/EnterpriseLibrary/2007/01/wcf/validation")]
        AnnouncementsList GetAnnouncements(long portalIntID);

        [System.ServiceModel.OperationContractAttribute(Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/GetAnnouncementsByFirmIntIDAncmentIntID", ReplyAction="http://Galdalin.Net/Portal/IAdminService/IAdminService/GetAnnouncementsByFirmIntIDAncmentIntIDResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(SystemFaultContract), Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/GetAnnouncementsByFirmIntIDAncmentIntIDSystemFaultContractFault", Name="SystemFaultContract", Namespace="http://Galdalin.Net/Portal/SystemFault")]
        [System.ServiceModel.FaultContractAttribute(typeof(ValidationFault), Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/GetAnnouncementsByFirmIntIDAncmentIntIDValidationFaultFault", Name="ValidationFault", Namespace="http://www.microsoft.com/practices/EnterpriseLibrary/2007/01/wcf/validation")]
        Announcements GetAnnouncementsByFirmIntIDAncmentIntID(long ancmentIntID, long firmIntId);

        [System.ServiceModel.OperationContractAttribute(Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/CreateYear", ReplyAction="http://Galdalin.Net/Portal/IAdminService/IAdminService/CreateYearResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(SystemFaultContract), Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/CreateYearSystemFaultContractFault", Name="SystemFaultContract", Namespace="http://Galdalin.Net/Portal/SystemFault")]
        [System.ServiceModel.FaultContractAttribute(typeof(ValidationFault), Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/CreateYearValidationFaultFault", Name="ValidationFault", Namespace="http://www.microsoft.com/practices/EnterpriseLibrary/2007/01/wcf/validation")]
        long CreateYear(Year yearData);

        [System.ServiceModel.OperationContractAttribute(Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/UpdateYear", ReplyAction="http://Galdalin.Net/Portal/IAdminService/IAdminService/UpdateYearResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(SystemFaultContract), Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/UpdateYearSystemFaultContractFault", Name="SystemFaultContract", Namespace="http://Galdalin.Net/Portal/SystemFault")]
        [System.ServiceModel.FaultContractAttribute(typeof(ValidationFault), Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/UpdateYearValidationFaultFault", Name="ValidationFault", Namespace="http://www.microsoft.com/practices/EnterpriseLibrary/2007/01/wcf/validation")]
        void UpdateYear(Year yearData);

        [System.ServiceModel.OperationContractAttribute(Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/DeleteYear", ReplyAction="http://Galdalin.Net/Portal/IAdminService/IAdminService/DeleteYearResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(SystemFaultContract), Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/DeleteYearSystemFaultContractFault", Name="SystemFaultContract", Namespace="http://Galdalin.Net/Portal/SystemFault")]
        [System.ServiceModel.FaultContractAttribute(typeof(ValidationFault), Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/DeleteYearValidationFaultFault", Name="ValidationFault", Namespace="http://www.microsoft.com/practices/EnterpriseLibrary/2007/01/wcf/validation")]
        void DeleteYear(long firmIntID, long yearIntId, byte[] timestamp);

        [System.ServiceModel.OperationContractAttribute(Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/GetYearByFirmIntID", ReplyAction="http://Galdalin.Net/Portal/IAdminService/IAdminService/GetYearByFirmIntIDResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(SystemFaultContract), Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/GetYearByFirmIntIDSystemFaultContractFault", Name="SystemFaultContract", Namespace="http://Galdalin.Net/Portal/SystemFault")]
        [System.ServiceModel.FaultContractAttribute(typeof(ValidationFault), Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/GetYearByFirmIntIDValidationFaultFault", Name="ValidationFault", Namespace="http://www.microsoft.com/practices/EnterpriseLibrary/2007/01/wcf/validation")]
        YearList GetYearByFirmIntID(long firmIntID);

        [System.ServiceModel.OperationContractAttribute(Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/GetYearByFirmIntIDAndByYearIntID", ReplyAction="http://Galdalin.Net/Portal/IAdminService/IAdminService/GetYearByFirmIntIDAndByYearIntIDResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(SystemFaultContract), Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/GetYearByFirmIntIDAndByYearIntIDSystemFaultContractFault", Name="SystemFaultContract", Namespace="http://Galdalin.Net/Portal/SystemFault")]
        [System.ServiceModel.FaultContractAttribute(typeof(ValidationFault), Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/GetYearByFirmIntIDAndByYearIntIDValidationFaultFault", Name="ValidationFault", Namespace="http://www.microsoft.com/practices/EnterpriseLibrary/2007/01/wcf/validation")]
        YearList GetYearByFirmIntIDAndByYearIntID(long firmIntID, long yearIntID);

        [System.ServiceModel.OperationContractAttribute(Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/CreateFileClass", ReplyAction="http://Galdalin.Net/Portal/IAdminService/IAdminService/CreateFileClassResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(SystemFaultContract), Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/CreateFileClassSystemFaultContractFault", Name="SystemFaultContract", Namespace="http://Galdalin.Net/Portal/SystemFault")]
        [System.ServiceModel.FaultContractAttribute(typeof(ValidationFault), Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/CreateFileClassValidationFaultFault", Name="ValidationFault", Namespace="http://www.microsoft.com/practices/EnterpriseLibrary/2007/01/wcf/validation")]
        long CreateFileClass(FileClass classData);

        [System.ServiceModel.OperationContractAttribute(Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/UpdateFileClass", ReplyAction="http://Galdalin.Net/Portal/IAdminService/IAdminService/UpdateFileClassResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(SystemFaultContract), Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/UpdateFileClassSystemFaultContractFault", Name="SystemFaultContract", Namespace="http://Galdalin.Net/Portal/SystemFault")]
        [System.ServiceModel.FaultContractAttribute(typeof(ValidationFault), Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/UpdateFileClassValidationFaultFault", Name="ValidationFault", Namespace="http://www.microsoft.com/practices/EnterpriseLibrary/2007/01/wcf/validation")]
        void UpdateFileClass(FileClass classData);

        [System.ServiceModel.OperationContractAttribute(Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/DeleteFileClass", ReplyAction="http://Galdalin.Net/Portal/IAdminService/IAdminService/DeleteFileClassResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(SystemFaultContract), Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/DeleteFileClassSystemFaultContractFault", Name="SystemFaultContract", Namespace="http://Galdalin.Net/Portal/SystemFault")]
        [System.ServiceModel.FaultContractAttribute(typeof(ValidationFault), Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/DeleteFileClassValidationFaultFault", Name="ValidationFault", Namespace="http://www.microsoft.com/practices/EnterpriseLibrary/2007/01/wcf/validation")]
        void DeleteFileClass(long firmIntID, long classIntID, byte[] timestamp);

        [System.ServiceModel.OperationContractAttribute(Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/DeleteFileSubclass", ReplyAction="http://Galdalin.Net/Portal/IAdminService/IAdminService/DeleteFileSubclassResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(SystemFaultContract), Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/DeleteFileSubclassSystemFaultContractFault", Name="SystemFaultContract", Namespace="http://Galdalin.Net/Portal/SystemFault")]
        [System.ServiceModel.FaultContractAttribute(typeof(ValidationFault), Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/DeleteFileSubclassValidationFaultFault", Name="ValidationFault", Namespace="http://www.microsoft.com/practices/EnterpriseLibrary/2007/01/wcf/validation")]
        void DeleteFileSubclass(long firmIntID, long classIntID, long subclassIntID, byte[] timestamp);

        [System.ServiceModel.OperationContractAttribute(Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/DeleteEntityClass", ReplyAction="http://Galdalin.Net/Portal/IAdminService/IAdminService/DeleteEntityClassResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(SystemFaultContract), Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/DeleteEntityClassSystemFaultContractFault", Name="SystemFaultContract", Namespace="http://Galdalin.Net/Portal/SystemFault")]
        [System.ServiceModel.FaultContractAttribute(typeof(ValidationFault), Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/DeleteEntityClassValidationFaultFault", Name="ValidationFault", Namespace="http://www.microsoft.com/practices/EnterpriseLibrary/2007/01/wcf/validation")]
        void DeleteEntityClass(long entityclassIntID);

        [System.ServiceModel.OperationContractAttribute(Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/GetFileClassByFirmIntID", ReplyAction="http://Galdalin.Net/Portal/IAdminService/IAdminService/GetFileClassByFirmIntIDResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(SystemFaultContract), Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/GetFileClassByFirmIntIDSystemFaultContractFault", Name="SystemFaultContract", Namespace="http://Galdalin.Net/Portal/SystemFault")]
        [System.ServiceModel.FaultContractAttribute(typeof(ValidationFault), Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/GetFileClassByFirmIntIDValidationFaultFault", Name="ValidationFault", Namespace="http://www.microsoft.com/practices/EnterpriseLibrary/2007/01/wcf/validation")]
        FileClassList GetFileClassByFirmIntID(long firmIntID);

        [System.ServiceModel.OperationContractAttribute(Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/GetFileClassByFirmIntIDAndClassIntID", ReplyAction="http://Galdalin.Net/Portal/IAdminService/IAdminService/GetFileClassByFirmIntIDAndClassIntIDResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(SystemFaultContract), Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/GetFileClassByFirmIntIDAndClassIntIDSystemFaultContractFault", Name="SystemFaultContract", Namespace="http://Galdalin.Net/Portal/SystemFault")]
        [System.ServiceModel.FaultContractAttribute(typeof(ValidationFault), Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/GetFileClassByFirmIntIDAndClassIntIDValidationFaultFault", Name="ValidationFault", Namespace="http://www.microsoft.com/practices/EnterpriseLibrary/2007/01/wcf/validation")]
        FileClass GetFileClassByFirmIntIDAndClassIntID(long firmIntID, long classIntID);

        [System.ServiceModel.OperationContractAttribute(Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/GetFileClassByFirmIntIDEntityTypeIntID", ReplyAction="http://Galdalin.Net/Portal/IAdminService/IAdminService/GetFileClassByFirmIntIDEntityTypeIntIDResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(SystemFaultContract), Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/GetFileClassByFirmIntIDEntityTypeIntIDSystemFaultContractFault", Name="SystemFaultContract", Namespace="http://Galdalin.Net/Portal/SystemFault")]
        [System.ServiceModel.FaultContractAttribute(typeof(ValidationFault), Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/GetFileClassByFirmIntIDEntityTypeIntIDValidationFaultFault", Name="ValidationFault", Namespace="http://www.microsoft.com/practices/EnterpriseLibrary/2007/01/wcf/validation")]
        FileClassList GetFileClassByFirmIntIDEntityTypeIntID(long firmIntID, EntityType entityType, long entityIntID);

        [System.ServiceModel.OperationContractAttribute(Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/SynchronizeClassSubclass", ReplyAction="http://Galdalin.Net/Portal/IAdminService/IAdminService/SynchronizeClassSubclassResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(SystemFaultContract), Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/SynchronizeClassSubclassSystemFaultContractFault", Name="SystemFaultContract", Namespace="http://Galdalin.Net/Portal/SystemFault")]
        [System.ServiceModel.FaultContractAttribute(typeof(ValidationFault), Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/SynchronizeClassSubclassValidationFaultFault", Name="ValidationFault", Namespace="http://www.microsoft.com/practices/EnterpriseLibrary/2007/01/wcf/validation")]
        void SynchronizeClassSubclass(long firmIntId, FileClassList portalFileClassList);

        [System.ServiceModel.OperationContractAttribute(Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/CreateFirm", ReplyAction="http://Galdalin.Net/Portal/IAdminService/IAdminService/CreateFirmResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(SystemFaultContract), Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/CreateFirmSystemFaultContractFault", Name="SystemFaultContract", Namespace="http://Galdalin.Net/Portal/SystemFault")]
        [System.ServiceModel.FaultContractAttribute(typeof(ValidationFault), Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/CreateFirmValidationFaultFault", Name="ValidationFault", Namespace="http://www.microsoft.com/practices/EnterpriseLibrary/2007/01/wcf/validation")]
        long CreateFirm(Firm firm);

        [System.ServiceModel.OperationContractAttribute(Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/GetFirmByFirmIntID", ReplyAction="http://Galdalin.Net/Portal/IAdminService/IAdminService/GetFirmByFirmIntIDResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(SystemFaultContract), Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/GetFirmByFirmIntIDSystemFaultContractFault", Name="SystemFaultContract", Namespace="http://Galdalin.Net/Portal/SystemFault")]
        [System.ServiceModel.FaultContractAttribute(typeof(ValidationFault), Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/GetFirmByFirmIntIDValidationFaultFault", Name="ValidationFault", Namespace="http://www.microsoft.com/practices/EnterpriseLibrary/2007/01/wcf/validation")]
        Firm GetFirmByFirmIntID(long FirmIntID);

        [System.ServiceModel.OperationContractAttribute(Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/GetFirmByFirmGuid", ReplyAction="http://Galdalin.Net/Portal/IAdminService/IAdminService/GetFirmByFirmGuidResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(SystemFaultContract), Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/GetFirmByFirmGuidSystemFaultContractFault", Name="SystemFaultContract", Namespace="http://Galdalin.Net/Portal/SystemFault")]
        [System.ServiceModel.FaultContractAttribute(typeof(ValidationFault), Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/GetFirmByFirmGuidValidationFaultFault", Name="ValidationFault", Namespace="http://www.microsoft.com/practices/EnterpriseLibrary/2007/01/wcf/validation")]
        Firm GetFirmByFirmGuid();

        [System.ServiceModel.OperationContractAttribute(Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/GetFirmByUserID", ReplyAction="http://Galdalin.Net/Portal/IAdminService/IAdminService/GetFirmByUserIDResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(SystemFaultContract), Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/GetFirmByUserIDSystemFaultContractFault", Name="SystemFaultContract", Namespace="http://Galdalin.Net/Portal/SystemFault")]
        [System.ServiceModel.FaultContractAttribute(typeof(ValidationFault), Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/GetFirmByUserIDValidationFaultFault", Name="ValidationFault", Namespace="http://www.microsoft.com/practices/EnterpriseLibrary/2007/01/wcf/validation")]
        FirmList GetFirmByUserID(string userID);

        [System.ServiceModel.OperationContractAttribute(Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/GetFirmDetailsByUserID", ReplyAction="http://Galdalin.Net/Portal/IAdminService/IAdminService/GetFirmDetailsByUserIDResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(SystemFaultContract), Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/GetFirmDetailsByUserIDSystemFaultContractFault", Name="SystemFaultContract", Namespace="http://Galdalin.Net/Portal/SystemFault")]
        [System.ServiceModel.FaultContractAttribute(typeof(ValidationFault), Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/GetFirmDetailsByUserIDValidationFaultFault", Name="ValidationFault", Namespace="http://www.microsoft.com/practices/EnterpriseLibrary/2007/01/wcf/validation")]
        FirmList GetFirmDetailsByUserID(string userID);

        [System.ServiceModel.OperationContractAttribute(Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/CreateFirmLogo", ReplyAction="http://Galdalin.Net/Portal/IAdminService/IAdminService/CreateFirmLogoResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(SystemFaultContract), Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/CreateFirmLogoSystemFaultContractFault", Name="SystemFaultContract", Namespace="http://Galdalin.Net/Portal/SystemFault")]
        [System.ServiceModel.FaultContractAttribute(typeof(ValidationFault), Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/CreateFirmLogoValidationFaultFault", Name="ValidationFault", Namespace="http://www.microsoft.com/practices/EnterpriseLibrary/2007/01/wcf/validation")]
        long CreateFirmLogo(FirmLogo firmLogo);

        [System.ServiceModel.OperationContractAttribute(Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/UpdateFirmLogo", ReplyAction="http://Galdalin.Net/Portal/IAdminService/IAdminService/UpdateFirmLogoResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(SystemFaultContract), Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/UpdateFirmLogoSystemFaultContractFault", Name="SystemFaultContract", Namespace="http://Galdalin.Net/Portal/SystemFault")]
        [System.ServiceModel.FaultContractAttribute(typeof(ValidationFault), Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/UpdateFirmLogoValidationFaultFault", Name="ValidationFault", Namespace="http://www.microsoft.com/practices/EnterpriseLibrary/2007/01/wcf/validation")]
        void UpdateFirmLogo(FirmLogo firmLogoData);

        [System.ServiceModel.OperationContractAttribute(Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/UpdateCustomFirmName", ReplyAction="http://Galdalin.Net/Portal/IAdminService/IAdminService/UpdateCustomFirmNameResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(SystemFaultContract), Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/UpdateCustomFirmNameSystemFaultContractFault", Name="SystemFaultContract", Namespace="http://Galdalin.Net/Portal/SystemFault")]
        [System.ServiceModel.FaultContractAttribute(typeof(ValidationFault), Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/UpdateCustomFirmNameValidationFaultFault", Name="ValidationFault", Namespace="http://www.microsoft.com/practices/EnterpriseLibrary/2007/01/wcf/validation")]
        void UpdateCustomFirmName(string CustomFirmName, bool isAccountLicensedForIntegratedPortal);

        [System.ServiceModel.OperationContractAttribute(Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/DeleteFirmLogo", ReplyAction="http://Galdalin.Net/Portal/IAdminService/IAdminService/DeleteFirmLogoResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(SystemFaultContract), Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/DeleteFirmLogoSystemFaultContractFault", Name="SystemFaultContract", Namespace="http://Galdalin.Net/Portal/SystemFault")]
        [System.ServiceModel.FaultContractAttribute(typeof(ValidationFault), Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/DeleteFirmLogoValidationFaultFault", Name="ValidationFault", Namespace="http://www.microsoft.com/practices/EnterpriseLibrary/2007/01/wcf/validation")]
        void DeleteFirmLogo(long firmIntID);

        [System.ServiceModel.OperationContractAttribute(Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/RestDeleteFirmLogo", ReplyAction="http://Galdalin.Net/Portal/IAdminService/IAdminService/RestDeleteFirmLogoResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(SystemFaultContract), Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/RestDeleteFirmLogoSystemFaultContractFault", Name="SystemFaultContract", Namespace="http://Galdalin.Net/Portal/SystemFault")]
        [System.ServiceModel.FaultContractAttribute(typeof(ValidationFault), Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/RestDeleteFirmLogoValidationFaultFault", Name="ValidationFault", Namespace="http://www.microsoft.com/practices/EnterpriseLibrary/2007/01/wcf/validation")]
        void RestDeleteFirmLogo();

        [System.ServiceModel.OperationContractAttribute(Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/GetFirmLogoByFirmIntID", ReplyAction="http://Galdalin.Net/Portal/IAdminService/IAdminService/GetFirmLogoByFirmIntIDResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(SystemFaultContract), Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/GetFirmLogoByFirmIntIDSystemFaultContractFault", Name="SystemFaultContract", Namespace="http://Galdalin.Net/Portal/SystemFault")]
        [System.ServiceModel.FaultContractAttribute(typeof(ValidationFault), Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/GetFirmLogoByFirmIntIDValidationFaultFault", Name="ValidationFault", Namespace="http://www.microsoft.com/practices/EnterpriseLibrary/2007/01/wcf/validation")]
        FirmLogo GetFirmLogoByFirmIntID(long FirmIntID, bool isPortalLicenseOnly);

        [System.ServiceModel.OperationContractAttribute(Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/RestGetFirmLogoByFirmIntId", ReplyAction="http://Galdalin.Net/Portal/IAdminService/IAdminService/RestGetFirmLogoByFirmIntIdResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(SystemFaultContract), Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/RestGetFirmLogoByFirmIntIdSystemFaultContractFault", Name="SystemFaultContract", Namespace="http://Galdalin.Net/Portal/SystemFault")]
        [System.ServiceModel.FaultContractAttribute(typeof(ValidationFault), Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/RestGetFirmLogoByFirmIntIdValidationFaultFault", Name="ValidationFault", Namespace="http://www.microsoft.com/practices/EnterpriseLibrary/2007/01/wcf/validation")]
        FirmLogo RestGetFirmLogoByFirmIntId();

        [System.ServiceModel.OperationContractAttribute(Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/CreateUserLogo", ReplyAction="http://Galdalin.Net/Portal/IAdminService/IAdminService/CreateUserLogoResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(SystemFaultContract), Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/CreateUserLogoSystemFaultContractFault", Name="SystemFaultContract", Namespace="http://Galdalin.Net/Portal/SystemFault")]
        [System.ServiceModel.FaultContractAttribute(typeof(ValidationFault), Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/CreateUserLogoValidationFaultFault", Name="ValidationFault", Namespace="http://www.microsoft.com/practices/EnterpriseLibrary/2007/01/wcf/validation")]
        long CreateUserLogo(UserLogo userLogo);

        [System.ServiceModel.OperationContractAttribute(Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/DeleteUserLogo", ReplyAction="http://Galdalin.Net/Portal/IAdminService/IAdminService/DeleteUserLogoResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(SystemFaultContract), Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/DeleteUserLogoSystemFaultContractFault", Name="SystemFaultContract", Namespace="http://Galdalin.Net/Portal/SystemFault")]
        [System.ServiceModel.FaultContractAttribute(typeof(ValidationFault), Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/DeleteUserLogoValidationFaultFault", Name="ValidationFault", Namespace="http://www.microsoft.com/practices/EnterpriseLibrary/2007/01/wcf/validation")]
        void DeleteUserLogo(long userIntID);

        [System.ServiceModel.OperationContractAttribute(Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/GetUserLogoByFirmIntIDAndUserIntID", ReplyAction="http://Galdalin.Net/Portal/IAdminService/IAdminService/GetUserLogoByFirmIntIDAndUserIntIDResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(SystemFaultContract), Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/GetUserLogoByFirmIntIDAndUserIntIDSystemFaultContractFault", Name="SystemFaultContract", Namespace="http://Galdalin.Net/Portal/SystemFault")]
        [System.ServiceModel.FaultContractAttribute(typeof(ValidationFault), Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/GetUserLogoByFirmIntIDAndUserIntIDValidationFaultFault", Name="ValidationFault", Namespace="http://www.microsoft.com/practices/EnterpriseLibrary/2007/01/wcf/validation")]
        UserLogo GetUserLogoByFirmIntIDAndUserIntID(long FirmIntID, long userIntID);

        [System.ServiceModel.OperationContractAttribute(Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/SynchronizeCollaborationFolderTemplates", ReplyAction="http://Galdalin.Net/Portal/IAdminService/IAdminService/SynchronizeCollaborationFolderTemplatesResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(SystemFaultContract), Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/SynchronizeCollaborationFolderTemplatesSystemFaultContractFault", Name="SystemFaultContract", Namespace="http://Galdalin.Net/Portal/SystemFault")]
        [System.ServiceModel.FaultContractAttribute(typeof(ValidationFault), Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/SynchronizeCollaborationFolderTemplatesValidationFaultFault", Name="ValidationFault", Namespace="http://www.microsoft.com/practices/EnterpriseLibrary/2007/01/wcf/validation")]
        void SynchronizeCollaborationFolderTemplates(long firmIntID, CollaborationFolderTemplateList documentCollaborationFdrTemplateList);

        [System.ServiceModel.OperationContractAttribute(Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/SynchronizeCollaborationFolderTemplate", ReplyAction="http://Galdalin.Net/Portal/IAdminService/IAdminService/SynchronizeCollaborationFolderTemplateResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(SystemFaultContract), Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/SynchronizeCollaborationFolderTemplateSystemFaultContractFault", Name="SystemFaultContract", Namespace="http://Galdalin.Net/Portal/SystemFault")]
        [System.ServiceModel.FaultContractAttribute(typeof(ValidationFault), Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/SynchronizeCollaborationFolderTemplateValidationFaultFault", Name="ValidationFault", Namespace="http://www.microsoft.com/practices/EnterpriseLibrary/2007/01/wcf/validation")]
        void SynchronizeCollaborationFolderTemplate(long firmIntID, CollaborationFolderTemplate documentCollaborationFdrTemplate);

        [System.ServiceModel.OperationContractAttribute(Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/CreateCollaborationFolderTemplate", ReplyAction="http://Galdalin.Net/Portal/IAdminService/IAdminService/CreateCollaborationFolderTemplateResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(SystemFaultContract), Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/CreateCollaborationFolderTemplateSystemFaultContractFault", Name="SystemFaultContract", Namespace="http://Galdalin.Net/Portal/SystemFault")]
        [System.ServiceModel.FaultContractAttribute(typeof(ValidationFault), Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/CreateCollaborationFolderTemplateValidationFaultFault", Name="ValidationFault", Namespace="http://www.microsoft.com/practices/EnterpriseLibrary/2007/01/wcf/validation")]
        long CreateCollaborationFolderTemplate(CollaborationFolderTemplate collaborationFolderTemplate);

        [System.ServiceModel.OperationContractAttribute(Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/UpdateCollaborationFolderTemplate", ReplyAction="http://Galdalin.Net/Portal/IAdminService/IAdminService/UpdateCollaborationFolderTemplateResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(SystemFaultContract), Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/UpdateCollaborationFolderTemplateSystemFaultContractFault", Name="SystemFaultContract", Namespace="http://Galdalin.Net/Portal/SystemFault")]
        [System.ServiceModel.FaultContractAttribute(typeof(ValidationFault), Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/UpdateCollaborationFolderTemplateValidationFaultFault", Name="ValidationFault", Namespace="http://www.microsoft.com/practices/EnterpriseLibrary/2007/01/wcf/validation")]
        void UpdateCollaborationFolderTemplate(CollaborationFolderTemplate collaborationFolderTemplate);

        [System.ServiceModel.OperationContractAttribute(Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/DeleteCollaborationFolderTemplate", ReplyAction="http://Galdalin.Net/Portal/IAdminService/IAdminService/DeleteCollaborationFolderTemplateResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(SystemFaultContract), Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/DeleteCollaborationFolderTemplateSystemFaultContractFault", Name="SystemFaultContract", Namespace="http://Galdalin.Net/Portal/SystemFault")]
        [System.ServiceModel.FaultContractAttribute(typeof(ValidationFault), Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/DeleteCollaborationFolderTemplateValidationFaultFault", Name="ValidationFault", Namespace="http://www.microsoft.com/practices/EnterpriseLibrary/2007/01/wcf/validation")]
        void DeleteCollaborationFolderTemplate(long firmIntID, long collaborationFolderTemplateIntID, byte[] timestamp);

        [System.ServiceModel.OperationContractAttribute(Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/DeleteCollaborationFolderTemplates", ReplyAction="http://Galdalin.Net/Portal/IAdminService/IAdminService/DeleteCollaborationFolderTemplatesResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(SystemFaultContract), Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/DeleteCollaborationFolderTemplatesSystemFaultContractFault", Name="SystemFaultContract", Namespace="http://Galdalin.Net/Portal/SystemFault")]
        [System.ServiceModel.FaultContractAttribute(typeof(ValidationFault), Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/DeleteCollaborationFolderTemplatesValidationFaultFault", Name="ValidationFault", Namespace="http://www.microsoft.com/practices/EnterpriseLibrary/2007/01/wcf/validation")]
        void DeleteCollaborationFolderTemplates(CollaborationFolderTemplateList folderList);

        [System.ServiceModel.OperationContractAttribute(Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/DeleteCollaborationFolderTemplateDetail", ReplyAction="http://Galdalin.Net/Portal/IAdminService/IAdminService/DeleteCollaborationFolderTemplateDetailResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(SystemFaultContract), Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/DeleteCollaborationFolderTemplateDetailSystemFaultContractFault", Name="SystemFaultContract", Namespace="http://Galdalin.Net/Portal/SystemFault")]
        [System.ServiceModel.FaultContractAttribute(typeof(ValidationFault), Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/DeleteCollaborationFolderTemplateDetailValidationFaultFault", Name="ValidationFault", Namespace="http://www.microsoft.com/practices/EnterpriseLibrary/2007/01/wcf/validation")]
        void DeleteCollaborationFolderTemplateDetail(long firmIntID, long collaborationFolderTemplateDetailIntID, byte[] timestamp);

        [System.ServiceModel.OperationContractAttribute(Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/GetCollaborationFolderTemplateByFolderTemplate", ReplyAction="http://Galdalin.Net/Portal/IAdminService/IAdminService/GetCollaborationFolderTemplateByFolderTemplateResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(SystemFaultContract), Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/GetCollaborationFolderTemplateByFolderTemplateSystemFaultContractFault", Name="SystemFaultContract", Namespace="http://Galdalin.Net/Portal/SystemFault")]
        [System.ServiceModel.FaultContractAttribute(typeof(ValidationFault), Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/GetCollaborationFolderTemplateByFolderTemplateValidationFaultFault", Name="ValidationFault", Namespace="http://www.microsoft.com/practices/EnterpriseLibrary/2007/01/wcf/validation")]
        CollaborationFolderTemplateList GetCollaborationFolderTemplateByFolderTemplate(CollaborationFolderTemplate collaborationFolderTemplate, SearchType searchType);

        [System.ServiceModel.OperationContractAttribute(Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/GetCurrentFirmFolderTemplates", ReplyAction="http://Galdalin.Net/Portal/IAdminService/IAdminService/GetCurrentFirmFolderTemplatesResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(SystemFaultContract), Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/GetCurrentFirmFolderTemplatesSystemFaultContractFault", Name="SystemFaultContract", Namespace="http://Galdalin.Net/Portal/SystemFault")]
        [System.ServiceModel.FaultContractAttribute(typeof(ValidationFault), Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/GetCurrentFirmFolderTemplatesValidationFaultFault", Name="ValidationFault", Namespace="http://www.microsoft.com/practices/EnterpriseLibrary/2007/01/wcf/validation")]
        CollaborationFolderTemplateList GetCurrentFirmFolderTemplates(SearchType searchType);

        [System.ServiceModel.OperationContractAttribute(Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/CreatePortalCustomFolder", ReplyAction="http://Galdalin.Net/Portal/IAdminService/IAdminService/CreatePortalCustomFolderResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(SystemFaultContract), Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/CreatePortalCustomFolderSystemFaultContractFault", Name="SystemFaultContract", Namespace="http://Galdalin.Net/Portal/SystemFault")]
        [System.ServiceModel.FaultContractAttribute(typeof(ValidationFault), Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/CreatePortalCustomFolderValidationFaultFault", Name="ValidationFault", Namespace="http://www.microsoft.com/practices/EnterpriseLibrary/2007/01/wcf/validation")]
        void CreatePortalCustomFolder(PortalCustomFolderList portalCustomFolderList);

        [System.ServiceModel.OperationContractAttribute(Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/CreateCustomFolder", ReplyAction="http://Galdalin.Net/Portal/IAdminService/IAdminService/CreateCustomFolderResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(SystemFaultContract), Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/CreateCustomFolderSystemFaultContractFault", Name="SystemFaultContract", Namespace="http://Galdalin.Net/Portal/SystemFault")]
        [System.ServiceModel.FaultContractAttribute(typeof(ValidationFault), Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/CreateCustomFolderValidationFaultFault", Name="ValidationFault", Namespace="http://www.microsoft.com/practices/EnterpriseLibrary/2007/01/wcf/validation")]
        long CreateCustomFolder(PortalCustomFolder portalCustomFolder);

        [System.ServiceModel.OperationContractAttribute(Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/UpdatePortalCustomFolder", ReplyAction="http://Galdalin.Net/Portal/IAdminService/IAdminService/UpdatePortalCustomFolderResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(SystemFaultContract), Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/UpdatePortalCustomFolderSystemFaultContractFault", Name="SystemFaultContract", Namespace="http://Galdalin.Net/Portal/SystemFault")]
        [System.ServiceModel.FaultContractAttribute(typeof(ValidationFault), Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/UpdatePortalCustomFolderValidationFaultFault", Name="ValidationFault", Namespace="http://www.microsoft.com/practices/EnterpriseLibrary/2007/01/wcf/validation")]
        void UpdatePortalCustomFolder(PortalCustomFolderList portalCustomFolderList);

        [System.ServiceModel.OperationContractAttribute(Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/UpdateCustomFolder", ReplyAction="http://Galdalin.Net/Portal/IAdminService/IAdminService/UpdateCustomFolderResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(SystemFaultContract), Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/UpdateCustomFolderSystemFaultContractFault", Name="SystemFaultContract", Namespace="http://Galdalin.Net/Portal/SystemFault")]
        [System.ServiceModel.FaultContractAttribute(typeof(ValidationFault), Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/UpdateCustomFolderValidationFaultFault", Name="ValidationFault", Namespace="http://www.microsoft.com/practices/EnterpriseLibrary/2007/01/wcf/validation")]
        void UpdateCustomFolder(PortalCustomFolder portalCustomFolder);

        [System.ServiceModel.OperationContractAttribute(Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/DeletePortalCustomFolder", ReplyAction="http://Galdalin.Net/Portal/IAdminService/IAdminService/DeletePortalCustomFolderResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(SystemFaultContract), Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/DeletePortalCustomFolderSystemFaultContractFault", Name="SystemFaultContract", Namespace="http://Galdalin.Net/Portal/SystemFault")]
        [System.ServiceModel.FaultContractAttribute(typeof(ValidationFault), Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/DeletePortalCustomFolderValidationFaultFault", Name="ValidationFault", Namespace="http://www.microsoft.com/practices/EnterpriseLibrary/2007/01/wcf/validation")]
        void DeletePortalCustomFolder(long firmIntID, long portalCustomFolderIntID, byte[] timeStamp);

        [System.ServiceModel.OperationContractAttribute(Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/DeletePortalCustomFolderByPortalCustomFolderGuid", ReplyAction="http://Galdalin.Net/Portal/IAdminService/IAdminService/DeletePortalCustomFolderByPortalCustomFolderGuidResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(SystemFaultContract), Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/DeletePortalCustomFolderByPortalCustomFolderGuidSystemFaultContractFault", Name="SystemFaultContract", Namespace="http://Galdalin.Net/Portal/SystemFault")]
        [System.ServiceModel.FaultContractAttribute(typeof(ValidationFault), Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/DeletePortalCustomFolderByPortalCustomFolderGuidValidationFaultFault", Name="ValidationFault", Namespace="http://www.microsoft.com/practices/EnterpriseLibrary/2007/01/wcf/validation")]
        void DeletePortalCustomFolderByPortalCustomFolderGuid(System.Guid guidName);

        [System.ServiceModel.OperationContractAttribute(Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/GetPortalCustomFolderByPortalCustomFolderIntID", ReplyAction="http://Galdalin.Net/Portal/IAdminService/IAdminService/GetPortalCustomFolderByPortalCustomFolderIntIDResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(SystemFaultContract), Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/GetPortalCustomFolderByPortalCustomFolderIntIDSystemFaultContractFault", Name="SystemFaultContract", Namespace="http://Galdalin.Net/Portal/SystemFault")]
        [System.ServiceModel.FaultContractAttribute(typeof(ValidationFault), Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/GetPortalCustomFolderByPortalCustomFolderIntIDValidationFaultFault", Name="ValidationFault", Namespace="http://www.microsoft.com/practices/EnterpriseLibrary/2007/01/wcf/validation")]
        PortalCustomFolder GetPortalCustomFolderByPortalCustomFolderIntID(long portalCustomFolderIntID);

        [System.ServiceModel.OperationContractAttribute(Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/GetUserAreaByFolderGuid", ReplyAction="http://Galdalin.Net/Portal/IAdminService/IAdminService/GetUserAreaByFolderGuidResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(SystemFaultContract), Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/GetUserAreaByFolderGuidSystemFaultContractFault", Name="SystemFaultContract", Namespace="http://Galdalin.Net/Portal/SystemFault")]
        [System.ServiceModel.FaultContractAttribute(typeof(ValidationFault), Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/GetUserAreaByFolderGuidValidationFaultFault", Name="ValidationFault", Namespace="http://www.microsoft.com/practices/EnterpriseLibrary/2007/01/wcf/validation")]
        bool GetUserAreaByFolderGuid(System.Guid folderGuid);

        [System.ServiceModel.OperationContractAttribute(Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/CreateClientAreaFolder", ReplyAction="http://Galdalin.Net/Portal/IAdminService/IAdminService/CreateClientAreaFolderResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(SystemFaultContract), Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/CreateClientAreaFolderSystemFaultContractFault", Name="SystemFaultContract", Namespace="http://Galdalin.Net/Portal/SystemFault")]
        [System.ServiceModel.FaultContractAttribute(typeof(ValidationFault), Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/CreateClientAreaFolderValidationFaultFault", Name="ValidationFault", Namespace="http://www.microsoft.com/practices/EnterpriseLibrary/2007/01/wcf/validation")]
        void CreateClientAreaFolder(ClientAreaFolderList clientAreaFolderList);

        [System.ServiceModel.OperationContractAttribute(Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/UpdateClientAreaFolder", ReplyAction="http://Galdalin.Net/Portal/IAdminService/IAdminService/UpdateClientAreaFolderResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(SystemFaultContract), Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/UpdateClientAreaFolderSystemFaultContractFault", Name="SystemFaultContract", Namespace="http://Galdalin.Net/Portal/SystemFault")]
        [System.ServiceModel.FaultContractAttribute(typeof(ValidationFault), Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/UpdateClientAreaFolderValidationFaultFault", Name="ValidationFault", Namespace="http://www.microsoft.com/practices/EnterpriseLibrary/2007/01/wcf/validation")]
        void UpdateClientAreaFolder(ClientAreaFolderList clientAreaFolderList);

        [System.ServiceModel.OperationContractAttribute(Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/DeleteClientAreaFolder", ReplyAction="http://Galdalin.Net/Portal/IAdminService/IAdminService/DeleteClientAreaFolderResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(SystemFaultContract), Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/DeleteClientAreaFolderSystemFaultContractFault", Name="SystemFaultContract", Namespace="http://Galdalin.Net/Portal/SystemFault")]
        [System.ServiceModel.FaultContractAttribute(typeof(ValidationFault), Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/DeleteClientAreaFolderValidationFaultFault", Name="ValidationFault", Namespace="http://www.microsoft.com/practices/EnterpriseLibrary/2007/01/wcf/validation")]
        void DeleteClientAreaFolder(long firmIntID, long clientAreaFolderIntID, byte[] timestamp);

        [System.ServiceModel.OperationContractAttribute(Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/GetClientAreaFolderByFirmIntIDPortalIntID", ReplyAction="http://Galdalin.Net/Portal/IAdminService/IAdminService/GetClientAreaFolderByFirmIntIDPortalIntIDResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(SystemFaultContract), Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/GetClientAreaFolderByFirmIntIDPortalIntIDSystemFaultContractFault", Name="SystemFaultContract", Namespace="http://Galdalin.Net/Portal/SystemFault")]
        [System.ServiceModel.FaultContractAttribute(typeof(ValidationFault), Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/GetClientAreaFolderByFirmIntIDPortalIntIDValidationFaultFault", Name="ValidationFault", Namespace="http://www.microsoft.com/practices/EnterpriseLibrary/2007/01/wcf/validation")]
        ClientAreaFolderList GetClientAreaFolderByFirmIntIDPortalIntID(long firmIntID, long portalIntID);

        [System.ServiceModel.OperationContractAttribute(Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/GetClientAreaFolderByFirmIntIDPortalIntIDUserIntID", ReplyAction="http://Galdalin.Net/Portal/IAdminService/IAdminService/GetClientAreaFolderByFirmIntIDPortalIntIDUserIntIDResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(SystemFaultContract), Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/GetClientAreaFolderByFirmIntIDPortalIntIDUserIntIDSystemFaultContractFault", Name="SystemFaultContract", Namespace="http://Galdalin.Net/Portal/SystemFault")]
        [System.ServiceModel.FaultContractAttribute(typeof(ValidationFault), Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/GetClientAreaFolderByFirmIntIDPortalIntIDUserIntIDValidationFaultFault", Name="ValidationFault", Namespace="http://www.microsoft.com/practices/EnterpriseLibrary/2007/01/wcf/validation")]
        ClientAreaFolderList GetClientAreaFolderByFirmIntIDPortalIntIDUserIntID(long firmIntID, long portalIntID, long userIntID);

        [System.ServiceModel.OperationContractAttribute(Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/CreateCaptcha", ReplyAction="http://Galdalin.Net/Portal/IAdminService/IAdminService/CreateCaptchaResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(SystemFaultContract), Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/CreateCaptchaSystemFaultContractFault", Name="SystemFaultContract", Namespace="http://Galdalin.Net/Portal/SystemFault")]
        [System.ServiceModel.FaultContractAttribute(typeof(ValidationFault), Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/CreateCaptchaValidationFaultFault", Name="ValidationFault", Namespace="http://www.microsoft.com/practices/EnterpriseLibrary/2007/01/wcf/validation")]
        Captcha CreateCaptcha();

        [System.ServiceModel.OperationContractAttribute(Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/ForgotPassword", ReplyAction="http://Galdalin.Net/Portal/IAdminService/IAdminService/ForgotPasswordResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(SystemFaultContract), Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/ForgotPasswordSystemFaultContractFault", Name="SystemFaultContract", Namespace="http://Galdalin.Net/Portal/SystemFault")]
        [System.ServiceModel.FaultContractAttribute(typeof(ValidationFault), Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/ForgotPasswordValidationFaultFault", Name="ValidationFault", Namespace="http://www.microsoft.com/practices/EnterpriseLibrary/2007/01/wcf/validation")]
        bool ForgotPassword(string emailAddress, System.Guid captchaGuid, string captchaLetters);

        [System.ServiceModel.OperationContractAttribute(Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/EmailForgotPassword", ReplyAction="http://Galdalin.Net/Portal/IAdminService/IAdminService/EmailForgotPasswordResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(SystemFaultContract), Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/EmailForgotPasswordSystemFaultContractFault", Name="SystemFaultContract", Namespace="http://Galdalin.Net/Portal/SystemFault")]
        [System.ServiceModel.FaultContractAttribute(typeof(ValidationFault), Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/EmailForgotPasswordValidationFaultFault", Name="ValidationFault", Namespace="http://www.microsoft.com/practices/EnterpriseLibrary/2007/01/wcf/validation")]
        void EmailForgotPassword(string emailAddress, System.Guid firmGUID);

        [System.ServiceModel.OperationContractAttribute(Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/UserForgotPassword", ReplyAction="http://Galdalin.Net/Portal/IAdminService/IAdminService/UserForgotPasswordResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(SystemFaultContract), Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/UserForgotPasswordSystemFaultContractFault", Name="SystemFaultContract", Namespace="http://Galdalin.Net/Portal/SystemFault")]
        [System.ServiceModel.FaultContractAttribute(typeof(ValidationFault), Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/UserForgotPasswordValidationFaultFault", Name="ValidationFault", Namespace="http://www.microsoft.com/practices/EnterpriseLibrary/2007/01/wcf/validation")]
        void UserForgotPassword(string emailAddress, System.Guid firmGUID);

        [System.ServiceModel.OperationContractAttribute(Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/ForgotPasswordWithNoCaptcha", ReplyAction="http://Galdalin.Net/Portal/IAdminService/IAdminService/ForgotPasswordWithNoCaptchaResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(SystemFaultContract), Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/ForgotPasswordWithNoCaptchaSystemFaultContractFault", Name="SystemFaultContract", Namespace="http://Galdalin.Net/Portal/SystemFault")]
        [System.ServiceModel.FaultContractAttribute(typeof(ValidationFault), Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/ForgotPasswordWithNoCaptchaValidationFaultFault", Name="ValidationFault", Namespace="http://www.microsoft.com/practices/EnterpriseLibrary/2007/01/wcf/validation")]
        bool ForgotPasswordWithNoCaptcha(string emailAddress);

        [System.ServiceModel.OperationContractAttribute(Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/CreateSecurityGroup", ReplyAction="http://Galdalin.Net/Portal/IAdminService/IAdminService/CreateSecurityGroupResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(SystemFaultContract), Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/CreateSecurityGroupSystemFaultContractFault", Name="SystemFaultContract", Namespace="http://Galdalin.Net/Portal/SystemFault")]
        [System.ServiceModel.FaultContractAttribute(typeof(ValidationFault), Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/CreateSecurityGroupValidationFaultFault", Name="ValidationFault", Namespace="http://www.microsoft.com/practices/EnterpriseLibrary/2007/01/wcf/validation")]
        long CreateSecurityGroup(SecurityGroup securityGroup);

        [System.ServiceModel.OperationContractAttribute(Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/CopySecurityGroup", ReplyAction="http://Galdalin.Net/Portal/IAdminService/IAdminService/CopySecurityGroupResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(SystemFaultContract), Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/CopySecurityGroupSystemFaultContractFault", Name="SystemFaultContract", Namespace="http://Galdalin.Net/Portal/SystemFault")]
        [System.ServiceModel.FaultContractAttribute(typeof(ValidationFault), Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/CopySecurityGroupValidationFaultFault", Name="ValidationFault", Namespace="http://www.microsoft.com/practices/EnterpriseLibrary/2007/01/wcf/validation")]
        void CopySecurityGroup(longList portalList, SecurityGroup securityGroup);

        [System.ServiceModel.OperationContractAttribute(Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/UpdateSecurityGroup", ReplyAction="http://Galdalin.Net/Portal/IAdminService/IAdminService/UpdateSecurityGroupResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(SystemFaultContract), Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/UpdateSecurityGroupSystemFaultContractFault", Name="SystemFaultContract", Namespace="http://Galdalin.Net/Portal/SystemFault")]
        [System.ServiceModel.FaultContractAttribute(typeof(ValidationFault), Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/UpdateSecurityGroupValidationFaultFault", Name="ValidationFault", Namespace="http://www.microsoft.com/practices/EnterpriseLibrary/2007/01/wcf/validation")]
        void UpdateSecurityGroup(SecurityGroup securityGroup);

        [System.ServiceModel.OperationContractAttribute(Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/DeleteSecurityGroup", ReplyAction="http://Galdalin.Net/Portal/IAdminService/IAdminService/DeleteSecurityGroupResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(SystemFaultContract), Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/DeleteSecurityGroupSystemFaultContractFault", Name="SystemFaultContract", Namespace="http://Galdalin.Net/Portal/SystemFault")]
        [System.ServiceModel.FaultContractAttribute(typeof(ValidationFault), Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/DeleteSecurityGroupValidationFaultFault", Name="ValidationFault", Namespace="http://www.microsoft.com/practices/EnterpriseLibrary/2007/01/wcf/validation")]
        void DeleteSecurityGroup(long firmIntID, long securityGroupIntID, byte[] timeStamp);

        [System.ServiceModel.OperationContractAttribute(Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/DeleteSecurityGroups", ReplyAction="http://Galdalin.Net/Portal/IAdminService/IAdminService/DeleteSecurityGroupsResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(SystemFaultContract), Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/DeleteSecurityGroupsSystemFaultContractFault", Name="SystemFaultContract", Namespace="http://Galdalin.Net/Portal/SystemFault")]
        [System.ServiceModel.FaultContractAttribute(typeof(ValidationFault), Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/DeleteSecurityGroupsValidationFaultFault", Name="ValidationFault", Namespace="http://www.microsoft.com/practices/EnterpriseLibrary/2007/01/wcf/validation")]
        void DeleteSecurityGroups(SecurityGroupList securityGroups);

        [System.ServiceModel.OperationContractAttribute(Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/DeleteSecurityGroupDetail", ReplyAction="http://Galdalin.Net/Portal/IAdminService/IAdminService/DeleteSecurityGroupDetailResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(SystemFaultContract), Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/DeleteSecurityGroupDetailSystemFaultContractFault", Name="SystemFaultContract", Namespace="http://Galdalin.Net/Portal/SystemFault")]
        [System.ServiceModel.FaultContractAttribute(typeof(ValidationFault), Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/DeleteSecurityGroupDetailValidationFaultFault", Name="ValidationFault", Namespace="http://www.microsoft.com/practices/EnterpriseLibrary/2007/01/wcf/validation")]
        void DeleteSecurityGroupDetail(long securityGroupDetailIntID, byte[] timeStamp);

        [System.ServiceModel.OperationContractAttribute(Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/GetSecurityGroupByFirmIntIDAndPortalIntID", ReplyAction="http://Galdalin.Net/Portal/IAdminService/IAdminService/GetSecurityGroupByFirmIntIDAndPortalIntIDResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(SystemFaultContract), Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/GetSecurityGroupByFirmIntIDAndPortalIntIDSystemFaultContractFault", Name="SystemFaultContract", Namespace="http://Galdalin.Net/Portal/SystemFault")]
        [System.ServiceModel.FaultContractAttribute(typeof(ValidationFault), Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/GetSecurityGroupByFirmIntIDAndPortalIntIDValidationFaultFault", Name="ValidationFault", Namespace="http://www.microsoft.com/practices/EnterpriseLibrary/2007/01/wcf/validation")]
        SecurityGroupList GetSecurityGroupByFirmIntIDAndPortalIntID(long firmIntID, System.Nullable<long> portalIntID);

        [System.ServiceModel.OperationContractAttribute(Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/GetSecurityGroupByFirmIntID", ReplyAction="http://Galdalin.Net/Portal/IAdminService/IAdminService/GetSecurityGroupByFirmIntIDResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(SystemFaultContract), Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/GetSecurityGroupByFirmIntIDSystemFaultContractFault", Name="SystemFaultContract", Namespace="http://Galdalin.Net/Portal/SystemFault")]
        [System.ServiceModel.FaultContractAttribute(typeof(ValidationFault), Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/GetSecurityGroupByFirmIntIDValidationFaultFault", Name="ValidationFault", Namespace="http://www.microsoft.com/practices/EnterpriseLibrary/2007/01/wcf/validation")]
        SecurityGroupList GetSecurityGroupByFirmIntID(long firmIntID, SecurityGroupType securityGroupType);

        [System.ServiceModel.OperationContractAttribute(Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/GetSecurityGroupByPortalIntID", ReplyAction="http://Galdalin.Net/Portal/IAdminService/IAdminService/GetSecurityGroupByPortalIntIDResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(SystemFaultContract), Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/GetSecurityGroupByPortalIntIDSystemFaultContractFault", Name="SystemFaultContract", Namespace="http://Galdalin.Net/Portal/SystemFault")]
        [System.ServiceModel.FaultContractAttribute(typeof(ValidationFault), Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/GetSecurityGroupByPortalIntIDValidationFaultFault", Name="ValidationFault", Namespace="http://www.microsoft.com/practices/EnterpriseLibrary/2007/01/wcf/validation")]
        SecurityGroupList GetSecurityGroupByPortalIntID(long firmIntID, long portalIntID);

        [System.ServiceModel.OperationContractAttribute(Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/GetSecurityGroupModuleByAreaCode", ReplyAction="http://Galdalin.Net/Portal/IAdminService/IAdminService/GetSecurityGroupModuleByAreaCodeResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(SystemFaultContract), Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/GetSecurityGroupModuleByAreaCodeSystemFaultContractFault", Name="SystemFaultContract", Namespace="http://Galdalin.Net/Portal/SystemFault")]
        [System.ServiceModel.FaultContractAttribute(typeof(ValidationFault), Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/GetSecurityGroupModuleByAreaCodeValidationFaultFault", Name="ValidationFault", Namespace="http://www.microsoft.com/practices/EnterpriseLibrary/2007/01/wcf/validation")]
        SecurityGroupModuleList GetSecurityGroupModuleByAreaCode(string areaCode);

        [System.ServiceModel.OperationContractAttribute(Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/GetSecurityGroupByFirmIntIDUserIntID", ReplyAction="http://Galdalin.Net/Portal/IAdminService/IAdminService/GetSecurityGroupByFirmIntIDUserIntIDResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(SystemFaultContract), Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/GetSecurityGroupByFirmIntIDUserIntIDSystemFaultContractFault", Name="SystemFaultContract", Namespace="http://Galdalin.Net/Portal/SystemFault")]
        [System.ServiceModel.FaultContractAttribute(typeof(ValidationFault), Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/GetSecurityGroupByFirmIntIDUserIntIDValidationFaultFault", Name="ValidationFault", Namespace="http://www.microsoft.com/practices/EnterpriseLibrary/2007/01/wcf/validation")]
        SecurityGroupList GetSecurityGroupByFirmIntIDUserIntID(long firmIntID, long userIntID);

        [System.ServiceModel.OperationContractAttribute(Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/GetSecurityGroupBySecurityGroupIntID", ReplyAction="http://Galdalin.Net/Portal/IAdminService/IAdminService/GetSecurityGroupBySecurityGroupIntIDResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(SystemFaultContract), Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/GetSecurityGroupBySecurityGroupIntIDSystemFaultContractFault", Name="SystemFaultContract", Namespace="http://Galdalin.Net/Portal/SystemFault")]
        [System.ServiceModel.FaultContractAttribute(typeof(ValidationFault), Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/GetSecurityGroupBySecurityGroupIntIDValidationFaultFault", Name="ValidationFault", Namespace="http://www.microsoft.com/practices/EnterpriseLibrary/2007/01/wcf/validation")]
        SecurityGroupList GetSecurityGroupBySecurityGroupIntID(long securityGroupIntID);

        [System.ServiceModel.OperationContractAttribute(Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/GetPermissions", ReplyAction="http://Galdalin.Net/Portal/IAdminService/IAdminService/GetPermissionsResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(SystemFaultContract), Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/GetPermissionsSystemFaultContractFault", Name="SystemFaultContract", Namespace="http://Galdalin.Net/Portal/SystemFault")]
        [System.ServiceModel.FaultContractAttribute(typeof(ValidationFault), Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/GetPermissionsValidationFaultFault", Name="ValidationFault", Namespace="http://www.microsoft.com/practices/EnterpriseLibrary/2007/01/wcf/validation")]
        SecurityGroupPermissionList GetPermissions(long userIntID);

        [System.ServiceModel.OperationContractAttribute(Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/GetPermissionsByPortalIntID", ReplyAction="http://Galdalin.Net/Portal/IAdminService/IAdminService/GetPermissionsByPortalIntIDResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(SystemFaultContract), Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/GetPermissionsByPortalIntIDSystemFaultContractFault", Name="SystemFaultContract", Namespace="http://Galdalin.Net/Portal/SystemFault")]
        [System.ServiceModel.FaultContractAttribute(typeof(ValidationFault), Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/GetPermissionsByPortalIntIDValidationFaultFault", Name="ValidationFault", Namespace="http://www.microsoft.com/practices/EnterpriseLibrary/2007/01/wcf/validation")]
        SecurityGroupPermissionList GetPermissionsByPortalIntID(long userIntID, long portalIntID);

        [System.ServiceModel.OperationContractAttribute(Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/GetPermissionsByModuleCode", ReplyAction="http://Galdalin.Net/Portal/IAdminService/IAdminService/GetPermissionsByModuleCodeResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(SystemFaultContract), Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/GetPermissionsByModuleCodeSystemFaultContractFault", Name="SystemFaultContract", Namespace="http://Galdalin.Net/Portal/SystemFault")]
        [System.ServiceModel.FaultContractAttribute(typeof(ValidationFault), Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/GetPermissionsByModuleCodeValidationFaultFault", Name="ValidationFault", Namespace="http://www.microsoft.com/practices/EnterpriseLibrary/2007/01/wcf/validation")]
        SecurityGroupPermissionList GetPermissionsByModuleCode(long userIntID, int moduleCode);

        [System.ServiceModel.OperationContractAttribute(Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/GetPermissionByPortalIntID", ReplyAction="http://Galdalin.Net/Portal/IAdminService/IAdminService/GetPermissionByPortalIntIDResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(SystemFaultContract), Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/GetPermissionByPortalIntIDSystemFaultContractFault", Name="SystemFaultContract", Namespace="http://Galdalin.Net/Portal/SystemFault")]
        [System.ServiceModel.FaultContractAttribute(typeof(ValidationFault), Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/GetPermissionByPortalIntIDValidationFaultFault", Name="ValidationFault", Namespace="http://www.microsoft.com/practices/EnterpriseLibrary/2007/01/wcf/validation")]
        SecurityGroupPermission GetPermissionByPortalIntID(long userIntID, long portalIntID, int moduleCode);

        [System.ServiceModel.OperationContractAttribute(Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/GetSecurityGroupPermissionByUserIntIDAndFirmIntID", ReplyAction="http://Galdalin.Net/Portal/IAdminService/IAdminService/GetSecurityGroupPermissionByUserIntIDAndFirmIntIDResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(SystemFaultContract), Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/GetSecurityGroupPermissionByUserIntIDAndFirmIntIDSystemFaultContractFault", Name="SystemFaultContract", Namespace="http://Galdalin.Net/Portal/SystemFault")]
        [System.ServiceModel.FaultContractAttribute(typeof(ValidationFault), Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/GetSecurityGroupPermissionByUserIntIDAndFirmIntIDValidationFaultFault", Name="ValidationFault", Namespace="http://www.microsoft.com/practices/EnterpriseLibrary/2007/01/wcf/validation")]
        SecurityGroupPermissionList GetSecurityGroupPermissionByUserIntIDAndFirmIntID(long userIntID, long firmIntID);

        [System.ServiceModel.OperationContractAttribute(Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/GetSecurityGroupPermissionByUserGUID", ReplyAction="http://Galdalin.Net/Portal/IAdminService/IAdminService/GetSecurityGroupPermissionByUserGUIDResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(SystemFaultContract), Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/GetSecurityGroupPermissionByUserGUIDSystemFaultContractFault", Name="SystemFaultContract", Namespace="http://Galdalin.Net/Portal/SystemFault")]
        [System.ServiceModel.FaultContractAttribute(typeof(ValidationFault), Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/GetSecurityGroupPermissionByUserGUIDValidationFaultFault", Name="ValidationFault", Namespace="http://www.microsoft.com/practices/EnterpriseLibrary/2007/01/wcf/validation")]
        SecurityGroupPermissionList GetSecurityGroupPermissionByUserGUID();

        [System.ServiceModel.OperationContractAttribute(Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/GetFirmPermission", ReplyAction="http://Galdalin.Net/Portal/IAdminService/IAdminService/GetFirmPermissionResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(SystemFaultContract), Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/GetFirmPermissionSystemFaultContractFault", Name="SystemFaultContract", Namespace="http://Galdalin.Net/Portal/SystemFault")]
        [System.ServiceModel.FaultContractAttribute(typeof(ValidationFault), Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/GetFirmPermissionValidationFaultFault", Name="ValidationFault", Namespace="http://www.microsoft.com/practices/EnterpriseLibrary/2007/01/wcf/validation")]
        SecurityGroupPermission GetFirmPermission(long userIntID, int moduleCode);

        [System.ServiceModel.OperationContractAttribute(Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/GetPermissionsByModules", ReplyAction="http://Galdalin.Net/Portal/IAdminService/IAdminService/GetPermissionsByModulesResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(SystemFaultContract), Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/GetPermissionsByModulesSystemFaultContractFault", Name="SystemFaultContract", Namespace="http://Galdalin.Net/Portal/SystemFault")]
        [System.ServiceModel.FaultContractAttribute(typeof(ValidationFault), Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/GetPermissionsByModulesValidationFaultFault", Name="ValidationFault", Namespace="http://www.microsoft.com/practices/EnterpriseLibrary/2007/01/wcf/validation")]
        SecurityGroupPermissionList GetPermissionsByModules(long userIntID, System.ComponentModel.BindingList<int> moduleCodes);

        [System.ServiceModel.OperationContractAttribute(Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/AssignSecurityGroup", ReplyAction="http://Galdalin.Net/Portal/IAdminService/IAdminService/AssignSecurityGroupResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(SystemFaultContract), Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/AssignSecurityGroupSystemFaultContractFault", Name="SystemFaultContract", Namespace="http://Galdalin.Net/Portal/SystemFault")]
        [System.ServiceModel.FaultContractAttribute(typeof(ValidationFault), Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/AssignSecurityGroupValidationFaultFault", Name="ValidationFault", Namespace="http://www.microsoft.com/practices/EnterpriseLibrary/2007/01/wcf/validation")]
        void AssignSecurityGroup(UserSecurityGroupList userSecurityGroupList);

        [System.ServiceModel.OperationContractAttribute(Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/RemoveSecurityGroup", ReplyAction="http://Galdalin.Net/Portal/IAdminService/IAdminService/RemoveSecurityGroupResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(SystemFaultContract), Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/RemoveSecurityGroupSystemFaultContractFault", Name="SystemFaultContract", Namespace="http://Galdalin.Net/Portal/SystemFault")]
        [System.ServiceModel.FaultContractAttribute(typeof(ValidationFault), Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/RemoveSecurityGroupValidationFaultFault", Name="ValidationFault", Namespace="http://www.microsoft.com/practices/EnterpriseLibrary/2007/01/wcf/validation")]
        void RemoveSecurityGroup(UserSecurityGroupList userSecurityGroupList);

        [System.ServiceModel.OperationContractAttribute(Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/GetUserSecurityGroupByUserIntID", ReplyAction="http://Galdalin.Net/Portal/IAdminService/IAdminService/GetUserSecurityGroupByUserIntIDResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(SystemFaultContract), Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/GetUserSecurityGroupByUserIntIDSystemFaultContractFault", Name="SystemFaultContract", Namespace="http://Galdalin.Net/Portal/SystemFault")]
        [System.ServiceModel.FaultContractAttribute(typeof(ValidationFault), Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/GetUserSecurityGroupByUserIntIDValidationFaultFault", Name="ValidationFault", Namespace="http://www.microsoft.com/practices/EnterpriseLibrary/2007/01/wcf/validation")]
        UserSecurityGroupList GetUserSecurityGroupByUserIntID(long userIntID);

        [System.ServiceModel.OperationContractAttribute(Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/CreateRecycleBinConfig", ReplyAction="http://Galdalin.Net/Portal/IAdminService/IAdminService/CreateRecycleBinConfigResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(SystemFaultContract), Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/CreateRecycleBinConfigSystemFaultContractFault", Name="SystemFaultContract", Namespace="http://Galdalin.Net/Portal/SystemFault")]
        [System.ServiceModel.FaultContractAttribute(typeof(ValidationFault), Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/CreateRecycleBinConfigValidationFaultFault", Name="ValidationFault", Namespace="http://www.microsoft.com/practices/EnterpriseLibrary/2007/01/wcf/validation")]
        long CreateRecycleBinConfig(RecycleBinConfigure recycleBinConfigurationData);

        [System.ServiceModel.OperationContractAttribute(Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/UpdateRecycleBinConfig", ReplyAction="http://Galdalin.Net/Portal/IAdminService/IAdminService/UpdateRecycleBinConfigResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(SystemFaultContract), Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/UpdateRecycleBinConfigSystemFaultContractFault", Name="SystemFaultContract", Namespace="http://Galdalin.Net/Portal/SystemFault")]
        [System.ServiceModel.FaultContractAttribute(typeof(ValidationFault), Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/UpdateRecycleBinConfigValidationFaultFault", Name="ValidationFault", Namespace="http://www.microsoft.com/practices/EnterpriseLibrary/2007/01/wcf/validation")]
        void UpdateRecycleBinConfig(RecycleBinConfigure recycleBinConfigurationData);

        [System.ServiceModel.OperationContractAttribute(Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/GetRecycleBinConfigByFirmIntIDAndPortalIntID", ReplyAction="http://Galdalin.Net/Portal/IAdminService/IAdminService/GetRecycleBinConfigByFirmIntIDAndPortalIntIDResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(SystemFaultContract), Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/GetRecycleBinConfigByFirmIntIDAndPortalIntIDSystemFaultContractFault", Name="SystemFaultContract", Namespace="http://Galdalin.Net/Portal/SystemFault")]
        [System.ServiceModel.FaultContractAttribute(typeof(ValidationFault), Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/GetRecycleBinConfigByFirmIntIDAndPortalIntIDValidationFaultFault", Name="ValidationFault", Namespace="http://www.microsoft.com/practices/EnterpriseLibrary/2007/01/wcf/validation")]
        RecycleBinConfigure GetRecycleBinConfigByFirmIntIDAndPortalIntID(long firmIntID, long portalIntID);

        [System.ServiceModel.OperationContractAttribute(Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/GetRecycleBinConfigByFirmIntID", ReplyAction="http://Galdalin.Net/Portal/IAdminService/IAdminService/GetRecycleBinConfigByFirmIntIDResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(SystemFaultContract), Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/GetRecycleBinConfigByFirmIntIDSystemFaultContractFault", Name="SystemFaultContract", Namespace="http://Galdalin.Net/Portal/SystemFault")]
        [System.ServiceModel.FaultContractAttribute(typeof(ValidationFault), Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/GetRecycleBinConfigByFirmIntIDValidationFaultFault", Name="ValidationFault", Namespace="http://www.microsoft.com/practices/EnterpriseLibrary/2007/01/wcf/validation")]
        RecycleBinConfigure GetRecycleBinConfigByFirmIntID(long firmIntID);

        [System.ServiceModel.OperationContractAttribute(Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/CreateAuditTrialConfig", ReplyAction="http://Galdalin.Net/Portal/IAdminService/IAdminService/CreateAuditTrialConfigResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(SystemFaultContract), Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/CreateAuditTrialConfigSystemFaultContractFault", Name="SystemFaultContract", Namespace="http://Galdalin.Net/Portal/SystemFault")]
        [System.ServiceModel.FaultContractAttribute(typeof(ValidationFault), Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/CreateAuditTrialConfigValidationFaultFault", Name="ValidationFault", Namespace="http://www.microsoft.com/practices/EnterpriseLibrary/2007/01/wcf/validation")]
        void CreateAuditTrialConfig(AuditTrialConfigList auditTrialConfigList);

        [System.ServiceModel.OperationContractAttribute(Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/UpdateAuditTrialConfig", ReplyAction="http://Galdalin.Net/Portal/IAdminService/IAdminService/UpdateAuditTrialConfigResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(SystemFaultContract), Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/UpdateAuditTrialConfigSystemFaultContractFault", Name="SystemFaultContract", Namespace="http://Galdalin.Net/Portal/SystemFault")]
        [System.ServiceModel.FaultContractAttribute(typeof(ValidationFault), Action="http://Galdalin.Net/Portal/IAdminService/IAdminService/UpdateAuditTrialConfigValidationFaultFault", Name="ValidationFault", Namespace="http://www.microsoft.com/practices/EnterpriseLibrary/2007/01/wcf/validation")]
        void UpdateAuditTrialConfig(AuditTrialConfigList auditTrialConfigList);

    }
}
