/*
 * Merges stored customization deltas (table, row and cell changes held under DeltaData in the
 * workpaper XML) into the open Word document and drives their review. DoComapreAndMerge loads the
 * deltas, remaps their GUIDs through a template mapping file and can reset their statuses.
 * UpdateDocumentWithChange then applies or discards each delta by the Keep flags, colours what it
 * applies and collects what is still pending in ChangedDeltaList for the summary dialog and the
 * accept/reject calls. Statuses cascade from cell to row to table as deltas reach Done, and
 * SaveDelta writes back whatever is not Done.
 */
using System;
using System.Xml;
using System.Drawing;
using System.Windows.Forms;
using System.Collections;
using System.Collections.Generic;

using Galdalin.CommonLibrary.Visualization.Interop.Office;
using Galdalin.CommonLibrary.Collections;
using Galdalin.CommonLibrary.Tracing;

using Galdalin.TorreZa.Word.Common;
using Galdalin.TorreZa.Word.Comparer;
using Galdalin.TorreZa.Compare;
using Galdalin.TorreZa.DataAccess;
using Galdalin.TorreZa.Word.Helper.Messages;

using Galdalin.Engagement.Common;
using Galdalin.Engagement.DataAccess;

namespace Galdalin.TorreZa.Word.BusinessLogic
{
    using Word = Microsoft.Office.Interop.Word;
    using Menu = Galdalin.TorreZa.Word.UserInterface.Menu;

    partial class MergeCustomization : CompareKTWorkpaper
    {
        #region ConstructorDefination

        /// <summary>
        /// Starts every counter at zero and gives the navigation list this instance as its owner.
        /// The list stays empty until UpdateDocumentWithChange fills it, so HasCustomization is
        /// false until a merge has run.
        /// </summary>
        public MergeCustomization()
        {
            ModifiedRows = 0;
            InsertedRows = 0;
            DeletedRows = 0;
            DeletedTables = 0;

            // The same collection object is kept for the instance's lifetime;
            // UpdateDocumentWithChange clears and refills it rather than replacing it, so
            // references held elsewhere stay valid.
            ChangedDeltaList = new DeltaCollection(this);
        }

        #endregion

        #region PrivateMembers

        /// <summary>
        /// Holds the DeltaData child read in DoComapreAndMerge. SaveDelta passes it to ReplaceChild
        /// as the node to swap out, so it has to remain the child that is actually in the XML
        /// document at save time.
        /// </summary>
        private XmlElement XmlDeltaNode { get; set; }
        /// <summary>
        /// Created by ShowUIDialog and null until then; CloseUIOnWordClose closes it and resets it
        /// to null, while DoAcceptReject and RemoveFromNavigation close it but leave the reference
        /// set.
        /// </summary>
        private Galdalin.TorreZa.Word.UserInterface.MergeSummary SummaryDialog { get; set; }
        /// <summary>
        /// Maps a previous GUID to its current GUID, both trimmed and upper-cased by
        /// BuildGuidDictonary. It is empty, but not null, when no mapping file is found, so
        /// UpdateDeltaToReplaceGuid can still run its lookups.
        /// </summary>
        private Dictionary<string,string> GuidDictonary { get; set; }

        /// <summary>
        /// The ordered list the user navigates: every delta that survived the merge pass without
        /// reaching Done. Its Current item is what the dialog shows and what SelectInWordDocument
        /// highlights.
        /// </summary>
        public DeltaCollection ChangedDeltaList{get;set;}

        /// <summary>
        /// Each counter is raised by the Apply method that marks a delta of that kind in the
        /// document and lowered by RemoveFromNavigation when a delta of the matching status leaves
        /// the list.
        /// </summary>
        public int ModifiedRows { get; set; }
        public int DeletedRows { get; set; }
        public int InsertedRows { get; set; }
        public int DeletedTables { get; set; }

        /// <summary>
        /// Both rights are set only by ReadDBInformation for documents that belong to an
        /// engagement; for a standalone document they stay false.
        /// </summary>
        public bool HasAcceptRejectRights { get; set; }
        public bool HasAnswerCommentRights { get; set; }

        /// <summary>
        /// Sums the four counters, so 2 modified rows, 1 deleted row, 0 inserted rows and 1 deleted
        /// table give 4.
        /// </summary>
        public int TotalCustomizations
        {
            get
            {
                return ModifiedRows + DeletedRows + InsertedRows + DeletedTables;
            }
        }
        /// <summary>
        /// Based on the navigation list, not on the counters, so the two can be checked separately,
        /// as UpdateDocumentWithChange does.
        /// </summary>
        public bool HasCustomization
        {
            get
            {
                return ChangedDeltaList.Count > 0;
            }
        }

        #endregion

        #region PublicMembers

        /// <summary>
        /// Entry point of a merge. Rights are read first, then the delta XML is loaded, its GUIDs
        /// remapped, statuses optionally reset, and only then applied, because each step reads what
        /// the one before produced. Any exception is logged and swallowed, so the caller gets no
        /// error signal.
        /// </summary>
        public void DoComapreAndMerge()
        {
            using (FunctionTimer objFunctionTimer = new FunctionTimer())
            {
                try
                {
                    // If the binder lookup fails this shows an error and returns early, but the
                    // merge below still runs with whatever rights were already set.
                    ReadDBInformation();

                    // Only the first child of DeltaData is used. An empty DeltaData yields null
                    // from ChildNodes[0], and the check below returns before anything is loaded.
                    XmlDeltaNode = (XmlElement)WorkpaperDataAccess.WorkpaperDAInstance.WPXMLData.STXmlDocument.DocumentElement.SelectSingleNode("DeltaData").ChildNodes[0];
                    if (XmlDeltaNode == null)
                    {
                        return;
                    }
                    // Loads the delta element through the inherited XML method; every later step
                    // here reads TableDeltaList, so this call has to come first.
                    this.XML(XmlDeltaNode);

                    // GUIDs are remapped before any delta is matched against the document, because
                    // the apply methods find tables, rows and cells by these values when GUID
                    // matching is in use.
                    UpdateDeltaToReplaceGuid();

                    // The attribute is honoured only when present and parsable as a boolean.
                    // SaveDelta always writes "False", so deltas saved from an earlier session
                    // keep their Done and Applied statuses when reopened.
                    if (XmlDeltaNode.Attributes["ResetCustomization"] != null && Convert.ToBoolean(XmlDeltaNode.GetAttribute("ResetCustomization")))
                    {
                        ResetCustomization();
                    }
                    //Now Customization has been loaded in objectModel, lets update it into document with Merge and UserInterface
                    //Entire Merge Logic is written in UpdateDocumentWithChange();
                    UpdateDocumentWithChange();
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                }
            }

        }

        /// <summary>
        /// One pass over every table delta with revision tracking off. Each delta not yet Done is
        /// applied or discarded by the Keep flags, and whatever is still pending afterwards is
        /// queued in ChangedDeltaList in review order. When something remains, the dialog is shown
        /// and the document locked; otherwise the review menus are turned off.
        /// </summary>
        private void UpdateDocumentWithChange()
        {
            using (FunctionTimer objFunctionTimer = new FunctionTimer())
            {
                try
                {
                    Guid objTableGUID = Guid.Empty;

                    CustomizedTableDelta objCurrentTableDelta = null;
                    CustomizedRowDelta objCurrentRowDelta = null;
                    DeltaCollection objInsertedDelta = new DeltaCollection(this);
                    DeltaCollection objRowDelta = null;
                    
                    // Tracking is switched off for the whole pass and restored when the object is
                    // disposed, so the shading and font changes made here are not recorded as Word
                    // revisions.
                    using (WordTrackRevisions objWTS = new WordTrackRevisions(TempSetting.OffNow_RestoreWhenDisposed))
                    {
                        UnlockDocument();
                        // Emptied first so running the pass again rebuilds the list instead of
                        // adding duplicates.
                        ChangedDeltaList.Clear();

                        for (int iTableLoop = 0; iTableLoop < TableDeltaList.Count; iTableLoop++)
                        {
                            objCurrentTableDelta = TableDeltaList[iTableLoop] as CustomizedTableDelta;
                            objTableGUID = objCurrentTableDelta.TableGUID;
                            // Deltas already Done, for example from a saved earlier session, are
                            // neither re-applied nor listed.
                            if (objCurrentTableDelta.CustomizationStatus == CustomizationStatus.Done)
                                continue;

                            switch (objCurrentTableDelta.DeltaStatus)
                            {
                                case DeltaStatus.Deleted:

                                    // Whole-table deletions depend on KeepCustomization alone; the
                                    // answer and comment flags play no part for them.
                                    if (KeepCustomization)
                                    {
                                        ApplyTableDeleteChanges(objCurrentTableDelta);
                                    }
                                    else
                                    {
                                        RemoveTableDelta(objCurrentTableDelta);
                                    }

                                    // ApplyTableDeleteChanges marks the delta Done when the table
                                    // is not found in the document, so only tables it could
                                    // actually mark are queued.
                                    if (objCurrentTableDelta.CustomizationStatus != CustomizationStatus.Done)
                                    {
                                        ChangedDeltaList.Add(objCurrentTableDelta);
                                    }

                                    break;

                                default:

                                    // The deferred-modification collection is reused per table and
                                    // must be emptied so rows from the previous table are not
                                    // applied twice.
                                    objInsertedDelta.Clear();
                                    // When the table received inserted rows, its pending rows go
                                    // to a private collection that is sorted by document position
                                    // before being appended; otherwise they are appended directly.
                                    // For a table with an insert, a modified row 5 and an inserted
                                    // row 2 are queued as row 2 then row 5.
                                    objRowDelta = objCurrentTableDelta.HasInsertedCustomization ? new DeltaCollection(this) : ChangedDeltaList;

                                    for (int iRowLoop = 0; iRowLoop < objCurrentTableDelta.RowDeltaList.Count; iRowLoop++)
                                    {
                                        objCurrentRowDelta = objCurrentTableDelta.RowDeltaList[iRowLoop] as CustomizedRowDelta;
                                        // Sets the back reference RemoveRowDelta needs to check
                                        // sibling rows; without it the cascade to the table cannot
                                        // run.
                                        objCurrentRowDelta.TableDelta = objCurrentTableDelta;
                                        if (objCurrentRowDelta.CustomizationStatus == CustomizationStatus.Done)
                                            continue;

                                        switch (objCurrentRowDelta.DeltaStatus)
                                        {
                                            case DeltaStatus.Modified:
                                                // A modified row is kept if any of the three Keep
                                                // flags is set. In a table with inserted rows it is
                                                // only parked here and applied after the row loop
                                                // ends, once all inserts for the table have been
                                                // made.
                                                if (KeepCustomization || KeepAnswer || KeepComment)
                                                {
                                                    if (objCurrentTableDelta.HasInsertedCustomization)
                                                    {
                                                        objInsertedDelta.Add(objCurrentRowDelta);
                                                    }
                                                    else
                                                    {
                                                        ApplyModifyChanges(objCurrentRowDelta, objTableGUID);
                                                    }
                                                }
                                                else
                                                {
                                                    RemoveRowDelta(objCurrentRowDelta);
                                                }

                                                break;

                                            case DeltaStatus.Deleted:
                                                if (KeepCustomization)
                                                {
                                                    ApplyDeleteChange(objTableGUID, objCurrentTableDelta, objCurrentRowDelta);
                                                }
                                                else
                                                {
                                                    RemoveRowDelta(objCurrentRowDelta);
                                                }
                                                break;

                                            case DeltaStatus.Inserted:
                                                if (KeepCustomization)
                                                {
                                                    ApplyInsertChanges(objCurrentTableDelta, objCurrentRowDelta);
                                                }
                                                else
                                                {
                                                    RemoveRowDelta(objCurrentRowDelta);
                                                }
                                                break;
                                        }

                                        // A parked modified row is queued here while still
                                        // pending; the loop below removes it again if applying it
                                        // later turns it Done.
                                        if (objCurrentRowDelta.CustomizationStatus != CustomizationStatus.Done)
                                        {
                                            objRowDelta.Add(objCurrentRowDelta);
                                        }
                                    }

                                    // Second phase for tables with inserts: apply the parked
                                    // modifications, drop those that ended Done, then order the
                                    // rest by their position in Word before appending them to the
                                    // navigation list.
                                    if (objCurrentTableDelta.HasInsertedCustomization)
                                    {
                                        foreach (CustomizedRowDelta objInsertedRow in objInsertedDelta)
                                        {
                                            ApplyModifyChanges(objInsertedRow, objTableGUID);
                                            if (objInsertedRow.CustomizationStatus == CustomizationStatus.Done)
                                            {
                                                objRowDelta.Remove(objInsertedRow);
                                            }
                                        }

                                        objRowDelta.SortByRowWordPosition();

                                        foreach (RowDelta objCurrentRow in objRowDelta)
                                        {
                                            ChangedDeltaList.Add(objCurrentRow);
                                        }
                                    }

                                    break;
                            }
                        }

                        // When the list is non-empty but every counter is zero, the else branch
                        // shuts the review down. When the list is empty, neither branch runs, so
                        // the document stays unlocked and the menus are left as they were.
                        if (HasCustomization)
                        {
                            if (TotalCustomizations >= 1)
                            {
                                //Since the first node will be current, lets move next
                                ChangedDeltaList.MoveNext(false);

                                //Show User Interface.
                                ShowUIDialog();
                                //Refresh WMLinks
                                RefreshWMLinks();
                                //Since we know customizations are still available we will lock the document here
                                LockDocument();

                                // Turns on the review menu items now that there is something to
                                // step through.
                                Menu.SetCustomizationReviewMenuState(true, true);
                            }
                            else
                            {
                                Menu.SetCustomizationReviewMenuState(false, false);
                                Menu.SetAcceptRejectCustomizationMenuState(false, false);
                                UnlockDocument();
                                // Detaches this instance from the document, so
                                // ValidateCustomizationPending later finds no pending merge.
                                Globals.ThisDocument.MergeCustomization = null;
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                }
            }
        }

        /// <summary>
        /// The first argument always mirrors HasCustomization; accept/reject is enabled only when
        /// the current selection touches a queued delta and the user holds the accept/reject right.
        /// Any exception is logged and leaves the menu state unchanged.
        /// </summary>
        public void SetAcceptRejectMenuState()
        {
            try
            {
                if (HasCustomization && SelectionHasCustomization())
                {
                    Menu.SetAcceptRejectCustomizationMenuState(HasCustomization, HasAcceptRejectRights);
                }
                else
                {
                    Menu.SetAcceptRejectCustomizationMenuState(HasCustomization, false);
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        /// <summary>
        /// Sets every table, row and cell delta back to NotApplied, so the merge pass treats all of
        /// them as new and applies them again, including ones previously Done.
        /// </summary>
        private void ResetCustomization()
        {
            using (FunctionTimer objFunctionTimer = new FunctionTimer())
            {
                CustomizedTableDelta currentTableDelta = null;
                CustomizedRowDelta currentRowDelta = null;
                CustomizedCellDelta currentCellDelta = null;

                try
                {
                    foreach (BaseDelta objBaseDelta in TableDeltaList)
                    {
                        currentTableDelta = objBaseDelta as CustomizedTableDelta;
                        currentTableDelta.CustomizationStatus = CustomizationStatus.NotApplied;

                        foreach (BaseDelta objBaseDeltaRow in currentTableDelta.RowDeltaList)
                        {
                            currentRowDelta = objBaseDeltaRow as CustomizedRowDelta;
                            currentRowDelta.CustomizationStatus = CustomizationStatus.NotApplied;

                            foreach (BaseDelta objBaseDeltaCell in currentRowDelta.CellDeltaList)
                            {
                                currentCellDelta = objBaseDeltaCell as CustomizedCellDelta;
                                currentCellDelta.CustomizationStatus = CustomizationStatus.NotApplied;
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                }
            }
        }

        /// <summary>
        /// Returns true at the first pending item found. Cells are checked only under modified rows
        /// of modified tables, and rows only under modified tables. For a table that is Done and
        /// Modified, whose modified row is Done but has one cell still Applied, the result is true.
        /// An exception yields false.
        /// </summary>
        private bool IsAnyCustomizationLeft()
        {
            using (FunctionTimer objFunctionTimer = new FunctionTimer())
            {
                try
                {
                    foreach (CustomizedTableDelta table in TableDeltaList)
                    {
                        //If table has any pending customization just export the customization 
                        if (table.CustomizationStatus != CustomizationStatus.Done)
                        {
                            return true;
                        }

                        if (table.DeltaStatus == DeltaStatus.Modified)
                        {
                            foreach (CustomizedRowDelta row in table.RowDeltaList)
                            {
                                if (row.CustomizationStatus != CustomizationStatus.Done)
                                {
                                    return true;
                                }
                                //Only Intrerested in Answeres where Rows are pending and hence modified
                                if (row.DeltaStatus == DeltaStatus.Modified)
                                {
                                    foreach (CustomizedCellDelta cell in row.CellDeltaList)
                                    {
                                        //If the row has any Answer customization pending, just export the customization
                                        if (cell.CustomizationStatus != CustomizationStatus.Done)
                                        {
                                            return true;
                                        }
                                    }
                                }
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
        }

        /// <summary>
        /// Writes the deltas still pending back into DeltaData, or removes DeltaData entirely and
        /// clears the HasDelta flag when nothing is left. Exceptions are logged and nothing is
        /// saved.
        /// </summary>
        public void SaveDelta()
        {
            using (FunctionTimer objFunctionTimer = new FunctionTimer())
            {
                try
                {
                    XmlDocument objDocument = WorkpaperDataAccess.WorkpaperDAInstance.WPXMLData.STXmlDocument;
                    // The check runs first so the object model is only serialized when something
                    // could be written.
                    bool hasCustomization = this.IsAnyCustomizationLeft();

                    XmlElement objDeltaElement = hasCustomization ? (XmlElement)this.XML(ref objDocument) : null;

                    // A serialized element without children counts as nothing left and falls
                    // through to removal.
                    if (hasCustomization && objDeltaElement != null && objDeltaElement.ChildNodes.Count > 0)
                    {
                        // Written as "False" so the next load keeps each delta's status instead of
                        // resetting it.
                        objDeltaElement.SetAttribute("ResetCustomization", (false).ToString());
                        XmlNode objCurrentDeltaNode = WorkpaperDataAccess.WorkpaperDAInstance.WPXMLData.STXmlDocument.DocumentElement.SelectSingleNode("DeltaData");
                        if (objCurrentDeltaNode != null)
                        {
                            // ReplaceChild requires XmlDeltaNode to still be a child of this
                            // DeltaData node; otherwise it throws and the outer handler logs it
                            // without saving.
                            objCurrentDeltaNode.ReplaceChild(objDeltaElement, XmlDeltaNode);
                        }
                    }
                    else
                    {
                        // The inner try covers a document that has no DeltaData: the removal
                        // throws, the failure is traced, and HasDelta is still cleared afterwards.
                        try
                        {
                            XmlNode objDeltaNode = WorkpaperDataAccess.WorkpaperDAInstance.WPXMLData.STXmlDocument.DocumentElement.SelectSingleNode("DeltaData");
                            WorkpaperDataAccess.WorkpaperDAInstance.WPXMLData.STXmlDocument.DocumentElement.RemoveChild(objDeltaNode);
                        }
                        catch (Exception ex)
                        {
                            GaldalinTrace.WriteLine("No Delta data found during save." + ex.Message);
                        }
                        WorkpaperDataAccess.WorkpaperDAInstance.WorkpaperMetaData.HasDelta = false;
                    }																																
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                }
            }
        }

        /// <summary>
        /// Lets other windows cover the dialog; it stays visible. Does nothing when the dialog has
        /// not been created.
        /// </summary>
        public void DeactivateCustomizationDialog()
        {
            if (SummaryDialog != null)
            {
                SummaryDialog.TopMost = false;
            }
        }

        /// <summary>
        /// Hides the dialog while Word is minimized and shows it on top again for maximized or
        /// normal windows; any other window state leaves it untouched.
        /// </summary>
        public void SetCustomizationDialogState(Microsoft.Office.Tools.Word.WindowEventArgs parentWindow)
        {
            switch (parentWindow.Window.WindowState)
            {
                case Word.WdWindowState.wdWindowStateMinimize:
                    this.SummaryDialog.Visible = false;
                    break;

                case Word.WdWindowState.wdWindowStateMaximize:
                    SummaryDialog.Visible = true;
                    SummaryDialog.TopMost = true;
                    break;

                case Word.WdWindowState.wdWindowStateNormal:
                    SummaryDialog.Visible = true;
                    SummaryDialog.TopMost = true;
                    break;
            }
        }

        /// <summary>
        /// Raises the dialog and re-selects the current delta in the document, so the dialog and
        /// the highlighted text stay in step.
        /// </summary>
        public void BringToFrontDialog()
        {
            try
            {
                if (SummaryDialog != null)
                {
                    SummaryDialog.BringToFront();
                    SummaryDialog.TopMost = true;
                }

                if (ChangedDeltaList != null )
                {
                    if (ChangedDeltaList.Current != null)								
                    {
                        ChangedDeltaList.SelectInWordDocument(true);
                    }
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        /// <summary>
        /// A whole-table selection is matched first. A row match is tried only if no table delta
        /// matched that selection.
        /// </summary>
        public void SetSelectedCurrent()
        {
            using (FunctionTimer objFunctionTimer = new FunctionTimer())
            {
                try
                {
                    Word.Selection currentSelection = Globals.ThisDocument.ActiveWindow.Selection;
                    // The snapshot is built after the selection is read, and its table and row
                    // selection types decide which matching path below runs.
                    SelectionSnapshot selectedInfo = new SelectionSnapshot();
                    bool bTableMatched = false;
                    if ((selectedInfo.STTableSelectionType == TableSelectionType.SingleTableEntire) && (currentSelection.Tables != null) && (currentSelection.Tables.Count > 0))
                    {
                        // Word collections are 1-based, so only the first selected table is
                        // matched.
                        ChangedDeltaList.SetCurrentFromSelection(currentSelection.Tables[1]);
                        bTableMatched = ChangedDeltaList.Current != null;
                    }
                    if (!bTableMatched)
                    {
                        if ((selectedInfo.STRowSelectionType == RowSelectionType.MultiRowsEntire) || (selectedInfo.STRowSelectionType == RowSelectionType.SingleRowEntire))
                        {
                            if ((currentSelection.Rows != null) && (currentSelection.Rows.Count > 0))
                            {
                                // Only the first selected row is matched, even when several whole
                                // rows are selected.
                                ChangedDeltaList.SetCurrentFromSelection(currentSelection.Rows[1]);
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                }
            }
        }

        /// <summary>
        /// Closes the dialog only if its window handle exists and clears the reference so the next
        /// ShowUIDialog builds a fresh one.
        /// </summary>
        public void CloseUIOnWordClose()
        {
            using (FunctionTimer objFunctionTimer = new FunctionTimer())
            {
                try
                {
                    using (FunctionTimer objUIWatch = new FunctionTimer())
                    {
                        if (SummaryDialog != null && SummaryDialog.IsHandleCreated)
                        {
                            SummaryDialog.Close();
                            SummaryDialog = null;
                        }
                    }
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                }
            }
        }

        /// <summary>
        /// Creates a dialog only when there is something to review and none is open; an open dialog
        /// is left where it is.
        /// </summary>
        public void ShowUIDialog()
        {
            try
            {
                if (HasCustomization)
                {
                    if (SummaryDialog == null || !SummaryDialog.IsHandleCreated)
                    {
                        SummaryDialog = new UserInterface.MergeSummary(this);
                        // Places the dialog 100 points in from the right edge of the Word window
                        // and 100 down from its top; a window at Left 0 and Width 1200 gives Left
                        // 1100.
                        SummaryDialog.Left = Globals.ThisDocument.ActiveWindow.Left + Globals.ThisDocument.ActiveWindow.Width - 100;
                        SummaryDialog.Top = Globals.ThisDocument.ActiveWindow.Top + 100;

                        SummaryDialog.Show();
                    }
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        /// <summary>
        /// Checks the selected rows first, then the selected tables, returning true on the first
        /// hit. An exception counts as no customization.
        /// </summary>
        public bool SelectionHasCustomization()
        {
            try
            {
                if (Globals.ThisDocument.ActiveWindow.Selection.Rows != null && ChangedDeltaList.HasCustomization(Globals.ThisDocument.ActiveWindow.Selection.Rows))
                {
                    return true;
                }

                if (Globals.ThisDocument.ActiveWindow.Selection.Tables != null && ChangedDeltaList.HasCustomization(Globals.ThisDocument.ActiveWindow.Selection.Tables))
                {
                    return true;
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
            return false;
        }

        #endregion

        #region TrackChangeMethods

        /// <summary>
        /// Marks a whole table as deleted: rose shading, the table text style and red strikethrough
        /// on every cell, then counts it. The delta is marked Applied before the lookup result is
        /// known; when the table is not found it is set to Done instead, so the caller does not
        /// queue it.
        /// </summary>
        private void ApplyTableDeleteChanges(CustomizedTableDelta currentTableDelta)
        {
            using (FunctionTimer objFunctionTimer = new FunctionTimer())
            {
                try
                {
                    // Resolves WordTable and WorkPaperTable for this delta; both are read below,
                    // so this must run first.
                    currentTableDelta.SetWorkpaperTableObject(WorkpaperDataAccess.WorkpaperDAInstance);
                    currentTableDelta.CustomizationStatus = CustomizationStatus.Applied;

                    if (currentTableDelta.WordTable != null)
                    {
                        foreach (Microsoft.Office.Interop.Word.Row row in currentTableDelta.WordTable.Rows)
                        {
                            foreach (Word.Cell deletedCell in row.Cells)
                            {
                                deletedCell.Range.Shading.BackgroundPatternColor = Word.WdColor.wdColorRose;
                                Common.WordLibrary.SetStyle(deletedCell.Range, "Galdalin Table Text");
                                SetFontFormat(deletedCell.Range, true);
                            }
                        }
                        DeletedTables++;
                    }
                    else
                    {
                        RemoveTableDelta(currentTableDelta);
                    }
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                }
            }
        }

        /// <summary>
        /// Creates a row in the document for an inserted-row delta and fills it from the delta's
        /// cells. A row already Applied in an earlier session is only found again, shaded and
        /// counted. A new row is anchored to a neighbour; when no anchor or table exists, or the
        /// insert fails, the delta is set Done instead.
        /// </summary>
        private void ApplyInsertChanges(CustomizedTableDelta objCurrentTableDelta, CustomizedRowDelta objCurrentRowDelta)
        {
            using (FunctionTimer objFunctionTimer = new FunctionTimer())
            {
                try
                {
                    InsertDirection intDir = InsertDirection.Above;
                    ArrayList objColumns = null;

                    WorkpaperCell wpCell = null;
                    CustomizedCellDelta objCellDelta;
                    bool bCellFound = false;

                    objCurrentTableDelta.SetWorkpaperTableObject(WorkpaperDataAccess.WorkpaperDAInstance);

                    if (objCurrentTableDelta.WorkPaperTable != null)
                    {
                        objColumns = objCurrentTableDelta.WorkPaperTable.Columns;
                        if (objCurrentRowDelta.CustomizationStatus == CustomizationStatus.Applied)
                        {
                            // Here the third argument is always true, whereas the neighbour
                            // lookups below follow IsApplyDeltaGUIDBased.
                            objCurrentRowDelta.SetWorkpaperRowObject(objCurrentTableDelta.TableGUID, WorkpaperDataAccess.WorkpaperDAInstance, true);
                            objCurrentRowDelta.WordRow.Range.Shading.BackgroundPatternColor = Word.WdColor.wdColorPaleBlue;
                            InsertedRows++;
                        }
                        else
                        {
                            intDir = InsertDirection.Below;

                            Word.Row wdTargetRow = null;
                            // Both neighbours are resolved before choosing an anchor so either one
                            // can supply the target row.
                            if (objCurrentRowDelta.PreviousRowIdentifier != null)
                            {
                                ((CustomizedRowIdentifier)objCurrentRowDelta.PreviousRowIdentifier).SetWorkpaperRowObject(objCurrentTableDelta.TableGUID, WorkpaperDataAccess.WorkpaperDAInstance, IsApplyDeltaGUIDBased);
                            }
                            if (objCurrentRowDelta.NextRowIdentifier != null)
                            {
                                ((CustomizedRowIdentifier)objCurrentRowDelta.NextRowIdentifier).SetWorkpaperRowObject(objCurrentTableDelta.TableGUID, WorkpaperDataAccess.WorkpaperDAInstance, IsApplyDeltaGUIDBased);
                            }
                            // Anchor choice, first match wins: previous row (insert below), next
                            // row (insert above), the row at AbsolutePositionIndex + 1 (insert
                            // above), else the last row (insert below). With index 3 in a 6-row
                            // table, Rows[4] is used and the new row goes above it; in a 4-row
                            // table the last row, Rows[4], is used and the new row goes below it.
                            if (objCurrentRowDelta.PreviousRowIdentifier != null)
                            {
                                wdTargetRow = ((CustomizedRowIdentifier)objCurrentRowDelta.PreviousRowIdentifier).WordRow;
                                intDir = InsertDirection.Below;//Need to Insert below the previous row
                            }
                            if (wdTargetRow == null && objCurrentRowDelta.NextRowIdentifier != null)
                            {
                                wdTargetRow = ((CustomizedRowIdentifier)objCurrentRowDelta.NextRowIdentifier).WordRow;
                                intDir = InsertDirection.Above;//Need to Insert Top of Next Row
                            }
                            if (wdTargetRow == null)
                            {
                                if (objCurrentTableDelta.WordTable.Rows.Count > objCurrentRowDelta.AbsolutePositionIndex + 1)
                                {
                                    wdTargetRow = objCurrentTableDelta.WordTable.Rows[objCurrentRowDelta.AbsolutePositionIndex + 1];
                                }
                                intDir = InsertDirection.Above;//Need to Insert Top of Next Row
                            }
                            if (wdTargetRow == null && (objCurrentTableDelta.WordTable.Rows.Count > 0))
                            {
                                wdTargetRow = objCurrentTableDelta.WordTable.Rows[objCurrentTableDelta.WordTable.Rows.Count];
                                intDir = InsertDirection.Below;//Need to Insert below the Last Row
                            }

                            if (wdTargetRow != null)
                            {
                                // The insert handler works from the current selection, so the
                                // anchor row is selected and snapshotted first.
                                wdTargetRow.Select();
                                SelectionSnapshot selectedInfo = new SelectionSnapshot();

                                // Cell information is keyed by GUID or by ID depending on the
                                // matching mode, after trimming; when two cells share a key, the
                                // later one overwrites the earlier.
                                WorkpaperRowRFInfo rowRFInfo = new WorkpaperRowRFInfo(objCurrentRowDelta.ID, objCurrentRowDelta.GUID);
                                rowRFInfo.WorkpaperCellRFInfos = new Dictionary<string, WorkpaperCellRFInfo>();
                                foreach (CellDelta del in objCurrentRowDelta.CellDeltaList)
                                {
                                    WorkpaperCellRFInfo cellRFInfo = new WorkpaperCellRFInfo(del.ID, del.GUID, del.Type, del.AssociateListID);
                                    rowRFInfo.WorkpaperCellRFInfos[
                                        this.IsApplyDeltaGUIDBased ? del.GUID.Trim() : del.ID.Trim()] = cellRFInfo;
                                }

                                // These table settings are set only for this insert; the finally
                                // block clears them whether the insert succeeds, fails or throws.
                                objCurrentTableDelta.WorkPaperTable.IsApplyDeltaGuidBased = this.IsApplyDeltaGUIDBased;
                                objCurrentTableDelta.WorkPaperTable.WorkpaperRowRFInfo = rowRFInfo;
                                objCurrentTableDelta.WorkPaperTable.IsInsertRowAffectedByRF = true;

                                if (InsertHandler.InsertWorkpaperRow(objCurrentRowDelta.RowType.ToString(), intDir, selectedInfo, false, true, false))
                                {
                                    objCurrentRowDelta.CustomizationStatus = CustomizationStatus.Applied;
                                    //Reset Row Object
                                    {
                                        // The new row sits next to the anchor on the insert side:
                                        // after it for Below, before it for Above.
                                        if (intDir == InsertDirection.Below)
                                            objCurrentRowDelta.WordRow = wdTargetRow.Next;
                                        else
                                            objCurrentRowDelta.WordRow = wdTargetRow.Previous;

                                        // ID and GUID are taken from the row just created in the
                                        // workpaper, replacing the values carried by the delta.
                                        objCurrentRowDelta.WorkPaperRow = WordToDataAccess.GetWorkpaperRow(objCurrentRowDelta.WordRow);
                                        objCurrentRowDelta.ID = objCurrentRowDelta.WorkPaperRow.ID;
                                        objCurrentRowDelta.GUID = objCurrentRowDelta.WorkPaperRow.GUID;

                                        //Now since GUID has been changed create new relationship 
                                        foreach (CustomizedRowDelta objInsertedRow in objCurrentTableDelta.RowDeltaList)
                                        {
                                            if (objInsertedRow.DeltaStatus == DeltaStatus.Inserted)
                                            {
                                                if (objInsertedRow.PreviousRowIdentifier != null && objInsertedRow.PreviousRowIdentifier.GUID.Trim().ToUpper() == objCurrentRowDelta.WorkPaperRow.GUID.Trim().ToUpper())
                                                {
                                                    objInsertedRow.PreviousRowIdentifier.ID = objCurrentRowDelta.WorkPaperRow.ID;
                                                }
                                                if (objInsertedRow.NextRowIdentifier != null && objInsertedRow.NextRowIdentifier.GUID.Trim().ToUpper() == objCurrentRowDelta.WorkPaperRow.GUID.Trim().ToUpper())
                                                {
                                                    objInsertedRow.NextRowIdentifier.ID = objCurrentRowDelta.WorkPaperRow.ID;
                                                }
                                            }
                                        }

                                        objCurrentRowDelta.WordRow.Range.Shading.BackgroundPatternColor = Word.WdColor.wdColorPaleBlue;

                                        //Now Insert all Respective Answer and Comments into newly created row.
                                        for (int iCellDeltaLoop = 0; iCellDeltaLoop < objCurrentRowDelta.CellDeltaList.Count; iCellDeltaLoop++)
                                        {
                                            objCellDelta = ((CustomizedCellDelta)objCurrentRowDelta.CellDeltaList[iCellDeltaLoop]);
                                            bCellFound = false;

                                            for (int iColLoop = 0; iColLoop < objCurrentRowDelta.WorkPaperRow.Cells.Count; iColLoop++)
                                            {
                                                wpCell = (WorkpaperCell)objCurrentRowDelta.WorkPaperRow.Cells[iColLoop];

                                                if (objCellDelta.GUID.Trim().ToUpper() != string.Empty && this.IsApplyDeltaGUIDBased)
                                                {
                                                    if (objCellDelta.GUID.Trim().ToUpper() == wpCell.ColumnGUID.Trim().ToUpper() && objCellDelta.Type == wpCell.Type)
                                                    {
                                                        bCellFound = true;
                                                    }
                                                }
                                                else
                                                {
                                                    if (objCellDelta.ColumnType == ((WorkpaperColumn)objColumns[iColLoop]).Type
                                                        && objCellDelta.ID.Trim().ToUpper() == wpCell.ID.Trim().ToUpper()
                                                        && objCellDelta.Type == wpCell.Type)
                                                    {
                                                        bCellFound = true;
                                                    }
                                                }

                                                if (bCellFound)
                                                {
                                                    ((CustomizedCellDelta)objCurrentRowDelta.CellDeltaList[iCellDeltaLoop]).WorkpaperCell = wpCell;
                                                    ((CustomizedCellDelta)objCurrentRowDelta.CellDeltaList[iCellDeltaLoop]).WordCell = objCurrentRowDelta.WordRow.Cells[iColLoop + 1];
                                                    break;
                                                }
                                            }

                                            CustomizedCellDelta currentCellDelta = ((CustomizedCellDelta)objCurrentRowDelta.CellDeltaList[iCellDeltaLoop]);

                                            // Cells with no Word cell found or marked
                                            // NotApplicable keep the new row's defaults.
                                            if (currentCellDelta.Kind != CellKind.NotApplicable &&
                                            currentCellDelta != null &&
                                            currentCellDelta.WordCell != null)
                                            {
                                                // Answer and comment values are blanked when the
                                                // user chose not to keep that kind; everything else
                                                // receives the delta's original data.
                                                if (((currentCellDelta.Kind == CellKind.Answer) && !KeepAnswer) ||
                                                    ((currentCellDelta.Kind == CellKind.Comment) && !KeepComment))
                                                {
                                                    currentCellDelta.WorkpaperCell.Value = null;
                                                }
                                                else
                                                {
                                                    WorkpaperCell objCell = currentCellDelta.WorkpaperCell;
                                                    // Amount and lead-sheet cells take the stored object
                                                    // as is; other cells get its text with the
                                                    // carriage-return and bell characters Word puts at
                                                    // the end of cell text trimmed off.
                                                    if (objCell != null &&
                                                        (objCell.Type == CellType.AmountVariance ||
                                                        objCell.Type == CellType.AmountHyperLabel ||
                                                        objCell.Type == CellType.LeadSheetRow))
                                                    {
                                                        currentCellDelta.WorkpaperCell.Value = currentCellDelta.OriginalData;
                                                    }
                                                    else
                                                    {
                                                        currentCellDelta.WorkpaperCell.Value = currentCellDelta.OriginalData.ToString().Trim("\r\a".ToCharArray());
                                                    }
                                                }

                                                // UDPATE THE CELL IN THE WORKPAPER
                                                CellValues.RefreshContentsOfWordCell(currentCellDelta.WorkpaperCell, currentCellDelta.WordCell, 0, (uint)(CellValueRefreshType.CalculateIfNeeded | CellValueRefreshType.UpdateFromWorkpaperToWord));
                                            }
                                        }

                                        // Every cell of the new row, matched or not, gets the
                                        // table text style and green single underline.
                                        foreach (Word.Cell insertedCell in objCurrentRowDelta.WordRow.Cells)
                                        {
                                            Common.WordLibrary.SetStyle(insertedCell.Range, "Galdalin Table Text");
                                            SetFontFormat(insertedCell.Range, Word.WdColor.wdColorGreen, Word.WdUnderline.wdUnderlineSingle, 0);
                                        }
                                        InsertedRows++;
                                    }
                                }
                                else
                                {
                                    RemoveRowDelta(objCurrentRowDelta);
                                }
                            }
                            else
                            {
                                RemoveRowDelta(objCurrentRowDelta);
                            }
                        }
                    }
                    else
                    {
                        RemoveRowDelta(objCurrentRowDelta);
                    }
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                }finally{
                    // The table's row-insert information is reset in every outcome so it does not
                    // linger after this call.
                    if (objCurrentTableDelta != null  && objCurrentTableDelta.WorkPaperTable != null ){
                        objCurrentTableDelta.WorkPaperTable.WorkpaperRowRFInfo = null;
                        objCurrentTableDelta.WorkPaperTable.IsInsertRowAffectedByRF = false;
                    }
                }
            }
        }

        /// <summary>
        /// Marks a deleted row: the row is resolved and set Applied, then each cell's current
        /// content is saved as RTF before it is shaded rose and struck through in red. The saved
        /// RTF is what InsertRowChanges pastes back when the deletion is rejected. If the row
        /// cannot be found in both the workpaper and Word, the delta is set Done.
        /// </summary>
        private void ApplyDeleteChange(Guid objTableGUID, CustomizedTableDelta objCurrentTableDelta, CustomizedRowDelta objCurrentRowDelta)
        {
            using (FunctionTimer objFunctionTimer = new FunctionTimer())
            {
                try
                {
                    objCurrentRowDelta.SetWorkpaperRowObject(objTableGUID, WorkpaperDataAccess.WorkpaperDAInstance, (IsApplyDeltaGUIDBased));
                    objCurrentRowDelta.CustomizationStatus = CustomizationStatus.Applied;

                    if (objCurrentRowDelta.WorkPaperRow != null && objCurrentRowDelta.WordRow != null)
                    {
                        CustomizedCellDelta CurrentCellDelta = null;

                        foreach (CustomizedCellDelta cellDelta in objCurrentRowDelta.CellDeltaList)
                        {
                            CurrentCellDelta = cellDelta as CustomizedCellDelta;
                            CurrentCellDelta.RowDelta = objCurrentRowDelta;

                            CurrentCellDelta.SetWorkpaperCellObject(objTableGUID, WorkpaperDataAccess.WorkpaperDAInstance, (IsApplyDeltaGUIDBased));

                            if (CurrentCellDelta.WordCell != null)
                            {
                                // Captured before the formatting below so the saved copy holds the
                                // cell's unmarked look; GetRTF goes through the clipboard and
                                // clears it afterwards.
                                CurrentCellDelta.OriginalRtf = GetRTF(CurrentCellDelta.WordCell.Range);
                                CurrentCellDelta.WordCell.Shading.BackgroundPatternColor = Word.WdColor.wdColorRose;
                                SetFontFormat(CurrentCellDelta.WordCell.Range, Word.WdColor.wdColorRed, Word.WdUnderline.wdUnderlineSingle, 1);
                            }
                        }
                        DeletedRows++;
                    }
                    else
                    {
                        RemoveRowDelta(objCurrentRowDelta);
                    }
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                }
            }
        }

        /// <summary>
        /// Applies a modified row cell by cell, from the last cell to the first. Cells that cannot
        /// be found or are not kept are set Done. Answer and comment cells get the new value
        /// written straight in and are then set Done, so they are not left for review. Tick-mark
        /// cells show the old and new text side by side between bookmarks. The row is counted only
        /// if some cell is still pending.
        /// </summary>
        private void ApplyModifyChanges(CustomizedRowDelta objCurrentRowDelta, System.Guid objTableGUID)
        {
            using (FunctionTimer objFunctionTimer = new FunctionTimer())
            {
                try
                {
                    for (int iCellLoop = objCurrentRowDelta.CellDeltaList.Count - 1; iCellLoop >= 0; iCellLoop--)
                    {
                        CustomizedCellDelta objCurrentCellDelta = objCurrentRowDelta.CellDeltaList[iCellLoop] as CustomizedCellDelta;
                        objCurrentCellDelta.RowDelta = objCurrentRowDelta;

                        objCurrentCellDelta.SetWorkpaperCellObject(objTableGUID, WorkpaperDataAccess.WorkpaperDAInstance, IsApplyDeltaGUIDBased);

                        // Any one of these conditions sets the cell Done; RemoveCellDelta may then
                        // cascade to the row and the table.
                        if (objCurrentCellDelta.WorkpaperCell == null || objCurrentCellDelta.WordCell == null || objCurrentCellDelta.Kind == CellKind.NotApplicable || !objCurrentCellDelta.IsValidCell(KeepAnswer, KeepComment, KeepCustomization))
                        {
                            //Skip this cell if the user does not allow the user to keep this.
                            RemoveCellDelta(objCurrentCellDelta);
                        }
                        else if (((objCurrentCellDelta.Kind == CellKind.Answer) || (objCurrentCellDelta.Kind == CellKind.Comment)))
                        {
                            // The workpaper value is set first and then pushed into the Word cell,
                            // and the field text is updated with the same data.
                            objCurrentCellDelta.WorkpaperCell.Value = objCurrentCellDelta.ModifiedData;

                            CellValues.RefreshContentsOfWordCell(objCurrentCellDelta.WorkpaperCell, objCurrentCellDelta.WordCell, 0, (uint)(CellValueRefreshType.CalculateIfNeeded | CellValueRefreshType.UpdateFromWorkpaperToWord));

                            UpdateFieldText(objCurrentCellDelta, objCurrentCellDelta.ModifiedData);

                            RemoveCellDelta(objCurrentCellDelta);
                        }
                        else if (objCurrentCellDelta.Kind == CellKind.TickMark)
                        {
                            //----- For applying cell customization -----
                            int intCurrentRangeStart;
                            string strOriginalBookMark;
                            string strModBookMark;
                            string strOriginalText;
                            string strModifiedText;

                            intCurrentRangeStart = 0;

                            Word.Bookmark objOriginalBookMark = null;
                            Word.Bookmark objModifiedBookMark = null;

                            // Bookmark names are derived from the cell's bookmark, so each cell
                            // has at most one original and one modified mark.
                            strOriginalBookMark = objCurrentCellDelta.WorkpaperCell.BookmarkName + "_Org";
                            strModBookMark = objCurrentCellDelta.WorkpaperCell.BookmarkName + "_Mod";

                            if (objCurrentCellDelta.WorkpaperCell != null)
                            {
                                objCurrentCellDelta.WorkpaperCell.HasCustomization = true;
                            }

                            // Skips cells already Applied or already carrying either bookmark, so
                            // reopening a saved merge does not insert the text a second time.
                            if (objCurrentCellDelta.CustomizationStatus != CustomizationStatus.Applied
                                && !Globals.ThisDocument.Bookmarks.Exists(strOriginalBookMark)
                                && !Globals.ThisDocument.Bookmarks.Exists(strModBookMark))
                            {
                                strOriginalText = objCurrentCellDelta.WordCell.Range.Text.Trim("\r\a".ToCharArray());

                                objCurrentCellDelta.CustomizationStatus = CustomizationStatus.Applied;

                                // Without original text, the modified text starts at the beginning
                                // of the cell.
                                intCurrentRangeStart = objCurrentCellDelta.WordCell.Range.Start;

                                strModifiedText = WordLibrary.RemoveLastLineBreaks(objCurrentCellDelta.ModifiedData.ToString().Trim());
                                // The original bookmark is made only for non-blank text; the
                                // modified text then goes right after it. For original "Yes" and
                                // modified "No", the cell ends with "Yes" in red strikethrough
                                // followed by a new paragraph holding "No" in green underline.
                                if (strOriginalText.Trim().Length > 0)
                                {
                                    objOriginalBookMark = CreateOriginalBookmark(objCurrentCellDelta, strOriginalBookMark, strOriginalText);
                                    if (objOriginalBookMark != null)
                                    {
                                        intCurrentRangeStart = objOriginalBookMark.Range.End;
                                    }
                                }

                                if (strModifiedText.Trim().Length > 0)
                                {
                                    objModifiedBookMark = CreateModifiedBookMark(objCurrentCellDelta, System.Convert.ToInt32(intCurrentRangeStart), strModBookMark, strModifiedText);
                                }

                                //Original at last so that the default color will be RED 
                                if (objModifiedBookMark != null)
                                {
                                    SetFontFormat(objModifiedBookMark.Range, Word.WdColor.wdColorGreen, Word.WdUnderline.wdUnderlineSingle, 0);
                                }
                                if (objOriginalBookMark != null)
                                {
                                    SetFontFormat(objOriginalBookMark.Range, Word.WdColor.wdColorRed, Word.WdUnderline.wdUnderlineNone, 1);
                                }
                            }
                        }
                    }

                    // A row that still has pending cells is bound to its workpaper and Word row
                    // for navigation and counted; otherwise RemoveRowDelta re-checks whether the
                    // table is now finished.
                    if (objCurrentRowDelta.CustomizationStatus != CustomizationStatus.Done)
                    {
                        objCurrentRowDelta.SetWorkpaperRowObject(objTableGUID, WorkpaperDataAccess.WorkpaperDAInstance, (IsApplyDeltaGUIDBased));
                        ModifiedRows++;
                    }
                    else
                    {
                        RemoveRowDelta(objCurrentRowDelta);
                    }
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                }
            }
        }

        #endregion

        #region Merge Related
        /// <summary>
        /// Accept or reject for a deleted table. Accept selects the table and calls the delete
        /// handler; the result is true only if the handler returns true and reports the table
        /// deleted. Reject restores cell styles and white shading, then shades rows of the
        /// inserted-row type light turquoise. A true result sets the delta Done. Tables that are
        /// not deleted, and exceptions, return true with no change.
        /// </summary>
        private bool TableDeleteChanges(CustomizedTableDelta objTableDelta, bool bAccept)
        {
            using (FunctionTimer objFunctionTimer = new FunctionTimer())
            {
                try
                {
                    bool bNoConfirmation = false;

                    if (objTableDelta.DeltaStatus == DeltaStatus.Deleted)
                    {
                        if (bAccept)
                        {
                            objTableDelta.WordTable.Select();
                            bool bDeleted = false;

                            bNoConfirmation = DeleteHandler.DeleteTable(ref bDeleted);

                            if (bNoConfirmation)
                            {
                                bNoConfirmation = bDeleted;
                            }
                        }
                        else
                        {
                            foreach (Microsoft.Office.Interop.Word.Row row in objTableDelta.WordTable.Rows)
                            {
                                ColumnRowProperties.ApplyCellStyle(row, objTableDelta.WorkPaperTable);
                                row.Shading.BackgroundPatternColor = Word.WdColor.wdColorWhite;
                            }

                            //Mark the new rows added
                            foreach (WorkpaperRow insertedRow in objTableDelta.WorkPaperTable.Rows)
                            {
                                if (insertedRow.Type == RowType.InsertedRow)
                                {
                                    Word.Row objInsertedRow = DataAccessToWord.GetWordRow(insertedRow);
                                    objInsertedRow.Shading.BackgroundPatternColor = Word.WdColor.wdColorLightTurquoise;
                                }
                            }

                            bNoConfirmation = true;
                        }

                        if (bNoConfirmation)
                        {
                            RemoveTableDelta(objTableDelta);
                        }

                        return bNoConfirmation;
                    }
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                }
                return true;
            }
        }

        /// <summary>
        /// Deletes the row through the delete handler, passing whether a confirmation should be
        /// shown. After the first call, bShowConfirmation is false, so the user is asked once per
        /// batch and the answer carries forward in bDeleteConfirm. Only a confirmed delete sets the
        /// delta Done. Without a Word row it returns false.
        /// </summary>
        private bool DeleteRowChanges(CustomizedRowDelta objCurrentRowDelta, ref bool bShowConfirmation, ref bool bDeleteConfirm)
        {
            using (FunctionTimer objFunctionTimer = new FunctionTimer())
            {
                try
                {
                    if (objCurrentRowDelta.WordRow != null)
                    {
                        objCurrentRowDelta.WordRow.Select();

                        bool bConfirmDelete = false;
                        if (DeleteHandler.DeleteRow(ref bConfirmDelete, bShowConfirmation))
                        {
                            bDeleteConfirm = bConfirmDelete;
                        }
                        else
                        {
                            bDeleteConfirm = false;
                        }

                        //Questions asked to user
                        bShowConfirmation = false;

                        //Remove the row Delta from Collecton
                        if (bDeleteConfirm)
                        {
                            RemoveRowDelta(objCurrentRowDelta);
                        }

                        return bDeleteConfirm;
                    }
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                }
                return false;
            }

        }

        /// <summary>
        /// Removes the merge markup from a row and sets it Done. A row marked deleted gets white
        /// shading and its saved RTF pasted back into each cell; an inserted row gets white shading
        /// and the table's cell style. Returns false when the row is not in the document.
        /// </summary>
        private bool InsertRowChanges(CustomizedRowDelta objCurrentRowDelta)
        {
            using (FunctionTimer objFunctionTimer = new FunctionTimer())
            {
                try
                {
                    if (objCurrentRowDelta.WordRow != null)
                    {
                        if (objCurrentRowDelta.DeltaStatus == DeltaStatus.Deleted)
                        {
                            foreach (CustomizedCellDelta objCellDelta in objCurrentRowDelta.CellDeltaList)
                            {
                                objCellDelta.WordCell.Shading.BackgroundPatternColor = Word.WdColor.wdColorWhite;
                                //the default range when the cells are undo is set to empty hence replacign it with original RTF
                                SetRTF(objCellDelta.OriginalRtf, objCellDelta.WordCell.Range);
                            }
                        }
                        else if (objCurrentRowDelta.DeltaStatus == DeltaStatus.Inserted)
                        {
                            objCurrentRowDelta.WordRow.Shading.BackgroundPatternColor = Word.WdColor.wdColorWhite;
                            objCurrentRowDelta.WordRow.Select();
                            SelectionSnapshot selectedInfo = new SelectionSnapshot();
                            ColumnRowProperties.ApplyCellStyle(objCurrentRowDelta.WordRow, selectedInfo.WpTable);
                        }

                        RemoveRowDelta(objCurrentRowDelta);
                        return true;
                    }
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                }
                return false;
            }
        }

        #endregion

        #region UserInterfaceMethods

        /// <summary>
        /// Acts on the current selection: row deltas first, then table deltas. The confirmation
        /// flags are reset between the two groups, so each group asks about deletion at most once.
        /// </summary>
        public bool AcceptOrReject(bool bAccept, string sComment)
        {
            using (FunctionTimer objFunctionTimer = new FunctionTimer())
            {
                bool bValue = false;
                try
                {
                    Word.Rows objSelectedRows = Globals.ThisDocument.ActiveWindow.Selection.Rows;
                    Word.Tables objSelectedTables = Globals.ThisDocument.ActiveWindow.Selection.Tables;

                    int iRowCount = objSelectedRows.Count;

                    bool bShowWarningConfirmation = true;
                    bool bDeleteWarningConfirmation = false;
                    Word.Row objCurrentRow;
                    BaseDelta objdelta;

                    List<BaseDelta> objSelectedRowDeltas = new List<BaseDelta>();
                    // Row deltas are collected before any is processed, since processing can
                    // delete rows and change the selection's Rows collection.
                    for (int iRowCounter = 1; iRowCounter <= iRowCount; iRowCounter++)
                    {
                        objCurrentRow = objSelectedRows[iRowCounter];

                        // The list's indexer finds the delta for a Word row; non-row results are
                        // ignored here.
                        objdelta = ChangedDeltaList[objCurrentRow];

                        if (objdelta != null && objdelta is CustomizedRowDelta)
                        {
                            objSelectedRowDeltas.Add(objdelta);
                        }
                    }

                    // The collected rows are processed from the last one back to the first.
                    for (int iDeltaCounter = objSelectedRowDeltas.Count - 1; iDeltaCounter >= 0; iDeltaCounter--)
                    {
                        DoAcceptReject(objSelectedRowDeltas[iDeltaCounter], bAccept, sComment, ref bShowWarningConfirmation, ref bDeleteWarningConfirmation);
                    }

                    bShowWarningConfirmation = true;
                    bDeleteWarningConfirmation = false;

                    int iTableCount = objSelectedTables.Count;
                    Word.Table objCurrentTable;
                    BaseDelta objTabledelta;
                    for (int iTableCounter = 1; iTableCounter <= iTableCount; iTableCounter++)
                    {
                        objCurrentTable = objSelectedTables[iTableCounter];

                        objTabledelta = ChangedDeltaList[objCurrentTable];

                        if (objTabledelta != null && objTabledelta is CustomizedTableDelta)
                        {
                            DoAcceptReject(objTabledelta, bAccept, sComment, ref bShowWarningConfirmation, ref bDeleteWarningConfirmation);
                        }
                    }
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                }
                return bValue;
            }
        }

        /// <summary>
        /// Processes every queued delta from the end of the list, because DoAcceptReject can remove
        /// the entry it handles; going backwards keeps the indices not yet visited valid.
        /// </summary>
        public void AcceptOrRejectAllChanges(bool bAccept, string sCommnet)
        {
            using (FunctionTimer objFunctionTimer = new FunctionTimer())
            {
                try
                {
                    //set this to enable "Confirm Row and Table deletion, and delete row or tble." 
                    bool bShowDeleteConfirmationWarning = true;

                    bool bDeleteConfirmed = false;
                    for (int iModifiecCounter = ChangedDeltaList.Count - 1; iModifiecCounter >= 0; iModifiecCounter--)
                    {
                        BaseDelta objBaseDelta = (BaseDelta)ChangedDeltaList[iModifiecCounter];
                        DoAcceptReject(objBaseDelta, bAccept, sCommnet, ref bShowDeleteConfirmationWarning, ref bDeleteConfirmed);
                    }
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                }
            }
        }

        /// <summary>
        /// Handles one delta. The document is unlocked and tracking turned off, the delta becomes
        /// Current, and the work is sent by kind and status: accepting a deletion or rejecting an
        /// insertion deletes the row, while the opposite choice only strips the markup. A handled
        /// delta leaves navigation. When nothing is left, the dialog closes, the menus go off and a
        /// save is offered; otherwise the document is locked again. Exceptions return false.
        /// </summary>
        private bool DoAcceptReject(BaseDelta objBaseDelta, bool bAccept, string sComment, ref bool bShowDeleteConfirmationWarning, ref bool bDeleteConfirmed)
        {
            try
            {
                bool bValue = false;
                UnlockDocument();

                WordTrackRevisions.SetTrackRevisions(false);
                ChangedDeltaList.Current = objBaseDelta;
                if (objBaseDelta is CustomizedRowDelta)
                {
                    CustomizedRowDelta objRowDelta = objBaseDelta as CustomizedRowDelta;
                    switch (objRowDelta.DeltaStatus)
                    {
                        case DeltaStatus.Modified:
                            if (ModifyRowWithChanges(objRowDelta, bAccept))
                            {
                                bValue = true;
                            }
                            break;

                        case DeltaStatus.Deleted:
                            if (bAccept)
                            {
                                // Delete confirmation flow: the first delete shows the prompt and
                                // clears bShowDeleteConfirmationWarning. If the user agreed,
                                // bDeleteConfirmed stays true and later deletes go ahead; if not,
                                // both flags are false and every later delete in the batch is
                                // skipped.
                                if (bShowDeleteConfirmationWarning || bDeleteConfirmed)
                                {
                                    if (DeleteRowChanges(objRowDelta, ref bShowDeleteConfirmationWarning, ref bDeleteConfirmed))
                                    {
                                        bValue = true;
                                    }
                                }
                            }
                            else
                            {
                                if (InsertRowChanges(objRowDelta))
                                {
                                    bValue = true;
                                }
                            }
                            break;

                        case DeltaStatus.Inserted:
                            if (bAccept)
                            {
                                if (InsertRowChanges(objRowDelta))
                                {
                                    bValue = true;
                                }
                            }
                            else
                            {
                                if (bShowDeleteConfirmationWarning || bDeleteConfirmed)
                                {
                                    if (DeleteRowChanges(objRowDelta, ref bShowDeleteConfirmationWarning, ref bDeleteConfirmed))
                                    {
                                        bValue = true;
                                    }
                                }
                            }
                            break;
                    }

                    // The comment is added to a row delta whatever the outcome, but to a table
                    // delta only when its change succeeded.
                    objRowDelta.AddComment(sComment);
                }
                if (objBaseDelta is CustomizedTableDelta)
                {
                    CustomizedTableDelta objTableDelta = objBaseDelta as CustomizedTableDelta;
                    if (TableDeleteChanges(objTableDelta, bAccept))
                    {
                        bValue = true;
                        objTableDelta.AddComment(sComment);
                    }
                }

                if (bValue)
                {
                    RemoveFromNavigation(objBaseDelta);
                }

                // Highlights the item now Current; RemoveFromNavigation has already moved past the
                // handled delta.
                ChangedDeltaList.SelectInWordDocument(true);
                if (!this.HasCustomization)
                {
                    if (SummaryDialog != null && SummaryDialog.IsHandleCreated)
                    {
                        SummaryDialog.Close();
                    }

                    Menu.SetCustomizationReviewMenuState(false, false);
                    Menu.SetAcceptRejectCustomizationMenuState(false, false);

                    if (WordMessageBox.ShowYesNo(Galdalin_TorreZa_Word_MessageResources.Msg_AskSave_AfterMerge, MessageBoxIcon.Warning) == DialogResult.Yes)
                    {
                        Globals.ThisDocument.Save();
                    }
                    UnlockDocument();
                }
                else
                {
                    LockDocument();
                }
                // Tracking is turned back on and the undo stack cleared after each decision,
                // whatever the result.
                WordTrackRevisions.SetTrackRevisions(true);
                WordLibrary.UndoClear();

                return bValue;
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                return false;
            }
        }

        /// <summary>
        /// Takes a row's delta out of navigation and the counters. Its CustomizationStatus is not
        /// changed, so IsAnyCustomizationLeft and SaveDelta still see it as pending.
        /// </summary>
        public void RemoveFromCustomization(Word.Row wdRow)
        {
            using (FunctionTimer objFunctionTimer = new FunctionTimer())
            {
                try
                {
                    if (ChangedDeltaList.HasCustomization(wdRow))
                    {
                        BaseDelta delta = ChangedDeltaList[wdRow];

                        if (delta != null)
                        {
                            this.RemoveFromNavigation(delta);
                        }
                    }
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                }
            }
        }

        /// <summary>
        /// Drops the table's own delta, then each of its rows, through the row overload.
        /// </summary>
        public void RemoveFromCustomization(Word.Table wdTable)
        {
            using (FunctionTimer objFunctionTimer = new FunctionTimer())
            {
                try
                {
                    BaseDelta delta = ChangedDeltaList[wdTable];

                    if (delta != null)
                    {
                        this.RemoveFromNavigation(delta);
                    }

                    foreach (Microsoft.Office.Interop.Word.Row objRow in wdTable.Rows)
                    {
                        RemoveFromCustomization(objRow);
                    }
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                }
            }
        }

        /// <summary>
        /// Removes the delta the list returns for a Word cell, if any, from navigation only.
        /// </summary>
        public void RemoveFromCustomization(Word.Cell wdCell)
        {
            using (FunctionTimer objFunctionTimer = new FunctionTimer())
            {
                try
                {
                    BaseDelta delta = ChangedDeltaList[wdCell];

                    if (delta != null)
                    {
                        this.RemoveFromNavigation(delta);
                    }
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                }
            }
        }

        #endregion

        #region OtherMethods

        /// <summary>
        /// Locks through the word library; a failure is only traced, so callers continue as if
        /// locking had worked.
        /// </summary>
        private void LockDocument()
        {
            using (FunctionTimer objFunctionTimer = new FunctionTimer())
            {
                try
                {
                    WordLibrary.LockDocument();
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                }
            }
        }

        /// <summary>
        /// Makes the whole document editable through the single-editor protection helper; failures
        /// are traced only.
        /// </summary>
        private void UnlockDocument()
        {
            using (FunctionTimer objFunctionTimer = new FunctionTimer())
            {
                try
                {
                    DocumentProtection.ApplyOneEditorToEntireDocument();
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                }
            }
        }

        /// <summary>
        /// Gives every user editing rights on the code of each DocVariable field.
        /// </summary>
        private void UnLockLinkFields()
        {
            try
            {
                object editorID = Word.WdEditorType.wdEditorEveryone;

                foreach (Word.Field field in Globals.ThisDocument.Fields)
                {
                    if (field.Type == Word.WdFieldType.wdFieldDocVariable)
                    {
                        field.Code.Editors.Add(ref editorID);
                    }
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        private void RefreshWMLinks()
        {
            using (FunctionTimer objFunctionTimer = new FunctionTimer())
            {
                try
                {
                    object Missing = System.Type.Missing;
                    // Runs the document macro named Refresh_LinksStartUp; Application.Run takes
                    // the macro name plus thirty optional arguments, all passed as missing here.
                    Globals.ThisDocument.Application.Run("Refresh_LinksStartUp",
                                                                    ref Missing, ref Missing, ref Missing, ref Missing, ref Missing,
                                                                    ref Missing, ref Missing, ref Missing, ref Missing, ref Missing,
                                                                    ref Missing, ref Missing, ref Missing, ref Missing, ref Missing,
                                                                    ref Missing, ref Missing, ref Missing, ref Missing, ref Missing,
                                                                    ref Missing, ref Missing, ref Missing, ref Missing, ref Missing,
                                                                    ref Missing, ref Missing, ref Missing, ref Missing, ref Missing);
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                }
            }
        }

        /// <summary>
        /// Places a collapsed selection at the given position and types a backspace, deleting the
        /// one character before it. The position is returned unchanged, even on failure.
        /// </summary>
        private static object TypeBackSpace(object objEnd)
        {
            try
            {
                Word.Range rng = Globals.ThisDocument.Range(ref objEnd, ref objEnd);
                rng.Select();
                Globals.ThisDocument.Application.Selection.TypeBackspace();
                return objEnd;
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                return objEnd;
            }
        }

        /// <summary>
        /// Inserts the modified text at the given position and bookmarks it. Stored RTF is pasted
        /// and the character just before the range end is backspaced away; otherwise the plain text
        /// goes in with InsertAfter, which on a collapsed range makes the range cover the new text.
        /// The bookmark is added through the cell's range, and null is returned on failure.
        /// </summary>
        private Word.Bookmark CreateModifiedBookMark(CustomizedCellDelta objCellDelta, int iModifiedRangeStart, string sModBookMark, string sModifiedtext)
        {
            try
            {
                object rngResult;
                object objOrgStart = iModifiedRangeStart;
                Word.Range rng = Globals.ThisDocument.Range(ref objOrgStart, ref objOrgStart);
                if (objCellDelta.ModifiedRtf != null && objCellDelta.ModifiedRtf.Length > 0)
                {
                    SetRTF(objCellDelta.ModifiedRtf, rng);
                    TypeBackSpace(rng.End);
                }
                else
                {
                    rng.InsertAfter(sModifiedtext);

                }
                rngResult = rng;
                return objCellDelta.WordCell.Range.Bookmarks.Add(sModBookMark, ref rngResult);
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                return null;
            }
        }

        private Word.Bookmark CreateOriginalBookmark(CustomizedCellDelta objCellDelta, string sOriginalBookMark, string sRangeText)
        {
            try
            {
                object rngResult;
                // The original range runs from the end of the cell's last sentence minus the
                // cell's character count up to one before that end; with the sentence ending at
                // 105 and 5 characters, the range is 100 to 104.
                object objOrgEnd = objCellDelta.WordCell.Range.Sentences.Last.End - 1;
                object objOrgStart = objCellDelta.WordCell.Range.Sentences.Last.End - objCellDelta.WordCell.Range.Characters.Count;
                Word.Range rng = Globals.ThisDocument.Range(ref objOrgStart, ref objOrgEnd);
                // A paragraph break follows the original text only when modified text will be
                // placed after it, so the two land on separate lines.
                if (objCellDelta.ModifiedData != null && objCellDelta.ModifiedData.ToString().Trim().Length > 0)
                {
                    rng.InsertParagraphAfter();
                }

                rngResult = rng;
                return objCellDelta.WordCell.Range.Bookmarks.Add(sOriginalBookMark, ref rngResult);
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                return null;
            }
        }

        private void DeleteBookmark(Word.Bookmark objBookmark)
        {
            try
            {
                objBookmark.Delete();
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        /// <summary>
        /// The strike-through argument is 1 to turn it on and 0 to turn it off, as the callers pass
        /// it.
        /// </summary>
        private void SetFontFormat(Word.Range wdRange, Word.WdColor wdColor, Word.WdUnderline wdUnderLIne, int strikeThrough)
        {
            try
            {
                wdRange.Font.Color = wdColor;
                wdRange.Font.Underline = wdUnderLIne;
                wdRange.Font.StrikeThrough = strikeThrough;
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        /// <summary>
        /// true gives the deleted look (red, strikethrough, no underline); false gives the inserted
        /// look (green, single underline, no strikethrough).
        /// </summary>
        private void SetFontFormat(Word.Range wdRange, bool bDeleted)
        {
            try
            {
                if (bDeleted)
                {
                    SetFontFormat(wdRange, Word.WdColor.wdColorRed, Word.WdUnderline.wdUnderlineNone, 1);
                }
                else
                {
                    SetFontFormat(wdRange, Word.WdColor.wdColorGreen, Word.WdUnderline.wdUnderlineSingle, 0);
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        /// <summary>
        /// Pastes RTF through the system clipboard, which replaces and then clears whatever the
        /// user had copied.
        /// </summary>
        private void SetRTF(string Rtf, Word.Range wdRange)
        {
            try
            {
                Clipboard.SetText(Rtf, TextDataFormat.Rtf);
                wdRange.Paste();
                Clipboard.Clear();
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }
        /// <summary>
        /// Copies a fresh range over the same span and reads it back from the clipboard as RTF. The
        /// clipboard is cleared afterwards in its own try, so a failure there still returns the
        /// text; any other failure returns an empty string.
        /// </summary>
        private string GetRTF(Word.Range wdRange)
        {
            try
            {
                string rtf = string.Empty;

                object objRngStart = wdRange.Start;
                object objRngEnd = wdRange.End;

                Word.Range rngClone = Globals.ThisDocument.Range(ref objRngStart, ref objRngEnd);
                rngClone.Copy();
                rtf = Clipboard.GetText(TextDataFormat.Rtf);
                try
                {
                    Clipboard.Clear();
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                }
                return rtf;
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                return string.Empty;
            }

        }

        /// <summary>
        /// Sets a cell Done and, if every cell in its row is now Done, passes the row on to
        /// RemoveRowDelta. RowDelta has to be set beforehand, as the apply methods do. For a
        /// three-cell row whose other two cells are already Done, this call finishes the row.
        /// </summary>
        private void RemoveCellDelta(CustomizedCellDelta objCellDelta)
        {
            using (FunctionTimer objFunctionTimer = new FunctionTimer())
            {
                try
                {
                    bool bHasNonProcessedCell = false;
                    objCellDelta.CustomizationStatus = CustomizationStatus.Done;

                    foreach (CustomizedCellDelta cellDelta in objCellDelta.RowDelta.CellDeltaList)
                    {
                        if (cellDelta.CustomizationStatus != CustomizationStatus.Done)
                        {
                            bHasNonProcessedCell = true;
                            break;
                        }
                    }

                    if (!bHasNonProcessedCell)
                    {
                        RemoveRowDelta(objCellDelta.RowDelta);
                    }
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                }
            }
        }

        /// <summary>
        /// Sets a row Done and, if all its sibling rows are Done too, finishes the table. It relies
        /// on TableDelta, which the merge pass sets for every row it visits.
        /// </summary>
        private void RemoveRowDelta(CustomizedRowDelta objRowDelta)
        {
            using (FunctionTimer objFunctionTimer = new FunctionTimer())
            {
                try
                {
                    bool bHasNonProcessedRowDelta = false;
                    objRowDelta.CustomizationStatus = CustomizationStatus.Done;

                    foreach (CustomizedRowDelta rowDelta in objRowDelta.TableDelta.RowDeltaList)
                    {
                        if (rowDelta.CustomizationStatus != CustomizationStatus.Done)
                        {
                            bHasNonProcessedRowDelta = true;
                            break;
                        }
                    }

                    if (!bHasNonProcessedRowDelta)
                    {
                        RemoveTableDelta(objRowDelta.TableDelta);
                    }
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                }
            }
        }

        /// <summary>
        /// Only the status changes; the navigation list and the counters are untouched.
        /// </summary>
        private void RemoveTableDelta(CustomizedTableDelta objTableDelta)
        {
            using (FunctionTimer objFunctionTimer = new FunctionTimer())
            {
                try
                {
                    objTableDelta.CustomizationStatus = CustomizationStatus.Done;
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                }
            }
        }

        /// <summary>
        /// Removes a delta from navigation and lowers the counter matching its status; among table
        /// deltas, only deleted tables are counted. Current is moved forward first if it points at
        /// the delta, so it never refers to a removed item. When the list empties, the dialog
        /// closes and revision tracking is turned off.
        /// </summary>
        private void RemoveFromNavigation(BaseDelta objBaseDelta)
        {
            using (FunctionTimer objFunctionTimer = new FunctionTimer())
            {
                try
                {
                    if (ChangedDeltaList.Contains(objBaseDelta))
                    {
            if (objBaseDelta.Equals(ChangedDeltaList.Current))
            {
              ChangedDeltaList.MoveNext(false);
            }
						ChangedDeltaList.Remove(objBaseDelta);
                        if (objBaseDelta is RowDelta)
                        {
                            switch ((objBaseDelta as RowDelta).DeltaStatus)
                            {
                                case DeltaStatus.Deleted:
                                    DeletedRows--;
                                    break;

                                case DeltaStatus.Inserted:
                                    InsertedRows--;
                                    break;

                                case DeltaStatus.Modified:
                                    ModifiedRows--;
                                    break;
                            }
                        }

                        if (objBaseDelta is TableDelta)
                        {
                            switch ((objBaseDelta as TableDelta).DeltaStatus)
                            {
                                case DeltaStatus.Deleted:
                                    DeletedTables--;
                                    break;
                            }
                        }
                        
                    }

                    // Refreshes the dialog even when the delta was not in the list.
                    if (SummaryDialog != null)
                    {
                        SummaryDialog.UpdateStatus();
                    }

                    // Close the dialog and track revisions off if there are no customizations to view.
                    if (ChangedDeltaList.Count <= 0)
                    {
                        if (SummaryDialog != null)
                        {
                            SummaryDialog.Close();
                        }
                        WordTrackRevisions.SetTrackRevisions(false);
                    }
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                }
            }
        }

        /// <summary>
        /// Looks up the engagement binder from the document path and reads the two user rights from
        /// it. Standalone documents skip all of this, and a failed lookup shows the error and
        /// leaves both rights unchanged.
        /// </summary>
        private void ReadDBInformation()
        {
            using (FunctionTimer objFunctionTimer = new FunctionTimer())
            {
                try
                {
                    DBAccessMgr objDBAccessMgr = new DBAccessMgr();
                    Guid objBinderGUID = Guid.Empty;
                    string strErrorString = string.Empty;

                    if (!Globals.ThisDocument.IsThisDocumentKTStandAlone)
                    {
                        // get the guid of the current workpaper's enagement binder
                        if (!objDBAccessMgr.GetBinderGuidFromDocPath(Globals.ThisDocument.FullName, ref objBinderGUID, out strErrorString))
                        {
                            WordMessageBox.ShowError(strErrorString);
                            return;
                        }

                        // check if the user has the needed security rights for the engagement
                        HasAcceptRejectRights = objDBAccessMgr.IsUserAuthorized(objDBAccessMgr.CurrentUserGuid, objBinderGUID, DBAccessMgr.UserRightCategory.EngagementDocument, DBAccessMgr.UserRight.ReviewCustomization);
                        HasAnswerCommentRights = objDBAccessMgr.IsUserAuthorized(objDBAccessMgr.CurrentUserGuid, objBinderGUID, DBAccessMgr.UserRightCategory.EngagementDocument, DBAccessMgr.UserRight.SyncAnswerComment);
                    }
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                }
            }
        } 

        /// <summary>
        /// Replaces every table, row, neighbour-row and cell GUID that has an entry in the mapping.
        /// Lookups use the trimmed, upper-cased value, and replacements are stored in the
        /// dictionary's upper-cased form, so a row GUID "abc" mapped from "ABC" becomes whatever
        /// was stored under "ABC".
        /// </summary>
        private void UpdateDeltaToReplaceGuid()
        {
            using (FunctionTimer objFunctionTimer = new FunctionTimer())
            {
                try
                {
                    BuildGuidDictonary();
                    foreach (TableDelta objTableDelta in TableDeltaList)
                    {
                        if (GuidDictonary.ContainsKey(objTableDelta.GUID.Trim().ToUpper()))
                        {
                            objTableDelta.GUID = GuidDictonary[objTableDelta.GUID.Trim().ToUpper()];
                        }

                        foreach (RowDelta objRowDelta in objTableDelta.RowDeltaList)
                        {
                            if (GuidDictonary.ContainsKey(objRowDelta.GUID.Trim().ToUpper()))
                            {
                                objRowDelta.GUID = GuidDictonary[objRowDelta.GUID.Trim().ToUpper()];
                            }
                            if (objRowDelta.PreviousRowIdentifier != null && GuidDictonary.ContainsKey(objRowDelta.PreviousRowIdentifier.GUID.Trim().ToUpper()))
                            {
                                objRowDelta.PreviousRowIdentifier.GUID= GuidDictonary[objRowDelta.PreviousRowIdentifier.GUID.Trim().ToUpper()];
                            }
                            if (objRowDelta.NextRowIdentifier != null && GuidDictonary.ContainsKey(objRowDelta.NextRowIdentifier.GUID.Trim().ToUpper()))
                            {
                                objRowDelta.NextRowIdentifier.GUID = GuidDictonary[objRowDelta.NextRowIdentifier.GUID.Trim().ToUpper()];
                            }

                            foreach (CellDelta objCellDelta in objRowDelta.CellDeltaList)
                            {
                                if (GuidDictonary.ContainsKey(objCellDelta.GUID.Trim().ToUpper()))
                                {
                                    objCellDelta.GUID = GuidDictonary[objCellDelta.GUID.Trim().ToUpper()];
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
        }

        /// <summary>
        /// Builds the previous-to-current GUID map from the mapping file for the workpaper's
        /// template. The dictionary is always created before anything can fail, so it exists even
        /// without a mapping file.
        /// </summary>
        private void BuildGuidDictonary()
        {
            using (FunctionTimer objFunctionTimer = new FunctionTimer())
            {
                try
                {
                    string sMappingFilePath = GrabMappingFile();
                    // Guid.ToString gives no braces, so they are added to match the form the
                    // mapping file's TemplateGUID attribute is compared against,
                    // case-insensitively.
                    string sCurrentTitleGuid = "{" + WorkpaperDataAccess.WorkpaperDAInstance.WorkpaperMetaData.STWPTemplateGUID.ToString() + "}";
                    string sPrevGuid = string.Empty;
                    string sCurrentGuid = string.Empty;
                    GuidDictonary = new Dictionary<string, string>();

                    if (sMappingFilePath.Trim() == string.Empty)
                    {
                        GaldalinTrace.WriteLine("No mapping file exists : " + sMappingFilePath);
                        return;
                    }

                    XmlDocument objTemplate = new XmlDocument();
                    // With no resolver, external resources referenced by the XML are not fetched
                    // while it loads.
                    objTemplate.XmlResolver = null;
                    objTemplate.Load(sMappingFilePath);
                    XmlNodeList objTemplateNodeList = objTemplate.DocumentElement.SelectNodes("Template");

                    foreach (XmlElement objTemplateElement in objTemplateNodeList)
                    {
                        // Only the first Template element whose GUID matches is read; the break
                        // below stops the search.
                        if (objTemplateElement.GetAttribute("TemplateGUID").Trim().ToUpper() == sCurrentTitleGuid.Trim().ToUpper())
                        {
                            XmlNodeList objMappingItemeNodeList = objTemplateElement.SelectNodes("MappingItem");

                            foreach (XmlElement objMappingItemElement in objMappingItemeNodeList)
                            {
                                sPrevGuid = objMappingItemElement.GetAttribute("PrevGUID").Trim().ToUpper();
                                sCurrentGuid = objMappingItemElement.GetAttribute("CurrentGUID").Trim().ToUpper();

                                // When a previous GUID repeats, the first mapping is kept and the
                                // rest are only traced.
                                if (!GuidDictonary.ContainsKey(sPrevGuid))
                                {
                                    GuidDictonary.Add(sPrevGuid, sCurrentGuid);
                                }
                                else
                                {
                                    GaldalinTrace.WriteLine("Duplicate Guids exists in mapping file : " + sPrevGuid);
                                }
                            }
                            break;
                        }

                    }
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                }
            }
        }

        /// <summary>
        /// Finds the mapping file for moving from the workpaper's previous title version to the
        /// current one. Mapping.Config in the templates folder is searched for a title entry
        /// matching the license GUID and both versions, all compared trimmed and
        /// case-insensitively. Returns the combined path only when that file exists, and an empty
        /// string in every other case.
        /// </summary>
        private string GrabMappingFile()
        {
            using (FunctionTimer objFunctionTimer = new FunctionTimer())
            {
                try
                {
                    // The previous version comes from the base class, the current one from the
                    // workpaper metadata; both must match a single title entry.
                    string sPrevVersion = base.WorkpaperTitleVersion;
                    string sCurrentTitleGuid = "{" + WorkpaperDataAccess.WorkpaperDAInstance.WorkpaperMetaData.STTitleLicenseGUID.ToString() + "}";
                    string sCurrentVersion = WorkpaperDataAccess.WorkpaperDAInstance.WorkpaperMetaData.STTitleVersion.ToString();
                    string sMappingFilePath = WmRegistryLocalMachine.KTTemplatesPath;
                    string sMappingConfigFile = System.IO.Path.Combine(sMappingFilePath, "Mapping.Config");
                    string sMappingFileName = string.Empty;

                    if (!System.IO.File.Exists(sMappingConfigFile))
                    {
                        GaldalinTrace.WriteLine("Mapping config file does not exists : " + sMappingConfigFile);
                        return string.Empty;
                    }

                    XmlDocument objMappingFiles = new XmlDocument();
                    objMappingFiles.XmlResolver = null;
                    objMappingFiles.Load(sMappingConfigFile);
                    XmlNodeList objMappingFilesNodeList = objMappingFiles.DocumentElement.SelectNodes("title");

                    foreach (XmlElement objMappingFilesElement in objMappingFilesNodeList)
                    {
                        if (objMappingFilesElement.GetAttribute("guid").Trim().ToUpper() == sCurrentTitleGuid.Trim().ToUpper()
                            && objMappingFilesElement.GetAttribute("prevtitleversion").Trim().ToUpper() == sPrevVersion.Trim().ToUpper()
                            && objMappingFilesElement.GetAttribute("currenttitleversion").Trim().ToUpper() == sCurrentVersion.Trim().ToUpper())
                        {
                            sMappingFileName = objMappingFilesElement.GetAttribute("mappingfile");
                            break;
                        }
                    }

                    if (sMappingFileName.Trim() == string.Empty)
                    {
                        GaldalinTrace.WriteLine("Couldn't find the mapping info in mapping config file : Current Title Guid : " + sCurrentTitleGuid + ", Previous Title Version : " + sPrevVersion + ", Current Title Version : " + sCurrentVersion);
                        return string.Empty;
                    }
                    else
                    {
                        sMappingFilePath = System.IO.Path.Combine(sMappingFilePath, sMappingFileName);

                        if (!System.IO.File.Exists(sMappingFilePath))
                        {
                            GaldalinTrace.WriteLine("Couldn't find mapping file : " + sMappingFilePath);
                            return string.Empty;
                        }

                        return sMappingFilePath;
                    }
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                }
                return string.Empty;
            }
        }

        /// <summary>
        /// Returns false and, when the message text is not empty, tells the user if the document's
        /// merge still has queued deltas. Returns true when there is none, and also when an
        /// exception occurs.
        /// </summary>
        public static bool ValidateCustomizationPending()
        {
            using (FunctionTimer objFunctionTimer = new FunctionTimer())
            {
                try
                {
                    MergeCustomization mergeCustomization = Globals.ThisDocument.MergeCustomization;

                    if (mergeCustomization != null && mergeCustomization.HasCustomization)
                    {
                        if (Galdalin_TorreZa_Word_MessageResources.Msg_CustomizationAvailable != string.Empty)
                        {
                            WordMessageBox.Show(Galdalin_TorreZa_Word_MessageResources.Msg_CustomizationAvailable, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        }
                        return false;
                    }
                    return true;

                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                }
                return true;
            }
        }

        /// <summary>
        /// The factory overrides let the base class build the customized delta types; the as casts
        /// to Customized types throughout this class depend on them.
        /// </summary>
        public override RowDelta CreateRowDelta()
        {
            return new CustomizedRowDelta(this);
        }

        public override CellDelta CreateCellDelta()
        {
            return new CustomizedCellDelta(this);
        }

        public override TableDelta CreateTableDelta()
        {
            return new CustomizedTableDelta(this);
        }

        public override RowIdentifier CreateRowIdentifier()
        {
            return new CustomizedRowIdentifier();
        }

        #endregion
    }
}
