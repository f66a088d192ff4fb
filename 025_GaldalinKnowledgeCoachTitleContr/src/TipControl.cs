/*
 * Shows a side pane of help tips for the current title, drawn as a vertical strip of tab pictures
 * beside an embedded web browser that loads pages from the title's compiled help file. A caller
 * supplies an IInfoToTipPane context (SetContext, SetRefreshInfo) and then asks for a refresh,
 * either at once (RefreshTips) or through a DeferredTipRefreshThread that calls
 * OnDeferredTipRefresh later (RefreshTipsWhenNotBusy). Each refresh runs the same pipeline:
 * Refresh splits the '|' separated tip expression and SetTipProperties rebuilds the tip list and
 * picks a category, SetTabImages paints the tabs, and ShowTip navigates the browser. The chosen
 * category lives in m_eCategorySelected, which tab clicks also change. Browser events open web
 * links externally, turn "/OPENWPREF_" links into workpaper opens through BinderServices, and
 * block Backspace back-navigation.
 */
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Resources;
using Galdalin.CommonLibrary.Tracing;
using System.Windows.Forms;
using Galdalin.KnowledgeCoach.Interface;
using Galdalin.KnowledgeCoach.Services;

namespace Galdalin.KnowledgeCoach.TitleControlLibrary
{
	/// <summary>
    /// Represents the Tips property pane representation.
	/// </summary>
    public class TipControl : UserControl, ITipPaneHelper
	{
        /// <summary>
        /// Captions for tooltips and the header label, looked up by the integer value of a
        /// TipCategory, so the order here must follow that enum's numbering.
        /// </summary>
        private string[] m_strCategories = {
																 "Practice Points","Audit Alerts",
																 "Examples","Optional Workpapers",
																 "Resources","ViewRules","View Content Updates", "Answer Effects"
                                                              };								
		
		/// <summary>
		/// Currently shown category; None means SetTabImages picks the first tab that has a tip,
		/// and it is also reset to None when no tab has one.
		/// </summary>
		private TipCategory		    m_eCategorySelected = TipCategory.None;		
        /// <summary>
        /// Context shared with the caller: title ID, binder path, tip expression, requested
        /// category and the tip list that SetTipProperties rebuilds.
        /// </summary>
        private IInfoToTipPane		m_InfoForTipPane = null;
        /// <summary>
        /// Page path last sent to the browser; ShowTip skips navigation when the new path matches,
        /// and DrawNoTip clears it so the next ShowTip navigates again.
        /// </summary>
        private string               m_strLastHtml = "";
        /// <summary>
        /// Set to false by Backspace in PreviewKeyDown so that the next Navigating event stops the
        /// browser; Navigating sets it back to true.
        /// </summary>
        private bool				m_bCanNavigate = true;
        /// <summary>
        /// One menu instance serves both the control and the browser, so its single Print item
        /// works from either.
        /// </summary>
        private ContextMenuStrip m_TipContextMenuStrip = new ContextMenuStrip();
        /// <summary>
        /// Created on the first RefreshTips or RefreshTipsWhenNotBusy call and stopped in Dispose.
        /// </summary>
        private DeferredTipRefreshThread m_DeferredTipRefreshThread = null;

        /// <summary>
        /// Initializes a new instance of the <see cref="TipControl"/> class.
        /// </summary>
        public TipControl()
        {
            // FunctionTimer is disposed on leaving the block, so every method body wrapped this
            // way is timed from entry to exit.
            using (new FunctionTimer()) {
                try {
                    InitializeComponent();
                    this.m_toolTip.SetToolTip(m_picTitleHelp, "Help");

                    // Menu items must exist before the strip is attached below.
                    CreateContextMenuItems();

                    // Attaching the strip to the browser as well matters because the browser's own
                    // menu is suppressed in Document_ContextMenuShowing and this strip is shown
                    // instead.
                    ContextMenuStrip = m_TipContextMenuStrip;
                    m_wbTip.ContextMenuStrip = m_TipContextMenuStrip;

                    this.ContextMenuStrip.Enabled = true;
                    this.m_wbTip.ContextMenuStrip.Enabled = true;
                }
                catch (Exception exc) { GaldalinTrace.WriteException(exc); }
            }
        }

        //Common Interface to be implemented from IPaneHelper
        #region Developer Interface Functions
        public Control UI
        {
            // Hands the host this control itself as the pane's visual content.
            get
            {
                return this;
            }
        }
        #endregion Developer Interface Functions


        /// <summary>
        /// Wired to the loaded document in ShowTip; it shows the shared strip at the cursor and
        /// sets ReturnValue to false, which stops the browser from showing its own menu.
        /// </summary>
        private void Document_ContextMenuShowing(object sender, HtmlElementEventArgs e)
        {
            try {
                this.m_wbTip.ContextMenuStrip.Show(Cursor.Position);
                e.ReturnValue = false;
            } catch (Exception exc) {
                GaldalinTrace.WriteException(exc);
                throw;
            }
        }

        /// <summary>
        /// A failure here is logged and swallowed, leaving the menu empty while construction goes
        /// on.
        /// </summary>
        private void CreateContextMenuItems()
        {
            try {
                this.m_TipContextMenuStrip.Items.Add("&Print Tips",
                                                    ResourceHelper.GetImage("print_tips"),
                                                    new EventHandler(mnuItemPrint_Click));
            } catch (Exception e) {
                GaldalinTrace.WriteException(e);
            }
        }

        /// <summary>
        /// Opens the browser's own print dialog for whatever tip page is loaded at the time.
        /// </summary>
        private void mnuItemPrint_Click(object sender, EventArgs e)
        {
            using (new FunctionTimer()) {
                try {
                    m_wbTip.ShowPrintDialog();
                } catch (Exception exc) { GaldalinTrace.WriteException(exc); }
            }
        }

        /// <summary>
        /// Only runs a FunctionTimer.
        /// </summary>
        protected override void OnCreateControl()
        {
            using (new FunctionTimer()) {
            }
        }

        /// <summary>
        /// Initializes the supplied property pane with the supplied arguments
        /// </summary>
        /// <param name="infoToTipPane">Assigns <see cref="InfoToTipPane"/> instance.</param>
		public void SetContext(IInfoToTipPane infoToTipPane)
		{
            // Stores the caller's object itself, so later changes the caller makes to it are seen
            // by the next refresh.
            using (new FunctionTimer()) {
                try {
                    m_InfoForTipPane = infoToTipPane;
                } 
                catch (Exception exc) 
                {
                    GaldalinTrace.WriteException(exc);
                    throw;
                }
            }
		}

        /// <summary>
        /// Copies only the category and expression into the current context, keeping its title ID,
        /// binder path and tip list; when no context exists yet, refreshInfo is adopted and the
        /// copy writes its values onto itself.
        /// </summary>
        public void SetRefreshInfo(IInfoToTipPane refreshInfo)
        {
            using (new FunctionTimer()) {
                try {
                    //If the user dbl-clicks on a title within the binder, we won't have had a
                    //chance to initialize us with proper InfoToPane. Handle that.
                    if (m_InfoForTipPane == null)
                        m_InfoForTipPane = refreshInfo;

                    m_InfoForTipPane.TipCategrory = refreshInfo.TipCategrory;
                    m_InfoForTipPane.TipExpression = refreshInfo.TipExpression;
                } catch (Exception exc) { GaldalinTrace.WriteException(exc); throw; } 
            }
        }

        /// <summary>
        /// Callback given to DeferredTipRefreshThread. ProgressChangeCompleted is set only when
        /// refreshTips reports success, so on failure the signal is not given from here.
        /// </summary>
        private void OnDeferredTipRefresh(object sender, ProgressChangedEventArgs e)
        {
            using (FunctionTimer ft = new FunctionTimer(Galdalin.CommonLibrary.Tracing.TraceLevel.tlVerbose,
                                            string.Empty,
                                            "Thread " + m_DeferredTipRefreshThread.ManagedThreadId.ToString() + " : "
                                            + m_DeferredTipRefreshThread.Requests.ToString() + " Request(s)"))
            {
                try {
                    // refreshTips catches its own exceptions, so a false return here means a
                    // logged failure.
                    if (refreshTips()) {
                        if (m_DeferredTipRefreshThread != null) {
                            if (m_DeferredTipRefreshThread.ProgressChangeCompleted != null)
                                m_DeferredTipRefreshThread.ProgressChangeCompleted.Set();
                        }
                    }
                } catch (Exception exc) {
                    GaldalinTrace.WriteException(exc);
                }
            }
        }

        /// <summary>
        /// Makes sure a context and the deferred thread exist, then refreshes at once; it returns
        /// false on every path, so callers cannot learn from it whether the refresh worked.
        /// </summary>
        public bool RefreshTips()
        {
            using (new FunctionTimer()) {
                try {
                    if (m_InfoForTipPane == null)
                        m_InfoForTipPane = new InfoToTipPane();

                    if (m_DeferredTipRefreshThread == null)
                        m_DeferredTipRefreshThread = new DeferredTipRefreshThread(this, OnDeferredTipRefresh);

                    refreshTips();

                    return false;
                } catch (Exception exc) { GaldalinTrace.WriteException(exc); }
            }
			return false;
		}

        /// <summary>
        /// Order matters: Refresh sets the category, SetTabImages may replace it (first tab with a
        /// tip, or None when there are none), and ShowTip then uses the final value. Returns true
        /// unless one of these throws, in which case the error is logged and false returned.
        /// </summary>
        public bool refreshTips()
        {
            using (new FunctionTimer()) {
                bool bSuccess = false;
                try {
                    if (m_InfoForTipPane != null)
                    {
                        m_eCategorySelected = this.Refresh();
                        SetTabImages();
                        ShowTip();
                    }
                    else
                    {
                        // Without a context the tabs and page are left as they were, but
                        // RefreshNeeded is still cleared and true returned.
                        GaldalinTrace.WriteLine("m_TipBusinessLayer is null");
                    }
                    // Clearing the flag marks any pending deferred request as served by this
                    // refresh.
                    if (m_DeferredTipRefreshThread != null)
                        m_DeferredTipRefreshThread.RefreshNeeded = false;
                    bSuccess = true;
                } catch (Exception exc) { GaldalinTrace.WriteException(exc); }
                return bSuccess;
            }
        }

        /// <summary>
        /// After the first call only RefreshNeeded is raised, leaving the work to the deferred
        /// thread; the first call creates that thread and also refreshes synchronously, so the pane
        /// is filled before any deferred pass.
        /// </summary>
        public void RefreshTipsWhenNotBusy()
        {
            using (new FunctionTimer()) {
                try {
                    if (m_DeferredTipRefreshThread != null)
                        m_DeferredTipRefreshThread.RefreshNeeded = true;
                    else {
                        // Create deferred tip update thread and assign events
                        m_DeferredTipRefreshThread = new DeferredTipRefreshThread(this, OnDeferredTipRefresh);
                        refreshTips(); //one-off blocking refresh
                    }
                }
                catch (Exception exc) { GaldalinTrace.WriteException(exc); throw; }
            }
        }

        /// <summary>
        /// Rebuilds the tip list from ref tags and returns the category to select. The list keeps
        /// at most one tip per category, and a later tag replaces an earlier one of the same
        /// category. Tags that resolve to no tip are skipped. Returns None when nothing
        /// qualifies or an exception is logged.
        /// </summary>
        public TipCategory SetTipProperties(List<string> tipNameList)
        {
            // tipNameList must not be null, since its Count is read before the try block.
            using (new FunctionTimer(tipNameList.Count.ToString() + " tips"))
            {
                TipCategory bestChoice = TipCategory.None;

                try
                {
                    // The list is cleared first, so tags that resolve to nothing leave no tips
                    // from an earlier refresh behind.
                    m_InfoForTipPane.ResetTipList();

                    foreach (string tipName in tipNameList)
                    {
                        // Each tag is trimmed, so "PP1 | AA1" and "PP1|AA1" resolve the same tags
                        // for the context's title.
                        Tip tip = ContentLibrary.ContentLibrary.GetTipByRefTag(tipName.Trim(), m_InfoForTipPane.TitleID);

                        if (tip != null)
                        {
                            // The indexer gives the tip of a category or null; removing before Add
                            // keeps at most one tip per category, and the newer tip goes after the
                            // others in list order.
                            if (m_InfoForTipPane.TipList[tip.TipCategory] != null)
                                m_InfoForTipPane.TipList.Remove(m_InfoForTipPane.TipList[tip.TipCategory]);

                            GaldalinTrace.WriteLine(tip.Name);
                            m_InfoForTipPane.TipList.Add(tip);
                        }
                    }

                    // A Practice Points tip whose Source is "NO" marks that no practice point
                    // applies. It is removed only when some other tip exists outside Practice
                    // Points, Answer Effects and Content Updates; otherwise it stays so the pane
                    // can show the "no tip" page.
                    Tip noTipAvailable = m_InfoForTipPane.TipList[TipCategory.PracticePoints];
                    if (noTipAvailable != null) {
                        if (noTipAvailable.Source.Trim().ToUpper() == "NO") {
                            if (m_InfoForTipPane.TipList.Find(delegate (Tip pred) { return (pred.TipCategory != TipCategory.ViewAnswerEffects && pred.TipCategory != TipCategory.ViewUpdates) && (pred.TipCategory != TipCategory.PracticePoints); }) != null) {
                                m_InfoForTipPane.TipList.Remove(noTipAvailable);
                            }
                        }
                    }

                    //Give priority to View Content Updates and Answer Effects tips over everything else
                    if (m_InfoForTipPane.TipCategrory == TipCategory.ViewUpdates ||
                        m_InfoForTipPane.TipCategrory == TipCategory.ViewAnswerEffects)
                    {
                        bestChoice = m_InfoForTipPane.TipCategrory;
                        return bestChoice;
                    }

                    // Picks the first tip in list order that is not Answer Effects or Content
                    // Updates and has a real Source. Example: tags "PP1|AA1" with PP1's Source
                    // "NO" and AA1 an audit alert: PP1 is removed above and Audit Alerts is
                    // returned.
                    Tip tip2 = m_InfoForTipPane.TipList.Find(delegate(Tip pred) {
                        return (pred.TipCategory != TipCategory.ViewAnswerEffects &&
                            pred.TipCategory != TipCategory.ViewUpdates &&
                            pred.Source.Trim().ToUpper() != "NO");
                    });

                    // When nothing matches, Content Updates tips are never chosen here, and None
                    // is returned if no usable Answer Effects tip exists either.
                    if (tip2 != null)
                        bestChoice = tip2.TipCategory;
                    else {
                        //Don't have one with any tabs.  So pick the first Answer Effect suggestion.
                        Tip tip3 = m_InfoForTipPane.TipList.Find(delegate(Tip pred) {
                            return (pred.TipCategory == TipCategory.ViewAnswerEffects &&
                            pred.Source.Trim().ToUpper() != "NO");
                        });

                        if (tip3 != null) {
                            bestChoice = tip3.TipCategory;
                        }
                    }
                }
                catch (Exception exc)
                {
                    // A tip with a null Source makes the Trim calls throw, which lands here and
                    // yields None.
                    GaldalinTrace.WriteException(exc);
                }
                
                return bestChoice;
            }
        }

        /// <summary>
        /// Returns PracticePoints when there is no tip expression, and the tip list is then left
        /// unchanged.
        /// </summary>
        public TipCategory Refresh()
		{
            // Without a tip expression the current tip list is kept and Practice Points is
            // returned even if no such tip exists; SetTabImages then falls back as needed.
            using (new FunctionTimer()) {
                TipCategory   eBestFitCategory = TipCategory.PracticePoints;
                
                try 
                {
                    // Example: "PP1|AA1" becomes the list ["PP1", "AA1"]; an empty expression
                    // gives one empty tag, which resolves to no tip.
                    if (m_InfoForTipPane.TipExpression != null)
                    {
                        //Split delimited tipNameList into a list
                        List<string> tipNameList = m_InfoForTipPane.TipExpression.Split('|').ToList<string>();
                        eBestFitCategory = SetTipProperties(tipNameList);
                    }
                    return eBestFitCategory;
                } 
                catch (Exception exc) { GaldalinTrace.WriteException(exc); }
                    return eBestFitCategory;
            }
        }
		
		/// <summary>
		/// Shared Click handler for all eight tab pictures.
		/// </summary>
		private void OnTabImageClick(object sender, System.EventArgs e)
		{
            using (new FunctionTimer()) {
                try {
                    // Tag holds a TipCategory once SetTabImages has run; unused and bottom
                    // pictures carry None and are ignored.
                    if ((TipCategory)((PictureBox)sender).Tag != TipCategory.None)
                    {
                        //Tab Category Clicked
                        this.m_eCategorySelected = (TipCategory)(System.Convert.ToInt32(((PictureBox)sender).Tag));
                        // Repaints the tabs before navigating so the selected tab image and the
                        // shown page agree.
                        SetTabImages();
                        ShowTip();
                    }
                } catch (Exception exc) { GaldalinTrace.WriteException(exc); }
            }
		}
        
		/// <summary>
		/// Paints the next free tab picture when associatedTip has a Source, and does nothing
		/// otherwise. The three ref values carry state across the fixed sequence of calls in
		/// SetTabImages: the next picture slot, whether no tab has been drawn yet, and whether the
		/// tab just drawn was the selected one.
		/// </summary>
		private void SetTabImage(Tip associatedTip, 
                                    TipCategory tipcategory,
                                    ref uint nPosition, 
                                 ref bool bFirstTab,
                                 ref bool bPreviousTabSelected)
        {
            using (new FunctionTimer(Galdalin.CommonLibrary.Tracing.TraceLevel.tlVerbose, tipcategory.ToString())) {
                try {
                    string strUrl = string.Empty;
                    if (associatedTip != null)
                        strUrl = associatedTip.Source;

                    //If the Tab has an associated tip
                    if (strUrl != null && strUrl != String.Empty)
                    {
                        // Image keys are the enum name plus a suffix, so a renamed TipCategory
                        // member needs a matching key in m_ImageList.
                        string strTab = tipcategory.ToString();
                        //Select the Tab if the user has clicked it OR If this is the first card
                        if (this.m_eCategorySelected == tipcategory ||
                    (bFirstTab && this.m_eCategorySelected == TipCategory.None))
                        {
                            // Raising the flag makes the next drawn tab use its PreviousSelected
                            // image, which joins it visually to the selected one.
                            strTab += ".Selected";
                            bPreviousTabSelected = true;

                            //Ensure the display is consistent
                            this.m_eCategorySelected = tipcategory;
                        }
                        else if (bFirstTab)
                            strTab += ".Top";   //Handle the First Tab Case
                        else if (bPreviousTabSelected)
                        {
                            strTab += ".PreviousSelected";
                            bPreviousTabSelected = false;
                        }
                        else
                            strTab += ".Bottom";

                        // Cleared only after a tab is really drawn, so categories without tips
                        // never use up the first-tab state.
                        if (bFirstTab)
                            bFirstTab = false;

                        ((PictureBox)(this.m_panelTab.Controls["m_picTab" + nPosition.ToString()])).Image = m_ImageList.Images[strTab];
                        ((PictureBox)(this.m_panelTab.Controls["m_picTab" + nPosition.ToString()])).Tag = tipcategory;
                        ((PictureBox)(this.m_panelTab.Controls["m_picTab" + nPosition.ToString()])).Enabled = true;
                        // The Tag set on the line above is what OnTabImageClick reads back to
                        // learn which category was clicked.
                        this.m_toolTip.SetToolTip(((PictureBox)(this.m_panelTab.Controls["m_picTab" + nPosition.ToString()])), m_strCategories[Convert.ToInt32(tipcategory)]);
                        
                        nPosition++;    //0th position is reserved for sizing.
                    }
                } catch (Exception exc)  {GaldalinTrace.WriteException(exc); throw;  }
            }
	    }

		/// <summary>
		/// Calls SetTabImage once per category in a fixed top-to-bottom order, the same order for
		/// every refresh, then closes the strip. With no tip at all, the strip is collapsed to zero
		/// width and the selection cleared; otherwise a bottom cap goes after the last tab and the
		/// leftover pictures are blanked.
		/// </summary>
		private void SetTabImages()
		{
            using (new FunctionTimer()) {
                try {
                    // Pictures are found by name "m_picTab" plus this number, so slots run from
                    // m_picTab1 to m_picTab8.
                    uint nPosition = 1; //0th position is reserved for sizing.
                    bool bFirstTab = true;
                    bool bPreviousTabSelected = false;

                    // With no context or no list, bFirstTab stays true and the strip is collapsed
                    // below.
                    if (m_InfoForTipPane != null && m_InfoForTipPane.TipList != null)
                    {
                        SetTabImage(m_InfoForTipPane.TipList[TipCategory.PracticePoints], 
                               TipCategory.PracticePoints, 
                               ref nPosition,  
                               ref bFirstTab, 
                               ref bPreviousTabSelected);               
                        SetTabImage(m_InfoForTipPane.TipList[TipCategory.AuditAlerts], 
                               TipCategory.AuditAlerts, 
                               ref nPosition,  
                               ref bFirstTab,  
                               ref bPreviousTabSelected);
                        SetTabImage(m_InfoForTipPane.TipList[TipCategory.Examples], 
                               TipCategory.Examples,
                               ref nPosition, 
                               ref bFirstTab, 
                               ref bPreviousTabSelected);        
                        SetTabImage(m_InfoForTipPane.TipList[TipCategory.OptionalWPs], 
                               TipCategory.OptionalWPs, 
                               ref nPosition,
                               ref bFirstTab, 
                               ref bPreviousTabSelected);
                        SetTabImage(m_InfoForTipPane.TipList[TipCategory.Resources], 
                               TipCategory.Resources, 
                               ref nPosition, 
                               ref bFirstTab, 
                               ref bPreviousTabSelected);
                        SetTabImage(m_InfoForTipPane.TipList[TipCategory.ViewRules], 
                               TipCategory.ViewRules,
                               ref nPosition,  
                               ref bFirstTab,   
                               ref bPreviousTabSelected);
                        SetTabImage(m_InfoForTipPane.TipList[TipCategory.ViewAnswerEffects], 
                            TipCategory.ViewAnswerEffects, 
                            ref nPosition,  
                            ref bFirstTab,  
                            ref bPreviousTabSelected);
                        SetTabImage(m_InfoForTipPane.TipList[TipCategory.ViewUpdates], 
                          TipCategory.ViewUpdates, 
                          ref nPosition,
                          ref bFirstTab,
                          ref bPreviousTabSelected);
                    }

                    //Handle the no tip case
                    if (bFirstTab == true)
                    {
                        // Width is written only when it differs, which avoids a needless relayout
                        // on each refresh.
                        if (this.m_panelTab.Width != 0)
                            this.m_panelTab.Width = 0;
                        this.m_eCategorySelected = TipCategory.None;
                    }
                    else
                    { 
                        //Draw the extending line at the bottom
                        if (this.m_panelTab.Width != 32)
                            this.m_panelTab.Width = 32;

                        // The cap joins the last tab visually when that tab is the selected one.
                        // In the two-tab example, Examples was drawn unselected, so slot 3 gets
                        // "TabBottom.Bottom" and slots 4 to 8 become "NoTab".
                        if (bPreviousTabSelected == true)
                            ((PictureBox) (this.m_panelTab.Controls["m_picTab" + nPosition.ToString()])).Image = m_ImageList.Images["TabBottom.Selected"];
                        else
                            ((PictureBox)(this.m_panelTab.Controls["m_picTab" + nPosition.ToString()])).Image = m_ImageList.Images["TabBottom.Bottom"];

                        ((PictureBox)(this.m_panelTab.Controls["m_picTab" + nPosition.ToString()])).Tag = TipCategory.None;
                        ((PictureBox)(this.m_panelTab.Controls["m_picTab" + nPosition.ToString()])).Enabled = false;
                        // Tag None and Enabled false on the cap and blank slots make
                        // OnTabImageClick ignore clicks on them.
                        nPosition++;

                        //Reset the unused Tab images.
                        while (nPosition < 9)
                        {
                            ((PictureBox)(this.m_panelTab.Controls["m_picTab" + nPosition.ToString()])).Image = m_ImageList.Images["NoTab"];
                            ((PictureBox)(this.m_panelTab.Controls["m_picTab" + nPosition.ToString()])).Tag = TipCategory.None;
                            ((PictureBox)(this.m_panelTab.Controls["m_picTab" + nPosition.ToString()])).Enabled = false;
                            nPosition++;
                        }
                        
                        // Forces an immediate repaint of the strip rather than waiting for the
                        // next paint cycle.
                        this.m_panelTab.Update();
                    }
                }
                catch (Exception exc) { GaldalinTrace.WriteException(exc); throw;  }
            }
		}

        /// <summary>
        /// Shows the page for m_eCategorySelected from the title's help file, or a message when
        /// that file does not exist. Errors are logged and rethrown, and the finally block repaints
        /// the control either way.
        /// </summary>
        private void ShowTip()
        {
            using (new FunctionTimer()) {
                try {
                    string strUrlToNavigateTo = string.Empty;

                    // GeneratePath...
                    if (!File.Exists(ContentLibrary.ContentLibrary.GetTitleHelpFile(this.m_InfoForTipPane.BinderPath, this.m_InfoForTipPane.TitleID)))
                    {
                        // DrawNoTip hides the browser and clears m_strLastHtml, so once the file
                        // exists the next call navigates again.
                        this.DrawNoTip(ResourceHelper.GetString("Msg_CHM_NotAvail"));
                    }
                    else
                    {
                        // A missing tip, an empty Source or Source "NO" all fall back to a "no
                        // tip" page named in resources, with a separate page for Content Updates
                        // and for Answer Effects.
                        Tip selectedTip = m_InfoForTipPane.TipList[m_eCategorySelected];
                        if (selectedTip != null)
                            strUrlToNavigateTo = selectedTip.Source;

                        if (String.IsNullOrEmpty(strUrlToNavigateTo) || strUrlToNavigateTo.Trim().ToUpper() == "NO")
                        {
                            if (m_eCategorySelected == TipCategory.ViewUpdates)
                                strUrlToNavigateTo = "/" + ResourceHelper.GetString("File_No_ViewContentUpdate");
                            else if (m_eCategorySelected == TipCategory.ViewAnswerEffects)
                                strUrlToNavigateTo = "/" + ResourceHelper.GetString("File_No_AnswerEffect");
                            else
                                strUrlToNavigateTo = "/" + ResourceHelper.GetString("File_No_Tip");
                        }

                        //Don't navigate to the page if we already have the cached data.  This happens if 
                        //there were no changes in tips as we did selection of new nodes.  Final condition 
                        //to check is if you are returning from preview where you can't navigate to an html stream or
                        //local filesystem address.  So always re-navigate to these locations.
                        if (m_strLastHtml != strUrlToNavigateTo)
                        {
                            this.m_lblNoTip.Visible = false;
                            // "mk:@MSITStore:" followed by the help file path and "::" plus an
                            // internal path is the URL form for a page inside a compiled HTML help
                            // file.
                            m_wbTip.Navigate("mk:@MSITStore:" + ContentLibrary.ContentLibrary.GetTitleHelpFile(this.m_InfoForTipPane.BinderPath, this.m_InfoForTipPane.TitleID) + "::" + strUrlToNavigateTo);
                            this.m_wbTip.Visible = true;
                            // This handler is added again on every navigation, to the document
                            // object the browser exposes right after Navigate.
                            this.m_wbTip.Document.ContextMenuShowing += new HtmlElementEventHandler(Document_ContextMenuShowing);
                            // Stored only after navigating, so a failed Navigate call leaves the
                            // cached path unchanged and the next call retries.
                            m_strLastHtml = strUrlToNavigateTo;
                        }
                        // Removing before adding keeps exactly one NewWindow subscription however
                        // many times ShowTip runs.
                        m_wbTip.NewWindow -= new System.ComponentModel.CancelEventHandler(m_wbTip_NewWindow);
                        m_wbTip.NewWindow += new System.ComponentModel.CancelEventHandler(m_wbTip_NewWindow);
                        // The caption comes from m_strCategories by enum value. For None it
                        // depends on how that value indexes the array.
                        this.m_lblTop.Text = m_strCategories[Convert.ToInt32(m_eCategorySelected)];
                        // The header is shown on both the page and the no-help-file paths.
                        this.m_lblTop.Visible = true;
                    }
                }
                catch (Exception exc) { GaldalinTrace.WriteException(exc); throw; }
                finally
                {
                    this.Update();
                }
            }
        }

        /// <summary>
        /// Shows strText in place of the browser and forgets the cached page path.
        /// </summary>
        private void DrawNoTip(string strText)
        {
            using (new FunctionTimer(strText)) {
                try {
                    m_lblTop.Visible = true;
                    this.m_lblNoTip.Text = strText;
                    this.m_lblNoTip.Visible = true;
                    this.m_wbTip.Visible = false;
                    m_strLastHtml = "";
                } catch (Exception exc) { GaldalinTrace.WriteException(exc); throw; }
            }
        }

        /// <summary>
        /// Runs when the page asks for a new window. When either registry check in ProcessLink
        /// passes, the browser's StatusText is used as the link and opened through the shell only
        /// if it is an absolute http or https URI; other text is ignored.
        /// </summary>
        void m_wbTip_NewWindow(object sender, System.ComponentModel.CancelEventArgs e)
        {
            try {
                string strIEKeyCU = "SOFTWARE\\Clients\\StartMenuInternet\\IEXPLORE.EXE\\InstallInfo";
                // Both paths are opened under HKEY_LOCAL_MACHINE by ProcessLink; the second is the
                // 32-bit view of the same key on 64-bit Windows.
                string strIEKeyLM = "SOFTWARE\\WOW6432Node\\Clients\\StartMenuInternet\\IEXPLORE.EXE\\InstallInfo";
                if (ProcessLink(strIEKeyCU) || ProcessLink(strIEKeyLM))
                {
                    string url = (sender as WebBrowser).StatusText;
                    Uri uri;
                    if (!String.IsNullOrEmpty(url) &&
                        Uri.TryCreate(url.Trim(), UriKind.Absolute, out uri) &&
                        (uri.Scheme == Uri.UriSchemeHttp || uri.Scheme == Uri.UriSchemeHttps)) {
                        System.Diagnostics.Process.Start(uri.AbsoluteUri);
                    }
                }
                // Leaves the browser's own new-window handling uncancelled in every case.
                e.Cancel = false;
            }
            catch (Exception exc) { GaldalinTrace.WriteException(exc); throw; }
        }

        /// <summary>
        /// Returns true when the key is missing, or when it exists but has no "ReinstallCommand"
        /// value; returns false only when that value is present.
        /// </summary>
        private bool ProcessLink(string strIEKey)
        {
            bool bValue = false;
            RegistryKey ieKey = Registry.LocalMachine.OpenSubKey(strIEKey);
            if (ieKey == null)
            {
                bValue = true;
            }
            if (ieKey != null)
            {
                if (ieKey.GetValue("ReinstallCommand") == null)
                {
                    bValue = true;
                }
            }
            return bValue;
        }

        /// <summary>
        /// Returns the 38 characters that start one past the last "~KC", which is the '{' of
        /// "~KC{", so a braced GUID such as "{xxxxxxxx-xxxx-xxxx-xxxx-xxxxxxxxxxxx}" comes back; an
        /// empty string means the marker is absent.
        /// </summary>
        private String GetBinderGuidFromChmURL(String strChmURL)
        {
            try {

                string strBinderGuid = String.Empty;

                int nLastIndexOfBinderGuid = strChmURL.LastIndexOf("~KC{");
                if (nLastIndexOfBinderGuid >= 0)
                {
                    // Substring throws when fewer than 38 characters follow; the exception is
                    // logged and rethrown to the caller.
                    strBinderGuid = strChmURL.Substring(nLastIndexOfBinderGuid + 3, 38);
                }
                return strBinderGuid;

            } catch (Exception exc) { GaldalinTrace.WriteException(exc); throw; }
        }

        /// <summary>
        /// Skips the last "!" and the character after it, then takes 36 characters, the length of a
        /// GUID without braces; returns an empty string when there is no "!".
        /// </summary>
        private String GetTitleGuidFromChmURL(String strChmURL)
        {
            try {

                string strTitleGuid = String.Empty;
                int nLastIndexOfTitleGuid = strChmURL.LastIndexOf("!");
                if (nLastIndexOfTitleGuid >= 0)
                {
                    strTitleGuid = strChmURL.Substring(nLastIndexOfTitleGuid + 2, 36);
                }
                return strTitleGuid;

            } catch (Exception exc) { GaldalinTrace.WriteException(exc); throw; }
        }

        /// <summary>
        /// Opens a workpaper reference through BinderServices using the binder and title IDs read
        /// from the current page URL. Nothing happens when the URL has no binder marker or the host
        /// binder ID cannot be converted, and any exception is logged and not rethrown.
        /// </summary>
        public void OpenOptionalWPReference(string strWorkpaperRefTag, string strChmURL)
        {
            using (new FunctionTimer(strWorkpaperRefTag)) {
                try {
                    GaldalinTrace.WriteLine("Workpaper Ref Tag : " + strWorkpaperRefTag);
                    GaldalinTrace.WriteLine("CHM URL : " + strChmURL);

                    String hostBinderGuid = GetBinderGuidFromChmURL(strChmURL); 

                    if (!String.IsNullOrEmpty(hostBinderGuid))
                    {
                        GaldalinTrace.WriteLine("Host Binder Guid : " + hostBinderGuid);
                        BinderServices binderServices = new BinderServices();
                        String kcBinderId = binderServices.ConvertHostBinderIDToKCBinderID(hostBinderGuid);

                        String titleGuid = GetTitleGuidFromChmURL(strChmURL); 

                        if (!String.IsNullOrEmpty(kcBinderId))
                        {
                            // The tag may carry a section after '|': "WP12|3" opens tag "WP12" at
                            // section "3", while "WP12" alone passes an empty section.
                            string[] wprefSplit = strWorkpaperRefTag.Split('|');
                            strWorkpaperRefTag = wprefSplit[0];
                            string strSectionIndex = (wprefSplit.Length > 1) ? wprefSplit[1] : String.Empty;
                            binderServices.OpenWorkpaperReferenceCCW(kcBinderId, titleGuid, strWorkpaperRefTag, strSectionIndex);
                        }
                    }
                } catch (Exception exc) { GaldalinTrace.WriteException(exc); }
            }
        }

        /// <summary>
        /// Filters every browser navigation. "/Blank.htm" is cancelled, workpaper links are handed
        /// to OpenOptionalWPReference and cancelled so the page stays put, and other navigations go
        /// ahead unless Backspace back-navigation was just flagged.
        /// </summary>
        private void m_wbTip_Navigating(object sender, System.Windows.Forms.WebBrowserNavigatingEventArgs e)
        {
            using (new FunctionTimer(e.Url.ToString())) {
                try {
                    if (e.Url.ToString().EndsWith("/Blank.htm"))
                    {
                        //Cancel the blank page.
                        e.Cancel = true;
                    }
                    else if (e.Url.ToString().ToUpper().Contains("/OPENWPREF_"))
                    {
                        // Example: a URL ending ".../OpenWPRef_WP12|3.htm" is matched without
                        // regard to case; skipping the 11 characters of "/OPENWPREF_" leaves
                        // "WP12|3.htm", and cutting at ".htm" passes "WP12|3" along with the full
                        // URL.
                        string hRef = e.Url.ToString();
                        int nIndexOfOpenWP = hRef.ToUpper().IndexOf("/OPENWPREF_");
                        //Open Optional Workpaper
                        if (nIndexOfOpenWP > 0)
                        {
                            hRef = hRef.Substring(nIndexOfOpenWP + 11);
                            int nIndexOfHtmExtn = hRef.IndexOf(".htm");
                            if (nIndexOfHtmExtn > 0)
                            {
                                hRef = hRef.Substring(0, nIndexOfHtmExtn);
                                OpenOptionalWPReference(hRef, e.Url.ToString());
                            }
                        }
                        // Cancelled even when the tag could not be cut out, so such links never
                        // leave the current page.
                        e.Cancel = true;
                    }
                    else
                    {
                        //Click enamble the Stop Navigation (used to prevent back navigation to a following tip)
                        if (m_bCanNavigate == false)
                            m_wbTip.Stop();
                        m_bCanNavigate = true;
                    }

                    // In the non-workpaper branch the flag was already handled and reset above, so
                    // this check only acts when the flag is cleared while the earlier branches
                    // run.
                    if (m_bCanNavigate == false)
                        m_wbTip.Stop();
                    m_bCanNavigate = true;
                } catch (Exception exc) { GaldalinTrace.WriteException(exc); }
            }
        }

        /// <summary>
        /// When this occurs it will mess up following tip.  Stop the back navigation.
        /// </summary>
        private void m_wbTip_PreviewKeyDown(object sender, System.Windows.Forms.PreviewKeyDownEventArgs e)
        {
            // Only marks the flag when the browser has history to go back to; the Stop itself
            // happens in m_wbTip_Navigating.
            try {
                if (e.KeyCode == Keys.Back)
                {
                    using (new FunctionTimer(Keys.Back.ToString())) {
                        if (m_wbTip.CanGoBack)
                            m_bCanNavigate = false;
                    }
                }
            }
            catch (Exception exc) { GaldalinTrace.WriteException(exc); }
        }
  
		/// <summary>
		/// The help topic follows the selected tab: Content Updates and Answer Effects have their
		/// own topics, and every other category, None included, opens the general tips topic.
		/// </summary>
		private void picTitleHelp_Click(object sender, EventArgs e)
		{
            using (new FunctionTimer(m_eCategorySelected.ToString())) {
                try {
                    switch (this.m_eCategorySelected)
                    {
                        case TipCategory.ViewUpdates:
                            HelpManager.DisplayHelp("VIEW_CONTENT_UPDATES");
                            break;
                        case TipCategory.ViewAnswerEffects:
                            HelpManager.DisplayHelp("ANSWER_EFFECTS");
                            break;
                        default:
                            HelpManager.DisplayHelp("TIPS");
                            break;
                    }
                } catch (Exception exc) { GaldalinTrace.WriteException(exc); throw; }
            }
		}

        /// <summary>
        /// The deferred thread is stopped on both the disposing and finalizer paths, after
        /// components are released.
        /// </summary>
        protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}

            if (m_DeferredTipRefreshThread != null)
            {
                // Sets the same signal OnDeferredTipRefresh gives after a refresh, before
                // ThreadStop is called.
                m_DeferredTipRefreshThread.ProgressChangeCompleted.Set();
                m_DeferredTipRefreshThread.ThreadStop();
            }
			
			// Must run last so the base control releases its handle after the thread is stopped.
			base.Dispose( disposing );
        }

		#region Windows Form Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TipControl));
            this.m_picTab6 = new System.Windows.Forms.PictureBox();
            this.m_picTab5 = new System.Windows.Forms.PictureBox();
            this.m_picTab4 = new System.Windows.Forms.PictureBox();
            this.m_picTab3 = new System.Windows.Forms.PictureBox();
            this.m_picTab2 = new System.Windows.Forms.PictureBox();
            this.m_picTab1 = new System.Windows.Forms.PictureBox();
            this.m_picTitleHelp = new System.Windows.Forms.PictureBox();
            this.m_lblTop = new System.Windows.Forms.Label();
            this.m_panelTab = new System.Windows.Forms.Panel();
            this.m_picTab8 = new System.Windows.Forms.PictureBox();
            this.m_picTab7 = new System.Windows.Forms.PictureBox();
            this.m_panelTop = new System.Windows.Forms.Panel();
            this.m_ImageList = new System.Windows.Forms.ImageList(this.components);
            this.m_panelTip = new System.Windows.Forms.Panel();
            this.m_lblNoTip = new System.Windows.Forms.Label();
            this.m_wbTip = new System.Windows.Forms.WebBrowser();
            this.m_toolTip = new System.Windows.Forms.ToolTip(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.m_picTab6)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_picTab5)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_picTab4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_picTab3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_picTab2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_picTab1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_picTitleHelp)).BeginInit();
            this.m_panelTab.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_picTab8)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_picTab7)).BeginInit();
            this.m_panelTop.SuspendLayout();
            this.m_panelTip.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_picTab6
            // 
            this.m_picTab6.BackColor = System.Drawing.Color.Transparent;
            this.m_picTab6.Location = new System.Drawing.Point(0, 225);
            this.m_picTab6.Name = "m_picTab6";
            this.m_picTab6.Size = new System.Drawing.Size(32, 45);
            this.m_picTab6.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.m_picTab6.TabIndex = 5;
            this.m_picTab6.TabStop = false;
            this.m_picTab6.Tag = "5";
            this.m_picTab6.Click += new System.EventHandler(this.OnTabImageClick);
            // 
            // m_picTab5
            // 
            this.m_picTab5.BackColor = System.Drawing.Color.Transparent;
            this.m_picTab5.Location = new System.Drawing.Point(0, 180);
            this.m_picTab5.Name = "m_picTab5";
            this.m_picTab5.Size = new System.Drawing.Size(32, 45);
            this.m_picTab5.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.m_picTab5.TabIndex = 4;
            this.m_picTab5.TabStop = false;
            this.m_picTab5.Tag = "4";
            this.m_picTab5.Click += new System.EventHandler(this.OnTabImageClick);
            // 
            // m_picTab4
            // 
            this.m_picTab4.BackColor = System.Drawing.Color.Transparent;
            this.m_picTab4.Location = new System.Drawing.Point(0, 135);
            this.m_picTab4.Name = "m_picTab4";
            this.m_picTab4.Size = new System.Drawing.Size(32, 45);
            this.m_picTab4.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.m_picTab4.TabIndex = 3;
            this.m_picTab4.TabStop = false;
            this.m_picTab4.Tag = "3";
            this.m_picTab4.Click += new System.EventHandler(this.OnTabImageClick);
            // 
            // m_picTab3
            // 
            this.m_picTab3.BackColor = System.Drawing.Color.Transparent;
            this.m_picTab3.Location = new System.Drawing.Point(0, 90);
            this.m_picTab3.Name = "m_picTab3";
            this.m_picTab3.Size = new System.Drawing.Size(32, 45);
            this.m_picTab3.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.m_picTab3.TabIndex = 2;
            this.m_picTab3.TabStop = false;
            this.m_picTab3.Tag = "2";
            this.m_picTab3.Click += new System.EventHandler(this.OnTabImageClick);
            // 
            // m_picTab2
            // 
            this.m_picTab2.BackColor = System.Drawing.Color.Transparent;
            this.m_picTab2.Location = new System.Drawing.Point(0, 45);
            this.m_picTab2.Name = "m_picTab2";
            this.m_picTab2.Size = new System.Drawing.Size(32, 45);
            this.m_picTab2.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.m_picTab2.TabIndex = 1;
            this.m_picTab2.TabStop = false;
            this.m_picTab2.Tag = "1";
            this.m_picTab2.Click += new System.EventHandler(this.OnTabImageClick);
            // 
            // m_picTab1
            // 
            this.m_picTab1.BackColor = System.Drawing.Color.Transparent;
            this.m_picTab1.Location = new System.Drawing.Point(0, 0);
            this.m_picTab1.Name = "m_picTab1";
            this.m_picTab1.Size = new System.Drawing.Size(32, 45);
            this.m_picTab1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.m_picTab1.TabIndex = 0;
            this.m_picTab1.TabStop = false;
            this.m_picTab1.Tag = "0";
            this.m_picTab1.Click += new System.EventHandler(this.OnTabImageClick);
            // 
            // m_picTitleHelp
            // 
            this.m_picTitleHelp.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.m_picTitleHelp.BackColor = System.Drawing.Color.Transparent;
            this.m_picTitleHelp.Cursor = System.Windows.Forms.Cursors.Hand;
            this.m_picTitleHelp.Image = ((System.Drawing.Image)(resources.GetObject("m_picTitleHelp.Image")));
            this.m_picTitleHelp.Location = new System.Drawing.Point(177, 4);
            this.m_picTitleHelp.Name = "m_picTitleHelp";
            this.m_picTitleHelp.Size = new System.Drawing.Size(16, 16);
            this.m_picTitleHelp.TabIndex = 1;
            this.m_picTitleHelp.TabStop = false;
            this.m_picTitleHelp.Click += new System.EventHandler(this.picTitleHelp_Click);
            // 
            // m_lblTop
            // 
            this.m_lblTop.AutoEllipsis = true;
            this.m_lblTop.BackColor = System.Drawing.Color.Transparent;
            this.m_lblTop.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_lblTop.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_lblTop.ForeColor = System.Drawing.Color.White;
            this.m_lblTop.Location = new System.Drawing.Point(0, 0);
            this.m_lblTop.Name = "m_lblTop";
            this.m_lblTop.Size = new System.Drawing.Size(197, 28);
            this.m_lblTop.TabIndex = 10;
            this.m_lblTop.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // m_panelTab
            // 
            this.m_panelTab.BackColor = System.Drawing.Color.Transparent;
            this.m_panelTab.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("m_panelTab.BackgroundImage")));
            this.m_panelTab.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.m_panelTab.Controls.Add(this.m_picTab8);
            this.m_panelTab.Controls.Add(this.m_picTab7);
            this.m_panelTab.Controls.Add(this.m_picTab1);
            this.m_panelTab.Controls.Add(this.m_picTab6);
            this.m_panelTab.Controls.Add(this.m_picTab3);
            this.m_panelTab.Controls.Add(this.m_picTab5);
            this.m_panelTab.Controls.Add(this.m_picTab2);
            this.m_panelTab.Controls.Add(this.m_picTab4);
            this.m_panelTab.Dock = System.Windows.Forms.DockStyle.Left;
            this.m_panelTab.Location = new System.Drawing.Point(0, 0);
            this.m_panelTab.Margin = new System.Windows.Forms.Padding(0);
            this.m_panelTab.Name = "m_panelTab";
            this.m_panelTab.Size = new System.Drawing.Size(32, 438);
            this.m_panelTab.TabIndex = 11;
            // 
            // m_picTab8
            // 
            this.m_picTab8.BackColor = System.Drawing.Color.Transparent;
            this.m_picTab8.Location = new System.Drawing.Point(0, 314);
            this.m_picTab8.Name = "m_picTab8";
            this.m_picTab8.Size = new System.Drawing.Size(32, 45);
            this.m_picTab8.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.m_picTab8.TabIndex = 7;
            this.m_picTab8.TabStop = false;
            this.m_picTab8.Tag = "7";
            this.m_picTab8.Click += new System.EventHandler(this.OnTabImageClick);
            // 
            // m_picTab7
            // 
            this.m_picTab7.BackColor = System.Drawing.Color.Transparent;
            this.m_picTab7.Location = new System.Drawing.Point(0, 269);
            this.m_picTab7.Name = "m_picTab7";
            this.m_picTab7.Size = new System.Drawing.Size(32, 45);
            this.m_picTab7.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.m_picTab7.TabIndex = 6;
            this.m_picTab7.TabStop = false;
            this.m_picTab7.Tag = "6";
            this.m_picTab7.Click += new System.EventHandler(this.OnTabImageClick);
            // 
            // m_panelTop
            // 
            this.m_panelTop.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("m_panelTop.BackgroundImage")));
            this.m_panelTop.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.m_panelTop.Controls.Add(this.m_picTitleHelp);
            this.m_panelTop.Controls.Add(this.m_lblTop);
            this.m_panelTop.Dock = System.Windows.Forms.DockStyle.Top;
            this.m_panelTop.Location = new System.Drawing.Point(0, 0);
            this.m_panelTop.Name = "m_panelTop";
            this.m_panelTop.Size = new System.Drawing.Size(197, 28);
            this.m_panelTop.TabIndex = 12;
            // 
            // m_ImageList
            // 
            this.m_ImageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("m_ImageList.ImageStream")));
            this.m_ImageList.TransparentColor = System.Drawing.Color.Transparent;
            this.m_ImageList.Images.SetKeyName(0, "PracticePoints.Selected");
            this.m_ImageList.Images.SetKeyName(1, "PracticePoints.Top");
            this.m_ImageList.Images.SetKeyName(2, "AuditAlerts.Bottom");
            this.m_ImageList.Images.SetKeyName(3, "AuditAlerts.PreviousSelected");
            this.m_ImageList.Images.SetKeyName(4, "AuditAlerts.Selected");
            this.m_ImageList.Images.SetKeyName(5, "AuditAlerts.Top");
            this.m_ImageList.Images.SetKeyName(6, "Examples.Bottom");
            this.m_ImageList.Images.SetKeyName(7, "Examples.PreviousSelected");
            this.m_ImageList.Images.SetKeyName(8, "Examples.Selected");
            this.m_ImageList.Images.SetKeyName(9, "Examples.Top");
            this.m_ImageList.Images.SetKeyName(10, "OptionalWPs.Bottom");
            this.m_ImageList.Images.SetKeyName(11, "OptionalWPs.PreviousSelected");
            this.m_ImageList.Images.SetKeyName(12, "OptionalWPs.Selected");
            this.m_ImageList.Images.SetKeyName(13, "OptionalWPs.Top");
            this.m_ImageList.Images.SetKeyName(14, "Resources.Bottom");
            this.m_ImageList.Images.SetKeyName(15, "Resources.PreviousSelected");
            this.m_ImageList.Images.SetKeyName(16, "Resources.Selected");
            this.m_ImageList.Images.SetKeyName(17, "TabBottom.Bottom");
            this.m_ImageList.Images.SetKeyName(18, "TabBottom.Selected");
            this.m_ImageList.Images.SetKeyName(19, "NoTab");
            this.m_ImageList.Images.SetKeyName(20, "ViewUpdates.Selected");
            this.m_ImageList.Images.SetKeyName(21, "ViewUpdates.PreviousSelected");
            this.m_ImageList.Images.SetKeyName(22, "ViewUpdates.Bottom");
            this.m_ImageList.Images.SetKeyName(23, "ViewUpdates.Top");
            this.m_ImageList.Images.SetKeyName(24, "ViewAnswerEffects.Selected");
            this.m_ImageList.Images.SetKeyName(25, "ViewAnswerEffects.PreviousSelected");
            this.m_ImageList.Images.SetKeyName(26, "ViewAnswerEffects.Bottom");
            this.m_ImageList.Images.SetKeyName(27, "ViewAnswerEffects.Top");
            // 
            // m_panelTip
            // 
            this.m_panelTip.Controls.Add(this.m_lblNoTip);
            this.m_panelTip.Controls.Add(this.m_wbTip);
            this.m_panelTip.Controls.Add(this.m_panelTop);
            this.m_panelTip.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_panelTip.Location = new System.Drawing.Point(32, 0);
            this.m_panelTip.Margin = new System.Windows.Forms.Padding(0);
            this.m_panelTip.Name = "m_panelTip";
            this.m_panelTip.Size = new System.Drawing.Size(197, 438);
            this.m_panelTip.TabIndex = 13;
            // 
            // m_lblNoTip
            // 
            this.m_lblNoTip.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_lblNoTip.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_lblNoTip.Location = new System.Drawing.Point(0, 28);
            this.m_lblNoTip.Name = "m_lblNoTip";
            this.m_lblNoTip.Size = new System.Drawing.Size(197, 410);
            this.m_lblNoTip.TabIndex = 14;
            // 
            // m_wbTip
            // 
            this.m_wbTip.AllowWebBrowserDrop = false;
            this.m_wbTip.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_wbTip.Location = new System.Drawing.Point(0, 28);
            this.m_wbTip.MinimumSize = new System.Drawing.Size(20, 20);
            this.m_wbTip.Name = "m_wbTip";
            this.m_wbTip.Size = new System.Drawing.Size(197, 410);
            this.m_wbTip.TabIndex = 13;
            this.m_wbTip.WebBrowserShortcutsEnabled = false;
            this.m_wbTip.Navigating += new System.Windows.Forms.WebBrowserNavigatingEventHandler(this.m_wbTip_Navigating);
            this.m_wbTip.PreviewKeyDown += new System.Windows.Forms.PreviewKeyDownEventHandler(this.m_wbTip_PreviewKeyDown);
            // 
            // m_toolTip
            // 
            this.m_toolTip.AutoPopDelay = 3000;
            this.m_toolTip.InitialDelay = 500;
            this.m_toolTip.ReshowDelay = 100;
            // 
            // TipControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.m_panelTip);
            this.Controls.Add(this.m_panelTab);
            this.Margin = new System.Windows.Forms.Padding(0);
            this.Name = "TipControl";
            this.Size = new System.Drawing.Size(229, 438);
            ((System.ComponentModel.ISupportInitialize)(this.m_picTab6)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_picTab5)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_picTab4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_picTab3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_picTab2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_picTab1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_picTitleHelp)).EndInit();
            this.m_panelTab.ResumeLayout(false);
            this.m_panelTab.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_picTab8)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_picTab7)).EndInit();
            this.m_panelTop.ResumeLayout(false);
            this.m_panelTip.ResumeLayout(false);
            this.ResumeLayout(false);

        }
		#endregion

        /// <summary>
        /// The eight tab pictures are found at run time by the name "m_picTab" plus a slot number,
        /// so renaming any of them breaks SetTabImage and SetTabImages.
        /// </summary>
        private System.Windows.Forms.PictureBox m_picTab1;
        private System.Windows.Forms.PictureBox m_picTab2;
        private System.Windows.Forms.PictureBox m_picTab3;
        private System.Windows.Forms.PictureBox m_picTab4;
        private System.Windows.Forms.PictureBox m_picTab5;
        private System.Windows.Forms.PictureBox m_picTab6;
        private System.Windows.Forms.PictureBox m_picTitleHelp;
        /// <summary>
        /// Header caption, set from m_strCategories in ShowTip.
        /// </summary>
        private System.Windows.Forms.Label m_lblTop;
        /// <summary>
        /// Holds the tab pictures; its width is switched between 0 and 32 by SetTabImages.
        /// </summary>
        private System.Windows.Forms.Panel m_panelTab;
        private System.Windows.Forms.Panel m_panelTop;
        /// <summary>
        /// Its keys, such as "Examples.Selected" and "NoTab", are the strings that SetTabImage and
        /// SetTabImages build to pick tab images.
        /// </summary>
        private System.Windows.Forms.ImageList m_ImageList;
		private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Panel m_panelTip;
        /// <summary>
        /// Shown in place of the browser by DrawNoTip and hidden again by ShowTip before
        /// navigating.
        /// </summary>
        private System.Windows.Forms.Label m_lblNoTip;
        /// <summary>
        /// Every tip page loads here; its Navigating, PreviewKeyDown, NewWindow and document
        /// context-menu events are all handled by this control.
        /// </summary>
        private System.Windows.Forms.WebBrowser m_wbTip;
        private System.Windows.Forms.ToolTip m_toolTip;
        private System.Windows.Forms.PictureBox m_picTab8;
        private System.Windows.Forms.PictureBox m_picTab7;
	}
}
