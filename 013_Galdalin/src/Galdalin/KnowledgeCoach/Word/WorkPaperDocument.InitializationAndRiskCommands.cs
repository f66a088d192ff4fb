using System;
using System.Collections.Generic;

using System.Runtime.CompilerServices;
using System.Text;

using Microsoft.Office.Tools.Word;
using Microsoft.Office.Interop.Word;
using Office = Microsoft.Office.Core;
using Microsoft.Office.Tools;
using Galdalin.KnowledgeCoach.Interface;
using Galdalin.KnowledgeCoach.Word.BusinessLogic;
using Galdalin.KnowledgeCoach.OpenXMLWordRenderer;
using System.Windows.Forms;

using Galdalin.CommonLibrary.Tracing;

using Galdalin.CommonLibrary;
using Galdalin.KnowledgeCoach.Services;
using Galdalin.KnowledgeCoach.ControlLibrary;


using Galdalin.KnowledgeCoach.DataObjects;




namespace Galdalin.KnowledgeCoach.Word
{
    public sealed partial class WorkPaperDocument : Microsoft.Office.Tools.Word.DocumentBase, IRefreshableWorkpaper, IWorkpaper, IWorkpaperUI, IWorkPaperData
    {
        #region Declarations


        #region Internal Variables
        nint m_WindowHandle;

        internal string strWorkPaperType = string.Empty;
        internal string strWorkpaperAuditarea = string.Empty;
        internal string m_lastContentControlText;
        internal string m_WorkpaperInstanceId;
        internal string m_BinderID;
        internal string m_TitleID;
        internal CellData m_CellData;
        internal int m_LastContentControlId = 0;
        internal string m_workPaperAuditAreaID;
        private List<object> OrderedElements;
        internal object m_LockObjectForProtection = new Object();
        internal RolledForwardItemInfoList m_RolledForwardItemInfoList;
        internal string m_selectedParagraphText = string.Empty;
        internal GlobalVariables GlobalVariables;


        internal System.Windows.Forms.NativeWindow nw;

        internal object thisLock = new Object();

        internal string m_LoggedInUserID = string.Empty;

        internal string m_ComputerName = string.Empty;

        internal bool bDiagnosticStartBottom = false;
        #endregion

        #region Public Variables
        public bool AutomaticRefresh = false;
        public RolledForwardItemInfoList ResolvedRolledForwardItemList;
        #endregion
        #region Private Variable

        string m_selectedTableID;
        private object missing;
        #endregion
        List<WorkpaperTable> refreshTableList;

        #endregion

        internal static bool IsDebugBuild
        {
            get
            {
#if DEBUG
                return true;
#else
                return false;
#endif
            }
        }

        protected override void Initialize()
        {
            base.Initialize();
            ThisApplication = this.GetHostItem<Microsoft.Office.Interop.Word.Application>(typeof(Microsoft.Office.Interop.Word.Application), "Application");
            Globals.WorkPaperDocument = this;
            System.Windows.Forms.Application.EnableVisualStyles();
            InitializeCachedData();
            InitializeControls();
            InitializeComponents();
            InitializeData();
        }

        protected override void FinishInitialization()
        {

            this.InternalStartup();
            this.OnStartup();
        }

        protected override void InitializeDataBindings()
        {
            this.BeginInitialization();
            this.BindToData();
            this.EndInitialization();

        }

        #region Methods
        #region Initialize Methods
        private void InitializeCachedData()
        {
            if (this.DataHost == null)
                return;

            if (((ICachedDataProvider)this.DataHost).IsCacheInitialized)
                ((ICachedDataProvider)this.DataHost).FillCachedData(this);

        }

        private void InitializeData()
        {
        }

        private void BindToData()
        {
        }
        private void StartCaching(string MemberName)
        {
            ((ICachedDataProvider)this.DataHost).StartCaching(this, MemberName);
        }

        private void StopCaching(string MemberName)
        {
            ((ICachedDataProvider)this.DataHost).StopCaching(this, MemberName);
        }

        private bool IsCached(string MemberName)
        {
            return ((ICachedDataProvider)this.DataHost).IsCached(this, MemberName);
        }

        private void BeginInitialization()
        {
            this.BeginInit();
            this.ActionsPane.BeginInit();

        }

        private void EndInitialization()
        {
            this.ActionsPane.EndInit();
            this.EndInit();
        }

        private void InitializeControls()
        {
            this.ActionsPane = Globals.Factory.CreateActionsPane(null, null, "ActionsPane", "ActionsPane", this);
        }

        private void InitializeComponents()
        {

        }

        private bool NeedsFill(string MemberName)
        {
            return ((ICachedDataProvider)this.DataHost).NeedsFill(this, MemberName);
        }

        protected override void OnShutdown()
        {
            this.ActionsPane.Dispose();
            base.OnShutdown();
        }
        #endregion



        #region Internal methods
        /// <summary>
        /// Delete Risk
        /// </summary>
        internal void DeleteRisk()
        {
            try
            {
                if (Globals.WorkPaperDocument.CheckForCustomizationComplete(true)) { return; }
                string cellDataId = string.Empty;
                string cellDataTokenId = string.Empty;
                WordLibrary.GetSelectedItemIds(this.Application.Selection, ref cellDataId, ref cellDataTokenId);
                string riskDetail = ClientServices.GetRiskDetail(m_TitleID, m_BinderID, this.m_WorkpaperInstanceId, cellDataId, cellDataTokenId);
                RiskDetail tmpRiskDetail = new RiskDetail();
                tmpRiskDetail.Deserialize(riskDetail, true);

                if (tmpRiskDetail != null && !CheckForValidTitle(tmpRiskDetail.RiskLevelType))
                {
                    return;
                }

                bool isDefaultRisk = ClientServices.IsDefaultRisk(m_BinderID, m_TitleID, cellDataTokenId);
                if (isDefaultRisk)
                {
                    MessageBox.Show(ResourceHelper.GetString("Msg_DeleteRisk"), ResourceHelper.GetString("Msg_Caption_Text"));
                    return;
                }

                BinderServices binderServies = new BinderServices();

                #region Access Rights Check
                FlowInfo SourceFlowInfo = tmpRiskDetail.GetSourceData();

                if (SourceFlowInfo != null && !string.IsNullOrEmpty(SourceFlowInfo.WorkpaperInstanceID))
                {
                    if (!BinderServices.IsUserHasCurrentEditorRight(m_BinderID,
                        SourceFlowInfo.WorkpaperInstanceID))
                    {
                        string workpaperIndexAndName = binderServies.GetIndexAndNameOfWorkpaper(m_BinderID, SourceFlowInfo.WorkpaperInstanceID);
                        string errorMessage = ResourceHelper.GetString("Msg_ModifyAssRisk") + Environment.NewLine + workpaperIndexAndName;
                        MessageBox.Show(errorMessage, ResourceHelper.GetString("Msg_Caption_Text"),
                                MessageBoxButtons.OK, MessageBoxIcon.Hand);
                        return;
                    }
                    //Workpaper State Check
                    if (!BinderServices.IsRiskWorkpaperStateForEditing(m_BinderID, m_TitleID, "PRIMARYMAJORCONTAINERLIST", true))
                    {
                        return;
                    }
                }
                else
                {
                    if (tmpRiskDetail.RiskLevelType == RiskType.MajorProgramCompanyLevel || tmpRiskDetail.RiskLevelType == RiskType.MajorProgramReqLevel)
                    {
                        tmpRiskDetail = new MajorProgramComReqRiskDetail();
                        ((MajorProgramComReqRiskDetail)tmpRiskDetail).Deserialize(riskDetail);

                        List<MajorProgramRiskAssociation> impactedMajorProgramList = ((MajorProgramComReqRiskDetail)tmpRiskDetail).MajorProgramRiskAssociationList;

                        string errorMessage = string.Empty;

                        string primaryTitleID = BinderServices.GetPrimaryTitleAmongTitleFamily(m_BinderID, m_TitleID);

                        foreach (MajorProgramRiskAssociation impactedMajorProgram in impactedMajorProgramList)
                        {
                            if (!binderServies.IsBinderContainsKBA502(m_BinderID, primaryTitleID, impactedMajorProgram.Key))
                            {
                                string KBAAErrorMessage = ResourceHelper.GetString("Msg_RiskKBA502NA");
                                MessageBox.Show(KBAAErrorMessage, ResourceHelper.GetString("Msg_Caption_Text"),
                                MessageBoxButtons.OK, MessageBoxIcon.Hand);
                                return;
                            }

                            if (!BinderServices.IsRiskWorkpaperStateForEditing(m_BinderID, primaryTitleID, impactedMajorProgram.Key, true))
                            {
                                return;
                            }

                            if (!binderServies.IsUserHasCurrentEditorRightForKBA502(m_BinderID, m_TitleID, impactedMajorProgram.Key))
                            {
                                string workpaperIndexAndName = binderServies.GetIndexAndNameOfKBA502(m_BinderID, m_TitleID, impactedMajorProgram.Key);

                                errorMessage += workpaperIndexAndName + Environment.NewLine;
                            }
                        }

                        if (!string.IsNullOrEmpty(errorMessage))
                        {
                            MessageBox.Show(ResourceHelper.GetString("Msg_RiskMod") + Environment.NewLine + errorMessage, ResourceHelper.GetString("Msg_Caption_Text"),
                            MessageBoxButtons.OK, MessageBoxIcon.Hand);
                            return;
                        }
                    }
                    else
                    {
                        //Verify whether the user has access right for editing KBAA502 which is gone to be updated
                        if (!binderServies.IsUserHasCurrentEditorRightForKBA502(m_BinderID,
                            m_TitleID, "PRIMARYMAJORCONTAINERLIST"))
                        {
                            string workpaperIndexAndName = binderServies.GetIndexAndNameOfKBA502(m_BinderID, m_TitleID, "PRIMARYMAJORCONTAINERLIST");

                            string errorMessage = ResourceHelper.GetString("Msg_RiskMod") + Environment.NewLine + workpaperIndexAndName;

                            MessageBox.Show(errorMessage, ResourceHelper.GetString("Msg_Caption_Text"),
                                    MessageBoxButtons.OK, MessageBoxIcon.Hand);
                            return;
                        }
                        //Workpaper State Check
                        if (!BinderServices.IsRiskWorkpaperStateForEditing(m_BinderID, m_TitleID, "PRIMARYMAJORCONTAINERLIST", true))
                        {
                            return;
                        }
                    }
                }
                #endregion Access Rights Check

                if (MessageBox.Show(ResourceHelper.GetString("Msg_Delete_Risk"), ResourceHelper.GetString("Msg_Caption_Text"), MessageBoxButtons.YesNo) != DialogResult.Yes)
                {
                    return;
                }

                string result = ClientServices.IsRiskLinkedInProgramSteps(m_BinderID, m_TitleID,
                                m_WorkpaperInstanceId, cellDataId, cellDataTokenId);
                if (!string.IsNullOrEmpty(result))
                {
                    ErrorInfo errorInfo = new ErrorInfo();
                    errorInfo.DeSerialize(result);
                    if (errorInfo.ErrorType != Galdalin.KnowledgeCoach.Interface.ErrorType.NoError)
                    {
                        if (MessageBox.Show(errorInfo.ErrorMessage, ResourceHelper.GetString("Msg_Caption_Text"),
                            MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                            ClientServices.DeleteRisk(m_BinderID, m_TitleID, m_WorkpaperInstanceId, null, null, cellDataTokenId);
                        else
                            return;
                    }
                    else
                    {
                        ClientServices.DeleteRisk(m_BinderID, m_TitleID, m_WorkpaperInstanceId, null, null, cellDataTokenId);
                    }

                }

            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        /// <summary>
        /// Execute Risk Pane controller's editrisk method with the selected risk detail.
        /// </summary>
        internal void EditRisk()
        {
            try
            {
                if (Globals.WorkPaperDocument.CheckForCustomizationComplete(true)) { return; }
                string cellDataId = string.Empty;
                string cellDataTokenId = string.Empty;

                WordLibrary.GetSelectedItemIds(this.Application.Selection, ref cellDataId, ref cellDataTokenId);

                if (string.IsNullOrEmpty(cellDataTokenId))
                    return;

                string riskDetail = ClientServices.GetRiskDetail(m_TitleID, m_BinderID, m_WorkpaperInstanceId, cellDataId, cellDataTokenId);

                if (!string.IsNullOrEmpty(riskDetail))
                {
                    RiskDetail tmpRiskDetail = new RiskDetail();
                    tmpRiskDetail.Deserialize(riskDetail, false);
                    if (tmpRiskDetail != null && !CheckForValidTitle(tmpRiskDetail.RiskLevelType))
                    {
                        return;
                    }
                    Globals.WorkPaperDocument.RiskPaneController.EditRisk(riskDetail);
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }



        /// <summary>
        /// Refresh the Work paper
        /// </summary>
        internal void RefreshWorkpaper(bool bProgramStepRefresh, bool bDiagnosticRefresh)
        {
            using (FunctionTimer funcTimer = new FunctionTimer(this.Name))
            {
                try
                {
                    this.Application.StatusBar = ResourceHelper.GetString("Msg_StartRefreshWpNoitification");

                    EnsureEnteredContentControlSavedToBDS(false);

                    RefreshWorkPaper();

                    if (bProgramStepRefresh && (this.PSPaneHelper != null))
                    {
                        this.PSPaneHelper.RefreshProgramStepPane();
                    }

                    if (bDiagnosticRefresh)
                    {
                        this.DiagnosticPaneController.RefreshDiagnostics();
                    }

                    bool fSelectedRangeNeedUpdate = SelectRangeAfterRefresh();

                    CreateBookMarkControl();

                    if (fSelectedRangeNeedUpdate)
                    {
                        var ret = Galdalin.KnowledgeCoach.Word.BusinessLogic.WordLibrary.GetElementSelectionIDs(this.Application.Selection, Facade);
                        this.WorkpaperHelper.WorkPaperPreRefreshState.LastSelectedTableID = ret.TableID;
                        this.WorkpaperHelper.WorkPaperPreRefreshState.LastSelectedContentControlID = ret.CellID;
                    }

                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                }
            }


        }
        /// <summary>
        /// Adds a risk of the given type through the risk pane and shows the pane.
        /// </summary>
        /// <param name="riskType">Type of the risk to add.</param>
        internal void InsertRisk(RiskType riskType)
        {
            using (FunctionTimer funcTimer = new FunctionTimer())
            {
                try
                {
                    if (Globals.WorkPaperDocument.CheckForCustomizationComplete(true) ||
                        !CheckForValidTitle(riskType))
                    { return; }
                    Globals.WorkPaperDocument.SetInfoToRiskPaneObject();
                    this.m_InfoToRiskPane.RiskType = riskType;

                    Globals.WorkPaperDocument.RiskPaneController.AddRisk(m_InfoToRiskPane);
                    Globals.WorkPaperDocument.RiskPaneController.ShowRiskPane();
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                }
            }
        }


        internal void MarkNA()
        {
            try
            {
                if (Globals.WorkPaperDocument.CheckForCustomizationComplete(true)) { return; }
                if (this.m_CellData == null || this.m_CellData.CellType != TemplateCellType.SignOff)
                {
                    MessageBox.Show(ResourceHelper.GetString("Msg_invalid_function"),
                        ResourceHelper.GetString("Msg_Caption_Text"), MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    return;
                }
                else if (this.Application.Selection.Rows.Count > 1)
                {
                    MessageBox.Show(ResourceHelper.GetString("Msg_SignOffSingleSelection"), ResourceHelper.GetString("Msg_Caption_Text"), MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    return;
                }

                string cellDataId = string.Empty, cellDataTokenId = string.Empty,
                    tableId = string.Empty, rowId = string.Empty;
                WordLibrary.GetSelectedItemIds(this.Application.Selection, ref cellDataId, ref cellDataTokenId, ref tableId);

                if (this.SelectedContentControl != null
                    && this.SelectedContentControl.Tag != null)
                {
                    string selectedcellDataId = WordLibrary.GetCellDataIdFromCellControlTagName(this.SelectedContentControl.Tag);
                    rowId = SignOff(cellDataId, cellDataTokenId, selectedcellDataId,
                                DateTime.Now.ToShortDateString(), false);
                }
                else
                    rowId = SignOff(cellDataId, cellDataTokenId, string.Empty,
                            DateTime.Now.ToShortDateString(), false);

                UpdateSignOffData(cellDataId, cellDataTokenId, tableId, rowId);
                ClearUndoOptions();
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        internal Galdalin.KnowledgeCoach.Interface.TableRFSettingsViewState GetSelectedTableRFViewState()
        {
            try
            {
                TableRFSettingsViewState tblViewState = null;
                if (!string.IsNullOrEmpty(this.SelectedTableId))
                {
                    tblViewState = this.CachedData.RollForwardSettingsViewStateInfo[this.SelectedTableId];

                    if (tblViewState == null)
                    {
                        tblViewState = new Galdalin.KnowledgeCoach.Interface.TableRFSettingsViewState();
                        tblViewState.TableId = this.SelectedTableId;
                        this.CachedData.RollForwardSettingsViewStateInfo.Add(tblViewState);
                    }
                }

                return tblViewState;
            }

            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                throw;
            }
        }

        internal bool IsRiskRowSelected()
        {
            bool isRisk = false;
            try
            {
                string cellID = string.Empty;
                string rowID = string.Empty;
                string riskDetail = null;

                WordLibrary.GetSelectedItemIds(this.Application.Selection, ref cellID, ref rowID);
                if (!string.IsNullOrEmpty(rowID))
                {
                    riskDetail = ClientServices.GetRiskDetail(m_TitleID, m_BinderID, m_WorkpaperInstanceId, cellID, rowID);
                    isRisk = !string.IsNullOrEmpty(riskDetail)
                        && this.Document.Application.Selection.Range.Rows.Count == 1;
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
            return isRisk;
        }

        /// <summary>
        /// This method will fetch the IsEidtable property of the cell as well as the document level protection 
        /// status
        /// </summary>
        /// <returns>true if paste operation allowed
        ///          false otherwise</returns>
        internal bool PasteAllowed()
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

        internal bool PateUnFormattedText()
        {
            try
            {
                this.Application.Selection.Range.PasteAndFormat(WdRecoveryType.wdFormatPlainText);
                return true;
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
            return true;
        }


        internal void GetEngagementInformation()
        {
            try
            {
                CommonFunctions.LoggedInUserID = ClientServices.GetEngagementInformation("loggedinuserid");
                CommonFunctions.LoggedComputerName = ClientServices.GetEngagementInformation("logoncomputername");
                CommonFunctions.IsSharedFileRoom = CommonFunctions.GetBoolSafely(ClientServices.GetEngagementInformation("issharedfileroom"), false);
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }


        private bool IsSelectedTable(WordTable table)
        {
            return table.ElementBookmark.Name.ToUpper() == m_selectedTableID.ToUpper();
        }

        private static bool IsRefreshResearch { get; set; }
        #endregion
        #endregion
    }
}
