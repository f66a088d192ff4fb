namespace Galdalin.KnowledgeCoach.VstoFacade
{
    #region USing directives.

    using System;
    using System.ComponentModel;
    using System.Text;
    using Microsoft.Office.Interop.Word;
    using System.Windows.Forms;
    using Galdalin.KnowledgeCoach.ControlLibrary;
    using Galdalin.KnowledgeCoach.DataObjects;
    using Galdalin.KnowledgeCoach.Interface;
    using Galdalin.KnowledgeCoach.OpenXMLWordRenderer;
    using Galdalin.KnowledgeCoach.OpenXMLWordRenderer.Model.WorkPaperElements;
    using Galdalin.KnowledgeCoach.Word;
    using Galdalin.KnowledgeCoach.Word.BusinessLogic;
    using Galdalin.CommonLibrary.Tracing;

    using Galdalin.CommonLibrary;
    using Services = Galdalin.KnowledgeCoach.Services;
    using Galdalin.KnowledgeCoach.ControlLibrary.Risk;
    using Diagnostic.Framework.Infrastructure.Workpaper;
    using Diagnostic.Framework.Infrastructure.Interface;
    using Diagnostic.Framework.Infrastructure.Risk;
    using System.IO;
    using Galdalin.Kc2007.SharedSchema.KcDataEntryEnabler;
    using Microsoft.Office.Tools.Word;

    #endregion



    // This interface own all the communications going out of VstoFacadeWorkPaper.
    /// <summary>
    /// Base Facade implementation class to make interaction with Actual Workpaper Rendering Class
    /// </summary>
    public partial class FacadeWord : IWorkpaperUI, IWorkPaperData, Galdalin.KnowledgeCoach.Interface.IWordCallback, IRefreshableWorkpaper, Galdalin.KnowledgeCoach.Interface.IWorkpaper
    {
        #region Public Methods

        /// <summary>
        /// Select row after refresh if the row selection is found in the workpaper
        /// </summary>
        public bool SelectRangeAfterRefresh()
        {
            bool hadSelectRange = false;                    
            try
            {
                // When the pre-refresh state does not ask for the selection to be restored, the
                // method only moves the caret out of any table and reports success without
                // touching SelectedContentControl.
                if (!WorkpaperHelper.WorkPaperPreRefreshState.PrerefreshSelectionRequired)
                {
                    if (this.WorkPaperDocument.Application.Selection.Tables.Count > 0)
                    {
                        // Places a collapsed range one character before the first table in the
                        // selection, so the caret lands just above the table rather than inside a
                        // cell. If the table starts the document, the caret is left where it is.
                        int tableStart = this.WorkPaperDocument.Application.Selection.Tables[1].Range.Start;
                        if (tableStart > 0)
                        {
                            object index = tableStart - 1;
                            this.WorkPaperDocument.Range(ref index, ref index).Select();
                        }
                    }
                    return true;
                }
              

            }
            catch (Exception exc)
            {
                GaldalinTrace.WriteException(exc);
                // Exceptions from this first block are logged and rethrown, unlike the restore
                // block below, which logs and returns false.
                throw;
            }

            hadSelectRange = false;
            try
            {

                // A row insert is handled first. Only when it could not place the selection do the
                // delete, update and plain-reselect paths run.
                if (WorkpaperHelper.WorkPaperPreRefreshState.IsRowInserted)
                {
                    hadSelectRange = SelectRangeIfRowInserted(hadSelectRange);
                }

                if (!hadSelectRange)
                {
                        try
                        {
                            if (!WorkpaperHelper.WorkPaperPreRefreshState.IsRowDeleted)
                            {
                                if (WorkpaperHelper.WorkPaperPreRefreshState.IsRowUpdated)
                                {
                                    // Compares the row IDs without regard to case or surrounding
                                    // spaces and only checks the ending. The selection is restored
                                    // to the exact previous control only when the updated row ID
                                    // ends with the last selected row ID.
                                    if (WorkpaperHelper.WorkPaperPreRefreshState.LastUpdatedRowID.ToUpper().Trim().EndsWith(WorkpaperHelper.WorkPaperPreRefreshState.LastSelectedRowID.ToUpper().Trim()))
                                    {

                                        hadSelectRange = SelectContentControlFromPreviousRefresh();
                                        GaldalinTrace.WriteLine("ROW UPDATED! :" + hadSelectRange.ToString());
                                    }
                                    else
                                    {
                                        //Floatie not showing up issue fix

                                        this.doNotShowFloatie = true;
                                        SelectContentControlAfterRefresh();
                                    }
                                }
                                else
                                {
                                    if (SelectedContentControl != null)
                                    {
                                        try
                                        {
                                            // Check to see if range has a valid handler before selecting.
                                            if (WorkpaperHelper.WorkPaperPreRefreshState.LastSelectedFlotieItem != FlotieItemType.RiskLink && WorkpaperHelper.WorkPaperPreRefreshState.LastSelectedFlotieItem != FlotieItemType.ProgramStepPane)
                                            {
                                                // Runs the enter handler before selecting inside the
                                                // control, so cell state and lock state are set
                                                // before the caret moves.
                                                WorkPaperDocument_ContentControlOnEnter(SelectedContentControl);
                                                WordLibrary.SelectInsideContentControl(SelectedContentControl, this);
                                                GaldalinTrace.WriteLine("ALREADY SELECTED! :" + hadSelectRange.ToString());
                                                // Set only after both calls succeed. If either
                                                // throws a COMException, the fallback below runs and
                                                // its result is discarded, so the method still
                                                // reports false.
                                                hadSelectRange = true;
                                            }
                                            else if(WorkpaperHelper.WorkPaperPreRefreshState.LastSelectedFlotieItem == FlotieItemType.ProgramStepPane)
                                            {
                                                //Floatie not showing up issue fix
                                                this.doNotShowFloatie = true;
                                                SelectContentControlAfterRefresh();   
                                            }
                                           
                                        }
                                        catch (System.Runtime.InteropServices.COMException ex /*Content control is not active for the selected range*/)
                                        {
                                            GaldalinTrace.WriteException(ex);
                                            SelectContentControlFromPreviousRefresh();
                                        }

                                    }
                                    else
                                    {
                                        // With no live control, the bookmark lookup is tried only
                                        // if both the content control ID and the row bookmark ID
                                        // were recorded. Its result is not assigned, so
                                        // hadSelectRange stays false.
                                        if (WorkpaperHelper.WorkPaperPreRefreshState != null && !string.IsNullOrEmpty(WorkpaperHelper.WorkPaperPreRefreshState.LastSelectedContentControlID) && !string.IsNullOrEmpty(WorkpaperHelper.WorkPaperPreRefreshState.LastSelectedBookmarkID))
                                        {
                                            SelectContentControlFromPreviousRefresh();
                                        }
                                    }
                                }
                            }
                            else if (WorkpaperHelper.WorkPaperPreRefreshState.IsRowDeleted)
                            {
                                //Floatie not showing up issue fix
                                this.doNotShowFloatie = true;
                                SelectContentControlAfterRefresh();
                            }
                        }
                        catch (System.Runtime.InteropServices.COMException ex /*Row not found for the selected row or row is deleted*/)
                        {
                            GaldalinTrace.WriteException(ex);

                        }
          
                   

                }
            }
            catch (Exception exc)
            {
                GaldalinTrace.WriteException(exc);
            }
            finally
            {
                // Any path that did not set hadSelectRange clears the remembered control, even
                // when a fallback selection was made. This keeps a stale COM reference from being
                // reused after the refresh.
                if (!hadSelectRange)
                {
                    SelectedContentControl = null;
                }
            }
            return hadSelectRange;
        }

        /// <summary>
        /// This tries to Select any reference to a ContentControl elemet in the Workpaper Refreshable state,if not it selects first available content control if any.
        /// </summary>
        /// <returns>bool</returns>
        public bool SelectContentControlAfterRefresh()
        {
            using (new FunctionTimer())
            {
                try
                {
                    // Looks up the row bookmark, then the control by its tag inside that row's
                    // range. Bookmarks survive the refresh but control references do not. Returns
                    // false when the row or cell is gone or on any exception.
                    Microsoft.Office.Interop.Word.Bookmark rowBookMark = WordLibrary.GetBookmarkbyName(WorkPaperDocument.Bookmarks, WorkpaperHelper.WorkPaperPreRefreshState.LastSelectedBookmarkID);
                    if (rowBookMark != null)
                    {
                        ContentControl foundControl = WordLibrary.GetContentControlByTag(rowBookMark.Range.ContentControls, WorkpaperHelper.WorkPaperPreRefreshState.LastSelectedContentControlID);

                        if (foundControl != null)
                        {
                            WordLibrary.SelectInsideContentControl(foundControl, this);
                            return true;
                        }
                    }

                }
                catch (Exception exc)
                {
                    GaldalinTrace.WriteException(exc);
                }
                return false;

            }

        }

        /// <summary>
        /// This tries to Select any reference to a ContentControl elemet in the previously refreshed state,
        /// This is being used while opening External Table Links, from the workpaper Environment, Cell and Row
        /// selectiongs are maintained in the WorkPaperRefreshState Context.
        /// </summary>
        /// <returns>bool</returns>
        public bool SelectContentControlFromPreviousRefresh()
        {
            using (new FunctionTimer())
            {
                try
                {
                    //Floatie not showing up issue fix
                    if (WorkpaperHelper.WorkPaperPreRefreshState.LastSelectedFlotieItem != FlotieItemType.RiskLink && WorkpaperHelper.WorkPaperPreRefreshState.LastSelectedFlotieItem != FlotieItemType.ProgramStepPane)
                    {
                        Microsoft.Office.Interop.Word.Bookmark rowBookMark = WordLibrary.GetBookmarkbyName(WorkPaperDocument.Bookmarks, WorkpaperHelper.WorkPaperPreRefreshState.LastSelectedBookmarkID);
                        if (rowBookMark != null)
                        {
                            ContentControl foundControl = WordLibrary.GetContentControlByTag(rowBookMark.Range.ContentControls, WorkpaperHelper.WorkPaperPreRefreshState.LastSelectedContentControlID);

                            if (foundControl != null)
                            {
                                WordLibrary.SelectInsideContentControl(foundControl, this);
                                //Select the paragraph after selecting the control - then you can 
                                //hit the tip button.  Just selecting the content control didn't 
                                //enable the Tip button.
                                WorkPaperDocument_ContentControlOnEnter(foundControl);
                                return true;
                            }
                        }
                    }
                }
                catch (System.Exception exc)
                {
                    GaldalinTrace.WriteException(exc);
                }
                return false;
            }
        }

        /// <summary>
        /// This method takes a Content control as an argument and 
        /// sets the selection to the paragraph of the content control.
        /// If the content control is empty and not locked, a blank is set as its text first.
        /// </summary>
        /// <param name="contentControl"></param>
        public void SelectInsideContentControlForDrill(ContentControl contentControl)
        {
            using (new FunctionTimer(contentControl.Tag))
            {
                try
                {
                    {
                        // An empty, unlocked control gets a single space first, so the paragraph
                        // selected below has content to hold the caret. Locked controls are left
                        // untouched, since setting their text would fail.
                        if (string.IsNullOrEmpty(contentControl.Range.Text) && !contentControl.LockContents)
                        {
                            WordLibrary.SetText(contentControl.Range, " ");
                        }

                        int end = contentControl.Range.End;
                        // Selects the whole first paragraph of the control's range rather than the
                        // control itself.
                        contentControl.Range.Paragraphs[1].Range.Select();
                    }
                }
                catch (System.Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                }
               
            }
        }



        /// <summary>
        /// Check to see whether risk flotie is visible
        /// </summary>
        /// <returns></returns>
        public Boolean IsRiskPaneVisible()
        {
            try
            {
                // The risk pane controller exists only after RegisterDocumentInRiskAddin succeeds.
                // Before that, the pane counts as not visible.
                if (bRiskAddinRegistered)
                    return RiskPaneController.IsRiskPaneVisible();
                else
                    return false;
            }
            catch (System.Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
            return false;
        }

        /// <summary>
        /// Determines whether the program step pane is to be shown for this workpaper.
        /// </summary>
        /// <returns>
        ///   <c>true</c> if the program step pane is to be shown; otherwise, <c>false</c>.
        /// </returns>
        public Boolean IsShowProgramStepPane()
        {
           return this.bShowProgramStepPane;
        }

        /// <summary>
        /// Determines whether the current cell data contains a flotie list.
        /// </summary>
        public Boolean ContainsFlotie()
        {
            try
            {
                if (m_CellData != null)
                {
                    // A null or empty list means the cell has no floatie.
                    return ((m_CellData.ListData != null) && ( m_CellData.ListData.Count>0));
                }
            }
            catch(System.Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
            return false;          
        }

        /// <summary>
        /// Updates the program step pane data from workpaper.
        /// </summary>
        /// <param name="psSelectedListXML">The ps selected list XML.</param>
        public void UpdateProgramStepPaneDataFromWorkpaper(string psSelectedListXML)
        {
            using (new FunctionTimer())
            {
                try
                {

                    //parse the xml and get all the program steps that are selected
                    bool result = Services.ClientServices.CheckProgramSteps(this.m_BinderID, this.m_WorkpaperInstanceId, psSelectedListXML);
                    // When CheckProgramSteps returns false, the user must confirm the delete
                    // warning. Cancel refreshes the pane from stored data instead, so it drops the
                    // unsaved selection.
                    if (result
                        || (result == false && Galdalin.KnowledgeCoach.Interface.KCMessageBox.Show(ResourceHelper.GetString("Msg_DeletePs_Warning"),
                                                                                             ResourceHelper.GetString("Msg_Caption_Text"),
                                                                                             MessageBoxButtons.OKCancel) == DialogResult.OK))
                    {
                        //update the datastore by calling business services
                        Services.ClientServices.UpdateProgramStepPaneData(this.m_BinderID, this.m_WorkpaperInstanceId, psSelectedListXML);
                    }
                    else
                    {
                        PSPaneHelper.RefreshProgramStepPane();
                    }
                }
                catch (System.Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                }
            }
        }

        /// <summary>
        /// This creates the risk object with all the help objects, and it is used to 
        /// register the risk for the first time and to refresh the risk when every time tables are colored.
        /// </summary>
        public void SetInfoToRiskPaneObject()
        {
            try
            {
                // The first call builds the object. Later calls only refresh the binder type and
                // the working title and instance, which may have changed since the tables were
                // last colored.
                if (this.m_InfoToRiskPane == null)
                {
                    this.m_InfoToRiskPane = new InfoToRiskPane(m_BinderID, m_TitleID, RiskType.Account, m_WorkpaperInstanceId, WorkPaperDocument.Path,
                                                               Services.BinderServices.GetBinderType(m_BinderID), this.m_TitleData.Type, WorkpaperRenderType.Word,
                                                               m_TitleID, m_WorkpaperInstanceId);
                }
                else
                {
                    this.m_InfoToRiskPane.BinderType = Services.BinderServices.GetBinderType(m_BinderID);
                    this.m_InfoToRiskPane.WorkingTitleID = Services.BinderServices.GetPrimaryTitleAmongTitleFamily(m_BinderID, m_TitleID);
                    // If the primary title of the family is a different title, risks are worked
                    // against that title's core workpaper. Otherwise they are worked against this
                    // workpaper. Titles are compared without regard to case or spaces.
                    if (this.m_InfoToRiskPane.WorkingTitleID.ToUpper().Trim() != m_TitleID.ToUpper().Trim())
                    {
                        this.m_InfoToRiskPane.WorkingWorkpaperInstanceID = Services.BinderServices.GetCoreWorkpaperFromPrimaryTitleAmongTitleFamily(m_BinderID, m_TitleID);
                    }
                    else
                    {
                        this.m_InfoToRiskPane.WorkingWorkpaperInstanceID = m_WorkpaperInstanceId;
                    }
                }
            }
            catch (System.Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        /// <summary>
        /// This creates the tip object with all the help objects, and it is used to register the Tip for the first time.
        /// </summary>
        public void SetInfoToTipPaneObject()
        {
            try
            {
                if (this.m_InfoToTipPane == null)
                {
                    // Reuses the binder type already held by the risk pane object, when there is
                    // one, to avoid another service call.
                    Galdalin.KnowledgeCoach.Interface.BinderType strBinderType = (this.m_InfoToRiskPane != null) ? this.m_InfoToRiskPane.BinderType : Services.BinderServices.GetBinderType(m_BinderID);
                    this.m_InfoToTipPane = new InfoToTipPane(m_BinderID, m_TitleID, m_WorkpaperInstanceId, WorkPaperDocument.Path, strBinderType, this.m_TitleData.Type);
                }

            }
            catch (System.Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        /// <summary>
        /// Builds the diagnostic pane info once per facade. Later calls keep the first instance
        /// even if the binder type changes.
        /// </summary>
        public void SetInfoToDiagnosticPaneObject()
        {
            try
            {
                if (this.m_InfoToDiagnosticPane == null)
                {
                    Galdalin.KnowledgeCoach.Interface.BinderType strBinderType = (this.m_InfoToRiskPane != null) ? this.m_InfoToRiskPane.BinderType : Services.BinderServices.GetBinderType(m_BinderID);
                    this.m_InfoToDiagnosticPane = new InfoToDiagnosticPane(m_BinderID, m_TitleID, m_WorkpaperInstanceId, WorkPaperDocument.Path, strBinderType, this.m_TitleData.Type);
                }
            }
            catch (System.Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        /// <summary>
        /// Sets the info to program step pane object.
        /// </summary>
        public void SetInfoToProgramStepPaneObject()
        {
            try
            {
                if (this.m_InfoToProgramStepPane == null)
                {
                    Galdalin.KnowledgeCoach.Interface.BinderType strBinderType = (this.m_InfoToRiskPane != null) ? this.m_InfoToRiskPane.BinderType : Services.BinderServices.GetBinderType(m_BinderID);
                    this.m_InfoToProgramStepPane = new InfoToProgramStepPane(m_BinderID, m_TitleID, m_WorkpaperInstanceId, WorkPaperDocument.Path, strBinderType, this.m_TitleData.Type, strWorkpaperAuditarea);
                }

            }
            catch (System.Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        /// <summary>
        /// Determines whether [is work paper AUD type].
        /// </summary>
        /// <returns>
        ///   <c>true</c> if the workpaper has an audit area; otherwise, <c>false</c>.
        /// </returns>
        public bool IsWorkPaperAUDType()
        {
            try
            {
                return !string.IsNullOrEmpty(strWorkpaperAuditarea) ? true : false;                
            }
            catch(System.Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                return false;
            }
        }

        /// <summary>
        /// Registers the document in the diagnostic pane.
        /// </summary>
        public void RegisterDocumentInDiagnosticAddin()
        {
            using (new FunctionTimer())
            {
                try
                {
                    if (this.DiagnosticPaneController == null)
                    { 
                        this.DiagnosticPaneController = new DiagnosticPaneController();
                        this.DiagnosticPaneController.Word = this;
                    }
                    this.SetInfoToDiagnosticPaneObject();
                    // Runs on every call. Only the controller and the info object are reused.
                    this.DiagnosticPaneController.RegisterDiagnostic(this.m_InfoToDiagnosticPane, this.DocumentCommands);
                    this.bDiagnosticAddinRegistered = true;

                }
                catch (System.Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                }
            }
        }

        /// <summary>
        /// Registers the document in the tip pane.
        /// </summary>
        public void RegisterDocumentInKCAddin()
        {
          using (new FunctionTimer())
          {
              try
              {
                  if (TipPaneController == null)
                  {
                      this.TipPaneController = new TipPaneController();
                      this.TipPaneController.Word = this;
                  }

                  this.SetInfoToTipPaneObject();
                  
                  this.TipPaneController.RegisterTip(this.m_InfoToTipPane, this.DocumentCommands);
                  this.bTipsAddinRegistered = true;

              }
              catch (System.Exception ex)
              {
                  GaldalinTrace.WriteException(ex);
              }
          }
        }

        /// <summary>
        /// Register risk pane in initially
        /// This makes call into the risk addin from the  plumbing code
        /// </summary>
        public void RegisterDocumentInRiskAddin()
        {
            using (new FunctionTimer())
            {
                try
                {
                    // Risk registration happens once per facade, and the flag is set only after
                    // RegisterRisk succeeds. A failed attempt can be retried.
                    if (!this.bRiskAddinRegistered)
                    {
                        this.SetInfoToRiskPaneObject();
                        m_riskPaneController = new RiskPaneController();
                        this.m_riskPaneController.Word = this;
                        m_riskPaneController.RegisterRisk(this.m_InfoToRiskPane, this.DocumentCommands);
                        
                        this.bRiskAddinRegistered = true;
                    }

                }
                catch (System.Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                }
            }

        }

        /// <summary>
        /// This handles  the risk double click
        /// </summary>
        /// <param name="refreshargs"></param>
        public void RiskDrillDown(Galdalin.KnowledgeCoach.Interface.RiskEventArgs refreshargs)
        {
            using (new FunctionTimer())
            {
                try
                {
                    if (refreshargs != null)
                    {
                        WordLibrary.ExecuteDrillDownAction(this, string.Empty, refreshargs.DrillDownActionData);
                    }
                }
                catch (System.Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                }
            }
        }

        /// <summary>
        /// This handles  the Diagnostic Mouse double click
        /// </summary>
        /// <param name="args"></param>
        public void DiagnosticMouseDoubleClick(DiagnosticEventArgs args)
        {
            using (new FunctionTimer())
            {
                try
                {
                    if (args != null)
                    {
                        //indeintifying the diagnostic type of risk incomplete, to implement specific drill down action.
                        if (args.DiagnosticType == "Risk Incomplete")
                        {
                           
                            // Only the first drill-down entry is used. An empty list throws here,
                            // and the exception is caught and logged below.
                            string rowId = args.DrillDownActionData.DrillDownInfoList[0].RowId;
                            if (!string.IsNullOrEmpty(rowId))
                            {
                                //GetRiskDetailXML from Business services
                                string riskDetailxml = Services.ClientServices.GetRiskDetail(this.m_TitleID, this.m_BinderID, this.m_WorkpaperInstanceId, args.DrillDownActionData.DrillDownInfoList[0].TableId,rowId);

                                Galdalin.KnowledgeCoach.Interface.RiskDetail riskDetail = new Galdalin.KnowledgeCoach.Interface.RiskDetail();
                                if (!string.IsNullOrEmpty(riskDetailxml))
                                {
                                    //deseria the xml into the object.
                                    riskDetail.Deserialize(riskDetailxml);
                                    //generate tyhe Info to Risk pane object with needed informaiton.
                                    this.SetInfoToRiskPaneObject();
                                    // Risk type is forced to Account before the risk is added,
                                    // because the info object may have been created or changed
                                    // elsewhere.
                                    this.m_InfoToRiskPane.RiskType = RiskType.Account;
                                    RiskPaneController.AddRisk(this.m_InfoToRiskPane);
                                    RiskPaneController.LocateRiskInPane(riskDetail, rowId);
                                }
                            }
                        }
                        else {
                            foreach (DrillDownInfo info in args.DrillDownActionData.DrillDownInfoList)
                            {
                                // Stamps each entry with this workpaper's instance, so the
                                // drill-down resolves against the open document rather than the
                                // instance recorded by the diagnostic.
                                info.WorkpaperInstanceId = m_WorkpaperInstanceId;
                            }
                            WordLibrary.ExecuteDrillDownAction(this, string.Empty, args.DrillDownActionData);
                        }
                    }
                }
                catch (System.Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                }
            }
        }

        /// <summary>
        /// This will enable or disable the risk button
        /// </summary>
        /// <param name="isEnabled"></param>
        public void EnableDisableRiskButton(bool isEnabled)
        {
            try
            {
                if (this.m_kcRibbon != null)
                {
                    // isEdit is updated only while a ribbon exists. Without one, the flag keeps
                    // its previous value.
                    isEdit = isEnabled;
                    this.m_kcRibbon.InvalidateDeleteRiskButton(isEnabled);
                    this.m_kcRibbon.invalidateRibbon();
                }
            }
            catch (System.Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        public void SetGlobalVariables(ContentControl contentControl)
        {
            try
            {
                this.SelectedContentControl = contentControl;
                // The last-text baseline is captured only on the first entry. Repeated enter
                // events do not overwrite it.
                if(!GlobalVariables.ContentControlentered)
                {
                    string text = contentControl.Range.Text;
                    // A control whose range holds only a single placeholder character, while the
                    // focused control has no text, is treated as empty. Without this, the
                    // placeholder would be recorded as the last entered value.
                    if(string.IsNullOrEmpty(FocusedContentControl.Text) && contentControl.Range != null && contentControl.Range.Text != null 
                        && contentControl.Range.Text.Trim().Length == 1)
                    {
                        text = string.Empty;
                    }
                    if(!string.IsNullOrEmpty(text))
                    {
                        m_lastContentControlText = WordLibrary.GetValueFromTextRange(contentControl);
                    }
                    else
                    {
                        m_lastContentControlText = string.Empty;
                    }
                }
                // Must run before SetGlobalDataForTheCell, which reads m_selectedRowBookmarkID.
                m_selectedRowBookmarkID = WordLibrary.GetRowBookmarkIDFromSelection(this.WorkPaperDocument.Application.Selection.Bookmarks);
                
                this.SetGlobalDataForTheCell(contentControl);
            }
            catch(Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        /// <summary>
        /// This is to set the contentcontrol lockstate based 
        /// on the template cell type did
        /// </summary>
        /// <param name="contentControl">The content control.</param>
        /// <returns>true if we need to process the next stpes. false if we should stop here</returns>
        public bool SetlockStateAndCheckAllowEnter(ContentControl contentControl)
        {
            try
            {
                //Task 44120 : Do not allow the user to enter the Data Entry Enabler Cells if license is not enabled.
                if ((this.SelectedTableType == TemplateTableType.Detail) && this.m_CellData != null)
                {
                    //For macro enabled worksheets
                    if ((this.m_CellData.CellType == TemplateCellType.DataEntry) || (this.m_CellData.CellType == TemplateCellType.NumericDataEntry))
                        if (!Factory.GetLicenceCheck().IsLicenceAvailable(KCLicenceCheckModule.others, true))
                        {
                            contentControl.LockContentControl = true;
                            contentControl.LockContents = true;

                            //we are done here.
                            return false;
                        }
                }


                // Cells without cell data are content-locked but keep whatever LockContentControl
                // state they had. Cells with data always have the control locked against deletion,
                // and their contents are locked unless the cell is editable.
                if(m_CellData != null)
                {
                    // Signoff Cells cannot be edited, so lock them down
                    if(m_CellData.CellType == TemplateCellType.Signoff)
                    {
                        contentControl.LockContentControl = true;
                        contentControl.LockContents = true;
                        //we are done here.
                        return false;
                    }
                    
                    contentControl.LockContentControl = true;
                    contentControl.LockContents = (m_CellData.IsEditable) ? false : true;
                }
                else
                {
                    contentControl.LockContents = true;
                }

            }
            catch(Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
            // An exception also returns true, so the enter processing continues with whatever lock
            // state was already applied.
            return true;
        }

        public void UpdateCellTextBackfromBDS()
        {
            using (new FunctionTimer())
            {
                try
                {
                    // Requires SelectedContentControl and m_CellData to be set. Either one being
                    // null throws, and the exception is caught and logged.
                    WordLibrary.SetText(SelectedContentControl.Range, m_CellData.Text);
                    m_lastContentControlText = m_CellData.Text;
                    if (this.SelectedElement == null)
                    {
                        //get the table ids from the selection, we need tableid 
                        //and table bookmarkid for the untitled tables
                        ElementSelection selection = WordLibrary.GetElementSelectionIDs(this.WorkPaperDocument.Application.Selection, this);
                        // When no element is selected yet, the table is resolved by matching the
                        // table bookmark name without regard to case. If nothing matches, seltable
                        // is null and the cast call below throws into the catch.
                        WordTable seltable = TableList.Find(table => (table.ElementBookmark.Name.ToUpper() == selection.TableBookMarkID.ToUpper()));

                        this.SelectedElement = seltable;
                    }
                    ((WordTable)SelectedElement).UpdateCellText(m_selectedRowBookmarkID, SelectedContentControl.Tag.ToString(), m_CellData.Text, false);
                    GaldalinTrace.WriteLine("Cell text is not matching with last control text, Cell Text: " + m_CellData.Text);
                }
                catch (System.Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                }
            }
        }

        /// <summary>
        /// This sets the global data for the selected cell.
        /// </summary>
        /// <param name="CellID"></param>
        public void SetGlobalDataForTheCell(string CellID, ContentControl contentControl)
        {
            try
            {
                // A new selection object is built on every call. The cell data taken from it may
                // be null for cells with no backing data.
                GlobalVariables.CellDataElementSelectionIDs = new CellElementSelection(contentControl, this);
                m_CellData = GlobalVariables.CellDataElementSelectionIDs.VolatileCellData;
                if (m_CellData != null)
                {
                    m_lastContentControlText = m_CellData.Text;
                }
                previousSelectedCellData = m_CellData;

                // Records the cell, row, table bookmark and table IDs. SelectRangeAfterRefresh
                // uses them to find the cell again after the document is rebuilt.
                if (WorkpaperHelper.WorkPaperPreRefreshState != null)
                {
                    WorkpaperHelper.WorkPaperPreRefreshState.LastSelectedContentControlID = CellID;
                    WorkpaperHelper.WorkPaperPreRefreshState.LastSelectedBookmarkID = GlobalVariables.CellDataElementSelectionIDs.RowBookMarkID;
                    WorkpaperHelper.WorkPaperPreRefreshState.LastSelectedTableBookMarkId = GlobalVariables.CellDataElementSelectionIDs.TableBookMarkID;
                    WorkpaperHelper.WorkPaperPreRefreshState.LastSelectedTableID = GlobalVariables.CellDataElementSelectionIDs.TableID;
                }
                GlobalVariables.CellDataElementSelectionIDs.LogTrace();
                if (m_CellData != null)
                {
                    GaldalinTrace.WriteLine("Cell Value: " + m_CellData.Text);
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        /// <summary>
        /// Sets the global data for the cell
        /// Non refresh cases we call only this method which will call the overload based on selection id.
        /// </summary>
        /// <param name="contentControl"></param>
        public void SetGlobalDataForTheCell(ContentControl contentControl)
        {
            // The null check is outside the try, so the caller receives the exception instead of a
            // logged failure.
            if (contentControl == null)
            {
                throw new ArgumentNullException("contentControl");
            }
            try
            {
                string CellID = WordLibrary.GetCellDataIdFromCellControlTagName(contentControl.Tag);

                SetGlobalDataForTheCell(CellID, contentControl);

            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        /// <summary>
        /// This is the style of opreration for Signoff Cell
        /// The status is determined on the Body Cell Celldata
        /// </summary>
        /// <param name="contentControl"></param>
        public bool OnExitSignoffCell(ContentControl contentControl)
        {
            try
            {
                if (m_CellData != null && m_CellData.CellType == TemplateCellType.Signoff)
                {
                    SetStateOnExit();
                    return true;
                }
            }
            catch (System.Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
            return false;
        }

        public void ProcessKTInfoXML()
        {
            if ( m_CellData != null && !string.IsNullOrEmpty(m_CellData.KTInfoXML) &&
                m_CellData.KTInfoXML == this.SelectedContentControl.Range.Text)
            {
                UpdateCellTextBackfromBDS();
            }
        }

        /// <summary>
        /// This function only check for the one condition, if it is coming into the same 
        /// content control more than once reset the tags with the existing one.
        /// GC76 has some issues with maintaining the same selection to exactly match the 
        /// last processed content control,
        /// </summary>
        /// <param name="contentControl"></param>
        public bool OnExitingRepeatedly(ContentControl contentControl)
        {
            try
            {
                //Task 40842 : Even though we oversave the ms word, the content control entered is not calling. thats why SelectedContentControl is holding the 
                // old reference which was releases as it was on the older message loop. so we need to set the SelectedContentControl again when ever this call come.
                if (!GlobalVariables.ContentControlentered && (this.SelectedContentControl == null))
                {
                    this.SelectedContentControl = contentControl;
                    //Task 40842 : Even though we oversave the ms word, the content control entered is not calling. thats why SelectedContentControl is holding the 
                    //old reference which was releases as it was on the older message loop. so we need to set the SelectedContentControl again 
                    //and it will get the older content control. this control will be released by the GC without any issues. it won't create an issue.
                    SetGlobalDataForTheCell(contentControl);
                    // Control IDs are compared without regard to case or spaces. Reselecting
                    // happens only when both the ID and the text match the focused control.
                    if (contentControl.ID.ToUpper().Trim() == FocusedContentControl.ID.ToUpper().Trim()
                        && WordLibrary.IsSameRangeText(contentControl.Range, FocusedContentControl.Text))
                    {
                        WordLibrary.SelectInsideContentControl(SelectedContentControl, this);
                    }
                    string strTextRange = contentControl.Range.Text;
                    // A whitespace-only unlocked control is emptied. Locked controls are skipped,
                    // since writing their text would fail.
                    if (strTextRange != null && strTextRange.Length > 0 && strTextRange.Trim() == string.Empty && !contentControl.LockContents)
                    {
                        //Setting text to empty to ensure it does not become a merge element to next column.
                        contentControl.Range.Text = "";
                    }
                    // Task 48057 :need to clear undo actions to reduce memory usage.
                    // for the enter, the undo buffer is getting added with document and control selection information.
                    // which are not useful at all.
                    // if this invoke methods are changed then it is required to look closely to not breaking the save flow logic.
                    this.WorkPaperDocument.UndoClear();
                    return true;
                }
                else
                {
                    return false;

                }
            }
            catch (System.Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                // An exception still returns true, so callers treat the exit as handled.
                return true;
            }
        }

        /// <summary>
        /// This is the expected method to handle on exiting of the data entry cell after processing.
        /// Reset celldata to plugin under Word Context class variables.
        /// Added Achievement New Data Entry Enabler License
        /// </summary>
        /// <param name="contentControl"></param>
        public bool OnExitDataEntryCell(ContentControl contentControl)
        {
            try
            {
                // Without the Validate_PublicLogic licence, a data entry cell is reverted to its
                // stored data entry text and its state is cleared. With the licence, this returns
                // false and the normal exit path runs.
                if (this.m_CellData != null && this.m_CellData.IsDataEntry &&
                    !Factory.GetLicenceCheck().IsLicenceAvailable(KCLicenceCheckModule.Validate_PublicLogic,true))
                {
                    // The text is rewritten only when it differs, so no document change is made
                    // otherwise.
                    if (contentControl.Range.Text != this.m_CellData.DataEntryText)
                        WordLibrary.SetText(contentControl.Range, this.m_CellData.DataEntryText);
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
        /// This clears the cell non specific context information.
        /// </summary>
        public void SetStateOnExit()
        {
            try
            {
                // The control and cell data are cleared before the ribbon is invalidated, so the
                // ribbon callbacks see no selected cell.
                SelectedContentControl = null;
                this.m_CellData = null;
                if (this.m_kcRibbon != null)
                {
                    this.m_kcRibbon.invalidateRibbon();
                }
                // Assumes a selection object was created by an earlier enter. If it is null, the
                // call throws and the exception is logged.
                GlobalVariables.CellDataElementSelectionIDs.Reset();
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        } 
       
        #endregion
    }
}
