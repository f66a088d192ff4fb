/*
 * Restores the Word selection after a workpaper refresh, registers the document with the risk, tip
 * and diagnostic panes, handles drill-downs from those panes, and keeps track of the content
 * control the user enters or leaves. The pieces share state on the document:
 * SelectedContentControl, m_CellData, m_lastContentControlText,
 * GlobalVariables.CellDataElementSelectionIDs and WorkpaperHelper.WorkPaperPreRefreshState.
 * SetGlobalDataForTheCell writes the selected row bookmark and control IDs into the pre-refresh
 * state, and SelectRangeAfterRefresh later reads them to find the same control again by bookmark
 * and tag. The exit handlers clear the selected control and cell data through SetStateOnExit, and
 * the pane Info objects are built once and then reused.
 */
namespace Galdalin.KnowledgeCoach.Word
{
    using Microsoft.Office.Interop.Word;
    using Galdalin.CommonLibrary.Tracing;
    using Galdalin.KnowledgeCoach.ControlLibrary;
    using Galdalin.KnowledgeCoach.Interface;
    using Galdalin.KnowledgeCoach.OpenXMLWordRenderer;
    using Galdalin.KnowledgeCoach.Services;
    using System;
    using System.IO;

    public sealed partial class WorkPaperDocument : IRefreshableWorkpaper, Galdalin.KnowledgeCoach.Interface.IWorkpaper, BusinessLogic.IWorkpaperUI, Galdalin.KnowledgeCoach.ControlLibrary.IWorkPaperData
    {
        /// <summary>
        /// function to handle wordpaper refresh.For other explanaion please see parent RefreshableWorkPaper
        /// </summary>
        /// <returns>
        /// true if the selection was restored; otherwise
        /// false.
        /// </returns>
        private bool SelectRangeAfterRefresh()
        {
            // Starts false and is set true only on the paths that record a successful reselection.
            // The finally block clears SelectedContentControl whenever it is still false.
            bool selectionCompleted = false;

            try
            {
                // When no pre-refresh selection is needed, only the table caret step runs and the
                // method returns true even if no table was selected. This early return happens in
                // the first try, so the finally block that clears SelectedContentControl does not
                // run on this path.
                if (!WorkpaperHelper.WorkPaperPreRefreshState.PrerefreshSelectionRequired)
                {
                    // Word collections are 1-based, so Tables[1] is the first table that the
                    // selection touches.
                    if (this.Application.Selection.Tables.Count > 0)
                    {
                        // Word's interop Range method takes its start and end by ref object, so
                        // the offset is held in an object variable.
                        object objectRange = -1;
                        // Places the caret one character before the first table in the selection,
                        // so after a refresh the cursor sits just outside the table instead of
                        // inside a cell. If the table begins at offset 0, the caret is placed at offset 0.
                        objectRange = Math.Max(0, this.Application.Selection.Tables[1].Range.Start - 1);
                        // The same value is passed as start and end, so the range is collapsed and
                        // Select places an insertion point without highlighting text. For example,
                        // a table starting at offset 120 gives a caret at 119.
                        var range = this.Range(ref objectRange, ref objectRange);
                        range.Select();
                    }
                    return true;
                }
            }
            catch (Exception ex)
            {
                // Failures in this first stage are logged and rethrown to the caller. In the
                // restoration stage below they are logged and swallowed instead.
                GaldalinTrace.WriteException(ex);
                throw;
            }

            try
            {
                // A row insertion takes priority over the other cases. SelectRangeIfRowInserted
                // receives the current flag and returns it updated, and a true result skips every
                // later restoration step.
                if (WorkpaperHelper.WorkPaperPreRefreshState.IsRowInserted)
                {
                    selectionCompleted = SelectRangeIfRowInserted(selectionCompleted);
                }
                if (!selectionCompleted)
                {
                    try
                    {
                        /******* Start *** is modified for CR#B-10334 SP2 *************************/
                        if (!WorkpaperHelper.WorkPaperPreRefreshState.IsRowDeleted)
                        {
                            // An update is handled differently depending on whether the updated
                            // row is the row that was selected before the refresh.
                            if (WorkpaperHelper.WorkPaperPreRefreshState.IsRowUpdated)
                            {
                                // Both IDs are trimmed and upper-cased, and EndsWith lets an
                                // updated ID that carries extra leading text still match. For
                                // example, "T1_row7" and " ROW7" compare as "T1_ROW7" ending with
                                // "ROW7", which counts as the same row.
                                if (WorkpaperHelper.WorkPaperPreRefreshState.LastUpdatedRowID.Trim().ToUpper().EndsWith(WorkpaperHelper.WorkPaperPreRefreshState.LastSelectedRowID.Trim().ToUpper()))
                                {
                                    // This is the only update branch that records its result.
                                    // Where SelectContentControlAfterRefresh is called elsewhere,
                                    // its return value is not stored, so selectionCompleted stays
                                    // false and the finally block clears SelectedContentControl.
                                    selectionCompleted = SelectContentControlFromPreviousRefresh();
                                    GaldalinTrace.WriteLine("ROW UPDATED! :" + selectionCompleted.ToString());
                                }
                                else
                                {
                                    // The flag is set before the lookup, so it is already in
                                    // effect while the other row's control is being selected.
                                    this.doNotShowFloatie = true;
                                    SelectContentControlAfterRefresh();
                                }
                            }
                            else
                            {
                                // If nothing changed in the rows and the control held from before
                                // the refresh is still referenced, it is re-entered directly
                                // without a lookup.
                                if (SelectedContentControl != null)
                                {
                                    try
                                    {
                                        // Project and Select floatie items are excluded here. For
                                        // Project nothing happens in this block, so
                                        // selectionCompleted stays false.
                                        if (WorkpaperHelper.WorkPaperPreRefreshState.LastSelectedFlotieItem != FlotieItemType.Project && WorkpaperHelper.WorkPaperPreRefreshState.LastSelectedFlotieItem != FlotieItemType.Select)
                                        {
                                            //CMP#227
                                            WorkPaperDocument_ContentControlOnEnter(SelectedContentControl);

                                            // In this path the enter handler runs before the
                                            // selection moves inside the control.
                                            // SelectContentControlFromPreviousRefresh uses the
                                            // opposite order.
                                            BusinessLogic.WordLibrary.SelectInsideContentControl(SelectedContentControl, Facade);
                                            GaldalinTrace.WriteLine("ALREADY SELECTED! :" + selectionCompleted.ToString());
                                            // The flag is set only after both calls return. A
                                            // COMException from either call jumps to the catch and
                                            // leaves the flag false.
                                            selectionCompleted = true;
                                        }
                                        else if (WorkpaperHelper.WorkPaperPreRefreshState.LastSelectedFlotieItem == FlotieItemType.Select)
                                        {
                                            this.doNotShowFloatie = true;
                                            SelectContentControlAfterRefresh();
                                        }
                                    }
                                    catch (System.Runtime.InteropServices.COMException cex)
                                    {
                                        // The held control could not be used, so the control is
                                        // looked up again by its saved bookmark and tag. The
                                        // result of that fallback is not recorded.
                                        GaldalinTrace.WriteException(cex);
                                        SelectContentControlFromPreviousRefresh();
                                    }
                                }
                                else if (WorkpaperHelper.WorkPaperPreRefreshState != null
                                    && !string.IsNullOrEmpty(WorkpaperHelper.WorkPaperPreRefreshState.LastSelectedContentControlID)
                                    && !string.IsNullOrEmpty(WorkpaperHelper.WorkPaperPreRefreshState.LastSelectedBookmarkID))
                                {
                                    // There is no held control, so the saved row bookmark and
                                    // control IDs are the only way to find the control again. Both
                                    // IDs must be non-empty.
                                    SelectContentControlFromPreviousRefresh();
                                }
                            }
                        }
                        else if (WorkpaperHelper.WorkPaperPreRefreshState.IsRowDeleted)
                        {
                            // After a row deletion, the lookup by saved bookmark and tag runs
                            // without the enter handler.
                            this.doNotShowFloatie = true;
                            SelectContentControlAfterRefresh();


                        }
                        /******* END **********************************************************/
                    }
                    catch (System.Runtime.InteropServices.COMException cex)
                    {
                        // COM failures during restoration are logged only. The outer catch does
                        // the same for any other exception, so this second stage never throws.
                        GaldalinTrace.WriteException(cex);
                    }
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
            finally
            {
                // This runs on every exit from the restoration stage, including after a swallowed
                // exception.
                if (selectionCompleted == false)
                {
                    /*Reset the SelectedContentControl when ,Control selection is not done Even SelectRangeAfterRefresh function called yet */
                    SelectedContentControl = null;
                }
            }
            return selectionCompleted;
        }

        /// <summary>
        /// Finds the bookmark named by LastSelectedBookmarkID, then searches only that bookmark's
        /// range for the control whose tag matches LastSelectedContentControlID, and puts the
        /// selection inside it. It returns true only when both lookups succeed. It does not check
        /// the floatie item type and does not call the enter handler, and any exception is logged
        /// and returns false.
        /// </summary>
        private bool SelectContentControlAfterRefresh()
        {
            // The timer is disposed when the using block ends, on both return paths.
            using (FunctionTimer selectContFunctionTimer = new FunctionTimer())
            {
                try
                {
                    // A null bookmark means the saved row no longer exists in the document, and
                    // the method falls through to false.
                    Bookmark bk = BusinessLogic.WordLibrary.GetBookmarkbyName(this.Bookmarks, WorkpaperHelper.WorkPaperPreRefreshState.LastSelectedBookmarkID);
                    if (bk != null)
                    {
                        ContentControl contentControl = BusinessLogic.WordLibrary.GetContentControlByTag(bk.Range.ContentControls, WorkpaperHelper.WorkPaperPreRefreshState.LastSelectedContentControlID);
                        if (contentControl != null)
                        {
                            BusinessLogic.WordLibrary.SelectInsideContentControl(contentControl, Facade);
                            return true;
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
        /// Uses the same bookmark-then-tag lookup as SelectContentControlAfterRefresh, but skips
        /// Project and Select floatie items and calls the enter handler after selecting. Returns
        /// true only when the control was found and both calls completed. Exceptions are logged and
        /// return false.
        /// </summary>
        private bool SelectContentControlFromPreviousRefresh()
        {
            using (FunctionTimer selectContFunctionTimer = new FunctionTimer())
            {
                try
                {
                    if (WorkpaperHelper.WorkPaperPreRefreshState.LastSelectedFlotieItem != FlotieItemType.Project && WorkpaperHelper.WorkPaperPreRefreshState.LastSelectedFlotieItem != FlotieItemType.Select)
                    {
                        Bookmark bk = BusinessLogic.WordLibrary.GetBookmarkbyName(this.Bookmarks, WorkpaperHelper.WorkPaperPreRefreshState.LastSelectedBookmarkID);
                        if (bk != null)
                        {
                            ContentControl contentControl = BusinessLogic.WordLibrary.GetContentControlByTag(bk.Range.ContentControls, WorkpaperHelper.WorkPaperPreRefreshState.LastSelectedContentControlID);
                            if (contentControl != null)
                            {
                                // fix for issue#B-09548
                                // contentControl OnEnter event is not getting called
                                BusinessLogic.WordLibrary.SelectInsideContentControl(contentControl, Facade);

                                //CMP#227
                                WorkPaperDocument_ContentControlOnEnter(contentControl);

                                return true;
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
        #region "Drill Down selection"

        /// <summary>
        /// Makes sure a drilled-to control can be selected. An empty, unlocked control first gets a
        /// single space, and then the whole first paragraph of the control's range is selected. A
        /// locked empty control is left empty. Exceptions are logged and swallowed.
        /// </summary>
        internal void SelectInsideContentControlForDrill(Microsoft.Office.Interop.Word.ContentControl contentControl)
        {
            // The control's tag is given to the timer, which ties the measurement to this control.
            using (FunctionTimer functionTimer = new FunctionTimer(contentControl.Tag))
            {
                try
                {
                    // fix for issue#14380
                    // CC doesn't get selected on drill
                    string sContentControleText = contentControl.Range.Text;
                    // IsNullOrEmpty covers both a null and an empty Range.Text. The LockContents
                    // check keeps text out of controls whose contents are locked.
                    if (string.IsNullOrEmpty(sContentControleText) && !contentControl.LockContents)
                    {
                        BusinessLogic.WordLibrary.SetText(contentControl.Range, " ");
                    }

                    var range = contentControl.Range;
                    int lastCharinRange = range.End;

                    // Paragraphs is 1-based, so this selects the paragraph holding the start of
                    // the control. That paragraph can extend beyond the control itself.
                    contentControl.Range.Paragraphs[1].Range.Select();
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                }
            }
        }

        #endregion

        #region "Risk Pane interaction"
        /// <summary>
        ///  Function to identify if risk pane is visible or not, 
        ///  to decide whether dataentry pane is to visible or not
        /// </summary>
        /// <returns></returns>
        public bool IsRiskPaneVisible()
        {
            // Returns false without touching RiskPaneController until RegisterDocumentInRiskAddin
            // has set bRiskAddinRegistered. Any exception also yields false.
            try
            {
                if (!this.bRiskAddinRegistered)
                {
                    return false;
                }
                return this.RiskPaneController.IsRiskPaneVisible();
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
            return false;
        }
        public bool IsShowProgramStepPane()
        {
            return this.bShowProgramStepPane;
        }
        /// <summary>
        /// CMP#218
        /// checks whether the last accessed cell contains flotie or not.
        /// </summary>
        /// <returns>true if last accessed cell contains flotie</returns>
        private bool ContainsFlotie()
        {
            // True only when cell data exists and its ListData has at least one entry. A null
            // m_CellData, as left by SetStateOnExit, gives false.
            try
            {
                if (m_CellData != null)
                {
                    return (m_CellData.ListData != null) && (m_CellData.ListData.Count > 0);
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
            return false;
        }

        /// <summary>
        /// CMP#218
        /// updates the selected PS data of the program step pane.
        /// </summary>
        /// <param name="psSelectedListXML">updated xml</param>
        public void UpdateProgramStepPaneDataFromWorkpaper(string psSelectedListXML)
        {
            // Validates the program step selection on the server before saving. If the check
            // fails, the user must confirm with OK before the data is saved. Cancel refreshes the
            // pane instead, which shows the current data again and saves nothing.
            using (FunctionTimer functionTimer = new FunctionTimer())
            {
                try
                {
                    // If the check passes, the condition below short-circuits and no message box
                    // is shown.
                    bool bCheckPSXML = ClientServices.CheckProgramSteps(m_BinderID, m_WorkpaperInstanceId, psSelectedListXML);

                    if (bCheckPSXML || (!bCheckPSXML && KCMessageBox.Show(ResourceHelper.GetString("Msg_DeletePs_Warning"), ResourceHelper.GetString("Msg_Caption_Text"), System.Windows.Forms.MessageBoxButtons.OKCancel) == System.Windows.Forms.DialogResult.OK))
                    {
                        ClientServices.UpdateProgramStepPaneData(m_BinderID, m_WorkpaperInstanceId, psSelectedListXML);
                    }
                    else
                    {
                        this.PSPaneHelper.RefreshProgramStepPane();
                    }
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                }
            }

        }

        #endregion

        #region "Risk Pane registartion"

        private void SetInfoToRiskPaneObject()
        {
            try
            {
                // The first call builds the object and passes m_TitleID and m_WorkpaperInstanceId
                // twice, so the working title starts as this title. Later calls refresh only the
                // binder type, working title and working workpaper instance.
                if (m_InfoToRiskPane == null)
                {
                    m_InfoToRiskPane = new InfoToRiskPane(m_BinderID, m_TitleID, RiskType.Workpaper, m_WorkpaperInstanceId,
                        this.Path, BinderServices.GetBinderType(m_BinderID), this.m_TitleData.Type, WorkpaperRenderType.Normal,
                        m_TitleID, m_WorkpaperInstanceId);
                }
                else
                {
                    m_InfoToRiskPane.BinderType = BinderServices.GetBinderType(m_BinderID);
                    m_InfoToRiskPane.WorkingTitleID = BinderServices.GetPrimaryTitleAmongTitleFamily(m_BinderID, m_TitleID);
                    // The comparison trims and ignores case. When another title in the family is
                    // primary, the working workpaper becomes that title's core workpaper;
                    // otherwise it stays this workpaper.
                    if (m_InfoToRiskPane.WorkingTitleID.Trim().ToUpper() != m_TitleID.Trim().ToUpper())
                    {
                        m_InfoToRiskPane.WorkingWorkpaperInstanceID = BinderServices.GetCoreWorkpaperFromPrimaryTitleAmongTitleFamily(m_BinderID, this.m_TitleID);
                    }
                    else
                    {
                        m_InfoToRiskPane.WorkingWorkpaperInstanceID = m_WorkpaperInstanceId;
                    }
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }



        private void SetInfoToTipPaneObject()
        {
            try
            {
                if (m_InfoToTipPane == null)
                {
                    // The binder type comes from the risk pane info when that already exists,
                    // avoiding a service call. The tip info is created once and never refreshed
                    // after that.
                    BinderType binderType = m_InfoToRiskPane != null ? m_InfoToRiskPane.BinderType : BinderServices.GetBinderType(m_BinderID);
                    m_InfoToTipPane = new InfoToTipPane(m_BinderID, m_TitleID, m_WorkpaperInstanceId,
                        this.Path, binderType, this.m_TitleData.Type);
                }
                // CMP#347
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }

        }

        private void SetInfoToDiagnosticPaneObject()
        {
            try
            {
                if (m_InfoToDiagnosticPane == null)
                {
                    // Built once, like the tip pane info, reusing the risk info's binder type when
                    // it is available.
                    BinderType binderType = m_InfoToRiskPane != null ? m_InfoToRiskPane.BinderType : BinderServices.GetBinderType(m_BinderID);
                    m_InfoToDiagnosticPane = new InfoToDiagnosticPane(m_BinderID, m_TitleID, m_WorkpaperInstanceId,
                        this.Path, binderType, this.m_TitleData.Type);
                }
                // CMP#347
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }

        }

        // CMP#218
        private void SetInfoToProgramStepPaneObject()
        {
            try
            {
                if (m_InfoToProgramStepPane == null)
                {
                    BinderType binderType = m_InfoToRiskPane != null ? m_InfoToRiskPane.BinderType : BinderServices.GetBinderType(m_BinderID);
                    // Unlike the tip and diagnostic info, the program step info also carries
                    // strWorkpaperAuditarea.
                    m_InfoToProgramStepPane = new InfoToProgramStepPane(m_BinderID, m_TitleID,
                        m_WorkpaperInstanceId, this.Path, binderType, this.m_TitleData.Type, this.strWorkpaperAuditarea);
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }

        }
        /// <summary>
        /// Check whether the current workpaper is AUD type workpaper and supports PCAOB
        /// </summary>
        /// <returns>True if its AUD type workpaper</returns>
        private bool IsWorkPaperAUDType()
        {
            try
            {
                // The only test is whether strWorkpaperAuditarea is non-empty. No other workpaper
                // property is checked.
                if (!string.IsNullOrEmpty(strWorkpaperAuditarea))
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

        private void RegisterDocumentInDiagnosticAddin()
        {
            using (FunctionTimer diagnosticFunctionTimer = new FunctionTimer())
            {
                try
                {
                    // The controller is created once and bound to the Word facade. Registration
                    // itself runs on every call, and the flag is set only if RegisterDiagnostic
                    // returns without throwing.
                    if (this.DiagnosticPaneController == null)
                    {
                        this.DiagnosticPaneController = new DiagnosticPaneController();
                        this.DiagnosticPaneController.Word = Facade;
                    }
                    SetInfoToDiagnosticPaneObject();
                    this.DiagnosticPaneController.RegisterDiagnostic(m_InfoToDiagnosticPane, this.DocumentCommands);
                    this.bDiagnosticAddinRegistered = true;
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                }
            }
        }
        private void RegisterDocumentInKCAddin()
        {
            using (FunctionTimer tipFunctionTimer = new FunctionTimer())
            {
                try
                {
                    // Follows the same pattern as the diagnostic registration: a lazy controller,
                    // registration on every call, and the flag set only after success.
                    if (this.TipPaneController == null)
                    {
                        this.TipPaneController = new TipPaneController();
                        this.TipPaneController.Word = Facade;
                    }
                    SetInfoToTipPaneObject();
                    this.TipPaneController.RegisterTip(m_InfoToTipPane, this.DocumentCommands);
                    this.bTipsAddinRegistered = true;
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                }
            }
        }
        /// <summary>
        /// Registers at most once. A failed attempt leaves bRiskAddinRegistered false, so the next
        /// call builds a new controller and tries again.
        /// </summary>
        private void RegisterDocumentInRiskAddin()
        {
            using (FunctionTimer riskFunctionTimer = new FunctionTimer())
            {
                try
                {
                    // CMP#217
                    if (!this.bRiskAddinRegistered)
                    {
                        // The info object must exist before RegisterRisk, because it is passed in
                        // on the next lines.
                        SetInfoToRiskPaneObject();
                        m_riskPaneController = new RiskPaneController();
                        m_riskPaneController.Word = Facade;
                        m_riskPaneController.RegisterRisk(m_InfoToRiskPane, this.DocumentCommands);
                        this.bRiskAddinRegistered = true;
                    }
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                }
            }
        }
        #endregion
        #region "PCAOB LINK click"
        /// <summary>
        /// Passes the pane's drill-down data to ExecuteDrillDownAction with an empty string as the
        /// second argument. Null arguments are ignored, and exceptions are logged.
        /// </summary>
        public void RiskDrillDown(RiskEventArgs refreshargs)
        {
            using (FunctionTimer riskFunctionTimer = new FunctionTimer())
            {
                try
                {
                    if (refreshargs != null)
                    {
                        BusinessLogic.WordLibrary.ExecuteDrillDownAction(Facade, string.Empty, refreshargs.DrillDownActionData);
                    }
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                }
            }
        }
        public void DiagnosticMouseDoubleClick(DiagnosticEventArgs args)
        {
            using (FunctionTimer riskFunctionTimer = new FunctionTimer())
            {
                try
                {
                    if (args != null)
                    {

                        // The match is exact and case-sensitive. Only this diagnostic type opens
                        // the risk in the risk pane; every other type falls through to a document
                        // drill-down.
                        if (args.DiagnosticType == "Risk Incomplete")
                        {
                            // Only the first drill-down entry is used. An empty list throws here,
                            // and the outer catch logs it.
                            string rowGuid = args.DrillDownActionData.DrillDownInfoList[0].RowId;
                            if (!string.IsNullOrEmpty(rowGuid))
                            {
                                // Fetches the risk as XML using the table ID and row GUID of that
                                // first entry.
                                string strXMLRiskData = ClientServices.GetRiskDetail(this.m_TitleID, this.m_BinderID, this.m_WorkpaperInstanceId, args.DrillDownActionData.DrillDownInfoList[0].TableId, rowGuid);
                                var riskDetail = new RiskDetail();
                                if (!string.IsNullOrEmpty(strXMLRiskData))
                                {
                                    riskDetail.Deserialize(strXMLRiskData, false);
                                    // Refreshes the shared risk info and resets its RiskType to
                                    // Workpaper each time. This way AddRisk receives that type
                                    // even if the shared object was changed elsewhere.
                                    Globals.WorkPaperDocument.SetInfoToRiskPaneObject();
                                    Globals.WorkPaperDocument.m_InfoToRiskPane.RiskType = RiskType.Workpaper;// Line added as a defecfix for ID 13681
                                    this.RiskPaneController.AddRisk(Globals.WorkPaperDocument.m_InfoToRiskPane);
                                    this.RiskPaneController.LocateRiskInPane(riskDetail, rowGuid);
                                }


                            }
                            // Returns whether or not a risk was found, so a "Risk Incomplete"
                            // click never triggers a document drill-down.
                            return;
                        }
                        var drillDownActionData = args.DrillDownActionData;
                        foreach (var drillDownInfo in drillDownActionData.DrillDownInfoList)
                        {
                            // Every entry is stamped with this workpaper's instance ID, so the
                            // drill-down resolves against this document.
                            drillDownInfo.WorkpaperInstanceId = this.m_WorkpaperInstanceId;
                        }


                        BusinessLogic.WordLibrary.ExecuteDrillDownAction(Facade, string.Empty, args.DrillDownActionData);
                    }
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                }
            }
        }
        /// <summary>
        ///  CMP#217
        /// </summary>
        /// <param name="isEnabled"></param>
        public void EnableDisableRiskButton(bool isEnabled)
        {
            // Stores the state in isEdit and asks the ribbon to refresh the delete-risk button and
            // re-query its controls. When there is no ribbon, isEdit is left unchanged too.
            try
            {
                if (this.m_kcRibbon != null)
                {
                    isEdit = isEnabled;
                    this.m_kcRibbon.InvalidateDeleteRiskButton(isEnabled);
                    this.m_kcRibbon.invalidateRibbon();
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }
        #endregion
        #region Enterintg content control events

        /// <summary>
        /// sets the contentControl object and the dependent objects
        /// </summary>
        /// <param name="contentControl">current ContentControl Selected Or Entered</param>
        private void SetGlobalVariables(ContentControl contentControl)
        {
            // Records the entered control. Its text is captured only when no control is already
            // marked as entered. Then the row bookmark and the cell data are refreshed.
            try
            {
                this.SelectedContentControl = contentControl;
                if (!this.GlobalVariables.ContentControlentered)
                {
                    string strCCText = contentControl.Range.Text;


                    // When the focused control has no text, a control whose trimmed text is one
                    // character is treated as empty. For example, text "x" counts as empty here.
                    if (string.IsNullOrEmpty(FocusedContentControl.Text))
                    {
                        if (contentControl.Range != null && contentControl.Range.Text != null)
                        {
                            if (contentControl.Range.Text.Trim().Length == 1)
                            {
                                strCCText = string.Empty;
                            }
                        }
                    }

                    if (!string.IsNullOrEmpty(strCCText))
                    {
                        //Fix for Issue#B-15404( #7941 SubIssue) - 2058 Workpaper_HowTo: Formatted Textbox is not retained after signoff
                        //Call this function to tipically retrieve the textbox Data if it contains text
                        //as p unit does not work for textbox as it only returns 1 and same is the cause of issue.
                        m_lastContentControlText = BusinessLogic.WordLibrary.GetValueFromTextRange(contentControl);
                    }
                    else
                    {
                        m_lastContentControlText = string.Empty;
                    }
                }

                // Read from the current Word selection rather than from contentControl, so the
                // selection must already be inside the control.
                m_selectedRowBookmarkID = BusinessLogic.WordLibrary.GetRowBookmarkIDFromSelection(this.Application.Selection.Bookmarks);
                //Sets CellData and Other IDs to globalvariables CellDataElementSelectionIDs
                SetGlobalDataForTheCell(contentControl);
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        /// <summary>
        /// returns false if the control is to be locked
        /// </summary>
        /// <param name="contentControl"></param>
        /// <returns></returns>
        private bool SetlockStateAndCheckAllowEnter(ContentControl contentControl)
        {
            // Returns false when the control has been fully locked and must not be entered.
            // Exceptions are logged and return true.
            try
            {
                //cmp#496
                //SetReadOnly state for CC based on licence and Role Status

                if (SelectedTableType == TemplateTableType.SignOff && m_CellData != null)
                {
                    // Signoff and program step cells in a signoff table are locked when the
                    // ReviewNotes licence check fails.
                    if (m_CellData.CellType == TemplateCellType.Signoff || m_CellData.CellType == TemplateCellType.ProgramStep)
                    {
                        if (!Galdalin.KnowledgeCoach.Interface.Factory.GetLicenceCheck().IsLicenceAvailable(KCLicenceCheckModule.ReviewNotes, true))
                        {
                            contentControl.LockContentControl = true;
                            contentControl.LockContents = true;
                            return false;
                        }
                    }
                }
                if (m_CellData != null)
                {
                    //Cell Type code updated for CmP#297,
                    if (m_CellData.CellType == TemplateCellType.ReadOnlyCell)
                    {
                        // Read-only cells are locked in both ways, whatever their IsEditable
                        // value.
                        contentControl.LockContentControl = true;
                        contentControl.LockContents = true;
                        return false;
                    }

                    //Cell Type code updated for CmP#297,
                    contentControl.LockContentControl = true;
                    // In Word, LockContentControl stops the control from being deleted, and
                    // LockContents stops its text from being edited. So every cell with data is
                    // kept from deletion, and only editable cells stay writable.
                    contentControl.LockContents = !m_CellData.IsEditable;



                }
                else
                {
                    // Without cell data only the contents are locked, and LockContentControl keeps
                    // its current value.
                    contentControl.LockContents = true;   //to set the parent stage into read only
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
            return true;
        }

        /// <summary>
        /// saves the text to database and updates the element
        /// </summary>
        private void UpdateCellTextBackfromBDS()
        {
            // Writes m_CellData.Text into the selected control and stores it as the last control
            // text, then pushes it into the owning table element. It needs SelectedContentControl
            // and m_CellData to be non-null; otherwise the exception is logged.
            using (FunctionTimer contentControlExitFunctionTimer = new FunctionTimer())
            {
                try
                {
                    /**update Content Control Text*/
                    Galdalin.KnowledgeCoach.Word.BusinessLogic.WordLibrary.SetText(SelectedContentControl.Range, m_CellData.Text);
                    // Keeps the last-known text equal to what was just written, so a later
                    // comparison sees no change.
                    m_lastContentControlText = m_CellData.Text;

                    if (SelectedElement == null)
                    {
                        // When no element is selected, it is found from the selection's table
                        // bookmark, comparing names case-insensitively. If no table matches, Find
                        // returns null and the cast call below fails into the catch.
                        ElementSelection selection = BusinessLogic.WordLibrary.GetElementSelectionIDs(this.Application.Selection, Facade);
                        BusinessLogic.WordTable table = this.TableList.Find(table_ =>
                        {
                            return table_.ElementBookmark.Name.ToUpper() == selection.TableBookMarkID.ToUpper();
                        });
                        this.SelectedElement = table;
                    }
                    ((BusinessLogic.WordTable)SelectedElement).UpdateCellText(m_selectedRowBookmarkID, SelectedContentControl.Tag.ToString(), m_CellData.Text, false);
                    GaldalinTrace.WriteLine("Cell text is not matching with last control text, Cell Text: " + m_CellData.Text);

                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                }
            }
        }

        /// <summary>
        /// Sets Id's mainly table, element,cell
        /// </summary>
        /// <param name="CellID">CellId to set data(8 digit GUID)</param>
        /// <param name="contentControl"></param>
        private void SetGlobalDataForTheCell(string CellID, ContentControl contentControl)
        {
            // Each call builds a new CellElementSelection, and m_CellData and
            // previousSelectedCellData both take its VolatileCellData, even when that is null.
            try
            {
                this.GlobalVariables.CellDataElementSelectionIDs = new CellElementSelection(contentControl, Facade);
                m_CellData = this.GlobalVariables.CellDataElementSelectionIDs.VolatileCellData;

                if (m_CellData != null)
                    m_lastContentControlText = m_CellData.Text;
                previousSelectedCellData = m_CellData;
                // These IDs are what the post-refresh lookups read back. LastSelectedBookmarkID
                // names the row bookmark, and LastSelectedContentControlID is passed to
                // GetContentControlByTag.
                if (WorkpaperHelper.WorkPaperPreRefreshState != null)
                {   //  Save workpaper version state
                    WorkpaperHelper.WorkPaperPreRefreshState.LastSelectedContentControlID = CellID;
                    WorkpaperHelper.WorkPaperPreRefreshState.LastSelectedBookmarkID = this.GlobalVariables.CellDataElementSelectionIDs.RowBookMarkID;
                    WorkpaperHelper.WorkPaperPreRefreshState.LastSelectedTableBookMarkId = this.GlobalVariables.CellDataElementSelectionIDs.TableBookMarkID;
                    WorkpaperHelper.WorkPaperPreRefreshState.LastSelectedTableID = this.GlobalVariables.CellDataElementSelectionIDs.TableID;
                }

                this.GlobalVariables.CellDataElementSelectionIDs.LogTrace();
                if (m_CellData != null)
                    GaldalinTrace.WriteLine("Cell Value: " + m_CellData.Text);
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        /// <summary>
        /// Sets Id's mainly table, element,cell
        /// </summary>
        /// <param name="contentControl"></param>
        private void SetGlobalDataForTheCell(ContentControl contentControl)
        {
            // The null check sits outside the try, so this ArgumentNullException reaches the
            // caller while other failures are only logged.
            if (contentControl == null) { throw new ArgumentNullException("contentControl"); }

            try
            {
                // The cell ID is derived from the control's tag and is stored as
                // LastSelectedContentControlID.
                string cellId = BusinessLogic.WordLibrary.GetCellDataIdFromCellControlTagName(contentControl.Tag);
                SetGlobalDataForTheCell(cellId, contentControl);
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }
        /// <summary>
        /// Handles only cells whose type is ReadOnlyCell: it resets the selection state and returns
        /// true. For any other cell, for null cell data or after an exception, it returns false.
        /// </summary>
        private bool OnExitSignoffCell(ContentControl contentControl)
        {
            try
            {
                if (m_CellData != null && (m_CellData.CellType == TemplateCellType.ReadOnlyCell))
                {
                    SetStateOnExit();

                    return true;
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
            return false;
        }

        private void ProcessKTInfoXML()
        {
            // If the control still shows the raw KTInfoXML string, it is replaced with the cell
            // text. This method has no try block, so exceptions from the comparison or the update
            // reach the caller.
            if (m_CellData != null && !string.IsNullOrEmpty(m_CellData.KTInfoXML) && m_CellData.KTInfoXML == this.SelectedContentControl.Range.Text)
            {
                this.UpdateCellTextBackfromBDS();
            }
        }
        /// <summary>
        /// Handles an exit when no control is marked as entered and none is selected. It adopts the
        /// exiting control, rebuilds its cell data and returns true. Exceptions also return true,
        /// and false means the case did not apply.
        /// </summary>
        private bool OnExitingRepeatedly(ContentControl contentControl)
        {
            try
            {
                if ((!this.GlobalVariables.ContentControlentered) && (SelectedContentControl == null))
                {
                    this.SelectedContentControl = contentControl;
                    SetGlobalDataForTheCell(contentControl);

                    // Selects inside the control again only when its ID (trimmed,
                    // case-insensitive) and text match the focused control.
                    if (contentControl.ID.Trim().ToUpper() == FocusedContentControl.ID.Trim().ToUpper() && BusinessLogic.WordLibrary.IsSameRangeText(contentControl.Range, FocusedContentControl.Text))
                    {
                        BusinessLogic.WordLibrary.SelectInsideContentControl(SelectedContentControl, Facade);
                    }
                    var contentControlText = contentControl.Range.Text;
                    if (contentControlText != null && contentControlText.Length > 0)
                    {
                        // Whitespace-only text in an unlocked control is cleared. For example, "
                        // " becomes "".
                        if (contentControlText.Trim() == string.Empty && !contentControl.LockContents)
                        {
                            contentControl.Range.Text = "";
                        }
                    }
                    // UndoClear empties Word's undo stack, so the user cannot undo past this exit.
                    this.Document.UndoClear(); // For CR B-09018
                    return true;
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                return true;
            }
            return false;
        }

        private bool OnExitDataEntryCell(ContentControl contentControl)
        {

            try
            {
                // Applies only to data-entry cells when the Search licence check fails. In that
                // case the data-entry text is restored and the state is reset.
                if ((m_CellData != null) && m_CellData.IsDataEntry && !Factory.GetLicenceCheck().IsLicenceAvailable(KCLicenceCheckModule.Search, true))
                {
                    /*Set the cell text with data entry text before locking - for GaldalinFx issue# B-07753*/
                    if (contentControl.Range.Text != m_CellData.DataEntryText)
                    {
                        BusinessLogic.WordLibrary.SetText(contentControl.Range, m_CellData.DataEntryText);
                    }


                    /*Reset the content Control states*/
                    SetStateOnExit();



                    return true;
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
            return false;
        }


        /// <summary>
        /// Clears the selected control and cell data before refreshing the ribbon, so ribbon
        /// callbacks that run afterwards see no selected cell. If CellDataElementSelectionIDs is
        /// null, the exception is logged after the first two fields are already cleared.
        /// </summary>
        private void SetStateOnExit()
        {
            try
            {
                /**** for #expertsview (card dependant*/
                /*Reset the SelectedContentControl on Exit*/
                this.SelectedContentControl = null;
                m_CellData = null;

                if (m_kcRibbon != null)
                    m_kcRibbon.invalidateRibbon();

                /*Reset the state of signoff cell*/
                this.GlobalVariables.CellDataElementSelectionIDs.Reset();
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }
        #endregion
    }
}
