/*
 * Lets the user pick an industry title version and then a set of workpapers from that title's
 * catalog to insert into a binder, and runs the insertion on a background worker. Titles come from
 * the content library, filtered by the licence, and fill a list box whose rows match
 * m_TempTitleList index for index; choosing a title loads the catalog into m_cLWpDefnList, expands
 * multi-binding templates, flags entries already in the binder and rebuilds a grouped, checkable
 * tree. The BeforeCheck handler refuses node changes by licence, binder and binding rules, and the
 * AfterCheck handler opens the association dialogs and records picks so that rebuilds for search
 * or filter keep them. On OK the checked nodes become m_SelectedWorkPaperList, the chosen title is
 * saved as the binder's default in a per-user XML file, and the LongProcess delegate runs on the
 * worker, whose result closes the dialog through the OK or Cancel button. LongProcess must be set
 * before OK is pressed.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Forms;
using System.Xml.Linq;

using Galdalin.CommonControls;
using Galdalin.CommonLibrary;
using Galdalin.CommonLibrary.Tracing;
using Galdalin.KnowledgeCoach.ContentLibrary;
using Galdalin.KnowledgeCoach.DataModel;
using Galdalin.KnowledgeCoach.Interface;
using Galdalin.KnowledgeCoach.PersistentBDS;

namespace Galdalin.KnowledgeCoach.Services.UI
{
    /// <summary>
    /// This form will be used for adding new workpapers into the binder.
    /// Here user will see list of workpapers what can be inserted into binder with descriptions.
    /// </summary>
    public class CreateNewWorkpapersForm : System.Windows.Forms.Form
    {
    #region Global Objects

        /// <summary>
        /// Win32 import that returns the window's system menu; with revert false it returns the
        /// menu in use, so CloseEnabled can modify it.
        /// </summary>
        [DllImport("user32")]
        private static extern IntPtr GetSystemMenu(IntPtr hWnd, bool revert);

        /// <summary>
        /// Win32 import that enables or greys a menu item; CloseEnabled passes SC_CLOSE as the item
        /// and MF_ENABLED or MF_GREYED as the flag, so the item is found by its command rather than
        /// by its position.
        /// </summary>
        [DllImport("user32")]
        private static extern int EnableMenuItem(IntPtr hWndMenu, int itemID, int enable);

        /// <summary>
        /// Command identifier of the window menu's Close item, the only item CloseEnabled changes.
        /// </summary>
        private const int SC_CLOSE = 0xf060;
        /// <summary>
        /// Flag values for EnableMenuItem: MF_ENABLED restores the Close item and MF_GREYED
        /// disables and dims it.
        /// </summary>
        private const int MF_ENABLED = 0x00000000;
        private const int MF_GREYED  = 0x00000001;


        /// <summary>
        /// Delegate with the BeforeCheck handler's signature, used to post TreeView_NodeCheck
        /// through BeginInvoke after a double click.
        /// </summary>
        private delegate void TreeHandler(object obj, TreeViewCancelEventArgs e);
        /// <summary>
        /// Set by TreeView_MouseDown on a second click; while true, TreeView_NodeCheck cancels
        /// every check change and TreeView_BeforeExpand cancels expand and collapse. Expand All and
        /// Collapse All reset it.
        /// </summary>
        private bool isNodeDoubleClicked = false;
        /// <summary>
        /// While true, a programmatic check change of a group node (TreeViewAction.Unknown) is
        /// pushed down to its children by TreeView_NodeCheck; otherwise only user-initiated group
        /// changes cascade. The Alt+E and Alt+R shortcuts and the cascade itself raise it.
        /// </summary>
        private bool isRootNodeChecked = false;

        /// <summary>
        /// Reference-tag keys of checked workpaper nodes, maintained by TreeView_NodeAfterCheck; a
        /// title change empties it because the keys belong to the old catalog.
        /// </summary>
        private List<string> AllSelectedRefTags = new List<string>();

        /// <summary>
        /// When false, TreeView_NodeAfterCheck only refreshes the node's caption and skips the
        /// dialogs and bookkeeping; PopulateTreeView clears it while restoring remembered checks.
        /// </summary>
        private bool RunNodeCheckEvent = true;
        /// <summary>
        /// Delegate run on the background worker to do the insertion; supplied by the caller
        /// through LongProcess.
        /// </summary>
        private LongBackProcess m_longProcess = null;

        //Selected Workpapers List
        private BaseWorkpaperDefinitionList m_SelectedWorkPaperList = new BaseWorkpaperDefinitionList();
        /// <summary>
        /// Target binder; its ID keys every data-binding query, and its TitleId is set to the
        /// chosen title just before the selected list is built.
        /// </summary>
        private BinderInfo m_BinderInfo = null;
        /// <summary>
        /// Licence parsed from the constructor's XML; it decides which titles are listed, whether
        /// unreleased titles may be used, and whether extended-title workpapers may be checked.
        /// </summary>
        private KCLicense m_Licence = null;
        /// <summary>
        /// ID of the title whose workpapers are loaded, trimmed; empty until the first title is
        /// chosen, so the first selection loads.
        /// </summary>
        private string m_SelectedTitleID = string.Empty;
        /// <summary>
        /// Primary title version of the selected title's family within this binder. When it differs
        /// from the selected title and both are in one family, interdependent and core workpapers
        /// are greyed and refused.
        /// </summary>
        private BaseTitleVersionData m_SelectedTitlePTV = null;
        /// <summary>
        /// Set while a group node cascades to its children, so TreeView_NodeCheck refuses
        /// unavailable children silently instead of showing one association dialog per child.
        /// </summary>
        private bool m_skipAssociationMessage = false;

        /// <summary>
        /// Raw licence XML, kept because the background process takes it in this form.
        /// </summary>
        private string m_LicenceXML = string.Empty;
        /// <summary>
        /// Workpaper catalog for the selected title after expansion and binder flags;
        /// PopulateTreeView builds the tree from it, and each workpaper node's Tag is one of its
        /// entries.
        /// </summary>
        BaseWorkpaperDefinitionList m_cLWpDefnList = null;

        /// <summary>
        /// Usable, non-base title versions, newest year first; the source list for title searches
        /// and family checks.
        /// </summary>
        List<BaseTitleVersionData> m_TitleList;
        /// <summary>
        /// Titles shown in the list box, in the same order as its items; SelectedTitleVerion and
        /// ValidateSelection index it by the list box's SelectedIndex, so the two are rebuilt
        /// together.
        /// </summary>
        List<BaseTitleVersionData> m_TempTitleList;
        /// <summary>
        /// Last title chosen; SetIndustryTitleVersion keeps it in the list even when a search would
        /// filter it out, and null makes it fall back to the saved default.
        /// </summary>
        BaseTitleVersionData m_SelectedTitle = null;
        #endregion Global Objects
        /// <summary>
        /// Owning service; used for the compatibility check before insertion starts.
        /// </summary>
        BinderServices m_OwnerObject;
    #region Constructors

        /// <summary>
        /// Consturctor of CreateNewWorkpapersForm.
        /// It will initialize all controls on the form 
        /// also will localize the control text.
        /// </summary>
        public CreateNewWorkpapersForm(BinderInfo binderInfo, BinderServices ownerObject, string licenceXML)
        {
            // Any failure while building the form or parsing the licence is logged and not
            // rethrown, leaving the later fields at their defaults.
            using (FunctionTimer timer = new FunctionTimer())
            {
                try
                {
                    InitializeComponent();
                    SetControlTextAndImage();

                    // Designer placeholder texts are blanked until a node or title is chosen.
                    labelWpDescription.Text = string.Empty;
                    labelWpName.Text = string.Empty;
                    progressTextBox.Text = string.Empty;

                    this.m_BinderInfo = binderInfo;
                    // The progress bar stays hidden until OK starts the background work.
                    this.toolStripProgressBar1.Visible = false;
                    this.m_OwnerObject = ownerObject;

                    this.m_LicenceXML = licenceXML;
                    // LoadTitles reads the parsed licence during Load, so it has to exist before
                    // the form is shown.
                    this.m_Licence = new KCLicense();
                    this.m_Licence.Deserialize(this.m_LicenceXML);
                }
                catch (Exception err)
                {
                    GaldalinTrace.WriteException(err);
                }
            }
        }

    #endregion Constructors

    #region Properties

        /// <summary>
        /// Greys or restores the Close command on the window menu through Win32; setting it reads
        /// Handle, so it acts on the live window. Used to stop the dialog being closed while the
        /// worker runs.
        /// </summary>
        public bool CloseEnabled
        {
            get
            { return closeBoxEnabled; }
            set
            {
                EnableMenuItem(GetSystemMenu(this.Handle, false), SC_CLOSE, value == true ? MF_ENABLED : MF_GREYED);
                closeBoxEnabled = value;
            }
        }
        /// <summary>
        /// Holds the last value set, since the menu state itself is not read back.
        /// </summary>
        private bool closeBoxEnabled = true;

        /// <summary>
        /// Getter of Selected Title Name.
        /// </summary>
        public string TitleName
        {
            get 
            {
                // Null when no title is listed, through the null-conditional access.
                return this.SelectedTitleVerion?.Name;
            }
        }

        /// <summary>
        /// Maps the list box selection to its title through m_TempTitleList. With no selection it
        /// falls back to the first listed title, and with an empty list it returns null. Example:
        /// three titles listed and SelectedIndex -1 gives the first; SelectedIndex 2 gives the
        /// third.
        /// </summary>
        public BaseTitleVersionData SelectedTitleVerion
        {
            get 
            {
                // The count comparison keeps the index within m_TempTitleList.
                if (m_TempTitleList.Count > industryComboBox.SelectedIndex && industryComboBox.SelectedIndex != -1)
                {
                    return m_TempTitleList[industryComboBox.SelectedIndex];
                }
                else if (m_TempTitleList.Count > 0)
                {
                    return m_TempTitleList[0];
                }
                return null;
            }
        }

        /// <summary>
        /// Getter of Title Combo Selected Value (TitleID).
        /// </summary>
        public string TitleID
        {
            get { return this.m_SelectedTitleID; }
        }

        /// <summary>
        /// Getter of Selected Workpaper List.
        /// </summary>
        public BaseWorkpaperDefinitionList SelectedWorkPaperList
        {
            get { return this.m_SelectedWorkPaperList; }
        }

        /// <summary>
        /// Must be assigned before OK is pressed, because buttonOK_Click passes it to the worker
        /// and DoWork invokes it.
        /// </summary>
        public LongBackProcess LongProcess
        {
            get { return m_longProcess; }
            set { m_longProcess = value; }
        }

    #endregion Properties

    #region Form Events

        /// <summary>
        /// Form creation event. called after contrustor.
        /// </summary>
        /// <param name="sender">
        /// Object of event handler.
        /// </param>
        /// <param name="e">
        /// an object of <seealso cref="EventArgs"/>.
        /// </param>
        private void formEvents_Load(object sender, EventArgs e)
        {
            using (FunctionTimer timer = new FunctionTimer())
            {
                try
                {
                    // Images are keyed by render-type names so that a node's ImageKey, set from
                    // WorkpaperRenderType.ToString() in PopulateTreeView, finds its icon; MainNode
                    // is the group-node icon.
                    smallIconImageList.Images.Add(WorkpaperRenderType.WORD.ToString(), (ResourceHelper.GetImage("KC_workpapers_word")));
                    smallIconImageList.Images.Add(WorkpaperRenderType.EXCEL.ToString(), (ResourceHelper.GetImage("KC_workpapers_excel")));
                    smallIconImageList.Images.Add("MainNode", (ResourceHelper.GetImage("KC_MainNode")));

                    // The title search filters the list box; the workpaper search rebuilds the
                    // tree.
                    this.searchBox1.OnSearchClearClick += new SearchClearClickEvent(Search1_SearchClearClick);
                    this.searchBox1.OnTextChanged += new TextChangedEvent(Search1_TextChanged);

                    this.searchBox2.OnSearchClearClick += new SearchClearClickEvent(Search2_SearchClearClick);
                    this.searchBox2.OnTextChanged += new TextChangedEvent(Search2_TextChanged);

                    // LoadTitles depends on the licence parsed in the constructor.
                    LoadTitles();

                    if (industryComboBox.Items.Count > 0)
                    {
                        // Prefers the title saved for this binder or derived from its workpapers;
                        // assigning the list box Text selects the matching item, which raises
                        // SelectedIndexChanged and loads the workpapers.
                        BaseTitleVersionData defaultTitle = GetTitleDefaultValue();
                        if (defaultTitle != null && industryComboBox.Items.Contains(defaultTitle.ShortNameDisplay))
                        {
                            industryComboBox.Text = defaultTitle.ShortNameDisplay;
                        }
                        else
                        {
                            // Otherwise the first title, the newest by year, is chosen, which also
                            // loads its workpapers.
                            industryComboBox.SelectedIndex = 0;
                        }
                        
                        labelWpDescription.Text = ResourceHelper.GetString("Msg_DefaultWPDescription");
                    }
                    else
                    {
                        // With no usable titles the user is told and the tree stays empty.
                        MessageBox.Show(ResourceHelper.GetString("Msg_NoContent"),
                            ResourceHelper.GetString("Msg_Galdalin_engagement"),
                            MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }

                    // Remembered so later title searches keep this title visible.
                    m_SelectedTitle = this.SelectedTitleVerion;
                }
                catch (Exception ee)
                {
                    GaldalinTrace.WriteException(ee);
                }
            }
        }

        /// <summary>
        /// This the index change event of Industry Version combo.
        /// It loads the Workpapers based upon combo value.
        /// For default selection it takes lastly updated title ID from local DB.
        /// </summary>
        private void industryComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                string primaryTitleId = string.Empty;
               
                // Work is done only when the resolved title ID changes, so re-selecting the same
                // title, or a list rebuild that lands on it again, keeps the tree and its checks.
                if (!m_SelectedTitleID.Equals(SelectedTitleVerion.ID))
                {
                    // Remembered checks and the search text belong to the previous title's catalog
                    // and are dropped.
                    AllSelectedRefTags.Clear();
                    searchBox2.Text = string.Empty;

                    m_SelectedTitleID = SelectedTitleVerion.ID.Trim();

                    // Finds which title of the family is primary in this binder; an empty answer
                    // means the chosen title itself. The result feeds the version-mismatch rule in
                    // TreeView_NodeCheck and PopulateTreeView.
                    primaryTitleId = BinderServices.GetPrimaryTitleAmongTitleFamily(m_BinderInfo.ID, m_SelectedTitleID);
                    if (primaryTitleId == string.Empty)
                    {
                        primaryTitleId = m_SelectedTitleID;
                    }
                    m_SelectedTitlePTV = ContentLibrary.ContentLibrary.GetTitleVersion(primaryTitleId);
                        
                    // LoadWorkpapers runs first because PopulateTreeView builds the tree from the
                    // catalog it fills.
                    LoadWorkpapers();
                    PopulateTreeView();

                    // OK is enabled only when the new tree has an insertable checked node.
                    buttonOK.Enabled = GetEnabledDisabledOK();

                    m_SelectedTitle = this.SelectedTitleVerion;
                }
            }
            catch (Exception ee)
            {
                GaldalinTrace.WriteException(ee);
            }
        }

        /// <summary>
        /// Help icon on title bar. called when user clicks on help on title bar.
        /// Help content for this form need to be displayed.
        /// </summary>
        private void formEvents_HelpRequested(object sender, HelpEventArgs e)
        {
            try
            {
                HelpManager.DisplayHelp("NEW_KC_WORKPAPER");
            }
            catch (Exception ex)
            {
                // Help failures are logged and then rethrown to the caller.
                GaldalinTrace.WriteException(ex);
                throw ex;
            }
        }

        /// <summary>
        /// It is OK button event handler.
        /// When user clicks on OK button means user has seleced atleast one workpaper.
        /// Fill the SelectedWorkpaperList, only selected workpapers will be added into the list.
        /// This list will be access from outside the form, where ever needed.
        /// </summary>
        /// <param name="sender">
        /// Object of event handler.
        /// </param>
        /// <param name="e">
        /// an object of <seealso cref="EventArgs"/>.
        /// </param>
        private void buttonOK_Click(object sender, EventArgs e)
        {
            using (FunctionTimer timer = new FunctionTimer())
            {
                try
                {
                    Button pButton = sender as Button;
                    bool isBusinessRuleValidated = true;

                    // The body runs only when the worker is idle and OK has no DialogResult yet.
                    // RunWorkerCompleted sets DialogResult and clicks OK again; that second click
                    // skips this block and the button's DialogResult closes the dialog.
                    if (!this.backgroundProgressWorker.IsBusy && pButton.DialogResult == DialogResult.None)
                    {
                        // Refuses when the highlighted list item no longer matches the loaded
                        // title.
                        if (!ValidateSelection())
                        {
                            return;
                        }
                        
                        // GetSelectedWorkpaperList reads only nodes present in the tree, and the
                        // tree is filtered by this search text.
                        searchBox2.Text = string.Empty;

                        // AddWorkpapersToList stamps each new workpaper with this TitleId, so it
                        // is set before the list is gathered.
                        m_BinderInfo.TitleId = TitleID;

                        // Without the right to insert unreleased content, only a title with ACTIVE
                        // status may be used; a null title also fails.
                        if (!m_Licence.CanUserInsertUnReleased)
                        {
                            BaseTitleVersionData titleData = this.SelectedTitleVerion;

                            isBusinessRuleValidated = titleData != null && titleData.Status == TitleStatus.ACTIVE;
                            if (!isBusinessRuleValidated)
                            {
                                MessageBox.Show(ResourceHelper.GetString("Msg_NoRightToCreateFromUnreleasedTitle"),
                                                    ResourceHelper.GetString("Msg_Galdalin_engagement"),
                                                    MessageBoxButtons.OK, MessageBoxIcon.Error);
                            }
                        }

                        // The list is gathered only when the licence rule passed.
                        if (isBusinessRuleValidated && GetSelectedWorkpaperList(ref m_SelectedWorkPaperList))
                        {
                            // The first workpapers from a title the binder has not used yet need
                            // that title's default data created before insertion.
                            if (m_SelectedWorkPaperList.Count > 0 &&
                                !ClientServices.IsWorkpaperExistsFromTitle(m_BinderInfo.ID, m_SelectedTitleID))
                            {
                                ClientServices.CreateDefaultDataForTitleInBinder(m_BinderInfo.ID, m_SelectedTitleID);
                            }

                            // A failed compatibility check stops here with the dialog still open
                            // and the selection intact.
                            if (!m_OwnerObject.DoCompatibilityCheck(m_BinderInfo.ID, m_BinderInfo.Path, m_SelectedWorkPaperList, true, null))
                            {
                                return;
                            }
                            
                            // Saves the title as this binder's default for the next time the form
                            // opens.
                            SetTitleDefaultValue(m_SelectedTitleID);

                            // Locks the form while the worker runs: no Cancel, OK, close command
                            // or title change. RunWorkerCompleted re-enables only OK, because the
                            // dialog then closes.
                            this.toolStripProgressBar1.Visible = true;
                            this.UseWaitCursor = true;
                            this.buttonCancel.Enabled = false;
                            this.buttonOK.Enabled = false;
                            this.CloseEnabled = false;
                            industryComboBox.Enabled = false;

                            // Do Back Ground Progress Palying 
                            {
                                // The worker receives the binder and the delegate; the workpaper
                                // list itself is read from SelectedWorkPaperList in DoWork.
                                BackWorkerArgumentObjects args = new BackWorkerArgumentObjects();
                                args.m_binderInfo = m_BinderInfo;
                                args.m_longProcess = LongProcess;
                                this.backgroundProgressWorker.RunWorkerAsync(args);
                            }
                        }
                    }
                }
                catch (Exception ee)
                {
                    // Any failure before the worker starts restores the controls so the user can
                    // try again.
                    UseWaitCursor = false;
                    buttonCancel.Enabled = true;
                    buttonOK.Enabled = true;
                    CloseEnabled = true;
                    industryComboBox.Enabled = true;

                    GaldalinTrace.WriteException(ee);
                }
            }
        }

        /// <summary>
        /// It is Cancel button event handler.
        /// When user clicks on Cancel, user has not selected workpapers.
        /// </summary>
        /// <param name="sender">
        /// Object of event handler.
        /// </param>
        /// <param name="e">
        /// an object of <seealso cref="EventArgs"/>.
        /// </param>
        private void buttonCancel_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// This is Help button event handler.
        /// Content for "NEW_KC_WORKPAPER" is shown.
        /// </summary>
        /// <param name="sender">
        /// Object of event handler.
        /// </param>
        /// <param name="e">
        /// an object of <seealso cref="EventArgs"/>.
        /// </param>
        private void buttonHelp_Click(object sender, EventArgs e)
        {
            try
            {
                // Shows the same help topic as the title-bar help request.
                HelpManager.DisplayHelp("NEW_KC_WORKPAPER");
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                throw ex;
            }
        }

        /// <summary>
        /// This is Indipendent Workpaper chkbox checked change event handler.
        /// By unchecking this chkbox all disabled workpapers will be visible in tree view.
        /// All disabled workpapers are dependent on other parent workpapers.
        /// </summary>
        /// <param name="sender">
        /// Object of event handler.
        /// </param>
        /// <param name="e">
        /// an object of <seealso cref="EventArgs"/>.
        /// </param>
        private void chkShowOnlyIndependentWp_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                // Rebuilding applies or removes the filter for interdependent and core workpapers;
                // remembered checks are restored by PopulateTreeView.
                PopulateTreeView();
                this.buttonOK.Enabled = GetEnabledDisabledOK();
            }
            catch (Exception ee)
            {
                GaldalinTrace.WriteException(ee);
            }
        }

    #endregion Form Events

    #region Control Events

        /// <summary>
        /// Tree Node BeforeCheck event handler.
        /// Fires before tree node is checked.
        /// </summary>
        /// <param name="sender">Object which fires event.
        ///  In this case TreeView</param>
        /// <param name="e">an object of <see cref="TreeViewCancelEventArgs"/></param>
        private void TreeView_NodeCheck(object sender, TreeViewCancelEventArgs e)
        {
            try
            {
                // Runs for user clicks and for every programmatic Checked assignment;
                // e.Node.Checked still holds the old state here, and setting Cancel keeps it. A
                // pending double click or a running worker refuses every change.
                if (isNodeDoubleClicked || this.backgroundProgressWorker.IsBusy)
                {
                    e.Cancel = true;
                    return;
                }

                BaseWorkpaperDefinition nodeDefinitionPs = null;

                // Workpaper nodes carry their definition in Tag; group nodes have no Tag. A Tag of
                // another type is refused.
                if (e.Node.Tag != null)
                {
                    nodeDefinitionPs = e.Node.Tag as BaseWorkpaperDefinition;

                    if (nodeDefinitionPs == null)
                    {
                        GaldalinTrace.WriteLine("Warning !!! Workpaper defination object is NULL");
                        e.Cancel = true;
                        return;
                    }
                }

                // Group node: a user click, or a programmatic change made while isRootNodeChecked
                // is set, copies the new state to each child. Each child assignment raises this
                // handler again, so unavailable children refuse on their own. Example: a group
                // with one core child and two free children, clicked while unchecked, ends with
                // the free children checked and the core child's change cancelled.
                if (nodeDefinitionPs == null && e.Node.Nodes.Count > 0)
                {
                    if ((e.Action == TreeViewAction.Unknown && isRootNodeChecked) || e.Action != TreeViewAction.Unknown)
                    {
                        this.isRootNodeChecked = true;

                        // Suppresses association dialogs for children refused during the cascade.
                        this.m_skipAssociationMessage = true;
                        try
                        {
                            foreach (TreeNode n in e.Node.Nodes)
                            {
                                // !e.Node.Checked is the group's new state, because BeforeCheck
                                // sees the old one.
                                n.Checked = !e.Node.Checked;
                            }
                        }
                        catch
                        {
                            throw;
                        }
                        finally
                        {
                            this.m_skipAssociationMessage = false;
                        }

                        this.isRootNodeChecked = false;

                        // Selecting the group shows its name and the default description in the
                        // details panel.
                        this.tvwWorkPapers.SelectedNode = e.Node;

                        this.isRootNodeChecked = false;
                        return;
                    }
                }

                // Core and in-binder workpapers are refused in both directions, so they keep the
                // checked state PopulateTreeView gave them.
                if (nodeDefinitionPs != null)
                {
                    if (nodeDefinitionPs.IsCoreWorkpaper)
                    {
                        GaldalinTrace.WriteLine("Warning !!! Workpaper is core workpaper");
                        e.Cancel = true;
                        return;
                    }

                    if (nodeDefinitionPs.IsExistingInBinder)
                    {
                        GaldalinTrace.WriteLine("Warning !!! Workpaper already exists in binder");
                        e.Cancel = true;
                        return;
                    }

                    // A workpaper without binding info cannot be inserted. When
                    // ExtendedTitleIDsForLicenseCheck is set, the licence must cover at least one
                    // of those titles.
                    if (nodeDefinitionPs.DataBindingInfo == null)
                    {
                        GaldalinTrace.WriteLine("Warning !!! Data binding info for workpaper is NULL.");
                        e.Cancel = true;
                        return;
                    }
                    else if (!string.IsNullOrEmpty(nodeDefinitionPs.ExtendedTitleIDsForLicenseCheck) &&
                        !Factory.GetLicenceCheck().CheckIfAnyTitleHasKBALicense(this.m_Licence, nodeDefinitionPs.ExtendedTitleIDsForLicenseCheck, true))
                    {
                        e.Cancel = true;
                        return;
                    }
                    else if (m_SelectedTitlePTV != null &&
                             m_SelectedTitlePTV.ID.Trim().ToUpper() != m_SelectedTitleID.Trim().ToUpper() &&
                             ContentLibrary.ContentLibrary.IsTitleVersionFromSameFamily(m_SelectedTitlePTV.ID, m_SelectedTitleID, m_TitleList) &&
                            (nodeDefinitionPs.IsInterdependentWorkpaper || nodeDefinitionPs.IsCoreWorkpaper))
                    {
                        MessageBox.Show(ResourceHelper.GetString("Msg_NewWp_VersionMissmatch"),
                            ResourceHelper.GetString("Msg_Galdalin_engagement"),
                            MessageBoxButtons.OK, MessageBoxIcon.Information);
                        GaldalinTrace.WriteLine("Warning !!! Interdependent workpaper should be from same version.");
                        e.Cancel = true;
                        return;
                    }

                    // Workpapers tied to a major container list need a free binding in that list,
                    // looked up by "REFTAG|KEY"; if the list is missing, empty or fully used, the
                    // change is refused.
                    if (nodeDefinitionPs.MajorContainerListTypeID != 0)
                    {
                        WorkpaperDataBindingInfoList mcList = ClientServices.GetMajorContainerListDataBindings(this.m_SelectedTitleID,
                            this.m_BinderInfo.ID, "PRIMARYMAJORCONTAINERLIST", nodeDefinitionPs.ReferenceTag + "|" + nodeDefinitionPs.DataBindingInfo.DataBindingKey);

                        if (mcList == null || mcList.Count == 0 || mcList.IsAllBindingUsed())
                        {
                            if (!m_skipAssociationMessage)
                            {
                                MCAssociationMessage messageBox = new MCAssociationMessage();
                                messageBox.ShowDialog();
                            }
                            e.Cancel = true;
                            return;
                        }
                    }

                    // Binding type 4 needs nothing more; type 0 needs a non-blank key; any other
                    // type with no key needs at least one customized binding that is not yet used.
                    switch (nodeDefinitionPs.DataBindingInfo.DataBindingTypeID)
                    {
                        case 4:
                            break;
                        case 0:
                            {
                                if (nodeDefinitionPs.DataBindingInfo.DataBindingKey.Trim() == string.Empty)
                                {
                                    GaldalinTrace.WriteLine("Warning Data binding Key is BLANK");
                                    e.Cancel = true;
                                    return;
                                }
                                break;
                            }
                        default:
                            // !e.Node.Checked means the node is about to become checked;
                            // unchecking is not refused by this branch.
                            if (!e.Node.Checked && string.IsNullOrEmpty(nodeDefinitionPs.DataBindingInfo.DataBindingKey))
                            {
                                WorkpaperDataBindingInfoList dataBindings = ClientServices.GetDataBindings(this.m_SelectedTitleID,
                                    this.m_BinderInfo.ID, nodeDefinitionPs.DataBindingInfo.MajorContainerList, nodeDefinitionPs.ReferenceTag);

                                WorkpaperDataBindingInfoList customBindingList = new WorkpaperDataBindingInfoList();
                                foreach (DataBindingInfoForUI dbi in dataBindings)
                                {
                                    // Only customized bindings count toward the association check.
                                    if (dbi.IsCustomized)
                                        customBindingList.Add(dbi);
                                }

                                if (customBindingList == null || customBindingList.Count == 0 || customBindingList.IsAllBindingUsed())
                                {
                                    if (!m_skipAssociationMessage)
                                    {
                                        AssociationMessage messageBox = new AssociationMessage();
                                        messageBox.ShowDialog();
                                    }
                                    e.Cancel = true;
                                }
                            }

                            break;
                    }
                }
            }
            catch (Exception ee)
            {
                // Errors are logged; unless Cancel was already set, the change goes ahead.
                GaldalinTrace.WriteException(ee);
            }
        }


        /// <summary>
        /// Tree Node double click event handler.
        /// Runs the BeforeCheck handler for the double clicked node.
        /// </summary>
        /// <param name="sender">Object which fires event.
        ///  In this case TreeView</param>
        /// <param name="e">an object of <see cref="TreeNodeMouseClickEventArgs"/></param>
        private void TreeView_NodeMouseDoubleClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            try
            {
                // Posts TreeView_NodeCheck for the clicked node through BeginInvoke, so it runs
                // after the current mouse messages are handled, with a ByMouse action and Cancel
                // preset to true.
                TreeHandler updateTreeNodeHandler = new TreeHandler(this.TreeView_NodeCheck);
                TreeViewCancelEventArgs tursaArgs = new TreeViewCancelEventArgs(e.Node, true, TreeViewAction.ByMouse);

                // A core workpaper not yet in the binder is set to checked; the assignment passes
                // through the BeforeCheck rules like any other.
                if (e.Node.Tag != null && (e.Node.Tag as BaseWorkpaperDefinition).IsCoreWorkpaper && !(e.Node.Tag as BaseWorkpaperDefinition).IsExistingInBinder)
                {
                    e.Node.Checked = true;
                }

                this.tvwWorkPapers.BeginInvoke(updateTreeNodeHandler, new Object[] { (object)sender, (object)tursaArgs });
            }
            catch (Exception ee)
            {
                GaldalinTrace.WriteException(ee);
            }
        }

        /// <summary>
        /// Tree ChangedSelectedNode event handler.
        /// Fires after tree node is changed.
        /// </summary>
        /// <param name="sender">Object which fires event.
        ///  In this case TreeView</param>
        /// <param name="e">an object of <see cref="TreeViewEventArgs"/></param>
        private void TreeView_SelectedNodeChanged(object sender, TreeViewEventArgs e)
        {
                //Label Change description corresponding to workpaper.
            try
            {
                // Both labels are cleared first so a failure below leaves them empty rather than
                // showing the previous node.
                labelWpName.Text = labelWpDescription.Text = string.Empty;
                BaseWorkpaperDefinition oWorkpaperDefinition = (BaseWorkpaperDefinition)e.Node.Tag;

                // Group nodes have a null Tag and show their name with the default description.
                labelWpName.Text = ResourceHelper.GetString("Cntl_NewWp_TreeNode_Name") + Environment.NewLine + e.Node.Text;
                

                if (oWorkpaperDefinition != null)
                {
                    labelWpDescription.Text = ResourceHelper.GetString("Cntl_NewWp_TreeNode_Desc") + Environment.NewLine + oWorkpaperDefinition.Description;
                    // Adds the single-instance note for a workpaper already in the binder whose
                    // binding type is 0, or type 1 with a key; && binds tighter than ||, so the
                    // key test applies only to type 1.
                    if (oWorkpaperDefinition.IsExistingInBinder &&
                        (oWorkpaperDefinition.DataBindingInfo.DataBindingTypeID == 0 ||
                         oWorkpaperDefinition.DataBindingInfo.DataBindingTypeID == 1 && oWorkpaperDefinition.DataBindingInfo.DataBindingKey != string.Empty))
                    {
                        labelWpDescription.Text += Environment.NewLine + Environment.NewLine + ResourceHelper.GetString("Cntl_NewWp_TreeNode_Note") + Environment.NewLine + ResourceHelper.GetString("Msg_SingleInstanceWp");
                    }
                }
                else
                {
                    labelWpDescription.Text = Environment.NewLine + ResourceHelper.GetString("Msg_DefaultWPDescription");
                }
            }
            catch(Exception ee)
            {
                    GaldalinTrace.WriteException(ee);
            }
        }

        /// <summary>
        /// Tree Node AfterCheck event handler.
        /// Fires after tree node is checked.
        /// </summary>
        /// <param name="sender">Object which fires event.
        ///  In this case TreeView</param>
        /// <param name="e">an object of <see cref="TreeViewEventArgs"/></param>
        private void TreeView_NodeAfterCheck(object sender, TreeViewEventArgs e)
        {
                //Change check state for parent node accrding to child state and vice versa.
            try
            {
                // The new state is in e.Node.Checked. For workpaper nodes the handler runs the
                // association dialogs, keeps the group's check in step and updates the remembered
                // keys.
                if(e.Node.Tag != null)
                {
                    BaseWorkpaperDefinition oWorkpaperDefinition = e.Node.Tag as BaseWorkpaperDefinition;
                    // During PopulateTreeView's restore pass only the caption is refreshed, so
                    // dialogs are not reopened for choices already made.
                    if (!RunNodeCheckEvent)
                    {
                        SetAssociationWorkpaperName(oWorkpaperDefinition, e.Node);
                        return;
                    }
                    // Order matters: the major container step sets MajorContainerList, which the
                    // audit-area step receives as an argument and later binding queries read. Each
                    // step may cancel a dialog and uncheck the node; that re-enters this handler,
                    // which clears the node's selections, and the later steps then see it
                    // unchecked.
                    CheckForMajorContainerListBindingKey(oWorkpaperDefinition, e.Node);
                    CheckForDataBindingKey(oWorkpaperDefinition, e.Node);
                    CheckForAuditAreaForPS(this.m_BinderInfo.ID, this.m_SelectedTitleID, oWorkpaperDefinition.DataBindingInfo.MajorContainerList, oWorkpaperDefinition, e.Node);
                    // Only user actions update the parent; children changed by a cascade carry
                    // TreeViewAction.Unknown, which keeps the group from cascading again in the
                    // middle of its own loop.
                    if (e.Action != TreeViewAction.Unknown && e.Node.Parent != null && e.Node.Parent.Nodes.Count > 0)
                    {
                        // The group is checked only when all of its children are.
                        e.Node.Parent.Checked = IsAllChildNodesChecked(e.Node.Parent);
                    }

                    buttonOK.Enabled = GetEnabledDisabledOK();

                    // A checked node is remembered as "REFTAG|KEY" in upper case, and an unchecked
                    // node is forgotten. PopulateTreeView uses these keys to re-check nodes after
                    // the tree is rebuilt by a search or filter change.
                    string refTag = (oWorkpaperDefinition.ReferenceTag + "|" + oWorkpaperDefinition.DataBindingInfo.DataBindingKey).Trim().ToUpper();
                    if (e.Node.Checked)
                    {
                        this.AllSelectedRefTags.Add(refTag);
                    }
                    else
                    {
                        this.AllSelectedRefTags.RemoveAll(pred => pred == refTag);
                    }
                }

                // A checked group whose children are not all checked is unchecked again without
                // cascading. Example: the user checks a group of three and one child refuses; two
                // stay checked and the group returns to unchecked.
                if(e.Node.Tag == null && !IsAllChildNodesChecked(e.Node) && e.Node.Checked)
                {
                    e.Node.Checked = false;
                }
            }
            catch(Exception ee)
            {
                GaldalinTrace.WriteException(ee);
            }
        }

        /// <summary>
        /// Runs after a workpaper node's check changes. When checked, type 4 needs nothing, type 0
        /// is unchecked again if its key is blank, and any other type without a key opens
        /// ChooseDataBindingItem, where Cancel unchecks the node and the caption then shows the
        /// chosen bindings. When unchecked, the chosen data bindings are cleared so
        /// AddWorkpapersToList and the caption start fresh.
        /// </summary>
        private void CheckForDataBindingKey(BaseWorkpaperDefinition wpDefn, TreeNode treeNode)
        {
            try
            {
                if (wpDefn != null && wpDefn.DataBindingInfo != null && treeNode != null)
                {
                    if (treeNode.Checked)
                    {
                        switch (wpDefn.DataBindingInfo.DataBindingTypeID)
                        {
                            case 4:
                                break;
                            case 0:
                                {
                                    if (wpDefn.DataBindingInfo.DataBindingKey.Trim() == string.Empty)
                                    {
                                        treeNode.Checked = false;
                                    }
                                    break;
                                }
                            default:
                                {
                                    if (string.IsNullOrEmpty(wpDefn.DataBindingInfo.DataBindingKey))
                                    {
                                        ChooseDataBindingItem form = new ChooseDataBindingItem(this.m_SelectedTitleID, wpDefn, this.m_BinderInfo);
                                        if (form.ShowDialog() == System.Windows.Forms.DialogResult.Cancel)
                                        {
                                            treeNode.Checked = false;
                                        }
                                        // Runs even after Cancel; the unchecking has already
                                        // cleared the bindings, so the caption returns to the
                                        // node's Name.
                                        SetAssociationWorkpaperName(wpDefn, treeNode);
                                    }
                                    break;
                                }
                        }
                    }
                    else
                    {
                        wpDefn.SelectedDataBindings.Clear();
                    }
                }
            }
            catch (Exception ee)
            {
                GaldalinTrace.WriteException(ee);
            }
        }

        /// <summary>
        /// Rebuilds the node caption from its unmodified Name and the names of the chosen data
        /// bindings. Example: Name "Confirmation (Custom)" with bindings "Bank A" and "Bank B"
        /// collects "Bank A, Bank B, ", trims to "Bank A, Bank B" and, with the default
        /// placeholder, becomes "Confirmation (Bank A, Bank B)". With no bindings the caption
        /// returns to Name.
        /// </summary>
        private void SetAssociationWorkpaperName(BaseWorkpaperDefinition wpDefn, TreeNode treeNode)
        {
            string associateName = string.Empty;
            foreach (IDataBindingInfo info in wpDefn.SelectedDataBindings)
            {
                // Only bindings of the UI type carry a display name and contribute.
                if (info is DataBindingInfoForUI)
                {
                    associateName = associateName + ((info as DataBindingInfoForUI).DataBindingName + ", ");
                }
            }

            if (associateName.Trim() == string.Empty || associateName.Trim().TrimEnd(',') == string.Empty)
            {
                treeNode.Text = treeNode.Name;
            }
            else
            {
                treeNode.Text = GetNewName(treeNode.Name, associateName.Trim().TrimEnd(','));
            }
        }


        /// <summary>
        /// First association step after a check change. A workpaper with MajorContainerListTypeID 0
        /// is tied to the primary major container list; any other type with no chosen major
        /// container bindings opens ChooseMCDataBindingItem, where Cancel unchecks the node, and
        /// the caption is rebuilt from the chosen names through GetMajorContainerNewName.
        /// Unchecking clears the chosen major container bindings.
        /// </summary>
        private void CheckForMajorContainerListBindingKey(BaseWorkpaperDefinition wpDefn, TreeNode treeNode)
        {
            try
            {
                if (wpDefn != null && wpDefn.DataBindingInfo != null && treeNode != null)
                {
                    if (treeNode.Checked)
                    {
                        if (wpDefn.MajorContainerListTypeID == 0)
                        {
                            wpDefn.DataBindingInfo.MajorContainerList = "PRIMARYMAJORCONTAINERLIST";
                        }
                        else if (wpDefn.SelectedMajorContainerListBindings.Count == 0)
                        {
                            ChooseMCDataBindingItem formMC = new ChooseMCDataBindingItem(this.m_SelectedTitleID, wpDefn, this.m_BinderInfo);
                            if (formMC.ShowDialog() == System.Windows.Forms.DialogResult.Cancel)
                            {
                                treeNode.Checked = false;
                            }

                            string associateMCName = string.Empty;
                            foreach (IDataBindingInfo info in wpDefn.SelectedMajorContainerListBindings)
                            {
                                if (info is DataBindingInfoForUI)
                                {
                                    associateMCName = associateMCName + ((info as DataBindingInfoForUI).DataBindingName + ", ");
                                }
                            }
                            if (associateMCName.Trim() == string.Empty || associateMCName.Trim().TrimEnd(',') == string.Empty)
                            {
                                treeNode.Text = treeNode.Name;
                            }
                            else
                            {
                                treeNode.Text = GetMajorContainerNewName(treeNode.Name, associateMCName.Trim().TrimEnd(','));
                            }
                        }
                    }
                    else
                    {
                        wpDefn.SelectedMajorContainerListBindings.Clear();
                    }
                }
            }
            catch (Exception ee)
            {
                GaldalinTrace.WriteException(ee);
            }
        }

        /// <summary>
        /// Last association step, for workpapers with ShowPSPane and DoAskForLevel2Association. On
        /// check it rebuilds SelectedProgramSteps: when any chosen binding is customized,
        /// ChooseAuditAreaForPS is shown and Cancel unchecks the node; otherwise one empty step is
        /// added per chosen binding. AddWorkpapersToList pairs step i with binding i for
        /// Level2AssociationKey, so three uncustomized bindings give three empty steps. Unchecking
        /// clears the steps.
        /// </summary>
        private void CheckForAuditAreaForPS(string binderID, string titleID, string majorContainerListKey, BaseWorkpaperDefinition wpDefn, TreeNode treeNode)
        {
            try
            {
                if (wpDefn != null && wpDefn.ShowPSPane && wpDefn.DoAskForLevel2Association)
                {
                    if (treeNode.Checked)
                    {
                        bool doShowAuditAreaPanel = false;
                        wpDefn.SelectedProgramSteps.Clear();
                        foreach (IDataBindingInfo dbinfo in wpDefn.SelectedDataBindings)
                        {
                            if (dbinfo is DataBindingInfoForUI && (dbinfo as DataBindingInfoForUI).IsCustomized)
                            {
                                doShowAuditAreaPanel = true;
                                break;
                            }
                        }

                        if (doShowAuditAreaPanel)
                        {
                            ChooseAuditAreaForPS form = new ChooseAuditAreaForPS(binderID, titleID, majorContainerListKey, wpDefn);
                            if (form.ShowDialog() == System.Windows.Forms.DialogResult.Cancel)
                            {
                                treeNode.Checked = false;
                            }
                        }
                        else
                        {
                            foreach (IDataBindingInfo dbinfo in wpDefn.SelectedDataBindings)
                            {
                                wpDefn.SelectedProgramSteps.Add(string.Empty);
                            }
                        }
                    }
                    else
                    {
                        wpDefn.SelectedProgramSteps.Clear();
                    }
                }
            }
            catch (Exception ee)
            {
                GaldalinTrace.WriteException(ee);
            }
        }

        /// <summary>
        /// Tree KeyDown Event
        /// </summary>
        /// <param name="sender">Object which fires event.
        ///  In this case TreeView</param>
        /// <param name="e">an object of <see cref="KeyEventArgs"/></param>
        private void TreeView_KeyDown(object sender, KeyEventArgs e)
        {
                //Expanding and Collpasing ranch based upon shotrcut.
            try
            {
                // Shortcuts are ignored while the worker runs.
                if (this.backgroundProgressWorker.IsBusy)
                {
                    return;
                }

                // Alt+E clears the selection: each checked child that is not both core and in the
                // binder is asked to uncheck, the rules in TreeView_NodeCheck refuse the rest, and
                // then the group is unchecked; isRootNodeChecked lets that group change cascade to
                // its children.
                if (e.KeyData == (Keys.E | Keys.Alt))
                {
                    this.isRootNodeChecked = true;
                    foreach (TreeNode rootNode in this.tvwWorkPapers.Nodes)
                    {
                        foreach (TreeNode node in rootNode.Nodes)
                        {
                            BaseWorkpaperDefinition wpDefn = (BaseWorkpaperDefinition)node.Tag;
                            if (node.Checked && (!wpDefn.IsExistingInBinder || !wpDefn.IsCoreWorkpaper))
                            {
                                node.Checked = false;
                            }
                        }
                        if (rootNode.Checked)
                        {
                            rootNode.Checked = false;
                        }
                    }
                    this.isRootNodeChecked = false;
                }
                else if (e.KeyData == (Keys.R | Keys.Alt))
                {
                    this.isRootNodeChecked = true;
                    foreach (TreeNode parentNode in this.tvwWorkPapers.Nodes)
                    {
                        if (!parentNode.Checked)
                        {
                            parentNode.Checked = true;
                        }
                    }
                    this.isRootNodeChecked = false;
                }

                // Re-evaluated after any key, since the shortcuts can change the selection.
                buttonOK.Enabled = GetEnabledDisabledOK();
            }
            catch (Exception ee)
            {
                GaldalinTrace.WriteException(ee);
            }
        }

        /// <summary>
        /// Expand All buttom evnet Handler 
        /// </summary>
        /// <param name="sender">
        /// Object of event handler.
        /// </param>
        /// <param name="e">
        /// an object of <seealso cref="EventArgs"/>.
        /// </param>
        private void btnExpandAll_Click(object sender, System.EventArgs e)
        {
            try
            {
                if(this.backgroundProgressWorker.IsBusy)
                {
                    return;
                }
                // ExpandAllNodes also clears the double-click flag so the expansion is not
                // cancelled.
                this.ExpandAllNodes();
            }
            catch(Exception ee)
            {
                GaldalinTrace.WriteException(ee);
            }
        }

        /// <summary>
        /// Collpase All buttom evnet Handler 
        /// </summary>
        /// <param name="sender">
        /// Object of event handler.
        /// </param>
        /// <param name="e">
        /// an object of <seealso cref="EventArgs"/>.
        /// </param>
        private void btnCollapseAll_Click(object sender, System.EventArgs e)
        {
            try
            {
                if (this.backgroundProgressWorker.IsBusy)
                {
                    return;
                }
                // CollapseAllNodes clears the double-click flag for the same reason.
                this.CollapseAllNodes();
            }
            catch (Exception ee)
            {
                GaldalinTrace.WriteException(ee);
            }
        }

        /// <summary>
        /// TreeView Mouse Leave event handler.
        /// This event fires when mouse leaves treeview area.
        /// Clears out the text in the description labels on Form.
        /// </summary>
        /// <param name="sender">Object which fires event.
        ///  In this case TreeView</param>
        /// <param name="e">an object of <see cref="EventArgs"/></param>
        private void TreeView_Leave(object sender, System.EventArgs e)
        {
            try
            {
                // Details are shown only while the tree has focus.
                labelWpName.Text = string.Empty;
                labelWpDescription.Text = string.Empty;
            }
            catch(Exception ee)
            {
                GaldalinTrace.WriteException(ee);
            }
        }

        /// <summary>
        /// TreeView Mouse Enter event handler.
        /// This event fires when mouse enters treeview area.
        /// If treeView is empty clear out the text in the descriptio labels on Form other wise load it with currently selected node text.
        /// </summary>
        /// <param name="sender">Object which fires event.
        ///  In this case TreeView</param>
        /// <param name="e">an object of <see cref="EventArgs"/></param>
        private void TreeView_Enter(object sender, System.EventArgs e)
        {
            try
            {
                BaseWorkpaperDefinition oWorkpaperDefinition;
                // With no selection the first root node is used; root nodes are groups with a null
                // Tag, so the default description appears. An empty tree makes the index access
                // throw, which is only logged.
                if (this.tvwWorkPapers.SelectedNode == null)
                {
                    oWorkpaperDefinition = (BaseWorkpaperDefinition)this.tvwWorkPapers.Nodes[0].Tag;
                }
                else
                {
                    oWorkpaperDefinition = (BaseWorkpaperDefinition)this.tvwWorkPapers.SelectedNode.Tag;
                }

                if (this.tvwWorkPapers.SelectedNode == null)
                {
                    this.labelWpName.Text = ResourceHelper.GetString("Cntl_NewWp_TreeNode_Name") + Environment.NewLine + this.tvwWorkPapers.TopNode.Text;
                }
                else
                {
                    this.labelWpName.Text = ResourceHelper.GetString("Cntl_NewWp_TreeNode_Name") + Environment.NewLine + this.tvwWorkPapers.SelectedNode.Text;
                }

                if (oWorkpaperDefinition != null)
                {
                    this.labelWpDescription.Text = ResourceHelper.GetString("Cntl_NewWp_TreeNode_Desc") + Environment.NewLine + oWorkpaperDefinition.Description;
                    // Same single-instance note as in TreeView_SelectedNodeChanged.
                    if (oWorkpaperDefinition.IsExistingInBinder &&
                        (oWorkpaperDefinition.DataBindingInfo.DataBindingTypeID == 0 ||
                         oWorkpaperDefinition.DataBindingInfo.DataBindingTypeID == 1 && oWorkpaperDefinition.DataBindingInfo.DataBindingKey != string.Empty))
                    {
                        labelWpDescription.Text += Environment.NewLine + Environment.NewLine + ResourceHelper.GetString("Cntl_NewWp_TreeNode_Note") + Environment.NewLine + ResourceHelper.GetString("Msg_SingleInstanceWp");
                    }
                }
                else
                {
                    this.labelWpDescription.Text = Environment.NewLine + ResourceHelper.GetString("Msg_DefaultWPDescription");
                }
            }
            catch (Exception ee)
            {
                GaldalinTrace.WriteException(ee);
            }
        }

        /// <summary>
        /// TreeView BeforeExpand event handler.
        /// User should not be able to expand tree during double click.
        /// </summary>
        /// <param name="sender">Object which fires event.
        ///  In this case TreeView</param>
        /// <param name="e">an object of <see cref="TreeViewCancelEventArgs"/></param>
        private void TreeView_BeforeExpand(object sender, TreeViewCancelEventArgs e)
        {
            try
            { 
                // Shared by BeforeExpand and BeforeCollapse: both are refused during a double
                // click or while the worker runs.
                e.Cancel = this.isNodeDoubleClicked || this.backgroundProgressWorker.IsBusy;
            }
            catch(Exception ee)
            {
                GaldalinTrace.WriteException(ee);
            }
        }

        /// <summary>
        /// TreeView NodeMouseDoubleClick event handler.
        /// It will set this.isNodeDoubleClicked = TRUE.
        /// </summary>
        /// <param name="sender">Object which fires event.
        ///  In this case TreeView</param>
        /// <param name="e">an object of <see cref="MouseEventArgs"/></param>
        private void TreeView_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            try
            {

                if (this.backgroundProgressWorker.IsBusy)
                {
                    return;
                }
                // A second click in a sequence marks a double click; the next single click clears
                // the flag.
                this.isNodeDoubleClicked = (e.Clicks > 1);
            }
            catch(Exception ee)
            {
                GaldalinTrace.WriteException(ee);
            }
        }

    #endregion Control Events

    #region Private Methods

        /// <summary>
        /// This method loads all avilable titles for binder based upon license set to to combo box.
        /// </summary>
        private void LoadTitles()
        {
            using (FunctionTimer timer = new FunctionTimer())
            {
                try
                {
                    // Titles the user cannot use are collected here and removed after the loop,
                    // since the list cannot change while it is enumerated.
                    List<BaseTitleVersionData> tempList = new List<BaseTitleVersionData>();

                    m_TitleList = ContentLibrary.ContentLibrary.GetTitleVersions();

                    // Newest year first; this order becomes the list box order.
                    m_TitleList = m_TitleList.OrderByDescending(x => x.Year).ToList();

                    foreach (BaseTitleVersionData info in this.m_TitleList)
                    {
                        // Base titles are not listed; other titles are listed only if CanUse
                        // accepts the user's unreleased-content right.
                        if (!info.IsBaseTitle)
                        {
                            if (info.CanUse(this.m_Licence.CanUserInsertUnReleased))
                            {
                                industryComboBox.Items.Add(info.ShortNameDisplay);
                            }
                            else
                            {
                                tempList.Add(info);
                            }

                        }
                        else
                        {
                            tempList.Add(info);
                        }
                    }

                    // Removing the unlisted titles leaves m_TitleList in the same order as the
                    // list box items.
                    foreach (BaseTitleVersionData info in tempList)
                    {
                        m_TitleList.Remove(info);
                    }

                    // m_TempTitleList starts as a full copy, so list box indexes map straight onto
                    // it.
                    m_TempTitleList = new List<BaseTitleVersionData>(
                        from pred in m_TitleList
                        where true
                        select pred);
                }
                catch (Exception ee)
                {
                    GaldalinTrace.WriteException(ee);
                }
            }
        }

        /// <summary>
        /// This method loads all avilable workpapers corresponding to fixed Title combo Value.
        /// </summary>
        private void LoadWorkpapers()
        {
            using (FunctionTimer timer = new FunctionTimer())
            {
                try
                {
                    // Needs a selected title; with none, the previous catalog stays.
                    if (TitleID != null && TitleID != string.Empty)
                    {
                        this.m_cLWpDefnList?.Clear();

                        bool doMarkForUpgrade = false;
                        List<BaseWorkpaperDefinition> removeWpDefns = new List<BaseWorkpaperDefinition>();
                        // Catalog definitions for the title, the binder's current workpapers, and
                        // all title versions for family checks.
                        m_cLWpDefnList = ContentLibrary.ContentLibrary.GetShortWorkPaperDefinitions(TitleID).Clone();
                        BaseWorkpaperDefinitionList binderWorkpapers = DataStorage.GetWorkpapersForBinder(this.m_BinderInfo);
                        List<BaseTitleVersionData> titles = ContentLibrary.ContentLibrary.GetTitleVersions();

                        // Expands templates: a type 5 definition with no key gets one copy per
                        // non-customized binding in the primary major container list, each
                        // carrying that binding's key and a name from the binding or from the
                        // "(Custom)" placeholder. The copies are inserted before the template and
                        // i is advanced past them onto the template.
                        for (int i = 0; i < m_cLWpDefnList.Count; i++)
                        {
                            BaseWorkpaperDefinition wpDefn = m_cLWpDefnList[i];
                            // Reset for each entry; cleared when a copy is made for a template
                            // that does not ask for a level-2 association, which queues the
                            // template for removal.
                            doMarkForUpgrade = true;
                            if (wpDefn.DataBindingInfo.DataBindingTypeID == 5 && string.IsNullOrEmpty(wpDefn.DataBindingInfo.DataBindingKey))
                            {
                                WorkpaperDataBindingInfoList mcList = ClientServices.GetDataBindings(this.TitleID, this.m_BinderInfo.ID,
                                    "PRIMARYMAJORCONTAINERLIST", wpDefn.ReferenceTag);
                                if (mcList != null)
                                {
                                    List<BaseWorkpaperDefinition> customDataDefineList = new List<BaseWorkpaperDefinition>();
                                    for (int k = 0; k < mcList.Count; k++)
                                    {
                                        DataBindingInfoForUI dbInfo = mcList[k];
                                        if (dbInfo.IsCustomized)
                                        {
                                            // Customized bindings do not get a copy of their own.
                                            continue;
                                        }

                                        BaseWorkpaperDefinition customWorkpaper = wpDefn.Clone();
                                        customWorkpaper.DataBindingInfo.DataBindingKey = dbInfo.DataBindingKey;
                                        if (dbInfo.WorkpaperName == string.Empty)
                                        {
                                            // The placeholder is replaced by the bare binding name
                                            // without brackets: "Analysis (Custom)" with "Sales"
                                            // becomes "Analysis Sales".
                                            customWorkpaper.WorkpaperName = customWorkpaper.WorkpaperName.Replace("(Custom)", dbInfo.DataBindingName);
                                        }
                                        else
                                        {
                                            customWorkpaper.WorkpaperName = dbInfo.WorkpaperName;
                                        }
                                        customDataDefineList.Add(customWorkpaper);
                                      
                                        if (doMarkForUpgrade && !wpDefn.DoAskForLevel2Association)
                                        {
                                            doMarkForUpgrade = false;
                                        }
                                    }

                                    // Example: template T at i = 0 with bindings [customized, b2,
                                    // b3] gives copies c2 and c3; after InsertRange the list is
                                    // [c2, c3, T], i becomes 2, and T is removed later if it does
                                    // not ask for a level-2 association, leaving [c2, c3].
                                    m_cLWpDefnList.InsertRange(i, customDataDefineList);

                                    i += customDataDefineList.Count();
                                }
                            }

                            if (!doMarkForUpgrade)
                            {
                                removeWpDefns.Add(wpDefn);
                            }
                        }

                        // Removal waits until after the loop so the indexes used above stay valid.
                        if (removeWpDefns.Count > 0)
                        {
                            m_cLWpDefnList.RemoveAll(pred => removeWpDefns.Contains(pred));
                        }

                        // Drops multiple-instance binder entries so they do not mark catalog
                        // entries as already present.
                        if (binderWorkpapers != null && binderWorkpapers.Count > 0)
                        {
                            RemoveMultipleInstanceWorkPaper(binderWorkpapers);
                        }


                        List<string> coreWorkpaperTitles = new List<string>();

                        if (binderWorkpapers != null && binderWorkpapers.Count > 0)
                        {
                            // For each binder workpaper with a catalog entry, note the titles that
                            // contributed core workpapers and, when the binder copy's title is in
                            // the catalog entry's family, mark the catalog entry with the same
                            // reference tag and key as existing.
                            foreach (BaseWorkpaperDefinition binderWorkpaper in binderWorkpapers)
                            {
                                // The catalog indexer resolves a reference tag to an entry; binder
                                // workpapers with no entry are passed over.
                                BaseWorkpaperDefinition selectedDefn = m_cLWpDefnList[binderWorkpaper.ReferenceTag];
                                if (selectedDefn != null)
                                {
                                    if (selectedDefn.IsCoreWorkpaper && !coreWorkpaperTitles.Contains(binderWorkpaper.TitleID.Trim().ToUpper()))
                                    {
                                        coreWorkpaperTitles.Add(binderWorkpaper.TitleID.Trim().ToUpper());
                                    }

                                    if (ContentLibrary.ContentLibrary.IsTitleVersionFromSameFamily(binderWorkpaper.TitleID, selectedDefn.TitleID, titles))
                                    {
                                        BaseWorkpaperDefinition newWpDefn = m_cLWpDefnList.FirstOrDefault<BaseWorkpaperDefinition>(
                                            pred => pred.ReferenceTag.IsStringEqual(binderWorkpaper.ReferenceTag) &&
                                            pred.DataBindingInfo.DataBindingKey.IsStringEqual(binderWorkpaper.DataBindingInfo.DataBindingKey));

                                        if (newWpDefn != null)
                                        {
                                            newWpDefn.IsExistingInBinder = true;
                                        }
                                    }
                                }
                            }

                            // A primary core workpaper is also treated as present when a core
                            // workpaper from another title of its family is in the binder.
                            foreach (BaseWorkpaperDefinition wpDefn in m_cLWpDefnList)
                            {
                                if (wpDefn.IsPrimaryCoreWorkpaper && !wpDefn.IsExistingInBinder)
                                {
                                    foreach (string corePaperTitleID in coreWorkpaperTitles)
                                    {
                                        if (corePaperTitleID.Trim().ToUpper() != wpDefn.TitleID.Trim().ToUpper() &&
                                            ContentLibrary.ContentLibrary.IsTitleVersionFromSameFamily(corePaperTitleID, wpDefn.TitleID, titles))
                                        {
                                            wpDefn.IsExistingInBinder = true;
                                            break;
                                        }
                                    }
                                }
                            }
                        }

                        // PopulateTreeView adds nodes in this order within each group.
                        m_cLWpDefnList.SortByNameAndCategory();
                    }
                }
                catch (Exception ee)
                {
                    GaldalinTrace.WriteException(ee);
                }
            }
        }

        /// <summary>
        /// Removes multiple instance workpaper definition (which have datakind key as new custom data)
        /// </summary>
        /// <param name="binderWorkpapers">Binder workpaper definitions</param>
        private void RemoveMultipleInstanceWorkPaper(BaseWorkpaperDefinitionList binderWorkpapers)
        {
            using (FunctionTimer timer = new FunctionTimer())
            {
                try
                {
                    // Filters the binder list in place, keeping only entries that should make
                    // catalog entries read as already present. Only entries from the selected
                    // title's family are considered.
                    if (binderWorkpapers != null && binderWorkpapers.Count > 0)
                    {
                        // Walks backwards so RemoveAt does not shift entries still to be visited.
                        for (int iLoop = binderWorkpapers.Count - 1; iLoop >= 0; iLoop--)
                        {
                            if (binderWorkpapers[iLoop] != null && ContentLibrary.ContentLibrary.IsTitleVersionFromSameFamily(binderWorkpapers[iLoop].TitleID, m_SelectedTitleID, m_TitleList))
                            {
                                BaseWorkpaperDefinition intialWPDefinition = m_cLWpDefnList[binderWorkpapers[iLoop].ReferenceTag];
                                if (intialWPDefinition != null)
                                {
                                    // Without a major container list, the catalog entry matching
                                    // tag and key, or else any entry with the tag, decides by
                                    // binding type: type 0 stays, type 4 is removed, and other
                                    // types are removed when the catalog key is empty. Entries
                                    // tied to a major container list are removed.
                                    if (intialWPDefinition.MajorContainerListTypeID == 0)
                                    {
                                        BaseWorkpaperDefinition wpDefn =
                                            m_cLWpDefnList.FirstOrDefault<BaseWorkpaperDefinition>(
                                            pred => pred.ReferenceTag.IsStringEqual(binderWorkpapers[iLoop].ReferenceTag) &&
                                                    pred.DataBindingInfo.DataBindingKey.IsStringEqual(binderWorkpapers[iLoop].DataBindingInfo.DataBindingKey));
                                        if (wpDefn == null)
                                        {
                                            wpDefn = m_cLWpDefnList.FirstOrDefault<BaseWorkpaperDefinition>(
                                                        pred => pred.ReferenceTag.IsStringEqual(binderWorkpapers[iLoop].ReferenceTag));
                                        }
                                        if (wpDefn != null)
                                        {
                                            switch (wpDefn.DataBindingInfo.DataBindingTypeID)
                                            {
                                                case 0:
                                                    {
                                                        break;
                                                    }
                                                case 4:
                                                    {
                                                        binderWorkpapers.RemoveAt(iLoop);
                                                        break;
                                                    }
                                                default:
                                                    {
                                                        if (wpDefn.DataBindingInfo.DataBindingKey == string.Empty)
                                                        {
                                                            binderWorkpapers.RemoveAt(iLoop);
                                                        }
                                                        break;
                                                    }
                                            }
                                        }
                                    }
                                    else if (intialWPDefinition.MajorContainerListTypeID != 0)
                                    {
                                        binderWorkpapers.RemoveAt(iLoop);
                                    }
                                }
                            }
                        }
                    }
                }
                catch (Exception ee)
                {
                    GaldalinTrace.WriteException(ee);
                }
            }
        }
        /// <summary>
        /// This method loads all avilable workpapers corresponding to folder Structure.
        /// </summary>
        private void PopulateTreeView()
        {
            using (FunctionTimer timer = new FunctionTimer())
            {
                try
                {
                    // BeginUpdate suspends repainting while the tree is rebuilt; the finally block
                    // ends it.
                    this.tvwWorkPapers.BeginUpdate();

                    this.tvwWorkPapers.Nodes.Clear();

                    StringBuilder mcName = new StringBuilder();
                    foreach (BaseWorkpaperDefinition wpDefn in m_cLWpDefnList)
                    {
                        // Skips obsolete definitions, interdependent and core ones when the
                        // independent-only box is ticked, and, when search text is present, those
                        // whose name and description both lack it, compared without regard to case
                        // or surrounding spaces.
                        if(wpDefn.IsObsoleteInNewerVersion)
                        {
                            continue;
                        }

                        if (chkShowOnlyIndependentWp.Checked && (wpDefn.IsInterdependentWorkpaper || wpDefn.IsCoreWorkpaper))
                        {
                            continue;
                        }

                        if (string.IsNullOrEmpty(searchBox2.Text) ||
                            wpDefn.WorkpaperName.Trim().ToUpper().Contains(searchBox2.Text.Trim().ToUpper()) ||
                            wpDefn.Description.Trim().ToUpper().Contains(searchBox2.Text.Trim().ToUpper()))
                        {
                            TreeNode parentNode = null;
                            // Finds the group node whose text matches the GroupID, ignoring case
                            // and surrounding spaces; only Tag-less root nodes are groups. A new
                            // group is added at the root when none matches.
                            foreach (TreeNode node in tvwWorkPapers.Nodes)
                            {
                                TreeNode tn = (node.Tag == null && node.Text.Trim().ToUpper() == wpDefn.GroupID.Trim().ToUpper()) ? node : null;
                                parentNode = tn;
                                if (tn != null)
                                {
                                    break;
                                }
                            }

                            TreeNode node1 = new TreeNode();
                            if (parentNode == null)
                            {
                                parentNode = this.tvwWorkPapers.Nodes.Add(wpDefn.GroupID);
                            }

                            if (parentNode != null)
                            {
                                node1.Tag = wpDefn;
                                node1.Text = wpDefn.WorkpaperName;
                                node1.Name = wpDefn.WorkpaperName;
                                // Set before the node joins the tree, so the check handlers do not
                                // run for it; in-binder and core workpapers start checked.
                                node1.Checked = wpDefn.IsExistingInBinder || wpDefn.IsCoreWorkpaper;
                                node1.ImageKey = wpDefn.WorkpaperRenderType.ToString();
                                node1.SelectedImageKey = wpDefn.WorkpaperRenderType.ToString();
                                // Core workpapers not yet in the binder get a light grey
                                // background; in-binder ones get grey text and a tooltip.
                                if (wpDefn.IsCoreWorkpaper && !wpDefn.IsExistingInBinder)
                                {
                                    node1.BackColor = Color.FromName("LightGray");
                                }

                                if (wpDefn.IsExistingInBinder)
                                {
                                    node1.ForeColor = Color.DarkGray;
                                    node1.ToolTipText = "Workpaper already exists in the binder.";
                                }

                                // Same version-mismatch rule as TreeView_NodeCheck, shown in grey
                                // with a tooltip.
                                if (m_SelectedTitlePTV != null &&
                                         m_SelectedTitlePTV.ID.Trim().ToUpper() != m_SelectedTitleID.Trim().ToUpper() &&
                                         ContentLibrary.ContentLibrary.IsTitleVersionFromSameFamily(m_SelectedTitlePTV.ID, m_SelectedTitleID, m_TitleList) &&
                                         (wpDefn.IsInterdependentWorkpaper || wpDefn.IsCoreWorkpaper))
                                 {
                                     node1.ForeColor = Color.DarkGray;
                                     node1.ToolTipText = "Workpaper is interdependent workpaper and needs to be from binder PTV only.";
                                }                            

                                // Core workpapers tied to a major container list get every unused
                                // binding in the primary list pre-selected and the names joined
                                // into the caption. Example: unused bindings "East" and "West"
                                // build "East,West,", the trailing comma is removed, and
                                // GetMajorContainerNewName puts "(East,West)" in place of the
                                // placeholder.
                                if (wpDefn.MajorContainerListTypeID != 0 && wpDefn.IsCoreWorkpaper)
                                {
                                    wpDefn.SelectedMajorContainerListBindings.Clear();
                                    WorkpaperDataBindingInfoList mcList = ClientServices.GetMajorContainerListDataBindings(this.m_SelectedTitleID,
                                        this.m_BinderInfo.ID, "PRIMARYMAJORCONTAINERLIST", wpDefn.ReferenceTag);

                                    mcName = new StringBuilder();
                                    if (mcList != null)
                                    {
                                        foreach (DataBindingInfoForUI info in mcList)
                                        {
                                            if (!info.IsBindingUsed)
                                            {
                                                wpDefn.SelectedMajorContainerListBindings.Add(info);
                                                mcName.Append(info.DataBindingName);
                                                mcName.Append(",");
                                            }
                                        }
                                    }

                                    if (wpDefn.SelectedMajorContainerListBindings.Count > 0)
                                    {
                                        mcName.Remove(mcName.Length - 1, 1);
                                        node1.Text = GetMajorContainerNewName(wpDefn.WorkpaperName, mcName.ToString());
                                        // Name follows the new caption, so later caption rebuilds
                                        // start from it.
                                        node1.Name = node1.Text;
                                    }
                                }

                                parentNode.Nodes.Add(node1);
                            }
                        }
                    }

                    string refTag;
                    //Root node
                    foreach (TreeNode node in tvwWorkPapers.Nodes)
                    {
                        // A group is checked only when all of its children are; with
                        // isRootNodeChecked false this assignment does not cascade.
                        node.Checked = IsAllChildNodesChecked(node);
                        node.ImageKey = "MainNode";
                        node.SelectedImageKey = "MainNode";

                        // Restores the user's remembered checks; RunNodeCheckEvent false makes the
                        // AfterCheck handler refresh only captions, while the BeforeCheck rules
                        // still apply.
                        this.RunNodeCheckEvent = false;
                        foreach(TreeNode childNode in node.Nodes)
                        {
                            BaseWorkpaperDefinition wpDefn = childNode.Tag as BaseWorkpaperDefinition;
                            if(wpDefn != null)
                            {
                                refTag = wpDefn.ReferenceTag + "|" + wpDefn.DataBindingInfo.DataBindingKey;
                                if(this.AllSelectedRefTags.Contains(refTag.Trim().ToUpper()))
                                {
                                    childNode.Checked = true;
                                }
                            }
                        }
                        this.RunNodeCheckEvent = true;
                    }

                    // A rebuild ends with all groups collapsed.
                    CollapseAllNodes();
                }
                catch (Exception ee)
                {
                    GaldalinTrace.WriteException(ee);
                }
                finally
                {
                    this.tvwWorkPapers.EndUpdate();
                    // Reset again in case an exception skipped the restore above.
                    this.RunNodeCheckEvent = true;
                }
            }
        }

        /// <summary>
        /// This method collapses all noded in tree view.
        /// </summary>
        private void CollapseAllNodes()
        {
            try
            {
                // Clears the double-click flag first, since TreeView_BeforeExpand cancels
                // collapses while it is set.
                this.isNodeDoubleClicked = false;
                //Root node
                foreach (TreeNode node in this.tvwWorkPapers.Nodes)
                {
                    node.Collapse();
                }
            }
            catch(Exception ee)
            {
                GaldalinTrace.WriteException(ee);
            }
        }

        /// <summary>
        /// This method expand all noded in tree view.
        /// </summary>
        private void ExpandAllNodes()
        {
            try
            {
                isNodeDoubleClicked = false;
                foreach (TreeNode node in this.tvwWorkPapers.Nodes)
                {
                    node.Expand();
                }
            }
            catch(Exception ee)
            {
                GaldalinTrace.WriteException(ee);
            }
        }

        /// <summary>
        /// This method checks all noded in tree view.
        /// </summary>
        private bool IsAllChildNodesChecked(TreeNode node)
        {
            try
            {
                if (node != null || node.Nodes != null || node.Nodes.Count > 0)
                {
                    // True only when at least one child exists and none is unchecked; a node with
                    // no children, or an error, gives false. Example: children checked, checked,
                    // unchecked give false.
                    bool isCheckedNodeFound = false, isUnCheckedNodeFound = false;
                    foreach (TreeNode childNode in node.Nodes)
                    {
                        if (childNode.Checked)
                        {
                            isCheckedNodeFound = true;
                        }
                        else
                        {
                            isUnCheckedNodeFound = true;
                        }
                    }
                    if (isCheckedNodeFound && !isUnCheckedNodeFound)
                    {
                        return true;
                    }
                }
                return false; 
            }
            catch (Exception ee)
            {
                GaldalinTrace.WriteException(ee);
                return false;
            }
        }

        /// <summary>
        /// This method has all checked nodes from tree view to member datasturcture.
        /// </summary>
        private bool GetSelectedWorkpaperList(ref BaseWorkpaperDefinitionList wpList)
        {
            using (FunctionTimer timer = new FunctionTimer())
            {
                try
                {
                    BaseWorkpaperDefinition oWorkPaper = null;
                    BaseWorkpaperDefinition oWorkPaper2 = null;
                    // Fills the caller's list from scratch with one entry per insertable workpaper
                    // among the checked children of each group; returns false only when an
                    // exception occurs.
                    wpList.Clear();
                    foreach (TreeNode rootNode in this.tvwWorkPapers.Nodes)
                    {
                        if (rootNode.Nodes != null && rootNode.Nodes.Count > 0)
                        {
                            foreach (TreeNode node in rootNode.Nodes)
                            {
                                if (node.Checked)
                                {
                                    oWorkPaper = node.Tag as BaseWorkpaperDefinition;
                                    // Without a major container list the definition goes straight
                                    // in; otherwise one copy is made per chosen major container
                                    // binding still present in a fresh lookup, with that list set
                                    // and its name put into the workpaper name.
                                    if (oWorkPaper.MajorContainerListTypeID == 0)
                                    {
                                        // A workpaper that AddWorkpapersToList refuses is left
                                        // out, and gathering continues with the next node.
                                        AddWorkpapersToList(oWorkPaper, wpList);
                                    }
                                    else
                                    {
                                        WorkpaperDataBindingInfoList mcList = ClientServices.GetMajorContainerListDataBindings(this.m_SelectedTitleID,
                                            this.m_BinderInfo.ID, "PRIMARYMAJORCONTAINERLIST", oWorkPaper.ReferenceTag);

                                        foreach (DataBindingInfoForUI info in oWorkPaper.SelectedMajorContainerListBindings)
                                        {
                                            DataBindingInfoForUI mcInfo = mcList.GetBindingInfoByMajorContainerList(info.MajorContainerList);
                                            if (mcInfo != null)
                                            {
                                                oWorkPaper2 = oWorkPaper.Clone();
                                                oWorkPaper2.DataBindingInfo.MajorContainerList = mcInfo.MajorContainerList;
                                                oWorkPaper2.WorkpaperName = GetMajorContainerNewName(oWorkPaper2.WorkpaperName, mcInfo.DataBindingName.Trim().TrimEnd(','));
                                                AddWorkpapersToList(oWorkPaper2, wpList);
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                    return true;
                }
                catch (Exception ee)
                {
                    GaldalinTrace.WriteException(ee);
                }
                return false;
            }
        }

        private bool AddWorkpapersToList(BaseWorkpaperDefinition wpDefinition, BaseWorkpaperDefinitionList wpList)
        {
            try
            {
                BaseWorkpaperDefinition oWorkPaper2 = null;
                // Workpapers already in the binder are skipped and still count as success. Each
                // added workpaper gets the binder's TitleId and a new InstanceID.
                if (wpDefinition != null && !wpDefinition.IsExistingInBinder)
                {
                    switch (wpDefinition.DataBindingInfo.DataBindingTypeID)
                    {
                        // Type 0 needs a key; without one the user is told and false is returned.
                        case 0:
                            {
                                if (string.IsNullOrEmpty(wpDefinition.DataBindingInfo.DataBindingKey))
                                {
                                    MessageBox.Show("Cannot add " + wpDefinition.WorkpaperName + ", because data association has not been provided.");
                                    return false;
                                }

                                wpDefinition.TitleID = m_BinderInfo.TitleId;
                                wpDefinition.InstanceID = Guid.NewGuid();

                                wpList.Add(wpDefinition);
                                break;
                            }
                        case 4:
                            {
                                wpDefinition.TitleID = m_BinderInfo.TitleId;
                                wpDefinition.InstanceID = Guid.NewGuid();
                                // Type 4 uses its new InstanceID as its key too, so every
                                // insertion gets a key of its own.
                                wpDefinition.DataBindingInfo.DataBindingKey = wpDefinition.InstanceID.ToString();

                                wpList.Add(wpDefinition);
                                break;
                            }
                        default:
                            {
                                // Other types without a key: one copy per chosen data binding
                                // found in a fresh lookup, with that binding's key, its name in
                                // place of the placeholder, and the program step at the same index
                                // as Level2AssociationKey, or empty when there are fewer steps.
                                // Example: bindings [X, Y] with steps ["s1"] give "s1" for X and
                                // empty for Y.
                                if (wpDefinition.DataBindingInfo.DataBindingKey.Trim() == string.Empty)
                                {
                                    WorkpaperDataBindingInfoList dataBindings = ClientServices.GetDataBindings(this.m_SelectedTitleID,
                                        this.m_BinderInfo.ID, wpDefinition.DataBindingInfo.MajorContainerList, wpDefinition.ReferenceTag);

                                    for (int iLoop = 0; iLoop < wpDefinition.SelectedDataBindings.Count; iLoop++)
                                    {
                                        IDataBindingInfo dbinfo = wpDefinition.SelectedDataBindings[iLoop];
                                        DataBindingInfoForUI dataBinding = dataBindings.GetBindingInfoById(dbinfo.DataBindingKey);
                                        if (dataBinding != null)
                                        {
                                            oWorkPaper2 = wpDefinition.Clone();
                                            oWorkPaper2.DataBindingInfo.DataBindingKey = dataBinding.DataBindingKey;
                                            oWorkPaper2.WorkpaperName = GetNewName(oWorkPaper2.WorkpaperName, dataBinding.DataBindingName.Trim().TrimEnd(','));
                                            oWorkPaper2.TitleID = m_BinderInfo.TitleId;
                                            oWorkPaper2.InstanceID = Guid.NewGuid();
                                            oWorkPaper2.Level2AssociationKey = wpDefinition.SelectedProgramSteps.Count > iLoop ? wpDefinition.SelectedProgramSteps[iLoop] : string.Empty;
                                            wpList.Add(oWorkPaper2);
                                        }
                                    }
                                }
                                else
                                {
                                    // A definition that already has a key is added as it is.
                                    wpDefinition.TitleID = m_BinderInfo.TitleId;
                                    wpDefinition.InstanceID = Guid.NewGuid();

                                    wpList.Add(wpDefinition);
                                }
                                break;
                            }
                    }
                }
                return true;
            }
            catch (Exception ee)
            {
                GaldalinTrace.WriteException(ee);
                return false;
            }
        }

        /// <summary>
        /// True when any checked child is not already in the binder and, if it needs a major
        /// container binding, has one. Example: a tree where only in-binder nodes are checked
        /// leaves OK disabled.
        /// </summary>
        private bool GetEnabledDisabledOK()
        {
            try
            {
                foreach (TreeNode rootNode in this.tvwWorkPapers.Nodes)
                {
                    if (rootNode.Nodes != null && rootNode.Nodes.Count > 0)
                    {
                        foreach (TreeNode node in rootNode.Nodes)
                        {
                            if (node.Checked && !((BaseWorkpaperDefinition)node.Tag).IsExistingInBinder && CheckMajorProgramAssociation((BaseWorkpaperDefinition)node.Tag))
                            {
                                return true;
                            }
                        }
                    }
                }
            }
            catch(Exception ee)
            {
                GaldalinTrace.WriteException(ee);
            }
            return false;
        }

        /// <summary>
        /// Fails only for MajorContainerListTypeID 1 with no chosen major container binding; every
        /// other definition passes, and errors count as passing.
        /// </summary>
        private bool CheckMajorProgramAssociation(BaseWorkpaperDefinition workpaperDefinition)
        {
            try
            {
                if (workpaperDefinition.MajorContainerListTypeID == 1 &&
                    workpaperDefinition.SelectedMajorContainerListBindings.Count == 0)
                {
                    return false;
                }
            }
            catch(Exception ee)
            {
                GaldalinTrace.WriteException(ee);
            }
            return true;
        }

        /// <summary>
        /// Puts the binding name in brackets in place of the title's container placeholder,
        /// "(Custom)" when the title sets none. Every occurrence is replaced; a name without the
        /// placeholder comes back unchanged, as it does on error. Example: "Confirmation (Custom)"
        /// with "Bank A" gives "Confirmation (Bank A)".
        /// </summary>
        private string GetNewName(string name, string attachName)
        {
            try
            {
                OtherInfoMap otherInfoMap = WrapperOtherInfoMap.GetData(this.m_SelectedTitleID);
                string sValue = string.Empty;
                if (otherInfoMap == null || string.IsNullOrEmpty(otherInfoMap.AsssociationNameForContainer))
                {
                    sValue = "(Custom)";
                }
                else
                {
                    sValue = otherInfoMap.AsssociationNameForContainer;
                }
                name = name.Replace(sValue, "(" + attachName + ")");
            }
            catch (Exception ee)
            {
                GaldalinTrace.WriteException(ee);
            }
            return name;
        }

        /// <summary>
        /// Same as GetNewName for major container lists, using the title's major container
        /// placeholder or "(MajorContainerListCustom)".
        /// </summary>
        private string GetMajorContainerNewName(string name, string attachName)
        {
            try
            {
                OtherInfoMap otherInfoMap = WrapperOtherInfoMap.GetData(this.m_SelectedTitleID);
                string sValue = string.Empty;
                if (otherInfoMap == null || string.IsNullOrEmpty(otherInfoMap.AssociationNameForMajorContainerList))
                {
                    sValue = "(MajorContainerListCustom)";
                }
                else
                {
                    sValue = otherInfoMap.AssociationNameForMajorContainerList;
                }
                name = name.Replace(sValue, "(" + attachName + ")");
            }
            catch (Exception ee)
            {
                GaldalinTrace.WriteException(ee);
            }
            return name;
        }

        /// <summary>
        /// Chooses the title to preselect for this binder. A title saved in the user's
        /// KCDefaultTitle.xml wins; otherwise one is derived from the binder's workpapers. The
        /// result is read from the database directly, and null means no default.
        /// </summary>
        private BaseTitleVersionData GetTitleDefaultValue()
        {
            using (FunctionTimer timer = new FunctionTimer(3))
            {
                try
                {
                    // The base folder comes from the FilePath value under RegKeys.HKLM_WM; each
                    // user has a subfolder named by their ID.
                    string basePath = RegistryHelper.GetStringSafely(RegKeys.HKLM_WM, "FilePath", string.Empty); 
                    string titleID = string.Empty;
                    if (!string.IsNullOrEmpty(basePath) && !string.IsNullOrEmpty(CommonFunctions.LoggedInUserID))
                    {
                        basePath = Path.Combine(basePath, CommonFunctions.LoggedInUserID);

                        if (Directory.Exists(basePath))
                        {
                            string filePath = Path.Combine(basePath, "KCDefaultTitle.xml");

                            if (File.Exists(filePath))
                            {
                                // The file holds one binder element per binder, matched by its id
                                // attribute, carrying the chosen titleversionid.
                                XElement xTitleInfo = XElement.Load(filePath).Elements("binder")
                                    .FirstOrDefault(pred => pred.GetAttribute("id").IsStringEqual(this.m_BinderInfo.ID));

                                if (xTitleInfo != null)
                                {
                                    titleID = xTitleInfo.GetAttribute("titleversionid");
                                }
                            }
                        }
                    }

                    if (string.IsNullOrEmpty(titleID))
                    {
                        BaseWorkpaperDefinitionList workPapers = DataStorage.GetWorkpapersForBinder(this.m_BinderInfo);
                        // Titles that supplied core workpapers to the binder decide the default.
                        List<string> titles = BinderServices.GetTitlesWithCoreWorkpaper(workPapers);

                        // None: the newest, by release date, of the distinct titles of the
                        // binder's workpapers; an empty binder gives no default.
                        if (titles.Count == 0)
                        {
                            if (workPapers.Count > 0)
                            {
                                List<BaseTitleVersionData> tmpList = new List<BaseTitleVersionData>();
                                foreach (BaseWorkpaperDefinition binderWorkpaper in workPapers)
                                {
                                    if (tmpList.FirstOrDefault(pred => pred.ID.IsStringEqual(binderWorkpaper.TitleID)) == null)
                                    {
                                        tmpList.Add(ContentLibrary.ContentLibrary.GetTitleVersion(binderWorkpaper.TitleID));
                                    }
                                }
                                if (tmpList.Count > 0)
                                {
                                    SortTitleByReleaseDate(tmpList);
                                    titleID = tmpList[0].ID;
                                }
                            } 
                        }
                        else if (titles.Count == 1)
                        {
                            titleID = titles[0];
                        }
                        else if (titles.Count > 1)
                        {
                            // Several: titles of type PPC are set aside; if only those remain the
                            // newest of them wins, a single other title wins outright, and several
                            // others give the newest of those. Example: [A of type PPC, B, C]
                            // keeps B and C and picks the one released latest.
                            List<BaseTitleVersionData> tmpList = new List<BaseTitleVersionData>();
                            // Walks backwards so RemoveAt leaves unvisited indexes unchanged.
                            for (int iLoop = titles.Count - 1; iLoop >= 0; iLoop--)
                            {
                                BaseTitleVersionData ptv = ContentLibrary.ContentLibrary.GetTitleVersion(titles[iLoop]);
                                if (ptv != null && ptv.Type == TitleType.PPC)
                                {
                                    tmpList.Add(ptv);
                                    titles.RemoveAt(iLoop);
                                }
                            }

                            if (titles.Count == 0)
                            {
                                if (tmpList.Count > 0)
                                {
                                    SortTitleByReleaseDate(tmpList);
                                    titleID = tmpList[0].ID;
                                }
                            }
                            else if (titles.Count == 1)
                            {
                                titleID = titles[0];
                            }
                            else if (titles.Count > 1)
                            {
                                List<BaseTitleVersionData> tmpList1 = new List<BaseTitleVersionData>();
                                foreach (string titleVersionIDPTV in titles)
                                {
                                    BaseTitleVersionData temp = ContentLibrary.ContentLibrary.GetTitleVersion(titleVersionIDPTV);
                                    if (temp != null)
                                    {
                                        tmpList1.Add(temp);
                                    }
                                }
                                if (tmpList1.Count > 0)
                                {
                                    SortTitleByReleaseDate(tmpList1);
                                    titleID = tmpList1[0].ID;
                                }
                            }
                        }
                    }

                    // Load and SetIndustryTitleVersion select this title only if its display name
                    // is in the list.
                    if (!string.IsNullOrEmpty(titleID))
                    {
                        return ContentLibrary.ContentLibrary.GetTitleVersionFromDBDirectly(titleID);
                    }
                }
                catch (Exception ee)
                {
                    GaldalinTrace.WriteException(ee);
                }

                return null;
            }
        }

        /// <summary>
        /// Sorts in place, newest release date first, by comparing o2 with o1; lists of zero or one
        /// are left alone. A date that DateTime.Parse rejects throws to the caller.
        /// </summary>
        private void SortTitleByReleaseDate(List<BaseTitleVersionData> tempList)
        {
            if (tempList.Count > 1)
            {
                tempList.Sort(new Comparison<BaseTitleVersionData>((o1, o2) => DateTime.Compare(DateTime.Parse(o2.MELRILIXReleaseDate), DateTime.Parse(o1.MELRILIXReleaseDate))));
            }
        }

        /// <summary>
        /// Records the title chosen for this binder in the user's KCDefaultTitle.xml, which
        /// GetTitleDefaultValue reads. Nothing is written unless FilePath and the user ID are known
        /// and the user's folder exists; a missing file starts from an empty default element, and
        /// an existing binder element has its titleversionid replaced.
        /// </summary>
        private void SetTitleDefaultValue(string defaultTitleVersionID)
        {
            using (FunctionTimer timer = new FunctionTimer(3))
            {
                try
                {
                    string basePath = RegistryHelper.GetStringSafely(RegKeys.HKLM_WM, "FilePath", string.Empty); 
                    if (!string.IsNullOrEmpty(basePath) && !string.IsNullOrEmpty(CommonFunctions.LoggedInUserID))
                    {
                        basePath = Path.Combine(basePath, CommonFunctions.LoggedInUserID);

                        if (Directory.Exists(basePath))
                        {
                            string filePath = Path.Combine(basePath, "KCDefaultTitle.xml");

                            XElement xTitlesInfo = null;
                            if (File.Exists(filePath))
                            {
                                xTitlesInfo = XElement.Load(filePath);
                            }
                            else
                            {
                                xTitlesInfo = new XElement("default");
                            }

                            if (xTitlesInfo != null)
                            {
                                XElement xBinderInfo = xTitlesInfo.Elements("binder")
                                    .FirstOrDefault(pred => pred.GetAttribute("id").IsStringEqual(this.m_BinderInfo.ID));

                                if (xBinderInfo != null)
                                {
                                    xBinderInfo.SetAttributeValue("titleversionid", defaultTitleVersionID);
                                }
                                else
                                {
                                    xBinderInfo = new XElement("binder");
                                    xBinderInfo.SetAttributeValue("id", this.m_BinderInfo.ID);
                                    xBinderInfo.SetAttributeValue("titleversionid", defaultTitleVersionID);
                                    xTitlesInfo.Add(xBinderInfo);
                                }

                                // Saves the whole file, keeping other binders' entries.
                                xTitlesInfo.Save(filePath);
                            }
                        }
                    }
                }
                catch (Exception ee)
                {
                    GaldalinTrace.WriteException(ee);
                }
            }
        }
        /// <summary>
        /// Set the coltrol properties with language resource strings.
        /// </summary>
        private void SetControlTextAndImage()
        {
            // Localised captions and images; the constructor runs this right after
            // InitializeComponent.
            try
            {
                descriptionGroupBox.Text = ResourceHelper.GetString("Cntl_NewWp_Details");
                buttonOK.Text = ResourceHelper.GetString("Cntl_OK_Text");
                buttonCancel.Text = ResourceHelper.GetString("Cntl_Cancel_Text");
                buttonHelp.Text = ResourceHelper.GetString("Cntl_Help_Text");
                progressTextBox.Text = ResourceHelper.GetString("Cntl_NewWp_Progress");
                Text = ResourceHelper.GetString("Cntl_NewWp");

                btnExpandAll.Image = ResourceHelper.GetImage("Expand1");
                btnCollapseAll.Image = ResourceHelper.GetImage("Collapse");

                this.SetupSearchControl();
            }
            catch (Exception ee)
            {
                GaldalinTrace.WriteException(ee);
            }
        }

        /// <summary>
        /// Runs on the worker thread and calls the LongProcess delegate with the selected list, the
        /// binder, the worker for progress reports and the raw licence XML. Completion yields OK;
        /// an exception is logged and yields Abort, which RunWorkerCompleted turns into a Cancel
        /// click.
        /// </summary>
        private void backgroundProgressWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            using (FunctionTimer timer = new FunctionTimer())
            {
                try
                {
                    BackWorkerArgumentObjects args = e.Argument as BackWorkerArgumentObjects;
                    args.m_longProcess(SelectedWorkPaperList, args.m_binderInfo, this.backgroundProgressWorker, m_LicenceXML);
                    if (e.Result == null)
                    {
                        e.Result = DialogResult.None;
                        e.Result = DialogResult.OK;
                    }
                }
                catch (Exception ee)
                {

                    GaldalinTrace.WriteException(ee);
                    if (e.Result == null)
                    {
                        e.Result = DialogResult.None;
                        e.Result = DialogResult.Abort;
                    }
                }

                
            }
        }

        /// <summary>
        /// Progress protocol of the long process: percentage -1 carries the bar's maximum as an int
        /// in UserState, any positive value advances the bar by one and shows UserState as text,
        /// and 0 is ignored. Example: (-1, 12) followed by twelve positive reports fills the bar.
        /// </summary>
        private void backgroundProgressWorker_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            try
            {
                if (e.ProgressPercentage > 0)
                {
                    this.toolStripProgressBar1.Increment(1);
                    this.progressTextBox.Text = string.Format(" {0}", e.UserState.ToString());
                }
                else if (e.ProgressPercentage == (-1))
                {
                    this.toolStripProgressBar1.Maximum = (int)e.UserState;
                }
            }
            catch (Exception ee)
            {
                GaldalinTrace.WriteException(ee);
            }
        }

        /// <summary>
        /// Runs on the UI thread after DoWork. The result becomes OK's DialogResult and OK is
        /// clicked again; buttonOK_Click skips its work because DialogResult is set, and the
        /// button's DialogResult closes the dialog. Abort first shows the result text, then clicks
        /// Cancel, whose DialogResult is Cancel.
        /// </summary>
        private void backgroundProgressWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            using (FunctionTimer timer = new FunctionTimer())
            {
                try
                {
                    string strMessage = string.Empty;
                    this.UseWaitCursor = false;

                    if (e.Error != null)
                    {
                        strMessage = string.Format("An error occurred: {0}", e.Error.Message);
                        GaldalinTrace.WriteLine(strMessage);
                    }

                    if (e.Result != null)
                    {
                        DialogResult result = (DialogResult)(e.Result);
                        buttonOK.DialogResult = result;
                        buttonOK.Enabled = true;
                        strMessage = string.Format("Result = {0}", result.ToString());
                        GaldalinTrace.WriteLine(strMessage);

                        if (buttonOK.DialogResult == DialogResult.OK)
                        {
                            EventArgs ev = new EventArgs();
                            this.InvokeOnClick(buttonOK, ev);
                        }
                        else if (buttonOK.DialogResult == DialogResult.Abort)
                        {
                            // strMessage now holds the "Result = Abort" text, which is what the
                            // user sees.
                            MessageBox.Show(strMessage);
                            EventArgs ev = new EventArgs();
                            this.InvokeOnClick(buttonCancel, ev);
                        }
                    }
                }
                catch (Exception ee)
                {
                    GaldalinTrace.WriteException(ee);
                }
            }
        }

        /// <summary>
        /// Sets the icon of the picture that resets the title list to the default title.
        /// </summary>
        private void SetupSearchControl()
        {
            pictureDefaultTitle.Image = ResourceHelper.GetImage("arrow_back_outline");
        }

        /// <summary>
        /// Refills the title list from m_TitleList filtered by query against "Year
        /// ShortProductName", ignoring case, keeping m_TempTitleList and the list box items in
        /// step. Example: query "2023 ind" matches a title with Year 2023 and ShortProductName
        /// "Industry". With no remembered title the saved default is selected; the remembered title
        /// is appended when the filter hides it and is then selected.
        /// </summary>
        private void SetIndustryTitleVersion(string query)
        {
            if (!string.IsNullOrEmpty(query))
            {
                m_TempTitleList = new List<BaseTitleVersionData>(
                       from x in m_TitleList
                       where (x.Year + " " + x.ShortProductName).ToLower().Contains(query.ToLower())
                       select x);
            }
            else
            {
                m_TempTitleList = new List<BaseTitleVersionData>(m_TitleList);
            }
            
            industryComboBox.Items.Clear();
            foreach (BaseTitleVersionData info in this.m_TempTitleList)
            {
                industryComboBox.Items.Add(info.ShortNameDisplay);
            }

            if (m_SelectedTitle == null)
            {
                //select the selected or default title
                if (industryComboBox.Items.Count > 0)
                {
                    BaseTitleVersionData defaultTitle = GetTitleDefaultValue();
                    // The default is selected only if its display name survived the filter.
                    if (defaultTitle != null && industryComboBox.Items.Contains(defaultTitle.ShortNameDisplay))
                    {
                        industryComboBox.Text = defaultTitle.ShortNameDisplay;
                    }
                }
                m_SelectedTitle = this.SelectedTitleVerion;
            }

            if (m_TempTitleList != null && m_SelectedTitle != null)
            {
                // Appending to both lists keeps their indexes matched; selecting by Text raises
                // SelectedIndexChanged, which reloads only if the title ID changed.
                if (!industryComboBox.Items.Contains(m_SelectedTitle.ShortNameDisplay))
                {
                    m_TempTitleList.Add(m_SelectedTitle);
                    industryComboBox.Items.Add(m_SelectedTitle.ShortNameDisplay);
                }
                industryComboBox.Text = m_SelectedTitle.ShortNameDisplay;
            }
        }

        /// <summary>
        /// Confirms the list box selection is the title whose workpapers are loaded: the entry at
        /// SelectedIndex in m_TempTitleList must show the same text as the selected item and have
        /// m_SelectedTitleID as its ID. Otherwise, or on error, the mismatch message is shown and
        /// false is returned.
        /// </summary>
        private bool ValidateSelection()
        {
            try
            {
                if (m_TempTitleList.Count > industryComboBox.SelectedIndex && industryComboBox.SelectedIndex != -1)
                {
                    BaseTitleVersionData titleData = m_TempTitleList[industryComboBox.SelectedIndex];

                    if (titleData.ShortNameDisplay.IsStringEqual((string)industryComboBox.SelectedItem) &&
                        titleData.ID.IsStringEqual(m_SelectedTitleID))
                    {
                        return true;
                    }
                }
            }
            catch (Exception ee)
            {
                GaldalinTrace.WriteException(ee);
            }

            MessageBox.Show(ResourceHelper.GetString("Msg_TitleWorkpaper_Mismatch"),
                            ResourceHelper.GetString("Msg_Galdalin_engagement"),
                            MessageBoxButtons.OK, MessageBoxIcon.Information);
            return false;
        }

    #endregion Private Methods

        /// <summary>
        /// Forgets the remembered title and clears the filter so SetIndustryTitleVersion reselects
        /// the saved default title.
        /// </summary>
        private void pictureDefaultTitle_Click(object sender, EventArgs e)
        {
            m_SelectedTitle = null;
            this.SetIndustryTitleVersion(string.Empty);
        }

        /// <summary>
        /// splitter move handlers so that the checkbox and the buttons are responsive to user
        /// </summary> 

        private void splitContainer1_SplitterMoved(object sender, SplitterEventArgs e)
        {
            // Keeps a 5-pixel gap between the independent-only checkbox and Expand All. Example:
            // Left 7, Width 313 and the button at 300 give 325 > 300, so AutoSize is turned off
            // and the width set to 300 - 7 - 5 = 288; when room returns AutoSize is tried again
            // and undone if the natural width still overlaps.
            if (this.chkShowOnlyIndependentWp.Left + this.chkShowOnlyIndependentWp.Width + 5 > this.btnExpandAll.Left)
            {
                this.chkShowOnlyIndependentWp.AutoSize = false;
                this.chkShowOnlyIndependentWp.Width = this.btnExpandAll.Left - this.chkShowOnlyIndependentWp.Left - 5;
            }
            else
            {
                this.chkShowOnlyIndependentWp.AutoSize = true;
                if (this.chkShowOnlyIndependentWp.Left + this.chkShowOnlyIndependentWp.Width + 5 > this.btnExpandAll.Left)
                {
                    this.chkShowOnlyIndependentWp.AutoSize = false;
                    this.chkShowOnlyIndependentWp.Width = this.btnExpandAll.Left - this.chkShowOnlyIndependentWp.Left - 5;
                }
            }
        }

        /// <summary>
        /// Search functions to search along the workpapers 
        /// </summary>

        private void txtSearch_TextChanged(object sender, EventArgs e)
        {
            PopulateTreeView();

            this.buttonOK.Enabled = GetEnabledDisabledOK();
        }

        private void Search1_SearchClearClick()
        {
            // Clearing the title search shows all titles again, keeping the remembered one
            // selected.
            this.SetIndustryTitleVersion(string.Empty);
        }

        private void Search1_TextChanged()
        {
            // Each change of the title search text refilters the title list.
            this.SetIndustryTitleVersion(searchBox1.Text);
        }

        private void Search2_SearchClearClick()
        {
            // The tree is rebuilt from the whole catalog; remembered checks come back through
            // PopulateTreeView.
            PopulateTreeView();

            this.buttonOK.Enabled = GetEnabledDisabledOK();
        }

        private void Search2_TextChanged()
        {
            // Each change rebuilds the tree; OK is re-evaluated because checked nodes may now be
            // hidden.
            PopulateTreeView();

            this.buttonOK.Enabled = GetEnabledDisabledOK();
        }

    #region Windows Form Designer generated code

        /// <summary>
        /// Container for designer components such as the image list; disposed in Dispose.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private System.Windows.Forms.GroupBox descriptionGroupBox;
        private System.Windows.Forms.Label labelWpDescription;
        /// <summary>
        /// Runs the insertion off the UI thread and reports progress; wired to DoWork,
        /// ProgressChanged and RunWorkerCompleted in InitializeComponent.
        /// </summary>
        private System.ComponentModel.BackgroundWorker backgroundProgressWorker;
        private System.Windows.Forms.ImageList smallIconImageList;
        /// <summary>
        /// Two-level tree with checkboxes: group nodes without Tag at the root and workpaper nodes,
        /// whose Tag is their definition, beneath.
        /// </summary>
        private System.Windows.Forms.TreeView tvwWorkPapers;
        private System.Windows.Forms.Label labelWpName;
        private System.Windows.Forms.Button btnExpandAll;
        private System.Windows.Forms.Button btnCollapseAll;
        private System.Windows.Forms.CheckBox chkShowOnlyIndependentWp;
        /// <summary>
        /// A ListBox; its items are kept in the same order as m_TempTitleList.
        /// </summary>
        private System.Windows.Forms.ListBox industryComboBox;
        private System.Windows.Forms.PictureBox pictureDefaultTitle;
        private System.Windows.Forms.GroupBox gbTitleSelection;
        private System.Windows.Forms.GroupBox gbWorkpaperSelection;
        private System.Windows.Forms.SplitContainer splitContainer1;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Button buttonOK;
        private System.Windows.Forms.Button buttonCancel;
        private System.Windows.Forms.Label progressTextBox;
        private System.Windows.Forms.Button buttonHelp;
        /// <summary>
        /// Hidden until OK starts the worker; its maximum comes from the first progress report.
        /// </summary>
        private System.Windows.Forms.ProgressBar toolStripProgressBar1;
        private System.Windows.Forms.Panel panel2;
        /// <summary>
        /// searchBox1 filters the titles and searchBox2 filters the workpapers.
        /// </summary>
        private SearchBox searchBox1;
        private SearchBox searchBox2;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // Components are released only when disposing is true, that is on an explicit Dispose
            // rather than finalization.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout and wiring. BeforeExpand and BeforeCollapse share one handler; Cancel
        /// carries DialogResult.Cancel and is the form's CancelButton, so it closes the dialog with
        /// no code of its own; OK is the AcceptButton but has no DialogResult until the worker
        /// finishes; the form is a fixed dialog centred on its parent.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.descriptionGroupBox = new System.Windows.Forms.GroupBox();
            this.labelWpName = new System.Windows.Forms.Label();
            this.labelWpDescription = new System.Windows.Forms.Label();
            this.searchBox1 = new SearchBox();
            this.backgroundProgressWorker = new System.ComponentModel.BackgroundWorker();
            this.smallIconImageList = new System.Windows.Forms.ImageList(this.components);
            this.tvwWorkPapers = new System.Windows.Forms.TreeView();
            this.btnExpandAll = new System.Windows.Forms.Button();
            this.btnCollapseAll = new System.Windows.Forms.Button();
            this.chkShowOnlyIndependentWp = new System.Windows.Forms.CheckBox();
            this.industryComboBox = new System.Windows.Forms.ListBox();
            this.pictureDefaultTitle = new System.Windows.Forms.PictureBox();
            this.gbTitleSelection = new System.Windows.Forms.GroupBox();
            this.gbWorkpaperSelection = new System.Windows.Forms.GroupBox();
            this.searchBox2 = new SearchBox();
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.panel1 = new System.Windows.Forms.Panel();
            this.buttonOK = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.progressTextBox = new System.Windows.Forms.Label();
            this.buttonHelp = new System.Windows.Forms.Button();
            this.toolStripProgressBar1 = new System.Windows.Forms.ProgressBar();
            this.panel2 = new System.Windows.Forms.Panel();
            this.descriptionGroupBox.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureDefaultTitle)).BeginInit();
            this.gbTitleSelection.SuspendLayout();
            this.gbWorkpaperSelection.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).BeginInit();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.panel1.SuspendLayout();
            this.panel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // descriptionGroupBox
            // 
            this.descriptionGroupBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.descriptionGroupBox.Controls.Add(this.labelWpName);
            this.descriptionGroupBox.Controls.Add(this.labelWpDescription);
            this.descriptionGroupBox.Location = new System.Drawing.Point(393, 53);
            this.descriptionGroupBox.Margin = new System.Windows.Forms.Padding(0);
            this.descriptionGroupBox.Name = "descriptionGroupBox";
            this.descriptionGroupBox.Size = new System.Drawing.Size(180, 410);
            this.descriptionGroupBox.TabIndex = 5;
            this.descriptionGroupBox.TabStop = false;
            this.descriptionGroupBox.Text = "Details of selected workpaper";
            // 
            // labelWpName
            // 
            this.labelWpName.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.labelWpName.CausesValidation = false;
            this.labelWpName.Location = new System.Drawing.Point(6, 24);
            this.labelWpName.Margin = new System.Windows.Forms.Padding(0);
            this.labelWpName.Name = "labelWpName";
            this.labelWpName.Size = new System.Drawing.Size(164, 101);
            this.labelWpName.TabIndex = 1;
            this.labelWpName.Text = "labelWpName";
            // 
            // labelWpDescription
            // 
            this.labelWpDescription.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.labelWpDescription.CausesValidation = false;
            this.labelWpDescription.Location = new System.Drawing.Point(6, 138);
            this.labelWpDescription.Margin = new System.Windows.Forms.Padding(0);
            this.labelWpDescription.Name = "labelWpDescription";
            this.labelWpDescription.Size = new System.Drawing.Size(164, 262);
            this.labelWpDescription.TabIndex = 0;
            this.labelWpDescription.Text = "labelWpDesc";
            // 
            // searchBox1
            // 
            this.searchBox1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.searchBox1.BackColor = System.Drawing.Color.Transparent;
            this.searchBox1.Location = new System.Drawing.Point(28, 22);
            this.searchBox1.Name = "searchBox1";
            this.searchBox1.Size = new System.Drawing.Size(253, 25);
            this.searchBox1.TabIndex = 14;
            // 
            // backgroundProgressWorker
            // 
            this.backgroundProgressWorker.WorkerReportsProgress = true;
            this.backgroundProgressWorker.WorkerSupportsCancellation = true;
            this.backgroundProgressWorker.DoWork += new System.ComponentModel.DoWorkEventHandler(this.backgroundProgressWorker_DoWork);
            this.backgroundProgressWorker.ProgressChanged += new System.ComponentModel.ProgressChangedEventHandler(this.backgroundProgressWorker_ProgressChanged);
            this.backgroundProgressWorker.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.backgroundProgressWorker_RunWorkerCompleted);
            // 
            // smallIconImageList
            // 
            this.smallIconImageList.ColorDepth = System.Windows.Forms.ColorDepth.Depth8Bit;
            this.smallIconImageList.ImageSize = new System.Drawing.Size(16, 16);
            this.smallIconImageList.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // tvwWorkPapers
            // 
            this.tvwWorkPapers.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tvwWorkPapers.CheckBoxes = true;
            this.tvwWorkPapers.ImageIndex = 0;
            this.tvwWorkPapers.ImageList = this.smallIconImageList;
            this.tvwWorkPapers.Location = new System.Drawing.Point(6, 67);
            this.tvwWorkPapers.Margin = new System.Windows.Forms.Padding(0);
            this.tvwWorkPapers.Name = "tvwWorkPapers";
            this.tvwWorkPapers.SelectedImageIndex = 0;
            this.tvwWorkPapers.ShowNodeToolTips = true;
            this.tvwWorkPapers.Size = new System.Drawing.Size(380, 397);
            this.tvwWorkPapers.TabIndex = 5;
            this.tvwWorkPapers.BeforeCheck += new System.Windows.Forms.TreeViewCancelEventHandler(this.TreeView_NodeCheck);
            this.tvwWorkPapers.AfterCheck += new System.Windows.Forms.TreeViewEventHandler(this.TreeView_NodeAfterCheck);
            this.tvwWorkPapers.BeforeCollapse += new System.Windows.Forms.TreeViewCancelEventHandler(this.TreeView_BeforeExpand);
            this.tvwWorkPapers.BeforeExpand += new System.Windows.Forms.TreeViewCancelEventHandler(this.TreeView_BeforeExpand);
            this.tvwWorkPapers.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.TreeView_SelectedNodeChanged);
            this.tvwWorkPapers.NodeMouseDoubleClick += new System.Windows.Forms.TreeNodeMouseClickEventHandler(this.TreeView_NodeMouseDoubleClick);
            this.tvwWorkPapers.Enter += new System.EventHandler(this.TreeView_Enter);
            this.tvwWorkPapers.KeyDown += new System.Windows.Forms.KeyEventHandler(this.TreeView_KeyDown);
            this.tvwWorkPapers.Leave += new System.EventHandler(this.TreeView_Leave);
            this.tvwWorkPapers.MouseDown += new System.Windows.Forms.MouseEventHandler(this.TreeView_MouseDown);
            // 
            // btnExpandAll
            // 
            this.btnExpandAll.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnExpandAll.BackColor = System.Drawing.SystemColors.Control;
            this.btnExpandAll.FlatAppearance.BorderSize = 0;
            this.btnExpandAll.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnExpandAll.Location = new System.Drawing.Point(503, 16);
            this.btnExpandAll.Margin = new System.Windows.Forms.Padding(0);
            this.btnExpandAll.Name = "btnExpandAll";
            this.btnExpandAll.Size = new System.Drawing.Size(24, 24);
            this.btnExpandAll.TabIndex = 2;
            this.btnExpandAll.UseVisualStyleBackColor = false;
            this.btnExpandAll.Click += new System.EventHandler(this.btnExpandAll_Click);
            // 
            // btnCollapseAll
            // 
            this.btnCollapseAll.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCollapseAll.FlatAppearance.BorderSize = 0;
            this.btnCollapseAll.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnCollapseAll.Location = new System.Drawing.Point(534, 16);
            this.btnCollapseAll.Margin = new System.Windows.Forms.Padding(0);
            this.btnCollapseAll.Name = "btnCollapseAll";
            this.btnCollapseAll.Size = new System.Drawing.Size(24, 24);
            this.btnCollapseAll.TabIndex = 3;
            this.btnCollapseAll.UseVisualStyleBackColor = true;
            this.btnCollapseAll.Click += new System.EventHandler(this.btnCollapseAll_Click);
            // 
            // chkShowOnlyIndependentWp
            // 
            this.chkShowOnlyIndependentWp.AutoSize = true;
            this.chkShowOnlyIndependentWp.Location = new System.Drawing.Point(7, 46);
            this.chkShowOnlyIndependentWp.Margin = new System.Windows.Forms.Padding(0);
            this.chkShowOnlyIndependentWp.Name = "chkShowOnlyIndependentWp";
            this.chkShowOnlyIndependentWp.Size = new System.Drawing.Size(313, 17);
            this.chkShowOnlyIndependentWp.TabIndex = 11;
            this.chkShowOnlyIndependentWp.Text = "Add independent workpapers without foundation workpapers";
            this.chkShowOnlyIndependentWp.UseVisualStyleBackColor = true;
            this.chkShowOnlyIndependentWp.CheckedChanged += new System.EventHandler(this.chkShowOnlyIndependentWp_CheckedChanged);
            // 
            // industryComboBox
            // 
            this.industryComboBox.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.industryComboBox.FormattingEnabled = true;
            this.industryComboBox.HorizontalScrollbar = true;
            this.industryComboBox.IntegralHeight = false;
            this.industryComboBox.Location = new System.Drawing.Point(8, 53);
            this.industryComboBox.Margin = new System.Windows.Forms.Padding(2);
            this.industryComboBox.Name = "industryComboBox";
            this.industryComboBox.Size = new System.Drawing.Size(273, 411);
            this.industryComboBox.TabIndex = 14;
            this.industryComboBox.SelectedIndexChanged += new System.EventHandler(this.industryComboBox_SelectedIndexChanged);
            // 
            // pictureDefaultTitle
            // 
            this.pictureDefaultTitle.Location = new System.Drawing.Point(8, 24);
            this.pictureDefaultTitle.Margin = new System.Windows.Forms.Padding(2);
            this.pictureDefaultTitle.Name = "pictureDefaultTitle";
            this.pictureDefaultTitle.Size = new System.Drawing.Size(15, 16);
            this.pictureDefaultTitle.TabIndex = 23;
            this.pictureDefaultTitle.TabStop = false;
            this.pictureDefaultTitle.Click += new System.EventHandler(this.pictureDefaultTitle_Click);
            // 
            // gbTitleSelection
            // 
            this.gbTitleSelection.Controls.Add(this.searchBox1);
            this.gbTitleSelection.Controls.Add(this.pictureDefaultTitle);
            this.gbTitleSelection.Controls.Add(this.industryComboBox);
            this.gbTitleSelection.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gbTitleSelection.Location = new System.Drawing.Point(0, 0);
            this.gbTitleSelection.Margin = new System.Windows.Forms.Padding(2);
            this.gbTitleSelection.Name = "gbTitleSelection";
            this.gbTitleSelection.Padding = new System.Windows.Forms.Padding(2);
            this.gbTitleSelection.Size = new System.Drawing.Size(287, 471);
            this.gbTitleSelection.TabIndex = 24;
            this.gbTitleSelection.TabStop = false;
            this.gbTitleSelection.Text = "Industry title selection";
            // 
            // gbWorkpaperSelection
            // 
            this.gbWorkpaperSelection.Controls.Add(this.searchBox2);
            this.gbWorkpaperSelection.Controls.Add(this.chkShowOnlyIndependentWp);
            this.gbWorkpaperSelection.Controls.Add(this.tvwWorkPapers);
            this.gbWorkpaperSelection.Controls.Add(this.descriptionGroupBox);
            this.gbWorkpaperSelection.Controls.Add(this.btnExpandAll);
            this.gbWorkpaperSelection.Controls.Add(this.btnCollapseAll);
            this.gbWorkpaperSelection.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gbWorkpaperSelection.Location = new System.Drawing.Point(0, 0);
            this.gbWorkpaperSelection.Margin = new System.Windows.Forms.Padding(2);
            this.gbWorkpaperSelection.Name = "gbWorkpaperSelection";
            this.gbWorkpaperSelection.Padding = new System.Windows.Forms.Padding(2);
            this.gbWorkpaperSelection.Size = new System.Drawing.Size(580, 471);
            this.gbWorkpaperSelection.TabIndex = 25;
            this.gbWorkpaperSelection.TabStop = false;
            this.gbWorkpaperSelection.Text = "Workpaper selection";
            // 
            // searchBox2
            // 
            this.searchBox2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.searchBox2.BackColor = System.Drawing.Color.Transparent;
            this.searchBox2.Location = new System.Drawing.Point(7, 23);
            this.searchBox2.Name = "searchBox2";
            this.searchBox2.Size = new System.Drawing.Size(377, 20);
            this.searchBox2.TabIndex = 12;
            // 
            // splitContainer1
            // 
            this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer1.Location = new System.Drawing.Point(8, 8);
            this.splitContainer1.Margin = new System.Windows.Forms.Padding(8);
            this.splitContainer1.Name = "splitContainer1";
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.Controls.Add(this.gbTitleSelection);
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.Controls.Add(this.gbWorkpaperSelection);
            this.splitContainer1.Size = new System.Drawing.Size(870, 471);
            this.splitContainer1.SplitterDistance = 287;
            this.splitContainer1.SplitterWidth = 3;
            this.splitContainer1.TabIndex = 26;
            this.splitContainer1.SplitterMoved += new System.Windows.Forms.SplitterEventHandler(this.splitContainer1_SplitterMoved);
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.buttonOK);
            this.panel1.Controls.Add(this.buttonCancel);
            this.panel1.Controls.Add(this.progressTextBox);
            this.panel1.Controls.Add(this.buttonHelp);
            this.panel1.Controls.Add(this.toolStripProgressBar1);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel1.Location = new System.Drawing.Point(0, 487);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(886, 38);
            this.panel1.TabIndex = 27;
            // 
            // buttonOK
            // 
            this.buttonOK.Location = new System.Drawing.Point(632, 6);
            this.buttonOK.Margin = new System.Windows.Forms.Padding(0);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new System.Drawing.Size(75, 23);
            this.buttonOK.TabIndex = 6;
            this.buttonOK.Text = "OK";
            this.buttonOK.UseVisualStyleBackColor = true;
            this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
            // 
            // buttonCancel
            // 
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Location = new System.Drawing.Point(717, 6);
            this.buttonCancel.Margin = new System.Windows.Forms.Padding(0);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(75, 23);
            this.buttonCancel.TabIndex = 7;
            this.buttonCancel.Text = "Cancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
            // 
            // progressTextBox
            // 
            this.progressTextBox.Location = new System.Drawing.Point(144, 10);
            this.progressTextBox.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.progressTextBox.Name = "progressTextBox";
            this.progressTextBox.Size = new System.Drawing.Size(300, 14);
            this.progressTextBox.TabIndex = 13;
            this.progressTextBox.Text = "label1";
            // 
            // buttonHelp
            // 
            this.buttonHelp.Location = new System.Drawing.Point(801, 6);
            this.buttonHelp.Margin = new System.Windows.Forms.Padding(0);
            this.buttonHelp.Name = "buttonHelp";
            this.buttonHelp.Size = new System.Drawing.Size(75, 23);
            this.buttonHelp.TabIndex = 8;
            this.buttonHelp.Text = "&Help";
            this.buttonHelp.UseVisualStyleBackColor = true;
            this.buttonHelp.Click += new System.EventHandler(this.buttonHelp_Click);
            // 
            // toolStripProgressBar1
            // 
            this.toolStripProgressBar1.Location = new System.Drawing.Point(12, 5);
            this.toolStripProgressBar1.Margin = new System.Windows.Forms.Padding(2);
            this.toolStripProgressBar1.Name = "toolStripProgressBar1";
            this.toolStripProgressBar1.Size = new System.Drawing.Size(112, 25);
            this.toolStripProgressBar1.TabIndex = 12;
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.splitContainer1);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel2.Location = new System.Drawing.Point(0, 0);
            this.panel2.Name = "panel2";
            this.panel2.Padding = new System.Windows.Forms.Padding(8);
            this.panel2.Size = new System.Drawing.Size(886, 487);
            this.panel2.TabIndex = 28;
            // 
            // CreateNewWorkpapersForm
            // 
            this.AcceptButton = this.buttonOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new System.Drawing.Size(886, 525);
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.panel1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "CreateNewWorkpapersForm";
            this.ShowInTaskbar = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "New Knowledge Coach Workpaper";
            this.Load += new System.EventHandler(this.formEvents_Load);
            this.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.formEvents_HelpRequested);
            this.descriptionGroupBox.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureDefaultTitle)).EndInit();
            this.gbTitleSelection.ResumeLayout(false);
            this.gbWorkpaperSelection.ResumeLayout(false);
            this.gbWorkpaperSelection.PerformLayout();
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).EndInit();
            this.splitContainer1.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.ResumeLayout(false);
        }

    #endregion Windows Form Designer generated code
    }
}
