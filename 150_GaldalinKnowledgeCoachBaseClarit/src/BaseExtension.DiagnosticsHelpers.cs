/*
 * Keeps diagnostics on questionnaire answers and form tables in step with the data. Rule handlers
 * pass an object array holding either the changed question property or a container plus its
 * diagnostic list. Each handler finds the workpaper data store or the related questions through
 * BinderDataStore, removes diagnostics of one type, and then regenerates only those that still
 * apply. The state they share is BinderDataStore, TitleID and the type and rule keys
 * UnansweredQuestion, MissingWorkPapertype and TableLevelDiagnosticsRuleKey. Every method except
 * GetObjectParameters catches its exceptions and writes them to GaldalinTrace instead of throwing.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using System.Linq;
using Galdalin.KnowledgeCoach.Interface;
using Galdalin.CommonLibrary.ExceptionManagement;
using Galdalin.CommonLibrary.Tracing;
using Galdalin.CommonLibrary;


#endregion

namespace Galdalin.KnowledgeCoach.Base.Clarity.Extension
{
    /// <summary>
    /// BaseExtension Class
    /// </summary>
    public partial class BaseExtension :
        IKnowledgeCoachTitleExtension4
    {
        #region Diagnostics Helpers

        /// <summary>
        /// Updates the unnecessary workpaper diagnostics depending on the Yes/No answers
        /// for other auditors, specialists and service organisations in the overall tailoring questions
        /// </summary>
        /// <param name="arrParameters"></param>
        protected virtual void GenerateOtherAuditorsUnncessaryDiagnostics(params object[] arrParameters)
        {
            // The lambda below captures these variables, and the main body uses them too. The
            // lambda overwrites diagProperty, so each later section reads its own ANSWER property
            // again before testing it.
            IObject diagObject = null;
            ObjectList objectList = null;
            IObjectProperty diagProperty = null;
            DiagnosticData diagData = null;
            try
            {
                // Parameter 0 is the changed question property. The parent object list of its row
                // holds all the overall tailoring questions, which are looked up below by key.
                IObjectProperty property = arrParameters[0] as IObjectProperty;
                objectList = property.ParentPropertyList.ParentRow.ParentObjectList;
                diagProperty = null;
                diagObject = null;
                diagData = null;
                // Removes the unnecessary workpaper diagnostics of the given question
                Action<string, string> addingUnncessaryDiagnostics = (str1, str2) =>
                    {
                        diagObject = objectList.First(pred => pred.Key.IsStringEqual(str1));
                        if (diagObject != null)
                        {
                            diagProperty = diagObject.PropertyList.Find(pred => pred.Key.IsStringEqual("ANSWER"));
                        }
                        // CreateDiagnosticsData is called against the triggering property only to
                        // learn which Type rule key str2 produces. Every diagnostic of that Type
                        // is then removed from the ANSWER property of question str1, so the check
                        // that follows starts clean.
                        diagData = BinderDataStore.CreateDiagnosticsData(TitleID, property, str2);
                        if (diagData != null)
                        {
                            diagProperty.DiagnosticList.RemoveByType(diagData.Type);
                        }
                    };
                // The subsidiaries answer decides which of the two related questions carries the
                // other-auditor check.
                diagObject = objectList.First(pred => pred.Key.IsStringEqual("OVERALL_TQ_TAILORING_SUBSINCLUDED"));
                if (diagObject != null)
                {
                    diagProperty = diagObject.PropertyList.Find(pred => pred.Key.IsStringEqual("ANSWER"));
                }
                // Other auditors
                if (diagProperty.Value.IsStringEqual("YES"))
                {
                    // On YES the warning is cleared from the parent question and the check runs on
                    // the question about subsidiaries audited by others. The other branch swaps
                    // the two questions, so the check sits on whichever question currently governs
                    // it.
                    addingUnncessaryDiagnostics("OVERALL_TQ_TAILORING_SUBSINCLUDED", "OTHERAUDITORUNNECESSARYWPDIAGNOSTICS");
                    BinderDataStore.UnNecessoryWorkPaperDiagnostics(TitleID, "OVERALL_TQ_TAILORING_SUBSBYOTHERAUDITORS", "ANSWER", property, 10, "SubsidiariesDocument", "Other Auditor", "OTHERAUDITORUNNECESSARYWPDIAGNOSTICS", "UNNECESSARYWP", true);
                }
                else 
                {
                    addingUnncessaryDiagnostics("OVERALL_TQ_TAILORING_SUBSBYOTHERAUDITORS", "OTHERAUDITORUNNECESSARYWPDIAGNOSTICS");
                    BinderDataStore.UnNecessoryWorkPaperDiagnostics(TitleID, "OVERALL_TQ_TAILORING_SUBSINCLUDED", "ANSWER", property, 10, "SubsidiariesDocument", "Other Auditor", "OTHERAUDITORUNNECESSARYWPDIAGNOSTICS", "UNNECESSARYWP", true);
                }
                // The specialised knowledge answer decides whether the auditor-specialist and
                // management-expert checks run on their two detail questions or on this parent
                // question.
                diagObject = objectList.First(pred => pred.Key.IsStringEqual("OVERALL_TQ_TAILORING_SPECIALIZEDKNOWLEDGE"));
                if (diagObject != null)
                {
                    diagProperty = diagObject.PropertyList.Find(pred => pred.Key.IsStringEqual("ANSWER"));
                }
                // RemovingIfSpecialiastKnowledgeIsNotNeeded
                if (diagProperty.Value.IsStringEqual("YES"))
                {
                    // Both specialist diagnostic types are cleared from the parent question, and
                    // each type is also cleared from its own detail question before that question
                    // gets a fresh check.
                    addingUnncessaryDiagnostics("OVERALL_TQ_TAILORING_SPECIALIZEDKNOWLEDGE", "SPECIALISTAUDITORUNNECESSARYWPDIAGNOSTICS");
                    addingUnncessaryDiagnostics("OVERALL_TQ_TAILORING_SPECIALIZEDKNOWLEDGE", "SPECIALISTMANAGEMENTUNNECESSARYWPDIAGNOSTICS");

                    addingUnncessaryDiagnostics("OVERALL_TQ_TAILORING_AUDSPECIALIST", "SPECIALISTAUDITORUNNECESSARYWPDIAGNOSTICS");
                    addingUnncessaryDiagnostics("OVERALL_TQ_TAILORING_MSEXPERT", "SPECIALISTMANAGEMENTUNNECESSARYWPDIAGNOSTICS");

                    // These two calls go to a method of this class, not to BinderDataStore. They
                    // differ in the detail question, the numeric argument, the label and the rule
                    // key.
                    SpecialistUnNecessoryWorkPaperDiagnostics(TitleID, "OVERALL_TQ_TAILORING_AUDSPECIALIST", "ANSWER", property, 14, "DocumentSpecialistUse", "Specialist Auditor", "SPECIALISTAUDITORUNNECESSARYWPDIAGNOSTICS", "UNNECESSARYWP", true);
                    SpecialistUnNecessoryWorkPaperDiagnostics(TitleID, "OVERALL_TQ_TAILORING_MSEXPERT", "ANSWER", property, 12, "DocumentSpecialistUse", "Management Auditor", "SPECIALISTMANAGEMENTUNNECESSARYWPDIAGNOSTICS", "UNNECESSARYWP", true);
                }
                else
                {
                    // On any answer other than YES, the detail questions' warnings are cleared and
                    // both checks run against the parent question.
                    addingUnncessaryDiagnostics("OVERALL_TQ_TAILORING_AUDSPECIALIST", "SPECIALISTAUDITORUNNECESSARYWPDIAGNOSTICS");
                    addingUnncessaryDiagnostics("OVERALL_TQ_TAILORING_MSEXPERT", "SPECIALISTMANAGEMENTUNNECESSARYWPDIAGNOSTICS");

                    SpecialistUnNecessoryWorkPaperDiagnostics(TitleID, "OVERALL_TQ_TAILORING_SPECIALIZEDKNOWLEDGE", "ANSWER", property, 14, "DocumentSpecialistUse", "Specialist Auditor", "SPECIALISTAUDITORUNNECESSARYWPDIAGNOSTICS", "UNNECESSARYWP", true);
                    SpecialistUnNecessoryWorkPaperDiagnostics(TitleID, "OVERALL_TQ_TAILORING_SPECIALIZEDKNOWLEDGE", "ANSWER", property, 12, "DocumentSpecialistUse", "Management Auditor", "SPECIALISTMANAGEMENTUNNECESSARYWPDIAGNOSTICS", "UNNECESSARYWP", true);
                }
                // The service organisation question is handled last, so from here on diagProperty
                // is its ANSWER property.
                diagObject = objectList.First(pred => pred.Key.IsStringEqual("OVERALL_TQ_TAILORING_ServiceOrg"));
                if (diagObject != null)
                {
                    diagProperty = diagObject.PropertyList.Find(pred => pred.Key.IsStringEqual("ANSWER"));
                }
                // Service organisation
                if (diagProperty.Value.IsStringEqual("YES"))
                {
                    // A YES answer reaches this section; any other answer is handled in the
                    // branch below.
                    addingUnncessaryDiagnostics("OVERALL_TQ_TAILORING_SERVICEORG", "SERVICEORGANISATIONUNNECESSARYWPDIAGNOSTICS");
                    BinderDataStore.UnNecessoryWorkPaperDiagnostics(TitleID, "OVERALL_TQ_TAILORING_SERVICEORG", "ANSWER", property, 3, "RelianceOnOthers", "Service Organisation", "SERVICEORGANISATIONUNNECESSARYWPDIAGNOSTICS", "UNNECESSARYWP", true);
                }
                else
                {
                    // Runs the same clear and check as the YES branch.
                    addingUnncessaryDiagnostics("OVERALL_TQ_TAILORING_SERVICEORG", "SERVICEORGANISATIONUNNECESSARYWPDIAGNOSTICS");
                    BinderDataStore.UnNecessoryWorkPaperDiagnostics(TitleID, "OVERALL_TQ_TAILORING_SERVICEORG", "ANSWER", property, 3, "RelianceOnOthers", "Service Organisation", "SERVICEORGANISATIONUNNECESSARYWPDIAGNOSTICS", "UNNECESSARYWP", true);
                }
            }
            catch (Exception ex)
            {
                // An exception ends the whole update, so any later sections are left unprocessed.
                // The exception is traced and not passed to the caller.
                Galdalin.CommonLibrary.Tracing.GaldalinTrace.WriteException(ex);
            }
        }

        /// <summary>
        /// Common Grid Unaswered Questions Diagnostics Generation for empty grids
        /// </summary>
        /// <param name="diagnosticList"></param>
        /// <param name="dataStore"></param>
        /// <param name="containerListKey"></param>
        /// <param name="strContainer"></param>
        /// <param name="strContentkey"></param>
        protected virtual void GenerateEmptyFormTableUnansweredDiagnosticsOnVisibility(DiagnosticDataList diagnosticList, WorkpaperDataStore dataStore, string containerListKey, Container strContainer, string strContentkey, IRuleInfo HideConditionalRule)
        {
            // Starts as false, so without a hide rule the grid is treated as visible.
            bool isHideConditionTrue = false;
            try
            {
                // Fetches the rows stored under the content key inside the given container of this
                // workpaper.
                IObjectCollection objCollection = this.BinderDataStore.GetCollection(dataStore.DataBindingInfo.MajorContainerList, strContainer.TitleID, containerListKey, strContainer.Key, strContentkey);
                if (HideConditionalRule != null)
                {
                    // The rule is evaluated against the data reference engine and this workpaper's
                    // store. A true result means the grid is hidden.
                    isHideConditionTrue = HideConditionalRule.EvaluateCondition(this.BinderDataStore.DataReferenceEngine, dataStore);
                }
                // For example, zero rows with a false rule adds one table-level diagnostic. Zero
                // rows with a true rule, or any row at all, adds nothing. Nothing is removed here,
                // so callers clear stale entries first.
                if (objCollection.ObjectList.Count == 0 && !isHideConditionTrue) //grid is Visible
                {
                    DiagnosticData diagData = this.BinderDataStore.CreateDiagnosticsData(TitleID, strContainer, TableLevelDiagnosticsRuleKey);
                    // The ID is set to the content key so that FormTableDiagnosticsOnVisibility
                    // can find this entry again in the same list.
                    diagData.ID = strContentkey;
                    diagnosticList.Add(diagData);
                }
            }
            catch (Exception ex)
            {
                Galdalin.CommonLibrary.Tracing.GaldalinTrace.WriteException(ex);
            }
        }

        /// <summary>
        /// Works like the visibility variant but has no hide rule: an empty table always gets one
        /// table-level diagnostic, with its ID set to the content key, appended to the given list.
        /// Nothing is removed here, so FormTableDiagnostics clears the list first to avoid piling
        /// up duplicates.
        /// </summary>
        protected virtual void GenerateEmptyFormTableUnansweredDiagnostics(DiagnosticDataList diagnosticList, WorkpaperDataStore dataStore, string containerListKey, Container strContainer, string strContentkey)
        {
            try
            {
                IObjectCollection objCollection = this.BinderDataStore.GetCollection(dataStore.DataBindingInfo.MajorContainerList, strContainer.TitleID, containerListKey, strContainer.Key, strContentkey);
                if (objCollection.ObjectList.Count == 0)
                {
                    DiagnosticData diagData = this.BinderDataStore.CreateDiagnosticsData(TitleID, strContainer, TableLevelDiagnosticsRuleKey);
                    diagData.ID = strContentkey;
                    diagnosticList.Add(diagData);
                }
            }
            catch (Exception ex)
            {
                Galdalin.CommonLibrary.Tracing.GaldalinTrace.WriteException(ex);
            }
        }

        /// <summary>
        /// Common Method To Get the required parameters in all the diagnostics methods
        /// </summary>
        /// <param name="wpDataStore"></param>
        /// <param name="container"></param>
        /// <param name="diagnosticList"></param>
        /// <param name="arrParameters"></param>
        protected virtual void GetObjectParameters(ref WorkpaperDataStore wpDataStore, 
                                                    ref IObjectContainer container, 
                                                    ref DiagnosticDataList diagnosticList,
                                                    object[] arrParameters)
        {
            // 1 - Source Container (IObjectContainer)
            // 2 - diagnostic List (DiagnosticDataList)
            container = arrParameters[0] as IObjectContainer;
            // Uses as-casts, so a parameter of the wrong type becomes null instead of throwing.
            diagnosticList = arrParameters[1] as DiagnosticDataList;
            // This method has no try block, so a null container raises an exception here that
            // reaches the caller.
            wpDataStore = this.BinderDataStore.WorkpaperDataStores.GetWorkpaperByContainerKey(container.TitleID, container.MajorContainerList, container.Key);
        }

        /// <summary>
        /// Combo dependent Grid Unaswered Questions Diagnostics Generation
        /// Combo dependent Grid, ushually we don't have the unanswered question diagnostics.
        /// if all the depended combo question are unanswered then we have to generate the unanswered question diagnostics
        /// </summary>
        /// <param name="dataStore"></param>
        /// <param name="containerListKey"></param>
        /// <param name="strContainer"></param>
        /// <param name="strContentkey"></param>
        /// <param name="strRulekey"></param>
        protected virtual void GenerateEmptyFormComboTableUnansweredDiagnostics(WorkpaperDataStore dataStore, string containerListKey, Container strContainer, string[] strContentkey, string strRulekey)
        {
            try
            {
                // Holds one slot per content key. Slots after the first non-empty table are never
                // filled.
                IObjectCollection[] objCollection = new IObjectCollection[strContentkey.Length];
                int i = 0;
                string strcontentKeyValue = string.Empty;
                foreach (string str in strContentkey)
                {
                    objCollection[i] = this.BinderDataStore.GetCollection(dataStore.DataBindingInfo.MajorContainerList, strContainer.TitleID, containerListKey, strContainer.Key, str);
                    strcontentKeyValue = str;
                    // Any table with rows means the combos have data, so no diagnostic is
                    // generated. A null collection counts as empty.
                    if (objCollection[i] != null && objCollection[i].ObjectList.Count > 0)
                    {
                        return;
                    }
                    i++;
                    
                }
                // Reached only when every collection is null or empty, and the ID takes the last
                // key. For example, with keys A and B both empty, one diagnostic with ID B is
                // added. If A has a row, the method returns before B is fetched.
                DiagnosticData diagData = this.BinderDataStore.CreateDiagnosticsData(TitleID, strContainer, strRulekey);
                diagData.ID = strcontentKeyValue;
                // The diagnostic goes into the workpaper's own list, not into a list passed by the
                // caller.
                dataStore.DiagnosticList.Add(diagData);
            }
            catch (Exception ex)
            {
                Galdalin.CommonLibrary.Tracing.GaldalinTrace.WriteException(ex);
            }
        }

        /// <summary>
        /// Common Grid Unaswered Questions Diagnostics Generation
        /// </summary>
        /// <param name="containerListKey"></param>
        /// <param name="strContentkey"></param>
        /// <param name="arrParameters"></param>
        protected virtual void FormTableDiagnostics(string containerListKey, string strContentkey, object[] arrParameters)
        {
            IObjectContainer container = null;
            WorkpaperDataStore dataStore = null;
            DiagnosticDataList diagnosticList = null;
            try
            {
                // Uses the same parameter layout as GetObjectParameters: container first,
                // diagnostic list second.
                container = arrParameters[0] as IObjectContainer;
                diagnosticList = arrParameters[1] as DiagnosticDataList;
                dataStore = this.BinderDataStore.WorkpaperDataStores.GetWorkpaperByContainerKey(container.TitleID, container.MajorContainerList, container.Key);
                if (dataStore == null)
                {
                    // When no workpaper store matches, nothing is cleared or generated.
                    return; // Should avoid in template file
                }
                if (diagnosticList != null && diagnosticList.Count > 0)
                {
                    // Every unanswered-question diagnostic is removed before regenerating, so
                    // repeated runs do not stack table entries.
                    diagnosticList.RemoveByType(UnansweredQuestion);
                }
                GenerateEmptyFormTableUnansweredDiagnostics(diagnosticList, dataStore, containerListKey, container as Container, strContentkey);
            }
            catch (Exception ex)
            {
                Galdalin.CommonLibrary.Tracing.GaldalinTrace.WriteException(ex);
            }
        }

        protected virtual void FormTableDiagnosticsForUnnecessaryWorkpaper(string containerListKey, string strContentkey, object[] arrParameters)
        {
            IObjectContainer container = null;
            WorkpaperDataStore dataStore = null;
            DiagnosticDataList diagnosticList = null;
            try
            {
                // Here parameter 0 is the yes/no property itself, not a container.
                IObjectProperty YesNOProperty = arrParameters[0] as IObjectProperty;
                // The container is reached through the property's row and that row's main
                // collection.
                container = YesNOProperty.ParentPropertyList.ParentRow.MainObjectCollection.Container as IObjectContainer;
                diagnosticList = YesNOProperty.DiagnosticList;
                dataStore = this.BinderDataStore.WorkpaperDataStores.GetWorkpaperByContainerKey(container.TitleID, container.MajorContainerList, container.Key);
                if (dataStore == null)
                {
                    return; // Should avoid in template file
                }
                if (diagnosticList != null && diagnosticList.Count > 0)
                {
                    diagnosticList.RemoveByType(UnansweredQuestion);
                }
                // The LocationInventory table in the same container decides whether the row
                // questions need answers at all.
                IObjectCollection locationCollection = this.BinderDataStore.GetCollection(dataStore.DataBindingInfo.MajorContainerList, (container as Container).TitleID, containerListKey, (container as Container).Key, "LocationInventory");
                IObjectCollection objCollection = this.BinderDataStore.GetCollection(dataStore.DataBindingInfo.MajorContainerList, (container as Container).TitleID, containerListKey, (container as Container).Key, strContentkey);
                Action<IObject> action = n =>
                    {
                        IObjectProperty yesNoProperty = n.SearchCellsBasedOnKey("yesno");

                        // With location rows present, the cell's rules run again and can raise
                        // their diagnostics anew. For example, if LocationInventory has zero rows,
                        // every yesno cell loses its unanswered-question warnings.
                        if (locationCollection.ObjectList.Count > 0)
                        {
                            yesNoProperty.RulesList.ExecuteRules();
                        }
                        else
                        {
                            yesNoProperty.DiagnosticList.RemoveByType(UnansweredQuestion);
                        }
                    };
                // Runs the action through ActRecursive over the content collection's object list.
                objCollection.ObjectList.ActRecursive(action);
            }
            catch (Exception ex)
            {
                Galdalin.CommonLibrary.Tracing.GaldalinTrace.WriteException(ex);
            }
        }

        /// <summary>
        /// Common Visible Grid Unaswered Questions Diagnostics Generation
        /// </summary>
        /// <param name="containerListKey"></param>
        /// <param name="strContentkey"></param>
        /// <param name="arrParameters"></param>
        protected virtual void FormTableDiagnosticsOnVisibility(string containerListKey, string strContentkey, object[] arrParameters)
        {
            IObjectContainer container = null;
            WorkpaperDataStore dataStore = null;
            DiagnosticDataList diagnosticList = null;
            try
            {
                container = arrParameters[0] as IObjectContainer;
                diagnosticList = arrParameters[1] as DiagnosticDataList;
                // ElementAtOrDefault gives null when only two parameters are passed, so the hide
                // rule is optional. A third argument that is not an IRuleInfo is ignored.
                object objRule = arrParameters.ElementAtOrDefault(2);
                IRuleInfo HideConditionalRule = null;
                if (objRule != null && objRule is IRuleInfo)
                {
                    HideConditionalRule = (IRuleInfo)objRule;
                }
                dataStore = this.BinderDataStore.WorkpaperDataStores.GetWorkpaperByContainerKey(container.TitleID, container.MajorContainerList, container.Key);
                if (dataStore == null)
                {
                    return; // Should avoid in template file 
                }
                bool diagnosticExisting = false;
                if (diagnosticList != null && diagnosticList.Count > 0)
                {
                    // Looks for the diagnostic whose ID equals the content key, as set by the
                    // generator.
                    DiagnosticData diagnostic = diagnosticList.FirstOrDefault(p => p.ID.IsStringEqual(strContentkey));
                    if (diagnostic != null)
                        diagnosticExisting = diagnostic.IsDeleted;
                    // If that diagnostic is marked deleted, the list is left alone and nothing new
                    // is generated, so the deletion survives reruns. Otherwise all
                    // unanswered-question diagnostics are cleared and regenerated.
                    if (diagnosticExisting == false)
                    {
                        diagnosticList.RemoveByType(UnansweredQuestion);
                    }
                }
                if (diagnosticExisting==false)
                {
                    // The generator appends only when the grid is both empty and not hidden.
                    GenerateEmptyFormTableUnansweredDiagnosticsOnVisibility(diagnosticList, dataStore, containerListKey, container as Container, strContentkey, HideConditionalRule);
                }
            }
            catch (Exception ex)
            {
                Galdalin.CommonLibrary.Tracing.GaldalinTrace.WriteException(ex);
            }
        }

        /// <summary>
        /// Method will go though All the questions of the collection and
        /// if the answer is a management's or auditor's specialist then
        /// it will Generate Missing WP Diagnostics if the respetive WP is not Present
        /// </summary>
        /// <param name="arrParameters"></param>
        public virtual void SpecialistFirmGenerateDiagnostics(params object[] arrParameters)
        {
            DiagnosticData diagData;
            try
            {
            IObjectProperty yesNoProperty=null;
            IObjectProperty property = arrParameters[0] as IObjectProperty;
            string DiagnosticKey = null;
            // Removing the existing diagnostics
            // and generate them if the WP is not present.
            
            foreach (IObject objTaget in property.MainObjectCollection.ObjectList)
            {
                // In each row, finds the cell whose key matches the triggering property's key.
                yesNoProperty = objTaget.SearchCellsBasedOnKey(property.Key);
                // Only these two answers map to a rule key. Any other answer, including an empty
                // one, leaves the key null, so no diagnostic is generated for that row.
                if (yesNoProperty.Value.IsStringEqual("Management's specialist"))
                {
                    DiagnosticKey="MANAGEMENTSPECIALISTMISSINGDIAGNOSTICS";
                }
                else if (yesNoProperty.Value.IsStringEqual("Auditor's specialist"))
                {
                    DiagnosticKey="SPECIALISTMISSINGWPDIAGNOSTICS";
                }
                else
                {
                    DiagnosticKey=null;
                }
                // The removal runs for every row before the answer is checked, so changing an
                // answer away from a specialist clears the old warning.
                yesNoProperty.DiagnosticList.RemoveByType(MissingWorkPapertype);
                if (!string.IsNullOrEmpty(DiagnosticKey))
                {
                     diagData = this.BinderDataStore.CreateDiagnosticsData(TitleID, yesNoProperty, DiagnosticKey);
                    // A workpaper counts as present only if its binding key equals the row key,
                    // its title matches, and its reference tag equals the created diagnostic's
                    // OtherInformation. For example, a row answered "Auditor's specialist" with no
                    // such workpaper gets one MissingWP diagnostic.
                    if (this.BinderDataStore.WorkpaperDataStores.Find(predicate => predicate.DataBindingInfo.DataBindingKey.IsStringEqual(
                            objTaget.Key) && predicate.TitleID.IsStringEqual(TitleID) && predicate.ReferenceTag.IsStringEqual(diagData.OtherInformation)) == null)
                    {
                        // The diagnostic is added through BinderDataStore under the "MissingWP"
                        // category.
                        this.BinderDataStore.AddDiagnosticData(yesNoProperty, diagData, "MissingWP");
                    }
                }
            }

            }
            catch (Exception ex)
            {
                Galdalin.CommonLibrary.Tracing.GaldalinTrace.WriteException(ex);
            }
        }


        /// <summary>
        /// Method will find the question about the ability to provide services and
        /// if it is answered "Yes" then
        /// it will Generate Missing WP Diagnostics if no specialist WP is Present
        /// </summary>
        /// <param name="arrParameters"></param>
        public virtual void SpecialistQuestionsDiagnostics(params object[] arrParameters)
        {
            try
            {
                IObjectProperty property = arrParameters[0] as IObjectProperty;
                DiagnosticData diagData = null;
                bool wpAvailable = false;
                IObjectProperty yesNoProperty=null;
                foreach (IObject objTaget in property.MainObjectCollection.ObjectList)
                {
                    // Remove MissingWP Diagnostics
                    if (objTaget.Key.IsStringEqual("OVERALLQS_ENGAGEMENTACCEPTANCEFORMINDEPENDENCEABILITYTOPROVIDESERVICES_kCOM2012"))
                    {
                         // Gets the yes/no cell of that single question and clears its
                         // missing-workpaper diagnostics before reading the answer.
                         yesNoProperty = objTaget.PropertyList.SearchBasedOnKey("yesno");
                         yesNoProperty.DiagnosticList.RemoveByType(MissingWorkPapertype);
                         // Any answer other than yes returns right after the clearing, so no
                         // warning remains.
                         if (!yesNoProperty.Value.IsStringEqual("yes"))
                         {
                             return;
                         }
                         // Any workpaper store in the binder with either reference tag counts.
                         // Unlike SpecialistFirmGenerateDiagnostics, there is no title or
                         // binding-key check.
                         foreach (WorkpaperDataStore wpStore in this.BinderDataStore.WorkpaperDataStores)
                         {
                             if (wpStore.ReferenceTag.IsStringEqual("AUD_600_ManagementExpert") || wpStore.ReferenceTag.IsStringEqual("AUD_600_AuditorsExpert"))
                             {
                                 wpAvailable = true;
                                 break;
                             }
                         }
                        
                        // Only the first question with that key is processed.
                        break;
                    }
                }
                // yesNoProperty stays null when the question is absent from the collection, and
                // then nothing is added. For example, a yes answer with neither reference tag
                // present adds one diagnostic.
                if (!wpAvailable && yesNoProperty != null)
                {
                    diagData = this.BinderDataStore.CreateDiagnosticsData(TitleID, yesNoProperty, "SpecialistQuestionsMissingWPDiagnostics");
                    this.BinderDataStore.AddDiagnosticData(yesNoProperty, diagData, "MissingWP");
                }
            }
            catch (Exception ex)
            {
                Galdalin.CommonLibrary.Tracing.GaldalinTrace.WriteException(ex);
            }
        }
        #endregion

    }
}
