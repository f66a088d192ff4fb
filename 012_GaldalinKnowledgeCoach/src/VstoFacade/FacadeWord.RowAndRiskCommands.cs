using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Microsoft.Office.Interop.Word;
using Microsoft.Office.Tools;
using Galdalin.KnowledgeCoach.Interface;
using Galdalin.CommonLibrary.Tracing;
using Galdalin.KnowledgeCoach.DataObjects;
using Galdalin.KnowledgeCoach.Services;
using Galdalin.KnowledgeCoach.OpenXMLWordRenderer;
using WordUserControlStrings = Galdalin.KnowledgeCoach.ControlLibrary.WordUserControlStrings;
using Galdalin.KnowledgeCoach.ControlLibrary;
using Galdalin.KnowledgeCoach.ControlLibrary.InsertRow;
using Galdalin.KnowledgeCoach.Word.BusinessLogic;

namespace Galdalin.KnowledgeCoach.VstoFacade
{
    public partial class FacadeWord : IWorkpaperUI, IWorkPaperData, IWordCallback, IRefreshableWorkpaper, IWorkpaper
    {
        /// <summary>
        /// Gets the current WR process window handle.
        /// </summary>
        /// <returns></returns>
        private IntPtr GetCurrentWindowHandle()
        {
            try
            {
                IntPtr hwnd = IntPtr.Zero;
                IntPtr hwndApp = FindWindow("OpusApp", null);
                IntPtr hwndFFHost = FindWindowEx(hwndApp, IntPtr.Zero, "_WwF", null);
                IntPtr hwndFNHost = FindWindowEx(hwndFFHost, IntPtr.Zero, "_WwB", null);
                IntPtr hwndDocumentWindow = FindWindowEx(hwndFNHost, IntPtr.Zero, "_WwG", null);
                if (!hwndDocumentWindow.Equals(IntPtr.Zero))
                    hwnd = hwndDocumentWindow;

                return hwnd;
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                throw;
            }
        }

        /// <summary>
        /// Deletes the row.
        /// </summary>
        public void DeletRow()
        {
            try
            {
                if (this.WorkPaperDocument.Application.Selection.Tables.Count <= 0)
                {
                    MessageBox.Show(ResourceHelper.GetString("Msg_invalid_function"),
                        ResourceHelper.GetString("Msg_Caption_Text"), System.Windows.Forms.MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }

                if (CheckForCustomizationComplete(true))
                {
                    return;
                }

                RowData selectedRow = null;
                string selectedRowID = string.Empty;
                string selectedTableID = string.Empty;
                Galdalin.KnowledgeCoach.Word.BusinessLogic.WordLibrary.GetSelectedItemIds(WorkPaperDocument.Application.Selection, ref selectedTableID, ref selectedRowID);
                BaseTableTemplate selectedTemplate = null;
                BaseTableTemplateRowTemplate rowTemplate = null;

                selectedTemplate = GetSelectedTableTemplate();

                if (string.IsNullOrEmpty(selectedTableID) || string.IsNullOrEmpty(selectedRowID) || selectedTemplate == null)
                {
                    return;
                }

                selectedRow = ClientServices.GetRowData(m_BinderID, m_WorkpaperInstanceId, selectedTableID, selectedRowID);

                rowTemplate = selectedTemplate.GetTableTemplateRowTemplate(selectedRow.RowTemplateID);
                if (rowTemplate != null && rowTemplate.CanDelete)
                {
                    TemplateTableType tableType = WordLibrary.GetTabletemplateType(selectedTemplate);

                    if (selectedRow == null)
                    {
                        selectedRowID = string.Empty;
                    }
                    else
                    {
                        if (tableType == TemplateTableType.Custom)
                        {
                            MessageBox.Show(ResourceHelper.GetString("Msg_ProgramStepDeletion"), ResourceHelper.GetMessageCaption(), MessageBoxButtons.OK);
                            return;
                        }
                        else if (tableType == TemplateTableType.MajorProgramComRiskTable || tableType == TemplateTableType.MajorProgramRiskTable)
                        {
                            DeleteRisk();
                        }
                        else
                        {
                            if (WorkPaperDocument.Application.Selection.Rows.Count > 1 && (from pred in WorkPaperDocument.Application.Selection.Bookmarks.OfType<Bookmark>() where pred.Name.Trim().ToUpper().StartsWith("T") == true && pred.Name.Trim().ToUpper().StartsWith("TD_") == false && pred.Name.Trim().ToUpper().StartsWith("TH_") == false && pred.Name.Trim().ToUpper().StartsWith("TD_") == false && pred.Name.Trim().ToUpper().StartsWith("TP_") == false select pred).ToList().Count > 1)
                            {
                                MessageBox.Show(ResourceHelper.GetString("Msg_MultipleRowDeletion"),
                                ResourceHelper.GetString("Msg_Caption_Text"), System.Windows.Forms.MessageBoxButtons.OK, MessageBoxIcon.Error);
                                return;
                            }
                            DeleteRowById(selectedRowID);
                        }
                    }
                }
                else
                {
                    MessageBox.Show(ResourceHelper.GetString("Msg_RowCannotDelete"), ResourceHelper.GetString("Msg_Caption_Text"), System.Windows.Forms.MessageBoxButtons.OK);
                    return;
                }
                // The undo buffer should be cleared so that the work order preference will come into effect.
                ClearUndoOptions();
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        /// <summary>
        /// Inserts the row.
        /// </summary>
        public void InsertRow(bool isBefore)
        {
            try
            {
                if (WorkPaperDocument.Application.Selection.Tables.Count <= 0)
                {
                    MessageBox.Show(ResourceHelper.GetString("Msg_invalid_function"),
                        ResourceHelper.GetString("Msg_Caption_Text"), System.Windows.Forms.MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }

                if (CheckForCustomizationComplete(true))
                {
                    return;
                }

                RowData selectedRow = null;
                string selectedRowID = string.Empty;
                string selectedTableID = string.Empty;
                List<BaseTableTemplateRowTemplate> list = new List<BaseTableTemplateRowTemplate>();
                Galdalin.KnowledgeCoach.Word.BusinessLogic.WordLibrary.GetSelectedItemIds(WorkPaperDocument.Application.Selection, ref selectedTableID, ref selectedRowID);
                BaseTableTemplate selectedTemplate = null;
                BaseTableTemplateRowTemplate rowTemplate = null;

                selectedTemplate = GetSelectedTableTemplate();

                if (null != selectedTemplate)
                {
                    TemplateTableType tableType = WordLibrary.GetTabletemplateType(selectedTemplate);

                    if (tableType == TemplateTableType.MajorProgramRiskTable || tableType == TemplateTableType.ContentRKATable)
                    {
                        MessageBox.Show(ResourceHelper.GetString("Msg_AddRiskRow"), ResourceHelper.GetString("Msg_Caption_Text"), System.Windows.Forms.MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return;
                    }
                    else if (tableType == TemplateTableType.MajorProgramComRiskTable || tableType == TemplateTableType.ProgramsTable)
                    {
                        MessageBox.Show(ResourceHelper.GetString("Msg_AddRiskRow"), ResourceHelper.GetString("Msg_Caption_Text"), System.Windows.Forms.MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return;
                    }
                    selectedRow = ClientServices.GetRowData(m_BinderID, m_WorkpaperInstanceId, selectedTableID, selectedRowID);

                    if (selectedRow == null)
                    {
                        selectedRowID = string.Empty;
                        MessageBox.Show(ResourceHelper.GetString("Msg_KCTableHeader"), ResourceHelper.GetString("Msg_Caption_Text"), MessageBoxButtons.OK);
                        return;
                    }

                    rowTemplate = selectedTemplate.GetTableTemplateRowTemplate(selectedRow.RowTemplateID);
                    if (rowTemplate != null && rowTemplate.CanInsert)
                    {
                        bool doesTitleUseNewDataReferenceModel = null != m_TitleData ? m_TitleData.DoesTitleUseNewDataReferenceModel : true;

                        selectedTemplate.GetListofChildTemplateID(selectedRow != null ? selectedRow.RowTemplateID : string.Empty, selectedTemplate.Rows, ref list, doesTitleUseNewDataReferenceModel);
                        if (selectedTemplate.Type == TemplateTableType.Custom && WorkPaperDocument.Application.Selection.Range.Rows.Count > 1)
                        {
                            MessageBox.Show(ResourceHelper.GetString("Msg_SingleRowCustomProgramStep"),
                            ResourceHelper.GetString("Msg_Caption_Text"), System.Windows.Forms.MessageBoxButtons.OK);
                            return;
                        }

                        InsertRowDialog insertRowForm = new InsertRowDialog();
                        insertRowForm.RowTemplate = rowTemplate;
                        insertRowForm.RowTemplateList = list;
                        insertRowForm.SelectedTable = selectedTemplate;

                        // the following values will be used to populate default data in the row.
                        insertRowForm.m_TitleID = m_TitleID;
                        insertRowForm.m_binderID = BinderId;
                        insertRowForm.m_wpInstanceID = WorkpaperInstanceId;
                        insertRowForm.m_AuditIDInPane = m_workPaperAuditAreaID;
                        insertRowForm.SelectedRowID = selectedRowID;
                        insertRowForm.InsertBefore = isBefore;

                        if (insertRowForm.ShowDialog() == DialogResult.OK)
                        {
                            WorkpaperHelper.WorkPaperPreRefreshState.IsRowInserted = true;
                            WorkpaperHelper.WorkPaperPreRefreshState.IsRowInsertedAbove = isBefore;
                        }
                    }
                    else
                        MessageBox.Show(ResourceHelper.GetString("Msg_RowCannotAdd"), ResourceHelper.GetString("Msg_Caption_Text"), System.Windows.Forms.MessageBoxButtons.OK);
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        /// <summary>
        /// Deletes the Risk UI.
        /// </summary>
        public void DeleteRisk()
        {
            try
            {
                if (CheckForCustomizationComplete(true))
                {
                    return;
                }

                string tableID = string.Empty;
                string rowID = string.Empty;
                Galdalin.KnowledgeCoach.Word.BusinessLogic.WordLibrary.GetSelectedItemIds(WorkPaperDocument.Application.Selection, ref tableID, ref rowID);
                string riskDetail = ClientServices.GetRiskDetail(m_TitleID, m_BinderID, m_WorkpaperInstanceId, tableID, rowID);
                RiskDetail currentDetail = new RiskDetail();
                currentDetail.Deserialize(riskDetail, true);
                if (currentDetail == null || !CheckForValidTitle(currentDetail.RiskLevelType))
                {
                    return;
                }

                if (ClientServices.IsDefaultRisk(m_BinderID, m_TitleID, rowID))
                {
                    MessageBox.Show(ResourceHelper.GetString("Msg_DeleteRisk"), ResourceHelper.GetString("Msg_Caption_Text"));
                    return;
                }

                BinderServices binderServices = new BinderServices();
                FlowInfo flowInfo = currentDetail.GetSourceData();
                if (null != flowInfo && !string.IsNullOrEmpty(flowInfo.WorkpaperInstanceID))
                {
                    if (!BinderServices.IsUserHasCurrentEditorRight(m_BinderID, flowInfo.WorkpaperInstanceID))
                    {
                        string workpaperIndexAndName = binderServices.GetIndexAndNameOfWorkpaper(m_BinderID, flowInfo.WorkpaperInstanceID);
                        MessageBox.Show(ResourceHelper.GetString("Msg_ModifyAssRisk") + Environment.NewLine + workpaperIndexAndName, ResourceHelper.GetString("Msg_Caption_Text"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return;
                    }
                    else if (!BinderServices.IsRiskWorkpaperStateForEditing(m_BinderID, m_TitleID, "PRIMARYMAJORCONTAINERLIST", true))
                        return;
                }
                else if (currentDetail.RiskLevelType == RiskType.MajorProgramRisk || currentDetail.RiskLevelType == RiskType.MajorProgramCommonReqRisk)
                {
                    currentDetail = new MajorProgramComReqRiskDetail();
                    (currentDetail as MajorProgramComReqRiskDetail).Deserialize(riskDetail);
                    MajorProgramListData majorProgramListDataList = (currentDetail as MajorProgramComReqRiskDetail).MajorProgramRiskAssociationList;
                    string workpaperIds = string.Empty;
                    string primaryTitleID = BinderServices.GetPrimaryTitleAmongTitleFamily(m_BinderID, m_TitleID);
                    foreach (MajorProgramRiskAssociation majorprogLink in majorProgramListDataList)
                    {
                        if (!binderServices.IsBinderContainsKBA502(m_BinderID, primaryTitleID, majorprogLink.Key))
                        {
                            MessageBox.Show(ResourceHelper.GetString("Msg_RiskKBA502NA"), ResourceHelper.GetString("Msg_Caption_Text"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                            return;
                        }
                        else if (!BinderServices.IsRiskWorkpaperStateForEditing(m_BinderID, primaryTitleID, majorprogLink.Key, true))
                        {
                            return;
                        }
                        if (!binderServices.IsUserHasCurrentEditorRightForKBA502(m_BinderID, m_TitleID, majorprogLink.Key))
                        {
                            string workpaperIndexAndName = binderServices.GetIndexAndNameOfKBA502(m_BinderID, m_TitleID, majorprogLink.Key);
                            workpaperIds += workpaperIndexAndName + Environment.NewLine;
                        }
                    }
                    if (!string.IsNullOrEmpty(workpaperIds))
                    {
                        MessageBox.Show(ResourceHelper.GetString("Msg_RiskMod") + Environment.NewLine + workpaperIds, ResourceHelper.GetString("Msg_Caption_Text"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return;
                    }
                }
                else
                {
                    if (!binderServices.IsUserHasCurrentEditorRightForKBA502(m_BinderID, m_TitleID, "PRIMARYMAJORCONTAINERLIST"))
                    {
                        string workpaperIds = binderServices.GetIndexAndNameOfKBA502(m_BinderID, m_TitleID, "PRIMARYMAJORCONTAINERLIST");
                        MessageBox.Show(ResourceHelper.GetString("Msg_RiskMod") + Environment.NewLine + workpaperIds, ResourceHelper.GetString("Msg_Caption_Text"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return;
                    }
                    else if (!BinderServices.IsRiskWorkpaperStateForEditing(m_BinderID, m_TitleID, "PRIMARYMAJORCONTAINERLIST", true))
                        return;
                }

                if (MessageBox.Show(ResourceHelper.GetString("Msg_Delete_Risk"), ResourceHelper.GetString("Msg_Caption_Text"), MessageBoxButtons.YesNo) != DialogResult.Yes)
                    return;

                string errorMessage = ClientServices.IsRiskLinkedInProgramSteps(m_BinderID, m_TitleID, m_WorkpaperInstanceId, tableID, rowID);
                if (!string.IsNullOrEmpty(errorMessage))
                {
                    ErrorInfo errorInfo = new ErrorInfo();
                    errorInfo.DeSerialize(errorMessage);

                    if (errorInfo.ErrorType != ErrorType.NoError)
                    {
                        if (MessageBox.Show(errorInfo.ErrorMessage, ResourceHelper.GetString("Msg_Caption_Text"), MessageBoxButtons.YesNo,
                        MessageBoxIcon.Question) == DialogResult.Yes)
                        {
                            ClientServices.DeleteRisk(m_BinderID, m_TitleID, m_WorkpaperInstanceId, null, null, rowID);
                        }
                        else
                            return;
                    }
                    else
                        ClientServices.DeleteRisk(m_BinderID, m_TitleID, m_WorkpaperInstanceId, null, null, rowID);
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        /// <summary>
        /// Edits the Risk UI.
        /// </summary>
        public void EditRisk()
        {
            try
            {
                if (CheckForCustomizationComplete(true))
                {
                    return;
                }

                string tableID = string.Empty;
                string rowID = string.Empty;
                Galdalin.KnowledgeCoach.Word.BusinessLogic.WordLibrary.GetSelectedItemIds(WorkPaperDocument.Application.Selection, ref tableID, ref rowID);
                if (string.IsNullOrEmpty(rowID))
                {
                    return;
                }

                string riskDetail = ClientServices.GetRiskDetail(m_TitleID, m_BinderID, m_WorkpaperInstanceId, tableID, rowID);

                if (!string.IsNullOrEmpty(riskDetail))
                {
                    RiskDetail currentDetail = new RiskDetail();
                    currentDetail.Deserialize(riskDetail, false);
                    if (currentDetail == null || !CheckForValidTitle(currentDetail.RiskLevelType))
                    {
                        return;
                    }
                    RiskPaneController.EditRisk(riskDetail);
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        /// <summary>
        /// Refreshes the workpaper.
        /// </summary>
        /// <param name="bProgramStepRefresh">if set to <c>true</c> [b program step refresh].</param>
        /// <param name="bDiagnosticRefresh">if set to <c>true</c> [b diagnostic refresh].</param>
        public void RefreshWorkpaper(bool bProgramStepRefresh, bool bDiagnosticRefresh)
        {
            using (new FunctionTimer(WorkPaperDocument.Name))
            {
                try
                {
                    this.WorkPaperDocument.Application.StatusBar = ResourceHelper.GetString("Msg_StartRefreshWpNoitification");
                    this.EnsureEnteredContentControlSavedToBDS(false);
                    RefreshWorkPaper();

                    if (bProgramStepRefresh && PSPaneHelper != null)
                    {
                        PSPaneHelper.RefreshProgramStepPane();
                    }
                    if (bDiagnosticRefresh)
                    {
                        DiagnosticPaneController.RefreshDiagnostics();
                    }
                    bool isTableSelected = this.SelectRangeAfterRefresh();

                    this.CreateBookMarkControl();
                    if (isTableSelected)
                    {
                        var selectedElementIDs = WordLibrary.GetElementSelectionIDs(WorkPaperDocument.Application.Selection, this);
                        WorkpaperHelper.WorkPaperPreRefreshState.LastSelectedTableID = selectedElementIDs.TableID;
                        WorkpaperHelper.WorkPaperPreRefreshState.LastSelectedContentControlID = selectedElementIDs.CellID;
                    }
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                }
            }
        }

        /// <summary>
        /// Creates the risk.
        /// </summary>
        /// <param name="riskType">The risk type.</param>
        public void InsertRisk(RiskType riskType)
        {
            using (new FunctionTimer())
            {
                try
                {
                    if (CheckForCustomizationComplete(true)
                        || !CheckForValidTitle(riskType))
                    {
                        return;
                    }

                    SetInfoToRiskPaneObject();
                    m_InfoToRiskPane.RiskType = riskType;

                    RiskPaneController.AddRisk(m_InfoToRiskPane);

                    RiskPaneController.ShowRiskPane();
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                }
            }
        }



        /// <summary>
        /// Marks a cell as N/A
        /// </summary>
        public void MarkNA()
        {
            try
            {
                if (CheckForCustomizationComplete(true))
                {
                    return;
                }

                if (m_CellData == null || m_CellData.CellType != TemplateCellType.NaCheckBox)
                {
                    MessageBox.Show(ResourceHelper.GetString("Msg_invalid_function"),
                        ResourceHelper.GetString("Msg_Caption_Text"), System.Windows.Forms.MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }
                if (this.WorkPaperDocument.Application.Selection.Rows.Count > 1)
                {
                    MessageBox.Show(ResourceHelper.GetString("Msg_SignOffSingleSelection"),
                        ResourceHelper.GetString("Msg_Caption_Text"), System.Windows.Forms.MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }

                string stableId = string.Empty;

                string srowId = string.Empty;
                string scellDataId = string.Empty;

                string signOffText = string.Empty;

                WordLibrary.GetSelectedItemIds(this.WorkPaperDocument.Application.Selection, ref stableId, ref srowId, ref scellDataId);

                if (this.SelectedContentControl != null)
                {
                    if (this.SelectedContentControl.Tag != null)
                    {
                        string tagValue = this.SelectedContentControl.Tag;
                        string CellDataId = WordLibrary.GetCellDataIdFromCellControlTagName(tagValue);
                        signOffText = SignOff(stableId, srowId, CellDataId, DateTime.Now.ToShortDateString(), false);
                    }
                    else
                        signOffText = SignOff(stableId, srowId, string.Empty, DateTime.Now.ToShortDateString(), false);
                }
                else
                    signOffText = SignOff(stableId, srowId, string.Empty, DateTime.Now.ToShortDateString(), false);

                this.UpdateSignOffData(stableId, srowId, scellDataId, signOffText);
                // The undo buffer should be cleared so that the work order preference will come into effect.
                ClearUndoOptions();
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        /// <summary>
        /// Gets Table RF View State.
        /// </summary>
        /// <returns></returns>
        public TableRFSettingsViewState GetSelectedTableRFViewState()
        {
            try
            {
                TableRFSettingsViewState state = null;
                if (!string.IsNullOrEmpty(this.SelectedTableId))
                {
                    state = this.CachedData.RollForwardSettingsViewStateInfo[this.SelectedTableId];

                    if (state == null)
                    {
                        state = new TableRFSettingsViewState();
                        state.TableId = this.SelectedTableId;
                        this.CachedData.RollForwardSettingsViewStateInfo.Add(state);
                    }
                }
                return state;
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                throw;
            }
        }

        /// <summary>
        /// Determines whether [is risk row selected] [the specified selected cell].
        /// </summary>
        /// <returns>
        ///   <c>True</c> if [is risk row selected] [the specified selected cell]; otherwise, <c>false</c>.
        /// </returns>
        public bool IsRiskRowSelected()
        {
            bool riskRowSelected = false;
            try
            {
                string tableId = string.Empty;
                string rowId = string.Empty;

                WordLibrary.GetSelectedItemIds(this.WorkPaperDocument.Application.Selection, ref tableId, ref rowId);

                if (!string.IsNullOrEmpty(rowId))
                {
                    riskRowSelected = !(string.IsNullOrEmpty(ClientServices.GetRiskDetail(m_TitleID, m_BinderID, m_WorkpaperInstanceId, tableId, rowId))) && (WorkPaperDocument.Application.Selection.Range.Rows.Count == 1);
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
            return riskRowSelected;
        }

        /// <summary>
        /// Pastes this instance.
        /// </summary>
        /// <returns></returns>
        public bool PasteAllowed()
        {
            try
            {
                return EditAllowed();
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                throw;
            }
        }        
        /// <summary>
        /// Pastes unformatted text.
        /// </summary>
        public bool PateUnFormattedText()
        {
            try
            {

                this.WorkPaperDocument.Application.Selection.Range.PasteAndFormat(WdRecoveryType.wdFormatPlainText);
                return true;
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
            return true;
        }

        /// <summary>
        /// Gets the engagement information.
        /// </summary>
        public void GetEngagementInformation()
        {
            try
            {
                CommonFunctions.LoggedInUserID = ClientServices.GetEngagementInformation("loggedinuserid");
                CommonFunctions.LoggedComputerName = ClientServices.GetEngagementInformation("logoncomputername");
                CommonFunctions.IsSharedFileRoom = CommonFunctions.GetBoolSafely(ClientServices.GetEngagementInformation("issharedfileroom"), false);
                CommonFunctions.UseCFR = CommonFunctions.GetBoolSafely(ClientServices.GetEngagementInformation("usecfr"), false);
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        public static bool IsDebugBuild
        {
            get
            {
#if(DEBUG)
                return true;
#else
                return false;
#endif
            }
        }

        static public bool IsRefreshResearch { get; set; }

        private WorkpaperElementList Elements
        {
            get;
            set;
        }
        #region IRefreshableWorkpaper Members

        /// <summary>
        /// Refreshes the work paper data completely.
        /// </summary>
        public void RefreshWorkPaper()
        {
            try
            {
                BeginRefreshTransaction();
                //Get complete data of the workpaper to refresh
                BinderWorkpaperDataStore data = WordProcessingLibrary.GetDataForWorkpaperRefresh(this);
                RefreshElements((data.WorkpaperElementList as WorkpaperElementList));

                this.EndRefreshTransaction();
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                throw;
            }
        }
        public WordWorkpaperProcessor WorkpaperHelper { get; set; }

        /// <summary>
        /// Refreshes the updated table elements in place.
        /// </summary>
        /// <param name="listToRefresh"></param>
        public void RefreshElements(WorkpaperElementList listToRefresh)
        {
            try
            {
                if (!IsRefreshResearch)
                {
                    this.SetRefreshList(listToRefresh);
                    this.Refresh(RefreshThroughUICompleted);
                }
            }
            catch (Exception ex)
            {
                Galdalin.CommonLibrary.Tracing.GaldalinTrace.WriteException(ex);
                throw;
            }
        }

        /// <summary>
        /// Refreshes the content in a given cell alone. No styles will be refreshed.
        /// This can be used to refresh individual cell data
        /// </summary>
        /// <param name="table"></param>
        /// <param name="row"></param>
        /// <param name="cellData"></param>
        public void RefreshUpdatedCell(WorkpaperTable table, RowContainer row, CellData cellData)
        {
            if (table == null)
            {
                throw new ArgumentNullException("table");
            }

            if (cellData == null)
            {
                throw new ArgumentNullException("cellData");
            }

            if (row == null)
            {
                throw new ArgumentNullException("row");
            }

            using (new FunctionTimer())
            {
                try
                {
                    //Get the content control for the cell being refreshed

                    ContentControl cell = WordLibrary.GetContentControlForUpdateCell(this, table, row, cellData);

                    if (cell == null)
                        return;

                    if (cellData.CellDataTokens == null || cellData.CellDataTokens.Count == 0)
                        WordLibrary.SetText(cell.Range, cellData.Text);
                    else
                    {
                        WordLibrary.DeleteAllContentControls(cell.Range);
                        cell.Range.Delete(ref missing, ref missing);
                        string cellDataTokenResult = WorkpaperHelper.GetOpenXmlForCellDataTokens(cellData, cell.Range.WordOpenXML, table);
                        cell.Range.InsertXML(cellDataTokenResult, ref missing);
                    }
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                }
            }
        }

        /// <summary>
        /// Deletes a row.
        /// </summary>
        /// <param name="table">Table Data</param>
        /// <param name="row">Row to delete</param>
        public void RefreshDeletedRow(WorkpaperTable table, RowContainer row)
        {
            if (table == null)
            {
                throw new ArgumentNullException("table");
            }

            if (row == null)
            {
                throw new ArgumentNullException("row");
            }

            try
            {
                this.WorkPaperDocument.Application.StatusBar = ResourceHelper.GetString("Msg_StartRefreshTableNoitification");
                lock (m_LockObjectForProtection)
                {
                    this.WorkPaperDocument.Application.StatusBar = ResourceHelper.GetString("Msg_RefreshTableNoitification");
                    TableList[table].DeleteRow(row, table);
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
            finally
            {
                this.WorkPaperDocument.Application.StatusBar = ResourceHelper.GetString("Msg_EndRefreshTableNoitification");
            }
        }

        #endregion
    }
}
