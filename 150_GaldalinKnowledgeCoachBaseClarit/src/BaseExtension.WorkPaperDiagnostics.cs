/*
 * Builds workpaper and risk diagnostics on binder cells and writes risk details into
 * significant-matter tables. Each method reads rows through the cell and collection interfaces and
 * checks them against the binder's workpaper stores in BinderDataStore. It then attaches
 * DiagnosticData entries to the relevant cell. Except for the risk-completeness check, each
 * generator first removes its own diagnostic type from the cells it touches and then rebuilds it,
 * so running it again does not stack duplicates. Two generators take a copy of the existing
 * diagnostics before that removal, so a diagnostic the user deleted stays suppressed when it is
 * rebuilt with the same ID. Every method catches all exceptions and writes them to GaldalinTrace
 * instead of passing them to the caller.
 */
using System;
using System.Linq;
using System.Windows.Forms;

using Galdalin.CommonLibrary.Tracing;
using Galdalin.KnowledgeCoach.Interface;

namespace Galdalin.KnowledgeCoach.Base.Clarity.Extension
{
    public partial class BaseExtension : IKnowledgeCoachTitleExtension4
    {
        #region Methods

        /// <summary>
        /// For each row, flags every cycle or workpaper selected in its CtrlConTestWp cell whose
        /// mapped workpaper is not in the binder, using the cached title definitions for the
        /// message text.
        /// </summary>
        protected virtual void GenerateKBAMissingWorkPaperDiagnostics(IObjectProperty property)
        {
            try
            {
                // The definitions are loaded from the content library on the first call only and
                // reused afterwards; later calls in the same instance never refresh them.
                if (CachedTitleWorkpaperDefinations == null)
                {
                    CachedTitleWorkpaperDefinations = this.BinderDataStore.GetWorkpaperDefinationsFromContentLibrary(this.TitleID);
                }

                if (property.MainObjectCollection.ObjectList.Count > 0)
                {
                    foreach (IObject mainObject in property.MainObjectCollection.ObjectList)
                    {
                        // The Name cell supplies only the row label in the message; the
                        // CtrlConTestWp cell holds the selection and receives the diagnostics.
                        IObjectProperty objProp = mainObject.SearchCellsBasedOnKey("Name");
                        IObjectProperty prop = mainObject.SearchCellsBasedOnKey("CtrlConTestWp");
                        // The copy is taken before RemoveByType below, so the IsDeleted flags of
                        // earlier diagnostics can still be read when deciding whether to add one
                        // again.
                        DiagnosticData[] diagnosticList = (prop.DiagnosticList).ToArray();

                        // The cell value is a floatie-separated string, and each entry becomes one
                        // identifier to check.
                        string[] selectedSignificantCyclesOrWorkpapers = CommonFunctions.ConvertFloatieStringToList(prop.Value);

                        string mappedWorkpaper = null;
                        //Removing System Diagnostics if any - They will be generated again
                        prop.DiagnosticList.RemoveByType(MissingWorkPapertype);

                        // When the cell still holds its default value, nothing is rebuilt, so the
                        // removal above leaves the cell with no missing-workpaper diagnostics.
                        if (!prop.Value.IsStringEqual(prop.DefaultValue))
                        {
                            foreach (string identifier in selectedSignificantCyclesOrWorkpapers)
                            {
                                // An identifier that maps to nothing (null or empty) is skipped
                                // without a diagnostic.
                                mappedWorkpaper = GetTransCycleID(identifier);

                                if (!string.IsNullOrEmpty(mappedWorkpaper))
                                {
                                    //check if the mapped workpaper is present in the binder
                                    if (this.BinderDataStore.WorkpaperDataStores.GetWorkpaperByContainerKey(this.TitleID, mainObject.MainObjectCollection.Container.MajorContainerList, mappedWorkpaper) == null)
                                    {
                                        // Reached only when no workpaper with the mapped key
                                        // exists under this row's major containers.
                                        DiagnosticData diagData = new DiagnosticData();

                                        // Only the first definition with a matching binding key is
                                        // used; if none matches, the diagnostic is still added but
                                        // its Description and OtherInformation stay unset.
                                        foreach (BaseWorkpaperDefinition bwd in CachedTitleWorkpaperDefinations)
                                        {
                                            if (bwd.DataBindingInfo.DataBindingKey.IsStringEqual(mappedWorkpaper))
                                            {
                                                diagData.Description = bwd.WorkpaperName + " is selected, for " + objProp.Value + " so you should add and complete workpaper ";
                                                diagData.OtherInformation = bwd.ReferenceTag;
                                                break;
                                            }
                                        }

                                        diagData.Type = MissingWorkPapertype;
                                        // Seeding the ID with the identifier gives each selected
                                        // entry its own stable ID across runs.
                                        diagData.ID = prop.GetDiagnosticsID(identifier + "MissingWP", diagData.Type);

                                        DiagnosticData data = null;
                                        try
                                        {
                                            // First throws when nothing matches; the catch only
                                            // traces it, so data stays null and the diagnostic is
                                            // added.
                                            data = diagnosticList.First(new Func<DiagnosticData, bool>(predicate => predicate.ID.Trim().ToUpper() == diagData.ID.Trim().ToUpper()));
                                        }
                                        catch
                                        {
                                            GaldalinTrace.WriteLine("Diagnostics is not found with same ID");
                                        }

                                        // A diagnostic is held back only when one with the same ID
                                        // (trimmed, case-insensitive) existed and had been marked
                                        // deleted.
                                        if (data == null || !data.IsDeleted)
                                        {
                                            prop.DiagnosticList.Add(diagData);
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception exc)
            {
                GaldalinTrace.WriteException(exc);
            }
        }

        /// <summary>
        /// Checks the strCell answer on each row against whether the workpaper tagged strWPKey
        /// exists. If it exists and no row says YES, every NO row gets the unnecessary diagnostic.
        /// If it is absent, every YES row gets the missing diagnostic. Example: rows NO, NO with
        /// the workpaper present give two unnecessary diagnostics; rows YES, NO give none.
        /// </summary>
        protected virtual void GenerateMappingUnnecessaryWPDiagnostics(IObjectProperty property, String strCell, String strWPKey, String missingRuleId, String unnecessaryRuleID)
        {
            try
            {
                bool isCellValueNO = false;
                if (property.MainObjectCollection.ObjectList.Count > 0)
                {
                    // The lookup uses the container's trimmed TitleID, not this.TitleID.
                    WorkpaperDataStore wp = BinderDataStore.WorkpaperDataStores.GetWorkpaperByReferenceTag(property.MainObjectCollection.Container.TitleID.Trim(), strWPKey);

                    foreach (IObject mainObject in property.MainObjectCollection.ObjectList)
                    {
                        // isCellValueNO becomes true as soon as any row's cell reads YES after
                        // trimming and upper-casing, and the loop stops there.
                        if (mainObject.SearchCellsBasedOnKey(strCell).Value.Trim().ToUpper() == "YES")
                        {
                            isCellValueNO = true;
                            break;
                        }
                    }

                    // Both diagnostics are built once from their rule IDs, and the same instances
                    // are passed for every row.
                    DiagnosticData missingDiag = BinderDataStore.CreateDiagnosticsData(TitleID, property, missingRuleId);
                    DiagnosticData unnecessaryWPDiag = BinderDataStore.CreateDiagnosticsData(TitleID, property, unnecessaryRuleID);

                    foreach (IObject mainObject in property.MainObjectCollection.ObjectList)
                    {
                        IObjectProperty prop = mainObject.SearchCellsBasedOnKey(strCell);
                        // Both types are cleared on every row before either can be added again, so
                        // an answer that changed since the last run loses its stale diagnostic.
                        prop.DiagnosticList.RemoveByType(unnecessaryWPDiag.Type);
                        prop.DiagnosticList.RemoveByType(missingDiag.Type);
                        if (wp != null)
                        {
                            // Answers other than YES or NO, such as an empty cell, never produce a
                            // diagnostic.
                            if (prop.Value.Trim().ToUpper() == "NO" && !isCellValueNO)
                            {
                                BinderDataStore.AddDiagnosticData(prop, unnecessaryWPDiag, "UnnecessaryWP");
                            }
                        }
                        else
                        {
                            if (prop.Value.Trim().ToUpper() == "YES")
                            {
                                BinderDataStore.AddDiagnosticData(prop, missingDiag, "MissingWP");
                            }
                        }
                    }

                }

            }
            catch (Exception exc)
            {
                GaldalinTrace.WriteException(exc);
            }

        }

        /// <summary>
        /// Marks each sibling row that has no workpaper bound to its key for this title with the
        /// ruleID diagnostic, placed on the row's rowKeyToSearch cell.
        /// </summary>
        protected virtual void GenerateMissingWorkPaperDiagnosticsForSerOrg(IObjectProperty property, string rowKeyToSearch, string ruleID)
        {
            try
            {
                // listIAS holds every row of the list that owns the row containing property.
                ObjectList listIAS = property.ParentPropertyList.ParentRow.ParentObjectList;

                DiagnosticData missingWPDiag = BinderDataStore.CreateDiagnosticsData(TitleID, property, ruleID);

                foreach (IObject obj in listIAS)
                {
                    // The key match is exact and case-sensitive; if a row lacks that cell, the
                    // null result throws on the next line and the outer catch ends the whole loop.
                    IObjectProperty reportType = obj.PropertyList.Find(pred => pred.Key == rowKeyToSearch);
                    reportType.DiagnosticList.RemoveByType(missingWPDiag.Type);
                    //Missing Workpaper
                    if (BinderDataStore.WorkpaperDataStores.Find(predicate => predicate.DataBindingInfo.DataBindingKey.Trim().ToUpper() == obj.Key.Trim().ToUpper() && predicate.TitleID.Trim().ToUpper() == TitleID.Trim().ToUpper()) == null)
                    {
                        // The workpaper match compares the data-binding key with the row key and
                        // the title IDs, all trimmed and case-insensitive.
                        BinderDataStore.AddDiagnosticData(reportType, missingWPDiag, "MissingWP");
                    }
                }
            }
            catch (Exception exc)
            {
                GaldalinTrace.WriteException(exc);
            }

        }

        /// <summary>
        /// Flags each sibling row that has a bound workpaper but whose ReportType is none of three
        /// global values, telling the user the workpaper is no longer needed.
        /// </summary>
        protected virtual void GenerateUnnecessaryWorkPaperDiagnosticsForSerOrg(IObjectProperty property, string rowKeyToSearch, string ruleID)
        {
            try
            {
                ObjectList listIAS = property.ParentPropertyList.ParentRow.ParentObjectList;
                string type1 = string.Empty;
                string type2 = string.Empty;
                string disSec = string.Empty;

                // Each global value that has no DRE data stays an empty string.
                IDREData data = BinderDataStore.DataReferenceEngine.GetDREData("Global.typei", property.MainObjectCollection.Container);

                if (data != null)
                {
                    type1 = data.Value;
                }

                data = BinderDataStore.DataReferenceEngine.GetDREData("Global.typeii", property.MainObjectCollection.Container);

                if (data != null)
                {
                    type2 = data.Value;
                }

                data = BinderDataStore.DataReferenceEngine.GetDREData("Global.ChooseAnItem", property.MainObjectCollection.Container);

                if (data != null)
                {
                    disSec = data.Value;
                }

                foreach (IObject obj in listIAS)
                {
                    IObjectProperty reportType = obj.PropertyList.Find(pred => pred.Key == rowKeyToSearch);

                    // A new diagnostic is built for each row because its Description names that
                    // row's workpaper.
                    DiagnosticData unNecessaryWPDiag = BinderDataStore.CreateDiagnosticsData(TitleID, property, ruleID);
                    reportType.DiagnosticList.RemoveByType(unNecessaryWPDiag.Type);

                    WorkpaperDataStore wpDataStore = BinderDataStore.WorkpaperDataStores.Find(predicate => predicate.DataBindingInfo.DataBindingKey.Trim().ToUpper() == obj.Key.Trim().ToUpper() && predicate.TitleID.Trim().ToUpper() == TitleID.Trim().ToUpper());
                    // The ReportType comparisons are exact and case-sensitive, unlike the trimmed,
                    // upper-cased key match used to find the workpaper.
                    if (wpDataStore != null && obj.SearchCellsBasedOnKey("ReportType").Value != type1 && obj.SearchCellsBasedOnKey("ReportType").Value != type2 && obj.SearchCellsBasedOnKey("ReportType").Value != disSec)
                    {
                        unNecessaryWPDiag.Description = "The Report type that " + wpDataStore.WorkpaperName + " was associated with was removed and this workpaper is no longer needed in your binder.Remove the workpaper.";
                        BinderDataStore.AddDiagnosticData(reportType, unNecessaryWPDiag, "UNNECESSARYWP");
                    }
                }
            }
            catch (Exception exc)
            {
                GaldalinTrace.WriteException(exc);
            }

        }

        /// <summary>
        /// Returns the propertyKey cell of the objectKey row, or null when the row is absent or the
        /// lookup fails.
        /// </summary>
        protected virtual IObjectProperty GetDiagObjectProperty(ObjectList objectList, string objectKey, string propertyKey)
        {
            try
            {
                // Only the stored keys are trimmed and upper-cased, so callers must pass objectKey
                // and propertyKey already in upper case. First throws when no row matches, and
                // that path ends in the return null below.
                IObject current = objectList.First(pred => pred.Key.Trim().ToUpper() == objectKey);

                if (current != null)
                {
                    return current.PropertyList.Find(pred => pred.Key.Trim().ToUpper() == propertyKey);
                }
            }
            catch (Exception exc)
            {
                GaldalinTrace.WriteException(exc);
            }
            return null;
        }

        /// <summary>
        /// Flags workpapers bound to major containers whose audit area no longer appears in the
        /// audit-area tailoring answer.
        /// </summary>
        protected virtual void GenerateAudUnncessoryWorkPaperDiagnostics(IObjectProperty property)
        {
            try
            {
                // If the tailoring row or its ANSWER cell is absent, prop is null and the next
                // line throws into the outer catch, so no diagnostics are built.
                IObjectProperty prop = GetDiagObjectProperty(property.ParentPropertyList.ParentRow.ParentObjectList, "OVERALL_TQ_TAILORING_AUDITAREAS", "ANSWER");
                // As in the KBA check, the copy keeps the deleted flags from before the removal.
                DiagnosticData[] diagnosticList = (prop.DiagnosticList).ToArray();

                prop.DiagnosticList.RemoveByType(UnNecessaryWorkPapertype);

                // Only workpapers of this title whose binding type is MajorContainer are
                // considered.
                var auditAreaWorkpapers = BinderDataStore.WorkpaperDataStores.FindAll(pred => pred.DataBindingInfo.DataBindingTypeID == (int)DataBindingType.MajorContainer && pred.TitleID.Trim().ToUpper() == this.TitleID.Trim().ToUpper());

                if (auditAreaWorkpapers != null && auditAreaWorkpapers.Count > 0)
                {
                    foreach (WorkpaperDataStore dataStore in auditAreaWorkpapers)
                    {
                        // The container list is fetched up to three times per workpaper, once for
                        // each check and once for the lookup.
                        if (BinderDataStore.GetAuditProgramContainerList(dataStore.DataBindingInfo.MajorContainerList) != null && BinderDataStore.GetAuditProgramContainerList(dataStore.DataBindingInfo.MajorContainerList).Count > 0)
                        {
                            IObjectAuditProgramContainer auditProgramContainer = BinderDataStore.GetAuditProgramContainerList(dataStore.DataBindingInfo.MajorContainerList).Find(pred => pred.DataBindingInfo.DataBindingKey.Trim().ToUpper() == dataStore.DataBindingInfo.DataBindingKey.Trim().ToUpper()) as IObjectAuditProgramContainer;

                            // The test is an ordinal substring check on the whole answer text, so
                            // the area name counts as selected wherever it appears in it.
                            if (auditProgramContainer != null && !prop.Value.Contains(auditProgramContainer.AuditAreaName))
                            {
                                DiagnosticData diagData = new DiagnosticData();
                                diagData.Description = "The Audit area that workpaper " + dataStore.WorkpaperName + " was associated with was removed and this workpaper is no longer needed in your binder.  Remove the workpaper.";
                                diagData.Type = UnNecessaryWorkPapertype;
                                // The ID seed includes the workpaper's binding key, so one deletion by the
                                // user suppresses this diagnostic for that workpaper only.
                                diagData.ID = prop.GetDiagnosticsID(dataStore.DataBindingInfo.DataBindingKey + "AUDUNNECESSARYWPDIAGNOSTICS", diagData.Type);

                                DiagnosticData data = null;
                                try
                                {
                                    // The empty catch covers First finding no match, which leaves
                                    // data null.
                                    data = diagnosticList.First(new Func<DiagnosticData, bool>(predicate => predicate.ID.Trim().ToUpper() == diagData.ID.Trim().ToUpper()));
                                }
                                catch
                                {
                                }
                                if (data == null || !data.IsDeleted)
                                {
                                    prop.DiagnosticList.Add(diagData);
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception exc)
            {
                GaldalinTrace.WriteException(exc);
            }
        }

        /// <summary>
        /// Adds an incomplete-risk diagnostic to property when the risk found by its row identifier
        /// has a name but lacks required details; an unnamed risk is never flagged, and no earlier
        /// diagnostic is removed here.
        /// </summary>
        protected virtual void GenerateRiskInCompleteDiagnostics(IObjectProperty property)
        {
            try
            {
                // A null result, or a result that is not a RiskDetail, ends the method without a
                // diagnostic.
                RiskDetail riskDetail = GetRiskDetail(property.ParentPropertyList.ParentRow.Identifier) as RiskDetail;

                if (riskDetail != null)
                {
                    // A financial-statement risk needs only a planned response.
                    if (riskDetail.RiskLevelType == RiskType.Financial)
                    {
                        if (!string.IsNullOrEmpty(riskDetail.Name) && string.IsNullOrEmpty(riskDetail.PlannedResponse))
                        {
                            DiagnosticData missingWPDiag = this.BinderDataStore.CreateDiagnosticsData(this.TitleID, property, "IncompleteRiskDiagnostics");
                            this.BinderDataStore.AddDiagnosticData(property, missingWPDiag, "IncompleteRiskDiagnostics");
                        }
                    }
                    else
                    {
                        // Any other risk type needs both a comment and at least one entry in
                        // Types.
                        if (!string.IsNullOrEmpty(riskDetail.Name))
                        {
                            if (string.IsNullOrEmpty(riskDetail.Comment) || riskDetail.Types == null || riskDetail.Types.Count == 0)
                            {
                                DiagnosticData missingWPDiag = this.BinderDataStore.CreateDiagnosticsData(this.TitleID, property, "IncompleteRiskDiagnostics");
                                this.BinderDataStore.AddDiagnosticData(property, missingWPDiag, "IncompleteRiskDiagnostics");
                            }
                        }
                    }
                }
            }
            catch (Exception exc)
            {
                GaldalinTrace.WriteException(exc);
            }
        }

        /// <summary>
        /// Gets the parameters that are provided as the last element in the array collection
        /// </summary>
        /// <param name="arrParameters">The object array containing all parameters.</param>
        /// <returns>returns the input parameter as string else returns empty string</returns>
        protected virtual string GetExtensionParameter(object[] arrParameters)
        {
            try
            {
                // An empty array indexes -1 and a null last element fails on ToString; both are
                // traced, and the method returns an empty string.
                return arrParameters[arrParameters.Count() - 1].ToString();
            }
            catch (Exception exc)
            {
                GaldalinTrace.WriteException(exc);
            }
            return string.Empty;
        }

        /// <summary>
        /// Copies a risk into the financial-level or assertion-level significant-matter table of
        /// the primary major container, creating the row keyed by the risk ID if needed and
        /// recording where its description flows from.
        /// </summary>
        protected virtual void FlowRiskSigMatter(IObjectProperty sourceProprty, WorkpaperDataStore riskSouceWp, RiskDetail riskDetail)
        {
            try
            {
                IObjectCollection scopeAssertionTable = null;
                IObject scopeAssertion = null;
                IObjectProperty prop = null;

                string auditAreaEntry = null;

                if (riskDetail.RiskLevelType == RiskType.Financial)
                {
                    // Any type other than Financial reads the assertion table, but only Financial
                    // and Assertion fill the row below.
                    scopeAssertionTable = BinderDataStore.GetCollection(TitleID, "PRIMARYMAJORCONTAINERLIST", "SigFlowFinancialLevelRisks");
                }
                else
                {
                    scopeAssertionTable = BinderDataStore.GetCollection(TitleID, "PRIMARYMAJORCONTAINERLIST", "SigFlowAssertionLevelRisk");
                }

                scopeAssertion = scopeAssertionTable.ObjectList.SearchBasedOnKey(riskDetail.Id);

                if (scopeAssertion == null)
                {
                    // A new row is marked as a user entry, added to the list and then given its
                    // rules through BuildRule, so later cell lookups on it can succeed.
                    scopeAssertion = scopeAssertionTable.NewObject(riskDetail.Id, riskDetail.Id);
                    scopeAssertion.IsUserEntry = true;
                    scopeAssertionTable.ObjectList.Add(scopeAssertion);
                    scopeAssertion.BuildRule();
                }
                if (riskDetail.RiskLevelType == RiskType.Financial)
                {
                    prop = scopeAssertion.SearchCellsBasedOnKey("Description");
                    if (prop != null)
                    {
                        prop.Value = riskDetail.Description + " in the financial statement level risk table of KBA-502";
                    }

                    prop = scopeAssertion.SearchCellsBasedOnKey("RiskLevelType");
                    if (prop != null)
                    {
                        prop.Value = "Financial Statement Risk";
                    }

                    prop = scopeAssertion.SearchCellsBasedOnKey("specificriskauditarea");
                    if (prop != null)
                    {
                        // Financial-level risks are not tied to an audit area, so this cell is
                        // cleared.
                        prop.Value = string.Empty;
                    }

                    // The flow source is the riskname cell of the row that holds sourceProprty,
                    // recorded with FlowType.NoFlow.
                    BinderDataStore.UpdateSourceDataFlowInformation(scopeAssertion, "Description", riskSouceWp, sourceProprty.ParentPropertyList.ParentRow.SearchCellsBasedOnKey("riskname"), "riskname", FlowType.NoFlow, true);

                }
                else if (riskDetail.RiskLevelType == RiskType.Assertion)
                {
                    prop = scopeAssertion.SearchCellsBasedOnKey("Description");
                    if (prop != null)
                    {
                        prop.Value = riskDetail.Description + " in the assertion level risk table of KBA-502";
                    }

                    prop = scopeAssertion.SearchCellsBasedOnKey("RiskLevelType");
                    if (prop != null)
                    {
                        prop.Value = "Assertion Level Risk";
                    }

                    prop = scopeAssertion.SearchCellsBasedOnKey("SpecificRiskAuditarea");
                    if (prop != null)
                    {
                        // The audit area comes from the source cell's container, cast to an audit
                        // program container.
                        auditAreaEntry = (sourceProprty.MainObjectCollection.Container as IObjectAuditProgramContainer).AuditAreaName;

                        // Areas build up as a floatie-separated list. Example: with "Cash" stored,
                        // a risk from "Revenue" gives "Cash", separator, "Revenue"; when
                        // ContainsValue finds the area already among the split entries, the value
                        // is left unchanged.
                        if (string.IsNullOrEmpty(prop.Value))
                        {
                            prop.Value = auditAreaEntry;
                        }
                        else if (!ContainsValue(auditAreaEntry, prop.Value.Split(Constants.FloatieSeparator)))
                        {
                            prop.Value = prop.Value + Constants.FloatieSeparator + auditAreaEntry;
                        }
                    }

                    // Assertion risks take their flow source and source data from the first of
                    // their RiskRows; with no rows, only the text cells are updated.
                    if (riskDetail.RiskRows != null && riskDetail.RiskRows.Count > 0)
                    {
                        BinderDataStore.UpdateSourceDataFlowInformation(scopeAssertion, "Description", riskSouceWp, riskDetail.RiskRows[0].SearchCellsBasedOnKey("riskname"), "riskname", FlowType.NoFlow, true);
                        SetAssertionRiskSourceData(scopeAssertion.SearchCellsBasedOnKey("Description"), riskDetail.RiskRows[0]);
                    }
                }
            }
            catch (Exception exc)
            {
                GaldalinTrace.WriteException(exc);
            }
        }

        #endregion
    }
}
