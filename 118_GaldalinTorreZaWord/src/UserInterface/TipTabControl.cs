/*
 * Shows a vertical strip of category tabs beside a web browser that previews tip pages from the
 * compiled help file for the current Word selection. RefreshPane takes a selection snapshot and
 * gives it to TipAssociation, which reports a page path for each category, or an empty string when
 * there is none. SetTabImages then draws one tab per category that has a page and settles which
 * category is selected, and ShowTip loads that category's page or a message through DrawNoTip.
 * SetTabImages must run before ShowTip, because it can reset m_eCategorySelected, which both read,
 * along with m_strLastHtml for skipping reloads. Tab clicks repeat those two steps, and the
 * browser handlers share m_bCanNavigate to stop the navigation that Backspace starts.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Windows.Forms;
using Galdalin.CommonLibrary;
using Galdalin.CommonLibrary.Tracing;
using Galdalin.TorreZa.Word.BusinessLogic;
using Galdalin.TorreZa.Word.Common;
using Galdalin.TorreZa.Word.Helper.Resources;

namespace Galdalin.TorreZa.Word.UserInterface
{
    /// <summary>
    /// These are the tabs to the left of the information shown
    /// </summary>
	internal partial class TipTabControl : BaseControl
	{
        #region Private Enums

        /// <summary>
        /// Store the tip categories
        /// </summary>
        private enum TipCategory
        {
            /// <summary>
            /// None of the categories
            /// </summary>
            None = -1,

            /// <summary>
            /// Practice Points category
            /// </summary>
            PracticePoints = 0,

            /// <summary>
            /// Audit Alerts category
            /// </summary>
            AuditAlerts = 1,

            /// <summary>
            /// Examples category
            /// </summary>
            Examples = 2,

            /// <summary>
            /// Optional Workpapers category
            /// </summary>
            OptionalWPs = 3,

            /// <summary>
            /// Resources category
            /// </summary>
            Resources = 4
        }

        #endregion

        #region Private Members

        /// <summary>
        /// Store the Category Names in the same order as enum
        /// </summary>
        private string[] m_strCategories = new string[] { "Practice Points", "Audit Alerts", "Examples", "Optional Workpapers", "Resources" };

        /// <summary>
        /// Category selected
        /// </summary>
        private TipCategory m_eCategorySelected = TipCategory.None;

        /// <summary>
        /// Bussiness logic class for ribbon tip association.
        /// </summary>
        private BusinessLogic.TipAssociation m_TipAssociationBL = new BusinessLogic.TipAssociation();

        /// <summary>
        /// Store the last html displayed, to prevent flickering
        /// </summary>
        private string m_strLastHtml = string.Empty;

        /// <summary>
        /// Can the four-way button be used.
        /// </summary>
        private bool m_bCanNavigate = true;

        #endregion

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the TipTabControl class.
        /// </summary>
        public TipTabControl()
        {
            using (FunctionTimer timer = new FunctionTimer(5))
            {
                // If construction throws, the error is traced and shown instead of being passed
                // on, so the control still exists but only with whatever InitializeComponent had
                // set up before the failure.
                try
                {
                    InitializeComponent();

                    // Add tool tip to the help button
                    m_toolTip.SetToolTip(m_picTitleHelp, "Help");
				}
				catch (Exception ex)
				{
					GaldalinTrace.WriteException(ex);
                    WordMessageBox.ShowError(ex.Message);
				}
			}
		}

        #endregion

        #region Overridden Public Functions

        /// <summary>
        /// Used upon opening the Smart Tips ribbon
        /// </summary>
        /// <returns></returns>
        public override Boolean RefreshPane()
        {
            // Returns true only when the document is active and the tabs and tip were redrawn
            // without an exception; every other path returns false.
            using (FunctionTimer timer = new FunctionTimer())
            {
                bool bReturn = false;

                try
                {
                    // Only the active document's pane is refreshed; for any other document the
                    // tabs and preview stay as they were and a trace line is written.
                    if (Globals.ThisDocument.IsActiveDocument == true)
                    {
                        // Create a selection snapshot
                        SelectionSnapshot snp = new SelectionSnapshot();

                        // Determine what tips are available
                        m_TipAssociationBL.Initialize(snp);

                        // Set the image for the categories that have tips
                        SetTabImages();

                        // Show the preview of first available tip
                        ShowTip();

                        bReturn = true;
                    }
                    else
                    {
                        GaldalinTrace.WriteLine("Not the current document, therefore not refreshed.");
                    }
                }
                catch (Exception ex)
                {
                    // SetTabImages and ShowTip rethrow their errors, so failures from either one
                    // end up here, are shown to the user, and make the method return false.
                    GaldalinTrace.WriteException(ex);
                    WordMessageBox.ShowError(ex.Message);
                }

                return bReturn;
            }
        }

        #endregion

        #region Private Functions

        /// <summary>
        /// When a bubble tab is clicked
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnTabImageClick(object sender, EventArgs e)
        {
            using (FunctionTimer timer = new FunctionTimer())
            {
                try
                {
                    // Only the six tab picture boxes are wired to this handler, so the sender is
                    // always a PictureBox.
                    PictureBox imgSelected = (PictureBox)sender;

                    // SetTabImages stores a TipCategory in each box's Tag; the bottom cap and the
                    // blank filler boxes are tagged None and are also disabled, so clicks on them
                    // change nothing.
                    if ((TipCategory)imgSelected.Tag != TipCategory.None)
                    {
                        // The tag is read as an integer to get the category, e.g. a tab tagged
                        // Examples gives 2. SetTabImages then redraws so the clicked tab looks
                        // selected, and ShowTip loads its page.
                        m_eCategorySelected = (TipCategory)Convert.ToInt32(imgSelected.Tag);
                        SetTabImages();
                        ShowTip();
                    }
                }
                catch (Exception ex)
                {
                    // On a click, errors are only traced; unlike in RefreshPane, no message box is
                    // shown.
                    GaldalinTrace.WriteException(ex);
                }
            }
        }

        /// <summary>
        /// Open the help file related to tips
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnTitleHelp_Click(object sender, EventArgs e)
        {
            using (FunctionTimer timer = new FunctionTimer(Globals.ThisDocument.HelpFilePath))
            {
                try
                {
                    String strHelpFilePath;

                    // Standalone documents use the standalone help file and others use the file
                    // named by HelpFileManager, both located in the application folder.
                    if (Globals.ThisDocument.IsThisDocumentKTStandAlone)
                    {
                        strHelpFilePath = System.IO.Path.Combine(Globals.ThisDocument.ApplicationPath, Resources.StandaloneHelpFileName);
                    }
                    else
                    {
                        strHelpFilePath = System.IO.Path.Combine(Globals.ThisDocument.ApplicationPath, HelpFileManager.m_strWMHelpFile);
                    }
                
                    // KT_NONE is only a starting value; the switch below has a default case, so
                    // every path replaces it.
                    HelpFileManager.KT_HH_HelpTopic eHelpTopic = HelpFileManager.KT_HH_HelpTopic.KT_NONE;

                    // Determine the tip category selected when the help was requested
                    switch (m_eCategorySelected)
                    {
                        case TipCategory.PracticePoints:
                            // Each category maps to one of two topics, depending on whether the
                            // document is standalone, e.g. Examples in a standalone document opens
                            // the smart tips examples topic.
                            eHelpTopic = Globals.ThisDocument.IsThisDocumentKTStandAlone ? HelpFileManager.KT_HH_HelpTopic.KT_WORD_SMARTTIPS_USING_PRACTICE_POINT_TOPIC : HelpFileManager.KT_HH_HelpTopic.KT_WORD_USING_PRACTICE_POINTS_TOPIC;
                            break;

                        case TipCategory.AuditAlerts:
                            eHelpTopic = Globals.ThisDocument.IsThisDocumentKTStandAlone ? HelpFileManager.KT_HH_HelpTopic.KT_WORD_SMARTTIPS_USING_AUDIT_ALERTS_TOPIC : HelpFileManager.KT_HH_HelpTopic.KT_WORD_WHAT_ARE_AUDIT_ALERTS_TOPIC;
                            break;
                        
                        case TipCategory.Examples:
                            eHelpTopic = Globals.ThisDocument.IsThisDocumentKTStandAlone ? HelpFileManager.KT_HH_HelpTopic.KT_WORD_SMARTTIPS_USING_EXAMPLES_TOPIC : HelpFileManager.KT_HH_HelpTopic.KT_WORD_USING_EXAMPLES_TOPIC;
                            break;
                        
                        case TipCategory.OptionalWPs:
                            eHelpTopic = Globals.ThisDocument.IsThisDocumentKTStandAlone ? HelpFileManager.KT_HH_HelpTopic.KT_WORD_SMARTTIPS_USING_OPT_WPS_TOPIC : HelpFileManager.KT_HH_HelpTopic.KT_WORD_WHAT_ARE_OPTIONAL_WPS_TOPIC;
                            break;
                        
                        case TipCategory.Resources:
                            eHelpTopic = Globals.ThisDocument.IsThisDocumentKTStandAlone ? HelpFileManager.KT_HH_HelpTopic.KT_WORD_SMARTTIPS_USING_RESOURCE_TOPIC : HelpFileManager.KT_HH_HelpTopic.KT_WORD_USING_RESOURCES_TOPIC;
                            break;

                        // None, which is the state when no tab is selected or no tips exist, opens
                        // the smart tips introduction topic.
                        default:
                            eHelpTopic = HelpFileManager.KT_HH_HelpTopic.KT_WORD_SMART_TIPS_INTRO_TOPIC;
                            break;
                    }

                    // Show the requested help topic
                    HelpFileManager hlpFileManager = new HelpFileManager(strHelpFilePath);
                    // The topic enum is passed to the help viewer as its integer value.
                    hlpFileManager.ShowHTMLHelp(Convert.ToInt32(eHelpTopic), 0);
                }
                catch (Exception ex)
                {
                    // A failure to open help is only traced, so the user sees nothing happen.
                    GaldalinTrace.WriteException(ex);
                }
            }
        }

        /// <summary>
        /// Set tab images
        /// </summary>
        /// <param name="strAssociatedHtm"></param>
        /// <param name="tipcategory"></param>
        /// <param name="nPosition"></param>
        /// <param name="bFirstTab"></param>
        /// <param name="bPreviousTabSelected"></param>
        private void SetTabImage(string strAssociatedHtm, TipCategory tipcategory, ref uint nPosition, ref bool bFirstTab, ref bool bPreviousTabSelected)
        {
            // Called once for each category in a fixed order. nPosition names the next free box,
            // m_picTab1 to m_picTab6, and moves on only when this category gets a tab. bFirstTab
            // and bPreviousTabSelected carry state from one call to the next, so the Top and
            // PreviousSelected images fall on the right neighbours.
            using (FunctionTimer timer = new FunctionTimer(4, tipcategory.ToString()))
            {
                try
                {
                    // A category with no associated page gets no tab and takes no position, so the
                    // categories after it move up.
                    if (strAssociatedHtm != string.Empty)
                    {
                        String strTab = tipcategory.ToString();

                        // A tab is drawn selected if it is the chosen category, or if nothing is
                        // chosen and it is the first available tab, in which case that category
                        // becomes the selection. Example: with Practice Points empty, Audit Alerts
                        // and Examples present and nothing chosen, Audit Alerts goes to m_picTab1
                        // as AuditAlerts.Selected, Examples goes to m_picTab2 as
                        // Examples.PreviousSelected, and nPosition ends at 3.
                        if (m_eCategorySelected == tipcategory ||
                            (bFirstTab && m_eCategorySelected == TipCategory.None))
                        {
                            strTab += ".Selected";
                            bPreviousTabSelected = true;
                            m_eCategorySelected = tipcategory;
                        }
                        else if (bFirstTab)
                        {
                            // The first available tab, when it is not the selected one, uses the
                            // Top image.
                            strTab += ".Top";
                        }
                        else if (bPreviousTabSelected)
                        {
                            // The tab directly below the selected one uses PreviousSelected, and
                            // clearing the flag keeps that image to this one neighbour.
                            strTab += ".PreviousSelected";
                            bPreviousTabSelected = false;
                        }
                        else
                        {
                            strTab += ".Bottom";
                        }

                        // Once any tab has been drawn, later categories can no longer be treated
                        // as the first tab.
                        if (bFirstTab)
                        {
                            bFirstTab = false;
                        }

                        ((PictureBox)m_panelTab.Controls["m_picTab" + nPosition.ToString()]).Image = m_ImageList.Images[strTab];
                        ((PictureBox)m_panelTab.Controls["m_picTab" + nPosition.ToString()]).Tag = tipcategory;
                        ((PictureBox)m_panelTab.Controls["m_picTab" + nPosition.ToString()]).Enabled = true;
                        // The tooltip text comes from m_strCategories, indexed by the enum value,
                        // which is why that array must stay in the same order as TipCategory.
                        m_toolTip.SetToolTip(((PictureBox)m_panelTab.Controls["m_picTab" + nPosition.ToString()]), m_strCategories[Convert.ToInt32(tipcategory)]);

                        // Move to the next position
                        nPosition++;
					}
				}
				catch (Exception ex)
				{
					GaldalinTrace.WriteException(ex);
					// Rethrown so that the caller's handler decides how the failure is reported.
					throw;
                }
            }
        }

        /// <summary>
        /// Show the correct tabs and select the tab
        /// </summary>
        private void SetTabImages()
        {
            // Lays out the tab strip from the current TipAssociation results. Afterwards
            // m_eCategorySelected is either a category that has a page or None, and ShowTip relies
            // on that.
            using (FunctionTimer timer = new FunctionTimer())
            {
                try
                {
                    // store the position the image tabs
                    uint nPosition = 1;

                    // See if the correct pages are available
                    switch (m_eCategorySelected)
                    {
                        // A remembered selection whose category no longer has a page is set to
                        // None, so SetTabImage will select the first available tab instead. A
                        // selection that is still valid is kept across refreshes.
                        case TipCategory.PracticePoints:
                            if (m_TipAssociationBL.PracticePoints == String.Empty)
                            {
                                m_eCategorySelected = TipCategory.None;
                            }
                            break;

                        case TipCategory.AuditAlerts:
                            if (m_TipAssociationBL.AuditAlerts == String.Empty)
                            {
                                m_eCategorySelected = TipCategory.None;
                            }
                            break;

                        case TipCategory.Examples:
                            if (m_TipAssociationBL.Examples == String.Empty)
                            {
                                m_eCategorySelected = TipCategory.None;
                            }
                            break;

                        case TipCategory.OptionalWPs:
                            if (m_TipAssociationBL.OptionalWorkpapers == String.Empty)
                            {
                                m_eCategorySelected = TipCategory.None;
                            }
                            break;

                        case TipCategory.Resources:
                            if (m_TipAssociationBL.Resources == String.Empty)
                            {
                                m_eCategorySelected = TipCategory.None;
                            }
                            break;
                    }

                    // These two flags are shared by all five SetTabImage calls below, through ref,
                    // together with nPosition.
                    bool bFirstTab = true;
                    bool bPreviousTabSelected = false;

                    // Create available category tabs
                    SetTabImage(m_TipAssociationBL.PracticePoints, TipCategory.PracticePoints, ref nPosition, ref bFirstTab, ref bPreviousTabSelected);
                    SetTabImage(m_TipAssociationBL.AuditAlerts, TipCategory.AuditAlerts, ref nPosition, ref bFirstTab, ref bPreviousTabSelected);
                    SetTabImage(m_TipAssociationBL.Examples, TipCategory.Examples, ref nPosition, ref bFirstTab, ref bPreviousTabSelected);
                    SetTabImage(m_TipAssociationBL.OptionalWorkpapers, TipCategory.OptionalWPs, ref nPosition, ref bFirstTab, ref bPreviousTabSelected);
                    SetTabImage(m_TipAssociationBL.Resources, TipCategory.Resources, ref nPosition, ref bFirstTab, ref bPreviousTabSelected);

                    // If bFirstTab is still true, none of the five categories had a page.
                    if (bFirstTab)
                    {
                        // Shrink the width of the whole panel
                        if (m_panelTab.Width != 0)
                        {
                            // The strip is collapsed to zero width so the preview panel, docked to
                            // fill, takes the whole control.
                            m_panelTab.Width = 0;
                        }

                        // Remove any category remaining
                        m_eCategorySelected = TipCategory.None;
                    }
                    else
                    {
                        // Reset the size back the normal
                        if (m_panelTab.Width != 32)
                        {
                            // 32 is the width the strip has in the designer and the width of each
                            // tab image box.
                            m_panelTab.Width = 32;
                        }

                        // Add the selected tab
                        if (bPreviousTabSelected == true)
                        {
                            ((PictureBox)m_panelTab.Controls["m_picTab" + nPosition.ToString()]).Image = m_ImageList.Images["TabBottom.Selected"];
                        }
                        else
                        {
                            ((PictureBox)m_panelTab.Controls["m_picTab" + nPosition.ToString()]).Image = m_ImageList.Images["TabBottom.Bottom"];
                        }
                        ((PictureBox)m_panelTab.Controls["m_picTab" + nPosition.ToString()]).Tag = TipCategory.None;
                        ((PictureBox)m_panelTab.Controls["m_picTab" + nPosition.ToString()]).Enabled = false;

                        // Move to the next position
                        nPosition++;

                        // The box after the last real tab is the bottom cap, drawn
                        // TabBottom.Selected when the last tab is the selected one; the boxes
                        // after it, up to m_picTab6, get NoTab and are disabled. With all five
                        // categories the cap lands on m_picTab6 and this loop does not run; with
                        // two categories the cap is m_picTab3 and boxes 4 to 6 are blanked.
                        for (; nPosition < 7; nPosition++)
                        {
                            ((PictureBox)m_panelTab.Controls["m_picTab" + nPosition.ToString()]).Image = m_ImageList.Images["NoTab"];
                            ((PictureBox)m_panelTab.Controls["m_picTab" + nPosition.ToString()]).Tag = TipCategory.None;
                            ((PictureBox)m_panelTab.Controls["m_picTab" + nPosition.ToString()]).Enabled = false;
                        }

                        // Update the panel
                        m_panelTab.Update();
                    }
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                    // Rethrown to the caller, which traces the error and may show it.
                    throw;
                }
            }
		}

        /// <summary>
        /// Show the preview of the selected tip category tip
        /// </summary>
        private void ShowTip()
        {
            // Decides what the preview shows for the category that SetTabImages left selected, and
            // always redraws the control at the end, even when it throws.
            using (FunctionTimer timer = new FunctionTimer())
            {
                try
                {
                    // Store the chm file
                    String strChmFile = Globals.ThisDocument.HelpFilePath;

                    // Store the html file
                    String strHtml = String.Empty;

                    // The checks run in order: no category, then missing title help or a missing
                    // help file, then an invalid page path. Each one shows its own message through
                    // DrawNoTip, and only a path that passes all three reaches the browser.
                    if (m_eCategorySelected == TipCategory.None)
                    {
                        // There are no tips
                        DrawNoTip(Galdalin.TorreZa.Word.Helper.Messages.Galdalin_TorreZa_Word_MessageResources.Msg_SmartTipPreview_NoTips);
                    }
                    else if (m_TipAssociationBL.TitleHelpFound == false || System.IO.File.Exists(Globals.ThisDocument.HelpFilePath) == false)
                    {
                        // Help could not be found
                        DrawNoTip(Galdalin.TorreZa.Word.Helper.Messages.Galdalin_TorreZa_Word_MessageResources.Msg_SmartTipPreview_ChmNotFound);
                    }
                    else
                    {
                        // Determine the category selected and remember the appropriate html file
                        switch (m_eCategorySelected)
                        {
                            // m_eCategorySelected is not None at this point, so one of these cases
                            // always sets strHtml.
                            case TipCategory.PracticePoints:
                                strHtml = m_TipAssociationBL.PracticePoints;
                                break;
                            case TipCategory.AuditAlerts:
                                strHtml = m_TipAssociationBL.AuditAlerts;
                                break;
                            case TipCategory.Examples:
                                strHtml = m_TipAssociationBL.Examples;
                                break;
                            case TipCategory.OptionalWPs:
                                strHtml = m_TipAssociationBL.OptionalWorkpapers;
                                break;
                            case TipCategory.Resources:
                                strHtml = m_TipAssociationBL.Resources;
                                break;
                        }

                        // The page path must also pass TipAssociation's own validity check before
                        // the browser is pointed at it.
                        if (m_TipAssociationBL.IsValidTitleHelp(strHtml) == false)
                        {
                            DrawNoTip(Galdalin.TorreZa.Word.Helper.Messages.Galdalin_TorreZa_Word_MessageResources.Msg_SmartTipPreview_HtmlNotFound);
                        }
                        else
                        {
                            // Log that the page is to be displayed
                            GaldalinTrace.WriteLine("Tip: " + strHtml);

                            // Navigating only when the page differs avoids reloading, and flicker,
                            // on every refresh. DrawNoTip clears or replaces m_strLastHtml, so
                            // after a message the same page loads again. The URL uses the
                            // mk:@MSITStore scheme for a page inside a compiled help file: the
                            // file path, then "::", then the page path.
                            if (m_strLastHtml != strHtml)
                            {
                                // Remove the no tip label, as there are tips
                                m_lblNoTip.Visible = false;

                                // Update the chm preview with the correct html
                                m_wbTip.Navigate(@"mk:@MSITStore:" + strChmFile + @"::" + strHtml);

                                // Just incase the no tip text is showing
                                m_wbTip.Visible = true;

                                // Remember the currently displayed html file, to prevent flickering
                                m_strLastHtml = strHtml;
                            }

                            // The NewWindow handler is attached here each time this branch runs,
                            // rather than in the designer.
                            m_wbTip.NewWindow += new System.ComponentModel.CancelEventHandler(m_wbTip_NewWindow);

                            // Write selected category in the title
                            m_lblTop.Text = m_strCategories[Convert.ToInt32(m_eCategorySelected)];
                            // The title shows the category's display name, looked up by enum
                            // value, e.g. OptionalWPs gives "Optional Workpapers".
                            m_lblTop.Visible = true;
                        }
                    }
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                    // Rethrown to RefreshPane or to the click handler, after the finally block has
                    // redrawn the control.
                    throw;
                }
                finally
                {
                    // Redraw the pane
                    this.Update();
                }
            }
        }

        /// <summary>
        /// Handle a request to launch another window
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void m_wbTip_NewWindow(object sender, System.ComponentModel.CancelEventArgs e)
        {
            try
            {
                // Setting Cancel to false lets the browser open the requested window.
                e.Cancel = false;
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                throw;
            }
        }

        /// <summary>
        /// Draw no tip
        /// </summary>
        /// <param name="strText"></param>
        private void DrawNoTip(string strText)
        {
            // Replaces the preview with a message. It shows either the label text or, for the
            // no-tips case in non-standalone documents, an HTML page, and it keeps m_strLastHtml
            // consistent with what is on screen.
            using (FunctionTimer timer = new FunctionTimer(strText))
            {
                try
                {
                    // The category title is hidden because no category page is being shown.
                    if (m_lblTop.Visible == true)
                    {
                        m_lblTop.Visible = false;
                    }

                    // Properties are only set when their value changes, which avoids needless
                    // repaints.
                    if (m_lblNoTip.Text != strText)
                    {
                        m_lblNoTip.Text = strText;
                    }

                    // The match against the no-tips message ignores case and surrounding spaces.
                    // Standalone documents always take the plain label branch instead.
                    if (strText.Trim().ToUpper() == Galdalin.TorreZa.Word.Helper.Messages.Galdalin_TorreZa_Word_MessageResources.Msg_SmartTipPreview_NoTips.Trim().ToUpper() &&
                        !Globals.ThisDocument.IsThisDocumentKTStandAlone)
                    {
                        // Hide the label text, so that the html can be shown
                        if (m_lblNoTip.Visible == true)
                        {
                            m_lblNoTip.Visible = false;
                        }

                        // Display Html page for No Tips
                        String strImageBulbFile = Path.Combine(Path.GetTempPath(), @"Imagebulb.jpg");

                        // Save image, if the file is removed
                        if (!File.Exists(strImageBulbFile))
                        { 
                            // The bulb image is saved as a JPEG in the temp folder and reused for
                            // as long as that file exists there.
                            Galdalin.TorreZa.Word.Helper.Resources.Resources.imagebulb.Save(strImageBulbFile, ImageFormat.Jpeg);
                        }

                        // The template refers to imagebulb.jpg; that name is replaced with the
                        // full temp path so the page, loaded from a string, points to the saved
                        // file.
                        string strTemplate = Galdalin.TorreZa.Word.Helper.Resources.Resources.NoTips_Msg_DoubleClick.Replace("imagebulb.jpg", strImageBulbFile);

                        // The same skip-if-unchanged check as in ShowTip, so repeated no-tips
                        // refreshes do not reload the page.
                        if (m_strLastHtml != strTemplate)
                        {
                            this.m_wbTip.DocumentText = strTemplate;

                            // Remember the display html page
                            m_strLastHtml = strTemplate;
                        }

                        // Ensure the preview WebBrowser is visible
                        if (this.m_wbTip.Visible == false)
                        {
                            this.m_wbTip.Visible = true;
                        }
                    }
                    else
                    {
                        // Ensure the label text for "No Tips" is visible
                        if (m_lblNoTip.Visible == false)
                        {
                            // The plain message is shown in the label, and the browser is hidden
                            // behind it.
                            m_lblNoTip.Visible = true;
                        }

                        // Ensure the preview WebBrowser is NOT visible
                        if (this.m_wbTip.Visible == true)
                        {
                            this.m_wbTip.Visible = false;
                        }

                        // Clearing the remembered page makes the next ShowTip navigate, even to
                        // the page it showed before this message.
                        if (m_strLastHtml != "")
                        {
                            m_strLastHtml = "";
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
        /// Ignore the blank html navigation
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void m_wbTip_Navigating(object sender, WebBrowserNavigatingEventArgs e)
        {
            using (FunctionTimer timer = new FunctionTimer())
            {
                try
                {
                    // Navigations to a URL ending in /Blank.htm are cancelled.
                    if (e.Url.ToString().EndsWith("/Blank.htm"))
                    {
                        e.Cancel = true;
                    }
                    else
                    {
                        // When the Backspace handler has cleared m_bCanNavigate, the browser is
                        // stopped, and the flag is set back to true so only that one navigation is
                        // affected.
                        if(m_bCanNavigate == false)
                        {
                            m_wbTip.Stop();
                        }

                        m_bCanNavigate = true;
                    }
                    
                    // This check covers the /Blank.htm case, whose branch above did not touch the
                    // flag; after the other branch the flag is already true.
                    if (m_bCanNavigate == false)
                    {
                        m_wbTip.Stop();
                    }
                    
                    m_bCanNavigate = true;
                }
                catch (Exception ex)
                {
                    // Errors are only traced, and the navigation then goes ahead unless it was
                    // already cancelled.
                    GaldalinTrace.WriteException(ex);
                }
            }
        }

        /// <summary>
        /// Pairs with m_wbTip_Navigating: Backspace, when the browser has history to go back to,
        /// marks the navigation it triggers so that the Navigating handler stops it.
        /// </summary>
        private void m_wbTip_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
        {
            using (FunctionTimer timer = new FunctionTimer())
            {
                try
                {
                    Keys keyData = e.KeyCode;

                    if (keyData == Keys.Back)
                    {
                        // Without back history no navigation would follow, so nothing is marked.
                        if (m_wbTip.CanGoBack == true)
                        {
                            m_bCanNavigate = false;
                        }
                    }
                }
                catch (Exception ex)
                {
                    // Key handling errors are only traced and do not stop the key press.
                    GaldalinTrace.WriteException(ex);
                }
            }
        }

        #endregion
    }
}
