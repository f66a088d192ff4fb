namespace Galdalin.KnowledgeCoach.Services.ServiceReference1 {
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    public class SharedServiceClient : System.ServiceModel.ClientBase<Galdalin.KnowledgeCoach.Services.ServiceReference1.ISharedService>, Galdalin.KnowledgeCoach.Services.ServiceReference1.ISharedService {
        public SharedServiceClient() : base() {
        }

        public SharedServiceClient(string endpointConfigurationName) : base(endpointConfigurationName) {
        }

        public SharedServiceClient(string endpointConfigurationName, string remoteAddress) : base(endpointConfigurationName, remoteAddress) {
        }

        public SharedServiceClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : base(endpointConfigurationName, remoteAddress) {
        }

        public SharedServiceClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : base(binding, remoteAddress) {
        }
        
        public bool IsAnySpecificRiskAssociated(string binderID, string majorContainerList, string titleID, string auditAreaKey) {
            return base.Channel.IsAnySpecificRiskAssociated(binderID, majorContainerList, titleID, auditAreaKey);
        }

        public string ValidateSignOff(string binderId, string workPaperInstanceID, string TableID, string rowID, string CellID, string strSignOffDate, bool bFromSignOff) {
            return base.Channel.ValidateSignOff(binderId, workPaperInstanceID, TableID, rowID, CellID, strSignOffDate, bFromSignOff);
        }

        public string ValidateRemoveSignOff(string binderId, string workPaperInstanceID, string TableID, string rowID, string CellID) {
            return base.Channel.ValidateRemoveSignOff(binderId, workPaperInstanceID, TableID, rowID, CellID);
        }

        public void ActivateCloseWorkpaperFromOutside(string binderID, string workPaperInstanceID, bool doSave) {
            base.Channel.ActivateCloseWorkpaperFromOutside(binderID, workPaperInstanceID, doSave);
        }
        
        public int IsCloseWorkpaperActivatedFromOutside(string binderID, string workPaperInstanceID) {
            return base.Channel.IsCloseWorkpaperActivatedFromOutside(binderID, workPaperInstanceID);
        }
        
        public string ValidateCellEntry(string binderId, string workPaperInstanceID, string tableID, string rowID, string cellID, string value) {
            return base.Channel.ValidateCellEntry(binderId, workPaperInstanceID, tableID, rowID, cellID, value);
        }
        
        public void SyncDataStoreAndPhysicalWorkpaper(string binderID, string workPaperInstanceID, string workPaperName, bool hasBeenSignedOff) {
            base.Channel.SyncDataStoreAndPhysicalWorkpaper(binderID, workPaperInstanceID, workPaperName, hasBeenSignedOff);
        }
        
        public string GetDrillDownDetail(string binderId, string workPaperInstanceID, string tableID, string rowID, string cellID, string strTokenID) {
            return base.Channel.GetDrillDownDetail(binderId, workPaperInstanceID, tableID, rowID, cellID, strTokenID);
        }
        
        public bool IsWorkpaperExistsFromTitle(string binderId, string titleID) {
            return base.Channel.IsWorkpaperExistsFromTitle(binderId, titleID);
        }
        
        public void CreateDefaultDataForTitleInBinder(string binderId, string titleID) {
            base.Channel.CreateDefaultDataForTitleInBinder(binderId, titleID);
        }
        
        public string GetAllMajorProgramDetails(string binderID, string titleID) {
            return base.Channel.GetAllMajorProgramDetails(binderID, titleID);
        }
        
        public byte[] GetCollectedRiskDetails(string binderID) {
            return base.Channel.GetCollectedRiskDetails(binderID);
        }

        public string GetWorkpapersForLinkedRiskInProgramStep(string binderId, string titleID, string riskName) {
            return base.Channel.GetWorkpapersForLinkedRiskInProgramStep(binderId, titleID, riskName);
        }

        public string GetSerializeObjectCollection(string binderId, string titleID, string majorContainerListKey, string containerListKey, string containerKey, string collectionKey) {
            return base.Channel.GetSerializeObjectCollection(binderId, titleID, majorContainerListKey, containerListKey, containerKey, collectionKey);
        }

        public string GetSerializeObject(string binderId, string titleID, string majorContainerListKey, string containerListKey, string containerKey, string collectionKey, string objectKeyOrSearchPattern) {
            return base.Channel.GetSerializeObject(binderId, titleID, majorContainerListKey, containerListKey, containerKey, collectionKey, objectKeyOrSearchPattern);
        }

        public string GetSerializeObjectProperty(string binderId, string titleID, string majorContainerListKey, string containerListKey, string containerKey, string collectionKey, string objectKeyOrSearchPattern, string propertyKey) {
            return base.Channel.GetSerializeObjectProperty(binderId, titleID, majorContainerListKey, containerListKey, containerKey, collectionKey, objectKeyOrSearchPattern, propertyKey);
        }

        public string GetRowIDFromTableBasedOnObjectCollectionKey(string binderId, string titleID, string wpRefTag, string tableID, string collectionKey, string objectKeyOrIndex) {
            return base.Channel.GetRowIDFromTableBasedOnObjectCollectionKey(binderId, titleID, wpRefTag, tableID, collectionKey, objectKeyOrIndex);
        }

        public void LoadAllWorkpaperDataStore(string binderId) {
            base.Channel.LoadAllWorkpaperDataStore(binderId);
        }

        public void SetRefreshDiagnosticsOnOpenBinder(string binderId, bool value) {
            base.Channel.SetRefreshDiagnosticsOnOpenBinder(binderId, value);
        }
        
        public bool GetRefreshDiagnosticsOnOpenBinder(string binderId) {
            return base.Channel.GetRefreshDiagnosticsOnOpenBinder(binderId);
        }
        
        public string GetDescriptionCellData(string binderId, string workPaperInstanceID, string tableID, string rowID, string objectCollectionKey, string objectKey) {
            return base.Channel.GetDescriptionCellData(binderId, workPaperInstanceID, tableID, rowID, objectCollectionKey, objectKey);
        }
        
        public void CheckAndWaitForOpenBinder(string binderID) {
            base.Channel.CheckAndWaitForOpenBinder(binderID);
        }

        public bool GetShowNotificationInTargetWp(string binderId) {
            return base.Channel.GetShowNotificationInTargetWp(binderId);
        }
        
        public void SetShowNotificationInTargetWp(string binderId, bool status) {
            base.Channel.SetShowNotificationInTargetWp(binderId, status);
        }
        
        public string GetRuleInfoExpression(string binderId, string workpaperInstanceId, string tableId, string selectedRowGuid) {
            return base.Channel.GetRuleInfoExpression(binderId, workpaperInstanceId, tableId, selectedRowGuid);
        }
        
        public string GetContentUpdateInfoExpression(string binderId, string workpaperInstanceId) {
            return base.Channel.GetContentUpdateInfoExpression(binderId, workpaperInstanceId);
        }
        
        public string GetAnswerAffectInfoExpression(string binderId, string workpaperInstanceId) {
            return base.Channel.GetAnswerAffectInfoExpression(binderId, workpaperInstanceId);
        }
        
        public bool IsBinderExists(string binderId) {
            return base.Channel.IsBinderExists(binderId);
        }

        public bool IsWorkpaperExistsInTargetBinder(string sourceBinderId, string sourceworkpaperId, string targetBinderId) {
            return base.Channel.IsWorkpaperExistsInTargetBinder(sourceBinderId, sourceworkpaperId, targetBinderId);
        }

        public void SyncWorkpapaperFromPersistentToVolatile(string binderId, string wpInstanceID) {
            base.Channel.SyncWorkpapaperFromPersistentToVolatile(binderId, wpInstanceID);
        }

        public string GetWorkpaperTitleID(string binderID, string wpInstanceID) {
            return base.Channel.GetWorkpaperTitleID(binderID, wpInstanceID);
        }

        public byte[] GetWorkpaperDefination(string binderId, string workPaperInstanceID) {
            return base.Channel.GetWorkpaperDefination(binderId, workPaperInstanceID);
        }
        
        public string GetMatachedContainerInfo(string titleID, string binderId, string majorContainerListKey, string bindingKey, string bindingName, string wpRefTag) {
            return base.Channel.GetMatachedContainerInfo(titleID, binderId, majorContainerListKey, bindingKey, bindingName, wpRefTag);
        }
        
        public void SetCustomAnswerList(string binderId, string workpaperInstanceId, string tableId, string rowId, string cellId, string customListXml) {
            base.Channel.SetCustomAnswerList(binderId, workpaperInstanceId, tableId, rowId, cellId, customListXml);
        }
        
        public void SetBinderInformation(string binderID, string strBinderXML) {
            base.Channel.SetBinderInformation(binderID, strBinderXML);
        }
        
        public void SetEngagementInformation(string engagementInfoXML) {
            base.Channel.SetEngagementInformation(engagementInfoXML);
        }
        
        public string GetBinderInformation(string binderID, string infoKey) {
            return base.Channel.GetBinderInformation(binderID, infoKey);
        }
        
        public string GetEngagementInformation(string infoKey) {
            return base.Channel.GetEngagementInformation(infoKey);
        }
        
        public void UpdateWorkpaperReference(string binderID, string workPaperInstanceId, string workpaperRefDetailXML) {
            base.Channel.UpdateWorkpaperReference(binderID, workPaperInstanceId, workpaperRefDetailXML);
        }
        
        public void CleanUpWorkpaperReference(string binderID, string workPaperInstanceID, string workpaperRefIDs) {
            base.Channel.CleanUpWorkpaperReference(binderID, workPaperInstanceID, workpaperRefIDs);
        }

        public string GetWorkpaperReference(string binderID, string workPaperInstanceID, string workpaperRefID) {
            return base.Channel.GetWorkpaperReference(binderID, workPaperInstanceID, workpaperRefID);
        }

        public byte[] GetCellDiagnostics(string binderId, string workPaperInstanceID, string cellId) {
            return base.Channel.GetCellDiagnostics(binderId, workPaperInstanceID, cellId);
        }
        
        public string GetKBA502WorkpaperInstanceId(string binderId, string titleID, string majorContainerListKey) {
            return base.Channel.GetKBA502WorkpaperInstanceId(binderId, titleID, majorContainerListKey);
        }
        
        public string GetWorkpaperInstanceIDBasedOnReferenceTagAndTitleID(string binderId, string titleID, string workpaperReferenceTag, string bindingkey) {
            return base.Channel.GetWorkpaperInstanceIDBasedOnReferenceTagAndTitleID(binderId, titleID, workpaperReferenceTag, bindingkey);
        }
        
        public string GetWorkpaperInstanceIDBasedOnReferenceTag(string binderId, string workpaperReferenceTag) {
            return base.Channel.GetWorkpaperInstanceIDBasedOnReferenceTag(binderId, workpaperReferenceTag);
        }
        
        public string GetExpressionValue(string binderID, string wpInstanceID, string Expression) {
            return base.Channel.GetExpressionValue(binderID, wpInstanceID, Expression);
        }
        
        public void ResetAnswer(string binderId, string workPaperInstanceID, string tableID, string rowID, string cellID) {
            base.Channel.ResetAnswer(binderId, workPaperInstanceID, tableID, rowID, cellID);
        }
        
        public void SaveWorkPaperData(string binderID, string workPaperInstanceID) {
            base.Channel.SaveWorkPaperData(binderID, workPaperInstanceID);
        }
        
        public string GetCellDataToken(string binderId, string workPaperInstanceID, string tableID, string rowID, string cellID) {
            return base.Channel.GetCellDataToken(binderId, workPaperInstanceID, tableID, rowID, cellID);
        }
        
        public void RegenerateWorkpaperData(string binderID, string workPaperInstanceID) {
            base.Channel.RegenerateWorkpaperData(binderID, workPaperInstanceID);
        }
        
        public byte[] GetBinderDiagnosticsStatus(string binderID) {
            return base.Channel.GetBinderDiagnosticsStatus(binderID);
        }
        
        public byte[] GetDeletedDiagnostics(string binderID, string workPaperInstanceID) {
            return base.Channel.GetDeletedDiagnostics(binderID, workPaperInstanceID);
        }

        public void RecoverElementStateFromLastSaved(string binderID, string workPaperInstanceID) {
            base.Channel.RecoverElementStateFromLastSaved(binderID, workPaperInstanceID);
        }

        public void SaveCurrentElementState(string binderID, string workPaperInstanceID) {
            base.Channel.SaveCurrentElementState(binderID, workPaperInstanceID);
        }

        public void SetSaveForceFully(string binderID, string WorkPaperInstanceID, bool flag) {
            base.Channel.SetSaveForceFully(binderID, WorkPaperInstanceID, flag);
        }
        
        public string ConvertHostBinderIDToKCBinderID(string hostBinderID) {
            return base.Channel.ConvertHostBinderIDToKCBinderID(hostBinderID);
        }

        public bool CheckProgramSteps(string binderId, string workPaperInstanceID, byte[] byteProgramStepXML, string rowId) {
            return base.Channel.CheckProgramSteps(binderId, workPaperInstanceID, byteProgramStepXML, rowId);
        }
        
        public void OpenWorkpaperDataStore(string binderId, string workPaperInstanceID, string workPaperName, string rfSettingsXML, bool SignOffStatus) {
            base.Channel.OpenWorkpaperDataStore(binderId, workPaperInstanceID, workPaperName, rfSettingsXML, SignOffStatus);
        }
        
        public byte[] GetWorkpaperLicence(string binderID) {
            return base.Channel.GetWorkpaperLicence(binderID);
        }
        
        public void InsertRow(string binderId, string workpaperInstanceId, string tableId, string selectedRowGuid, int NumOfRows, string RowTemplateID, bool bBefore) {
            base.Channel.InsertRow(binderId, workpaperInstanceId, tableId, selectedRowGuid, NumOfRows, RowTemplateID, bBefore);
        }
        
        public void DeleteRow(string binderId, string workpaperInstanceId, string tableId, string selectedRowGuid) {
            base.Channel.DeleteRow(binderId, workpaperInstanceId, tableId, selectedRowGuid);
        }
        
        public string GetRowData(string binderId, string workPaperInstanceID, string tableID, string rowID) {
            return base.Channel.GetRowData(binderId, workPaperInstanceID, tableID, rowID);
        }
        
        public void UpdateParagraph(string binderId, string workpaperInstanceID, string paragraphID, string value) {
            base.Channel.UpdateParagraph(binderId, workpaperInstanceID, paragraphID, value);
        }
        
        public void UpdateParagraphs(string binderID, string workpaperInstanceID, string strParagraphDatalist) {
            base.Channel.UpdateParagraphs(binderID, workpaperInstanceID, strParagraphDatalist);
        }
        
        public string SignOff(string binderId, string WorkPaperInstanceID, string TableID, string rowID, string CellID, string strSignOffDate) {
            return base.Channel.SignOff(binderId, WorkPaperInstanceID, TableID, rowID, CellID, strSignOffDate);
        }

        public string GetSignOffData(string binderId, string workPaperInstanceID, string tableID, string rowID, string cellID) {
            return base.Channel.GetSignOffData(binderId, workPaperInstanceID, tableID, rowID, cellID);
        }
        
        public string RemoveSignOff(string binderId, string WorkPaperInstanceID, string TableID, string rowID, string CellID) {
            return base.Channel.RemoveSignOff(binderId, WorkPaperInstanceID, TableID, rowID, CellID);
        }

        public string MarkNA(string binderId, string WorkPaperInstanceID, string TableID, string rowID, string CellID, string strSignOffDate) {
            return base.Channel.MarkNA(binderId, WorkPaperInstanceID, TableID, rowID, CellID, strSignOffDate);
        }

        public void DeleteDianostic(string binderId, string workpaperInstanceId, string diagnosticDescription) {
            base.Channel.DeleteDianostic(binderId, workpaperInstanceId, diagnosticDescription);
        }

        public byte[] GetBinderWorkpapersList(string binderId, string binderName, string binderPath) {
            return base.Channel.GetBinderWorkpapersList(binderId, binderName, binderPath);
        }
        
        public byte[] GetCollectedRisk(string binderID, string titleID) {
            return base.Channel.GetCollectedRisk(binderID, titleID);
        }
        
        public string GetAllAppendedAuditArea(string binderID, string workPaperInstanceID) {
            return base.Channel.GetAllAppendedAuditArea(binderID, workPaperInstanceID);
        }
        
        public string GetAllAppendedAuditArea2(string binderID, string titleID, string majorContainerListKey) {
            return base.Channel.GetAllAppendedAuditArea2(binderID, titleID, majorContainerListKey);
        }
        
        public void AppendAuditArea(string binderID, string workpaperInstanceID, string tableID, string rowID, string cellID, string strAuditAreaXML, string strDeletedAuditAreaXML) {
            base.Channel.AppendAuditArea(binderID, workpaperInstanceID, tableID, rowID, cellID, strAuditAreaXML, strDeletedAuditAreaXML);
        }
        
        public void DeleteAuditArea(string binderID, string workpaperInstanceID, string strAuditAreaXML) {
            base.Channel.DeleteAuditArea(binderID, workpaperInstanceID, strAuditAreaXML);
        }
        
        public void AcceptChanges(string binderID, string workPaperInstanceID, int changeIndex) {
            base.Channel.AcceptChanges(binderID, workPaperInstanceID, changeIndex);
        }
        
        public void RejectChanges(string binderID, string workPaperInstanceID, int changeIndex) {
            base.Channel.RejectChanges(binderID, workPaperInstanceID, changeIndex);
        }
        
        public void AcceptChangesInTable(string binderID, string workpaperInstanceID, string elementId) {
            base.Channel.AcceptChangesInTable(binderID, workpaperInstanceID, elementId);
        }
        
        public void RejectChangesInTable(string binderID, string workpaperInstanceID, string elementId) {
            base.Channel.RejectChangesInTable(binderID, workpaperInstanceID, elementId);
        }
        
        public void AcceptAllChanges(string binderID, string workPaperInstanceID) {
            base.Channel.AcceptAllChanges(binderID, workPaperInstanceID);
        }
        
        public void RejectAllChanges(string binderID, string workPaperInstanceID) {
            base.Channel.RejectAllChanges(binderID, workPaperInstanceID);
        }
        
        public bool ValidateBeforeAcceptOrRejectCustomization(int flag, string binderID, string workPaperInstanceID, int changeIndex, string elementID) {
            return base.Channel.ValidateBeforeAcceptOrRejectCustomization(flag, binderID, workPaperInstanceID, changeIndex, elementID);
        }
        
        public byte[] GetDataBindings(string titleID, string binderID, string majorContainerListKey, string workpaperRefTag) {
            return base.Channel.GetDataBindings(titleID, binderID, majorContainerListKey, workpaperRefTag);
        }

        public byte[] GetMajorContainerListDataBindings(string titleID, string binderID, string majorContainerListKey, string workpaperRefTag) {
            return base.Channel.GetMajorContainerListDataBindings(titleID, binderID, majorContainerListKey, workpaperRefTag);
        }

        public byte[] GetEntities(string binderID, string titleID) {
            return base.Channel.GetEntities(binderID, titleID);
        }
        
        public void UpdateEntities(string binderID, string titleID, string wpDataBindingInfoListXml) {
            base.Channel.UpdateEntities(binderID, titleID, wpDataBindingInfoListXml);
        }
        
        public bool IsRFSummaryExists(string binderID, string workPaperInstanceID) {
            return base.Channel.IsRFSummaryExists(binderID, workPaperInstanceID);
        }
        
        public byte[] GetRFSummary(string binderID, string workPaperInstanceID) {
            return base.Channel.GetRFSummary(binderID, workPaperInstanceID);
        }
        
        public void SetViewResponses(string binderId, string workPaperInstanceID, string tableID, bool viewKeepResponse, bool viewResetResponse) {
            base.Channel.SetViewResponses(binderId, workPaperInstanceID, tableID, viewKeepResponse, viewResetResponse);
        }
        
        public void SetWorkpaperSignOff(string binderID, string workPaperInstacnceID, bool HasbeenSignedOff) {
            base.Channel.SetWorkpaperSignOff(binderID, workPaperInstacnceID, HasbeenSignedOff);
        }
        
        public bool NotifyContentChangeBySourceWorkpaper(string binderId, string WorkPaperInstanceID) {
            return base.Channel.NotifyContentChangeBySourceWorkpaper(binderId, WorkPaperInstanceID);
        }

        public void CreateBinder(string binderId, string binderName, string binderPath, string titleID, string licenceXML) {
            base.Channel.CreateBinder(binderId, binderName, binderPath, titleID, licenceXML);
        }
        
        public void CreateOrOpenBinder(string binderId, string binderName, string binderPath, string titleID, string licenceXML) {
            base.Channel.CreateOrOpenBinder(binderId, binderName, binderPath, titleID, licenceXML);
        }
        
        public void OpenBinder(string binderId, string binderName, string binderPath, string licenceXML, bool runRuleAsync) {
            base.Channel.OpenBinder(binderId, binderName, binderPath, licenceXML, runRuleAsync);
        }
        
        public void SaveWorkpaperChanges(string binderId, string workpaperInstanceID) {
            base.Channel.SaveWorkpaperChanges(binderId, workpaperInstanceID);
        }
        
        public void SaveWorkpaperProperties(string binderID, string workpaperInstanceID) {
            base.Channel.SaveWorkpaperProperties(binderID, workpaperInstanceID);
        }
        
        public void UndoWorkpaperChanges(string binderId, string workPaperInstanceId) {
            base.Channel.UndoWorkpaperChanges(binderId, workPaperInstanceId);
        }
        
        public void CloseBinder(string binderId) {
            base.Channel.CloseBinder(binderId);
        }
        
        public bool IsAnyBinderExists() {
            return base.Channel.IsAnyBinderExists();
        }
        
        public void DeleteAllDiagnosticsInWorkpaper(string binderId, string workpaperInstanceId) {
            base.Channel.DeleteAllDiagnosticsInWorkpaper(binderId, workpaperInstanceId);
        }

        public bool IsAnyProgramStepAddedToWorkpaper(string binderId, string workpaperInstanceID) {
            return base.Channel.IsAnyProgramStepAddedToWorkpaper(binderId, workpaperInstanceID);
        }

        public bool IsRunRunInProgress(string binderID) {
            return base.Channel.IsRunRunInProgress(binderID);
        }
        
        public bool IsWorkpaperDataExists(string binderId, string workPaperInstanceId) {
            return base.Channel.IsWorkpaperDataExists(binderId, workPaperInstanceId);
        }

        public byte[] GetWorkpaperData(string binderId, string workPaperInstanceID, bool bIsRefresh) {
            return base.Channel.GetWorkpaperData(binderId, workPaperInstanceID, bIsRefresh);
        }
        
        public byte[] GetWorkpapersInfo(string binderId) {
            return base.Channel.GetWorkpapersInfo(binderId);
        }
        
        public byte[] GetPaneProgramSteps(string binderId, string workPaperInstanceID, bool bIsRefresh) {
            return base.Channel.GetPaneProgramSteps(binderId, workPaperInstanceID, bIsRefresh);
        }
        
        public void UpdateProgramStepPaneData(string binderId, string workPaperInstanceID, byte[] strAuditProgramXML) {
            base.Channel.UpdateProgramStepPaneData(binderId, workPaperInstanceID, strAuditProgramXML);
        }
        
        public void UpdateCell(string binderId, string workPaperInstanceID, string tableID, string rowID, string cellID, string value) {
            base.Channel.UpdateCell(binderId, workPaperInstanceID, tableID, rowID, cellID, value);
        }
        
        public void UpdateCells(string binderid, string workpaperInstanceID, string celldatalistvalue) {
            base.Channel.UpdateCells(binderid, workpaperInstanceID, celldatalistvalue);
        }
        
        public string GetCellData(string binderId, string workPaperInstanceID, string tableID, string rowID, string cellID) {
            return base.Channel.GetCellData(binderId, workPaperInstanceID, tableID, rowID, cellID);
        }
        
        public string GetProgramStepID(string binderId, string wpInstanceID, string rowGuid) {
            return base.Channel.GetProgramStepID(binderId, wpInstanceID, rowGuid);
        }
        
        public string GetNewRiskID(string binderId) {
            return base.Channel.GetNewRiskID(binderId);
        }
        
        public void RefreshRisk(string binderId, string titleID, string workPaperInstanceID, string riskDetailXML) {
            base.Channel.RefreshRisk(binderId, titleID, workPaperInstanceID, riskDetailXML);
        }
        
        public void RefreshRiskDetail(string binderId, string titleID, string workPaperInstanceID, string riskDetailXML) {
            base.Channel.RefreshRiskDetail(binderId, titleID, workPaperInstanceID, riskDetailXML);
        }
        
        public string IsRiskLinkedInProgramSteps(string binderId, string titleID, string workPaperInstanceID, string tableId, string riskId) {
            return base.Channel.IsRiskLinkedInProgramSteps(binderId, titleID, workPaperInstanceID, tableId, riskId);
        }
        
        public bool IsDuplicateRiskName(string binderId, string titleID, string riskId, string riskName) {
            return base.Channel.IsDuplicateRiskName(binderId, titleID, riskId, riskName);
        }
        
        public string GetRiskDetail(string titleId, string binderId, string workPaperInstanceID, string tableId, string rowId) {
            return base.Channel.GetRiskDetail(titleId, binderId, workPaperInstanceID, tableId, rowId);
        }
        
        public void DeleteRisk(string binderId, string titleID, string workPaperInstanceID, string tableId, string rowId) {
            base.Channel.DeleteRisk(binderId, titleID, workPaperInstanceID, tableId, rowId);
        }
        
        public bool IsDefaultRisk(string binderID, string titleID, string riskId) {
            return base.Channel.IsDefaultRisk(binderID, titleID, riskId);
        }
        
        public byte[] GetWorkPaperDiagnostics(string binderId, string workPaperInstanceID) {
            return base.Channel.GetWorkPaperDiagnostics(binderId, workPaperInstanceID);
        }
        
        public byte[] GetWorkPaperTableTemplate(string binderId, string workPaperInstanceID) {
            return base.Channel.GetWorkPaperTableTemplate(binderId, workPaperInstanceID);
        }

        public string GetTipData(string binderId, string WorkPaperInstanceID, string TipID) {
            return base.Channel.GetTipData(binderId, WorkPaperInstanceID, TipID);
        }

        public string GetParagraphData(string binderId, string workPaperInstanceID, string ParagraphID) {
            return base.Channel.GetParagraphData(binderId, workPaperInstanceID, ParagraphID);
        }
        
        public void CreateWorkpaperDataStore(string binderId, string strWorkPaperDefinitionXML) {
            base.Channel.CreateWorkpaperDataStore(binderId, strWorkPaperDefinitionXML);
        }
        
        public void InsertAllCustomProgramSteps(string binderId, string wpInstanceID, byte[] byteCustomProgramStepXML) {
            base.Channel.InsertAllCustomProgramSteps(binderId, wpInstanceID, byteCustomProgramStepXML);
        }

        public byte[] GetAllCustomProgramSteps(string binderId, string wpInstanceID) {
            return base.Channel.GetAllCustomProgramSteps(binderId, wpInstanceID);
        }

        public void UpdateWorkpapersInfoFromWM(string binderId) {
            base.Channel.UpdateWorkpapersInfoFromWM(binderId);
        }
        
        public void SetFlagToRefreshWorkpaperInfoFromWM(string binderId) {
            base.Channel.SetFlagToRefreshWorkpaperInfoFromWM(binderId);
        }
        
        public byte[] GetWorkpaperDataForUnitTest(string binderId, string wpInstanceID) {
            return base.Channel.GetWorkpaperDataForUnitTest(binderId, wpInstanceID);
        }

        public byte[] GetWorkpaperElementDataForUnitTest(string binderId, string wpInstanceID, string elementID) {
            return base.Channel.GetWorkpaperElementDataForUnitTest(binderId, wpInstanceID, elementID);
        }

        public void SetInfo(string key, string value) {
            base.Channel.SetInfo(key, value);
        }
        
        public string GetInfo(string key) {
            return base.Channel.GetInfo(key);
        }
        
        public void SetWorkpaperOpenStateForUnitTest(string binderId, string wpInstanceID) {
            base.Channel.SetWorkpaperOpenStateForUnitTest(binderId, wpInstanceID);
        }
        
        public bool SetExtraPropertiesForUnitTest(string binderID, string wpInstanceID, string tableID, string propertyName) {
            return base.Channel.SetExtraPropertiesForUnitTest(binderID, wpInstanceID, tableID, propertyName);
        }
        
        public int CheckRowCountForPropertyValue(string binderID, string wpInstanceID, string tableID, string propertyName, string propertyValue) {
            return base.Channel.CheckRowCountForPropertyValue(binderID, wpInstanceID, tableID, propertyName, propertyValue);
        }
    }
}
