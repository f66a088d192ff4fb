/*
 * Keeps audit-area containers in step with a source row and computes a recommended risk level.
 * Each Set*Content method tests flag strings against "X" to decide whether a row with the source
 * row's key should exist in a target collection. If it should, the method creates the row when
 * missing (NewRow, Add, BuildRule), copies the source name and records data-flow information when
 * a workpaper store is given; if not, it removes the row, and it then sorts the target.
 * FlowPSToRelevatAssertion and FlowRiskLinkToSummary add or drop a program step's link through
 * RefreshProgramStepAssociation. Every method traces and swallows its own exceptions, so a failure
 * can leave an update half done.
 */
using Galdalin.KnowledgeCoach.Interface;
using Galdalin.CommonLibrary.Tracing;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;

namespace Galdalin.KnowledgeCoach.Base.Clarity.Extension
{
    public partial class BaseExtension : IKnowledgeCoachTitleExtension4, IKnowledgeCoachTitleExtension3, IKnowledgeCoachTitleExtension2, IKnowledgeCoachTitleExtension1, IKnowledgeCoachTitleExtension, IKnowledgeCoachTitleRiskExtension, IDisposable
    {
        #region Relevant Assertions FS Financial Statement Submodule

        /// <summary>
        /// Update/Remove Relevant Assertion Container with the object relevant details
        /// </summary>
        /// <param name="sourceProgramStep"></param>
        protected virtual void FlowPSToRelevatAssertion(IObjectProperty sourceProgramStep, string strSelectedAssertion, List<string> oldAssertions)
        {
            // Any exception is written to the trace and swallowed, so the caller gets no signal
            // that links were only partly refreshed.
            try
            {
                // The relevant assertion list is looked up as content of the same container that
                // owns the program step; if that container has none, nothing is linked or
                // unlinked.
                IObjectCollection releventAssertion = sourceProgramStep.MainObjectCollection.Container.GetContent("RelevantAssertion");
                if (releventAssertion != null)
                {
                    // The workpaper store is passed only when linking; the unlink calls below pass
                    // null in its place.
                    WorkpaperDataStore wpSourceDataStore = BinderDataStore.WorkpaperDataStores.GetWorkPaperByObjectCollection(releventAssertion);
                    // The selection arrives as one string and is split into a list so each entry
                    // can be matched against the Description cell of an assertion row.
                    List<string> selectedAssertions = CommonFunctions.ConvertStringValueToList(strSelectedAssertion);
                    // Removal pass: a null old list, as on a first selection, skips it entirely.
                    // Example: old {A, B} and selected {B, C} unlink A here, and the pass below
                    // links B and C.
                    if (oldAssertions != null)
                    {
                        foreach (string assertion in oldAssertions)
                        {
                            // Only assertions that were dropped from the selection are unlinked;
                            // ones still selected are left for the add pass.
                            if (!CommonFunctions.ContainsValue(assertion, selectedAssertions))
                            {
                                // Rows are found by their Description value rather than their key,
                                // so an assertion whose description has no matching row is skipped
                                // silently.
                                IObject relevantAssertionObject = releventAssertion.ObjectList.GetObjectData("Description", assertion);
                                if (relevantAssertionObject != null)
                                    RefreshProgramStepAssociation(null, sourceProgramStep.ParentPropertyList.ParentRow, relevantAssertionObject.SearchCellsBasedOnKey("ProgramSteps"), true);
                            }
                        }
                    }
                    // The add pass runs after removal, so an assertion kept in the selection ends
                    // up linked even though it also appears in the old list.
                    if (selectedAssertions != null && selectedAssertions.Count > 0)
                    {
                        foreach (string assertion in selectedAssertions)
                        {
                            // Same lookup by description as in the removal pass; the program step
                            // row is added to the assertion's "ProgramSteps" cell with the delete
                            // flag false.
                            IObject relevantAssertionObject = releventAssertion.ObjectList.GetObjectData("Description", assertion);
                            if (relevantAssertionObject != null)
                                RefreshProgramStepAssociation(wpSourceDataStore, sourceProgramStep.ParentPropertyList.ParentRow, relevantAssertionObject.SearchCellsBasedOnKey("ProgramSteps"), false);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        #endregion Relevant Assertions FS Financial Statement Submodule

        #region Overall Audit Summary FS Risk Submodule

        /// <summary>
        ///  Flow the risk link to Audit Summary Container
        /// </summary>
        /// <param name="sourceProperty"></param>
        /// <param name="riskRow"></param>
        /// <param name="wpDataStore"></param>
        /// <param name="delete"></param>
        protected virtual void FlowRiskLinkToSummary(IObjectProperty sourceProperty,IObject riskRow, WorkpaperDataStore wpDataStore, bool delete)
        {
            try
            {
                // Only risks that live in the "FinancialLevelRisks" collection flow to the
                // summary; a risk row from any other collection is ignored.
                if (riskRow.MainObjectCollection.Key.IsStringEqual("FinancialLevelRisks"))
                {
                    // The summary collection is resolved through the source container's major
                    // list, title and key under the "AUDITAREA" path, so each audit area has its
                    // own "AuditFinancialLevelRisks" list.
                    IObjectCollection auditFinancialLevelRisks = BinderDataStore.GetCollection(sourceProperty.MainObjectCollection.Container.MajorContainerList,
                                                                           sourceProperty.MainObjectCollection.Container.TitleID,
                                                                           "AUDITAREA",
                                                                           sourceProperty.MainObjectCollection.Container.Key,
                                                                           "AuditFinancialLevelRisks");
                    // The summary row uses the same key as the risk row, keeping a one-to-one
                    // mapping between a risk and its summary entry.
                    IObject riskRowData = auditFinancialLevelRisks.ObjectList.SearchBasedOnKey(riskRow.Key);

                    // A summary row is created only when linking; when deleting, a missing row
                    // simply means there is no link to remove.
                    if (riskRowData == null && !delete)
                    {
                        riskRowData = auditFinancialLevelRisks.NewObject(riskRow.Key, riskRow.Key);
                        // The created row is marked as a user entry before being added to the
                        // list.
                        riskRowData.IsUserEntry = true;
                        auditFinancialLevelRisks.ObjectList.Add(riskRowData);
                    }
                    if (riskRowData != null)
                    {
                        // The program step's row is added to or removed from the "pslink" cell of
                        // the summary row according to the delete flag.
                        RefreshProgramStepAssociation(wpDataStore, sourceProperty.ParentPropertyList.ParentRow, riskRowData.SearchCellsBasedOnKey("pslink"), delete);
                    }
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        /// <summary>
        /// Flow the risk related details to Audit Summary Container
        /// </summary>
        /// <param name="sourceProp"></param>
        /// <param name="targetProp"></param>
        /// <param name="wpSourceDataStore"></param>
        protected virtual void FlowRiskData(IObjectProperty sourceProp, IObjectProperty targetProp, WorkpaperDataStore wpSourceDataStore)
        {
            try
            {
                // The value is copied first, then the flow is recorded with FlowType.DataFlow, so
                // the target both shows the source value and keeps a link back to the source
                // property.
                targetProp.Value = sourceProp.Value;
                BinderDataStore.UpdateSourceDataFlowInformation(targetProp.ParentPropertyList.ParentRow, targetProp.Key, wpSourceDataStore, sourceProp, sourceProp.Key, FlowType.DataFlow, true);
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        /// <summary>
        /// Get the Recommended risk from IR and CR
        /// </summary>
        /// <param name="strIR"></param>
        /// <param name="strCR"></param>
        /// <returns></returns>
        protected virtual string GetRecommendRMM(string strIR, string strCR)
        {
            // Starts empty and stays empty for missing input, for any IR/CR pair not in the table
            // below, or when an exception is traced.
            string strRMM = string.Empty;
            try
            {
                // Either level missing gives an empty recommendation, whatever the other one
                // holds.
                if (string.IsNullOrEmpty(strCR) || string.IsNullOrEmpty(strIR))
                {
                    strRMM = string.Empty;
                }
                else if (strIR.Trim().ToUpper().Equals(strCR.Trim().ToUpper()))
                {
                    // Equal levels are compared after trimming and upper-casing, but strIR is
                    // returned as given: IR " mod " with CR "MOD" returns " mod " untrimmed.
                    strRMM = strIR;
                }
                else
                {
                    // Mixed pairs follow a fixed table keyed by IR and then CR, returning fixed
                    // spellings "Max", "SBM", "Mod" or "Low". With IR MAX, CR LOW gives Mod, and
                    // CR SBM or MOD gives Max.
                    if (strIR.Trim().ToUpper().Equals("MAX"))
                    {
                        if (strCR.Trim().ToUpper().Equals("LOW"))
                        {
                            strRMM = "Mod";
                        }
                        else if (strCR.Trim().ToUpper().Equals("SBM") || strCR.Trim().ToUpper().Equals("MAX") || strCR.Trim().ToUpper().Equals("MOD"))
                        {
                            strRMM = "Max";
                        }
                    }
                    // With IR SBM, CR MAX gives Max, CR MOD gives SBM and CR LOW gives Mod; an
                    // unknown CR such as "HIGH" leaves the result empty.
                    if (strIR.Trim().ToUpper().Equals("SBM"))
                    {
                        if (strCR.Trim().ToUpper().Equals("MAX"))
                        {
                            strRMM = "Max";
                        }
                        else if (strCR.Trim().ToUpper().Equals("MOD"))
                        {
                            strRMM = "SBM";
                        }
                        else if (strCR.Trim().ToUpper().Equals("LOW") || strCR.Trim().ToUpper().Equals("SBM"))
                        {
                            strRMM = "Mod";
                        }
                    }
                    // With IR MOD, CR MAX or SBM gives Mod and CR LOW gives Low.
                    if (strIR.Trim().ToUpper().Equals("MOD"))
                    {
                        if (strCR.Trim().ToUpper().Equals("MAX") || strCR.Trim().ToUpper().Equals("SBM"))
                        {
                            strRMM = "Mod";
                        }
                        else if (strCR.Trim().ToUpper().Equals("LOW") || strCR.Trim().ToUpper().Equals("MOD"))
                        {
                            strRMM = "Low";
                        }
                    }
                    // With IR LOW, CR MAX or SBM gives Mod and CR MOD gives Low; for example IR
                    // "low" with CR "Max" returns "Mod".
                    if (strIR.Trim().ToUpper().Equals("LOW"))
                    {
                        if (strCR.Trim().ToUpper().Equals("MAX") || strCR.Trim().ToUpper().Equals("SBM"))
                        {
                            strRMM = "Mod";
                        }
                        else if (strCR.Trim().ToUpper().Equals("LOW") || strCR.Trim().ToUpper().Equals("MOD"))
                        {
                            strRMM = "Low";
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
            // Callers must treat an empty string as "no recommendation", since missing input,
            // unknown levels and errors all end here with it.
            return strRMM;
        }

        #endregion Overall Audit Summary FS Risk Submodule

        #region Audit Relavant Flow FS Audit Relevant Submodule

        /// <summary>
        /// Find Audit Program
        /// </summary>
        /// <param name="strAuditareaName"></param>
        /// <returns></returns>
        protected virtual IObjectAuditProgramContainer FindAuditprogram(string strAuditareaName)
        {
            try
            {
                // The category comes from the data binding of the OverallAuditAreas collection and
                // selects which audit program container list is searched.
                string strCatgory = string.Empty;
                // An empty or null name skips the search and returns null.
                if (!string.IsNullOrEmpty(strAuditareaName))
                {
                    // The overall audit area list is read from the primary major container list
                    // for this title.
                    IObjectCollection collection = BinderDataStore.GetCollection(TitleID, "PRIMARYMAJORCONTAINERLIST", "OverallAuditAreas");

                    if (collection != null)
                    {
                        strCatgory = collection.Container.DataBindingInfo.MajorContainerList;

                        // Each overall audit area key names an audit program container; the first
                        // whose AuditAreaName matches, ignoring case and surrounding spaces, is
                        // returned.
                        foreach (IObject overallAuditAreas in collection.ObjectList)
                        {
                            // The lookup result is cast with "as", so a container of another type
                            // comes back as null; any exception during the scan is traced and ends
                            // the search with null.
                            IObjectAuditProgramContainer overallAuditareacontainer = BinderDataStore.GetAuditProgramContainerList(strCatgory).GetContainerByKey(TitleID, overallAuditAreas.Key) as IObjectAuditProgramContainer;

                            if (strAuditareaName.Trim().ToUpper().Equals(overallAuditareacontainer.AuditAreaName.Trim().ToUpper()))
                            {
                                return overallAuditareacontainer;
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
            // Null covers an empty name, a missing collection, no matching area and a traced
            // exception alike.
            return null;
        }

        /// <summary>
        /// Set Relevant Assertion container with risk related details
        /// </summary>
        /// <param name="objectProperty"></param>
        /// <param name="sigClassOfTxn"></param>
        /// <param name="sigAcc"></param>
        /// <param name="fraudRisk"></param>
        /// <param name="subTesting"></param>
        /// <param name="disclosure"></param>
        /// <param name="wpSourceDataStore"></param>
        protected virtual void SetRelAssertionContent(IObjectProperty objectProperty, string sigClassOfTxn, string sigAcc, string fraudRisk, string subTesting, string disclosure, WorkpaperDataStore wpSourceDataStore)
        {
            IObjectProperty objgselectedprop = null;
            string strrowkey = null;
            bool blnrecord = false;
            try
            {
                // A row is kept in the relevant assertions list when any one of the five flags
                // equals "X"; if all five differ, the row is removed.
                if (sigClassOfTxn.IsStringEqual("X") || sigAcc.IsStringEqual("X") || fraudRisk.IsStringEqual("X") || subTesting.IsStringEqual("X") || disclosure.IsStringEqual("X"))
                {
                    blnrecord = true;
                }
                // The target row reuses the source row's key, which is how the two containers stay
                // matched row for row.
                strrowkey = objectProperty.ParentPropertyList.ParentRow.Key;
                // The target collection is resolved in the same title and major container list as
                // the source property.
                IObjectCollection objReleventassertion = BinderDataStore.GetCollection(objectProperty.MainObjectCollection.Container.TitleID, objectProperty.MainObjectCollection.Container.MajorContainerList, "AuditareaRelevantAssertions");
                IObject objTargetRow = objReleventassertion.ObjectList.SearchBasedOnKey(strrowkey);
                if (blnrecord)
                {
                    // A missing row is created, added and only then given its rules by BuildRule;
                    // an existing row is reused so its other cells keep their values.
                    if (objTargetRow == null)
                    {
                        objTargetRow = objReleventassertion.ObjectList.NewRow(strrowkey, strrowkey);
                        objReleventassertion.ObjectList.Add(objTargetRow);
                        objTargetRow.BuildRule();
                    }
                    // The AuditAreaName cell receives the value of the source row's "name" cell; a
                    // target row without that cell is left unchanged.
                    objgselectedprop = objTargetRow.SearchCellsBasedOnKey("AuditAreaName");
                    if (objgselectedprop != null)
                    {
                        objgselectedprop.Value = objectProperty.ParentPropertyList.ParentRow.SearchCellsBasedOnKey("name").Value;
                    }
                    // Flow information is recorded only when a workpaper store is given, pointing
                    // the AuditAreaName cell back at the source "name" property with
                    // FlowType.ImportWizard.
                    if (wpSourceDataStore != null)
                    {
                        BinderDataStore.UpdateSourceDataFlowInformation(objTargetRow, "AuditAreaName", wpSourceDataStore, objectProperty.ParentPropertyList.SearchBasedOnKey("name"), "name", FlowType.ImportWizard, true);
                    }
                }
                else
                {
                    // With no flag set, the matching row is removed if it exists; a missing row
                    // needs no action.
                    if (objTargetRow != null)
                    {
                        objReleventassertion.ObjectList.Remove(objTargetRow);
                    }
                }
                // Sorting runs after both adding and removing, so the list order is restored
                // either way.
                SortAuditRelatedContent(objReleventassertion);
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }

        }

        /// <summary>
        /// Set values in relevent assertion
        /// </summary>
        /// <param name="arrParameters"></param>
        protected virtual void SetRelAssertionContentKBA503(params object[] arrParameters)
        {
            IObjectProperty objgselectedprop = null;
            string strrowkey = null;
            try
            {
                // Only the first parameter is read, and it is expected to be an IObjectProperty;
                // any further parameters are ignored.
                IObjectProperty objectProperty = arrParameters[0] as IObjectProperty;
                // Work is done only while the source row is still in its own collection, so a row
                // already removed from its source produces no memo entry.
                if (objectProperty.MainObjectCollection.ObjectList.Contains(objectProperty.ParentPropertyList.ParentRow))
                {
                    // The workpaper store is found from the source property's own collection
                    // rather than passed in.
                    WorkpaperDataStore wpSourceDataStore = BinderDataStore.WorkpaperDataStores.GetWorkPaperByObjectCollection(objectProperty.MainObjectCollection);

                    strrowkey = objectProperty.ParentPropertyList.ParentRow.Key;
                    // The target here is the "IRDocumentMemo" collection, and unlike the
                    // flag-driven methods a row is created whenever it is missing.
                    IObjectCollection objReleventassertion = BinderDataStore.GetCollection(objectProperty.MainObjectCollection.Container.TitleID, objectProperty.MainObjectCollection.Container.MajorContainerList, "IRDocumentMemo");
                    IObject objTargetRow = objReleventassertion.ObjectList.SearchBasedOnKey(strrowkey);
                    IObjectProperty assertionPrpoerty = null;
                    if (objTargetRow == null)
                    {
                        objTargetRow = objReleventassertion.ObjectList.NewRow(strrowkey, strrowkey);
                        objReleventassertion.ObjectList.Add(objTargetRow);
                        objTargetRow.BuildRule();
                    }
                    // The "text1" cell gets the audit area name, plus the assertion in parentheses
                    // when the Assertion cell differs from its default; AuditAreaName "Cash" with
                    // Assertion "Existence" gives "Cash (Existence )".
                    objgselectedprop = objTargetRow.SearchCellsBasedOnKey("text1");
                    if (objgselectedprop != null)
                    {
                        assertionPrpoerty = objectProperty.ParentPropertyList.ParentRow.SearchCellsBasedOnKey("Assertion");
                        if (assertionPrpoerty.Value.IsStringEqual(assertionPrpoerty.DefaultValue))
                        {
                            objgselectedprop.Value = objectProperty.ParentPropertyList.ParentRow.SearchCellsBasedOnKey("AuditAreaName").Value;
                        }
                        else
                        {
                            objgselectedprop.Value = objectProperty.ParentPropertyList.ParentRow.SearchCellsBasedOnKey("AuditAreaName").Value + " (" + assertionPrpoerty.Value + " )";
                        }
                    }
                    // With a store, flow information links "text1" to the Assertion property;
                    // without one, the row just found or built is removed again, so the memo keeps
                    // rows only for sources tied to a workpaper.
                    if (wpSourceDataStore != null)
                    {
                        BinderDataStore.UpdateSourceDataFlowInformation(objTargetRow, "text1", wpSourceDataStore, assertionPrpoerty, assertionPrpoerty.Key, FlowType.ImportWizard, true);
                    }
                    else
                    {
                        if (objTargetRow != null)
                        {
                            objReleventassertion.ObjectList.Remove(objTargetRow);
                        }
                    }
                    // The memo list is sorted after the row is written or removed.
                    SortAuditRelatedContent(objReleventassertion);
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        /// <summary>
        /// Set Reconciliation process container with the risk related details
        /// </summary>
        /// <param name="objectProperty"></param>
        /// <param name="sigClassOfTxn"></param>
        /// <param name="sigAcc"></param>
        /// <param name="fraudRisk"></param>
        /// <param name="subTesting"></param>
        /// <param name="disclosure"></param>
        /// <param name="wpSourceDataStore"></param>
        protected virtual void SetReconciliationContent(IObjectProperty objectProperty, string sigClassOfTxn, string sigAcc, string fraudRisk, string subTesting, string disclosure, WorkpaperDataStore wpSourceDataStore)
        {
            IObjectProperty objgselectedprop = null;
            string strrowkey = null;
            bool blnrecord = false;
            try
            {
                // A reconciliation row is kept only for a significant account that is not also a
                // significant class of transactions: sigAcc "X" with sigClassOfTxn "X" removes the
                // row.
                if (!sigClassOfTxn.IsStringEqual("X") && sigAcc.IsStringEqual("X"))
                {
                    blnrecord = true;
                }
                strrowkey = objectProperty.ParentPropertyList.ParentRow.Key;
                // The target is the "ReconciliationProcess" collection of the same title and major
                // container list, keyed by the source row's key.
                IObjectCollection objReleventassertion = BinderDataStore.GetCollection(objectProperty.MainObjectCollection.Container.TitleID, objectProperty.MainObjectCollection.Container.MajorContainerList, "ReconciliationProcess");
                IObject objTargetRow = objReleventassertion.ObjectList.SearchBasedOnKey(strrowkey);
                if (blnrecord)
                {
                    if (objTargetRow == null)
                    {
                        objTargetRow = objReleventassertion.ObjectList.NewRow(strrowkey, strrowkey);
                        objReleventassertion.ObjectList.Add(objTargetRow);
                        objTargetRow.BuildRule();
                    }
                    // The MaterialAccount cell receives the source row's name and, when a store is
                    // given, a flow link back to the "name" property.
                    objgselectedprop = objTargetRow.SearchCellsBasedOnKey("MaterialAccount");
                    if (objgselectedprop != null)
                    {
                        objgselectedprop.Value = objectProperty.ParentPropertyList.ParentRow.SearchCellsBasedOnKey("name").Value;
                    }
                    if (wpSourceDataStore != null)
                    {
                        BinderDataStore.UpdateSourceDataFlowInformation(objTargetRow, "MaterialAccount", wpSourceDataStore, objectProperty.ParentPropertyList.SearchBasedOnKey("name"), "name", FlowType.ImportWizard, true);
                    }
                }
                else
                {
                    if (objTargetRow != null)
                    {
                        objReleventassertion.ObjectList.Remove(objTargetRow);
                    }
                }
                // The reconciliation list is sorted after the row is added, updated or removed.
                SortAuditRelatedContent(objReleventassertion);
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }

        }

        /// <summary>
        /// Set Risk Related Control Content
        /// </summary>
        /// <param name="objectProperty"></param>
        /// <param name="sigClassOfTxn"></param>
        /// <param name="sigAcc"></param>
        /// <param name="fraudRisk"></param>
        /// <param name="subTesting"></param>
        /// <param name="disclosure"></param>
        /// <param name="wpSourceDataStore"></param>
        protected virtual void SetRiskRelatedControlContent(IObjectProperty objectProperty, string sigClassOfTxn, string sigAcc, string fraudRisk, string subTesting, string disclosure, WorkpaperDataStore wpSourceDataStore)
        {
            string strrowkey = null;
            IObjectProperty objgselectedprop = null;
            bool blnrecord = false;
            try
            {
                // The row is kept when the fraud risk or substantive testing flag is "X"; the
                // fraud risk value is trimmed before the compare, while the substantive testing
                // value is not.
                if (fraudRisk.Trim().IsStringEqual("X") || subTesting.IsStringEqual("X"))
                {
                    blnrecord = true;
                }
                strrowkey = objectProperty.ParentPropertyList.ParentRow.Key;
                // The target is this audit area's "RiskRelatedControls" collection, keyed by the
                // source row's key.
                IObjectCollection objReleventassertion = BinderDataStore.GetCollection(objectProperty.MainObjectCollection.Container.TitleID, objectProperty.MainObjectCollection.Container.MajorContainerList, "RiskRelatedControls");
                IObject objTargetRow = objReleventassertion.ObjectList.SearchBasedOnKey(strrowkey);
                if (blnrecord)
                {
                    if (objTargetRow == null)
                    {
                        objTargetRow = objReleventassertion.ObjectList.NewRow(strrowkey, strrowkey);
                        objReleventassertion.ObjectList.Add(objTargetRow);
                        objTargetRow.BuildRule();
                    }
                    // The SpecificRiskAuditarea cell receives the source row's name, and later
                    // serves as the flow source for the transaction cycle copies.
                    objgselectedprop = objTargetRow.SearchCellsBasedOnKey("SpecificRiskAuditarea");
                    if (objgselectedprop != null)
                    {
                        objgselectedprop.Value = objectProperty.ParentPropertyList.ParentRow.SearchCellsBasedOnKey("name").Value;
                    }
                    if (wpSourceDataStore != null)
                    {
                        BinderDataStore.UpdateSourceDataFlowInformation(objTargetRow, "SpecificRiskAuditarea", wpSourceDataStore, objectProperty.ParentPropertyList.SearchBasedOnKey("name"), "name", FlowType.ImportWizard, true);
                    }
                }
                else
                {
                    if (objTargetRow != null)
                    {
                        objReleventassertion.ObjectList.Remove(objTargetRow);
                    }
                    // When the flags no longer call for a row, the source row's specific risk
                    // values are also reset, even if no target row existed.
                    ResetValuesinRiskrelatedSpecificRisks(objectProperty.ParentPropertyList.ParentRow);
                }
                // The risk related control list is sorted after either branch.
                SortAuditRelatedContent(objReleventassertion);
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }

        }

        /// <summary>
        /// Set Disclosure Content
        /// </summary>
        /// <param name="objectProperty"></param>
        /// <param name="sigClassOfTxn"></param>
        /// <param name="sigAcc"></param>
        /// <param name="fraudRisk"></param>
        /// <param name="subTesting"></param>
        /// <param name="disclosure"></param>
        /// <param name="wpSourceDataStore"></param>
        protected virtual void SetDisclosureContent(IObjectProperty objectProperty, string sigClassOfTxn, string sigAcc, string fraudRisk, string subTesting, string disclosure, WorkpaperDataStore wpSourceDataStore)
        {
            string strrowkey = null;
            IObjectProperty objgselectedprop = null;
            bool blnrecord = false;
            try
            {
                // Only the disclosure flag decides whether a significant disclosure row exists;
                // the other four flags are not used here.
                if (disclosure.IsStringEqual("X"))
                {
                    blnrecord = true;
                }
                strrowkey = objectProperty.ParentPropertyList.ParentRow.Key;
                // The target is the "SigDisclosures" collection, keyed by the source row's key.
                IObjectCollection objReleventassertion = BinderDataStore.GetCollection(objectProperty.MainObjectCollection.Container.TitleID, objectProperty.MainObjectCollection.Container.MajorContainerList, "SigDisclosures");
                IObject objTargetRow = objReleventassertion.ObjectList.SearchBasedOnKey(strrowkey);
                if (blnrecord)
                {
                    if (objTargetRow == null)
                    {
                        objTargetRow = objReleventassertion.ObjectList.NewRow(strrowkey, strrowkey);
                        objReleventassertion.ObjectList.Add(objTargetRow);
                        objTargetRow.BuildRule();
                    }
                    // The disclosure name goes into the "text1" cell, with a flow link to the
                    // source "name" property when a store is given.
                    objgselectedprop = objTargetRow.SearchCellsBasedOnKey("text1");
                    if (objgselectedprop != null)
                    {
                        objgselectedprop.Value = objectProperty.ParentPropertyList.ParentRow.SearchCellsBasedOnKey("name").Value;
                    }
                    if (wpSourceDataStore != null)
                    {
                        BinderDataStore.UpdateSourceDataFlowInformation(objTargetRow, "text1", wpSourceDataStore, objectProperty.ParentPropertyList.SearchBasedOnKey("name"), "name", FlowType.ImportWizard, true);
                    }
                }
                else
                {
                    if (objTargetRow != null)
                    {
                        objReleventassertion.ObjectList.Remove(objTargetRow);
                    }
                }
                // The disclosure list is sorted after the row is added, updated or removed.
                SortAuditRelatedContent(objReleventassertion);
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }

        }

        /// <summary>
        /// Set TransCycle Risk Related Control Content
        /// </summary>
        /// <param name="objectProperty"></param>
        /// <param name="sigClassOfTxn"></param>
        /// <param name="sigAcc"></param>
        /// <param name="fraudRisk"></param>
        /// <param name="subTesting"></param>
        /// <param name="disclosure"></param>
        /// <param name="wpSourceDataStore"></param>
        protected virtual void SetTransCycleRiskRelatedControlContent(IObjectProperty objectProperty, string sigClassOfTxn, string sigAcc, string fraudRisk, string subTesting, string disclosure, WorkpaperDataStore wpSourceDataStore)
        {
            string strrowkey = null;
            IObjectProperty objgselectedprop = null;
            bool blnrecord = false;
            // The transaction cycle keys are computed before the try block, so an exception from
            // this lookup reaches the caller instead of being traced.
            List<string> transcycleContainers = GetTargetTransCycleContainers(objectProperty.ParentKey());
            try
            {
                // A cycle row requires the significant class of transactions flag and, in
                // addition, either the fraud risk or the substantive testing flag.
                if (sigClassOfTxn.IsStringEqual("X"))
                {
                    if (fraudRisk.Trim().IsStringEqual("X") || subTesting.IsStringEqual("X"))
                    {
                        blnrecord = true;
                    }
                }
                strrowkey = objectProperty.ParentPropertyList.ParentRow.Key;

                // The same add or remove decision is applied to the RiskRelatedControls list of
                // every target transaction cycle.
                foreach (var transtemp in transcycleContainers)
                {
                    // This overload takes the major container list first and a "TRANSACTIONCYCLE"
                    // path with the cycle key, so each cycle has its own list.
                    IObjectCollection objReleventassertion = BinderDataStore.GetCollection(objectProperty.MainObjectCollection.Container.MajorContainerList, objectProperty.MainObjectCollection.Container.TitleID, "TRANSACTIONCYCLE", transtemp, "RiskRelatedControls");
                    IObject objTargetRow = objReleventassertion.ObjectList.SearchBasedOnKey(strrowkey);
                    if (blnrecord)
                    {
                        if (objTargetRow == null)
                        {
                            objTargetRow = objReleventassertion.ObjectList.NewRow(strrowkey, strrowkey);
                            objReleventassertion.ObjectList.Add(objTargetRow);
                            objTargetRow.BuildRule();
                        }
                        objgselectedprop = objTargetRow.SearchCellsBasedOnKey("SpecificRiskAuditarea");
                        if (objgselectedprop != null)
                        {
                            objgselectedprop.Value = objectProperty.ParentPropertyList.ParentRow.SearchCellsBasedOnKey("name").Value;
                        }
                        if (wpSourceDataStore != null)
                        {
                            // The flow source is the SpecificRiskAuditarea cell of the audit
                            // area's own RiskRelatedControls row with the same key, which
                            // SetRiskRelatedControlContent maintains; if that row does not exist
                            // yet, no flow information is written.
                            IObject ObjRowSelected1 = BinderDataStore.GetCollection(TitleID, objectProperty.MainObjectCollection.Container.MajorContainerList, "RiskRelatedControls").ObjectList.SearchBasedOnKey(strrowkey);
                            if (ObjRowSelected1 != null)
                            {
                                IObjectProperty objProperty = ObjRowSelected1.SearchCellsBasedOnKey("SpecificRiskAuditarea");
                                BinderDataStore.UpdateSourceDataFlowInformation(objTargetRow, "SpecificRiskAuditarea", wpSourceDataStore, objProperty, "SpecificRiskAuditarea", FlowType.ImportWizard, true);
                            }
                        }
                        // The specific risks are read from the source audit area, addressed by the
                        // source row's key under the primary major container list.
                        IObjectCollection RiskRelatedSpecificrisks = BinderDataStore.GetCollection("PRIMARYMAJORCONTAINERLIST",
                                                                                       objectProperty.MainObjectCollection.Container.TitleID,
                                                                                       "AUDITAREA",
                                                                                       objectProperty.ParentPropertyList.ParentRow.Key,
                                                                                       "RiskRelatedSpecificrisks");
                        if (RiskRelatedSpecificrisks != null)
                        {
                            foreach (IObject riskspecificRec in RiskRelatedSpecificrisks.ObjectList)
                            {
                                // Each specific risk starts out enabled for the current cycle and
                                // is turned off only by the cash rules below.
                                bool enableCash = true;
                                // The cycle's control row is looked up again by the same key for
                                // each specific risk; the child rows below are added to it.
                                IObject riskRelatedControlObj =
                                    BinderDataStore.GetCollection(objectProperty.MainObjectCollection.Container.MajorContainerList,
                                                                            objectProperty.MainObjectCollection.Container.TitleID,
                                                                            "TRANSACTIONCYCLE",
                                                                             transtemp,
                                                                            "RiskRelatedControls").ObjectList.SearchBasedOnKey(strrowkey);
                                // The risk detail supplies the CashReceipts and CashDisbursements
                                // flags used to filter cash-related cycles.
                                RiskDetail risk = GetRiskDetail(riskspecificRec.Key, false);
                                // For "cash" and "OTHREV" parents, a risk is kept out of
                                // OVERALL_TC_CASHRCPTS unless its detail has CashReceipts, and out
                                // of OVERALL_TC_AP unless it has CashDisbursements; a missing
                                // detail leaves it enabled.
                                if (objectProperty.ParentKey().IsStringEqual("cash") || objectProperty.ParentKey().IsStringEqual("OTHREV"))
                                {
                                    if (transtemp.IsStringEqual("OVERALL_TC_CASHRCPTS") && risk != null && !risk.CashReceipts)
                                        enableCash = false;
                                    if (transtemp.IsStringEqual("OVERALL_TC_AP") && risk != null && !risk.CashDisbursements)
                                        enableCash = false;
                                }

                                if (riskRelatedControlObj != null)
                                {
                                    // A disabled risk is skipped, so a child row made for it
                                    // earlier is left as it is.
                                    if (enableCash && riskRelatedControlObj.ChildObjectList != null)
                                    {
                                        // One child row per specific risk, keyed by the risk key,
                                        // is created when missing and given its rules after being
                                        // added.
                                        IObject specificRiskObj = riskRelatedControlObj.ChildObjectList.SearchBasedOnKey(riskspecificRec.Key);
                                        if (specificRiskObj == null)
                                        {
                                            specificRiskObj = riskRelatedControlObj.ChildObjectList.NewRow(riskspecificRec.Key, riskspecificRec.Key);
                                            riskRelatedControlObj.ChildObjectList.Add(specificRiskObj);
                                            specificRiskObj.BuildRule();
                                        }
                                        // The name cell copies both the value and the SourceData
                                        // of the specific risk; the cells that follow copy the
                                        // value only.
                                        IObjectProperty riskPropety = specificRiskObj.SearchCellsBasedOnKey("name");
                                        IObjectProperty RiskRecprop = riskspecificRec.SearchCellsBasedOnKey("name");
                                        if (riskPropety != null && RiskRecprop != null)
                                        {
                                            riskPropety.Value = RiskRecprop.Value;
                                            riskPropety.SourceData = RiskRecprop.SourceData;
                                        }
                                        // Each later cell is copied only when both the child row
                                        // and the specific risk have a cell with that key.
                                        riskPropety = specificRiskObj.SearchCellsBasedOnKey("typeofrisk");
                                        RiskRecprop = riskspecificRec.SearchCellsBasedOnKey("typeofrisk");
                                        if (riskPropety != null && RiskRecprop != null)
                                        {
                                            riskPropety.Value = RiskRecprop.Value;
                                        }
                                        riskPropety = specificRiskObj.SearchCellsBasedOnKey("internalcontrols");
                                        RiskRecprop = riskspecificRec.SearchCellsBasedOnKey("internalcontrols");
                                        if (riskPropety != null && RiskRecprop != null)
                                        {
                                            riskPropety.Value = RiskRecprop.Value;
                                        }
                                        riskPropety = specificRiskObj.SearchCellsBasedOnKey("furtherunderstanding");
                                        RiskRecprop = riskspecificRec.SearchCellsBasedOnKey("furtherunderstanding");
                                        if (riskPropety != null && RiskRecprop != null)
                                        {
                                            riskPropety.Value = RiskRecprop.Value;
                                        }
                                        riskPropety = specificRiskObj.SearchCellsBasedOnKey("controlsdesignedeffectively");
                                        RiskRecprop = riskspecificRec.SearchCellsBasedOnKey("controlsdesignedeffectively");
                                        if (riskPropety != null && RiskRecprop != null)
                                        {
                                            riskPropety.Value = RiskRecprop.Value;
                                        }
                                        riskPropety = specificRiskObj.SearchCellsBasedOnKey("proceduresperformed");
                                        RiskRecprop = riskspecificRec.SearchCellsBasedOnKey("proceduresperformed");
                                        if (riskPropety != null && RiskRecprop != null)
                                        {
                                            riskPropety.Value = RiskRecprop.Value;
                                        }
                                        riskPropety = specificRiskObj.SearchCellsBasedOnKey("reference");
                                        RiskRecprop = riskspecificRec.SearchCellsBasedOnKey("reference");
                                        if (riskPropety != null && RiskRecprop != null)
                                        {
                                            riskPropety.Value = RiskRecprop.Value;
                                        }
                                        riskPropety = specificRiskObj.SearchCellsBasedOnKey("controlsimplemented");
                                        RiskRecprop = riskspecificRec.SearchCellsBasedOnKey("controlsimplemented");
                                        if (riskPropety != null && RiskRecprop != null)
                                        {
                                            riskPropety.Value = RiskRecprop.Value;
                                        }
                                        // The "selected" cell is copied last, mirroring the
                                        // specific risk's selection into the cycle child row.
                                        riskPropety = specificRiskObj.SearchCellsBasedOnKey("selected");
                                        RiskRecprop = riskspecificRec.SearchCellsBasedOnKey("selected");
                                        if (riskPropety != null && RiskRecprop != null)
                                        {
                                            riskPropety.Value = RiskRecprop.Value;
                                        }
                                    }
                                }
                            }
                        }
                    }
                    else
                    {
                        // When the flags do not call for a cycle row, an existing one is removed
                        // from this cycle's list.
                        if (objTargetRow != null)
                        {
                            objReleventassertion.ObjectList.Remove(objTargetRow);
                        }
                    }
                    // Each cycle's list is sorted right after it is processed, before the next
                    // cycle is handled.
                    SortAuditRelatedContent(objReleventassertion);
                }

            }
            catch (Exception ex)
            {
                // A traced exception stops the loop, so cycles after the failing one are not
                // updated.
                GaldalinTrace.WriteException(ex);
            }

        }

        #endregion Audit Relavant FS Audit Relevant Submodule
    }

}
