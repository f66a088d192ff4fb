/*
 * Keeps risk rows, audit area IDs and program step links consistent within the binder data of one
 * title. GetRiskDetail looks a risk up first in the financial-level risks and then in each audit
 * area's cached assertion risks, and builds a RiskDetail that HasAssertionsInRisk and the
 * risk-rename methods read. A link between a program step row and a target cell is stored as a
 * serialized DataFlowInformationList in the cell's SourceData. RefreshProgramStepAssociation adds
 * to or removes from that list and then rebuilds the cell's displayed text from it.
 * RemovePSToRelevatAssertion calls it in delete mode for each relevant assertion row. Multi-value
 * cells, such as risk names and audit area keys, are joined with Constants.FloatieSeparator.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Galdalin.KnowledgeCoach.Interface;
using Galdalin.CommonLibrary.Tracing;
using System.Windows.Forms;

namespace Galdalin.KnowledgeCoach.Base.Clarity.Extension
{
    public partial class BaseExtension : IKnowledgeCoachTitleExtension4
    {
        #region Helper Functions

        /// <summary>
        /// Deletes the Program Step link objects from the table/Risk or AssertionRisk list
        /// </summary>
        /// <param name="objectProperty">PSChange or delete Risk</param>
        protected virtual void RemovePSToRelevatAssertion(IObjectProperty objectProperty)
        {
            // The link removal and the flag write share one try block, so an exception on any row
            // is traced and ends the loop for the remaining rows without reaching the caller.
            try
            {
                // get all relevant Assertion
                IObjectCollection releventAssertion = objectProperty.MainObjectCollection.Container.GetContent("RelevantAssertion");
                // The RelevantAssertion collection is taken from the same container as the
                // collection that owns the changed property; if that container has none, nothing
                // is changed.
                if (releventAssertion != null)
                {
                    // for each relevant assertion delete the corresponding proram step reference
                    foreach (IObject item in releventAssertion.ObjectList)
                    {
                        //delete Link between PS->RA row
                        RefreshProgramStepAssociation(null, objectProperty.ParentPropertyList.ParentRow, item.SearchCellsBasedOnKey("ProgramSteps"), true);

                        //Flag every relevenat assertion as Program step required                                             
                        ((IDREData)objectProperty.ParentPropertyList.SearchBasedOnKey("IsProgramStepRequired")).Value 
                            = bool.TrueString;
                    }
                }
            }
            catch (Exception ex)
            {
                // Failures are only traced, so the caller gets no signal that some links may still
                // be in place.
                GaldalinTrace.WriteException(ex);
                
            }
        }

        /// <summary>
        /// Checks to see if the selected risk has any assertion mapped to the Risk detail Relevent assertion .
        /// </summary>
        /// <param name="riskDetail">The risk detail.</param>
        /// <param name="programStepObjectData">The program step object data.</param>
        /// <returns></returns>
        protected virtual bool HasAssertionsInRisk(RiskDetail riskDetail, IObject programStepObjectData)
        {
            // The assertion check runs only for audit-area risks; a null risk or any other risk
            // type reaches the else branch and returns true without looking at assertions.
            try
            {
                // Reassigned for each audit area entry with that entry's comma-split relevant
                // assertions text.
                string[] assertions = null;
                if (riskDetail != null && riskDetail.RiskLevelType == RiskType.AuditArea)
                {

                    List<string> assertionList = new List<string>();
                    // With no program step the assertion list stays empty, so the loops below find
                    // no match and an audit-area risk yields false.
                    if (programStepObjectData != null) //Getting the selected program step object.
                    {
                        // The step's assertion cell holds several names joined by the floatie
                        // separator, while each audit area's relevant assertions text is split on
                        // commas below.
                        IDREData data = programStepObjectData.PropertyList.SearchBasedOnKey("assertion");//Getting the assertions for the program step row object.
                        // An empty or missing assertion cell leaves the list empty, with the same
                        // false result as a missing step.
                        if (data != null && !string.IsNullOrEmpty(data.Value))//If assertions are not null.
                            assertionList = data.Value.Split(Constants.FloatieSeparator).ToList(); //Splitting with floatie separator
                    }


                    //For each user element
                    foreach (AuditAreaReleventAssertion element in riskDetail.AuditAreaReleventAssertionList)
                    {
                        //Splitting relevent assertion with comma.
                        assertions = element.GetReleventAssertionsText().Split(',');

                        //For each assertion in selected program step.
                        foreach (string assertion in assertionList)
                        {
                            //If assertion contains in relevent assertion.
                            if (CommonFunctions.ContainsValue(assertion, assertions))
                                return true;
                        }
                    }

                }
                else
                    return true;
            }
            catch (Exception ex)
            {
                // An exception is traced and the method falls through to false, treating the risk
                // as having no matching assertion.
                GaldalinTrace.WriteException(ex);
            }
            // Reached when no step assertion is found by CommonFunctions.ContainsValue in any
            // audit area's relevant assertions, including when the risk's
            // AuditAreaReleventAssertionList is empty.
            return false;
        }


        /// <summary>
        /// Gets the risk detail from the risk id.
        /// </summary>
        /// <param name="id">The risk id .</param>
        /// <param name="detail">if set to <c>true</c> then get the releven audit area also.</param>
        /// <returns>The risk detail object coresponding to the key</returns>
        protected virtual RiskDetail GetRiskDetail(string id, bool detail)
        {
            // Unlike the helpers above, this lookup traces and then rethrows any exception, so
            // callers see the failure.
            try
            {
                RiskDetail riskDetail = null;
                // A null or empty id returns null without reading the binder data.
                if (!string.IsNullOrEmpty(id))
                {
                    IObject riskObject = null;

                    // Financial-level risks are searched first, by row key only; a hit there means
                    // the audit area tables are never consulted.
                    IObjectCollection financialRisk = BinderDataStore.GetCollection(this.TitleID, "PRIMARYMAJORCONTAINERLIST", "FinancialLevelRisks");
                    if (financialRisk != null && financialRisk.ObjectList.Count > 0)
                    {
                        // Search it in Financial Risk first                    
                        riskObject = financialRisk.ObjectList.SearchBasedOnKey(id);
                        if (riskObject != null)
                        {
                            // A financial-level risk becomes a FilPlanning detail whose Id is the
                            // row key; it gets a planned response but no control, IR, CR or RMM
                            // values.
                            riskDetail = new RiskDetail();
                            riskDetail.RiskLevelType = RiskType.FilPlanning;
                            riskDetail.Id = riskObject.Key;
                            riskDetail.Description = ((IDREData)riskObject.SearchCellsBasedOnKey("Description")).Value;
                            riskDetail.Name = ((IDREData)riskObject.SearchCellsBasedOnKey("Name")).Value;
                            riskDetail.Types = CommonFunctions.ConvertStringToList(((IDREData)riskObject.SearchCellsBasedOnKey("Type")).Value);
                            riskDetail.Comment = ((IDREData)riskObject.SearchCellsBasedOnKey("Comment")).Value;
                            // The KBA202 check runs on each workpaper-identified cell only when
                            // that cell holds text, before the values are copied into the detail.
                            if (!string.IsNullOrEmpty(((IDREData)riskObject.SearchCellsBasedOnKey("wpidentified")).Value))
                            {
                                CheckForKBA202InRiskWorkpaperIdentified(riskObject.SearchCellsBasedOnKey("wpidentified"));
                            }
                            if (!string.IsNullOrEmpty(((IDREData)riskObject.SearchCellsBasedOnKey("wpidentifiedinfo")).Value))
                            {
                                CheckForKBA202InRiskWorkpaperIdentified(riskObject.SearchCellsBasedOnKey("wpidentifiedinfo"));
                            }
                            riskDetail.WorkpaperIdentifedID = ((IDREData) riskObject.SearchCellsBasedOnKey("wpidentified")).Value;
                            riskDetail.WorkpaperInfoForRiskIdentified = new WorkpaperIdentifiedInRisk();
                            // The wpidentifiedinfo text is parsed into a WorkpaperIdentifiedInRisk
                            // object, while wpidentified is kept as a plain string.
                            riskDetail.WorkpaperInfoForRiskIdentified.Deserialize(((IDREData)riskObject.SearchCellsBasedOnKey("wpidentifiedinfo")).Value);
                            riskDetail.PlannedResponse = ((IDREData)riskObject.SearchCellsBasedOnKey("PlannedAuditApproach")).Value;
                            // GetBoolSafely gets false as the fallback for each of these flags.
                            riskDetail.Combine = CommonFunctions.GetBoolSafely(((IDREData)riskObject.SearchCellsBasedOnKey("Combine")).Value, false);
                            riskDetail.SubstantiveAnalytical = CommonFunctions.GetBoolSafely(((IDREData)riskObject.SearchCellsBasedOnKey("SubAnalytical")).Value, false);
                            riskDetail.SubstantiveInDepth = CommonFunctions.GetBoolSafely(((IDREData)riskObject.SearchCellsBasedOnKey("SubInDepth")).Value, false);


                            ((IDREData)riskObject.SearchCellsBasedOnKey(@"sourcedata")).Value = string.Empty;
                            // The sourcedata cell was just cleared on the stored row itself, so
                            // the lookup changes binder data. The row object is then kept in
                            // RiskRows for the caller.
                            riskDetail.RiskRows.Add(riskObject);

                        }
                    }

                    // Audit areas are searched only when no financial-level risk matched.
                    if (riskDetail == null)//search in AA table
                    {
                        AuditAreaReleventAssertion auditAreaReleventAssertion = null;
                       
                        // The primary container list resolves each overall audit area row key to
                        // its audit program container.
                        ContainerList list = BinderDataStore.GetAuditProgramContainerList("PRIMARYMAJORCONTAINERLIST");


                        IObjectCollection auditAreaList = BinderDataStore.GetCollection(this.TitleID, "PRIMARYMAJORCONTAINERLIST", "OverallAuditAreas");
                        IObjectAuditProgramContainer container = null;
                        foreach (IObject obj in auditAreaList.ObjectList)
                        {
                            container = list.GetContainerByKey(this.TitleID, obj.Key) as IObjectAuditProgramContainer;
                           
                            // Audit area rows without an audit program container are skipped.
                            if (container != null)
                            {
                                // Search it in audit area

                                riskObject = container.CachedAssertionRisk.ObjectList.SearchBasedOnKey(id);
                                // An assertion risk row is matched first by row key and then by
                                // its RiskId cell, so the id can be either.
                                if (riskObject == null)
                                    riskObject = container.CachedAssertionRisk.ObjectList.FirstOrDefault(pred => ((IDREData)pred.SearchCellsBasedOnKey("RiskId"))
                                        .Value.IsStringEqual(id));

                                if (riskObject != null)
                                {
                                    // The first audit area that holds the risk sets all scalar
                                    // fields, with Id taken from the RiskId cell rather than the
                                    // row key. Later matching audit areas only add their row and
                                    // relevant assertions.
                                    if (riskDetail == null)
                                    {
                                        riskDetail = new RiskDetail();
                                        riskDetail.RiskLevelType = RiskType.AuditArea;
                                        riskDetail.Id = ((IDREData)riskObject.SearchCellsBasedOnKey("RiskId")).Value;
                                        riskDetail.Description = ((IDREData)riskObject.SearchCellsBasedOnKey("Description")).Value;
                                        riskDetail.Name = ((IDREData)riskObject.SearchCellsBasedOnKey("Name")).Value;
                                        riskDetail.Types = CommonFunctions.ConvertStringToList(((IDREData)riskObject.SearchCellsBasedOnKey("Type")).Value);
                                        riskDetail.MitigateRisk = ((IDREData)riskObject.SearchCellsBasedOnKey("Control")).Value;
                                        riskDetail.Comment = ((IDREData)riskObject.SearchCellsBasedOnKey("Comment")).Value;
                                        if (!string.IsNullOrEmpty(((IDREData)riskObject.SearchCellsBasedOnKey("wpidentified")).Value))
                                        {
                                            CheckForKBA202InRiskWorkpaperIdentified(riskObject.SearchCellsBasedOnKey("wpidentified"));
                                        }
                                        if (!string.IsNullOrEmpty(((IDREData)riskObject.SearchCellsBasedOnKey("wpidentifiedinfo")).Value))
                                        {
                                            CheckForKBA202InRiskWorkpaperIdentified(riskObject.SearchCellsBasedOnKey("wpidentifiedinfo"));
                                        }
                                        riskDetail.WorkpaperIdentifedID = ((IDREData)riskObject.SearchCellsBasedOnKey("wpidentified")).Value;
                                        riskDetail.WorkpaperInfoForRiskIdentified = new WorkpaperIdentifiedInRisk();
                                        riskDetail.WorkpaperInfoForRiskIdentified.Deserialize(((IDREData)riskObject.SearchCellsBasedOnKey("wpidentifiedinfo")).Value);
                                        riskDetail.IR = ((IDREData)riskObject.SearchCellsBasedOnKey("ir")).Value;
                                        riskDetail.CR = ((IDREData)riskObject.SearchCellsBasedOnKey("cr")).Value;
                                        riskDetail.RMM = ((IDREData)riskObject.SearchCellsBasedOnKey("rmm")).Value;
                                        riskDetail.Combine = CommonFunctions.GetBoolSafely(((IDREData)riskObject.SearchCellsBasedOnKey("Combine")).Value, false);
                                        riskDetail.SubstantiveAnalytical = CommonFunctions.GetBoolSafely(((IDREData)riskObject.SearchCellsBasedOnKey("SubAnalytical")).Value, false);
                                        riskDetail.SubstantiveInDepth = CommonFunctions.GetBoolSafely(((IDREData)riskObject.SearchCellsBasedOnKey("SubInDepth")).Value, false);
                                        // The cash receipt and disbursement cells are optional;
                                        // when absent or empty, the detail keeps its own values
                                        // for those two flags.
                                        if (riskObject.SearchCellsBasedOnKey("cshrcpt") != null && !string.IsNullOrEmpty(((IDREData)riskObject.SearchCellsBasedOnKey("cshrcpt")).Value))
                                            riskDetail.CashReceipts = CommonFunctions.GetBoolSafely(((IDREData)riskObject.SearchCellsBasedOnKey("cshrcpt")).Value, false);
                                        if (riskObject.SearchCellsBasedOnKey("cshdrb") != null && !string.IsNullOrEmpty(((IDREData)riskObject.SearchCellsBasedOnKey("cshdrb")).Value))
                                            riskDetail.CashDisbursements = CommonFunctions.GetBoolSafely(((IDREData)riskObject.SearchCellsBasedOnKey("cshdrb")).Value, false);

                                    }
                                    ((IDREData)riskObject.SearchCellsBasedOnKey(@"sourcedata")).Value = string.Empty;
                                    riskDetail.RiskRows.Add(riskObject);
                                    // With detail false the search stops at the first matching
                                    // audit area and AuditAreaReleventAssertionList stays empty,
                                    // so HasAssertionsInRisk then finds no match for this risk.
                                    if (!detail)
                                        break;

                                    // One entry per matching audit area records its key, name and
                                    // title id together with that risk row's relevant assertions.
                                    auditAreaReleventAssertion = new AuditAreaReleventAssertion();

                                    auditAreaReleventAssertion.AssociatedRiskId = container.Key;

                                    auditAreaReleventAssertion.AuditArea.Name = container.AuditAreaName;
                                    auditAreaReleventAssertion.AuditArea.Key = container.Key;
                                    auditAreaReleventAssertion.AuditArea.Industry = container.TitleID;

                                    // The RelevantAssertion cell is converted to a list, and each
                                    // trimmed name is set to true through the indexer, so a
                                    // repeated name writes the same slot.
                                    foreach (string s in CommonFunctions.ConvertStringToList(((IDREData)riskObject.SearchCellsBasedOnKey("RelevantAssertion")).Value))
                                    {
                                        auditAreaReleventAssertion.ReleventAssertions[s.Trim()] = true;
                                    }
                                    riskDetail.AuditAreaReleventAssertionList.Add(auditAreaReleventAssertion);
                                }
                            }
                        }
                    }
                }

                // Null when the id is empty or is found in neither table.
                return riskDetail;
            }
            catch (Exception ex)
            {

                GaldalinTrace.WriteException(ex);
                throw ex;
            }
        }

        #endregion HelperFunctions
        #region Refactor AA ID Functions

        /// <summary>
        /// Determines the name of the audit area and gets the Key string from it and sets it to the Id property
        /// </summary>
        /// <param name="nameProperty">The name property.</param>
        /// <param name="idProperty">The id property.</param>
        /// <param name="auditAreaList">The audit area list.</param>
        protected virtual void SetAuditAreaID(IObjectProperty nameProperty, IObjectProperty idProperty, IObjectCollection auditAreaList)
        {
            // Exceptions are traced and swallowed, leaving the id property as it was.
            try
            {
                // The name value may list several audit areas separated by semicolons; each one is
                // mapped to its key.
                string[] auditAreaArray = nameProperty.Value.Split(';');
                string auditAreaID = string.Empty;
                if (nameProperty == null)
                    return;

                // Missing arguments are filled in: the id property from the sibling AuditAreaID
                // cell, and the list from the overall audit areas collection.
                if (idProperty == null)
                    idProperty = nameProperty.ParentPropertyList.SearchBasedOnKey("AuditAreaID");

                if (idProperty == null)
                    return;

                if (auditAreaList == null)
                    auditAreaList = BinderDataStore.GetCollection(this.TitleID, "PRIMARYMAJORCONTAINERLIST", "OverallAuditAreas");

                //SourceDataPull fills this field .. block if that is so.
                if ((BinderDataStore.IsRuleRunInProgress && (idProperty != null) &&
                    (!string.IsNullOrEmpty(idProperty.Value))) && (nameProperty != null && nameProperty.Value != nameProperty.DefaultValue))
                {
                    // While rules are running, an id that is already set is kept whenever the name
                    // is not its default, so a value filled in by the source data pull is not
                    // overwritten.
                    return;
                }
                // Names are compared with audit area Name cells after trimming and upper-casing,
                // and the first matching row wins. A name with no match adds nothing. For "Cash;
                // Sales" with keys K1 and K2, the loop builds K1, separator, K2, separator.
                for (int index = 0; index < auditAreaArray.Length; index++)
                {
                    IObject aa = null;
                    foreach (IObject row in auditAreaList.ObjectList)
                    {
                        IObjectProperty nameProp = row.PropertyList.SearchBasedOnKey("Name");
                        if (nameProp != null && nameProp.Value.Trim().ToUpper() == auditAreaArray[index].Trim().ToUpper())
                        {
                            aa = row;
                            break;
                        }
                    }
                    if (aa != null)
                    {
                        // Each matched key is appended together with a trailing separator, which
                        // is removed after the loop.
                        auditAreaID = auditAreaID + aa.Key + Constants.FloatieSeparator.ToString();
                    }
                }
                // The trailing separator is dropped, giving K1, separator, K2 in the example. If
                // no name matched, the id becomes an empty string.
                idProperty.Value = auditAreaID.Trim().EndsWith(Constants.FloatieSeparator.ToString()) ? auditAreaID.Trim().Substring(0, auditAreaID.Length - 1) : auditAreaID.Trim();
            }

            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }

        }

        /// <summary>
        /// Sets the assertion risk source data.
        /// </summary>
        /// <param name="targetProp">The target prop.</param>
        /// <param name="sourceObj">The source obj.</param>
        protected virtual void SetAssertionRiskSourceData(IObjectProperty targetProp, IObject sourceObj)
        {

            // Only non-empty source data that deserializes to at least one entry is changed;
            // otherwise the property is left as it is.
            if (!string.IsNullOrEmpty(targetProp.SourceData))
            {
                DataFlowInformationList list = new DataFlowInformationList();
                list.DeSerialize(targetProp.SourceData);

                if (list.Count > 0)
                {

                    // Only the first data flow entry is repointed, to the AUDITAREA container list
                    // and to the container that owns the source object. Any other entries are
                    // serialized back unchanged.
                    list[0].SourceData.ContainerListKey = "AUDITAREA";
                    list[0].SourceData.ContainerKey = sourceObj.MainObjectCollection.Container.Key;


                    targetProp.SourceData = list.Serialize();
                }
            }
        }

        #endregion

        #region Refactoring of program Step association.


        /// <summary>
        /// Ups the date name of the risk in program step.
        /// </summary>
        /// <param name="oldRiskName">Name of the old risk.</param>
        /// <param name="riskDetail">The risk detail.</param>
        protected virtual void UpDateRiskNameinProgramStep(string oldRiskName, RiskDetail riskDetail)
        {
            // Exceptions are traced and rethrown to the caller.
            try
            {
                // A null detail, or a risk type other than FilPlanning or AuditArea, changes
                // nothing.
                if (riskDetail != null)
                {
                    IObjectCollection overAllAuditAreaList = BinderDataStore.GetCollection(this.TitleID, "PRIMARYMAJORCONTAINERLIST", "OverallAuditAreas");
                    // For a financial-level risk, the cached program steps of every audit area
                    // that has a container are updated.
                    if (riskDetail.RiskLevelType == RiskType.FilPlanning)
                    {

                        foreach (IObject item in overAllAuditAreaList.ObjectList)
                        {
                            IObjectAuditProgramContainer auditArea = BinderDataStore.GetAuditProgramContainerList(overAllAuditAreaList.Container.DataBindingInfo.MajorContainerList).GetContainerByKey(TitleID, item.Key) as IObjectAuditProgramContainer;
                            
                            if (auditArea != null)
                            {
                                UpDateRiskNameinProgramStep(oldRiskName, riskDetail.Name, auditArea.CachedProgramSteps);
                            }
                        }

                    }
                    else if (riskDetail.RiskLevelType == RiskType.AuditArea)
                    {
                        // An audit-area risk is renamed only in the ProgramSteps tables of the
                        // audit areas listed in its detail. GetRiskDetail fills that list only
                        // when called with detail set to true.
                        foreach (AuditAreaReleventAssertion item in riskDetail.AuditAreaReleventAssertionList)
                        {
                            UpDateRiskNameinProgramStep(oldRiskName, riskDetail.Name,
                                BinderDataStore.GetCollection(overAllAuditAreaList.Container.DataBindingInfo.MajorContainerList,
                                this.TitleID, "AUDITAREA", item.AuditArea.Key, "ProgramSteps"));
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
        /// Ups the date name of the risk in program step.
        /// </summary>
        /// <param name="oldRiskName">Name of the old risk.</param>
        /// <param name="newRiskName">New name of the risk .</param>
        /// <param name="programStepTable">The program step table.</param>
        protected virtual void UpDateRiskNameinProgramStep(string oldRiskName, string newRiskName, IObjectCollection programStepTable)
        {
            try
            {
                string[] risks = null;
                string tmp = string.Empty;
                // Rows with an empty Risks cell are skipped, and rows whose list lacks the old
                // name keep their stored text exactly.
                foreach (IObject item in programStepTable.ObjectList)
                {
                    if (!string.IsNullOrEmpty(((IDREData)item.SearchCellsBasedOnKey("Risks")).Value))
                    {
                        risks = ((IDREData)item.SearchCellsBasedOnKey("Risks")).Value.Split(Constants.FloatieSeparator);
                        if (risks.Any(pred => pred.IsStringEqual(oldRiskName)))
                        {
                            tmp = string.Empty;
                            // Every entry equal to the old name is replaced, each entry is
                            // trimmed, and the list is rejoined. For example, entries A and B with
                            // B renamed to C become A, separator, C.
                            for (int index = 0; index < risks.Length; index++)
                            {                           
                                if (risks[index].IsStringEqual(oldRiskName))
                                {
                                    risks[index] = newRiskName;
                                }
                                tmp = tmp + risks[index].Trim() + Constants.FloatieSeparator.ToString();
                            }
                            // Removes surrounding whitespace and the separator appended after the
                            // last entry.
                            tmp = tmp.Trim();
                            tmp = tmp.TrimEnd(Constants.FloatieSeparator);
                            ((IDREData)item.SearchCellsBasedOnKey("Risks")).Value = tmp;
                        }
                    }
                }

            }
            catch (Exception exc)
            {
                // Exceptions are traced and rethrown to the caller.
                GaldalinTrace.WriteException(exc);
                throw exc;
            }
        }

        /// <summary>
        /// Refreshes the program step objectAssociation.
        /// </summary>
        /// <param name="sourceWPDataStore">The source WP object.</param>
        /// <param name="sourcePSObj">The source ps obj.</param>
        /// <param name="targetObjProp">The target obj prop.</param>
        /// <param name="delete">if set to <c>true</c> [delete].</param>
        protected virtual void RefreshProgramStepAssociation(WorkpaperDataStore sourceWPDataStore, IObject sourcePSObj, IObjectProperty targetObjProp, bool delete)
        {
            try
            {
                DataFlowInformation df = null;
                DataFlowInformationList list = new DataFlowInformationList();
                // The target cell's SourceData holds a serialized list with one entry per linked
                // program step; the entry for this step is found by matching its ID to the step
                // row key.
                list.DeSerialize(targetObjProp.SourceData);

                if (list.Count > 0)
                {
                    df = list.FirstOrDefault(pred => pred.ID.IsStringEqual(sourcePSObj.Key));
                }
                // When adding, an existing entry for the step is reused, so repeated calls refresh
                // one entry instead of duplicating it.
                if (!delete)
                {
                    if (df == null)
                    {
                        df = new DataFlowInformation();
                        list.Add(df);
                    }
                    // With a workpaper store, the link records its instance id and reference tag;
                    // without one, both are passed as empty strings.
                    if (sourceWPDataStore != null)
                    {
                        df.AddSourceDataFlowInformation(sourcePSObj.MainObjectCollection.Container.TitleID, sourceWPDataStore.InstanceID.ToString(),
                                                            sourceWPDataStore.ReferenceTag,
                                                            sourcePSObj.MainObjectCollection.Container.Key, sourcePSObj.Key);
                    }
                    else
                    {
                        df.AddSourceDataFlowInformation(sourcePSObj.MainObjectCollection.Container.TitleID, string.Empty, string.Empty,
                                                           sourcePSObj.MainObjectCollection.Container.Key, sourcePSObj.Key);

                    }


                    // The entry is marked as a row flow whose row id and row key are both the step
                    // key; its text is the step's name cell.
                    df.SourceData.CollectionKey = sourcePSObj.MainObjectCollection.Key;

                    df.SourceData.FlowDataType = FlowType.Row;
                    df.SourceData.RowID = sourcePSObj.Key;
                    df.SourceData.RowKey = sourcePSObj.Key;
                    df.SourceData.MajorContainerList = sourcePSObj.MainObjectCollection.Container.MajorContainerList;
                    df.SourceData.Text = ((IDREData)sourcePSObj.SearchCellsBasedOnKey("name")).Value;
                }
                else
                {
                    // Deleting a step that has no entry leaves the list unchanged.
                    if (df != null)
                        list.Remove(df);

                }

                // An empty list is stored as an empty string rather than as an empty serialized
                // list.
                if (list.Count > 0)
                    targetObjProp.SourceData = list.Serialize();
                else
                    targetObjProp.SourceData = string.Empty;

                // After every add or delete, the cell's visible value is rebuilt from the updated
                // list and the target container key.
                targetObjProp.Value = GetProgramStepLinkText(targetObjProp.MainObjectCollection.Container.Key, list);
            }
            catch (Exception exc)
            {
                // Failures are traced and swallowed, and can leave SourceData updated while Value
                // is not.
                GaldalinTrace.WriteException(exc);
            }


        }


        #endregion




    }
}
