/*
 * Runs binder and workpaper preparation jobs on background threads, and shows workpaper lists in a
 * DevExpress grid control. Each job creates a fresh WorkerDiagnosticSummary, sets its delegates,
 * and starts one of its DoWork methods on a new Thread. Some workers call the progress delegate as
 * they go, and the completion delegate runs when the job finishes, on the worker thread. The
 * wrapper classes WaitProcessComplete, WaitInsertWorkpaper and PreLoadDSData pass those delegates
 * on to their own public delegates. They also expose ProcessComplete, which sets the worker's
 * shared WorkerDone flag. KCGridControl binds DataContext to its grid in the grid's Load event,
 * applies grouping, visible columns, widths, filter popups and the right-click menu there, and
 * then reports clicks, double clicks, menu choices and key presses through its events.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;

using Galdalin.CommonLibrary.Tracing;
using Galdalin.KnowledgeCoach.Interface;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using DevExpress.XtraGrid.Drawing;
using DevExpress.Utils.Drawing;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraEditors.Repository;

namespace Galdalin.KnowledgeCoach.Services.DiagnosticUI
{
    public class WorkpaperStaffInfo
    {
        /// <summary>
        /// A null or empty CE is replaced by the resource string under the key Const_WP_Unassigned;
        /// preparer and reviewer are stored as given, null included.
        /// </summary>
        public WorkpaperStaffInfo(string wpid, string ce, string preparer, string reviewer)
        {
            WorkpaperId = wpid;
            if (string.IsNullOrEmpty(ce))
            {
                WorkpaperCE = Galdalin.KnowledgeCoach.Interface.ResourceHelper.GetString("Const_WP_Unassigned");
            }
            else
            {
                WorkpaperCE = ce;
            }
            WorkpaperPreparer = preparer;
            WorkpaperReviewer = reviewer;
        }

        public string WorkpaperId { get; set; }
        public string WorkpaperCE { get; set; }
        public string WorkpaperPreparer { get; set; }
        public string WorkpaperReviewer { get; set; }
    }

    public class DiagnosticSummaryInfo
    {
        public string WorkpaperName { get; set; }
        public string WorkpaperId { get; set; }
        public string Type { get; set; }
        public string Description { get; set; }
        public string CurrentEditor { get; set; }
        public string PreparerSignoff { get; set; }
        public string ReviewerSignoff { get; set; }

        public DiagnosticData DiagInfo { get; set; }
    }

    public class WorkpaperInfo
    {
        public string WorkpaperId { get; set; }
        public string TitleId { get; set; }
        public string TabId { get; set; }
    }

    //-------------------------------------------------------------------    Worker class   ----------------------------------------------------------
    public class WorkerDiagnosticSummary
    {
        /// <summary>
        /// Progress callback: workers that report progress call it on their own thread, after each
        /// wait interval or after each workpaper definition.
        /// </summary>
        public delegate void ContactCaller();
        /// <summary>
        /// Completion callback; the DoWork methods call it on the worker thread when their job
        /// ends.
        /// </summary>
        public delegate void Return2Caller();

        //delegate to UI
        public Return2Caller _return2Caller;
        /// <summary>
        /// Both delegates must be set before the thread starts, because the workers invoke them
        /// without a null check.
        /// </summary>
        public ContactCaller _contactCaller;

        /// <summary>
        /// Shared between the worker thread and the wrapper classes: false while a job runs and
        /// true once it ends; DoWorkWaitProcessComplete also stops when another thread sets it to
        /// true.
        /// </summary>
        public Boolean WorkerDone = true;

        /// <summary>
        /// FindWindow with a zero class pointer matches a top-level window whose title equals the
        /// caption exactly, and returns a zero handle when there is none.
        /// </summary>
        [DllImport("user32.dll", EntryPoint = "FindWindow", SetLastError = true)]
        private static extern IntPtr FindWindowByCaption(IntPtr ZeroOnly, string lpWindowName);

        /// <summary>
        /// Polls until stopped from outside. data is a boxed int of seconds, so 2 gives a 2000 ms
        /// sleep, and the progress callback fires after each sleep. The loop ends only after
        /// ProcessComplete on the wrapper sets WorkerDone, so completion can arrive up to one
        /// interval later.
        /// </summary>
        public void DoWorkWaitProcessComplete(Object data)
        {
            int sec = ((int)data) * 1000;
            WorkerDone = false;
            while (!WorkerDone)
            {
                Thread.Sleep(sec);

                _contactCaller();
            }

            WorkerDone = true;
            _return2Caller();
        }

        /// <summary>
        /// Opens the data store of each workpaper in the list passed by
        /// PreLoadDSData.LoadWorkpaperDiagnostics. Slot 0 is the binder ID, used here as the client
        /// ID, and slot 4 is the definition list; slots 1 to 3 are not read.
        /// </summary>
        public void DoWorkGetWorkPaperDiagnostic(Object data)
        {
            try
            {
                WorkerDone = false;

                object[] arrParameter = data as object[];
                var clientId = arrParameter[0].ToString();
                var paperdefines = arrParameter[4] as BaseWorkpaperDefinitionList;
                
                // The progress callback fires once per entry, null entries and unresolved
                // definitions included, so a caller can count ticks against the list length.
                foreach (BaseWorkpaperDefinition paperdefine in paperdefines)
                {
                    if (paperdefine != null)
                    {
                        // Only definitions that the content library resolves by reference tag and
                        // title ID have their data store opened; the others are skipped without
                        // notice.
                        if (Galdalin.KnowledgeCoach.ContentLibrary.ContentLibrary.GetShortWorkpaperDefination(paperdefine.ReferenceTag, paperdefine.TitleID) != null)
                        {
                            ClientServices.OpenWorkPaperDataStore(clientId, paperdefine.InstanceID.ToString(), string.Empty, string.Empty, false);
                        }
                    }
                    _contactCaller();
                }

                WorkerDone = true;
                _return2Caller();
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                // WorkerDone is already true here only when the completion callback itself threw,
                // so this check keeps the callback from running a second time.
                if (!WorkerDone)
                {
                    WorkerDone = true;
                    _return2Caller();
                }
            }
        }

        /// <summary>
        /// Sets up the workpaper licence and then blocks until ClientServices reports the binder
        /// open. data is the four-string array from LoadCheckAndWaitForOpenBinder, and only the
        /// binder ID and binder name are read from it.
        /// </summary>
        public void DoWorkCheckAndWaitForOpenBinder(object data)
        {
            try
            {
                WorkerDone = false;

                string[] arrParameter = data as string[];
                //arrParameter[0] - binderid
                //arrParameter[1] - binderfilename
                BinderServices binderService = new BinderServices();

                //Setup license
                var pLicence = Factory.GetLicenceCheck();
                // Licence setup comes first; if it throws, the wait is skipped and the catch below
                // reports completion.
                pLicence.SetupLicence(ClientServices.GetWorkpaperLicence(arrParameter[0]), arrParameter[1]);
                // Blocks this worker thread, not the UI thread, for as long as ClientServices
                // takes.
                ClientServices.CheckAndWaitForOpenBinder(arrParameter[0]);

                WorkerDone = true;
                _return2Caller();
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                // Same guard as in DoWorkGetWorkPaperDiagnostic, so completion is reported once
                // even if the callback itself throws.
                if (!WorkerDone)
                {
                    WorkerDone = true;
                    _return2Caller();
                }
            }
        }

        /// <summary>
        /// Waits for a window with the properties caption to appear and then to close, and reports
        /// completion once it is gone. It has no progress callback and no timeout, and setting
        /// WorkerDone from outside ends neither loop.
        /// </summary>
        public void DoWorkWaitForInsert()
        {
            try
            {
                WorkerDone = false;
                Thread.Sleep(500);
                // Matched exactly by FindWindow, and as a case-sensitive substring of each
                // process's main window title.
                string textForSearch = "selected workpapers properties";

                // the IntPtr returned will be Zero if the window is not found
                while (true)
                {
                    // Phase one polls every 500 ms until either lookup finds the window.
                    IntPtr hWnd = FindWindowByCaption(IntPtr.Zero, textForSearch);
                    if (hWnd.ToInt32() == 0)
                    {
                        // Fallback for windows FindWindow misses, such as titles that only contain
                        // the caption; the scan stops at the first matching process.
                        Process[] TheProcesses = Process.GetProcesses();
                        foreach (Process TheProcess in TheProcesses)
                        {
                            if (TheProcess.MainWindowTitle.Contains(textForSearch))
                            {
                                hWnd = TheProcess.MainWindowHandle;
                                break;
                            }
                        }
                    }
                    if (hWnd.ToInt32() != 0)
                    {
                        break;
                    }
                    Thread.Sleep(500);
                }

                // Phase two repeats the same two lookups without a pause, and ends with completion
                // on the first pass where neither lookup finds the window.
                while (true)
                {
                    IntPtr hWnd = FindWindowByCaption(IntPtr.Zero, textForSearch);
                    if (hWnd.ToInt32() == 0)
                    {
                        Process[] TheProcesses = Process.GetProcesses();
                        foreach (Process TheProcess in TheProcesses)
                        {
                            if (TheProcess.MainWindowTitle.Contains(textForSearch))
                            {
                                hWnd = TheProcess.MainWindowHandle;
                                break;
                            }
                        }
                    }
                    if (hWnd.ToInt32() == 0)
                    {
                        WorkerDone = true;
                        _return2Caller();
                        break;
                    }
                }
            }
            catch (Exception ex)
            {
                // Unlike the other workers, this catch does not call the completion callback, so a
                // failure here leaves WorkerDone false and WaitInsertWorkpaper never signals.
                GaldalinTrace.WriteException(ex);
            }
        }
    }
    //-------------------------------------------------------------------    wait process complete     -----------------------------------------------------
    public class WaitProcessComplete
    {
        /// <summary>
        /// Wraps a periodic wait: _waitUpdate fires every interval and _waitComplete fires once
        /// after ProcessComplete, both on the worker thread.
        /// </summary>
        public delegate void WaitComplete();
        public delegate void WaitUpdate();

        //delegate to Caller
        public WaitComplete _waitComplete;
        public WaitUpdate _waitUpdate;

        //thread of waiting
        WorkerDiagnosticSummary _workerWait;
        /// <summary>
        /// Recreated by every Load, so only the latest worker is reachable from ProcessComplete.
        /// </summary>
        Thread _threadWait;

        public WaitProcessComplete()
        {
            _workerWait = null;
            _threadWait = null;
        }

        /// <summary>
        /// Starts a new waiting thread with the interval in seconds; Load(3), for example, ticks
        /// _waitUpdate every 3 s. A thread from an earlier Load keeps running with its own worker,
        /// which ProcessComplete no longer reaches.
        /// </summary>
        public void Load(int seconds)
        {
            _workerWait = null;
            _threadWait = null;

            _workerWait = new WorkerDiagnosticSummary();
            _workerWait._return2Caller = new WorkerDiagnosticSummary.Return2Caller(LoadComplete);
            _workerWait._contactCaller = new WorkerDiagnosticSummary.ContactCaller(LoadUpdate);
            _threadWait = new Thread(_workerWait.DoWorkWaitProcessComplete);
            _threadWait.Start(seconds);
        }

        public  void LoadComplete()
        {
            // Checked here because the worker invokes this forwarder unconditionally, and the
            // caller may leave the delegate unset.
            if (_waitComplete != null)
            {
                _waitComplete();
            }
        }

        public void LoadUpdate()
        {
            if (_waitUpdate != null)
            {
                _waitUpdate();
            }
        }

        /// <summary>
        /// Ends the wait loop at its next wake-up; before any Load there is no worker, and the call
        /// does nothing.
        /// </summary>
        public void ProcessComplete()
        {
            if ( _workerWait != null )
            {
                _workerWait.WorkerDone = true;
            }
        }
    }
    //-------------------------------------------------------------------    wait insert workpaper     -----------------------------------------------------
    public class WaitInsertWorkpaper
    {
        public delegate void WaitComplete();

        //delegate to Caller
        public WaitComplete _waitComplete;

        //thread of waiting
        WorkerDiagnosticSummary _workerWait;
        Thread _threadWait;

        public WaitInsertWorkpaper()
        {
            _workerWait = null;
            _threadWait = null;
        }

        /// <summary>
        /// Starts watching for the properties window; only the completion delegate is wired,
        /// because DoWorkWaitForInsert never reports progress.
        /// </summary>
        public void Load()
        {
            _workerWait = null;
            _threadWait = null;

            _workerWait = new WorkerDiagnosticSummary();
            _workerWait._return2Caller = new WorkerDiagnosticSummary.Return2Caller(LoadComplete);
            _threadWait = new Thread(_workerWait.DoWorkWaitForInsert);
            _threadWait.Start();
        }

        /// <summary>
        /// This forwarder has no null check, so _waitComplete must be set before Load.
        /// </summary>
        public void LoadComplete()
        {
            _waitComplete();
        }

        /// <summary>
        /// Only sets WorkerDone; DoWorkWaitForInsert does not read the flag, so this does not stop
        /// the window watch.
        /// </summary>
        public void ProcessComplete()
        {
            if (_workerWait != null)
            {
                _workerWait.WorkerDone = true;
            }
        }
    }

    //-------------------------------------------------------------------    Preload Diagnostics Data     -----------------------------------------------------
    public class PreLoadDSData
    {
        public delegate void LoadStatus();
        public delegate void PreLoadComplete();

        //delegate to Caller
        public PreLoadComplete _preLoadComplete;
        /// <summary>
        /// Both delegates are called on the worker thread, so handlers that touch controls must
        /// marshal to the UI thread.
        /// </summary>
        public LoadStatus _loadStatus;

        //thread of waiting
        WorkerDiagnosticSummary _workerPLDiagnostics;
        /// <summary>
        /// Shared by both load methods, so starting one job replaces the worker and thread of the
        /// previous one.
        /// </summary>
        Thread _threadDiagnostics;

        public PreLoadDSData()
        {
            _workerPLDiagnostics = null;
            _threadDiagnostics = null;
        }

        /// <summary>
        /// Packs the four strings in the order DoWorkCheckAndWaitForOpenBinder reads them and
        /// starts that job on a new thread. It returns at once, and completion arrives through
        /// _preLoadComplete.
        /// </summary>
        public void LoadCheckAndWaitForOpenBinder(string binderID, string binderName, string binderPath, string licenseXML)
        {
            try
            {
                string[] arrParam = new string[]
                    {
                        binderID, 
                        binderName,
                        binderPath,
                        licenseXML
                    };
                
                _workerPLDiagnostics = null;
                _threadDiagnostics = null;

                _workerPLDiagnostics = new WorkerDiagnosticSummary();
                _workerPLDiagnostics._return2Caller = new WorkerDiagnosticSummary.Return2Caller(LoadComplete);
                _workerPLDiagnostics._contactCaller = new WorkerDiagnosticSummary.ContactCaller(UpdateLoad);
                _threadDiagnostics = new Thread(_workerPLDiagnostics.DoWorkCheckAndWaitForOpenBinder);
                _threadDiagnostics.Start(arrParam);
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        /// <summary>
        /// Same pattern for the workpaper pass; binderworkpapers must sit in slot 4, where
        /// DoWorkGetWorkPaperDiagnostic looks for it.
        /// </summary>
        public void LoadWorkpaperDiagnostics(string binderID, string binderName, string binderPath, string licenseXML, BaseWorkpaperDefinitionList binderworkpapers)
        {
            try
            {
                object[] arrParamVal = new object[]
                    {
                        binderID, 
                        binderName,
                        binderPath,
                        licenseXML,
                        binderworkpapers
                    };

                _workerPLDiagnostics = null;
                _threadDiagnostics = null;

                _workerPLDiagnostics = new WorkerDiagnosticSummary();
                _workerPLDiagnostics._return2Caller = new WorkerDiagnosticSummary.Return2Caller(LoadComplete);
                _workerPLDiagnostics._contactCaller = new WorkerDiagnosticSummary.ContactCaller(UpdateLoad);
                _threadDiagnostics = new Thread(_workerPLDiagnostics.DoWorkGetWorkPaperDiagnostic);
                _threadDiagnostics.Start(arrParamVal);
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        public void LoadComplete()
        {
            // The workers also call this from their catch blocks, where a throw would end the
            // process, and the caller sets this delegate only after the thread has started.
            if (_preLoadComplete != null)
            {
                _preLoadComplete();
            }
        }

        /// <summary>
        /// No null check, so _loadStatus must be set before LoadWorkpaperDiagnostics starts, since
        /// that job calls it once per definition.
        /// </summary>
        public void UpdateLoad()
        {
            _loadStatus();
        }

        /// <summary>
        /// False before the first load and while a job runs; true once the latest worker has
        /// finished or ProcessComplete has been called.
        /// </summary>
        public Boolean CheckPreloadDiagnostic()
        {
            return (_workerPLDiagnostics != null && _workerPLDiagnostics.WorkerDone);
        }

        /// <summary>
        /// Marks the latest worker done, which makes CheckPreloadDiagnostic return true; neither
        /// preload job reads the flag while running, so the work itself goes on.
        /// </summary>
        public void ProcessComplete()
        {
            if (_workerPLDiagnostics != null)
            {
                _workerPLDiagnostics.WorkerDone = true;
            }
        }
    }

    //--------------------------------------------------------------------------------------------------------------------------------------------------
    public partial class KCGridControl : UserControl
    {
        /// <summary>
        /// All configuration properties must be set before the grid raises its Load event, where
        /// they are read once.
        /// </summary>
        public KCGridControl()
        {
            InitializeComponent();
            DataContext = null;
            GroupName = string.Empty;
            DataColumns = string.Empty;
            WidthColumns = string.Empty;
            CheckBoxColumns = string.Empty;
            RightEnableMenus = string.Empty;
            DisableContextMenu = false;
            EnableContextMenu = true;
            LastRowGroup = 0;
            ListRightMenuItem = new List<ToolStripMenuItem>();
            RightContentMenu = new ContextMenuStrip();
        }

        /// <summary>
        /// Bound to the grid in Load and again on each RefreshGrid.
        /// </summary>
        public object DataContext { get; set; }
        public string GroupName { get; set; }
        /// <summary>
        /// Upper-cased and searched as text for each column's Name; see gridControlServices_Load.
        /// </summary>
        public string DataColumns { get; set; }
        /// <summary>
        /// Percentages joined by '%', such as "25%75", which Load converts to pixel widths joined
        /// by '|'.
        /// </summary>
        public string WidthColumns { get; set; }
        /// <summary>
        /// Split on '|' into RightEnableMenusArray during Load.
        /// </summary>
        public string RightEnableMenus { get; set; }
        public Boolean DisableContextMenu { get; set; }
        /// <summary>
        /// Names of columns whose filter popup becomes a checked list and which may be moved.
        /// </summary>
        public string CheckBoxColumns { get; set; }

        /// <summary>
        /// Row events pass the clicked row object as sender and null as the event arguments.
        /// </summary>
        public event EventHandler EventClickRow;
        public event EventHandler EventClickRowGroup;
        public event EventHandler EventDoubleClickRow;
        /// <summary>
        /// Passes the menu item's Tag, which is the menuID given to AddRightMenuItem, as sender.
        /// </summary>
        public event EventHandler EventHClickRightMenu;
        /// <summary>
        /// Passes the KeyEventArgs as sender.
        /// </summary>
        public event EventHandler EventHKeyUp;

        /// <summary>
        /// When set before Load, adds an unbound image column in the first position that shows this
        /// image on every row.
        /// </summary>
        public Image DrillDownImage;
        /// <summary>
        /// Handle of the last data row clicked; it is -1 until the first click and is not reset by
        /// RefreshGrid.
        /// </summary>
        private int SelectedRowHandle = -1;
        private Boolean EnableContextMenu = true;
        /// <summary>
        /// Handle of the group row to restore on refresh; group handles are negative, so 0 means
        /// none.
        /// </summary>
        private int LastRowGroup;
        private string[] RightEnableMenusArray = null;
        private List<ToolStripMenuItem> ListRightMenuItem;
        private ContextMenuStrip RightContentMenu;

        private System.ComponentModel.IContainer components = null;
        private GridControl gridControlServices;
        private GridView gridView1;

        /// <summary>
        /// Items are only queued here. SetupRightMenu copies them into the context menu during
        /// Load, so items added after Load do not appear.
        /// </summary>
        public void AddRightMenuItem(string text, int menuID, Image img)
        {
            try
            {
                if (ListRightMenuItem != null)
                {
                    ToolStripMenuItem item = new ToolStripMenuItem();
                    item.Text = text;
                    item.Tag = menuID;
                    item.Image = img;
                    item.Click += new System.EventHandler(this.RightMenuItem_Click);

                    ListRightMenuItem.Add(item);
                }
            }
            catch (Exception e)
            {
                GaldalinTrace.WriteException(e);
            }
        }

        private void SetupRightMenu()
        {
            try
            {
                if (ListRightMenuItem != null)
                {
                    // Cleared before copying, so the menu holds exactly the queued items.
                    RightContentMenu.Items.Clear();
                    if (ListRightMenuItem != null)
                    {
                        foreach (ToolStripMenuItem item in ListRightMenuItem)
                        {
                            RightContentMenu.Items.Add(item);
                        }
                    }
                }
            }
            catch (Exception e)
            {
                GaldalinTrace.WriteException(e);
            }
        }

        /// <summary>
        /// Rebinds DataContext and keeps all groups open; with lastRowGroup true it also reselects,
        /// expands and focuses the group row last recorded by a click.
        /// </summary>
        public void RefreshGrid(Boolean lastRowGroup)
        {
            try
            {
                gridView1.ExpandAllGroups();
                
                // Setting null first forces a rebind even when DataContext is the same object as
                // before.
                gridControlServices.DataSource = null;
                gridControlServices.DataSource = DataContext;

                gridControlServices.Refresh();
                gridView1.ExpandAllGroups();

                if (lastRowGroup)
                {
                    // Only negative handles are group rows; the default of 0 means no group was
                    // recorded, so nothing is restored.
                    if (LastRowGroup < 0)
                    {
                        gridView1.UnselectRow(-1);
                        gridView1.SelectRow(LastRowGroup);
                        gridView1.ExpandGroupRow(LastRowGroup);
                        gridView1.FocusedRowHandle = LastRowGroup;
                    }
                }
            }
            catch (Exception e)
            {
                GaldalinTrace.WriteException(e);
            }
        }

        /// <summary>
        /// Returns the row objects of the selected rows, an empty list when nothing is selected, or
        /// null if the grid throws.
        /// </summary>
        public List<object> GetSelectedRows()
        {
            try
            {
                List<object> lstItem = new List<object>();

                int[] indexRows = gridView1.GetSelectedRows();
                foreach (int indexrow in indexRows)
                {
                    lstItem.Add(gridView1.GetRow(indexrow));
                }

                return lstItem;
            }
            catch (Exception e)
            {
                GaldalinTrace.WriteException(e);
            }

            return null;
        }

        /// <summary>
        /// Reads the row last recorded by gridView1_RowClick, not the current selection, and
        /// returns null before the first data-row click.
        /// </summary>
        public object GetSelectedRow()
        {
            try
            {
                if (SelectedRowHandle != -1)
                {
                    return gridView1.GetRow(SelectedRowHandle);
                }
            }
            catch (Exception e)
            {
                GaldalinTrace.WriteException(e);
            }
            return null;
        }

        string CalculateColumnSize(string strWidths)
        {
            if (string.IsNullOrEmpty(strWidths))
                return string.Empty;

            string[] strWidthArr = null;
            strWidthArr = strWidths.Trim().Split('%');
            if (strWidthArr.Count() > 0)
            { 
                strWidths = string.Empty;
                int totalWidth = this.Width;
                double colWidth = 0;
                foreach (string wid in strWidthArr)
                {
                    colWidth = totalWidth * (Convert.ToDouble(wid) / 100);
                    if (string.IsNullOrEmpty(strWidths))
                        strWidths = Convert.ToString((int)colWidth);
                    else
                        strWidths = strWidths + "|" + Convert.ToString((int)colWidth);
                }
            }
            return strWidths;
        }

        /// <summary>
        /// Only the header's sort arrow is removed; sorting itself still works.
        /// </summary>
        private void RemoveSortGlyphIfNeccessary(ColumnHeaderCustomDrawEventArgs args)
        {
            try
            {
                //Remove sort element to get rid of ascending and descending sorting products column
                DrawElementInfo element = FindSortGlyphElement(args.Info);
                if (element == null)
                    return;

                args.Info.InnerElements.Remove(element);
                // Bounds are recalculated so the header layout no longer keeps room for the
                // removed glyph.
                args.Painter.CalcObjectBounds(args.Info);
            }
            catch (Exception e)
            {
                GaldalinTrace.WriteException(e);
            }
        }

        private DevExpress.Utils.Drawing.DrawElementInfo FindSortGlyphElement(GridColumnInfoArgs info)
        {
            foreach (DrawElementInfo el in info.InnerElements)
            {
                if (el.ElementInfo is SortedShapeObjectInfoArgs)
                    return el;
            }

            return null;
        }

        /// <summary>
        /// Runs once when the grid loads. It binds DataContext, then applies the image column,
        /// selection, grouping, column visibility, widths, filters and menus in that order. Any
        /// exception skips every remaining step.
        /// </summary>
        private void gridControlServices_Load(object sender, EventArgs e)
        {
            try
            {
                gridView1.OptionsBehavior.Editable = false;
                gridView1.OptionsFilter.AllowFilterEditor = false;
                // Group rows show the group value and summary without the column caption.
                gridView1.GroupFormat = "{1} {2}";
                gridControlServices.BeginUpdate();
                gridControlServices.DataSource = DataContext;
                gridControlServices.EndUpdate();

                // The image column is inserted before the column loop below, which keeps it
                // visible by its name colDDImage and gives it 40 pixels.
                if (DrillDownImage != null)
                {
                    RepositoryItemPictureEdit edit = new RepositoryItemPictureEdit();
                    edit.BeginInit();
                    gridControlServices.RepositoryItems.Add(edit);
                    edit.Name = "pictureEdit";
                    edit.EndInit();

                    GridColumn column = new GridColumn();
                    column.ColumnEdit = edit;
                    column.Caption = " ";
                    column.FieldName = "DDImage";
                    column.Name = "colDDImage";
                    column.Visible = true;
                    column.VisibleIndex = 0;
                    // Unbound, so its value comes from gridView1_CustomUnboundColumnData, keyed on
                    // the field name DDImage.
                    column.UnboundType = DevExpress.Data.UnboundColumnType.Object;

                    gridView1.Columns.Insert(0, column);
                }

                gridView1.OptionsSelection.MultiSelect = true;
                gridView1.OptionsSelection.MultiSelectMode = GridMultiSelectMode.RowSelect;

                // GroupName must name an existing column; if the lookup fails, the catch ends the
                // load here.
                if (!string.IsNullOrEmpty(GroupName))
                {
                    gridView1.BeginSort();
                    gridView1.Columns[GroupName].GroupInterval = ColumnGroupInterval.Value;
                    gridView1.Columns[GroupName].GroupIndex = 0;
                    gridView1.EndSort();
                }
                gridView1.OptionsView.ShowIndicator = false;
                // Together with GroupRowCollapsing refusing every collapse, this keeps groups
                // expanded at all times.
                gridView1.OptionsView.ShowGroupExpandCollapseButtons = false;
                gridView1.OptionsCustomization.AllowColumnMoving = false;
                gridView1.OptionsCustomization.AllowGroup = false;
                gridView1.OptionsView.ShowGroupPanel = false;

                if (!string.IsNullOrEmpty(DataColumns))
                {
                    // Converted here because the pixel values depend on the control's Width at
                    // load time.
                    WidthColumns = CalculateColumnSize(WidthColumns);

                    string[] strColWidths = null;
                    int counter = 0, colWidths = 0;
                    if (!string.IsNullOrEmpty(WidthColumns))
                    {
                        strColWidths = WidthColumns.Trim().Split('|');
                        colWidths = strColWidths.Count();
                    }

                    for (int i = 0; i < gridView1.Columns.Count; i++)
                    {
                        // A column is hidden unless its upper-cased Name occurs anywhere in the
                        // upper-cased DataColumns text, so a name that is a substring of a listed
                        // one also stays visible.
                        if (!DataColumns.ToUpper().Contains(gridView1.Columns[i].Name.Trim().ToUpper()) && !((gridView1.Columns[i].Name.Trim().Contains("colDDImage"))))
                        {
                            gridView1.Columns[i].Visible = false;
                            gridView1.Columns[i].Width = 0;
                        }
                        else
                        {
                            // With CheckBoxColumns set, only the listed columns get a checked-list
                            // filter and may be moved; without it, every visible column gets the
                            // checked-list filter.
                            if (!string.IsNullOrEmpty(CheckBoxColumns))
                            {
                                if (CheckBoxColumns.Contains(gridView1.Columns[i].Name))
                                {
                                    gridView1.Columns[i].OptionsFilter.FilterPopupMode = FilterPopupMode.CheckedList;
                                    gridView1.Columns[i].OptionsColumn.AllowMove = true;
                                }
                                else
                                {
                                    gridView1.Columns[i].OptionsColumn.AllowMove = false;
                                }
                            }
                            else
                            {
                                gridView1.Columns[i].OptionsFilter.FilterPopupMode = FilterPopupMode.CheckedList;
                            }

                            // Widths are handed out in visible-column order. With "161|484" and
                            // visible columns colDDImage, colA and colB, the image column gets 40
                            // without using a slot, colA gets 161 and colB gets 484. Visible
                            // columns beyond the list keep their width.
                            if (counter < colWidths)
                            {
                                if ((gridView1.Columns[i].Name.Trim().Contains("colDDImage")))
                                    gridView1.Columns[i].Width = 40;
                                else
                                {
                                    // Convert.ToInt16 limits each width to 32767 pixels.
                                    gridView1.Columns[i].Width = Convert.ToInt16(strColWidths[counter]);
                                    counter = counter + 1;
                                }
                            }
                        }
                    }
                }

                gridView1.ExpandAllGroups();
                // Menu items queued by AddRightMenuItem before this point are copied into the
                // context menu.
                SetupRightMenu();

                if (!string.IsNullOrEmpty(RightEnableMenus))
                {
                    RightEnableMenusArray = RightEnableMenus.Trim().Split('|');
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        /// <summary>
        /// Records the clicked group, or the parent group of the clicked data row, in LastRowGroup
        /// for RefreshGrid, toggles EnableContextMenu, and raises the group or row event.
        /// </summary>
        private void gridView1_Click(object sender, EventArgs e)
        {
            try
            {
                // Assumes the view passes mouse arguments; any other type fails the cast and is
                // only traced.
                GridHitInfo gInfo = gridView1.CalcHitInfo(((MouseEventArgs)e).X, ((MouseEventArgs)e).Y);
                if (gInfo.InRow)
                {
                    object rowItem = gridView1.GetRow(gInfo.RowHandle);
                    // Negative handles are group rows, and the context menu flag is cleared for
                    // them.
                    if (gInfo.RowHandle < 0)
                    {
                        EnableContextMenu = false;
                        LastRowGroup = gInfo.RowHandle;
                        if (EventClickRowGroup != null)
                            EventClickRowGroup(rowItem, null);
                    }
                    else
                    {
                        EnableContextMenu = true;
                        int indexParent = gridView1.GetParentRowHandle(gInfo.RowHandle);
                        // A parent handle is negative when the row sits in a group; otherwise
                        // LastRowGroup falls back to 0, meaning no group.
                        if (indexParent < 0)
                            LastRowGroup = indexParent;
                        else
                            LastRowGroup = 0;

                        if (EventClickRow != null)
                            EventClickRow(rowItem, null);
                    }
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        /// <summary>
        /// Only data rows, with handles of 0 or more, raise EventDoubleClickRow, and the parent
        /// group is recorded as in gridView1_Click.
        /// </summary>
        private void gridView1_DoubleClick(object sender, EventArgs e)
        {
            try
            {
                GridHitInfo gInfo = gridView1.CalcHitInfo(((MouseEventArgs)e).X, ((MouseEventArgs)e).Y);
                if (gInfo.InRow)
                {
                    if (gInfo.RowHandle >= 0)
                    {
                        int indexParent = gridView1.GetParentRowHandle(gInfo.RowHandle);
                        if (indexParent < 0)
                            LastRowGroup = indexParent;
                        else
                            LastRowGroup = 0;

                        object rowItem = gridView1.GetRow(gInfo.RowHandle);
                        if (EventDoubleClickRow != null)
                            EventDoubleClickRow(rowItem, null);
                    }
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        private void gridView1_ColumnFilterChanged(object sender, EventArgs e)
        {
            // Filtering can rebuild the groups, so they are expanded again.
            gridView1.ExpandAllGroups();
        }

        private void gridView1_GroupRowCollapsing(object sender, RowAllowEventArgs e)
        {
            // Cancels every collapse, so rows are never hidden under a closed group.
            e.Allow = false;
        }

        private void gridView1_CustomDrawColumnHeader(object sender, ColumnHeaderCustomDrawEventArgs e)
        {
            RemoveSortGlyphIfNeccessary(e);
        }

        private void gridView1_CustomUnboundColumnData(object sender, CustomColumnDataEventArgs e)
        {
            // Supplies the drill-down image for every row when the grid asks for the unbound
            // DDImage value.
            if ((e.Column.FieldName == "DDImage") && e.IsGetData && (DrillDownImage != null))
            {
                e.Value = DrillDownImage;
            }
        }

        private void gridView1_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            // Shows the menu only for right clicks over a row, group rows included, at the mouse
            // position within the grid.
            if (e.Button == MouseButtons.Right && RightContentMenu != null)
            {
                GridView view = (GridView)sender;
                if (view.CalcHitInfo(e.Location).InRow)
                {
                    RightContentMenu.Show(view.GridControl, e.Location);
                }
            }
        }

        private void RightMenuItem_Click(object sender, EventArgs e)
        {
            // Tag holds the menuID set in AddRightMenuItem, boxed as an int.
            ToolStripMenuItem item = sender as ToolStripMenuItem;
            if (EventHClickRightMenu != null)
            {
                EventHClickRightMenu(item.Tag, null);
            }
        }

        private void gridView1_KeyUp(object sender, KeyEventArgs e)
        {
            if (EventHKeyUp != null)
            {
                EventHKeyUp(e, null);
            }
        }

        private void gridView1_RowClick(object sender, RowClickEventArgs e)
        {
            // Group rows are ignored, so SelectedRowHandle always refers to a data row.
            if (e.RowHandle >= 0)
            {
                SelectedRowHandle = e.RowHandle;
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// ColumnAutoWidth is off so the pixel widths set in Load are kept; the grid fills the
        /// control, and its Load event drives all further setup.
        /// </summary>
        private void InitializeComponent()
        {
            this.gridControlServices = new GridControl();
            this.gridView1 = new GridView();
            ((System.ComponentModel.ISupportInitialize)(this.gridControlServices)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView1)).BeginInit();
            this.SuspendLayout();
            // 
            // gridControlServices
            // 
            this.gridControlServices.Dock = DockStyle.Fill;
            this.gridControlServices.Location = new Point(0, 0);
            this.gridControlServices.MainView = this.gridView1;
            this.gridControlServices.Name = "gridControlServices";
            this.gridControlServices.Size = new Size(646, 218);
            this.gridControlServices.TabIndex = 0;
            this.gridControlServices.ViewCollection.AddRange(new BaseView[] {
            this.gridView1});
            this.gridControlServices.Load += new System.EventHandler(this.gridControlServices_Load);
            // 
            // gridView1
            // 
            this.gridView1.GridControl = this.gridControlServices;
            this.gridView1.Name = "gridView1";
            this.gridView1.OptionsView.ColumnAutoWidth = false;
            this.gridView1.RowClick += new RowClickEventHandler(this.gridView1_RowClick);
            this.gridView1.CustomDrawColumnHeader += new ColumnHeaderCustomDrawEventHandler(this.gridView1_CustomDrawColumnHeader);
            this.gridView1.PopupMenuShowing += new PopupMenuShowingEventHandler(this.gridView1_PopupMenuShowing);
            this.gridView1.GroupRowCollapsing += new RowAllowEventHandler(this.gridView1_GroupRowCollapsing);
            this.gridView1.ColumnFilterChanged += new System.EventHandler(this.gridView1_ColumnFilterChanged);
            this.gridView1.CustomUnboundColumnData += new CustomColumnDataEventHandler(this.gridView1_CustomUnboundColumnData);
            this.gridView1.KeyUp += new KeyEventHandler(this.gridView1_KeyUp);
            this.gridView1.MouseUp += new MouseEventHandler(this.gridView1_MouseUp);
            this.gridView1.Click += new System.EventHandler(this.gridView1_Click);
            this.gridView1.DoubleClick += new System.EventHandler(this.gridView1_DoubleClick);
            // 
            // KCGridControl
            // 
            this.AutoScaleDimensions = new SizeF(8F, 16F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.gridControlServices);
            this.Name = "KCGridControl";
            this.Size = new Size(646, 218);
            ((System.ComponentModel.ISupportInitialize)(this.gridControlServices)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView1)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
