/*
 * Keeps program steps, risks and the findings-flow and summary collections consistent when a
 * step's risk list is edited, a risk or step is deleted, or an assertion changes. Each public
 * method takes a params array whose first slot holds the program-step property or row being acted
 * on. Most methods follow one path: resolve each risk name with GetRiskDetailByName, treat "Other
 * Relevant Assertion" and assertion-level risks by flowing the step to, or removing it from, the
 * relevant-assertion summary, then refresh the pslink association and summary risk link for
 * matching risk rows. The methods that do work catch every exception and write it to GaldalinTrace
 * instead of rethrowing.
 */
using Galdalin.CommonLibrary.Tracing;
using Galdalin.KnowledgeCoach.Interface;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Galdalin.KnowledgeCoach.Base.Extension
{
    public partial class BaseExtension : IKnowledgeCoachTitleExtension3, IKnowledgeCoachTitleExtension2, IKnowledgeCoachTitleExtension1, IKnowledgeCoachTitleExtension, IKnowledgeCoachTitleRiskExtension, IDisposable
    {
        /// <summary>
        /// link risk action will trigger this function 
        /// to update ProgramStep Association on volatile container(Findings Flow)
        /// Parsave the deleted risk and add association
        /// </summary>
        /// <param name="arrParameters"></param>
        #region IKnowledgeCoachTitleRiskExtension Members

        public virtual void LinkRisk(params object[] arrParameters)
        {
            IObjectProperty objRisks = null;
            string strRisks = string.Empty;
            List<string> lstExistingRisks = null;
            List<string> lstRemovedRisks = null;
            List<string> lstAddedRisks = null;
            IObjectAuditProgramContainer dataBindingObject;
            RiskDetail goRisk = null;
            // Both flags start false and are written to the row only at the end of LinkRisk, after
            // every pass has had a chance to set them.
            bool isProgramStepRequired = false;
            bool assertionTypeleveRiskLinked = false;
            WorkpaperDataStore objWpDStore = null;
            try
            {
                // With fewer than two arguments the call does nothing; a null second argument is
                // passed on as an empty string.
                if (arrParameters != null && arrParameters.Length > 1)
                {
                    objRisks = arrParameters[0] as IObjectProperty;
                    if (arrParameters[1] != null)
                    {
                        strRisks = arrParameters[1].ToString();
                    }

                    // UpdateRiskLink compares the property's current value with the new text and
                    // fills three lists. Below, the first list is unlinked, the second is linked,
                    // and the third only gets the summary flow, flag checks and referred-assertion
                    // update.
                    UpdateRiskLink(objRisks.Value, strRisks, out lstExistingRisks,
                                                  out lstRemovedRisks,
                                                  out lstAddedRisks);
                    // Association work needs an audit program container; when the property's
                    // container is not one, all three passes are skipped and both flags are stored
                    // as False.
                    dataBindingObject = objRisks.MainObjectCollection.Container as IObjectAuditProgramContainer;
                    if (dataBindingObject != null)
                    {
                        // This workpaper store is looked up once and shared by every
                        // RefreshProgramStepAssociation and FlowRiskLinkToSummary call in the
                        // passes below.
                        objWpDStore = BinderDataStore.WorkpaperDataStores.GetWorkpaperByContainerKey(dataBindingObject.TitleID, dataBindingObject.DataBindingInfo.MajorContainerList, dataBindingObject.Key);

                        // Unlink pass: passes true as the last argument of the association and
                        // summary calls, the same value DeleteProgramStep passes.
                        foreach (string strRemovedRisk in lstExistingRisks)
                        {
                            #region remove programstep from summary container
                            // The "Other Relevant Assertion" entry is handled without a risk
                            // lookup: it only drops the step from the relevant-assertion summary
                            // and skips the per-row work.
                            if (strRemovedRisk.IsStringEqual("Other Relevant Assertion"))
                            {
                                //Remove PS to Summary
                                RemovePSToRelevatAssertion(objRisks);
                                continue;
                            }

                            goRisk = GetRiskDetailByName(strRemovedRisk, true);
                            // An unresolved name gets the same summary removal as an
                            // assertion-level risk, but it has no rows to walk.
                            if (goRisk == null || goRisk.RiskLevelType == RiskType.AssertionLevel)
                            {
                                RemovePSToRelevatAssertion(objRisks);
                            }
                            if (goRisk != null)
                            {
                                foreach (IObject selectedRow in goRisk.RiskRows)
                                {
                                    // Program-step-level specific risks affect every row.
                                    // Assertion-level risks affect only rows whose container key
                                    // matches the step's container. Example: an assertion-level
                                    // risk with rows in containers A and B, unlinked from a step
                                    // in A, refreshes only the A row.
                                    if (goRisk.RiskLevelType == RiskType.ProgramStepLevelSpecific || (goRisk.RiskLevelType == RiskType.AssertionLevel && objRisks.MainObjectCollection.Container.Key.IsStringEqual(selectedRow.MainObjectCollection.Container.Key)))
                                    {
                                        // The risk row's pslink cell is the value
                                        // RefreshProgramStepAssociation updates for this
                                        // program-step row.
                                        RefreshProgramStepAssociation(objWpDStore, objRisks.ParentPropertyList.ParentRow, selectedRow.SearchCellsBasedOnKey("pslink"), true);

                                        FlowRiskLinkToSummary(objRisks, selectedRow, objWpDStore, true);
                                    }
                                }
                            }

                            // Called for every entry, including names that did not resolve, in
                            // which case goRisk is null here.
                            UpdateSpecificRiskrefferedAssertion(goRisk);
                            #endregion
                        }

                        // Link pass: mirrors the unlink pass with false as the last argument, and
                        // also sets the two flags.
                        foreach (string strAddedRisk in lstRemovedRisks)
                        {
                            #region Add programstep to summary container
                            if (strAddedRisk.IsStringEqual("Other Relevant Assertion"))
                            {
                                //Flow PS to summary
                                assertionTypeleveRiskLinked = true;
                                // Linking the "Other Relevant Assertion" entry counts as an
                                // assertion-type link and flows the step into the
                                // relevant-assertion summary.
                                FlowPSToRelevatAssertion(objRisks, null, objRisks.ParentPropertyList.ParentRow);
                                // isProgramStepRequired is sticky: once any entry gives true, this
                                // guard skips later checks. Example: entries X (false), Y (true),
                                // Z leaves Z unchecked and the result True.
                                if (!isProgramStepRequired)
                                {
                                    isProgramStepRequired = HasAssertionsInRelevantAssertion(objRisks, objRisks.ParentPropertyList.ParentRow);
                                }
                                continue;
                            }
                            goRisk = GetRiskDetailByName(strAddedRisk, true);
                            if (goRisk != null)
                            {
                                // Assertion-level risks also flow the step to the
                                // relevant-assertion summary and set the assertion-type flag.
                                if (goRisk.RiskLevelType == RiskType.AssertionLevel)
                                {
                                    assertionTypeleveRiskLinked = true;
                                    FlowPSToRelevatAssertion(objRisks, null, objRisks.ParentPropertyList.ParentRow);
                                }
                                foreach (IObject selectedRow in goRisk.RiskRows)
                                {
                                    if (goRisk.RiskLevelType == RiskType.ProgramStepLevelSpecific || (goRisk.RiskLevelType == RiskType.AssertionLevel && objRisks.MainObjectCollection.Container.Key.IsStringEqual(selectedRow.MainObjectCollection.Container.Key)))
                                    {
                                        RefreshProgramStepAssociation(objWpDStore, objRisks.ParentPropertyList.ParentRow, selectedRow.SearchCellsBasedOnKey("pslink"), false);

                                        FlowRiskLinkToSummary(objRisks, selectedRow, objWpDStore, false);
                                    }
                                }
                            }
                            // Runs even when the name did not resolve, passing a null risk to
                            // HasAssertionsInRisk.
                            if (!isProgramStepRequired)
                            {
                                isProgramStepRequired = HasAssertionsInRisk(goRisk, objRisks.ParentPropertyList.ParentRow);
                            }

                            UpdateSpecificRiskrefferedAssertion(goRisk);
                            #endregion
                        }

                        // Third pass: these entries get no association refresh or risk-link flow,
                        // only the relevant-assertion flow, the flag checks and the
                        // referred-assertion update.
                        foreach (string strUpdatedRisk in lstAddedRisks)
                        {
                            #region Add programstep to summary container
                            if (strUpdatedRisk.IsStringEqual("Other Relevant Assertion"))
                            {

                                //Flow PS to summary
                                assertionTypeleveRiskLinked = true;
                                FlowPSToRelevatAssertion(objRisks, null, objRisks.ParentPropertyList.ParentRow);
                                if (!isProgramStepRequired)
                                {
                                    isProgramStepRequired = HasAssertionsInRelevantAssertion(objRisks, objRisks.ParentPropertyList.ParentRow);
                                }
                                continue;
                            }
                            goRisk = GetRiskDetailByName(strUpdatedRisk, true);
                            if (goRisk != null)
                            {
                                if (goRisk.RiskLevelType == RiskType.AssertionLevel)
                                {
                                    assertionTypeleveRiskLinked = true;
                                    FlowPSToRelevatAssertion(objRisks, null, objRisks.ParentPropertyList.ParentRow);
                                }
                                if (!isProgramStepRequired)
                                {
                                    isProgramStepRequired = HasAssertionsInRisk(goRisk, objRisks.ParentPropertyList.ParentRow);
                                }

                                // Unlike the first two passes, this update runs only for risks
                                // that resolved.
                                UpdateSpecificRiskrefferedAssertion(goRisk);
                            }
                            #endregion
                        }
                    }
                    // Both flags are stored as bool.ToString text, "True" or "False", in sibling
                    // properties of the risks property.
                    objRisks.ParentPropertyList.SearchBasedOnKey("IsProgramStepRequired").Value = isProgramStepRequired.ToString();
                    objRisks.ParentPropertyList.SearchBasedOnKey("AssertionTypeRiskLinked").Value = assertionTypeleveRiskLinked.ToString();
                }
            }
            catch (Exception ex)
            {
                // The exception is traced and swallowed; updates already made by earlier steps are
                // not rolled back.
                GaldalinTrace.WriteException(ex);
            }
        }





         #endregion
        /// <summary>
        /// Remove the Assocociation on Program Steps 
        /// </summary>
        /// <param name="arrParameters"></param>
        #region IKnowledgeCoachTitleRiskExtension Members

        public virtual void DeleteRisk(params object[] arrParameters)
        {
            // The first argument is the risk row being deleted; its collection key selects
            // financial-level or assertion-level cleanup.
            IObjectCollection olCollection = null;
            IObject oFindingsFlowRow = null;
            IObject oRow = null;
            WorkpaperDataStore objWPDS = null;
            bool isRiskExists = false;
            try
            {
                if (arrParameters != null && arrParameters.Length != 0)
                {
                    oRow = arrParameters[0] as IObject;
                    if (oRow != null)
                    {
                        // Program-step links to the risk are removed before any flow collection is
                        // touched.
                        RemoveRiskLinkInProgramSteps(oRow);
                        if (oRow.MainObjectCollection.Key.IsStringEqual("AssertionLevelRisk"))
                        {
                            // Only assertion-level risks get this check, looked up by the riskid
                            // cell. It later decides whether flow rows are trimmed of this audit
                            // area or removed outright.
                            isRiskExists = IsRiskExists(oRow.SearchCellsBasedOnKey("riskid").Value);
                        }
                        WorkpaperIdentifiedInRisk objWorkpaperIdentifiedInRisk = new WorkpaperIdentifiedInRisk();
                        // The wpidentifiedinfo cell holds the serialized location of the workpaper
                        // the risk was identified in. The container-key lookup is tried first, and
                        // the wpidentified cell is the fallback key.
                        objWorkpaperIdentifiedInRisk.Deserialize(oRow.SearchCellsBasedOnKey("wpidentifiedinfo").Value);
                        objWPDS = BinderDataStore.WorkpaperDataStores.GetWorkpaperByContainerKey(TitleID, objWorkpaperIdentifiedInRisk.DataBindingInfo.MajorContainerList, objWorkpaperIdentifiedInRisk.DataBindingInfo.DataBindingKey);
                        if (objWPDS == null)
                        {
                            objWPDS = BinderDataStore.WorkpaperDataStores[oRow.SearchCellsBasedOnKey("wpidentified").Value];
                        }
                        if (objWPDS != null)
                        {
                            // The findings-flow collection lives in the workpaper's volatile
                            // container.
                            olCollection = objWPDS.VolatileContainer.GetContent("FindingsFlow");
                        }
                        // When objWPDS could not be found, olCollection is still null here, so the
                        // findings flow lookup is skipped and the other removals still run.
                        if (oRow.MainObjectCollection.Key.IsStringEqual("FinancialLevelRisks"))
                        {
                            // Financial-level flow rows share the deleted row's key.
                            oFindingsFlowRow = olCollection != null ? olCollection.ObjectList.SearchBasedOnKey(oRow.Key) : null;
                            if (oFindingsFlowRow != null)
                            {
                                olCollection.ObjectList.Remove(oFindingsFlowRow);
                            }
                            // Also removes the row's key from the SigFlowFinancialLevelRisks table
                            // of the row's title and major container list.
                            BinderDataStore.RemoveEntryFromTable(oRow.MainObjectCollection.Container.TitleID, oRow.MainObjectCollection.Container.MajorContainerList, "SigFlowFinancialLevelRisks", oRow.Key);
                            // Each audit program container of the primary major container list
                            // that belongs to this title has its AuditFinancialLevelRisks copy
                            // removed; containers of other titles are skipped.
                            foreach (Container oauditProgramContainer in BinderDataStore.GetAuditProgramContainerList("PRIMARYMAJORCONTAINERLIST"))
                            {
                                if (oauditProgramContainer.TitleID.IsStringEqual(TitleID))
                                {
                                    olCollection = oauditProgramContainer.GetContent("AuditFinancialLevelRisks");
                                    oFindingsFlowRow = olCollection.ObjectList.SearchBasedOnKey(oRow.Key);
                                    if (oFindingsFlowRow != null)
                                    {
                                        olCollection.ObjectList.Remove(oFindingsFlowRow);
                                    }
                                }
                            }
                        }
                        if (oRow.MainObjectCollection.Key.IsStringEqual("AssertionLevelRisk"))
                        {
                            // Assertion-level flow rows are keyed by the riskid cell value, not by
                            // the row key.
                            oFindingsFlowRow = olCollection != null ? olCollection.ObjectList.SearchBasedOnKey(oRow.SearchCellsBasedOnKey("riskid").Value) : null;
                            // The audit area name comes from the deleted row's own container.
                            string auditareaName = (oRow.MainObjectCollection.Container as IObjectAuditProgramContainer).AuditAreaName;
                            if (oFindingsFlowRow != null)
                            {
                                // When the risk still exists, only this audit area's name is taken
                                // out of the SpecificRiskAuditarea cell and the row stays;
                                // otherwise the whole flow row is removed.
                                if (isRiskExists)
                                {
                                    RemoveAuditAreaNameInRiskFlow(oFindingsFlowRow.SearchCellsBasedOnKey("SpecificRiskAuditarea"), auditareaName);
                                }
                                else
                                {
                                    olCollection.ObjectList.Remove(oFindingsFlowRow);
                                }
                            }
                            // The same trim-or-remove rule is applied to the
                            // SigFlowAssertionLevelRisk collection.
                            olCollection = BinderDataStore.GetCollection(TitleID, oRow.MainObjectCollection.Container.MajorContainerList, "SigFlowAssertionLevelRisk");
                            oFindingsFlowRow = olCollection.ObjectList.SearchBasedOnKey(oRow.SearchCellsBasedOnKey("riskid").Value);
                            if (oFindingsFlowRow != null)
                            {
                                if (isRiskExists)
                                {
                                    RemoveAuditAreaNameInRiskFlow(oFindingsFlowRow.SearchCellsBasedOnKey("SpecificRiskAuditarea"), auditareaName);
                                }
                                else
                                {
                                    olCollection.ObjectList.Remove(oFindingsFlowRow);
                                }
                            }
                            // The audit area's RiskRelatedSpecificrisks entry for this row key is
                            // removed whatever isRiskExists says.
                            olCollection = BinderDataStore.GetCollection("PRIMARYMAJORCONTAINERLIST", TitleID, "AUDITAREA", oRow.MainObjectCollection.Container.Key, "RiskRelatedSpecificrisks");
                            oFindingsFlowRow = olCollection.ObjectList.SearchBasedOnKey(oRow.Key);
                            if (oFindingsFlowRow != null)
                            {
                                olCollection.ObjectList.Remove(oFindingsFlowRow);
                            }
                            olCollection = BinderDataStore.GetCollection(TitleID, oRow.MainObjectCollection.Container.MajorContainerList, "Scoping");
                            // objWPDS is reused here for the workpaper owning the Scoping
                            // collection, whose diagnostic pane is notified after all removals.
                            objWPDS = BinderDataStore.WorkpaperDataStores.GetWorkPaperByObjectCollection(olCollection);
                            if (objWPDS != null)
                            {
                                objWPDS.NotificationDispatcher.NotifyDiagnosticPane();
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // The exception is traced and swallowed, so removals done before the failure stay
                // in place.
                GaldalinTrace.WriteException(ex);
            }
        }
        #endregion

        #region IKnowledgeCoachTitleExtension Members
        /// <summary>
        /// one Risk assertion changed in Program Step, create new programstep and save old ProgramStep with old data
        /// </summary>
        /// <param name="arrParameters"></param>
        public virtual void UpdateAssertionValue(params object[] arrParameters)
        {
            // The first argument is a property on a program-step row whose assertion changed, and
            // the second is the assertion text.
            IObjectProperty objRisks;
            List<string> lstRemovedRisks = null;
            string strRisks = string.Empty;
            string strRemovedRisk = string.Empty;
            RiskDetail goRisk;
            try
            {
                if (arrParameters != null && arrParameters.Length > 1)
                {
                    // An empty second argument leaves the list null, and that null is what
                    // FlowPSToRelevatAssertion receives below.
                    strRisks = arrParameters[1].ToString();
                    if (!string.IsNullOrEmpty(strRisks))
                    {
                        lstRemovedRisks = CommonFunctions.ConvertStringValueToList(strRisks);
                    }

                    objRisks = arrParameters[0] as IObjectProperty;
                    // Work is done only while the row is still a member of its parent object list;
                    // rows no longer in it are ignored.
                    if (objRisks != null && objRisks.ParentPropertyList.ParentRow.ParentObjectList.Contains(objRisks.ParentPropertyList.ParentRow))
                    {
                        IObjectContainer objOBJContainer = objRisks.MainObjectCollection.Container;
                        // objRisks is replaced with the row's risks cell, so the loop reads the
                        // row's risk list rather than the changed property.
                        objRisks = objRisks.ParentPropertyList.ParentRow.SearchCellsBasedOnKey("risks");
                        if (objRisks != null)
                        {
                            // Names are split on Constants.FloatieSeparator, and every piece is
                            // visited, including empty ones.
                            foreach (string strRemovedRisk1 in objRisks.Value.Split(Constants.FloatieSeparator).ToList())
                            {
                                strRemovedRisk = strRemovedRisk1;
                                // Both sides are trimmed and upper-cased, so " other relevant
                                // assertion" matches.
                                if (strRemovedRisk.Trim().ToUpper().Equals("Other Relevant Assertion".Trim().ToUpper()))
                                {
                                    // Unlike LinkRisk, the parsed list from the second argument is
                                    // passed instead of null.
                                    FlowPSToRelevatAssertion(objRisks, lstRemovedRisks, objRisks.ParentPropertyList.ParentRow);
                                    continue;
                                }
                                // Uses the one-argument overload of GetRiskDetailByName, unlike
                                // LinkRisk.
                                goRisk = GetRiskDetailByName(strRemovedRisk) as RiskDetail;
                                if (goRisk != null)
                                {
                                    if (goRisk.RiskLevelType == RiskType.AssertionLevel)
                                    {
                                        FlowPSToRelevatAssertion(objRisks, lstRemovedRisks, objRisks.ParentPropertyList.ParentRow);
                                    }

                                    // Runs for every resolved risk, whatever its level.
                                    UpdateSpecificRiskrefferedAssertion(goRisk);
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // The exception is traced and swallowed.
                GaldalinTrace.WriteException(ex);
            }
        }
         /// <summary>
         /// fresh save the program steps by removing the checkbox 
         /// </summary>    
         /// <param name="arrParameters"></param>
        public virtual void DeleteProgramStep(params object[] arrParameters)
        {
            // The first argument is the program-step row being deleted.
            IObject obj = null;

            try
            {
                RiskDetail risks;
                if (arrParameters != null && arrParameters.Length != 0)
                {
                    obj = arrParameters[0] as IObject;

                    IObjectProperty objRisks = obj.SearchCellsBasedOnKey("Risks");
                    if (objRisks != null)
                    {
                        if (!string.IsNullOrEmpty(objRisks.Value))
                        {
                            // A separator at the end produces an empty last piece, and the check
                            // below skips it.
                            string[] arrRisks = objRisks.Value.Split(Constants.FloatieSeparator);
                            if (arrRisks != null && arrRisks.Length > 0)
                            {
                                foreach (var sRiskName in arrRisks)
                                {
                                    if (!string.IsNullOrEmpty(sRiskName))
                                    {
                                        if (sRiskName.IsStringEqual("Other Relevant Assertion"))
                                        {
                                            // "Other Relevant Assertion" removes the step from the
                                            // summary without a risk lookup.
                                            RemovePSToRelevatAssertion(objRisks);
                                            continue;
                                        }
                                        risks = GetRiskDetailByName(sRiskName) as RiskDetail;

                                        if (risks != null)
                                        {
                                            if (risks.RiskLevelType == RiskType.AssertionLevel)
                                            {
                                                RemovePSToRelevatAssertion(objRisks);
                                            }
                                            // The workpaper store is looked up from the row's
                                            // collection once for each resolved risk.
                                            var objWorkpaperDataStore = BinderDataStore.WorkpaperDataStores.GetWorkPaperByObjectCollection(obj.MainObjectCollection);
                                            foreach (IObject selectedRow in risks.RiskRows)
                                            {
                                                if (risks.RiskLevelType == RiskType.ProgramStepLevelSpecific || (risks.RiskLevelType == RiskType.AssertionLevel && obj.MainObjectCollection.Container.Key.IsStringEqual(selectedRow.MainObjectCollection.Container.Key)))
                                                {
                                                    // Passes true, the same value as LinkRisk's unlink
                                                    // pass, for each row that passes the
                                                    // program-step-level or same-container filter.
                                                    RefreshProgramStepAssociation(objWorkpaperDataStore, obj, selectedRow.SearchCellsBasedOnKey("pslink"), true);

                                                    FlowRiskLinkToSummary(objRisks, selectedRow, objWorkpaperDataStore, true); 
                                                }
                                            }
                                            UpdateSpecificRiskrefferedAssertion(risks);
                                        }

                                    }
                                }
                            }
                        }
                        // The risks cell is reset only after the unlinking loop has used the old
                        // list, and the reset runs even when the value was already empty.
                        objRisks.Value = objRisks.DefaultValue;
                    }
                }
            }
            catch (Exception ex)
            {
                // The exception is traced and swallowed.
                GaldalinTrace.WriteException(ex);
            }
        }
        #endregion

        /// <summary>
        /// delete the risk in programstep popup and fresh save the program step by excluding the deleted row.
        /// </summary>
        /// <param name="arrParameters"> row details who has call this method</param>
        #region IKnowledgeCoachTitleRiskExtension Members

        public virtual void UpdateProgramStepsInRisk(params object[] arrParameters)
        {
            // The first argument is a risks property on a program-step row, and the second is the
            // new risk text.
            IObjectProperty objRisks = null;
            string strRisks = string.Empty;
            RiskDetail goRisk;
            string oldRisks = string.Empty;
            try
            {
                if (arrParameters != null && arrParameters.Length > 1)
                {
                    objRisks = arrParameters[0] as IObjectProperty;
                    if (objRisks != null && objRisks.ParentPropertyList != null)
                    {
                        if (arrParameters[1] != null)
                        {
                            strRisks = arrParameters[1].ToString();
                        }
                        // Work runs only when the trimmed current value differs from the trimmed,
                        // upper-cased second argument.
                        if (!objRisks.Value.Trim().ToString().Equals(strRisks.Trim().ToUpper()))
                        {
                            // Old names are read from the parent row's Risks cell and split on a
                            // literal semicolon.
                            oldRisks = objRisks.ParentPropertyList.ParentRow.SearchCellsBasedOnKey("Risks").Value;
                            if (!string.IsNullOrEmpty(oldRisks))
                            {
                                foreach (string sRiskName in oldRisks.Split(';'))
                                {
                                    if (sRiskName.IsStringEqual("Other Relevant Assertion"))
                                    {
                                        // Both this entry and assertion-level risks flow the step
                                        // to the relevant-assertion summary, as LinkRisk's link
                                        // pass does.
                                        FlowPSToRelevatAssertion(objRisks, null, objRisks.ParentPropertyList.ParentRow);
                                        continue;
                                    }
                                    goRisk = GetRiskDetailByName(sRiskName, true);
                                    // A stale name that no longer resolves to a risk is skipped,
                                    // so the remaining risks are still processed.
                                    if (goRisk == null)
                                    {
                                        continue;
                                    }
                                    if (goRisk.RiskLevelType == RiskType.AssertionLevel)
                                    {
                                        FlowPSToRelevatAssertion(objRisks, null, objRisks.ParentPropertyList.ParentRow);
                                    }
                                    // The workpaper store is looked up from the property's
                                    // collection once for each resolved risk.
                                    var objWorkpaperDataStore = BinderDataStore.WorkpaperDataStores.GetWorkPaperByObjectCollection(objRisks.MainObjectCollection);
                                    foreach (IObject selectedRow in goRisk.RiskRows)
                                    {
                                        if (goRisk.RiskLevelType == RiskType.ProgramStepLevelSpecific || (goRisk.RiskLevelType == RiskType.AssertionLevel && objRisks.MainObjectCollection.Container.Key.IsStringEqual(selectedRow.MainObjectCollection.Container.Key)))
                                        {
                                            // These calls leave out the last boolean argument that
                                            // LinkRisk and DeleteProgramStep pass.
                                            RefreshProgramStepAssociation(objWorkpaperDataStore, objRisks.ParentPropertyList.ParentRow, selectedRow.SearchCellsBasedOnKey("pslink"));

                                            FlowRiskLinkToSummary(objRisks, selectedRow, objWorkpaperDataStore);
                                        }
                                    }
                                }
                            }

                        }

                    }

                }
            }
            catch (Exception ex)
            {
                // The exception is traced and swallowed.
                GaldalinTrace.WriteException(ex);
            }
        }

        public virtual void RefreshProgramStepsInRisk(params object[] arrParameters)
        {
            
        }
        #endregion
    }
}
