/*
 * Event handlers on the extension that bring dependent flow collections in the binder data store
 * back in line after a source answer changes. Handlers that read their own arguments unpack the
 * params array with GetParamValues into a unique ID, a container key and the data binding info,
 * then locate the target collection through BinderDataStore using TitleID. Many handlers only
 * forward a fixed answer text, section key or flag to a shared helper such as
 * LookUpSourceAndRefreshTarget, RefreshTargets or RefreshRiskRelatedInfo. The rest walk the target
 * rows from last to first, removing rows whose source no longer qualifies and copying values into
 * sibling collections. Every handler catches any exception and writes it to GaldalinTrace, so a
 * failed refresh returns normally with whatever changes it had already made.
 */
using System;
using System.Collections.Generic;
using Galdalin.KnowledgeCoach.Interface;
using Galdalin.CommonLibrary.Xml;
using Galdalin.CommonLibrary.Tracing;
using System.Windows.Forms;
using System.Collections.ObjectModel;

namespace Galdalin.KnowledgeCoach.Base.Extension
{
    public partial class BaseExtension : IKnowledgeCoachTitleExtension3
    {
        #region Finance+Scoping

        /// <summary>
        /// Refreshes the bound target with no section key (null) and an answer argument made of two
        /// answer texts joined by Constants.FloatieSeparator into a single string.
        /// </summary>
        public virtual void RefreshSpecialistObjectivity(params object[] arrParameters)
        {
            // Any exception, including a null binding info being dereferenced below, is logged and
            // swallowed, so the caller never sees a failure from this handler.
            try
            {
                string strUniqueID = string.Empty;
                string strContainerKey = string.Empty;
                IDataBindingInfo pDataBindingInfo = null;
                // GetParamValues assigns all three out values from arrParameters, so the initial
                // values set above are always overwritten.
                GetParamValues(out strUniqueID, out strContainerKey, out pDataBindingInfo, arrParameters);
                LookUpSourceAndRefreshTarget(pDataBindingInfo.MajorContainerList, TitleID, strUniqueID, strContainerKey, pDataBindingInfo.DataBindingTypeID, null, "Specialist is NOT Objective,Addtl Procedures will be Performed to use Specialist's Work" + Constants.FloatieSeparator + "Specialist is NOT Objective,We will NOT Use Work of THIS Specialist");
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        /// <summary>
        /// Same lookup as RefreshSpecialistObjectivity but with the single answer "No" and no
        /// section key.
        /// </summary>
        public virtual void RefreshFlowBasedOnNoAnswer(params object[] arrParameters)
        {
            try
            {
                string strUniqueID = string.Empty;
                string strContainerKey = string.Empty;
                IDataBindingInfo pDataBindingInfo = null;
                GetParamValues(out strUniqueID, out strContainerKey, out pDataBindingInfo, arrParameters);
                LookUpSourceAndRefreshTarget(pDataBindingInfo.MajorContainerList, TitleID, strUniqueID, strContainerKey, pDataBindingInfo.DataBindingTypeID, null, "No");
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        /// <summary>
        /// Differs from RefreshFlowBasedOnNoAnswer only in passing "conobjidentandeffec" as the
        /// section argument instead of null; the answer is still "No".
        /// </summary>
        public virtual void RefreshFlowConobjidentandeffec(params object[] arrParameters)
        {
            try
            {
                string strUniqueID = string.Empty;
                string strContainerKey = string.Empty;
                IDataBindingInfo pDataBindingInfo = null;
                GetParamValues(out strUniqueID, out strContainerKey, out pDataBindingInfo, arrParameters);
                LookUpSourceAndRefreshTarget(pDataBindingInfo.MajorContainerList, TitleID, strUniqueID, strContainerKey, pDataBindingInfo.DataBindingTypeID, "conobjidentandeffec", "No");
               
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        /// <summary>
        /// Runs the refresh only when this title already has a workpaper stored under the container
        /// key "KBA106" in the primary major container list.
        /// </summary>
        public virtual void RefreshSigFlowReviewAnswer(params object[] arrParameters)
        {
            try
            {
                string strUniqueID = string.Empty;
                string strContainerKey = string.Empty;
                IDataBindingInfo pDataBindingInfo = null;
                GetParamValues(out strUniqueID, out strContainerKey, out pDataBindingInfo, arrParameters);
                WorkpaperDataStore pWorkpaperData = BinderDataStore.WorkpaperDataStores.GetWorkpaperByContainerKey(TitleID, "PRIMARYMAJORCONTAINERLIST", "KBA106");
                // With no such workpaper the method does nothing, leaving the "Review" target as
                // it was.
                if (pWorkpaperData != null)
                {
                    // The section is "Review" and the answer is "Yes", the only handler here that
                    // keys on a positive answer.
                    LookUpSourceAndRefreshTarget(pDataBindingInfo.MajorContainerList, TitleID, strUniqueID, strContainerKey, pDataBindingInfo.DataBindingTypeID, "Review", "Yes");
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        /// <summary>
        /// This handler and the next two share one shape and differ only in the answer text passed
        /// to LookUpSourceAndRefreshTarget: "Control Deficiency", "Other Matter" and "Significant
        /// Matter".
        /// </summary>
        public virtual void RefreshFindingFlowBasedOnCtrlDef(params object[] arrParameters)
        {
            try
            {
                string strUniqueID = string.Empty;
                string strContainerKey = string.Empty;
                IDataBindingInfo pDataBindingInfo = null;
                GetParamValues(out strUniqueID, out strContainerKey, out pDataBindingInfo, arrParameters);
                LookUpSourceAndRefreshTarget(pDataBindingInfo.MajorContainerList, TitleID, strUniqueID, strContainerKey, pDataBindingInfo.DataBindingTypeID, null, "Control Deficiency");
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        public virtual void RefreshFindingFlowBasedOnOtherMatter(params object[] arrParameters)
        {
            try
            {
                string strUniqueID = string.Empty;
                string strContainerKey = string.Empty;
                IDataBindingInfo pDataBindingInfo = null;
                GetParamValues(out strUniqueID, out strContainerKey, out pDataBindingInfo, arrParameters);
                LookUpSourceAndRefreshTarget(pDataBindingInfo.MajorContainerList, TitleID, strUniqueID, strContainerKey, pDataBindingInfo.DataBindingTypeID, null, "Other Matter");
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        public virtual void RefreshFindingFlowBasedOnSignificantMatter(params object[] arrParameters)
        {
            try
            {
                string strUniqueID = string.Empty;
                string strContainerKey = string.Empty;
                IDataBindingInfo pDataBindingInfo = null;
                GetParamValues(out strUniqueID, out strContainerKey, out pDataBindingInfo, arrParameters);
                LookUpSourceAndRefreshTarget(pDataBindingInfo.MajorContainerList, TitleID, strUniqueID, strContainerKey, pDataBindingInfo.DataBindingTypeID, null, "Significant Matter");
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        /// <summary>
        /// Runs the same lookup four times against the same source with answer "No", once for each
        /// of four section keys.
        /// </summary>
        public virtual void RefreshFlowIAFRelevancySelection(params object[] arrParameters)
        {
            try
            {
                string strUniqueID = string.Empty;
                string strContainerKey = string.Empty;
                IDataBindingInfo pDataBindingInfo = null;
                GetParamValues(out strUniqueID, out strContainerKey, out pDataBindingInfo, arrParameters);
                // All four calls share one try block, so an exception in an earlier call skips the
                // later sections; each section is refreshed only if every call before it
                // succeeded.
                LookUpSourceAndRefreshTarget(pDataBindingInfo.MajorContainerList, TitleID, strUniqueID, strContainerKey, pDataBindingInfo.DataBindingTypeID, "IAFRelevancySelection", "No");

                LookUpSourceAndRefreshTarget(pDataBindingInfo.MajorContainerList, TitleID, strUniqueID, strContainerKey, pDataBindingInfo.DataBindingTypeID, "IAEfficiencySelection", "No");
                LookUpSourceAndRefreshTarget(pDataBindingInfo.MajorContainerList, TitleID, strUniqueID, strContainerKey, pDataBindingInfo.DataBindingTypeID, "RelianceofIAselection", "No");
                LookUpSourceAndRefreshTarget(pDataBindingInfo.MajorContainerList, TitleID, strUniqueID, strContainerKey, pDataBindingInfo.DataBindingTypeID, "IAObjectivityRelianceSelection", "No");
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        /// <summary>
        /// RefreshTarget, RefreshFlowOperationsandLogical and RefreshPriorYearSignificantChange all
        /// reduce to the same RefreshTargets call with arguments (false, null, false), so they
        /// behave identically.
        /// </summary>
        public virtual void RefreshTarget(params object[] arrParameters)
        {
            try
            {
                RefreshTargets(false, null, false, arrParameters);
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        /// <summary>
        /// Unlike RefreshTarget, passes true and the form name "ITAppForm" to RefreshTargets; the
        /// third flag stays false.
        /// </summary>
        public virtual void RefreshBasicITControls(params object[] arrParameters)
        {
            try
            {
                RefreshTargets(true, "ITAppForm", false, arrParameters);
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        public virtual void RefreshFlowOperationsandLogical(params object[] arrParameters)
        {
            try
            {
                RefreshTargets(false, null, false, arrParameters);
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        public virtual void RefreshPriorYearSignificantChange(params object[] arrParameters)
        {
            try
            {
                RefreshTargets(false, null, false, arrParameters);
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        /// <summary>
        /// Other-auditor and affiliate refreshes share one helper; each passes its own flow name
        /// and document collection name, here "otherauditorsinformationFlow" with
        /// "SubsidiariesDocument".
        /// </summary>
        public virtual void RefreshOtherAuditorsSpecific(params object[] arrParameters)
        {
            try
            {
                RefreshOtherAuditorsAffiliateSpecific("otherauditorsinformationFlow", "SubsidiariesDocument", arrParameters);
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        /// <summary>
        /// Affiliate variant: "otherofficeinformationFlow" paired with "DivisionsDocument".
        /// </summary>
        public virtual void RefreshAffiliateSpecific(params object[] arrParameters)
        {
            try
            {
                RefreshOtherAuditorsAffiliateSpecific("otherofficeinformationFlow", "DivisionsDocument", arrParameters);
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        /// <summary>
        /// Keeps each specialist info row only if a row with the same key exists in the title's
        /// DocumentSpecialistUse collection, and copies text1, text2 and text3 of that match into
        /// the firm name, disclosures affected and knowledge needed fields of three sibling
        /// collections; rows without a match are removed and those fields cleared.
        /// </summary>
        public virtual void RefreshSpecialistSpecific(params object[] arrParameters)
        {
            try
            {
                IObject pDocumentSpecialistUseObject = null;
                IObject pSpecialistInfoObject = null;
                IObject pFirmNameObject = null;
                IObject pDisclosuresAffectedObject = null;
                IObject pKnowledgeObject = null;

                string strUniqueID = string.Empty;
                string strContainerKey = string.Empty;
                IDataBindingInfo pDataBindingInfo = null;
                GetParamValues(out strUniqueID, out strContainerKey, out pDataBindingInfo, arrParameters);
                // The target rows come from the binding info and parameters, while
                // DocumentSpecialistUse is always read from the title's primary major container
                // list.
                IObjectCollection pSpecialistInfoCollection = BinderDataStore.GetObjectCollection(pDataBindingInfo.MajorContainerList, TitleID, strUniqueID, strContainerKey, pDataBindingInfo.DataBindingTypeID);
                IObjectCollection pDocumentSpecialistUseCollection = BinderDataStore.GetCollection(TitleID, "PRIMARYMAJORCONTAINERLIST", "DocumentSpecialistUse");
                // The three sibling collections are looked up through the target collection's
                // container, so they sit beside the specialist rows rather than in the primary
                // list.
                IObjectCollection pSpecialistFirmNameCollection = BinderDataStore.GetCollection(pSpecialistInfoCollection.Container, "SpecialistFirmName");
                IObjectCollection pSpecialistDisclosuresAffectedCollection = BinderDataStore.GetCollection(pSpecialistInfoCollection.Container, "SpecialistDisclosuresAffected");
                IObjectCollection pSpecialistKnowledgeCollection = BinderDataStore.GetCollection(pSpecialistInfoCollection.Container, "SpecialistKnowledge");


                if (pSpecialistInfoCollection != null && pSpecialistInfoCollection.ObjectList != null && pSpecialistInfoCollection.ObjectList.Count > 0)
                {
                    // Walking from the last index down means removing the current row never shifts
                    // a row that is still to be visited.
                    for (int iCounter = pSpecialistInfoCollection.ObjectList.Count - 1; iCounter >= 0; iCounter--)
                    {
                        pSpecialistInfoObject = pSpecialistInfoCollection.ObjectList[iCounter];

                        // Only the first row of each sibling collection is ever written, so every
                        // iteration updates the same three objects and the row handled last (index
                        // 0) decides their final values. Example: row A at index 0 has a match and
                        // row B at index 1 does not; B is handled first, clears the fields and is
                        // removed, then A writes its text1 to text3, so the fields end holding A's
                        // values.
                        pFirmNameObject = pSpecialistFirmNameCollection.ObjectList[0];
                        pDisclosuresAffectedObject = pSpecialistDisclosuresAffectedCollection.ObjectList[0];
                        pKnowledgeObject = pSpecialistKnowledgeCollection.ObjectList[0];

                        // If the title has no DocumentSpecialistUse collection this search never
                        // runs, the variable stays null, and every row is removed with the fields
                        // cleared.
                        if (pDocumentSpecialistUseCollection != null)
                        {
                            pDocumentSpecialistUseObject = pDocumentSpecialistUseCollection.ObjectList.SearchBasedOnKey(pSpecialistInfoObject.Key);
                        }
                        if (pDocumentSpecialistUseObject == null)
                        {
                            if (pFirmNameObject != null)
                            {
                                SetObjectPropertyValue(pFirmNameObject, "firmnameofspecialist", string.Empty);
                            }
                            if (pDisclosuresAffectedObject != null)
                            {
                                SetObjectPropertyValue(pDisclosuresAffectedObject, "disclosuresaffected", string.Empty);
                            }
                            if (pKnowledgeObject != null)
                            {
                                SetObjectPropertyValue(pKnowledgeObject, "KnowledgeNeeded", string.Empty);
                            }
                            // Removing the row from ObjectList drops it from the target flow; its
                            // sibling fields were emptied just before.
                            pSpecialistInfoCollection.ObjectList.Remove(pSpecialistInfoObject);
                        }
                        else
                        {
                            if (pFirmNameObject != null)
                            {
                                // Maps the source's generic text slots onto named fields: text1 to
                                // firmnameofspecialist, text2 to disclosuresaffected, text3 to
                                // KnowledgeNeeded.
                                SetObjectPropertyValue(pFirmNameObject, "firmnameofspecialist", GetObjectPropertyValue(pDocumentSpecialistUseObject, "text1"));
                            }
                            if (pDisclosuresAffectedObject != null)
                            {
                                SetObjectPropertyValue(pDisclosuresAffectedObject, "disclosuresaffected", GetObjectPropertyValue(pDocumentSpecialistUseObject, "text2"));
                            }
                            if (pKnowledgeObject != null)
                            {
                                SetObjectPropertyValue(pKnowledgeObject, "KnowledgeNeeded", GetObjectPropertyValue(pDocumentSpecialistUseObject, "text3"));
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
        /// Same keep-or-remove pattern as RefreshSpecialistSpecific: each service organization row
        /// survives only when the title's RelianceOnOthers collection holds a row with the same
        /// key, whose ServiceOrganization and ReportType values are then copied into the first row
        /// of two sibling collections.
        /// </summary>
        public virtual void RefreshServiceOrgSpecific(params object[] arrParameters)
        {
            try
            {
                IObject pServiceOrgInfoObject = null;
                IObject pServiceOrgNameObject = null;
                IObject pServiceOrgReportTypeObject = null;
                IObject pReportOnOthersObject = null;

                string strUniqueID = string.Empty;
                string strContainerKey = string.Empty;
                IDataBindingInfo pDataBindingInfo = null;
                GetParamValues(out strUniqueID, out strContainerKey, out pDataBindingInfo, arrParameters);
                IObjectCollection pServiceOrgInfoCollection = BinderDataStore.GetObjectCollection(pDataBindingInfo.MajorContainerList, TitleID, strUniqueID, strContainerKey, pDataBindingInfo.DataBindingTypeID);
                IObjectCollection pServiceOrgNameCollection = BinderDataStore.GetCollection(pServiceOrgInfoCollection.Container, "ServiceOrgName");
                IObjectCollection pServiceOrgReportTypeCollection = BinderDataStore.GetCollection(pServiceOrgInfoCollection.Container, "ServiceOrgReportType");
                // The reliance rows are read from the title's primary major container list,
                // whereas the name and report type collections come from the target collection's
                // own container.
                IObjectCollection pReportOnOthersCollection = BinderDataStore.GetCollection(TitleID, "PRIMARYMAJORCONTAINERLIST", "RelianceOnOthers");


                if (pServiceOrgInfoCollection != null && pServiceOrgInfoCollection.ObjectList != null && pServiceOrgInfoCollection.ObjectList.Count > 0)
                {
                    // Iterates backwards so that the Remove call below does not disturb rows that
                    // have not been visited yet; as with specialists, the row at index 0 is
                    // handled last and its values are the ones left in the sibling fields.
                    for (int iCounter = pServiceOrgInfoCollection.ObjectList.Count - 1; iCounter >= 0; iCounter--)
                    {
                        pServiceOrgInfoObject = pServiceOrgInfoCollection.ObjectList[iCounter];

                        pServiceOrgNameObject = pServiceOrgNameCollection.ObjectList[0];
                        pServiceOrgReportTypeObject = pServiceOrgReportTypeCollection.ObjectList[0];

                        if (pReportOnOthersCollection != null)
                        {
                            pReportOnOthersObject = pReportOnOthersCollection.ObjectList.SearchBasedOnKey(pServiceOrgInfoObject.Key);
                        }
                        // With no matching reliance row (or no RelianceOnOthers collection at all)
                        // the name and report type are blanked and the service organization row is
                        // removed.
                        if (pReportOnOthersObject == null)
                        {
                            if (pServiceOrgNameObject != null)
                            {
                                SetObjectPropertyValue(pServiceOrgNameObject, "ServiceOrganization", string.Empty);
                            }
                            if (pServiceOrgReportTypeObject != null)
                            {
                                SetObjectPropertyValue(pServiceOrgReportTypeObject, "ReportType", string.Empty);
                            }
                            pServiceOrgInfoCollection.ObjectList.Remove(pServiceOrgInfoObject);
                        }
                        else
                        {
                            if (pServiceOrgNameObject != null)
                            {
                                // Property names match on both sides here, so ServiceOrganization
                                // and ReportType are copied straight across.
                                SetObjectPropertyValue(pServiceOrgNameObject, "ServiceOrganization", GetObjectPropertyValue(pReportOnOthersObject, "ServiceOrganization"));
                            }
                            if (pServiceOrgReportTypeObject != null)
                            {
                                SetObjectPropertyValue(pServiceOrgReportTypeObject, "ReportType", GetObjectPropertyValue(pReportOnOthersObject, "ReportType"));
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
        #endregion

        #region Risk
        /// <summary>
        /// Risk-related refreshes funnel into RefreshRiskRelatedInfo; this one passes true,
        /// RefreshRiskRelatedData below passes false.
        /// </summary>
        public virtual void RefreshRiskRelatedSpecificrisks(params object[] arrParameters)
        {
            try
            {

                RefreshRiskRelatedInfo(true, arrParameters);
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        public virtual void RefreshRiskRelatedData(params object[] arrParameters)
        {
            try
            {
               
                RefreshRiskRelatedInfo(false, arrParameters);
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        /// <summary>
        /// Financial and assertion finding flows share RefreshFindingsFlowRisk and differ only in
        /// the RiskType they pass.
        /// </summary>
        public virtual void RefreshFindingsFlowFinancialRisk(params object[] arrParameters)
        {
            try
            {

                RefreshFindingsFlowRisk(RiskType.Financial, arrParameters);
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        public virtual void RefreshFindingsFlowAssertionRisk(params object[] arrParameters)
        {
            try
            {

                RefreshFindingsFlowRisk(RiskType.Assertion, arrParameters);
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        /// <summary>
        /// Prunes the findings collection so it keeps only rows whose risk detail exists, has an
        /// identifying workpaper, and was identified on the same workpaper that owns this
        /// collection; for kept assertion-level risks it also rewrites the audit area cell from the
        /// risk's relevant assertions.
        /// </summary>
        public virtual void RefreshFindingsFlow(params object[] arrParameters)
        {
            try
            {
                RiskDetail pRiskDetail = null;
                IObject pObject = null;
                IObjectCollection pObjectCollection = null;
                IObjectProperty pAuditAreaProperty = null;

                string strUniqueID = string.Empty;
                string strContainerKey = string.Empty;
                IDataBindingInfo pDataBindingInfo = null;
                GetParamValues(out strUniqueID, out strContainerKey, out pDataBindingInfo, arrParameters);
                pObjectCollection = BinderDataStore.GetObjectCollection(pDataBindingInfo.MajorContainerList, TitleID, strUniqueID, strContainerKey, pDataBindingInfo.DataBindingTypeID);
                if (pObjectCollection != null && pObjectCollection.ObjectList != null && pObjectCollection.ObjectList.Count > 0)
                {
                    // Counts from Count down to 1 and reads index iCounter - 1, so removals during
                    // the loop only affect rows already visited. Example: with 3 rows the indexes
                    // read are 2, 1, 0.
                    for (int iCounter = pObjectCollection.ObjectList.Count; iCounter > 0; iCounter--)
                    {
                        pObject = pObjectCollection.ObjectList[iCounter - 1];

                        // The row key doubles as the risk key; a row whose risk detail can no
                        // longer be found is removed at once.
                        pRiskDetail = (RiskDetail)GetRiskDetail(pObject.Key);
                        if (pRiskDetail == null)
                        {
                            pObjectCollection.ObjectList.Remove(pObject);
                            continue;
                        }

                        // A risk with a workpaper ID passes this check; one without an ID must
                        // have info for its identifying workpaper with a non-empty binding key, or
                        // the row is removed.
                        if (string.IsNullOrEmpty(pRiskDetail.WorkpaperIdentifedID))
                        {
                            if (pRiskDetail.WorkpaperInfoForRiskIdentified == null || string.IsNullOrEmpty(pRiskDetail.WorkpaperInfoForRiskIdentified.DataBindingInfo.DataBindingKey))
                            {
                                pObjectCollection.ObjectList.Remove(pObject);
                                continue;
                            }
                        }

                        WorkpaperDataStore pWorkpaperDataStore = null;
                        // The workpaper owning this findings collection, compared below with the
                        // workpaper on which the risk was identified.
                        WorkpaperDataStore pCollectionWorkpaperDataStore = BinderDataStore.WorkpaperDataStores.GetWorkPaperByObjectCollection(pObjectCollection);
                        // The binding key takes precedence over the workpaper ID. When it is set,
                        // the workpaper is resolved from the risk's identifying workpaper info.
                        if (pRiskDetail.WorkpaperInfoForRiskIdentified != null && !string.IsNullOrEmpty(pRiskDetail.WorkpaperInfoForRiskIdentified.DataBindingInfo.DataBindingKey))
                        {
                            pWorkpaperDataStore = BinderDataStore.WorkpaperDataStores.GetWorkpaperByContainerKey(pObjectCollection.Container.TitleID, pRiskDetail.WorkpaperInfoForRiskIdentified.DataBindingInfo.MajorContainerList, pRiskDetail.WorkpaperInfoForRiskIdentified.DataBindingInfo.DataBindingKey);
                        }
                        else if (!string.IsNullOrEmpty(pRiskDetail.WorkpaperIdentifedID))
                        {
                            // Without a binding key the workpaper is fetched from
                            // WorkpaperDataStores by the stored workpaper ID.
                            pWorkpaperDataStore = BinderDataStore.WorkpaperDataStores[pRiskDetail.WorkpaperIdentifedID];
                        }
                        // Rows whose risk was identified on a different workpaper than the one
                        // holding this collection are removed.
                        if (pWorkpaperDataStore != pCollectionWorkpaperDataStore)
                        {
                            pObjectCollection.ObjectList.Remove(pObject);
                        }
                        else if (pRiskDetail.RiskLevelType == RiskType.Assertion)
                        {
                            // Only assertion-level risks carry an audit area cell; other kept rows
                            // are left untouched.
                            pAuditAreaProperty = pObject.SearchCellsBasedOnKey("SpecificRiskAuditarea");
                            if (pAuditAreaProperty != null)
                            {
                                string strAreaName = string.Empty;
                                // Builds the area list by appending each area name plus the
                                // separator, then trimming the trailing separator. Example: areas
                                // "Cash" and "Revenue" give "Cash", separator, "Revenue",
                                // separator, which trims to the two names joined by one separator.
                                // An empty assertion list gives an empty string.
                                foreach (AuditAreaReleventAssertion pAreaReleventAssertion in pRiskDetail.AuditAreaReleventAssertionList)
                                {
                                    strAreaName += pAreaReleventAssertion.AuditArea.Name + Constants.FloatieSeparator;
                                }
                                strAreaName = strAreaName.TrimEnd(Constants.FloatieSeparator);
                                // Writes the cell only when the text differs, so an unchanged list
                                // leaves the property alone.
                                if (!strAreaName.IsStringEqual(pAuditAreaProperty.Value))
                                {
                                    pAuditAreaProperty.Value = strAreaName;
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
        /// Control deficiency and risk-related flows share RefreshInternalControlDefAndRiskFlow;
        /// false selects the control deficiency path and RefreshRiskRelatedFlow passes true.
        /// </summary>
        public virtual void RefreshInternalControlDef(params object[] arrParameters)
        {
            try
            {

                RefreshInternalControlDefAndRiskFlow(false, arrParameters);
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        public virtual void RefreshRiskRelatedFlow(params object[] arrParameters)
        {
            try
            {

                RefreshInternalControlDefAndRiskFlow(true, arrParameters);
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        /// <summary>
        /// Calls the data store's LookUpSourceAndCleanUpTarget directly with the section key
        /// "Matter" and false, instead of the extension's LookUpSourceAndRefreshTarget used by the
        /// handlers above.
        /// </summary>
        public virtual void RefreshSignificantFindings(params object[] arrParameters)
        {
            try
            {
                string strUniqueID = string.Empty;
                string strContainerKey = string.Empty;
                IDataBindingInfo pDataBindingInfo = null;
                GetParamValues(out strUniqueID, out strContainerKey, out pDataBindingInfo, arrParameters);
                BinderDataStore.LookUpSourceAndCleanUpTarget(pDataBindingInfo.MajorContainerList, TitleID, strUniqueID, strContainerKey, pDataBindingInfo.DataBindingTypeID, "Matter", false);
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        /// <summary>
        /// For each row the data store's RefreshTargets reports, through a false result and the
        /// FlowInfo it returns, that the row should not stay; the handler then finds the row named
        /// by that FlowInfo in the same collection, passes both rows to UpdatePropertyData, and
        /// removes the current row.
        /// </summary>
        public virtual void RefreshOtherMatterConclusion(params object[] arrParameters)
        {
            try
            {
                IObject pObject = null;
                IObjectCollection pObjectCollection = null;
                FlowInfo pFlowInfo = null;

                string strUniqueID = string.Empty;
                string strContainerKey = string.Empty;
                IDataBindingInfo pDataBindingInfo = null;
                GetParamValues(out strUniqueID, out strContainerKey, out pDataBindingInfo, arrParameters);
                pObjectCollection = BinderDataStore.GetObjectCollection(pDataBindingInfo.MajorContainerList, TitleID, strUniqueID, strContainerKey, pDataBindingInfo.DataBindingTypeID);
                if (pObjectCollection != null && pObjectCollection.ObjectList != null && pObjectCollection.ObjectList.Count > 0)
                {
                    // Backward walk from Count to 1 with index iCounter - 1, so removing the
                    // current row keeps earlier indexes valid.
                    for (int iCounter = pObjectCollection.ObjectList.Count; iCounter > 0; iCounter--)
                    {
                        pObject = pObjectCollection.ObjectList[iCounter - 1];

                        if (!BinderDataStore.RefreshTargets(TitleID, pObject, pObject.Key, out pFlowInfo))
                        {
                            // The lookup key is rebuilt from the FlowInfo's container key and row
                            // ID with GenerateUniqueID, the same form the row keys in this
                            // collection are searched by.
                            string strKey = BinderDataStore.GenerateUniqueID(pFlowInfo.ContainerKey, pFlowInfo.RowID);
                            IObject pResultObject = pObjectCollection.ObjectList.SearchBasedOnKey(strKey);
                            // If no row matches the generated key, no property data is passed
                            // across, but the current row is still removed.
                            if (pObject != null && pResultObject != null)
                            {
                                BinderDataStore.UpdatePropertyData(pObject, pResultObject);
                            }
                            pObjectCollection.ObjectList.Remove(pObject);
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
        /// Filters the scoping flow down to audit areas named in the overall tailoring answer: a
        /// row stays only when its trimmed, upper-cased name occurs as a substring of the trimmed,
        /// upper-cased answer of the OVERALL_TQ_TAILORING_AuditAreas question.
        /// </summary>
        public virtual void RefreshScopingFlow(params object[] arrParameters)
        {
            try
            {
                bool blnResult = false;
                IObject pObject = null;
                IObjectCollection pObjectCollection = null;
                IObjectCollection pOverallTQ_TAILORING_AuditAreasCollection = null;
                IObjectProperty pOTQ_Property = null;
                IObjectProperty pProperty = null;

                string strUniqueID = string.Empty;
                string strContainerKey = string.Empty;
                IDataBindingInfo pDataBindingInfo = null;
                GetParamValues(out strUniqueID, out strContainerKey, out pDataBindingInfo, arrParameters);
                pOverallTQ_TAILORING_AuditAreasCollection = BinderDataStore.GetCollection(TitleID, "PRIMARYMAJORCONTAINERLIST", "OverAllTailoringQuestions");
                // Both early returns happen before the target collection is fetched, so a missing
                // question collection or question row leaves the target flow unchanged.
                if (pOverallTQ_TAILORING_AuditAreasCollection == null)
                {
                    //No Collection Found
                    return;
                }
                IObject pObjectResult = pOverallTQ_TAILORING_AuditAreasCollection.ObjectList.SearchBasedOnKey("OVERALL_TQ_TAILORING_AuditAreas");
                if (pObjectResult == null)
                {
                    //No Object Found
                    return;
                }
                // The answer property is read once and reused for every row in the loop.
                pOTQ_Property = GetObjectProperty(pObjectResult, "answer");
                pObjectCollection = BinderDataStore.GetObjectCollection(pDataBindingInfo.MajorContainerList, TitleID, strUniqueID, strContainerKey, pDataBindingInfo.DataBindingTypeID);
                if (pObjectCollection != null && pObjectCollection.ObjectList != null && pObjectCollection.ObjectList.Count > 0)
                {
                    for (int iCounter = pObjectCollection.ObjectList.Count; iCounter > 0; iCounter--)
                    {
                        // Reset on every row so a match on one row cannot keep a later row.
                        blnResult = false;
                        pObject = pObjectCollection.ObjectList[iCounter - 1];
                        pProperty = GetObjectProperty(pObject, "name");
                        // The test is a substring check, not an exact match. Example: answer
                        // "Cash, Revenue" and row name " revenue " compare "CASH, REVENUE" with
                        // "REVENUE" and the row is kept; a row named "Inventory" is removed. An
                        // empty answer or an empty name removes the row.
                        if (!string.IsNullOrEmpty(pOTQ_Property.Value) && !string.IsNullOrEmpty(pProperty.Value) && pOTQ_Property.Value.Trim().ToUpper().Contains(pProperty.Value.Trim().ToUpper()))
                        {
                            blnResult = true;
                        }

                        if (!blnResult)
                        {
                            pObjectCollection.ObjectList.Remove(pObject);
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
        /// Checks the three product or service names in the first row of the target collection
        /// against the description of every row in the summaryofrevenueproduct collection beside
        /// it, and sets visible1, visible2 or visible3 to "False" for each name with no match.
        /// </summary>
        public virtual void RefreshProductServiceFlow(params object[] arrParameters)
        {
            try
            {
                bool blnResult = false;
                IObject pObject = null;
                IObject pObjectProductService = null;
                IObjectCollection pObjectCollection = null;
                IObjectCollection pProductServiceCollection = null;

                string strUniqueID = string.Empty;
                string strContainerKey = string.Empty;
                IDataBindingInfo pDataBindingInfo = null;
                GetParamValues(out strUniqueID, out strContainerKey, out pDataBindingInfo, arrParameters);
                pObjectCollection = BinderDataStore.GetObjectCollection(pDataBindingInfo.MajorContainerList, TitleID, strUniqueID, strContainerKey, pDataBindingInfo.DataBindingTypeID);
                // The revenue collection is looked up through the target collection's container,
                // so both belong to the same container.
                pProductServiceCollection = BinderDataStore.GetCollection(pObjectCollection.Container, "summaryofrevenueproduct");
                if (pObjectCollection == null)
                {
                    return;
                }
                // Only the first row of the target collection carries the three names; an empty
                // target ends the method with nothing changed.
                if (pObjectCollection.ObjectList != null && pObjectCollection.ObjectList.Count > 0)
                {
                    pObjectProductService = pObjectCollection.ObjectList[0];
                }
                if (pObjectProductService == null)
                {
                    return;
                }
                IObjectProperty pPropertyResult1 = GetObjectProperty(pObjectProductService, "text1");
                IObjectProperty pPropertyResult2 = GetObjectProperty(pObjectProductService, "text2");
                IObjectProperty pPropertyResult3 = GetObjectProperty(pObjectProductService, "text3");
                
                // When the revenue collection or its list is missing, no flags are changed; when
                // it exists but is empty, all three are hidden in the else branch.
                if (pProductServiceCollection != null && pProductServiceCollection.ObjectList != null)
                {
                    if (pProductServiceCollection.ObjectList.Count > 0)
                    {
                        // Each of the three searches scans all revenue rows and stops at the first
                        // description equal, by IsStringEqual, to the slot's text. Example: text1
                        // "Consulting" matches a description and is left visible, while text2
                        // "Retail" matches none and gets visible2 set to "False".
                        for (int iCounter = pProductServiceCollection.ObjectList.Count; iCounter > 0; iCounter--)
                        {
                            pObject = pProductServiceCollection.ObjectList[iCounter - 1];
                            IObjectProperty pProperty = GetObjectProperty(pObject, "description");
                            if (pProperty != null && pProperty.Value.IsStringEqual(pPropertyResult1.Value))
                            {
                                blnResult = true;
                                break;
                            }
                        }
                        if (!blnResult)
                        {
                            // Flags are only ever set to "False" here, never back to a visible
                            // value, so a slot hidden by an earlier refresh stays hidden even
                            // after its name appears in the revenue list.
                            SetObjectPropertyValue(pObjectProductService, "visible1", "False");
                        }
                        // Reset so the second slot's search is not carried by the first slot's
                        // match; the same reset precedes the third search.
                        blnResult = false;
                        for (int iCounter = pProductServiceCollection.ObjectList.Count; iCounter > 0; iCounter--)
                        {
                            pObject = pProductServiceCollection.ObjectList[iCounter - 1];
                            IObjectProperty pProperty = GetObjectProperty(pObject, "description");
                            if (pProperty != null && pProperty.Value.IsStringEqual(pPropertyResult2.Value))
                            {
                                blnResult = true;
                                break;
                            }
                        }
                        if (!blnResult)
                        {
                            SetObjectPropertyValue(pObjectProductService, "visible2", "False");
                        }
                        blnResult = false;
                        for (int iCounter = pProductServiceCollection.ObjectList.Count; iCounter > 0; iCounter--)
                        {
                            pObject = pProductServiceCollection.ObjectList[iCounter - 1];
                            IObjectProperty pProperty = GetObjectProperty(pObject, "description");
                            if (pProperty != null && pProperty.Value.IsStringEqual(pPropertyResult3.Value))
                            {
                                blnResult = true;
                                break;
                            }
                        }
                        if (!blnResult)
                        {
                            SetObjectPropertyValue(pObjectProductService, "visible3", "False");
                        }
                    }
                    else
                    {
                        SetObjectPropertyValue(pObjectProductService, "visible1", "False");
                        SetObjectPropertyValue(pObjectProductService, "visible2", "False");
                        SetObjectPropertyValue(pObjectProductService, "visible3", "False");
                    }
                }

            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        /// <summary>
        /// Both audit area handlers use RefreshAuditAreaRelevantInfo; scoping passes false and
        /// RefreshAuditSources passes true.
        /// </summary>
        public virtual void RefreshAuditAreaRelevantFlowBasedOnScoping(params object[] arrParameters)
        {
            try
            {
                RefreshAuditAreaRelevantInfo(false, arrParameters);
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        public virtual void RefreshAuditSources(params object[] arrParameters)
        {
            try
            {
                RefreshAuditAreaRelevantInfo(true, arrParameters);
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }
        #endregion
    }
}
