/*
 * Drives the refresh of a Word workpaper from incoming notifications through to the refreshed
 * elements, and also holds the document's startup sequence and its selection-related properties. A
 * refresh notification either runs at once or is recorded as pending while refresh is suspended,
 * and ResumeRefresh replays it later. SetRefreshList collects the pictures, tables and paragraphs
 * that need work into OrderedElements. Refresh then shows a progress window, hooks keyboard and
 * mouse, and starts a worker thread that runs RefreshItem for each element back on the calling
 * thread's dispatcher. After that it restarts numbering in the tables it touched, updates
 * roll-forward state and invokes the completion callback. OrderedElements, refreshTableList, disp,
 * progressWindow and messageHelper are shared across these steps, so SetRefreshList has to run
 * before Refresh.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using System.Security.Permissions;
using System.Threading;
using System.Windows;
using System.Windows.Forms;
using System.Windows.Threading;
using Microsoft.Office.Interop.Word;
using Microsoft.Office.Tools.Word;
using Microsoft.VisualStudio.Tools.Applications.Runtime;
using Galdalin.CommonControls.Controls;
using Galdalin.CommonLibrary;
using Galdalin.CommonLibrary.Tracing;
using Galdalin.KnowledgeCoach.ControlLibrary;
using Galdalin.KnowledgeCoach.DataObjects;
using Galdalin.KnowledgeCoach.Interface;
using Galdalin.KnowledgeCoach.OpenXMLWordRenderer;
using Galdalin.KnowledgeCoach.OpenXmlLibrary;
using Galdalin.KnowledgeCoach.Services;
using Galdalin.KnowledgeCoach.Word.BusinessLogic;
using Galdalin.KnowledgeCoach.Word.Forms;
using Bookmark = Microsoft.Office.Tools.Word.Bookmark;
using Environment = System.Environment;
using MessageBox = System.Windows.Forms.MessageBox;
using Paragraph = Microsoft.Office.Interop.Word.Paragraph;
using Table = Microsoft.Office.Interop.Word.Table;

namespace Galdalin.KnowledgeCoach.Word
{
    public sealed partial class WorkPaperDocument : DocumentBase, IRefreshableWorkpaper, IWorkpaper, IWorkpaperUI, IWorkPaperData
    {
        #region Methods

        /// <summary>
        /// Is the table refresh neeeded due to change in input value
        /// </summary>
        /// <param name="table"></param>
        /// <returns></returns>
        public bool IsRefreshNeeded(WorkpaperTable table)
        {
            try
            {
                // A null table needs no refresh. Each check below is enough on its own, and the
                // first one that matches returns true.
                if (table == null)
                {
                    return false;
                }

                // A roll-forward settings view state found under the table's ElementId string
                // forces a refresh.
                if (TableRFSettingViewStateList != null)
                {
                    // Get WorkpaperRFSettings structure from the collection
                    TableRFSettingsViewState _tableViewState = TableRFSettingViewStateList[table.ElementId.ToString()];

                    // Check for the view state
                    if (_tableViewState != null)
                    {
                        return true;
                    }
                }

                // The first refresh after the document opens, or a changed visual state, always
                // triggers a redraw.
                if (table.RefreshingFirstTimeAfterOpen)
                {
                    return true;
                }

                if (table.IsVisualStateChanged)
                {
                    return true;
                }

                // Both hidden-from-studio states count, at the table level here and, further down,
                // for any single column.
                if (table.VisibleState == ElementVisibleState.HiddenFromStudioall)
                {
                    return true;
                }

                if (table.VisibleState == ElementVisibleState.HiddenFromStudio)
                {
                    return true;
                }

                if (table.Columns != null && table.Columns.Count > 0)
                {
                    foreach (ColumnData item in table.Columns)
                    {
                        if (item.VisibleState == ElementVisibleState.HiddenFromStudio)
                        {
                            return true;
                        }
                        if (item.VisibleState == ElementVisibleState.HiddenFromStudioall)
                        {
                            return true;
                        }
                    }
                }

                // Any row at all makes the table refreshable, so apart from null input and errors,
                // only a table with no rows and none of the flags above returns false.
                if (table.Rows != null && table.Rows.Count > 0)
                {
                    return true;
                }
                return false;
            }
            catch (System.Exception ex)
            {
                // A failure is traced and treated as no refresh needed, which leaves the table out
                // of the list built by SetRefreshList.
                GaldalinTrace.WriteException(ex);
                return false;
            }
        }

        /// <summary>
        /// Called by CCW
        /// </summary>
        public void SuspendRefresh()
        {
            // Only raises the flag. While it is set, notificationProvider_OnRefreshWorkaper
            // records incoming refreshes as pending instead of running them, unless this is the
            // active workpaper with automatic refresh on.
            using (var ft = new FunctionTimer())
            {
                try
                {
                    this.isRefreshSuspended = true;
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                }
            }
        }

        /// <summary>
        /// Called By CCW
        /// </summary>
        public void ResumeRefresh()
        {
            using (var ft = new FunctionTimer())
            {
                try
                {
                    // Check for pending...
                    if (this.hasPendingRefresh)
                    {
                        // Yes
                        this.OnWorkpaperRefreshReceivedCall();
                        // The pending flag is cleared only after the refresh call returns. If
                        // OnWorkpaperRefreshReceivedCall throws, both the pending and the
                        // suspended flags stay set and the exception reaches the caller.
                        this.hasPendingRefresh = false;
                    }

                    // Suspension is lifted only after the replay, so notifications arriving during
                    // the replayed refresh are still marked pending.
                    this.isRefreshSuspended = false;
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                    throw;
                }
            }
        }

        private void SetRefreshList(WorkpaperElementList elements)
        {
            try
            {
                // Resets the per-run state. The dispatcher, input hook helper and progress window
                // are nulled here and recreated by Refresh, so Refresh has to follow this call.
                OrderedElements = new List<Object>();
                disp = null;
                messageHelper = null;
                progressWindow = null;
                Elements = elements;
                // Elements are queued by type: all pictures first, then all tables, then all
                // paragraphs. RefreshElements processes OrderedElements by index, so this is also
                // the refresh order. Each candidate is filtered through the IsRefreshNeeded
                // overload for its type.
                foreach (WorkpaperPicture image in Elements.OfType<WorkpaperPicture>())
                {
                    if (Globals.WorkPaperDocument.IsRefreshNeeded(image))
                    {
                        OrderedElements.Add(image);
                    }
                }
                foreach (WorkpaperTable table in Elements.OfType<WorkpaperTable>())
                {
                    if (Globals.WorkPaperDocument.IsRefreshNeeded(table))
                    {
                        OrderedElements.Add(table);
                    }
                }
                foreach (WorkpaperParagraph paragraph in Elements.OfType<WorkpaperParagraph>())
                {
                    if (Globals.WorkPaperDocument.IsRefreshNeeded(paragraph))
                    {
                        OrderedElements.Add(paragraph);
                    }
                }
            }
            catch (System.Exception e)
            {
                // An exception here is only traced, and OrderedElements keeps whatever was added
                // before the failure.
                GaldalinTrace.WriteException(e);
            }
        }

        private void BlockUI()
        {
            // Installs keyboard and mouse hooks with message trapping on for the length of the
            // refresh. RefreshAllItems calls Release on both its success path and its failure
            // path.
            messageHelper = new WinEventsHelperBase();
            messageHelper.AttachTypes.Add(MessageHelperType.WH_KEYBOARD);
            messageHelper.AttachTypes.Add(MessageHelperType.WH_MOUSE);

            messageHelper.MessageInvoked += messageHelper_MessageInvoked;

            messageHelper.TrapMessages = true;
            messageHelper.Assign();
        }

        /// <summary>
        /// Update statusbar
        /// </summary>
        /// <param name="text"></param>
        /// <param name="i"></param>
        private void UpdateData(string text, int i)
        {
            try
            {
                // Runs on the progress window's dispatcher. The value is set, the property and the
                // visual are invalidated, and that thread then sleeps for 10 ms. Any failure, such
                // as a null progressWindow, is ignored.
                progressWindow.ProgressBar.Value = i;
                progressWindow.ProgressBar.InvalidateProperty(System.Windows.Controls.Primitives.RangeBase.ValueProperty);
                progressWindow.ProgressBar.InvalidateVisual();
                System.Threading.Thread.Sleep(10);
            }
            catch (Exception)
            {
            }
        }

        private void CloseForm()
        {
            try
            {
                // Word and the document are activated before the window closes. CloseWindow is set
                // before Close is called, and any error is only traced.
                Globals.WorkPaperDocument.Application.Activate();
                Globals.WorkPaperDocument.Activate();
                progressWindow.CloseWindow = true;
                progressWindow.Close();
            }
            catch (Exception)
            {
                GaldalinTrace.WriteLine(" Caught Exception while closing the form ");
            }
        }

        /// <summary>
        /// Method which performs refresh on all the items
        /// </summary>
        /// <param name="state"></param>
        private void RefreshAllItems(Object state)
        {
            using (new FunctionTimer(""))
            {
                try
                {
                    // Runs on the worker thread started by Refresh. RestartNumbering has to follow
                    // RefreshElements because it walks refreshTableList, which RefreshItem fills.
                    // The three steps catch their own exceptions, so the completion callback is
                    // skipped only when releasing the hooks, closing the window or the callback
                    // itself fails.
                    RefreshElements();
                    RestartNumbering();
                    RefreshRFState();
                    messageHelper.Release();
                    progressWindow.Dispatcher.Invoke(CloseForm);
                    RefreshCompletedCallBack.Invoke();
                }
                catch (Exception)
                {
                    // On failure the hooks are still released and the progress window closed, but
                    // the completion callback is not invoked.
                    messageHelper.Release();
                    progressWindow.Dispatcher.Invoke(CloseForm);
                }
            }
        }

        private void RefreshRFState()
        {
            try
            {
                // Passes the full Elements list, not just OrderedElements, to the RefreshRFState
                // on Globals.WorkPaperDocument that takes the element list.
                Globals.WorkPaperDocument.RefreshRFState(Elements);
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        private void RefreshElements()
        {
            try
            {
                // The refresh runs inside a refresh transaction with RefreshInProgress raised.
                // This method does not lower that flag again.
                Globals.WorkPaperDocument.BeginRefreshTransaction();
                Globals.WorkPaperDocument.RefreshInProgress = true;

                // i indexes OrderedElements and progressIndex is the 1-based number reported to
                // the progress bar. j caps the loop at 10 passes per element, and k counts up to
                // 10 between items.
                int i = 0;

                long j = 1;
                long k = 1;
                int progressIndex = 1;

                refreshTableList.Clear();

                // An item is processed whenever k reaches 10. After a hit, k is reset to 1 and
                // then incremented in the same pass, so hits fall at j = 10, 19, 28 and so on. For
                // 3 elements, i = 0, 1 and 2 are processed at those points, and the break at i ==
                // 3 ends the loop before j passes 30. The last hit is at j = 9N + 1, inside the
                // 10N bound for any N of at least 1. With no elements the loop never runs.
                while (j <= (10 * OrderedElements.Count))
                {
                    if (k == 10)
                    {
                        if (progressIndex > OrderedElements.Count)
                        {
                            progressIndex = OrderedElements.Count;
                        }

                        // RefreshItem is marshalled synchronously to disp, the dispatcher captured
                        // in Refresh, so the Word work happens on that thread while this worker
                        // waits. RefreshItem swallows its own errors, so one failing element does
                        // not stop the loop.
                        disp.Invoke(new Action<int>(RefreshItem), i);
                        // For the second of three elements the message built is "2 of 3 items are
                        // refreshing" and the bar value becomes 2.
                        string message = CommonFunctions.ReplaceFormattedString1("{0} of {1} items are refreshing", new[] { progressIndex.ToString(), OrderedElements.Count.ToString() });
                        progressWindow.Dispatcher.Invoke(new Action<string, int>(UpdateData), message, progressIndex);
                        progressIndex++;
                        k = 1;
                        i++;
                        if (i == OrderedElements.Count)
                        {
                            break;
                        }
                    }

                    j++;
                    k++;
                }
                Globals.WorkPaperDocument.EndRefreshTransaction();
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        private void RestartNumbering()
        {
            using (new FunctionTimer(""))
            {
                try
                {
                    int progressIndex = 1;
                    // The bar is rescaled to the number of tables collected during RefreshElements
                    // before numbering is restarted table by table.
                    progressWindow.Dispatcher.Invoke(new Action<int>(ResetProgressbar), refreshTableList.Count);

                    foreach (WorkpaperTable item in refreshTableList)
                    {
                        if (progressIndex > refreshTableList.Count)
                        {
                            progressIndex = refreshTableList.Count;
                        }

                        // TableList is indexed by the WorkpaperTable itself. Unlike RefreshItem,
                        // this lookup and RestartNumberingForTable run directly on the worker
                        // thread rather than through disp.
                        WordTable wrdTable = Globals.WorkPaperDocument.TableList[item];

                        WordLibrary.RestartNumberingForTable(wrdTable);
                        string message = CommonFunctions.ReplaceFormattedString1("Restarting numbering for Table : {0}", new[] { progressIndex.ToString() });
                        progressWindow.Dispatcher.Invoke(new Action<string, int>(UpdateData), message, progressIndex);
                        progressIndex++;
                    }
                }
                catch (Exception excp)
                {
                    // A failure stops numbering for the remaining tables and is only traced.
                    GaldalinTrace.WriteException(excp);
                }
            }
        }

        private void RemoveOrphanBookmark(WorkpaperTable workpaperTable, string table)
        {
            try
            {
                // The table argument is the element bookmark name to match, built in RefreshItem
                // as "TD_" plus the element id. Without a matching WordTable nothing is removed.
                WordTable wordTable = TableList.Find(pred => pred.ElementBookmarkName == table);
                if (wordTable != null)
                {
                    List<string> listBookmarksWpr = wordTable.GetTableBookmarkWPRNames(workpaperTable);
                    if (listBookmarksWpr != null)
                    {
                        var listBookmarksRemoved = new List<Bookmark>();
                        // Only bookmark controls whose names start with "WPR_" and appear in the
                        // table's WPR name list are unhooked from the double-click handler and
                        // removed from Document.Controls. A failure on one bookmark is ignored and
                        // the scan continues.
                        foreach (Bookmark bookmark in listControlBookmarks)
                        {
                            try
                            {
                                if (bookmark.Name.StartsWith("WPR_"))
                                {
                                    if (listBookmarksWpr.Contains(bookmark.Name))
                                    {
                                        bookmark.BeforeDoubleClick -= addedBookMark_BeforeDoubleClick;
                                        Document.Controls.Remove(bookmark);
                                        listBookmarksRemoved.Add(bookmark);
                                    }
                                }
                            }
                            catch (Exception)
                            {
                            }

                        }
                        // listControlBookmarks is pruned in a second pass because removing items
                        // from a List while enumerating it with foreach throws
                        // InvalidOperationException.
                        foreach (Bookmark bookmark in listBookmarksRemoved)
                        {
                            listControlBookmarks.Remove(bookmark);
                        }
                    }
                }
            }
            catch (Exception)
            {
            }

        }

        private void RefreshItem(int index)
        {
            try
            {
                // Dispatches on element type. Any other type is ignored, and every exception is
                // swallowed so RefreshElements can move on to the next index.
                if (OrderedElements[index] is WorkpaperPicture)
                {
                    WordProcessingLibrary.RefreshPicture(OrderedElements[index] as WorkpaperPicture, Globals.WorkPaperDocument);
                }
                else if (OrderedElements[index] is WorkpaperTable)
                {
                    // The table is recorded for RestartNumbering before its refresh, so it is
                    // renumbered even if RefreshTable fails. Its matching WPR bookmark controls
                    // are removed before RefreshTable runs.
                    refreshTableList.Add(OrderedElements[index] as WorkpaperTable);
                    WorkpaperTable workpaperTable = OrderedElements[index] as WorkpaperTable;
                    if (workpaperTable != null)
                    {
                        RemoveOrphanBookmark(workpaperTable, "TD_" + workpaperTable.ElementId);
                    }

                    WordProcessingLibrary.RefreshTable(OrderedElements[index] as WorkpaperTable, Globals.WorkPaperDocument);

                }
                else if (OrderedElements[index] is WorkpaperParagraph)
                {
                    WordProcessingLibrary.RefreshParagraph(OrderedElements[index] as WorkpaperParagraph, Globals.WorkPaperDocument);
                }
            }
            catch (Exception)
            {
            }
        }

        private void ResetProgressbar(int Maximum)
        {
            try
            {
                // Minimum stays 1 and the value restarts at 1. With a Maximum of 0, WPF's
                // RangeBase coerces Maximum up to Minimum.
                progressWindow.ProgressBar.Minimum = 1;
                progressWindow.ProgressBar.Maximum = Maximum;
                progressWindow.ProgressBar.Value = 1;
            }
            catch (Exception e)
            {
                GaldalinTrace.WriteException(e);
            }
        }

        private void ShowProgressBar()
        {
            try
            {
                // Called on the thread that creates progressWindow, before the input hooks are
                // installed. The range 1 to OrderedElements.Count matches the progressIndex values
                // that RefreshElements reports.
                progressWindow.ProgressBar.Minimum = 1;
                progressWindow.ProgressBar.Maximum = OrderedElements.Count;
                progressWindow.ProgressBar.Value = 1;
                progressWindow.Topmost = true;
                progressWindow.Show();
            }
            catch (Exception)
            {
            }
        }

        private void messageHelper_MessageInvoked(object sender, EventArgs e)
        {

        }

        private void notificationProvider_OnRefreshWorkaper(string refreshedWorkpaperInstanceId, bool isRefresh)
        {
            // Notifications with isRefresh false do nothing. Errors, including those rethrown by
            // OnWorkpaperRefreshReceivedCall, are traced here and not passed on.
            try
            {
                // Check for flag
                if (isRefresh)
                {
                    bool activeKCWorkpaper = false;
                    bool refreshDoc = false;

                    // When this is the active workpaper and automatic refresh is on for it,
                    // suspension is lifted so the refresh runs now instead of being deferred.
                    activeKCWorkpaper = this.QueryActiveDocumentCall();
                    refreshDoc = this.QueryActiveDocumentAutomaticRefreshStateCall();
                    if (activeKCWorkpaper)
                    {
                        if (refreshDoc)
                        {
                            this.isRefreshSuspended = false;
                        }
                    }


                    // While refresh is suspended only the pending flag is set, so any number of
                    // notifications in that time still produce a single replay in ResumeRefresh.
                    if (this.isRefreshSuspended)
                    {
                        // Yes, just mark pending....
                        this.hasPendingRefresh = true;
                    }
                    else
                    {
                        // No...
                        this.OnWorkpaperRefreshReceivedCall();
                        this.hasPendingRefresh = false;
                    }
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        private void notificationProvider_OnWorkpaperDrilldown(string diagnosticDrill)
        {
            try
            {
                // The drilldown runs synchronously on m_UIDis, the dispatcher captured in
                // WorkPaperDocument_Startup, whatever thread raised the notification.
                Action RunDiag = () => RunDiagnosticDrilldown(diagnosticDrill);
                m_UIDis.Invoke(RunDiag);
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        private void RunDiagnosticDrilldown(string diagnosticDrill)
        {
            try
            {
                // A null or empty payload shows an error box. Otherwise the payload is
                // deserialized, and every drilldown entry is stamped with this document's instance
                // id before the action runs.
                if (!string.IsNullOrEmpty(diagnosticDrill))
                {
                    
                    DrillDownActionData drilldownActionData = new DrillDownActionData();
                    drilldownActionData.Deserialize(diagnosticDrill);
                    foreach (var drillDataInfo in drilldownActionData.DrillDownInfoList)
                    {
                        drillDataInfo.WorkpaperInstanceId = m_WorkpaperInstanceId;
                    }
                    WordLibrary.ExecuteDrillDownAction(Facade, string.Empty, drilldownActionData);
                }
                else
                {
                    MessageBox.Show("ERROR - EMPTY drilldown");
                }
            }
            catch (Exception ex)
            {
                // Failures are shown to the user with the exception message and are also traced.
                MessageBox.Show(ex.Message);
                GaldalinTrace.WriteException(ex);
            }
        }

        private void Refresh(System.Action refreshCompletedCallBack)
        {
            try
            {
                // Works on OrderedElements as built by SetRefreshList. disp and the progress
                // window both come from the calling thread, so RefreshItem and the progress
                // updates land on that thread's dispatcher. The method returns as soon as the
                // worker starts, and completion is signalled only through the callback. The
                // calling thread has to keep processing dispatcher messages, because the worker
                // blocks on each Invoke.
                RefreshCompletedCallBack = refreshCompletedCallBack;
                disp = Dispatcher.CurrentDispatcher;
                progressWindow = new TransWindow();
                progressWindow.Title = ResourceHelper.GetMessageCaption();

                ShowProgressBar();
                BlockUI();
                Thread thread = new Thread(RefreshAllItems);
                thread.Start();
            }
            catch (Exception)
            {
            }
        }

        private void NewRefreshMethod()
        {
        }

        private void OnWorkpaperRefreshReceivedCall()
        {
            try
            {
                // Stamps the refresh start time, then runs RefreshRecieved synchronously on the
                // startup dispatcher. Exceptions are traced and rethrown to ResumeRefresh or to
                // the notification handler.
                this.GlobalVariables.Timer = DateTime.Now;

                m_UIDis.Invoke(new CallBackRefreshRecieved(this.RefreshRecieved));
            }
            catch (Exception e)
            {
                GaldalinTrace.WriteException(e);
                throw;
            }
        }

        private void RefreshRecieved()
        {
            using (new FunctionTimer())
            {
                try
                {
                    // Protection is removed and any content control being edited is saved before
                    // the refresh state is raised and Word screen updating is suspended. The
                    // selected table's bookmark id is kept in m_selectedTableID before
                    // RefreshWorkPaper runs.
                    Globals.WorkPaperDocument.RemoveDocumentProtection();
                    EnsureEnteredContentControlSavedToBDS(false);
                    WorkpaperHelper.WorkPaperPreRefreshState.IsRefreshing = true;
                    this.GlobalVariables.FloatieDisplaying = false;

                    SuspendWordScreenRefresh();
                    var elementSelection = WordLibrary.GetElementSelectionIDs(this.Application.Selection, Facade);
                    if (elementSelection != null)
                    {
                        m_selectedTableID = elementSelection.TableBookMarkID;
                    }
                    RefreshWorkPaper();
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                    // The refresh did not start, so its completion will not clear the flag, put
                    // the protection back or resume screen updating.
                    WorkpaperHelper.WorkPaperPreRefreshState.IsRefreshing = false;
                    CheckAndApplyDocumentProtection();
                    ResumeWordScreenRefresh();
                }
            }
        }
        #endregion

        #region Properties
        public DocumentBase Document
        {
            // Returns the document itself through a DocumentBase-typed property.
            get { return this; }
        }

        public string SelectedTableId
        {
            get
            {
                // The table id is parsed from the selected element's bookmark name. No selection,
                // or a failed parse, gives null.
                if (SelectedElement != null)
                {
                    try
                    {
                        return WordLibrary.GetUIElementIdFromBookmarkName(SelectedElement.ElementBookmark.Name, UIElementType.Table);
                    }
                    catch (Exception)
                    {
                        return null;
                    }
                }
                return null;
            }
        }

        public string SelectedRowId
        {
            get
            {
                if (SelectedElement != null)
                {
                    // SelectedElement is cast to WordTable, and the row id comes from the selected
                    // row's bookmark name. Null is returned when there is no selected element or
                    // no selected row.
                    var wordTable = (WordTable)SelectedElement;
                    if (wordTable != null && wordTable.SelectedRow != null)
                    {
                        return WordLibrary.GetUIElementIdFromBookmarkName(wordTable.SelectedRow.ElementBookmark.Name, UIElementType.Row);
                    }
                    return null;
                }
                return null;
            }
        }

        /// <summary>
        /// Provide access to the document and element commands
        /// </summary>
        public IDocumentCommands DocumentCommands
        {
            get
            {
                // Do we have a reference?
                if (this.m_documentCommands == null)
                {
                    // Created lazily over Facade. Assigning null through the setter makes the next
                    // read build a new instance.
                    this.m_documentCommands = new WordDocumentCommands { Word = Facade };
                }

                return this.m_documentCommands;
            }
            set { m_documentCommands = value; }
        }

        public RiskPaneController RiskPaneController
        {
            get
            {
                // When the field is null, RegisterDocumentInRiskAddin is called and the field is
                // returned afterwards. It is still null if that call did not assign it.
                if (m_riskPaneController == null)
                {
                    RegisterDocumentInRiskAddin();
                }
                return m_riskPaneController;
            }
        }

        public ListItemUI CustomItemUI
        {
            get
            {
                // A new form is created when none exists or the previous one was disposed, and its
                // FormClosed handler is attached once for each new instance.
                if (m_ListItemUI == null || m_ListItemUI.IsDisposed)
                {
                    m_ListItemUI = new ListItemUI();
                    m_ListItemUI.FormClosed += m_ListItemUI_FormClosed;
                }
                return m_ListItemUI;
            }
        }

        public string WorkpaperInstanceId
        {
            get { return m_WorkpaperInstanceId; }
        }

        public KCLicense KCLicence
        {
            get { return kcLicence; }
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
            get { return this.FullName; }
        }

        /// <summary>
        /// For Basic UI
        /// </summary>
        public WorkpaperDataStore WorkpaperDefinitionWithData { get; set; }

        public TableRFSettingsViewStateList TableRFSettingViewStateList
        {
            // Read from CachedData on every access; this document keeps no separate copy.
            get { return CachedData.RollForwardSettingsViewStateInfo; }
        }

        /// <summary>
        /// Provides access to the worpaper Main.Document in the
        /// form of an OpenXML document. This is required by the
        /// OpenXML renderer
        /// </summary>
        public OpenXmlDocument DocumentOpenXml
        {
            get
            {
                return m_DocumentOpenXml;
            }
            set { m_DocumentOpenXml = value; }
        }

        public TemplateTableType SelectedTableType
        {
            get
            {
                // FreeForm is the fallback when nothing is selected or when no table template's
                // ElementId matches the selected id. The comparison ignores case and surrounding
                // spaces, and the first match wins.
                TemplateTableType selectedTableType = TemplateTableType.FreeForm;

                string selectedTableID = this.SelectedTableId;

                if (WorkpaperDefinitionWithData == null)
                {
                    // Workpaper data is fetched on first use and kept in
                    // WorkpaperDefinitionWithData for later reads.
                    WorkpaperDefinitionWithData = WordProcessingLibrary.GetDataForWorkpaperRefresh(this);
                }

                if (WorkpaperDefinitionWithData.ElementTemplates != null && WorkpaperDefinitionWithData.ElementTemplates.Count > 0)
                {
                    var templates = WorkpaperDefinitionWithData.ElementTemplates.OfType<BaseTableTemplate>();
                    foreach (BaseTableTemplate baseTableTemplate in templates)
                    {
                        if (selectedTableID != null && baseTableTemplate.ElementId.ToString().Trim().ToUpper() == selectedTableID.Trim().ToUpper())
                        {
                            selectedTableType = WordLibrary.GetTabletemplateType(baseTableTemplate);
                            break;
                        }
                    }
                }

                return selectedTableType;
            }
        }

        public WordWorkpaperElement SelectedElement
        {
            get
            {
                try
                {
                    // The table bookmark id comes from the bookmarks in Word's current selection.
                    // The cached element is replaced only when the ids differ, ignoring case and
                    // surrounding spaces, and it becomes null when no table in TableList carries
                    // that bookmark. If the selection holds no table bookmark, the previously
                    // cached element is returned unchanged.
                    string selectedTableBookMarkID = WordLibrary.GetTableBookmarkIDFromSelection(Globals.WorkPaperDocument.Application.Selection.Bookmarks);
                    if (!string.IsNullOrEmpty(selectedTableBookMarkID))
                    {
                        if (m_selectedElement == null || m_selectedElement.ElementBookmarkName.Trim().ToUpper() != selectedTableBookMarkID.Trim().ToUpper())
                        {
                            WordTable wordTable = TableList.Find(pred => pred.ElementBookmark != null && pred.ElementBookmark.Name.Trim().ToUpper() == selectedTableBookMarkID.Trim().ToUpper());
                            m_selectedElement = wordTable;
                        }
                    }
                    return m_selectedElement;
                }
                catch (Exception e)
                {
                    // Errors are traced and return null, without clearing the cached element.
                    GaldalinTrace.WriteException(e);
                }
                return null;
            }
            set
            {
                m_selectedElement = value;
            }
        }

        public TablesCollection TableList { get; set; }

        public ParagraphCollection ParagraphList { get; set; }

        [Cached]
        public CachedDataStore CachedData { get; set; }
        #endregion

        #region Document and View Event Setup
        /// <summary>
        /// For support of solution customization, it is important
        /// to separate presentation (settings) from code and this
        /// is the interface for a presentation (in this case)
        /// while in the Startup() handler the view activations are setup
        /// here we deactivate or restore visibility. As they are in the same
        /// thread - no issues
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void WorkPaperDocument_Startup(object sender, EventArgs e)
        {
            using (new FunctionTimer("Performance"))
            {
                try
                {
                    GaldalinTrace.WriteAssemblyInfo(Assembly.GetExecutingAssembly());

                    // m_UIDis is captured here on the startup thread. The drilldown and refresh
                    // handlers marshal their work onto it.
                    m_UIDis = Dispatcher.CurrentDispatcher;

                    // IsRefreshResearch defaults to false when the registry value is missing, and
                    // RefreshResearch below reads it.
                    IsRefreshResearch = RegistryHelper.GetBoolSafely(RegKeys.HKCU_WM, "IsRefreshResearch", false);

                    // RemoveOrphanBookmark scans and prunes this list during table refreshes.
                    listControlBookmarks = new List<Bookmark>();
                    AttachKnowledgeCoachTemplate();
                    ReadCustomDocumentProperty();

                    LoadCachedData();

                    // This is an interface "call" so we do this first
                    SendEngagementRibbonObjectInterface();

                    // You need a licence BEFORE you can do anything else!
                    SetupLicence();

                    // Construct workpaper globals
                    GetEngagementInformation();
                    WorkpaperHelper = new WordWorkpaperProcessor(
                        this.m_LastContentControlId,
                        this.m_BinderID,
                        this.m_WorkpaperInstanceId,
                        this.m_TitleID);

                    // We need the Main.Document object loaded in two places
                    // first here, and the second during the posttable refresh
                    // TFS 5455 - This class is for accessing the doc as XML via stream
                    // in the meantime, Word.Document is still how we will access it. 
                    // When the clas stabilizes and becomes faster, this approach should
                    // be the uniformly used way of accessing
                    // TFS 6094 - Need to allow user to bring back error check via clearing
                    // the research document.
                    LoadDocumentOpenXml();

                    // Required for floatie and person entered updates
                    InitializeWorkpaperElements();

                    // Runs after LoadDocumentOpenXml because it clears m_DocumentOpenXml unless
                    // IsRefreshResearch is set.
                    RefreshResearch();

                    RegisterDocumentInProgramStepAddin();

                    WordLibrary.SetupWindowAndZoomState(this.ActiveWindow);

                    // Must be done AFTER ThisApplication.Document
                    // is set which is now in FindWorkpaper()
                    // which is called by BasicUI via SetupBasicUI
                    // but we need to ensure that SetupBasicUI has
                    // been called in which FindWorkpaper is called.
                    RegisterDocumentEvents();
                    ActionsPane.Clear();
                    ActionsPane.Visible = false;

                    InitializeRollforwardDialog(false); // Bug 26397

                    // Register this document with the refresh service so it
                    // can be notified with workpaper refresh requests
                    RegisterViewWithWorkpaperRefreshController();
                    // Register with notification service for diagonistic summary events
                    RegisterViewWithDiagnosticSummaryNotification();
                    FixTemplateHeaders();

                    ShowImpactNotifcation();
                    SetSaveInterval(); // Bug 25479
                    CreateBookMarkControl();
                    // The undo history is cleared three times during startup: here, after the
                    // shape cleanup and numbering restart, and after the paste options are set.
                    ClearUndoOptions();
                    InitCCW();
                    DeleteUnwantedShapes();

                    ClearUndoOptions();
                    WordLibrary.RestartNumberingStartup(this.Tables, Facade);

                    SaveOnStartup();
                    WordLibrary.SelectFirstRange(this);
                    CheckAndApplyDocumentProtection();

                    WordLibrary.SetPasteFormatOptions(this.Application); // Task 33475
                    ClearUndoOptions();

                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                }
                finally
                {
                    TraceWordStatus();
                    // Set in finally, so the flag is raised even when startup throws part way
                    // through.
                    this.IsStartupHandlerFinished = true;
                }
            }
        }


        private void RefreshResearch()
        {
            // Unless the research flag is on, the OpenXML view of the document is cleared on every
            // open.
            if (!IsRefreshResearch)
            {
                this.m_DocumentOpenXml.ClearDocument();
            }
        }

        private void AttachKnowledgeCoachTemplate()
        {
            // The template path is built under the roaming ApplicationData folder, in
            // Microsoft\Templates.
            string kc_template = System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData),
                 "Microsoft\\Templates\\Galdalin.KnowledgeCoach.dot");
            try
            {
                // A missing file only produces a message, and the assignment below is still
                // attempted. If that assignment fails, the error is traced and reported in a
                // second message.
                if (!File.Exists(kc_template))
                {
                    KCMessageBox.Show("Galdalin.KnowledgeCoach.dot is missing " + kc_template);
                }

                using (new ScopeTimer("Setting AttachedTemplate='" + kc_template + "'"))
                {
                    this.AttachedTemplate = kc_template;
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                KCMessageBox.Show("Error attaching Galdalin.KnowledgeCoach.Dot" + kc_template);
            }
        }
        #endregion
    }
}
