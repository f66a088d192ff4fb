/*
 * Handles the Word side of the workpaper UI for a partial facade class. It inserts and deletes
 * program-step rows for the current selection, moves a caret into cell content controls, feeds
 * tip, rule and content-update expressions to a tip pane, hides task panes, and tracks
 * roll-forward customization status. Most methods read ids from the Word selection through
 * WordLibrary and pass them to ClientServices along with m_BinderID and m_WorkpaperInstanceId, so
 * those fields must be set before any of these calls. BeforeSaveValidations gates a save with
 * read-only, sign-off, sync-time and title checks. SaveDocument updates custom properties, cleans
 * up references and shapes, persists through ClientServices and then saves the Word document. Most
 * methods trace and swallow exceptions, but LocateStepInPane, EnsureFloatieClose, StoreDataIsland,
 * the conflict handler and SaveDocument rethrow them.
 */
using System;
using System.Data;
using System.Text;
using System.Windows.Forms;
using System.ComponentModel;
using System.Linq;
using System.Reflection.Emit;
using Microsoft.Win32;
using Microsoft.Win32.SafeHandles;
using Microsoft.Office;
using Microsoft.Office.Interop.Word;
using Word = Microsoft.Office.Interop.Word;
using ContentControl = Microsoft.Office.Interop.Word.ContentControl;
using Bookmark = Microsoft.Office.Interop.Word.Bookmark;
using Microsoft.Office.Core;
using Microsoft.Office.Tools;
using Microsoft.Office.Tools.Excel;
using Microsoft.Office.Tools.Word;
using Microsoft.Office.Tools.Word.Extensions;
using Galdalin.KnowledgeCoach.Interface;
using Galdalin.KnowledgeCoach.Security;
using Galdalin.KnowledgeCoach.PersistentBDS;
using Galdalin.KnowledgeCoach.ControlLibrary;
using Galdalin.KnowledgeCoach.OpenXMLWordRenderer;
using Galdalin.KnowledgeCoach.Word.BusinessLogic;
using Galdalin.KnowledgeCoach.Word.UI;
using Galdalin.KnowledgeCoach.DataObjects;
using Galdalin.KnowledgeCoach.OpenXmlAPI;
using Galdalin.KnowledgeCoach.Services;
using Galdalin.KnowledgeCoach.Word;
using Galdalin.CommonControls;
using Galdalin.CommonLibrary;
using Galdalin.CommonLibrary.Interop;
using Galdalin.CommonLibrary.Tracing;
using Galdalin.CommonLibrary.ComInterfaces;
using System.Collections.Concurrent;



namespace Galdalin.KnowledgeCoach.VstoFacade
{
    public partial class FacadeWord : IWorkpaperUI
    {
        #region IWorkpaperUI Members

        /// <summary>
        /// Inserts one program-step row next to the selected row. It takes the object and row ids
        /// from the selection, finds the selected table template and the template of the selected
        /// row, then picks which row template the new row uses. The before flag is passed straight
        /// to InsertRow, while type only chooses the template rule.
        /// </summary>
        public void AddProgramStepToWorkpaper(ProgramStepType type, bool before)
        {
            using (new FunctionTimer(type.ToString()))
            {
                try
                {
                    string objID = string.Empty;
                    string rowID = string.Empty;
                    WordLibrary.GetSelectedItemIds(this.WorkPaperDocument.Application.Selection, ref objID, ref rowID);
                    BaseTableTemplate WPTableTemplate = GetSelectedTableTemplate();
                    // The selected row's RowTemplateID is what links the selection to a row
                    // template inside WPTableTemplate.
                    RowData SelectedRowData = ClientServices.GetRowData(m_BinderID, m_WorkpaperInstanceId, objID, rowID);
                    BaseTableTemplateRowTemplate curRowTemp = WPTableTemplate.GetTableTemplateRowTemplate(SelectedRowData.RowTemplateID);

                    // When no title data is loaded, the new data reference model is assumed.
                    bool hasNewDataReferenceModel = m_TitleData == null ? true : m_TitleData.DoesTitleUseNewDataReferenceModel;
                    // The grouped template list is built only so that its count can be traced.
                    GaldalinTrace.WriteLine(WPTableTemplate.GroupTableTemplate(hasNewDataReferenceModel).Count.ToString());
                    // A selected row whose template string is "TEXT" (trimmed, any case) is not
                    // used as the template for the new step. The first other row template in the
                    // table that is not "TABLEHEADER" is used instead. If there is none,
                    // curRowTemp stays the text template.
                    if (curRowTemp.ToString().Trim().ToUpper() == "TEXT" && (WPTableTemplate.Rows != null && WPTableTemplate.Rows.Count > 0))
                    {
                        BaseTableTemplateRowTemplate actualeRow = curRowTemp;

                        foreach (BaseTableTemplateRowTemplate item in WPTableTemplate.Rows)
                        {
                            if (!item.ID.IsStringEqual(actualeRow.ID) && item.ToString().ToUpper().Trim() != "TABLEHEADER")
                            {
                                curRowTemp = item;
                                break;
                            }
                        }
                    }

                    switch (type)
                    {

                        case ProgramStepType.AddProgramStepBefore:
                            // Inserts exactly one row (count 1) beside rowID, built from the
                            // chosen template id.
                            ClientServices.InsertRow(m_BinderID, m_WorkpaperInstanceId, WPTableTemplate.ElementId.ToString(), rowID, 1, curRowTemp.ID, before);
                            return;


                        case ProgramStepType.AddProgramStepAfter:
                            // For the "after" case, a template with children inserts a row of its
                            // first child template rather than of the template itself.
                            if (curRowTemp.ChildList.Count > 0)
                            {
                                ClientServices.InsertRow(m_BinderID, m_WorkpaperInstanceId, WPTableTemplate.ElementId.ToString(), rowID, 1, curRowTemp.ChildList[0].ID, before);
                            }
                            else
                            {
                                ClientServices.InsertRow(m_BinderID, m_WorkpaperInstanceId, WPTableTemplate.ElementId.ToString(), rowID, 1, curRowTemp.ID, before);
                            }
                            return;

                        // Any other step type inserts nothing and shows an invalid-selection
                        // message.
                        default:
                            MessageBox.Show(ResourceHelper.GetString("Msg_ProgStep_InvalidSelection"), ResourceHelper.GetString("Msg_Caption_Text"));
                            return;

                    }
                }
                catch (Exception ex)
                {
                    // Any failure, such as a missing template or row, is traced and not rethrown,
                    // so the caller gets no signal.
                    GaldalinTrace.WriteException(ex);
                }


            }
        }


        /// <summary>
        /// Deletes the program-step row under the selection. An empty rowID, meaning the selection
        /// is not in a row, does nothing.
        /// </summary>
        public void DeleteSelectedProgramStepFromWorkpaper()
        {
            using (new FunctionTimer())
            {
                try
                {
                    string rowID = string.Empty;
                    string objID = string.Empty;

                    WordLibrary.GetSelectedItemIds(this.WorkPaperDocument.Application.Selection, ref objID, ref rowID);

                    if (!string.IsNullOrEmpty(rowID))
                    {
                        bool hasNoNotes = ClientServices.CheckProgramStepRow(m_BinderID, m_WorkpaperInstanceId, rowID);
                        // When CheckProgramStepRow returns true, the row is deleted at once.
                        // Otherwise the user must answer Yes to the warning before DeleteRowById
                        // runs.
                        if (hasNoNotes || (!hasNoNotes &&
                            KCMessageBox.Show(ResourceHelper.GetString("Msg_DeletePs_Warning"),
                                      ResourceHelper.GetString("Msg_Caption_Text"),
                                      MessageBoxButtons.YesNo) == DialogResult.Yes))
                        {
                            DeleteRowById(rowID);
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
        /// Maps a workpaper step id to the pane's item id through ClientServices and selects that
        /// item in the program-step pane. Errors are traced and then rethrown to the caller.
        /// </summary>
        public void LocateStepInPane(string selectedPSID)
        {
            using (new FunctionTimer(selectedPSID))
            {
                try
                {
                    var paneItemID = ClientServices.GetProgramStepID(m_BinderID, m_WorkpaperInstanceId, selectedPSID);
                    PSPaneHelper.SelectProgramStep(paneItemID);
                }
                catch (Exception e)
                {
                    GaldalinTrace.WriteException(e);
                    throw;
                }
            }
        }

        /// <summary>
        /// Acts only when the floatie form exists, is visible and is not deactivated.
        /// HandleFloatieClose is posted with BeginInvoke, so it runs later on the form's UI thread
        /// and this method returns before the close happens. The delegate is kept in
        /// floatieCloseHandler.
        /// </summary>
        public void EnsureFloatieClose()
        {
            if (this.floatieUI != null && this.floatieUI.Visible)
            {
                try
                {
                    if (!this.floatieUI.IsDeActivate)
                    {
                        this.floatieCloseHandler = new FloatieCloseHandler(this.floatieUI.HandleFloatieClose);
                        this.floatieUI.BeginInvoke(floatieCloseHandler);
                    }

                }
                catch
                {
                    throw;
                }
            }
        }

        /// <summary>
        /// Places a bare caret (Start == End) inside exactly one table cell that holds content
        /// controls. The caret is moved next to or into a control unless it already lies within
        /// one.
        /// </summary>
        public void SelectContentControlForCell(Microsoft.Office.Tools.Word.SelectionEventArgs e)
        {
            try
            {
                if (e.Selection.Start == e.Selection.End)
                {
                    if (e.Selection.Range.Tables.Count == 1 && e.Selection.Range.Cells.Count == 1 && e.Selection.Range.Cells[1].Range.ContentControls.Count > 0)
                    {
                        bool found = false;
                        Range newRange = null;
                        // The controls are walked in order. Being inside one stops the walk with
                        // found set. Being after one prepares a target one position before the
                        // selection's end and stops. Being before one prepares a target one
                        // position after the selection's start and keeps going.
                        foreach (ContentControl cc in e.Selection.Range.Cells[1].Range.ContentControls.OfType<ContentControl>())
                        {
                            // Example: caret at 100 and a control spanning 102 to 110 gives a
                            // target at 101. A later control in the loop may still replace that
                            // target.
                            if (e.Selection.Start < cc.Range.Start)
                            {
                                var rangeStart = (Object)(e.Selection.Range.Start + 1);
                                newRange = WorkPaperDocument.Range(ref rangeStart, ref rangeStart);
                            }
                            else if (e.Selection.Start > cc.Range.End)
                            {
                                var rangeEnd = (Object)(e.Selection.Range.End - 1); // End points to the beginning of the next row, so let's use -1 to find the correct location
                                newRange = WorkPaperDocument.Range(ref rangeEnd, ref rangeEnd);
                                break;
                            }
                            else
                            {
                                found = true;
                                break;
                            }


                        }
                        // Nothing is selected when the caret was already inside a control or when
                        // no target was computed.
                        if (!found && newRange != null)
                            newRange.Select();
                    }
                }


            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }

        }


        /// <summary>
        /// Re-fetches the tips only while the tip pane is visible. It reuses
        /// m_preveSelectedTipCategory, so the pane keeps showing the category chosen last.
        /// </summary>
        public void ShowTipsWhenPaneIsOpen()
        {

            try
            {
                if (this.TipPaneController != null)
                {
                    if (TipPaneController.IsTipsPaneVisible())
                    {
                        this.GetAllExpressionAndShowTips(this.m_preveSelectedTipCategory);
                    }
                }

            }
            catch (Exception e)
            {
                GaldalinTrace.WriteException(e);
            }
        }


        /// <summary>
        /// Shows the tip for a bookmarked UI element. The element id comes from the bookmark name,
        /// its first three characters are dropped, and the rest is used as the tip key. For
        /// example, an id "abcXYZ" becomes the key "XYZ". An id shorter than three characters makes
        /// Substring throw, which is traced. A null bookmark does nothing.
        /// </summary>
        public void ShowTips(Microsoft.Office.Interop.Word.Bookmark bookmark, UIElementType elementType)
        {

            using (new FunctionTimer())
            {
                try
                {
                    if (bookmark != null)
                    {
                        var _type = WordLibrary.GetUIElementIdFromBookmarkName(bookmark.Name, elementType);
                        _type = _type.Substring(3, _type.Length - 3);
                        var tipData = ClientServices.GetTipData(m_BinderID, m_WorkpaperInstanceId, _type);

                        this.ShowTips(tipData, string.Empty, string.Empty, TipCategory.Default);

                        // The category is remembered so ShowTipsWhenPaneIsOpen can refresh in the
                        // same category.
                        this.m_preveSelectedTipCategory = TipCategory.Default;
                    }

                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                }
            }
        }

        /// <summary>
        /// Joins the three expressions into one pipe-separated string and hands it to the tip pane.
        /// The document is registered with the tip add-in on first use.
        /// </summary>
        public void ShowTips(string tipExpression, string answerEffectExpression, string contentUpdateExpression, TipCategory tipCategory)
        {
            try
            {

                if (!this.bTipsAddinRegistered)
                    this.RegisterDocumentInKCAddin();

                // A null tip becomes empty, and each non-empty extra part is appended after "|".
                // For example, ("T", "", "C") gives "T|C", and (null, "A", null) gives "|A".
                if (tipExpression == null)
                    tipExpression = string.Empty;
                if (!string.IsNullOrEmpty(answerEffectExpression))
                    tipExpression = tipExpression + "|" + answerEffectExpression;
                if (!string.IsNullOrEmpty(contentUpdateExpression))
                    tipExpression = tipExpression + "|" + contentUpdateExpression;





                // m_InfoToTipPane is the shared object that ShowTipInActionPane passes to
                // RefreshTips. It has to be filled before that call.
                m_InfoToTipPane.TipExpression = tipExpression;


                this.m_InfoToTipPane.TipCategrory = tipCategory;

                // Passing false takes the RefreshTips path, which pushes the expression just
                // stored.
                this.ShowTipInActionPane(false);
            }
            catch (Exception e)
            {
                GaldalinTrace.WriteException(e);
            }

        }

        /// <summary>
        /// A true argument asks the controller to show the tip action pane. A false argument sends
        /// the current m_InfoToTipPane through RefreshTips instead.
        /// </summary>
        public void ShowTipInActionPane(bool needRefresh)
        {
            using (new FunctionTimer(needRefresh.ToString()))
            {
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
                catch (Exception e)
                {
                    GaldalinTrace.WriteException(e);
                }
            }

        }

        /// <summary>
        /// Hides each pane only when its controller exists. For the risk, tips and diagnostic
        /// panes, the matching add-in registration flag must also be set. The document actions pane
        /// is then emptied and hidden. All steps share one try block, so a failure skips the
        /// remaining steps.
        /// </summary>
        public void CloseAllTaskPanes()
        {
            using (new FunctionTimer())
            {
                try
                {
                    if (this.bRiskAddinRegistered && this.RiskPaneController != null)
                        RiskPaneController.ShowHideRiskPane(false);

                    if (this.PSPaneHelper != null)
                        PSPaneHelper.ShowCustomTaskPane(false);

                    if (this.bTipsAddinRegistered && this.TipPaneController != null)
                        TipPaneController.ShowHideTipsPane(false);

                    if (this.bDiagnosticAddinRegistered && this.DiagnosticPaneController != null)
                        DiagnosticPaneController.ShowHideDiagnosticPane(false);

                    ActionsPane.Clear();
                    ActionsPane.Visible = false;
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                }
            }

        }

        /// <summary>
        /// Runs the content-control exit handler for the current control, so its value is written
        /// out before another action proceeds.
        /// </summary>
        public void EnsureEnteredContentControlSavedToBDS(bool preserveContentControl)
        {
            try
            {
                // Returns early while an exit is already being processed, so the exit handler does
                // not run twice.
                if (ContentControlExiting)
                {
                    GaldalinTrace.WriteLine("Content Control Exiting, Returning ");
                    return;
                }


                // Skips the save for a list cell whose cached text matches the control's text,
                // compared trimmed and case-insensitively.
                if ((m_CellData != null && m_CellData.ListData != null && m_CellData.ListData.Count > 0)
                    && SelectedContentControl != null
                    && (m_CellData.Text.Trim().ToUpper().Equals(SelectedContentControl.Range.Text.Trim().ToUpper())))
                    return;

                // Falls back to the control under the Word selection when no control is tracked.
                if (SelectedContentControl == null)
                {
                    SelectedContentControl = WordLibrary.SelectedContentControl(this.WorkPaperDocument.Application.Selection);
                }

                if (SelectedContentControl != null)
                {
                    GaldalinTrace.WriteLine("~~~ There is no pending content control save! ~~~");

                    bool Cancel = false;
                    // After the handler returns, the field is set back to the control captured
                    // before the call, whatever the handler left in it. Any Cancel value the
                    // handler sets is ignored.
                    ContentControl currentControl = SelectedContentControl;
                    this.WorkPaperDocument_ContentControlOnExit(SelectedContentControl, ref Cancel);
                    SelectedContentControl = currentControl;

                    // When requested, the cell's global data is reloaded from that same control.
                    if (preserveContentControl)
                    {
                        this.SetGlobalDataForTheCell(SelectedContentControl);
                    }
                }
            }
            catch (Exception ex)
            {

                GaldalinTrace.WriteException(ex);
            }
        }

        /// <summary>
        /// Creates CachedData when absent, then stores the pane settings. Exceptions are rethrown,
        /// which ends SaveDocument before the Word save.
        /// </summary>
        public void StoreDataIsland()
        {
            using (new FunctionTimer())
            {
                try
                {
                    if (this.CachedData == null)
                    {
                        this.CachedData = new CachedDataStore();
                    }


                    this.StorePaneSettings();
                }
                catch (Exception e)
                {
                    GaldalinTrace.WriteException(e);
                    throw;
                }
            }
        }

        public void StorePaneSettings()
        {
        }

        /// <summary>
        /// Appends the resolved item to ResolvedRolledForwardItemList with no duplicate check.
        /// Errors are rethrown to the dialog that raised the event.
        /// </summary>
        public void summaryDialog_OnCustomizationConflictResolved(RolledForwardItemInfo resolvedItem)
        {
            using (new FunctionTimer(resolvedItem.ElementId))
            {
                try
                {
                    this.ResolvedRolledForwardItemList.Add(resolvedItem);
                }
                catch (Exception exc)
                {
                    GaldalinTrace.WriteException(exc);
                    throw;
                }
            }

        }

        /// <summary>
        /// Updates roll-forward state only when the workpaper has roll customizations. A summary
        /// with zero items ends the roll forward. A null or non-empty summary keeps the dialog
        /// alive and arms the completion notice.
        /// </summary>
        public void RefreshRollForward()
        {
            try
            {
                if (m_HasRollCustomizations)
                {
                    m_RollforwardSummary = ClientServices.GetRFSummary(m_BinderID, m_WorkpaperInstanceId);
                    if (m_RollforwardSummary != null && m_RollforwardSummary.Count <= 0)
                    {
                        //Roll forward completed

                        lock (m_LockObjectForProtection)
                        {
                            WordLibrary.DeleteRollForwardEditableRanges(this.WorkPaperDocument);
                            m_IsRollForwardCustomizationReviewComplete = true;
                            m_RollForwardComplete = true;
                        }
                    }
                    else
                    {
                        //There are pending customizations

                        if (summaryDialog == null || summaryDialog.IsDisposed)
                        {

                            // The summary dialog is recreated if it was never built or has been
                            // closed.
                            InitializeRollforwardDialog(false);
                        }


                        // Arming the flag lets a later call that finds no pending items show the
                        // completion message once.
                        showCustomizationCompleteNotification = true;
                    }

                    if (summaryDialog != null && !summaryDialog.IsDisposed)
                        summaryDialog.Refresh(m_RollforwardSummary);

                    if (this.PSPaneHelper != null)
                    {
                        // The program-step pane is told whether customization is still incomplete.
                        this.PSPaneHelper.ShowCustomizationNotCompleteMessage(this.CheckForCustomizationComplete(false));
                    }


                    // Example: one call sees 3 pending items and sets the flag. A later call sees
                    // 0, removes the ranges and shows the message, then clears the flag so it
                    // appears only once.
                    if (m_RollforwardSummary == null || m_RollforwardSummary.Count == 0)
                    {
                        if (showCustomizationCompleteNotification)
                        {
                            //Show message that All customizations done
                            if (m_CustomizationComplete == null || m_CustomizationComplete.IsDisposed)
                            {
                                m_CustomizationComplete = new MsgCustomizationComplete();
                            }

                            m_CustomizationComplete.TopMost = true;
                            m_CustomizationComplete.Show();
                            showCustomizationCompleteNotification = false;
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
        /// Shows the tip pane in the Rule category for the current selection.
        /// </summary>
        public void GetRuleInfoExpression()
        {
            try
            {
                this.GetAllExpressionAndShowTips(TipCategory.Rule);


            }
            catch (Exception e)
            {
                GaldalinTrace.WriteException(e);
            }
        }

        /// <summary>
        /// Collects the tip text for the selection and shows it. The rule expression comes from the
        /// selected risk category and risk, and the content-update expression comes from the
        /// workpaper. The cell's tip source is used only when the cached m_CellData is the selected
        /// cell.
        /// </summary>
        public void GetAllExpressionAndShowTips(TipCategory showingCategory)
        {
            try
            {
                string riskCategoryID = string.Empty;
                string riskID = string.Empty;
                string selectedCellID = string.Empty;

                WordLibrary.GetSelectedElementIDS(this.WorkPaperDocument.Application.Selection, this, out riskCategoryID, out riskID, out selectedCellID);

                string ruleExpression = ClientServices.GetRuleInfoExpression(m_BinderID, m_WorkpaperInstanceId, riskCategoryID, riskID);

                string contentUpdateExpression = ClientServices.GetContentInfoExpression(m_BinderID, m_WorkpaperInstanceId);
                string _tipSource = string.Empty;
                // The cell ids are compared trimmed and case-insensitively. A stale cached cell
                // contributes an empty tip instead of another cell's tip.
                if (!(string.IsNullOrEmpty(selectedCellID)) && m_CellData != null &&
                   m_CellData.Id.Trim().ToUpper() == selectedCellID.Trim().ToUpper())
                {
                    _tipSource = m_CellData.TipSource;
                }


                ShowTips(_tipSource, ruleExpression, contentUpdateExpression, showingCategory);

                // The category is recorded for later refreshes by ShowTipsWhenPaneIsOpen.
                this.m_preveSelectedTipCategory = showingCategory;
            }
            catch (Exception e)
            {
                GaldalinTrace.WriteException(e);
            }

        }

        /// <summary>
        /// Returns true only when both checks pass, and shows an error message at the first failed
        /// check. Any exception also returns false.
        /// </summary>
        public bool IsUserHasCurrentEditorRightForKBA502(string strOperation, string majorContainerListKey)
        {
            try
            {
                BinderServices binderService = new BinderServices();
                // The first check looks for the KBA502 entry under the primary title of the title
                // family, not under m_TitleID.
                string primaryTitleID = BinderServices.GetPrimaryTitleAmongTitleFamily(m_BinderID, m_TitleID);
                if (!binderService.IsBinderContainsKBA502(m_BinderID, primaryTitleID, majorContainerListKey))
                {
                    MessageBox.Show(ResourceHelper.GetString("Msg_RiskKBA502NA"),
                                                ResourceHelper.GetString("Msg_Caption_Text"),
                                                MessageBoxButtons.OK,
                                                MessageBoxIcon.Error);

                    return false;
                }
                // The editor-rights check is skipped in debug builds. Otherwise it is made against
                // m_TitleID itself, and the message lists the entry's index and name.
                if (!IsDebugBuild && !binderService.IsUserHasCurrentEditorRightForKBA502(m_BinderID, m_TitleID, majorContainerListKey))
                {
                    string index_name = binderService.GetIndexAndNameOfKBA502(m_BinderID, m_TitleID, majorContainerListKey);



                    MessageBox.Show(ResourceHelper.GetString("Msg_RiskMod") + Environment.NewLine + index_name,
                                    ResourceHelper.GetString("Msg_Caption_Text"),
                                    MessageBoxButtons.OK,
                                    MessageBoxIcon.Error);

                    return false;
                }
                return true;
            }
            catch (Exception e)
            {
                GaldalinTrace.WriteException(e);
            }
            return false;

        }

        /// <summary>
        /// Shows the save-as validation error and returns true. It returns false only if showing
        /// the message throws.
        /// </summary>
        public bool SaveAsDocument()
        {
            using (new FunctionTimer())
            {
                try
                {
                    MessageBox.Show(ResourceHelper.GetString("Msg_SaveAsValidation"),
                            ResourceHelper.GetString("Msg_Caption_Text"),
                            MessageBoxButtons.OK,
                            MessageBoxIcon.Error);
                    return true;
                }
                catch (Exception e)
                {
                    GaldalinTrace.WriteException(e);
                }
                return false;
            }
        }

        /// <summary>
        /// Returns false at the first check that fails, in this order: Word read-only, file
        /// read-only, sign-off warning, changed sync time, title mismatch. There is no catch here,
        /// so exceptions reach the caller.
        /// </summary>
        public bool BeforeSaveValidations()
        {
            using (new FunctionTimer())
            {
                if (this.WorkPaperDocument.ReadOnly)
                {
                    MessageBox.Show(ResourceHelper.GetString("Msg_CannotSaveChangesToReadOnly"),
                            ResourceHelper.GetString("Msg_Caption_Text"),
                            MessageBoxButtons.OK,
                            MessageBoxIcon.Error);
                    return false;
                }

                // The file's own attributes are read from disk at its full name. A writable
                // document can still sit in a read-only file.
                WorkpaperAttributes wpAttribute = new WorkpaperAttributes(WorkPaperDocument.FullName);
                wpAttribute.ReadFileAttributes();

                if (wpAttribute.ReadOnly)
                {
                    MessageBox.Show(ResourceHelper.GetString("Msg_CannotSaveChangesToReadOnly"),
                            ResourceHelper.GetString("Msg_Caption_Text"),
                            MessageBoxButtons.OK,
                            MessageBoxIcon.Error);
                    return false;
                }

                // For a signed-off workpaper, the warning defaults to Cancel, and Cancel blocks
                // the save. It is asked on every attempt until SaveDocument sets
                // m_bSignOffWarningShown.
                if (m_WPHasBeenSignedOff && !m_bSignOffWarningShown)
                    if (MessageBox.Show(ResourceHelper.GetString("Msg_SaveWPWithSignOff")
                                    , ResourceHelper.GetString("Msg_Caption_Text")
                                    , MessageBoxButtons.OKCancel
                                    , MessageBoxIcon.Warning
                                    , MessageBoxDefaultButton.Button2) == DialogResult.Cancel)
                        return false;

                // A changed sync time has already shown its own message, so this only stops the
                // save.
                if (HasThisWorkpaperSyncDateChanged())
                {
                    return false;
                }

                if (!CheckForTitleMismatch())
                    return false;

                return true;
            }
        }

        /// <summary>
        /// Compares the sync time stored in the binder info under the "infokeysync" key with the
        /// last-updated value in DataStorage. Both values are doubles, and AlmostEqualTo decides
        /// whether they match.
        /// </summary>
        internal bool HasThisWorkpaperSyncDateChanged()
        {
            try
            {
                var _infoKey = CommonFunctions.GetInfoKey(m_BinderID, m_WorkpaperInstanceId, "infokeysync");
                var _curSyncTime = ClientServices.GetInfo(m_BinderID, _infoKey);

                // A missing or unparsable stored value counts as unchanged, so the save is not
                // blocked.
                if (!string.IsNullOrEmpty(_curSyncTime))
                {
                    double _prevSyncTime = 0.00;
                    if (double.TryParse(_curSyncTime, out _prevSyncTime))
                    {
                        var _lastSycnTime = DataStorage.GetSyncLastUpdatedDtTimeForWorkpaper(m_BinderID, this.m_WorkpaperInstanceId);
                        if (!_lastSycnTime.AlmostEqualTo(_prevSyncTime))
                        {
                            GaldalinTrace.WriteLine("Sync Date Time Changed !!!");
                            GaldalinTrace.WriteLine("Current Time : " + _lastSycnTime.ToString());
                            GaldalinTrace.WriteLine("Cached Time : " + _prevSyncTime.ToString());

                            string message = "Sync date time on this workpaper is different from when the binder was last opened. Please close and reopen the binder again.";
                            GaldalinTrace.WriteLine(message);
                            MessageBox.Show(message,
                               ResourceHelper.GetMessageCaption(),
                               MessageBoxButtons.OK,
                               MessageBoxIcon.Error);

                            // True means the times differ and the user was told to reopen the
                            // binder.
                            return true;
                        }
                    }

                }

            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }

            // Exceptions are traced and also give false, so a failed check never blocks a save.
            return false;
        }

        /// <summary>
        /// Blocks the save when the workpaper's title id differs from m_TitleID. A null
        /// m_WorkpaperInfo also returns false, but without a message.
        /// </summary>
        internal bool CheckForTitleMismatch()
        {
            if (this.m_WorkpaperInfo == null)
                return false;

            if (!this.m_WorkpaperInfo.TitleID.IsStringEqual(this.m_TitleID))
            {

                MessageBox.Show("This workpaper has not been updated because the file could not be downloaded. Any changes that you make to this workpaper will not be saved. Confirm your internet connection and retry opening the workpaper or contact MELRILIX Support if the problem persists.",
                ResourceHelper.GetMessageCaption(),
                MessageBoxButtons.OK,
                MessageBoxIcon.Error);

                return false;
            }

            return true;
        }


        /// <summary>
        /// Writes the workpaper back. The steps run in order: custom properties, protected-range
        /// list, shape cleanup, service persistence, data island, then the Word save.
        /// </summary>
        public void SaveDocument()
        {
            using (new FunctionTimer())
            {
                try
                {

                    // Set first, so that later BeforeSaveValidations calls no longer show the
                    // sign-off warning.
                    m_bSignOffWarningShown = true;
                    // Store the Values saved on the custom doc properties after the last time
                    // lastcontentcontrolid and performrollforward
                    try
                    {
                        DocumentProperties documentProperties = (DocumentProperties)this.WorkPaperDocument.CustomDocumentProperties;
                        Object olDocName = CustomDocProperties.LastContentControlId;
                        // The property is updated only if it already exists. The loop matches by
                        // name and writes through the indexer, and nothing is added when the
                        // property is absent.
                        foreach (DocumentProperty dp in documentProperties)
                        {
                            if (dp.Name == CustomDocProperties.LastContentControlId.ToString())
                            {
                                documentProperties[olDocName].Value = WorkpaperHelper.LastContentControlId;
                                break;
                            }

                        }
                    }
                    catch (Exception ex)
                    {
                        GaldalinTrace.WriteException(ex);
                    }

                    try
                    {
                        RollforwardSummary rfSummary = ClientServices.GetRFSummary(this.m_BinderID, this.m_WorkpaperInstanceId);
                        Object olPerformRF = CustomDocProperties.CDP_PerformRF;
                        // PerformRF is set to the string "False" only when the summary exists and
                        // has no pending items. A null summary leaves the property untouched.
                        if (rfSummary != null && rfSummary.Count == 0)
                        {
                            DocumentProperties documentProperties = (DocumentProperties)this.WorkPaperDocument.CustomDocumentProperties;
                            foreach (DocumentProperty dp in documentProperties)
                            {
                                if (dp.Name == CustomDocProperties.CDP_PerformRF.ToString())
                                {
                                    documentProperties[olPerformRF].Value = bool.FalseString;
                                    break;
                                }

                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        GaldalinTrace.WriteException(ex);
                    }

                    // Adding proctecte range information to the DB
                    string rangesBookMarkName = string.Empty;
                    foreach (Bookmark bookmark in this.WorkPaperDocument.Bookmarks)
                    {
                        // Example: bookmarks WPR_a and WPR_b give "WPR_a|WPR_b|", and every name
                        // keeps a trailing pipe.
                        if (bookmark.Name.StartsWith("WPR_"))
                            rangesBookMarkName += bookmark.Name + "|";
                    }

                    // Delete all the unwanted Shapes in WP
                    DeleteUnwantedShapes();

                    // Both service calls wait until the startup handler has finished. Before that,
                    // Word still saves but nothing is cleaned up or persisted on the service side.
                    if (this.IsStartupHandlerFinished)
                    {
                        // Delete guid blank controls and their entries in DB
                        ClientServices.CleanUpWorkpaperReference(m_BinderID,
                                                                 m_WorkpaperInstanceId,
                                                                 rangesBookMarkName);
                    }

                    if (this.IsStartupHandlerFinished)
                        ClientServices.SaveWorkpaperChanges(m_BinderID, m_WorkpaperInstanceId);



                    // An exception from StoreDataIsland ends the save here, before the Word
                    // document is written.
                    StoreDataIsland();

                    using (new ScopeTimer("this.Save()"))
                    {

                        try
                        {
                            WorkPaperDocument.Save();
                        }
                        catch (System.Exception ex)
                        {

                            GaldalinTrace.WriteLine("*** Application Office Version = " + WorkPaperDocument.Application.Version);

                            // ThrowOnSave is read from the registry. It defaults to false when
                            // Word reports version "16.0" and to true otherwise. When it is false,
                            // the save failure is only traced and the method goes on to mark the
                            // document saved.
                            var throwOnSave = RegistryHelper.GetBoolSafely(RegKeys.HKLM_WM,
                               "ThrowOnSave",
                               WorkPaperDocument.Application.Version.IsStringEqual("16.0") ? false : true);

                            GaldalinTrace.WriteException(ex);

                            GaldalinTrace.WriteLine("*** ThrowOnSave = " + throwOnSave + "");

                            if (throwOnSave)
                                throw;

                        }
                    }




                    // Marks the document unchanged in Word even when a tolerated Save failure
                    // occurred above.
                    WorkPaperDocument.Saved = true;

                    GaldalinTrace.WriteLine("*** this.Saved = " + this.WorkPaperDocument.Saved);

                    // Clears the pending roll-forward notice and refreshes the binder frame after
                    // the save.
                    showCustomizationCompleteNotification = false;
                    WordLibrary.RefreshBinderFrame(this);


                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                    // A failed save reaches the caller, so it does not go on as if the document were saved.
                    throw;
                }
            }
        }

        /// <summary>
        /// Deletes OLE control shapes from the document when the registry value DeleteShape is on.
        /// It defaults to on only for Word "16.0".
        /// </summary>
        public void DeleteUnwantedShapes()
        {
            using (new FunctionTimer())
            {
                try
                {
                    bool deleteShape = RegistryHelper.GetBoolSafely(RegKeys.HKLM_WM, "DeleteShape",
                   WorkPaperDocument.Application.Version.IsStringEqual("16.0") ? true : false);

                    GaldalinTrace.WriteLine("DeleteShape : " + deleteShape);

                    if (deleteShape)
                    {

                        // ToList takes a snapshot first, so deleting shapes does not change the
                        // collection being iterated.
                        foreach (Microsoft.Office.Interop.Word.Shape sap in this.WorkPaperDocument.Shapes.Cast<Microsoft.Office.Interop.Word.Shape>().ToList())
                        {
                            // If reading the type throws, this default stays in place, so the
                            // shape is still treated as an OLE control and deleted.
                            MsoShapeType _shapeType = MsoShapeType.msoOLEControlObject;
                            try
                            {
                                _shapeType = sap.Type;
                            }
                            catch (Exception ex)
                            {

                                GaldalinTrace.WriteLine("Error Occurred in accessing the shape type !!!" + ex.Message);
                            }

                            if (_shapeType == MsoShapeType.msoOLEControlObject)
                            {

                                try
                                {
                                    string shape_classType = string.Empty;
                                    try
                                    {
                                        // The class type is read only for the trace. The shape is
                                        // deleted even when it cannot be read.
                                        shape_classType = sap.OLEFormat.ClassType;
                                        GaldalinTrace.WriteLine("Shape Class Type : " + shape_classType);
                                    }
                                    catch (Exception ex)
                                    {

                                        GaldalinTrace.WriteLine("Error Occurred in accessing the shape CLASS Type !!!" + ex.Message);
                                    }

                                    sap.Delete();
                                    GaldalinTrace.WriteLine("Shape Deleted..");
                                }
                                catch (Exception ex)
                                {
                                    // A failed delete is traced and the loop moves on to the next
                                    // shape.
                                    GaldalinTrace.WriteLine("Error Occurred in deleting the shape !!!" + ex.Message);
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

        #endregion
    }
}
