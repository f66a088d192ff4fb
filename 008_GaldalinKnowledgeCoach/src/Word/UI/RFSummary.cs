/*
 * Runs a review dialog over a rollforward summary, which is a list of customized rows with a
 * current position plus insert, delete, update and summary counts. The caller builds the form with
 * a workpaper and a Word callback, then calls Refresh with each new summary. Refresh keeps the old
 * position, clamped into the new list, rewrites the count labels and asks the callback to drill
 * down to the current row. Next and Previous move that shared position and select the row again.
 * Accept, Reject and their All variants pass a licence check and a service validation, raise
 * OnCustomizationConflictResolved for the affected rows, and then send the command to
 * ClientServices keyed by the workpaper's binder and instance ids.
 */
using System;
using System.Data;
using System.Text;
using System.Windows.Forms;

using Galdalin.KnowledgeCoach.DataObjects;
using Galdalin.KnowledgeCoach.Interface;
using Galdalin.KnowledgeCoach.Services;
using Galdalin.CommonLibrary.Tracing;


namespace Galdalin.KnowledgeCoach.Word.UI
{
    public partial class RFSummary : Form
    {
        /// <summary>
        /// For a single Accept or Reject this is raised once for the current row. For the All
        /// commands it is raised once for each item the summary enumerates. In both cases it is
        /// raised before the service call, so subscribers see each item before it is resolved.
        /// Having no subscriber is allowed because every raise is null-checked.
        /// </summary>
        public event CustomizationConflictResolvedHandler OnCustomizationConflictResolved;

        /// <summary>
        /// Stays null until Refresh receives a non-empty summary. Its CurrentIndex is the one
        /// position that navigation, selection and single-row resolve all read, so any change to it
        /// moves all three together.
        /// </summary>
        private RollforwardSummary m_RFSummaryData = null;
        /// <summary>
        /// Supplies BinderId and WorkpaperInstanceId for every ClientServices call, and the element
        /// templates that SelectContent uses to decide whether an element is a table.
        /// </summary>
        private IWorkpaper m_Workpaper = null;
        /// <summary>
        /// Used for two things: looking up a table's template type and carrying out the drill-down
        /// that selects a row in the document.
        /// </summary>
        private IWordCallback m_rfWorkpaper = null;

        /// <summary>
        /// SetControlText runs right after InitializeComponent, so the resource strings replace the
        /// designer's literal texts before the form is shown. The workpaper references are stored
        /// only after that, which SetControlText does not need.
        /// </summary>
        public RFSummary(IWorkpaper workpaper, IWordCallback rfWorkPaper)
        {
            InitializeComponent();
            SetControlText();

            m_Workpaper = workpaper;
            m_rfWorkpaper = rfWorkPaper;
        }

        private void RFSummary_Load(object sender, EventArgs e)
        {

        }

       

        /// <summary>
        /// Buttons are enabled first because a single Accept or Reject disables them, and on
        /// success nothing else in this class turns them back on. A caller that pushes the updated
        /// summary through Refresh is what unlocks the form again. The hidden-rows warning label
        /// shows only when the summary reports at least one hidden customization.
        /// </summary>
        public void Refresh(RollforwardSummary rollForwardSummary)
        {
            try
            {
                SetEnableButtons(true);
                RefreshSummaryData(rollForwardSummary);             
                if (m_RFSummaryData != null)
                {
                    lblHidden.Visible = m_RFSummaryData.HiddenCustomizationCount > 0;
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        /// <summary>
        /// A null or empty summary closes the form instead of being displayed. Otherwise the index
        /// from the previous summary is carried into the new one and clamped to the range 0 to
        /// Count-1. For example, an old index of 5 with a new count of 3 becomes 2, and with no
        /// previous summary the index starts at 0.
        /// </summary>
        private void RefreshSummaryData(RollforwardSummary rollForwardSummary)
        {
            int currentIndex = 0;

            try
            {
                if (rollForwardSummary != null && rollForwardSummary.Count > 0)
                {
                    if (m_RFSummaryData != null)
                    {
                        currentIndex = m_RFSummaryData.CurrentIndex;
                    }

                    m_RFSummaryData = rollForwardSummary;

                    // Lowers the carried index when the new list is shorter, for example after a
                    // resolve removed rows.
                    if (currentIndex > (m_RFSummaryData.Count - 1))
                    {
                        currentIndex = m_RFSummaryData.Count - 1;
                    }

                    // Raises a negative index taken over from the previous summary back to the
                    // first row.
                    if (currentIndex < 0)
                    {
                        currentIndex = 0;
                    }

                    // This must be written before SelectContent below, which reads the row at
                    // CurrentIndex. Each count label is its resource prefix followed by the
                    // number, for example the insert prefix followed by 4.
                    m_RFSummaryData.CurrentIndex = currentIndex;

                    lblInsertedRowCount.Text = ResourceHelper.GetString("Cntl_WpCustSummary_Insert") + m_RFSummaryData.InsertCount.ToString();
                    lblDeletedRowCount.Text = ResourceHelper.GetString("Cntl_WpCustSummary_Delete") + m_RFSummaryData.DeleteCount.ToString();
                    lblUpdateCount.Text = ResourceHelper.GetString("Cntl_WpCustSummary_Modified") + m_RFSummaryData.UpdateCount.ToString();
                    lblCustomizationSummary.Text = ResourceHelper.GetString("Cntl_WpCustSummary_Summary") + m_RFSummaryData.SummaryCount.ToString();

                    SelectContent();
                }
                else
                {
                    // Closing here ends the review once no customizations remain to show.
                    Close();
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }


        /// <summary>
        /// The index is captured before MoveNext. If it is unchanged afterwards, the list was
        /// already at its last row and the end message is shown. SelectContent still runs in that
        /// case and simply selects the same row again.
        /// </summary>
        private void btnNext_Click(object sender, EventArgs e)
        {
            try
            {
                int currentIndex = m_RFSummaryData.CurrentIndex;
                m_RFSummaryData.MoveNext();
                SelectContent();

                if (currentIndex == m_RFSummaryData.CurrentIndex)
                {
                    //Bug#2610517 - Customization review is blocked if user clicks on accept/reject/acceptall/rejectall
                    //button when the number of changed items is one.The reason for this is that it displays a message
                    //and it is blocked since the dialog box to be created is modal. The fix was to move the focus on the
                    //parent form/dialog box before displaying the message.
                    this.Focus();
                    MessageBox.Show(this, ResourceHelper.GetString("Msg_Customization_Next_End"),
                        ResourceHelper.GetString("Msg_Caption_Text"));
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

       
        /// <summary>
        /// Mirrors btnNext_Click: an unchanged index after MovePrevious means the first row was
        /// already current, which triggers the start-of-list message.
        /// </summary>
        private void btnPrevious_Click(object sender, EventArgs e)
        {
           try
            {
               int currentIndex = m_RFSummaryData.CurrentIndex;
               m_RFSummaryData.MovePrevious();
               SelectContent();

               if (currentIndex == m_RFSummaryData.CurrentIndex)
               {
                   //Bug#2610517 - Customization review is blocked if user clicks on accept/reject/acceptall/rejectall
                   //button when the number of changed items is one.The reason for this is that it displays a message
                   //and it is blocked since the dialog box to be created is modal. The fix was to move the focus on the
                   //parent form/dialog box before displaying the message.
                   this.Focus();
                   MessageBox.Show(this, ResourceHelper.GetString("Msg_Customization_Previous_End"),
                       ResourceHelper.GetString("Msg_Caption_Text"));
               }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        /// <summary>
        /// When the licence check fails, the click does nothing and shows no message. The buttons
        /// are disabled before the command so that it cannot be started twice while it runs.
        /// ExecuteResolveCommand enables them again only when validation fails or an exception is
        /// thrown; otherwise they wait for the next Refresh.
        /// </summary>
        private void btnAccept_Click(object sender, EventArgs e)
        {
            try
            {
                if (Factory.GetLicenceCheck().CanUserAcceptReject())
                {
                    SetEnableButtons(false);
                    ExecuteResolveCommand(RollForwardCustomizationCommand.Accept);
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        private void btnReject_Click(object sender, EventArgs e)
        {
            try
            {
                if (Factory.GetLicenceCheck().CanUserAcceptReject())
                {
                    SetEnableButtons(false);
                    ExecuteResolveCommand(RollForwardCustomizationCommand.Reject);
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        /// <summary>
        /// Unlike the single-row handlers, the All variants leave the buttons enabled while the
        /// command runs.
        /// </summary>
        private void btnAcceptAll_Click(object sender, EventArgs e)
        {
            try
            {
                if (Factory.GetLicenceCheck().CanUserAcceptReject())
                {
                    ExecuteResolveAllCommand(RollForwardCustomizationCommand.Accept);
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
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
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        /// <summary>
        /// The steps run in a fixed order: validate the current row, build the item, raise the
        /// event, resolve through the service, then clear the comment box. A failed validation
        /// shows a message and stops before the event, so no subscriber hears about a row that was
        /// not resolved. The item's ElementId takes the row's RowID, and its TableID takes the
        /// row's ElementID.
        /// </summary>
        private void ExecuteResolveCommand(RollForwardCustomizationCommand command)
        {
            try
            {
                if (!Validate(command, m_RFSummaryData.CurrentIndex))
                {
                    MessageBox.Show("The command cannot be performed on invisible row. Please answer the tailoring question.");
                    SetEnableButtons(true);
                    return;
                }
                RolledForwardItemInfo RFItemInfo = new RolledForwardItemInfo();
                RFItemInfo.ElementId = m_RFSummaryData[m_RFSummaryData.CurrentIndex].RowID;
                RFItemInfo.Comments = txtComments.Text;
                RFItemInfo.TableID = m_RFSummaryData[m_RFSummaryData.CurrentIndex].ElementID;
                if (OnCustomizationConflictResolved != null)
                {
                    OnCustomizationConflictResolved(RFItemInfo);
                }

                Resolve(command, m_RFSummaryData.CurrentIndex);
                txtComments.Text = string.Empty;
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                SetEnableButtons(true);
            }
        }

        /// <summary>
        /// If validation for all rows fails, the user picks OK to go on or Cancel to stop. After
        /// OK, the event is raised for every item the summary enumerates, each with the same
        /// comment text, and a single ResolveAll call follows. The comment box is cleared only
        /// after that call returns.
        /// </summary>
        private void ExecuteResolveAllCommand(RollForwardCustomizationCommand command)
        {
            try
            {
                bool bContinue = true;
                if (!ValidateAll(command))
                {
                    if (MessageBox.Show("There are certain invisible row where this command cannot be performed. Do you still want to continue with the visible item.", ResourceHelper.GetMessageCaption(), MessageBoxButtons.OKCancel, MessageBoxIcon.Question) == DialogResult.Cancel)
                    {
                        bContinue = false;
                        SetEnableButtons(true);
                    }
                }
                if (bContinue)
                {
                    foreach (CustomizedInfo customizedInfo in m_RFSummaryData)
                    {
                        RolledForwardItemInfo RFItemInfo = new RolledForwardItemInfo();
                        RFItemInfo.ElementId = customizedInfo.RowID;
                        RFItemInfo.Comments = txtComments.Text;
                        RFItemInfo.TableID = customizedInfo.ElementID;
                        if (OnCustomizationConflictResolved != null)
                        {
                            OnCustomizationConflictResolved(RFItemInfo);
                        }
                    }
                    ResolveAll(command);
                    txtComments.Text = string.Empty;
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        /// <summary>
        /// Indexes the summary at CurrentIndex, so it relies on Refresh or the Move methods having
        /// kept the index in range. Visibility is looked up by the row's element id and passed on
        /// to the overload that performs the selection.
        /// </summary>
        private void SelectContent()
        {
            CustomizedInfo customizedInfo = m_RFSummaryData[m_RFSummaryData.CurrentIndex];
            bool isVisible = m_RFSummaryData.GetElementVisiblity(customizedInfo.ElementID);
            SelectContent(customizedInfo.ElementID,
                customizedInfo.RowID, isVisible);
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void RFSummary_FormClosing(object sender, FormClosingEventArgs e)
        {
           
        }

        /// <summary>
        /// The balloon is raised to the front and made TopMost because the form itself is TopMost,
        /// so an ordinary balloon could open behind it. Failures here are rethrown rather than
        /// logged.
        /// </summary>
        private void picHelp_MouseHover(object sender, EventArgs e)
        {
            try
            {
                blnFieldHelp.ShowBalloon(sender as Control);
                blnFieldHelp.BalloonControl.BringToFront();
                blnFieldHelp.BalloonControl.TopMost = true;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Opens the help topic keyed by CUSTOMIZATION_REVIEW.
        /// </summary>
        private void btnHelp_Click(object sender, EventArgs e)
        {
            try
            {
                Galdalin.KnowledgeCoach.Interface
                .HelpManager.DisplayHelp("CUSTOMIZATION_REVIEW");
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        /// <summary>
        /// The Close button is included so that the dialog cannot be dismissed through that button
        /// while a command runs. The window's own close box is not affected by this method.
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
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        /// <summary>
        /// The count labels get only their prefix here. RefreshSummaryData later appends the
        /// numbers using the same resource keys.
        /// </summary>
        private void SetControlText()
        {
            try
            {
                lblInsertedRowCount.Text = ResourceHelper.GetString("Cntl_WpCustSummary_Insert");
                lblDeletedRowCount.Text = ResourceHelper.GetString("Cntl_WpCustSummary_Delete");
                lblUpdateCount.Text = ResourceHelper.GetString("Cntl_WpCustSummary_Modified");
                btnAccept.Text = ResourceHelper.GetString("Cntl_WpCustSummary_Accept");
                btnReject.Text = ResourceHelper.GetString("Cntl_WpCustSummary_Reject");
                btnAcceptAll.Text = ResourceHelper.GetString("Cntl_WpCustSummary_AcceptAll");
                btnRejectAll.Text = ResourceHelper.GetString("Cntl_WpCustSummary_RejectAll");
                btnNext.Text = ResourceHelper.GetString("Cntl_WpCustSummary_Next");
                btnPrevious.Text = ResourceHelper.GetString("Cntl_WpCustSummary_Prev");
                lblCustomizationSummary.Text = ResourceHelper.GetString("Cntl_WpCustSummary_Summary");
                btnHelp.Text = ResourceHelper.GetString("Cntl_Help_Text");
                btntextlabel.Text = ResourceHelper.GetString("Cntl_WpCustSummary_Info");
                lblComment.Text = ResourceHelper.GetString("Cntl_WpCustSummary_Comment");
                btnClose.Text = ResourceHelper.GetString("Cntl_Close_Text");
                this.Text = ResourceHelper.GetString("Cntl_WpCustSummary");
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        /// <summary>
        /// Passes the position in the summary, not a row id, to the service. A command other than
        /// Accept or Reject makes no call.
        /// </summary>
        public void Resolve(RollForwardCustomizationCommand command, int currentIndex)
        {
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

        /// <summary>
        /// Runs the service check for the row at the given position. A command other than Accept or
        /// Reject falls through and is reported as valid.
        /// </summary>
        public bool Validate(RollForwardCustomizationCommand command, int currentIndex)
        {
            switch (command)
            {
                case RollForwardCustomizationCommand.Accept:
                    return ClientServices.ValidateBeforeAcceptOrRejectCustomization(
                        RFCheckValidateCmd.WorkpaperAccept, m_Workpaper.BinderId, m_Workpaper.WorkpaperInstanceId, currentIndex, string.Empty);
                    
                case RollForwardCustomizationCommand.Reject:
                    return ClientServices.ValidateBeforeAcceptOrRejectCustomization(
                        RFCheckValidateCmd.WorkpaperReject, m_Workpaper.BinderId, m_Workpaper.WorkpaperInstanceId, currentIndex, string.Empty);
            }
            return true;
        }

        /// <summary>
        /// Passes -1 as the position so that the check covers all rows instead of a single one. Any
        /// command other than Accept or Reject returns true.
        /// </summary>
        public bool ValidateAll(RollForwardCustomizationCommand command)
        {
            switch (command)
            {
                case RollForwardCustomizationCommand.Accept:
                    return ClientServices.ValidateBeforeAcceptOrRejectCustomization(
                        RFCheckValidateCmd.WorkpaperAcceptAll, m_Workpaper.BinderId, m_Workpaper.WorkpaperInstanceId, -1, string.Empty);

                case RollForwardCustomizationCommand.Reject:
                    return ClientServices.ValidateBeforeAcceptOrRejectCustomization(
                        RFCheckValidateCmd.WorkpaperRejectAll, m_Workpaper.BinderId, m_Workpaper.WorkpaperInstanceId, -1, string.Empty);
            }
            return true;
        }

        /// <summary>
        /// Does nothing when either id is null or empty. Only a table element gets a template table
        /// type, which is asked of the callback. Every other element leaves TableType unset on the
        /// drill-down info. The drill-down always targets a template cell and carries exactly one
        /// entry.
        /// </summary>
        public void SelectContent(string elementId, string rowId, bool bIsElementVisible)
        {
            try
            {
                if (elementId != null && elementId != string.Empty
                    && rowId != null && rowId != string.Empty)
                {
                    ElementType elementType = default(ElementType);
                    TemplateTableType tableType = TemplateTableType.InvalideTable;
                    if (m_Workpaper.WorkpaperDefinitionWithData.ElementTemplates[elementId].ElementType == ElementType.Table)
                    {
                        tableType = m_rfWorkpaper.GetTableTemplateType(m_Workpaper.WorkpaperDefinitionWithData.ElementTemplates[elementId] as BaseTableTemplate);
                        elementType = ElementType.Table;
                    }
                    else if (m_Workpaper.WorkpaperDefinitionWithData.ElementTemplates[elementId].ElementType == ElementType.TextSection)
                    {
                        elementType = ElementType.TextSection;
                    }
                    else if (m_Workpaper.WorkpaperDefinitionWithData.ElementTemplates[elementId].ElementType == ElementType.Checklist)
                    {
                        elementType = ElementType.Checklist;                        
                    }
                    
                    DrillDownActionData data = new DrillDownActionData();
                    DrillDownInfo drillDownInfo = new DrillDownInfo();
                    drillDownInfo.RowId = rowId;
                    drillDownInfo.TableId = elementId;
                    drillDownInfo.WorkpaperInstanceId = m_Workpaper.WorkpaperInstanceId;
                    if (elementType == ElementType.Table)
                    {
                        drillDownInfo.TableType = tableType;                       
                    }
                    drillDownInfo.TargetType = DrillDownTargetType.TemplateCell;
                    data.DrillDownInfoList.Add(drillDownInfo);
                    m_rfWorkpaper.ExecuteDrillDownAction(string.Empty, data);
                }
            }
            catch (Exception ex)
            {
                // The exception is logged and then rethrown. Callers such as the navigation
                // handlers therefore log it a second time in their own catch blocks.
                GaldalinTrace.WriteException(ex);
                throw ex;
            }
        }
    }
}
