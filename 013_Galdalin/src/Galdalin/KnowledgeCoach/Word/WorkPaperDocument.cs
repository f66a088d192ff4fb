using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Runtime.InteropServices;
using System.Security.Principal;
using System.Text;
using System.Threading;
using System.Windows;
using System.Windows.Forms;
using System.Windows.Interop;
using System.Xml;

using Galdalin.CCW;
using Galdalin.CommonControls;
using Galdalin.CommonLibrary.Collections;
using Galdalin.CommonLibrary.ComInterfaces;
using Galdalin.CommonLibrary.Security;
using Galdalin.CommonLibrary.Tracing;
using Galdalin.CommonLibrary.Window;
using Galdalin.CommonLibrary.Xml;
using Galdalin.CommonLibrary.Utility;
using Galdalin.KnowledgeCoach.Authentication;
using Galdalin.KnowledgeCoach.ContentLibrary;
using Galdalin.KnowledgeCoach.ControlLibrary;
using Galdalin.KnowledgeCoach.DataObjects;
using Galdalin.KnowledgeCoach.Interface;
using Galdalin.KnowledgeCoach.OpenXMLWordRenderer;
using Galdalin.KnowledgeCoach.OpenXmlAPI;
using Galdalin.KnowledgeCoach.Reference;
using Galdalin.KnowledgeCoach.Services;
using Galdalin.KnowledgeCoach.Word.ActionPane;
using Galdalin.KnowledgeCoach.Word.BusinessLogic;
using Galdalin.KnowledgeCoach.Word.UI;

using Microsoft.Office.Tools.Word;

using Microsoft.Office.Interop.Word;
using Tools = Microsoft.Office.Tools.Word;
using Word = Microsoft.Office.Interop.Word;
using System.Windows.Threading;

namespace Galdalin.KnowledgeCoach.Word
{
    [Microsoft.VisualStudio.Tools.Applications.Runtime.StartupObject(0)]
    [System.Security.Permissions.PermissionSet(System.Security.Permissions.SecurityAction.Demand, Name = "FullTrust")]
    public sealed partial class WorkPaperDocument : DocumentBase, IRefreshableWorkpaper, IWorkpaper, IWorkpaperUI, IWorkPaperData
    {
        #region member variables

        private WorkpaperElementList Elements
        {
            get;
            set;
        }

        //variables for Refresh Routine
        private bool isRefreshSuspended = false;
        private bool hasPendingRefresh = false;

        System.Windows.Threading.Dispatcher disp;
        WinEventsHelperBase messageHelper;
        private TransWindow progressWindow;
        private System.Action RefreshCompletedCallBack;

        //Notification object
        private IDiagnosticNotificationProvider m_diagnosticNotificationProvider;
        private NotificationDiagnosticDispatcher m_notificationDiagnosticDispatcher;

        // Handler to close the floatie if the workpaper is closed
        internal FloatieCloseHandler floatieCloseHandler;

        internal IInfoToRiskPane m_InfoToRiskPane;

        //Tips Info
        internal IInfoToTipPane m_InfoToTipPane = null;
        //Program steps Info
        internal IInfoToProgramStepPane m_InfoToProgramStepPane = null;
        public IAuditArea SelectedPSPaneAuditArea = null;

        // Content control which is selected currently
        internal Microsoft.Office.Interop.Word.ContentControl SelectedContentControl;

        //To store the last selected columnIndex
        internal int lastColumnIndex = -1;

        internal bool bShowProgramStepPane = false;

        //special rightclick Menu for Kc
        internal KCContextMenuManager menuManager;

        //variables to trace whether changes in tips and risk addins have been made or not
        internal bool bIsEditorSettingSet = false;
        internal bool bTipsAddinRegistered = false;
        internal bool bRiskAddinRegistered = false;

        internal BaseTitleVersionData m_TitleData = null;
        internal BinderType m_BinderType;
        internal bool m_WPHasBeenSignedOff = false;
        internal bool m_IsCustomStep = false;
        internal GenericData m_paragraphdata;

        internal KCRibbon m_kcRibbon;

        //Store the KC License info
        internal KCLicense kcLicence;

        //Store whether the iSolution KC is in edit mode
        internal bool isEdit;

        //  For preventing repeated sign off warnings
        internal bool m_bSignOffWarningShown = false;

        // TRUE if the document was opened in response to a review access link and a review just completed by accepting it.
        internal bool m_IsRollForwardCustomizationReviewComplete = false;

        // Flag to denote if roll forward has completed - this will be true if we are
        // rolled forward, updating or see a rollable version and we choose not to update
        internal bool m_RollForwardComplete = false;

        // Contains the summary dialog displayed on application start
        internal RFSummary summaryDialog;
        internal OpenXmlDocument m_DocumentOpenXml = null;

        // Contains the id for the selected row.
        internal string m_selectedRowBookmarkID = null;

        internal bool m_HasRollCustomizations = false;

        internal IDocumentCommands m_documentCommands = null;

        internal TipCategory m_preveSelectedTipCategory;

        //To keep track of whether the customization is complete notification should be shown or not.
        internal bool showCustomizationCompleteNotification;

        //To keep track of if the content control pen is exiting currently.
        internal bool ContentControlExiting;

        //To trigger the Refresh of Workpaper UI present in Signoff Ribbon.
        internal RollforwardSummary m_RollforwardSummary = new RollforwardSummary();

        //To trigger the Customization Complete Message box.
        internal MsgCustomizationComplete m_CustomizationComplete = new MsgCustomizationComplete();

        internal bool RefreshInProgress;
        internal TipPaneController TipPaneController;
        internal RiskPaneController m_riskPaneController;
        internal System.Windows.Threading.Dispatcher m_UIDis;
        internal CellData previousSelectedCellData;
        internal ListItemUI m_ListItemUI;
        internal XmlDocument m_WorkPaperXML;
        internal bool IsWordExiting;
        internal ImpactNotification m_ImpactNotification;
        internal FloatieUI floatieUI;
        internal WordWorkpaperElement m_selectedElement;
        internal WordCCW m_WordCCW;
        internal WordCCWExecutor m_WordCCWExecutor;
        internal IDiagnosticPaneHelper m_diagnosticActionPane;
        internal bool bDiagnosticAddinRegistered;
        internal IInfoToDiagnosticPane m_InfoToDiagnosticPane;
        internal DiagnosticPaneController DiagnosticPaneController;

        private Worker _workerObject = null;
        private Thread _workerThread = null;
        private bool bThreadCloseWord = false;
        #endregion

        #region Events
        private List<Microsoft.Office.Tools.Word.Bookmark> listControlBookmarks;

        #endregion Events

        #region variable for System Code
        internal Microsoft.Office.Interop.Word.WdPasteOptions statePasteFormatWithinDocument;
        internal Microsoft.Office.Interop.Word.WdPasteOptions statePasteFormatBetweenDocuments;
        internal bool setStatePasteFormatWithinDocument = false;
        internal bool setStatePasteFormatBetweenDocuments = false;
        #endregion
        public bool IsStartupHandlerFinished = false;

        public ProgramStepPaneController PSPaneHelper = null;

        #region IRefreshableWorkpaper Members

        private bool m_refreshCompleted = false;

        private bool doNotShowFloatie;

        internal Microsoft.Office.Tools.ActionsPane ActionsPane;

        [System.CodeDom.Compiler.GeneratedCode("Microsoft.VisualStudio.Tools.Office.ProgrammingModel.dll", "12.0.0.0")]
        internal Microsoft.Office.Interop.Word.Application ThisApplication;

        [DllImport("user32", EntryPoint = "FindWindow")]
        public static extern IntPtr FindWindow(string lpClassName,
          string lpWindowName);

        [System.Runtime.InteropServices.DllImport("user32.dll", SetLastError = true)]
        private static extern IntPtr FindWindowEx(IntPtr hwndParent, IntPtr hwndChildAfter, string lpszClass, string lpszWindow);

        [System.Runtime.InteropServices.DllImport("user32.dll")]
        public static extern bool LockWindowUpdate(IntPtr hWndLock);

        [DllImport("user32.dll")]
        private static extern IntPtr SetParent(IntPtr hWndChild, IntPtr hWndNewParent);

         [DllImport("user32.dll")]
        private static extern bool GetCursorPos(ref System.Drawing.Point lpPoint);

        [DllImport("user32.dll")]
        private static extern bool GetWindowRect(IntPtr hWnd, ref System.Drawing.Rectangle rect);

        [DllImport("user32.dll", EntryPoint = "FindWindow", SetLastError = true)]
        private static extern IntPtr FindWindowByCaption(IntPtr ZeroOnly, string lpWindowName);


        private IntPtr GetCurrentWindowHandle()
        {
            try
            {
                IntPtr handle = System.IntPtr.Zero;
                handle = FindWindow("OpusApp", null);
                handle = FindWindowEx(handle, IntPtr.Zero, "_WwF", null);
                handle = FindWindowEx(handle, IntPtr.Zero, "_WwB", null);//group parent
                handle = FindWindowEx(handle, IntPtr.Zero, "_WwG", null);//group
                return handle;
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                throw;
            }
        }

        public void RefreshWorkPaper()
        {
            try
            {
                BeginRefreshTransaction();
                BinderWorkpaperDataStore data = WordProcessingLibrary.GetDataForWorkpaperRefresh(this);
                RefreshElements(data.WorkpaperElementList as WorkpaperElementList);                
                EndRefreshTransaction();
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                throw;
            }

        }

        #region Now that the xml processing & refresh is seperated and new workpaperhelper has been added

        public WordWorkpaperProcessor WorkpaperHelper { get; set; }

        public void RefreshElements(WorkpaperElementList listToRefresh)
        {
            try
            {
                //This is required when Research has been invoked
                //and the Refresh has been done from the Word Custom pane. 
                if (!IsRefreshResearch)
                {
                    SetRefreshList(listToRefresh);
                    Refresh(RefreshThroughUICompleted);
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                throw;
            }
        }

        /// <summary>
        /// Refreshes the Updated Cell.
        /// </summary>
        /// <param name="table">The Table which has the Updated Cell</param>
        /// <param name="row">The Row which the Cell Updated belongs</param>
        /// <param name="cellData">The CellData which has newly updated data.</param>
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
            Microsoft.Office.Interop.Word.ContentControl cc;
            using (FunctionTimer functionTimer = new FunctionTimer())
            {
                try
                {
                    cc = WordLibrary.GetContentControlForUpdateCell(Facade, table, row, cellData);
                    if (cc == null)
                        return;

                    if ((cellData.CellDataTokens == null) || cellData.CellDataTokens.Count == 0)
                    {
                        WordLibrary.SetText(cc.Range, cellData.Text);
                    }
                    else
                    {
                        WordLibrary.DeleteAllContentControls(cc.Range);
                        cc.Range.Delete(ref missing, ref missing);
                        //insert the range with the cell data                        
                        string cellOpenXMLText = WorkpaperHelper.GetOpenXmlForCellDataTokens(cellData, cc.Range.WordOpenXML, table);
                        cc.Range.InsertXML(cellOpenXMLText, ref missing);
                    }
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                }
            }
        }

        /// <summary>
        /// Refreshes the Deleted Row to the Table.
        /// </summary>
        /// <param name="table">The Table of which one row has been deleted.</param>
        /// <param name="row">The Deleted Row which has to be refreshed.</param>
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
                Document.Application.StatusBar = ResourceHelper.GetString("Msg_StartRefreshTableNoitification");
                lock (m_LockObjectForProtection)
                {
                    Document.Application.StatusBar = ResourceHelper.GetString("Msg_RefreshTableNoitification");
                    TableList[table].DeleteRow(row, table);
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
            finally
            {
                Document.Application.StatusBar = ResourceHelper.GetString("Msg_EndRefreshTableNoitification");
            }
        }

        /// <summary>
        /// Deletes the Paragraph from the workpaper.
        /// </summary>
        /// <param name="paragraph">The Paragraph which has to be deleted the workpaper.</param>
        public void DeleteParagraph(WorkpaperParagraph paragraph)
        {
            WordParagraph highLightedParagraph;
            using (FunctionTimer functionTimer = new FunctionTimer(paragraph.ElementId.ToString()))
            {
                {
                    if (paragraph == null)
                    {
                        throw new ArgumentNullException("paragraph");
                    }
                    try
                    {
                        Document.Application.StatusBar = ResourceHelper.GetString("Msg_StartRefreshParagraphNoitification");
                        highLightedParagraph = GetParagraph(paragraph.ElementId.ToString());
                        highLightedParagraph.DeleteContent(paragraph);
                    }
                    catch (System.Exception ex)
                    {
                        GaldalinTrace.WriteException(ex);
                    }
                    finally
                    {
                        Document.Application.StatusBar = ResourceHelper.GetString("Msg_EndRefreshParagraphNoitification");
                    }
                }
            }
        }

        /// <summary>
        /// Inserts the Paragraph to the Workpaper.
        /// </summary>
        /// <param name="paragraph">The Paragraph which has to be inserted to the Workpaper.</param>
        public void InsertParagraph(WorkpaperParagraph paragraph)
        {
            WordParagraph highLightedParagraph;
            using (FunctionTimer functionTimer = new FunctionTimer(paragraph.ElementId.ToString()))
            {
                if (paragraph == null)
                {
                    throw new ArgumentNullException("paragraph");
                }
                {
                    try
                    {
                        Document.Application.StatusBar = ResourceHelper.GetString("Msg_StartRefreshParagraphNoitification");
                        highLightedParagraph = GetParagraph(paragraph.ElementId.ToString());
                        highLightedParagraph.AddContent(paragraph);
                    }
                    catch (System.Exception ex)
                    {
                        GaldalinTrace.WriteException(ex);
                    }
                    finally
                    {
                        Document.Application.StatusBar = ResourceHelper.GetString("Msg_EndRefreshParagraphNoitification");
                    }
                }
            }
        }

        /// <summary>
        /// Inserts the Table to the Workpaper.
        /// </summary>
        /// <param name="table">The Table which has to be inserted to the Workpaper.</param>
        public void InsertTable(WorkpaperTable table)
        {
            WordTable highLightedTable;
            using (FunctionTimer functionTimer = new FunctionTimer(table.ElementId.ToString()))
            {
                if (table == null)
                {
                    throw new ArgumentNullException("table");
                }
                {
                    Document.Application.StatusBar = ResourceHelper.GetString("Msg_InsTableNoitification");
                    try
                    {
                        highLightedTable = TableList[table];
                        Document.Application.StatusBar = ResourceHelper.GetString("Msg_RefreshTableNoitification");
                        highLightedTable.AddContent(table);
                        //Reset the list numbering that might be used within this table
                        Document.Application.StatusBar = ResourceHelper.GetString("Msg_RefreshTableNoitification");
                        WordLibrary.RestartNumberingForTable(highLightedTable);
                        Document.Application.StatusBar = ResourceHelper.GetString("Msg_RefreshTableNoitification");
                    }
                    catch (System.Exception ex)
                    {
                        GaldalinTrace.WriteException(ex);
                    }
                    finally
                    {
                        Document.Application.StatusBar = ResourceHelper.GetString("Msg_InsTableCompleteNoitification");
                    }
                }
            }
        }

        /// <summary>
        /// Deletes the Column(s) from the Table.
        /// </summary>
        /// <param name="table">The Table of which the Column(s) have been deleted.</param>
        public void DeleteColumn(WorkpaperTable table, List<string> cellIds)
        {
            if (table == null)
            {
                throw new ArgumentNullException("table");
            }
            try
            {
                WordTable hightLightedTable = TableList[table];
                hightLightedTable.DeleteColumn(table, cellIds);
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        /// <summary>
        /// Deletes the Table from the Workpaper.
        /// </summary>
        /// <param name="table">The Table which has to be deleted from the Workpaper.</param>
        public void DeleteTable(WorkpaperTable table)
        {
            if (table == null)
            {
                throw new ArgumentNullException("table");
            }
            try
            {
                Document.Application.StatusBar = ResourceHelper.GetString("Msg_StartRefreshTableNoitification");
                WordTable tableToBeRemoved = TableList[table];
                tableToBeRemoved.DeleteContent(table);
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
            finally
            {
                Document.Application.StatusBar = ResourceHelper.GetString("Msg_EndRefreshTableNoitification");
            }
        }

        /// <summary>
        /// Inserts the Picture to the Workpaer.
        /// </summary>
        /// <param name="wpPicture">The Picture which has to be added to the Workpaper.</param>
        public void InsertPicture(WorkpaperPicture wpPicture)
        {
            if (wpPicture == null)
            {
                throw new ArgumentNullException("wpPicture");
            }
            WordImage workpaperPicture;
            using (FunctionTimer functionTimer = new FunctionTimer())
            {
                try
                {
                    Document.Application.StatusBar = ResourceHelper.GetString("Msg_InsPicNoitification");
                    workpaperPicture = GetWorkpaperPicture(wpPicture.ElementId.ToString());
                    workpaperPicture.AddContent(wpPicture);
                }
                catch (System.Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                }
                finally
                {
                    Document.Application.StatusBar = ResourceHelper.GetString("Msg_InsPicCompleteNoitification");
                }
            }
        }

        /// <summary>
        /// Deletes the Picture from the Workpaper.
        /// </summary>
        /// <param name="wpPicture">The Picture which has to be deleted from the Workpaper.</param>
        public void DeletePicture(WorkpaperPicture wpPicture)
        {
            if (wpPicture == null)
            {
                throw new ArgumentNullException("wpPicture");
            }
            WordImage workpaperPicture;
            using (FunctionTimer functionTimer = new FunctionTimer(5))
            {
                try
                {
                    Document.Application.StatusBar = ResourceHelper.GetString("Msg_DelPicNoitification");
                    workpaperPicture = GetWorkpaperPicture(wpPicture.ElementId.ToString());
                    workpaperPicture.DeleteContent(wpPicture);
                }
                catch (System.Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                }
                finally
                {
                    Document.Application.StatusBar = ResourceHelper.GetString("Msg_DelPicCompleteNoitification");
                }
            }
        }



        /// <summary>
        /// Recreates the Inserted Row, after the Row has been deleted.
        /// </summary>
        /// <param name="table">The Table referes to the table contains the updated Row.</param>
        /// <param name="row">The Row which has been updated.</param>
        public void RecreateRow(WorkpaperTable table, RowContainer row)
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
                if (m_WindowHandle == System.IntPtr.Zero)
                {
                    m_WindowHandle = GetCurrentWindowHandle();
                }
                LockWindowUpdate(m_WindowHandle);
                RefreshDeletedRow(table, row);
                LockWindowUpdate(m_WindowHandle);
                RefreshInsertedRow(table, row);
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                throw;
            }
            finally
            {
                LockWindowUpdate(IntPtr.Zero);
            }
        }

        /// <summary>
        /// Refreshes the Table.
        /// </summary>
        /// <param name="table">The Table which has to be refreshed.</param>
        public void RefreshTable(WorkpaperTable table)
        {
            if (table == null)
            {
                throw new ArgumentNullException("table");
            }
            try
            {
                Document.Application.StatusBar = ResourceHelper.GetString("Msg_StartRefreshTableNoitification");
                lock (m_LockObjectForProtection)
                {
                        TableList[table].RefreshTable(table);
                        Document.Application.StatusBar = ResourceHelper.GetString("Msg_RefreshTableNoitification");
                        if (m_IsRollForwardCustomizationReviewComplete)
                        {
                            // We may have changed the range directly adjacent to the editable
                            // range.  To protect the end of the table from being changed because
                            // of our editable ranges, we'll remove all editable ranges and allow
                            // the UI to replace them for us.
                            WordLibrary.DeleteRollForwardEditableRanges(Document);      // KC
                            m_IsRollForwardCustomizationReviewComplete = false;
                        }
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
            finally
            {
                Document.Application.StatusBar = ResourceHelper.GetString("Msg_EndRefreshTableNoitification");
            }
        }

        /// <summary>
        /// Refreshes the Paragraph.
        /// </summary>
        /// <param name="paragraph">The Paragraph which has to be refreshed.</param>
        public void RefreshParagraph(WorkpaperParagraph paragraph)
        {
            WordParagraph highLightedParagraph;
            using (FunctionTimer functionTimer = new FunctionTimer(paragraph.ElementId.ToString()))
            {
                try
                {
                    highLightedParagraph = GetParagraph(paragraph.ElementId.ToString());
                    if (highLightedParagraph != null)
                    {
                        highLightedParagraph.Refresh(paragraph);
                    }
                }
                catch (System.Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                }
            }
        }

        void IRefreshableWorkpaper.RefreshCompleted()
        {
            try
            {
                ShowImpactNotifcation();
                if (GlobalVariables.FloatieDisplaying ==true)
                {
                    Microsoft.Office.Interop.Word.Bookmark currentRow = WordLibrary.GetBookmark(Bookmarks, m_selectedRowBookmarkID);  // KC
                    object currentRowEnd = (currentRow.Range.Cells[2].Range.End) - 2;     // KC
                    Range selectionRange = this.Range(ref currentRowEnd, ref currentRowEnd);        // KC
                    selectionRange.Select();//Force to select a range out of the DARs.            // KC
                    Document.Application.StatusBar = ResourceHelper.GetString("Msg_EndRefreshWpNoitification");
                }
            }
            catch (System.Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                throw;
            }
            finally
            {
                GlobalVariables.RefreshCompleted = true;
                Document.Application.StatusBar = ResourceHelper.GetString("Msg_EndRefreshWpNoitification");
            } 
        }


        /// <summary>
        /// Shows the Impact Notification after the Refresh has been completed.
        /// </summary>
        private void ShowImpactNotifcation()
        {
        }

        public void RecreateTable(WorkpaperTable table)
        {
            try
            {
                if (table == null)
                {
                    throw new ArgumentNullException("table");
                }
                if (m_WindowHandle == System.IntPtr.Zero)
                {
                    m_WindowHandle = GetCurrentWindowHandle();
                }
                LockWindowUpdate(m_WindowHandle);
                DeleteTable(table);

                LockWindowUpdate(m_WindowHandle);
                InsertTable(table);
                LockWindowUpdate(IntPtr.Zero);
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                throw;
            }
        }

        /// <summary>
        /// Gets the Row Count for the Table.
        /// </summary>
        /// <param name="table">The Table of which the Row Count is required.</param>
        /// <returns>Returns the Row Count in the Table.</returns>
        public int GetRowCount(WorkpaperTable table)
        {
            try
            {
                int rowCount = 0;
                WordTable hightLightedTable = TableList[table];
                if (hightLightedTable != null)
                {
                    rowCount = hightLightedTable.GetRowCount();
                }
                return rowCount;
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                throw;
            }
        }

        public void BeginRefreshTransaction()
        {
            WorkpaperHelper.BeginRenderingTransaction();
        }

        public void EndRefreshTransaction()
        {
            WorkpaperHelper.EndRenderingTransaction();
        }

        #endregion

        #region Performance

        /// <summary>
        /// Registers the refreshable view.
        /// </summary>
        public void RegisterRefreshableView()
        {
            try
            {
                IRefreshNotificationProvider notificationProvider = new FileSystemRefreshNotificationProvider();
                notificationProvider.OnRefreshWorkaper += new RefreshNotificationHandler(notificationProvider_OnRefreshWorkaper);
                notificationProvider.Subscribe(this);
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                throw;
            }
        }
        /// <summary>
        /// Wires the event to Diagnostic Explorer
        /// </summary>
        /// 
        public void RegisterDiagnosticNotification()
        {
            try
            {
                m_diagnosticNotificationProvider = null;
                m_diagnosticNotificationProvider = new FileSystemDiagnosticNotificationProvider();
                m_diagnosticNotificationProvider.OnWorkpaperDrilldown += new DiagnosticNotificationHandler(notificationProvider_OnWorkpaperDrilldown);
                m_diagnosticNotificationProvider.Subscribe(this);
                //Create a Class Instance for Handle the DE Notifications
                m_notificationDiagnosticDispatcher = null;
                m_notificationDiagnosticDispatcher = new NotificationDiagnosticDispatcher();
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                throw;
            }
        }

        /// <summary>
        /// Checks if the Refresh is required for the element.
        /// </summary>
        /// <param name="workpaperPicture">The Element which needs Refresh or not.</param>
        /// <returns>Returns true if the Refresh is required otherwise false.</returns>
        public bool IsRefreshNeeded(WorkpaperPicture workpaperPicture)
        {
            try
            {
                if (workpaperPicture.VisibleState != ElementVisibleState.ExpandReadOnly)
                {
                    return true;
                }
                return false;
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                return true;
            }
        }

        /// <summary>
        /// Checks if the Refresh is required for the element.
        /// </summary>
        /// <param name="workpaperParagraph">The Element which needs Refresh or not.</param>
        /// <returns>Returns true if the Refresh is required otherwise false.</returns>
        public bool IsRefreshNeeded(WorkpaperParagraph workpaperParagraph)
        {
            try
            {
                if (workpaperParagraph.VisibleState != ElementVisibleState.ExpandReadOnly || workpaperParagraph.Data.IsChanged == true)
                {
                    return true;
                }
                return false;
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                return true;
            }
        }

        #endregion IRefreshableWorkpaper Members

        #endregion

    }
}
