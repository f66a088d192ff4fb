/*
 * Hosts a Word document-actions task pane whose tabs hold workpaper, table, column/row and cell
 * property editors, tip association, a tip preview and tag validation. The constructor fills the
 * tabs; read-only workpapers get only the properties and tip tabs, while other modes also get the
 * collapsible tagging subpanes and an Apply/Cancel strip. m_SelectedPane holds the editor
 * currently in use, and tab switches, expand/collapse events, Apply/Cancel and refresh requests
 * all go through it. Refreshes of the tip tab are deferred: callers only set a flag on a
 * background refresh thread, whose callback later runs RefreshNow. Shutdown must be called to
 * release and stop that thread.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Microsoft.Office.Tools.Word;
using Galdalin.CommonLibrary.Tracing;
using Galdalin.TorreZa.DataAccess;
using Galdalin.TorreZa.Word.UserInterface.Styles;
using Galdalin.TorreZa.Word.BusinessLogic;
using System.Threading;

namespace Galdalin.TorreZa.Word.UserInterface 
{
	using Word = Microsoft.Office.Interop.Word;
    [ToolboxItem(false)]
    public partial class KtActionsPane : UserControl
    {

        #region [CTOR]
        public KtActionsPane()
        {           
            // Every method here is timed this way; errors are traced and then either rethrown or
            // swallowed, depending on the method.
            using(FunctionTimer ft = new FunctionTimer())                            
            {
                try
                {
                    InitializeComponent();                    
                    m_WorkpaperProperties = new WorkpaperProperties();
                    m_TipTabControl = new TipTabControl();                    
                    m_TipTabControl.Dock = DockStyle.Fill;                                                         
                    // Index 2 is the tip page in the designer's tab order. It is filled before the
                    // read-only branch removes two pages, because after that removal only indexes
                    // 0 and 1 would exist.
                    m_TabControl.TabPages[2].Controls.Add(m_TipTabControl);
                    if (Globals.ThisDocument.KTWorkpaperMode == WorkpaperMode.Readonly)
                    {
                        // In read-only mode the tip association and view/validate pages are
                        // dropped, and the workpaper editor fills the whole first page alone.
                        m_TabControl.TabPages.Remove(m_tpTipAssociation);                        
                        m_TabControl.TabPages.Remove(m_tpViewValidate);
                        m_WorkpaperProperties.Dock = DockStyle.Fill;
                        m_tpTip.ToolTipText = "Tips";
                    }
                    else
                    {
                        // Docked to the top so that it can stack with the table, column/row and
                        // cell subpanes that TaggingUI adds to the same page.
                        m_WorkpaperProperties.Dock = DockStyle.Top; 
                        TaggingUI(); 
                        m_tpTip.ToolTipText = "Preview Tips";
                    }

                    // WinForms docks controls in reverse order of addition, so adding this last
                    // puts it topmost. On the tagging page that gives the order workpaper, table,
                    // column/row, cell, which is the same order Tab_Selecting checks.
                    m_TabControl.TabPages[0].Controls.Add(m_WorkpaperProperties);
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                    throw;
                }
            }
        }
        /// <summary>
        /// Builds the editing UI used outside read-only mode. Every collapsible subpane starts
        /// collapsed and shares the same four handlers, so the pane can track which one is open and
        /// keep Apply/Cancel in step with it.
        /// </summary>
        private void TaggingUI()
        {
            using(FunctionTimer ft = new FunctionTimer())
            {                
                try
                {
                    m_CellProperties = new CellProperties();
                    m_CellProperties.Dock = DockStyle.Top;
                    m_CellProperties.Collapse();
                    m_CellProperties.BeforeExpanding += BeforeExpanding;                    
                    m_CellProperties.AfterExpand += AfterExpand;
                    m_CellProperties.AfterCollapse += AfterCollapse;
                    m_CellProperties.ChangesExistChanged += ChangesExistChanged;

                    m_TabControl.TabPages[0].Controls.Add(m_CellProperties);

                    m_ColumnRowProperties = new ColumnRowProperties();
                    m_ColumnRowProperties.Dock = DockStyle.Top;
                    m_ColumnRowProperties.Collapse();
                    m_ColumnRowProperties.BeforeExpanding += BeforeExpanding;
                    m_ColumnRowProperties.AfterExpand += AfterExpand; 
                    m_ColumnRowProperties.AfterCollapse += AfterCollapse;
                    m_ColumnRowProperties.ChangesExistChanged += ChangesExistChanged;

                    m_TabControl.TabPages[0].Controls.Add(m_ColumnRowProperties);

                    m_TableProperties = new TableProperties();
                    m_TableProperties.Dock = DockStyle.Top;                   
                    m_TableProperties.Collapse();
                    m_TableProperties.BeforeExpanding += BeforeExpanding;
                    m_TableProperties.AfterExpand += AfterExpand;
                    m_TableProperties.AfterCollapse += AfterCollapse;
                    m_TableProperties.ChangesExistChanged += ChangesExistChanged;

                    m_TabControl.TabPages[0].Controls.Add(m_TableProperties);

                    m_WorkpaperProperties.Collapse();
                    m_WorkpaperProperties.BeforeExpanding += BeforeExpanding;
                    m_WorkpaperProperties.AfterExpand += AfterExpand;
                    m_WorkpaperProperties.AfterCollapse += AfterCollapse;
                    m_WorkpaperProperties.ChangesExistChanged += ChangesExistChanged;

                    // Docked to the bottom so it stays under the top-docked subpanes.
                    // GetMaxPaneHeight subtracts its height when sizing an expanded subpane.
                    m_ApplyCancel = new ApplyCancelButton();
                    m_ApplyCancel.Dock = DockStyle.Bottom;
                    m_ApplyCancel.ApplyClick += ApplyClick;
                    m_ApplyCancel.CancelClick += CancelClick;

                    m_TabControl.TabPages[0].Controls.Add(m_ApplyCancel);
                    
                    m_TipAssociation = new TipAssociation();
                    m_TipAssociation.Dock = DockStyle.Fill;
                    
                    // Indexes 1 and 3 are valid here only because this runs outside read-only
                    // mode, when all four designer pages are still present.
                    m_TabControl.TabPages[1].Controls.Add(m_TipAssociation);

                    m_ViewValidateTags = new ViewValidateTags();
                    m_ViewValidateTags.Dock = DockStyle.Fill;
                    
                    m_TabControl.TabPages[3].Controls.Add(m_ViewValidateTags);
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                    throw;
                }
            }
        }
        /// <summary>
        /// Creates the deferred refresh thread once the control exists. Until then
        /// m_DeferredTipTabRefreshThread is null, and every method that uses it checks for that.
        /// </summary>
        protected override void OnCreateControl()
        {
            using(FunctionTimer ft = new FunctionTimer())
            {            
                try
                {                    
                    // The thread is given OnDeferredTipTabRefresh as its callback, and that
                    // callback performs the actual refresh.
                    m_DeferredTipTabRefreshThread = new DeferredTaskPaneRefreshThread(this, OnDeferredTipTabRefresh);                    
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                    throw;
                }
            }
        }
        #endregion

        #region [Subpane Event returns, Create respective Control, Update UI]                

        /// <summary>
        /// Collapses the open subpane before another one expands, so at most one tagging subpane is
        /// open at a time. AfterExpand then records the newly opened one.
        /// </summary>
        private void BeforeExpanding(object sender, CancelEventArgs e)
        {
            try
            {
                if (m_SelectedPane != null)
                {
                    m_SelectedPane.Collapse();
                }             
            }
            catch(Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }
        private void AfterCollapse(object sender, EventArgs e)
        {
            try
            {                
                // With no subpane open there is nothing to apply or cancel, so the buttons are
                // disabled.
                m_SelectedPane = null;            
                m_ApplyCancel.EnableDisable(false);
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }
        private void AfterExpand(object sender, EventArgs e)
        {
            try
            {
                // The event comes from the subpane's inner Subpane object, so its Parent is the
                // BaseControl that becomes the selected pane.
                m_SelectedPane = ((CollapsiblePanel.Subpane)sender).Parent as BaseControl;                
                m_ApplyCancel.EnableDisable(m_SelectedPane.ChangesExist);
                GetMaxPaneHeight();                
                // Example: a 262-high tagging page with a 30-high Apply/Cancel strip gives
                // maximumPaneHeight 232, and subtracting margin 105 makes the pane 127 high.
                m_SelectedPane.Height = maximumPaneHeight - margin;
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }
        #endregion

        #region   [Tab Selection]
        /// <summary>
        /// Runs before a tab switch. It discards unsaved edits in the current editor, then picks
        /// the editor that the new tab should act on.
        /// </summary>
        private void Tab_Selecting(object sender, TabControlCancelEventArgs e)
        {       
            using(FunctionTimer ft = new FunctionTimer())
            {
                try
                {
                    if (m_SelectedPane != null)
                    {
                        m_SelectedPane.ThrowAwayUnsavedChanges();
                    }

                    if (e.TabPage == m_tpTagging)
                    {
                        // On the tagging page the first expanded subpane wins, checked top to
                        // bottom. The null checks cover read-only mode, where the table,
                        // column/row and cell editors are never created.
                        if (m_WorkpaperProperties.IsExpanded)
                        { 
                            m_SelectedPane = m_WorkpaperProperties;; 
                        }
                        else if (m_TableProperties != null && m_TableProperties.IsExpanded)
                        {
                            m_SelectedPane = m_TableProperties;
                        }
                        else if (m_ColumnRowProperties != null && m_ColumnRowProperties.IsExpanded)
                        {
                            m_SelectedPane = m_ColumnRowProperties;
                        }
                        else if (m_CellProperties != null && m_CellProperties.IsExpanded)
                        {
                            m_SelectedPane = m_CellProperties;
                        }
                        else
                        {
                            // No subpane is expanded, so Apply/Cancel and refreshes have no target
                            // on this tab.
                            m_SelectedPane = null;
                        }                        
                    }
                    else if (e.TabPage == m_tpTipAssociation)
                    {
                        m_SelectedPane = m_TipAssociation;
                    }
                    else if (e.TabPage == m_tpTip)
                    {
                        m_SelectedPane = m_TipTabControl;
                    }
                    else if (e.TabPage == m_tpViewValidate)
                    {
                        m_SelectedPane = m_ViewValidateTags;
                    }   
                    // Refreshes the newly chosen editor at once. Unlike RefreshWhenNotBusy, this
                    // also refreshes the tip tab immediately rather than deferring it.
                    this.RefreshNow();
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                }
            }
        }
        #endregion   
        
        /// <summary>
        /// Reads ChangesExist from the selected pane, not from the sender, so the buttons always
        /// reflect the pane that Apply/Cancel would act on.
        /// </summary>
        private void ChangesExistChanged(object sender, EventArgs e)
        {
            using(FunctionTimer ft = new FunctionTimer())
            {
                try
                {
                    if (m_SelectedPane != null)
                    {
                        m_ApplyCancel.EnableDisable(m_SelectedPane.ChangesExist);
                    }
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                }
            }                
        }

        #region [Control Events]
        private void KtActionsPane_Resize(object sender, EventArgs e)
        {
            try
            {                
                if (this.Height != 0 && this.Width != 0)
                {
                    // There are a couple of purposeful invocations of Resize logic that can happen 
                    //  when the height and width are 0. The result of that is undesirable, because
                    //  it causes a deceleration of value in the height and width properties.  Since 
                    //  we never want a height or width of zero, we short circuit the logic.
                    m_TabControl.Height = Convert.ToInt32(this.Height);
                    m_TabControl.Width = Convert.ToInt32(this.Width);
                    // The tab pages resize along with the tab control, so the height limit is
                    // recomputed before the expanded editor is stretched to fit it.
                    GetMaxPaneHeight();
                    // A collapsed pane keeps its own height; only an expanded one is resized.
                    if (m_SelectedPane != null)
                    {
                        if (m_SelectedPane.IsExpanded)
                        {
                            m_SelectedPane.Height = maximumPaneHeight - margin;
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
        /// Cancel and Apply act on whichever pane is selected. Any exception, including one thrown
        /// when no pane is selected, is traced and not rethrown.
        /// </summary>
        private void CancelClick(object sender, EventArgs e)
        {           
            using(FunctionTimer ft = new FunctionTimer())
            {
                try
                {
                    m_SelectedPane.Cancel();
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                }
            }
        }
        private void ApplyClick(object sender, EventArgs e)
        {
            using(FunctionTimer ft = new FunctionTimer())
            {
                try
                {
                    m_SelectedPane.Apply();
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                }
            }
        }
        #endregion

        #region [Private Methods]
        /// <summary>
        /// Works out how tall an expanded editor may be. The first page's height is used for every
        /// tab, which matches the designer, where all four pages are 262 high.
        /// </summary>
        private void GetMaxPaneHeight()
        {
            try
            {                
                // Only the tagging tab in User mode reserves room for the Apply/Cancel strip plus
                // a fixed 105-pixel margin. Other tabs and other modes get the full page height
                // and no margin.
                if (m_TabControl.SelectedTab == m_tpTagging && Globals.ThisDocument.KTWorkpaperMode == WorkpaperMode.User)
                {
                    maximumPaneHeight = Convert.ToInt32((m_TabControl.TabPages[0].Height - m_ApplyCancel.Height));                    
                    margin = 105;
                }
                else
                {
                    maximumPaneHeight = Convert.ToInt32(m_TabControl.TabPages[0].Height);                                        
                    margin = 0;
                }                
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                throw;
            }
        }

        // This method is called when the deferred refresh thread completes its wait
        // operation.  The task pane is refreshed and the thread is released.
        private void OnDeferredTipTabRefresh(object sender, ProgressChangedEventArgs e)
        {
           // The timer label records the thread id and how many refresh requests the thread has
           // counted, for tracing.
           using(FunctionTimer ft = new FunctionTimer(4u, "", "Thread " + m_DeferredTipTabRefreshThread.ManagedThreadId + " : " + m_DeferredTipTabRefreshThread.Requests + " Request(s)" ))
            {
                try
                {
                    try
                    {
                        // Errors from the refresh are traced here so that the finally block below
                        // is always reached.
                        this.RefreshNow();
                    }
                    catch(Exception ex)
                    {
                        GaldalinTrace.WriteException(ex);
                    }
                }
                finally
                {
                    try
                    {
                        // Regardless of a successful refresh, this thread NEEDS to be released
                        // when it completes so that it may kill itself.
                        if (m_DeferredTipTabRefreshThread != null && m_DeferredTipTabRefreshThread.ProgressChangeCompleted != null)
                        {
                            m_DeferredTipTabRefreshThread.ProgressChangeCompleted.Set();
                        }
                    }
                    catch(Exception ex)
                    {
                        GaldalinTrace.WriteException(ex);
                    }
                }
            }   
        }
        #endregion

        #region[Public Methods]      
        /// <summary>
        /// Refreshes the selected editor, but only while the Word document-actions task pane is
        /// visible. The tip tab is just flagged for the background thread, so repeated calls
        /// collapse into a single deferred refresh; every other editor refreshes immediately.
        /// </summary>
        public void RefreshWhenNotBusy()
        {
            try
            {
                if (m_SelectedPane != null && Globals.ThisDocument.ThisApplication.TaskPanes[
                        Word.WdTaskPanes.wdTaskPaneDocumentActions].Visible)
                {                 
                    using(new FunctionTimer())
                    {
                        if (m_SelectedPane == this.m_TipTabControl)
                        {
                            if (m_DeferredTipTabRefreshThread != null)
                            {
                                m_DeferredTipTabRefreshThread.RefreshNeeded = true;
                            }
                        }
                        else
                        {
                            this.RefreshNow();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                throw;
            }
        }
        /// <summary>
        /// Only the tip tab reacts to a bookmark tip selection change, and only by flagging a
        /// deferred refresh. Other editors ignore this call.
        /// </summary>
        public void BookmarkTipSelectionChange()
        {            
            using(FunctionTimer ft = new FunctionTimer())
            {
                try
                {
                    if (m_SelectedPane != null && Globals.ThisDocument.ThisApplication.TaskPanes[
                        Word.WdTaskPanes.wdTaskPaneDocumentActions].Visible)
{
    
                        if (m_SelectedPane == this.m_TipTabControl)
                        {
                            if (m_DeferredTipTabRefreshThread != null)
                            {
                                m_DeferredTipTabRefreshThread.RefreshNeeded = true;
                            }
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
        /// Follows the same rule as BookmarkTipSelectionChange: only a selected tip tab is flagged
        /// for a deferred refresh.
        /// </summary>
        public void RowSelectionChange()
        {            
            using(FunctionTimer ft = new FunctionTimer())
            {
                try
                {
                    if (m_SelectedPane != null && Globals.ThisDocument.ThisApplication.TaskPanes[
                        Word.WdTaskPanes.wdTaskPaneDocumentActions].Visible)
{
     
                        if (m_SelectedPane == this.m_TipTabControl)
                        {
                            if (m_DeferredTipTabRefreshThread != null)
                            {                            
                                m_DeferredTipTabRefreshThread.RefreshNeeded = true;
                            }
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
        /// Performs the actual refresh for the selected editor. The workpaper properties and
        /// view/validate editors are not refreshed by this method.
        /// </summary>
        public void RefreshNow()
        {
            using (FunctionTimer ft = new FunctionTimer(5u))
            {
                try
                {
                    if (m_SelectedPane != null && Globals.ThisDocument.ThisApplication.TaskPanes[
                        Word.WdTaskPanes.wdTaskPaneDocumentActions].Visible)
                    {
                        if (m_SelectedPane == m_TipAssociation || m_SelectedPane == m_TableProperties || m_SelectedPane == m_ColumnRowProperties || m_SelectedPane == m_CellProperties)
                        {
                            m_SelectedPane.RefreshPane();                            
                        }
                        else if (m_SelectedPane == this.m_TipTabControl)
                        {                              
                            // The pending flag is cleared only when RefreshPane returns true. A
                            // false result leaves the flag unchanged.
                            if (m_TipTabControl.RefreshPane())
                            {
                                if (m_DeferredTipTabRefreshThread != null)
                                {
                                    m_DeferredTipTabRefreshThread.RefreshNeeded = false;
                                }
                            }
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
        /// Lets callers outside the pane discard the current editor's unsaved edits. Errors are
        /// rethrown after tracing.
        /// </summary>
        public void ThrowAwayUnsavedChanges()
        {
            try
            {
                if (m_SelectedPane != null)
                {
                    m_SelectedPane.ThrowAwayUnsavedChanges();
                }                
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                throw;
            }
        }
        /// <summary>
        /// Does nothing if workpaper properties is already the selected editor. Otherwise it
        /// switches to the tagging tab, which runs Tab_Selecting, and then expands the editor.
        /// </summary>
        public void ShowWorkpaperPropertiesPane()
        {
            using (FunctionTimer ft = new FunctionTimer())
            {
                try
                {                    
                    if (m_SelectedPane != m_WorkpaperProperties)
                    {
                        m_TabControl.SelectTab(m_tpTagging);
                        m_WorkpaperProperties.Expand();
                    }
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                    throw;
                }
            }
        }
        public void ShowTipPane()
        {
            using (FunctionTimer ft = new FunctionTimer())
            {
                try
                {
                    if (m_SelectedPane != m_TipTabControl)
                    {
                        // The selected pane is set directly as well, so RefreshNow below targets
                        // the tip editor even if no Selecting event was raised for this call.
                        m_TabControl.SelectTab(m_tpTip);
                        m_SelectedPane = m_TipTabControl;
                    }
                    
                    this.RefreshNow();
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                }
            }
        }
        /// <summary>
        /// Releases the completion event before stopping, in the same way OnDeferredTipTabRefresh
        /// does, so the thread is not left waiting on it.
        /// </summary>
        public void Shutdown()
        {
            using( new FunctionTimer())
            {
                if (m_DeferredTipTabRefreshThread != null)
                {
                    m_DeferredTipTabRefreshThread.ProgressChangeCompleted.Set();
                    m_DeferredTipTabRefreshThread.ThreadStop();
                }
            }
        }
        #endregion
        
        /// <summary>
        /// The editor that Apply, Cancel, refreshes and tab switches act on. It is null when no
        /// tagging subpane is open.
        /// </summary>
        BaseControl m_SelectedPane = null;                        
        WorkpaperProperties m_WorkpaperProperties = null;
        /// <summary>
        /// The table, column/row and cell editors, the Apply/Cancel strip, tip association and
        /// view/validate editors are created only by TaggingUI. They stay null in read-only mode.
        /// </summary>
        TableProperties m_TableProperties = null;
        ColumnRowProperties m_ColumnRowProperties = null;
        CellProperties m_CellProperties = null;
        ApplyCancelButton m_ApplyCancel = null;
        TipAssociation m_TipAssociation = null;
        TipTabControl m_TipTabControl = null;
        ViewValidateTags m_ViewValidateTags = null;
        /// <summary>
        /// Null until OnCreateControl runs.
        /// </summary>
        DeferredTaskPaneRefreshThread m_DeferredTipTabRefreshThread = null;
        /// <summary>
        /// Both of these values are set by GetMaxPaneHeight and read right after it when sizing an
        /// expanded editor. margin is 105 only on the User-mode tagging tab and 0 everywhere else.
        /// </summary>
        int margin = 0;

        int maximumPaneHeight = 1; 

    }   
}
