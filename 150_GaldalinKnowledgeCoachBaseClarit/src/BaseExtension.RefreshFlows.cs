/*
 * Keeps flowed rows in the title's documents in step with their sources. Each public handler takes
 * a params object[] that GetParamValues unpacks into a container name, a refresher key and an
 * IDataBindingInfo. The handler then either passes these to a shared helper
 * (LookUpSourceAndRefreshTarget, RefreshTargets, RefreshRiskRelatedInfo, DeleteFlownDataRow and
 * others), or fetches the target collection from BinderDataStore and prunes or rewrites its rows
 * directly. Loops that remove rows walk from the highest index down, so a removal never shifts a
 * row that has not been visited yet. Most handlers catch every exception and only write it to
 * GaldalinTrace, so a failed refresh leaves the data partly updated and the caller sees no error.
 */
using Galdalin.CommonLibrary.Tracing;
using Galdalin.KnowledgeCoach.Interface;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace Galdalin.KnowledgeCoach.Base.Clarity.Extension
{
    /// <summary>
    /// Title extension that keeps the flowed data of the title documents in sync.
    /// </summary>
    public partial class BaseExtension : IKnowledgeCoachTitleExtension4, IKnowledgeCoachTitleExtension3, IKnowledgeCoachTitleExtension2, IKnowledgeCoachTitleExtension1, IKnowledgeCoachTitleExtension, IKnowledgeCoachTitleRiskExtension, IDisposable
    {
        #region - IKnowledgeCoachTitleExtension1 MEMBERS -

        /// <summary>
        /// This method refreshes the sources in control deficiency flow from documents 
        ///  "Instructions, Planning memo, PPRP, Intcontrols, Risk Flow"
        /// This method is configured on all subsequent Control Deficiency flow containers
        /// It is invoked when any change happens
        /// </summary>
        /// <param name="arrParameters">string container, metadata</param>
        public virtual void RefreshFindingFlowBasedOnCtrlDef(params object[] arrParameters)
        {
            // If GetParamValues leaves bindInfo null, the dereference below throws and the catch
            // only traces it, so no refresh happens and nothing is reported to the caller.
            try
            {
                string container = string.Empty;
                string handler = string.Empty;
                IDataBindingInfo bindInfo = null;
                // Unpacks arrParameters into the container name, the handler key and the binding
                // info. Every refresher in this file depends on this same unpacking step.
                this.GetParamValues(out container, out handler, out bindInfo, arrParameters);


                // The binding's major container list, the title, the container, the handler and
                // the binding type identify the target. The final literal is the only argument
                // that differs between this method and the two finding-flow refreshers that follow
                // it.
                LookUpSourceAndRefreshTarget(bindInfo.MajorContainerList, this.TitleID, container, handler, bindInfo.DataBindingTypeID,null,"Control Deficiency");
            }
            catch (Exception ex)
            {
                // Exceptions are swallowed after tracing, so a failure here does not stop the
                // other flows that are invoked for the same change.
                GaldalinTrace.WriteException(ex);
            }
        }

        /// <summary>
        /// This method refreshes the sources in LevelCOND with acceptable type flow
        /// Instructions, Planning memo, PPRP, Intcontrols, Risk Flow, Comm1+Enter mgmt roleFlow
        /// This method is configured on all subsequent finding flow containers
        /// It is invoked when any field value ichanged in the above documents
        /// </summary>
        /// <param name="arrParameters">string container, metadata</param>
        public virtual void RefreshFindingFlowBasedOnOtherMatter(params object[] arrParameters)
        {
            try
            {
                string container = string.Empty;
                string handler = string.Empty;
                IDataBindingInfo bindInfo = null;
                this.GetParamValues(out container, out handler, out bindInfo, arrParameters);
                // Same lookup as the control-deficiency refresher; only the last argument changes,
                // here to "Other Matter".
                LookUpSourceAndRefreshTarget(bindInfo.MajorContainerList, this.TitleID, container, handler, bindInfo.DataBindingTypeID, null, "Other Matter");

            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        /// <summary>
        ///  Refreshes the Findings based on Significant Matter type flow
        /// This method is configured on all subsequent finding flow containers
        /// It is invoked when any field value ichanged in the above documents
        /// </summary>
        /// <param name="arrParameters">the string handler,the string container and the binding info are passed as parameters in array</param>
        public virtual void RefreshFindingFlowBasedOnSignificantMatter(params object[] arrParameters)
        {
            try
            {
                string container = string.Empty;
                string handler = string.Empty;
                IDataBindingInfo bindInfo = null;
                this.GetParamValues(out container, out handler, out bindInfo, arrParameters);
                // The literal passed here is "Substantive Matter". That is the same value
                // RefreshRiskInSourceUserEntry writes in place of "Other Matter".
                LookUpSourceAndRefreshTarget(bindInfo.MajorContainerList, this.TitleID, container, handler, bindInfo.DataBindingTypeID, null, "Substantive Matter");

            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        /// <summary>
        /// refreshes the flow IAF relevancy selection
        /// </summary>
        /// <param name="arrParameters">the pareameters array</param>
        public virtual void RefreshFlowIAFRelevancySelection(params object[] arrParameters)
        {
            try
            {
                string container = string.Empty;
                string handler = string.Empty;
                IDataBindingInfo bindInfo = null;
                this.GetParamValues(out container, out handler, out bindInfo, arrParameters);

                // Four lookups run against the same binding. Each names a different field and
                // passes "No". All four share one try block, so if an earlier call throws, the
                // later ones are skipped.
                LookUpSourceAndRefreshTarget(bindInfo.MajorContainerList, this.TitleID, container, handler, bindInfo.DataBindingTypeID, "IAFRelevancySelection", "No");
                LookUpSourceAndRefreshTarget(bindInfo.MajorContainerList, this.TitleID, container, handler, bindInfo.DataBindingTypeID, "IAEfficiencySelection", "No");
                LookUpSourceAndRefreshTarget(bindInfo.MajorContainerList, this.TitleID, container, handler, bindInfo.DataBindingTypeID, "RelianceofIAselection", "No");
                LookUpSourceAndRefreshTarget(bindInfo.MajorContainerList, this.TitleID, container, handler, bindInfo.DataBindingTypeID, "IAObjectivityRelianceSelection", "No");
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        /// <summary>
        /// Refresh the target with source collection
        /// </summary>
        /// <param name="arrParameters">the pareameters array</param>
        public virtual void RefreshTarget(params object[] arrParameters)
        {
            try
            {
                // Calls RefreshTargets with false, null, false, the same arguments used by
                // RefreshFlowOperationsandLogical and RefreshPriorYearSignificantChange. Only
                // RefreshBasicITControls passes different values.
                this.RefreshTargets(false, null, false, arrParameters);
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        /// <summary>
        /// method to refresh BasicITControls
        /// </summary>
        /// <param name="arrParameters"> pareameters array</param>
        public virtual void RefreshBasicITControls(params object[] arrParameters)
        {
            try
            {
                // Unlike the plain RefreshTarget call, this one passes true and the "ITAppForm"
                // name as its first two arguments.
                this.RefreshTargets(true, "ITAppForm", false, arrParameters);
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        /// <summary>
        /// method to refresh operations and logical flow in internal controls documents.
        /// </summary>
        /// <param name="arrParameters">pareameters array</param>
        public virtual void RefreshFlowOperationsandLogical(params object[] arrParameters)
        {
            try
            {
                this.RefreshTargets(false, null, false, arrParameters);
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        /// <summary>
        /// method to refresh the prior Year Significant Change forms.
        /// </summary>
        /// <param name="arrParameters">pareameters array</param>
        public virtual void RefreshPriorYearSignificantChange(params object[] arrParameters)
        {
            try
            {
                this.RefreshTargets(false, null, false, arrParameters);
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        /// <summary>
        /// Invoked when other auditors Flow is changed
        /// </summary>
        /// <param name="arrParameters">parameters array</param>
        public virtual void RefreshOtherAuditorsSpecific(params object[] arrParameters)
        {
            try
            {
                // Both names passed to the shared other-auditors helper are fixed, so this handler
                // differs from any sibling only by these two strings.
                this.RefreshOtherAuditorsAffiliateSpecific("otherauditorsinformationFlow", "SubsidiariesDocument", arrParameters);
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        /// <summary>
        /// method to refresh ServiceOrgSpecific
        /// </summary>
        /// <param name="arrParameters">pareameters array</param>
        public virtual void RefreshServiceOrgSpecific(params object[] arrParameters)
        {
            try
            {
                IObject assigned = null;
                IObject obj = null;
                IObject desObj = null;
                IObject desrepObj = null;
                string container = string.Empty;
                string refresherKey = string.Empty;
                IDataBindingInfo bindInfo = null;
                // The second out value is used below as the refresher key when looking up the
                // target collection.
                this.GetParamValues(out container, out refresherKey, out bindInfo, arrParameters);

                // The target collection is the set of flowed rows that is pruned below.
                IObjectCollection objectcollection = this.BinderDataStore.GetObjectCollection(bindInfo.MajorContainerList, this.TitleID, container, refresherKey, bindInfo.DataBindingTypeID);
                IObjectCollection desObjCollection = this.BinderDataStore.GetCollection(objectcollection.Container, "ServiceOrgName");
                IObjectCollection desRepObjCollection = this.BinderDataStore.GetCollection(objectcollection.Container, "ServiceOrgReportType");
                // Source rows come from the title's primary major container list. Target rows are
                // matched to them by key.
                IObjectCollection assignedObjCollection = this.BinderDataStore.GetCollection(this.TitleID, "PRIMARYMAJORCONTAINERLIST", "RelianceOnOthers");

                if (objectcollection != null && objectcollection.ObjectList != null && objectcollection.ObjectList.Count > 0)
                {
                    // Reverse loop, because a target row can be removed inside the body.
                    for (int objIndex = objectcollection.ObjectList.Count - 1; objIndex >= 0; objIndex--)
                    {
                        obj = objectcollection.ObjectList[objIndex];
                        // Every iteration writes the same first rows of both descriptive
                        // collections, so the values that remain come from the row processed last,
                        // which is index 0. Example: with target rows A at 0 and B at 1, B is
                        // handled first and then A, so A's ServiceOrganization and ReportType, or
                        // blanks if A is unmatched, are what stay.
                        desObj = desObjCollection.ObjectList[0];
                        desrepObj = desRepObjCollection.ObjectList[0];

                        // assigned is declared outside the loop and is only set here. When the
                        // RelianceOnOthers collection is missing it stays null, so every target
                        // row is removed and both fields are blanked.
                        if (assignedObjCollection != null)
                        {
                            assigned = assignedObjCollection.ObjectList.SearchBasedOnKey(obj.Key);
                        }

                        // No RelianceOnOthers row shares this target row's key. Both descriptive
                        // fields are cleared to an empty string and the target row is removed.
                        if (assigned == null)
                        {
                            if (desObj != null)
                            {
                                this.SetObjectPropertyValue(desObj, "ServiceOrganization", string.Empty);
                            }

                            if (desrepObj != null)
                            {
                                this.SetObjectPropertyValue(desrepObj, "ReportType", string.Empty);
                            }

                            // Removing by object inside the reverse loop leaves the lower indexes
                            // that are still to be visited unchanged.
                            objectcollection.ObjectList.Remove(obj);
                        }
                        else
                        {
                            if (desObj != null)
                            {
                                // A matched row copies ServiceOrganization and ReportType from the
                                // source row into the descriptive rows. The null checks only guard
                                // the destination rows.
                                this.SetObjectPropertyValue(desObj, "ServiceOrganization", this.GetObjectPropertyValue(assigned, "ServiceOrganization"));
                            }

                            if (desrepObj != null)
                            {
                                this.SetObjectPropertyValue(desrepObj, "ReportType", this.GetObjectPropertyValue(assigned, "ReportType"));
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
        /// Specific risks are refreshed
        /// 1. Add if any risks are added in the Risk working paper
        /// 2. Delete from this working paper if any contron deficiencies are deleted .
        /// </summary>
        public virtual void RefreshRiskRelatedSpecificrisks(params object[] arrParameters)
        {
            try
            {
                // true selects the specific-risk behaviour of the shared helper.
                // RefreshRiskRelatedData calls the same helper with false.
                this.RefreshRiskRelatedInfo(true, arrParameters);
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        /// <summary>
        /// Specific risks are refreshed
        /// </summary>
        public virtual void RefreshRiskRelatedData(params object[] arrParameters)
        {
            try
            {
                this.RefreshRiskRelatedInfo(false, arrParameters);
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        /// <summary>
        /// RefreshFindingsFlowFinancialRisk
        /// </summary>
        /// <param name="arrParameters">arrParameters</param>
        public virtual void RefreshFindingsFlowFinancialRisk(params object[] arrParameters)
        {
            try
            {
                // Both findings-flow risk handlers delegate to one helper and differ only in the
                // RiskType they pass.
                this.RefreshFindingsFlowRisk(RiskType.FinancialRisk, arrParameters);
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        /// <summary>
        /// RefreshFindingsFlowAssertionRisk
        /// </summary>
        /// <param name="arrParameters">arrParameters</param>
        public virtual void RefreshFindingsFlowAssertionRisk(params object[] arrParameters)
        {
            try
            {
                this.RefreshFindingsFlowRisk(RiskType.ARMFinancialStatementAssertionRisk, arrParameters);
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        /// <summary>
        /// RefreshFindingsFlow
        /// </summary>
        /// <param name="arrParameters">arrParameters</param>
        public virtual void RefreshFindingsFlow(params object[] arrParameters)
        {
            try
            {
                // Locals used by the pruning loop below. riskdetail is looked up again for every
                // row.
                RiskDetail riskdetail = null;
                IObject obj = null;
                IObjectCollection objcollection = null;
                IObjectProperty prop = null;

                string container = string.Empty;
                string refresherKey = string.Empty;
                IDataBindingInfo bindInfo = null;
                this.GetParamValues(out container, out refresherKey, out bindInfo, arrParameters);
                // Fetches the findings rows that are pruned below. Each row's key is treated as a
                // risk key.
                objcollection = this.BinderDataStore.GetObjectCollection(bindInfo.MajorContainerList, this.TitleID, container, refresherKey, bindInfo.DataBindingTypeID);
                if (objcollection != null && objcollection.ObjectList != null && objcollection.ObjectList.Count > 0)
                {
                    // Counts from Count down to 1 and reads index minus one, so removals never
                    // skip a row.
                    for (int objIndex = objcollection.ObjectList.Count; objIndex > 0; objIndex--)
                    {
                        obj = objcollection.ObjectList[objIndex - 1];
                        // The row's key is resolved to a risk. A row with no matching risk detail
                        // is removed outright.
                        riskdetail = (RiskDetail)this.GetRiskDetail(obj.Key);
                        if (riskdetail == null)
                        {
                            objcollection.ObjectList.Remove(obj);
                        }
                        else
                        {
                            // A risk with neither a workpaper ID nor a binding key on its
                            // identifying workpaper info has no owning workpaper, so its row is
                            // dropped. continue skips the ownership check below.
                            if (string.IsNullOrEmpty(riskdetail.WorkpaperIdentifedID))
                            {
                                if (riskdetail.WorkpaperInfoForRiskIdentified == null || string.IsNullOrEmpty(riskdetail.WorkpaperInfoForRiskIdentified.DataBindingInfo.DataBindingKey))
                                {
                                    objcollection.ObjectList.Remove(obj);
                                    continue;
                                }
                            }

                            WorkpaperDataStore dataStoreOwned = null;
                            // The workpaper that holds this findings collection, compared below
                            // with the workpaper that identified the risk.
                            WorkpaperDataStore dataStore = this.BinderDataStore.WorkpaperDataStores.GetWorkPaperByObjectCollection(objcollection);

                            // The owning workpaper is resolved from the binding key first. The
                            // workpaper ID is used only when no binding key is present.
                            if (riskdetail.WorkpaperInfoForRiskIdentified != null && !string.IsNullOrEmpty(riskdetail.WorkpaperInfoForRiskIdentified.DataBindingInfo.DataBindingKey))
                            {
                                dataStoreOwned = this.BinderDataStore.WorkpaperDataStores.GetWorkpaperByContainerKey(objcollection.Container.TitleID, riskdetail.WorkpaperInfoForRiskIdentified.DataBindingInfo.MajorContainerList, riskdetail.WorkpaperInfoForRiskIdentified.DataBindingInfo.DataBindingKey);
                            }
                            else if (!string.IsNullOrEmpty(riskdetail.WorkpaperIdentifedID))
                            {
                                dataStoreOwned = this.BinderDataStore.WorkpaperDataStores[riskdetail.WorkpaperIdentifedID];
                            }

                            // Reference comparison: a row whose risk was identified in a different
                            // workpaper than the one holding this collection is removed.
                            if (dataStoreOwned != dataStore)
                            {
                                objcollection.ObjectList.Remove(obj);
                            }
                            else if (riskdetail.RiskLevelType == RiskType.ARMFinancialStatementAssertionRisk)
                            {

                                // Only assertion-level risks kept in their owning workpaper get
                                // their audit-area cell refreshed. Other kept rows are left as
                                // they are.
                                prop = obj.SearchCellsBasedOnKey("SpecificRiskAuditarea");
                                if (prop != null)
                                {
                                    string name = string.Empty;
                                    // Joins every audit-area name followed by the separator.
                                    // Example: areas Cash and Revenue give
                                    // "Cash<sep>Revenue<sep>", and TrimEnd then drops the trailing
                                    // separator.
                                    foreach (AuditAreaReleventAssertion assertion in riskdetail.AuditAreaReleventAssertionList)
                                    {
                                        name = name + assertion.AuditArea.Name + Constants.FloatieSeparator;
                                    }
                                    name = name.TrimEnd(Constants.FloatieSeparator);
                                    // Writes only when the joined text differs, so an unchanged
                                    // cell is not reassigned.
                                    if (!name.IsStringEqual(prop.Value))
                                    {
                                        prop.Value = name;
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
        /// method to refresh control deficiency flows in Extension
        /// </summary>
        /// <param name="arrParameters">arrayParamters</param>
        public virtual void RefreshInternalControlDef(params object[] arrParameters)
        {
            try
            {
                this.RefreshInternalControlDefAndRiskFlow(false, arrParameters);
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        /// <summary>
        /// method to refresh risk flow in extension
        /// </summary>
        /// <param name="arrParameters">arrParameters</param>
        public virtual void RefreshRiskRelatedFlow(params object[] arrParameters)
        {
            try
            {
                this.RefreshInternalControlDefAndRiskFlow(true, arrParameters);
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        /// <summary>
        /// Keep significant findings in sync
        /// </summary>
        public virtual void RefreshSignificantFindings(params object[] arrParameters)
        {
            try
            {
                string container = string.Empty;
                string refresherKey = string.Empty;
                IDataBindingInfo bindInfo = null;
                this.GetParamValues(out container, out refresherKey, out bindInfo, arrParameters);

                // The cleanup is delegated to the data store with the "Matter" literal and false.
                // This method itself has no row logic.
                this.BinderDataStore.LookUpSourceAndCleanUpTarget(bindInfo.MajorContainerList, this.TitleID, container, refresherKey, bindInfo.DataBindingTypeID, "Matter", false);
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        /// <summary>
        /// other matters Conslusion flow in Comm 1 and Communicate to those charged 
        /// </summary>
        public virtual void RefreshOtherMatterConclusion(params object[] arrParameters)
        {
            try
            {
                IObject sourceObj = null;
                IObjectCollection sourceCollection = null;
                FlowInfo flowInfo = null;

                string container = string.Empty;
                string refresherKey = string.Empty;
                IDataBindingInfo bindInfo = null;
                this.GetParamValues(out container, out refresherKey, out bindInfo, arrParameters);

                // These source rows are examined one by one from the end, because matched rows are
                // removed.
                sourceCollection = this.BinderDataStore.GetObjectCollection(bindInfo.MajorContainerList, this.TitleID, container, refresherKey, bindInfo.DataBindingTypeID);
                if (sourceCollection != null && sourceCollection.ObjectList != null && sourceCollection.ObjectList.Count > 0)
                {
                    //Following is a reverse loop, we cannot clean up in the regular loop
                    for (int sourceIndex = sourceCollection.ObjectList.Count; sourceIndex > 0; sourceIndex--)
                    {
                        sourceObj = sourceCollection.ObjectList[sourceIndex - 1];
                        // A true result leaves the row in place untouched. Only the false branch
                        // copies data and removes the row.
                        if (!this.BinderDataStore.RefreshTargets(this.TitleID, sourceObj, sourceObj.Key, out flowInfo))
                        {
                            //This indicates we found atleast one target that is connected to this source

                            string uniqueKey = this.BinderDataStore.GenerateUniqueID(flowInfo.ContainerKey, flowInfo.RowID);
                            // The key built from flowInfo's container key and row ID is searched
                            // in the same collection as the source row, not in a separate target
                            // collection.
                            IObject targetObj = sourceCollection.ObjectList.SearchBasedOnKey(uniqueKey);

                            //Following necessary for Prop. List refresh.
                            if (sourceObj != null && targetObj != null)
                            {
                                // Property data is copied only when the row matching the generated
                                // key exists. Either way, the source row is removed next.
                                this.BinderDataStore.UpdatePropertyData(sourceObj, targetObj);
                            }
                            sourceCollection.ObjectList.Remove(sourceObj);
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
        /// method to refresh scoping flow
        /// </summary>
        /// <param name="arrParameters">array parameters</param>
        public virtual void RefreshScopingFlow(params object[] arrParameters)
        {
            try
            {
                bool toDelete = false;
                IObject row = null;
                IObjectCollection screeningObjectCollection = null;
                IObjectCollection commplanTailoringQsObjectCollection = null;
                IObjectProperty overallTqAuditAreaProperty = null;

                string container = string.Empty;
                string refresherKey = string.Empty;
                IDataBindingInfo bindInfo = null;
                this.GetParamValues(out container, out refresherKey, out bindInfo, arrParameters);

                // Without the overall tailoring questions collection, or its audit-area row, the
                // method returns early and every screening row is left untouched.
                commplanTailoringQsObjectCollection = this.BinderDataStore.GetCollection(this.TitleID, "PRIMARYMAJORCONTAINERLIST", "OverAllTailoringQuestions");
                if (commplanTailoringQsObjectCollection == null)
                {
                    return;
                }

                IObject overallTailoringObject = commplanTailoringQsObjectCollection.ObjectList.SearchBasedOnKey("OVERALL_TQ_TAILORING_AuditAreas");
                if (overallTailoringObject == null)
                {
                    return;
                }

                // The answer text of the tailoring row is the filter applied to every screening
                // row's name.
                overallTqAuditAreaProperty = this.GetObjectProperty(overallTailoringObject, "answer");
                screeningObjectCollection = this.BinderDataStore.GetObjectCollection(bindInfo.MajorContainerList, this.TitleID, container, refresherKey, bindInfo.DataBindingTypeID);

                if (screeningObjectCollection != null && screeningObjectCollection.ObjectList != null && screeningObjectCollection.ObjectList.Count > 0)
                {
                    // Reverse loop, because rows whose names are not found in the answer are
                    // removed.
                    for (int rowIndex = screeningObjectCollection.ObjectList.Count; rowIndex > 0; rowIndex--)
                    {
                        toDelete = false;
                        row = screeningObjectCollection.ObjectList[rowIndex - 1];

                        var property1 = this.GetObjectProperty(row, "name");
                        // A case-insensitive substring test after trimming. Example: an answer of
                        // "Cash, Revenue" keeps a row named " cash ", and also a row named "Rev",
                        // since "REV" is contained in "REVENUE".
                        if (!string.IsNullOrEmpty(overallTqAuditAreaProperty.Value) && !string.IsNullOrEmpty(property1.Value) && overallTqAuditAreaProperty.Value.Trim().ToUpper().Contains(property1.Value.Trim().ToUpper()))
                        {
                            toDelete = true;
                        }

                        // The flag set above means the row is kept. A row with an empty name, or
                        // any row at all when the answer is empty, is removed.
                        if (!toDelete)
                        {
                            screeningObjectCollection.ObjectList.Remove(row);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        public virtual void RefreshProductServiceFlow(params object[] arrParameters)
        {
            try
            {
                bool toDelete = false;
                IObject row = null;
                IObjectCollection screeningObjectCollection = null;
                IObjectCollection productServiceCollection = null;
                IObject planningMemoRevenueProduct = null;

                string container = string.Empty;
                string refresherKey = string.Empty;
                IDataBindingInfo bindInfo = null;
                this.GetParamValues(out container, out refresherKey, out bindInfo, arrParameters);

                // The screening collection's first row holds the three product texts and
                // visibility flags that are updated below.
                screeningObjectCollection = this.BinderDataStore.GetObjectCollection(bindInfo.MajorContainerList, this.TitleID, container, refresherKey, bindInfo.DataBindingTypeID);
                // The product/service summary is looked up in the container of the screening
                // collection, and its descriptions are compared with the three texts.
                productServiceCollection = this.BinderDataStore.GetCollection(screeningObjectCollection.Container, "summaryofrevenueproduct");

                if (screeningObjectCollection == null)
                {
                    return;
                }

                if (screeningObjectCollection.ObjectList != null && screeningObjectCollection.ObjectList.Count > 0)
                {
                    // Only the first row is used. Any further rows in the screening collection are
                    // ignored.
                    planningMemoRevenueProduct = screeningObjectCollection.ObjectList[0];
                }

                if (planningMemoRevenueProduct == null)
                {
                    return;
                }

                // Each of the three text properties is searched for on its own among the summary
                // descriptions, using the same scan pattern three times.
                IObjectProperty property1 = this.GetObjectProperty(planningMemoRevenueProduct, "text1");
                IObjectProperty property2 = this.GetObjectProperty(planningMemoRevenueProduct, "text2");
                IObjectProperty property3 = this.GetObjectProperty(planningMemoRevenueProduct, "text3");

                if (productServiceCollection != null && productServiceCollection.ObjectList != null)
                {
                    if (productServiceCollection.ObjectList.Count > 0)
                    {
                        // Scan for a description equal to text1. The first match ends the scan, so
                        // the direction does not matter here.
                        for (int rowIndex = productServiceCollection.ObjectList.Count; rowIndex > 0; rowIndex--)
                        {
                            row = productServiceCollection.ObjectList[rowIndex - 1];
                            IObjectProperty description = this.GetObjectProperty(row, "description");

                            if (description != null && description.Value.IsStringEqual(property1.Value))
                            {
                                toDelete = true;
                                break;
                            }
                        }

                        // When no description matches, visible1 is set to "False". A match leaves
                        // it as it was, because this method only ever writes False and never True.
                        if (!toDelete)
                        {
                            this.SetObjectPropertyValue(planningMemoRevenueProduct, "visible1", bool.FalseString);
                        }

                        // The flag is reset before each search, so a match for an earlier text
                        // does not hide a missing match for a later one.
                        toDelete = false;
                        for (int rowIndex = productServiceCollection.ObjectList.Count; rowIndex > 0; rowIndex--)
                        {
                            row = productServiceCollection.ObjectList[rowIndex - 1];

                            IObjectProperty description = this.GetObjectProperty(row, "description");
                            if (description != null && description.Value.IsStringEqual(property2.Value))
                            {
                                toDelete = true;
                                break;
                            }
                        }

                        if (!toDelete)
                        {
                            this.SetObjectPropertyValue(planningMemoRevenueProduct, "visible2", bool.FalseString);
                        }

                        toDelete = false;
                        for (int rowIndex = productServiceCollection.ObjectList.Count; rowIndex > 0; rowIndex--)
                        {
                            row = productServiceCollection.ObjectList[rowIndex - 1];

                            IObjectProperty description = this.GetObjectProperty(row, "description");
                            if (description != null && description.Value.IsStringEqual(property3.Value))
                            {
                                toDelete = true;
                                break;
                            }
                        }

                        if (!toDelete)
                        {
                            this.SetObjectPropertyValue(planningMemoRevenueProduct, "visible3", bool.FalseString);
                        }
                    }
                    else
                    {
                        // An empty summary collection hides all three entries. A missing
                        // collection changes none of them.
                        this.SetObjectPropertyValue(planningMemoRevenueProduct, "visible1", bool.FalseString);
                        this.SetObjectPropertyValue(planningMemoRevenueProduct, "visible2", bool.FalseString);
                        this.SetObjectPropertyValue(planningMemoRevenueProduct, "visible3", bool.FalseString);
                    }
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        /// <summary>
        /// Filters auditareas based on scoping Flows
        /// </summary>
        public virtual void RefreshAuditAreaRelevantFlowBasedOnScoping(params object[] arrParameters)
        {
            try
            {
                // false and true select the two modes of the shared audit-area helper.
                // RefreshAuditSources passes true.
                this.RefreshAuditAreaRelevantInfo(false, arrParameters);
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        /// <summary>
        /// Filters auditareas based on scoping Flows
        /// </summary>
        public virtual void RefreshAuditSources(params object[] arrParameters)
        {
            try
            {
                this.RefreshAuditAreaRelevantInfo(true, arrParameters);
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        /// <summary>
        /// Send in sourceObj
        /// destination specific deletion rule.
        /// </summary>
        public virtual void RemoveAllObjectsFromUnneccessaryCollection(params object[] arrParameters)
        {
            IObjectCollection collection = null;
            string container = string.Empty;
            string refresherKey = string.Empty;
            IDataBindingInfo bindInfo = null;
            // Unlike the other handlers, parameter unpacking happens outside the try. An exception
            // from GetParamValues reaches the caller instead of being traced.
            this.GetParamValues(out container, out refresherKey, out bindInfo, arrParameters);

            try
            {
                collection = this.BinderDataStore.GetObjectCollection(bindInfo.MajorContainerList, this.TitleID, container, refresherKey, bindInfo.DataBindingTypeID);
                if (collection != null && collection.ObjectList != null && collection.ObjectList.Count > 0)
                {
                    //Reverse loop starting with the highest index
                    //Do not change
                    for (int index = collection.ObjectList.Count - 1; index >= 0; index--)
                    {
                        collection.ObjectList.Remove(collection.ObjectList[index]);
                    }
                }
            }
            catch (Exception e)
            {
                GaldalinTrace.WriteException(e);
            }
        }

        public virtual void RefreshRiskInSourceUserEntry(params object[] arrParameters)
        {
            try
            {
                IObjectCollection objcollection = null;
                IObjectProperty objproperty = null;
                string container = string.Empty;
                string refresherKey = string.Empty;
                IDataBindingInfo bindInfo = null;
                this.GetParamValues(out container, out refresherKey, out bindInfo, arrParameters);

                objcollection = this.BinderDataStore.GetObjectCollection(bindInfo.MajorContainerList, this.TitleID, container, refresherKey, bindInfo.DataBindingTypeID);
                if (objcollection != null && objcollection.ObjectList != null && objcollection.ObjectList.Count > 0)
                {
                    //Reverse loop starting with the highest index
                    //Do not change
                    for (int objectIndex = objcollection.ObjectList.Count - 1; objectIndex >= 0; objectIndex--)
                    {
                        // Rows without a FindingType cell are skipped and kept as they are.
                        objproperty = objcollection.ObjectList[objectIndex].SearchCellsBasedOnKey("FindingType");
                        if (objproperty != null)
                        {
                            // "Other Matter" is rewritten in place to "Substantive Matter".
                            if (objproperty.Value.IsStringEqual("Other Matter"))
                            {
                                objproperty.Value = "Substantive Matter";
                            }
                            else if (objproperty.Value.IsStringEqual("Financial Statement Level Risk") || objproperty.Value.IsStringEqual("Specific Risk"))
                            {
                                // Financial statement level and specific risk rows are dropped.
                                // Removing at the current index in this reverse loop leaves the
                                // indexes still to be visited unchanged. Example: [Other Matter,
                                // Specific Risk, Control Deficiency] keeps index 2, removes index
                                // 1, and rewrites index 0.
                                objcollection.ObjectList.RemoveAt(objectIndex);
                            }
                        }
                    }

                    // Runs once, after all rewrites and removals, on the remaining rows. It is not
                    // reached when the collection is empty or missing.
                    this.ResolveKBA202FindingConflict(objcollection);
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        /// <summary>
        /// Extended control level. We execute todo activity after an extended control level is removed from the source
        /// </summary>
        /// <param name="arrParameters">container handler</param>
        public virtual void DeleteFlownDataRule(params object[] arrParameters)
        {
            try
            {
                // The row to delete is taken from the parameters by GetObjectDataFromParams.
                IObject obj = this.GetObjectDataFromParams(arrParameters);
                // The deletion type is the last parameter's text. An empty array or a null last
                // element throws here, and the exception is only traced.
                string deletionType = arrParameters[arrParameters.Count() - 1].ToString();

                if (obj != null)
                {
                    // The row's own key is passed as the third argument. The siblings below fix
                    // the type string instead of reading it from the parameters.
                    this.DeleteFlownDataRow(obj, deletionType, obj.Key);
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        /// <summary>
        /// Extended control level. We execute todo activity after an extended control level is removed from the source
        /// </summary>
        /// <param name="arrParameters">container handler</param>
        public virtual void DeleteImplementEntLevelCtrl(params object[] arrParameters)
        {
            try
            {
                IObject obj = this.GetObjectDataFromParams(arrParameters);

                if (obj != null)
                {
                    // Same deletion path as DeleteFlownDataRule, with the deletion type fixed to
                    // this literal.
                    this.DeleteFlownDataRow(obj, "IntCtrlFlowimplementEntLevelctrl", obj.Key);
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        public virtual void DeleteOperationsandLogical(params object[] arrParameters)
        {
            try
            {
                IObject obj = this.GetObjectDataFromParams(arrParameters);

                if (obj != null)
                {
                    // Fixed deletion type for this handler. Nothing is done when no object is
                    // found in the parameters.
                    this.DeleteFlownDataRow(obj, "IntCtrlFlowOperationsandLogical", obj.Key);
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        /// <summary>
        /// Extended control level. We execute todo activity after an extended control level is removed from the source
        /// </summary>
        /// <param name="arrParameters">container handler</param>
        public virtual void DeleteOperationsandEffectiveness(params object[] arrParameters)
        {
            try
            {
                IObject obj = this.GetObjectDataFromParams(arrParameters);

                if (obj != null)
                {
                    // The literal passed here is "IntCtrlFlowProgDevandChange".
                    this.DeleteFlownDataRow(obj, "IntCtrlFlowProgDevandChange", obj.Key);
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        /// <summary>
        /// Extended control level. We execute todo activity after an extended control level is removed from the source
        /// </summary>
        /// <param name="arrParameters">container handler</param>
        public virtual void DeleteBasicITcontrolsUserEntry(params object[] arrParameters)
        {
            try
            {
                IObject obj = this.GetObjectDataFromParams(arrParameters);

                if (obj != null)
                {
                    // Fixed deletion type for the basic IT controls rows.
                    this.DeleteFlownDataRow(obj, "IntCtrlFlowBasicITcontrols", obj.Key);
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        /// <summary>
        /// Extended control level ImplementITcontrols. We execute todo activity after an extended control level is removed from the source
        /// </summary>
        /// <param name="arrParameters">container handler</param>
        public virtual void DeleteImplementITcontrols(params object[] arrParameters)
        {
            try
            {
                IObject obj = this.GetObjectDataFromParams(arrParameters);

                if (obj != null)
                {
                    // Fixed deletion type for the implemented IT controls rows.
                    this.DeleteFlownDataRow(obj, "IntCtrlFlowimplementITcontrols", obj.Key);
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }
        #endregion
    }
}
