namespace Galdalin.KnowledgeCoach.Services.ServiceReference1 {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(ConfigurationName="ServiceReference1.ISharedService")]
    public interface ISharedService {
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISharedService/IsAnySpecificRiskAssociated", ReplyAction="http://tempuri.org/ISharedService/IsAnySpecificRiskAssociatedResponse")]
        bool IsAnySpecificRiskAssociated(string binderID, string majorContainerList, string titleID, string auditAreaKey);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISharedService/ValidateSignOff", ReplyAction="http://tempuri.org/ISharedService/ValidateSignOffResponse")]
        string ValidateSignOff(string binderId, string workPaperInstanceID, string TableID, string rowID, string CellID, string strSignOffDate, bool bFromSignOff);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISharedService/ValidateRemoveSignOff", ReplyAction="http://tempuri.org/ISharedService/ValidateRemoveSignOffResponse")]
        string ValidateRemoveSignOff(string binderId, string workPaperInstanceID, string TableID, string rowID, string CellID);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISharedService/ActivateCloseWorkpaperFromOutside", ReplyAction="http://tempuri.org/ISharedService/ActivateCloseWorkpaperFromOutsideResponse")]
        void ActivateCloseWorkpaperFromOutside(string binderID, string workPaperInstanceID, bool doSave);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISharedService/IsCloseWorkpaperActivatedFromOutside", ReplyAction="http://tempuri.org/ISharedService/IsCloseWorkpaperActivatedFromOutsideResponse")]
        int IsCloseWorkpaperActivatedFromOutside(string binderID, string workPaperInstanceID);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISharedService/ValidateCellEntry", ReplyAction="http://tempuri.org/ISharedService/ValidateCellEntryResponse")]
        string ValidateCellEntry(string binderId, string workPaperInstanceID, string tableID, string rowID, string cellID, string value);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISharedService/SyncDataStoreAndPhysicalWorkpaper", ReplyAction="http://tempuri.org/ISharedService/SyncDataStoreAndPhysicalWorkpaperResponse")]
        void SyncDataStoreAndPhysicalWorkpaper(string binderID, string workPaperInstanceID, string workPaperName, bool hasBeenSignedOff);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISharedService/GetDrillDownDetail", ReplyAction="http://tempuri.org/ISharedService/GetDrillDownDetailResponse")]
        string GetDrillDownDetail(string binderId, string workPaperInstanceID, string tableID, string rowID, string cellID, string strTokenID);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISharedService/IsWorkpaperExistsFromTitle", ReplyAction="http://tempuri.org/ISharedService/IsWorkpaperExistsFromTitleResponse")]
        bool IsWorkpaperExistsFromTitle(string binderId, string titleID);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISharedService/CreateDefaultDataForTitleInBinder", ReplyAction="http://tempuri.org/ISharedService/CreateDefaultDataForTitleInBinderResponse")]
        void CreateDefaultDataForTitleInBinder(string binderId, string titleID);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISharedService/GetAllMajorProgramDetails", ReplyAction="http://tempuri.org/ISharedService/GetAllMajorProgramDetailsResponse")]
        string GetAllMajorProgramDetails(string binderID, string titleID);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISharedService/GetCollectedRiskDetails", ReplyAction="http://tempuri.org/ISharedService/GetCollectedRiskDetailsResponse")]
        byte[] GetCollectedRiskDetails(string binderID);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISharedService/GetWorkpapersForLinkedRiskInProgramStep", ReplyAction="http://tempuri.org/ISharedService/GetWorkpapersForLinkedRiskInProgramStepResponse" +
            "")]
        string GetWorkpapersForLinkedRiskInProgramStep(string binderId, string titleID, string riskName);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISharedService/GetSerializeObjectCollection", ReplyAction="http://tempuri.org/ISharedService/GetSerializeObjectCollectionResponse")]
        string GetSerializeObjectCollection(string binderId, string titleID, string majorContainerListKey, string containerListKey, string containerKey, string collectionKey);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISharedService/GetSerializeObject", ReplyAction="http://tempuri.org/ISharedService/GetSerializeObjectResponse")]
        string GetSerializeObject(string binderId, string titleID, string majorContainerListKey, string containerListKey, string containerKey, string collectionKey, string objectKeyOrSearchPattern);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISharedService/GetSerializeObjectProperty", ReplyAction="http://tempuri.org/ISharedService/GetSerializeObjectPropertyResponse")]
        string GetSerializeObjectProperty(string binderId, string titleID, string majorContainerListKey, string containerListKey, string containerKey, string collectionKey, string objectKeyOrSearchPattern, string propertyKey);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISharedService/GetRowIDFromTableBasedOnObjectCollectionKey", ReplyAction="http://tempuri.org/ISharedService/GetRowIDFromTableBasedOnObjectCollectionKeyResponse")]
        string GetRowIDFromTableBasedOnObjectCollectionKey(string binderId, string titleID, string wpRefTag, string tableID, string collectionKey, string objectKeyOrIndex);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISharedService/LoadAllWorkpaperDataStore", ReplyAction="http://tempuri.org/ISharedService/LoadAllWorkpaperDataStoreResponse")]
        void LoadAllWorkpaperDataStore(string binderId);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISharedService/SetRefreshDiagnosticsOnOpenBinder", ReplyAction="http://tempuri.org/ISharedService/SetRefreshDiagnosticsOnOpenBinderResponse")]
        void SetRefreshDiagnosticsOnOpenBinder(string binderId, bool value);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISharedService/GetRefreshDiagnosticsOnOpenBinder", ReplyAction="http://tempuri.org/ISharedService/GetRefreshDiagnosticsOnOpenBinderResponse")]
        bool GetRefreshDiagnosticsOnOpenBinder(string binderId);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISharedService/GetDescriptionCellData", ReplyAction="http://tempuri.org/ISharedService/GetDescriptionCellDataResponse")]
        string GetDescriptionCellData(string binderId, string workPaperInstanceID, string tableID, string rowID, string objectCollectionKey, string objectKey);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISharedService/CheckAndWaitForOpenBinder", ReplyAction="http://tempuri.org/ISharedService/CheckAndWaitForOpenBinderResponse")]
        void CheckAndWaitForOpenBinder(string binderID);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISharedService/GetShowNotificationInTargetWp", ReplyAction="http://tempuri.org/ISharedService/GetShowNotificationInTargetWpResponse")]
        bool GetShowNotificationInTargetWp(string binderId);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISharedService/SetShowNotificationInTargetWp", ReplyAction="http://tempuri.org/ISharedService/SetShowNotificationInTargetWpResponse")]
        void SetShowNotificationInTargetWp(string binderId, bool status);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISharedService/GetRuleInfoExpression", ReplyAction="http://tempuri.org/ISharedService/GetRuleInfoExpressionResponse")]
        string GetRuleInfoExpression(string binderId, string workpaperInstanceId, string tableId, string selectedRowGuid);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISharedService/GetContentUpdateInfoExpression", ReplyAction="http://tempuri.org/ISharedService/GetContentUpdateInfoExpressionResponse")]
        string GetContentUpdateInfoExpression(string binderId, string workpaperInstanceId);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISharedService/GetAnswerAffectInfoExpression", ReplyAction="http://tempuri.org/ISharedService/GetAnswerAffectInfoExpressionResponse")]
        string GetAnswerAffectInfoExpression(string binderId, string workpaperInstanceId);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISharedService/IsBinderExists", ReplyAction="http://tempuri.org/ISharedService/IsBinderExistsResponse")]
        bool IsBinderExists(string binderId);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISharedService/IsWorkpaperExistsInTargetBinder", ReplyAction="http://tempuri.org/ISharedService/IsWorkpaperExistsInTargetBinderResponse")]
        bool IsWorkpaperExistsInTargetBinder(string sourceBinderId, string sourceworkpaperId, string targetBinderId);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISharedService/SyncWorkpapaperFromPersistentToVolatile", ReplyAction="http://tempuri.org/ISharedService/SyncWorkpapaperFromPersistentToVolatileResponse")]
        void SyncWorkpapaperFromPersistentToVolatile(string binderId, string wpInstanceID);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISharedService/GetWorkpaperTitleID", ReplyAction="http://tempuri.org/ISharedService/GetWorkpaperTitleIDResponse")]
        string GetWorkpaperTitleID(string binderID, string wpInstanceID);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISharedService/GetWorkpaperDefination", ReplyAction="http://tempuri.org/ISharedService/GetWorkpaperDefinationResponse")]
        byte[] GetWorkpaperDefination(string binderId, string workPaperInstanceID);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISharedService/GetMatachedContainerInfo", ReplyAction="http://tempuri.org/ISharedService/GetMatachedContainerInfoResponse")]
        string GetMatachedContainerInfo(string titleID, string binderId, string majorContainerListKey, string bindingKey, string bindingName, string wpRefTag);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISharedService/SetCustomAnswerList", ReplyAction="http://tempuri.org/ISharedService/SetCustomAnswerListResponse")]
        void SetCustomAnswerList(string binderId, string workpaperInstanceId, string tableId, string rowId, string cellId, string customListXml);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISharedService/SetBinderInformation", ReplyAction="http://tempuri.org/ISharedService/SetBinderInformationResponse")]
        void SetBinderInformation(string binderID, string strBinderXML);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISharedService/SetEngagementInformation", ReplyAction="http://tempuri.org/ISharedService/SetEngagementInformationResponse")]
        void SetEngagementInformation(string engagementInfoXML);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISharedService/GetBinderInformation", ReplyAction="http://tempuri.org/ISharedService/GetBinderInformationResponse")]
        string GetBinderInformation(string binderID, string infoKey);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISharedService/GetEngagementInformation", ReplyAction="http://tempuri.org/ISharedService/GetEngagementInformationResponse")]
        string GetEngagementInformation(string infoKey);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISharedService/UpdateWorkpaperReference", ReplyAction="http://tempuri.org/ISharedService/UpdateWorkpaperReferenceResponse")]
        void UpdateWorkpaperReference(string binderID, string workPaperInstanceId, string workpaperRefDetailXML);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISharedService/CleanUpWorkpaperReference", ReplyAction="http://tempuri.org/ISharedService/CleanUpWorkpaperReferenceResponse")]
        void CleanUpWorkpaperReference(string binderID, string workPaperInstanceID, string workpaperRefIDs);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISharedService/GetWorkpaperReference", ReplyAction="http://tempuri.org/ISharedService/GetWorkpaperReferenceResponse")]
        string GetWorkpaperReference(string binderID, string workPaperInstanceID, string workpaperRefID);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISharedService/GetCellDiagnostics", ReplyAction="http://tempuri.org/ISharedService/GetCellDiagnosticsResponse")]
        byte[] GetCellDiagnostics(string binderId, string workPaperInstanceID, string cellId);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISharedService/GetKBA502WorkpaperInstanceId", ReplyAction="http://tempuri.org/ISharedService/GetKBA502WorkpaperInstanceIdResponse")]
        string GetKBA502WorkpaperInstanceId(string binderId, string titleID, string majorContainerListKey);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISharedService/GetWorkpaperInstanceIDBasedOnReferenceTagAndTitleID", ReplyAction="http://tempuri.org/ISharedService/GetWorkpaperInstanceIDBasedOnReferenceTagAndTitleIDResponse")]
        string GetWorkpaperInstanceIDBasedOnReferenceTagAndTitleID(string binderId, string titleID, string workpaperReferenceTag, string bindingkey);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISharedService/GetWorkpaperInstanceIDBasedOnReferenceTag", ReplyAction="http://tempuri.org/ISharedService/GetWorkpaperInstanceIDBasedOnReferenceTagResponse")]
        string GetWorkpaperInstanceIDBasedOnReferenceTag(string binderId, string workpaperReferenceTag);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISharedService/GetExpressionValue", ReplyAction="http://tempuri.org/ISharedService/GetExpressionValueResponse")]
        string GetExpressionValue(string binderID, string wpInstanceID, string Expression);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISharedService/ResetAnswer", ReplyAction="http://tempuri.org/ISharedService/ResetAnswerResponse")]
        void ResetAnswer(string binderId, string workPaperInstanceID, string tableID, string rowID, string cellID);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISharedService/SaveWorkPaperData", ReplyAction="http://tempuri.org/ISharedService/SaveWorkPaperDataResponse")]
        void SaveWorkPaperData(string binderID, string workPaperInstanceID);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISharedService/GetCellDataToken", ReplyAction="http://tempuri.org/ISharedService/GetCellDataTokenResponse")]
        string GetCellDataToken(string binderId, string workPaperInstanceID, string tableID, string rowID, string cellID);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISharedService/RegenerateWorkpaperData", ReplyAction="http://tempuri.org/ISharedService/RegenerateWorkpaperDataResponse")]
        void RegenerateWorkpaperData(string binderID, string workPaperInstanceID);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISharedService/GetBinderDiagnosticsStatus", ReplyAction="http://tempuri.org/ISharedService/GetBinderDiagnosticsStatusResponse")]
        byte[] GetBinderDiagnosticsStatus(string binderID);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISharedService/GetDeletedDiagnostics", ReplyAction="http://tempuri.org/ISharedService/GetDeletedDiagnosticsResponse")]
        byte[] GetDeletedDiagnostics(string binderID, string workPaperInstanceID);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISharedService/RecoverElementStateFromLastSaved", ReplyAction="http://tempuri.org/ISharedService/RecoverElementStateFromLastSavedResponse")]
        void RecoverElementStateFromLastSaved(string binderID, string workPaperInstanceID);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISharedService/SaveCurrentElementState", ReplyAction="http://tempuri.org/ISharedService/SaveCurrentElementStateResponse")]
        void SaveCurrentElementState(string binderID, string workPaperInstanceID);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISharedService/SetSaveForceFully", ReplyAction="http://tempuri.org/ISharedService/SetSaveForceFullyResponse")]
        void SetSaveForceFully(string binderID, string WorkPaperInstanceID, bool flag);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISharedService/ConvertHostBinderIDToKCBinderID", ReplyAction="http://tempuri.org/ISharedService/ConvertHostBinderIDToKCBinderIDResponse")]
        string ConvertHostBinderIDToKCBinderID(string hostBinderID);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISharedService/CheckProgramSteps", ReplyAction="http://tempuri.org/ISharedService/CheckProgramStepsResponse")]
        bool CheckProgramSteps(string binderId, string workPaperInstanceID, byte[] byteProgramStepXML, string rowId);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISharedService/OpenWorkpaperDataStore", ReplyAction="http://tempuri.org/ISharedService/OpenWorkpaperDataStoreResponse")]
        void OpenWorkpaperDataStore(string binderId, string workPaperInstanceID, string workPaperName, string rfSettingsXML, bool SignOffStatus);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISharedService/GetWorkpaperLicence", ReplyAction="http://tempuri.org/ISharedService/GetWorkpaperLicenceResponse")]
        byte[] GetWorkpaperLicence(string binderID);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISharedService/InsertRow", ReplyAction="http://tempuri.org/ISharedService/InsertRowResponse")]
        void InsertRow(string binderId, string workpaperInstanceId, string tableId, string selectedRowGuid, int NumOfRows, string RowTemplateID, bool bBefore);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISharedService/DeleteRow", ReplyAction="http://tempuri.org/ISharedService/DeleteRowResponse")]
        void DeleteRow(string binderId, string workpaperInstanceId, string tableId, string selectedRowGuid);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISharedService/GetRowData", ReplyAction="http://tempuri.org/ISharedService/GetRowDataResponse")]
        string GetRowData(string binderId, string workPaperInstanceID, string tableID, string rowID);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISharedService/UpdateParagraph", ReplyAction="http://tempuri.org/ISharedService/UpdateParagraphResponse")]
        void UpdateParagraph(string binderId, string workpaperInstanceID, string paragraphID, string value);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISharedService/UpdateParagraphs", ReplyAction="http://tempuri.org/ISharedService/UpdateParagraphsResponse")]
        void UpdateParagraphs(string binderID, string workpaperInstanceID, string strParagraphDatalist);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISharedService/SignOff", ReplyAction="http://tempuri.org/ISharedService/SignOffResponse")]
        string SignOff(string binderId, string WorkPaperInstanceID, string TableID, string rowID, string CellID, string strSignOffDate);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISharedService/GetSignOffData", ReplyAction="http://tempuri.org/ISharedService/GetSignOffDataResponse")]
        string GetSignOffData(string binderId, string workPaperInstanceID, string tableID, string rowID, string cellID);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISharedService/RemoveSignOff", ReplyAction="http://tempuri.org/ISharedService/RemoveSignOffResponse")]
        string RemoveSignOff(string binderId, string WorkPaperInstanceID, string TableID, string rowID, string CellID);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISharedService/MarkNA", ReplyAction="http://tempuri.org/ISharedService/MarkNAResponse")]
        string MarkNA(string binderId, string WorkPaperInstanceID, string TableID, string rowID, string CellID, string strSignOffDate);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISharedService/DeleteDianostic", ReplyAction="http://tempuri.org/ISharedService/DeleteDianosticResponse")]
        void DeleteDianostic(string binderId, string workpaperInstanceId, string diagnosticDescription);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISharedService/GetBinderWorkpapersList", ReplyAction="http://tempuri.org/ISharedService/GetBinderWorkpapersListResponse")]
        byte[] GetBinderWorkpapersList(string binderId, string binderName, string binderPath);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISharedService/GetCollectedRisk", ReplyAction="http://tempuri.org/ISharedService/GetCollectedRiskResponse")]
        byte[] GetCollectedRisk(string binderID, string titleID);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISharedService/GetAllAppendedAuditArea", ReplyAction="http://tempuri.org/ISharedService/GetAllAppendedAuditAreaResponse")]
        string GetAllAppendedAuditArea(string binderID, string workPaperInstanceID);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISharedService/GetAllAppendedAuditArea2", ReplyAction="http://tempuri.org/ISharedService/GetAllAppendedAuditArea2Response")]
        string GetAllAppendedAuditArea2(string binderID, string titleID, string majorContainerListKey);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISharedService/AppendAuditArea", ReplyAction="http://tempuri.org/ISharedService/AppendAuditAreaResponse")]
        void AppendAuditArea(string binderID, string workpaperInstanceID, string tableID, string rowID, string cellID, string strAuditAreaXML, string strDeletedAuditAreaXML);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISharedService/DeleteAuditArea", ReplyAction="http://tempuri.org/ISharedService/DeleteAuditAreaResponse")]
        void DeleteAuditArea(string binderID, string workpaperInstanceID, string strAuditAreaXML);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISharedService/AcceptChanges", ReplyAction="http://tempuri.org/ISharedService/AcceptChangesResponse")]
        void AcceptChanges(string binderID, string workPaperInstanceID, int changeIndex);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISharedService/RejectChanges", ReplyAction="http://tempuri.org/ISharedService/RejectChangesResponse")]
        void RejectChanges(string binderID, string workPaperInstanceID, int changeIndex);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISharedService/AcceptChangesInTable", ReplyAction="http://tempuri.org/ISharedService/AcceptChangesInTableResponse")]
        void AcceptChangesInTable(string binderID, string workpaperInstanceID, string elementId);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISharedService/RejectChangesInTable", ReplyAction="http://tempuri.org/ISharedService/RejectChangesInTableResponse")]
        void RejectChangesInTable(string binderID, string workpaperInstanceID, string elementId);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISharedService/AcceptAllChanges", ReplyAction="http://tempuri.org/ISharedService/AcceptAllChangesResponse")]
        void AcceptAllChanges(string binderID, string workPaperInstanceID);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISharedService/RejectAllChanges", ReplyAction="http://tempuri.org/ISharedService/RejectAllChangesResponse")]
        void RejectAllChanges(string binderID, string workPaperInstanceID);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISharedService/ValidateBeforeAcceptOrRejectCustomization", ReplyAction="http://tempuri.org/ISharedService/ValidateBeforeAcceptOrRejectCustomizationResponse")]
        bool ValidateBeforeAcceptOrRejectCustomization(int flag, string binderID, string workPaperInstanceID, int changeIndex, string elementID);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISharedService/GetDataBindings", ReplyAction="http://tempuri.org/ISharedService/GetDataBindingsResponse")]
        byte[] GetDataBindings(string titleID, string binderID, string majorContainerListKey, string workpaperRefTag);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISharedService/GetMajorContainerListDataBindings", ReplyAction="http://tempuri.org/ISharedService/GetMajorContainerListDataBindingsResponse")]
        byte[] GetMajorContainerListDataBindings(string titleID, string binderID, string majorContainerListKey, string workpaperRefTag);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISharedService/GetEntities", ReplyAction="http://tempuri.org/ISharedService/GetEntitiesResponse")]
        byte[] GetEntities(string binderID, string titleID);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISharedService/UpdateEntities", ReplyAction="http://tempuri.org/ISharedService/UpdateEntitiesResponse")]
        void UpdateEntities(string binderID, string titleID, string wpDataBindingInfoListXml);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISharedService/IsRFSummaryExists", ReplyAction="http://tempuri.org/ISharedService/IsRFSummaryExistsResponse")]
        bool IsRFSummaryExists(string binderID, string workPaperInstanceID);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISharedService/GetRFSummary", ReplyAction="http://tempuri.org/ISharedService/GetRFSummaryResponse")]
        byte[] GetRFSummary(string binderID, string workPaperInstanceID);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISharedService/SetViewResponses", ReplyAction="http://tempuri.org/ISharedService/SetViewResponsesResponse")]
        void SetViewResponses(string binderId, string workPaperInstanceID, string tableID, bool viewKeepResponse, bool viewResetResponse);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISharedService/SetWorkpaperSignOff", ReplyAction="http://tempuri.org/ISharedService/SetWorkpaperSignOffResponse")]
        void SetWorkpaperSignOff(string binderID, string workPaperInstacnceID, bool HasbeenSignedOff);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISharedService/NotifyContentChangeBySourceWorkpaper", ReplyAction="http://tempuri.org/ISharedService/NotifyContentChangeBySourceWorkpaperResponse")]
        bool NotifyContentChangeBySourceWorkpaper(string binderId, string WorkPaperInstanceID);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISharedService/CreateBinder", ReplyAction="http://tempuri.org/ISharedService/CreateBinderResponse")]
        void CreateBinder(string binderId, string binderName, string binderPath, string titleID, string licenceXML);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISharedService/CreateOrOpenBinder", ReplyAction="http://tempuri.org/ISharedService/CreateOrOpenBinderResponse")]
        void CreateOrOpenBinder(string binderId, string binderName, string binderPath, string titleID, string licenceXML);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISharedService/OpenBinder", ReplyAction="http://tempuri.org/ISharedService/OpenBinderResponse")]
        void OpenBinder(string binderId, string binderName, string binderPath, string licenceXML, bool runRuleAsync);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISharedService/SaveWorkpaperChanges", ReplyAction="http://tempuri.org/ISharedService/SaveWorkpaperChangesResponse")]
        void SaveWorkpaperChanges(string binderId, string workpaperInstanceID);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISharedService/SaveWorkpaperProperties", ReplyAction="http://tempuri.org/ISharedService/SaveWorkpaperPropertiesResponse")]
        void SaveWorkpaperProperties(string binderID, string workpaperInstanceID);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISharedService/UndoWorkpaperChanges", ReplyAction="http://tempuri.org/ISharedService/UndoWorkpaperChangesResponse")]
        void UndoWorkpaperChanges(string binderId, string workPaperInstanceId);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISharedService/CloseBinder", ReplyAction="http://tempuri.org/ISharedService/CloseBinderResponse")]
        void CloseBinder(string binderId);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISharedService/IsAnyBinderExists", ReplyAction="http://tempuri.org/ISharedService/IsAnyBinderExistsResponse")]
        bool IsAnyBinderExists();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISharedService/DeleteAllDiagnosticsInWorkpaper", ReplyAction="http://tempuri.org/ISharedService/DeleteAllDiagnosticsInWorkpaperResponse")]
        void DeleteAllDiagnosticsInWorkpaper(string binderId, string workpaperInstanceId);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISharedService/IsAnyProgramStepAddedToWorkpaper", ReplyAction="http://tempuri.org/ISharedService/IsAnyProgramStepAddedToWorkpaperResponse")]
        bool IsAnyProgramStepAddedToWorkpaper(string binderId, string workpaperInstanceID);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISharedService/IsRunRunInProgress", ReplyAction="http://tempuri.org/ISharedService/IsRunRunInProgressResponse")]
        bool IsRunRunInProgress(string binderID);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISharedService/IsWorkpaperDataExists", ReplyAction="http://tempuri.org/ISharedService/IsWorkpaperDataExistsResponse")]
        bool IsWorkpaperDataExists(string binderId, string workPaperInstanceId);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISharedService/GetWorkpaperData", ReplyAction="http://tempuri.org/ISharedService/GetWorkpaperDataResponse")]
        byte[] GetWorkpaperData(string binderId, string workPaperInstanceID, bool bIsRefresh);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISharedService/GetWorkpapersInfo", ReplyAction="http://tempuri.org/ISharedService/GetWorkpapersInfoResponse")]
        byte[] GetWorkpapersInfo(string binderId);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISharedService/GetPaneProgramSteps", ReplyAction="http://tempuri.org/ISharedService/GetPaneProgramStepsResponse")]
        byte[] GetPaneProgramSteps(string binderId, string workPaperInstanceID, bool bIsRefresh);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISharedService/UpdateProgramStepPaneData", ReplyAction="http://tempuri.org/ISharedService/UpdateProgramStepPaneDataResponse")]
        void UpdateProgramStepPaneData(string binderId, string workPaperInstanceID, byte[] strAuditProgramXML);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISharedService/UpdateCell", ReplyAction="http://tempuri.org/ISharedService/UpdateCellResponse")]
        void UpdateCell(string binderId, string workPaperInstanceID, string tableID, string rowID, string cellID, string value);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISharedService/UpdateCells", ReplyAction="http://tempuri.org/ISharedService/UpdateCellsResponse")]
        void UpdateCells(string binderid, string workpaperInstanceID, string celldatalistvalue);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISharedService/GetCellData", ReplyAction="http://tempuri.org/ISharedService/GetCellDataResponse")]
        string GetCellData(string binderId, string workPaperInstanceID, string tableID, string rowID, string cellID);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISharedService/GetProgramStepID", ReplyAction="http://tempuri.org/ISharedService/GetProgramStepIDResponse")]
        string GetProgramStepID(string binderId, string wpInstanceID, string rowGuid);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISharedService/GetNewRiskID", ReplyAction="http://tempuri.org/ISharedService/GetNewRiskIDResponse")]
        string GetNewRiskID(string binderId);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISharedService/RefreshRisk", ReplyAction="http://tempuri.org/ISharedService/RefreshRiskResponse")]
        void RefreshRisk(string binderId, string titleID, string workPaperInstanceID, string riskDetailXML);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISharedService/RefreshRiskDetail", ReplyAction="http://tempuri.org/ISharedService/RefreshRiskDetailResponse")]
        void RefreshRiskDetail(string binderId, string titleID, string workPaperInstanceID, string riskDetailXML);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISharedService/IsRiskLinkedInProgramSteps", ReplyAction="http://tempuri.org/ISharedService/IsRiskLinkedInProgramStepsResponse")]
        string IsRiskLinkedInProgramSteps(string binderId, string titleID, string workPaperInstanceID, string tableId, string riskId);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISharedService/IsDuplicateRiskName", ReplyAction="http://tempuri.org/ISharedService/IsDuplicateRiskNameResponse")]
        bool IsDuplicateRiskName(string binderId, string titleID, string riskId, string riskName);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISharedService/GetRiskDetail", ReplyAction="http://tempuri.org/ISharedService/GetRiskDetailResponse")]
        string GetRiskDetail(string titleId, string binderId, string workPaperInstanceID, string tableId, string rowId);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISharedService/DeleteRisk", ReplyAction="http://tempuri.org/ISharedService/DeleteRiskResponse")]
        void DeleteRisk(string binderId, string titleID, string workPaperInstanceID, string tableId, string rowId);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISharedService/IsDefaultRisk", ReplyAction="http://tempuri.org/ISharedService/IsDefaultRiskResponse")]
        bool IsDefaultRisk(string binderID, string titleID, string riskId);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISharedService/GetWorkPaperDiagnostics", ReplyAction="http://tempuri.org/ISharedService/GetWorkPaperDiagnosticsResponse")]
        byte[] GetWorkPaperDiagnostics(string binderId, string workPaperInstanceID);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISharedService/GetWorkPaperTableTemplate", ReplyAction="http://tempuri.org/ISharedService/GetWorkPaperTableTemplateResponse")]
        byte[] GetWorkPaperTableTemplate(string binderId, string workPaperInstanceID);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISharedService/GetTipData", ReplyAction="http://tempuri.org/ISharedService/GetTipDataResponse")]
        string GetTipData(string binderId, string WorkPaperInstanceID, string TipID);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISharedService/GetParagraphData", ReplyAction="http://tempuri.org/ISharedService/GetParagraphDataResponse")]
        string GetParagraphData(string binderId, string workPaperInstanceID, string ParagraphID);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISharedService/CreateWorkpaperDataStore", ReplyAction="http://tempuri.org/ISharedService/CreateWorkpaperDataStoreResponse")]
        void CreateWorkpaperDataStore(string binderId, string strWorkPaperDefinitionXML);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISharedService/InsertAllCustomProgramSteps", ReplyAction="http://tempuri.org/ISharedService/InsertAllCustomProgramStepsResponse")]
        void InsertAllCustomProgramSteps(string binderId, string wpInstanceID, byte[] byteCustomProgramStepXML);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISharedService/GetAllCustomProgramSteps", ReplyAction="http://tempuri.org/ISharedService/GetAllCustomProgramStepsResponse")]
        byte[] GetAllCustomProgramSteps(string binderId, string wpInstanceID);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISharedService/UpdateWorkpapersInfoFromWM", ReplyAction="http://tempuri.org/ISharedService/UpdateWorkpapersInfoFromWMResponse")]
        void UpdateWorkpapersInfoFromWM(string binderId);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISharedService/SetFlagToRefreshWorkpaperInfoFromWM", ReplyAction="http://tempuri.org/ISharedService/SetFlagToRefreshWorkpaperInfoFromWMResponse")]
        void SetFlagToRefreshWorkpaperInfoFromWM(string binderId);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISharedService/GetWorkpaperDataForUnitTest", ReplyAction="http://tempuri.org/ISharedService/GetWorkpaperDataForUnitTestResponse")]
        byte[] GetWorkpaperDataForUnitTest(string binderId, string wpInstanceID);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISharedService/GetWorkpaperElementDataForUnitTest", ReplyAction="http://tempuri.org/ISharedService/GetWorkpaperElementDataForUnitTestResponse")]
        byte[] GetWorkpaperElementDataForUnitTest(string binderId, string wpInstanceID, string elementID);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISharedService/SetInfo", ReplyAction="http://tempuri.org/ISharedService/SetInfoResponse")]
        void SetInfo(string key, string value);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISharedService/GetInfo", ReplyAction="http://tempuri.org/ISharedService/GetInfoResponse")]
        string GetInfo(string key);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISharedService/SetWorkpaperOpenStateForUnitTest", ReplyAction="http://tempuri.org/ISharedService/SetWorkpaperOpenStateForUnitTestResponse")]
        void SetWorkpaperOpenStateForUnitTest(string binderId, string wpInstanceID);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISharedService/SetExtraPropertiesForUnitTest", ReplyAction="http://tempuri.org/ISharedService/SetExtraPropertiesForUnitTestResponse")]
        bool SetExtraPropertiesForUnitTest(string binderID, string wpInstanceID, string tableID, string propertyName);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISharedService/CheckRowCountForPropertyValue", ReplyAction="http://tempuri.org/ISharedService/CheckRowCountForPropertyValueResponse")]
        int CheckRowCountForPropertyValue(string binderID, string wpInstanceID, string tableID, string propertyName, string propertyValue);
    }
}
