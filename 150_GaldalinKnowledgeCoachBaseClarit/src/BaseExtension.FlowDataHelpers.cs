/*
 * Moves a value from a changed cell into a row of a target collection, then records where that
 * value came from. FlowData is the core routine and is driven by delegates. GetUpdateSource and
 * GetWorkPaperDS build those delegates, and CheckCondition decides whether the target row is kept
 * or removed. FlowA uses all of these to maintain a row in the IntCtrlFlowriskrelatedcontrols
 * collection, then edits the serialized source data on that row. BuildProductLineTargetData and
 * IsProductLineServiceEntryExists match flowed rows to product or service line columns through
 * CRC32 row keys. GetScopingRecommended turns "X" flags into a scoping text. Every method logs
 * exceptions and swallows them.
 */
using System;
using System.Windows.Forms;
using Galdalin.CommonLibrary.Tracing;
using Galdalin.KnowledgeCoach.Interface;

namespace Galdalin.KnowledgeCoach.Base.Clarity.Extension
{
    public partial class BaseExtension : IKnowledgeCoachTitleExtension4
    {
        #region Helper Methods

        /// <summary>
        /// Creates, updates or deletes a single target row, found by rowKey, in the collection that
        /// getCollection returns. A null checkCondition counts as true. When the condition holds, a
        /// missing row is created with rowId and rowKey. The property named by propertyKey is then
        /// set, UpdateRowData runs, and updateSource is called if one was given. When the condition
        /// is false, any existing row is removed and nothing else happens. If the collection is
        /// null, the method does nothing.
        /// </summary>
        protected virtual void FlowData(
            IObjectProperty objectProperty,
            Func<IObjectCollection> getCollection,
            Func<WorkpaperDataStore> getWorkPaperDataStore,
            bool? checkCondition,
            string rowId,
            string rowKey,
            string value,
            Action<IBinderDataStore, IObject, WorkpaperDataStore> updateSource,
            string propertyKey)
        {
            try
            {
                // Both delegates run exactly once, before any lookup. A deferred lookup such as
                // GetWorkPaperDS therefore reads the binder state as it stands at this point.
                var iCollection = getCollection();
                var workPaperDataStore = getWorkPaperDataStore();

                IObject iData = null;
                if (iCollection != null)
                {
                    iData = iCollection.ObjectList.SearchBasedOnKey(rowKey);
                    // The row is matched by rowKey only, so a row whose key differs is never
                    // reused, even if its ID is the same.
                    if (checkCondition ?? true)
                    {
                        if (iData == null)
                        {
                            // BuildRule runs only after the row is in the list, which keeps a new
                            // row's setup in the same order as in the other create-or-update
                            // helpers.
                            iData = iCollection.NewObject(rowId, rowKey);
                            iData.IsUserEntry = true;
                            iCollection.ObjectList.Add(iData);
                            iData.BuildRule();
                        }
                        // The key is reassigned even on an existing row. After this step the row's
                        // key always equals rowKey, whatever the collection did when the row was
                        // created.
                        iData.Key = rowKey;
                        SetObjectPropertyValue(iData, propertyKey, value);

                        UpdateRowData(rowId, rowKey, iData);

                        if (updateSource != null)
                        {
                            // The callback gets this extension's BinderDataStore as its first
                            // argument, so delegates from GetUpdateSource always act on that
                            // store.
                            updateSource(this.BinderDataStore, iData, workPaperDataStore);
                        }
                    }
                    else 
                    {
                        if (iData != null)
                        {
                            iCollection.ObjectList.Remove(iData);
                        }
                    }
                }
            }
            catch (Exception jkExc)
            {
                // Any failure is logged and the call returns normally. A row added before the
                // failure stays in the list.
                GaldalinTrace.WriteException(jkExc);
            }

        }

        /// <summary>
        /// Convenience overload that writes the value into the "description" property of the target
        /// row.
        /// </summary>
        protected virtual void FlowData(
            IObjectProperty objectProperty,
            Func<IObjectCollection> getCollection,
            Func<WorkpaperDataStore> getWorkPaperDataStore,
            bool? checkCondition,
            string rowId,
            string rowKey,
            string value,
            Action<IBinderDataStore, IObject, WorkpaperDataStore> updateSource)
        {
            FlowData(objectProperty, getCollection, getWorkPaperDataStore, checkCondition, rowId, rowKey, value, updateSource, "description");

        }

        /// <summary>
        /// Returns a callback that records data-flow information for the target row. It captures
        /// the source property and the flow type, so FlowData only has to supply the store, the row
        /// and the workpaper.
        /// </summary>
        protected virtual Action<IBinderDataStore, IObject, WorkpaperDataStore> GetUpdateSource(IObjectProperty op, FlowType ft)
        {
            return (x, y, z) =>
            {
                x.UpdateSourceDataFlowInformation(y, z, op, ft);
            };
        }

        /// <summary>
        /// Same as the other overload, but it also captures the two strings and the flag and
        /// forwards them, in this order, to the longer UpdateSourceDataFlowInformation overload.
        /// </summary>
        protected virtual Action<IBinderDataStore, IObject, WorkpaperDataStore> GetUpdateSource(string s1, IObjectProperty op, string s2, FlowType ft, bool b)
        {
            return (x, y, z) =>
            {
                x.UpdateSourceDataFlowInformation(y, s1, z, op, s2, ft, b);
            };
        }

        /// <summary>
        /// Defers the workpaper lookup for collection c until the delegate is invoked. The
        /// collection itself is fixed when this method is called.
        /// </summary>
        protected virtual Func<WorkpaperDataStore> GetWorkPaperDS(IObjectCollection c)
        {
            return () =>
            {
                return this.BinderDataStore.WorkpaperDataStores.GetWorkPaperByObjectCollection(c);
            };
        }

        /// <summary>
        /// Compares the two strings ignoring surrounding spaces and letter case. For example, " No
        /// " against "no" becomes "NO" == "NO", which is true.
        /// </summary>
        protected virtual bool CheckCondition(string s, string v)
        {
            return (s.Trim().ToUpper() == v.Trim().ToUpper());
        }


        /// <summary>
        /// For each row in the collection that has no flow data yet, finds its source row in the
        /// productserviceline content of the COMMON container list. It then works out which PSLine
        /// column the row belongs to and builds that column's target key. If a row with that key
        /// exists in the same collection, both rows are passed to UpdatePropertyData.
        /// </summary>
        protected virtual void BuildProductLineTargetData(IObjectCollection objectCollection)
        {
            try
            {
                FlowInfo objFlowInfo = null;
                IObject objFlowData = null;
                string strMasterProductLineTargetRowKey = string.Empty;

                if ((objectCollection != null) && (objectCollection.ObjectList.Count > 0))
                {
                    ContainerList pcList = BinderDataStore.GetContainerList(objectCollection.Container.MajorContainerList, TitleID, "COMMON");

                    foreach (IObject iFlowData in objectCollection.ObjectList)
                    {
                        BinderDataStore.GetFlowInfoData(TitleID, iFlowData, out objFlowInfo, out objFlowData);
                        // The COMMON list is fetched once, before the loop, and shared by every
                        // row. If the list is empty, no row is matched.
                        if (objFlowData == null && pcList != null && pcList.Count > 0)
                        {
                            IObjectContainer dsContainer = pcList.GetContainerByKey(TitleID, objFlowInfo.ContainerKey);
                            if (dsContainer != null)
                            {
                                IObjectCollection dsCollection = dsContainer.GetContent("productserviceline");

                                if (dsCollection != null && dsCollection.ObjectList.Count > 0)
                                {
                                    IObject iSourceData = BinderDataStore.GetObjectData(objFlowInfo.RowID, dsCollection.ObjectList);
                                    int iEntryNo=0;
                                    if (IsProductLineServiceEntryExists(iSourceData, iFlowData, out iEntryNo))
                                    {
                                        strMasterProductLineTargetRowKey = iSourceData.MainObjectCollection.Container.ID + "-" + iSourceData.Key + "-" + iEntryNo.ToString();
                                        strMasterProductLineTargetRowKey = Crc32.Compute(strMasterProductLineTargetRowKey).ToString();

                                        IObject iTargetData = objectCollection.ObjectList.SearchBasedOnKey(strMasterProductLineTargetRowKey);
                                        if (iTargetData != null)
                                        {
                                            BinderDataStore.UpdatePropertyData(iFlowData, iTargetData);
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception jkExc)
            {
                GaldalinTrace.WriteException(jkExc);
            }
        }

        /// <summary>
        /// Checks the PSLine1, PSLine2 and PSLine3 columns in that order and returns true on the
        /// first one where the source identifier, suffixed with "-" and that column's property
        /// index, matches objectData's identifier. The match ignores case and surrounding spaces.
        /// On true, iIndex holds the matching index.
        /// </summary>
        protected virtual bool IsProductLineServiceEntryExists(IObject sourceObject, IObject objectData, out int iIndex)
        {
            // On a false result, iIndex holds the PSLine3 lookup, or the last index reached before
            // an exception, not -1. Callers must test the return value before using iIndex.
            iIndex = -1;
            try
            {
                iIndex = BinderDataStore.GetIndexOfKeyInObjectProperty("PSLine1", sourceObject);
                if (CommonFunctions.TrimId(sourceObject.Identifier + "-" + iIndex.ToString(), true).Trim().ToUpper().Equals(objectData.Identifier.Trim().ToUpper()))
                {
                    return true;
                }

                iIndex = BinderDataStore.GetIndexOfKeyInObjectProperty("PSLine2", sourceObject);
                if (CommonFunctions.TrimId(sourceObject.Identifier + "-" + iIndex.ToString(), true).Trim().ToUpper().Equals(objectData.Identifier.Trim().ToUpper()))
                {
                    return true;
                }

                iIndex = BinderDataStore.GetIndexOfKeyInObjectProperty("PSLine3", sourceObject);
                if (CommonFunctions.TrimId(sourceObject.Identifier + "-" + iIndex.ToString(), true).Trim().ToUpper().Equals(objectData.Identifier.Trim().ToUpper()))
                {
                    return true;
                }
            }
            catch (Exception jkExc)
            {
                GaldalinTrace.WriteException(jkExc);
            }
            return false;
        }

        /// <summary>
        /// Builds the recommended scope from flags where "X" (case and surrounding spaces ignored)
        /// means set. Results are joined by Constants.FloatieSeparator. For example, fraud "x" and
        /// material account "X" give the risk-controls text, the separator, then the reconciliation
        /// text.
        /// </summary>
        protected virtual string GetScopingRecommended(string strSigClassOfTxn,string strMaterialAccount, string strSigOfFraud, string strRiskForSubTest)
        {
            string strRecommendedScope = string.Empty;
            try
            {
                if (!string.IsNullOrEmpty(strSigOfFraud) && strSigOfFraud.Trim().ToUpper().Equals("X"))
                {
                    strRecommendedScope = "Understand Controls Directly Related to the Risk";
                }

                // The subtest-risk flag adds nothing when the fraud flag already set the same
                // text, so that text appears at most once.
                if (!string.IsNullOrEmpty(strRiskForSubTest) && strRiskForSubTest.Trim().ToUpper().Equals("X") && string.IsNullOrEmpty(strRecommendedScope))
                {
                    strRecommendedScope = "Understand Controls Directly Related to the Risk";
                }

                if (!string.IsNullOrEmpty(strMaterialAccount) && strMaterialAccount.Trim().ToUpper().Equals("X"))
                {
                    if (string.IsNullOrEmpty(strRecommendedScope))
                    {
                        strRecommendedScope = "Understand Reconciliation Process and Controls Only";
                    }
                    else
                    {
                        strRecommendedScope = strRecommendedScope + Constants.FloatieSeparator.ToString() + "Understand Reconciliation Process and Controls Only";
                    }
                }

                if (!string.IsNullOrEmpty(strSigClassOfTxn) && strSigClassOfTxn.Trim().ToUpper().Equals("X"))
                {
                    if (string.IsNullOrEmpty(strRecommendedScope))
                    {
                        strRecommendedScope = "Understand Process and Related Controls (Initiation through Reporting)";
                    }
                    else
                    {
                        strRecommendedScope = strRecommendedScope + Constants.FloatieSeparator.ToString() + "Understand Process and Related Controls (Initiation through Reporting)";
                    }
                }
                // "None" is returned only when the transaction class, material account and fraud
                // inputs are all exactly "-" after trimming and no text was built. Any other mix
                // of unset flags returns an empty string.
                if (!string.IsNullOrEmpty(strSigClassOfTxn) && strSigClassOfTxn.Trim().Equals("-") &&
                    !string.IsNullOrEmpty(strMaterialAccount) && strMaterialAccount.Trim().Equals("-") &&
                    !string.IsNullOrEmpty(strSigOfFraud) && strSigOfFraud.Trim().Equals("-") &&
                    string.IsNullOrEmpty(strRecommendedScope))
                {
                    strRecommendedScope = "None";
                }
            }
            catch (Exception jkExc)
            {
                GaldalinTrace.WriteException(jkExc);
            }
            return strRecommendedScope;
        }

        /// <summary>
        /// Runs only while the property's parent row is still in its own collection. When the
        /// property value is "no" (case and surrounding spaces ignored), it creates or updates the
        /// matching row in IntCtrlFlowriskrelatedcontrols with the given value. Otherwise it
        /// removes that row.
        /// </summary>
        protected virtual void FlowA(IObjectProperty objectProperty, string value)
        {
            if (objectProperty != null)
            {
                if (objectProperty.MainObjectCollection.ObjectList.Contains(objectProperty.ParentPropertyList.ParentRow))
                {
                    string targetKey = null;

                    // For non-repeating instances, the key is the CRC of the container key, row
                    // key and property key concatenated with no separator. Otherwise it is the
                    // trimmed row key plus "-" plus the property's position in its list.
                    if (objectProperty.MainObjectCollection.Container.DataBindingInfo.DataBindingTypeID == (int)TitleDataBindingType.NonRepeatingInstance)
                    {
                        targetKey = Crc32.ComputeCRC(objectProperty.MainObjectCollection.Container.Key + (objectProperty.ParentPropertyList.ParentRow).Key + objectProperty.Key).ToString();
                    }
                    else
                    {
                        targetKey = CommonFunctions.TrimId((objectProperty.ParentPropertyList.ParentRow).Key + "-" + (objectProperty.ParentPropertyList.IndexOf(objectProperty)).ToString(), true);
                    }

                    const string pMCL = "PRIMARYMAJORCONTAINERLIST";

                    // targetKey is used as both the row ID and the row key, so a row created here
                    // can be found again by either value.
                    FlowData(
                        objectProperty,
                        () => this.BinderDataStore.GetCollection(TitleID, pMCL, "IntCtrlFlowriskrelatedcontrols"),
                        GetWorkPaperDS(this.BinderDataStore.GetCollection(TitleID, pMCL, "Scoping")),
                        CheckCondition(objectProperty.Value, "no"),
                        targetKey, targetKey, value,
                        GetUpdateSource(objectProperty, FlowType.Custom));

                    // This lookup reads the same collection that FlowData wrote to above.
                    IObject iTargetData = BinderDataStore.GetCollection(TitleID, pMCL, "IntCtrlFlowriskrelatedcontrols").ObjectList.SearchBasedOnKey(targetKey);
                    // Only the first DataFlowInformation entry is retargeted, to the AUDITAREA
                    // list and this property's own container. Any other entries are written back
                    // unchanged.
                    if (iTargetData != null && CheckCondition(objectProperty.Value, "no"))
                    {
                        IObjectProperty iSourceData = iTargetData.SearchCellsBasedOnKey("sourcedata");

                        if (!string.IsNullOrEmpty(iSourceData.Value))
                        {
                            DataFlowInformationList objSourceDataFlowInformationList = new DataFlowInformationList();
                            objSourceDataFlowInformationList.DeSerialize(iSourceData.Value);

                            if (objSourceDataFlowInformationList.Count > 0)
                            {
                                objSourceDataFlowInformationList[0].SourceData.ContainerListKey = "AUDITAREA";
                                objSourceDataFlowInformationList[0].SourceData.ContainerKey = objectProperty.MainObjectCollection.Container.Key;
                                iSourceData.Value = objSourceDataFlowInformationList.Serialize();
                            }
                        }
                    }
                }
            }
        }
        #endregion
    }
}
