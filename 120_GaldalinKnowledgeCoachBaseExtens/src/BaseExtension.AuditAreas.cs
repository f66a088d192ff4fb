/*
 * Keeps program steps, relevant assertions, financial-level risks and audit-area rows in the
 * binder consistent when the host reports an edit, and builds pipe-separated choice lists and a
 * recommended RMM level. Handlers receive their context as a params array whose first element is
 * the edited property or row. They look up related collections through BinderDataStore by title,
 * major container list and collection key, then write cell values or program-step links. Links
 * between program steps and assertion or risk rows go through RefreshProgramStepAssociation, with
 * a delete flag choosing removal or addition. Most methods trap their exceptions, write them to
 * GaldalinTrace and return without rethrowing, so a failure midway leaves earlier writes in place.
 */
using Galdalin.CommonLibrary.Tracing;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Galdalin.KnowledgeCoach.Interface;
using Constants = Galdalin.KnowledgeCoach.Interface.Constants;

namespace Galdalin.KnowledgeCoach.Base.Extension
{
    using KnowledgeCoach = Galdalin.KnowledgeCoach.Interface;

    /// <summary>
    /// Class that raises the events to the host and also performs own operations.
    /// </summary>
    public partial class BaseExtension :  KnowledgeCoach.IKnowledgeCoachTitleExtension3,IKnowledgeCoachTitleRiskExtension, IDisposable
    {
        #region Flow Methods
        /// <summary>
        /// Recomputes a program step's links after its assertion cell changes. It first moves the
        /// step's links from the old assertions to the current ones through the string overload. It
        /// then sets the step's IsProgramStepRequired cell to whether
        /// HasAssertionsInRelevantAssertion finds any current assertion in the same container's
        /// RelevantAssertion collection. oldAssertionValue is the list held before the edit;
        /// programStepObject is the row whose "assertion" cell holds the new value.
        /// </summary>
        protected virtual void FlowPSToRelevatAssertion(IObjectProperty sourceProgramStep, List<string> oldAssertionValue, IObject programStepObject)
        {
            try
            {
                // Stays empty when programStepObject is null, and in that case the link update is
                // skipped.
                string strAssertion = string.Empty;
                List<string> asssertionsList = null;
                IObjectCollection objectCollectionRelevantAssertion = null;
                string MajorContainerName = ((IWorkpaperInfo)sourceProgramStep.MainObjectCollection.Container).DataBindingInfo.MajorContainerList;

                if (programStepObject != null)
                {
                    strAssertion = ((IDREData)programStepObject.SearchCellsBasedOnKey("assertion")).Value;
                    // Passes the raw cell text; the string overload splits it with
                    // ConvertStringValueToList itself, the same way it is split again for the
                    // required check.
                    this.FlowPSToRelevatAssertion(sourceProgramStep, strAssertion, oldAssertionValue);
                }

                // Same RelevantAssertion collection the string overload works on, used here only
                // to test whether any selected assertion exists in it.
                objectCollectionRelevantAssertion = sourceProgramStep.MainObjectCollection.Container.GetContent("RelevantAssertion");
                asssertionsList = CommonFunctions.ConvertStringValueToList(strAssertion);
                bool isIframe = this.HasAssertionsInRelevantAssertion(asssertionsList, objectCollectionRelevantAssertion);
                // Stored as the text "True" or "False" because the cell holds strings; a step
                // without an IsProgramStepRequired cell is left as it is.
                IDREData dreProgramStepReqd = programStepObject.PropertyList.SearchBasedOnKey("IsProgramStepRequired");
                if (dreProgramStepReqd != null)
                    dreProgramStepReqd.Value = isIframe.ToString();
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        /// <summary>
        /// Moves a program step's association between RelevantAssertion rows. Each assertion that
        /// was selected before but is absent from strSelectedAssertions loses its link to the
        /// step's row. Then every currently selected assertion has its link refreshed, using the
        /// workpaper store that owns the RelevantAssertion collection. Assertion text is matched
        /// against each row's Description cell, so a name with no Description match is passed over
        /// silently. Example: old A and B, new selection B and C: A is unlinked, then B and C are
        /// linked.
        /// </summary>
        protected virtual void FlowPSToRelevatAssertion(IObjectProperty sourceProgramStep, string strSelectedAssertion, List<string> oldAssertions)
        {
            try
            {
                IObjectCollection objectCollectionRelevantAssertion = sourceProgramStep.MainObjectCollection.Container.GetContent("RelevantAssertion");

                // With no RelevantAssertion collection in the program step's container, nothing is
                // changed.
                if (objectCollectionRelevantAssertion != null)
                {
                    // Only the add path passes this store; the removal path passes null.
                    WorkpaperDataStore workPaperDataStore = this.BinderDataStore.WorkpaperDataStores.GetWorkPaperByObjectCollection(objectCollectionRelevantAssertion);
                    List<string> newSelectedAssertions = KnowledgeCoach.CommonFunctions.ConvertStringValueToList(strSelectedAssertion);
                    
                    //Delete the old values wrt to ProgramStep
                    if (oldAssertions != null)
                    {
                        // oldAssertions may be null when there was no previous selection, and then
                        // nothing is unlinked.
                        foreach (string assertions in oldAssertions)
                        {
                            // Assertions that stay in the new selection are not unlinked here.
                            if (!CommonFunctions.ContainsValue(assertions, newSelectedAssertions))
                            {
                                IObject objectToUpdateSrcTab = objectCollectionRelevantAssertion.ObjectList.GetObjectData("Description", assertions);

                                if (objectToUpdateSrcTab != null)
                                {
                                    //Delete the ProgramStep association w.r.t this assertion
                                    this.RefreshProgramStepAssociation(null, sourceProgramStep.ParentPropertyList.ParentRow, objectToUpdateSrcTab.SearchCellsBasedOnKey("ProgramSteps"), true);
                                }
                            }
                        }
                    }

                    // Add the new value
                    if (newSelectedAssertions != null && newSelectedAssertions.Count > 0)
                    {
                        // Runs for every selected assertion, including ones that were already
                        // linked before the edit.
                        foreach (string selectedAssertions in newSelectedAssertions)
                        {
                            IObject objectToUpdateSrcTab = objectCollectionRelevantAssertion.ObjectList.GetObjectData("Description", selectedAssertions);
                            if (objectToUpdateSrcTab != null)
                            {
                                //Add the ProgramStep association w.r.t this assertion
                                this.RefreshProgramStepAssociation(workPaperDataStore, sourceProgramStep.ParentPropertyList.ParentRow, objectToUpdateSrcTab.SearchCellsBasedOnKey("ProgramSteps"), false);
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
        /// Tells whether a program step shares any assertion with a risk's audit-area relevant
        /// assertions. The step's assertions come from programStepData when given, otherwise from
        /// the "assertion" cell of programStepObjectData, and are split on
        /// Constants.FloatieSeparator. The text of each AuditAreaReleventAssertion is split on
        /// commas instead. Returns true on the first value CommonFunctions.ContainsValue finds
        /// shared. Returns false when riskDetail is null, when neither source yields assertions,
        /// when nothing matches, or when an exception is traced.
        /// </summary>
        protected virtual bool HasAssertionsInRisk(RiskDetail riskDetail, IProgramStepData programStepData, IObject programStepObjectData)
        {
            try
            {
                string[] strReleventAssertions = null;
                if (riskDetail != null)
                {
                    List<string> psReleventAssertionList = new List<string>();
                    // programStepData takes precedence over programStepObjectData when both are
                    // passed.
                    if (programStepData != null)
                        psReleventAssertionList = programStepData.Assertion.Split(Constants.FloatieSeparator).ToList();
                    else if (programStepObjectData != null)
                    {
                        IDREData dreProgramStepAssersion = programStepObjectData.PropertyList.SearchBasedOnKey("assertion");
                        // An absent or empty assertion cell leaves the list empty, so the loops
                        // below cannot find a match.
                        if (dreProgramStepAssersion != null && !string.IsNullOrEmpty(dreProgramStepAssersion.Value))
                            psReleventAssertionList = dreProgramStepAssersion.Value.Split(Constants.FloatieSeparator).ToList();
                    }
                    foreach (AuditAreaReleventAssertion audAreaRelAssertion in riskDetail.AuditAreaReleventAssertionList)
                    {
                        // Relevant assertions are comma-separated here while program-step
                        // assertions use FloatieSeparator; the pieces from Split are not trimmed
                        // in this method.
                        strReleventAssertions = audAreaRelAssertion.GetReleventAssertionsText().Split(',');

                        foreach (string assertion in psReleventAssertionList)
                        {
                            if (CommonFunctions.ContainsValue(assertion, strReleventAssertions))
                                return true;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
            return false;
        }

        /// <summary>
        /// Links or unlinks a program step to the copy of a financial-level risk kept in the audit
        /// area's AuditFinancialLevelRisks collection; risk rows from any other collection are
        /// ignored. The copy is found by the risk row's key. When adding and no copy exists, one is
        /// created with NewObject, passing that key for both arguments, flagged as a user entry and
        /// appended. The link is then written to the copy's pslink cell. When deleting and no copy
        /// exists nothing happens, so a delete never creates a row.
        /// </summary>
        protected virtual void FlowRiskLinkToSummary(IObjectProperty sourceProperty, IObject riskRow, WorkpaperDataStore wpDataStore, bool delete = false)
        {
            try
            {
                if (riskRow.MainObjectCollection.Key.IsStringEqual("FinancialLevelRisks"))
                {
                    // The summary collection lives under the AUDITAREA section and is keyed by the
                    // source property's container key.
                    IObjectCollection objectRiskCollectionForSummary = this.BinderDataStore.GetCollection(sourceProperty.MainObjectCollection.Container.MajorContainerList, ((IWorkpaperInfo)sourceProperty.MainObjectCollection.Container).TitleID, "AUDITAREA", sourceProperty.MainObjectCollection.Container.Key, "AuditFinancialLevelRisks");
                    // Matched by the financial risk row's key, so the summary row shares that key.
                    IObject objRisk = objectRiskCollectionForSummary.ObjectList.SearchBasedOnKey(riskRow.Key);

                    if (objRisk == null && !delete)
                    {
                        objRisk = objectRiskCollectionForSummary.NewObject(riskRow.Key, riskRow.Key);
                        objRisk.IsUserEntry = true;
                        objectRiskCollectionForSummary.ObjectList.Add(objRisk);
                    }

                    // delete is passed straight through, so the same call either adds or removes
                    // the link.
                    if (objRisk != null)
                    {
                        //Add the ProgramStep association w.r.t this risk
                        this.RefreshProgramStepAssociation(wpDataStore, sourceProperty.ParentPropertyList.ParentRow, objRisk.SearchCellsBasedOnKey("pslink"), delete);
                    }
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        /// <summary>
        /// Copies a risk cell's value to its target. It then records in the binder that the
        /// target's value came from sourceProp in wpSourceDataStore as a FromDataBinding flow,
        /// which carries the value into the summary section together with its source. If the copy
        /// throws, the flow record is not written.
        /// </summary>
        protected virtual void FlowRiskData(IObjectProperty sourceProp, IObjectProperty targetProp, WorkpaperDataStore wpSourceDataStore)
        {
            try
            {
                //Update value
                targetProp.Value = sourceProp.Value;
                //flow summary section alse
                this.BinderDataStore.UpdateSourceDataFlowInformation(targetProp.ParentPropertyList.ParentRow, targetProp.Key, wpSourceDataStore, sourceProp, sourceProp.Key, FlowType.FromDataBinding, true);
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }
        #endregion

        #region title extension interface methods
        /// <summary>
        /// Does nothing in this class; being virtual, a derived extension can give it behaviour
        /// when the host calls it.
        /// </summary>
        public virtual void ChangeAuditAreaIndex(params object[] arrParameters)
        {

        }

        /// <summary>
        /// Also empty here, so a derived extension can override it.
        /// </summary>
        public virtual void CheckForNA(params object[] arrParameters)
        {

        }
        
        /// <summary>
        /// This will update the AuditAreaName when the User entry the name in the grid
        /// </summary>
        /// <param name="arrParameters">Context based datas</param>
        public virtual void UpdateAuditAreaID(params object[] arrParameters)
        {
            // Forwards the edited property, taken from the first parameter, to SetAuditAreaID.
            try
            {
                // Requires at least two parameters although only the first is read; a call with a
                // single parameter does nothing.
                if (arrParameters == null || arrParameters.Length <= 1)
                    return;

                KnowledgeCoach.IObjectProperty objectProperty = arrParameters[0] as KnowledgeCoach.IObjectProperty;

                if (objectProperty != null)
                    this.SetAuditAreaID(objectProperty);
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        /// <summary>
        /// This will update the AuditAreaName when the User entry the name in the grid
        /// </summary>
        /// <param name="arrParameters">Context based datas</param>
        public virtual void UpdateAuditArea(params object[] arrParameters)
        {
            // Renames an audit area in three places when the user types a new name. These are the
            // AuditAreaName of the audit program container keyed by the edited row's key, the
            // places reached through FlowAuditAreaName, and the overall tailoring answer on the
            // OVERALL_TQ_TAILORING_AUDITAREAS row. The tailoring answer is refreshed from
            // OverallAuditAreas by UpdateAuditAreaName. An empty new name changes nothing. So does
            // a call with fewer than two parameters, or one whose first parameter is not an
            // IObjectProperty.
            KnowledgeCoach.IObjectProperty objectProperty = null;
            string strNewValue = string.Empty;
            string strKey = string.Empty;
            string strMajorContainerList = string.Empty;

            try
            {
                if (arrParameters == null || arrParameters.Length <= 1)
                {
                    return;
                }

                objectProperty = arrParameters[0] as KnowledgeCoach.IObjectProperty;

                if (objectProperty == null)
                {
                    return;
                }

                // The key of the edited cell's row identifies the audit area and is used to find
                // its audit program container.
                strKey = objectProperty.ParentPropertyList.ParentRow.Key;
                strNewValue = objectProperty.Value;
                strMajorContainerList = objectProperty.MainObjectCollection.Container.DataBindingInfo.MajorContainerList;

                if (!string.IsNullOrEmpty(strNewValue))
                {
                    // A missing container list for this major container skips only the container
                    // rename; the other two updates still run.
                    if (this.BinderDataStore.GetAuditProgramContainerList(strMajorContainerList) != null)
                    {
                        IObjectAuditProgramContainer auditProgramContainer = this.BinderDataStore.GetAuditProgramContainerList(strMajorContainerList).GetContainerByKey(objectProperty.MainObjectCollection.Container.TitleID, strKey) as IObjectAuditProgramContainer;
                        if (auditProgramContainer != null)
                            auditProgramContainer.AuditAreaName = strNewValue;
                    }
                    this.FlowAuditAreaName(strKey, strNewValue);
                    //update master customozation auditareaname
                    IObjectCollection objCollectionUserCustomizations = this.BinderDataStore.GetCollection(this.TitleID, strMajorContainerList, "OverAllTailoringQuestions");
                    if (objCollectionUserCustomizations != null)
                    {
                        // The tailoring answer is refreshed only when this row exists; a missing
                        // collection or row leaves the answer untouched while the earlier renames
                        // stay.
                        var result = objCollectionUserCustomizations.ObjectList.SearchBasedOnKey("OVERALL_TQ_TAILORING_AUDITAREAS");
                        if (result != null)
                        {
                            // get the answer and auditareaid
                            IObjectProperty answer = result.SearchCellsBasedOnKey("Answer");
                            IObjectProperty auditAreaId = result.SearchCellsBasedOnKey("AuditAreaID");
                            // Same call as in DeleteAuditArea, so a rename and a delete refresh
                            // the tailoring answer the same way.
                            this.UpdateAuditAreaName(answer, auditAreaId, this.BinderDataStore.GetCollection(this.TitleID, strMajorContainerList, "OverallAuditAreas"));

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
        /// This will update the AuditAreaName when the User entry the name in the grid
        /// </summary>
        /// <param name="arrParameters">Context based datas</param>
        public virtual void DeleteAuditArea(params object[] arrParameters)
        {
           
            // Handles removal of an audit area row passed as the first parameter. Only a row whose
            // "name" cell has a value is processed. For such a row, the overall tailoring answer
            // is refreshed from OverallAuditAreas, UpdateAuditSources is called for pslink
            // sources, and the row's Index cell is set to "-1". The row itself is not removed by
            // this method.
            KnowledgeCoach.IObject objectAudit = null;
            try
            {
                if (arrParameters != null && arrParameters.Length != 0)
                {
                    objectAudit = arrParameters[0] as KnowledgeCoach.IObject;
                    if (objectAudit != null)
                    {
                        KnowledgeCoach.IObjectProperty name = objectAudit.SearchCellsBasedOnKey("name");
                        // A nameless row skips all three steps, including the Index reset.
                        if (name != null && !string.IsNullOrEmpty(name.Value))
                        {
                            // delete overall customization
                            IObjectCollection objCollectionUserCustomizations = this.BinderDataStore.GetCollection(this.TitleID, name.MainObjectCollection.Container.MajorContainerList, "OverAllTailoringQuestions");
                            if (objCollectionUserCustomizations != null)
                            {
                                var result = objCollectionUserCustomizations.ObjectList.SearchBasedOnKey("OVERALL_TQ_TAILORING_AUDITAREAS");
                                if (result != null)
                                {
                                    // get the answer and auditareaid
                                    IObjectProperty answer = result.SearchCellsBasedOnKey("Answer");
                                    IObjectProperty auditAreaId = result.SearchCellsBasedOnKey("AuditAreaID");
                                    this.UpdateAuditAreaName(answer, auditAreaId, this.BinderDataStore.GetCollection(this.TitleID, name.MainObjectCollection.Container.MajorContainerList, "OverallAuditAreas"));
                                }
                            }
                            //pslink auditarea sources removal
                            UpdateAuditSources();
                           
                            KnowledgeCoach.IObjectProperty index = objectAudit.SearchCellsBasedOnKey("Index");
                            if (index != null)
                            {
                                // Writes the text "-1" into the Index cell; a row without an Index
                                // cell keeps its index.
                                index.Value = (-1).ToString();   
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
        /// This will update the Controls in Risk Sheet based off the delete 
        /// </summary>
        /// <param name="arrParameters">Context based datas</param>
        public virtual void DeleteRiskControlsRelatedContent(params object[] arrParameters)
        {
            
            // When a row is removed from the risk sheet, drops the matching entries for its
            // controlsdesignedeffectively and controlsimplemented cells from the
            // IntCtrlFlowriskrelatedcontrols table.
            KnowledgeCoach.IObjectProperty op = null;
            KnowledgeCoach.IObject objectRow = null;
            string strKey = null;
            try
            {
                if (arrParameters != null && arrParameters.Length != 0)
                {
                    objectRow = arrParameters[0] as KnowledgeCoach.IObject;

                    //get the rowid of deleted row
                    if (objectRow != null)
                    {
                        op = objectRow.SearchCellsBasedOnKey("controlsdesignedeffectively");
                        // The entry key is the row key, a hyphen and the cell's position in the
                        // row's property list, passed through CommonFunctions.TrimId with true.
                        // For example, row key "R7" with the cell at position 4 gives "R7-4"
                        // before trimming. Because the key depends on position, the property list
                        // order must be the same as when the entry was created.
                        strKey = CommonFunctions.TrimId(objectRow.Key + "-" + objectRow.PropertyList.IndexOf(op).ToString(), true);

                        //remove the row from IntCtrlFlow table based off the rowid
                        (BinderDataStore as IBinderCommands).RemoveEntryFromTable(objectRow.MainObjectCollection.Container.TitleID, objectRow.MainObjectCollection.Container.MajorContainerList, "IntCtrlFlowriskrelatedcontrols", strKey);

                        //remove the row from IntCtrlFlow table based off the rowid
                        op = objectRow.SearchCellsBasedOnKey("controlsimplemented");
                        // Same key scheme for the second cell; the two removals address separate
                        // entries in the same table.
                        strKey = CommonFunctions.TrimId(objectRow.Key + "-" + objectRow.PropertyList.IndexOf(op).ToString(), true);
                        (BinderDataStore as IBinderCommands).RemoveEntryFromTable(objectRow.MainObjectCollection.Container.TitleID, objectRow.MainObjectCollection.Container.MajorContainerList, "IntCtrlFlowriskrelatedcontrols", strKey);

                    }
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        /// <summary>
        /// This will update the RelevantAssertions in Audit Area sheet in SCoping 
        /// </summary>
        /// <param name="arrParameters">Context based datas</param>
        public virtual void DeleteAuditareaRelevantAssertionsRelatedContent(params object[] arrParameters)
        {
            // Hides, rather than deletes, every RelevantAssertion row and its matching
            // InherentRiskAssessment row. The rows belong to the audit program container of the
            // removed audit area row, found by the row's title ID and key within its major
            // container list.
            KnowledgeCoach.IObjectCollection objectRACollection = null;
            KnowledgeCoach.IObjectCollection objectIRACollection = null;
            KnowledgeCoach.IObject objectRow = null;
            string MajorContainerList = string.Empty;
            try
            {
                if (arrParameters != null && arrParameters.Length != 0)
                {
                    objectRow = arrParameters[0] as KnowledgeCoach.IObject;
                    if (objectRow != null)
                    {
                        MajorContainerList = objectRow.MainObjectCollection.Container.DataBindingInfo.MajorContainerList;
                        IObjectContainer oContainer = this.BinderDataStore.GetAuditProgramContainerList(MajorContainerList).GetContainerByKey(objectRow.MainObjectCollection.Container.TitleID, objectRow.Key);
                        if (oContainer != null)
                        {
                            objectRACollection = oContainer.GetContent("RelevantAssertion");
                            objectIRACollection = oContainer.GetContent("InherentRiskAssessment");
                            foreach (var relevantAssertionRow in objectRACollection.ObjectList)
                            {
                                // The match is by row key, so each RelevantAssertion row needs an
                                // InherentRiskAssessment row with the same key; if one is absent,
                                // the exception is traced and later rows stay visible.
                                IObject objectIRARow = objectIRACollection.ObjectList.SearchBasedOnKey(relevantAssertionRow.Key);
                                // Both rows of each pair get bool.FalseString, "False", in their
                                // visible cell.
                                relevantAssertionRow.SearchCellsBasedOnKey("visible").Value = bool.FalseString;
                                objectIRARow.SearchCellsBasedOnKey("visible").Value = bool.FalseString;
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
        /// This method concate the auditarea names seperated by '|' and set to the column selectAuditArea
        /// </summary>
        /// <param name="arrParameters">Context based parameters</param>
        /// <returns>concated value of selectAuditArea seperated by '|'</returns>
        public virtual KnowledgeCoach.IDREData AuditAreaName(params string[] arrParameters)
        {
            // Builds the selectAuditArea choice list. It takes the Name of every non-deleted row
            // in OverallAuditAreas of PRIMARYMAJORCONTAINERLIST that has both an Index and a Name
            // cell, keeps collection order, and joins the names with "|". For example, areas Cash
            // and Revenue give "Cash|Revenue". A missing collection gives a BaseDREData with an
            // empty value; the returned object is never null.
            string strValueToReturn = string.Empty;
            KnowledgeCoach.IDREData dreData = new KnowledgeCoach.BaseDREData();
            string eachAuditAreaName = string.Empty;
            try
            {
                #region Get selectAuditArea (AuditArea Name) values

                List<string> lstAuditAreaName = new List<string>();
                IObjectCollection collectionAuditAreaList = this.BinderDataStore.GetCollection(this.TitleID, "PRIMARYMAJORCONTAINERLIST", "OverallAuditAreas");
                Galdalin.KnowledgeCoach.Interface.IObjectProperty opIndex = null;
                Galdalin.KnowledgeCoach.Interface.IObjectProperty opName = null;

                if (collectionAuditAreaList != null)
                {
                    foreach (Galdalin.KnowledgeCoach.Interface.IObject auditArea in collectionAuditAreaList.ObjectList)
                    {
                        // Deleted rows are skipped; the Index cell is tested only for presence,
                        // not for its value.
                        if (!auditArea.IsDeleted)
                        {
                            opIndex = auditArea.SearchCellsBasedOnKey("Index");
                            opName = auditArea.SearchCellsBasedOnKey("Name");
                            if ((opIndex != null) && (opName != null))
                            {
                                lstAuditAreaName.Add(opName.Value);
                            }
                        }
                    }
                }
                #endregion

                for (int i = 0; i < lstAuditAreaName.Count; i++)
                {
                    eachAuditAreaName = lstAuditAreaName[i];
                    // An empty result string means "nothing added yet", so an empty first name is
                    // dropped: names "" then "Cash" give "Cash", while "Cash" then "" give
                    // "Cash|".
                    if (strValueToReturn == string.Empty)
                        strValueToReturn = eachAuditAreaName;
                    else
                        strValueToReturn = strValueToReturn + "|" + eachAuditAreaName;
                }
                dreData.Value = strValueToReturn;

            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
            return dreData;
        }

        /// <summary>
        /// Get the List of auditAreaNames separated by '|'
        /// </summary>
        /// <param name="arrParameters">Context based Parameters</param>
        /// <returns>List of auditAreaNames separated by '|'</returns>
        public virtual KnowledgeCoach.IDREData AuditAreaNameShowModifyList(params string[] arrParameters)
        {
            // Same list as AuditAreaName, with a "#Customize audit areas" entry first, for example
            // "#Customize audit areas|Cash|Revenue". With no areas, the value ends in a bare "|".
            // Returns null only when an exception is traced.
            try
            {
                KnowledgeCoach.IDREData dreDataValue = new KnowledgeCoach.BaseDREData();

                dreDataValue.Value = "#Customize audit areas";
                dreDataValue.Value = dreDataValue.Value + "|" + this.AuditAreaName(arrParameters).Value;
                return dreDataValue;
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
            return null;
        }

        /// <summary>
        /// This method concate the industry names seperated by '|' and set to the column selectIndustry
        /// </summary>
        /// <param name="arrParameters">Context based parameters</param>
        /// <returns>concated value of industry names seperated by '|'</returns>
        public virtual KnowledgeCoach.IDREData IndustryName(params string[] arrParameters)
        {
            // Joins the Name of each title version from
            // BinderDataStore.GetTitleVersionsFromDataModel with "|" for the selectIndustry list,
            // following the same empty-start rule as AuditAreaName.
            string strValueToReturn = string.Empty;
            KnowledgeCoach.IDREData dreData = new KnowledgeCoach.BaseDREData();
            try
            {

                #region Get selectIndustry(Industry Name) values

                // The loop variable is typed BaseTitleVersionData, so each item is cast to that
                // type.
                foreach (BaseTitleVersionData titleVersionDataList in this.BinderDataStore.GetTitleVersionsFromDataModel())
                {
                    if (strValueToReturn == string.Empty)
                        strValueToReturn = titleVersionDataList.Name;
                    else
                        strValueToReturn = strValueToReturn + "|" + titleVersionDataList.Name;
                }
                #endregion

                dreData.Value = strValueToReturn;

            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
            return dreData;
        }

        /// <summary>
        /// This will update the Risk in Program steps based on type and based on Assertion level risk or Financial level risk
        /// </summary>
        /// <param name="arrParameters">Context based datas</param>
        public virtual void RefreshProgramSteps(params object[] arrParameters)
        {
            // Removes from every program step's Risks cell any risk name absent from both the
            // FinancialLevelRisks and AssertionLevelRisk collections. Names are compared trimmed
            // and upper-cased against both collections together, and the entry "Other Relevant
            // Assertion" is always kept. A cell left with nothing is reset to its DefaultValue.
            // Parameters are the task type, the key under which the program steps collection is
            // fetched, and the workpaper's IDataBindingInfo.
            try
            {
                // The parameter count is not checked; fewer than three parameters, or a third that
                // is not IDataBindingInfo, end in the catch below with nothing changed.
                string TaskType = arrParameters[0].ToString();

                string MS = arrParameters[1].ToString();
                IDataBindingInfo workpaperInfo = arrParameters[2] as IDataBindingInfo;

                string strMajorContainerList = string.Empty;
                strMajorContainerList = workpaperInfo.MajorContainerList;

                // AssertionLevelRisk is fetched with the same task type and binding type as the
                // program steps, while FinancialLevelRisks is fetched by title and major container
                // list only.
                KnowledgeCoach.IObjectCollection objAllRisksCollection = this.BinderDataStore.GetCollection(strMajorContainerList, this.TitleID,TaskType, "AssertionLevelRisk",workpaperInfo.DataBindingTypeID);
                KnowledgeCoach.IObjectCollection objFinancialLevelRiskCollection = this.BinderDataStore.GetCollection(TitleID, strMajorContainerList, "FinancialLevelRisks");
                KnowledgeCoach.IObjectCollection objProgramStepsCollection = this.BinderDataStore.GetCollection(strMajorContainerList, this.TitleID, TaskType, MS, workpaperInfo.DataBindingTypeID);
                // Both risk collections feed this one list, so it also holds assertion-level risk
                // names.
                List<string> lstFinancialLevelRiskNames = new List<string>();
                Galdalin.KnowledgeCoach.Interface.IObjectProperty obejctPropName = null;
                if (objFinancialLevelRiskCollection != null)
                {
                    foreach (Galdalin.KnowledgeCoach.Interface.IObject iRisk in objFinancialLevelRiskCollection.ObjectList)
                    {
                        obejctPropName = iRisk.SearchCellsBasedOnKey("Name");
                        if (obejctPropName != null)
                        {
                            // Upper-cased and trimmed so that matching ignores case and
                            // surrounding spaces.
                            lstFinancialLevelRiskNames.Add(obejctPropName.Value.Trim().ToUpper());
                        }
                    }
                }

                if (objAllRisksCollection != null)
                {
                    foreach (Galdalin.KnowledgeCoach.Interface.IObject iRisk in objAllRisksCollection.ObjectList)
                    {
                        obejctPropName = iRisk.SearchCellsBasedOnKey("Name");
                        if (obejctPropName != null)
                        {
                            lstFinancialLevelRiskNames.Add(obejctPropName.Value.Trim().ToUpper());
                        }
                    }
                }


                if (objProgramStepsCollection != null)
                {
                    foreach (KnowledgeCoach.IObject programStep in objProgramStepsCollection.ObjectList)
                    {
                        obejctPropName = programStep.SearchCellsBasedOnKey("Risks");

                        // Cells whose trimmed value equals the trimmed, upper-cased default text
                        // are left alone.
                        if (obejctPropName != null && obejctPropName.Value.Trim() != obejctPropName.DefaultValue.Trim().ToUpper())
                        {
                            string[] strProgramSteps1Risks = obejctPropName.Value.Split(Constants.FloatieSeparator);
                            string strFinalRisks = string.Empty;
                            foreach (string strRisks in strProgramSteps1Risks)
                            {
                                // Worked example: with risks Fraud and Cutoff defined, a cell
                                // holding Fraud, Obsolete and Other Relevant Assertion keeps Fraud
                                // and Other Relevant Assertion, in their original order and
                                // spelling.
                                if (strRisks.IsStringEqual("Other Relevant Assertion") || lstFinancialLevelRiskNames.Contains(strRisks.Trim().ToUpper()))
                                {
                                    // Every kept piece gets a separator after it, so a non-empty
                                    // result always ends with one before the removal below.
                                    strFinalRisks += strRisks + Constants.FloatieSeparator;
                                }
                            }
                            // Trim only touches the ends of the whole string; spaces inside kept
                            // pieces stay.
                            strFinalRisks = strFinalRisks.Trim();
                            if (strFinalRisks.EndsWith(Constants.FloatieSeparator.ToString()))
                            {
                                strFinalRisks = strFinalRisks.Remove(strFinalRisks.Length - 1, 1);
                            }

                            // If no piece survived, the cell returns to its default instead of
                            // becoming empty.
                            if (!string.IsNullOrEmpty(strFinalRisks))
                                obejctPropName.Value = strFinalRisks;
                            else
                                obejctPropName.Value = obejctPropName.DefaultValue;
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
        /// This will calculate the RMM dependening on IR and CR
        /// </summary>
        /// <param name="arrParameters">Context based datas</param>
        public virtual void FlowRmmRecomended(params object[] arrParameters)
        {
            // Sets the recommended answer of the rmm cell in the edited property's row from that
            // row's ir and cr values, computed by GetRecommendRMM. It needs at least two
            // parameters, the first an IObjectProperty. Only the rmm cell's RecommendedAnswer is
            // written; its own Value is not changed.
            KnowledgeCoach.IObjectProperty op = null;
            string strIRValue = null;
            string strCRValue = null;
            KnowledgeCoach.IObjectProperty opRMM = null;
            try
            {
                if (arrParameters != null && arrParameters.Length > 1)
                {
                    op = arrParameters[0] as KnowledgeCoach.IObjectProperty;
                    if (op != null)
                    {
                        KnowledgeCoach.IObject objectRow = op.ParentPropertyList.ParentRow;
                        strIRValue = objectRow.SearchCellsBasedOnKey("ir").Value;
                        strCRValue = objectRow.SearchCellsBasedOnKey("cr").Value;
                        opRMM = objectRow.SearchCellsBasedOnKey("rmm");
                        if (opRMM != null)
                        {
                            // A row without an rmm cell gets no recommendation.
                            opRMM.RecommendedAnswer.Value = GetRecommendRMM(strIRValue, strCRValue);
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
        /// This will get the AuditAreaID in OverallAuditAreas based offOAA_Index
        /// </summary>
        /// <param name="arrParameters">Context based datas</param>
        public virtual void SetAuditAreaID(params object[] arrParameters)
        {
            // Hands the first parameter to the three-argument SetAuditAreaID overload with null
            // for the other two arguments; an empty array or a first parameter that is not an
            // IObjectProperty does nothing. Exceptions from the overload are not caught here.
            if (arrParameters != null && arrParameters.Length != 0)
            {
                KnowledgeCoach.IObjectProperty objectProperty = arrParameters[0] as KnowledgeCoach.IObjectProperty;

                if (objectProperty != null)
                    this.SetAuditAreaID(objectProperty, null, null);
            }
        }

        /// <summary>
        /// This will update the AuditArea in configuration sheet .
        /// </summary>
        /// <param name="arrParameters">Context based datas</param>
        public virtual void FlowScopingAuditAreaName(params object[] arrParameters)
        {
            // Copies an audit area's new name to the row with the same key in four collections of
            // the same title and major container list, each into its own column. These are
            // Mapping.name, ReconciliationProcess.MaterialAccount,
            // RiskRelatedControls.SpecificRiskAuditarea and
            // AuditareaRelevantAssertions.AuditAreaName. A missing collection or row skips only
            // that one update. Nothing here catches exceptions, so a failure propagates to the
            // caller and stops the remaining updates.
            if (arrParameters != null && arrParameters.Length != 0)
            {
                KnowledgeCoach.IObjectCollection Mapping = null;
                KnowledgeCoach.IObject objMapping = null;
                string strKey = string.Empty;
                string strAuditAreaName = string.Empty;

                KnowledgeCoach.IObjectProperty objectProperty = arrParameters[0] as KnowledgeCoach.IObjectProperty;
                // The edited row's key is what links the audit area to its rows in the four
                // collections.
                strKey = objectProperty.ParentPropertyList.ParentRow.Key;
                strAuditAreaName = objectProperty.Value;

                #region Mapping

                // Mapping is reused to hold each collection in turn.
                Mapping = this.BinderDataStore.GetCollection(TitleID, objectProperty.MainObjectCollection.Container.MajorContainerList, "Mapping");
                if (Mapping != null)
                {
                    objMapping = Mapping.ObjectList.SearchBasedOnKey(strKey);
                    if (objMapping != null)
                    {
                        UpdateAuditAreaForObjectData(objMapping, "name", strAuditAreaName);
                    }
                }
                #endregion

                #region ReconciliationProcess

                Mapping = this.BinderDataStore.GetCollection(TitleID, objectProperty.MainObjectCollection.Container.MajorContainerList, "ReconciliationProcess");
                if (Mapping != null)
                {
                    objMapping = Mapping.ObjectList.SearchBasedOnKey(strKey);
                    if (objMapping != null)
                    {
                        UpdateAuditAreaForObjectData(objMapping, "MaterialAccount", strAuditAreaName);
                    }
                }
                #endregion

                #region RiskRelatedControls

                Mapping = this.BinderDataStore.GetCollection(TitleID, objectProperty.MainObjectCollection.Container.MajorContainerList, "RiskRelatedControls");
                if (Mapping != null)
                {
                    objMapping = Mapping.ObjectList.SearchBasedOnKey(strKey);
                    if (objMapping != null)
                    {
                        UpdateAuditAreaForObjectData(objMapping, "SpecificRiskAuditarea", strAuditAreaName);
                    }
                }
                #endregion

                #region AuditareaRelevantAssertions

                Mapping = this.BinderDataStore.GetCollection(TitleID, objectProperty.MainObjectCollection.Container.MajorContainerList, "AuditareaRelevantAssertions");
                if (Mapping != null)
                {
                    objMapping = Mapping.ObjectList.SearchBasedOnKey(strKey);
                    if (objMapping != null)
                    {
                        UpdateAuditAreaForObjectData(objMapping, "AuditAreaName", strAuditAreaName);
                    }
                }
                #endregion
            }
        }

        /// <summary>
        /// This will calculate the RMM based on IR and CR
        /// </summary>
        protected virtual string GetRecommendRMM(string strIR, string strCR)
        {
            // Combines IR and CR levels into a recommended RMM level, comparing values trimmed and
            // case-insensitively. If either is empty, the result is empty. Equal values return IR
            // as given, before any check that they are known levels: "Low" and " low" give "Low",
            // and "High" and "HIGH" give "High". Otherwise the tables below apply, and any pair
            // they do not cover yields an empty string.
            string strRMM = string.Empty;
            try
            {
                if (string.IsNullOrEmpty(strCR) || string.IsNullOrEmpty(strIR))
                {
                    strRMM = string.Empty;
                }
                else if (strIR.Trim().ToUpper().Equals(strCR.Trim().ToUpper()))
                {
                    strRMM = strIR;
                }
                else
                {
                    // IR MAX: CR LOW gives Mod; CR SBM or MOD gives Max, while MAX with MAX was
                    // already handled by the equality branch. Example: IR "Max", CR "Low" gives
                    // "Mod".
                    if (strIR.Trim().ToUpper().Equals("MAX"))
                    {
                        if (strCR.Trim().ToUpper().Equals("LOW"))
                        {
                            strRMM = "Mod";
                        }
                        else if (strCR.Trim().ToUpper().Equals("SBM")
                            || strCR.Trim().ToUpper().Equals("MAX")
                            || strCR.Trim().ToUpper().Equals("MOD"))
                        {
                            strRMM = "Max";
                        }
                    }

                    // IR SBM: CR MAX gives Max, CR MOD gives SBM, CR LOW gives Mod; SBM with SBM
                    // was handled by the equality branch.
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
                        else if (strCR.Trim().ToUpper().Equals("LOW") 
                            || strCR.Trim().ToUpper().Equals("SBM"))
                        {
                            strRMM = "Mod";
                        }                        
                    }

                    // IR MOD: CR MAX or SBM gives Mod, CR LOW gives Low.
                    if (strIR.Trim().ToUpper().Equals("MOD"))
                    {
                        if (strCR.Trim().ToUpper().Equals("MAX")
                            || strCR.Trim().ToUpper().Equals("SBM"))
                        {
                            strRMM = "Mod";
                        }
                        else if (strCR.Trim().ToUpper().Equals("LOW")
                            || strCR.Trim().ToUpper().Equals("MOD"))
                        {
                            strRMM = "Low";
                        }
                    }

                    // IR LOW: CR MAX or SBM gives Mod, CR MOD gives Low.
                    if (strIR.Trim().ToUpper().Equals("LOW"))
                    {
                        if (strCR.Trim().ToUpper().Equals("MAX")
                            || strCR.Trim().ToUpper().Equals("SBM"))
                        {
                            strRMM = "Mod";
                        }
                        else if (strCR.Trim().ToUpper().Equals("LOW")
                            || strCR.Trim().ToUpper().Equals("MOD"))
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
            // The result uses the spellings Mod, Max, SBM and Low from the tables, or IR's own
            // text when the inputs were equal.
            return strRMM;
        }
    }
}
