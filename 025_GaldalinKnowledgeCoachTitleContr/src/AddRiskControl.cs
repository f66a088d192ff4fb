/*
 * Hosts a stack of expandable risk panes and wires detail-entry controls and a risk summary into
 * them for the current title. SetContext must run first: it builds the child controls, loads the
 * licence, creates the detail controls that match the title type, opens the pane for the requested
 * risk type and attaches the summary last. Each pane's expand handler records its risk type in the
 * shared m_InfoToRiskPane, collapses the other panes and sizes itself to fill the container. A
 * shared ExpandedChanging handler asks before unsaved detail edits are discarded. Events from the
 * detail controls and the summary are relayed outward through this control's own events, and
 * EditRisk loads serialized risk XML into the matching detail control.
 */
using System;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using DevComponents.DotNetBar;
using Galdalin.KnowledgeCoach.Interface;
using Galdalin.KnowledgeCoach.Services;
using Galdalin.CommonLibrary.Tracing;

namespace Galdalin.KnowledgeCoach.TitleControlLibrary
{
    public partial class AddRiskControl : UserControl, IRiskPaneHelper
    {
        #region Private Variables
        /// <summary>
        /// True only while EditRisk is loading a risk. The expand handlers check it so that opening
        /// a pane for editing skips ResetRiskControl, which would otherwise clear the data just
        /// loaded. EditRisk sets it back to false at the end of its normal path.
        /// </summary>
        private bool m_isEdit;
        /// <summary>
        /// Licence fetched for the binder and cached here, so ResetupLicence looks it up again only
        /// when the earlier lookup returned null or failed.
        /// </summary>
        private KCLicense m_licence;
        /// <summary>
        /// Number of pane titles subtracted when an expanded pane is sized. AddRisk and
        /// AdjustPaneSettings set it to 2, which matches the two collapsed titles that share the
        /// container with the open pane.
        /// </summary>
        private int paneHeight;
        #endregion
        /// <summary>
        /// Shared context holding the binder and title identifiers, the title type that decides
        /// which panes exist, and the current RiskType. The expand handlers overwrite RiskType and
        /// RiskPane_ExpandedChanging reads it. Null until SetContext runs.
        /// </summary>
        private IInfoToRiskPane m_InfoToRiskPane;
        /// <summary>
        /// These detail controls stay null until CreateRiskControl runs for a matching title type:
        /// the financial and specific ones for a financial title, the major program and compliance
        /// ones for a major program title.
        /// </summary>
        public IRiskUserControl FinancialRiskDetail;
        public IRiskUserControl AssertionRiskDetail;
        public IRiskUserControl MajorProgramLevelRiskDetail;
        public IRiskUserControl ComplianceRequirementRiskDetail;
        /// <summary>
        /// Created last in SetContext. RefreshRiskSummary skips it while it is null, but
        /// RefreshRisk and LocateRiskInPane call it directly.
        /// </summary>
        public CollectedRisks RiskSummary;
        /// <summary>
        /// Win32 SendMessage from user32, used by the expand handlers to send a message with fixed
        /// arguments to a child window inside the pane that was just opened.
        /// </summary>
        [DllImport("user32.dll", CharSet = CharSet.Auto)]
        private static extern int SendMessage(IntPtr hWnd, int wMsg, IntPtr wParam, IntPtr lParam);


        /// <summary>
        /// Raised with the summary's drill-down arguments, relayed by RiskSummary_OnRiskDrillDown.
        /// </summary>
        public event RiskNodeDrillDown OnRiskNodeDrillDown;
        //Enable\Disable delete button on the Risk Detail buttons.
        public event EnableDisableDeleteRiskButton OnEnableDisableDeleteRiskButton;
        /// <summary>
        /// Raised by RiskAdded after a detail control reports a new risk, once the summary has been
        /// refreshed.
        /// </summary>
        public event RefreshWorkpaperFromAddIns OnRefreshWorkpaper;
        /// <summary>
        /// Only times construction. The designer controls are not built here, so every child field
        /// is null until SetContext calls InitializeComponent.
        /// </summary>
        public AddRiskControl()
        {
            using (FunctionTimer ftimer = new FunctionTimer())
            {
            }
        }

        /// <summary>
        /// Returns the control itself, so a host can place the pane through the interface.
        /// </summary>
        public Control UI
        {
            get { return this; }
        }

        /// <summary>
        /// Must be called before any other member is used. The order matters: InitializeComponent
        /// creates the panes the later steps touch, the licence lookup needs BinderID,
        /// CreateRiskControl needs TitleType, and AddRisk opens the requested pane. The summary is
        /// attached last, so any RefreshRiskSummary calls made while the pane opens find it null
        /// and do nothing.
        /// </summary>
        public void SetContext(IInfoToRiskPane infoToRiskPane)
        {
            using (FunctionTimer ftimer = new FunctionTimer())
            {
                try
                {
                    InitializeComponent();
                    m_isEdit = false;
                    // AddRisk below copies infoToRiskPane into this same object, so that copy is
                    // onto itself.
                    m_InfoToRiskPane = infoToRiskPane;

                    //Setting up the License for the workpaper.
                    SetupLicence();

                    CreateRiskControl();

                    AddRisk(m_InfoToRiskPane);

                    InitializeCollectedRisk();
                }
                catch (Exception ex)
                {
                    // AddRisk, CreateRiskControl and InitializeCollectedRisk log before
                    // rethrowing, and SetupLicence swallows its own errors, so only an
                    // InitializeComponent failure arrives here unlogged.
                    throw ex;
                }
            }
        }

        /// <summary>
        /// Looks up the binder's licence and, if one exists, sets up the licence check for the
        /// working title. Failures are logged and swallowed, so SetContext continues without a
        /// licence.
        /// </summary>
        private void SetupLicence()
        {
            try
            {
                m_licence = ClientServices.GetWorkpaperLicence(m_InfoToRiskPane.BinderID);
                if (m_licence != null)
                {
                    Factory.GetLicenceCheck().SetupLicence(m_licence, m_InfoToRiskPane.WorkingTitleID);
                }
            }
            catch (Exception err)
            {
                GaldalinTrace.WriteException(err);
            }
        }

        /// <summary>
        /// Clears the licence check and sets it up again with the cached licence, fetching the
        /// licence first only if none was cached. A null lookup leaves the check untouched, and any
        /// error is logged and swallowed.
        /// </summary>
        public void ResetupLicence()
        {
            try
            {
                if (m_licence == null)
                {
                    m_licence = ClientServices.GetWorkpaperLicence(m_InfoToRiskPane.BinderID);
                }
                if (m_licence != null)
                {
                    Factory.GetLicenceCheck().ResetLicence();
                    Factory.GetLicenceCheck().SetupLicence(m_licence, m_InfoToRiskPane.WorkingTitleID);
                }
            }
            catch (Exception err)
            {
                GaldalinTrace.WriteException(err);
            }
        }

        /// <summary>
        /// Resets the detail control for the context's RiskType and opens its pane. Requires
        /// SetContext to have run, since it writes into m_InfoToRiskPane. The RiskType must belong
        /// to the current title type. For example, a Financial risk on a major program title finds
        /// FinancialRiskDetail null, and the resulting exception is logged and rethrown.
        /// </summary>
        public void AddRisk(IInfoToRiskPane infoToRiskPane)
        {
            using (FunctionTimer ftimer = new FunctionTimer(infoToRiskPane.ToString()))
            {
                try
                {
                    // Copies the incoming values into the existing context object instead of
                    // replacing the reference. The object handed to the detail controls and the
                    // summary when they were created is therefore the one that gets updated.
                    m_InfoToRiskPane.CopyData(infoToRiskPane);

                    // With a 626-pixel container, 26-pixel titles and a 20-pixel help strip, an
                    // opened pane gets 626 - (26 * 2 + 20) = 554 pixels. That leaves room for the
                    // two other visible titles.
                    paneHeight = 2; //panCollectedRisks as having two headers

                    // Setting Expanded raises the pane's ExpandedChanging and ExpandedChanged
                    // handlers. The shared unsaved-change prompt may run, and the changed handler
                    // collapses the other panes and sizes this one. A RiskType with no case here
                    // opens nothing.
                    switch (m_InfoToRiskPane.RiskType)
                    {
                        case RiskType.Financial:
                            {
                                FinancialRiskDetail.ResetUI();
                                expFinancial.Expanded = true;
                                break;
                            }
                        case RiskType.Assertion:
                            {
                                AssertionRiskDetail.ResetUI();
                                expAssertion.Expanded = true;
                                break;
                            }
                        case RiskType.ComplianceRequirement:
                            {
                                ComplianceRequirementRiskDetail.ResetUI();
                                expCompliance.Expanded = true;
                                break;
                            }

                        case RiskType.MajorProgramLevel:
                            {
                                MajorProgramLevelRiskDetail.ResetUI();
                                expMajorProgram.Expanded = true;
                                break;
                            }

                        // The summary has no detail control to reset; its changed handler
                        // refreshes it instead.
                        case RiskType.CollectedRisks:
                            {
                                expCollectedRisk.Expanded = true;
                                break;
                            }
                    }

                    //Enable disable the delete button on the risk detail button.
                    if (OnEnableDisableDeleteRiskButton != null)
                    {
                        // Outside EditRisk, m_isEdit is false here, so the host receives false for
                        // its delete button.
                        OnEnableDisableDeleteRiskButton.Invoke(m_isEdit);
                    }
                    // Reapplies pane visibility for the title type and refreshes the summary if it
                    // already exists.
                    SetPaneVisibility();
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                    throw;
                }
            }
        }

        /// <summary>
        /// Creates the two detail controls for the current title type, each only once, subscribes
        /// to their events and docks each one to fill its pane. Title types other than Financial
        /// and MajorProgram get no detail controls. Repeated calls, such as those from EditRisk,
        /// reuse the existing controls.
        /// </summary>
        private void CreateRiskControl()
        {
            using (FunctionTimer ftimer = new FunctionTimer())
            {
                try
                {
                    if (m_InfoToRiskPane.TitleType == TitleType.Financial)
                    {
                        if (FinancialRiskDetail == null)
                        {
                            FinancialRiskDetail = GetFinancialRiskControl();

                            // Both financial-title detail controls report delete-button state
                            // through the same relay handler. The major program controls below
                            // subscribe only to OnRiskAdded.
                            FinancialRiskDetail.OnEnableDisableRiskDeleteButton += new EnableDisableRiskDeleteButton(FinancialRiskDetail_OnEnableDisableRiskDeleteButton);
                            FinancialRiskDetail.OnRiskAdded += new RiskAdded(RiskAdded);
                            // Guards against adding the same control to the pane twice. New
                            // controls start outside edit mode.
                            if (!expFinancial.Controls.Contains(FinancialRiskDetail as UserControl))
                            {
                                expFinancial.Controls.Add(FinancialRiskDetail as UserControl);
                                ((UserControl)FinancialRiskDetail).Dock = DockStyle.Fill;
                                FinancialRiskDetail.IsEditMode = false;
                            }
                        }
                        if (AssertionRiskDetail == null)
                        {
                            AssertionRiskDetail = GetSpecificRiskControl();

                            AssertionRiskDetail.OnEnableDisableRiskDeleteButton += new EnableDisableRiskDeleteButton(FinancialRiskDetail_OnEnableDisableRiskDeleteButton);
                            AssertionRiskDetail.OnRiskAdded += new RiskAdded(RiskAdded);
                            if (!expAssertion.Controls.Contains(AssertionRiskDetail as UserControl))
                            {
                                expAssertion.Controls.Add(AssertionRiskDetail as UserControl);
                                ((UserControl)AssertionRiskDetail).Dock = DockStyle.Fill;
                                AssertionRiskDetail.IsEditMode = false;
                            }
                        }
                    }
                    // This is not an else-if, but the two title-type tests cannot both match one
                    // value, so at most one pair is built per call.
                    if (m_InfoToRiskPane.TitleType == TitleType.MajorProgram)
                    {
                        if (MajorProgramLevelRiskDetail == null)
                        {
                            MajorProgramLevelRiskDetail = GetMajorProgramRiskControl();

                            MajorProgramLevelRiskDetail.OnRiskAdded += new RiskAdded(RiskAdded);
                            if (!expMajorProgram.Controls.Contains(MajorProgramLevelRiskDetail as UserControl))
                            {
                                expMajorProgram.Controls.Add(MajorProgramLevelRiskDetail as UserControl);
                                ((UserControl)MajorProgramLevelRiskDetail).Dock = DockStyle.Fill;
                                MajorProgramLevelRiskDetail.IsEditMode = false;
                            }
                        }
                        if (ComplianceRequirementRiskDetail == null)
                        {
                            // The factory also assigns this field itself, so this assignment
                            // stores the same reference.
                            ComplianceRequirementRiskDetail = GetComplaianceRequirementRiskControl();

                            ComplianceRequirementRiskDetail.OnRiskAdded += new RiskAdded(RiskAdded);
                            if (!expCompliance.Controls.Contains(ComplianceRequirementRiskDetail as UserControl))
                            {
                                expCompliance.Controls.Add(ComplianceRequirementRiskDetail as UserControl);
                                ((UserControl)ComplianceRequirementRiskDetail).Dock = DockStyle.Fill;
                                ComplianceRequirementRiskDetail.IsEditMode = false;
                            }
                        }
                    }
                    // Runs after the controls exist. Before InitializeCollectedRisk has run, the
                    // summary refresh inside it does nothing.
                    SetPaneVisibility();
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                    throw;
                }
            }
        }

        /// <summary>
        /// Handler for OnRiskAdded from every detail control. It refreshes the summary and then
        /// raises OnRefreshWorkpaper. Errors, including those RefreshRiskSummary rethrows, are
        /// logged and swallowed, so they do not reach the detail control that raised the event.
        /// </summary>
        private void RiskAdded()
        {
            try
            {
                RefreshRiskSummary();
             
                if (OnRefreshWorkpaper != null)
                {
                    OnRefreshWorkpaper();
                }
            }
            catch (Exception err)
            {
                GaldalinTrace.WriteException(err);
            }
        }

        /// <summary>
        /// Reloads the summary from the shared context, and does nothing until
        /// InitializeCollectedRisk has created RiskSummary. Unlike its callers SetPaneVisibility
        /// and RiskAdded, it rethrows after logging.
        /// </summary>
        private void RefreshRiskSummary()
        {
            using (FunctionTimer ftimer = new FunctionTimer())
            {
                try
                {

                    if (RiskSummary != null)
                    {
                        RiskSummary.RefreshRisks(m_InfoToRiskPane);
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
        /// Shows the financial and specific panes for a financial title, or the major program and
        /// compliance panes for a major program title. Any other title type leaves visibility as
        /// the designer set it. The summary pane is not touched here and stays visible. Errors are
        /// logged and swallowed.
        /// </summary>
        private void SetPaneVisibility()
        {
            try
            {
                switch (m_InfoToRiskPane.TitleType)
                {
                    case TitleType.Financial:
                        {
                            expFinancial.Visible = true;
                            expAssertion.Visible = true;
                            expMajorProgram.Visible = false;
                            expCompliance.Visible = false;
                            break;
                        }
                    case TitleType.MajorProgram:
                        {
                            expFinancial.Visible = false;
                            expAssertion.Visible = false;
                            expMajorProgram.Visible = true;
                            expCompliance.Visible = true;
                            break;
                        }
                }
                RefreshRiskSummary();
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        //Method to enable disable the edit and delete buttons.
        private void FinancialRiskDetail_OnEnableDisableRiskDeleteButton(bool isEditMode)
        {
            // Despite its name, this relay also serves the specific detail control and the
            // summary's button event, passing the flag unchanged to
            // OnEnableDisableDeleteRiskButton.
            try
            {
                if (OnEnableDisableDeleteRiskButton != null)
                {
                    OnEnableDisableDeleteRiskButton(isEditMode);
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                throw;
            }
        }


        /// <summary>
        /// Builds the summary control from the shared context, relays its drill-down and button
        /// events outward, routes its edit requests to the private EditRisk, and docks it into the
        /// summary pane. Only SetContext calls this, as its last step.
        /// </summary>
        private void InitializeCollectedRisk()
        {
            using (FunctionTimer ftimer = new FunctionTimer())
            {
                try
                {

                    RiskSummary = new CollectedRisks(m_InfoToRiskPane);
                    RiskSummary.OnRiskDrillDown += new RiskDrillDown(RiskSummary_OnRiskDrillDown);
                    RiskSummary.OnEditRiskDetail += new EditRiskDetail(EditRisk);
                    RiskSummary.OnEnableDisableRiskButtons += new EnableDisableRiskButton(FinancialRiskDetail_OnEnableDisableRiskDeleteButton);
                    RiskSummary.Dock = DockStyle.Fill;
                    expCollectedRisk.Controls.Add(RiskSummary);
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                    throw;
                }
            }
        }

        /// <summary>
        /// Forwards a summary drill-down to the host unchanged; nothing happens when no handler is
        /// attached.
        /// </summary>
        private void RiskSummary_OnRiskDrillDown(RiskEventArgs refreshargs)
        {
            try
            {
                if (OnRiskNodeDrillDown != null)
                {
                    OnRiskNodeDrillDown(refreshargs);
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                throw;
            }
        }

        /// <summary>
        /// Runs after the financial pane opens or closes. On open it records Financial as the
        /// current risk type before collapsing the others, so the unsaved-change prompt those
        /// collapses trigger checks the financial detail control. The pane is sized from this
        /// control's Height rather than panContainer's, and the two are equal while the container
        /// is docked to fill. On close the pane shrinks to its title. Unless an edit is loading,
        /// every detail control is reset.
        /// </summary>
        private void expFinancial_ExpandedChanged(object sender, ExpandedChangeEventArgs e)
        {
            try
            {

                if (expFinancial.Expanded)
                {
                    m_InfoToRiskPane.RiskType = RiskType.Financial;
                    if (expCollectedRisk.Expanded)
                    {
                        expCollectedRisk.Expanded = false;
                    }
                    if (expAssertion.Expanded)
                    {
                        expAssertion.Expanded = false;
                    }
                    if (expMajorProgram.Expanded)
                    {
                        expMajorProgram.Expanded = false;
                    }
                    if (expCompliance.Expanded)
                    {
                        expCompliance.Expanded = false;
                    }
                    expFinancial.Height = this.Height - (expFinancial.TitleHeight * paneHeight + panHelp.Height);
                    // Finds the child named by the ContainerPanelName resource inside the pane's
                    // first child control and sends it message 0x115 with wParam 2. If that child
                    // is missing, the string indexer returns null and reading Handle throws, which
                    // is logged and rethrown.
                    SendMessage(expFinancial.Controls[0].Controls[ResourceHelper.GetString("ContainerPanelName")].Handle, 0x115, (IntPtr)2, IntPtr.Zero);
                }
                else
                {
                    // The collapsed height equals the title bar height.
                    expFinancial.Height = expFinancial.TitleHeight;
                }
                if (!m_isEdit)
                {
                    ResetRiskControl();
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                throw;
            }
        }

        /// <summary>
        /// Opening the summary collapses every other pane with the shared ExpandedChanging handler
        /// detached around each collapse, so no unsaved-change prompt can cancel it. Their
        /// ExpandedChanged handlers still run and, outside an edit, reset the detail controls.
        /// RiskType is not changed here, and the summary is refreshed whether it opened or closed.
        /// </summary>
        private void expCollectedRisk_ExpandedChanged(object sender, ExpandedChangeEventArgs e)
        {
            try
            {
                if (expCollectedRisk.Expanded)
                {
                    if (expAssertion.Expanded)
                    {
                        // Removing a newly built delegate works because delegates with the same
                        // target and method compare equal. It is added back right away, so later
                        // clicks prompt again.
                        expAssertion.ExpandedChanging -= new ExpandChangeEventHandler(RiskPane_ExpandedChanging);
                        expAssertion.Expanded = false;
                        expAssertion.ExpandedChanging += new ExpandChangeEventHandler(RiskPane_ExpandedChanging);
                    }
                    if (expFinancial.Expanded)
                    {
                        expFinancial.ExpandedChanging -= new ExpandChangeEventHandler(RiskPane_ExpandedChanging);
                        expFinancial.Expanded = false;
                        expFinancial.ExpandedChanging += new ExpandChangeEventHandler(RiskPane_ExpandedChanging);
                    }
                    if (expMajorProgram.Expanded)
                    {
                        expMajorProgram.ExpandedChanging -= new ExpandChangeEventHandler(RiskPane_ExpandedChanging);
                        expMajorProgram.Expanded = false;
                        expMajorProgram.ExpandedChanging += new ExpandChangeEventHandler(RiskPane_ExpandedChanging);
                    }
                    if (expCompliance.Expanded)
                    {
                        expCompliance.ExpandedChanging -= new ExpandChangeEventHandler(RiskPane_ExpandedChanging);
                        expCompliance.Expanded = false;
                        expCompliance.ExpandedChanging += new ExpandChangeEventHandler(RiskPane_ExpandedChanging);
                    }
                    // If the container shrinks to 300 pixels, the open summary gets 300 - (26 * 2
                    // + 20) = 228 pixels.
                    expCollectedRisk.Height = panContainer.Height - (expCollectedRisk.TitleHeight * paneHeight + panHelp.Height);
                    // Here the message goes to the summary pane's first child itself, not to a
                    // named descendant.
                    SendMessage(expCollectedRisk.Controls[0].Handle, 0x115, (IntPtr)2, IntPtr.Zero);
                }
                else
                {
                    expCollectedRisk.Height = expCollectedRisk.TitleHeight;
                }
                RefreshRiskSummary();
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                throw;
            }
        }

        /// <summary>
        /// Same pattern as the financial handler, for the specific risk pane. It records Assertion
        /// as the current type, collapses the others, sizes itself against panContainer, and resets
        /// the detail controls unless an edit is loading.
        /// </summary>
        private void expAssertion_ExpandedChanged(object sender, ExpandedChangeEventArgs e)
        {
            try
            {

                if (expAssertion.Expanded)
                {
                    m_InfoToRiskPane.RiskType = RiskType.Assertion;
                    if (expCollectedRisk.Expanded)
                    {
                        expCollectedRisk.Expanded = false;
                    }
                    if (expFinancial.Expanded)
                    {
                        expFinancial.Expanded = false;
                    }
                    if (expMajorProgram.Expanded)
                    {
                        expMajorProgram.Expanded = false;
                    }
                    if (expCompliance.Expanded)
                    {
                        expCompliance.Expanded = false;
                    }
                    expAssertion.Height = panContainer.Height - (expAssertion.TitleHeight * paneHeight + panHelp.Height);
                    SendMessage(expAssertion.Controls[0].Controls[ResourceHelper.GetString("ContainerPanelName")].Handle, 0x115, (IntPtr)2, IntPtr.Zero);
                }
                else
                {
                    expAssertion.Height = expAssertion.TitleHeight;
                }

                if (!m_isEdit)
                {
                    ResetRiskControl();
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                throw;
            }
        }


        /// <summary>
        /// Same pattern for the major program pane. It records MajorProgramLevel, collapses the
        /// others, fills panContainer, and resets the detail controls unless an edit is loading.
        /// </summary>
        private void expMajorProgram_ExpandedChanged(object sender, ExpandedChangeEventArgs e)
        {
            try
            {
                if (expMajorProgram.Expanded)
                {
                    m_InfoToRiskPane.RiskType = RiskType.MajorProgramLevel;
                    if (expCollectedRisk.Expanded)
                    {
                        expCollectedRisk.Expanded = false;
                    }
                    if (expFinancial.Expanded)
                    {
                        expFinancial.Expanded = false;
                    }
                    if (expAssertion.Expanded)
                    {
                        expAssertion.Expanded = false;
                    }
                    if (expCompliance.Expanded)
                    {
                        expCompliance.Expanded = false;
                    }
                    expMajorProgram.Height = panContainer.Height - (expMajorProgram.TitleHeight * paneHeight + panHelp.Height);
                    SendMessage(expMajorProgram.Controls[0].Controls[ResourceHelper.GetString("ContainerPanelName")].Handle, 0x115, (IntPtr)2, IntPtr.Zero);
                }
                else
                {
                    expMajorProgram.Height = expMajorProgram.TitleHeight;
                }

                if (!m_isEdit)
                {
                    ResetRiskControl();
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                throw;
            }
        }

        /// <summary>
        /// Compliance pane variant. On collapse its height is set to a fixed 26, the designer's
        /// collapsed height, instead of TitleHeight.
        /// </summary>
        private void expCompliance_ExpandedChanged(object sender, ExpandedChangeEventArgs e)
        {
            try
            {
                if (expCompliance.Expanded)
                {
                    m_InfoToRiskPane.RiskType = RiskType.ComplianceRequirement;
                    if (expCollectedRisk.Expanded)
                    {
                        expCollectedRisk.Expanded = false;
                    }
                    if (expFinancial.Expanded)
                    {
                        expFinancial.Expanded = false;
                    }
                    if (expAssertion.Expanded)
                    {
                        expAssertion.Expanded = false;
                    }
                    if (expMajorProgram.Expanded)
                    {
                        expMajorProgram.Expanded = false;
                    }
                    expCompliance.Height = panContainer.Height - (expCompliance.TitleHeight * paneHeight + panHelp.Height);
                    SendMessage(expCompliance.Controls[0].Controls[ResourceHelper.GetString("ContainerPanelName")].Handle, 0x115, (IntPtr)2, IntPtr.Zero);
                }
                else
                {
                    expCompliance.Height = 26;
                }
                if (!m_isEdit)
                {
                    ResetRiskControl();
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                throw;
            }
        }

        /// <summary>
        /// Edit the risk detail for the selected risk in case of Assertion\financial risk.
        /// </summary>
        private void EditRisk(RiskType riskType, string riskDeatilXML)
        {
            // Loads a serialized risk into the detail control for riskType and opens its pane. The
            // type is recorded and m_isEdit is set first, so the expand handlers fired below skip
            // ResetRiskControl and keep the loaded data. CreateRiskControl makes sure the controls
            // exist, but a riskType outside the current title type leaves its field null and
            // throws. Financial and specific risks deserialize into RiskDetail, the other two into
            // MajorProgramComReqRiskDetail, and CollectedRisks loads nothing.
            try
            {
                m_InfoToRiskPane.RiskType = riskType;
                m_isEdit = true;
                IRiskDetails rData = null;
                CreateRiskControl();
                //check which control needs to be populated based on the risktype
                if (m_InfoToRiskPane.RiskType == RiskType.Assertion)
                {
                    //get the XML from RiskDetail object.
                    rData = new RiskDetail();
                    // The second argument is true here, whereas the public overload passes false
                    // when it only needs the risk level.
                    rData.Deserialize(riskDeatilXML, true);

                    AssertionRiskDetail.IsEditMode = m_isEdit;
                    AssertionRiskDetail.RiskDetailData = rData as RiskDetail;
                    expAssertion.Expanded = true;
                }
                else if (m_InfoToRiskPane.RiskType == RiskType.Financial)
                {
                    //get the XML from RiskDetail object.
                    rData = new RiskDetail();
                    rData.Deserialize(riskDeatilXML, true);

                    FinancialRiskDetail.IsEditMode = m_isEdit;
                    FinancialRiskDetail.RiskDetailData = rData as RiskDetail;
                    expFinancial.Expanded = true;
                }
                else if (m_InfoToRiskPane.RiskType == RiskType.MajorProgramLevel)
                {
                    //get the XML from RiskDetail object.
                    rData = new MajorProgramComReqRiskDetail();
                    (rData as MajorProgramComReqRiskDetail).Deserialize(riskDeatilXML);

                    MajorProgramLevelRiskDetail.IsEditMode = m_isEdit;
                    MajorProgramLevelRiskDetail.RiskDetailData = rData as MajorProgramComReqRiskDetail;
                    expMajorProgram.Expanded = true;
                }
                else if (m_InfoToRiskPane.RiskType == RiskType.ComplianceRequirement)
                {
                    //get the XML from RiskDetail object.
                    rData = new MajorProgramComReqRiskDetail();
                    (rData as MajorProgramComReqRiskDetail).Deserialize(riskDeatilXML);

                    ComplianceRequirementRiskDetail.IsEditMode = m_isEdit;
                    ComplianceRequirementRiskDetail.RiskDetailData = rData as MajorProgramComReqRiskDetail;
                    expCompliance.Expanded = true;
                }

                //Enable Disable Delete Button.
                if (OnEnableDisableDeleteRiskButton != null)
                {
                    // The host receives true while the loaded risk is shown. m_isEdit then returns
                    // to false, so later pane changes reset the controls again.
                    OnEnableDisableDeleteRiskButton(m_isEdit);
                }
                m_isEdit = false;
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                throw;
            }
        }

        /// <summary>
        /// Entry point for callers that have only the XML. It deserializes once with the flag false
        /// just to read RiskLevelType, then passes the original XML on so the private overload
        /// deserializes it again into the type that level needs.
        /// </summary>
        public void EditRisk(string riskXML)
        {
            try
            {
                RiskDetail rData = new RiskDetail();
                rData.Deserialize(riskXML, false);
                EditRisk(rData.RiskLevelType, riskXML);
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                throw;
            }
        }

        /// <summary>
        /// method to refesh risk in the current context.
        /// </summary>
        public void RefreshRisk()
        {
            // Resizes the open pane first, then reloads the summary directly. RiskSummary must
            // exist, so SetContext must already have run.
            using (FunctionTimer ftimer = new FunctionTimer())
            {
                try
                {
                    //Adjust the pane as well as the vertical scroll bar in case the vertical scrollbar is already displayed
                    //but re-sizing happens
                    AdjustPaneSettings();
                    RiskSummary.RefreshRisks(m_InfoToRiskPane);
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                    throw;
                }
            }
        }

        /// <summary>
        /// Public Method to reset the Risk Control
        /// </summary>
        public void ResetRiskControl()
        {
            // Clears every detail control that has been created, whichever pane is open, then
            // sends false through OnEnableDisableDeleteRiskButton.
            try
            {
                //Clear the RiskDetail Object
                if (FinancialRiskDetail != null)
                {
                    FinancialRiskDetail.ResetUI();
                }
                if (AssertionRiskDetail != null)
                {
                    AssertionRiskDetail.ResetUI();
                }
                if (MajorProgramLevelRiskDetail != null)
                {
                    MajorProgramLevelRiskDetail.ResetUI();
                }
                if (ComplianceRequirementRiskDetail != null)
                {
                    ComplianceRequirementRiskDetail.ResetUI();
                }
                if (OnEnableDisableDeleteRiskButton != null)
                {
                    OnEnableDisableDeleteRiskButton(false);
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                throw;
            }
        }

        /// <summary>
        /// Method to throw confirming message in case of moving away without risk.
        /// </summary>
        private void RiskPane_ExpandedChanging(object sender, ExpandedChangeEventArgs e)
        {
            // Runs before any pane opens or closes and checks the detail control for the RiskType
            // currently recorded, which is not necessarily the pane that raised the event. If that
            // control has unsaved changes, No cancels the expand or collapse, and Yes takes the
            // control out of edit mode and lets the change go on. CollectedRisks and any other
            // type skip the check.
            try
            {
                if (m_InfoToRiskPane.RiskType == RiskType.Financial)
                {
                    if (FinancialRiskDetail != null)
                    {
                        if (FinancialRiskDetail.IsValueChanged())
                        {
                            if (MessageBox.Show(ResourceHelper.GetString("Msg_RiskDataLoss"), ResourceHelper.GetString("Msg_ErrorCaption"), MessageBoxButtons.YesNo) == DialogResult.No)
                            {
                                e.Cancel = true;
                            }
                            else
                            {
                                FinancialRiskDetail.IsEditMode = false;
                            }
                        }
                    }
                }
                else if (m_InfoToRiskPane.RiskType == RiskType.Assertion)
                {
                    // For example, with unsaved specific-risk edits, clicking the financial title
                    // raises this handler while RiskType is still Assertion. Answering No keeps
                    // the specific pane open and the financial pane closed.
                    if (AssertionRiskDetail != null)
                    {
                        if (AssertionRiskDetail.IsValueChanged())
                        {
                            if (MessageBox.Show(ResourceHelper.GetString("Msg_RiskDataLoss"), ResourceHelper.GetString("Msg_ErrorCaption"), MessageBoxButtons.YesNo) == DialogResult.No)
                            {
                                e.Cancel = true;
                            }
                            else
                            {
                                AssertionRiskDetail.IsEditMode = false;
                            }
                        }
                    }
                }
                else if (m_InfoToRiskPane.RiskType == RiskType.MajorProgramLevel)
                {
                    // Unlike the two branches above, this branch and the compliance branch do not
                    // test for null; they rely on CreateRiskControl having built the controls for
                    // a major program title.
                    if (MajorProgramLevelRiskDetail.IsValueChanged())
                    {
                        if (MessageBox.Show(ResourceHelper.GetString("Msg_RiskDataLoss"), ResourceHelper.GetString("Msg_ErrorCaption"), MessageBoxButtons.YesNo) == DialogResult.No)
                        {
                            e.Cancel = true;
                        }
                        else
                        {
                            MajorProgramLevelRiskDetail.IsEditMode = false;
                        }
                    }
                }
                else if (m_InfoToRiskPane.RiskType == RiskType.ComplianceRequirement)
                {
                    if (ComplianceRequirementRiskDetail.IsValueChanged())
                    {
                        if (MessageBox.Show(ResourceHelper.GetString("Msg_RiskDataLoss"), ResourceHelper.GetString("Msg_ErrorCaption"), MessageBoxButtons.YesNo) == DialogResult.No)
                        {
                            e.Cancel = true;
                        }
                        else
                        {
                            ComplianceRequirementRiskDetail.IsEditMode = false;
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
        /// Method to locate risk in the risk detail pane when the same is openned for edit from outside the pane.
        /// </summary>
        /// <param name="riskDetail"></param>
        public void LocateRiskInPane(IRiskDetails riskDetail)
        {
            // Delegates to the summary. An argument that is not a RiskDetail reaches it as null
            // through the as-cast. Requires RiskSummary, which SetContext creates.
            try
            {
                //Call method in collected risk to locate the risk details.
                RiskSummary.LocateRiskInPane(riskDetail as RiskDetail);
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                throw;
            }
        }

        /// <summary>
        /// Method to locate risk in the risk detail pane when the same is openned for edit from outside the pane.
        /// </summary>
        /// <param name="riskDetail"></param>
        public void LocateRiskInPane(IRiskDetails riskDetail, string riskId)
        {
            // Same as the single-argument overload, but also passes the risk identifier to the
            // summary.
            try
            {
                //Call method in collected risk to locate the risk details.
                RiskSummary.LocateRiskInPane(riskDetail as RiskDetail, riskId);
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                throw;
            }
        }

        /// <summary>
        /// Keeps the open pane filling the container whenever the control is resized.
        /// </summary>
        private void AddRiskControl_Resize(object sender, EventArgs e)
        {
            try
            {
                AdjustPaneSettings();
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        /// <summary>
        /// Recomputes the height of the first expanded pane, checked in the order specific,
        /// summary, financial, compliance, major program; the expand handlers otherwise leave one
        /// pane open. Nothing changes when all panes are collapsed. Errors are logged and
        /// swallowed, so a resize does not throw.
        /// </summary>
        private void AdjustPaneSettings()
        {
            try
            {
                paneHeight = 2;
                if (expAssertion.Expanded)
                {
                    expAssertion.Height = panContainer.Height - (expAssertion.TitleHeight * paneHeight + panHelp.Height);
                }
                else if (expCollectedRisk.Expanded)
                {
                    expCollectedRisk.Height = panContainer.Height - (expCollectedRisk.TitleHeight * paneHeight + panHelp.Height);
                }
                else if (expFinancial.Expanded)
                {
                    expFinancial.Height = panContainer.Height - (expFinancial.TitleHeight * paneHeight + panHelp.Height);
                }
                else if (expCompliance.Expanded)
                {
                    expCompliance.Height = panContainer.Height - (expCompliance.TitleHeight * paneHeight + panHelp.Height);
                }
                else if (expMajorProgram.Expanded)
                {
                    expMajorProgram.Height = panContainer.Height - (expMajorProgram.TitleHeight * paneHeight + panHelp.Height);
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        /// <summary>
        /// Opens the help topic for the first expanded detail pane, checked in the order specific,
        /// financial, major program, compliance. With the summary open or nothing open, the general
        /// risk pane topic is shown. Errors are logged and swallowed.
        /// </summary>
        private void picHelp_Click(object sender, EventArgs e)
        {
            try
            {
                if (expAssertion.Expanded == true)
                {
                    HelpManager.DisplayHelp("ADD_SPECIFIC_RISK");
                }
                else if (expFinancial.Expanded == true)
                {
                    HelpManager.DisplayHelp("ADD_FINANCIAL_STATEMENT_LEVEL_RISK");
                }
                else if (expMajorProgram.Expanded == true)
                {
                    HelpManager.DisplayHelp("ADD_MAJOR_PROGRAM_LEVEL_RISKS");
                }
                else if (expCompliance.Expanded == true)
                {
                    HelpManager.DisplayHelp("ADD_COMPLIANCE_REQUIREMENT_LEVEL_RISK");
                }
                else
                {
                    HelpManager.DisplayHelp("RISK_PANE");
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        /// <summary>
        /// The factory methods are virtual, so a derived class can substitute its own detail
        /// controls; each control is built with the shared context.
        /// </summary>
        public virtual IRiskUserControl GetFinancialRiskControl()
        {
            return new FinacialRisk(m_InfoToRiskPane); ;
        }

        public virtual IRiskUserControl GetSpecificRiskControl()
        {
            return new SpecificRisks(m_InfoToRiskPane); ;
        }
        public virtual IRiskUserControl GetMajorProgramRiskControl()
        {
            return new MajorProgramLevelRisk(m_InfoToRiskPane); ;
        }
        public virtual IRiskUserControl GetComplaianceRequirementRiskControl()
        {
            // Unlike the other factories, this one also stores the new control in
            // ComplianceRequirementRiskDetail before returning it.
            ComplianceRequirementRiskDetail = new ComplianceRequirementRisk(m_InfoToRiskPane);
            return ComplianceRequirementRiskDetail;
        }
    }

}
