/*
 * Prunes, hides or rewrites rows in binder object collections so that derived lists match the data
 * they depend on. Most refresh methods share one pattern: GetParamValues unpacks the positional
 * parameters into a container key, a collection key and data binding info,
 * BinderDataStore.GetObjectCollection fetches the working collection, and a loop from the last row
 * to the first keeps, hides or removes each row after a lookup in another collection. Hiding means
 * setting a row's "visible" cell to False, while removing takes the row out of its ObjectList. The
 * small Get/Set helpers wrap cell lookups with null checks. Most methods catch any exception and
 * write it to GaldalinTrace, so a failure ends the pass at the current row and leaves earlier
 * changes in place.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Galdalin.KnowledgeCoach.Interface;
using Galdalin.CommonLibrary.Tracing;

namespace Galdalin.KnowledgeCoach.Base.Extension
{
    public partial class BaseExtension : IKnowledgeCoachTitleExtension3, IKnowledgeCoachTitleExtension2, IKnowledgeCoachTitleExtension1, IKnowledgeCoachTitleExtension, IKnowledgeCoachTitleRiskExtension, IDisposable
    {
        /// <summary>
        /// Hides inherent risk rows, and their matching relevant-assertion rows, when the assertion
        /// description is not among the states held on the source risk the row flows from. Rows are
        /// only hidden, never removed, so the collection keeps its size.
        /// </summary>
        public virtual void RefreshInhRiskFlowOnRelevantAssertions(params object[] arrParameters)
        {
            bool isFound = false;
            IObject inherentRiskObject = null;
            IObjectCollection inherentRiskObjectCollection = null;
            FlowInfo flowInfo = null;
            IObject sourceRiskObject = null;
            IObject riskAssertionObject = null;
            IObjectCollection targetCollection = null;
            string sourceAssertionValue = string.Empty;
            string[] arrSourceRiskAssertions = null;

            string containerKey = string.Empty;
            string collectionKey = string.Empty;
            IDataBindingInfo dataBindingInfo = null;
            GetParamValues(out containerKey, out collectionKey, out dataBindingInfo, arrParameters);
            try
            {
                //get the collection
                inherentRiskObjectCollection = this.BinderDataStore.GetObjectCollection(dataBindingInfo.MajorContainerList, this.TitleID, containerKey, collectionKey, dataBindingInfo.DataBindingTypeID);
                if (inherentRiskObjectCollection != null && inherentRiskObjectCollection.ObjectList != null && inherentRiskObjectCollection.ObjectList.Count > 0)
                {
                    for (int i = inherentRiskObjectCollection.ObjectList.Count; i > 0; i--)
                    {
                        // These are reset for every row so that a description or assertion row
                        // found for an earlier row cannot make a later row count as found or be
                        // hidden by mistake.
                        isFound = false;
                        riskAssertionObject = null;
                        sourceAssertionValue = string.Empty;
                        inherentRiskObject = inherentRiskObjectCollection.ObjectList[i - 1];
                        //get the flow info
                        this.BinderDataStore.GetFlowInfoData(this.TitleID, inherentRiskObject, out flowInfo, out sourceRiskObject);
                        if (sourceRiskObject != null)
                        {
                            //source risk
                            IObjectProperty sourceAssertionStates = GetObjectProperty(sourceRiskObject, flowInfo.CellKey);
                            // The source risk's own "RelevantAssertion" collection is keyed by the
                            // source row's key, and the inherent risk row's key picks the matching
                            // assertion row within it, whose Description is then compared below.
                            targetCollection = this.BinderDataStore.GetCollection(dataBindingInfo.MajorContainerList, this.TitleID, sourceRiskObject.Key, "RelevantAssertion");
                            if (targetCollection != null)
                            {
                                riskAssertionObject = targetCollection.ObjectList.SearchBasedOnKey(inherentRiskObject.Key);
                                if (riskAssertionObject != null)
                                {
                                    sourceAssertionValue = GetObjectPropertyValue(riskAssertionObject, "Description");
                                }
                            }
                            // The states cell holds several values joined by
                            // Constants.FloatieSeparator. For example, if the cell holds two
                            // states and the Description equals the second one, ContainsValue
                            // reports a match and the row stays visible.
                            arrSourceRiskAssertions = sourceAssertionStates.Value.Split(Constants.FloatieSeparator);

                            if (CommonFunctions.ContainsValue(sourceAssertionValue, arrSourceRiskAssertions))
                            {
                                isFound = true;
                            }
                        }

                        // Reached when no source risk row exists or when the description is not
                        // among the source states; in both cases the row is hidden.
                        if (!isFound)
                        {
                            SetObjectPropertyValue(inherentRiskObject, "visible", bool.FalseString);

                            // riskAssertionObject is reset at the start of each pass, so it only
                            // holds the assertion row found for the current row, and that row
                            // gets hidden here as well.
                            if (riskAssertionObject != null)
                            {
                                SetObjectPropertyValue(riskAssertionObject, "visible", bool.FalseString);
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
        /// Rewrites finding types in the bound collection: "Other Matter" becomes "Significant
        /// Matter", and rows whose type is "Financial Statement Level Risk" or "Specific Risk" are
        /// removed. Rows without a FindingType cell, or with any other value, are left as they are.
        /// ResolveKBA202FindingConflict then runs on the filtered collection.
        /// </summary>
        public virtual void RefreshRiskInSourceUserEntry(params object[] arrParameters)
        {
            try
            {
                IObjectCollection objectCollection = null;
                IObjectProperty findingType = null;

                string containerKey = string.Empty;
                string collectionKey = string.Empty;
                IDataBindingInfo dataBindingInfo = null;
                GetParamValues(out containerKey, out collectionKey, out dataBindingInfo, arrParameters);

                objectCollection = this.BinderDataStore.GetObjectCollection(dataBindingInfo.MajorContainerList, this.TitleID, containerKey, collectionKey, dataBindingInfo.DataBindingTypeID);
                if (objectCollection != null && objectCollection.ObjectList != null && objectCollection.ObjectList.Count > 0)
                {
                    // Walks from the last index down so that RemoveAt(i) only shifts rows that
                    // have already been visited. For example, with rows [Other Matter, Specific
                    // Risk, Audit Note] the pass yields [Significant Matter, Audit Note].
                    for (int i = objectCollection.ObjectList.Count - 1; i >= 0; i--)
                    {
                        findingType = objectCollection.ObjectList[i].SearchCellsBasedOnKey("FindingType");
                        if (findingType != null)
                        {
                            if (findingType.Value.IsStringEqual("Other Matter"))
                            {
                                findingType.Value = "Significant Matter";
                            }
                            else if (findingType.Value.IsStringEqual("Financial Statement Level Risk") || findingType.Value.IsStringEqual("Specific Risk"))
                            {
                                objectCollection.ObjectList.RemoveAt(i);
                            }
                        }
                    }

                    //KBA-202 fix
                    ResolveKBA202FindingConflict(objectCollection);
                }
            }
            catch (Exception exp)
            {
                GaldalinTrace.WriteException(exp);
            }
        }

        /// <summary>
        /// Picks the BinderDataStore overload by whether a source content key is given: with a null
        /// or empty key the six-argument form is used, otherwise the key is passed through as well.
        /// </summary>
        protected virtual void LookUpSourceAndRefreshTarget(string majorContainerList, string titleID, string containerKey, string collectionKey, int dataBindingTypeID, string sourceContentKey, string sourceLookupValue)
        {
            try
            {
                if (string.IsNullOrEmpty(sourceContentKey))
                {
                    this.BinderDataStore.LookUpSourceAndRefreshTarget(majorContainerList, titleID, containerKey, collectionKey, dataBindingTypeID, sourceLookupValue);
                }
                else
                {
                    this.BinderDataStore.LookUpSourceAndRefreshTarget(majorContainerList, titleID, containerKey, collectionKey, dataBindingTypeID, sourceContentKey, sourceLookupValue);
                }
            }
            catch (Exception exp)
            {
                GaldalinTrace.WriteException(exp);
            }
        }

        /// <summary>
        /// Returns the row with the given key, or null when the collection is null or has no rows;
        /// otherwise the result is whatever SearchBasedOnKey returns for the key.
        /// </summary>
        protected virtual IObject GetObjectData(IObjectCollection objectCollection, string objectKey)
        {
            IObject objectData = null;
            try
            {
                if (objectCollection != null && objectCollection.ObjectList != null && objectCollection.ObjectList.Count > 0)
                {
                    objectData = objectCollection.ObjectList.SearchBasedOnKey(objectKey);
                }
            }
            catch (Exception exp)
            {
                GaldalinTrace.WriteException(exp);
            }
            return objectData;
        }

        /// <summary>
        /// Returns the named cell of a row, or null when the row is null or the name is null or
        /// empty.
        /// </summary>
        protected virtual IObjectProperty GetObjectProperty(IObject objectData, string objectPropertyName)
        {
            IObjectProperty objectProperty = null;
            try
            {
                if (objectData != null && !string.IsNullOrEmpty(objectPropertyName))
                {
                    objectProperty = objectData.SearchCellsBasedOnKey(objectPropertyName);
                }
            }
            catch (Exception exp)
            {
                GaldalinTrace.WriteException(exp);
            }
            return objectProperty;
        }

        /// <summary>
        /// Returns the cell's Value, or string.Empty when the row, the name or the cell is missing,
        /// so callers can chain string calls such as Trim or IsStringEqual on the result.
        /// </summary>
        protected virtual string GetObjectPropertyValue(IObject objectData, string objectPropertyName)
        {
            IObjectProperty objectProperty = null;
            string propertyValue = String.Empty;

            try
            {
                if (objectData != null && !string.IsNullOrEmpty(objectPropertyName))
                {
                    objectProperty = objectData.SearchCellsBasedOnKey(objectPropertyName);
                }

                if (objectProperty != null)
                {
                    propertyValue = objectProperty.Value;
                }
            }
            catch (Exception exp)
            {
                GaldalinTrace.WriteException(exp);
            }
            return propertyValue;
        }

        /// <summary>
        /// Writes a value straight into the given cell and does nothing when the cell is null.
        /// </summary>
        protected virtual void SetObjectPropertyValue(IObjectProperty objectProperty, string propertyValue)
        {
            try
            {
                if (objectProperty != null)
                {
                    objectProperty.Value = propertyValue;
                }
            }
            catch (Exception exp)
            {
                GaldalinTrace.WriteException(exp);
            }
        }

        /// <summary>
        /// Looks up a cell by name on the row and writes the value into it; a null row, an empty
        /// name or a missing cell makes the call a no-op rather than adding a cell.
        /// </summary>
        protected virtual void SetObjectPropertyValue(IObject objectData, string propertyName, string propertyValue)
        {
            try
            {
                if (objectData != null && !string.IsNullOrEmpty(propertyName))
                {
                    IObjectProperty objProperty = objectData.SearchCellsBasedOnKey(propertyName);
                    if (objProperty != null)
                    {
                        objProperty.Value = propertyValue;
                    }
                }
            }
            catch (Exception exp)
            {
                GaldalinTrace.WriteException(exp);
            }
        }

        /// <summary>
        /// Reads the positional convention used by every refresh entry point: index 0 is the
        /// container key, index 1 the collection key and index 2 the data binding info. A null or
        /// empty array leaves the empty defaults and a null dataBindingInfo, and a third item that
        /// is not an IDataBindingInfo also yields null through the as cast.
        /// </summary>
        protected virtual void GetParamValues(out string containerKey, out string collectionKey, out IDataBindingInfo dataBindingInfo, params object[] arrParams)
        {
            containerKey = string.Empty;
            collectionKey = string.Empty;
            dataBindingInfo = null;

            try
            {
                if (arrParams != null && arrParams.Length != 0)
                {
                    containerKey = arrParams[0].ToString();
                    collectionKey = arrParams[1].ToString();
                    dataBindingInfo = arrParams[2] as IDataBindingInfo;
                }
            }
            catch (Exception exp)
            {
                GaldalinTrace.WriteException(exp);
            }
        }

        /// <summary>
        /// Removes each row whose flow BinderDataStore.RefreshTargets reports as no longer valid.
        /// When updatePropertyForOldCollection is set and a content key is given, the store first
        /// gets a chance to update that property from the removed row, using the flowInfo returned
        /// for it. bRefreshSignificantPriorYearChange adds a BuildProductLineTargetData pass before
        /// the loop.
        /// </summary>
        protected virtual void RefreshTargets(bool updatePropertyForOldCollection, string contentKeyToUpdateProperty, bool bRefreshSignificantPriorYearChange, params object[] arrParameters)
        {
            try
            {
                IObject objTarget = null;
                IObjectCollection objectCollection = null;
                FlowInfo flowInfo = null;

                string containerKey = string.Empty;
                string collectionKey = string.Empty;
                IDataBindingInfo dataBindingInfo = null;
                GetParamValues(out containerKey, out collectionKey, out dataBindingInfo, arrParameters);

                objectCollection = this.BinderDataStore.GetObjectCollection(dataBindingInfo.MajorContainerList, this.TitleID, containerKey, collectionKey, dataBindingInfo.DataBindingTypeID);
                if (objectCollection != null && objectCollection.ObjectList != null && objectCollection.ObjectList.Count > 0)
                {
                    if (bRefreshSignificantPriorYearChange)
                    {
                        BuildProductLineTargetData(objectCollection);
                    }

                    // Counts down from Count and reads index i - 1, so Remove on the current row
                    // never skips a row that has not yet been checked.
                    for (int i = objectCollection.ObjectList.Count; i > 0; i--)
                    {
                        objTarget = objectCollection.ObjectList[i - 1];

                        // A false result means the row's flow no longer resolves; flowInfo is only
                        // meaningful for the property update that follows.
                        if (!this.BinderDataStore.RefreshTargets(this.TitleID, objTarget, objTarget.Key, out flowInfo))
                        {
                            if (updatePropertyForOldCollection && !string.IsNullOrEmpty(contentKeyToUpdateProperty))
                            {
                                this.BinderDataStore.UpdatePropertyForOldCollection(this.TitleID, dataBindingInfo.MajorContainerList, flowInfo, contentKeyToUpdateProperty, objectCollection, objTarget);
                            }
                            objectCollection.ObjectList.Remove(objTarget);
                        }
                    }
                }
            }
            catch (Exception exp)
            {
                GaldalinTrace.WriteException(exp);
            }
        }

        /// <summary>
        /// Keeps only rows whose risk detail, found by row key, is a RiskDetail with RiskLevelType
        /// equal to riskType. Rows with no detail, or with a detail of another type, are removed.
        /// </summary>
        protected virtual void RefreshFindingsFlowRisk(RiskType riskType, params object[] arrParameters)
        {
            try
            {
                RiskDetail riskDetail = null;
                IObject objTarget = null;
                IObjectCollection objectCollection = null;
                bool isFound = false;

                string containerKey = string.Empty;
                string collectionKey = string.Empty;
                IDataBindingInfo dataBindingInfo = null;
                GetParamValues(out containerKey, out collectionKey, out dataBindingInfo, arrParameters);

                objectCollection = this.BinderDataStore.GetObjectCollection(dataBindingInfo.MajorContainerList, this.TitleID, containerKey, collectionKey, dataBindingInfo.DataBindingTypeID);
                if (objectCollection != null && objectCollection.ObjectList != null && objectCollection.ObjectList.Count > 0)
                {
                    for (int i = objectCollection.ObjectList.Count; i > 0; i--)
                    {
                        isFound = false;
                        objTarget = objectCollection.ObjectList[i - 1];
                        // The as cast turns any other detail type into null, which counts as not
                        // found.
                        riskDetail = GetRiskDetail(objTarget.Key) as RiskDetail;
                        if (riskDetail != null && riskDetail.RiskLevelType == riskType)
                        {
                            isFound = true;
                        }
                        if (!isFound)
                        {
                            objectCollection.ObjectList.Remove(objTarget);
                        }
                    }
                }
            }
            catch (Exception exp)
            {
                GaldalinTrace.WriteException(exp);
            }
        }

        /// <summary>
        /// Syncs a target collection with a source collection held in the primary major container:
        /// rows with no match in the source are removed together with their target row, and matched
        /// rows have text2 copied and the source's text1 written into the target's wpref.
        /// </summary>
        protected virtual void RefreshOtherAuditorsAffiliateSpecific(string targetContentKey, string sourceContentKey, params object[] arrParameters)
        {
            try
            {
                IObject sourceObject = null;
                IObject targetObject = null;
                IObject objAssertions = null;

                string containerKey = string.Empty;
                string collectionKey = string.Empty;
                IDataBindingInfo dataBindingInfo = null;
                GetParamValues(out containerKey, out collectionKey, out dataBindingInfo, arrParameters);

                //get the collection
                IObjectCollection objectCollection = this.BinderDataStore.GetObjectCollection(dataBindingInfo.MajorContainerList,
                                                                                            this.TitleID, containerKey, collectionKey,
                                                                                            dataBindingInfo.DataBindingTypeID);


                // The target collection is looked up in the same container as the working
                // collection, using targetContentKey.
                IObjectCollection targetCollection = this.BinderDataStore.GetCollection(objectCollection.Container, targetContentKey);

                // The source collection comes from the fixed "PRIMARYMAJORCONTAINERLIST" list;
                // when it is null, objAssertions stays at its initial null, so every row and its
                // target are removed.
                IObjectCollection sourceCollection = this.BinderDataStore.GetCollection(this.TitleID, "PRIMARYMAJORCONTAINERLIST", sourceContentKey);


                if (objectCollection != null && objectCollection.ObjectList != null && objectCollection.ObjectList.Count > 0)
                {
                    for (int i = objectCollection.ObjectList.Count - 1; i >= 0; i--)
                    {
                        sourceObject = objectCollection.ObjectList[i];

                        targetObject = targetCollection.ObjectList.SearchBasedOnKey(sourceObject.Key);
                        if (sourceCollection != null)
                        {
                            objAssertions = sourceCollection.ObjectList.SearchBasedOnKey(sourceObject.Key);
                        }

                        // No matching source row means the entry is dropped from both the target
                        // collection, if a target row exists, and the working collection.
                        if (objAssertions == null)
                        {
                            if (targetObject != null)
                            {
                                targetCollection.ObjectList.Remove(targetObject);
                            }
                            objectCollection.ObjectList.Remove(sourceObject);
                        }

                        else
                        {
                            // The target's text2 mirrors the source's text2, while the source's
                            // text1 is written into the target's wpref cell; a missing target row
                            // makes both calls no-ops.
                            SetObjectPropertyValue(targetObject, @"text2", GetObjectPropertyValue(objAssertions, @"text2"));
                            SetObjectPropertyValue(targetObject, @"wpref", GetObjectPropertyValue(objAssertions, @"text1"));
                        }
                    }
                }
            }
            catch (Exception exp)
            {
                GaldalinTrace.WriteException(exp);
            }
        }

        /// <summary>
        /// Removes rows from the bound collection whose key is absent from a destination
        /// collection, so only rows that still exist there remain.
        /// </summary>
        protected virtual void RefreshRiskRelatedInfo(bool bRefreshSpecificRisks, params object[] arrParameters)
        {
            try
            {
                string containerKey = string.Empty;
                string collectionKey = string.Empty;
                IDataBindingInfo dataBindingInfo = null;
                GetParamValues(out containerKey, out collectionKey, out dataBindingInfo, arrParameters);

                IObjectCollection objectCollectionDestination = null;
                IObjectCollection objectCollectionSource = null;

                objectCollectionSource = this.BinderDataStore.GetObjectCollection(dataBindingInfo.MajorContainerList, this.TitleID, containerKey, collectionKey, dataBindingInfo.DataBindingTypeID);

                // With bRefreshSpecificRisks the destination is the AssertionLevelRisk collection
                // under the AUDITAREA container for the same container key; otherwise it is the
                // Scoping collection.
                if (bRefreshSpecificRisks)
                {
                    objectCollectionDestination = this.BinderDataStore.GetObjectCollection(dataBindingInfo.MajorContainerList, this.TitleID, @"AUDITAREA", containerKey, @"AssertionLevelRisk");
                }
                else
                {
                    objectCollectionDestination = this.BinderDataStore.GetCollection(this.TitleID, "PRIMARYMAJORCONTAINERLIST", @"Scoping");
                }

                // Runs from the last index down so that removing a row does not shift rows still
                // to be checked.
                for (int i = objectCollectionSource.ObjectList.Count - 1; i >= 0; i--)
                {
                    if (objectCollectionDestination.ObjectList.SearchBasedOnKey(objectCollectionSource.ObjectList[i].Key) == null)
                    {
                        objectCollectionSource.ObjectList.Remove(objectCollectionSource.ObjectList[i]);
                    }
                }
            }
            catch (Exception exc)
            {
                GaldalinTrace.WriteException(exc);
            }
        }

        /// <summary>
        /// Keeps a row only when the row it flows from, described in its "sourcedata" cell, meets a
        /// condition. Without bRefreshRiskFlow, the source's cell must contain SIGNIFICANT or
        /// MATERIAL. With it, the source row comes from the AUDITAREA container and its cell must
        /// equal "NO". Rows with empty or empty-list source data, or whose source row is missing,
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

                IObjectCollection objectCollections = null;
                IObjectCollection objectCollectionSource = null;
                IObjectProperty sourceData = null;
                DataFlowInformationList sourceDataItem = null;
                IObject objectData = null;
                bool bIsFound = false;

                objectCollectionSource = this.BinderDataStore.GetObjectCollection(dataBindingInfo.MajorContainerList, this.TitleID, containerKey, collectionKey, dataBindingInfo.DataBindingTypeID);

                for (int iCount = objectCollectionSource.ObjectList.Count - 1; iCount >= 0; iCount--)
                {
                    bIsFound = false;

                    // "sourcedata" holds a serialized DataFlowInformationList; only its first
                    // entry is used to locate the source row and cell.
                    sourceData = objectCollectionSource.ObjectList[iCount].SearchCellsBasedOnKey("sourcedata");
                    if (!string.IsNullOrEmpty(sourceData.Value))
                    {
                        sourceDataItem = new DataFlowInformationList();
                        sourceDataItem.DeSerialize(sourceData.Value);
                        if (sourceDataItem.Count > 0)
                        {
                            // The deficiency mode always reads the
                            // InternalControlDeficienciesUserEntry collection, while the risk-flow
                            // mode uses the container and collection keys carried in the first
                            // flow entry.
                            if (!bRefreshRiskFlow)
                            {
                                objectCollections = this.BinderDataStore.GetCollection(this.TitleID, dataBindingInfo.MajorContainerList, "InternalControlDeficienciesUserEntry");
                            }
                            else
                            {
                                objectCollections = this.BinderDataStore.GetObjectCollection(dataBindingInfo.MajorContainerList, this.TitleID, "AUDITAREA", sourceDataItem[0].SourceData.ContainerKey, sourceDataItem[0].SourceData.CollectionKey);
                            }
                            objectData = objectCollections.ObjectList.SearchBasedOnKey(sourceDataItem[0].SourceData.RowKey);
                            if (objectData != null)
                            {
                                if (!bRefreshRiskFlow)
                                {
                                    // The comparison trims and upper-cases the value and tests for
                                    // a substring. For example, "Not Significant" becomes "NOT
                                    // SIGNIFICANT", which contains SIGNIFICANT, so that row is
                                    // kept.
                                    if (GetObjectPropertyValue(objectData, sourceDataItem[0].SourceData.CellKey).Trim().ToUpper().Contains("SIGNIFICANT") ||
                                        GetObjectPropertyValue(objectData, sourceDataItem[0].SourceData.CellKey).Trim().ToUpper().Contains("MATERIAL"))
                                    {
                                        bIsFound = true;
                                    }

                                }
                                else
                                {
                                    // "No".ToUpper() gives "NO", the value that the source cell is
                                    // compared against in risk-flow mode.
                                    if (GetObjectPropertyValue(objectData, sourceDataItem[0].SourceData.CellKey).IsStringEqual(@"No".ToUpper()))
                                    {
                                        bIsFound = true;
                                    }
                                }
                            }
                        }
                    }

                    // bIsFound starts false on each pass, so every path that does not reach a
                    // match removes the row at iCount.
                    if (!bIsFound)
                    {
                        objectCollectionSource.ObjectList.Remove(objectCollectionSource.ObjectList[iCount]);
                    }
                }
            }
            catch (Exception exc)
            {
                GaldalinTrace.WriteException(exc);
            }
        }

        /// <summary>
        /// Checks each row against the Scoping row it relates to and treats a row as relevant when
        /// that scoping row is marked in SigClassTans, MaterialAccount or SigFraudRisk. With
        /// bRefreshAuditSources, irrelevant rows are hidden and UpdateAuditSources runs afterwards;
        /// otherwise they are removed.
        /// </summary>
        protected virtual void RefreshAuditAreaRelevantInfo(bool bRefreshAuditSources, params object[] arrParameters)
        {
            try
            {
                bool bisFound = false;
                IObject objSource = null;
                IObject objDestination = null;
                IObjectCollection objectCollectionSource = null;
                IObjectCollection targetsCollection = null;
                FlowInfo flowInfo = null;
                // "X" is the mark that the three scoping flags are compared against.
                string YES1 = "X";

                string containerKey = string.Empty;
                string collectionKey = string.Empty;
                IDataBindingInfo dataBindingInfo = null;
                GetParamValues(out containerKey, out collectionKey, out dataBindingInfo, arrParameters);

                // Without a Scoping collection nothing is checked and the method returns before
                // UpdateAuditSources.
                targetsCollection = this.BinderDataStore.GetCollection(TitleID, "PRIMARYMAJORCONTAINERLIST", @"Scoping");
                if (targetsCollection == null)
                {
                    return;
                }

                objectCollectionSource = this.BinderDataStore.GetObjectCollection(dataBindingInfo.MajorContainerList, TitleID, containerKey, collectionKey, dataBindingInfo.DataBindingTypeID);
                if (objectCollectionSource != null && objectCollectionSource.ObjectList != null && objectCollectionSource.ObjectList.Count > 0)
                {
                    for (int iCount = objectCollectionSource.ObjectList.Count; iCount > 0; iCount--)
                    {
                        bisFound = false;
                        objSource = objectCollectionSource.ObjectList[iCount - 1];
                        // In audit-source mode the scoping row shares the source row's key;
                        // otherwise the flow behind the source's "AuditAreaName" cell supplies the
                        // related row.
                        if (bRefreshAuditSources)
                        {
                            objDestination = targetsCollection.ObjectList.SearchBasedOnKey(objSource.Key);
                        }
                        else
                        {
                            this.BinderDataStore.GetFlowInfoData(TitleID, objSource, "AuditAreaName", out flowInfo, out objDestination);
                        }

                        if (objDestination != null)
                        {
                            // Any one of the three flags equal to "X" is enough to keep the row;
                            // all three must differ for it to be hidden or removed.
                            if (GetObjectPropertyValue(objDestination, @"SigClassTans").IsStringEqual(YES1) ||
                                GetObjectPropertyValue(objDestination, @"MaterialAccount").IsStringEqual(YES1) ||
                                GetObjectPropertyValue(objDestination, @"SigFraudRisk").IsStringEqual(YES1))
                            {
                                bisFound = true;
                            }
                        }

                        // Hiding keeps the row in the list for UpdateAuditSources, while the other
                        // mode drops it outright; the backward loop keeps removal from skipping
                        // rows.
                        if (!bisFound)
                        {
                            if (bRefreshAuditSources)
                            {
                                SetObjectPropertyValue(objSource, "visible", bool.FalseString);
                            }
                            else
                            {
                                objectCollectionSource.ObjectList.Remove(objSource);
                            }
                        }
                    }
                }

                // Runs after all rows have been marked, so it sees the final visibility of every
                // source row.
                if (bRefreshAuditSources)
                {
                    this.UpdateAuditSources();
                }
            }
            catch (Exception exp)
            {
                GaldalinTrace.WriteException(exp);
            }
        }

        /// <summary>
        /// Defaults the changed property to True when its sibling "Applicablecondition" cell exists
        /// and is blank after trimming; a non-blank condition or a missing sibling leaves the value
        /// untouched.
        /// </summary>
        public virtual void IsApplicablePropertyChange(params object[] arrParameters)
        {
            try
            {
                IObjectProperty objectProperty = this.GetObjectPropertyFromParams(arrParameters);

                if (objectProperty != null)
                {
                    IObjectProperty applicableConditionProperty = objectProperty.ParentPropertyList.SearchBasedOnKey(@"Applicablecondition");

                    if (applicableConditionProperty != null && applicableConditionProperty.Value.Trim() == string.Empty)
                    {
                        objectProperty.Value = bool.TrueString;

                    }
                }
            }
            catch (Exception exp)
            {
                GaldalinTrace.WriteException(exp);
            }
        }

        /// <summary>
        /// Sets a flag in the first row of the PriorYearChange collection to "True" when any listed
        /// collection has a row, at any depth, whose cell named by the changed property's key
        /// equals "significant change from prior year", and to "False" otherwise.
        /// </summary>
        public virtual void PriorChangeFlow(params object[] arrParameters)
        {
            IObjectProperty objectProperty = this.GetObjectPropertyFromParams(arrParameters);

            string result = Convert.ToString(bool.FalseString);
            List<string> propertyKeyList = new List<string>();

            try
            {
                // The last parameter is a comma-separated list of collection keys; the first key
                // also names the cell that receives the result. For example, "Revenue,Expenses"
                // checks both collections and writes into the PriorYearChange cell "Revenue".
                propertyKeyList = ((arrParameters[arrParameters.Count() - 1]) as string).Split(',').ToList();

                if (objectProperty != null && propertyKeyList.Count > 0)
                {
                    // Any stops at the first collection that reports a match, so later collections
                    // in the list are not searched.
                    if (propertyKeyList.Any((string x) => CheckObjectList(this.BinderDataStore.GetCollection(objectProperty.TitleID(), objectProperty.MainObjectCollection.Container.MajorContainerList, x).ObjectList, objectProperty.Key)))
                    {
                        result = Convert.ToString(true);
                    }

                    // The result is written on every call with a valid property, so a flag set
                    // earlier goes back to "False" once no collection matches.
                    this.BinderDataStore.GetCollection(
                        objectProperty.TitleID(),
                        objectProperty.MainObjectCollection.Container.MajorContainerList, @"PriorYearChange").ObjectList[0].SearchCellsBasedOnKey(propertyKeyList[0]).Value = result;
                }
            }
            catch (Exception exp)
            {
                GaldalinTrace.WriteException(exp);
            }
        }

        /// <summary>
        /// Runs PriorChangeFlow before the dispatcher, so the dispatcher is called after the
        /// PriorYearChange flag has been written.
        /// </summary>
        public virtual void PriorChangesFlow(params object[] arrParameters)
        {
            PriorChangeFlow(arrParameters);
            BussinussDREforDiagnosticsNotificationDispatcher(arrParameters);
        }

        /// <summary>
        /// Searches rows depth first, checking each row's own cell before descending into its
        /// ChildObjectList, and returns true at the first match.
        /// </summary>
        protected virtual bool CheckObjectList(ObjectList objectList, string key)
        {
            foreach (IObject item in objectList)
            {
                if (item.SearchCellsBasedOnKey(key).Value.IsStringEqual("significant change from prior year"))
                {
                    return true;
                }
                if (CheckObjectList(item.ChildObjectList, key))
                {
                    return true;
                }
            }
            return false;
        }

    }
}
