/*
 * Shows the diagnostics of one binder in a grouped grid that the user can filter by tab and by
 * workpaper. The constructor reads the binder's tab and workpaper XML from the host application
 * through late-bound calls. It turns that XML into lists of SelectOption entries and then fills
 * the grid rows from per-workpaper diagnostic queries. If more than 300 diagnostics are met, a
 * background PreLoadDSData loader takes over and calls back, marshalled onto the UI thread with
 * BeginInvoke. Refreshes arrive either through RefreshDiagnosticSummary, chosen by action, or
 * through a file-based listener that only sets a flag, which is acted on at the next window
 * activation. The Select and Visible flags on the workpaper options decide which workpapers
 * GetDiagnostics queries, while m_PauseRefresh and a non-null loader reference stop
 * RunDiagnosticRefresh from running.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.Linq;

using Galdalin.KnowledgeCoach.Interface;
using Galdalin.KnowledgeCoach.DataObjects;
using Galdalin.KnowledgeCoach.PersistentBDS;
using Galdalin.CommonLibrary;
using Galdalin.CommonLibrary.Tracing;

namespace Galdalin.KnowledgeCoach.Services.DiagnosticUI
{
    /// <summary>
    /// The binder identity is fixed at construction. An instance built with the parameterless
    /// constructor has no binder ID, so its Load handler closes it again at once.
    /// </summary>
    public class DiagnosticSummary : Form
    {
        /// <summary>
        /// Static, so it is shared by every instance. It is set true at the end of a successful
        /// Load and false on Close, CloseSummary and FormClosing, and IsSummaryActive reports it.
        /// </summary>
        private static bool _isSummaryActive;
        /// <summary>
        /// Static flag set when a listener notification arrives before the window handle exists,
        /// because BeginInvoke cannot be used then. The next Activated event consumes it together
        /// with _refreshOnActivated.
        /// </summary>
        private static bool _forceRefresh;
        /// <summary>
        /// Set on the UI thread by the listener and cleared on Deactivate. A notification queued
        /// while the window is active is therefore dropped if the window is deactivated before it
        /// is activated again.
        /// </summary>
        private bool _refreshOnActivated;

        /// <summary>
        /// A non-null value means a background preload is running. RunDiagnosticRefresh, the filter
        /// handlers and PreLoadDiagnostics all test this reference, and
        /// StopLoadWorkpaperDiagnostics sets it back to null.
        /// </summary>
        private PreLoadDSData m_threadGetWPDiagnostics = null;
        /// <summary>
        /// At most one insert wait runs at a time. StartWaitInsertWorkpaper only creates a helper
        /// while this field is null.
        /// </summary>
        private WaitInsertWorkpaper m_threadWaitInsertWp = null;
        private WaitProcessComplete m_threadWaitProcessComplete = null;

        /// <summary>
        /// Braces are stripped from the ID when it is compared in RefreshDiagnosticSummary, so this
        /// value is expected without braces.
        /// </summary>
        private string m_binderID;
        private string m_binderName;
        private string m_binderPath;
        private string m_licenseXML;

        /// <summary>
        /// Built once in the constructor and applied as the window text in Load.
        /// </summary>
        private string m_summaryCaption;

        /// <summary>
        /// Workpapers known to data storage for this binder. IsKCWP matches against this list, so
        /// workpapers found in the host XML but missing here never enter the filter lists.
        /// </summary>
        private BaseWorkpaperDefinitionList m_BinderWorkpapers;
        /// <summary>
        /// True while the constructor and Load run and while the user has paused.
        /// RunDiagnosticRefresh does nothing while it is true, and it also sets the flag during its
        /// own work so that it cannot re-enter.
        /// </summary>
        private bool m_PauseRefresh;
        /// <summary>
        /// Set by the RefreshWaitSync and RefreshWorkpaperAfterDelete actions and cleared by
        /// WaitProcessCompleteUpdate.
        /// </summary>
        private bool m_StopRefresh;
        /// <summary>
        /// Set when the user changes a filter while the preload runs. On completion the handler
        /// then only re-reads diagnostics for the current selection instead of rebuilding the
        /// binder, which would reset the filters.
        /// </summary>
        private bool m_OnFilterDuringLoad;
        /// <summary>
        /// Number of workpaper options whose Visible flag is true, recounted after every load or
        /// filter change. EventSelectFilterWorkpaper compares a selection against it to decide
        /// whether to show "All".
        /// </summary>
        private int m_filterWpCount;

        /// <summary>
        /// Number of spaces a tab index is indented per nesting level. The same value is passed to
        /// the tab filter control.
        /// </summary>
        private const int TabShift = 2;

        private ToolTip TTTab;
        private ToolTip TTWorkpaper;

        /// <summary>
        /// One entry per workpaper. Tag holds the workpaper ID without braces, Select means its
        /// diagnostics are queried, and Visible marks it as having diagnostics or being part of the
        /// current filter.
        /// </summary>
        private List<SelectOption> m_listWorkpaperOption;
        /// <summary>
        /// The rows bound to the grid. The list is cleared and refilled in place by
        /// PreLoadDiagnostics and GetDiagnostics.
        /// </summary>
        private List<DiagnosticSummaryInfo> m_listDiagnosticInfo;

        /// <summary>
        /// Tabs in tree pre-order, with sub-tabs indented. An unfiled tab, if one exists, is
        /// appended last.
        /// </summary>
        private List<SelectOption> m_listTabOption;
        /// <summary>
        /// Current editor, preparer and reviewer per workpaper, read from the tab XML. They are
        /// copied onto every diagnostic row of that workpaper.
        /// </summary>
        private List<WorkpaperStaffInfo> m_listWorkpaperStaffInfo;
        /// <summary>
        /// Links each workpaper ID to the tab it was found under and, after GetWorkpaperInfo, to
        /// its title ID.
        /// </summary>
        private List<WorkpaperInfo> m_listWorkpaperInfo;
        private List<string> m_listKCWP;
        /// <summary>
        /// The button texts are compared against these two strings throughout the class, so a
        /// button's text also records whether its filter is "All", "Multiple" or a single item.
        /// </summary>
        private string ConstStr_All = string.Empty;
        private string ConstStr_Multiple = string.Empty;

        private NotificationDiagnosticDispatcher m_diagnosticNotification;
        private FileSystemDiagnosticNotificationProvider m_diagnosticSummaryListener;

        private BinderServices m_binderServices;

        private System.ComponentModel.IContainer components = null;
        private KCGridControl kcGridControl1;
        private Button btnClose;
        private Button btnDelete;
        private Button btnPause;
        private PictureBox helpImage;
        private Button btnTabs;
        private Label label_wptabheading;
        private Label label_wpheading;
        private Button btnWorkpapers;
        private Label label_RetrievingDiagnostics;
        private ProgressBar pbar_diagnostics;

        public DiagnosticSummary()
        {

        }

        /// <summary>
        /// Steps run in a fixed order: controls are created, tab and workpaper lists are built, and
        /// then diagnostics are preloaded. Any exception is traced and rethrown, so a failed
        /// construction reaches the caller.
        /// </summary>
        public DiagnosticSummary(string binderID, string binderName, string binderIndex, string binderPath, string licenseXML)
        {
            using (new FunctionTimer())
            {
                try
                {
                    // Must come first, because the rest of the constructor already uses the
                    // buttons, tooltips and progress bar it creates.
                    InitializeComponent();

                    Factory.GetLicenceCheck().SetupLicence(ClientServices.GetWorkpaperLicence(binderID), binderName);

                    ConstStr_All = ResourceHelper.GetString("Const_Filter_All");
                    ConstStr_Multiple = ResourceHelper.GetString("Const_Filter_Multiple");

                    TTTab = new ToolTip();
                    TTWorkpaper = new ToolTip();

                    m_binderID = binderID;
                    m_binderName = binderName;
                    m_binderPath = binderPath;
                    m_licenseXML = licenseXML;

                    pbar_diagnostics.Visible = false;
                    label_RetrievingDiagnostics.Visible = false;

                    // Keeps RunDiagnosticRefresh inactive until Load has finished wiring the grid
                    // and clears the flag.
                    m_PauseRefresh = true;
                    _refreshOnActivated = false;
                    m_summaryCaption = string.Empty;

                    // For binder name "Audit" and index "A1" the caption becomes "Audit A1 - "
                    // followed by the Diagnostic_Summary resource text. With an empty index the
                    // space and index are left out.
                    m_summaryCaption = binderName;
                    if (!string.IsNullOrEmpty(binderIndex))
                    {
                        m_summaryCaption += " " + binderIndex;
                    }
                    m_summaryCaption += " - " + ResourceHelper.GetString("Diagnostic_Summary");

                    m_binderServices = new BinderServices();

                    m_listWorkpaperOption = new List<SelectOption>();
                    m_listWorkpaperStaffInfo = new List<WorkpaperStaffInfo>();

                    m_listDiagnosticInfo = new List<DiagnosticSummaryInfo>();
                    m_listTabOption = new List<SelectOption>();
                    m_listWorkpaperInfo = new List<WorkpaperInfo>();
                    m_listKCWP = new List<string>();

                    // Fills the workpaper option list before the branch below, because the dialog
                    // receives that same list instance.
                    GetBinderInfo();

                    if (ClientServices.IsRunRuleInProgress(binderID))
                    {
                        // Shown modally, so construction waits until the dialog is closed.
                        // Afterwards both filters are labelled "Multiple".
                        LoadAllWorkpaperDS cm = new LoadAllWorkpaperDS(binderID, binderName, binderPath, licenseXML, m_listWorkpaperOption);
                        cm.ShowDialog();
                        btnTabs.Text = ConstStr_Multiple;
                        btnWorkpapers.Text = ConstStr_Multiple;
                        TTTab.SetToolTip(btnTabs, ConstStr_Multiple);
                        TTWorkpaper.SetToolTip(btnWorkpapers, ConstStr_Multiple);
                    }
                    else
                    {
                        btnTabs.Text = ConstStr_All;
                        btnWorkpapers.Text = ConstStr_All;
                        TTTab.SetToolTip(btnTabs, ConstStr_All);
                        TTWorkpaper.SetToolTip(btnWorkpapers, ConstStr_All);
                    }

                    // Also resets both buttons to "All" unless it started a background load, so
                    // the "Multiple" labels set above remain only while that load is running.
                    PreLoadDiagnostics();
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                    throw;
                }
            }
        }

        /// <summary>
        /// Reads the static flag, so the answer reflects whichever instance last changed it.
        /// </summary>
        public bool IsSummaryActive()
        {
            return _isSummaryActive;
        }

        /// <summary>
        /// Sizes the form to 70% of the primary screen, for example 1920x1080 gives 1344x756. A
        /// zero dimension is skipped and leaves that side unchanged, and the form's minimum size of
        /// 900x500 still applies.
        /// </summary>
        private void InitWindowSize()
        {
            try
            {
                Rectangle bounds = Screen.PrimaryScreen.Bounds;
                int iIsroot;

                iIsroot = bounds.Width;
                if (iIsroot > 0)
                {
                    double value = 0;
                    value = iIsroot * 0.7;
                    Width = (int)value;
                }

                iIsroot = bounds.Height;
                if (iIsroot > 0)
                {
                    double value = 0;
                    value = iIsroot * 0.7;
                    Height = (int)value;
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        /// <summary>
        /// Used by DrillDownDiagnostic to bring a workpaper window to the front.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("user32.dll")]
        private static extern bool SetForegroundWindow(IntPtr hWnd);

        /// <summary>
        /// FindWindow called with a null class name matches a top-level window by its exact title
        /// and returns a zero handle when none is found.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("user32.dll", EntryPoint = "FindWindow", SetLastError = true)]
        private static extern IntPtr FindWindowByCaption(IntPtr ZeroOnly, string lpWindowName);

        #region PreLoad Diagnostics
        /// <summary>
        /// Does nothing for an empty workpaper list. Otherwise it stops any earlier loader, starts
        /// a new one and hooks its completion and progress callbacks. Delete, Pause and the context
        /// menu stay disabled until LoadWorkpaperDiagnosticsComplete enables them again. The
        /// progress bar maximum is the number of workpapers, for example 40.
        /// </summary>
        private void StartLoadWorkpaperDiagnostics()
        {
            try
            {
                if (m_listWorkpaperOption.Count > 0)
                {
                    StopLoadWorkpaperDiagnostics();
                    label_RetrievingDiagnostics.Text = ResourceHelper.GetString("Msg_Loading_Diagnostics");

                    m_threadGetWPDiagnostics = null;
                    m_threadGetWPDiagnostics = new PreLoadDSData();
                    m_threadGetWPDiagnostics.LoadWorkpaperDiagnostics(m_binderID, m_binderName, m_binderPath, m_licenseXML, m_BinderWorkpapers);
                    m_threadGetWPDiagnostics._preLoadComplete = new PreLoadDSData.PreLoadComplete(LoadWorkpaperDiagnosticsComplete);
                    m_threadGetWPDiagnostics._loadStatus = new PreLoadDSData.LoadStatus(UpdateLoadStatus);

                    // Prevents users from right click while preload is in session
                    kcGridControl1.DisableContextMenu = true;
                    btnPause.Enabled = false;
                    btnDelete.Enabled = false;

                    ShowProgressBar(m_listWorkpaperOption.Count);
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        /// <summary>
        /// Called by the loader, possibly from another thread, so its work is posted to the UI
        /// thread. Without a window handle it returns, because BeginInvoke would fail.
        /// </summary>
        public void LoadWorkpaperDiagnosticsComplete()
        {
            try
            {
                if (IsHandleCreated == false)
                    return;

                BeginInvoke(new MethodInvoker(
                () =>
                {
                    // A null reference means the load was already stopped, for example by
                    // FormClosing, so a late callback changes nothing.
                    if (m_threadGetWPDiagnostics != null)
                    {
                        StopLoadWorkpaperDiagnostics();

                        // Without a filter change during the load, the whole binder is rebuilt and
                        // the filters go back to "All". Otherwise only the rows for the user's
                        // current selection are rebuilt.
                        if (m_OnFilterDuringLoad == false)
                        {
                            RefreshBinder();
                        }
                        else
                        {
                            GetDiagnostics();
                            kcGridControl1.DataContext = m_listDiagnosticInfo;
                            kcGridControl1.RefreshGrid(true);
                        }
                        m_OnFilterDuringLoad = false;

                        HideProgressBar();

                        kcGridControl1.DisableContextMenu = false;
                        btnPause.Enabled = true;
                        btnDelete.Enabled = true;

                        // Recounts the visible workpapers, since the rebuild above may have
                        // changed their flags.
                        m_filterWpCount = 0;
                        foreach (SelectOption sop in m_listWorkpaperOption)
                        {
                            if (sop.Visible == true)
                            {
                                m_filterWpCount++;
                            }
                        }
                    }
                }));
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        /// <summary>
        /// Progress callback from the loader, marshalled to the UI thread. Each call moves the bar
        /// forward by one step.
        /// </summary>
        public void UpdateLoadStatus()
        {
            try
            {
                if (IsHandleCreated == false)
                    return;

                BeginInvoke(new MethodInvoker(
                () =>
                {
                    UpdateProgressBar();
                }));
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        /// <summary>
        /// Tells the loader it is finished and drops the reference. The null reference is what the
        /// rest of the class reads as "no load running".
        /// </summary>
        private void StopLoadWorkpaperDiagnostics()
        {
            if (m_threadGetWPDiagnostics != null)
            {
                m_threadGetWPDiagnostics.ProcessComplete();
                m_threadGetWPDiagnostics = null;
            }
        }
        #endregion

        #region Progress Bar
        /// <summary>
        /// Capped at Maximum because ProgressBar throws when Value exceeds Maximum. Extra callbacks
        /// therefore leave the bar full.
        /// </summary>
        private void UpdateProgressBar()
        {
            if (pbar_diagnostics.Value < pbar_diagnostics.Maximum)
            {
                pbar_diagnostics.Value = pbar_diagnostics.Value + 1;
            }
        }

        /// <summary>
        /// Maximum is set before Value so that Value stays in range. The bar starts at 1, so with
        /// 40 workpapers it first shows 1 of 40.
        /// </summary>
        private void ShowProgressBar(int max)
        {
            label_RetrievingDiagnostics.Visible = true;
            pbar_diagnostics.Visible = true;

            pbar_diagnostics.Maximum = max;
            pbar_diagnostics.Step = 1;
            pbar_diagnostics.Value = 1;

        }

        /// <summary>
        /// Clears the bar's range and value and hides the bar together with its label until the
        /// next load.
        /// </summary>
        private void HideProgressBar()
        {
            pbar_diagnostics.Visible = false;

            pbar_diagnostics.Maximum = 0;
            pbar_diagnostics.Step = 0;
            pbar_diagnostics.Value = 0;

            label_RetrievingDiagnostics.Visible = false;
        }
        #endregion

        #region wait process complete
        /// <summary>
        /// Callers pass 3 seconds. Both the update and completion events are subscribed after the
        /// helper has been loaded.
        /// </summary>
        private void StartWaitProcessComplete(int seconds)
        {
            m_threadWaitProcessComplete = null;
            m_threadWaitProcessComplete = new WaitProcessComplete();
            m_threadWaitProcessComplete.Load(seconds);
            m_threadWaitProcessComplete._waitUpdate += new WaitProcessComplete.WaitUpdate(WaitProcessCompleteUpdate);
            m_threadWaitProcessComplete._waitComplete += new WaitProcessComplete.WaitComplete(StopWaitProcessComplete);
        }

        /// <summary>
        /// Ends the helper and clears m_StopRefresh, but keeps the reference so that
        /// StopWaitProcessComplete still finds and releases it.
        /// </summary>
        private void WaitProcessCompleteUpdate()
        {
            if (m_threadWaitProcessComplete != null)
            {
                m_threadWaitProcessComplete.ProcessComplete();
                m_StopRefresh = false;
            }
        }

        /// <summary>
        /// Ends the helper and releases it. The null check makes a second call harmless.
        /// </summary>
        private void StopWaitProcessComplete()
        {
            if (m_threadWaitProcessComplete != null)
            {
                m_threadWaitProcessComplete.ProcessComplete();
                m_threadWaitProcessComplete = null;
            }
        }
        #endregion

        #region Workpaper
        /// <summary>
        /// Repeated RefreshWaitInsertWp requests are ignored while a wait is pending, because a new
        /// helper is only created when the field is null.
        /// </summary>
        private void StartWaitInsertWorkpaper()
        {
            try
            {
                if (m_threadWaitInsertWp == null)
                {
                    GaldalinTrace.WriteLine("**** DSV : Start Insert Workpaper.");
                    m_threadWaitInsertWp = new WaitInsertWorkpaper();
                    m_threadWaitInsertWp.Load();
                    m_threadWaitInsertWp._waitComplete = new WaitInsertWorkpaper.WaitComplete(WaitInsertWorkpaperComplete);
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        /// <summary>
        /// Runs on the loader's thread, so the refresh is posted to the UI thread. If there is no
        /// window handle yet, the helper is not released and later insert requests are ignored.
        /// </summary>
        private void WaitInsertWorkpaperComplete()
        {
            try
            {
                if (IsHandleCreated == false)
                    return;

                BeginInvoke(new MethodInvoker(
                () =>
                {
                    // Rebuilds the lists while keeping the current tab and workpaper filters, so
                    // an inserted workpaper appears under them.
                    RefreshWorkpapers();

                    m_filterWpCount = 0;
                    foreach (SelectOption sop in m_listWorkpaperOption)
                    {
                        if (sop.Visible == true)
                        {
                            m_filterWpCount++;
                        }
                    }

                    // Releases the helper so that the next insert request can start a new wait.
                    StopWaitInsertWorkpaperComplete();
                    GaldalinTrace.WriteLine("**** DSV : Complete Insert Workpaper.");
                }));
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        private void StopWaitInsertWorkpaperComplete()
        {
            if (m_threadWaitInsertWp != null)
            {
                m_threadWaitInsertWp.ProcessComplete();
                m_threadWaitInsertWp = null;
            }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Returns false when the binder's workpapers are not loaded. Callers strip braces from the
        /// ID before asking, for example "{A1B2}" becomes "A1B2".
        /// </summary>
        private bool IsKCWP(string wpid)
        {
            return m_BinderWorkpapers != null && m_BinderWorkpapers.Exists(pred => pred.InstanceID.ToString().IsStringEqual(wpid));
        }

        /// <summary>
        /// Walks the child tab elements depth-first. Each child is added before its own children,
        /// so the list keeps tree pre-order. The index text gets shift spaces in front and loses
        /// trailing '-' characters: under a top-level tab, child "B-" becomes "  B" at shift 2 and
        /// a grandchild "B.1-" becomes "    B.1" at shift 4. An exception stops this level only and
        /// is traced, and the caller continues with its next tab.
        /// </summary>
        private void ProcessSubTab(System.Xml.Linq.XElement xParentTab, string parentid, int shift, bool includeWorkpaper)
        {
            try
            {
                string indexName = string.Empty;
                SelectOption sOp = null;
                foreach (var xSubTab in from item in xParentTab.Elements("tab") select item)
                {
                    indexName = string.Empty;

                    for (int i = 0; i < shift; i++)
                    {
                        indexName += " ";
                    }

                    indexName += xSubTab.GetAttribute("index").TrimEnd('-');
                    sOp = null;
                    sOp = new SelectOption(xSubTab.GetAttribute("name"), indexName, xSubTab.GetAttribute("id"));
                    sOp.ParentTag = xParentTab.GetAttribute("id");
                    m_listTabOption.Add(sOp);

                    ProcessSubTab(xSubTab, xSubTab.GetAttribute("id"), shift + TabShift, includeWorkpaper);

                    // Only GetBinderInfo passes true. GetBinderTabInfo rebuilds tabs alone and
                    // leaves the workpaper lists untouched.
                    if (includeWorkpaper)
                    {
                        ProcessTabWorkpaper(xSubTab, xSubTab.GetAttribute("id"));
                    }
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        /// <summary>
        /// Takes the direct workpaper children of one tab element, strips braces from each ID and
        /// keeps only workpapers known to data storage. Each kept workpaper adds one option, one
        /// staff entry and one workpaper-to-tab link. A missing attribute throws, and the remaining
        /// workpapers of that tab are then skipped.
        /// </summary>
        private void ProcessTabWorkpaper(System.Xml.Linq.XElement elementTab,  string tabid)
        {
            try
            {
                string wpid = string.Empty;

                foreach (System.Xml.Linq.XElement item in from el in elementTab.Elements("workpaper")
                                                          select el)
                {
                    wpid = item.Attribute("id").Value.TrimStart('{');
                    wpid = wpid.TrimEnd('}');

                    if (IsKCWP(wpid))
                    {
                        if (string.IsNullOrEmpty(item.Attribute("index").Value))
                        {
                            m_listWorkpaperOption.Add(new SelectOption(item.Attribute("name").Value, string.Empty, wpid));
                        }
                        else
                        {
                            m_listWorkpaperOption.Add(new SelectOption(item.Attribute("name").Value, item.Attribute("index").Value, wpid)); 
                        }
                        
                        m_listWorkpaperStaffInfo.Add(new WorkpaperStaffInfo(wpid, item.Attribute("currentEdit").Value, item.Attribute("preparer").Value, item.Attribute("reviewer").Value));
                        m_listWorkpaperInfo.Add(new WorkpaperInfo()
                        {
                            WorkpaperId =  wpid,
                            TabId = tabid
                        });
                    }
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        /// <summary>
        /// Calls GetTabAndWorkpaperInBinder by name through reflection on the host interface
        /// object. The result is the XML text, or null if the call returns something other than a
        /// string. Exceptions propagate to the caller, and reflection wraps errors raised inside
        /// the called method in TargetInvocationException.
        /// </summary>
        private string GetWorkpaperInfomationFromWM()
        {
            try
            {
                IBinderFunctionsForKC interfaceObj = Factory.GetHostAppIntefaceObject();

                object[] parms = new object[] { m_binderID };
                object wpInfo = interfaceObj.GetType().InvokeMember("GetTabAndWorkpaperInBinder", System.Reflection.BindingFlags.InvokeMethod, null, interfaceObj, parms);

                return wpInfo as string;
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Rebuilds the tab, workpaper, staff and workpaper-to-tab lists from the host XML. Both
        /// reads happen before any list is cleared, so if either read throws, the outer catch
        /// traces the error and the old lists stay intact.
        /// </summary>
        private void GetBinderInfo()
        {
            using (new FunctionTimer())
            {
                try
                {

                    string wpInfo = string.Empty;
                    try
                    {
                        wpInfo = GetWorkpaperInfomationFromWM();

                        m_BinderWorkpapers = DataStorage.GetWorkpapersForBinder(new BinderInfo(m_binderID));
                    }
                    catch
                    {
                        throw;
                    }

                    m_listTabOption.Clear();
                    m_listWorkpaperOption.Clear();
                    m_listWorkpaperStaffInfo.Clear();
                    m_listWorkpaperInfo.Clear();

                    m_filterWpCount = 0;

                    System.Xml.Linq.XDocument xDoc;
                    using (System.IO.StringReader stringReader = new System.IO.StringReader(wpInfo))
                    {
                        xDoc = System.Xml.Linq.XDocument.Load(stringReader);
                    }

                    // Only tab elements directly under the root are top-level tabs. Deeper tabs
                    // are reached through ProcessSubTab.
                    var listElements = from item
                                     in xDoc.Root.Elements("tab")
                                     select item;
                    SelectOption sOp = null;
                    SelectOption sOpUn = null;
                    foreach (var xParentTab in listElements)
                    {
                        // The unfiled tab is recognised by comparing its name case-insensitively
                        // with a resource string. It is kept aside with an empty index and
                        // appended after all other top-level tabs.
                        if (xParentTab.GetAttribute("name").ToUpper() == ResourceHelper.GetString("Const_WP_Unfiled").ToUpper())
                        {
                            sOpUn = new SelectOption(xParentTab.GetAttribute("name"), string.Empty, xParentTab.GetAttribute("id"));

                        }
                        else
                        {
                            sOp = new SelectOption(xParentTab.GetAttribute("name"), xParentTab.GetAttribute("index").TrimEnd('-'), xParentTab.GetAttribute("id"));
                            m_listTabOption.Add(sOp);
                        }

                        // Sub-tabs start at one TabShift of indent, while top-level tabs get none.
                        // Workpapers of sub-tabs are collected before those of their parent, so
                        // the option order follows the tree and is re-sorted later by IndexName.
                        ProcessSubTab(xParentTab, xParentTab.GetAttribute("id"), TabShift, true);
                        ProcessTabWorkpaper(xParentTab, xParentTab.GetAttribute("id"));
                    }

                    if (sOpUn != null)
                    {
                        m_listTabOption.Add(sOpUn);
                    }
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                }
            }
        }

        /// <summary>
        /// Rebuilds only the tab list, and leaves workpaper options and their flags as they are. If
        /// the read fails, the exception is caught before Clear, so the old tab list survives.
        /// </summary>
        private void GetBinderTabInfo()
        {
            try
            {
                string wpInfo = GetWorkpaperInfomationFromWM();

                m_listTabOption.Clear();

                System.Xml.Linq.XDocument xDoc;
                using (System.IO.StringReader stringReader = new System.IO.StringReader(wpInfo))
                {
                    xDoc = System.Xml.Linq.XDocument.Load(stringReader);
                }

                var listElements = from item
                                 in xDoc.Root.Elements("tab")
                                 select item;
                SelectOption sOp = null;
                SelectOption sOpUn = null;
                foreach (var xParentTab in listElements)
                {
                    if (xParentTab.GetAttribute("name").ToUpper() == ResourceHelper.GetString("Const_WP_Unfiled").ToUpper())
                    {
                        sOpUn = new SelectOption(xParentTab.GetAttribute("name"), string.Empty, xParentTab.GetAttribute("id"));
                    }
                    else
                    {
                        sOp = new SelectOption(xParentTab.GetAttribute("name"), xParentTab.GetAttribute("index").TrimEnd('-'), xParentTab.GetAttribute("id"));
                        m_listTabOption.Add(sOp);

                    }

                    ProcessSubTab(xParentTab, xParentTab.GetAttribute("id"), TabShift, false);
                }
                if (sOpUn != null)
                {
                    m_listTabOption.Add(sOpUn);
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        /// <summary>
        /// Copies each stored workpaper's title ID onto every m_listWorkpaperInfo entry with the
        /// same ID, compared case-insensitively. Definitions without a title are skipped.
        /// EventClickRightMenu needs these title IDs to insert missing workpapers.
        /// </summary>
        private void GetWorkpaperInfo()
        {
            try
            {
                IList<BaseWorkpaperDefinition> baseWpInfo = DataStorage.GetWorkpapersForBinder(new BinderInfo(m_binderID));

                foreach (BaseWorkpaperDefinition baseWp in baseWpInfo)
                {
                    if (!string.IsNullOrEmpty(baseWp.TitleID))
                    {
                        foreach (WorkpaperInfo wpInfo in m_listWorkpaperInfo)
                        {
                            if (wpInfo.WorkpaperId.ToUpper() == baseWp.InstanceID.ToString().ToUpper())
                            {
                                wpInfo.TitleId = baseWp.TitleID;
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

        /// <summary>
        /// Reads the current editor and sign-off data of one workpaper through a late-bound host
        /// call. The values come from the first workpaper element in the returned XML. If there is
        /// none, the ref arguments keep their incoming values, and any failure is traced.
        /// </summary>
        private void GetWorkpaperStaffInfo(string binderid, string workpaperid, ref string wpce, ref string wppreparer, ref string wpreviewer)
        {
            try
            {
                string wpInfo;

                IBinderFunctionsForKC interfaceObj = Factory.GetHostAppIntefaceObject();

                object[] parms = new object[] { m_binderID, workpaperid };
                wpInfo = interfaceObj.GetType().InvokeMember("GetWorkpaperCEAndSignOffInfo", System.Reflection.BindingFlags.InvokeMethod, null, interfaceObj, parms) as string;

                System.Xml.Linq.XDocument xDoc;
                using (System.IO.StringReader stringReader = new System.IO.StringReader(wpInfo))
                {
                    xDoc = System.Xml.Linq.XDocument.Load(stringReader);
                }

                var element = (from item in xDoc.Root.Descendants("workpaper") select item).FirstOrDefault();

                if (element != null)
                {
                    wpce = element.GetAttribute("curretEdit");
                    wppreparer = element.GetAttribute("preparer");
                    wpreviewer = element.GetAttribute("reviewer");
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }
        /// <summary>
        /// Marks as selected and visible each workpaper option whose ID appears under the given tab
        /// in the host XML, with braces trimmed for example from "{X}" to "X". Options are never
        /// cleared here, so callers reset the flags first. IDs with no matching option, such as
        /// workpapers unknown to data storage, are ignored. An empty tab ID returns at once.
        /// </summary>
        private void AddTabWorkpapers(string tabid)
        {
            if (string.IsNullOrEmpty(tabid))
            {
                return;
            }

            try
            {
                IBinderFunctionsForKC interfaceObj = Factory.GetHostAppIntefaceObject();
                object[] parms = { m_binderID, tabid };
                object wptabs = interfaceObj.GetType().InvokeMember("GetWorkpapersInTab", System.Reflection.BindingFlags.InvokeMethod, null, interfaceObj, parms);
                var xt = wptabs as string;

                var xmlDoc = new System.Xml.XmlDocument();
                xmlDoc.LoadXml(xt);

                // SelectNodes with a bare name finds only direct children of the document element.
                System.Xml.XmlNodeList wps = xmlDoc.DocumentElement.SelectNodes("workpaper");

                string wpid = string.Empty;

                foreach (var item in wps)
                {
                    wpid = ((System.Xml.XmlElement)item).GetAttribute("id");
                    wpid = wpid.Trim("{}".ToCharArray());

                    foreach (SelectOption sop in m_listWorkpaperOption)
                    {
                        if (sop.Tag == wpid)
                        {
                            sop.Select = true;
                            sop.Visible = true;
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

        /// <summary>
        /// Used after a preload stops part-way. It marks exactly the tabs that contain at least one
        /// selected workpaper, so the tab filter matches what was loaded. Each workpaper is looked
        /// up by its first tab link only, and the visible count is refreshed at the end.
        /// </summary>
        private void PreLoadSelectTab()
        {
            try
            {
                foreach (SelectOption sop in m_listTabOption)
                {
                    sop.Select = false;
                }
                foreach (SelectOption sop in m_listWorkpaperOption)
                {
                    if (sop.Select)
                    {
                        foreach (WorkpaperInfo wp in m_listWorkpaperInfo)
                        {
                            if (wp.WorkpaperId == sop.Tag)
                            {
                                foreach (SelectOption sopp in m_listTabOption)
                                {
                                    if (sopp.Tag == wp.TabId)
                                    {
                                        sopp.Select = true;
                                        break;
                                    }
                                }
                                break;
                            }
                        }
                    }
                }

                m_filterWpCount = 0;
                foreach (SelectOption sop in m_listWorkpaperOption)
                {
                    if (sop.Visible == true)
                    {
                        m_filterWpCount++;
                    }
                }
            }

            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        /// <summary>
        /// Sorts workpapers by IndexName and fetches diagnostics one workpaper at a time. Once the
        /// running total exceeds 300 and no loader exists, it hands over to the background loader
        /// and stops. For example, with 120, 150 and 40 diagnostics the total reaches 310 at the
        /// third workpaper, so that workpaper's rows are still added before the loop breaks.
        /// Exceptions are traced and rethrown, so the constructor fails with them.
        /// </summary>
        private void PreLoadDiagnostics()
        {
            using (new FunctionTimer())
            {
                if (m_listWorkpaperOption == null)
                {
                    return;
                }
                try
                {
                    // Order workpaper list by index name
                    m_listWorkpaperOption = (from x
                                          in m_listWorkpaperOption
                                          orderby x.IndexName
                                          select x).ToList<SelectOption>();

                    int workpaperCount = 0;

                    m_listDiagnosticInfo.Clear();

                    if (m_listWorkpaperOption.Count() > 0)
                    {
                        // Initially set all selections to be false
                        foreach (SelectOption sop in m_listWorkpaperOption)
                        {
                            sop.Select = false;
                        }

                        WorkPaperDiagnostics workpaperDD = null;
                        DiagnosticSummaryInfo diagSummaryInfo = null;

                        int diagCount = 0;
                        string diagWpName = string.Empty;
                        string wpce = string.Empty;
                        string wppreparer = string.Empty;
                        string wpreviewer = string.Empty;
                        foreach (SelectOption sop in m_listWorkpaperOption)
                        {
                            diagWpName = string.Empty;
                            wpce = string.Empty;
                            wppreparer = string.Empty;
                            wpreviewer = string.Empty;
                            // The row label is "index - name", or just the name when there is no
                            // index. For example index "A1" and name "Cash" give "A1 - Cash".
                            if (!string.IsNullOrEmpty(sop.Index))
                            {
                                diagWpName = sop.Index + " - " + sop.Name;
                            }
                            else
                            {
                                diagWpName = sop.Name;
                            }

                            // Get staff information from the cached list
                            foreach (WorkpaperStaffInfo staff in m_listWorkpaperStaffInfo)
                            {
                                if (staff.WorkpaperId == sop.Tag)
                                {
                                    wpce = staff.WorkpaperCE;
                                    wppreparer = staff.WorkpaperPreparer;
                                    wpreviewer = staff.WorkpaperReviewer;
                                    break;
                                }
                            }
                            workpaperDD = ClientServices.GetWorkPaperDiagnostics(m_binderID, sop.Tag);
                            if (workpaperDD != null)
                            {
                                // A non-null result counts as loaded even when it is empty, but
                                // only workpapers that have diagnostics become visible in the
                                // workpaper filter.
                                sop.Select = true;
                                if (workpaperDD.Count > 0)
                                {
                                    sop.Visible = true;
                                    foreach (DiagnosticData di in workpaperDD)
                                    {
                                        // Writes the label and ID onto the diagnostic object
                                        // itself, because delete and drill-down later read them
                                        // from DiagInfo.
                                        di.WorkpaperName = diagWpName;
                                        di.WorkpaperInstanceID = sop.Tag;
                                        
                                        diagSummaryInfo = new DiagnosticSummaryInfo()
                                        {
                                            WorkpaperName = diagWpName,
                                            WorkpaperId = sop.Tag,
                                            Type = di.Type,
                                            Description = di.Description,
                                            CurrentEditor = wpce,
                                            PreparerSignoff = wppreparer,
                                            ReviewerSignoff = wpreviewer,
                                            DiagInfo = di
                                        };
                                        m_listDiagnosticInfo.Add(diagSummaryInfo);
                                    }
                                }
                                else
                                {
                                    sop.Visible = false;
                                }

                                diagCount = diagCount + workpaperDD.Count();
                            }

                            // The check runs after the current workpaper's rows have been added,
                            // and the break skips the increment below. In the 120/150/40 example
                            // workpaperCount is left at 2.
                            if (diagCount > 300 && m_threadGetWPDiagnostics == null)
                            {
                                StartLoadWorkpaperDiagnostics();
                                PreLoadSelectTab();
                                break;
                            }

                            workpaperCount += 1;
                        }
                    }

                    // Clears Select on options after the stopping point. With workpaperCount 2 the
                    // loop starts at index 3.
                    if (workpaperCount < m_listWorkpaperOption.Count)
                    {
                        for (int i = workpaperCount + 1; i < m_listWorkpaperOption.Count; i++)
                        {
                            m_listWorkpaperOption[i].Select = false;
                        }
                    }

                    // If no background load was started then set the tab and workpaper buttons back to All
                    if (m_threadGetWPDiagnostics == null)
                    {
                        btnTabs.Text = ConstStr_All;
                        btnWorkpapers.Text = ConstStr_All;
                        TTTab.SetToolTip(btnTabs, ConstStr_All);
                        TTWorkpaper.SetToolTip(btnWorkpapers, ConstStr_All);
                    }

                    // Recounts the visible workpapers after this pass has changed their flags.
                    m_filterWpCount = 0;
                    foreach (SelectOption sop in m_listWorkpaperOption)
                    {
                        if (sop.Visible == true)
                        {
                            m_filterWpCount++;
                        }
                    }


                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                    throw;
                }
            }
        }

        /// <summary>
        /// Rebuilds the grid rows from the options marked Select, in IndexName order, and sets each
        /// queried option's Visible flag by whether it has diagnostics. Unselected options keep
        /// their Visible flag. Errors are traced and leave the rows built so far.
        /// </summary>
        private void GetDiagnostics()
        {
            if (m_listWorkpaperOption == null)
            {
                return;
            }
            try
            {
                // Order workpaper list by index name
                m_listWorkpaperOption = (from x
                                      in m_listWorkpaperOption
                                      orderby x.IndexName
                                      select x).ToList<SelectOption>();

                m_listDiagnosticInfo.Clear();

                if (m_listWorkpaperOption.Count() > 0)
                {
                    WorkPaperDiagnostics workpaperDD = null;
                    DiagnosticSummaryInfo diagSummaryInfo = null;

                    string diagWpName = string.Empty;
                    string wpce = string.Empty;
                    string wppreparer = string.Empty;
                    string wpreviewer = string.Empty;
                    foreach (SelectOption sop in m_listWorkpaperOption)
                    {
                        if (sop.Select)
                        {
                            diagWpName = string.Empty;
                            wpce = string.Empty;
                            wppreparer = string.Empty;
                            wpreviewer = string.Empty;
                            if (!string.IsNullOrEmpty(sop.Index))
                            {
                                diagWpName = sop.Index + " - " + sop.Name;
                            }
                            else
                            {
                                diagWpName = sop.Name;
                            }

                            // Get staff information from the cached list
                            foreach (WorkpaperStaffInfo staff in m_listWorkpaperStaffInfo)
                            {
                                if (staff.WorkpaperId == sop.Tag)
                                {
                                    wpce = staff.WorkpaperCE;
                                    wppreparer = staff.WorkpaperPreparer;
                                    wpreviewer = staff.WorkpaperReviewer;
                                    break;
                                }
                            }
                            workpaperDD = ClientServices.GetWorkPaperDiagnostics(m_binderID, sop.Tag);
                            // A null or empty result hides the workpaper from the filter list.
                            if (workpaperDD != null && workpaperDD.Count > 0)
                            {
                                sop.Visible = true;
                                foreach (DiagnosticData di in workpaperDD)
                                {
                                    di.WorkpaperName = diagWpName;
                                    di.WorkpaperInstanceID = sop.Tag;

                                    diagSummaryInfo = new DiagnosticSummaryInfo()
                                    {
                                        WorkpaperName = diagWpName,
                                        WorkpaperId = sop.Tag,
                                        Type = di.Type,
                                        Description = di.Description,
                                        CurrentEditor = wpce,
                                        PreparerSignoff = wppreparer,
                                        ReviewerSignoff = wpreviewer,
                                        DiagInfo = di
                                    };

                                    m_listDiagnosticInfo.Add(diagSummaryInfo);
                                }
                            }
                            else
                            {
                                sop.Visible = false;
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

        /// <summary>
        /// Opens the workpaper if no window carries its name, then brings that window to the front.
        /// It then sends the workpaper a serialized drill-down request naming the target cell, row
        /// or table. The notification is only sent once Load has created the dispatcher.
        /// </summary>
        private void DrillDownDiagnostic(DiagnosticInfo diagInfo)
        {
            using (new FunctionTimer())
            {
                try
                {
                    if (!IsWorkpaperOpen(diagInfo.WorkpaperName))
                    {
                        m_binderServices.OpenWorkPaperInstance(m_binderID, diagInfo.WorkpaperInstanceID, null);
                    }

                    // The search is repeated after opening, because a window that did not exist
                    // before may exist now. An exact title match via FindWindow is tried first,
                    // then the first process whose main window title contains the name.
                    string caption = diagInfo.WorkpaperName;
                    var result = FindWindowByCaption(IntPtr.Zero, caption);
                    if (result.ToInt32() == 0)
                    {
                        var rr = System.Diagnostics.Process.GetProcesses();
                        foreach (var proc in rr)
                        {
                            if ((proc.MainWindowTitle.Contains(caption)))
                            {
                                result = proc.MainWindowHandle;
                                break;
                            }
                        }
                    }
                    if (result.ToInt32() != 0)
                    {
                        SetForegroundWindow(result);
                    }

                    DrillDownActionData drillDownData = new DrillDownActionData();
                    DrillDownInfo drillDownInfo = new DrillDownInfo();

                    // Only the part before the first '_' identifies the row, so "r5_2" becomes
                    // "r5". A null RowID is passed on as null.
                    drillDownInfo.RowId = diagInfo.RowID == null ? null : diagInfo.RowID.Split('_')[0];
                    drillDownInfo.CellId = diagInfo.CellID;
                    drillDownInfo.TableId = diagInfo.ElementID;
                    drillDownInfo.WorkpaperInstanceId = diagInfo.WorkpaperInstanceID;
                    drillDownInfo.TableIndex = diagInfo.TableIndex;
                    drillDownInfo.TargetType = DrillDownTargetType.Cell;

                    // The narrowest available target wins. A non-empty CellID gives Cell,
                    // otherwise a non-empty RowID gives Row, otherwise Table. With both IDs null
                    // the target is Table and RowId stays null.
                    if (!string.IsNullOrEmpty(diagInfo.CellID))
                    {
                        drillDownInfo.TargetType = DrillDownTargetType.Cell;
                    }
                    else if (!string.IsNullOrEmpty(diagInfo.RowID) && string.IsNullOrEmpty(diagInfo.CellID))
                    {
                        drillDownInfo.TargetType = DrillDownTargetType.Row;
                    }
                    else
                    {
                        drillDownInfo.TargetType = DrillDownTargetType.Table;
                    }

                    drillDownData.DrillDownInfoList.Add(drillDownInfo);

                    if (m_diagnosticNotification != null)
                    {
                        m_diagnosticNotification.NotifyWorkpaper(m_binderPath, diagInfo.WorkpaperInstanceID, drillDownData.Serialize());
                    }
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                }
            }
        }

        /// <summary>
        /// Deletes the selected rows after a licence check, an editor-rights check and a
        /// confirmation. If the user lacks current-editor rights on any involved workpaper, a
        /// message is shown and nothing is deleted. The rights check only reruns when the workpaper
        /// ID changes between consecutive rows, so rows from workpapers A, A, B, A cause three
        /// checks.
        /// </summary>
        private void DeleteDiagnostics(List<object> lst)
        {
            using (new FunctionTimer())
            {
                try
                {
                    if (!Factory.GetLicenceCheck().IsLicenceAvailable(KCLicenceCheckModule.Diagnostic, true))
                        return;


                    if (lst.Count > 0)
                    {
                        List<string> workpaperlist = new List<string>();
                        DiagnosticData diagInfo;

                        string currentWPeditor = string.Empty;

                        foreach (DiagnosticSummaryInfo diaginfo in lst)
                        {
                            diagInfo = diaginfo.DiagInfo;
                            // Check if current user is current editor
                            if (currentWPeditor != diagInfo.WorkpaperInstanceID)
                            {
                                currentWPeditor = diagInfo.WorkpaperInstanceID;
                                if (!BinderServices.IsUserHasCurrentEditorRight(m_binderID, currentWPeditor))
                                {
                                    MessageBox.Show(ResourceHelper.GetString("Msg_NonCE_DeleteDiagnostics"), ResourceHelper.GetString("Msg_Caption_Diagnostic_Delele_Confirmation"), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                                    return;
                                }
                            }
                        }

                        if (Factory.GetLicenceCheck().CanUserDeleteDiagnostics())
                        {
                            DialogResult result = DialogResult.No;
                            // One row shows its workpaper label and type in the question, and
                            // several rows show a generic question. An empty list never reaches
                            // this point, so result stays No only if the dialog says so.
                            if (lst.Count == 1)
                            {
                                diagInfo = (lst.First() as DiagnosticSummaryInfo).DiagInfo;
                                result = System.Windows.Forms.MessageBox.Show(ResourceHelper.GetString("Msg_Diagnostic_Delele_Confirmation") + diagInfo.WorkpaperName + " - " + diagInfo.Type + "?", ResourceHelper.GetString("Msg_Caption_Diagnostic_Delele_Confirmation"), MessageBoxButtons.YesNo);
                            }
                            else if (lst.Count > 1)
                            {
                                result = System.Windows.Forms.MessageBox.Show(ResourceHelper.GetString("Msg_Diagnostic_Multi_Delele_Confirmation"), ResourceHelper.GetString("Msg_Caption_Diagnostic_Delele_Confirmation"), MessageBoxButtons.YesNo);
                            }

                            if (result == System.Windows.Forms.DialogResult.Yes)
                            {
                                for (int i = 0; i < lst.Count; i++)
                                {
                                    diagInfo = (lst[i] as DiagnosticSummaryInfo).DiagInfo;
                                    ClientServices.DeleteDiagnostic(m_binderID, diagInfo.WorkpaperInstanceID, diagInfo.ID);
                                    // Collects each affected workpaper once, so its diagnostic
                                    // pane is notified only one time.
                                    if (!workpaperlist.Contains(diagInfo.WorkpaperInstanceID))
                                    {
                                        workpaperlist.Add(diagInfo.WorkpaperInstanceID);
                                    }
                                }
                            }

                            // Runs whether or not the user confirmed. It does nothing while
                            // refresh is paused or a preload runs. When the user declines, the
                            // workpaper list is empty and no pane is notified.
                            RunDiagnosticRefresh(true);

                            if (m_diagnosticNotification != null)
                            {
                                foreach (string wpid in workpaperlist)
                                {
                                    m_diagnosticNotification.NotifyDiagnosticPane(m_binderPath, wpid);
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

        /// <summary>
        /// Inserts every workpaper definition listed in the '|'-separated text under the same title
        /// ID. For example "d1|d2" gives two inserts. An empty segment is passed on as an empty ID,
        /// and an exception stops the remaining inserts.
        /// </summary>
        private void InsertMissingWP(string missingWPDefID, string titleid)
        {
            using (new FunctionTimer())
            {
                try
                {
                    string[] miswp = missingWPDefID.Split('|');
                    if (miswp != null)
                    {
                        foreach (var wpdefid in miswp)
                        {
                            m_binderServices.InsertMissingWorkpaper(m_binderID, wpdefid, titleid);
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
        /// Finds a window first by exact title, then by a substring of any process's main window
        /// title. It returns false when neither is found or when the search throws.
        /// </summary>
        private bool IsWorkpaperOpen(string caption)
        {
            try
            {
                var result = FindWindowByCaption(IntPtr.Zero, caption);
                if (result.ToInt32() == 0)
                {
                    var rr = System.Diagnostics.Process.GetProcesses();
                    foreach (var proc in rr)
                    {
                        if ((proc.MainWindowTitle.Contains(caption)))
                        {
                            result = proc.MainWindowHandle;
                            break;
                        }
                    }
                }
                if (result.ToInt32() != 0)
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

        /// <summary>
        /// Shortens the text one character at a time from the end until the text plus "..." fits
        /// within the button width minus offset. For example a 200-pixel tab button with offset 25
        /// leaves 175 pixels. The check always includes the ellipsis, and the loop stops when the
        /// text is empty. The tooltip always gets the full text.
        /// </summary>
        private void SetButtonText(Button btn, ToolTip tooltip, string text, int offset)
        {
            try
            {
                string btntxt = text;
                int tlen = btntxt.Length;
                while (TextRenderer.MeasureText(btntxt + "...", btn.Font).Width > btn.Width - offset)
                {
                    btntxt = btntxt.Substring(0, tlen = tlen - 1);
                    if (tlen == 0)
                    {
                        break;
                    }
                }
                if (btntxt.Length < text.Length)
                {
                    btn.Text = btntxt + "...";
                }
                else
                {
                    btn.Text = text;
                }

                tooltip.SetToolTip(btn, text);
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }
        #endregion

        #region private Notification
        /// <summary>
        /// Creates a file-based listener for the binder path and creates the summary file that
        /// FormClosing deletes again. The handler is attached before subscribing, so it is in place
        /// once notifications can arrive. Errors are rethrown, which makes Load fail.
        /// </summary>
        public void RegisterDiagnosticSummaryListener()
        {
            try
            {
                m_diagnosticSummaryListener = null;
                m_diagnosticSummaryListener = new FileSystemDiagnosticNotificationProvider();
                m_diagnosticSummaryListener.CreateDiagnosticSummaryFile(m_binderPath);
                m_diagnosticSummaryListener.OnRefreshDiagnostic += new DiagnosticNotificationHandler(listener_OnDSDiagnosticRefresh);
                m_diagnosticSummaryListener.SubscribeDiagnosticSummary(m_binderPath);
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                throw;
            }
        }
        #endregion

        /// <summary>
        /// Entry point for refresh requests from outside the form. Requests with an empty binder ID
        /// or another binder's ID are ignored, and braces are stripped before comparing, so "{X}"
        /// matches "X". Actions not listed below do nothing.
        /// </summary>
        public void RefreshDiagnosticSummary(string binderID, DiagSummaryRefreshAction action)
        {
            try
            {
                if (string.IsNullOrEmpty(binderID))
                {
                    return;
                }
                binderID = binderID.TrimStart('{').TrimEnd('}');
                if (binderID != m_binderID)
                {
                    return;
                }

                switch (action)
                {
                    case DiagSummaryRefreshAction.RefreshBinder:
                        RefreshBinder();
                        break;

                    case DiagSummaryRefreshAction.RefreshTab:
                        RefreshTabs();
                        break;

                    case DiagSummaryRefreshAction.RefreshWaitInsertWp:
                        StartWaitInsertWorkpaper();
                        break;

                    case DiagSummaryRefreshAction.RefreshWorkpaper:
                        RefreshWorkpapers();
                        break;

                    // After a sync, the workpapers are refreshed at once and a 3-second wait
                    // helper is started.
                    case DiagSummaryRefreshAction.RefreshWorkpaperAfterSync:
                        RefreshWorkpapers();
                        StartWaitProcessComplete(3);
                        break;

                    // m_StopRefresh is set before refreshing and cleared again by the wait
                    // helper's update callback.
                    case DiagSummaryRefreshAction.RefreshWorkpaperAfterDelete:
                        m_StopRefresh = true;
                        RefreshWorkpapers();
                        StartWaitProcessComplete(3);
                        break;

                    case DiagSummaryRefreshAction.RefreshWaitSync:
                        m_StopRefresh = true;
                        break;

                    case DiagSummaryRefreshAction.RefreshDiagnostics:
                        RefreshDiagnostics();
                        break;

                    case DiagSummaryRefreshAction.CloseSummary:
                        _isSummaryActive = false;
                        Close();
                        break;
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        #region notification / refresh
        /// <summary>
        /// May run on the listener's thread. It does not refresh itself: it only sets a flag on the
        /// UI thread, and DiagnosticSummary_Activated runs the refresh. Before the handle exists it
        /// sets the static flag instead, because posting to the window is impossible then.
        /// </summary>
        private void listener_OnDSDiagnosticRefresh(string notifyData)
        {
            try
            {
                if (IsHandleCreated == false)
                {
                    _forceRefresh = true;
                    return;
                }

                BeginInvoke(new MethodInvoker(
                () =>
                {
                    _refreshOnActivated = true;
                }));
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }
        #endregion

        /// <summary>
        /// Does nothing while a preload runs or refresh is paused. While working it sets the pause
        /// flag to block re-entry. If the row count is unchanged after the first rebuild, for
        /// example 12 rows before and after, it rebuilds once more. A change such as 12 to 10 takes
        /// one pass.
        /// </summary>
        private void RunDiagnosticRefresh(bool refreshLastRow)
        {
            try
            {
                if (m_threadGetWPDiagnostics != null)
                {
                    return;
                }

                if (m_PauseRefresh == false)
                {
                    int diagCount = (from x
                                      in m_listDiagnosticInfo
                                      select x).Count();
                    m_PauseRefresh = true;
                    GetDiagnostics();

                    if (diagCount == (from x
                                      in m_listDiagnosticInfo
                                      select x).Count())
                    {
                        GetDiagnostics();
                    }

                    kcGridControl1.DataContext = m_listDiagnosticInfo;
                    kcGridControl1.RefreshGrid(refreshLastRow);
                    m_PauseRefresh = false;
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        /// <summary>
        /// Asks binder services to refresh diagnostics in the binder frame. It is called after
        /// deletes and inserts, and failures are only traced.
        /// </summary>
        private void RefreshBinderFrame()
        {
            try
            {
                m_binderServices.RefreshDiagnosticsInBinderFrame(m_binderID);
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        /// <summary>
        /// Full reload. Both filters return to "All", all lists are rebuilt from the host and from
        /// storage, title IDs are refreshed, and the grid is rebound.
        /// </summary>
        private void RefreshBinder()
        {
            try
            {
                btnTabs.Text = ConstStr_All;
                btnWorkpapers.Text = ConstStr_All;
                TTTab.SetToolTip(btnTabs, ConstStr_All);
                TTWorkpaper.SetToolTip(btnWorkpapers, ConstStr_All);

                GetBinderInfo();
                GetWorkpaperInfo();
                GetDiagnostics();

                kcGridControl1.DataContext = m_listDiagnosticInfo;
                kcGridControl1.RefreshGrid(true);
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }
        /// <summary>
        /// Rebuilds the lists from the host while keeping the user's filters. The selected tab IDs
        /// are saved only when the tab filter is not "All", and the selected workpaper IDs are
        /// always saved. After the rebuild the tab selection is restored by ID, the workpapers are
        /// re-marked from the selected tabs, and the workpaper selection is restored when that
        /// filter is not "All". Then the rows are rebuilt.
        /// </summary>
        private void RefreshWorkpapers()
        {
            try
            {
                List<string> tabList = new List<string>();
                List<string> workpaperList = new List<string>();
                if (btnTabs.Text != ConstStr_All)
                {
                    foreach (SelectOption sop in m_listTabOption)
                    {
                        if (sop.Select == true)
                        {
                            tabList.Add(sop.Tag);
                        }
                    }
                }
                foreach (SelectOption sop in m_listWorkpaperOption)
                {
                    if (sop.Select == true)
                    {
                        workpaperList.Add(sop.Tag);
                    }
                }

                // Always get full tab list so that we can have new and update workpaper's tab information
                GetBinderInfo();
                GetWorkpaperInfo();

                if (btnTabs.Text != ConstStr_All)
                {
                    foreach (SelectOption sop in m_listTabOption)
                    {
                        sop.Select = false;
                        foreach (string tab in tabList)
                        {
                            if (sop.Tag == tab)
                            {
                                sop.Select = true;
                                break;
                            }
                        }
                    }
                }

                // All workpaper flags are cleared so that only workpapers of the selected tabs are
                // marked again below.
                foreach (SelectOption sop in m_listWorkpaperOption)
                {
                    sop.Select = false;
                    sop.Visible = false;
                }
                string wpIndex = string.Empty;
                foreach (SelectOption sop in m_listTabOption)
                {
                    if (sop.Select == true)
                    {
                        // Add the workpapers of each selected tab
                        AddTabWorkpapers(sop.Tag);
                    }
                }

                if (btnWorkpapers.Text != ConstStr_All)
                {
                    wpIndex = string.Empty;
                    foreach (SelectOption sop in m_listWorkpaperOption)
                    {
                        sop.Select = false;
                        foreach (string wp in workpaperList)
                        {
                            if (sop.Tag == wp)
                            {
                                wpIndex = sop.IndexName;
                                sop.Select = true;
                                break;
                            }
                        }
                    }
                    // With a single workpaper chosen, the label is reset to the IndexName of the
                    // last restored match, with 30 pixels reserved.
                    if (btnWorkpapers.Text != ConstStr_All && btnWorkpapers.Text != ConstStr_Multiple)
                    {
                        SetButtonText(btnWorkpapers, TTWorkpaper, wpIndex, 30);
                    }
                }


                GetDiagnostics();

                kcGridControl1.DataContext = m_listDiagnosticInfo;
                kcGridControl1.RefreshGrid(true);
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        /// <summary>
        /// Reloads only the tab list and restores the tab selection by ID. When a single tab was
        /// chosen, the button is relabelled with that tab's IndexName. The workpaper lists and the
        /// grid stay unchanged.
        /// </summary>
        private void RefreshTabs()
        {
            try
            {
                List<string> tabList = new List<string>();
                if (btnTabs.Text != ConstStr_All)
                {
                    foreach (SelectOption sop in m_listTabOption)
                    {
                        if (sop.Select == true)
                        {
                            tabList.Add(sop.Tag);
                        }
                    }
                }

                GetBinderTabInfo();

                if (btnTabs.Text != ConstStr_All)
                {
                    string ts = string.Empty;
                    foreach (SelectOption sop in m_listTabOption)
                    {
                        sop.Select = false;
                        foreach (string tab in tabList)
                        {
                            if (sop.Tag == tab)
                            {
                                ts = sop.IndexName;
                                sop.Select = true;
                                break;
                            }
                        }
                    }

                    if (btnTabs.Text != ConstStr_Multiple)
                    {
                        SetButtonText(btnTabs, TTTab, ts, 25);
                    }
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        /// <summary>
        /// Rebuilds the rows for the current selection. Unlike RunDiagnosticRefresh it ignores the
        /// pause flag and any running preload.
        /// </summary>
        private void RefreshDiagnostics()
        {
            try
            {
                GetDiagnostics();

                kcGridControl1.DataContext = m_listDiagnosticInfo;
                kcGridControl1.RefreshGrid(true);
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }



        #region Events
        /// <summary>
        /// The grid passes the KeyEventArgs as sender. The Delete key deletes the selected rows and
        /// then refreshes the binder frame.
        /// </summary>
        private void EventKeyUp(object sender, EventArgs e)
        {
            try
            {
                if ((sender as KeyEventArgs).KeyCode == Keys.Delete)
                {
                    DeleteDiagnostics(kcGridControl1.GetSelectedRows());
                    RefreshBinderFrame();
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        /// <summary>
        /// The grid passes the id of the chosen menu item, as registered with AddRightMenuItem in
        /// Load, boxed as the sender.
        /// </summary>
        private void EventClickRightMenu(object sender, EventArgs e)
        {
            try
            {
                DiagSummaryMenuAction action = (DiagSummaryMenuAction)(int)sender;
                switch (action)
                {
                    case DiagSummaryMenuAction.MenuDelete:
                        DeleteDiagnostics(kcGridControl1.GetSelectedRows());
                        RefreshBinderFrame();
                        break;
                    case DiagSummaryMenuAction.MenuInsert:
                        // The insert action uses the title ID of the selected row's workpaper,
                        // which GetWorkpaperInfo filled in, and the '|'-separated definition IDs
                        // in OtherInformation. If no title ID is known, nothing is inserted.
                        object item = kcGridControl1.GetSelectedRow();
                        if (item != null)
                        {
                            DiagnosticSummaryInfo dDiag = item as DiagnosticSummaryInfo;
                            string titleid = string.Empty;
                            foreach (WorkpaperInfo wpInfo in m_listWorkpaperInfo)
                            {
                                if (wpInfo.WorkpaperId == dDiag.WorkpaperId)
                                {
                                    titleid = wpInfo.TitleId;
                                    break;
                                }
                            }

                            if (!string.IsNullOrEmpty(titleid))
                            {
                                DiagnosticData diagInfo = dDiag.DiagInfo;
                                InsertMissingWP(diagInfo.OtherInformation, titleid);
                                RunDiagnosticRefresh(true);
                                RefreshBinderFrame();
                            }
                        }

                        break;
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        private void EventClickDiagnostic(object sender, EventArgs e)
        {
        }

        private void EventClickWorkpaper(object sender, EventArgs e)
        {
        }

        private void EventDrillDownDiagnostic(object sender, EventArgs e)
        {
            try
            {
                DiagnosticSummaryInfo diagInfo = sender as DiagnosticSummaryInfo;
                DrillDownDiagnostic(diagInfo.DiagInfo as DiagnosticInfo);
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }


        /// <summary>
        /// The static flag is cleared before Close, and FormClosing clears it again.
        /// </summary>
        private void btnClose_Click(object sender, EventArgs e)
        {
            _isSummaryActive = false;
            Close();
        }

        private void btnDelete_Click(object sender, EventArgs e)
        {
            try
            {
                DeleteDiagnostics(kcGridControl1.GetSelectedRows());
                RefreshBinderFrame();
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }
        /// <summary>
        /// Unpausing refreshes at once and restores the default button colour. Pausing turns the
        /// button light grey, and RunDiagnosticRefresh stays inactive until the next click.
        /// </summary>
        private void btnPause_Click(object sender, EventArgs e)
        {
            try
            {
                m_PauseRefresh = !m_PauseRefresh;

                if (m_PauseRefresh == false)
                {
                    RunDiagnosticRefresh(true);
                    btnPause.BackColor = default(Color);
                }
                else
                {
                    btnPause.BackColor = Color.LightGray;
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        /// <summary>
        /// Closes at once when no binder ID was given. Otherwise it wires the grid, its handlers
        /// and menus, starts the listener, sets texts and images, sizes the window, fills title IDs
        /// and finally clears the pause flag. Exceptions are traced and rethrown.
        /// </summary>
        private void DiagnosticSummary_Load(object sender, EventArgs e)
        {
            using (new FunctionTimer())
            {
                try
                {
                    if (string.IsNullOrEmpty(m_binderID))
                    {
                        Close();
                        return;
                    }
                    m_PauseRefresh = true;

                    _isSummaryActive = true;

                    // Created here, so drill-down and delete notifications are sent only after
                    // Load has run.
                    m_diagnosticNotification = new NotificationDiagnosticDispatcher();

                    kcGridControl1.DataContext = m_listDiagnosticInfo;

                    // The group column and the '|'-separated column names refer to properties of
                    // DiagnosticSummaryInfo, the row type bound to the grid.
                    kcGridControl1.GroupName = "WorkpaperName";
                    kcGridControl1.DataColumns = "colWorkpaperName|colType|colDescription|colCurrentEditor|colPreparerSignoff|colReviewerSignoff";
                    kcGridControl1.WidthColumns = "15%15%40%14%14%14";
                    kcGridControl1.CheckBoxColumns = "colWorkpaperName|colType";
                    kcGridControl1.DrillDownImage = ResourceHelper.GetImage("drill_down_no_dropshadow");

                    kcGridControl1.EventClickRow += new EventHandler(EventClickDiagnostic);
                    kcGridControl1.EventClickRowGroup += new EventHandler(EventClickWorkpaper);
                    kcGridControl1.EventDoubleClickRow += new EventHandler(EventDrillDownDiagnostic);
                    kcGridControl1.EventHClickRightMenu += new EventHandler(EventClickRightMenu);
                    kcGridControl1.EventHKeyUp += new EventHandler(EventKeyUp);

                    // The integer ids given here come back as the sender of EventClickRightMenu.
                    kcGridControl1.AddRightMenuItem(ResourceHelper.GetString("Cntl_Delete_Diagnostics"), (int)DiagSummaryMenuAction.MenuDelete, (Image)ResourceHelper.GetImage("delete_diagnostic"));
                    kcGridControl1.AddRightMenuItem(ResourceHelper.GetString("Cntl_Insert_MissingWP"), (int)DiagSummaryMenuAction.MenuInsert, (Image)ResourceHelper.GetImage("insert_missing_workpaper"));
                    kcGridControl1.RightEnableMenus = "WORKPAPER MISSING_1|XXYYZZ TYPE";

                    RegisterDiagnosticSummaryListener();

                    label_wptabheading.Text = ResourceHelper.GetString("Cntl_WP_Tab_Heading");
                    label_wpheading.Text = ResourceHelper.GetString("Cntl_WP_Heading");
                    ImageList imageList = new ImageList();
                    imageList.ImageSize = new Size(24, 24);
                    imageList.Images.Add((Image)ResourceHelper.GetImage("pause_refresh_32"));

                    btnDelete.Text = ResourceHelper.GetString("Cntl_Delete");
                    btnDelete.Image = (Image)ResourceHelper.GetImage("delete_red_16");

                    btnClose.Text = ResourceHelper.GetString("Cntl_Close");

                    btnPause.Text = ResourceHelper.GetString("Cntl_PauseRefresh");
                    btnPause.ImageList = imageList;
                    btnPause.ImageIndex = Convert.ToInt16(0);

                    btnTabs.Image = (Image)ResourceHelper.GetImage("dropdown_icon");
                    btnWorkpapers.Image = (Image)ResourceHelper.GetImage("dropdown_icon");

                    helpImage.Image = (Image)ResourceHelper.GetImage("ps_help");

                    Icon = ResourceHelper.GetIcon("fensaTiaENGAGEMENT");

                    this.Text = m_summaryCaption;

                    // Set the window size to 70% of the screen
                    InitWindowSize();

                    // The constructor builds the workpaper links without title IDs, so this fills
                    // them before the insert menu can be used.
                    GetWorkpaperInfo();

                    m_PauseRefresh = false;
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                    throw;
                }
            }
        }

        /// <summary>
        /// Stops all outside activity for this binder. It cleans up the dispatcher, deletes the
        /// listener's summary file and stops any preload, so that later loader callbacks find a
        /// null reference and do nothing.
        /// </summary>
        private void DiagnosticSummary_FormClosing(object sender, FormClosingEventArgs e)
        {
            try
            {
                _isSummaryActive = false;

                if (m_diagnosticNotification != null)
                {
                    m_diagnosticNotification.CleanUp();
                }

                if (m_diagnosticSummaryListener != null)
                {
                    m_diagnosticSummaryListener.DeleteDiagnosticSummaryFile(m_binderPath);
                    m_diagnosticSummaryListener = null;
                }

                if (m_threadGetWPDiagnostics != null)
                {
                    m_threadGetWPDiagnostics.ProcessComplete();
                    m_threadGetWPDiagnostics = null;
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        private void helpImage_Click(object sender, EventArgs e)
        {
            try
            {
                HelpManager.DisplayHelp("DIAGNOSTICS");
            }
            catch (Exception ex)
            {
        	    throw ex;
            }
        }

        /// <summary>
        /// Only a click on the right part of the button opens the filter, where X must exceed w/2 +
        /// w/3 using integer division. For the 200-pixel button that is 100 + 66, so X from 167 to
        /// 199. The image is aligned to the right there.
        /// </summary>
        private void btnTabs_Click(object sender, EventArgs e)
        {
            try
            {
                if ((e as MouseEventArgs).Location.X > (btnTabs.Width / 2) + (btnTabs.Width / 3))
                {
                    // The filter control gets the tab options and TabShift, and reports the chosen
                    // IDs back as the sender of EventSelectFilterTab.
                    CustomFilterControl cfc = new CustomFilterControl(m_listTabOption, System.Windows.Forms.Cursor.Position, TabShift);
                    cfc.EventHUpdateControl += new EventHandler(EventSelectFilterTab);
                    cfc.ShowDialog();
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        /// <summary>
        /// Applies a new tab selection. Exactly the returned IDs become selected. The button shows
        /// "All" when every tab was chosen, one tab's label when a single tab was returned, and
        /// "Multiple" otherwise. For example 5 of 5 tabs gives "All" and 2 of 5 gives "Multiple".
        /// The workpaper filter resets to "All", workpapers of the chosen tabs are re-marked, and
        /// the rows and visible count are rebuilt.
        /// </summary>
        private void EventSelectFilterTab(object sender, EventArgs e)
        {
            try
            {
                if (m_threadGetWPDiagnostics != null)
                {
                    m_OnFilterDuringLoad = true;
                }

                List<string> returnList = sender as List<string>;
                foreach (SelectOption sop in m_listTabOption)
                {
                    sop.Select = false;
                }

                string labelName = ConstStr_Multiple;
                string indexName = string.Empty;
                int numOfSelect = 0;
                foreach (SelectOption sop in m_listTabOption)
                {
                    foreach (string s in returnList)
                    {
                        if (sop.Tag == s)
                        {
                            // Set id and index name if only 1 tab is selected
                            if (returnList.Count == 1)
                            {
                                indexName = string.Empty;
                                // A whitespace-only index counts as empty here, so the label is
                                // then the name alone.
                                if (!string.IsNullOrEmpty(sop.Index.Trim()))
                                {
                                    labelName = sop.Index + " - " + sop.Name;
                                }
                                else
                                {
                                    labelName = sop.Name;
                                }
                            }
                            numOfSelect += 1;
                            sop.Select = true;
                            break;
                        }
                    }
                }

                // Compared with the full tab count, so choosing every tab including the unfiled
                // one shows "All".
                if (numOfSelect == m_listTabOption.Count)
                {
                    btnTabs.Text = ConstStr_All;
                    TTTab.SetToolTip(btnTabs, ConstStr_All);
                }
                else
                {
                    SetButtonText(btnTabs, TTTab, labelName, 25);
                }
                btnWorkpapers.Text = ConstStr_All;
                TTWorkpaper.SetToolTip(btnWorkpapers, ConstStr_All);

                foreach (SelectOption sop in m_listWorkpaperOption)
                {
                    sop.Select = false;
                    sop.Visible = false;
                }
                string wpIndex = string.Empty;
                foreach (SelectOption sop in m_listTabOption)
                {
                    if (sop.Select == true)
                    {
                        AddTabWorkpapers(sop.Tag);
                    }
                }

                GetDiagnostics();

                kcGridControl1.DataContext = m_listDiagnosticInfo;
                kcGridControl1.RefreshGrid(true);

                m_filterWpCount = 0;
                foreach (SelectOption sop in m_listWorkpaperOption)
                {
                    if (sop.Visible == true)
                    {
                        m_filterWpCount++;
                    }
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        /// <summary>
        /// Uses the same right-side hit test as the tab button. For the 300-pixel workpaper button
        /// that is X above 150 + 100 = 250.
        /// </summary>
        private void btnWorkpapers_Click(object sender, EventArgs e)
        {
            try
            {
                if ((e as MouseEventArgs).Location.X > (btnWorkpapers.Width / 2) + (btnWorkpapers.Width / 3))
                {
                    CustomFilterControl cfc = new CustomFilterControl(m_listWorkpaperOption, System.Windows.Forms.Cursor.Position, 0);
                    cfc.EventHUpdateControl += new EventHandler(EventSelectFilterWorkpaper);
                    cfc.ShowDialog();
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        /// <summary>
        /// Applies a new workpaper selection. The button shows "All" when the number of chosen
        /// workpapers equals the current visible count, for example 8 of 8. Otherwise it shows one
        /// workpaper's label or "Multiple". Chosen workpapers are then marked Select and Visible,
        /// and the rows are rebuilt from them.
        /// </summary>
        private void EventSelectFilterWorkpaper(object sender, EventArgs e)
        {
            try
            {
                if (m_threadGetWPDiagnostics != null)
                {
                    m_OnFilterDuringLoad = true;
                }

                List<string> returnList = sender as List<string>;
                foreach (SelectOption sop in m_listWorkpaperOption)
                {
                    sop.Select = false;
                }

                string labelName = ConstStr_Multiple;
                int numOfSelect = 0;
                foreach (SelectOption sop in m_listWorkpaperOption)
                {
                    foreach (string s in returnList)
                    {
                        if (sop.Tag == s)
                        {
                            numOfSelect += 1;
                            // Set id and index name if only 1 tab is selected
                            if (returnList.Count == 1)
                            {
                                if (!string.IsNullOrEmpty(sop.Index))
                                {
                                    labelName = sop.Index + " - " + sop.Name;
                                }
                                else
                                {
                                    labelName = sop.Name;
                                }
                            }
                            sop.Select = true;
                            break;
                        }
                    }
                }

                if (numOfSelect == m_filterWpCount)
                {
                    btnWorkpapers.Text = ConstStr_All;
                    TTWorkpaper.SetToolTip(btnWorkpapers, ConstStr_All);
                }
                else
                {
                    SetButtonText(btnWorkpapers, TTWorkpaper, labelName, 30);
                }

                // Chosen workpapers also become visible again, so a workpaper picked while hidden
                // reappears in the filter list. Workpapers that were not chosen keep their Visible
                // flag.
                foreach (SelectOption sop in m_listWorkpaperOption)
                {
                    foreach (string s in returnList)
                    {
                        if (sop.Tag == s)
                        {
                            sop.Select = true;
                            sop.Visible = true;
                            break;
                        }
                    }
                }

                GetDiagnostics();

                kcGridControl1.DataContext = m_listDiagnosticInfo;
                kcGridControl1.RefreshGrid(true);
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }
        #endregion

        /// <summary>
        /// Performs the refresh that listener notifications deferred. Both flags are cleared even
        /// when RunDiagnosticRefresh did nothing because refresh was paused or a preload was
        /// running.
        /// </summary>
        private void DiagnosticSummary_Activated(object sender, EventArgs e)
        {
            if (_refreshOnActivated || _forceRefresh)
            {
                RunDiagnosticRefresh(true);
                _refreshOnActivated = false;
                _forceRefresh = false;
            }
        }

        /// <summary>
        /// Clears only the instance flag. The static _forceRefresh survives until the next
        /// activation.
        /// </summary>
        private void DiagnosticSummary_Deactivate(object sender, EventArgs e)
        {
            _refreshOnActivated = false;
        }

        /// <summary>
        /// Disposes the designer component container if there is one, then the form itself.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout, which the constructor calls first. The anchors keep the action buttons
        /// at the right, and the close button and progress bar at the bottom, when InitWindowSize
        /// enlarges the form. The texts set here are replaced in Load by resource strings, except
        /// the tab and workpaper buttons, which the constructor sets.
        /// </summary>
        private void InitializeComponent()
        {
            this.btnClose = new System.Windows.Forms.Button();
            this.btnDelete = new System.Windows.Forms.Button();
            this.btnPause = new System.Windows.Forms.Button();
            this.helpImage = new System.Windows.Forms.PictureBox();
            this.btnTabs = new System.Windows.Forms.Button();
            this.label_wptabheading = new System.Windows.Forms.Label();
            this.label_wpheading = new System.Windows.Forms.Label();
            this.btnWorkpapers = new System.Windows.Forms.Button();
            this.label_RetrievingDiagnostics = new System.Windows.Forms.Label();
            this.pbar_diagnostics = new System.Windows.Forms.ProgressBar();
            this.kcGridControl1 = new KCGridControl();
            ((System.ComponentModel.ISupportInitialize)(this.helpImage)).BeginInit();
            this.SuspendLayout();
            // 
            // btnClose
            // 
            this.btnClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnClose.Location = new System.Drawing.Point(794, 417);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(75, 25);
            this.btnClose.TabIndex = 1;
            this.btnClose.Text = "Close";
            this.btnClose.UseVisualStyleBackColor = true;
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // btnDelete
            // 
            this.btnDelete.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnDelete.FlatAppearance.BorderSize = 0;
            this.btnDelete.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnDelete.Location = new System.Drawing.Point(784, 27);
            this.btnDelete.Name = "btnDelete";
            this.btnDelete.Size = new System.Drawing.Size(85, 36);
            this.btnDelete.TabIndex = 2;
            this.btnDelete.Text = "Delete";
            this.btnDelete.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btnDelete.UseVisualStyleBackColor = true;
            this.btnDelete.Click += new System.EventHandler(this.btnDelete_Click);
            // 
            // btnPause
            // 
            this.btnPause.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnPause.FlatAppearance.BorderSize = 0;
            this.btnPause.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnPause.Location = new System.Drawing.Point(618, 27);
            this.btnPause.Name = "btnPause";
            this.btnPause.Size = new System.Drawing.Size(164, 36);
            this.btnPause.TabIndex = 3;
            this.btnPause.Text = " Pause Refresh";
            this.btnPause.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btnPause.UseVisualStyleBackColor = true;
            this.btnPause.Click += new System.EventHandler(this.btnPause_Click);
            // 
            // helpImage
            // 
            this.helpImage.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.helpImage.Location = new System.Drawing.Point(845, 4);
            this.helpImage.Name = "helpImage";
            this.helpImage.Size = new System.Drawing.Size(24, 22);
            this.helpImage.TabIndex = 4;
            this.helpImage.TabStop = false;
            this.helpImage.Click += new System.EventHandler(this.helpImage_Click);
            // 
            // btnTabs
            // 
            this.btnTabs.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btnTabs.Location = new System.Drawing.Point(12, 31);
            this.btnTabs.Name = "btnTabs";
            this.btnTabs.Size = new System.Drawing.Size(200, 25);
            this.btnTabs.TabIndex = 5;
            this.btnTabs.Text = "Tabs";
            this.btnTabs.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnTabs.TextImageRelation = System.Windows.Forms.TextImageRelation.TextBeforeImage;
            this.btnTabs.UseVisualStyleBackColor = true;
            this.btnTabs.Click += new System.EventHandler(this.btnTabs_Click);
            // 
            // label_wptabheading
            // 
            this.label_wptabheading.AutoSize = true;
            this.label_wptabheading.Location = new System.Drawing.Point(12, 8);
            this.label_wptabheading.Name = "label_wptabheading";
            this.label_wptabheading.Size = new System.Drawing.Size(63, 17);
            this.label_wptabheading.TabIndex = 6;
            this.label_wptabheading.Text = "WP Tab:";
            // 
            // label_wpheading
            // 
            this.label_wpheading.AutoSize = true;
            this.label_wpheading.Location = new System.Drawing.Point(228, 8);
            this.label_wpheading.Name = "label_wpheading";
            this.label_wpheading.Size = new System.Drawing.Size(34, 17);
            this.label_wpheading.TabIndex = 8;
            this.label_wpheading.Text = "WP:";
            // 
            // btnWorkpapers
            // 
            this.btnWorkpapers.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btnWorkpapers.Location = new System.Drawing.Point(228, 31);
            this.btnWorkpapers.Name = "btnWorkpapers";
            this.btnWorkpapers.Size = new System.Drawing.Size(300, 25);
            this.btnWorkpapers.TabIndex = 7;
            this.btnWorkpapers.Text = "Workpapers";
            this.btnWorkpapers.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnWorkpapers.TextImageRelation = System.Windows.Forms.TextImageRelation.TextBeforeImage;
            this.btnWorkpapers.UseVisualStyleBackColor = true;
            this.btnWorkpapers.Click += new System.EventHandler(this.btnWorkpapers_Click);
            // 
            // label_RetrievingDiagnostics
            // 
            this.label_RetrievingDiagnostics.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.label_RetrievingDiagnostics.AutoSize = true;
            this.label_RetrievingDiagnostics.Location = new System.Drawing.Point(12, 417);
            this.label_RetrievingDiagnostics.Name = "label_RetrievingDiagnostics";
            this.label_RetrievingDiagnostics.Size = new System.Drawing.Size(175, 17);
            this.label_RetrievingDiagnostics.TabIndex = 9;
            this.label_RetrievingDiagnostics.Text = "Waiting for binder to load: ";
            // 
            // pbar_diagnostics
            // 
            this.pbar_diagnostics.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.pbar_diagnostics.Location = new System.Drawing.Point(184, 417);
            this.pbar_diagnostics.Name = "pbar_diagnostics";
            this.pbar_diagnostics.Size = new System.Drawing.Size(250, 25);
            this.pbar_diagnostics.TabIndex = 10;
            // 
            // kcGridControl1
            // 
            this.kcGridControl1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.kcGridControl1.CheckBoxColumns = "";
            this.kcGridControl1.DataColumns = "";
            this.kcGridControl1.DataContext = null;
            this.kcGridControl1.DisableContextMenu = false;
            this.kcGridControl1.GroupName = "";
            this.kcGridControl1.Location = new System.Drawing.Point(1, 79);
            this.kcGridControl1.Name = "kcGridControl1";
            this.kcGridControl1.RightEnableMenus = "";
            this.kcGridControl1.Size = new System.Drawing.Size(881, 325);
            this.kcGridControl1.TabIndex = 0;
            this.kcGridControl1.WidthColumns = "";
            // 
            // DiagnosticSummary
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(882, 455);
            this.Controls.Add(this.pbar_diagnostics);
            this.Controls.Add(this.label_RetrievingDiagnostics);
            this.Controls.Add(this.label_wpheading);
            this.Controls.Add(this.btnWorkpapers);
            this.Controls.Add(this.label_wptabheading);
            this.Controls.Add(this.btnTabs);
            this.Controls.Add(this.helpImage);
            this.Controls.Add(this.btnPause);
            this.Controls.Add(this.btnDelete);
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.kcGridControl1);
            this.MinimumSize = new System.Drawing.Size(900, 500);
            this.Name = "DiagnosticSummary";
            this.Text = "Diagnostic Summary";
            this.Activated += new System.EventHandler(this.DiagnosticSummary_Activated);
            this.Deactivate += new System.EventHandler(this.DiagnosticSummary_Deactivate);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.DiagnosticSummary_FormClosing);
            this.Load += new System.EventHandler(this.DiagnosticSummary_Load);
            ((System.ComponentModel.ISupportInitialize)(this.helpImage)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
