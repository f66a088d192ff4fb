/*
 * Flows values from a changed cell into rows of other collections and resets product or service
 * line columns. The flow methods take their source through a params array, unpacked by
 * GetObjectPropertyFromParams, whose first two entries are the changed property and its old value.
 * Each flow method resolves its target collection from the source container's major container list
 * and title ID, plus the given list, container and content keys. It then writes the value and
 * records flow information through BinderDataStore. The reset methods walk row trees recursively.
 * All methods log exceptions instead of passing them on.
 */
using System;
using System.Windows.Forms;
using Galdalin.CommonLibrary.Tracing;
using Galdalin.KnowledgeCoach.Interface;
using System.Collections.Generic;
using System.Xml.Linq;

namespace Galdalin.KnowledgeCoach.Base.Clarity.Extension
{
    public partial class BaseExtension
    {
        #region Helper Methods

        /// <summary>
        /// The target container is keyed by the source row's key, so each source row feeds its own
        /// container. Only the first row of the target content receives the value, in the cell
        /// named strFlowCell.
        /// </summary>
        protected virtual void FlowToSingleRowToMultipleInstanceData(string strContainerListKey,
            string strContentKey, string strFlowCell, FlowType flowType, params object[] arrParameters)
        {
            IObjectProperty objectProperty = null;
            string strOldValue = string.Empty;
            string strTargetCollection = string.Empty;
            WorkpaperDataStore workPaperDataStore = null;
            try
            {
                GetObjectPropertyFromParams(out objectProperty, out strOldValue, arrParameters);
                if (objectProperty != null)
                {
                    strTargetCollection = objectProperty.ParentPropertyList.ParentRow.Key;

                    string strTargetMeeting = string.Empty;
                    strTargetMeeting = objectProperty.MainObjectCollection.Container.DataBindingInfo.MajorContainerList;
                    IObjectCollection objTargetCollection = BinderDataStore.GetCollection(strTargetMeeting,
                        objectProperty.MainObjectCollection.Container.TitleID,
                        strContainerListKey, strTargetCollection, strContentKey);

                    workPaperDataStore = BinderDataStore.WorkpaperDataStores.GetWorkPaperByObjectCollection(objectProperty.MainObjectCollection);

                    if (objTargetCollection != null && objTargetCollection.ObjectList != null)
                    {
                        if (objTargetCollection.ObjectList.Count > 0)
                        {
                            IObject objTargetData = objTargetCollection.ObjectList[0];
                            // This copies the property's current value. The old value unpacked
                            // above plays no part in the write.
                            objTargetData.PropertyList.SearchBasedOnKey(strFlowCell).Value = objectProperty.Value;

                            BinderDataStore.UpdateSourceDataFlowInformation(objTargetData, workPaperDataStore, objectProperty, flowType);
                        }
                    }
                    // The diagnostic pane is notified after every call that found a source
                    // property, even when there was no target row to update.
                    workPaperDataStore.NotificationDispatcher.NotifyDiagnosticPane();
                }
            }
            catch (Exception jkExc)
            {
                GaldalinTrace.WriteException(jkExc);
            }
        }

        /// <summary>
        /// Keeps one row per rowId in the PriorYearSignificantChange collection in step with the
        /// source value. An empty value deletes the row, and a non-empty value creates or updates
        /// it and stores the value in PriorYearChange. Flow information is recorded as CurrentYear.
        /// </summary>
        protected virtual IDREData InsertSignificantChange(string strRowKey, string rowId, params object[] arrParameters)
        {
            IObjectProperty objectProperty = null;
            string strOldValue = string.Empty;
            string strEvaluationResult = string.Empty;
            IObject iData = null;
            IObjectCollection objectCollection = null;
            WorkpaperDataStore workPaperDataStore = null;
            try
            {
                GetObjectPropertyFromParams(out objectProperty, out strOldValue, arrParameters);
                if (objectProperty != null)
                {
                    workPaperDataStore = BinderDataStore.WorkpaperDataStores.GetWorkPaperByObjectCollection(objectProperty.MainObjectCollection);
                    strEvaluationResult = objectProperty.Value;
                    objectCollection = BinderDataStore.GetCollection(objectProperty.MainObjectCollection.Container.TitleID,
                        objectProperty.MainObjectCollection.Container.MajorContainerList, "PriorYearSignificantChange");
                    // The existing row is searched for only when the collection has rows. With an
                    // empty collection, iData stays null and a non-empty value always creates a
                    // new row.
                    if ((objectCollection != null) && (objectCollection.ObjectList.Count > 0))
                    {
                        iData = GetObjectData(objectCollection, rowId);
                    }

                    if (iData != null && string.IsNullOrEmpty(strEvaluationResult))
                    {
                        objectCollection.ObjectList.Remove(iData);
                    }
                    else if (!string.IsNullOrEmpty(strEvaluationResult))
                    {
                        if (iData == null)
                        {
                            iData = objectCollection.NewObject(rowId, rowId);
                            iData.IsUserEntry = true;
                            objectCollection.ObjectList.Add(iData);
                            iData.BuildRule();
                        }
                        // rowId serves as both the ID and the key of the row, so the lookup on the
                        // next call finds the same row.
                        iData.Key = rowId;
                        SetObjectPropertyValue(iData, "PriorYearChange", strEvaluationResult);
                        BinderDataStore.UpdateSourceDataFlowInformation(iData, workPaperDataStore, objectProperty, FlowType.CurrentYear);
                    }

                }
            }
            catch (Exception jkExc)
            {
                GaldalinTrace.WriteException(jkExc);
            }
            return null;
        }


        /// <summary>
        /// An empty strContainerKey defaults to the source's own container key, so the target lives
        /// beside the source. The actual write is delegated to FlowDataToTarget, and its result is
        /// returned. The result is null when no source property was given or an exception occurred.
        /// </summary>
        protected virtual IObject FlowToMultipleInstanceData(string strContentListKey, string strContainerKey,
            string strTargetCollection, string strFlowCell, FlowType flowType, bool bDeleteTargetIfSourceEmpty, params object[] arrParameters)
        {
            IObjectProperty objectProperty = null;
            string strOldValue = string.Empty;
            IObjectCollection objTargetCollection = null;

            try
            {
                GetObjectPropertyFromParams(out objectProperty, out strOldValue, arrParameters);
                if (objectProperty != null)
                {
                    string strTargetMeeting = string.Empty;
                    strTargetMeeting = objectProperty.MainObjectCollection.Container.DataBindingInfo.MajorContainerList;

                    if (string.IsNullOrEmpty(strContainerKey))
                    {
                        strContainerKey = objectProperty.MainObjectCollection.Container.Key;
                    }
                    objTargetCollection = BinderDataStore.GetCollection(strTargetMeeting,
                        objectProperty.MainObjectCollection.Container.TitleID,
                        strContentListKey, strContainerKey, strTargetCollection);

                    return BinderDataStore.FlowDataToTarget(strTargetMeeting,
                        objectProperty, objTargetCollection, strFlowCell, flowType, bDeleteTargetIfSourceEmpty, false, string.Empty, true);
                }
            }
            catch (Exception jkExc)
            {
                GaldalinTrace.WriteException(jkExc);
            }
            return null;
        }

        
        /// <summary>
        /// Resets one PSLine column to its default value in every row of both the
        /// productserviceline and productservicelineconclusion collections of the source container.
        /// Child rows are reset at every depth. For example, iColumn 2 resets only PSLine2.
        /// </summary>
        protected virtual void ResetProductOrServiceLineColumn(int iColumn, params object[] arrParameters)
        {
            IObject objectData = null;
            IObjectCollection objTargetCollection = null;
            IObjectCollection objConclusionTargetCollection = null;
            try
            {
                objectData = GetObjectDataFromParams(arrParameters);
                if (objectData != null)
                {
                    string strContainerKey = objectData.MainObjectCollection.Container.Key;
                    string strTargetMeeting = string.Empty;
                    {
                        strTargetMeeting = objectData.MainObjectCollection.Container.DataBindingInfo.MajorContainerList;
                    }
                    objTargetCollection = BinderDataStore.GetCollection(strTargetMeeting,
                        objectData.MainObjectCollection.Container.TitleID,
                        "COMMON", strContainerKey, "productserviceline");
                    if (objTargetCollection != null)
                    {
                        foreach (IObject rowObject in objTargetCollection.ObjectList)
                        {
                            // Values of iColumn other than 1, 2 or 3 change no cell, but child
                            // rows are still walked.
                            if (iColumn == 1)
                                rowObject.PropertyList.SearchBasedOnKey("PSLine1").Value = rowObject.PropertyList.SearchBasedOnKey("PSLine1").DefaultValue;
                            else if (iColumn == 2)
                                rowObject.PropertyList.SearchBasedOnKey("PSLine2").Value = rowObject.PropertyList.SearchBasedOnKey("PSLine2").DefaultValue;
                            else if (iColumn == 3)
                                rowObject.PropertyList.SearchBasedOnKey("PSLine3").Value = rowObject.PropertyList.SearchBasedOnKey("PSLine3").DefaultValue;

                            if (rowObject.ChildObjectList.Count > 0)
                            {
                                ResetChildProductOrServiceLineColumn(iColumn, rowObject);
                            }

                        }
                    }

                    //Reset productservicelineconclusion target
                    objConclusionTargetCollection = BinderDataStore.GetCollection(strTargetMeeting,
                        objectData.MainObjectCollection.Container.TitleID,
                        "COMMON", strContainerKey, "productservicelineconclusion");
                    // The conclusion collection is reset with the same column rules. An exception
                    // in the first loop skips this part, because both loops share one try block.
                    if (objConclusionTargetCollection != null)
                    {
                        foreach (IObject rowObject in objConclusionTargetCollection.ObjectList)
                        {
                            if (iColumn == 1)
                                rowObject.PropertyList.SearchBasedOnKey("PSLine1").Value = rowObject.PropertyList.SearchBasedOnKey("PSLine1").DefaultValue;
                            else if (iColumn == 2)
                                rowObject.PropertyList.SearchBasedOnKey("PSLine2").Value = rowObject.PropertyList.SearchBasedOnKey("PSLine2").DefaultValue;
                            else if (iColumn == 3)
                                rowObject.PropertyList.SearchBasedOnKey("PSLine3").Value = rowObject.PropertyList.SearchBasedOnKey("PSLine3").DefaultValue;

                            if (rowObject.ChildObjectList.Count > 0)
                            {
                                ResetChildProductOrServiceLineColumn(iColumn, rowObject);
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
        /// Applies the same column reset to every descendant, depth first. Each call has its own
        /// catch, so a failure inside one child's subtree is logged there and its siblings are
        /// still processed.
        /// </summary>
        protected virtual void ResetChildProductOrServiceLineColumn(int iColumn, IObject rowObjet)
        {
            try
            {
                foreach (IObject childRowObject in rowObjet.ChildObjectList)
                {
                    if (iColumn == 1)
                        childRowObject.PropertyList.SearchBasedOnKey("PSLine1").Value = childRowObject.PropertyList.SearchBasedOnKey("PSLine1").DefaultValue;
                    else if (iColumn == 2)
                        childRowObject.PropertyList.SearchBasedOnKey("PSLine2").Value = childRowObject.PropertyList.SearchBasedOnKey("PSLine2").DefaultValue;
                    else if (iColumn == 3)
                        childRowObject.PropertyList.SearchBasedOnKey("PSLine3").Value = childRowObject.PropertyList.SearchBasedOnKey("PSLine3").DefaultValue;

                    if (childRowObject.ChildObjectList.Count > 0)
                    {
                        ResetChildProductOrServiceLineColumn(iColumn, childRowObject);
                    }

                }
            }
            catch (Exception jkExc)
            {
                GaldalinTrace.WriteException(jkExc);
            }
        }


        #endregion
    }
}
