/*
 * Holds the Word-side state of one open workpaper and drives its startup. The state covers pane
 * controllers, ribbon and licence objects, refresh flags, paste-format settings and the cached
 * selection. The startup handler captures the UI dispatcher, loads template, properties, cached
 * data, engagement information and the Open XML copy, builds the workpaper elements and registers
 * events and panes. The selection properties resolve the current table, row and template type from
 * the bookmarks under Word's selection, matched against TableList. Several members lazily create
 * their objects on first read, so reading them can have side effects.
 */
namespace Galdalin.KnowledgeCoach.VstoFacade
{
    using System;
    using System.CodeDom.Compiler;
    using System.IO;
    using System.Linq;
    using System.Runtime.InteropServices;
    using System.Threading;
    using System.Xml;
    using System.Reflection;
    using System.Windows.Threading;

    using Microsoft.Office.Core;
    using Microsoft.Office.Interop.Word;
    using Microsoft.VisualStudio.Tools.Applications.Runtime;
    using Microsoft.Office.Tools.Word;
    using Microsoft.Win32;
    using Galdalin.KnowledgeCoach.ControlLibrary;
    using Galdalin.KnowledgeCoach.DataObjects;
    using Galdalin.KnowledgeCoach.Interface;
    using Galdalin.KnowledgeCoach.OpenXMLWordRenderer;
    using Galdalin.KnowledgeCoach.Services;
    using Galdalin.KnowledgeCoach.Taskpanes;
    using Galdalin.KnowledgeCoach.UI;
    using Galdalin.KnowledgeCoach.Word;
    using Galdalin.KnowledgeCoach.Word.BusinessLogic;
    using Galdalin.KnowledgeCoach.Word.UI;
    using Galdalin.KnowledgeCoach.Word.CCW;
    using System.Runtime.CompilerServices;
    using System.Windows.Forms;
    using Galdalin.CommonLibrary.Tracing;
    using Galdalin.CommonLibrary;
    using Galdalin.KnowledgeCoach.Word.Common;
    using System.Collections.Generic;

    public partial class FacadeWord : IWorkpaperUI, IWorkPaperData, IWordCallback, IRefreshableWorkpaper, IWorkpaper
    {
        #region Win32 APIs
        [DllImport("user32.dll")]
        static extern IntPtr SetParent(IntPtr hWndChild, IntPtr hWndNewParent);

        [DllImport("user32.dll")]
        static extern bool GetCursorPos(ref System.Drawing.Point lpPoint);

        [DllImport("user32.dll")]
        static extern bool GetWindowRect(IntPtr hWnd, ref System.Drawing.Rectangle rect);

        /// <summary>
        /// Same FindWindow entry point, but the class argument is typed IntPtr so callers can pass
        /// IntPtr.Zero and match on the window caption alone.
        /// </summary>
        [DllImport("user32.dll", EntryPoint = "FindWindow", SetLastError = true)]
        static extern IntPtr FindWindowByCaption(IntPtr ZeroOnly, string lpWindowName);

        [DllImport("user32")]
        public static extern IntPtr FindWindow(string lpClassName, string lpWindowName);

        [DllImport("user32.dll", SetLastError = true)]
        static extern IntPtr FindWindowEx(IntPtr hwndParent, IntPtr hwndChildAfter, string lpszClass, string lpszWindow);

        /// <summary>
        /// Passing IntPtr.Zero releases a lock taken by an earlier call, so every lock needs a
        /// matching unlock or the window stops repainting.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("User32.dll")]
        public static extern bool LockWindowUpdate(IntPtr hWndLock);
        #endregion

        internal FloatieCloseHandler floatieCloseHandler;
        internal IInfoToRiskPane m_InfoToRiskPane;
        internal IInfoToTipPane m_InfoToTipPane;
        internal IInfoToProgramStepPane m_InfoToProgramStepPane;
        internal Microsoft.Office.Interop.Word.ContentControl SelectedContentControl;
        internal int lastColumnIndex;
        internal bool bShowProgramStepPane;
        internal KCContextMenuManager menuManager;
        internal bool bIsEditorSettingSet;
        internal bool bTipsAddinRegistered;
        internal bool bRiskAddinRegistered;
        internal BaseTitleVersionData m_TitleData;
        internal BinderType m_BinderType;
        internal bool m_WPHasBeenSignedOff = false;
        internal bool m_IsCustomStep = false;
        internal GenericData m_paragraphdata;
        internal KCRibbon m_kcRibbon;
        internal KCLicense kcLicence;
        internal bool isEdit;
        internal bool m_bSignOffWarningShown;
        internal bool m_IsRollForwardCustomizationReviewComplete = false;
        internal bool m_RollForwardComplete = false;
        internal RFSummary summaryDialog;
        
        internal OpenXmlDocument m_DocumentOpenXml;
        internal string m_selectedRowBookmarkID;
        internal bool m_HasRollCustomizations;

        internal IDocumentCommands m_documentCommands;

        internal TipCategory m_preveSelectedTipCategory;
        internal bool showCustomizationCompleteNotification;
        internal bool ContentControlExiting = false;
        internal RollforwardSummary m_RollforwardSummary;
        internal MsgCustomizationComplete m_CustomizationComplete;
        internal bool RefreshInProgress;
        private Worker _workerObject;
        private Thread _workerThread;
        private Boolean bThreadCloseWord;
        internal TipPaneController TipPaneController;
        internal RiskPaneController m_riskPaneController;

        /// <summary>
        /// Dispatcher of the thread that ran the startup handler, assigned there so later work can
        /// be marshalled back to Word's UI thread.
        /// </summary>
        internal Dispatcher m_UIDis;
        internal CellData previousSelectedCellData;
        /// <summary>
        /// Set in the startup handler's finally block, so it becomes true even when startup failed
        /// partway.
        /// </summary>
        public bool IsStartupHandlerFinished;

        /// <summary>
        /// Created in the startup handler; null until that handler has run.
        /// </summary>
        private List<Microsoft.Office.Tools.Word.Bookmark> listControlBookmarks;

        internal ListItemUI m_ListItemUI;
        internal System.Xml.XmlDocument m_WorkPaperXML;
        internal bool IsWordExiting;
        internal ImpactNotification m_ImpactNotification;
        internal FloatieUI floatieUI;

        internal WordWorkpaperElement m_selectedElement;

        internal WordCCW m_WordCCW;

        internal WordCCWExecutor m_WordCCWExecutor;

        public IAuditArea SelectedPSPaneAuditArea;
        public ProgramStepPaneController PSPaneHelper;
        internal IDiagnosticPaneHelper m_diagnosticActionPane;
        internal BaseWorkpaperDefinition m_WorkpaperInfo;
        private bool m_refreshCompleted = false;
        private bool doNotShowFloatie = false;

        internal bool m_FloatieOn;

        bool isRefreshSuspended;
        private bool hasPendingRefresh;
        internal bool bDiagnosticAddinRegistered;
        internal IInfoToDiagnosticPane m_InfoToDiagnosticPane;
        internal DiagnosticPaneController DiagnosticPaneController;

        private Dispatcher disp;
        private WinEventsHelperBase messageHelper;
        private TransWindow progressWindow;
        private Action RefreshCompletedCallBack;

        internal Microsoft.Office.Interop.Word.WdPasteOptions statePasteFormatWithinDocument;
        internal Microsoft.Office.Interop.Word.WdPasteOptions statePasteFormatBetweenDocuments;
        internal bool setStatePasteFormatWithinDocument;
        internal bool setStatePasteFormatBetweenDocuments;
        private IDiagnosticNotificationProvider m_diagnosticNotificationProvider;
        private NotificationDiagnosticDispatcher m_notificationDiagnosticDispatcher;
        public Microsoft.Office.Tools.ActionsPane ActionsPane { get; set; }
        public Microsoft.Office.Interop.Word.Application ThisApplication { get; set; }

        /// <summary>
        /// Derives the table id by parsing the bookmark name of SelectedElement. A parse failure
        /// yields null instead of an exception. SelectedElement is read twice here, and each read
        /// queries Word's selection again.
        /// </summary>
        public string SelectedTableId
        {
            get
            {
                if (SelectedElement != null)
                {
                    try
                    {
                        return WordLibrary.GetUIElementIdFromBookmarkName(this.SelectedElement.ElementBookmark.Name, UIElementType.Table);
                    }
                    catch (Exception)
                    {
                        return null;
                    }
                }
                return null;
            }
        }

        /// <summary>
        /// Returns an id only when the selected element is a WordTable with a selected row;
        /// paragraphs or tables without a row give null. Exceptions from parsing the row bookmark
        /// name are not caught here.
        /// </summary>
        public string SelectedRowId
        {
            get
            {
                if (SelectedElement != null)
                {
                    WordTable table = this.SelectedElement as WordTable;
                    if (table != null)
                    {
                        if (table.SelectedRow != null)
                            return WordLibrary.GetUIElementIdFromBookmarkName(table.SelectedRow.ElementBookmark.Name, UIElementType.Row);
                    }
                    return null;
                }
                return null;
            }
        }

        /// <summary>
        /// Lazily creates a WordDocumentCommands wired back to this instance. Assigning null makes
        /// the next read create a fresh one.
        /// </summary>
        public IDocumentCommands DocumentCommands
        {
            get
            {
                if (m_documentCommands == null)
                {
                    m_documentCommands = new WordDocumentCommands { Word = this };
                }
                return m_documentCommands;
            }
            set
            {
                m_documentCommands = value;
            }
        }

        /// <summary>
        /// Reading this property may register the document with the risk add-in. It returns
        /// whatever the field holds after that call.
        /// </summary>
        public RiskPaneController RiskPaneController
        {
            get
            {
                if (m_riskPaneController == null)
                    RegisterDocumentInRiskAddin();
                return m_riskPaneController;
            }
        }

        /// <summary>
        /// Recreates the form after it has been disposed, for example after the user closed it. The
        /// FormClosed handler is attached once per new instance, so handlers do not pile up on one
        /// form.
        /// </summary>
        public ListItemUI CustomItemUI
        {
            get
            {
                if (m_ListItemUI == null || m_ListItemUI.IsDisposed)
                {
                    m_ListItemUI = new ListItemUI();
                    m_ListItemUI.FormClosed += new FormClosedEventHandler(m_ListItemUI_FormClosed);
                }
                return m_ListItemUI;
            }
        }

        public string WorkpaperInstanceId
        {
            get { return m_WorkpaperInstanceId; }
        }

        [Cached()]
        public CachedDataStore CachedData { get; set; }

        public KCLicense KCLicence
        {
            get
            {
                return this.kcLicence;
            }
        }

        public string BinderId
        {
            get { return m_BinderID; }
        }

        public string TitleId
        {
            get { return m_TitleID; }
        }

        public string WorkpaperFullName
        {
            get { return WorkPaperDocument.FullName; }
        }

        public WorkpaperDataStore WorkpaperDefinitionWithData { get; set; }

        /// <summary>
        /// Reads straight through CachedData, so this throws if accessed before cached data has
        /// been loaded during startup.
        /// </summary>
        public TableRFSettingsViewStateList TableRFSettingViewStateList { get { return CachedData.RollForwardSettingsViewStateInfo; } }
        public OpenXmlDocument DocumentOpenXml
        {
            set { m_DocumentOpenXml = value; }
            get { return m_DocumentOpenXml; }
        }

        /// <summary>
        /// Maps the selected table to its template type by scanning the table templates in
        /// WorkpaperDefinitionWithData. That data is fetched on first use and stored. Ids are
        /// compared after trimming and upper-casing, so a selected id " ab12 " matches ElementId
        /// "AB12". The first match wins. NotFound is returned when no table is selected, there are
        /// no templates or nothing matches.
        /// </summary>
        public TemplateTableType SelectedTableType
        {
            get
            {
                TemplateTableType selectTableTemplateType = TemplateTableType.NotFound;
                string selectedTableID = this.SelectedTableId;
                if (this.WorkpaperDefinitionWithData == null)
                {
                    WorkpaperDefinitionWithData = WordProcessingLibrary.GetDataForWorkpaperRefresh(this);
                }
                if (this.WorkpaperDefinitionWithData.ElementTemplates != null && this.WorkpaperDefinitionWithData.ElementTemplates.Count > 0)
                {
                    foreach (BaseTableTemplate baseTableTemplate in this.WorkpaperDefinitionWithData.ElementTemplates.OfType<BaseTableTemplate>())
                    {
                        // A null selected id is checked on each iteration, so the loop runs but
                        // never matches when nothing is selected.
                        if (selectedTableID != null && baseTableTemplate.ElementId.ToString().Trim().ToUpper() == selectedTableID.Trim().ToUpper())
                        {
                            selectTableTemplateType = WordLibrary.GetTabletemplateType(baseTableTemplate);
                            break;
                        }
                    }
                }
                return selectTableTemplateType;
            }
        }

        /// <summary>
        /// Each read takes the table bookmark under Word's current selection. It searches TableList
        /// only when the cached element is missing or its bookmark name differs, ignoring case and
        /// surrounding spaces. If the selection has no table bookmark, the previously cached
        /// element is returned unchanged. If no table matches, the cache becomes null. Any
        /// exception is traced and null returned.
        /// </summary>
        public WordWorkpaperElement SelectedElement
        {
            get
            {
                try
                {
                    string selectedTableBookMarkID = WordLibrary.GetTableBookmarkIDFromSelection(WorkPaperDocument.Application.Selection.Bookmarks);
                    if (!string.IsNullOrEmpty(selectedTableBookMarkID))
                    {
                        if (this.m_selectedElement == null || m_selectedElement.ElementBookmarkName.Trim().ToUpper() != selectedTableBookMarkID.Trim().ToUpper())
                        {
                            WordTable matchedTable = this.TableList.Find(pred => pred.ElementBookmark != null && pred.ElementBookmark.Name.Trim().ToUpper() == selectedTableBookMarkID.Trim().ToUpper());
                            this.m_selectedElement = matchedTable;
                        }
                    }
                    return this.m_selectedElement;
                }
                catch (Exception e)
                {
                    Galdalin.CommonLibrary.Tracing.GaldalinTrace.WriteException(e);
                    return null;
                }
            }
            // Overrides the cache, but the next read replaces it whenever the selection points at
            // a different table bookmark.
            set { this.m_selectedElement = value; }
        }

        public WordTablesCollection TableList { get; set; }
        public WordParagraphCollection ParagraphList { get; set; }
        public WordCCW WordCCW
        {
            get { return m_WordCCW; }
            set { m_WordCCW = value; }
        }

        public WordCCWExecutor CCWCommandExecutor
        {
            get { return m_WordCCWExecutor; }
            set { m_WordCCWExecutor = value; }
        }

        #region Events

        /// <summary>
        /// Runs the whole startup sequence inside one try block, so an exception in any step skips
        /// all the steps after it. The exception is traced, not rethrown. The order carries
        /// dependencies: the workpaper processor needs the ids read from document properties and
        /// engagement information, and RefreshResearch needs the Open XML document loaded just
        /// before it.
        /// </summary>
        public void WorkPaperDocument_Startup(System.Object sender, System.EventArgs e)
        {
            using (new FunctionTimer("Performance"))
            {
                try
                {
                    GaldalinTrace.WriteAssemblyInfo(System.Reflection.Assembly.GetExecutingAssembly());
                    // Captured first so the dispatcher belongs to the thread raising the startup
                    // event.
                    m_UIDis = Dispatcher.CurrentDispatcher;
                    // Missing registry value defaults to false, which makes RefreshResearch clear
                    // the Open XML document.
                    IsRefreshResearch = Galdalin.CommonLibrary.RegistryHelper.GetBoolSafely(RegKeys.HKCU_WM, "IsRefreshResearch", false);
                    this.listControlBookmarks = new List<Microsoft.Office.Tools.Word.Bookmark>();
                    this.AttachKnowledgeCoachTemplate();
                    this.ReadCustomDocumentProperty();
                    this.LoadCachedData();
                    this.SendEngagementRibbonObjectInterface();
                    this.SetupLicence();

                    this.GetEngagementInformation();
                    // Built after the custom properties and engagement information are read,
                    // because it takes the last content control id and the binder, instance and
                    // title ids as constructor arguments.
                    this.WorkpaperHelper = new WordWorkpaperProcessor(this.m_LastContentControlId, this.m_BinderID, this.m_WorkpaperInstanceId, this.m_TitleID);

                    this.LoadDocumentOpenXml();

                    this.InitializeWorkpaperElements();

                    // Must follow LoadDocumentOpenXml: it dereferences m_DocumentOpenXml without a
                    // null check.
                    this.RefreshResearch();

                    this.RegisterDocumentInProgramStepAddin();
                    WordLibrary.SetupWindowAndZoomState(WorkPaperDocument.ActiveWindow);

                    this.RegisterDocumentEvents();

                    // Clears and hides the actions pane so startup leaves no pane content showing.
                    this.ActionsPane.Clear();
                    this.ActionsPane.Visible = false;

                    this.InitializeRollforwardDialog(false);
                    this.RegisterViewWithWorkpaperRefreshController();
                    this.RegisterViewWithDiagnosticSummaryNotification();
                    this.FixTemplateHeaders();
                    this.ShowImpactNotifcation();
                    this.SetSaveInterval();
                    this.CreateBookMarkControl();
                    // Undo history is cleared again after later steps that change the document, so
                    // startup edits cannot be undone by the user.
                    this.ClearUndoOptions();

                    this.InitCCW();
                    this.DeleteUnwantedShapes();
                    this.ClearUndoOptions();

                    WordLibrary.RestartNumberingStartup(WorkPaperDocument.Tables, this);
                    
                    // Saves after the startup edits above, so the document on disk reflects the
                    // initialized state.
                    this.SaveOnStartup();

                    WordLibrary.SelectFirstRange(WorkPaperDocument);
                    // Protection is applied after the first range is selected and the startup
                    // saves are done.
                    CheckAndApplyDocumentProtection();

                    WordLibrary.SetPasteFormatOptions(WorkPaperDocument.Application);

                    ClearUndoOptions();

                    this.HasThisWorkpaperSyncDateChanged();
                }
                catch (System.Exception ex)
                {
                    Galdalin.CommonLibrary.Tracing.GaldalinTrace.WriteException(ex);
                }
                finally
                {
                    // Runs whether or not startup threw, so status is always traced and the
                    // finished flag always set.
                    TraceWordStatus();
                    IsStartupHandlerFinished = true;
                }
            }
        }
        #endregion

        /// <summary>
        /// Keeps the Open XML document only when the IsRefreshResearch registry flag is true;
        /// otherwise its content is cleared. Calling this before the Open XML document is loaded
        /// throws.
        /// </summary>
        public void RefreshResearch()
        {
            if (!IsRefreshResearch)
            {
                m_DocumentOpenXml.ClearDocument();
            }
        }

        /// <summary>
        /// Attaches the template from the Microsoft\Templates folder under the roaming application
        /// data folder. A missing file only shows a message; the assignment is still attempted, and
        /// any failure is traced and reported in a second message box. No exception leaves this
        /// method.
        /// </summary>
        public void AttachKnowledgeCoachTemplate()
        {
            var templatePath = Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData), "Microsoft\\Templates\\Galdalin.KnowledgeCoach.dot");
            try
            {
                if (!File.Exists(templatePath))
                {
                    KCMessageBox.Show("Galdalin.KnowledgeCoach.dot is missing " + templatePath);

                }
                using (new ScopeTimer("Setting AttachedTemplate='" + templatePath + "'"))
                {
                    this.WorkPaperDocument.AttachedTemplate = templatePath;
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                KCMessageBox.Show("Error attaching Galdalin.KnowledgeCoach.Dot" + templatePath);
            }
        }
    }
}
