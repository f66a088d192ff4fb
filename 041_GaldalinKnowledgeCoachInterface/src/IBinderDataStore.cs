using System;
using System.Collections.Generic;
using System.Linq;
using Galdalin.GeneralLedger.Interface;

namespace Galdalin.KnowledgeCoach.Interface
{
    /// <summary>
    /// The full binder store: binder identity, reference-engine data store and every binder
    /// command, plus the state flags below.
    /// </summary>
    public interface IBinderDataStore : IBinderInfo, IDREBaseDataStore, IBinderCommands
    {
        DeletedDiagnostcis DeletedDiagnosticsList { get; set; }
        IDataReferenceEngine DataReferenceEngine { get; set; }
        WorkpaperDataStoreList WorkpaperDataStores { get; set; }
        bool IsBinderOpened { get; set; }
        UserCustomizeDataList UserCustomizeDataList { get; set; }
        IEngagementData EngagementData { get; set; }
        /// <summary>
        /// Flags for undo, rule runs and closing are state shared by every user of the binder.
        /// </summary>
        bool IsUndoInProgress { get; set; }
        void UndoWorkpaperChanges(Guid referenceWorkPaperInstanceID);
        BinderDataObjectsList DataObjectsList { get; set; }
        List<IObject> ObjectWithHiddenCustomization { get; set; }
        bool IsRuleRunInProgress { get; set; }
        bool IsBinderCloseInitiated { get; set; }
        WorkpaperInformationList WorkpaperInformationListFromWM { get; set; }
        /// <summary>
        /// Rule lists per collection instance, keyed by the collection reference, so a replaced
        /// collection object loses its entry.
        /// </summary>
        Dictionary<System.Collections.ICollection, Dictionary<string, BaseRuleInfoList>> RuleListOnCollectionChange { get; set; }

        /// <summary>
        /// Data from old Data Model
        /// </summary>
        /// <param name="majorContainerList"></param>
        /// <returns></returns>
        [Obsolete]
        ContainerList GetAuditProgramContainerList(string majorContainerList);

        /// <summary>
        /// Data from old Data Model
        /// </summary>
        /// <param name="majorContainerList"></param>
        /// <param name="titleID"></param>
        /// <param name="containerListKey"></param>
        /// <returns></returns>
        [Obsolete]
        ContainerList GetContainerList(string majorContainerList, string titleID, string containerListKey);

        /// <summary>
        /// Method is obsolete, it should not used to access objects out of binder. It will cause
        /// an Invalid Cross thread exeption
        /// Data from old Data Model
        /// </summary>
        /// <param name="majorContainerList"></param>
        /// <param name="titleID"></param>
        /// <param name="dataBindingType"></param>
        /// <returns></returns>
        [Obsolete]
        ContainerList GetContainerList(string majorContainerList, string titleID, int dataBindingType);

        /// <summary>
        /// Data from old Data Model
        /// </summary>
        /// <param name="identifier"></param>
        /// <returns></returns>
        [Obsolete]
        ContainerList GetContainerList(QueryIdentifier identifier);

        /// <summary>
        /// Data from old Data Model
        /// </summary>
        /// <param name="titleID"></param>
        /// <param name="contentKey"></param>
        /// <returns></returns>
        [Obsolete]
        IObjectCollection GetCollection(string titleID, string contentKey);

        /// <summary>
        /// Data from old Data Model
        /// </summary>
        /// <param name="majorContainerList"></param>
        /// <param name="titleID"></param>
        /// <param name="strContainerKey"></param>
        /// <param name="contentKey"></param>
        /// <param name="dataBindingType"></param>
        /// <returns></returns>
        [Obsolete]
        IObjectCollection GetCollection(string majorContainerList, string titleID, string strContainerKey, string contentKey, int dataBindingType);

        /// <summary>
        /// Data from old Data Model
        /// </summary>
        /// <param name="majorContainerList"></param>
        /// <param name="titleID"></param>
        /// <param name="strContainerListKey"></param>
        /// <param name="strContainerKey"></param>
        /// <param name="contentKey"></param>
        /// <returns></returns>
        [Obsolete]
        IObjectCollection GetCollection(string majorContainerList, string titleID, string strContainerListKey, string strContainerKey, string contentKey);

        /// <summary>
        /// Data from old Data Model
        /// </summary>
        /// <param name="containerLst"></param>
        /// <param name="auditArea"></param>
        /// <param name="titleID"></param>
        /// <returns></returns>
        [Obsolete]
        IObjectAuditProgramContainer CreateAuditProgramContainer(ContainerList containerLst, IAuditArea auditArea, string titleID);


        /// <summary>
        /// Data from old Data Model
        /// </summary>
        /// <param name="titleID"></param>
        /// <param name="dataBindingType"></param>
        /// <returns></returns>
        [Obsolete]
        IBaseObjectCollection GetSourceCollectionBasedOnDataBindingType(string titleID, int dataBindingType);

        /// <summary>
        /// Data from old Data Model
        /// </summary>
        /// <param name="titleID"></param>
        /// <param name="dataBindingType"></param>
        /// <param name="majorContainerListKey"></param>
        /// <returns></returns>
        [Obsolete]
        IBaseObjectCollection GetSourceCollectionBasedOnDataBindingType(string titleID, int dataBindingType, string majorContainerListKey);

        /// <summary>
        /// Data from old Data Model
        /// </summary>
        /// <param name="titleID"></param>
        /// <returns></returns>
        [Obsolete]
        string GetAuditAreaSpecificObjectCollectionKey(string titleID);

        /// <summary>
        /// Not marked Obsolete like the old-model members above it.
        /// </summary>
        ContainerList GetCommonSpecificDataContainerList(string majorContainerList);
        


        /// <summary>
        /// To get the object collection
        /// </summary>
        /// <param name="titleID"></param>
        /// <param name="majorContainerList"></param>
        /// <param name="contentKey"></param>
        /// <returns></returns>
        IObjectCollection GetCollection(string titleID, string majorContainerList, string contentKey);

        /// <summary>
        /// Overloads differ only in how many string keys they take; argument order is titleID
        /// first, unlike the GetObject style members of IBinderCommands.
        /// </summary>
        IObjectCollection GetCollection(string titleID, string majorContainerList, string containerKey, string contentKey);

        IObjectCollection GetCollection(IObjectContainer container, string strObjectCollectionKey);

        /// <summary>
        /// To get the object collection
        /// </summary>
        /// <param name="identifier"></param>
        /// <returns></returns>
        IObjectCollection GetCollection(QueryIdentifier identifier);

        Container GetContainer(QueryIdentifier identifier);

        /// <summary>
        /// Update the CellDataToken for the target workpaper to get the updated cell in case of the multiple instance source target
        /// </summary>
        /// <param name="oldCellDataTokenList"></param>
        /// <param name="newCellDataTokenList"></param>
        void UpdateCellDataTokenData(CellDataTokenList oldCellDataTokenList, CellDataTokenList newCellDataTokenList);
        BaseWorkpaperDefinitionList GetWorkpaperDefinationsFromContentLibrary(string titleID);
        /// <summary>
        /// includeSkeleton and includeFormatting decide how much of each definition is loaded; the
        /// one-argument overload does not say which it uses.
        /// </summary>
        BaseWorkpaperDefinitionList GetWorkpaperDefinationsFromContentLibrary(string titleID, bool includeSkeleton, bool includeFormatting);
        List<IAuditArea> GetAuditAreaListFromContentLibrary(string titleID);
        RuleTemplate GetRulesTemplateFromDataModel(string titleID, string key);
        List<BaseTitleVersionData> GetTitleVersionsFromDataModel();
        /// <summary>
        /// Returns the template type and also puts the element ID in an out parameter.
        /// </summary>
        TemplateTableType GetElementIDFromTableDefinitionID(WorkpaperDataStore wpDataStore, string strTableDefinationID, out string strElementID);
        string GetWorkPaperInstanceID(string titleID, string majorContainerListKey, string contentKey);
        string GetWorkpaperTableElementID(WorkpaperDataStore wpDataStore, TemplateTableType tableTempplateType);
        int GetWorkpaperTableElementIndexNumber(WorkpaperDataStore wpDataStore, string tabledefinitionId);

        /// <summary>
        /// Processes text for case insensitive reference keywords and replaces them with the actual text from the library.
        /// Can be called with valid or Invalid target title version id. If it is invalid, the current default title version is taken.
        /// </summary>
        /// <param name="text">The text to be processed</param>
        /// <param name="titleVersionID">Title Version ID of Target</param>
        /// <returns></returns>
        string ProcessFormattedTextAndReplaceRefKeyWords(string text, string titleVersionID);
        /// <summary>
        /// Converts a binding key to its numeric ID for the int dataBindingType parameters.
        /// </summary>
        int GetBindingIDForKey(string titleID, string bindingKey);
        Dictionary<string, string> GetAssertionDescriptionsFromOtherInfo(string titleVersionID);
        /// <summary>
        /// includeReferenceWorkPaperInstanceID decides whether the given workpaper itself is saved
        /// or only the others.
        /// </summary>
        void SaveWorkpaperChanges(Guid referenceWorkPaperInstanceID, bool includeReferenceWorkPaperInstanceID);

        string GetLevel2AssociationKeyForWorkpaper(IDataBindingInfo dataBindingInfo, string titleVersionID);
        bool DoesTitleContainValueKeyFrameWork(string titleVersionID);
        DataList GetCSLStepsFromContentLibrary(string titleVersionID, string inString);
        void OpenWorkpaperDataStore(string instanceID, string wpName, bool HasBeenSignOff);
        string GetBindingNameFromSourceCollection(string titleID, string wpRefTag, string dataBindingKey, string majorContainerList);
        string GetProgramStepObjectCollectionKey(string titleID);
        string GetUpdatedParagraphObjectCollectionKey(string titleID);
        string GetBinderOtherInformationObjectCollectionKey(string titleID);
        string GetAsserionLevelRiskObjectCollectionKey(string titleID);
        string GetObjectCollectionKeyToIdentifyRiskWorkpaper(string titleID);
        bool IsRiskPaneNotificationableObjectCollection(string titleID, string sKey);
        /// <summary>
        /// Overloads with and without a major container list key; the keyed form narrows the check.
        /// </summary>
        bool IsUserHasCurrentEditorRightForKBA502(string titleID, string majorContainerListKey);
        string GetIndexAndNameOfKBA502(string titleID, string majorContainerListKey);
        bool IsUserHasCurrentEditorRightForKBA502(string titleID);
        string GetIndexAndNameOfKBA502(string titleID);
        /// <summary>
        /// NumOfRows rows are inserted before or after selectedRowID, depending on bInsertBefore.
        /// </summary>
        IObject InsertRow(System.Collections.ICollection parentCollection, string selectedRowID, int NumOfRows, bool bInsertBefore);
        void InsertRow(WorkpaperDataStore wpDataStore, string tableId, string selectedRowID, int NumOfRows, string RowTemplateID, bool bInsertBefore);
        void DeleteRow(WorkpaperDataStore wpDataStore, string tableId, string selectedRowID);
        ContainerList CreateContainerList(BinderDataObjects binderDataObjects, string containerListKey);
        IObjectContainer CreateContainer(ContainerList containerLst, string dataBindingID, string dataBindingKey, int dataBindingType, string titleID);
        IObjectCollection CreateObjectCollection(string collectionKey, IObjectContainer container);
        IObject CreateObject(IObjectCollection objectCollection, ObjectList parentObjectList);
        IObjectProperty CreateObjectProperty(IObjectCollection objectCollection, BaseObjectPropertyList propertyList);
        void ClearFlowInformation(IObject objectData);
        bool ValidateToken(IDREData dreData, CellDataTokenList cellDataTokens, out DataFlowInformationList dataFlowInformationList, DrillDownType drillDownType, bool bDrillFromSource);
        IKnowledgeCoachTitleExtension GetTitleExtensionObject(string titleID);
        /// <summary>
        /// Members marked as old data model apply only to titles for which this returns false.
        /// </summary>
        bool DoesTitleUseNewDataModel(string titleID);
        IBaseObjectCollection GetSourceCollectionForAssociatedWorkpaper(string titleID, string workpaperRefTag, string majorContainerListKey);
        IBaseObjectCollection GetSourceCollectionForMajorProgramAssociatedWorkpaper(string titleID, string workpaperRefTag, string majorContainerListKey);
        /// <summary>
        /// Takes the reference tag and binding key by ref, so the method may change them.
        /// </summary>
        string GetWorkpaperName(string titleID, ref string wpRefTag, ref string bindingKey);
    }
}
