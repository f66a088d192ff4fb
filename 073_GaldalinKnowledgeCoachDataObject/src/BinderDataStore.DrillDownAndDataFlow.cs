using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;

using Galdalin.CommonLibrary.Tracing;
using Galdalin.KnowledgeCoach.Interface;
using Galdalin.KnowledgeCoach.DataModel;
using System.Data;
using Galdalin.KnowledgeCoach.ContentLibrary;
using Galdalin.KnowledgeCoach.DataReferenceEngine;

namespace Galdalin.KnowledgeCoach.DataObjects
{
    /// <summary>
    /// Class to Binde Workpaper Data with the Worpaper documents from the content file
    /// </summary>
    public partial class BinderDataStore : BaseDREDataStore, IBinderDataStore
    {
        /// <summary>
        /// create missing workpaper diagnostics
        /// </summary>
        /// <param name="titleID"></param>
        /// <param name="property"></param>
        /// <param name="rowKeyToSearch"></param>
        /// <param name="ruleKey"></param>
        /// <param name="diagIDPrefix"></param>
        public void MissingWorkPaperDiagnostics(string titleID, IObjectProperty property, string rowKeyToSearch, string ruleKey, string diagIDPrefix)
        {
            try
            {
                // The whole list containing the property's row is scanned, not just that row.
                ObjectList objectList = property.ParentPropertyList.ParentRow.ParentObjectList;

                DiagnosticData diagData = CreateDiagnosticsData(titleID, property, ruleKey);
                // Each row in the list is checked, and an existing diagnostic of this type is
                // cleared even when the workpaper now exists, so stale warnings go away.
                foreach (IObject obj in objectList)
                {
                    // A row without a property for rowKeyToSearch makes the next line throw, which
                    // ends the loop for all later rows.
                    IObjectProperty objectProperty = obj.PropertyList.SearchBasedOnKey(rowKeyToSearch);

                    //before processing remove all existing diagnostics of same type for same row
                    objectProperty.DiagnosticList.RemoveByType(diagData.Type);

                    // Matches on the row key and the title, so a workpaper bound to the same row
                    // under another title does not count as present.
                    IList wpDataStoreList = WorkpaperDataStores.FindAll(pred => pred.DataBindingInfo.DataBindingKey.IsStringEqual(obj.Key) && pred.TitleID.IsStringEqual(titleID));
                    if (wpDataStoreList == null || wpDataStoreList.Count <= 0)
                    {
                        AddDiagnosticData(objectProperty, diagData, diagIDPrefix);
                    }
                }
            }
            catch (Exception error)
            {
                GaldalinTrace.WriteException(error);
            }
        }
        /// <summary>
        /// creates unnecessory workpaper diagnostics
        /// </summary>
        /// <param name="titleID"></param>
        /// <param name="rowKey"></param>
        /// <param name="cellKey"></param>
        /// <param name="property"></param>
        /// <param name="contentKeytoSearch"></param>
        /// <param name="associationName"></param>
        /// <param name="ruleID"></param>
        /// <param name="diagIDPrefix"></param>
        /// <param name="deleteExisting"></param>
        public void UnNecessoryWorkPaperDiagnostics(string titleID, string rowKey, string cellKey, IObjectProperty property, string contentKeytoSearch, string associationName, string ruleID, string diagIDPrefix, bool deleteExisting)
        {
            try
            {
                //// check whether there are more than one instance of a report for a typeID
                string strMajorContainerList = property.MainObjectCollection.Container.MajorContainerList;
                //// get the working paper based on titleID,majorcontainerList and contentKeytoSearch
                IObjectCollection objectCollection = GetCollection(titleID, strMajorContainerList, contentKeytoSearch);
                // Without the content collection there is nothing to compare against, so existing
                // diagnostics are left as they are.
                if (objectCollection == null)
                {
                    return;
                }
                //// filter out all working papers for a given title
                IList wpDataStoreList = WorkpaperDataStores.FindAll(pred => pred.TitleID.IsStringEqual(titleID));
                //// declare property
                IObjectProperty primaryProperty = null;
                // The primary row is looked up among the siblings of the property's row by rowKey.
                IObject primaryObject = property.ParentPropertyList.ParentRow.ParentObjectList.FirstOrDefault(pred => pred.Key.IsStringEqual(rowKey));
                string workPaperName = string.Empty;
                if (primaryObject != null)
                {
                    primaryProperty = primaryObject.PropertyList.SearchBasedOnKey(cellKey);
                    if (primaryProperty != null)
                    {
                        //// create diag data based on typeID
                        DiagnosticData diagData = CreateDiagnosticsData(titleID, property, ruleID);

                        if (diagData != null)
                        {
                            //// remove existing diagnostics
                            if (deleteExisting)
                            {
                                // Clearing is optional so a caller running several rules of the
                                // same type can collect their diagnostics on one cell.
                                primaryProperty.DiagnosticList.RemoveByType(diagData.Type);
                            }

                            if (wpDataStoreList != null && wpDataStoreList.Count > 0)
                            {
                                foreach (WorkpaperDataStore wpDataStore in wpDataStoreList)
                                {
                                    // A store whose bound row is no longer in the collection is
                                    // reported as unnecessary.
                                    if (objectCollection.ObjectList.SearchBasedOnKey(wpDataStore.DataBindingInfo.DataBindingKey) == null)
                                    {
                                        //// get the working paper name
                                        workPaperName = string.IsNullOrEmpty(wpDataStore.WorkpaperName) ? GetWorkpaperNameBasedOnWorkpaperInstanceId(wpDataStore.InstanceID.ToString()) : wpDataStore.WorkpaperName;
                                        //// replace the diagnostic description on a fresh diagnostic for each workpaper
                                        diagData = CreateDiagnosticsData(titleID, property, ruleID);
                                        diagData.Description = CommonFunctions.ReplaceFormattedString1(diagData.Description, new string[] { associationName, workPaperName });
                                        //// add the diag
                                        AddDiagnosticData(primaryProperty, diagData, diagIDPrefix);
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        /// <summary>
        /// get information to drill to target(forward drilling)
        /// </summary>
        /// <param name="objectProperty"></param>
        /// <param name="cellDataToken"></param>
        /// <param name="drillDownType"></param>
        /// <param name="bDrillDownFromSource"></param>
        /// <returns></returns>
        public CelldataTokenResponse GetDrillDownInfo(IObjectProperty objectProperty, CellDataToken cellDataToken, DrillDownType drillDownType, bool bDrillDownFromSource)
        {
            CelldataTokenResponse celldataTokenResponse = null;
            List<FlowInfo> flowInfoCollection = null;
            try
            {
                if (cellDataToken != null)
                {
                    //// create token
                    celldataTokenResponse = new CelldataTokenResponse(cellDataToken.Id, cellDataToken.Text);
                    //// set the drilldownstatus to false
                    celldataTokenResponse.DrillDownStatus = DrillDownStatus.EmptyDataFlowToken;

                    //// if direction was not set from source
                    if (!bDrillDownFromSource)
                    {
                        //// get flow information from the targetdata property
                        flowInfoCollection = GetDataFlowInformation(objectProperty).GetSourceInfo();
                        // More than one source flow is only traced; the matching entry is chosen
                        // by token ID below.
                        if (flowInfoCollection != null && flowInfoCollection.Count > 1)
                        {
                            //// To set the break point here.
                            GaldalinTrace.WriteLine("Drill Data " + flowInfoCollection.Count);
                        }
                    }
                    else   ////  if direction was set from source
                    {
                        //// get flow information from the scourecdata property and build flowinfo(Reverse Jumping)
                        if (drillDownType == DrillDownType.Previous)
                        {
                            // Drilling back from a source reads the property's own flow data for
                            // the entry matching the token ID.
                            flowInfoCollection = GetSourceFlowInformation(objectProperty, cellDataToken.Id);
                        }
                        else   //// if direction was set from source
                        {
                            ////get flow information from the scourecdata property and build flowinfo
                            flowInfoCollection = GetTargetFlowInformation(objectProperty, cellDataToken.Id);
                        }
                    }
                    //// check whether more than one flowinfo was returned
                    if (flowInfoCollection.Count == 1)
                    {
                        //// there is only one flow information being returned
                        foreach (FlowInfo flowInfo in flowInfoCollection)
                        {
                            // With exactly one flow its row ID is not checked against the token,
                            // so a single flow is followed whatever the token's ID.
                            SetDrillDownResponse(ref celldataTokenResponse, flowInfo);
                        }
                    }
                    else
                    {
                        ////there are multile flow information returned get the one that has the passed CellDatatoken Id
                        SetDrillDownResponse(ref celldataTokenResponse, flowInfoCollection.FirstOrDefault(pred => pred.RowID.IsStringEqual(cellDataToken.Id)));
                    }
                }
            }
            catch (Exception ex)
            {
                // The response is null only when the token was null or its construction failed;
                // otherwise the failure is reported through the status.
                if (celldataTokenResponse != null)
                {
                    //// set the drilldownstatus to false
                    celldataTokenResponse.DrillDownStatus = DrillDownStatus.FailedDrillDown;
                }
                GaldalinTrace.WriteException(ex);
            }
            return celldataTokenResponse;
        }
    
        private void SetDrillDownResponse(ref CelldataTokenResponse celldataTokenResponse, FlowInfo flowInformation)
        {
            try
            {
                WorkpaperDataStore wpDataStore = null;
                WorkpaperTable workpaperTable = null;
                RowData rowData = null;
                CellData celldata = null;
                IObject parentRow = null;
                IObjectCollection containerCollection = null;
                DrillDownActionData drillDownActionData = null;
                if (flowInformation != null)
                {
                    //// get the workpaperdatastore based on WorkpaperInstanceID
                    if (string.IsNullOrEmpty(flowInformation.WorkpaperInstanceID))
                    {
                        // With no instance ID in the flow, the workpaper is located by title,
                        // major container list and container key, and the found ID and reference
                        // tag are written back into the flow so the returned drill info can name
                        // the instance.
                        wpDataStore = WorkpaperDataStores.GetWorkpaperByContainerKey(flowInformation.TitleID, flowInformation.MajorContainerList, flowInformation.ContainerKey);
                        if (wpDataStore != null)
                        {
                            flowInformation.WorkpaperInstanceID = wpDataStore.InstanceID.ToString();
                            flowInformation.WorkpaperRefTag = wpDataStore.ReferenceTag;
                        }
                    }
                    else
                    {
                        wpDataStore = WorkpaperDataStores[flowInformation.WorkpaperInstanceID];
                    }


                    if (wpDataStore != null)
                    {
                        //// get the container collection for the containerkey
                        if (!string.IsNullOrEmpty(flowInformation.ContainerListKey))
                        {
                            // When a container list key is present it is passed in place of the
                            // binding type ID; the two GetCollection overloads take their keys in
                            // different orders, so the argument order here matters.
                            containerCollection = GetCollection(flowInformation.MajorContainerList, wpDataStore.TitleID,
                                flowInformation.ContainerListKey, flowInformation.ContainerKey, flowInformation.CollectionKey);
                        }
                        else
                        {
                            containerCollection = GetCollection(flowInformation.MajorContainerList, wpDataStore.TitleID,
                                flowInformation.ContainerKey, flowInformation.CollectionKey, wpDataStore.DataBindingInfo.DataBindingTypeID);
                        }

                        //// make sure that the container collection was found
                        if (containerCollection != null)
                        {
                            //// get the row for the rowKey for primary collection type
                            parentRow = containerCollection.ObjectList.SearchBasedOnKey(flowInformation.RowKey);

                            // A missing row leaves DrillDownStatus as the caller set it; success
                            // is reported only once a DrillDownInfo has been added.
                            if (parentRow != null)
                            {
                                //// get the workpaper elements that this cellKey maps to
                                IObjectProperty objectProperty = parentRow.SearchCellsBasedOnKey(flowInformation.CellKey);
                                //// get the drilldown code to add drilldown info
                                GetWorkPaperTable(wpDataStore, parentRow, out workpaperTable, out rowData);

                                //// see if DrillDownActionData is already set"
                                if (celldataTokenResponse.CellDataToken.CellRegionAction != null && celldataTokenResponse.CellDataToken.CellRegionAction.ActionData != null)
                                {
                                    // An existing action data that is not a DrillDownActionData
                                    // yields null here, and the Add below then throws into the
                                    // catch, leaving the response without a new entry.
                                    drillDownActionData = celldataTokenResponse.CellDataToken.CellRegionAction.ActionData as DrillDownActionData;
                                }
                                else
                                {
                                    //// create the Region action
                                    celldataTokenResponse.CellDataToken.CellRegionAction = new RegionActionInfo();
                                    //// create the action data object
                                    drillDownActionData = new DrillDownActionData();
                                    //// set the action data object on the region action object
                                    celldataTokenResponse.CellDataToken.CellRegionAction.ActionData = drillDownActionData;
                                }

                                // Starts as an in-app paragraph target; table ID, type and index
                                // are replaced below only when a workpaper table was found.
                                DrillDownInfo drillDownInfo = new DrillDownInfo(flowInformation.WorkpaperInstanceID, wpDataStore.WorkpaperName, string.Empty, DrillDownTargetType.Inapp, TemplateTableType.Paragraph);
                                drillDownInfo.RowId = flowInformation.RowID;

                                //// set the related cell id
                                if (rowData != null)
                                {
                                    celldata = rowData.GetCellData(objectProperty);
                                    if (celldata != null)
                                    {
                                        drillDownInfo.CellId = celldata.CellTemplateID;
                                    }
                                }

                                if (workpaperTable != null)
                                {
                                    drillDownInfo.TableId = workpaperTable.ElementId.ToString();
                                    drillDownInfo.TableType = workpaperTable.TableTemplate.Type;
                                    drillDownInfo.TableIndex = workpaperTable.ElementTemplate.ItemIndexNumber;
                                }
                                else
                                {
                                    //// the DrillToken is not empty but there is no target data to drill to due to target workpaper missing element
                                    drillDownInfo.DrillDownStatus = DrillDownStatus.EmptyDataFlowToken;
                                    // With no target table the instance ID is handed back as the
                                    // response value, so the caller can still open the workpaper
                                    // even though there is no element to drill to.
                                    celldataTokenResponse.ResponseValue = wpDataStore.InstanceID.ToString();
                                }

                                //// add the drill down info
                                drillDownActionData.DrillDownInfoList.Add(drillDownInfo);
                                // The status is set to successful even when the table was missing;
                                // the entry itself then carries EmptyDataFlowToken to mark that
                                // case.
                                celldataTokenResponse.CellDataToken.CellRegionAction.ActionData = drillDownActionData;
                                //// the DrillToken is not empty
                                celldataTokenResponse.DrillDownStatus = DrillDownStatus.DrillDownSuccessful;
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        /// <summary>
        /// method to get the celldata tokens
        /// </summary>
        /// <param name="dreData"></param>
        /// <param name="cellDataTokens"></param>
        /// <param name="drillDownType"></param>
        /// <param name="bDrillDownFromSource"></param>
        /// <returns></returns>
        public CellDataTokenList SetDrillDownToken(CellDataTokenList cellDataTokens, IDREData dreData, DrillDownType drillDownType, bool bDrillDownFromSource)
        {
            try
            {
                CellDataToken cellDataToken = null;
                DataFlowInformationList dataFlowInformationList = null;
                string sValue = string.Empty;

                //// there is no match between what the user modified and the value being stored so we need to send
                //// back a Celldatatoken that has only the value without related information
                if (!ValidateToken(dreData, cellDataTokens, out dataFlowInformationList, drillDownType, bDrillDownFromSource))
                {
                    //// empty the list of celldata tokens passed
                    cellDataTokens = new CellDataTokenList();

                    //// make sure that the dre data was passed
                    if (dreData != null)
                    {
                        //// if the drilldown was called from the source we are looking for the
                        //// the targetdata of the source flow data
                        if (bDrillDownFromSource)
                        {
                            //// make sure that the dataflowinformationlist has valid dataflowinformation
                            if (dataFlowInformationList != null && dataFlowInformationList.Count > 0)
                            {
                                //// there could be multi flow here
                                foreach (DataFlowInformation dataFlowInformation in dataFlowInformationList)
                                {
                                    //// this is forward drilling with results from previous valid target flow data
                                    //// we do not want to add extra data to the celldatatokens.
                                    if (drillDownType == DrillDownType.Next && cellDataTokens.Count > 0)
                                    {
                                        break;
                                    }

                                    //// get the value
                                    if (!string.IsNullOrEmpty(dataFlowInformation.SourceData.Text))
                                    {
                                        // The flow's own text is preferred; the current cell value
                                        // is used only when the flow recorded none.
                                        sValue = dataFlowInformation.SourceData.Text;
                                    }
                                    else
                                    {
                                        sValue = dreData.Value;
                                    }
                                    //// create the token
                                    cellDataToken = new CellDataToken(dataFlowInformation.SourceData.RowID, sValue);
                                    //// add token to the list
                                    cellDataTokens.AppendToken(cellDataToken);
                                }
                            }
                        }
                        else

                            //// the drilldown was not called from the source we looking for the source of
                            //// target flow information in this case we can ignore multiflow
                            //// we do not want to add extra data to the celldatatokens.
                            if (dataFlowInformationList == null || dataFlowInformationList.Count == 1)
                            {
                                //// create the token using owing object's key as this is what can be easily matched when drillign back 
                                //// to this object when drilling from the source
                                cellDataToken = new CellDataToken((dreData as IObjectProperty).ParentPropertyList.ParentRow.Identifier, dreData.Value);

                                //// add the token to celldatatokens list
                                cellDataTokens.AppendToken(cellDataToken);
                            }
                            else
                            {
                                //// this is a multi flow item that means more than one token needs to be added
                                foreach (DataFlowInformation dataFlowInformation in dataFlowInformationList)
                                {
                                    //// create the token using owing object's key as this is what can be easily matched when drillign back 
                                    cellDataToken = new CellDataToken(dataFlowInformation.SourceData.RowID, dataFlowInformation.SourceData.Text);
                                    //// add the token to celldatatokens list
                                    cellDataTokens.AppendToken(cellDataToken);
                                }
                            }
                    }
                }
                //// return the token
                return cellDataTokens;
            }
            catch (Exception ex)
            {
                // The method returns null only on an exception, never for an empty result.
                GaldalinTrace.WriteException(ex);
            }
            // Callers must expect null here rather than an empty list.
            return null;
        }

        /// <summary>
        /// Function to check whether a particular cell has the condition satisfied
        /// </summary>
        /// <param name="objectCollection"></param>
        /// <param name="RowKey"></param>
        /// <param name="CellKey"></param>
        /// <param name="ConditionValue"></param>
        /// <returns></returns>
        public bool ValidateCondition(IObjectCollection objectCollection, string RowKey, string CellKey, string ConditionValue)
        {
            if (objectCollection != null)
            {
                ObjectList objectCollectionItems = objectCollection.ObjectList;
                IObjectProperty datafactoryObject = null;
                try
                {
                    if (objectCollectionItems != null)
                    {
                        if (objectCollectionItems.Count > 0)
                        {
                            //// find the object for the RowKey
                            IObject objRow = objectCollectionItems.FirstOrDefault(pred => pred.Key.IsStringEqual(RowKey));
                            if (objRow != null)
                            {
                                if (objRow.PropertyList.Count > 0)
                                {
                                    //// find the property for the CellKey
                                    datafactoryObject = objRow.PropertyList.FirstOrDefault(pred => pred.Key.IsStringEqual(CellKey));
                                }
                            }

                            if (datafactoryObject != null)
                            {
                                //// if the value inside data factory object is equal to condition value then return true
                                if (datafactoryObject.Value.IsStringEqual(ConditionValue))
                                {
                                    return true;
                                }
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                }
            }
            return false;
        }

        /// <summary>
        /// forcefully refreshes the workpaper
        /// </summary>
        /// <param name="titleID"></param>
        /// <param name="strMajorProgramlistKey"></param>
        /// <param name="contentKey"></param>
        public void RefreshWorkPaperForcefully(string titleID, string strMajorProgramlistKey, string contentKey)
        {
            try
            {
                IObjectCollection wpDataObjectCollection = GetCollection(titleID, strMajorProgramlistKey, contentKey);
                // A collection that is not bound to any workpaper leaves the store null; the call
                // below then throws and is only traced.
                WorkpaperDataStore wpDataStore = WorkpaperDataStores.GetWorkPaperByObjectCollection(wpDataObjectCollection);
                wpDataStore.NotificationDispatcher.NotifyWorkpaper();
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        /// <summary>
        /// gets the binder rollfoward map data
        /// </summary>
        /// <returns></returns>
        public XDocument GetRollforwardMapData(string titleID)
        {
            return WrapperRollForwardMap.GetData(titleID);
        }

        /// <summary>
        /// gets the binder other info data
        /// </summary>
        /// <returns></returns>
        public XElement GetOtherInfoData(string titleID)
        {
            OtherInfoMap otherInfoMap = WrapperOtherInfoMap.GetData(titleID);
            if (otherInfoMap != null)
            {
                // A null map gives null rather than an empty element.
                return otherInfoMap.OtherInfos;
            }
            return null;
        }

        /// <summary>
        /// Method to flow data from source to target
        /// </summary>
        /// <param name="strMajorContainerList">
        /// </param>
        /// <param name="sourceObjectProperty">
        /// </param>
        /// <param name="targetCollection">
        /// </param>
        /// <param name="strFlowCell">
        /// </param>
        /// <param name="flowType"></param>
        /// <param name="bDeleteTargetIfSourceEmpty"></param>
        /// <param name="strRowID"></param>
        /// <param name="strRowKey"></param>
        /// <param name="strValue"></param>
        /// <param name="strTargetCellCell"></param>
        /// <param name="bSetTargetCellLevel"></param>
        public IObject FlowDataToTarget(string strMajorContainerList,
            IObjectProperty sourceObjectProperty, IObjectCollection targetCollection, string strFlowCell,
            FlowType flowType, bool bDeleteTargetIfSourceEmpty, string strRowID, string strRowKey, string strValue, string strTargetCellCell, bool bSetTargetCellLevel)
        {
            if (sourceObjectProperty == null || targetCollection == null)
            {
                return null;
            }

            try
            {
                WorkpaperDataStore wpDataStore = null;

                //// get the workpaper datastore
                wpDataStore = WorkpaperDataStores.GetWorkPaperByObjectCollection(sourceObjectProperty.MainObjectCollection);

                //// search for the roww in the target based on rowKey
                IObject tgtObj = targetCollection.ObjectList.SearchBasedOnKey(strRowKey);
                // An empty value with deletion enabled removes the target row and returns null,
                // which callers see the same way as a failure.
                if (bDeleteTargetIfSourceEmpty && string.IsNullOrEmpty(strValue))
                {
                    if (tgtObj != null)
                    {
                        targetCollection.ObjectList.Remove(tgtObj);
                    }
                    return null;
                }
                else
                {
                    //// we didn't find the tartget then get the tgt to get created
                    if (tgtObj == null)
                    {
                        // A missing target row is created as a user entry, added to the list
                        // before its rules are built.
                        tgtObj = targetCollection.NewObject(strRowID, strRowKey);
                        tgtObj.IsUserEntry = true;
                        targetCollection.ObjectList.Add(tgtObj);
                        tgtObj.BuildRule();
                    }

                    //// new cell target flow data
                    if (tgtObj != null)
                    {
                        //// set the value
                        IObjectProperty property = tgtObj.SearchCellsBasedOnKey(strFlowCell);
                        // A missing flow cell still gets flow information recorded below; only the
                        // value assignment is skipped.
                        if (property != null)
                        {
                            property.Value = strValue;
                        }
                        //// create the source flow data
                        UpdateSourceDataFlowInformation(tgtObj, strFlowCell, wpDataStore, sourceObjectProperty, strTargetCellCell, flowType, bSetTargetCellLevel);
                    }
                }
                return tgtObj;
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
            return null;
        }

      
        /// <summary>
        /// gets the object data
        /// </summary>
        /// <param name="strID"></param>
        /// <param name="objectCollection"></param>
        /// <returns></returns>
        private IObject GetObjectData(string strID, IObjectCollection objectCollection)
        {
            try
            {
                //// search through all objects in the collection to find one with the right identifier.
                if (objectCollection != null && objectCollection.ObjectList != null)
                {
                    foreach (IObject objectData in objectCollection.ObjectList)
                    {
                        // Matches on Identifier, not Key, unlike the key-based lookups elsewhere
                        // in this class.
                        if (objectData.Identifier.IsStringEqual(strID))
                        {
                            return objectData;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
            return null;
        }

        /// <summary>
        /// gets the target flow information from an object
        /// </summary>
        /// <param name="objectData"></param>
        /// <returns></returns>
        private FlowInfo GetTargetFlowInformation(IObject objectData)
        {
            try
            {
                //// a property could have multiple flow information serialized inside its sourcedata 
                //// that makes it a multiflow
                DataFlowInformationList dataFlowInformationList = new DataFlowInformationList();
                // Row-level flows only: cell-level SourceData is not read here.
                IObjectProperty objectProperty = objectData.SearchCellsBasedOnKey("sourcedata");
                if (objectProperty != null)
                {
                    if (!string.IsNullOrEmpty(objectProperty.Value))
                    {
                        dataFlowInformationList.DeSerialize(objectProperty.Value);
                        //// when multiflow then we would have more than one dataflowinformatio 
                        //// items in the returned list. when we ge to a call to drill down from the
                        //// source and there is no token that matches the rowid  then we pass
                        //// all the target information back as drilldown tokens.
                        foreach (DataFlowInformation dataFlowInformation in dataFlowInformationList)
                        {
                            // Only the first usable entry is returned, even for a multiflow.
                            if (dataFlowInformation != null && dataFlowInformation.SourceData != null)
                            {
                                return dataFlowInformation.SourceData;
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
            return null;
        }

        /// <summary>
        /// gets the target flow information from an object using the flowpropertykey
        /// </summary>
        /// <param name="objectData"></param>
        /// <param name="flowPropertyKey"></param>
        /// <returns></returns>
        private FlowInfo GetTargetFlowInformation(IObject objectData, string flowPropertyKey)
        {
            try
            {
                //// a property could have multiple flow information serialized inside its sourcedata 
                //// that makes it a multiflow
                DataFlowInformationList dataFlowInformationList = new DataFlowInformationList();
                string sFlowData = null;
                if (!string.IsNullOrEmpty(flowPropertyKey))
                {
                    // A missing property for flowPropertyKey throws here and the method returns
                    // null.
                    sFlowData = objectData.SearchCellsBasedOnKey(flowPropertyKey).SourceData;
                }

                // An empty cell-level SourceData falls back to the row's sourcedata cell.
                if (string.IsNullOrEmpty(sFlowData))
                {
                    sFlowData = objectData.SearchCellsBasedOnKey("sourcedata").Value;
                }

                if (!string.IsNullOrEmpty(sFlowData))
                {
                    dataFlowInformationList.DeSerialize(sFlowData);
                    //// when multiflow then we would have more than one dataflowinformatio 
                    //// items in the returned list. when we ge to a call to drill down from the
                    //// source and there is no token that matches the rowid  then we pass
                    //// all the target information back as drilldown tokens.
                    foreach (DataFlowInformation dataFlowInformation in dataFlowInformationList)
                    {
                        if (dataFlowInformation != null && dataFlowInformation.SourceData != null)
                        {
                            return dataFlowInformation.SourceData;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
            return null;
        }

        /// <summary>
        /// flow the data from one object to another
        /// </summary>
        /// <param name="sourceObjectProperty"></param>
        /// <param name="objectCollection"></param>
        /// <param name="bDeleteFlownRow"></param>
        /// <param name="wpDataStore"></param>
        private void FlowData(IObjectProperty sourceObjectProperty, IObjectCollection objectCollection, bool bDeleteFlownRow, WorkpaperDataStore wpDataStore)
        {
            try
            {
                // The target row is matched by the source row's Key, so repeated flows update one
                // row instead of adding copies.
                IObject flownObject = objectCollection.ObjectList.SearchBasedOnKey(sourceObjectProperty.ParentPropertyList.ParentRow.Key);
                string strRowKey = string.Empty;
                string strRowID = string.Empty;
                if (!bDeleteFlownRow)
                {
                    //// treat every cell in the row like a Single
                    string strValue = sourceObjectProperty.Value;
                    if (flownObject == null)
                    {
                        strRowID = sourceObjectProperty.ParentPropertyList.ParentRow.Identifier;
                        strRowKey = sourceObjectProperty.ParentPropertyList.ParentRow.Key;
                        flownObject = objectCollection.NewObject(strRowID, strRowKey);
                        flownObject.IsUserEntry = true;
                        objectCollection.ObjectList.Add(flownObject);
                        flownObject.BuildRule();
                    }
                    // Always writes to the Description cell; a target row without one throws and
                    // is only traced.
                    flownObject.SearchCellsBasedOnKey("Description").Value = sourceObjectProperty.Value;
                    UpdateSourceDataFlowInformation(flownObject, wpDataStore, sourceObjectProperty, FlowType.TargetOnly);
                }
                else if (flownObject != null)
                {
                    objectCollection.ObjectList.Remove(flownObject);
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        /// <summary>
        /// Paste the data flow information to object
        /// </summary>
        /// <param name="targetObjectData">
        /// </param>
        /// <param name="strTargetCellKey">
        /// </param>
        /// <param name="wpDatastore">
        /// </param>
        /// <param name="sourceObjectProperty">
        /// </param>
        /// <param name="strCellKey">
        /// </param>
        /// <param name="flowType">
        /// </param>
        /// <param name="bSourceCellLevel">
        /// </param>
        public DataFlowInformationList UpdateSourceDataFlowInformation(IObject targetObjectData, string strTargetCellKey,
            WorkpaperDataStore wpDatastore, IObjectProperty sourceObjectProperty, string strCellKey, FlowType flowType, bool bSourceCellLevel)
        {
            try
            {
                IObjectProperty sourcedataProperty = null;
                string sFlowInformation = string.Empty;
                DataFlowInformation dataFlowInformation = null;
                IObjectProperty targetProperty = null;
                DataFlowInformationList dataFlowInformationList = new DataFlowInformationList();
                DataFlowInformationList tempDataFlowInformationList = new DataFlowInformationList();
                //// get the sourcedata for target
                sourcedataProperty = targetObjectData.SearchCellsBasedOnKey("sourcedata");
                // The target keeps only this one flow entry; any earlier entries in its sourcedata
                // or cell-level SourceData are overwritten.
                dataFlowInformation = GetSourceDataFlowInformation(wpDatastore, sourceObjectProperty, strCellKey, flowType);
                if (dataFlowInformation != null)
                {
                    tempDataFlowInformationList.AddFlowData(dataFlowInformation);
                }
                // Cell-level flows are kept on the target cell's SourceData; otherwise the row's
                // sourcedata cell holds them.
                if (bSourceCellLevel)
                {
                    targetProperty = targetObjectData.SearchCellsBasedOnKey(strTargetCellKey);
                    if (targetProperty != null)
                    {
                        targetProperty.SourceData = tempDataFlowInformationList.Serialize();
                    }
                }
                else
                {
                    // With row-level flow and no sourcedata cell this throws into the catch, and
                    // the source's targetdata is then left without an update.
                    sourcedataProperty.Value = tempDataFlowInformationList.Serialize();
                }
                //// update the target flow data in the source
                if (sourceObjectProperty != null)
                {
                    // Back-references are kept only when the source row has a targetdata cell,
                    // even when the flow is at cell level.
                    IObjectProperty targetData = sourceObjectProperty.ParentPropertyList.ParentRow.SearchCellsBasedOnKey("targetdata");
                    if (targetData != null)
                    {

                        dataFlowInformationList = new DataFlowInformationList();
                        //// get the Value
                        if (bSourceCellLevel)
                        {
                            sFlowInformation = sourceObjectProperty.TargetData;
                        }
                        else
                        {
                            sFlowInformation = targetData.Value;
                        }
                        //// there has to be a value in there if the sourceValue above was empty 
                        //// nothing would be flown from tergetcollection to sourcecollection
                        dataFlowInformationList.DeSerialize(sFlowInformation);
                        // Built from the target's sourcedata cell with no workpaper store,
                        // describing the target end of the flow.
                        dataFlowInformation = GetSourceDataFlowInformation(null, sourcedataProperty, strCellKey, flowType);

                        if (dataFlowInformation != null)
                        {
                            dataFlowInformationList.AddFlowData(dataFlowInformation);
                            //// update the target data
                            if (bSourceCellLevel)
                            {
                                sourceObjectProperty.TargetData = dataFlowInformationList.Serialize();
                            }
                            else
                            {
                                targetData.Value = dataFlowInformationList.Serialize();
                            }
                        }
                    }
                }
                // Returns the list written to the target, not the source's updated list.
                return tempDataFlowInformationList;
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
            return null;
        }

        /// <summary>
        /// gets the source flowinformation from an object based on the specified strID drills meaning modifying the celldatatoke has to happen if
        /// 
        /// 1. the id is not found in anny of the information
        ///     if not then override what is in value in celldatatokenlist using the targetdata in the property
        ///     that matches the strID (typically the key)
        ///       
        /// 2. if the information is empty 
        ///     then pass the same value that was in the token unchanged     
        /// </summary>
        /// <param name="objectProperty"></param>
        /// <param name="strID"></param>
        /// <returns></returns>
        public List<FlowInfo> GetSourceFlowInformation(IObjectProperty objectProperty, string strID)
        {
            // The list is returned empty, never null, on failure or when there is no flow data.
            List<FlowInfo> flowInfoList = new List<FlowInfo>();
            try
            {


                DataFlowInformationList dataFlowInformationList = GetDataFlowInformation(objectProperty);
                if (dataFlowInformationList != null && dataFlowInformationList.Count > 0)
                {
                    // At most one entry is added, picked by strID; what GetSourceInfo returns when
                    // nothing matches is added as is, so callers may get a list holding a null.
                    flowInfoList.Add(dataFlowInformationList.GetSourceInfo(strID));
                }

            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
            return flowInfoList;
        }

    
    }
}
