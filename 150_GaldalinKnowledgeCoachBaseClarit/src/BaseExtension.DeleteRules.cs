/*
 * Removes, hides or resets flow rows in the binder data store when a linked data object is
 * deleted. Each public handler takes the deleted object from the first event parameter through
 * GetObjectDataFromParams. It then builds a row key: the object's own key, the key plus a
 * property's index passed through CommonFunctions.TrimId, or a CRC32 string. The key goes either
 * to DeleteFlownDataRow, which hands it to the binder's IBinderCommands, or to
 * RemoveEntryFromTable, which finds a collection through GetObjectCollection and removes the
 * matching row through RemoveObjectFromCollection. Collections are found by the title ID and major
 * container list read from the object's main collection container, cast to IWorkpaperInfo. Every
 * method catches any exception and writes it to GaldalinTrace, so a failed step quietly ends that
 * method and the caller sees no error.
 */
using System;
using System.Collections.Generic;
using Galdalin.KnowledgeCoach.Interface;
using Galdalin.CommonLibrary.Tracing;

namespace Galdalin.KnowledgeCoach.Base.Clarity.Extension
{
    /// <summary>
    /// This is the base class for the Clarity UI extensions.
    /// It implements the IKnowledgeCoachTitleExtension4 and the IKnowledgeCoachTitleRiskExtension.
    /// </summary>	

    public partial class BaseExtension : IKnowledgeCoachTitleExtension4, IKnowledgeCoachTitleExtension3, IKnowledgeCoachTitleExtension2,
        IKnowledgeCoachTitleExtension1, IKnowledgeCoachTitleExtension, IKnowledgeCoachTitleRiskExtension, IDisposable
    {
        /// <summary>
        /// Deletes the flown data row from the IntCtrlFlowControldeficienciescompensating content
        /// </summary>
        /// <param name="arrParameters"></param>
        public virtual void DeleteControldeficienciescompensating(params object[] arrParameters)
        {
            IObject compensationData = null;
            try
            {
                // Only the first parameter is read; a null or empty array, or a first element that
                // is not an IObject, yields null and the handler does nothing.
                compensationData = GetObjectDataFromParams(arrParameters);
                if (compensationData != null)
                {
                    // The row is matched by the deleted object's own key, inside the content
                    // resolved for this object's title ID and major container list.
                    DeleteFlownDataRow(compensationData, "IntCtrlFlowControldeficienciescompensating",
                        compensationData.Key);
                }
            }
            catch (Exception ex)
            {
                // The exception is only traced and not rethrown, so the event source never learns
                // that the delete failed; the same holds in every handler below.
                GaldalinTrace.WriteException(ex);
            }
        }
        /// <summary>
        /// Deletes the flown data row from the SigFlowInternalControlDeficienciesUserEntry content
        /// </summary>
        /// <param name="arrParameters"></param>
        public virtual void DeleteInternalCtrlFromSigMatter(params object[] arrParameters)
        {
            IObject intCtrlSigMatData = null;
            try
            {
                intCtrlSigMatData = GetObjectDataFromParams(arrParameters);
                if (intCtrlSigMatData != null)
                {
                    // Same shape as the compensating handler: the deleted object's key picks the
                    // row to drop from the significant-matter user entry content.
                    DeleteFlownDataRow(intCtrlSigMatData, "SigFlowInternalControlDeficienciesUserEntry",
                        intCtrlSigMatData.Key);
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }
        /// <summary>
        /// Deletes the flown data row from the BasicITcontrolsFlow content
        /// </summary>
        /// <param name="arrParameters"></param>
        public virtual void DeleteApplicationName(params object[] arrParameters)
        {
            IObject baseObj = null;
            try
            {
                baseObj = GetObjectDataFromParams(arrParameters);
                if (baseObj != null)
                {
                    // The object's key doubles as the row key in the BasicITcontrolsFlow content;
                    // no composite key is built here.
                    DeleteFlownDataRow(baseObj, "BasicITcontrolsFlow", baseObj.Key);
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        /// <summary>
        /// Deletes the flown data row from the PriorYearSignificantChange content
        /// </summary>
        /// <param name="arrParameters"></param>
        /// <returns></returns>
        public virtual IDREData DeleteSignificantChange(params object[] arrParameters)
        {
            IObject significantchange = null;
            try
            {
                significantchange = GetObjectDataFromParams(arrParameters);
                if (significantchange != null)
                {
                    DeleteFlownDataRow(significantchange, "PriorYearSignificantChange",
                        significantchange.Key);
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
            // The return value is null on every path, whether a row was deleted, nothing matched
            // or an exception was traced, so callers cannot read success from it.
            return null;
        }
        /// <summary>
        /// To delete a MM Risk from the FinancialLevelRisks content of Flow (Core)
        /// </summary>
        /// <param name="arrParameters"></param>
        public virtual void DeleteMaterialMisstatementRisk(params object[] arrParameters)
        {
            IObject matrlMstmntData = null;
            try
            {
                matrlMstmntData = GetObjectDataFromParams(arrParameters);
                if (matrlMstmntData != null)
                {
                    // The deleted risk's key is used unchanged as the row key in the
                    // FinancialLevelRisks content.
                    DeleteFlownDataRow(matrlMstmntData, "FinancialLevelRisks", matrlMstmntData.Key);
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }
        /// <summary>
        /// To Delete the Control Deficiency from the InternalControlDeficiencies content (Core)
        /// </summary>
        /// <param name="arrParameters"></param>
        public virtual void DeleteControlDeficiency(params object[] arrParameters)
        {
            IObject issuesData = null;
            try
            {
                issuesData = GetObjectDataFromParams(arrParameters);
                if (issuesData != null)
                {
                    // The deleted issue's key selects the row removed from
                    // InternalControlDeficiencies.
                    DeleteFlownDataRow(issuesData, "InternalControlDeficiencies", issuesData.Key);
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }
        /// <summary>
        /// To Delete the Basic IT Controls from the IntCtrlFlowBasicITcontrols content of Control Evaluation flow(Core)
        /// </summary>
        /// <param name="arrParameters"></param>
        public virtual void DeleteBasicITControls(params object[] arrParameters)
        {
            IObject baseObj = null;
            try
            {
                baseObj = GetObjectDataFromParams(arrParameters);
                if (baseObj != null)
                {
                    // The key is used as is; IntCtrlFlowBasicITcontrols differs from
                    // BasicITcontrolsFlow, which the application-name handler targets.
                    DeleteFlownDataRow(baseObj, "IntCtrlFlowBasicITcontrols", baseObj.Key);
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }
        /// <summary>
        /// To Delete the Control Deficiency from the IntCtrlFlowOperationsandLogical content (Core)
        /// </summary>
        /// <param name="arrParameters"></param>
        public virtual void DeleteControlDeficiencySoundIntegrityAndEthical(params object[] arrParameters)
        {
            IObject dataObject = null;
            try
            {
                dataObject = GetObjectDataFromParams(arrParameters);
                if (dataObject != null)
                {
                    // Deletes from the same IntCtrlFlowOperationsandLogical content as
                    // DeleteEvaluateOrder, but keyed by the plain object key rather than a CRC32
                    // key.
                    DeleteFlownDataRow(dataObject, "IntCtrlFlowOperationsandLogical", dataObject.Key);
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }
        /// <summary>
        /// To Delete relative data from OTHERAUDITORS container of Misc Related Audit Matters Flow (Core)
        /// </summary>
        /// <param name="arrParameters"></param>
        public virtual void DeleteAuditorRelatedContent(params object[] arrParameters)
        {
            IObject auditorRef = null;
            try
            {
                auditorRef = GetObjectDataFromParams(arrParameters);
                if (auditorRef != null)
                {
                    // Passing "OTHERAUDITORS" as container list key makes GetObjectCollection use
                    // the group-scoped lookup, with this object's container key as the group,
                    // instead of the title-level lookup used by DeleteFlownDataRow.
                    RemoveEntryFromTable(auditorRef, "AuditorQualification", "OTHERAUDITORS", auditorRef.Key);
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }
        /// <summary>
        /// To Delete relative data from specialistqualificationFlow content of Misc Related Audit Matters Flow (Core)
        /// </summary>
        /// <param name="arrParameters"></param>
        public virtual void DeleteSpecialistName(params object[] arrParameters)
        {
            IObject auditorRef = null;
            try
            {
                auditorRef = GetObjectDataFromParams(arrParameters);
                if (auditorRef != null)
                {
                    // Scoped to the "COMMON" container list and this object's container key as
                    // group; the row is matched by the object's key.
                    RemoveEntryFromTable(auditorRef, "specialistqualificationFlow", "COMMON", auditorRef.Key);
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        /// <summary>
        /// To Delete relative data from MgmtspecialistqualificationFlow content of Misc Related Audit Matters Flow (Core)
        /// </summary>
        /// <param name="arrParameters"></param>
        public virtual void MngDeleteSpecialistName(params object[] arrParameters)
        {
            IObject auditorRef = null;
            try
            {
                auditorRef = GetObjectDataFromParams(arrParameters);
                if (auditorRef != null)
                {
                    // Same as DeleteSpecialistName but aimed at the management specialist content;
                    // both use the COMMON container list.
                    RemoveEntryFromTable(auditorRef, "MgmtspecialistqualificationFlow", "COMMON", auditorRef.Key);
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }
        /// <summary>
        /// To delete the reconciliation process objects from the Internal Control Flows (Core)
        /// </summary>
        /// <param name="arrParameters"></param>
        public virtual void DeleteReconciliationProcessRelatedContent(params object[] arrParameters)
        {
            string objectKey = null;
            IObject baseObject = null;
            try
            {
                baseObject = GetObjectDataFromParams(arrParameters);
                if (baseObject != null)
                {
                    // The row key joins the object key, a dash and the index of the
                    // "controlsdesignedeffectively" property in its property list; for key "A1"
                    // and index 3 the string is "A1-3" before TrimId is applied.
                    objectKey = baseObject.Key + "-" + baseObject.PropertyList.IndexOf(baseObject.PropertyList.SearchBasedOnKey(
                        "controlsdesignedeffectively")).ToString();
                    objectKey = CommonFunctions.TrimId(objectKey, true);
                    // A null container list key sends GetObjectCollection down the title-level
                    // lookup by content key alone.
                    RemoveEntryFromTable(baseObject, "IntCtrlFlowreconciliationprocessAcc",
                        null, objectKey);

                    // Same key shape for the "controlsimplemented" property; RemoveEntryFromTable
                    // traces its own errors, so the second removal still runs if the first fails
                    // inside it, but an exception while building either key ends the handler.
                    objectKey = baseObject.Key + "-" + baseObject.PropertyList.IndexOf(baseObject.PropertyList.SearchBasedOnKey(
                        "controlsimplemented")).ToString();
                    objectKey = CommonFunctions.TrimId(objectKey, true);
                    RemoveEntryFromTable(baseObject, "IntCtrlFlowreconciliationprocessImplt",
                        null, objectKey);
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }
        /// <summary>
        /// To Delete the relevant finding user entry
        /// </summary>
        /// <param name="arrParameters"></param>
        public virtual void DeleteFindingUserEntry(params object[] arrParameters)
        {
            IObject findingData = null;
            string findingType = null;
            try
            {
                findingData = GetObjectDataFromParams(arrParameters);
                if (findingData != null)
                {
                    // The FindingType value decides which user-entry content holds the row;
                    // substantive matters and control deficiencies live in different contents.
                    findingType = GetObjectPropertyValue(findingData, "FindingType");
                    if (!string.IsNullOrEmpty(findingType))
                    {
                        // Only these two finding types lead to a removal; an empty value or any
                        // other type leaves every content untouched.
                        if (findingType.IsStringEqual("Substantive Matter"))
                        {
                            RemoveEntryFromTable(findingData, "SigFlowfindingsUserEntry", null, findingData.Key);
                        }
                        else if (findingType.IsStringEqual("Control Deficiency"))
                        {
                            RemoveEntryFromTable(findingData, "IntCtrlFlowfindingsUserEntry", null, findingData.Key);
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
        /// To Delete relative data from Scoping Flow (Core)
        /// </summary>
        /// <param name="arrParameters"></param>
        public virtual void DeleteScopingRelatedContent(params object[] arrParameters)
        {
            IObject auditAreaData = null;
            try
            {
                auditAreaData = GetObjectDataFromParams(arrParameters);
                if (auditAreaData != null)
                {
                    // Reconciliation Process
                    RemoveEntryFromTable(auditAreaData, "ReconciliationProcess",
                        null, auditAreaData.Key);
                    // Related Controls
                    RemoveEntryFromTable(auditAreaData, "RiskRelatedControls",
                        null, auditAreaData.Key);
                    // Relevant Assertions
                    RemoveEntryFromTable(auditAreaData, "AuditareaRelevantAssertions",
                        null, auditAreaData.Key);
                    // Significant Disclosures
                    RemoveEntryFromTable(auditAreaData, "SigDisclosures",
                        null, auditAreaData.Key);

                    // The audit area row in OverallAuditAreas is hidden by setting its "visible"
                    // property to "False", not removed.
                    IObjectCollection auditAreaList = GetObjectCollection(auditAreaData, "OverallAuditAreas", null);
                    SetVisibleProperty(auditAreaList, auditAreaData.Key, bool.FalseString);
                    ResetValuesinRiskrelatedSpecificRisks(auditAreaData);
                    // The transaction-cycle keys linked to this audit area drive the loop below;
                    // if the list comes back null the foreach throws and the per-cycle cleanup is
                    // skipped.
                    List<string> transactionCycles = GetTargetTransCycleContainers(auditAreaData.Key);
                    // This three-argument lookup takes title ID first and container list second,
                    // the reverse of the five-argument lookup used inside the loop.
                    IObjectCollection AuditAreas = BinderDataStore.GetCollection(((IWorkpaperInfo)auditAreaData.MainObjectCollection.Container).TitleID,
                        auditAreaData.MainObjectCollection.Container.MajorContainerList,
                            "OverAlltransactionCycles");
                    IObject auditArea = null;
                    foreach (string valObjKey in transactionCycles)
                    {
                        // The cycle row with this key, if found, gets its "text2" cell set to
                        // "False"; the row removals below run whether or not the cycle row exists.
                        auditArea = AuditAreas.ObjectList.SearchBasedOnKey(valObjKey);
                        if (auditArea != null)
                        {
                            ((IDREData)auditArea.SearchCellsBasedOnKey("text2")).Value = bool.FalseString;
                        }
                        // Related Controls
                        IObjectCollection flowData = BinderDataStore.GetCollection(auditAreaData.MainObjectCollection.Container.MajorContainerList,
                            ((IWorkpaperInfo)auditAreaData.MainObjectCollection.Container).TitleID, "TRANSACTIONCYCLE",
                            valObjKey, "RiskRelatedControls");
                        // Inside each cycle the RiskRelatedControls content sits under the
                        // TRANSACTIONCYCLE container list with the cycle key as group, and the row
                        // is matched by the audit area key.
                        IObject currDataRow = flowData.ObjectList.SearchBasedOnKey(auditAreaData.Key);
                        if (currDataRow != null)
                        {
                            // A null collection here throws, which ends the loop and leaves later
                            // cycles unchanged.
                            flowData.ObjectList.Remove(currDataRow);
                        }

                        // Significant Disclosures
                        flowData = BinderDataStore.GetCollection(auditAreaData.MainObjectCollection.Container.MajorContainerList,
                            ((IWorkpaperInfo)auditAreaData.MainObjectCollection.Container).TitleID, "TRANSACTIONCYCLE",
                            valObjKey, "SigDisclosures403");
                        // The significant disclosures content for cycles is named
                        // "SigDisclosures403", not "SigDisclosures" as at title level.
                        currDataRow = flowData.ObjectList.SearchBasedOnKey(auditAreaData.Key);
                        if (currDataRow != null)
                        {
                            flowData.ObjectList.Remove(currDataRow);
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
        /// To delete the risk related controls objects from the Internal Control Flow
        /// </summary>
        /// <param name="arrParameters"></param>
        public virtual void DeleteRiskRelatedSpecificrisks(params object[] arrParameters)
        {
            try
            {
                string objectKey = null;
                IObject baseObject = null;
                baseObject = GetObjectDataFromParams(arrParameters);
                if (baseObject != null)
                {
                    // The key format depends on the container's data binding type ID: for 13 it is
                    // the CRC32 of container key, object key and the property's key joined as one
                    // string; for any other ID it is the key-dash-index form also used by the
                    // reconciliation handler.
                    if (((IWorkpaperInfo)baseObject.MainObjectCollection.Container).DataBindingInfo.DataBindingTypeID == 13)
                    {
                        // For container key "C1", object key "R5" and property key
                        // "controlsdesignedeffectively", the CRC input is
                        // "C1R5controlsdesignedeffectively" and its numeric result is turned into
                        // a string.
                        objectKey = (Crc32.ComputeCRC(baseObject.MainObjectCollection.Container.Key + baseObject.Key +
                                        baseObject.PropertyList.SearchBasedOnKey("controlsdesignedeffectively").Key)).ToString();
                    }
                    else
                    {
                        objectKey = baseObject.Key + "-" + baseObject.PropertyList.IndexOf(baseObject.PropertyList.SearchBasedOnKey(
                            "controlsdesignedeffectively")).ToString();
                        objectKey = CommonFunctions.TrimId(objectKey, true);
                    }
                    // Both the designed-effectively and the implemented rows live in the same
                    // IntCtrlFlowriskrelatedcontrols content and differ only by key, so two
                    // removals are needed.
                    RemoveEntryFromTable(baseObject, "IntCtrlFlowriskrelatedcontrols",
                        null, objectKey);

                    if (((IWorkpaperInfo)baseObject.MainObjectCollection.Container).DataBindingInfo.DataBindingTypeID == 13)
                    {
                        objectKey = (Crc32.ComputeCRC(baseObject.MainObjectCollection.Container.Key + baseObject.Key +
                                        baseObject.PropertyList.SearchBasedOnKey("controlsimplemented").Key)).ToString();
                    }
                    else
                    {
                        objectKey = baseObject.Key + "-" + baseObject.PropertyList.IndexOf(baseObject.PropertyList.SearchBasedOnKey(
                                    "controlsimplemented")).ToString();
                        objectKey = CommonFunctions.TrimId(objectKey, true);
                    }
                    RemoveEntryFromTable(baseObject, "IntCtrlFlowriskrelatedcontrols",
                        null, objectKey);

                    // After the removals the matching row in the container's own
                    // AssertionLevelRisk content is unmarked by clearing its "selected" cell to an
                    // empty string rather than deleted.
                    IObjectCollection flowData = baseObject.MainObjectCollection.Container.GetContent("AssertionLevelRisk");
                    IObject currDataRow = flowData.ObjectList.SearchBasedOnKey(baseObject.Key);
                    if (currDataRow != null)
                    {
                        IObjectProperty propSelected = currDataRow.SearchCellsBasedOnKey("selected");
                        if (propSelected != null)
                        {
                            propSelected.Value = string.Empty;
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
        /// To delete objects from the IntCtrlFlowOperationsandLogical content
        /// </summary>
        /// <param name="arrParameters"></param>
        public virtual void DeleteEvaluateOrder(params object[] arrParameters)
        {
            try
            {
                string objectKey = null;
                IObject baseObject = null;
                baseObject = GetObjectDataFromParams(arrParameters);
                if (baseObject != null)
                {
                    // The key is the CRC32 of the object key followed by the "text4" property's
                    // key, with no container key in front, unlike the binding-type-13 branch of
                    // the risk handler.
                    objectKey = (Crc32.ComputeCRC(baseObject.Key +
                                    baseObject.PropertyList.SearchBasedOnKey("text4").Key)).ToString();
                    RemoveEntryFromTable(baseObject, "IntCtrlFlowOperationsandLogical",
                        null, objectKey);
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }
        /// <summary>
        /// To delete AMA from the input data in custom analysis container of Flow 
        /// </summary>
        /// <param name="arrParameters"></param>
        public virtual void DeleteSubstantiveAnalyticalRelatedContent(params object[] arrParameters)
        {
            string[] amaList = null;
            IObjectAuditProgramContainer objAMAContainer = null;
            IObjectCollection objAnalysisList = null;
            IObject dataObject = null;
            try
            {
                dataObject = GetObjectDataFromParams(arrParameters);
                if (dataObject != null)
                {
                    // The "text3" property holds a list of audit program names that
                    // CommonFunctions.ConvertFloatieStringToList turns into an array; a null or
                    // empty result skips the loop.
                    amaList = CommonFunctions.ConvertFloatieStringToList(GetObjectPropertyValue(dataObject, "text3"));
                    if (amaList != null && amaList.Length > 0)
                    {
                        foreach (string itemAMA in amaList)
                        {
                            // Each program is looked up by name; a program that cannot be found,
                            // or one without the analysis content, is skipped and the loop goes
                            // on.
                            objAMAContainer = FindAuditprogram(itemAMA);
                            if (objAMAContainer != null)
                            {
                                objAnalysisList = objAMAContainer.GetContent("InfoPerformSubsAnalyticalProc");
                                if (objAnalysisList != null)
                                {
                                    // The row removed from each program's
                                    // InfoPerformSubsAnalyticalProc content is matched by the
                                    // deleted object's own key.
                                    RemoveObjectFromCollection(objAnalysisList, dataObject.Key);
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
        /// To hide the product or service line column in the header of the COMMON container (Core)
        /// </summary>
        /// <param name="arrParameters"></param>
        public virtual void DeleteProductOrServiceLineHeader(params object[] arrParameters)
        {
            IObject dataObject = null;
            IObject objectData = null;
            IObjectCollection headerList = null;
            try
            {
                dataObject = GetObjectDataFromParams(arrParameters);
                if (dataObject != null)
                {
                    // The header lookup is scoped to the COMMON container list and this object's
                    // container key as group, with the major container list taken from
                    // DataBindingInfo.
                    string containerList = ((IWorkpaperInfo)dataObject.MainObjectCollection.Container).DataBindingInfo.MajorContainerList;
                    string groupKey = dataObject.MainObjectCollection.Container.Key;
                    IObjectProperty propColIndex = GetObjectProperty(dataObject, "RowIndex");
                    int colIndex = 0;
                    // RowIndex picks which of three header columns to hide; a missing property
                    // leaves it at 0, and a non-numeric value throws inside Convert.ToInt16 and is
                    // traced.
                    if (propColIndex != null)
                        colIndex = Convert.ToInt16(propColIndex.Value);

                    headerList = BinderDataStore.GetCollection(containerList, ((IWorkpaperInfo)dataObject.MainObjectCollection.Container).TitleID,
                        "COMMON",
                        groupKey, "header");

                    if (headerList != null)
                    {
                        // With no header row yet, a new one is made with NewRow so the visibility
                        // flag has a row to live on; otherwise the first row holds the flags for
                        // all columns.
                        if (headerList.ObjectList != null && headerList.ObjectList.Count == 0)
                        {
                            objectData = headerList.ObjectList.NewRow(string.Empty, string.Empty);
                        }
                        else
                            objectData = headerList.ObjectList[0];

                        if (objectData != null)
                        {
                            IObjectProperty propSelectedColumn = null;
                            // Index 0, 1 or 2 maps to visible1, visible2 or visible3; for example
                            // RowIndex "1" selects visible2. Any other index selects no property.
                            if (colIndex == 0)
                            {
                                propSelectedColumn = GetObjectProperty(objectData, "visible1");
                            }
                            if (colIndex == 1)
                            {
                                propSelectedColumn = GetObjectProperty(objectData, "visible2");
                            }
                            if (colIndex == 2)
                            {
                                propSelectedColumn = GetObjectProperty(objectData, "visible3");
                            }
                            // The column is hidden by writing "False" to its visibility flag
                            // rather than by removing data.
                            SetObjectPropertyValue(propSelectedColumn, bool.FalseString);
                            // To update the column colors
                            ResetProductOrServiceLineColumn(colIndex + 1, arrParameters);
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
        /// To delete the significant change from prior year
        /// </summary>
        /// <param name="arrParameters"></param>
        public virtual void DeleteSignificantChangeFromPrioryear(params object[] arrParameters)
        {
            string signChangeKey = string.Empty;
            IObject dataObject = null;
            IObjectCollection sigChangeList = null;
            try
            {
                dataObject = GetObjectDataFromParams(arrParameters);
                if (dataObject != null)
                {
                    signChangeKey = dataObject.Key;
                    sigChangeList = GetObjectCollection(dataObject, "PriorYearSignificantChange", null);

                    if (sigChangeList != null)
                    {
                        // The first attempt matches the prior-year change row by the object's own
                        // key and removes it directly.
                        IObject sigData = GetObjectData(sigChangeList, signChangeKey);
                        if (sigData != null)
                        {
                            sigChangeList.ObjectList.Remove(sigData);
                        }
                        else
                        {
                            // When that fails, the last dash-separated part of the container ID is
                            // appended to the object key; for container ID "M-7" and key "K1" the
                            // string is "K17" before TrimId is applied.
                            string[] arrMtrKey = dataObject.MainObjectCollection.Container.ID.Split('-');
                            if (arrMtrKey.Length > 0)
                                signChangeKey = arrMtrKey[arrMtrKey.Length - 1];
                            else
                                signChangeKey = dataObject.MainObjectCollection.Container.ID;

                            signChangeKey = CommonFunctions.TrimId(dataObject.Key + signChangeKey, true);
                            // RemoveObjectFromCollection does nothing if this composite key is
                            // also absent.
                            RemoveObjectFromCollection(sigChangeList, signChangeKey);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        #region Commonfunctions
        /// <summary>
        /// To Remove Object from DataCollection
        /// </summary>
        /// <param name="objectData"></param>
        /// <param name="contentKey"></param>
        /// <param name="containerListKey"></param>
        /// <param name="objectKey"></param>
        protected virtual void RemoveEntryFromTable(IObject objectData, string contentKey, string containerListKey, string objectKey)
        {
            IObjectCollection objectCollection = null;
            try
            {
                // A null object skips both the lookup and the removal.
                if (objectData != null)
                {
                    // Getting the objectDataCollection
                    objectCollection = GetObjectCollection(objectData, contentKey, containerListKey);

                    // Remove Object from DataCollection
                    if (objectCollection != null)
                    {
                        // A collection that could not be found, shown as null, means no removal
                        // and no error.
                        RemoveObjectFromCollection(objectCollection, objectKey);
                    }
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }
        /// <summary>
        /// To get the ObjectCollection from Flow
        /// </summary>
        /// <param name="objectData"></param>
        /// <param name="contentKey"></param>
        /// <param name="containerListKey"></param>
        /// <returns></returns>
        protected virtual IObjectCollection GetObjectCollection(IObject objectData, string contentKey, string containerListKey)
        {
            string groupKey = null;
            IObjectCollection objectCollection = null;
            try
            {
                // The container must be an IWorkpaperInfo; if it is not, the cast throws, the
                // error is traced and null is returned.
                string titleId = ((IWorkpaperInfo)objectData.MainObjectCollection.Container).TitleID;
                string containerList = objectData.MainObjectCollection.Container.MajorContainerList;
                // A non-empty container list key selects the group-scoped lookup with the object's
                // container key as group; a null or empty one selects the title-level lookup by
                // content key alone.
                if (!string.IsNullOrEmpty(containerListKey))
                {
                    groupKey = objectData.MainObjectCollection.Container.Key;
                    objectCollection = BinderDataStore.GetCollection(containerList, titleId,
                                            containerListKey, groupKey, contentKey);
                }
                else
                {
                    objectCollection = BinderDataStore.GetCollection(titleId,
                        containerList, contentKey);
                }

            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
            // Callers get null whenever the lookup throws, so every caller must check for null.
            return objectCollection;
        }

        /// <summary>
        /// To remove the object from object collection
        /// </summary>
        /// <param name="objectCollection"></param>
        /// <param name="objectKey"></param>
        protected virtual void RemoveObjectFromCollection(IObjectCollection objectCollection, string objectKey)
        {
            try
            {
                // An empty or missing object list, or a null or empty key, ends the method before
                // any lookup.
                if (objectCollection != null && objectCollection.ObjectList != null && objectCollection.ObjectList.Count > 0
                    && !string.IsNullOrEmpty(objectKey))
                {
                    IObject objectData = GetObjectData(objectCollection, objectKey);
                    if (objectData != null)
                    {
                        // Only the single row returned by GetObjectData is removed; no other rows
                        // with the same key are searched for.
                        objectCollection.ObjectList.Remove(objectData);
                    }
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }
        /// <summary>
        /// To set visibility property
        /// </summary>
        /// <param name="objectCollection"></param>
        /// <param name="objectKey"></param>
        /// <param name="visibilityValue"></param>
        protected virtual void SetVisibleProperty(IObjectCollection objectCollection, string objectKey, string visibilityValue)
        {
            try
            {
                // Same guards as RemoveObjectFromCollection; the row is changed in place, never
                // removed.
                if (objectCollection != null && objectCollection.ObjectList != null && objectCollection.ObjectList.Count > 0
                    && !string.IsNullOrEmpty(objectKey))
                {
                    IObject objectData = GetObjectData(objectCollection, objectKey);
                    if (objectData != null)
                    {
                        // Only a property named "visible" is changed; a row without it is left as
                        // it is.
                        IObjectProperty objVisibleProperty = GetObjectProperty(objectData, "visible");
                        if (objVisibleProperty != null)
                        {
                            objVisibleProperty.Value = visibilityValue;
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
        /// To delete data from Flows based on following keys
        /// </summary>
        /// <param name="objectData"></param>
        /// <param name="contentKey"></param>
        /// <param name="objectKey"></param>
        protected virtual void DeleteFlownDataRow(IObject objectData, string contentKey, string objectKey)
        {
            try
            {
                if (objectData != null)
                {
                    // Title ID and major container list come from the object's container, so the
                    // delete always targets the title the object belongs to.
                    string titleId = ((IWorkpaperInfo)objectData.MainObjectCollection.Container).TitleID;
                    string containerList = objectData.MainObjectCollection.Container.MajorContainerList;
                    ((IBinderCommands)BinderDataStore).DeleteFlownDataRow(titleId, containerList, contentKey, objectKey);
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }
        /// <summary>
        /// To get the object data from OnDelete event parameters
        /// </summary>
        /// <param name="arrParameters"></param>
        /// <returns></returns>
        protected virtual IObject GetObjectDataFromParams(params object[] arrParameters)
        {
            IObject objectData = null;
            try
            {
                // Later parameters are ignored; this is the single entry point every handler uses
                // to read the deleted object.
                if (arrParameters != null && arrParameters.Length > 0)
                {
                    // The "as" cast gives null instead of throwing when the first parameter is not
                    // an IObject.
                    objectData = arrParameters[0] as IObject;
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
            return objectData;
        }
        #endregion
        /// <summary>
        /// Delete Data inputed from Clarity into SignificantFindings Flow .
        /// </summary>
        /// <param name="arrParameters"></param>
        public virtual void DeleteSignificantFindings(params object[] arrParameters)
        {
            try
            {
                IObject objectData = GetObjectDataFromParams(arrParameters);
                if (objectData != null)
                {
                    // The collection key is compared in upper case after trimming, so
                    // "sigflowassertionlevelrisk" also matches.
                    if (objectData.MainObjectCollection.Key.Trim().ToUpper() == "SigFlowAssertionLevelRisk".Trim().ToUpper() ||
                           objectData.MainObjectCollection.Key.Trim().ToUpper() == "SigFlowFinancialLevelRisks".Trim().ToUpper())
                    {
                        IObjectCollection dataCollection = BinderDataStore.GetCollection(((IWorkpaperInfo)objectData.MainObjectCollection.Container).TitleID,
                                                                                        objectData.MainObjectCollection.Container.MajorContainerList, "SignificantMattersUserEntry");
                        // For rows coming from those two risk contents, a row with the same key in
                        // SignificantMattersUserEntry means the finding is kept and the method
                        // returns without deleting.
                        IObject dataRow = dataCollection.ObjectList.SearchBasedOnKey(objectData.Key);
                        if (dataRow != null)
                        {
                            return;
                        }
                    }
                    // The SignificantFindings row key is the CRC32 of the object key alone, turned
                    // into a string.
                    string objuniquecolkey = (Crc32.ComputeCRC(objectData.Key)).ToString();

                    DeleteFlownDataRow(objectData, "SignificantFindings", objuniquecolkey);
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        /// <summary>
        /// To Delete Risk details from WorkingPaper based on Risk unique Key
        /// </summary>
        /// <param name="riskId">RiskId is unique Key of the Risk</param>
        public virtual void DeleteRisk(string riskId)
        {
            try
            {
                // A risk detail that is missing, or is not a RiskDetail, gives null and nothing is
                // removed.
                RiskDetail riskDetail = this.GetRiskDetail(riskId) as RiskDetail;
                if (riskDetail != null)
                {
                    if (riskDetail.RiskRows != null)
                    {
                        foreach (IObject riskRow in riskDetail.RiskRows)
                        {
                            // Each risk row is removed from its own parent list, so rows spread
                            // over several lists are all removed.
                            riskRow.ParentObjectList.Remove(riskRow);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }
    }
}
