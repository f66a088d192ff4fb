using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace Galdalin.KnowledgeCoach.Interface
{
    /// <summary>
    /// Interface to call all Binder specific methods.
    /// </summary>
    public interface IBinderCommands
    {
        /// <summary>
        /// This is to get the value of a property 
        /// </summary>
        /// <param name="majorContainerList"></param>
        /// <param name="titleID"></param>
        /// <param name="containerLstKey"></param>
        /// <param name="containerKey"></param>
        /// <param name="collectionKey"></param>
        /// <param name="objectKey"></param>
        /// <param name="propertyKey"></param>
        /// <returns></returns>
        string GetObjectPropertyValue(string majorContainerList, string titleID, string containerLstKey, string containerKey, string collectionKey, string objectKey, string propertyKey);

        /// <summary>
        /// To get IObjectProperty from binder
        /// </summary>
        /// <param name="majorContainerList"></param>
        /// <param name="titleID"></param>
        /// <param name="containerLstKey"></param>
        /// <param name="containerKey"></param>
        /// <param name="collectionKey"></param>
        /// <param name="objectKey"></param>
        /// <param name="propertyKey"></param>
        /// <returns></returns>
        IObjectProperty GetObjectProperty(string majorContainerList, string titleID, string containerLstKey, string containerKey, string collectionKey, string objectKey, string propertyKey);

        /// <summary>
        /// To get the required IObject from binder with the specified keys
        /// </summary>
        /// <param name="majorContainerList"></param>
        /// <param name="titleID"></param>
        /// <param name="containerLstKey"></param>
        /// <param name="containerKey"></param>
        /// <param name="collectionKey"></param>
        /// <param name="objectKey"></param>
        /// <returns></returns>
        IObject GetObject(string majorContainerList, string titleID, string containerLstKey, string containerKey, string collectionKey, string objectKey);

        /// <summary>
        /// To get the object collection from binder
        /// </summary>
        /// <param name="majorContainerList"></param>
        /// <param name="titleID"></param>
        /// <param name="containerLstKey"></param>
        /// <param name="containerKey"></param>
        /// <param name="collectionKey"></param>
        /// <returns></returns>
        IObjectCollection GetObjectCollection(string majorContainerList, string titleID, string containerLstKey, string containerKey, string collectionKey);

        /// <summary>
        /// To get object list from the binder
        /// </summary>
        /// <param name="majorContainerList"></param>
        /// <param name="titleID"></param>
        /// <param name="containerLstKey"></param>
        /// <param name="containerKey"></param>
        /// <param name="collectionKey"></param>
        /// <returns></returns>
        ObjectList GetObjectList(string majorContainerList, string titleID, string containerLstKey, string containerKey, string collectionKey);

        /// <summary>
        /// To get container from the binder
        /// </summary>
        /// <param name="majorContainerList"></param>
        /// <param name="titleID"></param>
        /// <param name="containerLstKey"></param>
        /// <param name="containerKey"></param>
        /// <returns></returns>
        Container GetContainer(string majorContainerList, string titleID, string containerLstKey, string containerKey);

        /// <summary>
        /// Get container from the Binder without creating a new one
        /// </summary>
        /// <param name="dataBindingInfo"></param>
        /// <param name="titleVersionID"></param>
        /// <returns></returns>
        Container GetContainerNoCreate(IDataBindingInfo dataBindingInfo, string titleVersionID);


        /// <summary>
        /// To get container list from binder based on a key
        /// </summary>
        /// <param name="majorContainerList"></param>
        /// <param name="containerLstKey"></param>
        /// <returns></returns>
        ContainerList GetContainerListWOTitleID(string majorContainerList, string containerLstKey);
        /// <summary>
        /// Most members below address data by a key path of major container list, title, container
        /// list, container, collection, object and property. Each overload takes a prefix of that
        /// path.
        /// </summary>
        WorkpaperDataStore GetWorkpaperDataStore(string titleID, string referenceTag);
        IObject CreateObject(string majorContainerList, string titleID, string containerLstKey, string containerKey, string collectionKey, string objectKey, bool doBuildRule);
        Container CreateContainer(string majorContainerList, string titleID, string containerLstKey, string containerKey, int dataBindingType);
        ContainerList CreateContainerList(string majorContainerList, string containerLstKey);
        /// <summary>
        /// doAddToList decides whether the new list is also added to its owner; the two-argument
        /// overload does not say which behaviour it takes.
        /// </summary>
        ContainerList CreateContainerList(string majorContainerList, string containerLstKey, bool doAddToList);
        void RemoveObject(string titleID, string majorContainerList, string containerLstKey, string containerKey, string collectionKey, string objectKey);
        void RemoveContainer(string majorContainerList, string titleID, string containerLstKey, string containerKey);

        void RemoveContainerList(string majorContainerList, string containerLstKey);

        void SetPropertyValue(string majorContainerList, string titleID, string containerLstKey, string containerKey, string collectionKey, string objectKey, string propertyKey, string propertyValue);
        DataFlowInformationList GetDataFlowInformation(IObjectProperty objectProperty);
        List<FlowInfo> GetSourceFlowInformation(IObjectProperty objectProperty, string strID);
        /// <summary>
        /// The same flow operations exist for one source and for multiple-instance sources.
        /// bDeleteTargetIfSourceEmpty decides whether an empty source removes the target instead of
        /// blanking it.
        /// </summary>
        IObject FlowDataToTarget(string strMajorContainerList, IObjectProperty sourceObjectProperty, IObjectCollection targetCollection, string strFlowCell, FlowType flowType, bool bDeleteTargetIfSourceEmpty, bool bFromMultipleInstanceSource, string flowSourceCell, bool bSetTargetCellLevel);
        IObject FlowData(string strMajorContainerList, string strTargetCollection, string strFlowCell, FlowType flowType, bool bDeleteTargetIfSourceEmpty, IObjectProperty sourceObjectProperty, string flowSourceCell, bool bSetTargetCellLevel = false);
        IObject FlowDataForMultipleInstanceSource(string strMajorContainerList, string strTargetCollection, string strFlowCell, FlowType flowType, bool bDeleteTargetIfSourceEmpty, IObjectProperty sourceObjectProperty, string flowSourceCell, bool bSetTargetCellLevel);
        IObject FlowDataToTarget(string strMajorContainerList, IObjectProperty sourceObjectProperty, IObjectCollection targetCollection, string strFlowCell, FlowType flowType, bool bDeleteTargetIfSourceEmpty, string strRowID, string strRowKey, string strValue, string strTargetCellCell, bool bSetTargetCellLevel);
        string GenerateUniqueID(string containerID, string strRowID);
        /// <summary>
        /// checkEmptyValue decides whether empty source values count when the flown targets are
        /// cleaned up.
        /// </summary>
        void LookUpSourceAndCleanUpTarget(string majorContainerList, string titleID, string containerKey, string collectionKey, int dataBindingType, string flowPropertyKey, bool checkEmptyValue);
        void LookUpSourceAndRefreshTarget(string majorContainerList, string titleID, string containerKey, string collectionKey, int dataBindingType, string lookUpSourcePropValues);
        void LookUpSourceAndRefreshTarget(string majorContainerList, string titleID, string containerKey, string collectionKey, int dataBindingType, string lookUpSourceContentKey, string lookUpSourcePropValues);

        /// <summary>
        /// Method is used to delete the row from the flown content when the values are deleted from the source
        /// </summary>
        /// <param name="titleId"></param>
        /// <param name="majorContainerList"></param>
        /// <param name="strContentKey"></param>
        /// <param name="objectKey"></param>
        void DeleteFlownDataRow(string titleId, string majorContainerList, string strContentKey, string objectKey);
        void UpdatePropertyForOldCollection(string titleID, string majorContainerList, FlowInfo flowInfo, string sourceContentKey, IObjectCollection targetObjectCollection, IObject oldTargetObject);

        /// <summary>
        /// To update the properties values for the existing object
        /// </summary>
        /// <param name="oldTargetObject"></param>
        /// <param name="newTargetObject"></param>
        void UpdatePropertyData(IObject oldTargetObject, IObject newTargetObject);

        /// <summary>
        /// This would give the flow info and the source object data
        /// The "null" value will have different interpretations based on the flow type
        /// In case of flow type Property, the "null" flow info will show a cell hide while the "null" source data object will delete the row and its corresponding properties flown using this source
        /// In case of flow type Row, the "null" flow info will show a row delete while the "null" source data object will delete the row and its corresponding properties flown using this source
        /// </summary>
        /// <param name="titleID"></param>
        /// <param name="objectData"></param>
        /// <param name="dataFlowInformation"></param>
        /// <param name="sourceObjectData"></param>
        void GetFlowInfoData(string titleID, IObject objectData, out FlowInfo dataFlowInformation, out IObject sourceObjectData);
        /// <summary>
        /// Returns the flow info through an out parameter, so it is assigned on every path whatever
        /// the result.
        /// </summary>
        bool RefreshTargets(string titleID, IObject objectData, string strSourceRowID, out FlowInfo dataFlowInformation);
        void UpdateSourceDataFlowInformation(IObject targetObjectData, WorkpaperDataStore wpDatastore, IObjectProperty sourceObjectProperty, FlowType flowType);

        DataFlowInformation GetSourceDataFlowInformation(WorkpaperDataStore wpDatastore, IObjectProperty sourceObjectProperty, string strCellKey, FlowType flowType);
        void InsertFromUserEntryRow(string rowId, string cellId, string value, WorkpaperDataStore wpDataStore, IWorkpaperTable wpTable, IRowData rowData, ICellData cellData);
        void InsertFromUserEntryRow(string rowId, string cellId, string value, WorkpaperDataStore wpDataStore, IWorkpaperTable wpTable, IRowData rowData, ICellData cellData, string valueKey);
        IObjectCollection GetObjectCollection(string majorContainerList, string titleID, string containerKey, string collectionKey, int dataBindingType);
        IObject GetObjectData(string strID, ObjectList objectList);
        int GetIndexOfKeyInObjectProperty(string cellKey, IObject objectData);
        void RemoveEntryFromTable(string titleID, string strMajorProgramList, string contentKey, string objectID);
        void CreateAssociationContent(string titleId, string majorContainerKey, string contentkey, string associationKey, string value);
        /// <summary>
        /// Kept for callers that do not pass a major container key; new code uses the overload
        /// above.
        /// </summary>
        [Obsolete]
        void CreateAssociationContent(string titleId, string contentkey, string associationKey, string value);
        CellDataTokenList SetDrillDownToken(CellDataTokenList cellDataTokens, IDREData dreData, DrillDownType drillDownType, bool bDrillDownFromSource);
        /// <summary>
        /// Runs a flow rule by name at run time, so a misspelt name fails only when it runs.
        /// </summary>
        Object ExecuteDynamicFlowRule(string flowRuleName, System.Xml.XmlElement flowRuleInfo, IWorkpaperInfo workPaperInfo, Object[] parameters);
        bool IsObjectExists(string majorContainerList, string titleID, string containerLstKey, string containerKey, string collectionKey, string objectKey);
        DataFlowInformationList UpdateSourceDataFlowInformation(IObject targetObjectData, string targetCellKey, WorkpaperDataStore wpDatastore, IObjectProperty sourceObjectProperty, string strCellKey, FlowType flowType = FlowType.DataFlow, bool bSourceCellLevel = true);
        /// <summary>
        /// Create the diagnostic data from the container that get passed
        /// This data then can be used to be raise an Diagnostic
        /// </summary>
        /// <param name="titleID"></param>
        /// <param name="container"></param>
        /// <returns></returns>
        DiagnosticData CreateDiagnosticsData(string titleID, Container container, string ruleKey);
        DiagnosticData CreateDiagnosticsData(string titleID, IObjectProperty property, string ruleKey);
        void AddDiagnosticData(IObjectProperty property, DiagnosticData diagData,string diagIDPrefix);
        void UnnecessaryWorkPaperDiagnosticsForAbsoluteCondition(string TitleID,IObjectProperty property, string   condition, string ruleKey, string rowkey,string cellkey);
        void MissingWorkPaperDiagnosticsForAbsoluteCondition(string TitleID, IObjectProperty property, string condition, string ruleKey, string rowkey, string cellkey);
        void MissingWorkPaperDiagnostics(string titleID, IObjectProperty property, string rowKeyToSearch, string ruleKey, string diagIDPrefix);
        bool ValidateCondition(IObjectCollection objectCollection, string RowKey, string CellKey, string ConditionValue);
        /// <summary>
        /// Same as the other GetFlowInfoData, restricted to the flow of one property key.
        /// </summary>
        void GetFlowInfoData(string titleID, IObject objectData, string flowPropertyKey, out FlowInfo dataFlowInformation, out IObject sourceObjectData);
        void RefreshWorkPaperForcefully(string titleID, string MajorProgramlistKey, string collectionKey);
        void UnNecessoryWorkPaperDiagnostics(string titleID, string rowKey, string cellKey, IObjectProperty property, string contentKeytoSearch, string associationName, string ruleID, string diagIDPrefix, bool deleteExisting);
        /// <summary>
        /// The int bindingTypeToCheck overload is obsolete; the newer one selects by content key
        /// and association alone.
        /// </summary>
        [Obsolete]
        void UnNecessoryWorkPaperDiagnostics(string titleID, string rowKey, string cellKey, IObjectProperty property, int bindingTypeToCheck, string contentKeytoSearch, string associationName, string ruleID, string diagIDPrefix, bool deleteExisting);
        string GetWorkpaperNameBasedOnWorkpaperInstanceId(string wpInstanceID);
        System.Xml.Linq.XDocument GetRollforwardMapData(string titleID);
        System.Xml.Linq.XElement GetOtherInfoData(string titleID);
    }
}
