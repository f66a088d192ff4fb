/*
 * Handles the workpaper's program-step editing, tip pane content, task pane shutdown, roll-forward
 * review state and saving, all driven by the current Word selection. Most methods turn the
 * selection into element, row or content-control ids through WordLibrary, then call ClientServices
 * with m_BinderID and m_WorkpaperInstanceId. Tip display goes from GetAllExpressionAndShowTips to
 * the string overload of ShowTips, which fills m_InfoToTipPane before ShowTipInActionPane hands it
 * to the tip pane controller. Saving is split in two: BeforeSaveValidations decides whether to go
 * on, and SaveDocument sets m_bSignOffWarningShown, so the sign-off warning is asked at most until
 * the first save attempt. RefreshRollForward and SaveDocument share
 * showCustomizationCompleteNotification. Most methods trace exceptions and swallow them, while a
 * few rethrow to their caller.
 */
using System;
using System.Linq;
using System.Threading;

using Galdalin.CommonLibrary;
using Galdalin.CommonLibrary.Extensions;
using Galdalin.CommonLibrary.Tracing;
using Galdalin.CommonControls;

using Galdalin.KnowledgeCoach.Client;
using Galdalin.KnowledgeCoach.Interface;
using Galdalin.KnowledgeCoach.Interface.IPersist;
using Galdalin.KnowledgeCoach.OpenXMLWordRenderer;
using Galdalin.KnowledgeCoach.DataObjects;
using Galdalin.KnowledgeCoach.Services;
using Galdalin.KnowledgeCoach.Word.BusinessLogic;
using Galdalin.KnowledgeCoach.Word.UI;

using WordWrd = Microsoft.Office.Interop.Word;
using CCW = Galdalin.CCW;
using Office = Microsoft.Office.Core;
using Microsoft.Office.Interop.Word;
using Microsoft.Office.Tools.Word;


#pragma warning disable 1591

namespace Galdalin.KnowledgeCoach.Word
{
    public sealed partial class WorkPaperDocument : Microsoft.Office.Tools.Word.DocumentBase, IRefreshableWorkpaper, IWorkpaper, IWorkpaperUI, Galdalin.KnowledgeCoach.ControlLibrary.IWorkPaperData
    {
        /// <summary>
        /// Adds a new program step or a program substep to the workpaper as applicable.
        /// </summary>
        /// <param name="type">Type of program step to add - ProgramStep or ProgramSubStep</param>
        /// <param name="before">True if we ant to add the program step before on current document position. False if we want to add after.</param>
        public void AddProgramStepToWorkpaper(ProgramStepType type, bool before)
        {
            // The timer wraps the whole try, so its scope ends only after the insert finishes or
            // the exception has been traced; any failure is swallowed by the catch and the caller
            // sees no error.
            using (FunctionTimer ft = new FunctionTimer(type.ToString()))

            try
            {
                string elementId = string.Empty;
                string rowId = string.Empty;

                // Fills the element and row ids of the selected table row; both stay empty when
                // the selection is not inside a tracked row.
                WordLibrary.GetSelectedItemIds(this.Application.Selection, ref elementId, ref rowId);
                BaseTableTemplate BaseTableTemplate = GetSelectedTableTemplate();
                // Row data from the service supplies the row's template id, which picks the
                // template the new row is built from.
                RowData rowData = ClientServices.GetRowData(m_BinderID, m_WorkpaperInstanceId, elementId, rowId);

                BaseTableTemplateRowTemplate rowTemplate = BaseTableTemplate.GetTableTemplateRowTemplate(rowData.RowTemplateID);

                // With no title data the new data reference model is assumed, which changes how
                // the table template groups its row templates.
                bool doesTitleUseNewDataReferenceModel = m_TitleData != null ? m_TitleData.DoesTitleUseNewDataReferenceModel : true;
                TableTemplateRowTemplateList list = BaseTableTemplate.GroupTableTemplate(doesTitleUseNewDataReferenceModel);
                GaldalinTrace.WriteLine(list.Count.ToString());

                // This is to avoid the adding of substeps after content paragraphs
                if ((rowTemplate.ToString().Trim().ToUpper() == "TEXT") && (BaseTableTemplate.Rows != null) && (BaseTableTemplate.Rows.Count > 0))
                {
                    // Picks the first row template that is neither the selected text template nor
                    // a table header. For rows [TableHeader, Text, Step] with Text selected,
                    // TableHeader is skipped, Text matches its own id and Step is used. If no row
                    // qualifies, the text template stays in use.
                    foreach (BaseTableTemplateRowTemplate row in BaseTableTemplate.Rows)
                        if (!(row.ID.IsStringEqual(rowTemplate.ID)) && row.ToString().ToUpper().Trim() != "TABLEHEADER")
                        {
                            rowTemplate = row;
                            break;
                        }
                }

                // Every branch inserts exactly one row (count 1) next to rowId, on the side that
                // the before flag gives.
                switch (type)
                {
                    case ProgramStepType.ProgramStep:
                        ClientServices.InsertRow(m_BinderID, m_WorkpaperInstanceId,
                            BaseTableTemplate.ElementId.ToString(), rowId, 1, rowTemplate.ID, before);
                        break;
                    case ProgramStepType.ProgramSubStep:
                        // A substep uses the first child template; a template without children
                        // falls back to its own id, so the new row becomes a sibling of the same
                        // kind instead of a child.
                        if (rowTemplate.ChildList.Count > 0)
                        {
                            ClientServices.InsertRow(m_BinderID, m_WorkpaperInstanceId,
                                BaseTableTemplate.ElementId.ToString(), rowId, 1, rowTemplate.ChildList[0].ID, before);
                        }
                        else
                        {
                            ClientServices.InsertRow(m_BinderID, m_WorkpaperInstanceId,
                                BaseTableTemplate.ElementId.ToString(),
                                rowId, 1, rowTemplate.ID, before);
                        }
                        break;
                    // Only reached for a step type other than the two handled above; nothing is
                    // inserted and the user is told the selection is not valid.
                    default:
                        System.Windows.Forms.MessageBox.Show(ResourceHelper.GetString("Msg_ProgStep_InvalidSelection"), ResourceHelper.GetString("Msg_Caption_Text"));
                        break;
                }
            }
            catch (Exception e)
            {
                GaldalinTrace.WriteException(e);
            }
        }

        /// <summary>
        /// Deletes the selected program step from the workpaper.
        /// </summary>
        public void DeleteSelectedProgramStepFromWorkpaper()
        {
            using (FunctionTimer ft = new FunctionTimer())
                try
                {
                    string rowId = string.Empty;
                    string elementId = string.Empty;
                    bool isUsed;
                    // The id passed through the second ref argument is the one checked and deleted
                    // below; an empty id means no deletion and no prompt.
                    WordLibrary.GetSelectedItemIds(this.Application.Selection, ref rowId, ref elementId);
                    if (!string.IsNullOrEmpty(elementId))
                    {
                        // A used row is deleted straight away; for an unused row the user must
                        // answer Yes in the warning box, and any other answer leaves the row in
                        // place.
                        isUsed = ClientServices.CheckProgramStepRow(m_BinderID, m_WorkpaperInstanceId, elementId);
                        if ((isUsed) || (!isUsed && KCMessageBox.Show(ResourceHelper.GetString("Msg_DeletePs_Warning"),
                                ResourceHelper.GetString("Msg_Caption_Text"), System.Windows.Forms.MessageBoxButtons.YesNo) == System.Windows.Forms.DialogResult.Yes))
                        {
                            DeleteRowById(elementId);
                        }
                    }
                }
                catch (System.Exception e)
                {
                    GaldalinTrace.WriteException(e);
                }
        }

        /// <summary>
        /// Method to select or Locate program step
        /// </summary>
        /// <param name="selectedPSID">program step node for locate step</param>
        private void LocateStepInPane(string selectedPSID)
        {
            using (FunctionTimer ft = new FunctionTimer(selectedPSID))
                try
                {
                    // The selected id is first mapped to its program step id by the service, and
                    // the pane is then asked to select that step.
                    string ProgramStepId = ClientServices.GetProgramStepID(m_BinderID, m_WorkpaperInstanceId, selectedPSID);
                    this.PSPaneHelper.SelectProgramStep(ProgramStepId);
                }
                catch (Exception e)
                {
                    // Unlike most methods here the exception is rethrown after tracing, so the
                    // caller has to deal with a failed locate.
                    GaldalinTrace.WriteException(e);
                    throw;
                }
        }

        /// <summary>
        /// The floatie needs to be closed on cell clicks.
        /// </summary>
        private void EnsureFloatieClose()
        {
            // Nothing happens unless the floatie exists, is visible and is not already
            // deactivating.
            if (this.floatieUI != null)
            {
                if (this.floatieUI.Visible)
                {
                    try
                    {
                        if (!this.floatieUI.IsDeActivate)
                        {
                            // The handler is kept in a field and queued with BeginInvoke, so the
                            // close runs later on the floatie's UI thread, not inside the current
                            // Word event.
                            this.floatieCloseHandler = this.floatieUI.HandleFloatieClose;
                            this.floatieUI.BeginInvoke(floatieCloseHandler);
                        }
                    }
                    catch
                    {
                        throw;
                    }
                }
            }
        }

        /// <summary>
        /// Moves a caret that sits in a table cell outside its content controls onto a position
        /// next to the cell's start or end. Only a collapsed selection in exactly one table and one
        /// cell that holds at least one content control is handled, and errors are traced and
        /// swallowed.
        /// </summary>
        private void SelectContentControlForCell(SelectionEventArgs e)
        {
            try
            {
                if (e.Selection.Start == e.Selection.End && e.Selection.Range.Tables.Count == 1 &&
                    e.Selection.Range.Cells.Count == 1 && e.Selection.Range.Cells[1].Range.ContentControls.Count > 0)
                {
                    bool pointInRange = false;
                    Range selectionRange = null;
                    // Because the selection is collapsed, its start and end are both the caret
                    // position. A caret on a control's exact start or end counts as inside it.
                    foreach (WordWrd.ContentControl cc in e.Selection.Range.Cells[1].Range.ContentControls.OfType<WordWrd.ContentControl>())
                    {
                        if (e.Selection.Start < cc.Range.Start)
                        {
                            // Caret before this control: remember one character after the caret
                            // and keep checking later controls. For caret 100 and a control
                            // spanning 105 to 120, the target becomes 101.
                            object startPos = e.Selection.Range.Start + 1;
                            selectionRange = Range(ref startPos, ref startPos);
                        }
                        else if (e.Selection.Start > cc.Range.End)
                        {
                            // Caret past this control: remember one character before the caret and
                            // stop. For caret 130 and a control ending at 120, the target becomes
                            // 129.
                            object endPos = e.Selection.Range.End - 1;
                            selectionRange = Range(ref endPos, ref endPos);
                            break;
                        }
                        else
                        {
                            // if click is within the cc range, then don't do anything.
                            pointInRange = true;
                            break;
                        }
                    }

                    // The loop runs at least once because the cell has a content control, and each
                    // branch either sets a target range or marks the caret as inside a control, so
                    // the range is set whenever it is selected here.
                    if (!pointInRange) selectionRange.Select();
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        /// <summary>
        /// Show tips if paneIsOpen
        /// </summary>
        private void ShowTipsWhenPaneIsOpen()
        {
            // Refreshes the tips for the new selection using the last category shown, and only
            // while the tips pane is visible.
            try
            {
                if (this.TipPaneController != null && this.TipPaneController.IsTipsPaneVisible())
                {
                    GetAllExpressionAndShowTips(m_preveSelectedTipCategory);
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        /// <summary>
        /// Shows the tip linked to a bookmarked UI element and records Tip as the last category; a
        /// null bookmark shows nothing.
        /// </summary>
        private void ShowTips(Microsoft.Office.Interop.Word.Bookmark bookmark, UIElementType elementType)
        {
            using (FunctionTimer ft = new FunctionTimer())
                try
                {
                    if (bookmark != null)
                    {
                        string elementId = WordLibrary.GetUIElementIdFromBookmarkName(bookmark.Name, elementType);
                        // The first three characters of the derived id are dropped before the
                        // service lookup; an id shorter than three characters throws here and the
                        // exception is traced.
                        elementId = elementId.Substring(3, elementId.Length - 3);
                        string tipExpression = ClientServices.GetTipData(m_BinderID, m_WorkpaperInstanceId, elementId);
                        ShowTips(tipExpression, string.Empty, string.Empty, TipCategory.Tip);
                        m_preveSelectedTipCategory = TipCategory.Tip;
                    }
                }
                catch (Exception e)
                {
                    GaldalinTrace.WriteException(e);
                }
        }

        /// <summary>
        /// Show tip.
        /// </summary>
        private void ShowTips(string tipExpression, string answerEffectExpression, string contentUpdateExpression, TipCategory tipCategory)
        {
            try
            {
                // The document is registered with the tips add-in on first use, before any tip
                // data is handed over.
                if (!this.bTipsAddinRegistered)
                    this.RegisterDocumentInKCAddin();

                // A null tip becomes empty so that the joins below never produce a null string.
                if (tipExpression == null)
                    tipExpression = string.Empty;

                // Non-empty parts are appended with a '|' separator. Tip "A" with answer "B" and
                // content "C" gives "A|B|C"; an empty tip with answer "B" gives "|B"; tip "A" with
                // only content "C" gives "A|C", so a part's position depends on which earlier
                // parts were present.
                if (!String.IsNullOrEmpty(answerEffectExpression))
                {
                    // Separate expressions with separator
                    tipExpression = tipExpression + '|' + answerEffectExpression;
                }

                if (!string.IsNullOrEmpty(contentUpdateExpression))
                {
                    tipExpression = tipExpression + '|' + contentUpdateExpression;
                }
                // The joined expression and category sit in the shared m_InfoToTipPane object,
                // which ShowTipInActionPane passes to the controller.
                m_InfoToTipPane.TipExpression = tipExpression;
                m_InfoToTipPane.TipCategrory = tipCategory;

                // show tip in actionpane control.
                ShowTipInActionPane(false);
            }
            catch (System.Exception e)
            {
                GaldalinTrace.WriteException(e);
            }
        }

        /// <summary>
        /// True asks the controller to show the tip action pane; false makes it refresh its tips
        /// from m_InfoToTipPane. A missing controller raises an exception that is traced here.
        /// </summary>
        private void ShowTipInActionPane(bool needRefresh)
        {
            using (FunctionTimer ft = new FunctionTimer(needRefresh.ToString()))
                try
                {
                    if (needRefresh)
                    {
                        this.TipPaneController.ShowTipActionPane();
                    }
                    else
                    {
                        this.TipPaneController.RefreshTips(m_InfoToTipPane);
                    }
                }
                catch (System.Exception e)
                {
                    GaldalinTrace.WriteException(e);
                }
        }



        /// <summary>
        /// Closes all the Task panes added by BDS before closing the document.
        /// Also closes the action pane.
        /// </summary>
        private void CloseAllTaskPanes()
        {
            using (FunctionTimer ft = new FunctionTimer())
                try
                {
                    // Each add-in pane is hidden only when its add-in was registered and its
                    // controller exists, so a pane that was never set up is skipped.
                    if (this.bRiskAddinRegistered && this.RiskPaneController != null)
                    {
                        this.RiskPaneController.ShowHideRiskPane(false);
                    }
                    // The program step pane needs no registration flag; the null-conditional call
                    // skips it when no helper was created.
                    this.PSPaneHelper?.ShowCustomTaskPane(false);

                    if (this.bTipsAddinRegistered && this.TipPaneController != null)
                    {
                        this.TipPaneController.ShowHideTipsPane(false);
                    }
                    if (this.bDiagnosticAddinRegistered && this.DiagnosticPaneController != null)
                    {
                        this.DiagnosticPaneController.ShowHideDiagnosticPane(false);
                    }
                    // The actions pane is emptied and then hidden, after all the custom task
                    // panes.
                    ActionsPane.Clear();
                    ActionsPane.Visible = false;
                }
                catch (Exception e)
                {
                    GaldalinTrace.WriteException(e);
                }
        }

        /// <summary>
        /// Ensures that the content control being edited is saved to the workpaper.
        /// </summary>
        internal void EnsureEnteredContentControlSavedToBDS(bool preserveContentControl)
        {
            try
            {
                // While a content control exit is already being handled, running the exit handler
                // again would re-enter it, so the method returns.
                if (this.ContentControlExiting)
                {
                    GaldalinTrace.WriteLine("Content Control Exiting, Returning ");
                    return;
                }

                // When the cached cell has list data and its text equals the control's text,
                // ignoring case and surrounding spaces, the value came from applying a list and is
                // not saved here.
                if (m_CellData != null && (m_CellData.ListData != null) && m_CellData.ListData.Count > 0 &&
                    this.SelectedContentControl != null &&
                    m_CellData.Text.Trim().ToUpper().Equals(this.SelectedContentControl.Range.Text.Trim().ToUpper()))
                {
                    // ignore this case, since from applying list is not need to be handled in this place.
                    return;
                }


                // Falls back to the control under the current selection when none was recorded, so
                // a caret in a control can still be saved.
                if (this.SelectedContentControl == null)
                {
                    this.SelectedContentControl = WordLibrary.SelectedContentControl(this.Application.Selection);
                }
                if (this.SelectedContentControl != null)
                {
                    GaldalinTrace.WriteLine("~~~ There is no pending content control save! ~~~");

                    // The exit handler is called directly to push the edited value to the service;
                    // its cancel flag is not read here.
                    bool cancelEvent = false;
                    WordWrd.ContentControl pendingContentControl = this.SelectedContentControl;
                    WorkPaperDocument_ContentControlOnExit(this.SelectedContentControl, ref cancelEvent);
                    // The reference saved before the handler is put back, so the field points to
                    // the same control whatever the handler changed.
                    this.SelectedContentControl = pendingContentControl;
                    if (preserveContentControl)
                    {
                        // Reloads the cell's cached data for the same control so editing can go on
                        // in it.
                        SetGlobalDataForTheCell(this.SelectedContentControl);
                    }
                }
            }
            catch (Exception e)
            {
                GaldalinTrace.WriteException(e);
            }
        }

        #region DataIsland related code

        /// <summary>
        /// Makes sure a cached data store exists before pane settings are stored; failures are
        /// traced and rethrown, and SaveDocument's catch passes them on to its caller.
        /// </summary>
        private void StoreDataIsland()
        {
            using (var ft = new FunctionTimer())
                try
                {
                    if (CachedData == null)
                    {
                        CachedData = new CachedDataStore();
                    }
                    StorePaneSettings();
                }
                catch (Exception e)
                {
                    GaldalinTrace.WriteException(e);
                    throw;
                }
        }

        #endregion

        private void StorePaneSettings()
        {
        }

        /// <summary>
        /// Records a conflict the user resolved in the summary dialog on the global workpaper
        /// document. A null item throws in the timer's constructor, before the try, so it is not
        /// traced here.
        /// </summary>
        void summaryDialog_OnCustomizationConflictResolved(RolledForwardItemInfo resolvedItem)
        {
            // The item's element id is handed to the timer before the try block starts.
            using (FunctionTimer ft = new FunctionTimer(resolvedItem.ElementId))
                try
                {
                    Globals.WorkPaperDocument.ResolvedRolledForwardItemList.Add(resolvedItem);
                }
                catch (System.Exception e)
                {
                    GaldalinTrace.WriteException(e);
                    throw;
                }
        }

        /// <summary>
        /// Refresh The Roll Forward Summary Dialog
        /// </summary>
        private void RefreshRollForward()
        {
            try
            {
                bool lockTaken = false;
                // Nothing is done unless the workpaper has roll-forward customizations.
                if (m_HasRollCustomizations)
                {
                    m_RollforwardSummary = ClientServices.GetRFSummary(m_BinderID, m_WorkpaperInstanceId);
                    // If No more Roll forward items are available.
                    if (m_RollforwardSummary != null && m_RollforwardSummary.Count <= 0)
                    {
                        // An empty summary means review is finished: under the protection lock the
                        // roll-forward editable ranges are removed and both completion flags are
                        // set. The lockTaken pattern releases the lock in the finally block only
                        // when Enter actually took it.
                        try
                        {
                            Monitor.Enter(m_LockObjectForProtection, ref lockTaken);
                            WordLibrary.DeleteRollForwardEditableRanges(this);
                            m_IsRollForwardCustomizationReviewComplete = true;
                            m_RollForwardComplete = true;
                        }
                        finally
                        {
                            if (lockTaken)
                                Monitor.Exit(m_LockObjectForProtection);
                        }
                    }
                    else
                    {
                        // A null summary or one with items lands here: the dialog is created if
                        // missing or disposed, and the completion notice is armed for when the
                        // list later becomes empty.
                        if (summaryDialog == null || summaryDialog.IsDisposed)
                        {
                            InitializeRollforwardDialog(false);
                        }
                        showCustomizationCompleteNotification = true;
                    }
                    // An open dialog is refreshed in both branches, also with an empty summary
                    // once review is done.
                    if (summaryDialog != null && !summaryDialog.IsDisposed)
                    {
                        summaryDialog.Refresh(m_RollforwardSummary);
                    }
                    //Show Hide The Customization Not Complete Message in the Program Step Pane
                    if (this.PSPaneHelper != null)
                    {
                        // The pane's "customization not complete" message follows the result of a
                        // completeness check made without UI.
                        this.PSPaneHelper.ShowCustomizationNotCompleteMessage(CheckForCustomizationComplete(false));
                    }

                    if (m_RollforwardSummary == null || m_RollforwardSummary.Count == 0)
                    {
                        //Show This Message Only After a Customization Conflict.
                        //Hence show it only once.
                        if (showCustomizationCompleteNotification)
                        {
                            // Trace: a call with two items arms the flag; a later call with zero
                            // items shows this notice once and clears the flag. A null summary
                            // arms the flag in the else branch and then shows the notice in the
                            // same call.
                            if (m_CustomizationComplete == null || m_CustomizationComplete.IsDisposed)
                            {
                                m_CustomizationComplete = new MsgCustomizationComplete();
                            }

                            m_CustomizationComplete.TopMost = true;
                            m_CustomizationComplete.Show();
                            // Clearing the flag keeps later refreshes with an empty summary from
                            // showing the notice again.
                            showCustomizationCompleteNotification = false;
                        }
                    }
                }
            }
            catch (System.Exception e)
            {
                GaldalinTrace.WriteException(e);
            }
        }


        /// <summary>
        /// GetRuleInfoExpression.
        /// </summary>
        private void GetRuleInfoExpression()
        {
            // Shows all tip expressions with the Rule category, so this selection becomes the
            // remembered category.
            try
            {
                // change tip category value
                GetAllExpressionAndShowTips(TipCategory.Rule);
            }
            catch (System.Exception e)
            {
                GaldalinTrace.WriteException(e);
            }
        }

        /// <summary>
        /// Get all expressions and show tips
        /// </summary>
        /// <param name="showingCategory">Tip Category</param>
        private void GetAllExpressionAndShowTips(TipCategory showingCategory)
        {
            try
            {
                string elementId = string.Empty;
                string rowId = string.Empty;
                string contentControlId = string.Empty;
                // Element, row and content-control ids come from the current selection and may be
                // empty when nothing is selected.
                WordLibrary.GetSelectedElementIDS(this.Application.Selection, Facade, out elementId, out rowId, out contentControlId);
                // The rule expression depends on the selected element and row, while the content
                // expression below covers the whole workpaper.
                string ruleExpression = ClientServices.GetRuleInfoExpression(m_BinderID, m_WorkpaperInstanceId, elementId, rowId);
                string contentExpression = ClientServices.GetContentInfoExpression(m_BinderID, m_WorkpaperInstanceId);
                string tipExpression = string.Empty;
                // The tip text comes from the cached cell only when its id matches the selected
                // content control, ignoring case and spaces; otherwise the tip part is empty and
                // the joined expression starts with '|'.
                if (!string.IsNullOrEmpty(contentControlId) && m_CellData != null && m_CellData.Id.Trim().ToUpper() == contentControlId.Trim().ToUpper())
                {
                    tipExpression = m_CellData.TipSource;
                }

                // The category is remembered after showing, so ShowTipsWhenPaneIsOpen can repeat
                // the same view on the next selection.
                ShowTips(tipExpression, ruleExpression, contentExpression, showingCategory);

                m_preveSelectedTipCategory = showingCategory;
            }
            catch (System.Exception e)
            {
                GaldalinTrace.WriteException(e);
            }
        }

        /// <summary>
        /// To Check whether Current user has rights for KBA502 
        /// </summary>
        internal bool IsUserHasCurrentEditorRightForKBA502(string strOperation, string majorContainerListKey)
        {
            try
            {
                BinderServices serviceObject = new BinderServices();
                // The binder check uses the primary title of the title family, while the
                // editor-right checks below use the document's own title id.
                string primaryTitleId = BinderServices.GetPrimaryTitleAmongTitleFamily(Globals.WorkPaperDocument.m_BinderID,
                                                                 Globals.WorkPaperDocument.m_TitleID);
                if (!serviceObject.IsBinderContainsKBA502(Globals.WorkPaperDocument.m_BinderID,
                                                          primaryTitleId,
                                                          majorContainerListKey))
                {
                    // Returns false after an error box when the binder holds no matching KBA502
                    // for that container key.
                    System.Windows.Forms.MessageBox.Show(ResourceHelper.GetString("Msg_RiskKBA502NA"), ResourceHelper.GetString("Msg_Caption_Text"),
                                                         System.Windows.Forms.MessageBoxButtons.OK,
                                                         System.Windows.Forms.MessageBoxIcon.Error);
                    return false;
                }
                else if (!IsDebugBuild)
                {
                    // In a debug build this rights check is skipped, so the method returns true
                    // once the binder check passes.
                    if (!serviceObject.IsUserHasCurrentEditorRightForKBA502(Globals.WorkPaperDocument.m_BinderID,
                                                                            Globals.WorkPaperDocument.m_TitleID,
                                                                            majorContainerListKey))
                    {
                        // The index and name of the KBA502 are added on a new line after the
                        // message, so the user sees which item lacks the right.
                        string string502 = serviceObject.GetIndexAndNameOfKBA502(Globals.WorkPaperDocument.m_BinderID,
                                                                                 Globals.WorkPaperDocument.m_TitleID,
                                                                                 majorContainerListKey);
                        System.Windows.Forms.MessageBox.Show(ResourceHelper.GetString("Msg_RiskMod") + System.Environment.NewLine + string502, ResourceHelper.GetString("Msg_Caption_Text"),
                                                             System.Windows.Forms.MessageBoxButtons.OK,
                                                             System.Windows.Forms.MessageBoxIcon.Error);
                        return false;
                    }
                }
                return true;
            }
            catch (System.Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
            // Any exception counts as having no right, so the caller refuses the operation.
            return false;
        }

        /// <summary>
        /// To save as Document.
        /// </summary>
        internal bool SaveAsDocument()
        {
            // Blocks Save As by always showing the validation error and returning true; false
            // comes only when showing the box throws.
            using (FunctionTimer ft = new FunctionTimer())
                try
                {
                    System.Windows.Forms.MessageBox.Show(ResourceHelper.GetString("Msg_SaveAsValidation"),
                                                         ResourceHelper.GetString("Msg_Caption_Text"),
                                                         System.Windows.Forms.MessageBoxButtons.OK,
                                                         System.Windows.Forms.MessageBoxIcon.Error);
                    return true;
                }
                catch (System.Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                }
            return false;
        }

        /// <summary>
        /// Decides whether a save may go on. It has no catch, so exceptions reach the caller.
        /// </summary>
        internal bool BeforeSaveValidations()
        {
            using (FunctionTimer ft = new FunctionTimer())
            {
                // Checks the global document's read-only state first and the file's read-only
                // attribute on disk second; either one blocks the save with the same message.
                if (Globals.WorkPaperDocument.ReadOnly == true)
                {
                    System.Windows.Forms.MessageBox.Show(ResourceHelper.GetString("Msg_CannotSaveChangesToReadOnly"), ResourceHelper.GetString("Msg_Caption_Text"),
                                                        System.Windows.Forms.MessageBoxButtons.OK,
                                                        System.Windows.Forms.MessageBoxIcon.Error);
                    return false;
                }
                else
                {
                    WorkpaperAttributes wp = new WorkpaperAttributes(base.FullName);
                    wp.ReadFileAttributes();
                    if (wp.ReadOnly == true)
                    {
                        System.Windows.Forms.MessageBox.Show(ResourceHelper.GetString("Msg_CannotSaveChangesToReadOnly"), ResourceHelper.GetString("Msg_Caption_Text"),
                                                            System.Windows.Forms.MessageBoxButtons.OK,
                                                            System.Windows.Forms.MessageBoxIcon.Error);
                        return false;
                    }
                    // Save as if signed off and changes have been made to it */
                    if (m_WPHasBeenSignedOff && !m_bSignOffWarningShown)
                    {
                        // Cancel is the default button, so pressing Enter stops the save.
                        // SaveDocument sets the shown flag, so the warning repeats on each attempt
                        // until a save gets that far.
                        System.Windows.Forms.DialogResult result = System.Windows.Forms.MessageBox.Show(ResourceHelper.GetString("Msg_SaveWPWithSignOff"), ResourceHelper.GetString("Msg_Caption_Text"),
                        System.Windows.Forms.MessageBoxButtons.OKCancel,
                        System.Windows.Forms.MessageBoxIcon.Warning,
                        System.Windows.Forms.MessageBoxDefaultButton.Button2);
                        if (result == System.Windows.Forms.DialogResult.Cancel)
                        {
                            return false;
                        }
                    }
                    return true;
                }
            }
        }

        internal void SaveDocument()
        {
            using (FunctionTimer ft = new FunctionTimer())
            {
                try
                {

                    // Set first, so later BeforeSaveValidations calls skip the sign-off warning
                    // even if the rest of this save fails.
                    m_bSignOffWarningShown = true;
                    try
                    {
                        // The last content control id is written only when that custom property
                        // already exists; a missing property is not added, and failures are traced
                        // without stopping the save.
                        Office.DocumentProperties prop = (Office.DocumentProperties)Globals.WorkPaperDocument.CustomDocumentProperties;
                        object propLastContentControlId = CustomDocProperties.LastContentControlId;
                        foreach (Office.DocumentProperty property in prop)
                        {
                            if (property.Name == CustomDocProperties.LastContentControlId.ToString())
                            {
                                prop[propLastContentControlId].Value = Globals.WorkPaperDocument.WorkpaperHelper.LastContentControlId;
                                break;
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        GaldalinTrace.WriteException(ex);
                    }
                    {
                        // set the roll forward for this workpaper to false
                        try
                        {
                            // Once the roll-forward summary is empty, an existing PerformRF custom
                            // property is set to "False"; a null summary leaves it as it is.
                            RollforwardSummary rollForwardSummary = ClientServices.GetRFSummary(Globals.WorkPaperDocument.m_BinderID, Globals.WorkPaperDocument.m_WorkpaperInstanceId);
                            object propPerformRF = CustomDocProperties.CDP_PerformRF;
                            if ((rollForwardSummary != null && rollForwardSummary.Count == 0))
                            {
                                Office.DocumentProperties props = (Office.DocumentProperties)Globals.WorkPaperDocument.CustomDocumentProperties;
                                foreach (Office.DocumentProperty property in props)
                                {
                                    if (property.Name == CustomDocProperties.CDP_PerformRF.ToString())
                                    {
                                        props[propPerformRF].Value = bool.FalseString;
                                        break;
                                    }
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                            GaldalinTrace.WriteException(ex);
                        }
                    }
                    // Collects every bookmark whose name starts with "WPR_", each followed by '|'.
                    // Bookmarks WPR_a and WPR_b give "WPR_a|WPR_b|"; with none the string stays
                    // empty.
                    string wprBookmarks = string.Empty;
                    foreach (WordWrd.Bookmark bookmark in this.Bookmarks)
                    {
                        if (bookmark.Name.StartsWith("WPR_"))
                            wprBookmarks = wprBookmarks + bookmark.Name + "|";
                    }

                    DeleteUnwantedShapes();
                    // The service cleans up workpaper references using that bookmark list after
                    // unwanted shapes are gone, and then saves the workpaper changes, all before
                    // Word saves the file.
                    ClientServices.CleanUpWorkpaperReference(Globals.WorkPaperDocument.m_BinderID, Globals.WorkPaperDocument.m_WorkpaperInstanceId, wprBookmarks);
                    ClientServices.SaveWorkpaperChanges(Globals.WorkPaperDocument.m_BinderID, Globals.WorkPaperDocument.m_WorkpaperInstanceId);

                    // Needs to be refreshed whenever the Binder is Saved.
                    StoreDataIsland();
                    
                    // Because the service save above has already run, its changes persist even
                    // when the Word save below fails.
                    using (var timer2 = new ScopeTimer("this.Save()"))
                    try
                    {
                        this.Save();
                    }
                    catch(Exception ex)
                    {
                        GaldalinTrace.WriteLine("*** Application Office Version = " + this.Application.Version);
                        // The ThrowOnSave registry value decides whether a failed Word save is
                        // rethrown; if it is absent, the default is false for Office version 16.0
                        // and true for any other version.
                        bool throwToWarn = RegistryHelper.GetBoolSafely(RegKeys.HKLM_WM, "ThrowOnSave", Application.Version.IsStringEqual("16.0") ? false : true);

                        GaldalinTrace.WriteException(ex);
                        GaldalinTrace.WriteLine("*** ThrowOnSave = " + throwToWarn);
                        if (throwToWarn)
                            throw;
                        // if not thrown because a failure is expected, then
                        // don't expect the workpaper to be saved
                        // this prevents secondary events like AfterSave from running
                    }

                        // Mark the doc as saved regardless of problems
                        // this FORCES the doc to have been saved
                        this.Saved = true;
                        GaldalinTrace.WriteLine("*** this.Saved = " + this.Saved);
                        showCustomizationCompleteNotification = false;

                        // Only reached when the Word save succeeded or its error was swallowed:
                        // the notification flag is cleared and the binder frame is refreshed.
                        WordLibrary.RefreshBinderFrame(Facade);
                   
                }
                catch (System.Exception e)
                {
                    GaldalinTrace.WriteException(e);
                    // A failed save reaches the caller, so it does not go on as if the document were saved.
                    throw;
                }
            }
        }
    }
}
