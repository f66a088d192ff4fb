/*
 * Shows and edits the workpaper properties of the current Word document, reading stored values and
 * lookup lists from a WB.WorkpaperProperties business object and writing them back through it. The
 * constructor branches on the workpaper mode: stand-alone mode loads template version data and
 * swaps the editors for read-only labels, while other modes check whether the stored properties
 * are valid. InitializeControl fills the editors only in Integrated mode, with m_bInitializing
 * raised so the shared change handler ignores those programmatic edits. DoChangesExist compares
 * every editor with the business object to drive ChangesExist, and Apply validates, saves, then
 * reloads. Multi-valued industry and engagement types travel as one string joined by
 * PropertySeparator, and Knowledge Coach tags are mirrored between a list box and an ArrayList.
 */
using Microsoft.Office.Interop.Word;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Collections;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using System.IO;
using Galdalin.CommonLibrary;
using Galdalin.CommonLibrary.Tracing;
using Galdalin.TorreZa.Word.Helper.Resources;
using Galdalin.TorreZa.Word.BusinessLogic;
using Galdalin.TorreZa.Word.Common;
using WB = Galdalin.TorreZa.Word.BusinessLogic;
using WH = Galdalin.TorreZa.Word.Helper;
using WHR = Galdalin.TorreZa.Word.Helper.Resources;
using Galdalin.TorreZa.DataAccess;
using static Galdalin.TorreZa.DataAccess.WorkpaperDataAccess;

namespace Galdalin.TorreZa.Word.UserInterface
{
    /// <summary>
    /// WorkpaperProperties, is a custom control which will allow user to enter or edit the Workpaper Properties.
    /// </summary>
    public partial class WorkpaperProperties : BaseControl
    {
        #region Constants
        /// <summary>
        /// Joins several checked industry or engagement types into one stored string, e.g. "A" and
        /// "B" become "A|B". The getters that build the string, the split in InitializeControl and
        /// the line-break display in UseModeUI all depend on it, so changing it breaks reading
        /// values stored earlier.
        /// </summary>
        private const char PropertySeparator = '|';
        #endregion //Constants

        #region Members
        /// <summary>
        /// Holds the document's stored property values and the lookup lists; UI values are compared
        /// against it in DoChangesExist and written through it in Apply.
        /// </summary>
        private WB.WorkpaperProperties m_WorkpaperPropertiesBL;
        /// <summary>
        /// True while InitializeControl assigns values, so Something_Changed does not recompute the
        /// dirty state for each programmatic change.
        /// </summary>
        private bool m_bInitializing;
        #endregion //Members

        #region Contructor
        /// <summary>
        /// Default constructor 
        /// </summary>
        public WorkpaperProperties() : base()
        {
            m_PreferredHeight = 430;
            // Must run before the image lines below, because m_picTitleHelp is only created inside
            // InitializeComponent.
            InitializeComponent();

            //Make the transparent for the Help icon
            Bitmap helpButtonImg = (Bitmap)m_picTitleHelp.Image;
            // Turns the magenta pixels of the help icon transparent; the cast assumes the resource
            // image is a Bitmap.
            helpButtonImg.MakeTransparent(Color.Magenta);
            m_picTitleHelp.Image = (Image)helpButtonImg;

            //Initialize the properties to get the properties from documnet
            m_WorkpaperPropertiesBL = new WB.WorkpaperProperties();

            //Only need the template version info in stand alone mode
            if (Globals.ThisDocument.KTWorkpaperMode == WorkpaperMode.StandAlone)
            {
                // Must run before UseModeUI, which copies LatestTemplateVersion and
                // WorkpaperTemplateVersion from the business object into the version labels.
                RefreshTemplateVersion();
                //Use the simpler UI
                UseModeUI();

                //Resize the user control to fit properly in parent form.
                this.Resize += new EventHandler(WorkpaperProperties_Resize);
            }
            else
            {
                // Exceptions here are only traced, so a failed check does not stop the control
                // from being constructed.
                try
                {
                    // if Workpaper Properties are completed, no action is needed;
                    if (!m_WorkpaperPropertiesBL.IsValid() && !Globals.ThisDocument.IsPathless)
                    {
                        // Shown only when the stored properties are invalid and the document has a
                        // path.
                        WordMessageBox.ShowError(Word.Helper.Messages.Galdalin_TorreZa_Word_MessageResources.Msg_WorkpaperProperties_InvalidValues);
                    }

                    m_cmbTitleHelp.DropDownWidth = GetDropDownWidth(m_cmbTitleHelp);

                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                }
            }
        }
        #endregion //Contructor

        #region UI Building and Setting
        /// <summary>
        /// Fills the controls with the workpaper properties of the document
        /// </summary>
        protected override void InitializeControl()
        {
            // Unlike the event handlers, exceptions here are traced and then rethrown to the
            // caller.
            try
            {
                //Set the flag so that control does not track any dirty action during intitialization
                m_bInitializing = true;

                // Only Integrated mode fills the editors; in any other mode only the flag reset
                // and the dirty check run, and DoChangesExist returns false there.
                if (Globals.ThisDocument.KTWorkpaperMode == Galdalin.TorreZa.DataAccess.WorkpaperMode.Integrated)
                {
                    //Call base control's initialize method
                    base.InitializeControl();

                    //Set Workpaper Type Combo
                    m_cmbWPType.SelectedIndex = -1;
                    // Binding a DataSource normally selects its first item, so the selection is
                    // set again explicitly on the next line.
                    m_cmbWPType.DataSource = m_WorkpaperPropertiesBL.WorkpaperTypeList;
                    // FindStringExact returns -1 when the stored type is not in the list, leaving
                    // nothing selected, which IsValid rejects on Apply.
                    m_cmbWPType.SelectedIndex = m_cmbWPType.FindStringExact(m_WorkpaperPropertiesBL.WorkpaperType);

                    //Set Workpaper Description
                    m_txtWPDescription.Text = m_WorkpaperPropertiesBL.WorkpaperDescription;

                    //Set Industry types
                    m_chklIndType.Items.Clear();
                    // The Clear above stops items from being added twice when InitializeControl
                    // runs again after Apply.
                    foreach (string strIndustryTypes in m_WorkpaperPropertiesBL.IndustryTypeList)
                    {
                        m_chklIndType.Items.Add(strIndustryTypes);
                    }

                    // The stored string is split on the separator and each matching item is
                    // checked, e.g. "X|Y" checks X and Y.
                    string indTypes = m_WorkpaperPropertiesBL.IndustryType;
                    foreach (string indType in indTypes.Split(PropertySeparator))
                    {
                        int ind = m_chklIndType.Items.IndexOf(indType);
                        // A stored value missing from the list gives -1 and is ignored; an empty
                        // stored string yields one empty element, which matches nothing unless the
                        // list holds an empty item.
                        if (ind != -1)
                        {
                            m_chklIndType.SetItemChecked(ind, true);
                        }
                    }

                    //Set Engagement types
                    m_chklEngType.Items.Clear();
                    foreach (string strEngTypes in m_WorkpaperPropertiesBL.EngagementTypeList)
                    {
                        m_chklEngType.Items.Add(strEngTypes);
                    }

                    // Same split-and-check as for industry types, applied to the engagement list.
                    string engTypes = m_WorkpaperPropertiesBL.EngagementType;
                    foreach (string engType in engTypes.Split(PropertySeparator))
                    {
                        int ind = m_chklEngType.Items.IndexOf(engType);
                        if (ind != -1)
                        {
                            m_chklEngType.SetItemChecked(ind, true);
                        }
                    }

                    //Set Workpaper source combo
                    m_cmbWPSource.SelectedIndex = -1;
                    // Same reset, bind and exact-match pattern as the workpaper type combo.
                    m_cmbWPSource.DataSource = m_WorkpaperPropertiesBL.WorkpaperSourceList;
                    m_cmbWPSource.SelectedIndex = m_cmbWPSource.FindStringExact(m_WorkpaperPropertiesBL.WorkpaperSource);

                    //Set Title helper combo
                    m_cmbTitleHelp.SelectedIndex = -1;
                    // The title help combo is not a drop-down list, so text can be typed, but
                    // IsValid still requires a real selected item.
                    m_cmbTitleHelp.DataSource = m_WorkpaperPropertiesBL.TitleHelpList;
                    m_cmbTitleHelp.SelectedIndex = m_cmbTitleHelp.FindStringExact(m_WorkpaperPropertiesBL.TitleHelp);

                    // Initalize the KC Tags UI Component
                    m_lbKnowledgeCoachTags.Items.Clear();
                    // The list box and m_arrKnowledgeCoachTags are rebuilt together from the
                    // business object, so both hold the same tags in the same order.
                    m_arrKnowledgeCoachTags.Clear();
                    foreach(string strKnowledgeCoachTag in m_WorkpaperPropertiesBL.KnowledgeCoachTags)
                    {
                        m_lbKnowledgeCoachTags.Items.Add(strKnowledgeCoachTag);
                        m_arrKnowledgeCoachTags.Add(strKnowledgeCoachTag); 
                    }

                    // Read back in DoChangesExist and passed unchanged to SaveWorkpaperProperties.
                    m_txtPrimaryKnowledgeCoachWorkpaper.Text = m_WorkpaperPropertiesBL.PrimaryKnowledgeCoachWorkpaper;

                }

                //Reset the intializing flag
                m_bInitializing = false;

                //On INitialization done. set the dirty flag false
                ChangesExist = DoChangesExist();
            }
            catch (Exception ex)
            {
                // The exception is traced here and rethrown below so the caller still sees the
                // failure.
                GaldalinTrace.WriteException(ex);
                throw;
            }

        }

        /// <summary>
        /// Changing the UI to Stand Alone Mode. Dont show the properties data that we get from DataService
        /// </summary>
        private void UseModeUI()
        {
            // Builds the read-only layout used in stand-alone mode: each editor is hidden and a
            // value label takes its place.
            using (FunctionTimer timer = new FunctionTimer())
            {
                try
                {
                    //Set up the header for the control
                    m_PaneCake.HeaderRequired = true;
                    // The pane gets a header that cannot be collapsed.
                    m_PaneCake.HeaderNonCollapsible = true;

                    //Make the section header bold
                    m_lblWPType.Font = new System.Drawing.Font(m_lblWPType.Font, FontStyle.Bold);
                    // Each new Font copies the label's existing font and only adds the bold style.
                    m_lblWPDesc.Font = new System.Drawing.Font(m_lblWPDesc.Font, FontStyle.Bold);
                    m_lblIndType.Font = new System.Drawing.Font(m_lblIndType.Font, FontStyle.Bold);
                    m_lblEngType.Font = new System.Drawing.Font(m_lblEngType.Font, FontStyle.Bold);


                    //Workpaper Type
                    m_lblWorkpaperTypeValue.Location = m_cmbWPType.Location;
                    // Each value label takes the position of the editor it replaces before that
                    // editor is hidden.
                    m_lblWorkpaperTypeValue.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
                    m_lblWorkpaperTypeValue.Text = m_WorkpaperPropertiesBL.WorkpaperType;
                    m_cmbWPType.Visible = false;

                    //Workpaper Desc
                    m_lblWorkpaperDescriptionValue.Location = m_txtWPDescription.Location;
                    m_lblWorkpaperDescriptionValue.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
                    m_lblWorkpaperDescriptionValue.Text = m_WorkpaperPropertiesBL.WorkpaperDescription;
                    m_txtWPDescription.Visible = false;

                    //Industry types
                    m_lblIndustryTypeValue.Location = m_chklIndType.Location;
                    m_lblIndustryTypeValue.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
                    // The separator becomes a line break so each type shows on its own line, e.g.
                    // "X|Y" shows as two lines.
                    m_lblIndustryTypeValue.Text = m_WorkpaperPropertiesBL.IndustryType.Replace(PropertySeparator, '\n');
                    m_chklIndType.Visible = false;

                    //Engagement types
                    m_lblEngagementTypeValue.Location = m_chklEngType.Location;
                    m_lblEngagementTypeValue.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
                    m_lblEngagementTypeValue.Text = m_WorkpaperPropertiesBL.EngagementType.Replace(PropertySeparator, '\n');
                    m_chklEngType.Visible = false;

                    //Template Version
                    panTemplateVersion.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
                    // These values come from RefreshTemplateVersion, which the constructor runs
                    // first.
                    lblDisplayLatestTemplateVersion.Text = m_WorkpaperPropertiesBL.LatestTemplateVersion;
                    lblDisplayWorkpaperTemplateVersion.Text = m_WorkpaperPropertiesBL.WorkpaperTemplateVersion;


                    // Source and title help have no read-only label, so both the label and the
                    // combo are hidden.
                    m_cmbWPSource.Visible = false;
                    m_lblWPSource.Visible = false;
                    m_lblTitleHelp.Visible = false;
                    m_cmbTitleHelp.Visible = false;


                    // resize the value label to fit the text
                    m_lblWorkpaperTypeValue.Height = Convert.ToInt32
                        (m_lblWorkpaperTypeValue.CreateGraphics().MeasureString(m_lblWorkpaperTypeValue.Text,
                        m_lblWorkpaperTypeValue.Font, m_lblWorkpaperTypeValue.Width).Height);
                    // Each value label's height is the measured height of its text wrapped at the
                    // label's current width, rounded to an integer by Convert.ToInt32, so wrapped
                    // text is not cut off.
                    m_lblWorkpaperDescriptionValue.Height = Convert.ToInt32
                        (m_lblWorkpaperDescriptionValue.CreateGraphics().MeasureString(m_lblWorkpaperDescriptionValue.Text,
                        m_lblWorkpaperDescriptionValue.Font, m_lblWorkpaperDescriptionValue.Width).Height);
                    m_lblIndustryTypeValue.Height = Convert.ToInt32
                        (m_lblIndustryTypeValue.CreateGraphics().MeasureString(m_lblIndustryTypeValue.Text,
                        m_lblIndustryTypeValue.Font, m_lblIndustryTypeValue.Width).Height);
                    m_lblEngagementTypeValue.Height = Convert.ToInt32
                        (m_lblEngagementTypeValue.CreateGraphics().MeasureString(m_lblEngagementTypeValue.Text,
                        m_lblEngagementTypeValue.Font, m_lblEngagementTypeValue.Width).Height);

                    //Since hight in 15 and number of lines are 2 hardcoded it to twice the value 
                    m_lblWorkpaperDescriptionValue.Height = m_lblWorkpaperDescriptionValue.Height * 2;

                    // resize the value to position just below its header
                    // attribute
                    m_lblWorkpaperTypeValue.Top = m_lblWPType.Top + m_lblWPType.Height;
                    // Labels are stacked downwards: each value sits directly under its header, and
                    // the next header follows 10 px lower. With a type header at top 10 and height
                    // 17, the value sits at 27; a 15 px value puts the description header at 52.
                    m_lblWPDesc.Top = m_lblWorkpaperTypeValue.Top + m_lblWorkpaperTypeValue.Height + 10;
                    m_lblWorkpaperDescriptionValue.Top = m_lblWPDesc.Top + m_lblWPDesc.Height;
                    m_lblIndType.Top = m_lblWorkpaperDescriptionValue.Top + m_lblWorkpaperDescriptionValue.Height + 10;
                    m_lblIndustryTypeValue.Top = m_lblIndType.Top + m_lblIndType.Height;
                    m_lblEngType.Top = m_lblIndustryTypeValue.Top + m_lblIndustryTypeValue.Height + 10;
                    m_lblEngagementTypeValue.Top = m_lblEngType.Top + m_lblEngType.Height;
                    // The template version panel follows the last value label with the same 10 px
                    // gap.
                    panTemplateVersion.Top = m_lblEngagementTypeValue.Bottom + 10;
                    // Inside the panel the two version blocks are stacked the same way, because
                    // the latest version text can wrap over several lines.
                    lblWorkpaperTemplateVersion.Top = lblDisplayLatestTemplateVersion.Bottom + 10;
                    lblDisplayWorkpaperTemplateVersion.Top = lblWorkpaperTemplateVersion.Bottom + 10;
                    // With the designer values (title top 9, latest value bottom 129, heading
                    // height 13, workpaper value height 74) the heading moves to 139, the value to
                    // 162, and the panel height becomes 9 + 236 + 10 = 255.
                    panTemplateVersion.Height = lblTemplateVersion.Top + lblDisplayWorkpaperTemplateVersion.Bottom + 10;

                    // Both panels share the designer location (3, 407), so only one of them is
                    // shown in each mode.
                    panTemplateVersion.Visible = true;
                    m_panKnowledgeCoachTag.Visible = false;

                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                    // Traced and rethrown; the constructor does not catch it in the stand-alone
                    // branch.
                    throw;
                }
            }
        }

        #endregion //UI Building and Setting

        #region Data Save
        /// <summary>
        /// Saving the entered workpaper details into the document's custom properties
        /// </summary>
        public override void Apply()
        {

            using (FunctionTimer timer = new FunctionTimer())
            {

                try
                {
                    // IsValid shows its own message and focuses the first incomplete field, so
                    // nothing is saved when it returns false.
                    if (IsValid())
                    {
                        // IsValid has already rejected SelectedIndex -1 for the title help combo,
                        // so SelectedItem is set when it is read here. Multi-valued types go as
                        // separator-joined strings and the tags as the mirrored ArrayList.
                        m_WorkpaperPropertiesBL.SaveWorkpaperProperties(
                            m_cmbWPType.Text,
                            m_txtWPDescription.Text,
                            this.IndustryType,
                            this.EngagementType,
                            m_cmbWPSource.Text,
                            m_cmbTitleHelp.SelectedItem.ToString(),m_arrKnowledgeCoachTags,m_txtPrimaryKnowledgeCoachWorkpaper.Text);

                        // Reloads the editors from the business object after saving and recomputes
                        // ChangesExist.
                        InitializeControl();
                        this.Focus();
                    }
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                    // Save failures are traced and shown to the user instead of being rethrown.
                    WordMessageBox.ShowError(ex.Message);
                }
            }

        }
        #endregion //Data Save

        #region Workpaper Properties
        /// <summary>
        /// Get the industry type flags in to a single string
        /// </summary>
        /// <value>The industry type.</value>
        private string IndustryType
        {
            get
            {
                // Checked items are joined in CheckedItems order, with the separator only between
                // items: checking "A" and "C" gives "A|C". With nothing checked the result is an
                // empty string, which IsValid treats as missing.
                StringBuilder strIndType = new StringBuilder();
                for (int i = 0; i < m_chklIndType.CheckedItems.Count; i++)
                {
                    if (i > 0)
                    {
                        strIndType.Append(PropertySeparator);
                    }
                    strIndType.Append(m_chklIndType.CheckedItems[i].ToString());
                }

                return strIndType.ToString();
            }
        }

        /// <summary>
        /// Get the engagement type flags in to a single string
        /// </summary>
        /// <value>The engagement type.</value>
        private string EngagementType
        {
            get
            {
                // Built exactly like IndustryType, from the engagement type list instead.
                StringBuilder strEngType = new StringBuilder();
                for (int i = 0; i < m_chklEngType.CheckedItems.Count; i++)
                {
                    if (i > 0)
                    {
                        strEngType.Append(PropertySeparator);
                    }
                    strEngType.Append(m_chklEngType.CheckedItems[i].ToString());
                }

                return strEngType.ToString();
            }
        }

        #endregion //Workpaper Properties

        #region Events
        /// <summary>
        /// On a UI level edit, change the dirty flag value to true
        /// </summary>
        private void Something_Changed(object sender, EventArgs e)
        {
            // Shared by the combos, checked lists and text boxes wired in the designer; it is
            // skipped during initialization, and any exception is only traced.
            try
            {
                if (!m_bInitializing)
                {
                    using (FunctionTimer timer = new FunctionTimer())
                    {
                        //Identify if changes done to the UI and set dirty flag for save button
                        ChangesExist = DoChangesExist();
                    }
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        /// <summary>
        /// This will launch the Titlehelp Help file
        /// </summary>
        private void picTitleHelp_Click(object sender, EventArgs e)
        {

            using (FunctionTimer timer = new FunctionTimer())
            {
                try
                {
                    string fullName = null;

                    // The stand-alone flag chooses both the help file and the topic opened below.
                    if (Globals.ThisDocument.IsThisDocumentKTStandAlone)
                    {
                        //Link the help file
                        fullName = System.IO.Path.Combine(Globals.ThisDocument.ApplicationPath, Resources.StandaloneHelpFileName);
                    }
                    else
                    {
                        //Link the help file
                        fullName = System.IO.Path.Combine(Globals.ThisDocument.ApplicationPath, HelpFileManager.m_strWMHelpFile);
                    }

                    // The manager is built from the full path in the add-in's application folder.
                    HelpFileManager helpFileMgr = new HelpFileManager(fullName);

                    //Load the window
                    if (Globals.ThisDocument.IsThisDocumentKTStandAlone)
                    {
                        helpFileMgr.ShowHTMLHelp((int)HelpFileManager.KT_HH_HelpTopic.KT_HH_STANDALONE_ADD_BOOKMARK_INSERT, 0);
                    }
                    else
                    {
                        helpFileMgr.ShowHTMLHelp((int)HelpFileManager.KT_HH_HelpTopic.KT_HH_WP_PROPERTIES_TAB, 0);
                    }


                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);

                }
            }

        }

        /// <summary>
        /// Create the mouse over event for Help button
        /// </summary>
        private void picTitleHelp_MouseHover(object sender, EventArgs e)
        {
            try
            {
                // A new ToolTip is created and bound to the sender on each hover.
                ToolTip tooltip = new ToolTip();
                tooltip.SetToolTip(sender as PictureBox, "Help");

                //We have to do this since the hover action is by default set to false
                tooltip.Active = true;
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        /// <summary>
        /// Resize event for the form.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void WorkpaperProperties_Resize(object sender, EventArgs e)
        {
            try
            {
                // Keeps the pane the same size as the control; this handler is only attached in
                // stand-alone mode.
                m_PaneCake.Size = this.Size;
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }
        #endregion //Events

        #region private Methods

        /// <summary>
        /// Validate for empty data entry and shows a warning to satisfy the required output
        /// </summary>
        private bool IsValid()
        {
            // Checks run in a fixed order and stop at the first failure, focusing that control, so
            // the user sees one message per Apply. Only the title help check uses its own message.
            using (FunctionTimer timer = new FunctionTimer())
            {
                try
                {
                    // SelectedIndex -1 means no item is selected, which is also the state
                    // InitializeControl leaves when the stored value is not in the list.
                    if (m_cmbWPType.SelectedIndex == -1)
                    {
                        WordMessageBox.ShowError(WH.Messages.Galdalin_TorreZa_Word_MessageResources.Msg_WorkpaperProperties_CompleteAll);
                        m_cmbWPType.Focus();
                        return false;
                    }
                    else if (m_txtWPDescription.Text.Trim() == string.Empty)
                    {
                        WordMessageBox.ShowError(WH.Messages.Galdalin_TorreZa_Word_MessageResources.Msg_WorkpaperProperties_CompleteAll);
                        m_txtWPDescription.Focus();
                        return false;
                    }
                    else if (this.IndustryType == string.Empty)
                    {
                        WordMessageBox.ShowError(WH.Messages.Galdalin_TorreZa_Word_MessageResources.Msg_WorkpaperProperties_CompleteAll);
                        m_chklIndType.Focus();
                        return false;
                    }
                    else if (this.EngagementType == string.Empty)
                    {
                        WordMessageBox.ShowError(WH.Messages.Galdalin_TorreZa_Word_MessageResources.Msg_WorkpaperProperties_CompleteAll);
                        m_chklEngType.Focus();
                        return false;
                    }
                    else if (m_cmbWPSource.SelectedIndex == -1)
                    {
                        WordMessageBox.ShowError(WH.Messages.Galdalin_TorreZa_Word_MessageResources.Msg_WorkpaperProperties_CompleteAll);
                        m_cmbWPSource.Focus();
                        return false;
                    }
                    else if (m_cmbTitleHelp.SelectedIndex == -1)
                    {
                        WordMessageBox.ShowError(WH.Messages.Galdalin_TorreZa_Word_MessageResources.Msg_WorkpaperProperties_InvalidTitleHelp);
                        m_cmbTitleHelp.Focus();
                        return false;
                    }
                    return true;
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                    throw;
                }
            }
        }


        /// <summary>
        /// Identify if the UI has value which not match against the properties of document level
        /// </summary>
        /// <returns>True if the property value altered on UI level than that of current document workpaper properties</returns>
        private bool DoChangesExist()
        {
            // Stays false outside Integrated mode and when the comparison throws, because the
            // exception is only traced.
            bool bChanged = false;


            // since we didn't actually wrote it for standalone mode we don't want to save changes.
            using (FunctionTimer timer = new FunctionTimer())
            {
                try
                {
                    // Stand-alone mode only shows read-only labels, so it never reports changes.
                    if (Globals.ThisDocument.KTWorkpaperMode == WorkpaperMode.Integrated)
                    {
                        // Any single difference marks the control dirty. Title help is only
                        // compared while an item is selected, and the tags are compared through
                        // CollectionUtils.IsEquivalentArrayLists.
                        bChanged = (
m_cmbWPType.Text != m_WorkpaperPropertiesBL.WorkpaperType ||
        m_txtWPDescription.Text != m_WorkpaperPropertiesBL.WorkpaperDescription ||
        this.IndustryType != m_WorkpaperPropertiesBL.IndustryType ||
        this.EngagementType != m_WorkpaperPropertiesBL.EngagementType ||
        m_cmbWPSource.Text != m_WorkpaperPropertiesBL.WorkpaperSource ||
        (m_cmbTitleHelp.SelectedItem != null && m_cmbTitleHelp.SelectedItem.ToString() != m_WorkpaperPropertiesBL.TitleHelp) ||
        m_txtPrimaryKnowledgeCoachWorkpaper.Text != m_WorkpaperPropertiesBL.PrimaryKnowledgeCoachWorkpaper ||
        !CollectionUtils.IsEquivalentArrayLists(m_arrKnowledgeCoachTags, m_WorkpaperPropertiesBL.KnowledgeCoachTags)

                            );
                    }
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                }
            }

            return bChanged;
        }

        /// <summary>
        /// Refresh template version data from add-in BL
        /// </summary>

        private void RefreshTemplateVersion()
        {
            try
            {
                // Both queries use the document's full name and the same three metadata values; a
                // failure is only traced, so UseModeUI still runs with whatever the business
                // object holds.
                Galdalin.Engagement.DataAccess.DBAccessMgr dbAccessMgr = new Galdalin.Engagement.DataAccess.DBAccessMgr();

                m_WorkpaperPropertiesBL.LatestTemplateVersion = dbAccessMgr.DiscoverLatestTemplate(Globals.ThisDocument.FullName, WorkpaperDAInstance.WorkpaperMetaData.STTitleLicenseGUID, WorkpaperDAInstance.WorkpaperMetaData.STWPTemplateGUID, WorkpaperDAInstance.WorkpaperMetaData.STTitleReleaseDate);
                m_WorkpaperPropertiesBL.WorkpaperTemplateVersion = dbAccessMgr.DiscoverTemplate(Globals.ThisDocument.FullName, WorkpaperDAInstance.WorkpaperMetaData.STTitleLicenseGUID, WorkpaperDAInstance.WorkpaperMetaData.STWPTemplateGUID, WorkpaperDAInstance.WorkpaperMetaData.STTitleReleaseDate);
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        #endregion //private Methods
        /// <summary>
        /// Mirrors the tags in m_lbKnowledgeCoachTags; Apply saves this list and DoChangesExist
        /// compares it, not the list box items.
        /// </summary>
        private ArrayList m_arrKnowledgeCoachTags = new ArrayList();


        private void m_btnKnowledgeCoachTagDelete_Click(object sender, EventArgs e)
        {
            using (FunctionTimer timer = new FunctionTimer())
            {
                try
                {
                    // After the selected item is removed, the ArrayList is rebuilt from the list
                    // box so both keep the same content and order.
                    this.m_lbKnowledgeCoachTags.Items.Remove(this.m_lbKnowledgeCoachTags.SelectedItem);
                    m_arrKnowledgeCoachTags.Clear();
                    foreach (string str in this.m_lbKnowledgeCoachTags.Items)
                        m_arrKnowledgeCoachTags.Add(str);
                    // Clearing the selection raises SelectedIndexChanged, which disables the
                    // Delete button until another tag is chosen.
                    this.m_lbKnowledgeCoachTags.SelectedIndex = -1;
                    //Identify if changes done to the UI and set dirty flag for save button
                    ChangesExist = DoChangesExist();
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                }
            }
        }

        private void m_btnKnowledgeCoachTagAdd_Click(object sender, EventArgs e)
        {
            using (FunctionTimer timer = new FunctionTimer())
            {
                try
                {
                    // The text is added exactly as typed to both lists, so a repeated tag appears
                    // twice in each.
                    this.m_lbKnowledgeCoachTags.Items.Add(this.m_txtKnowledgeCoachTag.Text);
                    this.m_arrKnowledgeCoachTags.Add(this.m_txtKnowledgeCoachTag.Text);
                    // Something_Changed then recomputes the same state again, unless
                    // initialization is running.
                    ChangesExist = DoChangesExist();
                    Something_Changed(sender, e);

                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                }
            }
        }

        private void m_txtKnowledgeCoachTag_Validated(object sender, EventArgs e)
        {
            using (FunctionTimer timer = new FunctionTimer())
            {
                try
                {
                    // Runs only when the text box passes validation on losing focus; an empty or
                    // null text disables the Add button.
                    if ( string.IsNullOrEmpty(this.m_txtKnowledgeCoachTag.Text))
                    {
                         this.m_btnKnowledgeCoachTagAdd.Enabled = false;
                    }
                    else
                    {
                        this.m_btnKnowledgeCoachTagAdd.Enabled = true;
                    }
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                }
            }
        }

        private void m_lbKnowledgeCoachTags_SelectedIndexChanged(object sender, EventArgs e)
        {


            using (FunctionTimer timer = new FunctionTimer())
            {
                try
                {
                    // The Delete button is enabled only while a tag is selected.
                    if (this.m_lbKnowledgeCoachTags.SelectedIndex == -1)
                    {
                        this.m_btnKnowledgeCoachTagDelete.Enabled = false;
                    }
                    else
                    {
                        this.m_btnKnowledgeCoachTagDelete.Enabled = true;
                    }
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                }
            }
        }
    }
}
