/*
 * Deletes risks, audit areas, control links, relevant assertions and association containers from
 * the binder's workpaper data, and carries each removal into the collections that refer to the
 * deleted row. DeleteRisk first strips the risk name from linked program steps. It then finds the
 * identifying workpaper's FindingsFlow content and removes or trims matching entries in flow
 * tables, audit-area risk lists and transaction-cycle control lists, choosing its path by whether
 * the row's collection is FinancialLevelRisks or AssertionLevelRisk. DeleteServiceOrganization and
 * DeleteOtherAuditors both go through DeleteAssociation, which drops the matching container unless
 * it is marked as used. Every public method takes its row as the first params element and traces
 * exceptions instead of propagating them; the program-step helpers rethrow.
 */
#region Namespaces

using System;

using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

using Galdalin.CommonLibrary.Tracing;
using Galdalin.KnowledgeCoach.Interface;


#endregion

namespace Galdalin.KnowledgeCoach.Base.Clarity.Extension
{
    public partial class BaseExtension : IKnowledgeCoachTitleExtension4
    {
        /// <summary>
        /// Expects the risk row as arrParameters[0]; a null or empty array, or a first element that
        /// is not an IObject, makes the call do nothing.
        /// </summary>
        public virtual void DeleteRisk(params object[] arrParameters)
        {
            // Reused as a scratch holder for several unrelated collections in turn (FindingsFlow,
            // AuditFinancialLevelRisks, SigFlowAssertionLevelRisk, RiskRelatedSpecificrisks,
            // RiskRelatedControls, Scoping), so each use reassigns it before reading.
            IObjectCollection rootFindingsFlowIndexObj = null;
            IObject targetData = null;
            IObject riskRow = null;
            WorkpaperDataStore workpaperDataStore = null;
            // Set from IsRiskExists for assertion-level rows only; when true, flow entries are
            // trimmed of this audit area's name instead of being removed.
            bool isRiskDelete = false;

            try
            {
                if (arrParameters != null && arrParameters.Length > 0)
                {
                    riskRow = arrParameters[0] as IObject;

                    if (riskRow != null)
                    {
                        // Program-step links are cleaned before anything else; this helper
                        // rethrows, so a failure there reaches the outer catch and none of the
                        // later removals run.
                        RemoveRiskLinkInProgramSteps(riskRow);

                        if (riskRow.MainObjectCollection.Key.IsStringEqual("AssertionLevelRisk"))
                            isRiskDelete = IsRiskExists(riskRow.SearchCellsBasedOnKey("riskid").Value);

                        //In this case 'RowKey=RiskId'. //Finds right workpaper.
                        WorkpaperIdentifiedInRisk wpIdentifiedObj = new WorkpaperIdentifiedInRisk();
                        // The wpidentifiedinfo cell is deserialized to locate the identifying
                        // workpaper by title, major container list and binding key; the
                        // wpidentified cell value is the fallback index into WorkpaperDataStores.
                        wpIdentifiedObj.Deserialize(riskRow.SearchCellsBasedOnKey("wpidentifiedinfo").Value);
                        workpaperDataStore = this.BinderDataStore.WorkpaperDataStores.GetWorkpaperByContainerKey(this.TitleID, wpIdentifiedObj.DataBindingInfo.MajorContainerList, wpIdentifiedObj.DataBindingInfo.DataBindingKey);
                        if (workpaperDataStore == null)
                        {
                            workpaperDataStore = this.BinderDataStore.WorkpaperDataStores[riskRow.SearchCellsBasedOnKey("wpidentified").Value];
                        }
                        if (workpaperDataStore != null)
                        {
                            // FindingsFlow is read from the workpaper's VolatileContainer; it
                            // stays null when neither lookup found a workpaper.
                            rootFindingsFlowIndexObj = workpaperDataStore.VolatileContainer.GetContent("FindingsFlow");
                        }

                        // Financial-level risks are keyed by the row key in every table touched
                        // here, while assertion-level risks below are keyed by the riskid cell in
                        // the flow tables.
                        if (riskRow.MainObjectCollection.Key.IsStringEqual("FinancialLevelRisks"))
                        {
                            // When no workpaper was found, the FindingsFlow lookup is skipped and
                            // the remaining removals in this branch still run.
                            targetData = rootFindingsFlowIndexObj != null ? rootFindingsFlowIndexObj.ObjectList.SearchBasedOnKey(riskRow.Key) : null;
                            // Financial-level entries are removed outright; isRiskDelete is never
                            // consulted on this branch.
                            if (targetData != null)
                                rootFindingsFlowIndexObj.ObjectList.Remove(targetData);

                            //Deletion of risk in 'SigFlowFinancialLevelRisks' workpaper

                            //Instead of removing risk from sigflowfinancial level risk in workpaper, remove from table.
                            BinderDataStore.RemoveEntryFromTable(riskRow.MainObjectCollection.Container.TitleID, riskRow.MainObjectCollection.Container.MajorContainerList,"SigFlowFinancialLevelRisks", riskRow.Key);

                            //Deletion of risk in 'AuditFinancialLevelRisks' workpaper
                            foreach (Container container in this.BinderDataStore.GetAuditProgramContainerList("PRIMARYMAJORCONTAINERLIST"))
                            {
                                // Only containers belonging to this title in the primary audit
                                // program list are touched, and each loses its
                                // AuditFinancialLevelRisks row keyed by the risk row key.
                                if (container.TitleID.IsStringEqual(this.TitleID))
                                {
                                    rootFindingsFlowIndexObj = container.GetContent("AuditFinancialLevelRisks");
                                    targetData = rootFindingsFlowIndexObj.ObjectList.SearchBasedOnKey(riskRow.Key);
                                    if (targetData != null)
                                        rootFindingsFlowIndexObj.ObjectList.Remove(targetData); ;
                                }
                            }

                        }

                        else if (riskRow.MainObjectCollection.Key.IsStringEqual("AssertionLevelRisk"))
                        {
                            //Root Findings flow - WP Identified
                            targetData = rootFindingsFlowIndexObj != null ? rootFindingsFlowIndexObj.ObjectList.SearchBasedOnKey(riskRow.SearchCellsBasedOnKey("riskid").Value) : null;
                            // The risk's own container is cast to reach its audit area name, which
                            // is the text trimmed from shared flow entries when the risk id
                            // remains in use.
                            string auditAreaName = (riskRow.MainObjectCollection.Container as IObjectAuditProgramContainer).AuditAreaName; // {Audit Area Name - Description}

                            if (targetData != null)
                            {
                                // Example: if SpecificRiskAuditarea holds areas A and B joined by
                                // the separator and this risk's area is A, a surviving risk keeps
                                // its row with only B, while an unused risk id loses the whole
                                // row.
                                if (isRiskDelete)
                                    RemoveAuditAreaNameInRiskFlow(targetData.SearchCellsBasedOnKey("SpecificRiskAuditarea"), auditAreaName);
                                else
                                    rootFindingsFlowIndexObj.ObjectList.Remove(targetData);
                            }

                            //Deletion of risk in 'SigFlowAssertionLevelRisk' workpaper
                            rootFindingsFlowIndexObj = this.BinderDataStore.GetCollection(this.TitleID,riskRow.MainObjectCollection.Container.MajorContainerList,"SigFlowAssertionLevelRisk");
                            // Same trim-or-remove rule as the FindingsFlow entry above, applied to
                            // the SigFlowAssertionLevelRisk row keyed by riskid.
                            targetData = rootFindingsFlowIndexObj.ObjectList.SearchBasedOnKey(riskRow.SearchCellsBasedOnKey("riskid").Value);
                            if (targetData != null)
                            {
                                if (isRiskDelete)
                                    RemoveAuditAreaNameInRiskFlow(targetData.SearchCellsBasedOnKey("SpecificRiskAuditarea"), auditAreaName);
                                else
                                    rootFindingsFlowIndexObj.ObjectList.Remove(targetData);
                            }

                            // Removes the entry keyed by the risk row key from whichever list it
                            // is given; it writes to the shared targetData variable, so targetData
                            // no longer holds the earlier flow row after it runs.
                            Action<ObjectList> removeriskFromControls = delegate(ObjectList targetObjList)
                            {
                                targetData = targetObjList.SearchBasedOnKey(riskRow.Key);
                                if (targetData != null)
                                    targetObjList.Remove(targetData);
                            };
                            // The audit area container is addressed by the risk's own container
                            // key, so only this area's RiskRelatedSpecificrisks list loses the
                            // risk.
                            rootFindingsFlowIndexObj = this.BinderDataStore.GetCollection("PRIMARYMAJORCONTAINERLIST", this.TitleID, "AUDITAREA", riskRow.MainObjectCollection.Container.Key, "RiskRelatedSpecificrisks");
                            removeriskFromControls(rootFindingsFlowIndexObj.ObjectList);

                            // In each transaction cycle container, the RiskRelatedControls row
                            // keyed by the audit area container key holds child rows keyed by
                            // risk, and the risk is removed from those children.
                            var transCycleContainers = GetTargetTransCycleContainers(riskRow.MainObjectCollection.Container.Key);
                            foreach (var transCycleContainerKey in transCycleContainers)
                            {
                                rootFindingsFlowIndexObj = BinderDataStore.GetCollection(riskRow.MainObjectCollection.Container.MajorContainerList, riskRow.MainObjectCollection.Container.TitleID, "TRANSACTIONCYCLE", transCycleContainerKey, "RiskRelatedControls");
                                targetData = rootFindingsFlowIndexObj.ObjectList.SearchBasedOnKey(riskRow.MainObjectCollection.Container.Key); //Key-> AU-NAme
                                if (targetData != null)
                                    removeriskFromControls(targetData.ChildObjectList);
                            }

                            //Refresh Scoping Containter: Risk Select Specific Button will be enable only when 1 or more assertion level risk has been identified with the audit area.
                            rootFindingsFlowIndexObj = BinderDataStore.GetCollection(this.TitleID, riskRow.MainObjectCollection.Container.MajorContainerList, "Scoping");
                            // The Scoping collection's workpaper is found so its diagnostic pane
                            // can be notified; this happens only on the assertion-level branch.
                            workpaperDataStore = BinderDataStore.WorkpaperDataStores.GetWorkPaperByObjectCollection(rootFindingsFlowIndexObj);
                            if (workpaperDataStore != null)
                            {
                                workpaperDataStore.NotificationDispatcher.NotifyDiagnosticPane();
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Failures are traced and swallowed; removals completed before the exception are
                // not undone.
                GaldalinTrace.WriteException(ex);
            }
        }

        /// <summary>
        /// Deserializes the pslink cell into a list of data flow links, then for every audit area
        /// row in OverallAuditAreas looks up each linked program step by its source RowKey in that
        /// area's ProgramSteps and strips the risk name. The result is false only if the string
        /// overload returns false, which as shown it never does; it either returns true or throws.
        /// </summary>
        protected virtual bool RemoveRiskLinkInProgramSteps(IObject riskRow)
        {
            try
            {
                IObjectCollection progStepFawpObj = null;
                IObjectCollection auditAreaFawpObj = BinderDataStore.GetCollection(this.TitleID, "PRIMARYMAJORCONTAINERLIST", "OverallAuditAreas");
                DataFlowInformationList dataFlowInfoListObj = new DataFlowInformationList();
                IObject progeamStepObj = null;

                string riskName = riskRow.SearchCellsBasedOnKey("name").Value;

                dataFlowInfoListObj.DeSerialize(riskRow.SearchCellsBasedOnKey("pslink").SourceData);
                // With no links the audit areas are not scanned and the method returns true.
                if (dataFlowInfoListObj.Count > 0)
                {
                    foreach (IObject auditAreaRowObj in (System.Collections.ObjectModel.Collection<IObject>)auditAreaFawpObj.ObjectList)
                    {
                        // ProgramSteps are looked up in every audit area, so a link whose RowKey
                        // appears in several areas is cleaned in each of them.
                        progStepFawpObj = BinderDataStore.GetCollection(auditAreaFawpObj.Container.MajorContainerList, this.TitleID, "AUDITAREA", auditAreaRowObj.Key, "ProgramSteps");

                        foreach (DataFlowInformation dataFlowInfoObj in dataFlowInfoListObj)
                        {
                            progeamStepObj = progStepFawpObj.ObjectList.SearchBasedOnKey(dataFlowInfoObj.SourceData.RowKey);
                            if (progeamStepObj != null)
                            {
                                if (!RemoveRiskLinkInProgramSteps(riskName, progeamStepObj))
                                    return false;
                            }
                        }
                    }
                }

                return true;
            }
            catch (Exception e)
            {
                GaldalinTrace.WriteException(e);
                // Rethrown after tracing so the caller's catch stops the rest of the risk
                // deletion.
                throw e;
            }
        }

        /// <summary>
        /// Treats the Risks cell as names joined by FloatieSeparator; e.g. R1, R2, R3 with riskName
        /// R2 is rebuilt as R1 and R3, each trimmed and rejoined without a trailing separator.
        /// </summary>
        protected virtual bool RemoveRiskLinkInProgramSteps(string riskName, IObject psObj)
        {
            try
            {
                string[] riskSplittedList = null;
                string risksInXml = string.Empty;

                risksInXml = string.Empty;

                riskSplittedList = psObj.SearchCellsBasedOnKey("Risks").Value.Split(Constants.FloatieSeparator);
                // The cell is rewritten only when some piece matches riskName exactly; otherwise
                // it is left unchanged.
                if (riskSplittedList.Any(pred => pred.IsStringEqual(riskName)))
                {
                    for (int index = 0; index < riskSplittedList.Length; index++)
                    {
                        if (!riskSplittedList[index].IsStringEqual(riskName))
                        {
                            risksInXml = risksInXml + riskSplittedList[index].Trim() + Constants.FloatieSeparator;
                        }
                    }
                    // Whitespace is trimmed before the trailing separator so the TrimEnd actually
                    // reaches it.
                    risksInXml = risksInXml.Trim();
                    risksInXml = risksInXml.TrimEnd(Constants.FloatieSeparator);

                    // If removing the name leaves nothing, the cell falls back to its DefaultValue
                    // rather than an empty string.
                    if (!string.IsNullOrEmpty(risksInXml))
                        psObj.SearchCellsBasedOnKey("Risks").Value = risksInXml;
                    else
                        psObj.SearchCellsBasedOnKey("Risks").Value = psObj.SearchCellsBasedOnKey("Risks").DefaultValue;
                }
                return true;
            }
            catch (Exception e)
            {
                // Rethrown without tracing here; the row-level overload traces before rethrowing.
                throw e;
            }
        }

        //Root Findings Flow: WP Identified column -- Audit Area Name is stored using this format [{Audit Area Name - Description}]. This function removes the passed audit area name from the property value.
        protected virtual void RemoveAuditAreaNameInRiskFlow(IObjectProperty objectProperty, string auditAreaText)
        {
            try
            {
                string auditAreaValues = null;

                // Contains is only a quick gate; removal still needs an exact piece match, so a
                // value whose area names merely contain auditAreaText is rebuilt with the same
                // pieces.
                if (objectProperty != null && objectProperty.Value.Contains(auditAreaText))
                {
                    auditAreaValues = string.Empty;

                    foreach (string auditAreaName in objectProperty.Value.Split(Constants.FloatieSeparator))
                    {
                        if (!auditAreaName.IsStringEqual(auditAreaText))
                        {
                            auditAreaValues = auditAreaValues + auditAreaName + Constants.FloatieSeparator;
                        }
                    }
                    // Unlike the program-step helper, removing the last area leaves an empty
                    // string, not the property's default value.
                    objectProperty.Value = auditAreaValues.TrimEnd(Constants.FloatieSeparator);
                }
            }
            catch (Exception ex)
            {
                // Exceptions are traced and swallowed, so DeleteRisk carries on with its remaining
                // removals.
                GaldalinTrace.WriteException(ex);
            }
        }

        //Delete AT 
        public virtual void DeleteAuditArea(params object[] arrParameters)
        {
            // Expects the audit area row as arrParameters[0]; nothing happens unless its name cell
            // exists and is non-empty.
            IObject currAssertRowObj = null;
            IObject tailoringRowObj = null;
            IObjectProperty auditAreaQtailoringAnswerObj = null;

            string auditAreaName = string.Empty;
            string auditAreaUniqueId = string.Empty;

            try
            {
                if (arrParameters != null && arrParameters.Length > 0)
                {
                    currAssertRowObj = arrParameters[0] as IObject;//Changed parameter from key(uniqueid) to IObject

                    if (currAssertRowObj != null)
                    {
                        var currAsstNameObj = currAssertRowObj.SearchCellsBasedOnKey("name");

                        if (currAsstNameObj != null && !string.IsNullOrEmpty(currAsstNameObj.Value))
                        {
                            auditAreaName = currAsstNameObj.Value;

                            //Update 'has audit area' answer in 'OverAllTailoringQuestions'
                            IObjectCollection tailoringOtqObj = BinderDataStore.GetCollection(this.TitleID, currAsstNameObj.MainObjectCollection.Container.MajorContainerList, "OverAllTailoringQuestions");
                            if (tailoringOtqObj != null)
                            {
                                // The tailoring row's Answer and AuditAreaID cells are passed to
                                // UpdateAuditAreaName together with OverallAuditAreas from the
                                // same major container list.
                                tailoringRowObj = tailoringOtqObj.ObjectList.SearchBasedOnKey("OVERALL_TQ_TAILORING_AUDITAREAS");
                                if (tailoringRowObj != null)
                                {
                                    auditAreaQtailoringAnswerObj = tailoringRowObj.SearchCellsBasedOnKey("Answer");
                                    var auditAreaIdObj = tailoringRowObj.SearchCellsBasedOnKey("AuditAreaID");

                                    UpdateAuditAreaName(auditAreaQtailoringAnswerObj, auditAreaIdObj, BinderDataStore.GetCollection(this.TitleID, currAsstNameObj.MainObjectCollection.Container.MajorContainerList, "OverallAuditAreas"));
                                }
                            }

                            UpdateAuditSources();

                            //Mark the audit area as deleted by setting its index to -1.
                            IObjectProperty indexObj = currAssertRowObj.SearchCellsBasedOnKey("Index");
                            if (indexObj != null)
                            {
                                indexObj.Value = (-1).ToString();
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

        //Removing risk and connecting control object
        public virtual void DeleteRiskControlsRelatedContent(params object[] arrParameters)
        {
            // Expects a control row as arrParameters[0]; both of its lookup keys are built from
            // the row key and a property's position in the row.
            IObjectProperty objectPropertyObj = null;

            IObject ctrlRowObj = null;
            string key = null;

            try
            {
                if (arrParameters != null && arrParameters.Length > 0)
                {
                    ctrlRowObj = arrParameters[0] as IObject;

                    if (ctrlRowObj != null)
                    {
                        objectPropertyObj = ctrlRowObj.SearchCellsBasedOnKey("controlsdesignedeffectively");
                        // Example: a row keyed C1 whose controlsdesignedeffectively cell sits at
                        // index 4 yields C1-4 before TrimId, and that entry is removed from
                        // IntCtrlFlowriskrelatedcontrols.
                        key = CommonFunctions.TrimId(ctrlRowObj.Key + "-" + ctrlRowObj.PropertyList.IndexOf(objectPropertyObj), true);

                        this.BinderDataStore.RemoveEntryFromTable(ctrlRowObj.MainObjectCollection.Container.TitleID, ctrlRowObj.MainObjectCollection.Container.MajorContainerList, "IntCtrlFlowriskrelatedcontrols", key);

                        // The same key scheme removes the second entry for the controlsimplemented
                        // cell, so each control row clears two table entries.
                        objectPropertyObj = ctrlRowObj.SearchCellsBasedOnKey("controlsimplemented");
                        key = CommonFunctions.TrimId(ctrlRowObj.Key + "-" + ctrlRowObj.PropertyList.IndexOf(objectPropertyObj), true);
                        this.BinderDataStore.RemoveEntryFromTable(ctrlRowObj.MainObjectCollection.Container.TitleID, ctrlRowObj.MainObjectCollection.Container.MajorContainerList, "IntCtrlFlowriskrelatedcontrols", key);
                    }
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        public virtual void DeleteAuditareaRelevantAssertionsRelatedContent(params object[] arrParameters)
        {
            // Expects an audit area row as arrParameters[0]; its audit program container is found
            // through the binding's major container list and the row key.
            IObject auditAreaRowObj = null;
            string auditProgramContainerList = string.Empty;
            try
            {
                if (arrParameters != null && arrParameters.Length > 0)
                {
                    auditAreaRowObj = arrParameters[0] as IObject;

                    if (auditAreaRowObj != null)
                    {
                        auditProgramContainerList = ((IWorkpaperInfo)auditAreaRowObj.MainObjectCollection.Container).DataBindingInfo.MajorContainerList;
                        var auditProgramContainer = this.BinderDataStore.GetAuditProgramContainerList(auditProgramContainerList).GetContainerByKey(((IWorkpaperInfo)auditAreaRowObj.MainObjectCollection.Container).TitleID, auditAreaRowObj.Key);
                        if (auditProgramContainer != null)
                        {
                            // Relevant assertion rows are hidden rather than removed, by setting
                            // each row's visible cell.
                            foreach (IObject rowOBj in auditProgramContainer.GetContent("RelevantAssertion").ObjectList)
                            {
                                // bool.ToString gives "False", so that is the stored text.
                                rowOBj.SearchCellsBasedOnKey("visible").Value = false.ToString();
                            }
                        }
                    }
                    //IDocument memo
                    BinderDataStore.RemoveEntryFromTable(((IWorkpaperInfo)auditAreaRowObj.MainObjectCollection.Container).TitleID, auditAreaRowObj.MainObjectCollection.Container.MajorContainerList, "IRDocumentMemo", auditAreaRowObj.Key);
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        public virtual void DeleteSpecialist(params object[] arrParameters)
        {
            try
            {
                if (arrParameters != null && arrParameters.Length > 0)
                {
                    var objRow = arrParameters[0];
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }


        public virtual void DeleteServiceOrganization(params object[] arrParameters)
        {
            IObject rowData = null;

            try
            {
                if (arrParameters != null && arrParameters.Length > 0)
                {
                    rowData = arrParameters[0] as IObject;


                    // Service organization containers are searched in the row's major container
                    // list under this title.
                    var containerList = BinderDataStore.GetContainerList(rowData.MainObjectCollection.Container.MajorContainerList, this.TitleID, "SERVICEORGANIZATION");
                    // The false returned for a container still in use is ignored here.
                    DeleteAssociation(rowData, containerList);
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        public virtual void DeleteOtherAuditors(params object[] arrParameters)
        {
            IObject rowData = null;

            try
            {
                if (arrParameters != null && arrParameters.Length > 0)
                {
                    rowData = arrParameters[0] as IObject;

                    // Same association path as service organizations, over the OTHERAUDITORS
                    // container list.
                    var containerList = BinderDataStore.GetContainerList(rowData.MainObjectCollection.Container.MajorContainerList, this.TitleID, "OTHERAUDITORS");
                    DeleteAssociation(rowData, containerList);
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        //Based on user selection
        protected virtual bool DeleteAssociation(IObject rowData, ContainerList containerList)
        {
            try
            {
                // The association container is matched by the row's title and its key.
                string key = rowData.Key;
                IObjectContainer associationContainer = containerList.GetContainerByKey(rowData.MainObjectCollection.Container.TitleID, key);

                if (associationContainer != null)
                {
                    //OTHERAUDITORSINFORMATION Workpaper needs deletion of linked containers
                    if (containerList.Key.Trim().ToUpper() == "OTHERAUDITORS".Trim().ToUpper())
                    {
                        // For other auditors, the index row keyed by the association key is
                        // removed from its flow content before the in-use check, so it is removed
                        // even when the container is kept.
                        IObjectCollection volatileObjectCollection = associationContainer.GetContent("otherauditorsinformationFlow");
                        var indexRow = volatileObjectCollection.ObjectList.SearchBasedOnKey(key);

                        if (indexRow != null)
                            volatileObjectCollection.ObjectList.Remove(indexRow);
                    }

                    // A container still in use is kept and false is returned.
                    if (associationContainer.IsContainerUsed)
                        return false;

                    containerList.Remove(associationContainer);
                }
            }
            catch (Exception e)
            {
                GaldalinTrace.WriteException(e);
            }

            // True is returned both after a removal and when no container matched the key.
            return true;
        }

    }
}
