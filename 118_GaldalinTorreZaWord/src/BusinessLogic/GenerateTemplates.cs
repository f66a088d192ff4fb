using System;
using System.Collections;
using System.Collections.Generic;
using Microsoft.Office.Interop.Word;
using Galdalin.CommonLibrary.Tracing;
using Galdalin.TorreZa.Common;
using Galdalin.TorreZa.DataAccess;
using Galdalin.TorreZa.GenerateTemplates;
using Galdalin.TorreZa.Word.Common;

namespace Galdalin.TorreZa.Word.BusinessLogic
{

    /// <summary>
    /// Builds the template from the open document in a fixed sequence of steps. Each step returns
    /// false and records its own error through task.SetError, and every later step is skipped once
    /// one fails.
    /// </summary>
    internal static class GenerateTemplates
    {
        ///<summary>
        ///This is step one of creating the template.  Things completed:
        ///-- Remove comments and accept tracked changes
        ///-- Clear and reload lists
        ///-- Check table consistency
        ///-- Verify and update Required Workpaper References
        ///-- Save Document MetaData
        ///-- Remove excluded tables
        ///-- Update SmartTip Association To New Name
        ///</summary>
        public static bool Prepare(PrepareTemplateTask task)
        {
            // The single catch here only handles exceptions thrown outside the step methods, such
            // as from the metadata save or adding editors. The steps catch their own exceptions
            // and report failure by returning false.
            using (FunctionTimer f = new FunctionTimer(task.TemplateFilename))
            {
                bool bIsSuccessful = true;

                try
                {
                    // Comments and revisions are cleared first so that the steps after this one
                    // read settled document content, and cleared again at the end to remove
                    // anything the later steps added.
                    if (bIsSuccessful)
                        bIsSuccessful = RemoveAllCommentsAndRevisions(task);

                    if (bIsSuccessful)
                        bIsSuccessful = ResetWorkpaperLists(task);

                    // Title lists are rebuilt straight after the reset, so the workpaper lists end
                    // up holding only the lists that table cells actually reference.
                    if (bIsSuccessful)
                        bIsSuccessful = SaveTitleLists(task);

                    if (bIsSuccessful)
                        bIsSuccessful = CheckTables(task);

                    if (bIsSuccessful)
                        bIsSuccessful = UpdateRequiredWorkpaperReferences(task);

                    // Editors are added to the headers and footers before excluded tables are
                    // removed. RemoveExcludedTables then reapplies document protection afterwards.
                    if (bIsSuccessful)
                    {
                        // Finish the process of marking all the table locations before generating the templates
                        DocumentProtection.AddEditorsToHeadersAndFooters();
                    }


                    // The metadata is saved before excluded tables are removed, so it is read
                    // while every table is still present.
                    if (bIsSuccessful)
                        bIsSuccessful = task.SaveMetaDataUsingDAL(Globals.ThisDocument.KTDataAccess.GetWorkpaperMetaData());

                    if (bIsSuccessful)
                        bIsSuccessful = RemoveExcludedTables(task);

                    if (bIsSuccessful)
                        bIsSuccessful = UpdateSmartTipAssociation(task);

                    if (bIsSuccessful)
                        bIsSuccessful = RemoveAllCommentsAndRevisions(task);
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                    task.SetError("Error preparing lists:  " + ex.Message);
                    bIsSuccessful = false;
                }

                return bIsSuccessful;
            }
        }

        /// <summary>
        /// Removes every workpaper list from the data store.
        /// </summary>
        private static bool ResetWorkpaperLists(PrepareTemplateTask task)
        {
            using (FunctionTimer f = new FunctionTimer())
            {
                bool bIsSuccessful = false;

                try
                {
                    SortedList<string, WorkpaperList> cwpl = Globals.ThisDocument.KTDataAccess.GetAllWorkpaperLists();

                    // Clear out the lists
                    while (cwpl.Values.Count > 0)
                    {
                        // The loop always takes index 0 and depends on Remove() taking the entry
                        // out of cwpl. If an entry is null, or Remove does not shrink the
                        // collection, the loop never ends.
                        WorkpaperList wpl = cwpl.Values[0];
                        if (wpl != null)
                            wpl.Remove();
                    }

                    bIsSuccessful = true;
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                    task.SetError("Error resetting workpaper lists:  " + ex.Message);
                }

                return bIsSuccessful;
            }
        }

        /// <summary>
        /// Adds each title list referenced by at least one table cell to the workpaper lists,
        /// copying all of its items across.
        /// </summary>
        private static bool SaveTitleLists(PrepareTemplateTask task)
        {
            using (FunctionTimer f = new FunctionTimer())
            {
                bool bIsSuccessful = false;

                try
                {
                    KtDataAccess dataAccess = Globals.ThisDocument.KTDataAccess;
                    SortedList<System.Guid, WorkpaperTable> cwpTables = null;
                    // Keyed by list ID so that a list shared by many cells is processed only once.
                    Hashtable htListIDAssociatedWithTableCells = new Hashtable();

                    // Get the tables collection
                    cwpTables = dataAccess.GetWorkpaperTablesCollection();

                    // Get the list IDs associated with table cells in the DAL object
                    foreach (WorkpaperTable oWorkpaperTable in cwpTables.Values)
                    {
                        foreach (WorkpaperRow row in oWorkpaperTable.Rows)
                        {

                            foreach (WorkpaperCell cell in row.Cells)
                            {
                                // If this cell does not have a list associated with it, go on with 
                                // the next one
                                try
                                {
                                    // Cells with no associated list ID are skipped. An exception
                                    // on one cell is swallowed so that the remaining cells are
                                    // still scanned.
                                    if (!String.IsNullOrEmpty(cell.AssociatedListID) && !htListIDAssociatedWithTableCells.ContainsKey(cell.AssociatedListID))
                                    {
                                        htListIDAssociatedWithTableCells.Add(cell.AssociatedListID, cell.AssociatedListID);
                                    }
                                }
                                catch (Exception)
                                {
                                    // Just continue with the next cell
                                }
                            }

                        }
                    }

                    // For each list ID in the hash table, add them as a workpaper list to the 
                    // data island
                    if (htListIDAssociatedWithTableCells.Count > 0)
                    {
                        foreach (DictionaryEntry listIDAssociatedWithCell in htListIDAssociatedWithTableCells)
                        {
                            // Get the title list
                            WorkpaperList workpaperListInTitleBar = dataAccess.GetTitleListByID(listIDAssociatedWithCell.Key.ToString());

                            if (workpaperListInTitleBar != null)
                            {
                                // Add the list to the workpaper lists in the DAL object
                                if (dataAccess.GetWorkpaperListByID(workpaperListInTitleBar.ID) == null)
                                {
                                    // Create the list
                                    dataAccess.InsertWorkpaperList(workpaperListInTitleBar.ID, workpaperListInTitleBar.Name);
                                }

                                // Get a hold of the workpaper list we just created
                                WorkpaperList dataIslandWPList = dataAccess.GetWorkpaperListByID(workpaperListInTitleBar.ID);

                                // Add the items to this list
                                if (dataIslandWPList != null)
                                {
                                    foreach (WorkpaperListItem item in workpaperListInTitleBar.Items)
                                    {
                                        dataIslandWPList.InsertListItem(item.Value, item.ValueWithMnemonic, item.Default);
                                    }
                                }
                            }
                        }
                    }

                    bIsSuccessful = true;
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                    task.SetError("Unable to save the title lists.  " + ex.Message);
                }

                return bIsSuccessful;
            }
        }

        /// <summary>
        /// Compares the row and column counts of each stored table with its document table. Every
        /// table is checked and each mismatch adds an error, so one run can report several
        /// failures.
        /// </summary>
        private static bool CheckTables(PrepareTemplateTask task)
        {
            using (FunctionTimer f = new FunctionTimer())
            {
                bool bIsSuccessful = true;

                try
                {
                    SortedList<System.Guid, WorkpaperTable> cwpTables = null;
                    cwpTables = Globals.ThisDocument.KTDataAccess.GetWorkpaperTablesCollection();

                    if (cwpTables != null)
                    {
                        foreach (WorkpaperTable objWpTable in cwpTables.Values)
                        {
                            // Call check row and check column
                            Table objWPTable = DataAccessToWord.GetWordTable(objWpTable);
                            // Because of ||, the column count is not checked for a table whose row
                            // count already failed.
                            if (ConsistencyChecks.CheckRowCountInTable(objWpTable, objWPTable, false) == false ||
                                ConsistencyChecks.CheckColumnCountInTable(objWpTable, objWPTable, false) == false)
                            {
                                task.SetError("Consistency error in table");
                                bIsSuccessful = false;
                            }
                        } // foreach
                    }
                }
                catch (Exception ex)
                {
                    // An exception here returns false without calling task.SetError, so the task
                    // records no message for it.
                    GaldalinTrace.WriteException(ex);
                    bIsSuccessful = false;
                }

                return bIsSuccessful;
            }
        }

        /// <summary>
        /// For any application other than TorreZa this step does nothing and returns true.
        /// </summary>
        private static bool UpdateRequiredWorkpaperReferences(PrepareTemplateTask task)
        {
            using (FunctionTimer f = new FunctionTimer())
            {
                bool bIsSuccessful = true;

                // Required workpaper references are only verified and updated for the stand-alone application.
                if (task.Application == KTApp.TorreZa)
                {
                    WorkpaperReference workpaperReference = null;

                    try
                    {
                        // Verify the required workpaper references.
                        if (WPReference.VerifyRelatedWorkpaperReferences(false) > 0)
                        {
                            bIsSuccessful = false;
                            GaldalinTrace.WriteLine("Related Workpaper References Failed Verification");
                            task.SetError("Related Workpaper References Failed Verification");
                        }
                        else
                        {
                            SortedList<string, WorkpaperReference> wpReferences = Globals.ThisDocument.KTDataAccess.GetWorkpaperReferences();

                            foreach (WorkpaperReference wpReference in wpReferences.Values)
                            {
                                // The current reference is remembered so that the catch block can
                                // name it in the error message.
                                workpaperReference = wpReference;

                                // Process Required workpaper refrences links  
                                if ((wpReference.Related) && (task.TemplateGuidDictionary.ContainsKey(wpReference.Workpaper)))
                                {
                                    wpReference.Workpaper = task.TemplateGuidDictionary[wpReference.Workpaper];
                                }
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        bIsSuccessful = false;
                        GaldalinTrace.WriteException(ex);
                        string exceptionMessage = string.Empty;

                        if (workpaperReference != null)
                        {
                            exceptionMessage = "*****" +
                                "Unable to update Required Workpaper Reference.  " +
                                "Bookmark: " + workpaperReference.Bookmark +
                                " Text: " + workpaperReference.Text +
                                "Workpaper Guid: " + workpaperReference.Workpaper.ToString();
                        }
                        else
                        {
                            exceptionMessage = "*****" +
                                "Unable to update Required Workpaper Reference." + ex.Message;
                        }

                        GaldalinTrace.WriteLine(exceptionMessage);
                        task.SetError(exceptionMessage);
                    }
                }

                return bIsSuccessful;
            }
        }

        /// <summary>
        /// Deletes the tables that belong only to the other target. For a TorreZa template
        /// that means stand-alone-only tables; otherwise it means engagement-only tables. Tables
        /// published to both targets, or to neither, are kept.
        /// </summary>
        private static bool RemoveExcludedTables(PrepareTemplateTask task)
        {
            using (FunctionTimer f = new FunctionTimer())
            {
                bool bIsSuccessful = false;

                try
                {
                    SortedList<System.Guid, WorkpaperTable> cwpTables = null;
                    ArrayList arrTables;
                    cwpTables = Globals.ThisDocument.KTDataAccess.GetWorkpaperTablesCollection();

                    // One end of the template generator is when tables are excluded from a template
                    if (cwpTables != null)
                    {
                        // Tables are gathered into a separate list first because each Remove
                        // changes the cwpTables collection, and removing while enumerating it
                        // would break the enumeration.
                        arrTables = new ArrayList(cwpTables.Count);

                        // KT Template - exclude tables in Engagement
                        if (task.Application == KTApp.TorreZa)
                        {
                            foreach (WorkpaperTable objTable in cwpTables.Values)
                            {
                                if (objTable.IsPublishToStandAlone && !(objTable.IsPublishToEngagement))
                                {
                                    arrTables.Add(objTable);
                                }
                            }
                        }
                        else
                        {
                            foreach (WorkpaperTable objTable in cwpTables.Values)
                            {
                                if (objTable.IsPublishToEngagement && !(objTable.IsPublishToStandAlone))
                                    arrTables.Add(objTable);
                            }
                        }

                        if (arrTables.Count > 0)
                        {
                            // Since there wasn't a removerange method, this is my way of getting rid
                            // of the enumerator issue with delete table - RemoveRange doesn't set
                            // the count to 0 so when this duplicates it wasn't copyign the correct
                            // number of objects
                            arrTables.TrimToSize();
                            foreach (WorkpaperTable objWpTable in arrTables)
                            {
                                Table objWordTable = DataAccessToWord.GetWordTable(objWpTable);
                                if (objWordTable != null)
                                {
                                    // Editors are taken off a table before the table is deleted in
                                    // the document.
                                    if (DocumentProtectionMultipleEditors.IsUsed)
                                    {
                                        // Remove the editors added to the table before
                                        // deleting the table
                                        DocumentProtectionMultipleEditors.RemoveEditors(objWordTable);
                                    }

                                    // When no matching Word table is found, only the stored table
                                    // is removed.
                                    objWordTable.Delete();
                                }
                                // Now delete the DAL table
                                objWpTable.Remove();
                            }
                        }
                    }

                    // Apply the proper document protection/editors required
                    if (DocumentProtectionMultipleEditors.IsUsed)
                        DocumentProtectionMultipleEditors.AddEditorsBetweenTaggedTables();
                    else
                        DocumentProtection.ApplyOneEditorToEntireDocument();

                    bIsSuccessful = true;
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                    task.SetError("Unable to clean up the data island.  " + ex.Message);
                }

                return bIsSuccessful;
            }

        }

        /// <summary>
        /// Points every tip, in table rows and in non-table text objects, at the new help file.
        /// </summary>
        private static bool UpdateSmartTipAssociation(PrepareTemplateTask task)
        {
            using (FunctionTimer f = new FunctionTimer())
            {
                bool bIsSuccessful = false;

                try
                {
                    // The file name is the GUID in braces and upper case with .CHM added, in the
                    // form {XXXXXXXX-XXXX-XXXX-XXXX-XXXXXXXXXXXX}.CHM.
                    string HelpFileName = task.GuidNewCHM.ToString("B").ToUpper() + ".CHM";

                    // SmartTips from table cells
                    SortedList<System.Guid, WorkpaperTable> cwpTables = null;
                    cwpTables = Globals.ThisDocument.KTDataAccess.GetWorkpaperTablesCollection();

                    if (cwpTables != null)
                    {
                        foreach (WorkpaperTable objWorkpaperTable in cwpTables.Values)
                        {
                            foreach (WorkpaperRow objWpRow in objWorkpaperTable.Rows)
                            {
                                // Table Tips
                                if (objWpRow.TipsCollection != null)
                                {
                                    // Get the tips
                                    foreach (WorkpaperTip objWpTip in objWpRow.TipsCollection.Tips)
                                    {
                                        // Change the help file
                                        objWpTip.HelpFile = HelpFileName;
                                    }
                                }
                            } // end foreach
                        }
                    }

                    // SmartTips from WP Text Object
                    SortedList<string, WorkpaperTipsCollection> cwpNonTableTips;
                    cwpNonTableTips = Globals.ThisDocument.KTDataAccess.GetWorkpaperNonTableTipsCollections();
                    if (cwpNonTableTips != null)
                    {
                        foreach (WorkpaperTipsCollection objWorkpaperTips in cwpNonTableTips.Values)
                        {
                            // Non-table Tips
                            if (objWorkpaperTips != null)
                            {
                                // Get the tips
                                foreach (WorkpaperTip objWorkpaperTip in objWorkpaperTips.Tips)
                                {
                                    // Change the help file
                                    objWorkpaperTip.HelpFile = HelpFileName;
                                }
                            }
                        }
                    }

                    bIsSuccessful = true;
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                    task.SetError("Unable to update Tips Association.  " + ex.Message);
                }

                return bIsSuccessful;
            }
        }

        /// <summary>
        /// Removes all comments and revisions from the document.
        /// </summary>
        private static bool RemoveAllCommentsAndRevisions(PrepareTemplateTask task)
        {
            using (FunctionTimer f = new FunctionTimer())
            {

                //
                // Remove all revisions and comments before saving document as a template.
                // Otherwise, unwanted revisions will come out when the user uses the template.
                // NOTE: Reset Revision options before saving.
                //
                try
                {
                    // IMPORTANT: AcceptAllRevisions only accepts revisions when
                    // 'Track Revisions' is set to false.
                    WordTrackRevisions.SetTrackRevisions(false);
                    Globals.ThisDocument.AcceptAllRevisions();

                    //
                    // Remove all comments.
                    //
                    if (Globals.ThisDocument.Comments.Count > 0)
                        Globals.ThisDocument.DeleteAllComments();

                    return true;
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                    task.SetError("Unable to accept all revisions and delete all comments.  " + ex.Message);
                    return false;
                }
            }
        }

        static object missing = System.Type.Missing;
    }
}
