/*
 * Keeps audit-area names and derived collections of a title in step with their source data in the
 * binder store. UpdateAuditSources loads the overall audit-area list and passes each dependent
 * collection to UpdateAuditAreaForCollection. That method finds a name cell and an ID cell in each
 * row and hands both to UpdateAuditAreaName, which rebuilds the shown names. Each Refresh method
 * unpacks a container key, collection key and binding info from a params array through
 * GetParamValues, loads the bound target collection, and walks it backwards, deleting rows whose
 * source is gone or no longer qualifies. Every method traces exceptions through GaldalinTrace and
 * swallows them, so a failure can leave an update half applied.
 */
using System;
using System.Collections.Generic;
using Galdalin.CommonLibrary.Tracing;
using Galdalin.KnowledgeCoach.Interface;
namespace Galdalin.KnowledgeCoach.Base.Clarity.Extension
{
    public partial class BaseExtension : IKnowledgeCoachTitleExtension4, 
                                 IKnowledgeCoachTitleRiskExtension
    {
        #region PROTECTED METHODS
        /// <summary>
        /// Rewrites audit-area names in every collection that points into the overall audit-area
        /// list. Two collections in the list's major container list are handled first, then four
        /// content keys in each common-specific container.
        /// </summary>
        protected virtual void UpdateAuditSources()
        {
            try
            {
                // srcData is reused for every source collection, and each fetched value is checked
                // for null before use, so an absent collection is skipped rather than created.
                IObjectCollection srcData = null;
                string sourceKey = string.Empty;

                // UPDATE CHANGES TO performingsubstantive COLLECTION
                IObjectCollection targetData = BinderDataStore.GetCollection(TitleID, "PRIMARYMAJORCONTAINERLIST", "OverallAuditAreas");
                // The major container list named by the audit-area list's binding info is the key
                // used further down to fetch the common-specific containers.
                sourceKey = targetData.Container.DataBindingInfo.MajorContainerList;

                // UPDATE CHANGES TO AUDIT AREA DETAIL ENTERED
                srcData = BinderDataStore.GetCollection(TitleID, targetData.Container.MajorContainerList, "performingsubstantive");
                if (srcData != null)
                    UpdateAuditAreaForCollection(srcData, targetData);

                // The same name refresh is repeated for the assertion-level risk collection of the
                // same major container list.
                srcData = BinderDataStore.GetCollection(TitleID, targetData.Container.MajorContainerList, "SigFlowAssertionLevelRisk");
                if (srcData != null)
                    UpdateAuditAreaForCollection(srcData, targetData);

                // Fetches the containers that share the audit-area list's source key.
                ContainerList commonSpecificContainers = BinderDataStore.GetCommonSpecificDataContainerList(sourceKey);
                // Containers are visited from last to first; nothing is removed in this loop, so
                // the order only affects the sequence of updates.
                for (int iCount = commonSpecificContainers.Count - 1; iCount >= 0; iCount--)
                {
                    IObjectContainer currentContainer = commonSpecificContainers[iCount];
                    // Each of the four content keys is read from the current container; a key the
                    // container lacks returns null and is skipped.
                    srcData = currentContainer.GetContent("FindingsFlow");
                    if (srcData != null)
                        UpdateAuditAreaForCollection(srcData, targetData);

                    srcData = currentContainer.GetContent("FinancialStatementAreas");
                    if (srcData != null)
                        UpdateAuditAreaForCollection(srcData, targetData);

                    srcData = currentContainer.GetContent("AuditAreas");
                    if (srcData != null)
                        UpdateAuditAreaForCollection(srcData, targetData);

                    srcData = currentContainer.GetContent("TestControlAuditAreas");
                    if (srcData != null)
                        UpdateAuditAreaForCollection(srcData, targetData);
                }
            }
            catch (Exception ex)
            {
                // An exception stops the remaining collections from being processed, while updates
                // already written stay in place.
                GaldalinTrace.WriteException(ex);
            }
        }

        /// <summary>
        /// Writes the given name into the cell found under strKey; a null object or a missing cell
        /// leaves everything unchanged.
        /// </summary>
        protected virtual void UpdateAuditAreaForObjectData(IObject targetData, string strKey, string strAuditAreaName)
        {
            try
            {
                IObjectProperty currentProperty = null;
                if (targetData != null)
                {
                    currentProperty = targetData.SearchCellsBasedOnKey(strKey);
                    if (currentProperty != null)
                        currentProperty.Value = strAuditAreaName;
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        /// <summary>
        /// For each non-null row, picks the name cell, looks up the AuditAreaID cell, and passes
        /// both to UpdateAuditAreaName together with the shared audit-area list.
        /// </summary>
        protected virtual void UpdateAuditAreaForCollection(IObjectCollection targetCollection, IObjectCollection auditAreaList)
        {
            try
            {
                IObjectProperty nameProperty = null;
                IObjectProperty idProperty = null;
                if (targetCollection != null)
                {
                    foreach (IObject childObject in targetCollection.ObjectList)
                    {
                        if (childObject != null)
                        {
                            // The name cell is the first match among SpecificRiskAuditarea,
                            // Description and text3 in that order; if none matches,
                            // UpdateAuditAreaName returns without writing.
                            nameProperty = childObject.SearchCellsBasedOnKey("SpecificRiskAuditarea");
                            if (nameProperty == null)
                                nameProperty = childObject.SearchCellsBasedOnKey("Description");
                            if (nameProperty == null)
                                nameProperty = childObject.SearchCellsBasedOnKey("text3");
                            // idProperty may be null here; UpdateAuditAreaName then retries the
                            // lookup among the name cell's sibling properties.
                            idProperty = childObject.SearchCellsBasedOnKey("AuditAreaID");
                            UpdateAuditAreaName(nameProperty, idProperty, auditAreaList);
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
        /// Rebuilds the name cell from the audit-area list. If the ID cell holds IDs, each ID is
        /// looked up and the names of non-deleted areas are joined. If it is empty, each name
        /// already in the cell is matched against the list's Name values, ignoring case, and the
        /// list's own spelling is kept. Unmatched entries are dropped, and if nothing matched the
        /// cell falls back to its default value.
        /// </summary>
        protected virtual void UpdateAuditAreaName(IObjectProperty nameProperty, IObjectProperty idProperty, IObjectCollection auditAreaList)
        {
            try
            {
                // Without a name cell there is nothing to write.
                if (nameProperty == null)
                    return;

                // When the caller found no ID cell, the AuditAreaID cell is searched for in the
                // property list that owns the name cell.
                if (idProperty == null)
                    idProperty = nameProperty.ParentPropertyList.SearchBasedOnKey("AuditAreaID");

                if (idProperty == null)
                    return;

                // A null list lets callers pass only the two cells; the title's overall audit-area
                // list is then loaded here.
                if (auditAreaList == null)
                    auditAreaList = BinderDataStore.GetCollection(TitleID, "PRIMARYMAJORCONTAINERLIST", "OverallAuditAreas");

                string auditArea = string.Empty;
                if (string.IsNullOrEmpty(idProperty.Value))
                {
                    // Names are split on Constants.FloatieSeparator. For example, an entry written
                    // as ' inventory ' is trimmed and upper-cased for comparison; if the list
                    // holds Inventory, that spelling is appended, followed by a separator.
                    string[] names = nameProperty.Value.Split(Constants.FloatieSeparator);
                    foreach (string name in names)
                    {
                        IObject auditAreaObject = null;
                        // A linear search stops at the first entry whose Name matches; this branch
                        // does not look at IsDeleted.
                        foreach (IObject childObject in auditAreaList.ObjectList)
                        {
                            IObjectProperty auditNameProperty = childObject.PropertyList.SearchBasedOnKey("Name");
                            if (auditNameProperty != null && auditNameProperty.Value.Trim().ToUpper() == name.Trim().ToUpper())
                            {
                                auditAreaObject = childObject;
                                break;
                            }
                        }
                        if (auditAreaObject != null)
                        {
                            // The Name cell is read from the matched entry, so the output carries
                            // the list's spelling rather than the user's.
                            IObjectProperty auditNameProperty = auditAreaObject.PropertyList.SearchBasedOnKey("Name");
                            if (auditNameProperty != null)
                                auditArea += auditNameProperty.Value + Constants.FloatieSeparator;
                        }
                    }
                }
                else
                {
                    // Each separated ID is used as a row key in the audit-area list. An ID with no
                    // row, a deleted row, or a row lacking a Name cell adds nothing.
                    string[] ids = idProperty.Value.Split(Constants.FloatieSeparator);
                    foreach (string id in ids)
                    {
                        IObject auditAreaObject = auditAreaList.ObjectList.SearchBasedOnKey(id);
                        if (auditAreaObject != null && auditAreaObject.IsDeleted == false)
                        {
                            IObjectProperty auditNameProperty = auditAreaObject.PropertyList.SearchBasedOnKey("Name");
                            if (auditNameProperty != null)
                                auditArea += auditNameProperty.Value + Constants.FloatieSeparator;
                        }
                    }
                }
                // An empty result restores the default value; otherwise the trailing separator
                // appended by the loops is cut. For example, IDs A and B whose rows are named X
                // and Y build X, separator, Y, separator, which is written as X, separator, Y.
                if (auditArea.Trim() == string.Empty)
                    nameProperty.Value = nameProperty.DefaultValue;
                else
                    nameProperty.Value = auditArea.Trim().EndsWith(Constants.FloatieSeparator.ToString()) ? auditArea.Trim().Substring(0, auditArea.Length - 1) : auditArea.Trim();
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        /// <summary>
        /// Delegates to the three-argument SetAuditAreaID overload, passing null for both remaining
        /// arguments.
        /// </summary>
        protected virtual void SetAuditAreaID(IObjectProperty nameProperty)
        {
            SetAuditAreaID(nameProperty, null, null);
        }

        /// <summary>
        /// Walks an object tree depth-first and resets the named cell to its default value wherever
        /// it currently reads N/A. It is the reverse of MarkNAforChild.
        /// </summary>
        protected virtual void SetDefaultValueIncludingChild(ObjectList childObjectList, string propToMakeDefault)
        {
            try
            {
                if (childObjectList != null && childObjectList.Count > 0)
                {
                    IObjectProperty propToSetToDefault = null;
                    foreach (IObject childObject in childObjectList)
                    {
                        propToSetToDefault = childObject.SearchCellsBasedOnKey(propToMakeDefault);
                        if (propToSetToDefault != null)
                        {
                            if (propToSetToDefault.Value.IsStringEqual("N/A"))
                                propToSetToDefault.Value = propToSetToDefault.DefaultValue;
                        }
                        // Recursion only descends into children that exist and are non-empty, so
                        // leaf objects end the walk.
                        if (childObject.ChildObjectList != null && childObject.ChildObjectList.Count > 0)
                            SetDefaultValueIncludingChild(childObject.ChildObjectList, propToMakeDefault);
                    }
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        /// <summary>
        /// Walks an object tree depth-first and sets the named cell to N/A only where it still
        /// equals its default value, so values a user has changed are kept.
        /// </summary>
        protected virtual void MarkNAforChild(ObjectList childObjectList, string propToMakeNA)
        {
            try
            {
                if (childObjectList != null && childObjectList.Count > 0)
                {
                    IObjectProperty propToNA = null;
                    foreach (IObject childObject in childObjectList)
                    {
                        propToNA = childObject.SearchCellsBasedOnKey(propToMakeNA);
                        if (propToNA != null)
                        {
                            if (propToNA.Value.IsStringEqual(propToNA.DefaultValue))
                                propToNA.Value = "N/A";
                        }
                        if (childObject.ChildObjectList != null && childObject.ChildObjectList.Count > 0)
                            MarkNAforChild(childObject.ChildObjectList, propToMakeNA);
                    }
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        /// <summary>
        /// Searches the tree depth-first and returns true as soon as any object's key cell equals
        /// either significant-change phrase.
        /// </summary>
        protected virtual bool CheckObjectList(ObjectList objectList, string key)
        {
            try
            {
                foreach (IObject currentObject in objectList)
                {
                    if (currentObject.SearchCellsBasedOnKey(key).Value.IsStringEqual("Significant change from Previous year") ||
                        currentObject.SearchCellsBasedOnKey(key).Value.IsStringEqual("Significant Change"))
                        return true;

                    // An exception inside one recursive call, for example from a null child list
                    // or a missing cell, is traced and makes only that call return false; the
                    // caller goes on with its next object.
                    if (CheckObjectList(currentObject.ChildObjectList, key))
                        return true;
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
            return false;
        }

        /// <summary>
        /// Forwards to the binder store's lookup-and-refresh. When no source content key is given,
        /// it uses the overload that takes no content key.
        /// </summary>
        protected virtual void LookUpSourceAndRefreshTarget(string majorContainerList, string titleID
                                                              , string containerKey, string collectionKey
                                                              , int dataBindingTypeID
                                                              , string sourceContentKey, string sourceLookupValue)
        {
            try
            {
                if (string.IsNullOrEmpty(sourceContentKey))
                    BinderDataStore.LookUpSourceAndRefreshTarget(majorContainerList, titleID, containerKey
                                                                   , collectionKey, dataBindingTypeID, sourceLookupValue);
                else
                    BinderDataStore.LookUpSourceAndRefreshTarget(majorContainerList, titleID, containerKey
                                                                   , collectionKey, dataBindingTypeID, sourceContentKey, sourceLookupValue);
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        //Following are few utility functions helpful when reading object and object property
        //utility functions should help developers reduce the amount of code that they write to
        //read an object and its properties.
        protected virtual IObject GetObjectData(IObjectCollection objectCollection, string objectKey)
        {
            // Stays null when the collection or its object list is null or empty, or when no
            // object has the key.
            IObject retValue = null;
            try
            {
                if (objectCollection != null && objectCollection.ObjectList != null && objectCollection.ObjectList.Count > 0)
                {
                    retValue = objectCollection.ObjectList.SearchBasedOnKey(objectKey);
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
            return retValue;
        }

        /// <summary>
        /// Returns the named cell, or null; a null object or an empty name skips the search.
        /// </summary>
        protected virtual IObjectProperty GetObjectProperty(IObject objectData, string objectPropertyName)
        {
            IObjectProperty retValue = null;
            try
            {
                if (objectData != null && string.IsNullOrEmpty(objectPropertyName) == false)
                    retValue = objectData.SearchCellsBasedOnKey(objectPropertyName);
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
            return retValue;
        }

        /// <summary>
        /// Returns an empty string instead of null when the object, the name or the cell is
        /// missing. Callers such as RefreshInternalControlDefAndRiskFlow call Trim on the result
        /// directly.
        /// </summary>
        protected virtual string GetObjectPropertyValue(IObject objectData, string objectPropertyName)
        {
            IObjectProperty objectProperty = null;
            string propertyValue = string.Empty;
            try
            {
                if (objectData != null && string.IsNullOrEmpty(objectPropertyName) == false)
                    objectProperty = objectData.SearchCellsBasedOnKey(objectPropertyName);
                if (objectProperty != null)
                    propertyValue = objectProperty.Value;
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
            return propertyValue;
        }

        /// <summary>
        /// A null property is ignored, so callers can pass the result of a lookup without checking
        /// it first.
        /// </summary>
        protected virtual void SetObjectPropertyValue(IObjectProperty objectProperty, string propertyValue)
        {
            try
            {
                if (objectProperty != null)
                    objectProperty.Value = propertyValue;
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        /// <summary>
        /// Looks up the named cell and writes the value. An absent object, an empty name or a
        /// missing cell makes the call do nothing, which RefreshOtherAuditorsAffiliateSpecific
        /// relies on when a target row is not found.
        /// </summary>
        protected virtual void SetObjectPropertyValue(IObject objectData, string propertyName, string propertyValue)
        {
            try
            {
                if (objectData != null && string.IsNullOrEmpty(propertyName) == false)
                {
                    IObjectProperty objectProperty = objectData.SearchCellsBasedOnKey(propertyName);
                    if (objectProperty != null)
                        objectProperty.Value = propertyValue;
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }
        #endregion PROTECTED METHODS

        #region CHANGE BegIN - LOOKUP ON SIGNIFICANT ACCOUNTS - DOES NOT RESET ASSERTION RISK RATING
        #region PROTECTED METHODS
        /// <summary>
        /// Takes the first three params as container key, collection key and binding info. Outputs
        /// start empty or null and stay so for an empty array, and a third element that is not an
        /// IDataBindingInfo gives null. With fewer than three elements the indexing throws; the
        /// exception is traced, and outputs assigned before the throw keep their values.
        /// </summary>
        protected virtual void GetParamValues(out string containerKey, out string collectionKey, out IDataBindingInfo dataBindingInfo, params object[] arrParams)
        {
            containerKey = string.Empty;
            collectionKey = string.Empty;
            dataBindingInfo = null;
            try
            {
                if (arrParams != null && arrParams.Length > 0)
                {
                    containerKey = arrParams[0].ToString();
                    collectionKey = arrParams[1].ToString();
                    dataBindingInfo = arrParams[2] as IDataBindingInfo;
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }
        /// <summary>
        /// Reloads the bound target collection and asks the binder store to refresh each row from
        /// its source. A row whose refresh returns false is removed, optionally after the store
        /// updates a property in the old collection using the flow info it reported.
        /// </summary>
        protected virtual void RefreshTargets(bool updatePropertyForOldCollection, string contentKeyToUpdateProperty,
                                                bool bRefreshSignificantPriorYearChange, params object[] arrParameters)
        {
            try
            {
                IObject currentChildObject = null;
                IObjectCollection targetCollection = null;

                FlowInfo flowInfo = null;

                string containerKey = string.Empty;
                string collectionKey = string.Empty;
                IDataBindingInfo dataBindingInfo = null;
                // The binding info must be non-null; otherwise the next line throws, the exception
                // is traced, and no row is refreshed.
                GetParamValues(out containerKey, out collectionKey, out dataBindingInfo, arrParameters);
                targetCollection = BinderDataStore.GetObjectCollection(dataBindingInfo.MajorContainerList, TitleID, containerKey, collectionKey, dataBindingInfo.DataBindingTypeID);

                if (targetCollection != null && targetCollection.ObjectList != null && targetCollection.ObjectList.Count > 0)
                {
                    // With the flag set, BuildProductLineTargetData runs on the whole collection
                    // before any row is refreshed or removed.
                    if (bRefreshSignificantPriorYearChange == true)
                        BuildProductLineTargetData(targetCollection);

                    // Counting down from Count to 1 and indexing iCount - 1 means removing the
                    // current row leaves the unvisited rows at their indexes. With three rows,
                    // indexes 2, 1 and 0 are visited in that order.
                    for (int iCount = targetCollection.ObjectList.Count; iCount > 0; iCount--)
                    {
                        currentChildObject = targetCollection.ObjectList[iCount - 1];
                        if (BinderDataStore.RefreshTargets(TitleID, currentChildObject, currentChildObject.Key, out flowInfo) == false)
                        {
                            // The old-collection update needs both the flag and a non-empty
                            // content key. It runs before the row is removed, so the store still
                            // sees the row in the collection.
                            if (updatePropertyForOldCollection == true && string.IsNullOrEmpty(contentKeyToUpdateProperty) == false)
                                BinderDataStore.UpdatePropertyForOldCollection(TitleID, dataBindingInfo.MajorContainerList
                                                                                , flowInfo, contentKeyToUpdateProperty
                                                                                , targetCollection, currentChildObject);
                            targetCollection.ObjectList.Remove(currentChildObject);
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
        /// Keeps only rows whose risk detail, fetched by row key, is a RiskDetail with the
        /// requested risk level. Rows with no detail, another detail type or another level are
        /// removed, walking backwards so removals do not shift rows still to check.
        /// </summary>
        protected virtual void RefreshFindingsFlowRisk(RiskType riskType, params object[] arrParameters)
        {
            try
            {
                RiskDetail currentRiskDetail = null;
                IObject currentChildObject = null;
                IObjectCollection targetCollection = null;
                bool matchFound = false;

                string containerKey = string.Empty;
                string collectionKey = string.Empty;
                IDataBindingInfo dataBindingInfo = null;
                GetParamValues(out containerKey, out collectionKey, out dataBindingInfo, arrParameters);
                targetCollection = BinderDataStore.GetObjectCollection(dataBindingInfo.MajorContainerList, TitleID, containerKey, collectionKey, dataBindingInfo.DataBindingTypeID);
                if (targetCollection != null && targetCollection.ObjectList != null && targetCollection.ObjectList.Count > 0)
                {
                    for (int iCount = targetCollection.ObjectList.Count; iCount > 0; iCount--)
                    {
                        matchFound = false;
                        currentChildObject = targetCollection.ObjectList[iCount - 1];
                        // The as cast gives null for a detail of any other type, which counts as
                        // no match.
                        currentRiskDetail = GetRiskDetail(currentChildObject.Key) as RiskDetail;
                        if (currentRiskDetail != null
                                && currentRiskDetail.RiskLevelType == riskType)
                        {
                            matchFound = true;
                        }
                        if (matchFound == false)
                            targetCollection.ObjectList.Remove(currentChildObject);
                    }
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }


        /// <summary>
        /// Checks a current collection and a parallel target collection against a source list in
        /// the primary major container list. Rows whose key is absent from the source are removed
        /// from both collections. For surviving rows, the matching target row gets text2 from the
        /// source's text2, and wpref from the source's text1.
        /// </summary>
        protected virtual void RefreshOtherAuditorsAffiliateSpecific(string targetContentKey, string sourceContentKey, params object[] arrParameters)
        {

            try
            {
                IObject currentSourceObject = null;
                IObject currentTargetObject = null;
                IObject currentTargetObject1 = null;
                string containerKey = string.Empty;
                string collectionKey = string.Empty;
                IDataBindingInfo dataBindingInfo = null;

                GetParamValues(out containerKey, out collectionKey, out dataBindingInfo, arrParameters);
                IObjectCollection currentCollection = BinderDataStore.GetObjectCollection(dataBindingInfo.MajorContainerList, TitleID, containerKey, collectionKey, dataBindingInfo.DataBindingTypeID);
                // The target collection is looked up by content key in the same container as the
                // current collection, so rows are paired across the two by key.
                IObjectCollection currentTargetCollection = BinderDataStore.GetCollection(currentCollection.Container, targetContentKey);
                IObjectCollection currentSourceCollection = BinderDataStore.GetCollection(TitleID, "PRIMARYMAJORCONTAINERLIST", sourceContentKey);

                if (currentCollection != null && currentCollection.ObjectList != null && currentCollection.ObjectList.Count > 0)
                {
                    for (int iCount = currentCollection.ObjectList.Count - 1; iCount >= 0; iCount--)
                    {
                        currentTargetObject = currentCollection.ObjectList[iCount];
                        currentTargetObject1 = currentTargetCollection.ObjectList.SearchBasedOnKey(currentTargetObject.Key);
                        if (currentSourceCollection != null)
                            currentSourceObject = currentSourceCollection.ObjectList.SearchBasedOnKey(currentTargetObject.Key);
                        if (currentSourceObject == null)
                        {
                            if (currentTargetObject1 != null)
                                currentTargetCollection.ObjectList.Remove(currentTargetObject1);
                            // Removal is by object, and the reverse walk keeps the indexes of rows
                            // still to visit valid.
                            currentCollection.ObjectList.Remove(currentTargetObject);
                        }
                        else
                        {
                            // A missing target row makes both writes do nothing, and a missing
                            // source cell writes an empty string.
                            SetObjectPropertyValue(currentTargetObject1, "text2", GetObjectPropertyValue(currentSourceObject, "text2"));
                            SetObjectPropertyValue(currentTargetObject1, "wpref", GetObjectPropertyValue(currentSourceObject, "text1"));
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
        /// Removes rows of the bound target collection whose key is absent from a source
        /// collection. When bRefreshSpecificRisks is set, the source is the AssertionLevelRisk
        /// collection of the AUDITAREA container for the current container key; otherwise it is the
        /// Scoping collection of the primary major container list.
        /// </summary>
        protected virtual void RefreshRiskRelatedInfo(bool bRefreshSpecificRisks, params object[] arrParameters)
        {
            try
            {
                string containerKey = string.Empty;
                string collectionKey = string.Empty;
                IDataBindingInfo dataBindingInfo = null;
                GetParamValues(out containerKey, out collectionKey, out dataBindingInfo, arrParameters);

                IObjectCollection srcCollection1 = null;
                IObjectCollection targetColection = null;

                targetColection = BinderDataStore.GetObjectCollection(dataBindingInfo.MajorContainerList, TitleID, containerKey, collectionKey, dataBindingInfo.DataBindingTypeID);

                if (bRefreshSpecificRisks == true)
                    srcCollection1 = BinderDataStore.GetObjectCollection(dataBindingInfo.MajorContainerList, TitleID, "AUDITAREA", containerKey, "AssertionLevelRisk");
                else
                    srcCollection1 = BinderDataStore.GetCollection(TitleID, "PRIMARYMAJORCONTAINERLIST", "Scoping");

                // The backward walk keeps the indexes of rows still to check unchanged after a
                // removal.
                for (int iCount = targetColection.ObjectList.Count - 1; iCount >= 0; iCount--)
                {
                    if (srcCollection1.ObjectList.SearchBasedOnKey(targetColection.ObjectList[iCount].Key) == null)
                        targetColection.ObjectList.Remove(targetColection.ObjectList[iCount]);
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        /// <summary>
        /// Keeps a row only if the source row named by the first flow entry in its sourcedata cell
        /// still qualifies. In deficiency mode the source cell must contain SIGNIFICANT or
        /// MATERIAL, ignoring case; in risk-flow mode it must compare equal to NO under
        /// IsStringEqual. Rows with empty sourcedata, an empty flow list or a missing source row
        /// are removed.
        /// </summary>
        protected virtual void RefreshInternalControlDefAndRiskFlow(bool bRefreshRiskFlow, params object[] arrParameters)
        {
            try
            {
                string containerKey = string.Empty;
                string collectionKey = string.Empty;
                IDataBindingInfo dataBindingInfo = null;
                GetParamValues(out containerKey, out collectionKey, out dataBindingInfo, arrParameters);

                IObjectCollection srcCollection1 = null;
                IObjectCollection targetColection = null;
                IObjectProperty srcPropForIDCToken = null;

                //Use Generic FlowInformation based flow
                DataFlowInformationList flowInfoList = null;

                IObject currentTargetObject = null;
                bool matchFound = false;

                targetColection = BinderDataStore.GetObjectCollection(dataBindingInfo.MajorContainerList, TitleID, containerKey, collectionKey, dataBindingInfo.DataBindingTypeID);
                for (int iCount = targetColection.ObjectList.Count - 1; iCount >= 0; iCount--)
                {
                    matchFound = false;
                    // Each target row is expected to have a sourcedata cell holding a serialized
                    // DataFlowInformationList; only its first entry is used below.
                    srcPropForIDCToken = targetColection.ObjectList[iCount].SearchCellsBasedOnKey("sourcedata");
                    if (string.IsNullOrEmpty(srcPropForIDCToken.Value) == false)
                    {
                        flowInfoList = new DataFlowInformationList();
                        flowInfoList.DeSerialize(srcPropForIDCToken.Value);

                        if (flowInfoList.Count > 0)
                        {
                            // The source collection is chosen for each row: the user-entered
                            // deficiencies list of the major container list, or, for risk flow,
                            // the AUDITAREA collection named by the first flow entry's container
                            // and collection keys.
                            if (bRefreshRiskFlow == false)
                                srcCollection1 = BinderDataStore.GetCollection(TitleID, dataBindingInfo.MajorContainerList, "InternalControlDeficienciesUserEntry");
                            else
                                srcCollection1 = BinderDataStore.GetObjectCollection(dataBindingInfo.MajorContainerList, TitleID, "AUDITAREA", flowInfoList[0].SourceData.ContainerKey, flowInfoList[0].SourceData.CollectionKey);

                            // The first flow entry's row key picks the source row, and its cell
                            // key picks the cell whose value is tested.
                            currentTargetObject = srcCollection1.ObjectList.SearchBasedOnKey(flowInfoList[0].SourceData.RowKey);
                            if (currentTargetObject != null)
                            {
                                if (bRefreshRiskFlow == false)
                                {
                                    // For example, a source value of ' material weakness ' becomes
                                    // MATERIAL WEAKNESS after trimming and upper-casing, contains
                                    // MATERIAL, and keeps the row.
                                    if (GetObjectPropertyValue(currentTargetObject, flowInfoList[0].SourceData.CellKey).Trim().ToUpper().Contains("SIGNIFICANT") ||
                                        GetObjectPropertyValue(currentTargetObject, flowInfoList[0].SourceData.CellKey).Trim().ToUpper().Contains("MATERIAL"))
                                        matchFound = true;
                                }
                                else if (GetObjectPropertyValue(currentTargetObject, flowInfoList[0].SourceData.CellKey).IsStringEqual("No".ToUpper()))
                                    matchFound = true;
                            }
                        }
                    }

                    // matchFound is reset at the top of each iteration, so any row that failed a
                    // check along the way is removed here.
                    if (matchFound == false)
                        targetColection.ObjectList.Remove(targetColection.ObjectList[iCount]);
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }
        #endregion PROTECTED METHODS
        #endregion CHANGE END - LOOKUP ON SIGNIFICANT ACCOUNTS - DOES NOT RESET ASSERTION RISK RATING
    }
}
