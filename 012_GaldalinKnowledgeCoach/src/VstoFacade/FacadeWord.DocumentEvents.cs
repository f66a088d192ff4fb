/*
 * Handles Word events for a workpaper document and keeps the server-side workpaper in step with
 * what the user edits. When a content control is left, the exit handler reads and normalises its
 * text. For OpenXML cells it swaps in paragraph XML. It checks any business rule, updates the
 * in-memory WordTable and sends the value through ClientServices.UpdateCell. Selection,
 * activation, double-click and paragraph selection handlers refresh ribbon state, tips and
 * notifications, and push edited paragraphs to the server. Shared state lives in GlobalVariables
 * (floatie flags, CellDataElementSelectionIDs) and WorkpaperHelper.WorkPaperPreRefreshState, which
 * RefreshRecieveCompleted consumes and resets once a refresh ends.
 */
using Microsoft.Office.Interop.Word;
using Microsoft.Office.Tools.Word;
using Galdalin.CommonLibrary;
using Galdalin.CommonLibrary.ComInterfaces;
using Galdalin.CommonLibrary.Tracing;
using Galdalin.KnowledgeCoach.ControlLibrary;
using Galdalin.KnowledgeCoach.DataObjects;
using Galdalin.KnowledgeCoach.Interface;
using Galdalin.KnowledgeCoach.OpenXMLWordRenderer;
using Galdalin.KnowledgeCoach.Services;
using Galdalin.KnowledgeCoach.UserControl;
using Galdalin.KnowledgeCoach.Word;
using Galdalin.KnowledgeCoach.Word.BusinessLogic;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Threading;
using MSWord = Microsoft.Office.Interop.Word;
using WordTools = Microsoft.Office.Tools.Word;

namespace  Galdalin.KnowledgeCoach.VstoFacade
{

    /// <summary>
    /// A facade class to interface KC work paper with the VSTO Word Workpaper Document
    /// </summary>
    public partial class FacadeWord : IWorkpaperUI, IWorkPaperData, IWordCallback, IRefreshableWorkpaper, IWorkpaper
    {
       /// <summary>
       /// Runs when the user leaves a content control. The edit is saved only when the control is
       /// the one recorded as selected, in the recorded row, and no floatie is open. Setting cancel
       /// to true keeps the cursor inside the control. Every path, early returns included, passes
       /// through the finally block, which resets the entry flag and records the exited control.
       /// </summary>
       public void WorkPaperDocument_ContentControlOnExit(MSWord.ContentControl contentControl, ref bool cancel)
        {
            // The timer label joins the document name, the control tag and the current text, so
            // timing traces show which cell was left and with what content.
            using (new FunctionTimer(WorkPaperDocument.Name + " : " + contentControl.Tag + " : '" + (contentControl.Range != null ? contentControl.Range.Text : "") + "'"))
            {
                try
                {
                    // Reset on every exit, before any of the early returns below.
                    doNotShowFloatie = false;

                    // In the startup process, this method might be called incorrectly.  We want ignore these calls!
                    if (!IsStartupHandlerFinished)
                    {
                        GaldalinTrace.WriteLine("Document is starting up.  Skipping WorkPaperDocument_ContentControlOnExit()...");
                        return;
                    }

                    // The undo stack is cleared here and again in the finally block, so neither
                    // the user's edit nor the handler's own SetText rewrites remain undoable once
                    // the control is left.
                    WorkPaperDocument.UndoClear();

                    // Data entry cells and sign-off cells have their own exit logic; when either
                    // helper returns true the generic save below is skipped, though the finally
                    // block still runs.
                    if (OnExitDataEntryCell(contentControl))
                    {
                        return;
                    }
                    if (OnExitSignoffCell(contentControl))
                    {
                        return;
                    }

                    WordLibrary.RemoveMacroButtons(contentControl);

                    // Stays true while the exit is processed and is set back to false in the
                    // finally block.
                    ContentControlExiting = true;
                    WordWorkpaperElement lastSelectedElement = null;

                    GlobalVariables.TraceFloatieState();

                    // Required-text check: applies only when a pre-refresh state exists, no
                    // refresh is running, and the cell data forbids blanks. It trims the text of
                    // SelectedContentControl, so whitespace-only text counts as empty and keeps
                    // the user in the control.
                    if (WorkpaperHelper.WorkPaperPreRefreshState != null && WorkpaperHelper.WorkPaperPreRefreshState.IsRefreshing != true && m_CellData != null && m_CellData.CanBeBlank == false)
                    {
                        if (string.IsNullOrEmpty(SelectedContentControl.Range.Text.Trim()))
                        {
                            System.Windows.Forms.MessageBox.Show("You must enter the description for your program step");
                            cancel = true;
                            return;
                        }
                    }
                    // Save guard: every condition must hold, the tag must match the selected
                    // control, and the row bookmark must match the recorded selection IDs;
                    // otherwise nothing is saved and only the finally block runs.
                    if (GlobalVariables.FloatieDisplaying == false
                        &&
                        GlobalVariables.IsFloatieWarningMsgShowing == false
                        &&
                        SelectedContentControl != null
                        &&
                       SelectedContentControl.Tag == contentControl.Tag
                        &&
                        GlobalVariables.CellDataElementSelectionIDs != null
                        &&
                        GlobalVariables.CellDataElementSelectionIDs.RowBookMarkID.IsStringEqual(contentControl.RowBookMarkID())
                       )
                    {
                        ProcessKTInfoXML();

                        string s = string.Empty;
                        string actualText = string.Empty;

                        // Word's manual line break (\v) and paragraph mark (\r) both become \n, so
                        // "a\vb\rc" is compared and saved as "a\nb\nc".
                        if (!string.IsNullOrEmpty(contentControl.Range.Text))
                        {
                            s = WordLibrary.GetValueFromTextRange(contentControl).Trim();
                            s = s.Replace('\v', '\n');
                            s = s.Replace('\r', '\n');
                        }

                        // actualText keeps the plain normalised text before any prompt restore or
                        // OpenXML conversion; it is what plain cells save and what follows the
                        // ACTUALTEXT# marker.
                        actualText = s;

                        // Bug #: 74891 - No data entry text on if user clears cell
                        if (m_CellData != null && m_CellData.IsDataEntry)
                        {
                            if (s == null || s.Trim() == string.Empty)
                            {
                                if (contentControl.Range.Text != m_CellData.Text)
                                {
                                    WordLibrary.SetText(contentControl.Range, m_CellData.Text);
                                }
                                // Bug #67166 - SetText may cause control to be removed if empty string
                                s = WordLibrary.GetValueFromTextRange(contentControl).Trim();
                            }
                        }

                        GaldalinTrace.WriteLine("ContentControl text has changed");

                        // For OpenXML cells, s is replaced by the paragraph XML taken from the
                        // range's WordOpenXML. The plain text stays in actualText.
                        if (m_CellData != null && !string.IsNullOrEmpty(s))
                        {
                            // At the moment, it seems that doing the read of 
                            // wordOpenXML before the WriteLine causes the user's edited text 
                            // to be discarded and replace with the default text.
                            if (m_CellData.ContentFormatType == ContentFormatTypes.OPENXML || m_CellData.Text.StartsWith("OPENXML#"))
                            {
                                GaldalinTrace.WriteLine("ContentFormatTypes.OpenXML");

                                string xml = string.Empty;
                                try
                                {
                                    xml = contentControl.Range.WordOpenXML;
                                }
                                catch (Exception ex)
                                {
                                    GaldalinTrace.WriteLine("Exception calling contentControl.Range.WordOpenXML");
                                    GaldalinTrace.WriteException(ex);
                                    // The rethrow lands in the outer catch, which traces it again
                                    // and lets the handler finish through the finally block
                                    // without cancelling the exit.
                                    throw;
                                }

                                s = WorkpaperHelper.GetRangeParagraphXML(xml, WorkPaperDocument.Bookmarks.Count);
                            }
                        }

                        // A control with no cell data is treated as editable.
                        bool isEditable = m_CellData != null ? m_CellData.IsEditable : true;

                        // The save runs only when the text differs from m_lastContentControlText
                        // under CommonFunctions.CompareText and the cell is editable; otherwise
                        // only the lock state is restored.
                        if (!CommonFunctions.CompareText(s, m_lastContentControlText)
                            && isEditable)
                        {
                            lastSelectedElement = SelectedElement;
                            // SelectedElement is the save target unless it is null, or its
                            // trimmed, case-insensitive bookmark name differs from a non-empty
                            // recorded TableBookMarkID; then the table is looked up in TableList
                            // by that bookmark name.
                            if (SelectedElement == null || (GlobalVariables.CellDataElementSelectionIDs.TableBookMarkID.Trim().Length > 0
                                && SelectedElement.ElementBookmarkName.Trim().ToUpper() != GlobalVariables.CellDataElementSelectionIDs.TableBookMarkID.Trim().ToUpper()))
                            {
                                var selection = GlobalVariables.CellDataElementSelectionIDs;
                                lastSelectedElement = TableList.Find(table => table.ElementBookmark.Name.IsStringEqual(selection.TableBookMarkID));
                            }

                            // Bug #: 125971
                            if (IsBusinessRuleRulePresent(m_BinderID, m_WorkpaperInstanceId, GlobalVariables.CellDataElementSelectionIDs.CellID))
                            {
                                if (WordLibrary.ValidateUserEntry(m_BinderID,
                                    m_WorkpaperInstanceId,
                                    GlobalVariables.CellDataElementSelectionIDs.TableID,
                                    GlobalVariables.CellDataElementSelectionIDs.RowID,
                                    GlobalVariables.CellDataElementSelectionIDs.CellID,
                                    s) == false)
                                {
                                    if (contentControl.Range.Text != m_CellData.Text)
                                    {
                                        WordLibrary.SetText(contentControl.Range, m_CellData.Text);
                                    }

                                    SetStateOnExit();
                                    return;
                                }
                            }

                            // Bug id: 63926. If it is refresh research, don't call to update the cell, as we just need to refresh the paragraph
                            if (IsRefreshResearch == false)
                            {
                                if (m_CellData != null && !string.IsNullOrEmpty(s))
                                {
                                    if (m_CellData.ContentFormatType == ContentFormatTypes.OPENXML || m_CellData.Text.StartsWith("OPENXML#"))
                                    {
                                        ((WordTable)lastSelectedElement).UpdateCellText(GlobalVariables.CellDataElementSelectionIDs.RowBookMarkID, GlobalVariables.CellDataElementSelectionIDs.CellID, s, true);
                                    }
                                    else
                                    {
                                        ((WordTable)lastSelectedElement).UpdateCellText(GlobalVariables.CellDataElementSelectionIDs.RowBookMarkID, GlobalVariables.CellDataElementSelectionIDs.CellID, actualText);
                                    }
                                }
                                else
                                {
                                    ((WordTable)lastSelectedElement).UpdateCellText(GlobalVariables.CellDataElementSelectionIDs.RowBookMarkID, GlobalVariables.CellDataElementSelectionIDs.CellID, actualText);
                                }

                            }

                            // When s contains "OPENXML#", the plain text is appended after
                            // "ACTUALTEXT#", so the server gets both forms in one string, e.g.
                            // "<xml…>ACTUALTEXT#line1\nline2".
                            string newText = s;
                            if (newText.Contains("OPENXML#"))
                            {
                                newText = newText + "ACTUALTEXT#" + actualText;
                            }

                            GaldalinTrace.WriteLine("----------------- Calling Update Cell  -----------------");
                            GaldalinTrace.WriteLine("    tableId         : " + GlobalVariables.CellDataElementSelectionIDs.TableID.ToString());
                            GaldalinTrace.WriteLine("    rowId           : " + GlobalVariables.CellDataElementSelectionIDs.RowID.ToString());
                            GaldalinTrace.WriteLine("    cellContentId   : " + GlobalVariables.CellDataElementSelectionIDs.CellID.ToString());
                            GaldalinTrace.WriteLine("    currentText     : " + newText.ToString());
                            GaldalinTrace.WriteLine("----------------------------------------------------------");

                            // The row ID is stored in the shared pre-refresh state before the
                            // server call, so the refresh that follows the update can use it.
                            WorkpaperHelper.WorkPaperPreRefreshState.LastSelectedRowID = GlobalVariables.CellDataElementSelectionIDs.RowID;
                            ClientServices.UpdateCell(m_BinderID, m_WorkpaperInstanceId, GlobalVariables.CellDataElementSelectionIDs.TableID, GlobalVariables.CellDataElementSelectionIDs.RowID, GlobalVariables.CellDataElementSelectionIDs.CellID, newText);
                            // Timestamp of the most recent cell update sent to the server.
                            GlobalVariables.UpdateCellTimer = System.DateTime.Now;

                            // Unlocks the controls in the first table cell of the range, then
                            // restores them using the returned list of controls that were locked.
                            var lockedCCs = WordLibrary.UnlockContentControlInRange(contentControl.Range.Cells[1].Range);
                            WordLibrary.RestoreControlStateInRange(contentControl.Range.Cells[1].Range, lockedCCs);

                        }
                        else
                        {
                            // Try to restore the lock state
                            var lockedCCs = WordLibrary.UnlockContentControlInRange(contentControl.Range.Cells[1].Range);
                            WordLibrary.RestoreControlStateInRange(contentControl.Range.Cells[1].Range, lockedCCs);
                        }

                        // After saving, a data entry cell is reset to its DataEntryText whatever
                        // the user typed, so the cell again shows its entry prompt.
                        if (m_CellData != null && m_CellData.IsDataEntry && contentControl.Range.Text != m_CellData.DataEntryText)
                        {
                            WordLibrary.SetText(contentControl.Range, m_CellData.DataEntryText);
                        }

                        if (m_kcRibbon != null)
                        {
                            m_kcRibbon.InvalidateDiagnosticsButtons();
                        }

                        // For data entry cells the pre-refresh state is flagged as a row inserted
                        // above, for use by the next refresh.
                        if (m_CellData != null && m_CellData.IsDataEntry)
                        {
                            WorkpaperHelper.WorkPaperPreRefreshState.IsRowInserted = true;
                            WorkpaperHelper.WorkPaperPreRefreshState.IsRowInsertedAbove = true;
                        }

                        // Column index of the selected control's cell, kept for later navigation.
                        lastColumnIndex = SelectedContentControl.Range.Cells[1].ColumnIndex;
                        SetStateOnExit();
                    }
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                }
                finally
                {
                    // Nested try so a COM failure while resetting state is only traced and never
                    // escapes into Word's event.
                    try
                    {
                        GlobalVariables.ContentControlentered = false;
                        if (contentControl.Range.Text != null && contentControl.Range.Text.Length > 0)
                        {
                            // An unlocked control holding only whitespace is emptied; locked
                            // controls keep their text.
                            if (contentControl.Range.Text.Trim() == string.Empty && !contentControl.LockContents)
                            {
                                WordLibrary.SetText(contentControl.Range, "");
                            }
                        }
                        // Records the ID and raw text of the control just left.
                        FocusedContentControl.ID = contentControl.ID;
                        FocusedContentControl.Text = contentControl.Range.Text;
                        ContentControlExiting = false;

                        WorkPaperDocument.UndoClear();
                    }
                    catch (Exception ex)
                    {
                        GaldalinTrace.WriteException(ex);
                    }
                }
            }
        }

        /// <summary>
        /// During a refresh this handler does nothing. Otherwise the ribbon and content-control
        /// selection are updated before the Word-exiting check, so they still run while Word
        /// closes. Tips and risk/diagnostic buttons are updated only when no floatie or floatie
        /// warning is showing.
        /// </summary>
        public void WorkPaperDocument_SelectionChange(object sender, SelectionEventArgs e)
        {
            try
            {
                if (RefreshInProgress == true)
                    return;

                if (m_kcRibbon != null)
                {
                    m_kcRibbon.invalidateRibbon();
                }

                // Runs before the exit and floatie checks so the cell's control selection follows
                // every selection change.
                SelectContentControlForCell(e);

                if (IsWordExiting == true)
                {
                    GaldalinTrace.WriteLine("Word is exiting.");
                    return;
                }

                // Any open floatie is closed before the flags below are read.
                EnsureFloatieClose();

                try
                {
                    if (GlobalVariables.FloatieDisplaying == true)
                    {
                        GaldalinTrace.WriteLine("Floatie is displaying.");
                        return;
                    }
                    if (GlobalVariables.IsFloatieWarningMsgShowing == true)
                    {
                        GaldalinTrace.WriteLine("Floatie warning is showing.");
                        return;
                    }

                    ShowTipsWhenPaneIsOpen();

                    if (m_kcRibbon != null)
                    {
                        m_kcRibbon.InvalidateRiskButtons();
                        m_kcRibbon.InvalidateDeleteRiskButton(isEdit);
                        m_kcRibbon.InvalidateDiagnosticsButtons();
                    }
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }
        /// <summary>
        /// Handles document activation. Paste format options are applied first, even when Word is
        /// exiting.
        /// </summary>
        public void WorkPaperDocument_ActivateEvent(object sender, WindowEventArgs e)
        {
            using (new FunctionTimer())
            {
                try
                {
                    WordLibrary.SetPasteFormatOptions(WorkPaperDocument.Application);
                    if (IsWordExiting == true)
                    {
                        GaldalinTrace.WriteLine("Word is exiting. Skipping WorkPaperDocument_ActivateEvent...");
                        return;
                    }
                    // During startup, activation is skipped only when the named HKCU registry
                    // value is true; with its default of false, activation proceeds.
                    if (IsStartupHandlerFinished == false)
                    {
                        if (RegistryHelper.GetBoolSafely(RegKeys.HKCU_WM, "61417_NoActivateEvent", false))
                        {
                            GaldalinTrace.WriteLine("Document is starting up.  Skipping WorkPaperDocument_ActivateEvent()...");
                            return;
                        }
                    }
                    if (m_diagnosticActionPane != null)
                    {
                        this.DiagnosticPaneController.SetWorkPaperName(WorkPaperDocument.ActiveWindow.Caption);
                    }
                    // Without the editor setting, a refresh resume/suspend pair runs. When the
                    // floatie flag is set, the pair runs only if automatic refresh is on for this
                    // active document, and the flag is cleared.
                    if (bIsEditorSettingSet == false)
                    {
                        if (m_FloatieOn == true)
                        {
                            if (QueryAutomaticRefreshState())
                            {
                                ResumeRefresh();
                                SuspendRefresh();
                            }
                            m_FloatieOn = false;
                        }
                        else
                        {
                            ResumeRefresh();
                            SuspendRefresh();
                        }
                    }

                    // The impact notification is recreated when it was never shown or has been
                    // disposed; otherwise the existing window is brought to the front.
                    if (m_ImpactNotification == null || m_ImpactNotification.IsDisposed)
                    {
                        ShowImpactNotifcation();
                    }
                    else
                    {
                        m_ImpactNotification.BringToFront();
                    }
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                }
            }
        }
        /// <summary>
        /// After the list item form closes, the cursor is placed as a collapsed range two
        /// characters before the end of the second cell of the selected row's bookmark; with a cell
        /// ending at 150 the caret lands at 148.
        /// </summary>
        public void m_ListItemUI_FormClosed(object sender, System.Windows.Forms.FormClosedEventArgs e)
        {

            try
            {
                // Get the workpaper position before interacting with the pane form.
                // While interacting with the pane form, the document gets deactivated.
                // In this (suspended) state, any call to WordWorkpaper will fail, because
                // the underlying VSTO document gets disposed.

                // Select the start of the Response cell
                object rangeObject;
                MSWord.Bookmark bookmark = null;
                // A missing bookmark makes the next line throw; the exception is traced and the
                // cursor is not moved.
                bookmark = WordLibrary.GetBookmark(WorkPaperDocument.Bookmarks, m_selectedRowBookmarkID);
                rangeObject = bookmark.Range.Cells[2].Range.End - 2;
                WorkPaperDocument.Range(ref rangeObject, ref rangeObject).Select();
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }
       /// <summary>
       /// On deselecting a "PR_" paragraph, nothing is sent when the stored text matches the
       /// current text (trimmed, case-insensitive). Otherwise the paragraph XML is sent to the
       /// server, but only when no text was stored or the XML differs from the server's Text.
       /// m_selectedParagraphText is set by the selection handler below.
       /// </summary>
       public void m_WordWorkpaper_OnWrodElementDeselected(WordWorkpaperElement element)
        {
            try
            {
                // In the startup process, this method might be called incorrectly.  We want ignore these calls!
                if (!IsStartupHandlerFinished)
                {
                    return;
                }

                WordParagraph paragraph = element as WordParagraph;

                if (paragraph != null)
                {
                    if (paragraph.ElementBookmark != null)
                    {
                        if (element.ElementBookmark.Name.StartsWith("PR_"))
                        {
                            if (string.IsNullOrEmpty(m_selectedParagraphText) || m_selectedParagraphText.Trim().ToUpper() != element.ElementBookmark.Range.Text.Trim().ToUpper())
                            {
                                string pragraphID = WordLibrary.GetUIElementIdFromBookmarkName(element.ElementBookmark.Name, UIElementType.Paragraph);

                                GenericData genricData = ClientServices.GetParagraphData(this.m_BinderID, m_WorkpaperInstanceId, pragraphID);

                                string s = WorkpaperHelper.GetRangeParagraphXML(element.ElementBookmark.Range.WordOpenXML, WorkPaperDocument.Bookmarks.Count);

                                if (string.IsNullOrEmpty(m_selectedParagraphText) || !CommonFunctions.CompareText(s, genricData.Text))
                                    Galdalin.KnowledgeCoach.Services.ClientServices.UpdateParagraph(m_BinderID, m_WorkpaperInstanceId, genricData.Id, s);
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
        /// During startup the double-click is cancelled. Bookmarks whose trimmed, upper-cased name
        /// starts with "WPR" open the workpaper reference when a licence is available. Without a
        /// licence, only a trace line is written and the double-click is not cancelled.
        /// </summary>
        public void addedBookMark_BeforeDoubleClick(object sender, WordTools.ClickEventArgs e)
        {
            try
            {
                if (!IsStartupHandlerFinished)
                {
                    e.Cancel = true;
                    return;
                }
                WordTools.Bookmark bmk = (WordTools.Bookmark)sender;

                if (bmk.Name.Trim().ToUpper().StartsWith("WPR"))
                {
                    if (!Factory.GetLicenceCheck().IsLicenceAvailable(KCLicenceCheckModule.WPRefernce, true))
                    {
                        GaldalinTrace.WriteLine("Warning! No licence available open the work paper reference");
                        return;
                    }

                    OpenWorkPaperReference(bmk.Name);
                }

            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }

        }

        /// <summary>
        /// When a paragraph becomes selected, a "PR_" bookmark loads its paragraph data and stores
        /// its trimmed text for the deselection handler. Tips come from the paragraph's TipSource
        /// or, if empty, from the element template with the same ID. Non-paragraph elements only
        /// refresh the ribbon's roll-forward settings.
        /// </summary>
        public void m_WordWorkpaper_OnWordSelectedTableChanged(WordWorkpaperElement element)
        {
            try
            {
                // In the startup process, this method might be called incorrectly.  We want ignore these calls!
                if (!IsStartupHandlerFinished)
                {
                    return;
                }

                if (element is WordParagraph)
                {
                    string pragraphID = WordLibrary.GetUIElementIdFromBookmarkName(element.ElementBookmark.Name, UIElementType.Paragraph);

                    if (element.ElementBookmark.Name.StartsWith("PR_"))
                    {
                        m_paragraphdata = ClientServices.GetParagraphData(this.m_BinderID, m_WorkpaperInstanceId, pragraphID);
                        m_selectedParagraphText = element.ElementBookmark.Range.Text.Trim();
                    }

                    string contentInfoExpression = ClientServices.GetContentInfoExpression(this.m_BinderID, m_WorkpaperInstanceId);
                    string ruleInfoExpression = ClientServices.GetRuleInfoExpression(this.m_BinderID, m_WorkpaperInstanceId, this.SelectedTableId, this.SelectedRowId);
                    // m_paragraphdata keeps the last loaded paragraph, so a non-"PR_" paragraph
                    // reuses the previous paragraph's tip source.
                    string ontext = m_paragraphdata.TipSource;

                    if (string.IsNullOrEmpty(ontext))
                    {
                        var template = this.WorkpaperDefinitionWithData.ElementTemplates.Find(p => p.ElementId.IsStringEqual(pragraphID));
                        if (template != null && template != null)
                        {
                            ontext = template.TipExpression;
                        }
                    }

                    if (m_paragraphdata != null && !string.IsNullOrEmpty(ontext))
                    {
                        ShowTips(ontext, contentInfoExpression, ruleInfoExpression, TipCategory.Main);
                        // Bug #: 75473: Track the last seltected tips menu
                        m_preveSelectedTipCategory = TipCategory.Main;
                    }
                }
                else if (m_kcRibbon != null)
                {
                    m_kcRibbon.InvalidateViewRFSettings();
                }

            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }
         /// <summary>
         /// Releases the nw handle before asking the floatie to close. Unlike the other handlers
         /// here, exceptions are rethrown after tracing.
         /// </summary>
         public void floatieUI_Deactivate(object sender, EventArgs e)
        {
            using (new FunctionTimer())
            {
                try
                {
                    if (floatieUI != null)
                    {
                        // Bug #: 75204: To capture the mouse wheel message
                        nw.ReleaseHandle();
                        this.floatieUI.HandleFloatieClose();
                    }
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                    throw;
                }
            }
        }

        /// <summary>
        /// Runs ForceTemplatesToSavedTrue when the document closes; failures are traced so the
        /// close continues.
        /// </summary>
        public void ThisDocument_CloseEvent()
        {
            using (new FunctionTimer(this.WorkPaperDocument.FullName.ToString()))
            {
                try
                {
                    ForceTemplatesToSavedTrue();
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                }
            }
        }

        // Bug #: 67287: Selection node is invalid
        public bool QueryActiveDocumentAutomaticRefreshStateCall()
        {
            // Runs QueryAutomaticRefreshState through m_UIDis, waits for its result and casts it
            // to bool. Any failure in the marshalled call yields false.
            try
            {
                return (bool)m_UIDis.Invoke(new DelegateAutomativeRefreshState(this.QueryAutomaticRefreshState));
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                return false;
            }

        }

        /// <summary>
        /// Same marshalling for QueryActiveDocument; a failure returns false rather than throwing
        /// to the caller.
        /// </summary>
        public bool QueryActiveDocumentCall()
        {
             try
                {
                 return (bool)m_UIDis.Invoke(new DelegateQueryActiveDocument(this.QueryActiveDocument));
                }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                return false;
            }
        }

        /// <summary>
        /// Traced wrapper around UndoClear, used at the end of refresh completion.
        /// </summary>
        public void ClearUndoOptions()
        {
            try
            {
                WorkPaperDocument.UndoClear();
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }
        /// <summary>
        /// Wraps a Word bookmark in a VSTO bookmark control only if no control with that name
        /// exists, so a bookmark gets at most one control, one double-click handler and one entry
        /// in listControlBookmarks.
        /// </summary>
        public void CreateBookMarkControl(MSWord.Bookmark wordBookMark)
        {
            try
            {
                if (!WorkPaperDocument.Controls.Contains(wordBookMark.Name))
                {
                    GaldalinTrace.WriteLine("Creating Book mark Control for bookmark ID: " + wordBookMark.Name);
                    WordTools.Bookmark bookMark = WorkPaperDocument.Controls.AddBookmark(wordBookMark, wordBookMark.Name);
                    bookMark.BeforeDoubleClick += new WordTools.ClickEventHandler(addedBookMark_BeforeDoubleClick);
                    listControlBookmarks.Add(bookMark);
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }
        /// <summary>
        /// Writes straight to Word's status bar without a try block, so a COM failure reaches the
        /// caller.
        /// </summary>
        public void LogToStatusBar(string statusBarText)
        {
            WorkPaperDocument.Application.StatusBar = statusBarText;
        }

        /// <summary>
        /// Every context menu command is reported as enabled.
        /// </summary>
        public bool GetMenuCommandEnbledState(ContextMenuCommands command)
        {
            try
            {
                return true;
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                throw;
            }
        }

        /// <summary>
        /// Returns null when there is no roll-forward summary. Otherwise it returns the indexes
        /// whose ElementID matches tableId case-insensitively, which may be an empty list. For
        /// entries [T1, T2, t1] and "T1" the result is [0, 2].
        /// </summary>
        public List<int> GetCustomizationIndexesForTable(string tableId)
        {
            try
            {
                List<int> indexs = null;
                if (m_RollforwardSummary != null && m_RollforwardSummary.Count > 0)
                {
                    indexs = new List<int>();
                    for (int i = 0; i < this.m_RollforwardSummary.Count; i++)
                    {
                        var child = this.m_RollforwardSummary[i];
                        if (child != null && child.ElementID.ToUpper() == tableId.ToUpper())
                        {
                            indexs.Add(i);
                        }
                    }
                }
                return indexs;
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                throw;
            }
        }

        /// <summary>
        /// Returns the last index whose RowID equals rowId exactly (case-sensitive), or -1 if none
        /// matches. For [R1, R2, R1] and "R1" the result is 2.
        /// </summary>
        public int GetRowCustomizationIndex(string rowId)
        {
            try
            {
                int index = -1;
                if (m_RollforwardSummary != null && m_RollforwardSummary.Count > 0)
                {
                    for (int i = 0; i < this.m_RollforwardSummary.Count; i++)
                    {
                        var child = this.m_RollforwardSummary[i];
                        if (child != null && child.RowID == rowId)
                        {
                            index = i;
                        }
                    }
                }
                return index;
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                throw;
            }

        }

        /// <summary>
        /// True when this workpaper's name equals the active document's name, trimmed and
        /// case-insensitive; any failure reading either name returns false.
        /// </summary>
        public bool QueryActiveDocument()
        {
            try
            {
                if (WorkPaperDocument.Name.Trim().ToUpper() == WorkPaperDocument.Application.ActiveDocument.Name.Trim().ToUpper())
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                return false;
            }
        }

        /// <summary>
        /// Uses the same active-document comparison; only the active workpaper reports its
        /// AutomaticRefresh value, and every other case returns false.
        /// </summary>
        public bool QueryAutomaticRefreshState()
        {
            try
            {
                if (WorkPaperDocument.Name.Trim().ToUpper() == WorkPaperDocument.Application.ActiveDocument.Name.Trim().ToUpper())
                {
                    return AutomaticRefresh;
                }
                else
                {
                    return false;
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                return false;
            }
        }

        /// <summary>
        /// Runs the refresh completion steps synchronously on the thread owned by m_UIDis.
        /// </summary>
        public void RefreshThroughUICompleted()
        {
            m_UIDis.Invoke(new Action(RefreshCompletedCalledThroughUIThread));
        }

        /// <summary>
        /// Order matters: the interface's RefreshCompleted runs first, then the local completion
        /// work, then the timing log. A throw from RefreshRecieveCompleted is traced here and skips
        /// the timing log.
        /// </summary>
        public void RefreshCompletedCalledThroughUIThread()
        {
            try
            {
                ((IRefreshableWorkpaper)this).RefreshCompleted();
                RefreshRecieveCompleted();
                LogTimeSpan();
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        /// <summary>
        /// Logs the seconds elapsed since GlobalVariables.Timer; a timer set 2.5 seconds earlier
        /// logs "2.5 Sec".
        /// </summary>
        public void LogTimeSpan()
        {
            try
            {
                TimeSpan ts = System.DateTime.Now - GlobalVariables.Timer;
                GaldalinTrace.WriteLine("Timer: (Word Refresh):   " + ts.TotalSeconds + " Sec");
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }


        /// <summary>
        /// Clearing RefreshInProgress first lets SelectionChange handle events again. Selection is
        /// restored only while customization is incomplete, with m_refreshCompleted true just for
        /// that call. Bookmark controls and roll-forward are then rebuilt and the pre-refresh state
        /// reset. The new selection IDs are written after the reset, seeding the next refresh.
        /// Protection, screen refresh and the undo clear follow.
        /// </summary>
        public void RefreshRecieveCompleted()
        {
            try
            {
                RefreshInProgress = false;
                bool isRangeSeletcied = false;
                WorkpaperHelper.WorkPaperPreRefreshState.LogState();

                if (CheckForCustomizationComplete(false) == false)
                {
                    m_refreshCompleted = true;
                    isRangeSeletcied = SelectRangeAfterRefresh();
                    m_refreshCompleted = false;
                }
                CreateBookMarkControl();
                RefreshRollForward();
                // The reset must come after the selection restore that reads this state and before
                // the new selection IDs are stored into it.
                WorkpaperHelper.WorkPaperPreRefreshState.Reset();
                if (isRangeSeletcied == true)
                {
                    ElementSelection elementSelectionIDs = WordLibrary.GetElementSelectionIDs(WorkPaperDocument.Application.Selection, this);
                    WorkpaperHelper.WorkPaperPreRefreshState.LastSelectedTableID = elementSelectionIDs.TableID;
                    WorkpaperHelper.WorkPaperPreRefreshState.LastSelectedContentControlID = elementSelectionIDs.CellID;
                }
                CheckAndApplyDocumentProtection();
                ResumeWordScreenRefresh();
                ClearUndoOptions();

                m_selectedTableID = string.Empty;
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                // The rethrow reaches RefreshCompletedCalledThroughUIThread, which traces it
                // again.
                throw;
            }
        }
    }
}
