using Microsoft.Office.Interop.Word;
using Microsoft.Office.Tools.Word;
using Microsoft.Office.Tools.Word.Extensions;
using Galdalin.CCW;
using Galdalin.CommonLibrary;
using Galdalin.CommonLibrary.ComInterfaces;
using Galdalin.CommonLibrary.Tracing;
using Galdalin.KnowledgeCoach.ControlLibrary;
using Galdalin.KnowledgeCoach.DataObjects;
using Galdalin.KnowledgeCoach.Interface;
using Galdalin.KnowledgeCoach.OpenXMLWordRenderer;
using Galdalin.KnowledgeCoach.OpenXmlAPI;
using Galdalin.KnowledgeCoach.Services;
using Galdalin.KnowledgeCoach.Word;
using Galdalin.KnowledgeCoach.Word.BusinessLogic;
using Galdalin.KnowledgeCoach.Word.UI;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Windows.Forms;

namespace Galdalin.KnowledgeCoach.VstoFacade
{
    // This class must implement the interfaces that KC Word functionality expects.
    public partial class FacadeWord : IWorkpaperUI, IWorkPaperData, IWordCallback, IRefreshableWorkpaper, IWorkpaper
    {
        #region Public members

        public void InitializeRollforwardDialog(bool ShowMessage)
        {
            try
            {
                // if ShowMessage is true display a information message only if there is no customizations.
                // When the user clicks on the ROLLFORWARD from the menu, there is no point in showing the message saying
                // Customization completed, when there are no customizations
                m_HasRollCustomizations = ClientServices.IsRFSummaryExists(m_BinderID, m_WorkpaperInstanceId);
                // The summary dialog is modeless. The flags below are cleared as soon as it shows,
                // whatever the user then does in the dialog.
                if (m_HasRollCustomizations)
                {
                    // The workpaper data is loaded lazily and reused if already present.
                    if (WorkpaperDefinitionWithData == null)
                    {
                        WorkpaperDefinitionWithData = WordProcessingLibrary.GetDataForWorkpaperRefresh(this);
                    }

                    summaryDialog = new RFSummary(this, this);
                    summaryDialog.TopLevel = true;

                    // if there are conflicts resolved, call the Dialog Roll Forward with the Summary page
                    summaryDialog.OnCustomizationConflictResolved += new CustomizationConflictResolvedHandler(summaryDialog_OnCustomizationConflictResolved);

                    summaryDialog.Show();
                    showCustomizationCompleteNotification = false;
                    m_RollForwardComplete = false; // if user ever clicked on ROLLFORWARD button assign to false.
                    RefreshRollForward();
                }
                else if (ShowMessage)
                {
                    // Shown only when ShowMessage is true and no customizations exist. With
                    // ShowMessage false and no customizations, nothing happens.
                    MessageBox.Show(ResourceHelper.GetString("Msg_CustomizationComplete"), ResourceHelper.GetString("Msg_Caption_Text"), MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
            }
            catch (Exception ex)
            {
                // Errors are traced and not rethrown, so a failing summary lookup never stops the
                // caller.
                GaldalinTrace.WriteException(ex);
            }
        }

        /// <summary>
        /// Executes the drill down action.
        /// </summary>
        /// <param name="cellDataTokenId">The cell data token id.</param>
        /// <param name="actionData">The action data.</param>
        public void ExecuteDrillDownAction(string cellDataTokenId, BaseActionData actionData)
        {
            WordLibrary.ExecuteDrillDownAction(this, cellDataTokenId, actionData);
        }

        /// <summary>
        /// Gets the type of the table template.
        /// </summary>
        /// <param name="tabletemplate">The tabletemplate.</param>
        /// <returns></returns>
        public TemplateTableType GetTableTemplateType(BaseTableTemplate tabletemplate)
        {
            return WordLibrary.GetTabletemplateType(tabletemplate);
        }

        /// <summary>
        /// Register view with work paper refresh controller.
        /// </summary>
        public void RegisterViewWithWorkpaperRefreshController()
        {
            try
            {
                // Unlike most handlers in this class, the registration methods trace and then
                // rethrow, so a failure reaches the caller.
                RegisterRefreshableView();
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                throw;
            }
        }

        /// <summary>
        /// Register view with diagnostic summary notification.
        /// </summary>
        public void RegisterViewWithDiagnosticSummaryNotification()
        {
            try
            {
                RegisterDiagnosticNotification();
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                throw;
            }
        }

        #endregion

        #region Internal methods

        /// <summary>
        /// Fixes the template headers so Word doesn't complain.
        /// </summary>
        public void FixTemplateHeaders()
        {
            try
            {
                var templates = WorkPaperDocument.Application.Templates.OfType<Template>();
                foreach (Template tmpl in templates)
                {
                    // Marking every loaded template as saved stops Word from asking to save
                    // template changes on close.
                    tmpl.Saved = true;
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                throw;
            }
        }

        /// <summary>
        /// Sets save interval to 0.
        /// </summary>
        public void SetSaveInterval()
        {
            try
            {
                // An interval of 0 turns off Word's AutoRecover saving for the whole application,
                // not only for this document.
                WorkPaperDocument.InnerObject.Application.Options.SaveInterval = 0;
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        /// <summary>
        /// Creates all WordWorkpaperElements in pane and saves them in case whole document will be saved as text later
        /// </summary>
        /// <remarks>
        /// Called as first operation in Document_Startup
        /// </remarks>
        public void CreateBookMarkControl()
        {
            try
            {
                foreach (Microsoft.Office.Interop.Word.Bookmark bookmark in WorkPaperDocument.Bookmarks)
                {
                    // A bookmark can match both prefixes, so the two checks are independent and
                    // not an else-if.
                    if (bookmark.Name.StartsWith("WPR_")) // legacy, name begins with WPR_
                    {
                        CreateBookMarkControl(bookmark);
                    }

                    if (bookmark.Name.StartsWith("PR_")) // legacy, name begins with PR_
                    {
                        ParagraphList.AddParagraph(bookmark.Name);
                    }
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        /// <summary>
        /// Sets up CCW interfaces for WordWorkpaper and/or current document.
        /// </summary>
        public void InitCCW()
        {
            try
            {
                m_WordCCWExecutor = new WordCCWExecutor
                                        {
                                            Word = this
                                        };
                m_WordCCW = new WordCCW(m_WordCCWExecutor, WorkPaperDocument.InnerObject);
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        /// <summary>
        /// Set the IsDirty property to false.
        /// </summary>
        public void SaveOnStartup()
        {
            try
            {
                // A per-user registry switch turns the startup save off completely. It defaults to
                // false, so the save runs unless the switch is set.
                if (RegistryHelper.GetBoolSafely(RegKeys.HKCU_WM, "61417_NoSave", false))
                {
                    GaldalinTrace.WriteLine("Skipping SaveOnStartup()...");
                    return;
                }

                // Else - the default behavior
                ForceTemplatesToSavedTrue();
                try
                {
                    // *** WARNING: In a Word situation this can throw an exception without a valid source.
                    // It seems to throw when the recovery dialog is up, so the exception is swallowed unless configured otherwise.
                    WorkPaperDocument.Save();
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteLine("*** Application Office Version = " + WorkPaperDocument.Application.Version);

                    // *** WARNING: In a Word situation this can throw an exception without a valid source & inner exception.
                    // It ONLY happens when KC has put a dialog up, this was an attempt to ignore it.
                    bool throwOnSave = RegistryHelper.GetBoolSafely(RegKeys.HKLM_WM, "ThrowOnSave", !WorkPaperDocument.Application.Version.IsStringEqual("16.0")); // default FALSE for Office 16.0

                    GaldalinTrace.WriteException(ex);

                    if (throwOnSave)
                    {
                        throw;
                    }
                }
                // Runs after a save failure that was swallowed, so the document is reported clean
                // even if the save failed.
                WorkPaperDocument.Saved = true; // Cannot just use 'this' because Saved is no longer residing in WordDocument class
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                throw;
            }
        }

        /// <summary>
        /// Check for customizations and call the apply read only protection.
        /// </summary>
        public void CheckAndApplyDocumentProtection()
        {
            try
            {
                // Read-only protection is applied only when at least one rollforward summary entry
                // exists. A null or empty summary leaves the document editable.
                if (m_RollforwardSummary != null && m_RollforwardSummary.Count > 0)
                {
                    WordLibrary.ApplyReadonlyProtection(this.WorkPaperDocument, this);
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        #endregion

        #region Word Element creation and listeners

        /// <summary>
        /// All Paragraph additions are monitored
        /// </summary>
        /// <param name="paragraph"></param>
        public void Paragraphs_OnParagraphAdded(WordParagraph paragraph)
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

        ///<summary>paragraph_OnDeSelected - Occurs when user deselectes  a paragraph</summary>
        public void paragraph_OnWordElementDeSelected(object sender, SelectionEventArgs e)
        {
            try
            {
                Microsoft.Office.Tools.Word.Bookmark paragraphBookmark = (Microsoft.Office.Tools.Word.Bookmark)sender;
                // The match ignores case. If no bookmark matches, null is passed on to the
                // handler.
                WordParagraph paragraph = ParagraphList.Find(delegate(WordParagraph xParagraph)
                { return xParagraph.ElementBookmark.Name.ToUpper() == paragraphBookmark.Name.ToUpper(); });

                // The called member name is spelled as it stands in the class.
                m_WordWorkpaper_OnWrodElementDeselected(paragraph);
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }


        ///<summary>paragraph_OnSelected - Occurs when user selectes  a paragraph</summary>
        public void paragraph_OnWordElementSelected(object sender, SelectionEventArgs e)
        {
            try
            {
                Microsoft.Office.Tools.Word.Bookmark paragraphBookmark = (Microsoft.Office.Tools.Word.Bookmark)sender;
                WordParagraph paragraph = ParagraphList.Find(delegate(WordParagraph xParagraph)
                { return xParagraph.ElementBookmark.Name.ToUpper() == paragraphBookmark.Name.ToUpper(); });

                // Selecting a paragraph raises the same table-changed handler that table selection
                // uses, with the paragraph passed in.
                m_WordWorkpaper_OnWordSelectedTableChanged(paragraph);
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        /// <summary>
        /// All Table additions are monitored
        /// </summary>
        /// <param name="table"></param>
        public void Tables_OnTableAdded(WordTable table)
        {
            if (table != null)
            {
                table.OnWordElementSelected += new WordElementSelected(table_OnWordElementSelected);
            }
        }

        ///<summary>table_OnWordElementSelected - Occurs when user selects a table</summary>
        public void table_OnWordElementSelected(object sender, SelectionEventArgs e)
        {
            try
            {
                Microsoft.Office.Tools.Word.Bookmark TableBookmark = (Microsoft.Office.Tools.Word.Bookmark)sender;
                WordTable table = TableList.Find(delegate(WordTable xtable)
                { return xtable.ElementBookmark.Name.ToUpper() == TableBookmark.Name.ToUpper(); });

                // SelectedElement is replaced only when the bookmark name differs. That comparison
                // is case-sensitive, while the lookup above is not.
                if (SelectedElement != null)
                {
                    if (SelectedElement.ElementBookmark.Name != table.ElementBookmark.Name)
                    {
                        SelectedElement = table;
                    }
                }
                else
                {
                    SelectedElement = table;
                }
                // If no table matched, table is null. The comparison above then throws, and the
                // error is caught and traced.
                m_WordWorkpaper_OnWordSelectedTableChanged(table);
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        #endregion Word Element creation and listeners

        #region Active GetElement methods

        /// <summary>Get WordParagraph for given DocumentElement/ParagraphList</summary>
        public WordParagraph GetParagraph(string paragraphId)
        {
            // An empty id is rejected as well as a null one, both with ArgumentNullException.
            if (string.IsNullOrEmpty(paragraphId))
            {
                throw new ArgumentNullException("paragraphId");
            }
            try
            {
                string bookMarkName = Galdalin.KnowledgeCoach.Word.BusinessLogic.WordLibrary.GetBookmarkNameFromUIElementId(paragraphId, UIElementType.Paragraph);
                // AddParagraph is used as a lookup here and returns the paragraph for this
                // bookmark name.
                return ParagraphList.AddParagraph(bookMarkName);
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
            // Reached only after a traced exception, so callers must handle a null result.
            return (null);
        }

        /// <summary>
        /// Check to see if the picture is a bookmark
        /// If yes, only then check and replace if there is a workpaperpreview picture in the document.
        /// </summary>
        /// <param name="wpPictureId"></param>
        /// <returns></returns>
        public WordImage GetWorkpaperPicture(string wpPictureId)
        {
            if (string.IsNullOrEmpty(wpPictureId))
            {
                throw new ArgumentNullException("wpPictureId");
            }
            WordImage result = null;
            try
            {
                string bookMarkName = WordLibrary.GetBookmarkNameFromUIElementId(wpPictureId, UIElementType.WorkPaperPicture);
                // Any failure to find the bookmark leaves result null, and the error is traced.
                result = new WordImage(WordLibrary.GetBookmark(WorkPaperDocument.Bookmarks, bookMarkName), this)
                {
                    Word = this
                };
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
            return (result);
        }

		/// <summary>
        /// Saves the document while ensuring the 'SavedAs UI' does not display. 
        /// Catches any exceptions that may be thrown since we do not want 
        /// the save action to be prevented.
        /// </summary>
        public void Application_DocumentBeforeSave(Microsoft.Office.Interop.Word.Document Doc, ref Boolean SaveAsUI, ref Boolean Cancel)
        {
            // The timer label reads the document's FullName before the document filter is applied.
            using (var ft = new FunctionTimer(WorkPaperDocument.FullName.ToString()))
            {
                // Word raises this event for every open document. Only the workpaper's own
                // document is handled here.
                if (WorkPaperDocument.InnerObject != Doc)
                {
                    return;
                }
                try
                {
                    // A save that would open the Save As dialog is cancelled outright. Every other
                    // save marks the templates saved and lets Word continue. Exceptions are only
                    // traced, so a save is never blocked by this handler.
                    if (SaveAsUI)
                    {
                        Cancel = true;
                    }
                    else
                    {
                        ForceTemplatesToSavedTrue();
                    }
                    return;
                }
                catch (Exception e1)
                {
                    GaldalinTrace.WriteException(e1);
                    return;
                }
                finally
                {
                    TraceWordStatus();
                }
            }
        }

        /// <summary>
        /// Document the document before close.
        /// </summary>
        /// <param name="Doc"></param>
        /// <param name="Cancel"></param>
        public void Application_DocumentBeforeClose(Microsoft.Office.Interop.Word.Document Doc, ref Boolean Cancel)
        {
            using (var ft = new FunctionTimer(WorkPaperDocument.FullName.ToString()))
            {
                try
                {
                    if (WorkPaperDocument.InnerObject != Doc)
                    {
                        return;
                    }

                    // This branch is the second pass of a close that was cancelled on Word 15.0
                    // and handed to the worker thread. Marking the document saved here keeps Word
                    // from showing its own save prompt, and the flag is reset so only one close is
                    // waved through.
                    if (bThreadCloseWord)
                    {
                        bThreadCloseWord = false; // Just to reset the flag.
                        // SPECS-9526: When we faked pressing ESC, then word displays a prompt.
                        // This sets saved to true, so we don't get a prompt 
                        this.WorkPaperDocument.Saved = true;
                        return;
                    }

                    // Set before the prompt so Deactivate events raised by the message box skip
                    // SuspendRefresh. Every cancel path resets it.
                    IsWordExiting = true;
                    // Template state is forced to saved before Saved is read, so that Word raises
                    // no template save prompt of its own.
                    ForceTemplatesToSavedTrue();
                    if (!WorkPaperDocument.Saved)
                    {
                        // if there are unsaved changes in the word document, then give a prompt else close the excel and delete all workflow files.
                        int nFlag = ClientServices.IsCloseWorkpaperActivatedFromOutside(m_BinderID, m_WorkpaperInstanceId);
                        DialogResult result = DialogResult.None;
                        // The value tells who started the close. 0 means the user, so they are
                        // asked. 1 saves without asking and 2 discards without asking. Any other
                        // value leaves the result at None, so the document closes with no save and
                        // no undo.
                        switch (nFlag)
                        {
                            case 0:
                                result = MessageBox.Show("Do you want to save the changes to " + WorkPaperDocument.ActiveWindow.Caption + "?", "Microsoft Office Word", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Warning);
                                break;

                            case 1:
                                result = DialogResult.Yes;
                                break;

                            case 2:
                                result = DialogResult.No;
                                break;
                        }

                        if (result == DialogResult.Yes)
                        {
                            // If there are any validations, they are called in the handler before saving.
                            bool canClose = BeforeSaveValidations();

                            // When canClose is true but Word is not version 15.0, control falls
                            // through to CloseAllTaskPanes and the close goes ahead normally.
                            if (canClose)
                            {
                                //SPECS-3586:
                                EnsureEnteredContentControlSavedToBDS(false);

                                SaveDocument();
                                FixTemplateHeaders();

                                //Word taskpanes get close only while Word is exiting.
                                if (WorkPaperDocument.Application.Version.ToString() == "15.0")
                                {
                                    // Developer was facing issues with buttons, hence closing all taskpanels manually before initiating the save and close.
                                    CloseAllTaskPanes();

                                    _workerObject = null;
                                    _workerThread = null;
                                    _workerObject = new Worker();
                                    _workerObject._caption = WorkPaperDocument.ActiveWindow.Caption;
                                    // On Word 15.0 the save is done and the close is cancelled
                                    // here. The worker, given only the window caption, runs on a
                                    // separate thread.
                                    _workerThread = new Thread(_workerObject.DoWork);

                                    // Start the worker thread.
                                    _workerThread.Start();

                                    // Loop until worker thread begins.
                                    while (!_workerThread.IsAlive) ;

                                    // Cancel the Word shutdown, do not recurse.
                                    Cancel = true;
                                    // Set after Cancel so the next DocumentBeforeClose skips the
                                    // prompt. That handler clears this flag, marks the document
                                    // saved and lets the close go ahead.
                                    bThreadCloseWord = true;

                                    // Get out of the cancellation event handler without executing any other code.
                                    return;
                                }
                            }
                            else
                            {
                                // A failed validation cancels the close and clears the exiting
                                // flag, so later Deactivate events suspend refresh again.
                                IsWordExiting = false;
                                Cancel = true;
                                return;
                            }
                        }
                        else if (result == DialogResult.No)
                        {
                            // Discarding rolls back the workpaper changes on the client side
                            // first. Marking the document saved then stops Word from asking a
                            // second time.
                            ClientServices.UndoWorkpaperChanges(m_BinderID, m_WorkpaperInstanceId);
                            // 63558
                            WorkPaperDocument.Saved = true;
                        }
                        else if (result == DialogResult.Cancel)
                        {
                            IsWordExiting = false;
                            Cancel = true;
                            return;
                        }
                    }
                    else
                    {
                        // 63836 - On closing send undo command. In the workpapers dependent on com interop.
                        ClientServices.UndoWorkpaperChanges(m_BinderID, m_WorkpaperInstanceId);
                    }

                    CloseAllTaskPanes();
                    return;
                }
                catch (Exception e1)
                {
                    GaldalinTrace.WriteException(e1);
                    return;
                }
                finally
                {
                    TraceWordStatus();
                }
            }
        }

        /// <summary>
        /// On shutdown, force the templates saved property to true
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void WorkPaperDocument_Shutdown(object sender, EventArgs e)
        {
            using (var ft = new FunctionTimer())
            {
                try
                {
                    ForceTemplatesToSavedTrue();
                    return;
                }
                catch (Exception e1)
                {
                    GaldalinTrace.WriteException(e1);
                    return;
                }
            }
        }

        /// <summary>
        /// Fired when the document window is deactivated.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void WorkPaperDocument_Deactivate(object sender, WindowEventArgs e)
        {
            try
            {
                WordLibrary.ResetPasteFormatOptions(WorkPaperDocument.Application);

                // Deactivation is skipped while Word is closing the document or before startup has
                // finished. Otherwise it suspends workpaper refresh. Paste format options are
                // reset in every case.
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

                SuspendRefresh();
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        /// <summary>
        /// Handles events prior to right clicks in the WorkpaperDocument.
        /// </summary>
        /// <remarks>
        /// Shutting off right-clicking in managed content not in use per defect #19173.
        /// </remarks>
        /// <param name="sender">The standard parameter.</param>
        /// <param name="e">The e.</param>
        public void WorkPaperDocument_BeforeRightClick(object sender, ClickEventArgs e)
        {
        }

        /// <summary>
        ///   Handles event fired when content control is entered this window don't use "Shared" keyword 
        /// contrary to codes generated in ThisDocument since there is one of this document in each instance
        /// this code is executed on specific instance
        /// </summary>
        /// <param name="contentControl">The content control.</param>
        public void WorkPaperDocument_ContentControlOnEnter
            (Microsoft.Office.Interop.Word.ContentControl contentControl)
        {
            // contentControl.Tag is read before the try block. The fallback in the label is a lone
            // quote that closes the text.
            using (var ft = new FunctionTimer(WorkPaperDocument.Name + " : " + contentControl.Tag + " : '" + (contentControl.Range != null ? contentControl.Range.Text : "'")))
            {
                try
                {
                    // Sometimes we will be in the middle of Document_Startup() and UI changes (e.g. ShowTaskPane()) can cause exceptions. 
                    if (!IsStartupHandlerFinished)
                    {
                        GaldalinTrace.WriteLine("Document is starting up.  Skipping WorkPaperDocument_ContentControlOnEnter()...");
                        return;
                    }

                    // The undo stack is cleared on entry and again in finally. The user cannot
                    // undo across content control boundaries or the edits made here.
                    WorkPaperDocument.UndoClear();

                    GlobalVariables.TraceFloatieState();
                    //****DONT REMOVE THE FOLLOWING IF CONDITION*****
                    if (((GlobalVariables.FloatieDisplaying == false) && (GlobalVariables.IsFloatieWarningMsgShowing == false))
                        || (GlobalVariables.RefreshCompleted))
                    {
                        // If the content control has pictures in it, then do appropriate processing.
                        if (contentControl.Type == WdContentControlType.wdContentControlPicture && Factory.GetLicenceCheck().IsLicenceAvailable(KCLicenceCheckModule.Render, true))
                        {
                            // A picture cell reached by tabbing only selects its cell. A direct
                            // entry runs the picture click handling. With no Render licence, a
                            // picture control goes through the normal path below.
                            if (GlobalVariables.CellTabbed)
                            {
                                contentControl.Range.Cells[1].Select();
                            }
                            else
                            {
                                HandleRegionPictureClick(contentControl);
                            }
                            return;
                        }
                        // Only check for rollforward customization Complete if this content control is entered by the user.
                        // so if this content control is entered due to a refresh that may cause customization complete checking
                        // to display a wrong notification.
                        // note that, when controls are asynchronously entered, this flag may be set after the checking.
                        // this will only affect the rare chance of user seeing a notification when he is editing document.
                        if (this.WorkpaperHelper != null && this.WorkpaperHelper.WorkPaperPreRefreshState != null
                            && !this.WorkpaperHelper.WorkPaperPreRefreshState.IsRefreshing)
                        {
                            if (CheckForCustomizationComplete(true))
                                return;
                        }
                        SetGlobalVariables(contentControl);

                        ShowTipsWhenPaneIsOpen();

                        // A data-entry cell has its content replaced by a single space when
                        // entered.
                        if (m_CellData != null && m_CellData.IsDataEntry)
                        {
                            WordLibrary.SetText(contentControl.Range, " ");
                        }

                        // make it possible to print formatted out paper
                        if (m_CellData != null && !string.IsNullOrEmpty(m_CellData.KTInfoXML))
                        {
                            // Locks in the cell are lifted to write the stored text and then
                            // restored. This path returns early, so floatie, ribbon and selection
                            // handling are skipped.
                            List<ControlLockState> lockStates = WordLibrary.UnlockContentControlInRange(contentControl.Range.Cells[1].Range);
                            WordLibrary.SetText(contentControl.Range, m_CellData.KTInfoXML);
                            WordLibrary.RestoreControlStateInRange(contentControl.Range.Cells[1].Range, lockStates);

                            return;
                        }

                        // use floatie
                        if (m_CellData != null && m_CellData.IsFloatieCell)
                        {
                            if (m_CellData.ListData != null && m_CellData.ListData.Count > 0)
                            {
                                DisplayFloatie(contentControl);
                            }
                            else if (m_CellData.CellType != TemplateCellType.Currency)
                            {
                                MessageBox.Show(ResourceHelper.GetString("Msg_WpReleatedInfo"), ResourceHelper.GetString("Msg_Caption_Text"), MessageBoxButtons.OK, MessageBoxIcon.Information);
                            }
                        }

                        if (m_kcRibbon != null)
                        {
                            m_kcRibbon.InvalidateDiagnosticsButtons();
                        }

                        // If entering is not allowed, the method returns here, before the
                        // selection is moved and before the ribbon is invalidated.
                        if (!SetlockStateAndCheckAllowEnter(contentControl))
                            return;

                        // SPECS-6828 Changed CellType to PerformanceStandards
                        if (SelectedTableType == TemplateTableType.PerformanceStandards && m_CellData != null && m_CellData.CellTemplate != null && m_CellData.CellTemplate.Type == TemplateCellType.Unknown)
                        {
                            if (m_kcRibbon != null)
                            {
                                m_kcRibbon.InvalidateSignOffAndNAForPS();
                            }
                        }
                    }
                    //To Make Sure Selection inside CC Region is approached other wise the control gets focus but selection stays the same inside the previous active CC.
                    WordLibrary.SelectInsideContentControl(contentControl, this);
                    if (m_kcRibbon != null)
                    {
                        m_kcRibbon.invalidateRibbon();
                    }
                    return;
                }
                catch (Exception e1)
                {
                    GaldalinTrace.WriteException(e1);
                    return;
                }
                finally
                {
                    try
                    {
                        // These flags are one-shot. They are reset and the focused control is
                        // recorded on every path, early returns and exceptions included.
                        GlobalVariables.RefreshCompleted = false;
                        GlobalVariables.CellTabbed = false;

                        // toggle Global field to true for non floatie content control entered
                        GlobalVariables.ContentControlentered = true;

                        //Let the focused content control know
                        FocusedContentControl.ID = contentControl.ID;
                        // Range.Text is read in finally without a null check. A failure there is
                        // only traced.
                        FocusedContentControl.Text = contentControl.Range.Text;

                        using (new ScopeTimer("Document.UndoClear()"))
                        {
                            WorkPaperDocument.UndoClear();
                        }
                    }
                    catch (Exception e2)
                    {
                        GaldalinTrace.WriteException(e2);
                    }
                }
            }
        }
        #endregion Active GetElement methods
    }
}
