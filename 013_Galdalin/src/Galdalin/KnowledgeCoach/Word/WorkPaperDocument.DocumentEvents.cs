using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Microsoft.Office.Tools.Word;
using Microsoft.VisualStudio.Tools.Applications;
using Microsoft.VisualStudio.Tools.Applications.Runtime;
using System.Threading;

using Microsoft.Win32;

using Galdalin.CommonLibrary;
using Galdalin.KnowledgeCoach.Word.BusinessLogic;
using Galdalin.KnowledgeCoach.Services;
using Galdalin.KnowledgeCoach.Interface;


using Galdalin.KnowledgeCoach.OpenXMLWordRenderer;
using Galdalin.KnowledgeCoach.DataObjects;

using Galdalin.KnowledgeCoach.ControlLibrary;
using Galdalin.KnowledgeCoach.UserControl;

using Galdalin.KnowledgeCoach.DataObjects.ProjectPlanner;
using Galdalin.CommonLibrary.Tracing;
using Galdalin.KnowledgeCoach.Word.Forms;

using Microsoft.Office.Interop.Word;
using ContentControl = Microsoft.Office.Interop.Word.ContentControl;
using Galdalin.KnowledgeCoach.Interface.ErrorHandling;
using Galdalin.KnowledgeCoach.OpenXmlAPI.ResearchPopup;
using SelectionEventArgs = Microsoft.Office.Tools.Word.SelectionEventArgs;

namespace Galdalin.KnowledgeCoach.Word
{
    public partial class WorkPaperDocument
    {
        /// <summary>
        /// Runs when the user leaves a content control. It saves the cell only when no floatie or
        /// floatie warning is up and the exiting control matches the current selection; otherwise
        /// only the finally block's bookkeeping runs. Setting cancel to true keeps the cursor in
        /// the control.
        /// </summary>
        private void WorkPaperDocument_ContentControlOnExit(ContentControl contentControl, ref bool cancel)
        {
            // The timer label joins the document name, the control tag and the control's current
            // text so each exit can be told apart in the trace.
            using (var functionTimer = new FunctionTimer(Name + " : " + contentControl.Tag + " : '" + (contentControl.Range == null ? "'" : contentControl.Range.Text)))
            {
                try
                {
                    //Start - 93782 : Usage of 'Tips' pane and Research popup when exiting the cells 
                    doNotShowFloatie = false;
                    //End - 93782

                    // Check to make sure we aren't resetting tags just because Word is starting up. 
                    if (!IsStartupHandlerFinished && RegistryHelper.GetBoolSafely(RegKeys.HKCU_WM, "61417_NoContentControlOnExit", false))
                    {
                        // The early skip applies only while startup is unfinished and the per-user
                        // registry flag is set; with the flag absent, GetBoolSafely returns false
                        // and the handler runs as usual.
                        GaldalinTrace.WriteLine("Document is starting up.  Skipping WorkPaperDocument_ContentControlOnExit()...");
                        return;
                    }

                    // The undo history is cleared on entry and again in the finally block, so an
                    // exit is bracketed by two clears whichever path returns.
                    Document.UndoClear();

                    // Data-entry and sign-off cells have their own exit handlers; when either
                    // reports it handled the control, the generic save below is skipped, though
                    // the finally block still runs.
                    if (OnExitDataEntryCell(contentControl))
                        return;

                    // we are done with data entry handler we will only track content of contentControl here
                    if (OnExitSignoffCell(contentControl))
                        return;

                    WordLibrary.RemoveMacroButtons(contentControl);

                    // A repeated exit from the same control whose text still equals the text
                    // recorded by the previous exit's finally block is ignored, so an unchanged
                    // cell is not sent to the server twice.
                    if (OnExitingRepeatedly(contentControl) && WordLibrary.IsSameRangeText(contentControl.Range, FocusedContentControl.Text))
                    {
                        return;
                    }

                    // Global Variable to track on Exit of contenet control 
                    ContentControlExiting = true;
                    // Holds the table element whose cell cache is updated; it starts as the
                    // selected element and may be replaced by a lookup on the table bookmark.
                    WordWorkpaperElement newElement = null;
                    GlobalVariables.TraceFloatieState();
                    // A mandatory description is enforced only outside a refresh and only for
                    // cells whose data says they cannot be blank; whitespace-only text counts as
                    // empty. Note that it checks the selected control's text, not the exiting
                    // control's.
                    if (WorkpaperHelper.WorkPaperPreRefreshState != null && !WorkpaperHelper.WorkPaperPreRefreshState.IsRefreshing && m_CellData != null && !m_CellData.CanBeBlank && string.IsNullOrEmpty(this.SelectedContentControl.Range.Text.Trim()))
                    {
                        MessageBox.Show("You must enter the description for your program step");
                        cancel = true;  // this will resume the focus to the control and save the empty description check.. otherwise it will ignore and check save. 
                        return;
                    }

                    // All of these must hold before anything is saved: no floatie on screen, no
                    // floatie warning, the selected control has the same tag as the exiting one,
                    // and the selection's row bookmark ID equals the row bookmark of the exiting
                    // control.
                    if (!GlobalVariables.FloatieDisplaying 
                        && !GlobalVariables.IsFloatieWarningMsgShowing 
                        && SelectedContentControl != null 
                        && SelectedContentControl.Tag == contentControl.Tag 
                        && GlobalVariables.CellDataElementSelectionIDs != null 
                        && GlobalVariables.CellDataElementSelectionIDs.RowBookMarkID.IsStringEqual(WordLibrary.RowBookMarkID(contentControl)))

                    {
                        ProcessKTInfoXML();

                        // Two copies of the text are kept: textToBeSavedInServer may later become
                        // paragraph XML, while contentControlRangeText keeps the plain text for
                        // the local cache and the ACTUALTEXT part of the save.
                        var textToBeSavedInServer = string.Empty;
                        var contentControlRangeText = string.Empty; ;
                        if (!string.IsNullOrEmpty(contentControl.Range.Text))
                        {
                            textToBeSavedInServer = WordLibrary.GetValueFromTextRange(contentControl).Trim();
                            // Word marks manual line breaks with character 11 and paragraph ends
                            // with character 13; both become '\n', so "a\rb" is stored as "a\nb".
                            textToBeSavedInServer = textToBeSavedInServer.Replace((char)11, '\n');      // 11 is ASCII value on Vertical Tab character
                            textToBeSavedInServer = textToBeSavedInServer.Replace((char)13, '\n');          // 13 is ASCII value on Carriage Return character
                        }

                        contentControlRangeText = textToBeSavedInServer;
                        if (m_CellData != null)
                        {
                            if (m_CellData.IsDataEntry)
                            {
                                // An emptied data-entry cell is refilled with its template text
                                // from m_CellData, and the text is then read back, so a blank
                                // entry never reaches the comparison and save below as an empty
                                // string.
                                if (textToBeSavedInServer == null || textToBeSavedInServer.Trim() == string.Empty)
                                {
                                    if (contentControl.Range.Text != m_CellData.Text)
                                        WordLibrary.SetText(contentControl.Range, m_CellData.Text);

                                    textToBeSavedInServer = WordLibrary.GetValueFromTextRange(contentControl).Trim();

                                }
                            }
                        }

                        Tracing.GaldalinTrace.WriteLine("ContentControl text has changed");
                        if (m_CellData != null)
                        {
                            if (!string.IsNullOrEmpty(textToBeSavedInServer))
                            {
                                // Cells whose format is OpenXML, or whose stored text carries the
                                // OPENXML# prefix, are saved as paragraph XML taken from the range
                                // instead of plain text.
                                if (m_CellData.ContentFormatType == ContentFormatTypes.OpenXML ||
                                    m_CellData.Text.StartsWith("OPENXML#"))
                                {
                                    GaldalinTrace.WriteLine("ContentFormatTypes.OpenXML");
                                    var openxml = string.Empty;
                                    try
                                    {
                                        openxml = contentControl.Range.WordOpenXML;
                                    }
                                    catch (Exception ex)
                                    {
                                        // The failure is logged and rethrown; the outer catch
                                        // swallows it, so nothing is saved for this exit but the
                                        // finally block still runs.
                                        GaldalinTrace.WriteLine("Exception calling contentControl.Range.WordOpenXML");
                                        GaldalinTrace.WriteException(ex);
                                        throw;
                                    }

                                    // The range's full WordOpenXML package is reduced to its
                                    // paragraph XML; the document's bookmark count is passed along
                                    // with it.
                                    textToBeSavedInServer = WorkpaperHelper.GetRangeParagraphXML(openxml, Globals.WorkPaperDocument.Bookmarks.Count);
                                }
                            }
                        }

                        // A cell without cell data is treated as editable, so only an explicit
                        // IsEditable of false blocks the save.
                        var cellIsEditable = (m_CellData != null ? m_CellData.IsEditable : true);
                        // CompareText decides whether the text differs from the value last
                        // recorded for this control; unchanged or read-only cells skip the save
                        // and only restore the control locks in the else branch.
                        if (!CommonFunctions.CompareText(textToBeSavedInServer, m_lastContentControlText) &&
                            cellIsEditable != false)
                        {
                            newElement = (SelectedElement as WordWorkpaperElement);

                            // When there is no selected element, or the selection names a
                            // non-empty table bookmark that differs from the selected element's
                            // bookmark (trimmed, case-insensitive), the table is looked up by that
                            // bookmark in TableList instead.
                            if ((SelectedElement == null || ((GlobalVariables.CellDataElementSelectionIDs.TableBookMarkID.Trim().Length > 0) &&
                                (SelectedElement.ElementBookmarkName.Trim().ToUpper() != GlobalVariables.CellDataElementSelectionIDs.TableBookMarkID.Trim().ToUpper()))))
                            {
                                var selection = this.GlobalVariables.CellDataElementSelectionIDs;
                                var table = this.TableList.Find(table1 => table1.ElementBookmark.Name.IsStringEqual(selection.TableBookMarkID));
                                newElement = table;
                            }

                            // Invalid entries are rolled back to the stored cell text and the exit
                            // state is reset; the method returns before the local cache or the
                            // server is touched.
                            if (!WordLibrary.ValidateUserEntry(m_BinderID, m_WorkpaperInstanceId,
                                this.GlobalVariables.CellDataElementSelectionIDs.TableID,
                                this.GlobalVariables.CellDataElementSelectionIDs.RowID,
                                this.GlobalVariables.CellDataElementSelectionIDs.CellID, textToBeSavedInServer))
                            {
                                if (contentControl.Range.Text != m_CellData.Text)
                                    WordLibrary.SetText(contentControl.Range, m_CellData.Text);

                                // Update the cell tag and variable
                                SetStateOnExit();
                                return;
                            }

                            // During a research refresh the local table cache is left alone, but
                            // the server save below still happens.
                            if (!IsRefreshResearch)
                            {
                                if (m_CellData != null)
                                {
                                    if (!string.IsNullOrEmpty(textToBeSavedInServer))
                                    {
                                        // Only the OpenXML path passes the XML with the final flag
                                        // true; every other branch passes the plain range text
                                        // with false.
                                        if (m_CellData.ContentFormatType == ContentFormatTypes.OpenXML ||
                                            m_CellData.Text.StartsWith("OPENXML#"))
                                        {
                                            ((WordTable)newElement).UpdateCellText(this.GlobalVariables.CellDataElementSelectionIDs.RowBookMarkID,
                                                this.GlobalVariables.CellDataElementSelectionIDs.CellID,
                                                textToBeSavedInServer, true);
                                        }
                                        else
                                        {
                                            ((WordTable)newElement).UpdateCellText(this.GlobalVariables.CellDataElementSelectionIDs.RowBookMarkID,
                                                this.GlobalVariables.CellDataElementSelectionIDs.CellID,
                                                contentControlRangeText, false);
                                        }
                                    }
                                    else
                                    {
                                        ((WordTable)newElement).UpdateCellText(this.GlobalVariables.CellDataElementSelectionIDs.RowBookMarkID,
                                            this.GlobalVariables.CellDataElementSelectionIDs.CellID,
                                            contentControlRangeText, false);
                                    }
                                }
                                else
                                {
                                    ((WordTable)newElement).UpdateCellText(this.GlobalVariables.CellDataElementSelectionIDs.RowBookMarkID,
                                        this.GlobalVariables.CellDataElementSelectionIDs.CellID,
                                        contentControlRangeText, false);
                                }
                            }

                            // We need to take the content stored in the content control cache the changes if it has been changed.
                            // control specifc, it is not normal for excel.
                            var guidDataForSave = textToBeSavedInServer;
                            // OpenXML saves carry the plain text after an ACTUALTEXT# marker, so
                            // for example "OPENXML#<xml>" with text "Total" is sent as
                            // "OPENXML#<xml>ACTUALTEXT#Total".
                            if (guidDataForSave.Contains("OPENXML#"))
                            {
                                guidDataForSave += "ACTUALTEXT#" + contentControlRangeText;
                            }

                            Tracing.GaldalinTrace.WriteLine(@"----------------- Calling Update Cell  -----------------");
                            Tracing.GaldalinTrace.WriteLine(@"    tableId         : " + this.GlobalVariables.CellDataElementSelectionIDs.TableID.ToString());
                            Tracing.GaldalinTrace.WriteLine(@"    rowId           : " + this.GlobalVariables.CellDataElementSelectionIDs.RowID.ToString());
                            Tracing.GaldalinTrace.WriteLine(@"    cellContentId   : " + this.GlobalVariables.CellDataElementSelectionIDs.CellID.ToString());
                            Tracing.GaldalinTrace.WriteLine(@"    currentText     : " + guidDataForSave.ToString());
                            Tracing.GaldalinTrace.WriteLine(@"----------------------------------------------------------");
                            // The row is recorded in the pre-refresh state before the server call
                            // so a later refresh can return the selection to it.
                            WorkpaperHelper.WorkPaperPreRefreshState.LastSelectedRowID = this.GlobalVariables.CellDataElementSelectionIDs.RowID;
                            ClientServices.UpdateCell(m_BinderID, m_WorkpaperInstanceId,
                                this.GlobalVariables.CellDataElementSelectionIDs.TableID,
                                this.GlobalVariables.CellDataElementSelectionIDs.RowID,
                                this.GlobalVariables.CellDataElementSelectionIDs.CellID, guidDataForSave);

                            // Stamps the time of the last cell update in the shared global
                            // variables.
                            Globals.WorkPaperDocument.GlobalVariables.UpdateCellTimer = DateTime.Now;

                            // Unlocking the controls in the cell's range returns their previous
                            // state, which is then restored; the same pair runs whether or not a
                            // save happened.
                            var cl = WordLibrary.UnlockContentControlInRange(contentControl.Range.Cells[1].Range);
                            WordLibrary.RestoreControlStateInRange(contentControl.Range.Cells[1].Range, cl);
                        }
                        else
                        {
                            var cl = WordLibrary.UnlockContentControlInRange(contentControl.Range.Cells[1].Range);
                            WordLibrary.RestoreControlStateInRange(contentControl.Range.Cells[1].Range, cl);
                        }

		                // Data-entry cells display their DataEntryText once the user has left
		                // them, whatever was typed.
		                if (this.m_CellData !=null && m_CellData.IsDataEntry && contentControl.Range.Text != m_CellData.DataEntryText)    
		                   WordLibrary.SetText(contentControl.Range, m_CellData.DataEntryText);

                        if (this.m_kcRibbon != null)
                        {
                            this.m_kcRibbon.InvalidateDiagnosticsButtons();
                        }

                        // Leaving a data-entry cell marks the pre-refresh state as having a row
                        // inserted above, which the next refresh reads.
                        if (this.m_CellData != null && m_CellData.IsDataEntry) //this will not work for read-only cells
                        {
                            WorkpaperHelper.WorkPaperPreRefreshState.IsRowInserted = true;
                            WorkpaperHelper.WorkPaperPreRefreshState.IsRowInsertedAbove = true;
                        }

                        // The column of the selected control's first cell is remembered before
                        // SetStateOnExit resets the exit state.
                        lastColumnIndex = this.SelectedContentControl.Range.Cells[1].ColumnIndex;
                        SetStateOnExit();

                    }
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                }
                finally
                {
                    try
                    {
                        // The cleanup runs on every path, including early returns and caught
                        // exceptions, and has its own catch so a failure here is only logged.
                        this.GlobalVariables.ContentControlentered = false;
                        // A control holding only whitespace is emptied, unless its contents are
                        // locked, because writing into a locked control would fail.
                        if (contentControl.Range.Text != null && contentControl.Range.Text.Length > 0)
                        {
                            if (contentControl.Range.Text.Trim() == string.Empty)
                            {
                                if (!contentControl.LockContents)
                                    WordLibrary.SetText(contentControl.Range, string.Empty);
                            }
                        }
                        // The control's ID and text are recorded here so the next exit's repeat
                        // check can compare against them.
                        FocusedContentControl.ID = contentControl.ID;
                        FocusedContentControl.Text = contentControl.Range.Text;
                        ContentControlExiting = false;
                        Document.UndoClear();

                    }
                    catch (Exception ex)
                    {
                        GaldalinTrace.WriteException(ex);
                    }
                }
            }

        }

    
        /// <summary>
        /// Runs on each selection change: skips everything while a refresh is running, refreshes
        /// the ribbon, and ties the new selection to its cell's content control before checking
        /// whether Word is exiting.
        /// </summary>
        private void WorkPaperDocument_SelectionChange(object sender, SelectionEventArgs e)
        {
            try
            {
                if (RefreshInProgress)
                    return;

                if (m_kcRibbon != null)
                {
                    m_kcRibbon.invalidateRibbon();
                }

                SelectContentControlForCell(e);

                if (IsWordExiting)
                {
                    Tracing.GaldalinTrace.WriteLine("Word is exiting.");
                    return;
                }

                // Any open floatie is closed first; if it is still displaying, or its warning is
                // showing, tips and risk buttons are left untouched for this change.
                EnsureFloatieClose();

                try
                {
                    if(GlobalVariables.FloatieDisplaying)
                    {
                        Tracing.GaldalinTrace.WriteLine("Floatie is displaying.");
                        return;
                    }

                    if (GlobalVariables.IsFloatieWarningMsgShowing)
                    {
                        Tracing.GaldalinTrace.WriteLine("Floatie warning is showing.");
                        return;
                    }

                    ShowTipsWhenPaneIsOpen();

                    if (m_kcRibbon != null)
                    {
                        m_kcRibbon.InvalidateRiskButtons();
                        // The delete-risk button's state is driven by the isEdit field.
                        m_kcRibbon.InvalidateDeleteRiskButton(isEdit);
                        m_kcRibbon.InvalidateDiagnosticsButtons();
                    }
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                }
            }
            catch (System.Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        #region inital_startup_routine

        /// <summary>
        /// Runs when the document window gains focus. Paste format options are applied before the
        /// exiting check, so they are set even while Word closes.
        /// </summary>
        private void WorkPaperDocument_ActivateEvent(object sender, WindowEventArgs e)
        {
            using (var tmr = new FunctionTimer())
            {
                try
                {
                    WordLibrary.SetPasteFormatOptions(Application);

                    if (IsWordExiting)
                    {
                        GaldalinTrace.WriteLine("Word is exiting. Skipping WorkPaperDocument_ActivateEvent...");
                        return;
                    }

                    // Check to make sure we aren't resetting tags just because Word is starting up. 
                    if (!IsStartupHandlerFinished && RegistryHelper.GetBoolSafely(RegKeys.HKCU_WM, "61417_NoActivateEvent", false))
                    {
                        GaldalinTrace.WriteLine("Document is starting up.  Skipping WorkPaperDocument_ActivateEvent()...");
                        return;
                    }

                    if (m_diagnosticActionPane != null)
                    {
                        // The diagnostics pane shows the caption of the active window, but only
                        // after the pane has been created.
                        this.DiagnosticPaneController.SetWorkPaperName(((Microsoft.Office.Interop.Word.Window)(this.ActiveWindow)).Caption);
                    }

                    // Resuming and then suspending refresh in this order leaves refresh suspended
                    // after any pending work has been released.
                    ResumeRefresh();
                    SuspendRefresh();
                    
                    // A disposed notification form cannot be shown again, so a new one is created;
                    // a live one is only brought to the front.
                    if (m_ImpactNotification == null || m_ImpactNotification.IsDisposed)
                    {
                        ShowImpactNotifcation();
                    }
                    else
                    {
                        m_ImpactNotification.BringToFront();
                    }                  
                }
                catch (System.Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                }
            }
        }
        
        /// <summary>
        /// When the list item form closes, the cursor is put back into the row identified by
        /// m_selectedRowBookmarkID.
        /// </summary>
        private void m_ListItemUI_FormClosed(object sender, System.Windows.Forms.FormClosedEventArgs e)
        {
            try
            {
                Microsoft.Office.Interop.Word.Bookmark wpBookmark = WordLibrary.GetBookmark(Bookmarks, m_selectedRowBookmarkID);
                // A point two characters before the end of the row's second cell, so if that
                // cell's range ends at 120, both ends of the new range are 118 and the cursor sits
                // inside the cell.
                object singleCharRangeFromRight = wpBookmark.Range.Cells[2].Range.End - 2;
                Microsoft.Office.Interop.Word.Range rng = this.Range(ref singleCharRangeFromRight, ref singleCharRangeFromRight);
                rng.Select();
            }
            catch (System.Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        #endregion

        #region wordelementevntHandlers

        /// <summary>
        /// Saves an edited paragraph when it loses selection; only elements that are paragraphs
        /// with a bookmark name starting "PR_" are considered, and nothing happens before startup
        /// finishes.
        /// </summary>
        public void m_WordWorkpaper_OnWrodElementDeselected(WordWorkpaperElement element)
        {

            try
            {
                // Check to make sure we aren't resetting just because Word is starting up. 
                if (!IsStartupHandlerFinished)
                    return;

                if (element is WordParagraph)
                {
                    // The comparison is trimmed and case-insensitive, so a paragraph whose only
                    // change is letter case is not saved.
                    if (element != null && element.ElementBookmark != null
                        && element.ElementBookmark.Name.StartsWith("PR_"))
                    {
                        // Check if selected paragraph is different, or empty
                        if (string.IsNullOrEmpty(m_selectedParagraphText) ||
                            m_selectedParagraphText.Trim().ToUpper() != element.ElementBookmark.Range.Text.Trim().ToUpper())
                        {
                            // First get the paragraph unique ID
                            var ID = WordLibrary.GetUIElementIdFromBookmarkName(element.ElementBookmark.Name, UIElementType.Paragraph);
                            // Get the paragraph object
                            var prg = ClientServices.GetParagraphData(m_BinderID, m_WorkpaperInstanceId, ID);
                            // Get the paragraph XML                    
                            var xml = WorkpaperHelper.GetRangeParagraphXML(element.ElementBookmark.Range.WordOpenXML, Globals.WorkPaperDocument.Bookmarks.Count);

                            // See if this paragraph is different from the one in the database 
                            if (string.IsNullOrEmpty(m_selectedParagraphText) || !CommonFunctions.CompareText(xml, prg.Text))
                            {
                                // The server copy is replaced only when no paragraph text was
                                // recorded at selection time or the stored text differs from the
                                // new XML.
                                ClientServices.UpdateParagraph(m_BinderID, m_WorkpaperInstanceId, prg.Id, xml);
                            }
                        }
                    }
                }
            }
            catch (System.Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        /// <summary>
        /// Double-clicking a bookmark control before startup finishes is cancelled. After that,
        /// bookmarks whose trimmed name starts with "WPR" (any case) open the referenced work
        /// paper, subject to a licence check.
        /// </summary>
        private void addedBookMark_BeforeDoubleClick(object sender, Microsoft.Office.Tools.Word.ClickEventArgs e)
        {
            try
            {
                // Check to make sure the document is ready for this event...
                if (!IsStartupHandlerFinished)
                {
                    e.Cancel = true;
                }
                else
                {
                    // Get Bookmark from FO of the sender
                    Microsoft.Office.Tools.Word.Bookmark blBookMark = (Microsoft.Office.Tools.Word.Bookmark)sender;
                    // Other bookmarks get no special handling, and Word's default double-click
                    // goes ahead.
                    if (blBookMark.Name.Trim().ToUpper().StartsWith("WPR"))
                    {
                        if (!Factory.GetLicenceCheck().IsLicenceAvailable(KCLicenceCheckModule.kcWordWorkpaper, true))
                        {
                            // Without a licence the reference is not opened and only a trace
                            // warning is written.
                            Tracing.GaldalinTrace.WriteLine("Warning! No licence available open the work paper reference");
                            return;
                        }
                        else
                            OpenWorkPaperReference(blBookMark.Name);
                    }
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        /// <summary>
        /// Runs when the selected element changes. For paragraphs it loads the data and text used
        /// by the deselect handler and shows their tips; for other elements it only refreshes the
        /// roll-forward settings button.
        /// </summary>
        private void m_WordWorkpaper_OnWordSelectedTableChanged(WordWorkpaperElement element)
        {
            try
            {
                if (!IsStartupHandlerFinished)
                    return;

                if (element is WordParagraph)
                {
                    // fetch the paragraph information
                    string ID = WordLibrary.GetUIElementIdFromBookmarkName(element.ElementBookmark.Name, UIElementType.Paragraph);
                    if (element.ElementBookmark.Name.StartsWith("PR_"))
                    {
                        // Only "PR_" paragraphs update m_paragraphdata and
                        // m_selectedParagraphText; for other paragraphs the values from an earlier
                        // selection stay in place.
                        m_paragraphdata = ClientServices.GetParagraphData(m_BinderID, m_WorkpaperInstanceId, ID);
                        m_selectedParagraphText = element.ElementBookmark.Range.Text.Trim();
                    }

                    // get other stuff for apanel
                    var contenxtInfoExpr = ClientServices.GetContentInfoExpression(m_BinderID, m_WorkpaperInstanceId);
                    var ruleInfoExpr = ClientServices.GetRuleInfoExpression(m_BinderID, m_WorkpaperInstanceId, this.SelectedTableId, this.SelectedRowId);

                    // The tip comes from the paragraph's TipSource; when that is empty, the
                    // TipExpression of the element template whose ElementId matches the paragraph
                    // ID is used.
                    string txt = m_paragraphdata.TipSource;
                    if(string.IsNullOrEmpty(txt))
                    {
                        
                        var elementTemplateList = this.WorkpaperDefinitionWithData.ElementTemplates;
                        BaseElementTemplate elementTemplate =
                            elementTemplateList.Find(p => p.ElementId.IsStringEqual(ID));
                        if (elementTemplate != null)
                        {
                            if (elementTemplate != null) txt = elementTemplate.TipExpression;
                        }
                    }

                    if (m_paragraphdata != null && !string.IsNullOrEmpty(txt))
                    {
                        // Tips are shown under the Cell category, which is remembered as the
                        // previous tip category.
                        ShowTips(txt, contenxtInfoExpr, ruleInfoExpr, TipCategory.Cell);
                        m_preveSelectedTipCategory = TipCategory.Cell;

                    }
                }
                else
                {
                    if (m_kcRibbon != null)
                        m_kcRibbon.InvalidateViewRFSettings();
                }
            }
            catch (System.Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }


        // This event is helpful in handling the interaction between the floatie and the workpaper in Word app.  
        // It closes the floatie when within Word and the floatie will close itself outside of Word and the Floatie dialog.
        private void floatieUI_Deactivate(object sender, System.EventArgs e)
        {
            using (var tmr = new FunctionTimer())
            {
                try
                {
                    if (floatieUI != null)
                    {
                        //desensitizes the taskbar for the floatie.
                        //the effect of making the taskbar 'sensitive' for all apps is undone
                        //when deactivate is called- from HandleFloatieClose()
                        nw.ReleaseHandle();

                        //closes the floatie window. and fires the IsClosing event again.
                        floatieUI.HandleFloatieClose();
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
        /// On close the templates are marked as saved; a failure is logged and does not stop the
        /// close.
        /// </summary>
        private void ThisDocument_CloseEvent()
        {
            using (var tmr = new FunctionTimer(this.FullName.ToString()))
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

        #endregion

        #region internal_functions
        /// <summary>
        /// Runs QueryAutomaticRefreshState on the thread that owns m_UIDis and returns its result.
        /// Any failure, including the dispatcher call itself, yields false.
        /// </summary>
        private bool QueryActiveDocumentAutomaticRefreshStateCall()
        {
            try
            {
                // only query this document ie current active document
                // the delegate was causeing other document that were not activated to refresh slow down

                object result = this.m_UIDis.Invoke(new Galdalin.KnowledgeCoach.Word.BusinessLogic.DelegateAutomativeRefreshState(QueryAutomaticRefreshState), new Object[] { });
                return (bool)result;
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                return false;
            }
        }

        /// <summary>
        /// Same marshalling as the call above, but it asks whether this document is Word's active
        /// document; failures yield false.
        /// </summary>
        private bool QueryActiveDocumentCall()
        {
            try
            {
                // only query this document ie current active document
                // the delegate was causeing other document that were not activated to refresh slow down

                object result = this.m_UIDis.Invoke(new Galdalin.KnowledgeCoach.Word.BusinessLogic.DelegateQueryActiveDocument(QueryActiveDocument), new Object[] { });
                return (bool)result;
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                return false;
            }
        }

        /// <summary>
        /// Clears Word's undo history for this document; errors are logged and swallowed, so
        /// callers can use it at the end of a sequence without risk of aborting.
        /// </summary>
        internal void ClearUndoOptions()
        {
            try
            {
                this.UndoClear();
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }


        /// <summary>
        /// Wraps a Word bookmark in a host bookmark control once per name, so a name already in
        /// Controls is skipped and never gets a second double-click handler. New controls are also
        /// kept in listControlBookmarks.
        /// </summary>
        internal void CreateBookMarkControl(Microsoft.Office.Interop.Word.Bookmark wordBookMark)
        {
            try
            {
                if (!this.Document.Controls.Contains(wordBookMark.Name))
                {
                    Tracing.GaldalinTrace.WriteLine("Creating Book mark Control for bookmark ID: " + wordBookMark.Name);
                    Microsoft.Office.Tools.Word.Bookmark bookMarkControl = this.Document.Controls.AddBookmark(wordBookMark, wordBookMark.Name);
                    bookMarkControl.BeforeDoubleClick += new ClickEventHandler(addedBookMark_BeforeDoubleClick);
                    listControlBookmarks.Add(bookMarkControl);
                }
            }
            catch (System.Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        /// <summary>
        /// Writes the text to Word's status bar with no error handling, so a failure from Word
        /// reaches the caller.
        /// </summary>
        internal void LogToStatusBar(string statusBarText)
        {
            this.Application.StatusBar = statusBarText;
        }


        #endregion

        #region commands
        /// <summary>
        /// Every command is reported as enabled; the command argument is not consulted.
        /// </summary>
        public bool GetMenuCommandEnbledState(ContextMenuCommands command)
        {
            try
            {
                bool bIsEnabledState = false;
                bIsEnabledState = true;
                return bIsEnabledState;

            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                throw;
            }
        }
        #endregion

        #region  RollForward

        /// <summary>
        /// Returns null when there is no roll-forward summary or it is empty; otherwise a list,
        /// possibly empty, of every index whose ElementID matches tableId ignoring case. For
        /// example, entries "T1", "T2", "t1" with "T1" give [0, 2].
        /// </summary>
        private List<int> GetCustomizationIndexesForTable(string tableId)
        {
            try
            {
                List<int> indexes = null;

                if (m_RollforwardSummary != null && m_RollforwardSummary.Count > 0)
                {
                    indexes = new List<int>();
                    for (int idx = 0; idx < m_RollforwardSummary.Count; idx++)
                    {
                        CustomizedInfo row = m_RollforwardSummary[idx];
                        if (row != null && row.ElementID.ToUpper() == tableId.ToUpper())
                        {
                            indexes.Add(idx);
                        }
                    }
                }
                return indexes;
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                throw;
            }
        }

        /// <summary>
        /// Returns the index of the last entry whose RowID equals rowId (case-sensitive), because
        /// the loop keeps scanning after a match, or -1 when none match. For example, entries "r1",
        /// "r2", "r1" with "r1" give 2.
        /// </summary>
        private int GetRowCustomizationIndex(string rowId)
        {
            try
            {
                int rowIndex = -1;

                if (m_RollforwardSummary != null && m_RollforwardSummary.Count > 0)
                {

                    for (int idx = 0; idx < m_RollforwardSummary.Count; idx++)
                    {
                        CustomizedInfo row = m_RollforwardSummary[idx];
                        if (row != null && row.RowID == rowId)
                        {
                            rowIndex = idx;
                        }
                    }
                }
                return rowIndex;
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                throw;
            }
        }
        #endregion


        /// <summary>
        /// True only when this document's name, trimmed and ignoring case, equals the name of
        /// Word's active document; errors, such as having no active document, give false.
        /// </summary>
        private bool QueryActiveDocument()
        {
            try
            {
                // only query this document ie current active document
                if (this.Name.Trim().ToUpper() == this.Application.ActiveDocument.Name.Trim().ToUpper())
                    return true;

                return false;
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                return false;
            }
        }


        /// <summary>
        /// Returns the AutomaticRefresh setting only for the active document, using the same name
        /// comparison; any other document reports false.
        /// </summary>
        private bool QueryAutomaticRefreshState()
        {
            try
            {
                // only query this document ie current active document
                if (this.Name.Trim().ToUpper() == this.Application.ActiveDocument.Name.Trim().ToUpper())
                    return AutomaticRefresh;
                else
                    return false;
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                return false;
            }
        }

        #region "Async Refresh Platform"

        /// <summary>
        /// Completion can be signalled from a background thread, so the finishing work is invoked
        /// synchronously on the UI dispatcher.
        /// </summary>
        private void RefreshThroughUICompleted()
        {
            m_UIDis.Invoke(new Action(RefreshCompletedCalledThroughUIThread));
        }

        /// <summary>
        /// Runs on the UI thread: the IRefreshableWorkpaper completion runs first, then the local
        /// post-refresh steps, then the elapsed time is logged. Exceptions rethrown by the
        /// post-refresh steps stop here.
        /// </summary>
        private void RefreshCompletedCalledThroughUIThread()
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
        /// Logs the seconds elapsed since GlobalVariables.Timer was set; a start 12.5 seconds
        /// earlier is written as 12.5 Sec.
        /// </summary>
        private void LogTimeSpan()
        {
            try
            {
                DateTime ct = System.DateTime.Now;
                TimeSpan elp = ct - this.GlobalVariables.Timer;
                Tracing.GaldalinTrace.WriteLine("Timer: (Word Refresh):   " + elp.TotalSeconds.ToString() + " Sec");
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        /// <summary>
        /// Finishes a refresh on the UI thread. RefreshInProgress is cleared first so selection
        /// changes stop being ignored, then selection, bookmark controls, roll-forward, protection
        /// and screen redraw are restored in order.
        /// </summary>
        private void RefreshRecieveCompleted()
        {
            try
            {
                RefreshInProgress = false;
                var hasSelectionChanged = false;
 
                WorkpaperHelper.WorkPaperPreRefreshState.LogState();

                // the order of these could be important
                // check fro customization
                if (!CheckForCustomizationComplete(false))
                {
                    // this call will force the range objects to be chnaged after refresh so cancel them now
                    m_refreshCompleted = true;
                    // select must be after create bookmark control otherwise control will not be reselcted
                    hasSelectionChanged = SelectRangeAfterRefresh();
                    // m_refreshCompleted is true only while SelectRangeAfterRefresh runs, and only
                    // when the customization check did not complete.
                    m_refreshCompleted = false;
                }

                // Create the bookmark controls
                CreateBookMarkControl();

                // check for string modifications
                RefreshRollForward();

                // The pre-refresh state is reset before the new selection IDs are written, so the
                // IDs recorded below are the only values that remain for the next refresh.
                WorkpaperHelper.WorkPaperPreRefreshState.Reset();

                if (hasSelectionChanged)
                {
                    // After a selection change, the table and cell IDs of Word's current selection
                    // are stored as the last selected table and content control.
                    ElementSelection selectedCell = WordLibrary.GetElementSelectionIDs(Application.Selection, Facade);
                    WorkpaperHelper.WorkPaperPreRefreshState.LastSelectedTableID = selectedCell.TableID;
                    WorkpaperHelper.WorkPaperPreRefreshState.LastSelectedContentControlID = selectedCell.CellID;
                }

                // check document protection and apply shade
                CheckAndApplyDocumentProtection();

                // Redraw the word screen
                ResumeWordScreenRefresh();

                // Clear out the undo historys (to stop crashes, other vsto extensions bugs)
                ClearUndoOptions();
                
                // The selected table ID is cleared last; an exception in any earlier step is
                // logged and rethrown to the caller.
                m_selectedTableID = string.Empty;
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                throw;
            }
        }      
        #endregion
    }
}
