/*
 * Windows Forms dialog that takes a user through the roll-forward customization items of a
 * workpaper and lets them accept or reject one item or all of them. A caller passes a
 * RollforwardSummary to Refresh, which keeps the cursor position, fills the count labels and
 * drills down in Word to the current item; an empty summary closes the dialog. Next and Previous
 * move the summary's cursor and select again. The resolve buttons check the licence, validate
 * through ClientServices, raise OnCustomizationConflictResolved with the comment text and then
 * call ClientServices to accept or reject. Most handlers catch exceptions and write them to
 * GaldalinTrace.
 */
using System;
using System.Windows.Forms;
using Galdalin.KnowledgeCoach.Interface;
using Galdalin.KnowledgeCoach.DataObjects;
using Galdalin.KnowledgeCoach.Services;
using Galdalin.KnowledgeCoach.Word.BusinessLogic;
using Galdalin.CommonLibrary.Tracing;

namespace Galdalin.KnowledgeCoach.Word.UI
{
    public partial class RFSummary : Form
    {
        #region Member Variables

        /// <summary>
        /// Summary under review, together with its CurrentIndex cursor; it stays null until Refresh
        /// receives a non-empty summary, and each later non-empty refresh replaces it while
        /// carrying the cursor over.
        /// </summary>
        RollforwardSummary m_RFSummaryData = null;
        /// <summary>
        /// Raised once per affected item, before the service call that accepts or rejects it, with
        /// a RolledForwardItemInfo holding the item's ids and the comment box text.
        /// </summary>
        public event CustomizationConflictResolvedHandler OnCustomizationConflictResolved;
        /// <summary>
        /// Workpaper whose BinderId and WorkpaperInstanceId go to every ClientServices call here,
        /// and whose element templates decide how SelectContent builds its drill-down.
        /// </summary>
        private IWorkpaper m_Workpaper = null;
        #endregion

        #region Methods

        #region Constructor
        public RFSummary(IWorkpaper workpaper)
        {
            // InitializeComponent must run before SetControlText, because SetControlText writes to
            // the labels and buttons that the designer code creates.
            InitializeComponent();
            SetControlText();
            this.m_Workpaper = workpaper;
        }
        #endregion

        #region Form Events

        private void RFSummary_Load(object sender, EventArgs e)
        {
        }

        #endregion

        #region Other Methods
        /// <summary>
        ///     Refreshes the Control UI
        /// </summary>
        public void Refresh(RollforwardSummary rollForwardSummary)
        {
            try
            {
                // Turns every action button on before the data loads, which ends the disabled
                // state that a single Accept or Reject sets.
                this.SetEnableButtons(true);
                this.RefreshSummaryData(rollForwardSummary);
                if (this.m_RFSummaryData != null)
                {
                    // The hidden-items label shows only when at least one customization is hidden;
                    // if no summary has been loaded yet, the label is left as it is.
                    lblHidden.Visible = this.m_RFSummaryData.HiddenCustomizationCount > 0;
                }
            }
            catch (Exception exception)
            {
                GaldalinTrace.WriteException(exception);
            }
        }

        private void RefreshSummaryData(RollforwardSummary rollForwardSummary)
        {
            try
            {
                // A null or empty summary means nothing is left to review, so the dialog closes
                // instead of showing counts.
                if (rollForwardSummary != null && rollForwardSummary.Count > 0)
                {
                    // Keeps the reviewer's place across refreshes: the old cursor moves into the
                    // new summary and is clamped to its range. For example, old index 5 with a new
                    // summary of 3 items becomes 2, and a first load starts at 0.
                    int index = 0;
                    if (this.m_RFSummaryData != null)
                    {
                        index = this.m_RFSummaryData.CurrentIndex;
                    }
                    this.m_RFSummaryData = rollForwardSummary;

                    if (index > this.m_RFSummaryData.Count - 1)
                    {
                        index = this.m_RFSummaryData.Count - 1;
                    }

                    // Lower bound after clamping to Count - 1; Count is at least 1 here, so this
                    // only catches a negative cursor carried over from the old summary.
                    if (index < 0) { index = 0; }

                    this.m_RFSummaryData.CurrentIndex = index;
                    
                    // Each label is rebuilt from its resource prefix with the current count
                    // appended, so repeated refreshes replace the number instead of adding to it.
                    lblInsertedRowCount.Text = ResourceHelper.GetString("Cntl_WpCustSummary_Insert") + this.m_RFSummaryData.InsertCount.ToString();
                    lblDeletedRowCount.Text = ResourceHelper.GetString("Cntl_WpCustSummary_Delete") + this.m_RFSummaryData.DeleteCount.ToString();
                    lblUpdateCount.Text = ResourceHelper.GetString("Cntl_WpCustSummary_Modified") + this.m_RFSummaryData.UpdateCount.ToString();
                    lblCustomizationSummary.Text = ResourceHelper.GetString("Cntl_WpCustSummary_Summary") + this.m_RFSummaryData.SummaryCount.ToString();

                    // Drills down in the document to the item at the clamped cursor.
                    this.SelectContent();
                }
                else
                {
                    this.Close();
                }
            }
            catch (Exception exception)
            {
                GaldalinTrace.WriteException(exception);
            }
        }

        private void btnNext_Click(object sender, EventArgs e)
        {
            try
            {
                // An unchanged CurrentIndex after MoveNext is taken to mean the end was reached.
                // The drill-down still runs, and the user is told there is no next item.
                int currentIndex = this.m_RFSummaryData.CurrentIndex;
                this.m_RFSummaryData.MoveNext();
                this.SelectContent();
                if (currentIndex == this.m_RFSummaryData.CurrentIndex)
                {
                    // Focus comes back to this dialog before the message box it owns is shown.
                    this.Focus();
                    MessageBox.Show(
                     this, ResourceHelper.GetString("Msg_Customization_Next_End"),
                     ResourceHelper.GetString("Msg_Caption_Text"));
                }
            }
            catch (Exception exception)
            {
                GaldalinTrace.WriteException(exception);
            }
        }

        private void btnPrevious_Click(object sender, EventArgs e)
        {
            try
            {
                // Same end test as Next, in the other direction: an unchanged CurrentIndex after
                // MovePrevious means the first item was already selected.
                int currentIndex = this.m_RFSummaryData.CurrentIndex;
                this.m_RFSummaryData.MovePrevious();
                this.SelectContent();
                if (currentIndex == this.m_RFSummaryData.CurrentIndex)
                {
                    this.Focus();
                    MessageBox.Show(
                     this, ResourceHelper.GetString("Msg_Customization_Previous_End"),
                    ResourceHelper.GetString("Msg_Caption_Text"));
                }
            }
            catch (Exception exception)
            {
                GaldalinTrace.WriteException(exception);
            }
        }

        private void btnAccept_Click(object sender, EventArgs e)
        {
            try
            {
                // The licence check gates every accept and reject; without the right, the click
                // does nothing and shows no message.
                if (Factory.GetLicenceCheck().CanUserAcceptReject())
                {
                    // Buttons stay disabled until Refresh supplies new data or validation or the
                    // resolve fails.
                    // This prevents a second accept or reject while the current one is still being
                    // resolved.
                    SetEnableButtons(false);
                    ExecuteResolveCommand(RollForwardCustomizationCommand.Accept);
                }
            }
            catch (Exception exception)
            {
                GaldalinTrace.WriteException(exception);
            }
        }

        private void btnReject_Click(object sender, EventArgs e)
        {
            try
            {
                if (Factory.GetLicenceCheck().CanUserAcceptReject())
                {
                    // Disables the buttons for the same reason as Accept, before resolving the
                    // current item.
                    SetEnableButtons(false);
                    ExecuteResolveCommand(RollForwardCustomizationCommand.Reject);
                }
            }
            catch (Exception exception)
            {
                GaldalinTrace.WriteException(exception);
            }
        }

        private void btnAcceptAll_Click(object sender, EventArgs e)
        {
            try
            {
                if (Factory.GetLicenceCheck().CanUserAcceptReject())
                {
                    // Unlike the single-item actions, the all-item actions leave the buttons
                    // enabled while they run.
                    ExecuteResolveAllCommand(RollForwardCustomizationCommand.Accept);
                }
            }
            catch (Exception exception)
            {
                GaldalinTrace.WriteException(exception);
            }
        }

        private void btnRejectAll_Click(object sender, EventArgs e)
        {
            try
            {
                if (Factory.GetLicenceCheck().CanUserAcceptReject())
                {
                    ExecuteResolveAllCommand(RollForwardCustomizationCommand.Reject);
                }
            }
            catch (Exception exception)
            {
                GaldalinTrace.WriteException(exception);
            }
        }

        private void ExecuteResolveCommand(RollForwardCustomizationCommand command)
        {
            try
            {
                // Validation runs against the item at the cursor. On failure the user is told, and
                // the buttons disabled by the click are enabled again so another action can be
                // chosen.
                if (this.Validate(command, this.m_RFSummaryData.CurrentIndex) == false)
                {
                    MessageBox.Show("The command cannot be performed on invisible row. Please answer the tailoring question.");
                    SetEnableButtons(true);
                    return;
                }
                //get the user comment

                RolledForwardItemInfo rolledForwardItemInfo = new RolledForwardItemInfo();
                // The item's RowID goes into ElementId and its ElementID into TableID; the comment
                // box text is attached as typed.
                rolledForwardItemInfo.ElementId = m_RFSummaryData[m_RFSummaryData.CurrentIndex].RowID;
                rolledForwardItemInfo.Comments = this.txtComments.Text;
                rolledForwardItemInfo.TableID = m_RFSummaryData[m_RFSummaryData.CurrentIndex].ElementID;

                //fire an event here
                if (this.OnCustomizationConflictResolved != null)
                {
                    // Handlers run before Resolve calls the service, so they have already run even
                    // if that call then throws.
                    this.OnCustomizationConflictResolved((RolledForwardItemInfo)rolledForwardItemInfo);
                }
                //end fire
                this.Resolve(command, this.m_RFSummaryData.CurrentIndex);
                // The comment box is cleared only after the resolve call returns, so a failed
                // attempt keeps the typed text.
                this.txtComments.Text = String.Empty;
            }
            catch (Exception exception)
            {
                GaldalinTrace.WriteException(exception);
                // A failure in validation, an event handler or the service call turns the buttons
                // back on, so the dialog is not left locked.
                SetEnableButtons(true);
            }
        }

        private void ExecuteResolveAllCommand(RollForwardCustomizationCommand command)
        {
            try
            {
                bool sucess = true;
                // When validation fails for some items, the user can still go on. OK goes on to
                // raise the events and call ResolveAll; Cancel stops before either happens.
                if (this.ValidateAll(command) == false)
                {
                    if (MessageBox.Show("There are certain invisible row where this command cannot be performed. Do you still want to continue with the visible item.", ResourceHelper.GetMessageCaption(), MessageBoxButtons.OKCancel, MessageBoxIcon.Question) == DialogResult.Cancel)
                    {
                        sucess = false;
                        SetEnableButtons(true);
                    }
                }
                if (sucess)
                {
                    //fire an event here
                    RolledForwardItemInfo rolledForwardItemInfo;
                    // Raises one event for each item in the summary, all with the same comment
                    // text, and then makes a single ResolveAll call, which passes only the
                    // workpaper ids and no item index.
                    foreach (CustomizedInfo data in this.m_RFSummaryData)
                    {
                        rolledForwardItemInfo = new RolledForwardItemInfo();
                        rolledForwardItemInfo.ElementId = data.RowID;
                        rolledForwardItemInfo.Comments = this.txtComments.Text;
                        rolledForwardItemInfo.TableID = data.ElementID;

                        if (this.OnCustomizationConflictResolved != null)
                        {
                            this.OnCustomizationConflictResolved((RolledForwardItemInfo)rolledForwardItemInfo);
                        }
                        //end fire
                    }
                    this.ResolveAll(command);
                    // The comment box is cleared only when the resolve-all path finished without
                    // an exception.
                    this.txtComments.Text = String.Empty;
                }
            }
            catch (Exception exception)
            {
                GaldalinTrace.WriteException(exception);
            }
        }

        private void SelectContent()
        {
            // Looks up the item at the cursor and the visibility of its element, then hands its
            // ids and that visibility to the public overload; exceptions from the overload reach
            // the caller's catch block.
            CustomizedInfo drillDownInfo = this.m_RFSummaryData[this.m_RFSummaryData.CurrentIndex];
            bool elementVisibility = this.m_RFSummaryData.GetElementVisiblity(drillDownInfo.ElementID);

            this.SelectContent(
                drillDownInfo.ElementID,
                drillDownInfo.RowID, elementVisibility);
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            // Closes without resolving anything; this button is disabled while a single resolve is
            // pending.
            this.Close();
        }

        private void RFSummary_FormClosing(object sender, FormClosingEventArgs e)
        {
        }

        private void picHelp_MouseHover(object sender, EventArgs e)
        {
            try
            {
                // Shows the help balloon anchored at the hovered control, then brings it to the
                // front and sets it topmost so the dialog does not cover it.
                this.blnFieldHelp.ShowBalloon(sender as Control);
                this.blnFieldHelp.BalloonControl.BringToFront();
                this.blnFieldHelp.BalloonControl.TopMost = true;
            }
            catch (Exception exception)
            {
                // Errors here go on to the caller instead of being traced.
                throw exception;
            }
        }

        #region Button Help
        /// <summary>
        /// Event handler for Button Help 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnHelp_Click(object sender, EventArgs e)
        {
            try
            {
                // Opens help at the topic key for the customization review.
                HelpManager.DisplayHelp("CUSTOMIZATION_REVIEW");
            }
            catch (Exception exception)
            {
                GaldalinTrace.WriteException(exception);
            }

        }
        #endregion Button Help

        /// <summary>
        /// Close, Next and Previous are switched together with the four resolve buttons, so while a
        /// single resolve is pending the user can neither leave nor move the cursor.
        /// </summary>
        private void SetEnableButtons(bool enable)
        {
            try
            {
                btnAccept.Enabled = enable;
                btnReject.Enabled = enable;
                btnAcceptAll.Enabled = enable;
                btnRejectAll.Enabled = enable;
                btnClose.Enabled = enable;
                btnNext.Enabled = enable;
                btnPrevious.Enabled = enable;
            }
            catch (Exception exception)
            {
                GaldalinTrace.WriteException(exception);
            }
        }

        /// <summary>
        /// Sets only the base label prefixes; RefreshSummaryData later appends the counts to these
        /// same resource strings.
        /// </summary>
        private void SetControlText()
        {
            try
            {
                //Label for insert row
                lblInsertedRowCount.Text = ResourceHelper.GetString("Cntl_WpCustSummary_Insert");
                //Label for delete row
                lblDeletedRowCount.Text = ResourceHelper.GetString("Cntl_WpCustSummary_Delete");
                //Label for modify row
                lblUpdateCount.Text = ResourceHelper.GetString("Cntl_WpCustSummary_Modified");
                //Button Accept text
                btnAccept.Text = ResourceHelper.GetString("Cntl_WpCustSummary_Accept");
                //Button Reject text
                btnReject.Text = ResourceHelper.GetString("Cntl_WpCustSummary_Reject");
                //Button Accept all text
                btnAcceptAll.Text = ResourceHelper.GetString("Cntl_WpCustSummary_AcceptAll");
                //Button Reject all text
                btnRejectAll.Text = ResourceHelper.GetString("Cntl_WpCustSummary_RejectAll");
                //Button Next text
                btnNext.Text = ResourceHelper.GetString("Cntl_WpCustSummary_Next");
                //Button Prev text
                btnPrevious.Text = ResourceHelper.GetString("Cntl_WpCustSummary_Prev");
                //Label Customization summary
                lblCustomizationSummary.Text = ResourceHelper.GetString("Cntl_WpCustSummary_Summary");
                //Help Button text
                btnHelp.Text = ResourceHelper.GetString("Cntl_Help_Text");
                //Label text
                btntextlabel.Text = ResourceHelper.GetString("Cntl_WpCustSummary_Info");
                lblComment.Text = ResourceHelper.GetString("Cntl_WpCustSummary_Comment");
                btnClose.Text = ResourceHelper.GetString("Cntl_Close_Text");
                this.Text = ResourceHelper.GetString("Cntl_WpCustSummary");
            }
            catch (Exception exception)
            {
                GaldalinTrace.WriteException(exception);
            }
        }

        /// <summary>
        /// This would perform command based on the command sent
        /// </summary>
        /// <param name="command">Command to be perform</param>
        public void Resolve(RollForwardCustomizationCommand command, int currentIndex)
        {
            // Accepts or rejects the item at the given summary index through ClientServices; any
            // other command value does nothing.
            switch (command)
            {
                case RollForwardCustomizationCommand.Accept:
                    ClientServices.AcceptChanges(m_Workpaper.BinderId, m_Workpaper.WorkpaperInstanceId, currentIndex);
                    break;
                case RollForwardCustomizationCommand.Reject:
                    ClientServices.RejectChanges(m_Workpaper.BinderId, m_Workpaper.WorkpaperInstanceId, currentIndex);
                    break;
            }
        }

        public void ResolveAll(RollForwardCustomizationCommand command)
        {
            // Workpaper-wide form of Resolve: only the binder and instance ids are passed, so the
            // service call gets no item index.
            switch (command)
            {
                case RollForwardCustomizationCommand.Accept:
                    ClientServices.AcceptAllChanges(m_Workpaper.BinderId, m_Workpaper.WorkpaperInstanceId);
                    break;
                case RollForwardCustomizationCommand.Reject:
                    ClientServices.RejectAllChanges(m_Workpaper.BinderId, m_Workpaper.WorkpaperInstanceId);
                    break;
            }
        }

        public bool Validate(RollForwardCustomizationCommand command, int currentIndex)
        {
            // Asks ClientServices whether the item may be resolved, passing a different leading
            // code for accept and for reject; any other command returns true without a check.
            switch (command)
            { 
                case RollForwardCustomizationCommand.Accept:
                    return ClientServices.ValidateBeforeAcceptOrRejectCustomization(1, m_Workpaper.BinderId, m_Workpaper.WorkpaperInstanceId, currentIndex, string.Empty);
                case RollForwardCustomizationCommand.Reject:
                    return ClientServices.ValidateBeforeAcceptOrRejectCustomization(2, m_Workpaper.BinderId, m_Workpaper.WorkpaperInstanceId, currentIndex, string.Empty);
            }
            return true;
        }


        public bool ValidateAll(RollForwardCustomizationCommand command)
        {
            // The all-items check uses its own pair of leading codes and passes -1 where Validate
            // passes the item index.
            switch (command)
            { 
                case RollForwardCustomizationCommand.Accept:
                    return ClientServices.ValidateBeforeAcceptOrRejectCustomization(3, m_Workpaper.BinderId, m_Workpaper.WorkpaperInstanceId, -1, string.Empty);
                case RollForwardCustomizationCommand.Reject:
                    return ClientServices.ValidateBeforeAcceptOrRejectCustomization(4, m_Workpaper.BinderId, m_Workpaper.WorkpaperInstanceId, -1, string.Empty);
            }
            return true;
        }


        public void SelectContent(string elementId, string rowId, bool bIsElementVisible)
        {
            try
            {
                // Does nothing unless both the element id and the row id are non-null and
                // non-empty.
                if ((elementId != null) && (elementId != string.Empty) && (rowId != null) && (rowId != string.Empty))
                {
                    // The element type defaults to TBLCONINFILLINFORMATION and changes only for
                    // table, bound-element and query templates; only tables also get a template
                    // table type.
                    ElementType elementType = ElementType.TBLCONINFILLINFORMATION;
                    TemplateTableType tableType = TemplateTableType.None;
                    if (m_Workpaper.WorkpaperDefinitionWithData.ElementTemplates[elementId].ElementType == ElementType.TABLE)
                    {
                        tableType = WordLibrary.GetTabletemplateType(m_Workpaper.WorkpaperDefinitionWithData.ElementTemplates[elementId] as BaseTableTemplate);
                        elementType = ElementType.TABLE;
                    }
                    else if (m_Workpaper.WorkpaperDefinitionWithData.ElementTemplates[elementId].ElementType == ElementType.BOUNDELEMENT)
                    {
                        elementType = ElementType.BOUNDELEMENT;
                    }
                    else if (m_Workpaper.WorkpaperDefinitionWithData.ElementTemplates[elementId].ElementType == ElementType.QUERY)
                    {
                        elementType = ElementType.QUERY;
                    }

                    // Builds one drill-down entry for the row within the element, marked
                    // FromCustomization, and passes it to WordLibrary with an empty first
                    // argument.
                    DrillDownActionData drillDownActionData = new DrillDownActionData();
                    DrillDownInfo drillDownInfo = new DrillDownInfo();
                    drillDownInfo.RowId = rowId;
                    drillDownInfo.TableId = elementId;
                    drillDownInfo.WorkpaperInstanceId = this.m_Workpaper.WorkpaperInstanceId;
                    if (elementType == ElementType.TABLE)
                    {
                        // Only table elements carry a table type; other element types leave it at
                        // its default.
                        drillDownInfo.TableType = tableType;
                    }
                    drillDownInfo.TargetType = DrillDownTargetType.FromCustomization;
                    drillDownActionData.DrillDownInfoList.Add(drillDownInfo);
                    WordLibrary.ExecuteDrillDownAction(string.Empty, drillDownActionData);
                }
            }
            catch (Exception ex)
            {
                // The exception is traced here and then thrown again, so the catch blocks of
                // callers such as Next, Previous and RefreshSummaryData see it as well.
                GaldalinTrace.WriteException(ex);
                throw ex;
            }
        }
        #endregion
        #endregion
    }
}
