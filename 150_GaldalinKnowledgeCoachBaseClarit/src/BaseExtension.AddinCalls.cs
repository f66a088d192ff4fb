/*
 * Add-in callbacks that keep the binder's data in step with user edits by adding, updating or
 * removing rows in related collections. Each method reads its inputs from a positional parameter
 * array or an audit area object. It fetches collections from BinderDataStore by title ID, major
 * container and collection name, and edits their ObjectList directly. Every method wraps its work
 * in a try/catch that writes the exception to GaldalinTrace and returns normally, so a bad input
 * leaves the data partly changed and the caller sees no error. The tailoring-question handler is
 * the largest: it routes on the question row key, syncs Scoping rows with the answered audit areas
 * and then resets mapping values.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Galdalin.KnowledgeCoach.Interface;
using Galdalin.CommonLibrary.Tracing;
using System.Resources;
using Galdalin.CommonLibrary;

namespace Galdalin.KnowledgeCoach.Base.Clarity.Extension
{
    public partial class BaseExtension : IKnowledgeCoachTitleExtension4, IKnowledgeCoachTitleRiskExtension
    {
        #region PublicAPI
        #region "addin Call"

        /// <summary>
        /// Function to Refresh Significant matter user entry
        /// </summary>
        /// <param name="arrParameters"></param>
        public virtual void RefreshSignificantMatterUserEntry(params object[] arrParameters)
        {
            // Parameters are positional: index 0 is the scoping value, 1 the description and 2 the
            // data binding info. If index 2 is not an IDataBindingInfo, pData is null, so reading
            // MajorContainerList throws and the exception is only traced.
            try
            {
                string ScopingValue = arrParameters[0].ToString();
                string description = arrParameters[1].ToString();
                IDataBindingInfo pData = arrParameters[2] as IDataBindingInfo;

                // coll holds the rows for this scoping value and description; its row keys decide
                // which rows are removed from the two risk collections below.
                IObjectCollection coll = BinderDataStore.GetObjectCollection(pData.MajorContainerList, TitleID, ScopingValue, description, pData.DataBindingTypeID);
                //FinancialLevelRisks
                IObjectCollection FinancialLevelRisks = BinderDataStore.GetCollection(TitleID, pData.MajorContainerList, "SigFlowFinancialLevelRisks");
                // The loop walks backwards so that removing item i does not shift the items still
                // to be visited. For example, with Count 3, removing index 2 leaves indexes 1 and
                // 0 where they were.
                for (int i = FinancialLevelRisks.ObjectList.Count - 1; i >= 0; i--)
                {
                    if (coll.ObjectList.SearchBasedOnKey(FinancialLevelRisks.ObjectList[i].Key) != null)
                        FinancialLevelRisks.ObjectList.Remove(FinancialLevelRisks.ObjectList[i]);
                }
                // The variable is reused for the assertion-level collection, and the same
                // key-based removal is applied to it.
                FinancialLevelRisks = BinderDataStore.GetCollection(TitleID, pData.MajorContainerList, "SigFlowAssertionLevelRisk");
                for (int i = FinancialLevelRisks.ObjectList.Count - 1; i >= 0; i--)
                {
                    if (coll.ObjectList.SearchBasedOnKey(FinancialLevelRisks.ObjectList[i].Key) != null)
                        FinancialLevelRisks.ObjectList.Remove(FinancialLevelRisks.ObjectList[i]);
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        /// <summary>
        /// Flows the specialist name to the multiple instance data.
        /// </summary>
        /// <param name="arrParameters"></param>
        public virtual void FlowSpecialistName(params object[] arrParameters)
        {
            try
            {
                // Delegates to FlowToMultipleInstanceData, flowing "text1" with
                // FlowType.FromPerviousRow and passing the caller's parameters through unchanged.
                // Only the target collection name differs from MngFlowSpecialistName.
                FlowToMultipleInstanceData("COMMON", string.Empty, "specialistqualificationFlow", "text1", FlowType.FromPerviousRow, true, arrParameters);
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        /// <summary>
        /// Flows the management specialist name to the multiple instance data.
        /// </summary>
        /// <param name="arrParameters"></param>
        public virtual void MngFlowSpecialistName(params object[] arrParameters)
        {
            try
            {
                // This is the same flow as FlowSpecialistName, aimed at the management specialist
                // qualification collection.
                FlowToMultipleInstanceData("COMMON", string.Empty, "MgmtspecialistqualificationFlow", "text1", FlowType.FromPerviousRow, true, arrParameters);
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        /// <summary>
        /// Updates the audit area row and flows the default Financial Level Risk into a customized audit area
        /// </summary>
        /// <param name="auditArea"></param>
        public virtual void UpdateAuditArea(IAuditArea auditArea)
        {
            // Upserts the audit area's row in OverallAuditAreas under auditArea.Key. For a
            // customized area, it then copies the first default financial-level risk into that
            // area's child risk collection.
            try
            {
                IObjectCollection coll;
                IObject row;
                IObjectProperty propRow;
                // If the collection is not found, nothing is changed. A null auditArea throws at
                // the key lookup, and the exception is traced.
                coll = BinderDataStore.GetCollection(TitleID, "PRIMARYMAJORCONTAINERLIST", "OverallAuditAreas");
                if (coll != null)
                {
                    string sValues = string.Empty;
                    string majorContainerKey = coll.Container.DataBindingInfo.MajorContainerList;
                    // The row is created only when no row has this key, so repeated calls update
                    // the existing row instead of adding duplicates.
                    row = coll.ObjectList.SearchBasedOnKey(auditArea.Key);
                    if (row == null)
                    {
                        // The audit area key is used both as the row key and as the second
                        // argument, and the row is added straight after it is created.
                        row = coll.ObjectList.NewRow(auditArea.Key, auditArea.Key, true);
                        coll.ObjectList.Add(row);
                    }

                    // Cells missing from the row are skipped without error. Index is stored as its
                    // string form, e.g. 3 becomes "3".
                    propRow = row.SearchCellsBasedOnKey("Name");
                    if (propRow != null)
                        propRow.Value = auditArea.Name;

                    propRow = row.SearchCellsBasedOnKey("Index");
                    if (propRow != null)
                        propRow.Value = auditArea.Index.ToString();

                    // Only customized audit areas receive the default risk; standard areas stop
                    // after the name and index update.
                    if (auditArea.IsCustomized)
                    {
                        IObjectCollection FinLvlRisk = BinderDataStore.GetCollection(TitleID, "PRIMARYMAJORCONTAINERLIST", "FinancialLevelRisks");

                        // This workpaper owns the financial-level risks and is passed to
                        // FlowRiskData as the source of each flowed cell.
                        WorkpaperDataStore workpaper = BinderDataStore.WorkpaperDataStores.GetWorkPaperByObjectCollection(FinLvlRisk);
                        foreach (IObject obj in FinLvlRisk.ObjectList)
                        {
                            // Only the first row marked IsDefault is used, because the break at
                            // the end of this block ends the loop.
                            if (obj.IsDefault)
                            {
                                //Get the child collection with Risk data for this audit area.
                                IObjectCollection children = BinderDataStore.GetCollection(coll.Container.MajorContainerList, coll.Container.TitleID, "AUDITAREA", row.Key, "AuditFinancialLevelRisks");

                                // The child row is keyed by the risk's own key, so later calls
                                // find and refresh it instead of adding another.
                                IObject child = children.ObjectList.SearchBasedOnKey(obj.Key);
                                if (child == null)
                                {
                                    // IsUserEntry is set before the row is added, and BuildRule
                                    // runs only after the row is in the list; other row creations
                                    // in this class follow the same order.
                                    child = children.NewObject(obj.Key, obj.Key);
                                    child.IsUserEntry = true;
                                    children.ObjectList.Add(child);
                                    child.BuildRule();
                                }

                                // The name is copied as a plain value, while the other three cells
                                // go through FlowRiskData with the source workpaper.
                                child.SearchCellsBasedOnKey("name").Value = obj.SearchCellsBasedOnKey("name").Value;
                                FlowRiskData(obj.SearchCellsBasedOnKey("riskname"), child.SearchCellsBasedOnKey("riskname"), workpaper);
                                FlowRiskData(obj.SearchCellsBasedOnKey("type"), child.SearchCellsBasedOnKey("type"), workpaper);
                                FlowRiskData(obj.SearchCellsBasedOnKey("plannedauditapproach"), child.SearchCellsBasedOnKey("plannedauditapproach"), workpaper);
                                // The loop stops after the first default risk, so any later
                                // default rows are ignored.
                                break;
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
        /// Refreshes the Audit Area Risks when there's an Audit Area Checkpoint change
        /// </summary>
        /// <param name="arrParameters"></param>
        public virtual void TailoringQuestionAuditAreaAnswerFlow(params object[] arrParameters)
        {
            IObjectProperty propRow = null;
            string[] answerValues = null;
            string[] auditAreaIDs = null;

            IObjectCollection objCollection = null;
            bool isFound = false;
            string auditAreaKey = string.Empty;

            IObject obj = null;

            WorkpaperDataStore srcWorkpaper;

            try
            {
                // At least two parameters are required: index 0 is the changed property and index
                // 1 is the list of audit area names used for removal below. With fewer, or a
                // non-property at index 0, the switch is skipped but ResetValuesinMappingReference
                // still runs.
                if (arrParameters != null && arrParameters.Length > 1)
                {
                    propRow = arrParameters[0] as IObjectProperty;

                    if (propRow != null)
                    {
                        // srcWorkpaper is the workpaper that owns the changed answer. It serves as
                        // the flow source and as the target of diagnostic pane notifications.
                        srcWorkpaper = BinderDataStore.WorkpaperDataStores.GetWorkPaperByObjectCollection(propRow.MainObjectCollection);
                        string sMajorContainerName = propRow.MainObjectCollection.Container.DataBindingInfo.MajorContainerList;

                        //Question Key
                        switch (propRow.ParentPropertyList.ParentRow.Key.Trim().ToUpper())
                        {
                            // The engagement type question needs no change here beyond the mapping
                            // reset at the end.
                            case "OVERALL_TQ_TAILORING_ENGAGEMENTTYPE":
                                break;
                            case "OVERALL_TQ_TAILORING_SUBSINCLUDED":
                                #region "General Info"
                                // Copies the answer into the Locations flow question of the JE2
                                // audit area and records the changed property as its data source.
                                // If that row is missing, nothing is copied.
                                objCollection = BinderDataStore.GetCollection(propRow.MainObjectCollection.Container.MajorContainerList, propRow.MainObjectCollection.Container.TitleID, "AUDITAREA", "JE2", "FlowTailoringQuestions");
                                obj = objCollection.ObjectList.SearchBasedOnKey("JE2_FLOWTQ_Locations");
                                if (obj != null)
                                {
                                    obj.SearchCellsBasedOnKey("answer").Value = propRow.Value;
                                    BinderDataStore.UpdateSourceDataFlowInformation(obj, "answer", srcWorkpaper, propRow, propRow.Key);
                                }
                                #endregion "General Info"
                                break;
                            // These engagement-attribute questions only refresh the diagnostic
                            // pane.
                            case "OVERALL_TQ_TAILORING_NEWORRECURRING":
                            case "OVERALL_TQ_TAILORING_PREVIOUSAUDITOR":
                            case "OVERALL_TQ_TAILORING_SUBSBYAFFILIATE":
                            case "OVERALL_TQ_TAILORING_INTERNALAUDIT":
                            case "OVERALL_TQ_TAILORING_OTHERSERVICES":
                            case "OVERALL_TQ_TAILORING_SUBSBYOTHERAUDITORS":
                            case "OVERALL_TQ_TAILORING_SERVICEORG":
                            case "OVERALL_TQ_TAILORING_SPECIALIZEDKNOWLEDGE":
                                #region "Engagement Attributes"
                                srcWorkpaper.NotificationDispatcher.NotifyDiagnosticPane();
                                #endregion "Engagement Attributes"
                                break;
                            case "OVERALL_TQ_TAILORING_AUDITAREAS":
                                #region "Audit Area"

                                // An empty answer refreshes the pane and leaves the switch without
                                // touching the Scoping rows, and the mapping reset still runs.
                                if (string.IsNullOrEmpty(propRow.Value))
                                {
                                    srcWorkpaper.NotificationDispatcher.NotifyDiagnosticPane();
                                    break;
                                }

                                // The answer holds several audit area names joined by
                                // Constants.FloatieSeparator, e.g. "Cash" and "Revenue" become two
                                // values.
                                answerValues = propRow.Value.Trim().Split(Constants.FloatieSeparator);

                                objCollection = BinderDataStore.GetCollection(propRow.MainObjectCollection.Container.TitleID, propRow.MainObjectCollection.Container.MajorContainerList, "Scoping");

                                // A single answer equal to the property's default value, trimmed
                                // and compared without regard to case, means no audit areas are
                                // selected. If Scoping has rows, only those rows are removed. Only
                                // when Scoping is already empty are the audit areas hidden and the
                                // reconciliation, risk-related control and relevant assertion rows
                                // cleared.
                                if (answerValues.Length == 1 && answerValues[0].Trim().ToUpper() == propRow.DefaultValue.Trim().ToUpper())
                                {
                                    if (objCollection.ObjectList != null && objCollection.ObjectList.Count > 0)
                                    {
                                        for (int i = objCollection.ObjectList.Count - 1; i >= 0; i--)
                                        {
                                            objCollection.ObjectList.Remove(objCollection.ObjectList[i]);
                                        }
                                    }
                                    else
                                    {
                                        // Each overall audit area is hidden by setting its visible
                                        // cell to "False" rather than by removing it.
                                        IObjectCollection AuditAreaColl = BinderDataStore.GetCollection(propRow.MainObjectCollection.Container.TitleID, propRow.MainObjectCollection.Container.MajorContainerList, "OverallAuditAreas");
                                        if (AuditAreaColl != null && AuditAreaColl.ObjectList.Count > 0)
                                            foreach (IObject auditrow in AuditAreaColl.ObjectList)
                                            {
                                                SetObjectPropertyValue(auditrow, "visible", System.Boolean.FalseString);
                                            }
                                        //Clear expenses
                                        IObjectCollection expenses = BinderDataStore.GetCollection(propRow.MainObjectCollection.Container.TitleID, propRow.MainObjectCollection.Container.MajorContainerList, "ReconciliationProcess");
                                        if (expenses.ObjectList != null && expenses.ObjectList.Count > 0)
                                        {
                                            for (int i = expenses.ObjectList.Count - 1; i >= 0; i--)
                                            {
                                                expenses.ObjectList.Remove(expenses.ObjectList[i]);
                                            }
                                        }
                                        //Clear rrc
                                        IObjectCollection rrc = BinderDataStore.GetCollection(propRow.MainObjectCollection.Container.TitleID, propRow.MainObjectCollection.Container.MajorContainerList, "RiskRelatedControls");
                                        if (rrc.ObjectList != null && rrc.ObjectList.Count > 0)
                                        {
                                            for (int i = rrc.ObjectList.Count - 1; i >= 0; i--)
                                            {
                                                rrc.ObjectList.Remove(rrc.ObjectList[i]);
                                            }
                                        }

                                        IObjectCollection relevantassertions = BinderDataStore.GetCollection(propRow.MainObjectCollection.Container.TitleID, propRow.MainObjectCollection.Container.MajorContainerList, "AuditareaRelevantAssertions");
                                        if (relevantassertions.ObjectList != null && relevantassertions.ObjectList.Count > 0)
                                        {
                                            for (int i = relevantassertions.ObjectList.Count - 1; i >= 0; i--)
                                            {
                                                relevantassertions.ObjectList.Remove(relevantassertions.ObjectList[i]);
                                            }
                                        }
                                    }
                                    // This path returns right after SetAuditAreaID, so it skips
                                    // ResetValuesinMappingReference at the end of the method.
                                    SetAuditAreaID(propRow);
                                    return;
                                }

                                // For each answered name, the method finds the overall audit area
                                // with the same name, compared trimmed and without regard to case.
                                // It then makes sure a Scoping row keyed by that area's key
                                // exists. A name that matches no audit area adds nothing.
                                foreach (string answerValue in answerValues)
                                {
                                    IObjectProperty propAreaName = null;
                                    foreach (IObject objAuditArea in BinderDataStore.GetCollection(TitleID, "PRIMARYMAJORCONTAINERLIST", "OverallAuditAreas").ObjectList)
                                    {
                                        propAreaName = objAuditArea.SearchCellsBasedOnKey("name");
                                        if (!string.IsNullOrEmpty(propAreaName.Value) && propAreaName.Value.Trim().ToUpper() == answerValue.Trim().ToUpper())
                                        {
                                            obj = objCollection.ObjectList.SearchBasedOnKey(objAuditArea.Key);
                                            if (obj == null)
                                            {
                                                obj = objCollection.ObjectList.NewRow(objAuditArea.Key, objAuditArea.Key);                                               
                                                objCollection.ObjectList.Add(obj);
                                                // BuildRule is called only after the new row has
                                                // been added to the collection.
                                                obj.BuildRule();
                                            }
                                            if (obj != null)
                                            {
                                                // The row's name is set to the answer text as given.
                                                // The removal passes below compare trimmed,
                                                // upper-cased names, so a casing difference does not
                                                // cause the row to be removed.
                                                SetObjectPropertyValue(obj, "name", answerValue);
                                                #region "Build Reference"
                                                // Records the changed answer as the source of this
                                                // row, using FlowType.FromMajorContainerFirstRow.
                                                BinderDataStore.UpdateSourceDataFlowInformation(obj, srcWorkpaper, propRow, FlowType.FromMajorContainerFirstRow);
                                                #endregion "Build Reference"
                                                // Stopping at the first matching audit area means
                                                // that a name shared by two areas adds only one row.
                                                break;
                                            }
                                        }
                                    }
                                }

                                //Delete rows not existing in Answer value
                                if (arrParameters[1] != null)
                                {
                                    // For each name in the second parameter that is not among the
                                    // answers, the first Scoping row with that name is removed.
                                    // The break right after Remove stops the foreach before it
                                    // would enumerate the changed list.
                                    auditAreaIDs = arrParameters[1].ToString().Split(Constants.FloatieSeparator);
                                    if (auditAreaIDs != null && auditAreaIDs.Length > 0)
                                    {
                                        foreach (string auditAreaIDTmp in auditAreaIDs)
                                        {
                                            isFound = false;
                                            foreach (string answerValue in answerValues)
                                            {
                                                if (answerValue.Trim().ToUpper() == auditAreaIDTmp.Trim().ToUpper())
                                                {
                                                    isFound = true;
                                                    break;
                                                }
                                            }
                                            if (!isFound)
                                            {
                                                foreach (IObject scopingRow in objCollection.ObjectList)
                                                {
                                                    if (scopingRow.SearchCellsBasedOnKey("name").Value.Trim().ToUpper() == auditAreaIDTmp.Trim().ToUpper())
                                                    {
                                                        objCollection.ObjectList.Remove(scopingRow);
                                                        break;
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }

                                //Delete rows not existing in Answer value
                                for (int i = objCollection.ObjectList.Count - 1; i >= 0; i--)
                                {
                                    isFound = false;
                                    foreach (string answerValue in answerValues)
                                    {
                                        if (objCollection.ObjectList[i].SearchCellsBasedOnKey("name").Value.Trim().ToUpper() == answerValue.Trim().ToUpper())
                                        {
                                            isFound = true;
                                            break;
                                        }
                                    }

                                    if (!isFound)
                                    {
                                        objCollection.ObjectList.Remove(objCollection.ObjectList[i]);
                                    }
                                }

                                // The order is sort, then SetAuditAreaID on the final set of rows,
                                // then the diagnostic pane refresh.
                                SortAuditRelatedContent(objCollection);

                                SetAuditAreaID(propRow);

                                srcWorkpaper.NotificationDispatcher.NotifyDiagnosticPane();
                                #endregion "Audit Area"
                                break;
                            default:
                                break;
                        }
                    }
                }

                //Reset value to Question Level.
                ResetValuesinMappingReference(arrParameters);
            }
            catch (System.Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        /// <summary>
        /// IsApplicablePropertyChange
        /// </summary>
        /// <param name="arrParameters"></param>
        public virtual void IsApplicablePropertyChange(params object[] arrParameters)
        {
            try
            {
                // Nothing happens when no property can be taken from the parameters.
                IObjectProperty pData = GetObjectPropertyFromParams(arrParameters);
                if (pData != null)
                {
                    // If a sibling Applicablecondition cell exists and is blank after trimming,
                    // the property is forced to "True"; otherwise its value is left unchanged.
                    IObjectProperty condition = pData.ParentPropertyList.SearchBasedOnKey("Applicablecondition");
                    if (condition != null && condition.Value.Trim() == string.Empty)
                        pData.Value = System.Boolean.TrueString;
                }
            }
            catch (System.Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        #region Flow of Transactions
        /// <summary>
        /// FlowEvaluateOrderDesCntrlDeficiency
        /// </summary>
        /// <param name="arrParameters"></param>
        public virtual void FlowEvaluateOrderDesCntrlDeficiency(params object[] arrParameters)
        {
            try
            {
                IObjectProperty pData = GetObjectPropertyFromParams(arrParameters);
                if (pData != null)
                {
                    // FlowData copies Description into IntCtrlFlowOperationsandLogical from the
                    // previous row. The root row it returns is then updated by UpdateRowData with
                    // the original parameters, and a null result skips that update.
                    string majorContainerKey = pData.MainObjectCollection.Container.DataBindingInfo.MajorContainerList;
                    IObject objRootRow = BinderDataStore.FlowData(majorContainerKey, "IntCtrlFlowOperationsandLogical", "Description", FlowType.FromPerviousRow, true, pData, string.Empty, false);
                    if (objRootRow != null)
                        UpdateRowData(objRootRow, arrParameters);
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }
        /// <summary>
        /// FlowCycleSubProcesses
        /// </summary>
        /// <param name="arrParameters"></param>
        public virtual void FlowCycleSubProcesses(params object[] arrParameters)
        {
            try
            {
                IObjectProperty pData = GetObjectPropertyFromParams(arrParameters);
                if (pData != null)
                {
                    #region Override Params
                    // The property value lists the selected sub-process descriptions separated by
                    // ';'.
                    string[] decriptionValues = pData.Value.Split(';');                    

                    #endregion Override Params

                    // Without option data there is nothing to compare, so the collection is left
                    // as it is.
                    if (pData.CustomDataList != null && pData.CustomDataList.Count > 0)
                    {
                        // The rows live in EvaluateSubProcesses under the current transaction
                        // cycle container.
                        IObjectCollection coll = BinderDataStore.GetCollection(pData.MainObjectCollection.Container.MajorContainerList, pData.TitleID(), "TRANSACTIONCYCLE", pData.MainObjectCollection.Container.Key, "EvaluateSubProcesses");
                        IObject rootObj = null;
                        string key = null;
                        bool isFound = false;
                        foreach (OptionData tmpoptiondata in pData.CustomDataList)
                        {
                            isFound = false;
                            // The row key is the CRC32 of the collection key joined with the
                            // option text. The same option in the same collection therefore always
                            // maps to the same row, which lets a later call find it or remove it.
                            key = Crc32.ComputeCRC(pData.MainObjectCollection.Key + tmpoptiondata.Text).ToString();
                            rootObj = coll.ObjectList.SearchBasedOnKey(key);
                            foreach (string description in decriptionValues)
                            {
                                // Line breaks are trimmed before comparing: "Sales\r\n" loses '\n'
                                // first and then '\r', leaving "Sales".
                                if (description.Trim(new Char[] { '\n' }).Trim(new Char[] { '\r' }).IsStringEqual(tmpoptiondata.Text))
                                {
                                    isFound = true;
                                    break;
                                }
                            }
                            // The collection mirrors the selection. A selected option gets a row
                            // whose text1 is its upper-cased text plus a colon, e.g. "Sales" gives
                            // "SALES:". An unselected option has its row removed if one exists.
                            if (isFound)
                            {
                                if (rootObj == null)
                                {
                                    rootObj = coll.NewObject(key, key);
                                    rootObj.IsUserEntry = true;                                            
                                    coll.ObjectList.Add(rootObj);
                                    rootObj.BuildRule();
                                }
                                SetObjectPropertyValue(rootObj, "text1", tmpoptiondata.Text.ToUpper() + ":");
                            }
                            else
                            {
                                if (rootObj != null)
                                    coll.ObjectList.Remove(rootObj);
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
        #endregion "Flow of Transactions"
        #endregion "addin Call"
        #endregion PublicAPI
    }
}
