/*
 * Drives the refresh of a Word workpaper's pictures, tables and paragraphs from business-object
 * data, and the add, delete and recreate operations on single elements. A refresh runs in a fixed
 * order: SetRefreshList picks the elements that need work, then Refresh shows a progress window,
 * blocks mouse and close messages, and starts a worker thread. That thread passes each element
 * back to the dispatcher captured in Refresh, restarts numbering for the refreshed tables, closes
 * the window and calls the stored completion callback. File-system notification providers feed
 * refresh and drilldown requests into the class. Refresh requests can be held by SuspendRefresh
 * and replayed by ResumeRefresh through the isRefreshSuspended and hasPendingRefresh flags.
 */
using System;
using System.Linq;
using System.Text;
using System.Collections.Generic;
using System.Threading;
using System.Windows.Threading;
using System.Windows.Forms;
using Galdalin.CommonLibrary.Utilities;
using Galdalin.KnowledgeCoach.Interface;
using Galdalin.KnowledgeCoach.Word;
using Galdalin.KnowledgeCoach.Word.BusinessLogic;
using Galdalin.KnowledgeCoach.OpenXMLWordRenderer;
using Galdalin.KnowledgeCoach.ControlLibrary;
using Word = Microsoft.Office.Interop.Word;
using BO = Galdalin.KnowledgeCoach.DataObjects;
using Galdalin.CommonLibrary.ComInterfaces;
using Galdalin.KnowledgeCoach.OpenXmlAPI;
using Galdalin.KnowledgeCoach.ContentLibrary;
using Galdalin.CommonLibrary.Tracing;

namespace Galdalin.KnowledgeCoach.VstoFacade
{
    /// <summary>
    /// No URL link available.
    /// </summary>
    public partial class FacadeWord : IRefreshableWorkpaper, IWorkpaper, IWordCallback, IWorkPaperData, IWorkpaperUI
    {
        /// <summary>
        /// Resolves the Word-side paragraph wrapper from the element id string and asks it to
        /// remove the paragraph's content. Errors are written to the trace and not thrown, and the
        /// finally block sets the end message on the status bar whether or not the delete worked.
        /// </summary>
        public void DeleteParagraph(BO.WorkpaperParagraph paragraph)
        {
            using (FunctionTimer ft = new FunctionTimer(paragraph.ElementId.ToString()))
            {
                if (paragraph == null)
                {
                    throw new ArgumentNullException("paragraph");
                }

                try
                {
                    WordParagraph wordParagraph;

                    WorkPaperDocument.Application.StatusBar = ResourceHelper.GetString(@"Msg_StartRefreshParagraphNoitification");

                    wordParagraph = GetParagraph(paragraph.ElementId.ToString());
                    wordParagraph.DeleteContent(paragraph);
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                }
                finally
                {
                    WorkPaperDocument.Application.StatusBar = ResourceHelper.GetString(@"Msg_EndRefreshParagraphNoitification");
                }
            }
        }

        /// <summary>
        /// No URL link available.
        /// </summary>
        /// <param name="paragraph"></param>
        public void InsertParagraph(BO.WorkpaperParagraph paragraph)
        {
            // Mirrors DeleteParagraph: the wrapper found by element id receives AddContent, and
            // failures are traced and swallowed.
            using (FunctionTimer ft = new FunctionTimer(paragraph.ElementId.ToString()))
            {
                if (paragraph == null)
                {
                    throw new ArgumentNullException("paragraph");
                }

                try
                {
                    WorkPaperDocument.Application.StatusBar = ResourceHelper.GetString(@"Msg_StartRefreshParagraphNoitification");

                    WordParagraph wordParagraph;

                    wordParagraph = GetParagraph(paragraph.ElementId.ToString());
                    wordParagraph.AddContent(paragraph);
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                }
                finally
                {
                    WorkPaperDocument.Application.StatusBar = ResourceHelper.GetString(@"Msg_StartRefreshParagraphNoitification");
                }
            }
        }

        /// <summary>
        /// No URL link available.
        /// </summary>
        /// <param name="table"></param>
        public void InsertTable(BO.WorkpaperTable table)
        {
           
            // Looks up the Word table already registered for this business table, adds its
            // content, then restarts list numbering. Numbering restarts after AddContent so that
            // it covers the rows just inserted. Exceptions are traced and not rethrown.
            using (FunctionTimer ft = new FunctionTimer(table.ElementId.ToString()))
            {
                if (table == null)
                {
                    throw new ArgumentNullException("table");
                }

                WorkPaperDocument.Application.StatusBar = ResourceHelper.GetString(@"Msg_InsTableNoitification");

                try
                {
                    /// Grab the existing word table object.
                    WordTable wordTable = this.TableList[table];

                    WorkPaperDocument.Application.StatusBar = ResourceHelper.GetString(@"Msg_RefreshTableNoitification");

                    /// Insert all required parts in the word table, i.e bookmarks, totals etc.
                    wordTable.AddContent(table);

                    WorkPaperDocument.Application.StatusBar = ResourceHelper.GetString(@"Msg_RefreshTableNoitification");

                    /// Restart numbering for this table, if required.
                    WordLibrary.RestartNumberingForTable(wordTable);

                    WorkPaperDocument.Application.StatusBar = ResourceHelper.GetString(@"Msg_RefreshTableNoitification");

                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                }
                finally
                {
                    WorkPaperDocument.Application.StatusBar = ResourceHelper.GetString(@"Msg_InsTableCompleteNoitification");
                }
            }
        }
        /// <summary>
        /// No URL link available.
        /// </summary>
        /// <param name="table"></param>
        /// <param name="cellIds"></param>
        public void DeleteColumn(BO.WorkpaperTable table, List<string> cellIds)
        {
            if (table == null)
            {
                throw new ArgumentNullException("table");
            }

            // Delegates to the Word table registered for this business table, with cellIds naming
            // the cells to remove. Unlike the other edits, this one leaves the status bar
            // unchanged; failures are traced and swallowed.
            try
            {
                this.TableList[table].DeleteColumn(table, cellIds);
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }


        /// <summary>
        /// No URL link available.
        /// </summary>
        /// <param name="table"></param>
        public void DeleteTable(BO.WorkpaperTable table)
        {
            if (table == null)
            {
                throw new ArgumentNullException("table");
            }

            // Removes the table's content through its registered Word table. Because errors are
            // only traced, RecreateTable still goes on to the insert when this step fails.
            try
            {
                WorkPaperDocument.Application.StatusBar = ResourceHelper.GetString(@"Msg_StartRefreshTableNoitification");

                TableList[table].DeleteContent(table) ;

            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
            finally
            {
                WorkPaperDocument.Application.StatusBar = ResourceHelper.GetString(@"Msg_EndRefreshTableNoitification");
            }
        }


        /// <summary>
        /// No URL link available.
        /// </summary>
        public void InsertPicture(BO.WorkpaperPicture wpPicture)
        {
            if (wpPicture == null)
            {
                throw new ArgumentNullException("wpPicture");
            }

            using (new FunctionTimer())
            {
                try
                {
                    WorkPaperDocument.Application.StatusBar = ResourceHelper.GetString(@"Msg_InsPicNoitification");

                    WordWorkpaperPicture workpaperPicture;

                    // GetWorkpaperPicture resolves the Word-side picture by its element id string,
                    // and AddContent then renders the picture data into it.
                    workpaperPicture = GetWorkpaperPicture(wpPicture.ElementId.ToString());

                    workpaperPicture.AddContent(wpPicture);
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                }
                finally
                {
                    WorkPaperDocument.Application.StatusBar = ResourceHelper.GetString(@"Msg_InsPicCompleteNoitification");
                }
            }
        }

        /// <summary>
        /// No URL link available.
        /// </summary>
        public void DeletePicture(BO.WorkpaperPicture wpPicture)
        {
            if (wpPicture == null)
            {
                throw new ArgumentNullException("wpPicture");
            }

            using (new FunctionTimer())
            {
                try
                {
                    WorkPaperDocument.Application.StatusBar = ResourceHelper.GetString(@"Msg_DelPicNoitification");

                    WordWorkpaperPicture workpaperPicture;

                    // Same lookup as InsertPicture, but the resolved picture is cleared with
                    // DeleteContent.
                    workpaperPicture = GetWorkpaperPicture(wpPicture.ElementId.ToString());

                    workpaperPicture.DeleteContent(wpPicture);
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                }
                finally
                {
                    WorkPaperDocument.Application.StatusBar = ResourceHelper.GetString(@"Msg_DelPicCompleteNoitification");
                }
            }
        }

        /// <summary>
        /// No URL link available.
        /// </summary>
        public void RecreateRow(BO.WorkpaperTable table, BO.RowContainer row)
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
                // The window handle is fetched only on first use and then cached in m_WindowHandle
                // for later recreate calls.
                if (m_WindowHandle == IntPtr.Zero)
                {
                    m_WindowHandle = GetCurrentWindowHandle();
                }
                // The update lock is taken before the delete and again before the insert. The
                // finally block passes IntPtr.Zero so the lock is released even when a step
                // throws, and unlike most edits here the exception is rethrown after tracing.
                LockWindowUpdate(m_WindowHandle);
                RefreshDeletedRow(table, row);
                LockWindowUpdate(m_WindowHandle);
                RefreshInsertedRow(table, row) ;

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
        /// No URL link available.
        /// </summary>
        public void RefreshTable(BO.WorkpaperTable table)
        {
            if (table == null)
            {
                throw new ArgumentNullException("table");
            }

            try
            {
                WorkPaperDocument.Application.StatusBar = ResourceHelper.GetString(@"Msg_StartRefreshTableNoitification");

                // m_LockObjectForProtection serialises the table refresh with other code that
                // locks the same object, so the roll-forward flag is read and cleared under the
                // lock.
                lock (m_LockObjectForProtection)
                {
                    TableList[table].RefreshTable(table);
                    WorkPaperDocument.Application.StatusBar = ResourceHelper.GetString(@"Msg_RefreshTableNoitification");

                    // If user has requested a review of the UI customization while refreshing,
                    // delete the ranges automatically created to show these customization differences.
                    if (m_IsRollForwardCustomizationReviewComplete)
                    {
                        WordLibrary.DeleteRollForwardEditableRanges(WorkPaperDocument);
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
                WorkPaperDocument.Application.StatusBar = ResourceHelper.GetString(@"Msg_EndRefreshTableNoitification");
            }
        }

        /// <summary>
        /// No URL link available.
        /// </summary>
        /// <param name="paragraph"></param>
        public void RefreshParagraph(BO.WorkpaperParagraph paragraph)
        {
            using (FunctionTimer ft = new FunctionTimer(paragraph.ElementId.ToString()))
            {
               
                try
                {
                    WordParagraph wordParagraph;
                    wordParagraph = GetParagraph(paragraph.ElementId.ToString());
                    if (wordParagraph != null)
                    {
                        wordParagraph.Refresh(paragraph);
                    }
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                }
            }
        }

        /// <summary>
        /// Runs after a refresh finishes. When the floatie is showing, it puts the caret back
        /// inside the selected row. The finally block always sets GlobalVariables.RefreshCompleted
        /// to true and writes the end message, even when selection fails and the exception is
        /// rethrown.
        /// </summary>
        void IRefreshableWorkpaper.RefreshCompleted()
        {
            try
            {
                ShowImpactNotifcation();

                if (GlobalVariables.FloatieDisplaying)
                {
                    // The caret goes two characters before the end of the second cell of the
                    // bookmarked row. For example, if that cell's range ends at 120, a collapsed
                    // range at 118 is selected.
                    object end = WordLibrary.GetBookmark(WorkPaperDocument.Bookmarks, m_selectedRowBookmarkID).Range.Cells[2].Range.End - 2;
                    WorkPaperDocument.Range(ref end, ref end).Select();
                    WorkPaperDocument.Application.StatusBar = ResourceHelper.GetString(@"Msg_EndRefreshWpNoitification");
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                throw;
            }
            finally
            {
                GlobalVariables.RefreshCompleted = true;
                WorkPaperDocument.Application.StatusBar = ResourceHelper.GetString(@"Msg_EndRefreshWpNoitification");
            }
        }

        /// <summary>
        /// No URL link available.
        /// </summary>
        public void ShowImpactNotifcation()
        {
        }

        /// <summary>
        /// Rebuilds a table by deleting and then inserting it under a window-update lock, unlocking
        /// with IntPtr.Zero after the insert. DeleteTable and InsertTable trace their own errors,
        /// so this catch only sees failures from the null check, the handle lookup or the locking
        /// calls.
        /// </summary>
        public void RecreateTable(BO.WorkpaperTable table)
        {

            try
            {
                if (table == null)
                {
                    throw new ArgumentNullException("table");
                }
                if (m_WindowHandle == IntPtr.Zero)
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
        /// No URL link available.
        /// </summary>
        /// <param name="table"></param>
        public int GetRowCount(BO.WorkpaperTable table)
        {
            try
            {
                int numRows = 0;

                WordTable wordTable;

                // If TableList yields null for this table, the count stays 0. Exceptions from the
                // lookup or the count are traced and rethrown.
                wordTable = TableList[table];

                if (wordTable != null)
                {
                    numRows = wordTable.GetRowCount();
                }

                return numRows;
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                throw;
            }
        }

        /// <summary>
        /// No URL link available.
        /// </summary>
        public void BeginRefreshTransaction()
        {
            // Paired with EndRefreshTransaction; RefreshElements opens the rendering transaction
            // before any element is refreshed and closes it after the last one.
            WorkpaperHelper.BeginRenderingTransaction();
        }

        /// <summary>
        /// No URL link available.
        /// </summary>
        public void EndRefreshTransaction()
        {
            WorkpaperHelper.EndRenderingTransaction();
        }
        
        /// <summary>
        /// No URL link available.
        /// </summary>
        public void RegisterRefreshableView()
        {
            try
            {
                // Each call creates its own provider, held only through the event subscription.
                // Refresh notifications from it arrive in notificationProvider_OnRefreshWorkaper.
                IRefreshNotificationProvider notificationProvider = new FileSystemRefreshNotificationProvider();

                notificationProvider.OnRefreshWorkaper +=new RefreshNotificationHandler(notificationProvider_OnRefreshWorkaper);

                notificationProvider.Subscribe(this);
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                throw;
            }
        }

        /// <summary>
        /// Replaces both the diagnostic provider and the notification dispatcher with new
        /// instances. Drilldown notifications from the new provider are routed to
        /// notificationProvider_OnWorkpaperDrilldown, and setup errors are rethrown.
        /// </summary>
        public void RegisterDiagnosticNotification()
        {
            try
            {
                m_diagnosticNotificationProvider = null;
                m_diagnosticNotificationProvider = new FileSystemDiagnosticNotificationProvider();
                m_diagnosticNotificationProvider.OnWorkpaperDrilldown += new DiagnosticNotificationHandler(notificationProvider_OnWorkpaperDrilldown);
                m_diagnosticNotificationProvider.Subscribe(this);
                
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
        /// No URL link available.
        /// </summary>
        /// <param name="workpaperPicture"></param>
        /// <returns></returns>
        public bool IsRefreshNeeded(BO.WorkpaperPicture workpaperPicture)
        {
            try
            {
                bool isRefreshNeeded = false;

                // A picture needs refresh only when it is not in the VISIBLE state. If reading the
                // state throws, the method answers true, so a failure leads to a refresh rather
                // than a skip.
                if ((workpaperPicture.VisibleState != ElementVisibleState.VISIBLE))
                {
                    isRefreshNeeded = true;
                }
                return isRefreshNeeded;
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                return true;
            }
        }

        /// <summary>
        /// No URL link available.
        /// </summary>
        /// <param name="workpaperParagraph"></param>
        /// <returns></returns>
        public bool IsRefreshNeeded(BO.WorkpaperParagraph workpaperParagraph)
        {
            try
            {
                bool isRefreshNeeded = false;

                // A paragraph is refreshed when it is not VISIBLE or its data reports a change. As
                // with pictures, an exception gives true.
                if ((workpaperParagraph.VisibleState != ElementVisibleState.VISIBLE || workpaperParagraph.Data.IsChanged))
                {
                    isRefreshNeeded = true;
                }
                return isRefreshNeeded;
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                return true;
            }
        }

        /// <summary>
        /// No URL link available.
        /// </summary>
        /// <param name="table"></param>
        /// <returns></returns>
        public bool IsRefreshNeeded(BO.WorkpaperTable table)
        {
            try
            {

                // Checks run in order and the first match wins. A pending roll-forward view-state
                // entry, the first refresh after open, a visual-state change, and the DELETED or
                // NEW state each return true. Unlike the picture and paragraph overloads, an
                // exception here yields false.
                if (table == null)
                {
                    return false;
                }

                // TableRFSettingViewStateList is indexed by the table's element id as a string,
                // and a non-null entry alone forces a refresh.
                if ((this.TableRFSettingViewStateList != null) && (this.TableRFSettingViewStateList[table.ElementId.ToString()] != null))
                {
                    return true;
                }

                if (table.RefreshingFirstTimeAfterOpen)
                {
                    return true;
                }

                if (table.IsVisualStateChanged)
                {
                    return true;
                }

                if (table.VisibleState == ElementVisibleState.DELETED)
                {
                    return true;
                }

                if ((table.VisibleState == ElementVisibleState.NEW))
                {
                    return true;
                }

                if (table.Columns != null && table.Columns.Count > 0)
                {
                    // Any single column marked NEW or DELETED is enough to refresh the whole
                    // table.
                    foreach (BO.ColumnData column in table.Columns)
                    {
                        if (column.VisibleState == ElementVisibleState.NEW)
                        {
                            return true;
                        }

                        if (column.VisibleState == ElementVisibleState.DELETED)
                        {
                            return true;
                        }
                    }
                }

                // Any table that still holds at least one row returns true. So, past the earlier
                // checks, only tables with null or empty Rows and no new or deleted columns are
                // skipped.
                if (table.Rows != null && table.Rows.Count > 0)
                {
                    return true;
                }

                return false;

            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                return false;
            }
        }

        /// <summary>
        /// No URL link available.
        /// </summary>
        public void SuspendRefresh()
        {
            using (new FunctionTimer())
            {
                try
                {
                    // Only sets the flag. Refresh notifications that arrive while it is set are
                    // recorded in hasPendingRefresh and not run.
                    this.isRefreshSuspended = true;
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                }
            }
        }

        /// <summary>
        /// No URL link available.
        /// </summary>
        public void ResumeRefresh()
        {
            using (new FunctionTimer())
            {
                try
                {
                    // A held refresh runs before the suspension flag is cleared. hasPendingRefresh
                    // is reset only after that call returns, so on an exception both flags stay
                    // set and the error is rethrown.
                    if (this.hasPendingRefresh)
                    {
                        this.OnWorkpaperRefreshReceivedCall();
                        this.hasPendingRefresh = false;
                    }

                    this.isRefreshSuspended = false;
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                    throw;
                }
            }
        }

        /// <summary>
        /// No URL link available.
        /// </summary>
        /// <param name="elements"></param>
        public void SetRefreshList(BO.WorkpaperElementList elements)
        {
            try
            {
                // Clears the previous run's order list, dispatcher, message hook and progress
                // window, so a refresh always starts from this list. Call this before Refresh,
                // which sizes the progress bar from OrderedElements.
                OrderedElements = new List<object>();
                disp = null;
                messageHelper = null; ;
                progressWindow = null;
                Elements = elements;

                // Pictures are collected first, then tables, then paragraphs. The order of this
                // list is the order in which RefreshElements refreshes the elements and counts
                // progress.
                foreach (BO.WorkpaperPicture wp in Elements.OfType<BO.WorkpaperPicture>())
                {
                    if (IsRefreshNeeded(wp))
                    {
                        OrderedElements.Add(wp);
                    }
                }

                foreach (BO.WorkpaperTable wpTables in Elements.OfType<BO.WorkpaperTable>())
                {
                    if (IsRefreshNeeded(wpTables))
                    {
                        OrderedElements.Add(wpTables);
                    }
                }

                //get the paragragh data
                foreach (BO.WorkpaperParagraph wpParagraph in Elements.OfType<BO.WorkpaperParagraph>())
                {
                    if (IsRefreshNeeded(wpParagraph))
                    {
                        OrderedElements.Add(wpParagraph);
                    }
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }


        /// <summary>
        /// Trap mouse and close messages while the refresh runs
        /// </summary>
        public void BlockUI()
        {
            // Hooks mouse-down and before-close messages with a handler that does nothing.
            // RefreshAllItems calls Release on this helper on both its success and its failure
            // path.
            messageHelper = new WinEventsHelperBase();
            messageHelper.AttachTypes.Add(MessageHelperType.MouseDown);
            messageHelper.AttachTypes.Add(MessageHelperType.BeforeClose);
            messageHelper.MessageInvoked += new MessageHelperEventHandler(messageHelper_MessageInvoked);
            messageHelper.TrapMessages = true;
            messageHelper.Assign();

        }

        /// <summary>
        /// Update the % advancement of the progress bar
        /// </summary>
        /// <param name="text"></param>
        /// <param name="i"></param>
        public void UpdateData(string text, int i)
        {
            try
            {
                // Runs on the progress window's dispatcher. The property and visual invalidation
                // make the new value redraw, and the 10 ms sleep holds that thread briefly after
                // each update. Any error is ignored.
                progressWindow.ProgressBar.Value = i;
                progressWindow.ProgressBar.InvalidateProperty(System.Windows.Controls.Primitives.RangeBase.ValueProperty);
                progressWindow.ProgressBar.InvalidateVisual();
                System.Threading.Thread.Sleep(10);
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Dismiss the dialog
        /// </summary>
        public void CloseForm()
        {
            try
            {
                // Word and the document are activated before the window is closed, so focus
                // returns to the document. CloseWindow is set before Close is called, and errors
                // are only traced.
                WorkPaperDocument.Application.Activate();
                WorkPaperDocument.Activate();

                this.progressWindow.CloseWindow = true;
                progressWindow.Close();
            }
            catch (Exception)
            {
                GaldalinTrace.WriteLine(" Caught Exception while closing the form ");
            }
        }

        /// <summary>
        /// Refresh all the items individually which need refresh
        /// </summary>
        /// <param name="state"></param>
        public void RefreshAllItems(object state)
        {
            // Entry point of the worker thread started by Refresh. state receives null because the
            // thread is started without an argument.
            using (new FunctionTimer(""))
            {
                try
                {
                    //do the actual refresh
                    RefreshElements();

                    
                    //start numbering for the tables that got refreshed
                    RestartNumbering();

                    // The order is refresh, then numbering, then roll-forward state. Numbering
                    // needs refreshTableList, which RefreshElements fills as it refreshes each
                    // table.
                    RefreshRFState();
                    //Release the Windows events hooked
                    messageHelper.Release();
                    //Close the progress Dialog
                    progressWindow.Dispatcher.Invoke((Action)(() => CloseForm()));


                    // The completion callback runs on the worker thread and only on success. The
                    // failure path releases the hooks and closes the window without calling it.
                    this.RefreshCompletedCallBack.Invoke();
                    
                }
                catch (Exception ex)
                {
                    messageHelper.Release();
                    progressWindow.Dispatcher.Invoke((Action)(() => CloseForm()));
                }
            }
        }

        /// <summary>
        /// No URL link available.
        /// </summary>
        public void RefreshRFState()
        {
            try
            {
                // Applies roll-forward state to every element passed to SetRefreshList, not just
                // those in OrderedElements. Errors are traced and not rethrown.
                this.RefreshRFState(this.Elements);
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        /// <summary>
        /// Runs on the worker thread and refreshes each element in OrderedElements once, in list
        /// order. It sends each refresh to disp and each progress update to the progress window's
        /// dispatcher. Both are synchronous Invoke calls, so the worker waits for each step to
        /// finish.
        /// </summary>
        public void RefreshElements()
        {
            try
            {
                BeginRefreshTransaction();
                RefreshInProgress = true;
                int j = 0;
                long longCounter = 1;
                long copyCtr = 1;
                int progressValue = 1;
                refreshTableList.Clear(); 
                // copyCtr fires an item each time it reaches 10 and then drops to 1, so items go
                // at longCounter 10, 19, 28 and so on. For 3 elements the loop bound is 30, and
                // the third item at 28 sets j to 3 and breaks. With no elements the loop never
                // runs.
                while (longCounter <= 10 * OrderedElements.Count)
                {
                    if (copyCtr == 10)
                    {
                        if (progressValue > OrderedElements.Count)
                            progressValue = OrderedElements.Count;
                        // disp was captured in Refresh, so each element is refreshed on the thread
                        // that started the refresh and not on this worker.
                        disp.Invoke(new Action<int>(RefreshItem), j);
                        string text = CommonFunctions.ReplaceFormattedString1(@"{0} of {1} items are refreshing", progressValue.ToString(), OrderedElements.Count.ToString());
                        progressWindow.Dispatcher.Invoke(new Action<string, int>(UpdateData), text, progressValue);
                        progressValue++;
                        copyCtr = 1;
                        j++;
                        // Stops as soon as every element has been handed off, without running the
                        // rest of the counter range.
                        if (j == OrderedElements.Count)
                            break;
                    }
                    longCounter++;
                    copyCtr++;
                }
                EndRefreshTransaction();
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        /// <summary>
        /// Restarts list numbering for each table refreshed in this run. The progress bar is reset
        /// to the table count and advances one step per table, with text such as "Restarting
        /// numbering for Table : 2".
        /// </summary>
        public void RestartNumbering()
        {
            using (new FunctionTimer(""))
            {
                try
                {

                    int invokeNoStructure = 1;
                    progressWindow.Dispatcher.Invoke(new Action<int>(ResetProgressbar), refreshTableList.Count);
                    foreach (BO.WorkpaperTable workpaperTable in refreshTableList)
                    {
                        {

                            if (invokeNoStructure > refreshTableList.Count)
                                invokeNoStructure = refreshTableList.Count;

                            // Unlike RefreshItem, the table lookup and numbering calls are made
                            // directly on the worker thread, not through disp.
                            WordTable wordTable = TableList[workpaperTable];

                            WordLibrary.RestartNumberingForTable(wordTable);
                            string text = CommonFunctions.ReplaceFormattedString1(@"Restarting numbering for Table : {0}", invokeNoStructure.ToString());
                            progressWindow.Dispatcher.Invoke(new Action<string, int>(UpdateData), text, invokeNoStructure);
                            invokeNoStructure++;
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
        /// Finds the Word table whose element bookmark name matches, such as TD_ followed by the
        /// element id from RefreshItem. It then removes the document control bookmarks whose names
        /// start with WPR_ and appear in that table's bookmark list. All errors are swallowed,
        /// including a missing table.
        /// </summary>
        public void RemoveOrphanBookmark(BO.WorkpaperTable workpaperTable, string table)
        {
            try
            {
                WordTable wordTable = this.TableList.Find((pred) => pred.ElementBookmarkName == table);

                if (wordTable != null)
                {
                    List<String> workpaperBookmarks = wordTable.GetTableBookmarkWPRNames(workpaperTable);

                    if (workpaperBookmarks != null)
                    {
                        List<Microsoft.Office.Tools.Word.Bookmark> bookmarksToBeRemoved = new List<Microsoft.Office.Tools.Word.Bookmark>();

                        foreach (Microsoft.Office.Tools.Word.Bookmark bookmark in listControlBookmarks)
                        {
                            try
                            {
                                // Both conditions must hold: the WPR_ prefix and membership in the
                                // table's list. The double-click handler is detached before the
                                // control is removed from the document.
                                if (bookmark.Name.StartsWith("WPR_") && (workpaperBookmarks.Contains(bookmark.Name)))
                                {
                                    bookmark.BeforeDoubleClick -= new Microsoft.Office.Tools.Word.ClickEventHandler(addedBookMark_BeforeDoubleClick);
                                    WorkPaperDocument.Controls.Remove(bookmark);
                                    bookmarksToBeRemoved.Add(bookmark);
                                }
                            }
                            catch (Exception)
                            {
                            }
                        }

                        // Matches are removed from listControlBookmarks only after the loop,
                        // because changing a list while enumerating it throws. The per-bookmark
                        // try lets one failing removal leave the others untouched.
                        foreach (Microsoft.Office.Tools.Word.Bookmark bookmarkToBeRemoved in bookmarksToBeRemoved)
                        {
                            listControlBookmarks.Remove(bookmarkToBeRemoved);
                        }
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Called through disp for one index of OrderedElements and dispatches on the element's
        /// runtime type to the matching WordProcessingLibrary refresh. Any exception is swallowed,
        /// so one failing element does not stop the rest of the run.
        /// </summary>
        public void RefreshItem(int index)
        {
            try
            {
                if (OrderedElements[index] is BO.WorkpaperPicture)
                {
                    WordProcessingLibrary.RefreshPicture(OrderedElements[index] as BO.WorkpaperPicture, this);
                }
                else if (OrderedElements[index] is BO.WorkpaperTable)
                {
                    // The table is recorded before its refresh, so RestartNumbering later covers
                    // it even if the refresh itself fails. Stale WPR_ bookmarks are cleared first.
                    refreshTableList.Add(OrderedElements[index] as BO.WorkpaperTable);
                    BO.WorkpaperTable workpaperTable = OrderedElements[index] as BO.WorkpaperTable;
                    if (workpaperTable != null)
                    {
                        RemoveOrphanBookmark(workpaperTable, string.Concat("TD_", workpaperTable.ElementId));
                    }
                    WordProcessingLibrary.RefreshTable(OrderedElements[index] as BO.WorkpaperTable, this);
                }
                else if (OrderedElements[index] is BO.WorkpaperParagraph)
                {
                    WordProcessingLibrary.RefreshParagraph(OrderedElements[index] as BO.WorkpaperParagraph, this);
                }
            }
            catch (Exception)
            {
   
            }
           
        }

        /// <summary>
        /// Reuses the progress bar for the numbering phase, with a range from 1 to the number of
        /// refreshed tables and the value set back to 1.
        /// </summary>
        public void ResetProgressbar(int Maximum)
        {
            try
            {
                progressWindow.ProgressBar.Minimum = 1 ;
                progressWindow.ProgressBar.Maximum = Maximum;
                progressWindow.ProgressBar.Value = 1;
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        public void ShowProgressBar()
        {
            try
            {
                progressWindow.ProgressBar.Minimum = 1;
                // The maximum is the element count from SetRefreshList. If that count is 0, WPF
                // coerces Maximum up to the Minimum of 1.
                progressWindow.ProgressBar.Maximum = OrderedElements.Count;
                progressWindow.ProgressBar.Value = 1 ;
                progressWindow.Topmost = true;
                progressWindow.Show();
            }
            catch (Exception)
            {
            }
        }

        public void messageHelper_MessageInvoked(object sender, EventArgs e)
        {
            //Dont do anything
        }

        #region " IRefreshNotificationProvider "

        /// <summary>
        /// Ignores notifications whose isRefresh is false. For an active document with automatic
        /// refresh on, any suspension is lifted first, so the refresh runs now. Otherwise a
        /// suspended workpaper only records a pending refresh for ResumeRefresh to replay.
        /// </summary>
        public void notificationProvider_OnRefreshWorkaper(string refreshedWorkpaperInstanceId, bool isRefresh)
        {
            try
            {
                if (isRefresh)
                {
                    bool bIsAutomaticRefreshOn = false;
                    bool bIsActiveDocumentCall = false;
                    bIsActiveDocumentCall = QueryActiveDocumentCall();
                    bIsAutomaticRefreshOn = QueryActiveDocumentAutomaticRefreshStateCall();
                    if (bIsActiveDocumentCall && bIsAutomaticRefreshOn)
                    {
                        isRefreshSuspended = false;
                    }

                    if (isRefreshSuspended)
                    {
                        hasPendingRefresh = true;
                    }
                    else
                    {
                        OnWorkpaperRefreshReceivedCall();
                        // The pending flag is cleared only after the refresh call returns. If that
                        // call throws, the flag keeps its earlier value and the error is traced.
                        hasPendingRefresh = false;
                    }
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        /// <summary>
        /// Diagnostic drilldown notifications come through this method
        /// </summary>
        /// <param name="diagnosticDrill"></param>
        public void notificationProvider_OnWorkpaperDrilldown(string diagnosticDrill)
        {
            try
            {
                // Run the drilldown on the UI thread
                Action action = () => RunDiagnosticDrilldown(diagnosticDrill);
                // The provider raises this event off the UI thread, so the drilldown is sent
                // through m_UIDis to run where Word and message boxes can be used.
                m_UIDis.Invoke(action);
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        /// <summary>
        /// Deserializes the drilldown payload and stamps every drilldown entry with this
        /// workpaper's instance id before executing it. An empty or null payload, or any failure,
        /// is reported to the user in a message box.
        /// </summary>
        public void RunDiagnosticDrilldown(string diagnosticDrill)
        {
            try
            {
                // Run the drilldown action
                if (!string.IsNullOrEmpty(diagnosticDrill))
                {
                    DrillDownActionData drillDownActionData = new DrillDownActionData();
                    drillDownActionData.Deserialize(diagnosticDrill);
                    foreach (DrillDownInfo driddownInfo in drillDownActionData.DrillDownInfoList)
                    {
                        driddownInfo.WorkpaperInstanceId = this.m_WorkpaperInstanceId;
                    }

                    WordLibrary.ExecuteDrillDownAction(this, string.Empty, drillDownActionData);

                } // if data is not empty
                else
                {
                    MessageBox.Show("ERROR - EMPTY drilldown");
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
                GaldalinTrace.WriteException(ex);
            }
        }

        #endregion



        /// <summary>
        /// Starts an asynchronous refresh of the elements chosen by SetRefreshList and returns at
        /// once. The callback runs later on the worker thread when the refresh finishes; any error
        /// during setup is swallowed.
        /// </summary>
        public void Refresh(Action refreshCompletedCallBack)
        {
            try
            {
                RefreshCompletedCallBack = refreshCompletedCallBack;
                // The dispatcher is captured from the calling thread, and the progress window is
                // created on that same thread. Every per-element refresh is later sent back to
                // this thread through disp.
                disp = Dispatcher.CurrentDispatcher;
                progressWindow = new TransWindow();
                progressWindow.Title = ResourceHelper.GetMessageCaption();
                this.ShowProgressBar();
                this.BlockUI();
                // The window is shown and input is blocked before the worker starts, so the first
                // progress update finds an open window.
                Thread refreshThread = new Thread(new ParameterizedThreadStart(this.RefreshAllItems));
                refreshThread.Start();

            }
            catch (Exception)
            {
            }
        }

        public void NewRefreshMethod()
        {
        }
    }
}
