/*
 * Keeps the links between risk rows and program step rows in a binder consistent, and gathers
 * risks into report lists. A program step stores its risks as separator-joined names in its
 * "Risks" cell, and a risk row stores its linked steps as a serialized data-flow list in the
 * SourceData of its "pslink" cell. The removal and rename methods walk the binder's audit areas,
 * find the affected program steps and rebuild their Risks text token by token.
 * RefreshProgramStepAssociation adds, updates or removes one entry in a target property's
 * serialized list and rebuilds its display text. The two GetCollected methods read financial-level
 * and assertion-level risk rows from this title's containers and attach drill-down details for the
 * risk workpaper and for each linked program step. Most methods log exceptions through
 * GaldalinTrace and rethrow them, but RemoveAuditAreaNameInRiskFlow and
 * RefreshProgramStepAssociation only log them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Galdalin.CommonLibrary.Tracing;
using Galdalin.KnowledgeCoach.Interface;

namespace Galdalin.KnowledgeCoach.Base.Extension
{
    /// <summary>
    /// BaseExtension
    /// Implementation of the default titles fuctionality that acts as the base class for all specific
    /// Title extension implementations
    /// Concrete titles derive from this class, overriding necessary function to extend default title behaviors
    /// </summary>
    public partial class BaseExtension : IKnowledgeCoachTitleExtension, IKnowledgeCoachTitleExtension1, IKnowledgeCoachTitleExtension2, IKnowledgeCoachTitleRiskExtension, IKnowledgeCoachTitleExtension3, IDisposable
    {
        #region Private and Protected Members
        #region ' IKnowledgeCoachTitleRiskExtension Methods '
        /// <summary>
        /// Remove Risk Link in program Steps
        /// </summary>
        protected virtual bool RemoveRiskLinkInProgramSteps(IObject riskRow)
        {
            try
            {
                IObjectCollection programStepList = null;
                // The audit area list is read once from the primary major container list, and each
                // area's ProgramSteps collection is fetched inside the loop.
                IObjectCollection auditAreaList = this.BinderDataStore.GetCollection(TitleID, "PRIMARYMAJORCONTAINERLIST", "OverallAuditAreas");
                DataFlowInformationList dataFlowInformationlist = new DataFlowInformationList();
                IObject programStep = null;

                string riskName = riskRow.SearchCellsBasedOnKey("name").Value;
                // Each deserialized entry names one linked program step through SourceData.RowKey,
                // which RefreshProgramStepAssociation sets to the step's key.
                dataFlowInformationlist.DeSerialize(riskRow.SearchCellsBasedOnKey("pslink").SourceData);
                if (dataFlowInformationlist.Count > 0)
                {
                    // Every link is looked up in every audit area, because the link itself does
                    // not record which area holds the step. A null result from SearchBasedOnKey
                    // means the step is in some other area.
                    foreach (IObject auditArea in auditAreaList.ObjectList)
                    {
                        programStepList = this.BinderDataStore.GetCollection(auditAreaList.Container.MajorContainerList, TitleID, "AUDITAREA", auditArea.Key, "ProgramSteps");
                        foreach (DataFlowInformation dataInfo in dataFlowInformationlist)
                        {
                            programStep = programStepList.ObjectList.SearchBasedOnKey(dataInfo.SourceData.RowKey);
                            if (programStep != null)
                            {
                                // The first false result stops the walk and is returned. The
                                // string overload below returns true or throws, so false can only
                                // come from an override.
                                if (!this.RemoveRiskLinkInProgramSteps(riskName, programStep))
                                {
                                    return false;
                                }
                            }

                        }
                    }
                }
                // True is also returned when pslink holds no entries, since there is nothing to
                // unlink.
                return true;
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                throw ex;
            }
        }

        /// <summary>
        /// Remove Risk link in programsteps 
        /// </summary>
        protected virtual bool RemoveRiskLinkInProgramSteps(string riskName, IObject psObj)
        {
            try
            {
                string[] riskText = null;
                string risks = String.Empty;
                risks = String.Empty;
                // The Risks cell is split on FloatieSeparator into separate risk names.
                riskText = psObj.SearchCellsBasedOnKey("Risks").Value.Split(new char[] { Constants.FloatieSeparator });
                // The cell is rewritten only when some token matches riskName through
                // IsStringEqual, so steps that do not list the risk are left untouched.
                if (riskText.Any(pred => pred.IsStringEqual(riskName)))
                {
                    for (int i = 0; i < riskText.Length; i++)
                    {
                        if (!riskText[i].IsStringEqual(riskName))
                        {
                            // Each kept token is trimmed and followed by a separator. For tokens
                            // A, B and C with B removed, this builds A, separator, C, separator.
                            risks += riskText[i].Trim() + Constants.FloatieSeparator;
                        }
                    }
                    risks = risks.Trim();
                    // TrimEnd drops the trailing separator from the loop, so the example above
                    // ends as A, separator, C.
                    risks = risks.TrimEnd(Constants.FloatieSeparator);
                    // When every token matched the removed risk, the cell goes back to its
                    // DefaultValue rather than being left as an empty string.
                    if (!string.IsNullOrEmpty(risks))
                    {
                        (psObj.SearchCellsBasedOnKey("Risks")).Value = risks;
                    }
                    else
                    {
                        (psObj.SearchCellsBasedOnKey("Risks")).Value =
                            psObj.SearchCellsBasedOnKey("Risks").DefaultValue;

                    }
                }
                return true;
            }
            catch (Exception ex)
            {
                // Exceptions are rethrown here without being logged; the callers that log are
                // responsible for tracing.
                throw ex;
            }
        }

        /// <summary>
        ///  Remove Audit Area Name in Risk Flow
        /// </summary>
        protected virtual void RemoveAuditAreaNameInRiskFlow(IObjectProperty objectProperty, string auditAreaText)
        {
            try
            {
                string value = null;
                // A null objectProperty skips the work. Contains is only a substring pre-check,
                // and the exact token comparison below decides what is removed. For example, area
                // "Cash" passes Contains on "Petty Cash", but that token is kept because it is not
                // equal to "Cash".
                if (objectProperty?.Value.Contains(auditAreaText) == true)
                {
                    value = string.Empty;
                    foreach (string text in objectProperty.Value.Split(new char[]
                        { Constants.FloatieSeparator }))
                    {
                        if (!text.IsStringEqual(auditAreaText))
                        {
                            // Unlike the risk-name methods, the kept tokens are not trimmed here,
                            // so their spacing is preserved.
                            value += text + Constants.FloatieSeparator;
                        }
                    }
                    // If every token matched, Value becomes an empty string; no default value is
                    // restored.
                    objectProperty.Value = value.TrimEnd(Constants.FloatieSeparator);
                }
            }
            catch (Exception ex)
            {
                // The exception is logged and swallowed, so callers continue with the property
                // unchanged or partly changed.
                GaldalinTrace.WriteException(ex);
            }
        }

        /// <summary>
        /// Set Assertion Risk Source Data
        /// </summary>
        protected virtual void SetAssertionRiskSourceData(IObjectProperty targetProp, IObject sourceObj)
        {
            // Properties with no SourceData are left alone.
            if (!string.IsNullOrEmpty(targetProp.SourceData))
            {
                DataFlowInformationList dataFlowInformationlist = new DataFlowInformationList();
                dataFlowInformationlist.DeSerialize(targetProp.SourceData);
                if (dataFlowInformationlist.Count > 0)
                {
                    // Only the first data-flow entry is pointed at the audit area that contains
                    // sourceObj's collection; any later entries are serialized back unchanged.
                    dataFlowInformationlist[0].SourceData.ContainerListKey = "AUDITAREA";
                    dataFlowInformationlist[0].SourceData.ContainerKey = sourceObj.MainObjectCollection.Container.Key;
                    targetProp.SourceData = dataFlowInformationlist.Serialize();
                }
            }
        }

        /// <summary>
        /// Updates RiskName in ProgramSteps
        /// </summary>
        protected virtual void UpDateRiskNameinProgramStep(string oldRiskName, RiskDetail riskDetail)
        {
            try
            {
                // A null riskDetail makes this a no-op.
                if (riskDetail != null)
                {
                    IObjectCollection auditAreaList = this.BinderDataStore.GetCollection(this.TitleID, "PRIMARYMAJORCONTAINERLIST", "OverallAuditAreas");
                    // Financial risks can appear in the program steps of any audit area, so every
                    // area is visited. Assertion risks are visited only in the areas listed in
                    // AuditAreaReleventAssertionList, and other risk types change nothing.
                    if (riskDetail.RiskLevelType == RiskType.Financial)
                    {
                        // Each audit area key is resolved to its container. Results that are not
                        // IObjectAuditProgramContainer become null through the as cast and are
                        // filtered out before CachedProgramSteps is read.
                        foreach (IObjectAuditProgramContainer auditAreaContainer in from IObject auditArea in auditAreaList.ObjectList
                                                                                    select this.BinderDataStore.GetAuditProgramContainerList(auditAreaList.Container.DataBindingInfo.MajorContainerList).
                                                                                    GetContainerByKey(this.TitleID, auditArea.Key) as IObjectAuditProgramContainer into auditAreaContainer
                                                                                    where auditAreaContainer != null
                                                                                    select auditAreaContainer)
                        {
                            UpDateRiskNameinProgramStep(oldRiskName, riskDetail.Name, auditAreaContainer.CachedProgramSteps);
                        }
                    }
                    else if (riskDetail.RiskLevelType == RiskType.Assertion)
                    {
                        foreach (AuditAreaReleventAssertion element in riskDetail.AuditAreaReleventAssertionList)
                        {
                            // This branch reads the ProgramSteps collection from the binder store
                            // instead of the cached steps used for financial risks.
                            UpDateRiskNameinProgramStep(oldRiskName, riskDetail.Name, this.BinderDataStore.GetCollection(auditAreaList.Container.DataBindingInfo.MajorContainerList, this.TitleID, "AUDITAREA", element.AuditArea.Key, "ProgramSteps"));
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                throw ex;
            }
        }

        /// <summary>
        /// Updates RiskName in ProgramSteps
        /// </summary>
        protected virtual void UpDateRiskNameinProgramStep(string oldRiskName, string newRiskName, IObjectCollection programStepTable)
        {
            try
            {
                string[] riskText = null;
                string risks = String.Empty;
                foreach (IObject obj in programStepTable.ObjectList)
                {
                    // Steps whose Risks cell is empty are skipped before splitting.
                    if (!string.IsNullOrEmpty(obj.SearchCellsBasedOnKey("Risks").Value))
                    {
                        riskText = obj.SearchCellsBasedOnKey("Risks").Value.Split(new char[]
                            { Constants.FloatieSeparator });
                        // Only steps that list the old name are rebuilt.
                        if (riskText.Any(pred => pred.IsStringEqual(oldRiskName)))
                        {
                            // risks is declared outside the loop, so it must be cleared for each
                            // step or text from an earlier step would carry over.
                            risks = string.Empty;
                            for (int i = 0; i < riskText.Length; i++)
                            {
                                // Every matching token is replaced, not just the first, and all
                                // tokens are trimmed on output. For example, tokens X, Old and Y
                                // renamed from Old to New become X, separator, New, separator, Y
                                // after the trailing separator is trimmed.
                                if (riskText[i].IsStringEqual(oldRiskName))
                                {
                                    riskText[i] = newRiskName;
                                }

                                risks += riskText[i].Trim() + Constants.FloatieSeparator;
                            }
                            risks = risks.Trim();
                            risks = risks.TrimEnd(Constants.FloatieSeparator);
                              (obj.SearchCellsBasedOnKey("Risks")).Value = risks;

                        }
                    }
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                throw ex;
            }

        }

        /// <summary>
        /// Refresh Program Step Association
        /// </summary>
        protected virtual void RefreshProgramStepAssociation(WorkpaperDataStore sourceWPDataStore, IObject sourcePSObj, IObjectProperty targetObjProp, bool delete = false)
        {
            try
            {
                DataFlowInformation dataInfo = null;
                DataFlowInformationList dataFlowInformationlist = new DataFlowInformationList();
                // The target property's SourceData holds the serialized list of program steps
                // linked to it.
                dataFlowInformationlist.DeSerialize(targetObjProp.SourceData);
                if (dataFlowInformationlist.Count > 0)
                {
                    // The existing entry for this program step is found by matching its ID against
                    // the step's key. If the list is empty, dataInfo stays null.
                    dataInfo = dataFlowInformationlist.FirstOrDefault(pred => pred.ID.IsStringEqual(sourcePSObj.Key));
                }
                // When not deleting, a missing entry is created and appended, and an existing
                // entry is refreshed in place, so one step never gets two entries through this
                // path.
                if (!delete)
                {
                    if (dataInfo == null)
                    {
                        dataInfo = new DataFlowInformation();
                        dataFlowInformationlist.Add(dataInfo);
                    }
                    // Without a workpaper store, the instance ID and reference tag are recorded as
                    // empty strings. GetCollected methods then treat the link as having no
                    // resolvable workpaper.
                    if (sourceWPDataStore != null)
                    {
                        dataInfo.AddSourceDataFlowInformation(sourcePSObj.MainObjectCollection.Container.TitleID, sourceWPDataStore.InstanceID.ToString(), sourceWPDataStore.ReferenceTag, sourcePSObj.MainObjectCollection.Container.Key, sourcePSObj.Key);
                    }
                    else
                    {
                          dataInfo.AddSourceDataFlowInformation(sourcePSObj.MainObjectCollection.Container.TitleID, "", "", sourcePSObj.MainObjectCollection.Container.Key, sourcePSObj.Key);

                    }
                    // These coordinates let other methods find the step again.
                    // RemoveRiskLinkInProgramSteps searches by RowKey, and the GetCollected
                    // methods use RowID, Text and WorkpaperInstanceID; RowID and RowKey are both
                    // set to the step key.
                    dataInfo.SourceData.CollectionKey = sourcePSObj.MainObjectCollection.Key;
                    dataInfo.SourceData.FlowDataType = FlowType.RowWise;
                    dataInfo.SourceData.RowID = sourcePSObj.Key;
                    dataInfo.SourceData.RowKey = sourcePSObj.Key;
                    dataInfo.SourceData.MajorContainerList = sourcePSObj.MainObjectCollection.Container.MajorContainerList;
                    // The step's name cell is copied as the link text, which becomes the program
                    // step detail text in the collected risk lists.
                    dataInfo.SourceData.Text = sourcePSObj.SearchCellsBasedOnKey("name").Value;
                }
                else if (dataInfo != null)
                {
                    dataFlowInformationlist.Remove(dataInfo);
                }
             
                // An empty list is stored as an empty string rather than a serialized empty list,
                // which matches the empty check in SetAssertionRiskSourceData.
                if (dataFlowInformationlist.Count > 0)
                {
                    targetObjProp.SourceData = dataFlowInformationlist.Serialize();
                }
                else
                {
                    targetObjProp.SourceData = String.Empty;
                }
                // The display text is rebuilt on every call from the property's container key and
                // the current list, so it follows both additions and removals.
                targetObjProp.Value = GetProgramStepLinkText(targetObjProp.MainObjectCollection.Container.Key, dataFlowInformationlist);

            }
            catch (Exception ex)
            {
                // Failures are logged but not rethrown, so a failed refresh leaves whatever
                // changes were already made.
                GaldalinTrace.WriteException(ex);
            }
        }

        /// <summary>
        /// Gets Collected Financial risk
        /// </summary>
        protected virtual CollectedRiskDetailList GetCollectedFinancialRisks()
        {
            try
            {
                CollectedRiskDetailList riskList = new CollectedRiskDetailList();
                CollectedRiskDetail risk = null;
                string riskID = null;
                WorkpaperDataStore wpStore = null;
                string wpName = string.Empty;
                // riskID is the instance ID of this title's risk workpaper. It is used only for
                // each risk's own drill-down, while the program step links carry their own
                // workpaper IDs.
                riskID = this.BinderDataStore.GetWorkPaperInstanceID(TitleID, "PRIMARYMAJORCONTAINERLIST",
                    BinderDataStore.GetObjectCollectionKeyToIdentifyRiskWorkpaper(TitleID));
                // Only audit program containers whose TitleID matches this title contribute risks.
                foreach (Container container in BinderDataStore.GetAuditProgramContainerList("PRIMARYMAJORCONTAINERLIST"))
                {
                    if (container.TitleID.IsStringEqual(TitleID))
                    {
                        foreach (IObject riskRow in container.GetContent("AuditFinancialLevelRisks").ObjectList)
                        {
                            wpStore = null;
                            // The list indexer is looked up by row key and returns null for an
                            // unseen key, so a risk row found in several containers is created
                            // only once. Its links are still collected for each occurrence.
                            risk = riskList[riskRow.Key];
                            if (risk == null)
                            {
                                risk = new CollectedRiskDetail();
                                risk.Id = riskRow.Key;
                                risk.Type = RiskType.Financial;
                                risk.Name = riskRow.SearchCellsBasedOnKey("name").Value;
                                risk.Description = riskRow.SearchCellsBasedOnKey("description").Value;
                                risk.PlannedResponse = riskRow.SearchCellsBasedOnKey("plannedauditapproach").Value;
                                riskList.Add(risk);
                                // wpStore was reset for this row, so the risk's drill-down is
                                // filled in only when the risk workpaper ID resolves to a loaded
                                // store.
                                if (!string.IsNullOrEmpty(riskID))
                                {
                                    wpStore = BinderDataStore.WorkpaperDataStores[riskID];
                                }

                                if (wpStore != null)
                                {
                                    // When the store has no WorkpaperName, the name is looked up
                                    // from the binder by instance ID.
                                    wpName = string.IsNullOrEmpty(wpStore.WorkpaperName) ? BinderDataStore.GetWorkpaperNameBasedOnWorkpaperInstanceId(wpStore.InstanceID.ToString()) : wpStore.WorkpaperName;
                                    risk.DrillDownDetail.DrillDownStatus = DrillDownStatus.DocumentExists;
                                    risk.DrillDownDetail.TargetType = DrillDownTargetType.Table;
                                    risk.DrillDownDetail.RowId = riskRow.Key;
                                    risk.DrillDownDetail.WorkpaperInstanceId = wpStore.InstanceID.ToString();
                                    risk.DrillDownDetail.WorkpaperName = wpName;
                                    risk.DrillDownDetail.TableType = TemplateTableType.AuditFinancialLevelRisks;
                                    risk.DrillDownDetail.TableId = BinderDataStore.GetWorkpaperTableElementID(wpStore, TemplateTableType.AuditFinancialLevelRisks);
                                }
                            }

                            // One WorkpaperDetail is created per risk row, from its first link.
                            // Every program step of that row is added to it, even if later links
                            // name other workpapers. For links L1 in workpaper W1 and L2 in W2,
                            // the risk gets a single detail for W1 that holds both steps.
                            WorkpaperDetail wpDetails = null;
                            DataFlowInformationList dataFlowInformationlist = new DataFlowInformationList();
                            dataFlowInformationlist.DeSerialize(riskRow.SearchCellsBasedOnKey("pslink").SourceData);
                            if (dataFlowInformationlist.Count > 0)
                            {
                                foreach (DataFlowInformation dataInfo in dataFlowInformationlist)
                                {
                                    wpStore = BinderDataStore.WorkpaperDataStores[dataInfo.SourceData.WorkpaperInstanceID];
                                    if (wpDetails == null)
                                    {
                                        if (wpStore != null)
                                        {
                                            wpName = string.IsNullOrEmpty(wpStore.WorkpaperName) ? BinderDataStore.GetWorkpaperNameBasedOnWorkpaperInstanceId(wpStore.InstanceID.ToString()) : wpStore.WorkpaperName;
                                            wpDetails = new WorkpaperDetail(wpName, dataInfo.SourceData.WorkpaperInstanceID);
                                            wpDetails.DrillDownDetail.WorkpaperInstanceId = dataInfo.SourceData.WorkpaperInstanceID;
                                            wpDetails.DrillDownDetail.WorkpaperName = wpName;
                                            wpDetails.DrillDownDetail.TableType = TemplateTableType.AuditProgram;
                                            wpDetails.DrillDownDetail.TableId = BinderDataStore.GetWorkpaperTableElementID(wpStore, TemplateTableType.AuditProgram);
                                            // The workpaper-level drill-down points at the risk's
                                            // ID, not at a program step row.
                                            wpDetails.DrillDownDetail.RowId = risk.Id;
                                            wpDetails.DrillDownDetail.TargetType = DrillDownTargetType.Table;
                                        }
                                        else
                                        {
                                            // If the linked workpaper is not loaded, the detail
                                            // keeps only the instance ID and an empty name.
                                            wpDetails = new WorkpaperDetail(string.Empty, dataInfo.SourceData.WorkpaperInstanceID);
                                            wpDetails.DrillDownDetail.WorkpaperInstanceId = dataInfo.SourceData.WorkpaperInstanceID;
                                        }
                                        risk.WorkpaperDetailList.Add(wpDetails);
                                    }
                                    // Each link becomes one program step detail, using the text
                                    // and row ID written by RefreshProgramStepAssociation.
                                    ProgramStepDetail programDetail = new ProgramStepDetail(dataInfo.SourceData.Text, dataInfo.SourceData.RowID);
                                    if (wpStore != null)
                                    {
                                        // The instance ID comes from the store resolved for this
                                        // link. wpName is only refreshed when the workpaper detail
                                        // is created or when the risk is first built.
                                        programDetail.DrillDownDetail.WorkpaperInstanceId = wpStore.InstanceID.ToString();
                                        programDetail.DrillDownDetail.WorkpaperName = wpName;
                                    }
                                    else
                                    {
                                        programDetail.DrillDownDetail.WorkpaperInstanceId = dataInfo.SourceData.WorkpaperInstanceID;
                                    }

                                    programDetail.DrillDownDetail.RowId = dataInfo.SourceData.RowID;
                                    programDetail.DrillDownDetail.TableType = TemplateTableType.ProgramSteps;
                                    programDetail.DrillDownDetail.TargetType = DrillDownTargetType.Table;
                                    programDetail.DrillDownDetail.TableId = BinderDataStore.GetWorkpaperTableElementID(wpStore, TemplateTableType.ProgramSteps);

                                    wpDetails.ProgramStepDetailList.Add(programDetail);
                                }
                            }
                        }
                    }
                }
                // Risks are returned in the order their first rows were met across the matching
                // containers.
                return riskList;
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                throw ex;
            }

        }

        /// <summary>
        /// GetCollectedAssertionRisks
        /// </summary>
        protected virtual CollectedRiskDetailList GetCollectedAssertionRisks()
        {
            try
            {
                CollectedRiskDetailList riskList = new CollectedRiskDetailList();
                CollectedRiskDetail risk = null;
                String riskID = null;
                WorkpaperDataStore wpStore = null;
                string wpName = string.Empty;
                // The risk workpaper is found the same way as for financial risks.
                riskID = this.BinderDataStore.GetWorkPaperInstanceID(this.TitleID, "PRIMARYMAJORCONTAINERLIST", BinderDataStore.GetObjectCollectionKeyToIdentifyRiskWorkpaper(TitleID));
                foreach (Container container in BinderDataStore.GetAuditProgramContainerList("PRIMARYMAJORCONTAINERLIST"))
                {
                    if (container.TitleID.IsStringEqual(this.TitleID))
                    {
                        // Assertion risks are read from the AssertionLevelRisk content of each
                        // matching container.
                        foreach (IObject riskRow in container.GetContent("AssertionLevelRisk").ObjectList)
                        {
                            wpStore = null;
                            // Assertion risks are merged by their "riskid" cell value rather than
                            // the row key. Rows that share a risk ID become one entry, and later
                            // rows add their links to it.
                            risk = riskList[riskRow.SearchCellsBasedOnKey("riskid").Value];
                            if (null == risk)
                            {
                                risk = new CollectedRiskDetail();
                                // The collected Id is the riskid value, while the drill-down RowId
                                // below uses the key of the first row found.
                                risk.Id = riskRow.SearchCellsBasedOnKey("riskid").Value;
                                risk.Type = RiskType.Assertion;
                                risk.Name = riskRow.SearchCellsBasedOnKey("name").Value;
                                risk.Description = riskRow.SearchCellsBasedOnKey("description").Value;
                                risk.PlannedResponse = riskRow.SearchCellsBasedOnKey("plannedauditapproach").Value;
                                riskList.Add(risk);
                                if (!string.IsNullOrEmpty(riskID))
                                {
                                    wpStore = BinderDataStore.WorkpaperDataStores[riskID];
                                }

                                if (wpStore != null)
                                {
                                    wpName = string.IsNullOrEmpty(wpStore.WorkpaperName) ? BinderDataStore.GetWorkpaperNameBasedOnWorkpaperInstanceId(wpStore.InstanceID.ToString()) : wpStore.WorkpaperName;
                                    risk.DrillDownDetail.DrillDownStatus = DrillDownStatus.DocumentExists;
                                    risk.DrillDownDetail.TargetType = DrillDownTargetType.Table;
                                    risk.DrillDownDetail.RowId = riskRow.Key;
                                    risk.DrillDownDetail.WorkpaperInstanceId = wpStore.InstanceID.ToString();
                                    risk.DrillDownDetail.WorkpaperName = wpName;
                                    risk.DrillDownDetail.TableType = TemplateTableType.AuditFinancialLevelRisks;
                                    risk.DrillDownDetail.TableId = BinderDataStore.GetWorkpaperTableElementID(wpStore, TemplateTableType.AuditFinancialLevelRisks);
                                }
                            }

                            // As with financial risks, the first link of each row decides the
                            // single workpaper detail that holds all of that row's program steps.
                            WorkpaperDetail wpDetails = null;
                            DataFlowInformationList dataFlowInformationlist = new DataFlowInformationList();
                            dataFlowInformationlist.DeSerialize(riskRow.SearchCellsBasedOnKey("pslink").SourceData);
                            if (dataFlowInformationlist.Count > 0)
                            {
                                foreach (DataFlowInformation dataInfo in dataFlowInformationlist)
                                {
                                    // A link with no matching loaded store leaves wpStore null,
                                    // and the fallback branches below record only the instance ID.
                                    wpStore = BinderDataStore.WorkpaperDataStores[dataInfo.SourceData.WorkpaperInstanceID];
                                    if (wpDetails == null)
                                    {
                                        if (wpStore != null)
                                        {
                                            wpName = string.IsNullOrEmpty(wpStore.WorkpaperName) ? BinderDataStore.GetWorkpaperNameBasedOnWorkpaperInstanceId(wpStore.InstanceID.ToString()) : wpStore.WorkpaperName;
                                            wpDetails = new WorkpaperDetail(wpName, dataInfo.SourceData.WorkpaperInstanceID);
                                            wpDetails.DrillDownDetail.WorkpaperInstanceId = dataInfo.SourceData.WorkpaperInstanceID;
                                            wpDetails.DrillDownDetail.WorkpaperName = wpName;
                                            wpDetails.DrillDownDetail.TableType = TemplateTableType.AssertionRisk;
                                            wpDetails.DrillDownDetail.TableId = BinderDataStore.GetWorkpaperTableElementID(wpStore, TemplateTableType.AuditProgram);
                                            wpDetails.DrillDownDetail.RowId = risk.Id;
                                            wpDetails.DrillDownDetail.TargetType = DrillDownTargetType.Table;
                                        }
                                        else
                                        {
                                            wpDetails = new WorkpaperDetail(string.Empty, dataInfo.SourceData.WorkpaperInstanceID);
                                            wpDetails.DrillDownDetail.WorkpaperInstanceId = dataInfo.SourceData.WorkpaperInstanceID;
                                        }
                                        risk.WorkpaperDetailList.Add(wpDetails);
                                    }
                                    // Each link becomes one program step detail with drill-down
                                    // fields set from the link and, when loaded, its store.
                                    ProgramStepDetail programDetail = new ProgramStepDetail(dataInfo.SourceData.Text, dataInfo.SourceData.RowID);
                                    if (wpStore != null)
                                    {
                                        programDetail.DrillDownDetail.WorkpaperInstanceId = wpStore.InstanceID.ToString();
                                        programDetail.DrillDownDetail.WorkpaperName = wpName;
                                    }
                                    else
                                    {
                                        programDetail.DrillDownDetail.WorkpaperInstanceId = dataInfo.SourceData.WorkpaperInstanceID;
                                    }

                                    programDetail.DrillDownDetail.RowId = dataInfo.SourceData.RowID;
                                    programDetail.DrillDownDetail.TableType = TemplateTableType.ProgramSteps;
                                    programDetail.DrillDownDetail.TargetType = DrillDownTargetType.Table;
                                    programDetail.DrillDownDetail.TableId = BinderDataStore.GetWorkpaperTableElementID(wpStore, TemplateTableType.ProgramSteps);

                                    wpDetails.ProgramStepDetailList.Add(programDetail);
                                }
                            }
                        }
                    }
                }
                // The list holds one entry per distinct riskid, in the order first seen.
                return riskList;
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                throw ex;
            }
        }


        #endregion

        #endregion
    }
}
