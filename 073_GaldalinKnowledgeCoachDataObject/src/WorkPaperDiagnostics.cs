/*
 * Builds, counts and deletes the diagnostics of one workpaper and turns them into a serialized
 * list. Serialize clears the list and runs a fixed sequence. It adds static obsolete and
 * dead-workpaper entries, runs on-generate diagnostics rules at most once each through a shared
 * list of executed rule keys, and adds missing and unnecessary workpaper entries. It then gathers
 * the non-deleted, visible diagnostics from the UI objects, the workpaper store and its tables
 * before handing off to the base serializer. Deleting records IDs in the binder's
 * deleted-diagnostics list and flags the matching objects, and both the status count and the
 * collection pass check that list. Most methods trace and swallow exceptions, so a failure leaves
 * partial results rather than throwing.
 */
#region Namespace declarations

using System;
using System.Collections.Generic;
using System.Linq;
using Galdalin.CommonLibrary.Tracing;
using Galdalin.KnowledgeCoach.Interface;
using Galdalin.KnowledgeCoach.ContentLibrary;
using System.Xml.Linq;

#endregion Namespace declarations

namespace Galdalin.KnowledgeCoach.DataObjects
{
    /// <summary>
    /// Data Collection to serialize or deserialize the WPDiagnostics to file store
    /// </summary>
    public class WorkPaperDiagnostics : DiagnosticDataList, IDisposable
    {
        #region Construction
        /// <summary>
        /// Constructor
        /// </summary> 
        public WorkPaperDiagnostics(BinderWorkpaperDataStore wpDataStore)
        {
            // Starts empty and is never filled by this class; the caller adds the UI objects whose
            // diagnostics are counted, deleted and collected.
            this.UIDiagnosticsObjects = new List<GenericData>();
            // Almost every method reads this store and its binder, so it must be set before any of
            // them is called; Dispose sets it to null.
            this.WorkpaperDataStore = wpDataStore;
        }
        #endregion Construction

        #region Properties
        /// <summary>
        /// Property to hold the list of Workpaper Object data for which diagnostics are displayed in the UI. e.g.  DRE Cells
        /// </summary>
        public List<GenericData> UIDiagnosticsObjects { get; set; }

        /// <summary>
        /// Property to hold the data store of the workpaper whose diagnostics are handled
        /// </summary>
        public BinderWorkpaperDataStore WorkpaperDataStore { get; set; }

        #endregion Properties

        /// <summary>
        /// Method to get the diagnostics status of the work paper.
        /// </summary>
        /// <returns>
        /// 2- means the workpaper has any error diagnostics/deleted workpaper diagnostics.
        /// 1- The workpaper has information diagnostics.
        /// 0- There is no diagnostics on that workpaper.
        /// </returns>
        public int GetDiagnosticsStatus()
        {
            // Counts findings one at a time and stops at 2. The result is therefore a capped
            // count, not a severity: a single visible error and a single information diagnostic
            // both give 1.
            int diagnosticsStatus = 0;

            try
            {
                #region Dead Workpaper Diagnostics
                // A dead workpaper counts as one finding before any diagnostics are looked at. For
                // example, a dead workpaper with one visible diagnostic returns 2 as soon as that
                // diagnostic is reached.
                if (this.WorkpaperDataStore.IsDeadWorkpaper)
                {
                    diagnosticsStatus++;
                }
                // Caches the hide-rule result for each element, so an element that carries several
                // diagnostics has its rule evaluated only once per call. Despite its name, the
                // stored value means "hidden".
                Dictionary<BaseWorkpaperElementData, bool> visibleElements = new Dictionary<BaseWorkpaperElementData, bool>();
                #endregion

                foreach (GenericData guiDiagnosticsObject in this.UIDiagnosticsObjects)
                {
                    // UI objects without data carry no diagnostics and are skipped. A null entry
                    // in the list itself is not guarded here.
                    if (guiDiagnosticsObject.Data == null)
                    {
                        continue;
                    }

                    // Counts only diagnostics that are neither flagged as deleted nor recorded in
                    // the binder's deleted list for this title. The ID is passed as stored,
                    // without the trimming and upper-casing that CollectAllDiagnostics applies.
                    foreach (DiagnosticData diagnostic in guiDiagnosticsObject.Data.DiagnosticList.Where(x => !x.IsDeleted
                   && !this.WorkpaperDataStore.BinderDataStore.DeletedDiagnosticsList.IsDiagnosticsDeleted(x.ID, this.WorkpaperDataStore.TitleID)))
                    {
                        // A diagnostic whose UI object has no workpaper element always counts. One
                        // on an element counts only when that element is not hidden.
                        if (guiDiagnosticsObject.WorkpaperElement != null)
                        {
                            bool isElementHidden = false;

                            //if render state is initialized then workpaper is opened in Analyze Mode.
                            //If the element is hidden then that table will render as hidden and should not be considered for Diagnostics.
                            if (this.WorkpaperDataStore.RenderState == WorkpaperRenderState.Initialized)
                            {
                                // On a cache miss, the element's conditional hide rule is
                                // evaluated against its template and the result is remembered for
                                // later diagnostics on the same element.
                                if (!visibleElements.TryGetValue(guiDiagnosticsObject.WorkpaperElement, out isElementHidden))
                                {
                                    isElementHidden = guiDiagnosticsObject.WorkpaperElement.EvaluateHideConditionalRule(guiDiagnosticsObject.WorkpaperElement.ElementTemplate.HideConditionalRuleInfo, new List<string>());
                                    visibleElements.Add(guiDiagnosticsObject.WorkpaperElement, isElementHidden);
                                }
                            }
                            else
                            {
                                // Outside Analyze mode, the element's stored HideElement flag
                                // decides visibility and no rule is evaluated.
                                isElementHidden = guiDiagnosticsObject.WorkpaperElement.HideElement;
                            }

                            if (!isElementHidden)
                            {
                                diagnosticsStatus++;

                                if (diagnosticsStatus == 2)
                                {
                                    // Returning at 2 skips the remaining diagnostics and the
                                    // obsolete-definition check, because nothing can raise the
                                    // result further.
                                    return diagnosticsStatus;
                                }
                            }
                            else
                            {
                                // A hidden element's diagnostic adds nothing; the loop moves on to
                                // the next diagnostic of the same object.
                                continue;
                            }
                        }
                        else
                        {
                            diagnosticsStatus++;

                            if (diagnosticsStatus == 2)
                            {
                                return diagnosticsStatus;
                            }
                        }
                    }
                }

                // The loop can only finish with 0 or 1, so this extra obsolete-definition finding
                // can lift the result to at most 2. Example: not dead, no diagnostics, obsolete
                // definition with a message gives 1.
                var cLwpdefn = ContentLibrary.ContentLibrary.GetShortWorkpaperDefination(this.WorkpaperDataStore.ReferenceTag, this.WorkpaperDataStore.TitleID);
                // Counts the obsolete finding only when the definition is obsolete in a newer
                // version and carries a message, which is the same test GenerateStaticDiagnostics
                // uses to add the entry.
                if (cLwpdefn != null && cLwpdefn.IsObsoleteInNewerVersion && !string.IsNullOrEmpty(cLwpdefn.ObsoleteWorkpaperDiagnostics))
                    diagnosticsStatus++;
            }
            catch (Exception exp)
            {
                // On any error the count reached so far is returned instead of propagating the
                // exception.
                GaldalinTrace.WriteException(exp);
            }

            return diagnosticsStatus;
        }

        /// <summary>
        /// Method to delete the diagnostics object
        /// </summary>
        /// <param name="diagnosticIDs">Diagnostics IDs for which Deleted attribute need to set</param>
        public void DeleteDiagnostics(String diagnosticIDs)
        {
            try
            {
                // Reset for every ID. It tells the later searches to skip once an earlier source
                // has matched, so at most one diagnostic is deleted per ID.
                Boolean isDeleted = false;

                // A null or empty argument deletes nothing.
                if (string.IsNullOrEmpty(diagnosticIDs))
                {
                    return;
                }

                // IDs arrive as one semicolon-separated string. For "A;;<RefreshWpDiagnostics>;B",
                // only A and B are searched: the empty piece and the marker are skipped by the
                // check below.
                List<string> cLDiagnosticGuids = diagnosticIDs.Split(';').ToList();

                foreach (String diagnosticId in cLDiagnosticGuids)
                {
                    // These fixed marker IDs belong to workpaper-level entries that are
                    // regenerated on every Serialize, so they are never recorded as deleted. The
                    // unnecessary and missing workpaper prefixes are not in this list and can be
                    // deleted.
                    if (string.IsNullOrEmpty(diagnosticId) || 
                        diagnosticId.IsStringEqual("<RefreshWpDiagnostics>") || 
                        diagnosticId.IsStringEqual("<DuplicateWpDiagnostics>") ||
                        diagnosticId.IsStringEqual("<ObsoleteWpDDiagnostics>") ||
                        diagnosticId.IsStringEqual("<ObsoleteWpNDDiagnostics>"))
                    {
                        continue;
                    }

                    // The flag is cleared before each ID so that a match for the previous ID does
                    // not stop the search for this one.
                    isDeleted = false;

                    #region Search in GUI diagnostics
                    // First source searched: diagnostics attached to the UI objects. Objects
                    // lacking data or a diagnostic list are skipped.
                    if (this.UIDiagnosticsObjects != null)
                    {
                        foreach (GenericData guiDiagnosticsObject in this.UIDiagnosticsObjects)
                        {
                            if (guiDiagnosticsObject == null || guiDiagnosticsObject.Data == null || guiDiagnosticsObject.Data.DiagnosticList == null)
                            {
                                continue;
                            }

                            foreach (DiagnosticData diagnostic in guiDiagnosticsObject.Data.DiagnosticList)
                            {
                                // An entry may match either the diagnostic ID or its description
                                // text; the stored ID of the match is what gets recorded as
                                // deleted.
                                if (!string.IsNullOrEmpty(diagnostic.ID) && 
                                    (diagnostic.ID.IsStringEqual(diagnosticId) || diagnostic.Description.IsStringEqual(diagnosticId)))
                                {
                                    // The deletion is recorded against this workpaper instance and
                                    // title in the binder-wide list, which is what
                                    // GetDiagnosticsStatus and CollectAllDiagnostics consult
                                    // later. Setting IsDeleted also hides the object immediately.
                                    this.WorkpaperDataStore.BinderDataStore.DeletedDiagnosticsList.
                                       DeleteDiagnostic(diagnostic.ID, this.WorkpaperDataStore.InstanceID.ToString(), this.WorkpaperDataStore.TitleID);
                                    diagnostic.IsDeleted = true;
                                    isDeleted = true;
                                    // Only the first matching diagnostic in this object is
                                    // deleted, and the flag then also ends the loop over UI
                                    // objects.
                                    break;
                                }
                            }

                            if (isDeleted)
                            {
                                break;
                            }
                        }
                    }
                    #endregion

                    #region Search in workpaper diagnostics
                    // Second source searched: entries already held in this collection, such as
                    // those left by an earlier Serialize. Here a match is by ID only, not by
                    // description.
                    if (!isDeleted)
                    {
                        foreach (DiagnosticData diagnostic in this)
                        {
                            if (diagnostic.ID.IsStringEqual(diagnosticId))
                            {
                                // The argument string is recorded here rather than the stored ID.
                                // The two compared equal just above.
                                this.WorkpaperDataStore.BinderDataStore.DeletedDiagnosticsList.
                                   DeleteDiagnostic(diagnosticId, this.WorkpaperDataStore.InstanceID.ToString(), this.WorkpaperDataStore.TitleID);
                                diagnostic.IsDeleted = true;
                                isDeleted = true;
                                break;
                            }
                        }
                    }
                    #endregion

                    #region Search after Table Diagnostics
                    // Third source searched: diagnostics held directly on table elements, matched
                    // by ID or description like the UI search.
                    if (!isDeleted && this.WorkpaperDataStore != null && this.WorkpaperDataStore.WorkpaperElementList != null)
                    {
                        foreach (BaseWorkpaperElementData workpaperElement in this.WorkpaperDataStore.WorkpaperElementList)
                        {
                            if (workpaperElement.ElementType == ElementType.Table)
                            {
                                // Relies on every element typed as Table being a WorkpaperTable;
                                // any other object would fail the cast and end the whole call
                                // through the catch.
                                foreach (DiagnosticData diagnostic in (workpaperElement as WorkpaperTable).DiagnosticList)
                                {
                                    // Table diagnostics without an ID are skipped, so they can
                                    // never be matched by their description either.
                                    if (string.IsNullOrEmpty(diagnostic.ID))
                                        continue;

                                    if (diagnostic.ID.IsStringEqual(diagnosticId) || diagnostic.Description.IsStringEqual(diagnosticId))
                                    {
                                        this.WorkpaperDataStore.BinderDataStore.DeletedDiagnosticsList.
                                           DeleteDiagnostic(diagnostic.ID, this.WorkpaperDataStore.InstanceID.ToString(), this.WorkpaperDataStore.TitleID);
                                        diagnostic.IsDeleted = true;
                                        isDeleted = true;
                                        break;
                                    }
                                }
                            }

                            if (isDeleted)
                            {
                                break;
                            }
                        }
                    }
                    #endregion
                }
            }
            catch (Exception exp)
            {
                // An error stops the remaining IDs from being processed; deletions already made
                // stay recorded.
                GaldalinTrace.WriteException(exp);
            }
        }

        /// <summary>
        /// Method to delete all diagnostics from the workpaper
        /// </summary>
        public void DeleteAllDiagnostics()
        {
            // Unlike DeleteDiagnostics, this method does not skip empty IDs or the fixed marker
            // IDs, and it does not touch entries held in this collection.
            try
            {
                //GUI Diagnostics
                if (this.UIDiagnosticsObjects != null)
                {
                    // Every step, including the workpaper and table steps below, sits inside the
                    // UIDiagnosticsObjects null check. After Dispose, this method therefore
                    // deletes nothing.
                    foreach (GenericData guiDiagnosticsObject in this.UIDiagnosticsObjects)
                    {
                        if (guiDiagnosticsObject == null || guiDiagnosticsObject.Data == null || guiDiagnosticsObject.Data.DiagnosticList == null)
                        {
                            continue;
                        }

                        foreach (DiagnosticData diagnostic in guiDiagnosticsObject.Data.DiagnosticList)
                        {
                            // Every UI diagnostic is recorded for this instance and title and
                            // flagged, whether or not it was already deleted.
                            this.WorkpaperDataStore.BinderDataStore.DeletedDiagnosticsList.DeleteDiagnostic(diagnostic.ID, this.WorkpaperDataStore.InstanceID.ToString(), this.WorkpaperDataStore.TitleID);
                            diagnostic.IsDeleted = true;
                        }
                    }

                    //Workpaper Diagnostics
                    foreach (DiagnosticData diagnostic in this.WorkpaperDataStore.DiagnosticList)
                    {
                        this.WorkpaperDataStore.BinderDataStore.DeletedDiagnosticsList.DeleteDiagnostic(diagnostic.ID, this.WorkpaperDataStore.InstanceID.ToString(), this.WorkpaperDataStore.TitleID);
                        diagnostic.IsDeleted = true;
                    }

                    //Table Diagnostics
                    if (this.WorkpaperDataStore != null && this.WorkpaperDataStore.WorkpaperElementList != null)
                    {
                        // Table elements are found by ElementType and cast to WorkpaperTable, as
                        // in DeleteDiagnostics.
                        foreach (BaseWorkpaperElementData workpaperElement in this.WorkpaperDataStore.WorkpaperElementList)
                        {
                            if (workpaperElement.ElementType == ElementType.Table)
                            {
                                foreach (DiagnosticData diagnostic in (workpaperElement as WorkpaperTable).DiagnosticList)
                                {
                                    this.WorkpaperDataStore.BinderDataStore.DeletedDiagnosticsList.DeleteDiagnostic(diagnostic.ID, this.WorkpaperDataStore.InstanceID.ToString(), this.WorkpaperDataStore.TitleID);
                                    diagnostic.IsDeleted = true;
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception exp)
            {
                // A failure part-way leaves the earlier diagnostics recorded as deleted and the
                // later ones untouched.
                GaldalinTrace.WriteException(exp);
            }
        }

        /// <summary>
        /// Method to genereate Workpaper level diagnostics
        /// </summary>
        public void GenerateWorkpaperLevelDiagnostics(List<string> dynamicDiagnosticsList)
        {
            try
            {
                // Runs the workpaper's on-generate rule only when it is set and its text is not
                // yet in the shared executed list. Adding the text first stops
                // CollectAllDiagnostics from running the same rule text again in the same
                // Serialize pass.
                if (!string.IsNullOrEmpty(WorkpaperDataStore.OnGenerateDiagnosticsRule) &&
                        !string.IsNullOrEmpty(WorkpaperDataStore.OnGenerateDiagnosticsRule) &&
                        !dynamicDiagnosticsList.Contains(WorkpaperDataStore.OnGenerateDiagnosticsRule))
                {
                    dynamicDiagnosticsList.Add(WorkpaperDataStore.OnGenerateDiagnosticsRule);
                    // The rule runs on the store itself; whatever it produces is read later by
                    // CollectAllDiagnostics.
                    WorkpaperDataStore.RunGenerateDiagnosticsChangeRule();
                }
            }
            catch (Exception exp)
            {
                GaldalinTrace.WriteException(exp);
            }
        }

        /// <summary>
        /// Method to genereate workpaper element level diagnostics
        /// </summary>
        public void GenerateWorkpaperElementLevelDiagnostics(List<string> dynamicDiagnosticsList)
        {
            try
            {
                // Every element in the store is visited, but only tables whose template defines an
                // on-generate rule are acted on.
                foreach (IWorkpaperElementData workpaperElement in WorkpaperDataStore.WorkpaperElementList)
                {
                    if (workpaperElement != null && workpaperElement is WorkpaperTable && !string.IsNullOrEmpty((workpaperElement as WorkpaperTable).TableTemplate.OnGenerateDiagnosticsRule))
                    {
                        // The key combines the table's render collection key with the rule text,
                        // so the same rule shared by two tables runs once per table collection.
                        // For example, "T1" plus "RuleX" gives "T1RuleX".
                        string dynamicDiagnosticKey = (workpaperElement as WorkpaperTable).RenderCollectionKey + (workpaperElement as WorkpaperTable).TableTemplate.OnGenerateDiagnosticsRule;
                        if (!string.IsNullOrEmpty((workpaperElement as WorkpaperTable).TableTemplate.OnGenerateDiagnosticsRule) &&
                            !dynamicDiagnosticsList.Contains(dynamicDiagnosticKey))
                        {
                            // The key is recorded before the rule runs, so a second table with the
                            // same collection key and rule does not run it again in this pass.
                            dynamicDiagnosticsList.Add(dynamicDiagnosticKey);
                            (workpaperElement as WorkpaperTable).RunGenerateDiagnosticsChangeRule();
                        }
                    }
                }
            }
            catch (Exception exp)
            {
                GaldalinTrace.WriteException(exp);
            }
        }

        /// <summary>
        /// Method to generate Obsolete/Dead workpaper diagnostics
        /// </summary>
        public void GenerateStaticDiagnostics()
        {
            try
            {
                // Adds the obsolete-workpaper entry under the fixed marker ID when the content
                // library marks the definition obsolete in a newer version and supplies a message.
                // The same test gives GetDiagnosticsStatus its extra count.
                var workpaperdefn = ContentLibrary.ContentLibrary.GetShortWorkpaperDefination(this.WorkpaperDataStore.ReferenceTag, this.WorkpaperDataStore.TitleID);
                if (workpaperdefn != null && workpaperdefn.IsObsoleteInNewerVersion && !string.IsNullOrEmpty(workpaperdefn.ObsoleteWorkpaperDiagnostics))
                    this.Add(DiagnosticInfo.GetStaticDiagnosticsInfo("<ObsoleteWpDDiagnostics>", workpaperdefn.ObsoleteWorkpaperDiagnostics, "Obsolete Workpaper"));


                // A dead workpaper gets a second fixed entry whose text comes from a resource
                // string. Both marker IDs are ignored by DeleteDiagnostics, so these entries come
                // back on every Serialize.
                bool isDeadWorkpaper = WorkpaperDataStore.IsDeadWorkpaper;
                if (isDeadWorkpaper)
                {
                    this.Add(DiagnosticInfo.GetStaticDiagnosticsInfo("<ObsoleteWpNDDiagnostics>", ResourceHelper.GetString("Msg_DeadWorkpaper_Diagnostics"), "Obsolete Workpaper"));
                }
            }
            catch (Exception e)
            {
                GaldalinTrace.WriteException(e);
            }
        }

        /// <summary>
        /// Method to generate Missing/Unnecessary worpaper diagnostics
        /// </summary>
        public void GenerateUnnecessaryAndMissingWpDiagnostics()
        {
            try
            {
                // Picks the content-library definitions whose single-instance binding key equals
                // this workpaper's data binding key. These are the workpapers expected to exist
                // once per row of a collection owned by this workpaper.
                IEnumerable<BaseWorkpaperDefinition> associatedWorkpaperList = ContentLibrary.ContentLibrary.GetShortWorkPaperDefinitions(WorkpaperDataStore.TitleID).Where(pred => pred.AssociatedSingleInstanceBindingKey.IsStringEqual(WorkpaperDataStore.DataBindingInfo.DataBindingKey));

                DiagnosticInfo diagnosticInfo = null;
                IWorkpaperElementData workpaperElement = null;
                string diagnosticMessage = string.Empty;
                //iterate to check basic requirment of WorkpaperInstance
                string dreRefTag = string.Empty;
                string wpDefKey = string.Empty;
                string cLSingleInst = string.Empty;
                string cLWpName = string.Empty;
                string cLFormattedText = string.Empty;
                // The resource formats are loaded once before the loops. The two form-table
                // messages back the collection-based checks, and the two TQ messages back the
                // XML-configured checks further down.
                string cLMsgUnnecessaryWp = ResourceHelper.GetString("Msg_FormTable_UnnecessaryWorkpaper"); 
                string cLMsgMissingWp = ResourceHelper.GetString("Msg_FormTable_MissingWorkpaper");
                string cLUnnecessaryWp = ResourceHelper.GetString("Msg_TQ_UnnecessaryWorkpaper");
                string cLMissingWp = ResourceHelper.GetString("Msg_TQ_MissingWorkpaper");

                foreach (BaseWorkpaperDefinition cLAssociatedWp in associatedWorkpaperList)
                {
                    wpDefKey = cLAssociatedWp.ReferenceTag;
                    // The rows that drive one associated workpaper come from the binder's primary
                    // major container list under the definition's collection key. When the
                    // collection is not found, that definition produces no diagnostics.
                    IObjectCollection cLCurrSingleInstancecollection = this.WorkpaperDataStore.BinderDataStore.GetCollection(WorkpaperDataStore.TitleID, "PRIMARYMAJORCONTAINERLIST", cLAssociatedWp.AssociatedSingleInstanceCollectionKey);
                    if (cLCurrSingleInstancecollection != null)
                    {
                        // gather all associated wp instance
                        workpaperElement = GetElementFromCollection(cLCurrSingleInstancecollection);

                        // Existing workpaper stores of the associated definition within the same
                        // title. Each should match one row of the collection through its data
                        // binding key.
                        IEnumerable<WorkpaperDataStore> cLAssociatedWPStore = WorkpaperDataStore.BinderDataStore.WorkpaperDataStores.Where(pred => pred.ReferenceTag.IsStringEqual(cLAssociatedWp.ReferenceTag) && pred.TitleID.IsStringEqual(WorkpaperDataStore.TitleID));
                        // The reference tag and single-instance values are passed by reference, so
                        // this call may overwrite wpDefKey and cLSingleInst.
                        cLWpName = WorkpaperDataStore.BinderDataStore.GetWorkpaperName(WorkpaperDataStore.TitleID, ref wpDefKey, ref cLSingleInst);
                        // To get the data container object and see if there is a new or deleted wp.
                        // check if any workpaper instance which needs wp is missing in the Data container
                        foreach (WorkpaperDataStore cLAssocWPStore in cLAssociatedWPStore)
                        {
                            // A store whose binding key matches no row in the collection is
                            // unnecessary. Example: rows K1 and K2 with stores for K2 and K3 make
                            // K3 unnecessary here, and K1 missing in the next loop.
                            if (cLCurrSingleInstancecollection.ObjectList.SearchBasedOnKey(cLAssocWPStore.DataBindingInfo.DataBindingKey) == null)
                            {
                                // A message defined on the collection's user data model takes
                                // precedence over the generic resource message, which is formatted
                                // with the workpaper name only.
                                if (cLCurrSingleInstancecollection.UserDataObjectModel != null && !string.IsNullOrEmpty(cLCurrSingleInstancecollection.UserDataObjectModel.UnnecessasryWorkpaperDiagnosticMessage))
                                {
                                    diagnosticMessage = cLCurrSingleInstancecollection.UserDataObjectModel.UnnecessasryWorkpaperDiagnosticMessage;
                                }
                                else
                                {
                                    diagnosticMessage = string.Format(cLMsgUnnecessaryWp, cLWpName);
                                }

                                // The ID carries the store's binding key, so each unnecessary
                                // store gets its own entry. These IDs are not in
                                // DeleteDiagnostics' skip list and can be deleted.
                                diagnosticInfo = DiagnosticInfo.GetStaticDiagnosticsInfo("<UnnecessaryWpDiagnostics>" + cLAssocWPStore.DataBindingInfo.DataBindingKey, diagnosticMessage, "Workpaper Unnecessary");
                                if (diagnosticInfo != null)
                                {
                                    // No object key is passed, so only the element ID and table
                                    // index are filled; no row or cell is located.
                                    UpdateTableInformationInDiagnostics(diagnosticInfo, workpaperElement, string.Empty, null);
                                    this.Add(diagnosticInfo);
                                }
                            }
                        }

                        // To get the collection based on single instance and see for the missing workpaper nd diagnostics appropiate workpaper collection
                        foreach (IObject objectData in cLCurrSingleInstancecollection.ObjectList)
                        {
                            // Only user-entered rows can require a workpaper; other rows never
                            // yield a missing diagnostic.
                            if (objectData.IsUserEntry)
                            {
                                IObjectProperty property = objectData.GetDataEntryCellProperty();
                                if (cLAssociatedWPStore.FirstOrDefault(pred => pred.DataBindingInfo.DataBindingKey.IsStringEqual(objectData.Key)) == null)
                                {
                                    if (cLCurrSingleInstancecollection.UserDataObjectModel != null && !string.IsNullOrEmpty(cLCurrSingleInstancecollection.UserDataObjectModel.MissingWorkpaperDiagnosticMessage))
                                    {
                                        diagnosticMessage = cLCurrSingleInstancecollection.UserDataObjectModel.MissingWorkpaperDiagnosticMessage;
                                    }
                                    else
                                    {
                                        // The generic message receives the row's data-entry cell
                                        // value as argument 0 and the workpaper name as argument
                                        // 1. The value is empty when the row has no such property.
                                        diagnosticMessage = string.Format(cLMsgMissingWp, (property != null ? (property as IDREData).Value : string.Empty), cLWpName);
                                    }

                                    // The ID is keyed by the row's object key, which also lets the
                                    // diagnostic be placed on that row of the table below.
                                    diagnosticInfo = DiagnosticInfo.GetStaticDiagnosticsInfo("<MissingWpNDDiagnostics>" + objectData.Key, diagnosticMessage, "Workpaper Missing");
                                    if (diagnosticInfo != null)
                                    {
                                        UpdateTableInformationInDiagnostics(diagnosticInfo, workpaperElement, objectData.Key, null);
                                        // Keeps the reference tag of the workpaper that should be
                                        // created for this row alongside the diagnostic.
                                        diagnosticInfo.OtherInformation = cLAssociatedWp.ReferenceTag;
                                        this.Add(diagnosticInfo);
                                    }
                                }
                            }
                        }
                    }
                }

                // The second half is driven by per-title XML. Under a
                // missingandunnecessarydiagnostics element, workpaper entries whose sourcewpreftag
                // equals this workpaper's tag list diagnostic rules. Each rule has condition,
                // type, checkforwpreftag and an optional descriptiondre attribute.
                var workpaperDiagnosticInfo = this.WorkpaperDataStore.BinderDataStore.GetOtherInfoData(this.WorkpaperDataStore.TitleID);
                if(workpaperDiagnosticInfo != null)
                {
                    string condition = string.Empty;
                    string fetchwpreftag = string.Empty;
                    string expression = string.Empty;
                    IDREData data = null;
                    XElement diagnosticsElement = workpaperDiagnosticInfo.Element("missingandunnecessarydiagnostics");
                    string diagTypeFlip = string.Empty;
                    if (diagnosticsElement != null)
                    {
                        var wpDiagData = diagnosticsElement.Elements("workpaper").Where(pred => pred.Attribute("sourcewpreftag").Value.IsStringEqual(this.WorkpaperDataStore.ReferenceTag));
                        if (wpDiagData != null)
                        {
                            foreach (XElement wpDiagnosticInfo in wpDiagData.Elements("diagnostic"))
                            {
                                string expCondition = wpDiagnosticInfo.Attribute("condition").Value;
                                // The type is trimmed and upper-cased so that, for example, "
                                // missing " selects the MISSING case.
                                condition = wpDiagnosticInfo.Attribute("type").Value.Trim().ToUpper();
                                fetchwpreftag = wpDiagnosticInfo.Attribute("checkforwpreftag").Value;
                                dreRefTag = wpDiagnosticInfo.Attribute("descriptiondre")!=null? wpDiagnosticInfo.Attribute("descriptiondre").Value: string.Empty;
                                // Resolves the display name of the workpaper being checked for.
                                // fetchwpreftag is passed by reference and may be changed by this
                                // call.
                                cLWpName = WorkpaperDataStore.BinderDataStore.GetWorkpaperName(WorkpaperDataStore.TitleID, ref fetchwpreftag, ref cLSingleInst);
                                var cLedgeConditions = BaseRuleInfoList.GetConditionList(expCondition);
                                // Only the left-hand side of the first parsed condition locates
                                // the data and element the diagnostic attaches to. When no
                                // condition is parsed, data and workpaperElement keep their
                                // earlier values.
                                if(cLedgeConditions.Count > 0 && cLedgeConditions[0].Count > 0)
                                {
                                    expression = cLedgeConditions[0][0].LHS;
                                    workpaperElement = GetElementFromExpression(expression, out data);
                                }

                                // The whole condition expression is evaluated against the binder's
                                // data reference engine in the context of this workpaper.
                                bool isConditionTrue = RuleInfo.EvaluateCondition(expCondition, this.WorkpaperDataStore.BinderDataStore.DataReferenceEngine, this.WorkpaperDataStore);
                                diagnosticInfo = null;

                                /*If condition is true, diagnostic shoud be genereated
                                 * and if the condition is false, the 
                                 * wp is added in future and as a result, 
                                 * previously loaded diagnostic is deleted*/
                                if (isConditionTrue)
                                {
                                    switch(condition)
                                    {
                                    // An unnecessary diagnostic replaces any missing one for the
                                    // same tag, so the opposite prefix is kept in diagTypeFlip for
                                    // removal below.
                                    case "UNNECESSARY":
                                        diagTypeFlip = "<MissingWpNDDiagnostics>";
                                        // Without a description DRE, argument 0 of the message is
                                        // empty. With one, the DRE value, after its formatted text
                                        // and reference keywords are processed, fills argument 0.
                                        if (string.IsNullOrEmpty(dreRefTag))
                                            diagnosticMessage = string.Format(cLUnnecessaryWp, string.Empty, cLWpName);
                                        else
                                        {
                                            var value = WorkpaperDataStore.BinderDataStore.DataReferenceEngine.GetDREData(dreRefTag, this.WorkpaperDataStore);
                                            string cLFormatteddescText;
                                            if (value != null)
                                            {
                                                cLFormatteddescText = ContentLibrary.ContentLibrary.ProcessFormattedTextAndReplaceRefKeyWords(value.Value, this.WorkpaperDataStore.TitleID);
                                                diagnosticMessage = string.Format(cLUnnecessaryWp, cLFormatteddescText, cLWpName);
                                            }
                                        }

                                        // The workpaper is reported unnecessary only if a store
                                        // with that tag exists in this title. Otherwise the
                                        // condition is treated as false, so the stale diagnostic
                                        // is removed further down.
                                        if (this.WorkpaperDataStore.BinderDataStore.WorkpaperDataStores.Where(pred => pred.TitleID.IsStringEqual(this.WorkpaperDataStore.TitleID) && pred.ReferenceTag.IsStringEqual(fetchwpreftag)).Count() > 0)
                                        {
                                            diagnosticInfo = DiagnosticInfo.GetStaticDiagnosticsInfo("<UnnecessaryWpDiagnostics>" + fetchwpreftag, diagnosticMessage, "Workpaper Unnecessary");
                                        }
                                        else
                                            isConditionTrue = false;
                                        break;
                                    case "MISSING":
                                        diagTypeFlip = "<UnnecessaryWpDiagnostics>";
                                        if (string.IsNullOrEmpty(dreRefTag))
                                            diagnosticMessage = string.Format(cLMissingWp, string.Empty, cLWpName);
                                        else
                                        {
                                            var drevalue = WorkpaperDataStore.BinderDataStore.DataReferenceEngine.GetDREData(dreRefTag, this.WorkpaperDataStore);
                                            if (drevalue != null)
                                            {
                                                cLFormattedText = ContentLibrary.ContentLibrary.ProcessFormattedTextAndReplaceRefKeyWords(drevalue.Value, this.WorkpaperDataStore.TitleID);
                                                diagnosticMessage = string.Format(cLMissingWp, cLFormattedText, cLWpName);
                                            }
                                        }

                                        // The mirror of the unnecessary case: the workpaper is
                                        // reported missing only when no store with that tag exists
                                        // in the title. OtherInformation keeps the tag to create.
                                        if (!this.WorkpaperDataStore.BinderDataStore.WorkpaperDataStores.Exists(pred => pred.TitleID.IsStringEqual(this.WorkpaperDataStore.TitleID) && pred.ReferenceTag.IsStringEqual(fetchwpreftag)))
                                        {
                                            diagnosticInfo = DiagnosticInfo.GetStaticDiagnosticsInfo("<MissingWpNDDiagnostics>" + fetchwpreftag, diagnosticMessage, "Workpaper Missing");
                                            diagnosticInfo.OtherInformation = fetchwpreftag;
                                        }
                                        else
                                            isConditionTrue = false;
                                        break;
                                    }

                                    /*Removing previously added wp diagnostic if the corresponding wp is added and vice versa*/
                                    if (data is IObjectProperty)
                                    {
                                        IObjectProperty objProperty = data as IObjectProperty;
                                        DiagnosticData oldDiagnostic = objProperty.DiagnosticList.FirstOrDefault(pred => pred.ID.IsStringEqual(diagTypeFlip + fetchwpreftag));
                                        if (oldDiagnostic != null)
                                        {
                                            objProperty.DiagnosticList.Remove(oldDiagnostic);
                                        }
                                    }

                                    if (diagnosticInfo != null)
                                    {
                                        IObjectProperty objProperty = data as IObjectProperty;
                                        if (objProperty != null)
                                        {
                                            // Any earlier diagnostic with the same ID is removed
                                            // before adding, so repeated Serialize calls do not
                                            // stack duplicates on the property.
                                            DiagnosticData oldDiagnostic = objProperty.DiagnosticList.FirstOrDefault(pred => pred.ID.IsStringEqual(diagnosticInfo.ID));
                                            if (oldDiagnostic != null)
                                            {
                                                objProperty.DiagnosticList.Remove(oldDiagnostic);
                                            }
                                            objProperty.DiagnosticList.Add(diagnosticInfo);
                                            // The property's parent key finds the row and the
                                            // property itself finds the cell, so the diagnostic is
                                            // positioned on that exact cell.
                                            UpdateTableInformationInDiagnostics(diagnosticInfo, workpaperElement, objProperty.ParentKey(), objProperty);
                                        }
                                        else
                                        {
                                            // Without an object property to hold it, the
                                            // diagnostic goes straight into this collection and
                                            // carries no row or cell position.
                                            this.Add(diagnosticInfo);
                                        }
                                    }
                                }

                                // Covers both a false condition and the resets above. Example:
                                // type MISSING for tag WP9 once a WP9 store exists removes
                                // "<MissingWpNDDiagnostics>WP9" from the property.
                                if (!isConditionTrue)
                                {
                                    DiagnosticData diagData = null;
                                    IObjectProperty objProperty = data as IObjectProperty;
                                    if (objProperty != null && condition == "UNNECESSARY")
                                    {
                                        diagData = objProperty.DiagnosticList.FirstOrDefault(pred => pred.ID.IsStringEqual("<UnnecessaryWpDiagnostics>" + fetchwpreftag));
                                    }
                                    else if (objProperty != null && condition == "MISSING")
                                    {
                                        diagData = objProperty.DiagnosticList.FirstOrDefault(pred => pred.ID.IsStringEqual("<MissingWpNDDiagnostics>" + fetchwpreftag));
                                    }
                                    if (diagData != null)
                                        objProperty.DiagnosticList.Remove(diagData);
                                }

                            }
                        }
                    }
                }
            }
            catch (Exception exp)
            {
                // A failure stops the remaining rules; diagnostics already added or removed stay
                // as they are.
                GaldalinTrace.WriteException(exp);
            }
        }

        /// <summary>
        /// Method to collect all diagnostics from WPDE & Table and serialize in same.
        /// </summary>
        public void CollectAllDiagnostics(List<string> dynamicDiagnosticsList)
        {
            try
            {
                // Reused across UI objects; it is reassigned for every object that has data.
                IObjectProperty uIElement = null; //to store gui diagnostics uielement to check dynamic diagnostics
                // Caches hide-rule results by upper-cased element ID, so each element is evaluated
                // once per call. This is separate from the cache in GetDiagnosticsStatus.
                Dictionary<string, bool> elementIsHiddenList = new Dictionary<string, bool>();
                bool isElementNotVisible = false;   //to check whether workpaper element is visible or not.
                string columnName = string.Empty; //to display the diagnostics message with column name wherever "[column]" tags exists.

                #region Remove Deleted Diagnostics in WPDE...
                // Walks backwards so that RemoveAt does not shift entries that have not been
                // visited yet. After Serialize's Clear, this list holds only the static and
                // missing or unnecessary entries added earlier in the same pass.
                for (int diagIndex = this.Count - 1; diagIndex >= 0; diagIndex--)
                {
                    DiagnosticData diag = this[diagIndex];

                    // IDs are trimmed and upper-cased before the lookup. The fixed marker IDs are
                    // never recorded as deleted, so those entries survive unless flagged directly.
                    if (this.WorkpaperDataStore.BinderDataStore.DeletedDiagnosticsList.IsDiagnosticsDeleted(diag.ID.Trim().ToUpper(), this.WorkpaperDataStore.TitleID))
                    {
                        diag.IsDeleted = true;
                    }

                    if (diag.IsDeleted)
                    {
                        this.RemoveAt(diagIndex);
                    }
                }
                #endregion

                #region Serialize all diagnostics ((DRE + WPE + Table) + (WPE -Table) + TABLE)...
                for (int diagDataIndex = 0; diagDataIndex < this.UIDiagnosticsObjects.Count; diagDataIndex++)
                {
                    GenericData guiDiagnosticsObject = this.UIDiagnosticsObjects[diagDataIndex];

                    if (guiDiagnosticsObject.Data != null)
                    {
                        // Only UI data that is an object property can carry an on-generate rule.
                        uIElement = guiDiagnosticsObject.Data as IObjectProperty;

                        //Run OnGenerateDiagnosticRule if any - Start
                        if (uIElement != null && uIElement.OnGenerateDiagnosticsRule.Trim() != string.Empty &&
                            !dynamicDiagnosticsList.Contains(uIElement.OnGenerateDiagnosticsRule))
                        {
                            // The rule text alone is the key here, shared with the workpaper-level
                            // rule. A property whose rule text matches one already run in this
                            // pass is not run again.
                            dynamicDiagnosticsList.Add(uIElement.OnGenerateDiagnosticsRule);
                            uIElement.RunGenerateDiagnosticsChangeRule();
                        }
                        //Run OnGenerateDiagnosticRule if any - End
                    }

                    if (guiDiagnosticsObject.Data != null)
                    {
                        // The count is re-read on every iteration, so diagnostics added to the
                        // list by the rule just run are also visited.
                        for (int diagIndex = 0; diagIndex < guiDiagnosticsObject.Data.DiagnosticList.Count; diagIndex++)
                        {
                            DiagnosticData diagnostic = guiDiagnosticsObject.Data.DiagnosticList[diagIndex];
                            #region Deleted Diagnostic...
                            //Check the diagnostic is marked as deleted.
                            //if the diagnostic delete option set in the diagnostic only.
                            if (this.WorkpaperDataStore.BinderDataStore.DeletedDiagnosticsList.IsDiagnosticsDeleted(diagnostic.ID.Trim().ToUpper(), this.WorkpaperDataStore.TitleID))
                            {
                                diagnostic.IsDeleted = true;
                            }
                            #endregion
                            if (!diagnostic.IsDeleted)
                            {
                                // Invalid characters are replaced in the source diagnostic itself,
                                // not only in the serialized copy.
                                diagnostic.Description = CommonFunctions.ReplaceInValidChar(diagnostic.Description);

                                #region Check element is visible ...
                                // A diagnostic with no workpaper element is treated as not visible
                                // and never serialized here, although GetDiagnosticsStatus counts
                                // such diagnostics.
                                if (guiDiagnosticsObject.WorkpaperElement == null)
                                {
                                    isElementNotVisible = true;
                                }
                                else if (guiDiagnosticsObject.WorkpaperElement.HasSerializeOccurredOnce)
                                {
                                    // Once the element has been serialized, its stored HideElement
                                    // flag is trusted. Before that, the conditional hide rule is
                                    // evaluated and cached.
                                    isElementNotVisible = guiDiagnosticsObject.WorkpaperElement.HideElement;
                                }
                                else
                                {
                                    isElementNotVisible = false;
                                    if (!elementIsHiddenList.TryGetValue(guiDiagnosticsObject.WorkpaperElement.ElementId.ToUpper(), out isElementNotVisible))
                                    {
                                        isElementNotVisible = guiDiagnosticsObject.WorkpaperElement.EvaluateHideConditionalRule(guiDiagnosticsObject.WorkpaperElement.ElementTemplate.HideConditionalRuleInfo, new List<string>());
                                        elementIsHiddenList.Add(guiDiagnosticsObject.WorkpaperElement.ElementId.ToUpper(), isElementNotVisible);
                                    }
                                }
                                #endregion

                                //Serialize only if element is visible
                                if (guiDiagnosticsObject.WorkpaperElement != null && !isElementNotVisible)
                                {
                                    // Replace column display tag with column display name in the diagnostic message.
                                    if (guiDiagnosticsObject.ColumnIndex != -1 && guiDiagnosticsObject.WorkpaperElement is WorkpaperTable && (guiDiagnosticsObject.WorkpaperElement as WorkpaperTable).Columns.Count > guiDiagnosticsObject.ColumnIndex)
                                    {
                                        columnName = (guiDiagnosticsObject.WorkpaperElement as WorkpaperTable).Columns[guiDiagnosticsObject.ColumnIndex].DisplayTextForDiagnostics;
                                        if (diagnostic.Description.Contains("[column]"))
                                        {
                                            // The replacement changes the stored description, so a
                                            // later pass finds no tag left to replace.
                                            diagnostic.Description = diagnostic.Description.Replace("[column]", columnName);
                                        }
                                    }
                                    //Populate the rowid, cellid, elementid, tableindex values in diagnostic object
                                    DiagnosticInfo diagInfo = guiDiagnosticsObject.GetDiagnosticInfo(diagnostic);
                                    this.Add(diagInfo); //SERIALIZE...
                                }
                            }
                        }
                    }
                }
                // Second source: workpaper-level diagnostics on the store. They are serialized
                // without any element visibility check.
                for (int diagIndex = 0; diagIndex < this.WorkpaperDataStore.DiagnosticList.Count; diagIndex++)
                {
                    DiagnosticData diagnostic = this.WorkpaperDataStore.DiagnosticList[diagIndex];
                    #region Deleted Diagnostic...
                    //Check the diagnostic is marked as deleted.
                    //if the diagnostic delete option set in the diagnostic only.
                    if (this.WorkpaperDataStore.BinderDataStore.DeletedDiagnosticsList.IsDiagnosticsDeleted(diagnostic.ID.Trim().ToUpper(), this.WorkpaperDataStore.TitleID))
                    {
                        diagnostic.IsDeleted = true;
                    }
                    #endregion
                    if (!diagnostic.IsDeleted)
                    {
                        diagnostic.Description = CommonFunctions.ReplaceInValidChar(diagnostic.Description);
                        DiagnosticInfo diagInfo = this.WorkpaperDataStore.GetDiagnosticInfo(diagnostic);
                        this.Add(diagInfo); //SERIALIZE...
                    }
                }
                // Third source: diagnostics held on table elements. Null entries are skipped and
                // the same deleted-list check applies.
                foreach (IWorkpaperElementData tableData in this.WorkpaperDataStore.WorkpaperElementList)
                {
                    if (tableData != null && tableData is WorkpaperTable && (tableData as WorkpaperTable).DiagnosticList != null)
                    {
                        for (int diagIndex = 0; diagIndex < (tableData as WorkpaperTable).DiagnosticList.Count; diagIndex++)
                        {
                            DiagnosticData diagnostic = (tableData as WorkpaperTable).DiagnosticList[diagIndex];

                            if (diagnostic != null)
                            {
                                #region Deleted Diagnostic...
                                //Check the diagnostic is marked as deleted.
                                //if the diagnostic delete option set in the diagnostic only.
                                if (this.WorkpaperDataStore.BinderDataStore.DeletedDiagnosticsList.IsDiagnosticsDeleted(diagnostic.ID.Trim().ToUpper(), this.WorkpaperDataStore.TitleID))
                                {
                                    diagnostic.IsDeleted = true;
                                }
                                #endregion
                                if (!diagnostic.IsDeleted)
                                {
                                    diagnostic.Description = CommonFunctions.ReplaceInValidChar(diagnostic.Description);
                                    DiagnosticInfo diagInfo = this.WorkpaperDataStore.GetDiagnosticInfo(diagnostic);
                                    // The element ID comes from the table's template, so the entry
                                    // points at the table as a whole rather than at a row or cell.
                                    diagInfo.ElementID = tableData.ElementTemplate.ElementId;
                                    this.Add(diagInfo); //SERIALIZE...
                                }

                            }
                        }
                    }
                }
                #endregion
            }
            catch (Exception exp)
            {
                // An error leaves whatever was collected so far in this list.
                GaldalinTrace.WriteException(exp);
            }
        }

        /// <summary>
        /// Method to serialize the WP diagnostics 
        /// </summary>
        /// <returns>Serialized diagnostics</returns>
        public override String Serialize(bool bIncludeSignOff,Dictionary<string, BaseData> pgContentData,BaseWorkpaperDefinitionList titleWpDefns)
        {
            try
            {
                // A single list of executed rule keys is shared by the three steps that run
                // on-generate rules, so each rule runs at most once per Serialize call.
                List<string> executedRules = new List<string>();
                // Clearing first means the list is rebuilt from scratch on every call. Entries
                // kept from a load or an earlier pass do not survive.
                this.Clear();
                if (pgContentData == null)
                {
                    // Paragraph content and workpaper definitions are loaded from the content
                    // library for this title only when the caller did not pass them.
                    pgContentData = ContentLibrary.ContentLibrary.GetParagraphsFromContent(this.WorkpaperDataStore.TitleID);
                }
                if (titleWpDefns == null)
                {
                    titleWpDefns = ContentLibrary.ContentLibrary.GetShortWorkPaperDefinitions(this.WorkpaperDataStore.TitleID);
                }
                // The order matters. Static and missing or unnecessary entries must be in this
                // list before CollectAllDiagnostics filters out deleted entries, and the generate
                // rules run before the diagnostic lists are read.
                GenerateStaticDiagnostics();
                GenerateWorkpaperLevelDiagnostics(executedRules);
                GenerateWorkpaperElementLevelDiagnostics(executedRules);
                GenerateUnnecessaryAndMissingWpDiagnostics();
                //Collect all diagnostics
                CollectAllDiagnostics(executedRules);

                return base.Serialize(bIncludeSignOff,pgContentData,titleWpDefns);
               
            }
            catch (Exception exp)
            {
                GaldalinTrace.WriteException(exp);
            }
            // Returned only after an exception; no partial output is handed to the caller.
            return string.Empty; //NO I18N
        }

        #region Private Methods
        /// <summary>
        /// Recurses up the parent rows until it reaches an object with no parent row. Only that top
        /// ancestor's IsVisible decides the result, and any error gives false.
        /// </summary>
        private bool IsParentsVisible(IObject diagObj)
        {
            try
            {
                if (diagObj.ParentObjectList.ParentRow == null)
                {
                    return diagObj.IsVisible;
                }
                else
                {
                    return this.IsParentsVisible(diagObj.ParentObjectList.ParentRow);
                }
            }
            catch (Exception e)
            {
                GaldalinTrace.WriteException(e);
            }
            return false;
        }

        /// <summary>
        /// Method to get the element from passed collection
        /// </summary>
        /// <param name="collection">Collection from which the element is needed</param>
        /// <returns>Element</returns>
        private IWorkpaperElementData GetElementFromCollection(IObjectCollection collection)
        {
            IWorkpaperElementData workpaperElement = null;
            try
            {
                // First pass: the element whose mapped collections contain this exact object list,
                // found by the list's own equality check.
                foreach (KeyValuePair<string, List<System.Collections.ICollection>> keyValuePair in this.WorkpaperDataStore.ElementIDAndCollectionMap)
                {
                    if (keyValuePair.Value.Contains(collection.ObjectList))
                    {
                        workpaperElement = this.WorkpaperDataStore.WorkpaperElementList[keyValuePair.Key];
                        break;
                    }
                }

                if (workpaperElement == null)
                {
                    ObjectList tableRowCollection = null;

                    // Fallback: only the first mapped collection of each element is inspected, and
                    // only when it is an ObjectList.
                    foreach (KeyValuePair<string, List<System.Collections.ICollection>> keyValuePair in this.WorkpaperDataStore.ElementIDAndCollectionMap)
                    {
                        tableRowCollection = keyValuePair.Value.FirstOrDefault() as ObjectList;
                        if (tableRowCollection != null)
                        {
                            foreach (ObjectData tableRow in tableRowCollection)
                            {
                                // Case-insensitive substring test on the data model keys. For
                                // example, a given key "ABC_DETAIL" matches a row whose main
                                // collection key is "abc", so the first element with such a row
                                // wins.
                                if (collection.UserDataObjectModel.Key.ToUpper().Contains(tableRow.MainObjectCollection.UserDataObjectModel.Key.ToUpper()))
                                {
                                    return this.WorkpaperDataStore.WorkpaperElementList[keyValuePair.Key];
                                }
                            }
                        }
                    }
                }
                else
                {
                    return workpaperElement;
                }
            }
            catch (Exception exp)
            {
                GaldalinTrace.WriteException(exp);
            }
            // Reached when neither pass finds an element, or after an error.
            return null;
        }

        /// <summary>
        /// Method to get the element from passed expression
        /// </summary>
        /// <param name="expression">Expression which maps to any UI element</param>
        /// <param name="data">OUTPUT: DRE Data object</param>
        /// <returns>Element</returns>
        private IWorkpaperElementData GetElementFromExpression(string expression, out IDREData data)
        {
            // Set before the try so the out value is defined on every path. It holds the resolved
            // DRE data even when no element is found.
            data = null;
            try
            {
                data = WorkpaperDataStore.BinderDataStore.DataReferenceEngine.GetDREData(expression, this.WorkpaperDataStore);
                // Only object properties lead to an element, through the collection that owns
                // them. Any other DRE data returns null while data is still set.
                if (data != null && data is IObjectProperty)
                {
                    IObjectCollection cLCurrCollection = (data as IObjectProperty).MainObjectCollection;
                    if (cLCurrCollection != null)
                    {
                        return GetElementFromCollection(cLCurrCollection);
                    }
                }
            }
            catch (Exception exp)
            {
                GaldalinTrace.WriteException(exp);
            }

            return null;
        }

        /// <summary>
        /// Method to update the table information in diagnostic object before it gets serialize
        /// </summary>
        /// <param name="diagnosticInfo">IN/OUT: Diagnostic object to update</param>
        /// <param name="workpaperElement">Workpaper element on which we need to display the diagnostic icon</param>
        /// <param name="objectKey">IN: Object key on workpaper element</param>
        /// <param name="property">IN: Property of workpaper element</param>
        private void UpdateTableInformationInDiagnostics(DiagnosticInfo diagnosticInfo, IWorkpaperElementData workpaperElement, string objectKey, IObjectProperty property)
        {
            try
            {
                // Without an element or template, nothing is set and the diagnostic stays
                // unpositioned.
                if (diagnosticInfo != null && workpaperElement != null && workpaperElement.ElementTemplate != null)
                {
                    diagnosticInfo.ElementID = workpaperElement.ElementTemplate.ElementId;
                    // The template's item index number is stored as the table index.
                    diagnosticInfo.TableIndex = workpaperElement.ElementTemplate.ItemIndexNumber;
                    if (!string.IsNullOrEmpty(objectKey))
                    {
                        // Assumes the element is a WorkpaperTable whenever an object key is given;
                        // the row is the one whose bound object has that key.
                        RowData row = (workpaperElement as WorkpaperTable).TableRowDataList.FirstOrDefault(pred => pred.BindedObject != null && pred.BindedObject.Key.IsStringEqual(objectKey));

                        if (row != null)
                        {
                            diagnosticInfo.RowID = row.Id;

                            if (property != null)
                            {
                                // The cell is matched by reference to the property, so it must be
                                // the very object the cell holds, not an equal copy.
                                CellData cell = row.CellDataList.FirstOrDefault(pred => pred.Data != null && pred.Data == property);

                                if (cell != null)
                                {
                                    diagnosticInfo.CellID = cell.Id;
                                }
                            }
                        }

                    }
                }
            }
            catch (Exception exp)
            {
                GaldalinTrace.WriteException(exp);
            }
        }
        #endregion Private Methods

        #region Overrides ....
        /// <summary>
        /// Method to create the object
        /// </summary>
        /// <returns>DiagnosticData</returns>
        public override DiagnosticData CreateObject()
        {
            // Every entry this class adds is a DiagnosticInfo, matching what is created here.
            return new DiagnosticInfo();
        }

        /// <summary>
        /// Method to release the diagnostics objects and the data store reference
        /// </summary>
        public override void Dispose()
        {
            try
            {
                // The base list is released first. Then the UI list is emptied and both references
                // are dropped, after which the methods here only trace errors or do nothing.
                base.Dispose();
                if (UIDiagnosticsObjects != null)
                {
                    UIDiagnosticsObjects.Clear();
                }

                this.UIDiagnosticsObjects = null;
                this.WorkpaperDataStore = null;
            }
            catch (Exception e)
            {
                GaldalinTrace.WriteException(e);
            }
        }
        #endregion Overrides...
    }
}
