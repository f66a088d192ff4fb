/*
 * Handles the workpaper's toolstrip and menu commands: sign-off and its removal, response-rule
 * view toggles, diagnostic pane actions, audit program step actions, and row deletion and
 * insertion. Most handlers follow one pattern. They stop when CheckForCustomizationComplete(true)
 * reports true, read table and row ids from the Word selection through
 * WordLibrary.GetSelectedItemIds, refuse invalid selections with a message box, then call the data
 * layer and update refresh state. The diagnostic handlers register the document with the
 * diagnostic add-in once, guarded by bDiagnosticAddinRegistered, and clear bDiagnosticStartBottom
 * after the pane is shown. Exceptions are traced; LocateDiagnosticsInGrid and
 * ExecuteAuditProgramsAction also rethrow them, and the rest swallow them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using microsoft = Microsoft.Office.Interop.Word;


using Galdalin.CommonLibrary.Tracing;
using Galdalin.KnowledgeCoach.ControlLibrary;
using Galdalin.KnowledgeCoach.Interface;
using Galdalin.KnowledgeCoach.Word.BusinessLogic;
using Galdalin.KnowledgeCoach.DataObjects;
using Galdalin.KnowledgeCoach.Services;

namespace Galdalin.KnowledgeCoach.Word
{
    public sealed partial class WorkPaperDocument
    {
        #region "KC Delete Diagnostic"
        /// <summary>
        /// Highlights the diagnostic for the current cell and shows the pane. The table and row ids
        /// of the selection, plus the Id of the previously recorded cell, pick the diagnostic.
        /// Nothing happens outside a diagnostic cell or when no cell has been recorded.
        /// </summary>
        internal void LocateDiagnosticsInGrid()
        {
            using (FunctionTimer functionTimer = new FunctionTimer())
            {
                try
                {
                    if (IsDiagnosticCell() && this.previousSelectedCellData != null)
                    {

                        string tableid = string.Empty; ;
                        string rowid = string.Empty;
                        WordLibrary.GetSelectedItemIds(this.Application.Selection, ref tableid, ref rowid);

                        // Registration has to happen before the controller is used; the flag
                        // limits it to once per document.
                        if (!this.bDiagnosticAddinRegistered)
                        {
                            this.RegisterDocumentInDiagnosticAddin();
                        }

                        this.DiagnosticPaneController.LocateDiagnostic(tableid, rowid, this.previousSelectedCellData.Id);
						// bDiagnosticStartBottom applies to the first showing only; it is cleared
						// at once, so later calls here or in ShowDiagnosticsPane pass false.
						this.DiagnosticPaneController.ShowActonPane(this.bDiagnosticStartBottom);
						this.bDiagnosticStartBottom = false;

                        

                    }
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                    // Rethrown after tracing, so the caller also sees the failure.
                    throw;
                }
            }
        }

        /// <summary>
        /// Collects the expressions in the content update information tip category and shows their
        /// tips; any failure is traced and not rethrown.
        /// </summary>
        internal void GetContentUpdateInfoExpression()
        {
            try
            {
                GetAllExpressionAndShowTips(TipCategory.ContentUpdateInformation);
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        
	
		

        

		/// <summary>
		/// Reports whether the selected table is a program step table, judged from
		/// SelectedTableType at the moment of the call.
		/// </summary>
		internal bool IsPSSignOffSelected()
        {
            try
            {
                if (this.SelectedTableType == TemplateTableType.PROGRAM_STEP)
                { return true; }
                return false;
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }

            return true;
        }

        /// <summary>
        /// Removes the sign-off from the focused cell. The cell must be a ForReview cell and the
        /// selection must cover a single row. The message returned by the data call is passed to
        /// UpdateSignOffData, and undo options are cleared afterwards.
        /// </summary>
        internal void RemoveSignOff()
        {
            try
            {
                // The same gate opens the sign-off, view-response, program-step and row commands,
                // and runs before any selection message is shown.
                if (Globals.WorkPaperDocument.CheckForCustomizationComplete(true))
                {
                    return;
                }

                if (this.m_CellData == null || this.m_CellData.CellType != TemplateCellType.ForReview)
                {
                    
                    MessageBox.Show(ResourceHelper.GetString("Msg_SignOffNA"), ResourceHelper.GetString("Msg_Caption_Text"), MessageBoxButtons.OK, MessageBoxIcon.Error);      
                    return;
                }


                // A selection spanning more than one row is refused, since only one row's ids are
                // read below.
                if (this.Application.Selection.Rows.Count > 1)
                {
                    MessageBox.Show(ResourceHelper.GetString("Msg_SignOffSingleSelection"), ResourceHelper.GetString("Msg_Caption_Text"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }

                string tableId = string.Empty;
                string rowid = string.Empty;
                string activeUserEmailID = string.Empty;
                //Getting Row Of Focused Cell
                WordLibrary.GetSelectedItemIds(this.Application.Selection, ref tableId, ref rowid, ref activeUserEmailID);
                string msg = string.Empty;
                // Without a tagged content control, an empty cell data id is passed to the data
                // call.
                if (this.SelectedContentControl != null && this.SelectedContentControl.Tag != null)
                {
                    string tagId = WordLibrary.GetCellDataIdFromCellControlTagName(this.SelectedContentControl.Tag);
                    msg = this.RemoveSignOff(tableId, rowid, tagId);
                }
                else
                    msg = this.RemoveSignOff(tableId, rowid, string.Empty);
                UpdateSignOffData(tableId, rowid, activeUserEmailID, msg);

                ClearUndoOptions();
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        /// <summary>
        /// Signs off the focused cell with today's date. Cell data and content control fall back to
        /// the GlobalVariables menu-click values when no current ones are set. The checks run in
        /// this order: customization gate, ForReview cell with a SignOff licence, user permission,
        /// then a single-row selection.
        /// </summary>
        internal void SignOff()
        {
            try
            {
                CellData cellData = null;
                microsoft.ContentControl contentControl = null;
                // m_CellData takes precedence; CellDataForMenuClick is used only when it is null,
                // and the content control is chosen the same way below.
                if (m_CellData != null)
                    cellData = m_CellData;
                else
                    cellData = this.GlobalVariables.CellDataForMenuClick;

                if (SelectedContentControl != null)
                    contentControl = SelectedContentControl;
                else
                    contentControl = this.GlobalVariables.ContentControlForMenuClick;

                if (Globals.WorkPaperDocument.CheckForCustomizationComplete(true))
                {
                    return;
                }

                // The SignOff licence is checked only for ForReview cells; any other cell, or none
                // at all, gets the not-applicable message instead.
                if (cellData != null && cellData.CellType == TemplateCellType.ForReview)
                {
                    if (!Factory.GetLicenceCheck().IsLicenceAvailable(KCLicenceCheckModule.SignOff, true))
                    {
                        return;
                    }
                }
                else
                {
                    MessageBox.Show(ResourceHelper.GetString("Msg_SignOffNA"), ResourceHelper.GetString("Msg_Caption_Text"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }

                // A user-level check that runs after the licence check; a false result ends the
                // command.
                if (!Factory.GetLicenceCheck().CanUserSignoff())
                    return;



                if (this.Application.Selection.Rows.Count > 1)
                {
                    MessageBox.Show(ResourceHelper.GetString("Msg_SignOffSingleSelection"), ResourceHelper.GetString("Msg_Caption_Text"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }
                string tableId = string.Empty; string rowid = string.Empty; string cdataId = string.Empty;
                string dt = string.Empty;
                //Getting Row Of Focused Cell
                WordLibrary.GetSelectedItemIds(this.Application.Selection, ref tableId, ref rowid, ref cdataId);

                if (contentControl != null && contentControl.Tag != null)
                {
                    string tagId = WordLibrary.GetCellDataIdFromCellControlTagName(contentControl.Tag);
                    // ToShortDateString follows the current culture, so the date text passed to
                    // the data call uses the user's regional short date format.
                    dt = this.SignOff(tableId, rowid, tagId, DateTime.Now.ToShortDateString(), true);
                }
                else
                    dt = this.SignOff(tableId, rowid, string.Empty, DateTime.Now.ToShortDateString(), true);

                // The string returned by SignOff is passed on here as the last argument.
                UpdateSignOffData(tableId, rowid, cdataId, dt);
                // Focus moves to the next table field, starting from the content control chosen
                // above, which may be the menu-click control.
                WordLibrary.FocusToNextTableField(contentControl, true);

            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        /// <summary>
        /// Sets the show/hide reset response rule options
        /// </summary>
        /// <param name="show">show/hide reset response rule data</param>
        internal void SetResetViewResponses(bool show)
        {
            // Changes only the reset flag of the selected table's view state, then sends both
            // flags to ClientServices in one call.
            using (FunctionTimer functionTimer = new FunctionTimer(show.ToString()))
            {
                try
                {
                    if (Globals.WorkPaperDocument.CheckForCustomizationComplete(true))
                    {
                        return;
                    }

                    string rowtemplateId = string.Empty;
                    string tableId = string.Empty;
                    WordLibrary.GetSelectedItemIds(this.Application.Selection, ref rowtemplateId, ref tableId);
                    // When the first id read from the selection is empty, an information message
                    // is shown and the view state is left as it was.
                    if (string.IsNullOrEmpty(rowtemplateId))
                    {
                        MessageBox.Show(ResourceHelper.GetString("Msg_ViewRFindicator_Validation"), ResourceHelper.GetString("Msg_Caption_Text"), MessageBoxButtons.OK, MessageBoxIcon.Information);
                        return;
                    }

                    // The keep flag is re-sent exactly as currently held. For example, with keep
                    // shown and show false, ClientServices receives keep true and reset false.
                    TableRFSettingsViewState curDataView = GetSelectedTableRFViewState();
                    curDataView.IsShowingResetSettings = show;
                    ClientServices.SetViewResponses(BinderId, WorkpaperInstanceId, SelectedTableId, curDataView.IsShowingKeepSettings, curDataView.IsShowingResetSettings);

                    // Cleared after the new view settings have been sent.
                    this.WorkpaperHelper.WorkPaperPreRefreshState.PrerefreshSelectionRequired = false;
                }
                catch (Exception ex)
                {
				    GaldalinTrace.WriteException(ex);
				}
            }
        }

        /// <summary>
        /// Sets the keep/Remove response rule options
        /// </summary>
        /// <param name="show">keep/Remove response rule data</param>
        internal void SetKeepViewResponses(bool show)
        {
            // Mirror of SetResetViewResponses: only the keep flag changes, and the reset flag is
            // sent unchanged.
            using (FunctionTimer functionTimer = new FunctionTimer(show.ToString()))
            {
                try
                {
                    if (Globals.WorkPaperDocument.CheckForCustomizationComplete(true))
                    {
                        return;
                    }

                    string rowtemplateId = string.Empty;
                    string tableId = string.Empty;
                    WordLibrary.GetSelectedItemIds(this.Application.Selection, ref rowtemplateId, ref tableId);
                    if (string.IsNullOrEmpty(rowtemplateId))
                    {
                        MessageBox.Show(ResourceHelper.GetString("Msg_ViewRFindicator_Validation"), ResourceHelper.GetString("Msg_Caption_Text"), MessageBoxButtons.OK, MessageBoxIcon.Information);
                        return;
                    }

                    // Same state object as in SetResetViewResponses, so a later reset toggle
                    // re-sends this keep value.
                    TableRFSettingsViewState curDataView = GetSelectedTableRFViewState();
                    curDataView.IsShowingKeepSettings = show;
                    ClientServices.SetViewResponses(BinderId, WorkpaperInstanceId, SelectedTableId, curDataView.IsShowingKeepSettings, curDataView.IsShowingResetSettings);

                    this.WorkpaperHelper.WorkPaperPreRefreshState.PrerefreshSelectionRequired = false;

                }
                catch (Exception ex)
                {
				    GaldalinTrace.WriteException(ex);
				}        
            }
        }

        /// <summary>
        /// Deletes the diagnostics selected in the pane, refreshes the workpaper, then notifies the
        /// summary dispatcher of the deletion for this document's path. Without a controller or
        /// without a selection, the invalid-function message is shown and nothing is deleted.
        /// </summary>
        internal void DeleteDiagnosticInPane()
        {
            try
            {
                if (this.DiagnosticPaneController != null)
                {
                    if (this.DiagnosticPaneController.HasAnySelectedDiagnostics())
                    {
                        this.DiagnosticPaneController.DeleteDiagnosticSelected();
                        // The refresh runs before the dispatcher notification, so the workpaper
                        // already reflects the deletion when listeners are told.
                        this.OnWorkpaperRefreshReceivedCall(); //Refresh the workpaper
						
						if (this.m_notificationDiagnosticDispatcher != null)
							this.m_notificationDiagnosticDispatcher.NotifyDiagnosticSummaryDelete(this.Path);
                    }
                    else
                    {
                        MessageBox.Show(ResourceHelper.GetString("Msg_invalid_function"), ResourceHelper.GetMessageCaption(), MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                       
                }
                else
                {
                    MessageBox.Show(ResourceHelper.GetString("Msg_invalid_function"), ResourceHelper.GetMessageCaption(), MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        /// <summary>
        /// Toggles the diagnostic grid pane, registering the document first when needed. It shares
        /// bDiagnosticStartBottom with LocateDiagnosticsInGrid, so only the first of the two calls
        /// passes the start-bottom value.
        /// </summary>
        internal void ShowDiagnosticsPane()
        {
            using (FunctionTimer functionTimer = new FunctionTimer())
            {
                try
                {
					if (!this.bDiagnosticAddinRegistered)
					{
						this.RegisterDocumentInDiagnosticAddin();
					}
					
					this.DiagnosticPaneController.ToggleDiagnosticGridPane(this.bDiagnosticStartBottom);
					this.bDiagnosticStartBottom = false;
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                }
            }            
        }

        /// <summary>
        /// Maps a toolbar button name to a program step action. Only program step tables are
        /// accepted. Adding a step or sub-step needs the AuditAPath licence, removing a step needs
        /// DeleteProgramStep, and finding a step needs no licence. A name not listed falls through
        /// the switch and does nothing.
        /// </summary>
        internal void ExecuteAuditProgramsAction(string actionName)
        {
            using (FunctionTimer functionTimer = new FunctionTimer(actionName))
            {
                try
                {
                    if (Globals.WorkPaperDocument.CheckForCustomizationComplete(true))
                    {
                        return;
                    }

                    // Every action, the find action included, is refused outside a program step
                    // table.
                    if (this.SelectedTableType != TemplateTableType.PROGRAM_STEP)
                    {
                        MessageBox.Show(ResourceHelper.GetString("Msg_ProgramStepFeature"), ResourceHelper.GetString("Msg_Caption_Text"), MessageBoxButtons.OK);
                        return;
                    }

                    switch (actionName)
                    {
                        case "btnNewCustomStep":
                            if (!Factory.GetLicenceCheck().IsLicenceAvailable(KCLicenceCheckModule.AuditAPath, true))
                            {
                                return;
                            }

                            // The second argument is false for a top-level step and true for the
                            // sub-step case below.
                            AddProgramStepToWorkpaper(ProgramStepType.ProgramStep, false);
                            break;

                        case "btnNewCustomSubStep":
                            if (!Factory.GetLicenceCheck().IsLicenceAvailable(KCLicenceCheckModule.AuditAPath, true))
                            {
                                return;
                            }

                            AddProgramStepToWorkpaper(ProgramStepType.ProgramSubStep, true);
                            break;

                        case "btnRemoveStep":
                            if (!Factory.GetLicenceCheck().IsLicenceAvailable(KCLicenceCheckModule.DeleteProgramStep, true))
                            {
                                return;
                            }

                            DeleteSelectedProgramStepFromWorkpaper();
                            break;

                        case "btnFindStep":
                            // The step id comes from the selected row's bookmark, which is stored
                            // in m_selectedRowBookmarkID.
                            string stepId = WordLibrary.GetUIElementIdFromBookmarkName(this.m_selectedRowBookmarkID, UIElementType.Row);
                            this.LocateStepInPane(stepId);
                            break;
                    }
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                    // Rethrown after tracing, unlike most handlers in this file.
                    throw;
                }
            }            
        }
        
        /// <summary>
        /// Deletes a selected row
        /// </summary>
        internal void DeletRow()
        {
            try
            {
                // The table check comes before the customization gate, so outside a table the
                // invalid-function message appears even when the gate would block.
                if ( Application.Selection.Tables.Count <= 0 )
                {
                   MessageBox.Show(ResourceHelper.GetString("Msg_invalid_function"), ResourceHelper.GetString("Msg_Caption_Text"),MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }
                if (CheckForCustomizationComplete(true))
                {
                    return;
                }
                RowData rowdataToModify = null;
                string rowId = string.Empty ;
                string tableId = string.Empty;
                WordLibrary.GetSelectedItemIds(this.Application.Selection, ref tableId, ref rowId);


                BaseTableTemplate tableTemplate = null;
                BaseTableTemplateRowTemplate rownTemplate = null;
                tableTemplate = this.GetSelectedTableTemplate();
                // Missing table or row ids, or no table template, end the command without a
                // message.
                if (string.IsNullOrEmpty(tableId) || string.IsNullOrEmpty(rowId) || tableTemplate == null) return; 
                rowdataToModify = ClientServices.GetRowData(m_BinderID, this.m_WorkpaperInstanceId, tableId, rowId);
                rownTemplate = tableTemplate.GetTableTemplateRowTemplate(rowdataToModify.RowTemplateID);
               
                // The row's own template must allow deletion; otherwise the cannot-delete message
                // is shown.
                if(rownTemplate != null && rownTemplate.CanDelete)
                {
                    Interface.TemplateTableType tableType = WordLibrary.GetTabletemplateType(tableTemplate);
                     if(null == rowdataToModify )
                     {
                         rowId = string.Empty;
                     }
                     else if (tableType == TemplateTableType.PROGRAM_STEP)
                     {
                         // Program step rows are not deleted by this command; only a message is
                         // shown.
                         MessageBox.Show(ResourceHelper.GetString("Msg_ProgramStepDeletion"), ResourceHelper.GetMessageCaption(), MessageBoxButtons.OK);
                         return;
                     }
                     else if (tableType == TemplateTableType.RISK_PROGRAM || tableType == TemplateTableType.GENERIC_RISKMATRIX)
                     {
                         // Risk program and generic risk matrix rows go through DeleteRisk instead
                         // of DeleteRowById.
                         this.DeleteRisk();
                     }
                    else
                     {

                        //Identify whether more than one table row is deleted when a block is only partially selected (like a highlighted cell).
                        //Otherwise the corresponding cell properties content control gets deleted in the document, which is not a supported scenario.
						//The selection might be a radio button, so the rows count > 1 check alone cannot restrict it.
                        if (this.Application.Selection.Rows.Count > 1)
                        {
                            // Treats bookmarks whose trimmed, upper-cased names start with T, but
                            // not with TD_, TH_ or TP_, as row bookmarks. For example, T12 and T13
                            // give a count of two and block the deletion, while T12 with TD_5
                            // gives one.
                            List<microsoft.Bookmark> rowBookMark = this.Application.Selection.Bookmarks.OfType<microsoft.Bookmark>().Where(pred => pred.Name.Trim().ToUpper().StartsWith("T") && !pred.Name.Trim().ToUpper().StartsWith("TD_") && !pred.Name.Trim().ToUpper().StartsWith("TH_") && !pred.Name.Trim().ToUpper().StartsWith("TD_") && !pred.Name.Trim().ToUpper().StartsWith("TP_")).ToList();
                            if (rowBookMark.Count > 1)
                            { 
                                MessageBox.Show(ResourceHelper.GetString("Msg_MultipleRowDeletion"), ResourceHelper.GetString("Msg_Caption_Text"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                                return;
                            }
                        }
                        // Reached only when the selection holds at most one row bookmark, or spans
                        // a single row.
                        DeleteRowById(rowId);                         
					 }
                    
                }
                else
                {
                    MessageBox.Show(ResourceHelper.GetString("Msg_RowCannotDelete"), ResourceHelper.GetString("Msg_Caption_Text"), MessageBoxButtons.OK);
                    return;
                }
                // Each refusal above returns before this line, so undo options are cleared only
                // after a delete path has run.
                ClearUndoOptions();
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        /// <summary>
        /// Shows the insert row dialog
        /// </summary>
        internal void InsertRow(bool isBefore)
        {
            // Opens the insert row dialog for the selected row. isBefore is passed to the dialog
            // and, when the dialog returns OK, is recorded in the prerefresh state together with
            // IsRowInserted.
            try
            {
                if (this.Application.Selection.Tables.Count <= 0)
                {
                    MessageBox.Show(ResourceHelper.GetString("Msg_invalid_function"), ResourceHelper.GetString("Msg_Caption_Text"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }
                if (CheckForCustomizationComplete(true))
                {
                    return;
                }
                RowData rowdataToModify = null;
                string rowId = string.Empty;
                string tableid = string.Empty;
                List<BaseTableTemplateRowTemplate> childTmplist = new List<BaseTableTemplateRowTemplate>();
                WordLibrary.GetSelectedItemIds(this.Application.Selection, ref tableid, ref rowId);


                BaseTableTemplate tableTemplate = null;
                BaseTableTemplateRowTemplate rownTemplate = null;
                tableTemplate = this.GetSelectedTableTemplate();
                if (null != tableTemplate)
                {
                    Interface.TemplateTableType tableType = WordLibrary.GetTabletemplateType(tableTemplate);
                    // Rows in the four risk table types listed here cannot be inserted directly;
                    // both branches show the same message.
                    if (tableType == TemplateTableType.RISK_PROGRAM || tableType == TemplateTableType.RISK_SUMMARY)
                    {
                        MessageBox.Show(ResourceHelper.GetString("Msg_AddRiskRow"), ResourceHelper.GetString("Msg_Caption_Text"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return;
                    }
                    else if (tableType == TemplateTableType.GENERIC_RISKMATRIX || tableType == TemplateTableType.RISK_APPROACH)
                    {
                        MessageBox.Show(ResourceHelper.GetString("Msg_AddRiskRow"), ResourceHelper.GetString("Msg_Caption_Text"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return;
                    }


                    rowdataToModify = ClientServices.GetRowData(m_BinderID, this.m_WorkpaperInstanceId, tableid, rowId);
                    // Without row data, the message keyed Msg_KCTableHeader is shown and no dialog
                    // opens.
                    if (null == rowdataToModify)
                    {
                        rowId = string.Empty;
                        MessageBox.Show(ResourceHelper.GetString("Msg_KCTableHeader"), ResourceHelper.GetString("Msg_Caption_Text"), MessageBoxButtons.OK);                        
                        return;
                    }
                    else
                    {
                        rownTemplate = tableTemplate.GetTableTemplateRowTemplate(rowdataToModify.RowTemplateID);
                        // The row's template must allow insertion; otherwise the cannot-add
                        // message is shown.
                        if (null != rownTemplate && rownTemplate.CanInsert)
                        {
                            // Here Template header for child rows.
                            bool newdatamodle = (this.m_TitleData != null) ? this.m_TitleData.DoesTitleUseNewDataReferenceModel : true;
                            // Fills childTmplist with the child row templates of the selected
                            // row's template; the list is passed to the dialog as RowTemplateList.
                            tableTemplate.GetListofChildTemplateID(rowdataToModify != null ? rowdataToModify.RowTemplateID : string.Empty,
                                                                tableTemplate.Rows, ref childTmplist, newdatamodle);

                            
                            if ( tableTemplate.Type == TemplateTableType.PROGRAM_STEP )
                            {
                                // Inserting into a program step table needs a selection of exactly
                                // one row.
                                if(this.Document.Application.Selection.Range.Rows.Count > 1)
                                {
                                    MessageBox.Show(ResourceHelper.GetString("Msg_SingleRowCustomProgramStep"), ResourceHelper.GetString("Msg_Caption_Text"), MessageBoxButtons.OK);
                                    return;
                                }
                            }

                            {
                                Galdalin.KnowledgeCoach.ControlLibrary.InsertRow.InsertRowDialog InsRecRow = new Galdalin.KnowledgeCoach.ControlLibrary.InsertRow.InsertRowDialog { RowTemplate = rownTemplate, RowTemplateList = childTmplist, SelectedTable = tableTemplate, m_TitleID = m_TitleID, m_binderID = m_BinderID, m_wpInstanceID = this.m_WorkpaperInstanceId, m_AuditIDInPane = this.m_workPaperAuditAreaID, SelectedRowID = rowId, InsertBefore = isBefore };
                                // Only an OK result marks the prerefresh state; a cancel leaves it
                                // unchanged.
                                if (InsRecRow.ShowDialog() == DialogResult.OK)
                                {
                                    this.WorkpaperHelper.WorkPaperPreRefreshState.IsRowInserted = true;
                                    this.WorkpaperHelper.WorkPaperPreRefreshState.IsRowInsertedAbove = isBefore;
                                }
                            }
                        }
                        else
                        {
                            MessageBox.Show(ResourceHelper.GetString("Msg_RowCannotAdd"), ResourceHelper.GetString("Msg_Caption_Text"), MessageBoxButtons.OK);
                            return;
                        }
                    }

                }
            }
            catch (Exception ex)
            {
                // Traced and not rethrown, so a failure simply leaves the command without effect
                // for the caller.
                GaldalinTrace.WriteException(ex);
            }
        }

		
		
		#endregion

    }
}
