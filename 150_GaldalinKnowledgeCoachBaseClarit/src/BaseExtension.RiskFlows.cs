/*
 * Copies data from assertion-level and other risk rows into other workpapers of the same title:
 * the FindingsFlow list, the RiskRelatedSpecificrisks list and the RiskRelatedControls lists of
 * transaction cycles. Each flow method finds or creates a target row keyed by the risk Id or the
 * source row key, writes the copied cells, then calls UpdateSourceDataFlowInformation (and, for
 * assertion-level risks, SetAssertionRiskSourceData) so each target cell stays linked to the
 * source cell it came from. For the cash and OTHREV audit areas, the flag cells cshrcpt and cshdrb
 * control whether rows reach the OVERALL_TC_CASHRCPTS and OVERALL_TC_AP cycles. ContainsValue and
 * ContainsAllValueinFloatie compare separator-delimited lists after trimming and upper-casing.
 * Every method traces exceptions instead of rethrowing them, so a failure partway through keeps
 * the writes already made.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Galdalin.KnowledgeCoach.Interface;
using Galdalin.CommonLibrary.Tracing;

namespace Galdalin.KnowledgeCoach.Base.Clarity.Extension
{
    public partial class BaseExtension : IKnowledgeCoachTitleExtension4, IKnowledgeCoachTitleExtension3, IKnowledgeCoachTitleExtension2, IKnowledgeCoachTitleExtension1, IKnowledgeCoachTitleExtension, IKnowledgeCoachTitleRiskExtension, IDisposable
    {
             
        #region Risk Extension Event Method
        /// <summary>
        /// Writes one risk into the FindingsFlow collection of the title sheet named by riskDetail,
        /// creating the finding row on first use. Later calls with the same riskDetail.Id update
        /// that same row. It returns without writing anything if no target container can be found.
        /// </summary>
        protected virtual void FlowRiskFinding(IObjectProperty sourceProprty, WorkpaperDataStore riskSouceWp, RiskDetail riskDetail)
        {
            try
            {


                IObjectContainer titleContainer = null;
                IObjectCollection riskFlowCollection = null;
                IObject riskFlowObject = null;
                IObjectProperty riskFlowProperty = null;
                WorkpaperDataStore titleSheet = null;
                string strSpecificRiskAuditareaValue = null;

                // A data binding key takes precedence over WorkpaperIdentifedID, and the ID is
                // only consulted when the key is empty. If neither is set, both titleSheet and
                // titleContainer stay null and nothing is written.
                if (!string.IsNullOrEmpty(riskDetail.WorkpaperInfoForRiskIdentified.DataBindingInfo.DataBindingKey))
                {
                    titleSheet = BinderDataStore.WorkpaperDataStores.GetWorkpaperByContainerKey(
                        TitleID,
                        riskDetail.WorkpaperInfoForRiskIdentified.DataBindingInfo.MajorContainerList,
                        riskDetail.WorkpaperInfoForRiskIdentified.DataBindingInfo.DataBindingKey);

                    // When no sheet is bound to the key, the bound container is looked up without
                    // creating it, so a missing container leaves titleContainer null instead of
                    // adding an empty one.
                    if (titleSheet == null)
                    {
                        titleContainer = BinderDataStore.GetContainerNoCreate(
                        riskDetail.WorkpaperInfoForRiskIdentified.DataBindingInfo
                        , TitleID);
                    }
                }
                else if (!string.IsNullOrEmpty(riskDetail.WorkpaperIdentifedID))
                {
                    titleSheet = BinderDataStore.WorkpaperDataStores[riskDetail.WorkpaperIdentifedID];
                }



                // Whichever lookup succeeded is reduced to a single container: a sheet found by
                // key or by ID contributes its VolatileContainer.
                if (titleContainer == null)
                {
                    titleContainer = titleSheet?.VolatileContainer;
                }

                if (titleContainer != null)
                {
                    riskFlowCollection = titleContainer.GetContent("FindingsFlow");

                    // The finding row is keyed by the risk Id, so flowing the same risk again
                    // reuses its row instead of adding a duplicate.
                    riskFlowObject = riskFlowCollection.ObjectList.SearchBasedOnKey(riskDetail.Id);
                    if (riskFlowObject == null)
                    {
                        riskFlowObject = riskFlowCollection.NewObject(riskDetail.Id, riskDetail.Id);
                        // The new row is marked as a user entry and added to the list before
                        // BuildRule runs, so its rules are built on a row that already belongs to
                        // the collection.
                        riskFlowObject.IsUserEntry = true;
                        riskFlowCollection.ObjectList.Add(riskFlowObject);

                        riskFlowObject.BuildRule();
                    }

                    riskFlowProperty = riskFlowObject.SearchCellsBasedOnKey("Description");
                    if (riskFlowProperty!=null)
                    {
                        riskFlowProperty.Value = riskDetail.Description;
                    }

                    riskFlowProperty = riskFlowObject.SearchCellsBasedOnKey("FindingType");
                    if (riskFlowProperty != null)
                    {                       
                        // Only FinancialStatement gets the statement-level label; every other
                        // RiskLevelType, including AssertionLevel, is labelled "Specific Risk".
                        riskFlowProperty.Value = riskDetail.RiskLevelType == RiskType.FinancialStatement ? "Financial Statement Level Risk" : "Specific Risk";
                    }

                    // Only assertion-level risks accumulate the audit areas they were raised from
                    // and get per-cell source links.
                    if (riskDetail.RiskLevelType == RiskType.AssertionLevel )
                    {

                        riskFlowProperty = riskFlowObject.SearchCellsBasedOnKey("SpecificRiskAuditarea");
                        if (riskFlowProperty != null)
                        {
                            // The audit area name comes from the source property's container,
                            // which must be an IObjectAuditProgramContainer. Any other container
                            // type throws here and is traced, and the Description and FindingType
                            // already written stay in place.
                            strSpecificRiskAuditareaValue = ((IObjectAuditProgramContainer)sourceProprty.MainObjectCollection.Container).AuditAreaName;
                            // Audit area names build up as a separator-delimited list. For
                            // example, an empty cell becomes "Cash", and a later area " cash" is
                            // not appended because ContainsValue compares trimmed, upper-cased
                            // entries.
                            if (string.IsNullOrEmpty(riskFlowProperty.Value))
                            {
                                riskFlowProperty.Value = strSpecificRiskAuditareaValue;
                            }
                            else if (!ContainsValue(strSpecificRiskAuditareaValue, riskFlowProperty.Value.Split(Constants.FloatieSeparator)))
                            {
                                // The check matches whole listed names, so an area name is
                                // appended unless it is already one of them.
                                // Example: with "Cash Receipts" listed, "Cash" is still appended.
                                riskFlowProperty.Value = riskFlowProperty.Value + Constants.FloatieSeparator + strSpecificRiskAuditareaValue;
                            }
                        }
                        // When the risk carries its own rows, the first one replaces the finding
                        // row as the object whose Description is linked back to the source
                        // riskname cell, and it is also the row passed to
                        // SetAssertionRiskSourceData.
                        if (riskDetail.RiskRows != null && riskDetail.RiskRows.Count > 0)
                        {
                            riskFlowObject = riskDetail.RiskRows[0];
                        }
                        BinderDataStore.UpdateSourceDataFlowInformation(riskFlowObject, "Description", riskSouceWp, sourceProprty.ParentPropertyList.ParentRow.SearchCellsBasedOnKey("riskname"), "riskname", FlowType.DataFlow, true);
                        SetAssertionRiskSourceData(riskFlowObject.SearchCellsBasedOnKey("Description"), sourceProprty.ParentPropertyList.ParentRow);
                    }
                    else
                    {
                        // Risks that are not assertion level keep the link on the finding row
                        // itself and get no SetAssertionRiskSourceData call.
                        BinderDataStore.UpdateSourceDataFlowInformation(riskFlowObject, "Description", riskSouceWp, sourceProprty.ParentPropertyList.ParentRow.SearchCellsBasedOnKey("riskname"), "riskname", FlowType.DataFlow, true);
                    }                                                           
                }
            }
            catch (Exception ex)
            {
                // Exceptions are traced rather than rethrown, so the caller cannot tell a failed
                // flow from a successful one.
                GaldalinTrace.WriteException(ex);
            }
        }
        /// <summary>
        /// Flows one assertion-level risk row into its area's RiskRelatedSpecificrisks list and
        /// into the RiskRelatedControls list of each target transaction cycle. It then asks the
        /// Scoping workpaper, if one exists, to refresh its diagnostic pane.
        /// </summary>
        protected virtual void FlowRiskSpecificInfo(IObjectProperty sourceProprty,  WorkpaperDataStore riskSouceWp)
        {
            try
            {                
                IObjectCollection flowCollection = null;
                IObject targetObj = null;
                IObjectProperty targetProp = null;
                WorkpaperDataStore  scopingTitleSheet= null;               

                // Only properties in the AssertionLevelRisk collection trigger the flow; for any
                // other collection the method does nothing.
                if (sourceProprty.MainObjectCollection.Key.IsStringEqual("AssertionLevelRisk".Trim().ToUpper()))
                {
                    // The lambda assigns the outer targetObj and targetProp variables. After each
                    // call, targetObj points at the row just written, which is why the loop
                    // reloads targetObj before every use.
                    Action<ObjectList> action = (targetObjList) =>
                    {
                            // Target rows are keyed by the source row key, so each source risk
                            // maps to at most one row per target list and repeated flows update
                            // it.
                            targetObj = targetObjList.SearchBasedOnKey(sourceProprty.ParentPropertyList.ParentRow.Key);
                        if (targetObj == null)
                        {
                            targetObj = targetObjList.NewRow(sourceProprty.ParentPropertyList.ParentRow.Key, sourceProprty.ParentPropertyList.ParentRow.Key);
                            targetObjList.Add(targetObj);

                            targetObj.BuildRule();
                        }

                        targetProp = targetObj.SearchCellsBasedOnKey("name");
                        if (targetProp != null)
                        {
                            targetProp.Value = sourceProprty.ParentPropertyList.ParentRow.SearchCellsBasedOnKey("riskname").Value;
                        }
                        BinderDataStore.UpdateSourceDataFlowInformation(targetObj, "name", riskSouceWp, sourceProprty.ParentPropertyList.ParentRow.SearchCellsBasedOnKey("riskname"), "riskname", FlowType.DataFlow, true);
                        SetAssertionRiskSourceData(targetProp, sourceProprty.ParentPropertyList.ParentRow);

                        targetProp = targetObj.SearchCellsBasedOnKey("typeofrisk");
                        if (targetProp != null)
                        {
                            targetProp.Value = sourceProprty.ParentPropertyList.ParentRow.SearchCellsBasedOnKey("type").Value;
                            // The source type text is copied, and the phrase "Requires test of
                            // controls" is rewritten into the wording used on the target. The link
                            // recorded next still points at the source type cell.
                            if (targetProp.Value.Contains("Requires test of controls"))
                            {
                                targetProp.Value = targetProp.Value.Replace("Requires test of controls", "Risk for which substantive testing alone is not sufficient");
                            }
                        }
                        BinderDataStore.UpdateSourceDataFlowInformation(targetObj, "typeofrisk", riskSouceWp, sourceProprty.ParentPropertyList.ParentRow.SearchCellsBasedOnKey("type"), "type", FlowType.DataFlow, true);
                        SetAssertionRiskSourceData(targetProp, sourceProprty.ParentPropertyList.ParentRow);
                        
                    };

                    // The same area's RiskRelatedSpecificrisks list always receives the risk
                    // first, before any transaction cycle.
                    flowCollection = sourceProprty.MainObjectCollection.Container.GetContent("RiskRelatedSpecificrisks");
                    action(flowCollection.ObjectList);

                    bool bTitleINfoFlow = true;
                    IObjectCollection trasCycleContainers = null;
                    // GetTargetTransCycleContainers maps the area key to the cycle container keys
                    // that also receive the risk.
                    List<string> targetTransCycleContainers = GetTargetTransCycleContainers(sourceProprty.MainObjectCollection.Container.Key);

                    foreach (string conKey in targetTransCycleContainers)
                    {
                        // The gate is reset for each cycle, so a skip for one cycle does not
                        // affect the others.
                        bTitleINfoFlow = true;
                        flowCollection = BinderDataStore.GetCollection(sourceProprty.MainObjectCollection.Container.MajorContainerList, sourceProprty.MainObjectCollection.Container.TitleID, "TRANSACTIONCYCLE", conKey, "RiskRelatedControls");
                        // Inside a cycle, the area has its own row keyed by the area container
                        // key, and risks go into that row's child list. If the cycle has no row
                        // for this area, the cycle is skipped.
                        targetObj = flowCollection.ObjectList.SearchBasedOnKey(sourceProprty.MainObjectCollection.Container.Key);

                        // For cash and OTHREV, the cash receipts cycle is skipped unless cshrcpt
                        // holds a value other than empty or "false", and the OVERALL_TC_AP cycle
                        // is gated the same way by cshdrb. If a flag cell does not exist on the
                        // row, that cycle is not gated.
                        if (sourceProprty.MainObjectCollection.Container.Key.IsStringEqual("cash") || sourceProprty.MainObjectCollection.Container.Key.IsStringEqual("OTHREV"))
                        {
                            if (conKey.IsStringEqual("OVERALL_TC_CASHRCPTS") && sourceProprty.ParentPropertyList.ParentRow.SearchCellsBasedOnKey("cshrcpt") != null)
                            {
                                if (string.IsNullOrEmpty(sourceProprty.ParentPropertyList.ParentRow.SearchCellsBasedOnKey("cshrcpt").Value) || sourceProprty.ParentPropertyList.ParentRow.SearchCellsBasedOnKey("cshrcpt").Value.IsStringEqual("false"))
                                {
                                    bTitleINfoFlow = false;
                                }
                            }

                            if (conKey.IsStringEqual("OVERALL_TC_AP") && sourceProprty.ParentPropertyList.ParentRow.SearchCellsBasedOnKey("cshdrb") != null)
                            {
                                if (string.IsNullOrEmpty(sourceProprty.ParentPropertyList.ParentRow.SearchCellsBasedOnKey("cshdrb").Value) || sourceProprty.ParentPropertyList.ParentRow.SearchCellsBasedOnKey("cshdrb").Value.IsStringEqual("false"))
                                {
                                    bTitleINfoFlow = false;
                                }
                            }

                        }

                        if (targetObj != null &&  bTitleINfoFlow)
                        {
                            action(targetObj.ChildObjectList);
                        }

                    }
                       
                    // The Scoping collection is looked up only to find its workpaper, whose
                    // diagnostic pane is notified after all cycles are written. No notification is
                    // sent when no Scoping workpaper exists.
                    trasCycleContainers = BinderDataStore.GetCollection(TitleID, sourceProprty.MainObjectCollection.Container.MajorContainerList, "Scoping");

                    // if the scopping section is present.
                    scopingTitleSheet = BinderDataStore.WorkpaperDataStores.GetWorkPaperByObjectCollection(trasCycleContainers);

                    if (scopingTitleSheet != null)
                        scopingTitleSheet.NotificationDispatcher.NotifyDiagnosticPane();

                }
     

            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }
        /// <summary>
        /// Handles a change to the cshrcpt or cshdrb flag cell on an assertion-level risk row in
        /// the cash or OTHREV area. It adds or removes that risk in the matching cycle's child list
        /// for the area.
        /// </summary>
        protected virtual void FlowRiskTransactionSpecificInfo(IObjectProperty sourceProprty, WorkpaperDataStore riskSouceWp)
        {
            try
            {                
                IObjectCollection flowCollection = null;
                IObject targetObj = null;
                IObjectProperty targetProp = null;

                if (sourceProprty.MainObjectCollection.Key.IsStringEqual("AssertionLevelRisk".Trim().ToUpper()))
                {
                    Action<ObjectList> action = (targetObjList) =>
                    {
                            targetObj = targetObjList.SearchBasedOnKey(sourceProprty.ParentPropertyList.ParentRow.Key);
                            // A value of "false" removes the risk row and "true" creates or
                            // refreshes it. Any other value, including empty, leaves the target
                            // list unchanged.
                            if (sourceProprty.Value.IsStringEqual("false"))
                            {
                                if (targetObj != null)
                                {
                                    targetObjList.Remove(targetObj);
                                }
                            }
                            else if (sourceProprty.Value.IsStringEqual("true"))
                            {
                                if (targetObj == null)
                                {
                                    targetObj = targetObjList.NewRow(sourceProprty.ParentPropertyList.ParentRow.Key, sourceProprty.ParentPropertyList.ParentRow.Key);
                                    targetObjList.Add(targetObj);

                                    targetObj.BuildRule();
                                }

                                targetProp = targetObj.SearchCellsBasedOnKey("name");
                                if (targetProp != null)
                                {
                                    targetProp.Value = sourceProprty.ParentPropertyList.ParentRow.SearchCellsBasedOnKey("riskname").Value;
                                }
                                BinderDataStore.UpdateSourceDataFlowInformation(targetObj, "name", riskSouceWp, sourceProprty.ParentPropertyList.ParentRow.SearchCellsBasedOnKey("riskname"), "riskname", FlowType.DataFlow, true);
                                SetAssertionRiskSourceData(targetProp, sourceProprty.ParentPropertyList.ParentRow);
                                        
                                targetProp = targetObj.SearchCellsBasedOnKey("typeofrisk");
                                if (targetProp != null)
                                {
                                    targetProp.Value = sourceProprty.ParentPropertyList.ParentRow.SearchCellsBasedOnKey("type").Value;
                                    if (targetProp.Value.Contains("Requires test of controls"))
                                    {
                                        targetProp.Value = targetProp.Value.Replace("Requires test of controls", "Risk for which substantive testing alone is not sufficient");
                                    }
                                }
                                BinderDataStore.UpdateSourceDataFlowInformation(targetObj, "typeofrisk", riskSouceWp, sourceProprty.ParentPropertyList.ParentRow.SearchCellsBasedOnKey("type"), "type", FlowType.DataFlow, true);
                                SetAssertionRiskSourceData(targetProp, sourceProprty.ParentPropertyList.ParentRow);
                                        
                            }
                        };

                    // Only the cash and OTHREV areas carry these flags; changes to other
                    // properties or areas do nothing.
                    if (sourceProprty.MainObjectCollection.Container.Key.IsStringEqual("cash") || sourceProprty.MainObjectCollection.Container.Key.IsStringEqual("OTHREV"))
                    {
                        // cshrcpt drives the OVERALL_TC_CASHRCPTS cycle and cshdrb drives
                        // OVERALL_TC_AP. If the area has no row in that cycle, nothing is added or
                        // removed.
                        if (sourceProprty.Key.IsStringEqual("cshrcpt"))
                        {
                            flowCollection = BinderDataStore.GetCollection(sourceProprty.MainObjectCollection.Container.MajorContainerList, sourceProprty.MainObjectCollection.Container.TitleID, "TRANSACTIONCYCLE", "OVERALL_TC_CASHRCPTS", "RiskRelatedControls");
                            targetObj = flowCollection.ObjectList.SearchBasedOnKey(sourceProprty.MainObjectCollection.Container.Key);

                            if (targetObj != null)
                            {
                                action(targetObj.ChildObjectList);
                            }
                        }
                        if (sourceProprty.Key.IsStringEqual("cshdrb"))
                        {
                            flowCollection = BinderDataStore.GetCollection(sourceProprty.MainObjectCollection.Container.MajorContainerList, sourceProprty.MainObjectCollection.Container.TitleID, "TRANSACTIONCYCLE", "OVERALL_TC_AP", "RiskRelatedControls");
                            targetObj = flowCollection.ObjectList.SearchBasedOnKey(sourceProprty.MainObjectCollection.Container.Key);

                            if (targetObj != null)
                            {
                                action(targetObj.ChildObjectList);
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

        /// <summary>
        /// Returns true when every separator-delimited entry of strTextRHS also appears in
        /// strTextLHS, comparing trimmed and upper-cased entries. For example, LHS "Cash" with the
        /// separator followed by " AP", and RHS "ap", gives true, while RHS "ap" with the separator
        /// and "Inventory" gives false.
        /// </summary>
        protected virtual bool ContainsAllValueinFloatie(string strTextLHS, string strTextRHS)
        {
            try
            {
                // Splitting an empty string gives one empty entry, so an empty RHS matches only
                // when LHS also contains an empty or blank entry.
                string[] arrSpliteValue = strTextLHS.Split(Constants.FloatieSeparator);
                string[] arrSplitedInputVal = strTextRHS.Split(Constants.FloatieSeparator);
                foreach (string strInputVal in arrSplitedInputVal)
                {
                    if (!ContainsValue(strInputVal, arrSpliteValue))
                    {
                        return false;
                    }
                }

                // Every RHS entry was found in LHS, so the containment holds.
                return true;
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
            // Reached only after an exception, such as a null argument to Split, so a failure
            // reads as "not contained".
            return false;
        }

        /// <summary>
        /// Returns true when any non-null entry of arrValue equals strData after both are trimmed
        /// and upper-cased. A null array or a null strData gives false.
        /// </summary>
        protected virtual bool ContainsValue(string strData, string[] arrValue)
        {
            try
            {
                if (arrValue != null)
                {

                    // A null strData is left as null, and Equals(null) is false for every entry,
                    // so null never matches. A blank strData trims to an empty string and matches
                    // empty or blank entries.
                    if (!string.IsNullOrEmpty(strData))
                    {
                        strData = strData.Trim().ToUpper();
                    }
                    foreach (string strdata in arrValue)
                    {
                        // Null entries in the array are skipped instead of throwing.
                        if (strdata != null && strdata.Trim().ToUpper().Equals(strData))
                        {
                            return true;
                        }

                    }
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
            // Reached when the array is null, nothing matched, or an exception was traced.
            return false;
        }
    }
}
