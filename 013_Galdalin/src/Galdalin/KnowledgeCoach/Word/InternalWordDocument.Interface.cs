/*
 * Connects a Word workpaper document to the application's services and handles its Word events. It
 * sets up the roll-forward summary dialog, bookmark-based paragraph and table wrappers, and the
 * WordCCW objects. It also handles save, close, shutdown, deactivate and content-control-enter
 * events. Selection events from paragraph and table wrappers are matched by bookmark name in
 * ParagraphList or TableList and forwarded to the workpaper's selection handlers. The close
 * handler combines the document's Saved flag with a service-supplied choice to prompt, save, undo
 * or cancel. The content-control handler reads and then resets shared GlobalVariables flags, so
 * those flags only last for one enter event.
 */
using Microsoft.Office.Tools.Word;
using Galdalin.CommonLibrary.Tracing;
using Galdalin.KnowledgeCoach.DataObjects;
using Galdalin.KnowledgeCoach.Interface;
using Galdalin.KnowledgeCoach.OpenXMLWordRenderer;
using Galdalin.KnowledgeCoach.Services;
using Galdalin.KnowledgeCoach.Word.BusinessLogic;
using Galdalin.KnowledgeCoach.Word.UI;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace Galdalin.KnowledgeCoach.Word
{
    public partial class WorkPaperDocument
    {
        #region Interface Methods

        /// <summary>
        /// Opens the roll-forward summary dialog only when the client service reports a summary for
        /// this binder and workpaper instance; otherwise, if ShowMessage is true, it tells the user
        /// customization is complete. Errors are logged and not rethrown, so callers never see a
        /// failure from here.
        /// </summary>
        internal void InitializeRollforwardDialog(bool ShowMessage)
        {
            try
            {
                m_HasRollCustomizations = ClientServices.IsRFSummaryExists(m_BinderID, m_WorkpaperInstanceId);
                if (m_HasRollCustomizations == true)
                {
                    // The workpaper data is loaded once and reused; a later call keeps the
                    // existing object instead of reloading it.
                    if (WorkpaperDefinitionWithData == null)
                    {
                        WorkpaperDefinitionWithData = WordProcessingLibrary.GetDataForWorkpaperRefresh(this);
                    }

                    summaryDialog = new RFSummary(this, Facade);
                    summaryDialog.TopLevel = true;
                    // Each call creates a new dialog, and the conflict handler is attached only to
                    // that instance before it is shown.
                    summaryDialog.OnCustomizationConflictResolved += new CustomizationConflictResolvedHandler(summaryDialog_OnCustomizationConflictResolved);
                    summaryDialog.Show();
                    // Both flags are reset before RefreshRollForward runs, so the refresh starts
                    // from a not-complete state with the completion notification turned off.
                    showCustomizationCompleteNotification = false;
                    m_RollForwardComplete = false;
                    RefreshRollForward();
                }
                else if (ShowMessage == true)
                    MessageBox.Show(ResourceHelper.GetString("Msg_CustomizationComplete"), ResourceHelper.GetString("Msg_Caption_Text"), MessageBoxButtons.OK, MessageBoxIcon.Information);

            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }

        }

        /// <summary>
        /// Unlike the dialog setup above, this helper and the next two log and then rethrow, so a
        /// failure stops the caller's sequence.
        /// </summary>
        private void RegisterViewWithWorkpaperRefreshController()
        {
            try
            {
                this.RegisterRefreshableView();
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                throw;
            }
        }

        private void RegisterViewWithDiagnosticSummaryNotification()
        {
            try
            {
                this.RegisterDiagnosticNotification();
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                throw;
            }

        }

        /// <summary>
        /// Marks every template loaded in the Word application as saved, not just this document's
        /// own template; OfType skips any item in the collection that is not a Template.
        /// </summary>
        private void FixTemplateHeaders()
        {
            try
            {
                // Ensure that the template used has no pending changes to be saved
                // Note: We need to ensure this in order to remove the 
                //       "Would you like to save this file as a ... template prompt
                foreach (Microsoft.Office.Interop.Word.Template template in this.Application.Templates.OfType<Microsoft.Office.Interop.Word.Template>())
                {
                    template.Saved = true;
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                throw;
            }
        }

        /// <summary>
        /// A SaveInterval of 0 turns off Word's timed AutoRecover saves; this is an application
        /// option, so it applies to every document in the same Word instance. Failures are only
        /// logged.
        /// </summary>
        private void SetSaveInterval()
        {
            try
            {
                this.InnerObject.Application.Options.SaveInterval = 0;
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        /// <summary>
        /// Scans bookmarks by name prefix: "WPR_" bookmarks get a control from the overload taking
        /// a bookmark, "PR_" bookmarks are added to ParagraphList by name, and all others are
        /// ignored. An exception on one bookmark ends the loop, leaving later bookmarks
        /// unprocessed, and is only logged.
        /// </summary>
        private void CreateBookMarkControl()
        {
            try
            {
                foreach (Microsoft.Office.Interop.Word.Bookmark bookMark in this.Bookmarks)
                {
                    if (bookMark.Name.StartsWith("WPR_"))
                    {
                        CreateBookMarkControl(bookMark);
                    }
                    else if (bookMark.Name.StartsWith("PR_"))
                    {
                        ParagraphList.AddParagraph(bookMark.Name);
                    }
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        /// <summary>
        /// The executor is built with Facade first and then passed into WordCCW with the Word
        /// document object. If the second step throws, the executor field is already set while
        /// m_WordCCW keeps its old value.
        /// </summary>
        public void InitCCW()
        {
            try
            {
                m_WordCCWExecutor = new WordCCWExecutor { Word = Facade };
                m_WordCCW = new WordCCW(m_WordCCWExecutor, this.InnerObject);
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        /// <summary>
        /// Saves the document once at startup unless the current-user registry flag read here is
        /// true, in which case the save is only traced as skipped. Save errors go through the
        /// nested policy below, and anything reaching the outer catch is logged and rethrown.
        /// </summary>
        private void SaveOnStartup()
        {
            try
            {
                // The local variable is true when the flag is set, and that value means skip; the
                // default false lets the save run.
                bool SaveOnStartup = Galdalin.CommonLibrary.RegistryHelper.GetBoolSafely(Galdalin.CommonLibrary.RegKeys.HKCU_WM, "61417_NoSave", false);

                if (SaveOnStartup)
                {
                    GaldalinTrace.WriteLine("Skipping SaveOnStartup()...");
                }
                else
                {
                    ForceTemplatesToSavedTrue();
                    // Save the document with modified data
                    try
                    {
                        this.Save();
                    }
                    catch (Exception ex)
                    {
                        GaldalinTrace.WriteLine("*** Application Office Version = " + Application.Version.ToString());
                        // Worked example: when Word reports "16.0", the default is 0, so the HKLM
                        // ThrowOnSave value defaults to false and a failed save is logged while
                        // startup continues. Any other version defaults to true, so the exception
                        // is rethrown to the outer catch, which logs it again and rethrows.
                        var fDefaultThrowValue = Application.Version.IsStringEqual("16.0") ? 0 : 1;
                        var ThrowOnSave = Galdalin.CommonLibrary.RegistryHelper.GetBoolSafely(Galdalin.CommonLibrary.RegKeys.HKLM_WM, "ThrowOnSave", fDefaultThrowValue != 0);
                        GaldalinTrace.WriteException(ex);
                        if (ThrowOnSave)
                            throw;
                    }

                    // Reached after a successful save or a swallowed save failure; in both cases
                    // the document is marked as having no unsaved changes.
                    this.Saved = true;
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                throw;
            }
        }

        /// <summary>
        /// Read-only protection is applied only when a non-empty roll-forward summary is held; a
        /// null or empty list leaves the document unchanged. Errors are logged only.
        /// </summary>
        internal void CheckAndApplyDocumentProtection()
        {
            try
            {
                if (m_RollforwardSummary != null && m_RollforwardSummary.Count > 0)
                {
                    WordLibrary.ApplyReadonlyProtection(this, Facade);
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }
        #endregion Interface Methods

        #region Event Handlers

        /// <summary>
        /// Subscribes to the selection and deselection events of each newly added paragraph
        /// wrapper, and ignores a null paragraph. Each call adds new handlers, so adding the same
        /// paragraph twice subscribes it twice.
        /// </summary>
        private void Paragraphs_OnParagraphAdded(WordParagraph paragraph)
        {
            try
            {
                if (paragraph != null)
                {
                    paragraph.OnWordElementSelected += new WordElementSelected(paragraph_OnWordElementSelected);
                    paragraph.OnWordElementDeSelected += new WordElementDeSelected(paragraph_OnWordElementDeSelected);

                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        private void paragraph_OnWordElementDeSelected(object sender, SelectionEventArgs e)
        {
            try
            {
                // The sender is cast to the tools Bookmark type; a sender of another type throws
                // here, and the catch logs it.
                Bookmark bookMark = (Bookmark)sender;

                // Both names are upper-cased, so the match ignores case; the found paragraph is
                // forwarded to the deselection handler.
                WordParagraph workpaperParagraph = ParagraphList.Find(paragraph => paragraph.ElementBookmark.Name.ToUpper() == bookMark.Name.ToUpper());

                m_WordWorkpaper_OnWrodElementDeselected(workpaperParagraph);
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        private void paragraph_OnWordElementSelected(object sender, SelectionEventArgs e)
        {
            try
            {
                Bookmark bookMark = (Bookmark)sender;

                // Same case-insensitive lookup as the deselect handler; the selected paragraph
                // goes to the handler that table selection also uses.
                WordParagraph workpaperParagraph = ParagraphList.Find(paragraph => paragraph.ElementBookmark.Name.ToUpper() == bookMark.Name.ToUpper());

                m_WordWorkpaper_OnWordSelectedTableChanged(workpaperParagraph);
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        /// <summary>
        /// Tables subscribe only to selection, not deselection as paragraphs do, and this handler
        /// has no try/catch.
        /// </summary>
        private void Tables_OnTableAdded(WordTable table)
        {
            if (table != null)
            {
                table.OnWordElementSelected += new WordElementSelected(table_OnWordElementSelected);
            }
        }

        private void table_OnWordElementSelected(object sender, SelectionEventArgs e)
        {
            try
            {
                Bookmark bookMark = (Bookmark)sender;

                // Case-insensitive lookup by bookmark name, as for paragraphs.
                WordTable currentTable = TableList.Find(table => table.ElementBookmark.Name.ToUpper() == bookMark.Name.ToUpper());

                // SelectedElement is replaced only when it is unset or names a different bookmark;
                // this comparison is case-sensitive, unlike the lookup above. The change handler
                // below is called in every case, even when the same table is selected again.
                if (SelectedElement != null)
                {
                    if (SelectedElement.ElementBookmark.Name != currentTable.ElementBookmark.Name)
                    {
                        SelectedElement = currentTable;
                    }
                }
                else
                {
                    SelectedElement = currentTable;
                }

                m_WordWorkpaper_OnWordSelectedTableChanged(currentTable);
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }
        #endregion

        #region Helper Methods

        /// <summary>
        /// Create Paragraph Control
        /// </summary>
        /// <param name="paragraphId">id of the paragraph element</param>
        /// <returns>wordparagraph object</returns>
        private WordParagraph GetParagraph(string paragraphId)
        {
            // A null or empty id throws before the try, so that exception reaches the caller;
            // failures inside the try are logged and null is returned.
            if (string.IsNullOrEmpty(paragraphId))
            {
                throw new ArgumentNullException("paragraphId");
            }
            try
            {
                // The UI element id is mapped to a bookmark name as a Paragraph element, and
                // AddParagraph's result for that name is returned.
                string bookMarkName = WordLibrary.GetBookmarkNameFromUIElementId(paragraphId, UIElementType.Paragraph);

                WordParagraph wordParagraph = null;

                wordParagraph = ParagraphList.AddParagraph(bookMarkName);

                return wordParagraph;
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }

            return null;
        }

        /// <summary>
        /// Maps the id to a bookmark name using the Tip element type, finds that bookmark in the
        /// document and wraps it in a WordImage bound to Facade. A null or empty id throws to the
        /// caller; any later failure is logged and null is returned.
        /// </summary>
        private WordImage GetWorkpaperPicture(string wpPictureId)
        {
            if (string.IsNullOrEmpty(wpPictureId))
            {
                throw new ArgumentNullException("wpPictureId");
            }
            WordImage wpPicture = null;
            try
            {
                string bookMarkName = WordLibrary.GetBookmarkNameFromUIElementId(wpPictureId, UIElementType.Tip);
                Microsoft.Office.Interop.Word.Bookmark bookmark = WordLibrary.GetBookmark(this.Document.Bookmarks, bookMarkName);
                wpPicture = new WordImage(bookmark, this) { Word = Facade };
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
            return wpPicture;
        }

        /// <summary>
        /// This function would be called when document is going to be saved.
        /// </summary>
        /// <param name="Doc">Thsi parameter contains document object which is going to be saved</param>
        /// <param name="SaveAsUI">This parameter would be passed by reference and its value can be set as a return value to the caller.
        /// if this parameter value will be set to true - UI will come which will ask the
        /// user to have his document saved at some other location</param>
        /// <param name="Cancel">
        /// This parameter would be passed by reference and its value can be set as a return value to the caller.
        /// if this parameter value will be set to true - document save will be cancelled.</param>
        private void Application_DocumentBeforeSave(Microsoft.Office.Interop.Word.Document Doc, ref bool SaveAsUI, ref bool Cancel)
        {
            using (var ft = new FunctionTimer(this.FullName.ToString()))
            {
                // Word raises this event for every open document, so saves of other documents
                // return here without tracing.
                if (this.InnerObject != Doc) return;

                try
                {
                    // Any save that would show the Save As dialog is cancelled, so the document
                    // can only be saved in place; other saves go ahead after
                    // ForceTemplatesToSavedTrue.
                    if (SaveAsUI)
                    {
                        Cancel = true;
                        return;
                    }

                    ForceTemplatesToSavedTrue();
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                }
                finally
                {
                    // Word status is traced after every save of this document, including a
                    // cancelled Save As.
                    TraceWordStatus();
                }
            }
        }

        /// <summary>
        /// This function would be called when document is globally closing.
        /// Document close event can not be used to decide if user is closing
        /// the document merely or it is exiting from the application.
        /// </summary>
        /// <param name="Doc">Thsi parameter contains document object which is going to be closed</param>
        /// <param name="Cancel">
        /// This parameter would be passed by reference and its value can be set as a return value to the caller.
        /// if this parameter value will be set to true - document close will be cancelled.</param>
        private void Application_DocumentBeforeClose(Microsoft.Office.Interop.Word.Document Doc, ref bool Cancel)
        {
            // Order matters: other documents are ignored, the thread-close flag is consumed, Word
            // is marked as exiting, and then the handler chooses to prompt, save, undo or cancel.
            // Paths past the thread-close check that let the close continue end with
            // CloseAllTaskPanes.
            using (var ft = new FunctionTimer(this.FullName.ToString()))
            {
                try
                {
                    if (this.InnerObject != Doc) return;

                    // The version 15 path below sets this flag when it cancels a close. On the
                    // next close of this document the flag is cleared, the document is marked
                    // saved so Word does not prompt, and the close goes ahead with no other work.
                    if (bThreadCloseWord)
                    {
                        bThreadCloseWord = false;
                        this.Saved = true; // to avoid save at background thread.
                        return;
                    }

                    //Indicate to the application that the document is being closed
                    IsWordExiting = true;

                    ForceTemplatesToSavedTrue();

                    if (this.Saved == false)
                    {
                        // A result of 0 means prompt the user, and the Yes and No enum values
                        // preset the answer. Any other value leaves None, so no branch runs and
                        // the flow reaches CloseAllTaskPanes with Saved still false.
                        int saveFromOutside = ClientServices.IsCloseWorkpaperActivatedFromOutside(m_BinderID, m_WorkpaperInstanceId);
                        DialogResult msgResult = DialogResult.None;
                        switch (saveFromOutside)
                        {
                            case 0:
                                {
                                    // The prompt uses the active window caption, for example "Do
                                    // you want to save the changes to Report.docx?", and offers
                                    // Yes, No and Cancel.
                                    msgResult = MessageBox.Show("Do you want to save the changes to " + this.ActiveWindow.Caption + "?",
                                    "Microsoft Office Word", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Exclamation);
                                    break;
                                }
                            case (int)SaveFromOutside.Yes:
                                {
                                    msgResult = DialogResult.Yes;
                                    break;
                                }
                            case (int)SaveFromOutside.No:
                                {
                                    msgResult = DialogResult.No;
                                    break;
                                }
                        }

                        if (msgResult == DialogResult.Yes)
                        {
                            // Saving happens only after validation passes: entered content-control
                            // text is pushed first with false, then the document is saved and the
                            // templates are marked saved.
                            if (BeforeSaveValidations())
                            {
                                EnsureEnteredContentControlSavedToBDS(false);

                                SaveDocument();

                                FixTemplateHeaders();

                                // Version is compared as the exact string "15.0". For that
                                // version, task panes are closed, a Worker is started on a new
                                // thread with the window caption, and this close is cancelled
                                // without resetting IsWordExiting.
                                if (this.Application.Version.ToString() == "15.0")
                                {
                                    CloseAllTaskPanes();

                                    _workerObject = null;
                                    _workerThread = null;

                                    _workerObject = new Worker();
                                    _workerObject._caption = this.ActiveWindow.Caption;

                                    _workerThread = new System.Threading.Thread(_workerObject.DoWork);
                                    _workerThread.Start();

                                    // Spins until the new thread reports alive, so Cancel and the
                                    // flag are set only after the worker has started.
                                    while (!_workerThread.IsAlive)
                                        ;

                                    Cancel = true;
                                    bThreadCloseWord = true;
                                    return;
                                }
                            }
                            else // Save validation failed
                            {
                                // Failed validation keeps the document open and clears the exiting
                                // flag, so the deactivate handler does its work again.
                                IsWordExiting = false;
                                Cancel = true;
                                return;
                            }
                        }
                        else if (msgResult == DialogResult.No)
                        {
                            // Choosing No discards the workpaper's changes through the client
                            // service before Word closes the document.
                            ClientServices.UndoWorkpaperChanges(m_BinderID, m_WorkpaperInstanceId);
                            //Mark the document as saved so that 
                            //word would not show dialog box 
                            //asking user to save the document
                            this.Saved = true;
                        }
                        else if (msgResult == DialogResult.Cancel)
                        {
                            // Cancel keeps the document open and clears IsWordExiting.
                            IsWordExiting = false;
                            Cancel = true;
                            return;
                        }
                    }
                    else
                    {
                        // An already saved document also gets UndoWorkpaperChanges before it
                        // closes.
                        ClientServices.UndoWorkpaperChanges(m_BinderID, m_WorkpaperInstanceId);
                    }

                    CloseAllTaskPanes();
                    return;
                }
                catch (Exception ex)
                {
                    // Exceptions are logged and not rethrown, so Word acts on whatever Cancel
                    // value was set before the failure.
                    GaldalinTrace.WriteException(ex);
                }
                finally
                {
                    TraceWordStatus();
                }
            }
        }

        void WorkPaperDocument_Shutdown(object sender, EventArgs e)
        {
            using (var ft = new FunctionTimer())
            {
                try
                {
                    // Shutdown only calls ForceTemplatesToSavedTrue; errors are logged.
                    ForceTemplatesToSavedTrue();
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                }
            }
        }

        /// <summary>
        /// Event fires whenever the worksheet is deactivated. 
        /// Use this event mainly to Refresh only when workpaper loses focus
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void WorkPaperDocument_Deactivate(object sender, WindowEventArgs e)
        {
            try
            {
                // Paste format options are reset on every deactivation, before the exit and
                // startup checks.
                WordLibrary.ResetPasteFormatOptions(this.Application);

                if (IsWordExiting)
                {
                    GaldalinTrace.WriteLine("Word is exiting. Skipping...");
                    return;
                }

                if (!IsStartupHandlerFinished)
                {
                    GaldalinTrace.WriteLine("Document is starting. Skipping...");
                    return;
                }

                // Refresh is suspended only when Word is not exiting and the startup handler has
                // finished.
                this.SuspendRefresh();
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        /// <summary>
        /// This event will be called whenever user will right click in the Workpaper
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void WorkPaperDocument_BeforeRightClick(object sender, ClickEventArgs e)
        {
        }

        /// <summary>
        /// This event will come when an user will enter into 
        /// the content control.
        /// </summary>
        /// <param name="contentControl"></param>
        internal void WorkPaperDocument_ContentControlOnEnter(Microsoft.Office.Interop.Word.ContentControl contentControl)
        {
            // The timer label joins the document name, the control's tag and its range text when
            // the range is not null.
            using (var ft = new FunctionTimer(this.Name + " : " + contentControl.Tag + " : '" + (contentControl.Range != null ? contentControl.Range.Text : "'")))
            {
                try
                {                    
                    //if document is starting and contentcontrol get entered then not refreshed yet 
                    if (!IsStartupHandlerFinished && Galdalin.CommonLibrary.RegistryHelper.GetBoolSafely(Galdalin.CommonLibrary.RegKeys.HKCU_WM, "61417_NoContentControlOnEnter", false))
                    {
                        // Entry is skipped only during startup and only when the current-user
                        // registry flag is set; without the flag, an entry during startup is
                        // handled as usual.
                        GaldalinTrace.WriteLine("Document is starting up.  Skipping WorkPaperDocument_ContentControlOnEnter()...");
                        return;
                    }

                    //Clear the undo/redo history of the document since it is causing weird issues when
                    //Table width changes.
                    Document.UndoClear();

                    // The undo history was cleared just above and is cleared again in the finally
                    // block, which also runs after the early returns.
                    GlobalVariables.TraceFloatieState();

                    // && binds tighter than ||, so the body runs when neither a floatie nor its
                    // warning is showing, or whenever RefreshCompleted is set; for example, a
                    // floatie on screen with RefreshCompleted true still enters. Otherwise only
                    // the selection and ribbon steps after the block run.
                    if (!GlobalVariables.FloatieDisplaying && !GlobalVariables.IsFloatieWarningMsgShowing || GlobalVariables.RefreshCompleted)
                    {
                        #region Handling Picture Content Control
                        // NOTE: The firing of this event can NOT be canceled...
                        if (contentControl.Type == Microsoft.Office.Interop.Word.WdContentControlType.wdContentControlPicture && Galdalin.KnowledgeCoach.Interface.Factory.GetLicenceCheck().IsLicenceAvailable(KCLicenceCheckModule.AddIn, true))
                        {
                            // Picture controls are handled only when the licence check passes, and
                            // non-picture controls skip that check. When the cell was reached by
                            // tabbing, its first cell is selected instead of handling the picture
                            // click; either way the method returns before the steps below, but the
                            // finally block still runs.
                            if (GlobalVariables.CellTabbed)
                            {
                                contentControl.Range.Cells[1].Select();
                                return;
                            }
                            else
                            {
                                HandleRegionPictureClick(contentControl);
                            }
                            return;
                        }
                        #endregion

                        #region CustomizationCompleteNotification

                        // When the workpaper is not refreshing and
                        // CheckForCustomizationComplete(true) returns true, the handler stops
                        // here.
                        if (WorkpaperHelper != null
                            && WorkpaperHelper.WorkPaperPreRefreshState != null
                            && !WorkpaperHelper.WorkPaperPreRefreshState.IsRefreshing
                            && CheckForCustomizationComplete(true))
                            return;
                        #endregion CustomizationCompleteNotification

                        // Sets cell view on cell enter
                        SetGlobalVariables(contentControl);

                        // Tips are shown only after the global cell state has been set for this
                        // control.
                        ShowTipsWhenPaneIsOpen();

                        // For data entry cell, set blank before populating
                        if (m_CellData != null && m_CellData.IsDataEntry)
                            WordLibrary.SetText(contentControl.Range, " ");

                        // A data-entry cell has already been blanked to a single space. When
                        // KTInfoXML is present, the cell's controls are unlocked, the text is
                        // written, and the saved lock states are restored; the method then returns
                        // before the diagnostics, lock and ribbon steps.
                        if (m_CellData != null && !String.IsNullOrEmpty(m_CellData.KTInfoXML))
                        {
                            // TextBoxes Content Editing
                            List<ControlLockState> lockStates = WordLibrary.UnlockContentControlInRange(contentControl.Range.Cells[1].Range);

                            WordLibrary.SetText(contentControl.Range, m_CellData.KTInfoXML);

                            WordLibrary.RestoreControlStateInRange(contentControl.Range.Cells[1].Range, lockStates);
                            return;
                        }
                        else if (m_CellData != null && m_CellData.IsFloatieCell)
                        {
                            // A floatie cell with list items shows the floatie; one with no items
                            // shows an info message unless it is a Display cell. Either way
                            // processing continues.
                            if (m_CellData.ListData != null && m_CellData.ListData.Count > 0)
                            {
                                DisplayFloatie(contentControl);
                            }
                            else if (m_CellData.CellType != TemplateCellType.Display)
                            {
                                MessageBox.Show(ResourceHelper.GetString("Msg_WpReleatedInfo"), ResourceHelper.GetString("Msg_Caption_Text"), MessageBoxButtons.OK, MessageBoxIcon.Information);
                            }
                        }

                        #region View Diag Summary

                        // Diagnostics buttons are invalidated for every control that reaches this
                        // point.
                        if (m_kcRibbon != null)
                            m_kcRibbon.InvalidateDiagnosticsButtons();
                        #endregion View Diag Summary

                        // When the lock-state check refuses entry, the method returns before
                        // selecting inside the control and invalidating the ribbon.
                        if (!SetlockStateAndCheckAllowEnter(contentControl)) return; 

                        // Sign-off ribbon items are refreshed only for an ApprovedBy cell in a
                        // Signoff table.
                        if (SelectedTableType == TemplateTableType.Signoff && m_CellData != null && m_CellData.CellTemplate != null && m_CellData.CellTemplate.Type == TemplateCellType.ApprovedBy && m_kcRibbon != null)
                        {
                            m_kcRibbon.InvalidateSignOffAndNAForPS();                           
                        }
                    }

                    // This also runs when the guard at the top of the block fails, so the
                    // selection is still placed inside the control.
                    WordLibrary.SelectInsideContentControl(contentControl, Facade);

                    if (m_kcRibbon != null)
                        m_kcRibbon.invalidateRibbon();
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                }
                finally
                {
                    //Put the default values for these flags
                    try
                    {
                        // This finally block runs on every exit, including early returns, so
                        // RefreshCompleted and CellTabbed last for a single enter event; the
                        // focused control's ID and text are recorded here.
                        GlobalVariables.RefreshCompleted = false;
                        GlobalVariables.CellTabbed = false;
                        GlobalVariables.ContentControlentered = true;

                        FocusedContentControl.ID = contentControl.ID;
                        FocusedContentControl.Text = contentControl.Range.Text;

                        using (new ScopeTimer("Document.UndoClear()"))
                        {
                            Document.UndoClear();
                        }

                    }
                    catch (Exception ex)
                    {
                        GaldalinTrace.WriteException(ex);
                    }
                }
            }
        }

        #endregion Event Handlers



    }
}
