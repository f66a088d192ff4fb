/*
 * Produces diagnostics for a title's binder and reads DataReferenceEngine values for cycle
 * workpapers. Tailoring and engagement-acceptance answers drive missing-workpaper and
 * unnecessary-workpaper diagnostics, and some form tables get unanswered-question checks. Entry
 * points take a loose params array: the first element is the property or container being checked,
 * and for table checks the second is the DiagnosticDataList to refresh. Several methods first
 * remove the diagnostics of the type they produce and then add fresh ones, so repeated calls do
 * not pile up stale entries. Each method with a try block writes exceptions to GaldalinTrace
 * instead of rethrowing them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

using Galdalin.KnowledgeCoach.Interface;

using Galdalin.CommonLibrary.Tracing;

namespace Galdalin.KnowledgeCoach.Base.Clarity.Extension
{
    public partial class BaseExtension : IKnowledgeCoachTitleExtension4, IKnowledgeCoachTitleRiskExtension, IDisposable
    {
        #region ICommonExtension Member
        /// <summary>
        /// Runs a fixed series of answer-driven checks against the tailoring property passed first,
        /// all using the "ANSWER" cell. The missing-workpaper checks run first and fire on answers
        /// such as "Global.New" or "Global.Yes". The unnecessary-workpaper checks follow, mostly on
        /// "Global.No". Every call shares one try block, so an exception in any call skips all the
        /// calls after it.
        /// </summary>
        public virtual void OverallTailoringQuestionGenerateDiagnostics(params object[] arrParameters)
        {
            try
            {
                // The `as` cast gives null when the first element is not an IObjectProperty. An
                // empty array throws here and is caught below, so no check runs.
                IObjectProperty objProperty = arrParameters[0] as IObjectProperty;
                BinderDataStore.MissingWorkPaperDiagnosticsForAbsoluteCondition(TitleID, objProperty, "Global.New", 
                    "ENGAGEMENTTYPENEWWORKMISSINGWPDIAGNOSTICS", "OVERALL_TQ_TAILORING_NEWORRECURRING", "ANSWER");
                BinderDataStore.MissingWorkPaperDiagnosticsForAbsoluteCondition(TitleID, objProperty, "Global.Recurring",
                   "ENGAGEMENTTYPERECURRINGWORKMISSINGWPDIAGNOSTICS", "OVERALL_TQ_TAILORING_NEWORRECURRING", "ANSWER");
                BinderDataStore.MissingWorkPaperDiagnosticsForAbsoluteCondition(TitleID, objProperty, "Global.New", 
                    "ENGAGEMENTPREVIOUSAUDITORMISSINGWPDIAGNOSTICS", "OVERALL_TQ_TAILORING_NEWORRECURRING", "ANSWER");
                BinderDataStore.MissingWorkPaperDiagnosticsForAbsoluteCondition(TitleID, objProperty, "Global.Yes", 
                    "AUDITDEPARTMENTWORKMISSINGAIDWPDIAGNOSTICS", "OVERALL_TQ_TAILORING_INTERNALAUDIT", "ANSWER");
                BinderDataStore.MissingWorkPaperDiagnosticsForAbsoluteCondition(TitleID, objProperty, "Global.Yes", 
                    "AUDITDEPARTMENTWORKMISSINGAUDWPDIAGNOSTICS", "OVERALL_TQ_TAILORING_INTERNALAUDIT", "ANSWER");
                BinderDataStore.MissingWorkPaperDiagnosticsForAbsoluteCondition(TitleID, objProperty, "Global.Yes", 
                    "OTHERSERVICESMISSINGWPDIAGNOSTICS", "OVERALL_TQ_TAILORING_OTHERSERVICES", "ANSWER");
                BinderDataStore.MissingWorkPaperDiagnosticsForAbsoluteCondition(TitleID, objProperty, "Global.Yes", 
                    "TQGOINGCONCERNMISSINGWPDIAGNOSTICS", "OVERALL_TQ_TAILORING_GOINGCONCERN", "ANSWER");

                BinderDataStore.UnnecessaryWorkPaperDiagnosticsForAbsoluteCondition(TitleID, objProperty, "Global.Recurring",
                    "ENGAGEMENTPREVIOUSAUDITORUNNECESSARYWPDIAGNOSTICS", "OVERALL_TQ_TAILORING_NEWORRECURRING", "ANSWER");
                BinderDataStore.UnnecessaryWorkPaperDiagnosticsForAbsoluteCondition(TitleID, objProperty, "Global.No",
                    "AUDITDEPARTMENTWORKUNNECESSARYAUDWPDIAGNOSTICS", "OVERALL_TQ_TAILORING_INTERNALAUDIT", "ANSWER");
                BinderDataStore.UnnecessaryWorkPaperDiagnosticsForAbsoluteCondition(TitleID, objProperty, "Global.No",
                    "AUDITDEPARTMENTWORKUNNECESSARYAIDWPDIAGNOSTICS", "OVERALL_TQ_TAILORING_INTERNALAUDIT", "ANSWER");
                // The answer argument here holds two keys joined by a semicolon, unlike the single
                // key passed to the other calls.
                BinderDataStore.UnnecessaryWorkPaperDiagnosticsForAbsoluteCondition(TitleID, objProperty, "Global.ChooseAnItem;Global.No", 
                    "OTHERSERVICESUNNECESSARYWPDIAGNOSTICS", "OVERALL_TQ_TAILORING_OTHERSERVICES", "ANSWER");
                BinderDataStore.UnnecessaryWorkPaperDiagnosticsForAbsoluteCondition(TitleID, objProperty, "Global.No", 
                    "SPECIALISTUNNECESSARYWPDIAGNOSTICS", "OVERALL_TQ_TAILORING_AudSpecialist", "ANSWER");
                BinderDataStore.UnnecessaryWorkPaperDiagnosticsForAbsoluteCondition(TitleID, objProperty, "Global.No",
                    "MANAGEMENTSPECIALISTUNNECESSARYDIAGNOSTICS", "OVERALL_TQ_TAILORING_MSExpert", "ANSWER");
                // The other-auditors unnecessary check has its own method and runs in the middle
                // of the BinderDataStore calls, keeping this sequence order.
                GenerateOtherAuditorsUnncessaryDiagnostics(objProperty);
                BinderDataStore.UnnecessaryWorkPaperDiagnosticsForAbsoluteCondition(TitleID, objProperty, "Global.No", 
                    "TQGOINGCONCERNUNNECESSARYWPDIAGNOSTICS", "OVERALL_TQ_TAILORING_GOINGCONCERN", "ANSWER");
                BinderDataStore.UnnecessaryWorkPaperDiagnosticsForAbsoluteCondition(TitleID, objProperty, "Global.No",
                    "SERVICEORGUNNECESSARYWPDIAGNOSTICS", "OVERALL_TQ_TAILORING_SERVICEORG", "ANSWER");
                BinderDataStore.UnnecessaryWorkPaperDiagnosticsForAbsoluteCondition(TitleID, objProperty, "Global.No",
                    "OTHERSERVICESUNNECESSARYWPDIAGNOSTICS", "OVERALL_TQ_TAILORING_OTHERSERVICES", "ANSWER");

            }
            catch (Exception exception)
            {
                // Errors are logged only, so the caller cannot tell how many of the checks above
                // completed.
                GaldalinTrace.WriteException(exception);
            }
        }
        #endregion

        #region IKnowledgeCoachTitleRiskExtension Members
        /// <summary>
        /// Generates diagnostics in Mass - Management Integrity Business risk. 
        /// </summary>
        public virtual void GenerateDiagnosticsManagement(params object[] arrParameters)
        {
            // Scans the same collection as the incoming property for the management-integrity
            // acceptance row. A missing-workpaper diagnostic is raised only when that row's
            // "yesno" cell is "yes" and the referenced workpaper is absent from the binder.
            try
            {
                IObjectProperty objProperty = arrParameters[0] as IObjectProperty;
                
                DiagnosticData dataExisting = null;
                // The foreach takes the collection once at the start, so reassigning objProperty
                // inside the loop does not change what is being iterated.
                foreach (IObject objWorkPaper in objProperty.MainObjectCollection.ObjectList)
                {
                    if (objWorkPaper.Key.IsStringEqual("OVERALLQS_ENGAGEMENTACCEPTANCEFORMASSMANAGEMENTINTEGRITYBUSRISK_1c"))
                    {
                        // From here objProperty points at the row's "yesno" cell, and the
                        // diagnostic is attached to that cell rather than to the property that was
                        // passed in.
                        objProperty = objWorkPaper.SearchCellsBasedOnKey("yesno");

                        //Remove the Existing Diagnostics.
                        objProperty.DiagnosticList.RemoveByType(MissingWorkPapertype);

                        // The old diagnostic has already been cleared, so any answer other than
                        // "yes" leaves the cell with no missing-workpaper diagnostic.
                        if (objProperty.Value.IsStringEqual("yes"))
                        {
                            dataExisting = BinderDataStore.CreateDiagnosticsData(TitleID, objProperty, "MANAGEMENTINTEGRITYQUESTIONSAUDMISSINGWPDIAGNOSTICS");
                            // OtherInformation of the created diagnostic is treated as a workpaper
                            // reference tag. The diagnostic is added only when no
                            // WorkpaperDataStore has that tag, meaning the workpaper has not been
                            // added to the binder.
                            if (BinderDataStore.WorkpaperDataStores.Find(predicate => predicate.ReferenceTag.IsStringEqual(dataExisting.OtherInformation)) == null)
                            {
                                objProperty.DiagnosticList.Add(dataExisting);
                            }
                        }
                    }
                }
            }
            catch (Exception exception)
            {
                GaldalinTrace.WriteException(exception);
            }
        }
        #endregion IKnowledgeCoachTitleRiskExtension Members

        /// <summary>
        /// Mirrors GenerateDiagnosticsManagement for the entity financial-viability acceptance row,
        /// using the "ENTITYFINANCIALQUESTIONSAUDMISSINGWPDIAGNOSTICS" rule.
        /// </summary>
        public virtual void GenerateDiagnosticsEntityFinancial(params object[] arrParameters)
        {
            try
            {
                IObjectProperty objProperty = arrParameters[0] as IObjectProperty;
                DiagnosticData dataExisting = null;
                foreach (IObject objWorkPaper in objProperty.MainObjectCollection.ObjectList)
                {
                    if (objWorkPaper.Key.IsStringEqual("OVERALLQS_ENGAGEMENTACCEPTANCEFORMASSENTITYFINVIABILITY_7"))
                    {
                        // Later steps act on this "yesno" cell, not on the property passed in.
                        objProperty = objWorkPaper.SearchCellsBasedOnKey("yesno");

                        //Remove the Existing Diagnostics.
                        objProperty.DiagnosticList.RemoveByType(MissingWorkPapertype);

                        if (objProperty.Value.IsStringEqual("yes"))
                        {
                            dataExisting =  BinderDataStore.CreateDiagnosticsData(TitleID, objProperty, "ENTITYFINANCIALQUESTIONSAUDMISSINGWPDIAGNOSTICS");

                            // Adds the diagnostic only when the workpaper tagged by
                            // OtherInformation is missing from the binder.
                            if (BinderDataStore.WorkpaperDataStores.Find(predicate => predicate.ReferenceTag.IsStringEqual(dataExisting.OtherInformation)) == null)
                            {
                                objProperty.DiagnosticList.Add(dataExisting);
                            }
                        }
                    }
                }
            }
            catch (Exception exception)
            {
                GaldalinTrace.WriteException(exception);
            }
        }

        /// <summary>
        /// Flags audit-department workpapers as unnecessary when the passed property's value is
        /// "NO" and at least one of the listed workpapers is in the binder.
        /// </summary>
        public virtual void GenerateAuditDepartmentWorkUnnecessaryWPDiagnostics(params object[] arrParameters)
        {
            try
            {
                IObjectProperty objProperty = arrParameters[0] as IObjectProperty;

                //Remove the Existing Diagnostics.
                DiagnosticData dataExisting = BinderDataStore.CreateDiagnosticsData(TitleID, objProperty, "AUDITDEPARTMENTWORKUNNECESSARYWPDIAGNOSTICS");
                // The diagnostic is built before the removal only to learn its Type, so removal
                // and re-adding always use the same type.
                objProperty.DiagnosticList.RemoveByType(dataExisting.Type);

                if (objProperty.Value.IsStringEqual("NO"))
                {
                    // OtherInformation is a '|' separated list of reference tags. For example,
                    // "A|B" is checked as tag "A" and then tag "B".
                    string[] arrWorkpaperReferenceTags = dataExisting.OtherInformation.Split(new char[] { '|' }); 
                    for (int iIndex = 0; iIndex < arrWorkpaperReferenceTags.Length; iIndex++)
                    {
                        string strWpRefTag = arrWorkpaperReferenceTags[iIndex];
                        WorkpaperDataStore wpDataStore = BinderDataStore.WorkpaperDataStores.Find(predicate => predicate.ReferenceTag.IsStringEqual(strWpRefTag));
                        // The same diagnostic object is added for each listed tag that matches a
                        // workpaper. If no tag matches, nothing is added after the removal.
                        if (wpDataStore != null)
                        {
                            objProperty.DiagnosticList.Add(dataExisting);
                        }
                    }
                }
            }
            catch (Exception exception)
            {
                GaldalinTrace.WriteException(exception);
            }
        }

        /// <summary>
        /// Raises a missing-workpaper diagnostic on the container's own workpaper when no KBA106
        /// workpaper exists in the same title and major container list.
        /// </summary>
        public virtual void GenereateKBA106MissingWorkpaperDiagnostics(params object[] arrParameters)
        {
            try
            {
                IObjectContainer objContainer = arrParameters[0] as IObjectContainer;
                // Both lookups use the container's title and major container list. Only the key
                // differs: the fixed "KBA106" here, and the container's own Key on the next line.
                WorkpaperDataStore wpDataStoreKBA = BinderDataStore.WorkpaperDataStores.GetWorkpaperByContainerKey(objContainer.TitleID, objContainer.MajorContainerList, "KBA106");
                WorkpaperDataStore wpDataStoreAID = BinderDataStore.WorkpaperDataStores.GetWorkpaperByContainerKey(objContainer.TitleID, objContainer.MajorContainerList, objContainer.Key);

                // Old missing-workpaper diagnostics are cleared first, so adding KBA106 later
                // removes the diagnostic on the next run.
                if (wpDataStoreAID != null)
                {
                    wpDataStoreAID.DiagnosticList.RemoveByType(MissingWorkPapertype);
                }

                if (wpDataStoreKBA == null)
                {
                    // The container is cast to Container because CreateDiagnosticsData is called
                    // with that type here.
                    DiagnosticData diagData = BinderDataStore.CreateDiagnosticsData(TitleID, objContainer as Container, "MissingWorkpaperKBA106Diagnostics");
                    wpDataStoreAID.DiagnosticList.Add(diagData);
                }
            }
            catch (Exception exception)
            {
                GaldalinTrace.WriteException(exception);
            }
        }

        /// <summary>
        /// Refreshes unanswered-question diagnostics for the "implementITcontrols" table. The first
        /// element is the container, and the second is the DiagnosticDataList being rebuilt.
        /// </summary>
        public virtual void GenerateImplementITcontrolsTableDiagnostics(params object[] arrParameters)
        {
            IObjectContainer objContainer = null;
            WorkpaperDataStore wpDataStore = null;
            DiagnosticDataList diagDataList = null;
            IObjectCollection objCollection = null;
            IObjectProperty objProperty = null;
            try
            {
                objContainer = arrParameters[0] as IObjectContainer;
                diagDataList = arrParameters[1] as DiagnosticDataList;

                wpDataStore = BinderDataStore.WorkpaperDataStores.GetWorkpaperByContainerKey(objContainer.TitleID, objContainer.MajorContainerList, objContainer.Key);
                // A container without its own workpaper in the binder gets no diagnostics, and the
                // passed list is left unchanged.
                if (wpDataStore == null)
                {
                    return;
                }

                // Stale unanswered-question entries are removed before the conclusion is read, so
                // a conclusion other than "NO" ends with none.
                if (diagDataList != null && diagDataList.Count > 0)
                {
                    diagDataList.RemoveByType(UnansweredQuestion);
                }

                //get conclusion question based on the choose item question answer
                objCollection = objContainer.GetContent("controlsconclusion");
                // Only the first row of the "controlsconclusion" content is read, and its
                // "chooseitem" cell decides the outcome.
                if (objCollection.ObjectList.Count > 0)
                {
                    objProperty = objCollection.ObjectList[0].SearchCellsBasedOnKey("chooseitem");
                    //Generate Diags
                    if (objProperty != null && !string.IsNullOrEmpty(objProperty.Value))
                    {
                        // Only a "NO" conclusion makes the IT-controls table required. The table
                        // is checked in the "COMMON" scope and its empty fields are reported as
                        // unanswered.
                        if (objProperty.Value.IsStringEqual("NO"))
                        {
                            GenerateEmptyFormTableUnansweredDiagnostics(diagDataList, wpDataStore, "COMMON", objContainer as Container, "implementITcontrols");
                        }
                       
                    }
                }
            }
            catch (Exception exception)
            {
                GaldalinTrace.WriteException(exception);
            }
        }

       

        /// <summary>
        /// AID901 gets the ResolutionApprovedBy form-table check directly. Any other container
        /// falls back to the generic visibility-based table check.
        /// </summary>
        public virtual void ResolutionApprovedByTableDiagnostics(params object[] arrParameters)
        {
            // The == comparison is ordinal and case-sensitive, so only the exact key "AID901"
            // takes this branch.
            if ((arrParameters[0] as IObjectContainer).Key=="AID901")
            {
                FormTableDiagnostics("COMMON", "ResolutionApprovedBy", arrParameters);

                return;
            }
            GenerateTableDiagnostics(arrParameters);
        }

        /// <summary>
        /// Checks the ResolutionApprovedBy table only when the NameAndTitle table has an entry.
        /// </summary>
        public virtual void GenerateResolutionApprovedByTableDiagnostics(params object[] arrParameters)
        {
            GenerateFormLevelDiagnosticsAID901("ResolutionApprovedBy", arrParameters);
        }

        /// <summary>
        /// Checks the Disassociate table only when the NameAndTitle table has an entry.
        /// </summary>
        public virtual void GenerateDisassociateDiagnostics(params object[] arrParameters)
        {
            GenerateFormLevelDiagnosticsAID901("Disassociate", arrParameters);
        }

        /// <summary>
        /// Gates a form-level table check on the NameAndTitle table taken from the title's primary
        /// major container list. strContentKey names the table to check, and the DiagnosticDataList
        /// comes as the second element of arrParameters.
        /// </summary>
        public virtual void GenerateFormLevelDiagnosticsAID901(string strContentKey,params object[] arrParameters)
        {
            try
            {
                //Get the NameAndTitle Table from the common workpaper.
                IObjectCollection objCollection = BinderDataStore.GetCollection(TitleID, "PRIMARYMAJORCONTAINERLIST", "NameAndTitle");
                DiagnosticDataList diagDataList = arrParameters[1] as DiagnosticDataList;
                bool anyAnswers = false;
                // Stops at the first row whose "text1" cell is non-empty. A single filled name is
                // enough to count as answered.
                foreach (IObject objWorkPaper in objCollection.ObjectList)
                {
                    IObjectProperty objProperty = objWorkPaper.SearchCellsBasedOnKey("text1");
                    if (objProperty != null && !string.IsNullOrEmpty(objProperty.Value))
                    {
                        anyAnswers = true;
                        break;
                    }
                }

                // Unanswered-question entries are always cleared, so an empty NameAndTitle table
                // leaves the target table without such diagnostics.
                if (diagDataList != null && diagDataList.Count > 0)
                {
                    diagDataList.RemoveByType(UnansweredQuestion);
                }

                if (anyAnswers)
                {
                    FormTableDiagnostics("COMMON", strContentKey, arrParameters);
                }
            }
            catch (Exception exception)
            {
                GaldalinTrace.WriteException(exception);
            }

        }

        /// <summary>
        /// Checks the "CycleAffectedByServiceOrg" table in the "Serviceorganization" scope instead
        /// of "COMMON".
        /// </summary>
        public virtual void CycleAffectedByServiceOrgTableDiagnostics(params object[] arrParameters)
        {
            FormTableDiagnostics("Serviceorganization", "CycleAffectedByServiceOrg", arrParameters);
        }

        /// <summary>
        /// Same behaviour as GenerateResolutionApprovedByTableDiagnostics.
        /// </summary>
        public virtual void GenerateResolutionsApprovedByDiagnostics(params object[] arrParameters)
        {
            GenerateFormLevelDiagnosticsAID901("ResolutionApprovedBy", arrParameters);
        }
        /// <summary>
        /// Same behaviour as GenerateDisassociateDiagnostics.
        /// </summary>
        public virtual void GenerateDisassociatesDiagnositcs(params object[] arrParameters)
        {
            GenerateFormLevelDiagnosticsAID901("Disassociate", arrParameters);
        }

        /// <summary>
        /// Checks the "ProgramSteps" table in the "AUDITAREA" scope.
        /// </summary>
        public virtual void ProgramStepsTableDiagnostics(params object[] arrParameters)
        {
            FormTableDiagnostics("AUDITAREA", "ProgramSteps", arrParameters);
        }

        /// <summary>
        /// Checks the user-entry objectives table only for containers flagged IsCustomized. Other
        /// containers get no call at all.
        /// </summary>
        public virtual void AuditareaobjectivesUserEntryTableDiagnostics(params object[] arrParameters)
        {
            try
            {
                if ((arrParameters[0] as IObjectContainer).IsCustomized)
                {
                    FormTableDiagnostics("AUDITAREA", "AuditareaobjectivesUserEntry", arrParameters);
                }
            }
            catch (Exception exception)
            {

                GaldalinTrace.WriteException(exception);
            }
        }

        /// <summary>
        /// Uses the unnecessary-workpaper form-table helper for the "InventoryQuestion" table in
        /// the "COMMON" scope.
        /// </summary>
        public virtual void InventoryQuestionTableDiagnostics(params object[] arrParameters)
        {
            FormTableDiagnosticsForUnnecessaryWorkpaper("COMMON", "InventoryQuestion", arrParameters);
        }

        /// <summary>
        /// The table key passed is "InfoPerformSubsAnalyticalProc", not the method name.
        /// </summary>
        public virtual void AnalyticalProcTableDiagnostics(params object[] arrParameters)
        {
            FormTableDiagnostics("AUDITAREA", "InfoPerformSubsAnalyticalProc", arrParameters); 
        }

        #region Helper Functions
        /// <summary>
        /// Generic table check: GetExtensionParameter supplies the content key, and the check in
        /// the "COMMON" scope depends on visibility.
        /// </summary>
        public virtual void GenerateTableDiagnostics(params object[] arrparameters)
        {
            try
            {
                string strContentKey = GetExtensionParameter(arrparameters);
                FormTableDiagnosticsOnVisibility("COMMON", strContentKey, arrparameters);   
            }
            catch (Exception exception)
            {

                GaldalinTrace.WriteException(exception);
            }
        }


        /// <summary>
        /// For each workpaper of binding type bindingTypeToCheck in the title, adds an
        /// unnecessary-workpaper diagnostic to cell cellKey of row rowKey. A diagnostic is added
        /// when the matching row of contentKeytoSearch is missing or its "text4" cell names a
        /// different specialist kind.
        /// </summary>
        public virtual void SpecialistUnNecessoryWorkPaperDiagnostics(string titleID, string rowKey, string cellKey, IObjectProperty property,
            int bindingTypeToCheck, string contentKeytoSearch, string associationName, string ruleID, string diagIDPrefix, bool deleteExisting)
        {
            try
            {
                List<WorkpaperDataStore> lstWorkpaperDataStores = BinderDataStore.WorkpaperDataStores.FindAll(
               delegate(WorkpaperDataStore pred)
               {
                   // Titles are compared after trimming and lower-casing, so " T1 " matches "t1".
                   return pred.DataBindingInfo.DataBindingTypeID == bindingTypeToCheck
                       && pred.TitleID.Trim().ToLower() == titleID.Trim().ToLower();
               });


                IObjectProperty doo = null;
                ObjectList objectList = property.ParentPropertyList.ParentRow.ParentObjectList;
                string container = property.MainObjectCollection.Container.MajorContainerList;
                // Sibling row keys are trimmed and upper-cased before comparison, so rowKey must
                // already be upper-case to match. First throws when no row matches, and the catch
                // below logs it.
                IObject objXX = objectList.First(pred => pred.Key.Trim().ToUpper() == rowKey);
                string strWpDesc = string.Empty;
                DiagnosticData dd = null;
                if (objXX != null)
                {
                    // Cell keys are trimmed and upper-cased the same way, so cellKey must also be
                    // upper-case.
                    doo = objXX.PropertyList.Find(pred => pred.Key.Trim().ToUpper() == cellKey);
                }

                if (lstWorkpaperDataStores != null && lstWorkpaperDataStores.Count > 0)
                {
                    foreach (WorkpaperDataStore ws in lstWorkpaperDataStores)
                    {
                        // Looks for the row keyed by the workpaper's binding key in the content
                        // table of the same major container as the incoming property.
                        IObject objX = BinderDataStore.GetCollection(titleID, container, contentKeytoSearch).ObjectList.SearchBasedOnKey(ws.DataBindingInfo.DataBindingKey);

                        dd = BinderDataStore.CreateDiagnosticsData(titleID, doo, ruleID);
                        // The ID joins the binding type and binding key. For example, 14 and
                        // "SPEC1" give "14SPEC1".
                        dd.ID = bindingTypeToCheck.ToString() + ws.DataBindingInfo.DataBindingKey;
                        // Falls back to a name looked up by instance id when the workpaper has no
                        // stored name.
                        strWpDesc = string.IsNullOrEmpty(ws.WorkpaperName) ? BinderDataStore.GetWorkpaperNameBasedOnWorkpaperInstanceId(ws.InstanceID.ToString()) : ws.WorkpaperName;
                        dd.Description = CommonFunctions.ReplaceFormattedString1(dd.Description, associationName, strWpDesc);

                        // With no matching row, the workpaper is flagged without looking at any
                        // answer.
                        if (objX == null)
                        {
                            doo.DiagnosticList.Add(dd);
                        }
                        else
                        {
                            var vv = objX.SearchCellsBasedOnKey("text4");
                            if (vv != null)
                            {
                                // For type 14, any "text4" value other than "Auditor's Specialist"
                                // flags the workpaper. For type 12 the required value is
                                // "Management's Specialist". Other types add nothing once a row
                                // exists.
                                if (bindingTypeToCheck == 14 && !vv.Value.IsStringEqual("Auditor's Specialist"))
                                {
                                    doo.DiagnosticList.Add(dd);
                                }
                                if (bindingTypeToCheck == 12 && !vv.Value.IsStringEqual("Management's Specialist"))
                                {
                                    doo.DiagnosticList.Add(dd);
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception exception)
            {
                GaldalinTrace.WriteException(exception);
            }
        }

        /// <summary>
        /// Expects at least three non-empty strings: title ID, workpaper tag and major container.
        /// Fewer or empty values return null.
        /// </summary>
        public virtual IDREData GetCycleProcesses(params string[] arrParameters)
        {
            try
            {
                if (arrParameters != null && arrParameters.Length > 2)
                {
                    if (string.IsNullOrEmpty(arrParameters[0]) || string.IsNullOrEmpty(arrParameters[1])
                        || string.IsNullOrEmpty(arrParameters[2]))
                    {
                        return null;
                    }
                    string titleID = arrParameters[0];
                    string tag = arrParameters[1];
                    string majorContainer = arrParameters[2];
                    string dreKey = string.Empty;
                    WorkpaperDataStore wpDataStore = BinderDataStore.WorkpaperDataStores.GetWorkpaperByContainerKey(titleID, majorContainer, tag);
                    // Maps the workpaper's upper-cased binding key to a cycle-process DRE key. For
                    // example, "overall_tc_ppe" becomes "GLOBAL.CYCLEPROCESSESLISTPPE". An
                    // unlisted key leaves dreKey as the empty string, which is still passed to
                    // GetDREData.
                    switch (wpDataStore.DataBindingInfo.DataBindingKey.ToUpper())
                    {
                        case "OVERALL_TC_CASHRCPTS":
                            dreKey = "GLOBAL.CYCLEPROCESSESLISTCASHRCPTS";
                            break;
                        case "OVERALL_TC_INVENTORY":
                            dreKey = "GLOBAL.CYCLEPROCESSESLISTINVENTORY";
                            break;
                        case "OVERALL_TC_PPE":
                            dreKey = "GLOBAL.CYCLEPROCESSESLISTPPE";
                            break;
                        case "OVERALL_TC_OTHERASSETS":
                            dreKey = "GLOBAL.CYCLEPROCESSESLISTOTHERASSETS";
                            break;
                        case "OVERALL_TC_AP":
                            dreKey = "GLOBAL.CYCLEPROCESSESLISTAP";
                            break;
                        case "OVERALL_TC_PAYROLL":
                            dreKey = "GLOBAL.CYCLEPROCESSESLISTPAYROLL";
                            break;
                        case "OVERALL_TC_TREASURY":
                            dreKey = "GLOBAL.CYCLEPROCESSESLISTTREASURY";
                            break;
                        case "OVERALL_TC_INCOME":
                            dreKey = "GLOBAL.CYCLEPROCESSESLISTINCOME";
                            break;
                        case "OVERALL_TC_REPORTING":
                            dreKey = "GLOBAL.CYCLEPROCESSESLISTREPORTING";
                            break;
                    }
                    return BinderDataStore.DataReferenceEngine.GetDREData(dreKey, wpDataStore);
                }
            }
            catch (Exception exception)
            {
                // Any exception is logged, and control falls through to return null.
                GaldalinTrace.WriteException(exception);
            }
            return null;
        }

        /// <summary>
        /// Returns null whatever arguments are given.
        /// </summary>
        public virtual IDREData GetCycleWorkPapers(params string[] arrParams)
        {
            return null;
        }

        /// <summary>
        /// Looks up each key (trimmed and upper-cased) in the DataReferenceEngine against the given
        /// workpaper and joins the found values with '|'. For example, values "X" and "Y" give
        /// "X|Y". Keys with no data are skipped and leave no empty slot.
        /// </summary>
        protected virtual string GetDREDataValues(List<string> lstDataKey, WorkpaperDataStore wpDataStore)
        {
            string keysValue = string.Empty;

            try
            {
                foreach (string strKey in lstDataKey)
                {
                    IDREData dreData = BinderDataStore.DataReferenceEngine.GetDREData(strKey.Trim().ToUpper(), wpDataStore);
                    if (dreData != null)
                    {
                        // An empty result so far, including one from an empty first value, means
                        // the next value is stored without a leading separator.
                        if (string.IsNullOrEmpty(keysValue))
                        {
                            keysValue = dreData.Value;
                        }
                        else
                        {
                            keysValue += "|" + dreData.Value;
                        }
                    }
                }

            }
            catch (Exception exception)
            {
                // An exception ends the loop, and the values joined before it are still returned.
                GaldalinTrace.WriteException(exception);
            }
            return keysValue;
        }
        #endregion Helper functions
    }
}
