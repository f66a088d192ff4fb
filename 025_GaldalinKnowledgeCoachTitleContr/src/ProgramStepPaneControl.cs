using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Galdalin.KnowledgeCoach.Interface;
using Galdalin.CommonControls;
using Galdalin.CommonLibrary.Tracing;
using ProgramStepPaneSizeChanged=Galdalin.KnowledgeCoach.Interface.ProgramStepPaneSizeChanged;
using ColumnStateChanged=Galdalin.CommonControls.ColumnStateChanged;

namespace Galdalin.KnowledgeCoach.TitleControlLibrary
{
    public partial class ProgramStepPaneControl : UserControl, IProgramStepPaneControl
    {
        #region Member attributes
        private CheckState columnCheckState;
        private TreeListViewControl tvwProgramStep;
        private SizeF _scaleFactor;
        #endregion

        #region Constructor

        /// <summary>
        /// Constructor to initialize component
        /// </summary>
        public ProgramStepPaneControl()
        {
            // The timer wraps the whole construction. Any failure is traced and swallowed, so the
            // control can still be created with its tree or text only partly set up.
            using (new FunctionTimer())
            {
                // Order matters here. InitializeTreeViewComponent runs after SetControlText, so
                // the "Cntl_Show_AppSteps" text it assigns to chkShowSteps replaces the
                // "Cntl_Show_RecSteps" text set earlier.
                try
                {
                    //// for initializing the form components
                    InitializeComponent();

                    //// set text to controls
                    SetControlText();

                    //// Initialize Tree View Component
                    //// initializing the form components

                    InitializeTreeViewComponent();
                }
                catch(Exception e)
                {
                    GaldalinTrace.WriteException(e);
                }
            }
        }
        #endregion

        /// <summary>
        /// Method to set text to controls
        /// </summary>
        private void SetControlText()
        {
            //// Set label text
            lblFilter.Text = ResourceHelper.GetString("Cntl_AA");

            // add show recommended steps option
            chkShowSteps.Text = ResourceHelper.GetString("Cntl_Show_RecSteps");
            btnUpdateWorkPaper.Text = ResourceHelper.GetString("Cntl_UpdateWP");
            mnuAnswerEffects.Text = ResourceHelper.GetString("Cntl_Answer_Effects");

            // These images are scaled by whatever value _scaleFactor holds at the time of the
            // call; ScaleControl is the only place that assigns it.
            btnCollapse.Image = btnCollapse.Image.ScaleKC(_scaleFactor);
            btnExpandAll.Image = btnExpandAll.Image.ScaleKC(_scaleFactor);
        }

        #region Public Registering Method
        /// <summary>
        /// Register Control for sizing and other event.
        /// </summary>
        public void RegisterControl()
        {
            // Resize is only hooked here, so column widths are not recalculated on resize until
            // the host calls RegisterControl. Calling it twice subscribes the handler twice.
            try
            {
                //// Associate for resizing the screen of the control to size the textbox
                this.Resize += ProgramStepPane_Resize;
            }
            catch (Exception e)
            {
                HandleException(e);
            }
        }
        #endregion

        #region ScaleControl
        /// <summary>
        /// Scales the control and its children
        /// </summary>
        /// <param name="factor">Factor to resize</param>
        /// <param name="specified">Bounds specified</param>
        protected override void ScaleControl(SizeF factor, BoundsSpecified specified)
        {
            base.ScaleControl(factor,specified);
            // The factor is kept so that pixel sizes set in code (column offset, expander size,
            // tree size, images) follow the same DPI scaling as the designer layout.
            _scaleFactor = factor;
        }
        #endregion

        #region Event handling methods
        /// <summary>
        /// Method to resize the controls.
        /// </summary>
        /// <param name="sender">Event source</param>
        /// <param name="e">Event parameters</param>
        private void ProgramStepPane_Resize(object sender, EventArgs e)
        {
            try
            {
                //// Adjust first coumn based on form size
                //// Get Singoff width
                int recSignoffWidth = TreeViewControl.GetColumnWidth(2);
                // Column 0 takes whatever width is left after column 2 and a fixed scaled
                // allowance. For example, with PanFill 271 wide, column 2 at 80 and a factor of
                // 1.0, column 0 gets 271 - (80 + 51) = 140. At a factor of 1.25 the allowance is
                // Math.Round(63.75) = 64.
                int newProgramStepWidth = PanFill.Width;
                // Math.Round uses banker's rounding, so halves go to the even integer.
                int  addProgramStepWidth = (int)Math.Round(51F * _scaleFactor.Width);

                ////// Add width of addition and remarks column
                TreeViewControl.SetColumnWidth(0, newProgramStepWidth - (recSignoffWidth + addProgramStepWidth));

                ////// raise program step control size changed event
                ////// for other extra panel (Pay attention to panel)
                if (OnProgramStepPaneSizeChanged != null)
                {
                    // Other panels are told after the column has been resized, so they see the new
                    // widths.
                    OnProgramStepPaneSizeChanged();
                }
            }
            catch (Exception exception)
            {
                HandleException(exception);
            }
        }

        /// <summary>
        /// Method to initialize treeview.
        /// </summary>
        private void InitializeTreeViewComponent()
        {
            try
            {
                //// Create tree view control
                CreateDotNetBarTreeViewControl();

                // The help image is scaled to match the pane; picImage_Click opens the help for
                // it.
                picImage.Image = ((Image)ResourceHelper.GetImage("ps_help")).ScaleKC(_scaleFactor);

                //// associating events for Tree View Control
                TreeViewControl.OnNodeCheckedChanged += TreeViewControl_OnNodeCheckedChanged;
                TreeViewControl.OnColumnClicked += treeViewControl_OnColumnClicked;
                TreeViewControl.OnNodeExpandCollapse += TreeViewControl_OnNodeExpandCollapse;
                // Licence checks from the tree are routed through this control's OnCheckForLicence
                // event.
                TreeViewControl.OnCheckLicence += TreeViewControl_OnCheckLicence;
                // This overrides the text set in SetControlText because it runs later in the
                // constructor.
                chkShowSteps.Text = ResourceHelper.GetString("Cntl_Show_AppSteps");
            }
            catch (Exception e)
            {
                GaldalinTrace.WriteException(e);
            }
        }

        /// <summary>
        /// Checks if record application is licensed
        /// </summary>
        /// <param name="checkState"></param>
        /// <returns></returns>
        private bool TreeViewControl_OnCheckLicence(CheckState checkState)
        {
            try
            {
                // Returns false when nobody subscribes or the subscriber throws, so an unanswered
                // check counts as not licensed.
                if (OnCheckForLicence != null)
                    return OnCheckForLicence(checkState);
            }
            catch (Exception exception)
            {
                GaldalinTrace.WriteException(exception);
            }
            return false;
        }

        /// <summary>
        /// On expand collapse
        /// </summary>
        /// <param name="expandState"></param>
        public void SetExpandCollapseState(ExpandState expandState)
        {
            try
            {
                // Each button is enabled only when its action would change the state: fully
                // expanded leaves only Collapse, fully collapsed leaves only Expand, and partially
                // expanded leaves both.
                if (expandState == ExpandState.Expand)
                {
                    btnCollapse.Enabled = true;
                    btnExpandAll.Enabled = false;
                }
                else if (expandState == ExpandState.Collapse)
                {
                    btnCollapse.Enabled = false;
                    btnExpandAll.Enabled = true;
                }
                else if (expandState == ExpandState.Intermediate)
                {
                    btnCollapse.Enabled = true;
                    btnExpandAll.Enabled = true;
                }
                else
                {
                    // Any other ExpandState value disables both buttons.
                    btnExpandAll.Enabled = false;
                    btnCollapse.Enabled = false;
                }
            }
            catch (Exception exception)
            {
                GaldalinTrace.WriteException(exception);
            }
        }

        /// <summary>
        /// Node expand collapse event.
        /// </summary>
        /// <param name="expandState">Expand state.</param>
        private void TreeViewControl_OnNodeExpandCollapse(ExpandState expandState)
        {
            try
            {
                if (OnViewExpandedCollapsed != null)
                {
                    // False marks a change that came from the tree itself; the Expand All and
                    // Collapse All buttons pass true instead.
                    OnViewExpandedCollapsed(expandState, false);
                }
            }
            catch (Exception exception)
            {
                GaldalinTrace.WriteException(exception);
            }
        }
        #endregion

        #region treeViews events

        /// <summary>
        /// Method to handle column clicked event.
        /// </summary>
        /// <param name="columnData">Column data.</param>
        private void treeViewControl_OnColumnClicked(INodeColumn columnData)
        {
            try
            {
                if (OnColumnStateChanged != null)
                {
                    // Subscribers receive the state from before this click. The first click sends
                    // the default value of CheckState, which is Unchecked.
                    OnColumnStateChanged(columnCheckState, columnData);

                    //// Toggle state of the column checkbox
                    columnCheckState = ((columnCheckState == CheckState.Checked) ? CheckState.Unchecked : CheckState.Checked);
                }
            }
            catch(Exception exception)
            {
                GaldalinTrace.WriteException(exception);
                // Unlike the other handlers, this one rethrows after tracing, so the failure
                // reaches the tree control.
                throw;
            }
        }

        /// <summary>
        /// Method to add nodes to program step list.
        /// </summary>
        /// <param name="checkState">Check state.</param>
        /// <param name="nodeData">Node data.</param>
        /// <param name="columnName">Column name</param>
        private void TreeViewControl_OnNodeCheckedChanged(CheckState checkState, INodeRowData nodeData, string columnName)
        {
            try
            {
                // Indeterminate is reported as false, the same as Unchecked; only Checked maps to
                // true.
                if (checkState == CheckState.Checked)
                {
                    if (OnNodeCheckedChanged != null)
                    {
                        OnNodeCheckedChanged(true,  nodeData, columnName);
                    }
                }
                else
                {
                    if (OnNodeCheckedChanged !=  null)
                        OnNodeCheckedChanged(false,  nodeData, columnName);
                }
            }
            catch (Exception exception)
            {
                HandleException(exception);
            }
        }

        #endregion Attributes

        #region Public Properties
        /// <summary>
        /// Represents scale factor for resizing the control
        /// </summary>
        public SizeF ScaleFactor
        {
            get { return _scaleFactor; }
        }

        /// <summary>
        /// Property to return the control object
        /// </summary>
        public Control UI => this;

        /// <summary>
        /// This exposes the tree created in CreateDotNetBarTreeViewControl. It is null until that
        /// method has run successfully.
        /// </summary>
        public ITreeViewControl TreeViewControl
        {
            get { return tvwProgramStep; }
        }
        #endregion

        #region Events
        #region Public Events
        /// <summary>
        /// Event to Update Work Paper
        /// </summary>
        public event UpdateWorkPaper OnUpdateWorkpaper;

        /// <summary>
        /// Event to customize PSL depending on some criterias
        /// Eg: Customization, License user
        /// </summary>
        public event CustomPSL OnCustomPSL;

        /// <summary>
        /// Event to view answer effects
        /// </summary>
        public event ViewAnswerEffects OnViewAnswerEffects;
        #endregion

        #region Internal events

        /// <summary>
        /// Event for expanding or collapsing the view
        /// </summary>
        public event ExpandCollapseView OnViewExpandedCollapsed;

        /// <summary>
        /// Event for displaying applicable steps
        /// </summary>         
        public event DisplayApplicableSteps OnDisplayApplicableSteps;

        #endregion
        #endregion

        #region Public Methods
        ////// used when workpaper is updated to enable/disable
        ////// Update Work Paper button
        ////// <param name="bIsEnabled">Property to specify whether Update button is enabled/disabled</param>
        public void WorkPaperUpdateEnabled(bool bIsEnabled)
        {
            try
            {
                btnUpdateWorkPaper.Enabled = bIsEnabled;
            }
            catch (Exception exception)
            {
                HandleException(exception);
            }
        }

        #endregion
        #region Private events

        #region Expand All event Button Click
        /// <summary>
        /// Method to expand nodes.
        /// </summary>
        /// <param name="sender">Event sender</param>
        /// <param name="e">Event argument</param>
        private void btnExpandAll_Click(object sender, EventArgs e)
        {
            // The event is raised first, and the buttons are then set to the fully expanded
            // pattern used by SetExpandCollapseState.
            try
            {
                //// Then expand all child nodes
                OnViewExpandedCollapsed(ExpandState.Expand, true);

                //// Set state of the buttons
                btnExpandAll.Enabled = false;
                btnCollapse.Enabled = true;
            }
            catch (Exception exception)
            {
                GaldalinTrace.WriteException(exception);
            }
        }
        #endregion
        #region Collapse All Event Button Click
        /// <summary>
        /// Method to collapse nodes.
        /// </summary>
        /// <param name="sender">Event sender</param>
        /// <param name="e">Event argument</param>
        private void btnCollapse_Click(object sender, EventArgs e)
        {
            try
            {
                // The event is raised first, and the buttons are then set to the fully collapsed
                // pattern.
                OnViewExpandedCollapsed(ExpandState.Collapse, true);

                //// Set state of the buttons
                btnExpandAll.Enabled = true;
                btnCollapse.Enabled = false;
            }
            catch (Exception exception)
            {
                GaldalinTrace.WriteException(exception);
            }
        }
        #endregion
        #region Program steps only
        /// <summary>
        /// Method to display recommended 
        /// program steps only according 
        /// to answer
        /// </summary>
        /// <param name="sender">Event sender</param>
        /// <param name="e">Event arguments</param>
        private void chkShowRecommendedSteps_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                // The filter change is raised before the collapse, so subscribers collapse the
                // newly filtered tree.
                OnDisplayApplicableSteps(chkShowSteps.Checked);

                // After the filter is toggled the tree is collapsed and flagged with false, as for
                // a change that came from the tree.
                if (OnViewExpandedCollapsed != null)
                {
                    ////// collapse all the nodes
                    OnViewExpandedCollapsed(ExpandState.Collapse, false);
                }
            }
            catch (Exception exception)
            {
                GaldalinTrace.WriteException(exception);
            }
        }
        #endregion

        #region UPdate Work paper button click

        /// <summary>
        /// Click Event - Click on Update Workpaper
        /// </summary>
        /// <param name="sender">Event sender</param>
        /// <param name="e">Event arguments</param>
        void btnUpdateWorkPaper_Click(object sender, EventArgs e)
        {
            try
            {
                // The progress bar is shown before the update is raised and is not hidden here, so
                // the subscriber or a later caller has to hide it.
                ProgressBarControl.Visible = true;
                OnUpdateWorkpaper();
            }
            catch (Exception exception)
            {
                // On failure the wait cursor is cleared and the error is only traced.
                this.UseWaitCursor = false;
                GaldalinTrace.WriteException(exception);
            }
        }

        /// <summary>
        /// Enables or disables the program step pane
        /// </summary>
        /// <param name="isDisableProgramStepPane">Enable or Disable</param>
        public void EnableDisableProgramStepPane(bool isDisableProgramStepPane)
        {
            try
            {
                // The parameter is inverted: true disables the pane and false enables it.
                Enabled = !isDisableProgramStepPane;
            }
            catch (Exception e)
            {
                GaldalinTrace.WriteException(e);
            }
        }
        #endregion

        #region Create DotNetBar Tree View Window Control
        /// <summary>
        /// Method to create DotNetBar tree view and 
        /// put inside panel
        /// </summary>
        private void CreateDotNetBarTreeViewControl()
        {
            try
            {
                // The 8x8 expander size is scaled per axis, for example to 10x10 at a factor of
                // 1.25.
                int width = (int)Math.Round(8F * _scaleFactor.Width);
                int height = (int)Math.Round(8F * _scaleFactor.Height);
                tvwProgramStep = new TreeListViewControl()
                {ExpandButtonSize = new Size() {Width = width, Height = height}};

                tvwProgramStep.Dock = DockStyle.Fill;
                tvwProgramStep.Location = new Point(0,0);
                tvwProgramStep.Name = "tvwProgramStep";
                // With Dock set to Fill, PanFill's layout replaces this size. At a factor of 1.5,
                // 299 * 1.5 = 448.5 rounds to 448.
                width = (int) Math.Round(299*_scaleFactor.Width);
                height = (int) Math.Round(376*_scaleFactor.Height);
                tvwProgramStep.Size = new Size(width,height);
                tvwProgramStep.TabIndex = 0;
                PanFill.Controls.Add(tvwProgramStep);
                // This keeps the tree's columns laid out left to right whatever the parent's
                // setting is.
                PanFill.RightToLeft = RightToLeft.No;

                // A drag starts when the pointer leaves the tree, not on an item-drag event.
                tvwProgramStep.DragLeave += tvwProgramStep_DragLeave;
            }
            catch (Exception exception)
            {
                HandleException(exception);
            }
        }

        /// <summary>
        /// Drag items from Program step pane.
        /// </summary>
        /// <param name="sender">sender.</param>
        /// <param name="e">e.</param>
        private void tvwProgramStep_DragLeave(object sender, EventArgs e)
        {
            try
            {
                DragDropDataObject dragDropDataObject = null;
                if (OnItemDragged != null)
                {
                    // The subscriber supplies the payload, and only its text format is handed to
                    // DoDragDrop, as a copy.
                    dragDropDataObject = (DragDropDataObject) OnItemDragged();
                }

                DoDragDrop(dragDropDataObject.GetData(DataFormats.Text, false), DragDropEffects.Copy);
            }
            catch (Exception exception)
            {
                HandleException(exception);
            }
        }

        #endregion

        #region Exception Handling

        /// <summary>
        /// Method to handle exception.
        /// </summary>
        /// <param name="ex">Exception to be raised.</param>
        private void HandleException(Exception ex)
        {
            //// For debugging purpose
            GaldalinTrace.WriteException(ex);
        }

        /// <summary>
        /// Event raised when the column check state changes
        /// </summary>
        public event ColumnStateChanged OnColumnStateChanged;

        /// <summary>
        /// On node checked changed.
        /// </summary>
        public event NodeChecked OnNodeCheckedChanged;

        /// <summary>
        /// Program step pane size event
        /// </summary>
        public event ProgramStepPaneSizeChanged OnProgramStepPaneSizeChanged;

        /// <summary>
        /// Event to pass dragged item to write page for accepting DLOs
        /// </summary>
        public event ItemsDragged OnItemDragged;

        /// <summary>
        /// The tree's licence checks are answered through this event; without a subscriber every
        /// check returns false.
        /// </summary>
        public event CheckForLicence OnCheckForLicence;
        #endregion
        #endregion Event handling methods
        #region Menu items

        /// <summary>
        /// Menu item click to view answer effects.
        /// </summary>
        /// <param name="sender">Sender.</param>
        /// <param name="e">Event arguments.</param>
        private void mnuAnswerEffects_Click(object sender, EventArgs e)
        {
            try
            {
                if(OnViewAnswerEffects!=null)
                {
                    OnViewAnswerEffects();
                }
            }
            catch (Exception exception)
            {
                GaldalinTrace.WriteException(exception);
            }
        }
        #endregion

        #region Public Method
        /// <summary>
        /// Method to populate column in tree view
        /// </summary>
        /// <param name="nodeColumnList"></param>
        public void PopulateColumns(List<INodeColumn> nodeColumnList)
        {
            try
            {
                TreeViewControl.PopulateColumn(nodeColumnList);

                // The checkbox images are set after the columns are populated and are scaled to
                // the current factor.
                TreeViewControl.SetCheckBoxImage(((Image)ResourceHelper.GetImage("Checked")).ScaleKC(_scaleFactor),
                    ((Image)ResourceHelper.GetImage("UnChecked")).ScaleKC(_scaleFactor),
                    ((Image)ResourceHelper.GetImage("TriState")).ScaleKC(_scaleFactor));
            }
            catch (Exception error)
            {
                HandleException(error);
            }
        }

        /// <summary>
        /// Method to display custom steps in a 
        /// different icon than default icon
        /// in tree view
        /// </summary>
        /// <param name="nodeData">INodeData object</param>
        public void CustomizeProgramStep(INodeData nodeData)
        {
            try
            {
                // Only the image is replaced; the image is not scaled, unlike the other resource
                // images in this control.
                nodeData.ImageData = (Image)ResourceHelper.GetImage("Custom");
            }
            catch (Exception error)
            {
                HandleException(error);
            }
        }

        /// <summary>
        /// Method to get the program step settings.
        /// </summary>
        /// <param name="programStepSetting">Program step settings.</param>
        public void GetProgramStepSettings(List<IColumnSetting> programStepSetting)
        {
            try
            {
                // The list is filled by the tree control, so callers pass in a list that receives
                // the column attributes.
                TreeViewControl.GetColumnAttributes(programStepSetting);
            }
            catch (Exception error)
            {
                //// Handling exception
                HandleException(error);
            }
        }

        /// <summary>
        /// Method to set the audit area text.
        /// </summary>
        /// <param name="auditAreaId">String audit area.</param>
        public void SelectAuditArea(string auditAreaId)
        {
            try
            {
                // This only displays the value, because txtFilter is read-only in the designer.
                txtFilter.Text = auditAreaId;
            }
            catch (Exception error)
            {
                //// Handling exception
                HandleException(error);
            }
        }

        private void picImage_Click(object sender, EventArgs e)
        {
            try
            {
                // "PROGRAM_STEP_LIBRARY" is the help key for this pane.
                HelpManager.DisplayHelp("PROGRAM_STEP_LIBRARY");
            }
            catch (Exception exception)
            {
                GaldalinTrace.WriteException(exception);
            }
        }

        /// <summary>
        /// Property to get ProgressBarControl
        /// </summary>
        public ProgressBarControl ProgressBarControl
        {
            // The setter replaces the field only and does not move the control into PanBottom, so
            // a replacement bar is not shown by this pane unless the caller adds it.
            get { return prgbrPSL; }
            set { prgbrPSL = value; }
        }

        #endregion

        #region Custom Program Step Library Button Click

        /// <summary>
        /// Button Click - Click on Custom Program step
        /// </summary>
        /// <param name="sender">Event sender</param>
        /// <param name="e">Event arguments</param>
        void btnCustomStepLibrary_Click(object sender, EventArgs e)
        {
            try
            {
                if (OnCustomPSL != null)
                {
                    // The button is hidden in the designer, so this runs only if something makes
                    // it visible.
                    OnCustomPSL();
                }
            }
            catch (Exception exception)
            {
                GaldalinTrace.WriteException(exception);
            }
        }

        #endregion
        /// <summary>
        /// click on the delete custom step button in
        /// custom program step library
        /// </summary>
        /// <param name="sender">Event sender</param>
        /// <param name="e">Event arguments</param>
        void btnDeleteCS_Click(object sender, EventArgs e)
        {
            // This handler is not wired in the designer.
            MessageBox.Show("Custom Program step library dialog.");
        }
    }
}
