/*
 * A WinForms user control for entering or editing one risk record, built on the designer layout of
 * text boxes, type check boxes, a pop-down audit-area list, two grids and a workpaper combo.
 * SetRiskDetailData pushes the RiskDetail in m_RiskDetailData into the controls, using grey
 * placeholder text for empty fields, and GetRiskDetailData, run by the RiskDetailData getter,
 * copies the control values back into that same object. Text, check and list events call
 * RequiredFieldValidation(false), which sets isAllRequiredFieldsContainsValue, and that flag
 * enables or disables Save. Checking audit areas keeps selectedAuditArea and the rows of
 * gridAuditArea in step. Clicking a grid cell opens a FloatieUI whose callback writes the chosen
 * options back and recomputes RMM from IR and CR. Save runs licence, binder and editor checks,
 * then full validation, then sends the serialized risk to ClientServices.RefreshRisk and resets
 * the form.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using DevComponents.DotNetBar;
using Galdalin.CommonLibrary.Tracing;
using Galdalin.KnowledgeCoach.ControlLibrary;
using Galdalin.KnowledgeCoach.Interface;
using Galdalin.KnowledgeCoach.Services;

namespace Galdalin.KnowledgeCoach.TitleControlLibrary
{
	public partial class SpecificRisks : System.Windows.Forms.UserControl, IRiskUserControl
	{
		#region declaration

		/// <summary>
		/// Supplies the binder ID, title ID, workpaper IDs, binder type and risk type that nearly
		/// every method reads. It is assigned only by the parameterised constructor. The
		/// parameterless constructor neither sets it nor calls InitializeComponent.
		/// </summary>
		private IInfoToRiskPane m_InfoToRiskPane;
		/// <summary>
		/// The risk being shown. The RiskDetailData getter overwrites its fields from the controls,
		/// and the setter repaints the controls from it. Many methods return early when it is null.
		/// </summary>
		private RiskDetail m_RiskDetailData;
		/// <summary>
		/// Audit areas currently checked, in the order they were checked. GetRiskDetailData pairs
		/// grid row i with entry i, so lstAuditArea_ItemCheck adds and removes entries here and
		/// grid rows together. It is created lazily by PopulateAuditArea.
		/// </summary>
		private List<AuditAreaData> selectedAuditArea;
		/// <summary>
		/// True while an existing risk is edited. SetRiskDetailData, GetRiskDetailData,
		/// IsValueChanged, btnCancel_Click and the uncheck path of lstAuditArea_ItemCheck all
		/// branch on it. ResetUI clears it.
		/// </summary>
		private bool m_EditMode;
		/// <summary>
		/// Raised only while ResetUI unchecks list items, so lstAuditArea_ItemCheck returns at once
		/// and does not edit selectedAuditArea or the grid item by item.
		/// </summary>
		private bool m_CleanUpUI = false;
		/// <summary>
		/// The most recent popup opened by a grid cell click. The update callback closes it after
		/// writing the chosen value into the grid.
		/// </summary>
		private FloatieUI floatieUI = null;
		/// <summary>
		/// While false, PopulateAuditArea checks items from the saved risk, and
		/// lstAuditArea_ItemCheck copies saved assertion text into new grid rows. The expand button
		/// sets it to true, so later repopulations follow only selectedAuditArea. ResetUI sets it
		/// back to false for the next risk.
		/// </summary>
		private bool isListPopulated = false;
		/// <summary>
		/// The workpaper whose instance ID equals the pane's WorkingWorkpaperInstanceID, found in
		/// PopulateWorkpaperList. It is the default combo selection when the risk names no
		/// workpaper.
		/// </summary>
		private BaseWorkpaperDefinition m_OwnerWorkpaperDefinition;
		/// <summary>
		/// Reused for the IR/CR/RMM popup. PopulateOptionsList clears and refills it on each click,
		/// so the popup always gets exactly four options.
		/// </summary>
		private OptionDataList optionList = new OptionDataList();
		/// <summary>
		/// Reused for the assertions popup. CreateRelevantAssertionsList clears and refills it with
		/// six options on each click.
		/// </summary>
		private OptionDataList relevantAssertionsList = new OptionDataList();
		/// <summary>
		/// Result of the last silent validation. RequiredFieldValidation sets it to true first and
		/// clears it on each missing field; EnableDisableSaveButton copies it to btnSave.Enabled.
		/// </summary>
		private bool isAllRequiredFieldsContainsValue = false;
		/// <summary>
		/// Factor captured in ScaleControl. SetUpRiskUI multiplies every column width by its Width
		/// component, so the column widths depend on scaling having happened first.
		/// </summary>
		private SizeF _scaleFactor;
        /// <summary>
        /// Name loaded by SetRiskDetailData when the stored name is not blank. In edit mode, Save
        /// uses it to look up links made under the name the risk had before the user changed it.
        /// </summary>
        private string m_OldRiskName = string.Empty;

        /// <summary>
        /// Raised after a save or cancel with the current edit state, so the host can enable or
        /// disable its own delete button.
        /// </summary>
        public event EnableDisableRiskDeleteButton OnEnableDisableRiskDeleteButton;
        /// <summary>
        /// Raised after a risk has been sent to ClientServices.RefreshRisk and the form has been
        /// reset.
        /// </summary>
        public event RiskAdded OnRiskAdded;

		#endregion declaration

		#region constructor

        /// <summary>
        /// Constructor
        /// </summary>
		public SpecificRisks()
		{
		}

        /// <summary>
        /// Constructor
        /// </summary>
		/// <param name="infoToRiskPane"></param>
		public SpecificRisks(IInfoToRiskPane infoToRiskPane)
		{
            // The whole construction runs inside one FunctionTimer scope, which is disposed when
            // the block exits, even if an exception is thrown.
            using (new FunctionTimer())
            {
                try
                {
                    // Must run first, because every later step reads or writes the
                    // designer-created controls.
                    InitializeComponent();

                    // These two handlers are attached after the designer's own handlers. txtName
                    // therefore runs txtBox_TextChanged first and then txtName_TextChanged on
                    // every text change.
                    txtName.KeyPress+=new KeyPressEventHandler(txtName_KeyPress);
                    txtName.TextChanged+=new EventHandler(txtName_TextChanged);

                    // Runs before SetRiskDetailData because the type check boxes' captions, with
                    // '&' removed, are the strings stored in and matched against RiskDetail.Types.
                    SetControlText();

                    // Must be set before SetRiskDetailData, which reads RiskType, BinderID and the
                    // workpaper IDs from it.
                    m_InfoToRiskPane = infoToRiskPane;
                    m_EditMode = false;
                    // A blank RiskDetail, so the form opens as a new risk with placeholder text in
                    // every field.
                    m_RiskDetailData = new RiskDetail();

                    // Setting the text boxes here fires txtBox_TextChanged, which runs the silent
                    // validation and updates isAllRequiredFieldsContainsValue before the next line
                    // reads it.
                    SetRiskDetailData();

                    // Applies whatever the silent validation left in the flag, overriding the
                    // Enabled value that SetRiskDetailData set from m_EditMode.
                    btnSave.Enabled = isAllRequiredFieldsContainsValue;
                    // Splits the grid columns evenly and scales them by _scaleFactor.
                    SetUpRiskUI();
                }
                catch (Exception ex)
                {
                    // Any failure during construction is passed on to the caller.
                    throw ex;
                }
            } //FunctionTimer
		}

		#endregion constructor

        #region Text & Label

        /// <summary>
        /// This method is used to set controls text
        /// </summary>
        private void SetControlText()
        {
            // Replaces the designer captions with resource strings. The resource text wins over
            // anything typed in the designer.
            txtAudit.Text = ResourceHelper.GetString("Const_ChooseAllThatApply");

            // Labels that carry a top-left image in the designer get three leading spaces, so
            // their text begins to the right of the image.
            lblSelectAuditArea.Text = "   " + ResourceHelper.GetString("Cntl_AuditAA_Sel");
            lblRelevantAssertion.Text = "   " + ResourceHelper.GetString("Cntl_Rel_Asser");
            lblWorkpaper.Text = ResourceHelper.GetString("Cntl_WP_Identified");
            // These three captions, with '&' removed, become the values saved in RiskDetail.Types.
            // Changing these resources changes which saved types match when a risk is reloaded.
            chkFraudRisk.Text = ResourceHelper.GetString("Cntl_Fraud");
            chkSignificantRisk.Text = ResourceHelper.GetString("Cntl_Significant");
            chkTestOfControls.Text = ResourceHelper.GetString("Cntl_Test_Controls");

            // Same three-space indent for the image labels of the type, description and name
            // fields.
            lblTypeOfRisk.Text = "   " + ResourceHelper.GetString("Cntl_RiskType");
            lblRiskDescription.Text = "   " + ResourceHelper.GetString("Cntl_RiskDesc");
            lblRiskName.Text = "   " + ResourceHelper.GetString("Cntl_RiskName");

            chkCombine.Text = ResourceHelper.GetString("Cntl_Combined");
            chkSubAnalytical.Text = ResourceHelper.GetString("Cntl_Sub_Analy");
            chkSubInDepth.Text = ResourceHelper.GetString("Cntl_Sub_InDepth");

            // Button captions also come from resources, so the Alt shortcuts depend on where those
            // strings place their '&'.
            btnCancel.Text = ResourceHelper.GetString("Cntl_Cancel");
            btnSave.Text = ResourceHelper.GetString("Cntl_Save_Text"); ;

            lblMitigateRisk.Text = ResourceHelper.GetString("Cntl_Mitigate_Risk");
            lblRiskAssessment.Text = ResourceHelper.GetString("Cntl_Comb_RiskAss");
            // Indented by three spaces like the other section labels.
            lblPlannedAuditApproach.Text = "   " + ResourceHelper.GetString("Cntl_Plan_AudAppr");
            lblDecProc.Text = ResourceHelper.GetString("Cntl_Comm_Plan_AudAppr");

            chkCombine.Text = ResourceHelper.GetString("Cntl_Combined");
            chkSubAnalytical.Text = ResourceHelper.GetString("Cntl_Sub_Analy");

            lblSelectAuditArea.Text = "   " + ResourceHelper.GetString("Cntl_AuditAA_Sel");
        }  

        #endregion Text & Label

		#region property

        /// <summary>
        /// This property is used to set/get whether edit mode is active
        /// </summary>
		public bool IsEditMode
		{
			// Reading the property has no side effects.
			get
			{
				return m_EditMode;
			}
			// Setting it does not repaint anything. Set it before assigning RiskDetailData,
			// because SetRiskDetailData reads m_EditMode to decide the Save state, the workpaper
			// default and whether the name box is enabled.
			set
			{
				m_EditMode = value;
			}
		}

        /// <summary>
        /// This method is used to enable or disable save button
        /// </summary>
        /// <param name="isEnabled"></param>
        private void EnableDisableSaveButton(bool isEnabled)
        {
            // Failures are only logged, so a text or check event that calls this is never
            // interrupted by an exception.
            try
            {
                btnSave.Enabled = isEnabled;
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }

        }

        /// <summary>
        /// This property is used to set/get risk details
        /// </summary>
		public RiskDetail RiskDetailData
		{
			// Each read first copies the control values into m_RiskDetailData. Every access,
			// including repeated ones in btnSave_Click, refreshes the model and returns the same
			// instance.
			get
			{
				GetRiskDetailData();

				return m_RiskDetailData;
			}
			set
			{
				// Replaces the model and repaints every control from it. ResetRiskDetail and
				// btnCancel_Click rely on this to redraw the form.
				m_RiskDetailData = value;
				SetRiskDetailData();
			}
		}

        /// <summary>
        /// This method is used to get risk details
        /// </summary>
        public void GetRiskDetailData()
        {
            // Reads the form back into m_RiskDetailData in place. It returns nothing and leaves
            // fields it cannot read unchanged.
            try
            {
                string strValue = null;

                // With no model there is nothing to fill.
                if (m_RiskDetailData == null)
                    return;

                // A trimmed value equal to the placeholder is saved as empty. Otherwise the
                // untrimmed text is saved, so "  Cash  " keeps its spaces.
                m_RiskDetailData.Name = txtName.Text.Trim() == ResourceHelper.GetString("DefaultText") ? string.Empty : txtName.Text;
                m_RiskDetailData.Description = txtDescription.Text.Trim() == ResourceHelper.GetString("DefaultText") ? string.Empty : txtDescription.Text;

                // The risk type always comes from the pane, not from the controls.
                m_RiskDetailData.RiskLevelType = m_InfoToRiskPane.RiskType;

                m_RiskDetailData.MitigateRisk = txtMitigateRisk.Text.Trim() == ResourceHelper.GetString("DefaultText") ? string.Empty : txtMitigateRisk.Text;


                // Types is rebuilt from scratch on each call. Every checked box adds its caption
                // trimmed and with '&' removed: a caption of "F&raud" is stored as "Fraud".
                m_RiskDetailData.Types.Clear();
                if (chkSignificantRisk.Checked)
                    m_RiskDetailData.Types.Add(chkSignificantRisk.Text.Trim().Replace("&", ""));
                if (chkFraudRisk.Checked)
                    m_RiskDetailData.Types.Add(chkFraudRisk.Text.Trim().Replace("&", ""));
                if (chkTestOfControls.Checked)
                    m_RiskDetailData.Types.Add(chkTestOfControls.Text.Trim().Replace("&", ""));
                if (chkOther.Checked)
                    m_RiskDetailData.Types.Add(chkOther.Text.Trim().Replace("&", ""));
                if (chkAcctEstimate.Checked)
                    m_RiskDetailData.Types.Add(chkAcctEstimate.Text.Trim().Replace("&", ""));

                // The three approach check boxes map straight onto booleans.
                m_RiskDetailData.Combine = chkCombine.Checked;
                m_RiskDetailData.SubstantiveAnalytical = chkSubAnalytical.Checked;
                m_RiskDetailData.SubstantiveInDepth = chkSubInDepth.Checked;

                // Same placeholder rule as the name and description.
                m_RiskDetailData.Comment = txtComment.Text.Trim() == ResourceHelper.GetString("DefaultText") ? string.Empty : txtComment.Text;

                #region IR
                // Reads IR from cell 0 of the single row that SetRiskDetailData and ResetUI always
                // create. A cell still showing the placeholder leaves the model's previous IR
                // value untouched rather than clearing it.
                strValue = gridRiskAssessment.Rows[0].Cells[0].Value.ToString();

                if (!string.IsNullOrEmpty(strValue) && strValue != ResourceHelper.GetString("DefaultRiskAssementGridText"))
                {
                    m_RiskDetailData.IR = strValue;
                }
                #endregion IR

                #region CR
                // CR comes from cell 1, with the same placeholder rule as IR.
                strValue = gridRiskAssessment.Rows[0].Cells[1].Value.ToString();

                if (!string.IsNullOrEmpty(strValue) && strValue != ResourceHelper.GetString("DefaultRiskAssementGridText"))
                {
                    m_RiskDetailData.CR = strValue;
                }
                #endregion CR

                #region RMM
                // RMM comes from cell 2, with the same placeholder rule.
                strValue = gridRiskAssessment.Rows[0].Cells[2].Value.ToString();

                if (!string.IsNullOrEmpty(strValue) && strValue != ResourceHelper.GetString("DefaultRiskAssementGridText"))
                {
                    m_RiskDetailData.RMM = strValue;
                }
                #endregion RMM


                // With no combo selection, the previous workpaper ID and reference info stay as
                // they were.
                if (cmbWorkpaper.SelectedItem != null)
                {
                    BaseWorkpaperDefinition work = cmbWorkpaper.SelectedItem as BaseWorkpaperDefinition;

                    if (work != null)
                    {
                        // Copies the instance ID, reference tag, binding key and container list.
                        // SetRiskDetailData later uses the binding key first and the instance ID
                        // second to reselect this workpaper.
                        m_RiskDetailData.WorkpaperIdentifedID = work.InstanceID.ToString();

                        m_RiskDetailData.WorkpaperInfoForRiskIdentified.WorkpaperReferenceTag =
                            work.ReferenceTag;
                        m_RiskDetailData.WorkpaperInfoForRiskIdentified.DataBindingInfo.DataBindingKey = 
                                  work.DataBindingInfo.DataBindingKey;
                        m_RiskDetailData.WorkpaperInfoForRiskIdentified.DataBindingInfo.MajorContainerList = 
                                  work.DataBindingInfo.MajorContainerList;
                    }
                }

                #region specific risk

                // Audit areas and assertions exist only for specific risks. Other risk types leave
                // AuditAreaReleventAssertionList untouched.
                if (m_InfoToRiskPane.RiskType == RiskType.SpecificRisk)
                {
                    DataGridViewRow row = null;
                    AuditAreaReleventAssertion auditAreaReleventAssertion = null;
                    List<AuditAreaReleventAssertion> oldAuditAreaReleventAssertions = new List<AuditAreaReleventAssertion>();

                    // When editing, the existing entries are kept aside so a reselected area
                    // reuses its old object instead of getting a new one.
                    if (m_EditMode)
                    {
                        oldAuditAreaReleventAssertions.AddRange(m_RiskDetailData.AuditAreaReleventAssertionList);
                    }
                    // The list is rebuilt from the grid, so areas removed in the UI drop out here.
                    m_RiskDetailData.AuditAreaReleventAssertionList.Clear();


                    auditAreaReleventAssertion = null;
                    // Row i is paired with selectedAuditArea[i]. The i < Count test skips the lone
                    // placeholder row shown when no area is selected.
                    for (int i = 0; i < gridAuditArea.Rows.Count; i++)
                    {
                        auditAreaReleventAssertion = null;
                        row = gridAuditArea.Rows[i];

                        // Rows whose assertion cell is null or empty are skipped, so an area
                        // without assertions is not saved.
                        if (i < selectedAuditArea.Count && row.Cells[1].Value != null && !string.IsNullOrEmpty(row.Cells[1].Value.ToString()))
                        {
                            foreach (AuditAreaReleventAssertion item in oldAuditAreaReleventAssertions)
                            {
                                // Old entries are matched on Key alone, trimmed and upper-cased.
                                // Industry is not compared in this step.
                                if (item.AuditArea.Key.Trim().ToUpper() == selectedAuditArea[i].Key.Trim().ToUpper())
                                {
                                    auditAreaReleventAssertion = item;
                                    // A reused entry has its assertion flags reset before the grid
                                    // text sets them again.
                                    auditAreaReleventAssertion.ResetReleventAssertions();

                                    break;
                                }
                            }
                            // No earlier entry exists for this area, so a new one is created for
                            // it.
                            if (auditAreaReleventAssertion == null)
                            {
                                auditAreaReleventAssertion = new AuditAreaReleventAssertion();
                                auditAreaReleventAssertion.AuditArea = selectedAuditArea[i];
                            }

                            // The cell text is split on commas. For example, "A,B" sets
                            // ReleventAssertions["A"] and ["B"] to true. The parts are not
                            // trimmed, which matches the comma-only joining done by the popup
                            // callback.
                            string[] arrReleventAssertion = row.Cells[1].Value.ToString().Split(new char[] { ',' });

                            foreach (string item in arrReleventAssertion)
                            {
                                auditAreaReleventAssertion.ReleventAssertions[item] = true;
                            }

                            m_RiskDetailData.AuditAreaReleventAssertionList.Add(auditAreaReleventAssertion);
                        }
                    }
                }

                #endregion specific risk

                // Cash cycle flags are read for every risk type, outside the specific-risk block.
                m_RiskDetailData.CashReceipts = chkCashReceipt.Checked;
                m_RiskDetailData.CashDisbursements = chkCashDisbursements.Checked;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// This method is used to set risk details
        /// </summary>
		public void SetRiskDetailData()
		{
            // Repaints the form from m_RiskDetailData. Setting these control values fires the
            // text, check and list handlers, which rerun silent validation as they go.
            using (new FunctionTimer())
            {
                try
                {
                    // Nothing to show without a model.
                    if (m_RiskDetailData == null)
                        return;

                    // Stamps the pane's risk type onto the model before display, the same as
                    // GetRiskDetailData does.
                    m_RiskDetailData.RiskLevelType = m_InfoToRiskPane.RiskType;

                    // Empty or whitespace-only values get the grey placeholder. Real values are
                    // shown in black.
                    if (m_RiskDetailData.Name == null || m_RiskDetailData.Name.Trim() == string.Empty)
                    {
                        txtName.Text = ResourceHelper.GetString("DefaultText");
                        txtName.ForeColor = Color.DarkGray;
                    }
                    else
                    {
                        txtName.Text = m_RiskDetailData.Name;
                        // m_OldRiskName is set only when a real name is loaded, so a new risk
                        // keeps the previous value or an empty string.
                        m_OldRiskName = txtName.Text;
                        txtName.ForeColor = Color.Black;
                    }

                    // The description uses the same placeholder rule as the name.
                    if (m_RiskDetailData.Description == null || m_RiskDetailData.Description.Trim() == string.Empty)
                    {
                        txtDescription.Text = ResourceHelper.GetString("DefaultText");
                        txtDescription.ForeColor = Color.DarkGray;
                    }
                    else
                    {
                        txtDescription.Text = m_RiskDetailData.Description;
                        txtDescription.ForeColor = Color.Black;
                    }

                    // The mitigating-controls text uses the same placeholder rule.
                    if (m_RiskDetailData.MitigateRisk == null || m_RiskDetailData.MitigateRisk.Trim() == string.Empty)
                    {
                        txtMitigateRisk.Text = ResourceHelper.GetString("DefaultText");
                        txtMitigateRisk.ForeColor = Color.DarkGray;
                    }
                    else
                    {
                        txtMitigateRisk.Text = m_RiskDetailData.MitigateRisk;
                        txtMitigateRisk.ForeColor = Color.Black;
                    }

                    // The comment uses the same placeholder rule.
                    if (m_RiskDetailData.Comment == null || m_RiskDetailData.Comment.Trim() == string.Empty)
                    {
                        txtComment.Text = ResourceHelper.GetString("DefaultText");
                        txtComment.ForeColor = Color.DarkGray;
                    }
                    else
                    {
                        txtComment.Text = m_RiskDetailData.Comment;
                        txtComment.ForeColor = Color.Black;
                    }

                    // Setting Checked fires checkBox_CheckedChanged for each box whose value
                    // changes.
                    chkCombine.Checked = m_RiskDetailData.Combine;
                    chkSubAnalytical.Checked = m_RiskDetailData.SubstantiveAnalytical;
                    chkSubInDepth.Checked = m_RiskDetailData.SubstantiveInDepth;

                    // Each type box is checked when Types holds its caption without '&'.
                    // Significant is set before Fraud, so when Fraud is checked, its handler then
                    // forces Significant checked and disables it.
                    chkSignificantRisk.Checked = m_RiskDetailData.Types.Contains(chkSignificantRisk.Text.Trim().Replace("&", ""));
                    chkFraudRisk.Checked = m_RiskDetailData.Types.Contains(chkFraudRisk.Text.Trim().Replace("&", ""));
                    chkTestOfControls.Checked = m_RiskDetailData.Types.Contains(chkTestOfControls.Text.Trim().Replace("&", ""));
                    chkOther.Checked = m_RiskDetailData.Types.Contains(chkOther.Text.Trim().Replace("&", ""));
                    chkAcctEstimate.Checked = m_RiskDetailData.Types.Contains(chkAcctEstimate.Text.Trim().Replace("&", ""));

                    // The area summary and grid go back to placeholders. PopulateAuditArea then
                    // rebuilds the real rows through the list's check events.
                    txtAudit.Text = ResourceHelper.GetString("DefaultAuditText");
                    txtAudit.ForeColor = Color.DarkGray;
                    gridAuditArea.Rows.Clear();
                    gridAuditArea.Rows.Add(new[] { ResourceHelper.GetString("DefaultAuditGridText"), ResourceHelper.GetString("DefaultAuditText") });
                    gridAuditArea.ForeColor = Color.DarkGray;

                    // One row holds IR, CR and RMM, with the placeholder in any empty slot.
                    // GetRiskDetailData and the popup code always read this row 0.
                    gridRiskAssessment.Rows.Clear();
                    gridRiskAssessment.Rows.Add(new[] {
                                    string.IsNullOrEmpty(m_RiskDetailData.IR) ? 
                                        ResourceHelper.GetString("DefaultRiskAssementGridText"): m_RiskDetailData.IR,

                                    string.IsNullOrEmpty(m_RiskDetailData.CR) ? 
                                        ResourceHelper.GetString("DefaultRiskAssementGridText") : m_RiskDetailData.CR,

                                    string.IsNullOrEmpty(m_RiskDetailData.RMM) ? 
                                        ResourceHelper.GetString("DefaultRiskAssementGridText"): m_RiskDetailData.RMM });

                    // While isListPopulated is false, this checks the saved areas. Each check runs
                    // lstAuditArea_ItemCheck, which appends the area to selectedAuditArea and adds
                    // a grid row filled with its saved assertion text.
                    PopulateAuditArea();
                    // Fills the combo before the loop below searches it by index.
                    PopulateWorkpaperList();
                    // An edited risk that names no workpaper simply takes the first combo entry.
                    if (string.IsNullOrEmpty(m_RiskDetailData.WorkpaperIdentifedID) && this.IsEditMode)
                    {
                            cmbWorkpaper.SelectedIndex = 0;
                    }
                    else
                    {
                        // Selects the first combo item that matches by binding key when the model
                        // has one, otherwise by instance ID, otherwise the owner workpaper. With
                        // no match, the selection made by PopulateWorkpaperList stays.
                        for (int i = 0; i < cmbWorkpaper.Items.Count; i++)
                        {
                            BaseWorkpaperDefinition work = cmbWorkpaper.Items[i] as BaseWorkpaperDefinition;

                            // If a data binding key is there then it is always used for the selection
                            if (!string.IsNullOrEmpty(m_RiskDetailData.WorkpaperInfoForRiskIdentified.DataBindingInfo.DataBindingKey))
                            {
                                // IsEqual is given the reference tag, binding key and container
                                // list of the candidate workpaper.
                                if (m_RiskDetailData.WorkpaperInfoForRiskIdentified.IsEqual(
                                    work.ReferenceTag,work.DataBindingInfo.DataBindingKey,work.DataBindingInfo.MajorContainerList))
                                {
                                    cmbWorkpaper.SelectedIndex = i;
                                    break;
                                }
                            }
                            else
                            {
                                if (!string.IsNullOrEmpty(m_RiskDetailData.WorkpaperIdentifedID))
                                {
                                    // Used only when no binding key is stored: the instance IDs
                                    // are compared as strings with IsStringEqual.
                                    if (m_RiskDetailData.WorkpaperIdentifedID.IsStringEqual(work.InstanceID.ToString()))
                                    {
                                        cmbWorkpaper.SelectedIndex = i;
                                        break;
                                    }
                                }
                                else
                                    if (m_OwnerWorkpaperDefinition != null && work.InstanceID == m_OwnerWorkpaperDefinition.InstanceID)
                                    {
                                        cmbWorkpaper.SelectedIndex = i;
                                        break;
                                    }
                            }
                        }
                    }

                    // Cash cycle boxes are restored last. Their check events run the silent
                    // validation again.
                    chkCashReceipt.Checked = m_RiskDetailData.CashReceipts;
                    chkCashDisbursements.Checked = m_RiskDetailData.CashDisbursements;

                    // Save starts enabled only for an edited risk, whatever validation set during
                    // the repaint above.
                    btnSave.Enabled = m_EditMode;
                    // When editing a risk whose name equals the DefaultRisk resource, the name box
                    // is disabled. In every other case it is enabled.
                    txtName.Enabled = (m_EditMode && txtName.Text == ResourceHelper.GetString("DefaultRisk")) ? false : true;
                    // Leaves focus in the name box.
                    txtName.Focus();
                }
                catch (Exception ex)
                {
                    // The exception is logged and rethrown with its stack intact.
                    GaldalinTrace.WriteException(ex);
                    throw;
                }
            } //FunctionTimer			
		}

        /// <summary>
        /// This method is used to populate audit area list
        /// </summary>
		private void PopulateAuditArea()
		{
            using (new FunctionTimer())
            {
                try
                {
                    // The saved assertions are needed below, so there is nothing to do without a
                    // model.
                    if (m_RiskDetailData == null)
                        return;

                    // Clearing also drops every checked state. The loop below re-adds the items
                    // and rechecks them, keeping list index i equal to auditAreaList index i.
                    lstAuditArea.Items.Clear();

                    AuditAreaDataList auditAreaList = null;
                    AuditAreaData aaData = null;

					// Fetches the audit areas appended for this binder and working workpaper.
					auditAreaList = ClientServices.GetAllAppendedAuditArea(m_InfoToRiskPane.BinderID,
						m_InfoToRiskPane.WorkingWorkpaperInstanceID);

					// First use creates the shared selection list that lstAuditArea_ItemCheck adds
					// to.
					if (selectedAuditArea == null)
					{
						selectedAuditArea = new List<AuditAreaData>();
					}

					if (auditAreaList != null && auditAreaList.Count > 0)
					{
						for (int i = 0; i < auditAreaList.Count; i++)
						{
							aaData = auditAreaList[i] as AuditAreaData;
							// Tracks whether this item is found in selectedAuditArea in the check
							// below.
							bool isMatchFound = false;

							// The list holds the AuditAreaData objects themselves, which
							// lstAuditArea_ItemCheck casts back from Items[e.Index].
							lstAuditArea.Items.Add(aaData);

							// On the first population, items are checked from the saved risk,
							// matching on Key and Industry, trimmed and upper-cased.
							if (!isListPopulated)
							{
								foreach (AuditAreaReleventAssertion item in m_RiskDetailData.AuditAreaReleventAssertionList)
								{
									if (item.AuditArea.Key.Trim().ToUpper() == aaData.Key.Trim().ToUpper()
										&& item.AuditArea.Industry.Trim().ToUpper() == aaData.Industry.Trim().ToUpper())
									{
										// SetItemChecked raises ItemCheck, which appends the area
										// to selectedAuditArea. The block below therefore finds it
										// there and keeps it checked.
										lstAuditArea.SetItemChecked(i, true);
										break;
									}
								}
							}

							// Show all of the selected items as checked
							if (selectedAuditArea != null && selectedAuditArea.Count > 0)
							{
								foreach (AuditAreaData item in selectedAuditArea)
								{
									if (item.Key.Trim().ToUpper() == aaData.Key.Trim().ToUpper()
										&& item.Industry.Trim().ToUpper() == aaData.Industry.Trim().ToUpper())
									{
										lstAuditArea.SetItemChecked(i, true);

										isMatchFound = true;

										break;
									}
								}

								if (!isMatchFound)
								{
									lstAuditArea.SetItemChecked(i, false);
								}
							}
						}
					}
				}
				catch (Exception ex)
				{
					// The exception is logged and rethrown.
					GaldalinTrace.WriteException(ex);
					throw;
				}
			} //functionTimer
		}
		
        /// <summary>
        /// This method is used to populate workpaper list
        /// </summary>
		private void PopulateWorkpaperList()
		{
            using (new FunctionTimer())
            {
                try
                {
                    // Used only to fetch the serialized name information for every workpaper in
                    // the binder.
                    BinderServices binderService = new BinderServices();
                    // Loads every workpaper in the binder. The combo shows only the subset kept by
                    // the filter below.
                    BaseWorkpaperDefinitionList workpaperList = Galdalin.KnowledgeCoach.PersistentBDS.DataStorage.GetWorkpapersForBinder(new BinderInfo(
                        m_InfoToRiskPane.BinderID, string.Empty, string.Empty, string.Empty));
                    // Serialized name data. It is parsed only when it is non-empty.
                    String workpaperInformation = binderService.GetAllWorkpaperInfoInBinder(m_InfoToRiskPane.BinderID);
                    WorkpaperInformationList binderInformationList = new WorkpaperInformationList();

                    // When the binder holds as many workpapers as the combo, the list is left
                    // unchanged. This check runs before the combo is rebuilt.
                    if (workpaperList != null && workpaperList.Count == cmbWorkpaper.Items.Count)
                    {
                        // Avoid getting repeated for same binder.
                        return;
                    }

                    // With no name data, every workpaper falls back to its instance ID as its
                    // display name.
                    if (!string.IsNullOrEmpty(workpaperInformation))
                    {
                        binderInformationList.DeSerialize(workpaperInformation);
                    }

                    // With no workpapers returned, the combo keeps its current items.
                    if (workpaperList != null && workpaperList.Count > 0)
                    {
                        // The current selection is saved before Clear so it can be restored after
                        // the rebuild.
                        BaseWorkpaperDefinition selectedWorkpaper = cmbWorkpaper.Items.Count > 0 ? cmbWorkpaper.SelectedItem as BaseWorkpaperDefinition : null;
                        // Removes every item before the filtered list is added back.
                        cmbWorkpaper.Items.Clear();

                        foreach (BaseWorkpaperDefinition item in workpaperList)
                        {
                            // Each workpaper is looked up in the content library by its reference
                            // tag and title.
                            BaseWorkpaperDefinition workpaperDefinition = Galdalin.KnowledgeCoach.ContentLibrary.ContentLibrary.GetShortWorkpaperDefination(
                                        item.ReferenceTag, item.TitleID);

                            // A workpaper is kept only if the library knows it, it is not marked
                            // obsolete, and its title matches the working title, ignoring case and
                            // surrounding spaces.
                            if (workpaperDefinition != null && !workpaperDefinition.IsObsoleteInNewerVersion
                                && item.TitleID.Trim().ToUpper() == m_InfoToRiskPane.WorkingTitleID.Trim().ToUpper())
                            {
                                // The display name comes from the binder's name data when present.
                                // Otherwise it is the instance ID.
                                WorkpaperInformation workpaperInformationAtomic = binderInformationList.GetWorkpaperByInstanceID(item.InstanceID.ToString());                            
                                // Set workpaper name property
                                item.WorkpaperName = workpaperInformationAtomic != null ? 
                                    workpaperInformationAtomic.WorkpaperName : item.InstanceID.ToString();

                                // The combo is Sorted, so item positions do not follow
                                // workpaperList order. The selection loops therefore search by
                                // instance ID.
                                cmbWorkpaper.Items.Add(item);
                            }
                        }

                        // The owner workpaper is searched in the full list, so it can be set even
                        // when the filter dropped it from the combo.
                        m_OwnerWorkpaperDefinition = workpaperList.SearchBasedOnInstanceId(new Guid(m_InfoToRiskPane.WorkingWorkpaperInstanceID));

                        // Restores the earlier selection by instance ID. If there was none, it
                        // selects the owner workpaper, or index 0 when there is no owner. When the
                        // wanted item is not in the combo, nothing is selected.
                        for (int i = 0; i < cmbWorkpaper.Items.Count; i++)
                        {
                            if (selectedWorkpaper != null)
                            {
                                if (((BaseWorkpaperDefinition)cmbWorkpaper.Items[i]).InstanceID == selectedWorkpaper.InstanceID)
                                {
                                    cmbWorkpaper.SelectedIndex = i;
                                    break;
                                }
                            }
                            else
                            {
                                if (m_OwnerWorkpaperDefinition != null)
                                {
                                    if (((BaseWorkpaperDefinition)cmbWorkpaper.Items[i]).InstanceID == m_OwnerWorkpaperDefinition.InstanceID)
                                    {
                                        cmbWorkpaper.SelectedIndex = i;
                                        break;
                                    }
                                }
                                else
                                {
                                    cmbWorkpaper.SelectedIndex = 0;
                                }
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    // The exception is logged and rethrown.
                    GaldalinTrace.WriteException(ex);
                    throw;
                }
            } //FunctionTimer
		}

        /// <summary>
        /// This methos is used to get new name
        /// </summary>
        /// <param name="name"></param>
        /// <param name="attachName"></param>
        /// <returns></returns>
		private string GetNewName(string name, string attachName)
		{
			// The result is returned unchanged if anything fails.
			try
			{
				// Only the literal "(Custom)" is replaced. GetNewName("Cash (Custom)", "Bank")
				// returns "Cash (Bank)", while "Customer" passes the check but is left as it was.
				if (name.Contains("Custom"))
				{
					name = name.Replace("(Custom)", "(" + attachName + ")");
				}
			}
			catch (Exception ex)
			{
				GaldalinTrace.WriteException(ex);
			}

			return name;
		}

		#endregion method

		#region UI

		/// <summary>
		/// Runs when the control is scaled, for example for DPI, since AutoScaleMode is Dpi.
		/// </summary>
		protected override void ScaleControl(SizeF factor, BoundsSpecified specified)
		{
			base.ScaleControl(factor, specified);

			// The factor is kept so SetUpRiskUI can apply it to the grid column widths.
			_scaleFactor = factor;
		}

        /// <summary>
        /// Do not allow the column header to go beyond the control
        /// This method is used to set grid column width
        /// </summary>		
		public void SetUpRiskUI()
		{
			// A width of 285 split over two columns gives 142 each; times a factor of 1.25 that is
			// 177.5, which Math.Round's default banker's rounding turns into 178. For the three
			// risk columns, 285 / 3 = 95, and 95 × 1.25 = 118.75 rounds to 119.
			try
			{
				//No. of columns are divided in fixed proportion
				colAuditArea.Width = gridAuditArea.Width / gridAuditArea.Columns.Count;
				colRelevantAssertions.Width = gridAuditArea.Width / gridAuditArea.Columns.Count;

				IR.Width = gridRiskAssessment.Width / gridRiskAssessment.Columns.Count;
				RMM.Width = gridRiskAssessment.Width / gridRiskAssessment.Columns.Count;
				CR.Width = gridRiskAssessment.Width / gridRiskAssessment.Columns.Count;

				// The scale is applied after the integer split, so the fraction from the division
				// is dropped before scaling.
				colAuditArea.Width = (int)Math.Round((colAuditArea.Width * _scaleFactor.Width));
				colRelevantAssertions.Width = (int)Math.Round((colRelevantAssertions.Width * _scaleFactor.Width));

				IR.Width = (int)Math.Round((IR.Width * _scaleFactor.Width));
				RMM.Width = (int)Math.Round((RMM.Width * _scaleFactor.Width));
				CR.Width = (int)Math.Round((CR.Width * _scaleFactor.Width));
			}
			catch (Exception ex)
			{
				// Only logged, so a sizing failure does not stop construction.
				GaldalinTrace.WriteException(ex);
			}
		}

        /// <summary>
        /// This method is used to reset UI
        /// </summary>
		public void ResetUI()
		{
			// Returns the form to a blank new risk. The checkbox and text changes below fire their
			// handlers, which run silent validation along the way.
			try
			{
				// The name box is re-enabled, in case SetRiskDetailData had disabled it for the
				// default risk.
				txtName.Text = ResourceHelper.GetString("DefaultText");
				txtName.ForeColor = Color.DarkGray;
				txtName.Enabled = true;

				txtDescription.Text = ResourceHelper.GetString("DefaultText");
				txtDescription.ForeColor = Color.DarkGray;

				chkCombine.Checked = false;
				chkFraudRisk.Checked = false;
				chkSubAnalytical.Checked = false;
				// A reset form starts with Significant checked, which alone satisfies the
				// at-least-one-type rule in RequiredFieldValidation.
				chkSignificantRisk.Checked = true;
				chkSubInDepth.Checked = false;
				chkTestOfControls.Checked = false;

				txtMitigateRisk.Text = ResourceHelper.GetString("DefaultText");
				txtMitigateRisk.ForeColor = Color.DarkGray;

				chkTestOfControls.Checked = false;

				// Sets the combo text, then clears the selection on the lines below.
				cmbWorkpaper.Text = ResourceHelper.GetString("DefaultAuditText");
                txtComment.Text = ResourceHelper.GetString("DefaultText");
                txtComment.ForeColor = Color.DarkGray;

				// Clears the selection, so only the owner workpaper, if present, is reselected
				// below.
				cmbWorkpaper.SelectedIndex = -1;

				// Cleared after the handlers above have run, so Save ends up disabled.
				btnSave.Enabled = isAllRequiredFieldsContainsValue = false;

				if (m_OwnerWorkpaperDefinition != null)
				{
					for (int i = 0; i < cmbWorkpaper.Items.Count; i++)
					{
						if (((BaseWorkpaperDefinition)cmbWorkpaper.Items[i]).InstanceID == m_OwnerWorkpaperDefinition.InstanceID)
						{
							cmbWorkpaper.SelectedIndex = i;
							break;
						}
					}
				}

				// Edit mode is cleared before ResetRiskDetail, so SetRiskDetailData treats the
				// blank model as a new risk.
				m_EditMode = false;
				// Makes lstAuditArea_ItemCheck return early while these items are unchecked.
				m_CleanUpUI = true;

				foreach (int index in lstAuditArea.CheckedIndices)
				{
					lstAuditArea.SetItemChecked(index, false);
				}
				
				// The guard is dropped straight away, so later user clicks are handled normally.
				m_CleanUpUI = false;

				gridAuditArea.Rows.Clear();
				// The next population checks items from the next model again.
				isListPopulated = false;

				// Puts back the single placeholder row shown when no area is chosen.
				gridAuditArea.Rows.Add(new[] { ResourceHelper.GetString("DefaultAuditGridText"), ResourceHelper.GetString("DefaultAuditText") });
				gridAuditArea.ForeColor = Color.DarkGray;

				txtAudit.Text = ResourceHelper.GetString("DefaultAuditText");
				txtAudit.ForeColor = Color.DarkGray;

				gridRiskAssessment.Rows.Clear();
				// Puts back one IR/CR/RMM row that is all placeholders.
				gridRiskAssessment.Rows.Add(new[] {
                    ResourceHelper.GetString("DefaultRiskAssementGridText"),
                    ResourceHelper.GetString("DefaultRiskAssementGridText"),
                    ResourceHelper.GetString("DefaultRiskAssementGridText")});

				// The selection is emptied in place, because the same list object is shared with
				// the list handlers.
				if (selectedAuditArea != null)
				{
					selectedAuditArea.Clear();
				}

				// Hides the pop-down list, then repaints from a fresh RiskDetail through the
				// property setter.
				ResetAuditArea();
				ResetRiskDetail();

				txtName.Focus();
			}
			catch (Exception ex)
			{
                // The guard is cleared here too, so a failure while unchecking cannot leave
                // lstAuditArea_ItemCheck turned off.
                GaldalinTrace.WriteException(ex);
				m_CleanUpUI = false;
			}
		}

        /// <summary>
        /// This method is used to reset audit area
        /// </summary>
		private void ResetAuditArea()
		{
			try
			{
				// Hides the pop-down list. It is also used as the Click and Leave handler that
				// closes the list when the user clicks elsewhere.
				if (lstAuditArea.Visible == true)
				{
					lstAuditArea.Visible = false;
				}
			}
			catch(Exception ex)
			{
				throw ex;
			}
		}

        /// <summary>
        /// This method is used to reset risk detial
        /// </summary>
		private void ResetRiskDetail()
		{
			try
			{
				// Goes through the property, so SetRiskDetailData repaints the form for the blank
				// risk.
				RiskDetailData = new RiskDetail();
			}
			catch(Exception exception)
			{
				throw exception;
			}
		}

        /// <summary>
        /// This method is used to reset assertion
        /// </summary>
        private void ResetAssertion()
        {
            try
            {
                // Runs without m_CleanUpUI, so lstAuditArea_ItemCheck handles each uncheck,
                // including its edit-mode link prompt.
                foreach (int index in lstAuditArea.CheckedIndices)
                {
                    lstAuditArea.SetItemChecked(index, false);
                }

                // The grid is then reset to the disabled placeholder state, whatever the handlers
                // did.
                gridAuditArea.Enabled = false;
                gridAuditArea.Rows.Clear();
                gridAuditArea.Rows.Add(new[] {
                ResourceHelper.GetString("DefaultAuditGridText"), ResourceHelper.GetString("DefaultAuditText") });

                txtAudit.Text = ResourceHelper.GetString("DefaultAuditText");

                if (selectedAuditArea != null)
                {
                    selectedAuditArea.Clear();
                }
            }
            catch (Exception exception)
            {
                throw exception;
            }
        }

        /// <summary>
        /// This method is used to perform validation for required field
        /// </summary>
        /// <param name="ShowMessage"></param>
        /// <returns></returns>
		private bool RequiredFieldValidation(bool ShowMessage)
		{
            // With ShowMessage true, the first failing field shows a message, takes focus and
            // returns false. With ShowMessage false, each failure only clears
            // isAllRequiredFieldsContainsValue and checking goes on, so callers read the flag
            // rather than the return value.
            using (new FunctionTimer(ShowMessage.ToString()))
            {
                try
                {
                    // The flag starts true, and each missing field clears it.
                    isAllRequiredFieldsContainsValue = true;
                    // A name that is empty or still the placeholder counts as missing.
                    if (txtName.Text.Trim() == ResourceHelper.GetString("DefaultText") || txtName.Text.Trim() == string.Empty)
                    {
                        if (ShowMessage)
                        {
                            MessageBox.Show(ResourceHelper.GetString("Msg_Input_Empty"),
                                ResourceHelper.GetMessageCaption());
                            txtName.Focus();

                            return false;
                        }
                        else
                        {
                            isAllRequiredFieldsContainsValue = false;
                        }

                    }
                    

                    // The name is checked against other risks of this binder and title, with this
                    // risk's own Id passed in. In silent mode a duplicate leaves the flag
                    // unchanged, so only Save reports it.
                    if (ClientServices.IsDuplicateRiskName(this.m_InfoToRiskPane.BinderID
                        , this.m_InfoToRiskPane.WorkingTitleID, this.m_RiskDetailData.Id, txtName.Text))
                    {
                        if (ShowMessage)
                        {
                            MessageBox.Show(ResourceHelper.GetString("Msg_Duplicate_Risk_Name"),
                                ResourceHelper.GetMessageCaption());
                            txtName.Focus();

                            return false;
                        }
                    }

                    // The description follows the same rule as the name.
                    if (txtDescription.Text.Trim() == ResourceHelper.GetString("DefaultText") || txtDescription.Text.Trim() == string.Empty)
                    {
                        if (ShowMessage)
                        {
                            MessageBox.Show(ResourceHelper.GetString("Msg_Input_Empty"),
                                ResourceHelper.GetMessageCaption());
                            txtDescription.Focus();

                            return false;
                        }
                        else
                        {
                            isAllRequiredFieldsContainsValue = false;
                        }
                    }

                    // At least one of the five type boxes must be checked.
                    if (!chkTestOfControls.Checked && !chkFraudRisk.Checked && !chkSignificantRisk.Checked 
                        && !chkOther.Checked && !chkAcctEstimate.Checked)
                    {
                        if (ShowMessage)
                        {
                            MessageBox.Show(ResourceHelper.GetString("Msg_Input_Empty"),
                                ResourceHelper.GetMessageCaption());
                            chkSignificantRisk.Focus();

                            return false;
                        }
                        else
                        {
                            isAllRequiredFieldsContainsValue = false;
                        }
                    }

                    // Only specific risks need audit areas and assertions.
                    if (m_InfoToRiskPane.RiskType == RiskType.SpecificRisk)
                    {
                        if (!ValidateAuditAreaGrid(ShowMessage))
                        {
                            return false;
                        }
                    }
                    // Reached in silent mode even when fields are missing. Only the message mode
                    // returns false.
                    return true;
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                    throw;
                }

            } //FunctionTimer
		}

        /// <summary>
        /// This method is used to validate audit area
        /// </summary>
        /// <param name="ShowMessage"></param>
        /// <returns></returns>
        public bool ValidateAuditAreaGrid(bool ShowMessage)
        {
            try
            {
                // Returns at once for other risk types.
                if (m_InfoToRiskPane.RiskType == RiskType.SpecificRisk)
                {
                    // No selected area is a failure. In that state the grid holds only the
                    // placeholder row, whose second cell is not empty, so the row loop below would
                    // pass it.
                    if (selectedAuditArea == null || selectedAuditArea.Count == 0)
                    {
                        if (ShowMessage)
                        {
                            MessageBox.Show(ResourceHelper.GetString("Msg_No_Audit"),
                                ResourceHelper.GetMessageCaption());
                            btnExpandCollapse.Focus();

                            return false;
                        }
                        else
                        {
                            isAllRequiredFieldsContainsValue = false;
                        }
                    }

                    // Every grid row must have a non-empty assertion cell.
                    bool isValueProvided = false;

                    for (int i = 0; i < gridAuditArea.Rows.Count; i++)
                    {
                        isValueProvided = false;

                        if (gridAuditArea.Rows[i].Cells[1].Value != null &&
                            !gridAuditArea.Rows[i].Cells[1].Value.ToString().Equals(string.Empty))
                        {
                            isValueProvided = true;
                        }

                        // For example, with two areas whose second row has no assertions, message
                        // mode shows Msg_No_Assertion and focuses the grid.
                        if (!isValueProvided)
                        {
                            if (ShowMessage)
                            {
                                MessageBox.Show(ResourceHelper.GetString("Msg_No_Assertion"),
                                    ResourceHelper.GetMessageCaption());
                                gridAuditArea.Focus();

                                return false;
                            }
                            else
                            {
                                isAllRequiredFieldsContainsValue = false;
                            }
                        }
                    }
                }

                // True in silent mode even after failures. The flag carries the result.
                return true;
            }
            catch (Exception exception)
            {
                throw exception;
            }
        }

        /// <summary>
        /// This method is used to check whether the control values are changed
        /// </summary>
        /// <returns></returns>
        public bool IsValueChanged()
        {
            try
            {
                // A new risk counts as changed if any text differs from both its placeholder and
                // empty, any check box is set, or a workpaper other than the owner is selected.
                if (!IsEditMode)
                {
                    if ((!txtName.Text.Equals(ResourceHelper.GetString("DefaultText")) &&
                        !txtName.Text.Equals(string.Empty))
                        || (!txtDescription.Text.Equals(ResourceHelper.GetString("DefaultText")) &&
                        !txtDescription.Text.Equals(string.Empty))
                        || (!txtMitigateRisk.Text.Equals(ResourceHelper.GetString("DefaultText")) &&
                        !txtMitigateRisk.Text.Equals(string.Empty))
                        || (!txtComment.Text.Equals(ResourceHelper.GetString("DefaultText")) &&
                        !txtComment.Text.Equals(string.Empty))
                        || (!txtAudit.Text.Equals(ResourceHelper.GetString("DefaultAuditText")) &&
                        !txtAudit.Text.Equals(string.Empty)))
                    {
                        // Any typed text is enough to count as a change.
                        return true;
                    }

                    // Any checked box counts. ResetUI checks Significant, so this returns true
                    // right after a reset.
                    if (chkCombine.Checked || chkFraudRisk.Checked
                    || chkSignificantRisk.Checked
                    || chkOther.Checked
                    || chkAcctEstimate.Checked
                    || chkTestOfControls.Checked
                    || chkSubAnalytical.Checked
                    || chkSubInDepth.Checked)
                    {
                        return true;
                    }

                    // Compares against m_OwnerWorkpaperDefinition, the default selection for a new
                    // risk.
                    if (cmbWorkpaper.SelectedIndex != -1 && ((BaseWorkpaperDefinition)cmbWorkpaper.Items[this.cmbWorkpaper.SelectedIndex]).InstanceID != m_OwnerWorkpaperDefinition.InstanceID)
                    {
                        return true;
                    }
                }
                else if (m_RiskDetailData != null)
                {
                    // An edited risk compares each text with the stored value. A text left at its
                    // placeholder is not treated as changed.
                    if ((!txtName.Text.Equals(m_RiskDetailData.Name) 
                        && !txtName.Text.Equals(ResourceHelper.GetString("DefaultText")))
                        || (!txtDescription.Text.Equals(m_RiskDetailData.Description) 
                        && !txtDescription.Text.Equals(ResourceHelper.GetString("DefaultText")))
                        || (!txtMitigateRisk.Text.Equals(m_RiskDetailData.MitigateRisk)
                        && !txtMitigateRisk.Text.Equals(ResourceHelper.GetString("DefaultText")))
                        || (!txtComment.Text.Equals(m_RiskDetailData.Comment)
                        && !txtComment.Text.Equals(ResourceHelper.GetString("DefaultText"))))
                    {
                        return true;
                    }

                    // For types, only a stored type that is now unchecked counts as a change.
                    if (m_RiskDetailData.Types.Contains(chkFraudRisk.Text.Trim().Replace("&", ""))
                        && !chkFraudRisk.Checked)
                    {
                        return true;
                    }

                    if (m_RiskDetailData.Types.Contains(chkSignificantRisk.Text.Trim().Replace("&", "")) 
                        && !chkSignificantRisk.Checked)
                    {
                        return true;
                    }

                    // Test of controls and the three approach boxes are compared only for specific
                    // risks.
                    if (m_InfoToRiskPane.RiskType == RiskType.SpecificRisk)
                    {
                        if (m_RiskDetailData.Types.Contains(chkTestOfControls.Text.Trim().Replace("&", "")) && !chkTestOfControls.Checked)
                        {
                            return true;
                        }

                        // Any approach box that differs from the stored boolean counts as a
                        // change.
                        if ((!chkCombine.Checked.Equals(m_RiskDetailData.Combine)) || 
                            !chkSubAnalytical.Checked.Equals(m_RiskDetailData.SubstantiveAnalytical)
                                    || !chkSubInDepth.Checked.Equals(m_RiskDetailData.SubstantiveInDepth))
                        {
                            return true;
                        }
                    }
                }

                // No difference was found.
                return false;
            }
            catch (Exception exception)
            {
                throw exception;
            }
        }

		#endregion UI

		#region method

        /// <summary>
        /// This method is used to populate risk option list
        /// </summary>
        /// <param name="strText"></param>
        private void PopulateOptionsList(string strText)
		{
			try
			{
				// Upper-cased so that, for example, a cell holding "max" matches an option whose
				// text is "Max".
				if (!string.IsNullOrEmpty(strText))
				{
					strText = strText.Trim().ToUpper();
				}

				// The list is reused; only its contents are replaced.
				if (optionList == null)
				{
					optionList = new OptionDataList();
				}
				else
				{
					optionList.Clear();
				}

				// Builds the four options in a fixed order. The one whose upper-cased resource
				// text equals the cell value is marked selected. A null or placeholder value
				// matches none.
				OptionData option = null;
				option = new OptionData();
				option.Text = ResourceHelper.GetString("Cntl_Romm_Max");
				if (strText == option.Text.ToUpper())
				{
					option.IsSelected = true;
				}
				else
				{
					option.IsSelected = false;
				}
				optionList.Add(option);

				option = new OptionData();
				option.Text = ResourceHelper.GetString("Cntl_Romm_SBM");
				if (strText == option.Text.ToUpper())
				{
					option.IsSelected = true;
				}
				else
				{
					option.IsSelected = false;
				}
				optionList.Add(option);

				option = new OptionData();
				option.Text = ResourceHelper.GetString("Cntl_Romm_Mod");
				if (strText == option.Text.ToUpper())
				{
					option.IsSelected = true;
				}
				else
				{
					option.IsSelected = false;
				}
				optionList.Add(option);

				option = new OptionData();
				option.Text = ResourceHelper.GetString("Cntl_Romm_Low");
				if (strText == option.Text.ToUpper())
				{
					option.IsSelected = true;
				}
				else
				{
					option.IsSelected = false;
				}
				optionList.Add(option);
			}
			catch (Exception exception)
			{
				throw exception;
			}
		}

        /// <summary>
        /// Arrange RMM opition based on the IR and CR options
        /// </summary>
        /// <param name="strIR"></param>
        /// <param name="strCR"></param>
        /// <returns></returns>
		private string RecommendRMM(string strIR, string strCR)
		{
			// Returns the suggested RMM for an IR/CR pair. Comparison ignores case and surrounding
			// spaces, and the results are the fixed strings "Max", "SBM", "Mod" or "Low".
			string strReturn = string.Empty;
			try
			{
                // If either input is missing, the result is empty.
                if (string.IsNullOrEmpty(strCR) || string.IsNullOrEmpty(strIR))
                {
                    strReturn = string.Empty;
                }
                else
                {
                    // Equal values return IR itself, trimmed on return. For example, IR " Mod "
                    // with CR "MOD" gives "Mod".
                    if (strIR.Trim().ToUpper().Equals(strCR.Trim().ToUpper()))
                    {
                        strReturn = strIR;
                    }
                    else
                    {
                        // IR Max gives Mod with CR Low, and Max with CR SBM, Max or Mod.
                        if (strIR.Trim().ToUpper().Equals("MAX"))
                        {
                            if (strCR.Trim().ToUpper().Equals("LOW"))
                            {
                                strReturn = "Mod";
                            }
                            else
                                if (strCR.Trim().ToUpper().Equals("SBM") || strCR.Trim().ToUpper().Equals("MAX") || strCR.Trim().ToUpper().Equals("MOD"))
                                {
                                    strReturn = "Max";
                                }
                        }

                        // IR SBM gives Max with CR Max, SBM with CR Mod, and Mod with CR Low or
                        // SBM.
                        if (strIR.Trim().ToUpper().Equals("SBM"))
                        {
                            if (strCR.Trim().ToUpper().Equals("MAX"))
                            {
                                strReturn = "Max";
                            }
                            else
                                if (strCR.Trim().ToUpper().Equals("MOD"))
                                {
                                    strReturn = "SBM";
                                }
                                else
                                    if (strCR.Trim().ToUpper().Equals("LOW") || strCR.Trim().ToUpper().Equals("SBM"))
                                    {
                                        strReturn = "Mod";
                                    }
                        }

                        // IR Mod gives Mod with CR Max or SBM, and Low with CR Low or Mod.
                        if (strIR.Trim().ToUpper().Equals("MOD"))
                        {
                            if (strCR.Trim().ToUpper().Equals("MAX") || strCR.Trim().ToUpper().Equals("SBM"))
                            {
                                strReturn = "Mod";
                            }
                            else
                                if (strCR.Trim().ToUpper().Equals("LOW") || strCR.Trim().ToUpper().Equals("MOD"))
                                {
                                    strReturn = "Low";
                                }
                        }

                        // IR Low gives the same results as IR Mod: Mod with CR Max or SBM, Low
                        // with CR Low or Mod. Any value outside these four leaves the result
                        // empty.
                        if (strIR.Trim().ToUpper().Equals("LOW"))
                        {
                            if (strCR.Trim().ToUpper().Equals("MAX") || strCR.Trim().ToUpper().Equals("SBM"))
                            {
                                strReturn = "Mod";
                            }
                            else
                                if (strCR.Trim().ToUpper().Equals("LOW") || strCR.Trim().ToUpper().Equals("MOD"))
                                {
                                    strReturn = "Low";
                                }
                        }
                    }
                }
			}
			catch (Exception ex)
			{
				GaldalinTrace.WriteException(ex);
			}

			// A failure is logged and the result so far is returned.
			return strReturn.Trim();
		}

        /// <summary>
        /// This method is used to reset Save And Close Enabled status
        /// </summary>
        /// <param name="isEnabled"></param>
		private void ResetSaveCloseEnabledStatus(bool isEnabled)
		{
			try
			{
				// Enables or disables both buttons together.
				btnCancel.Enabled = isEnabled;
				btnSave.Enabled = isEnabled;
			}
			catch(Exception exception)
			{
				throw exception;
			}
		}

        /// <summary>
        /// This method is used to create assertion list
        /// </summary>
        /// <param name="strSelectedValue"></param>
		private void CreateRelevantAssertionsList(string strSelectedValue)
		{
			try
			{
				// The list is reused and refilled for each popup.
				if(relevantAssertionsList == null)
				{
					relevantAssertionsList = new OptionDataList();
				}
				else
				{
					relevantAssertionsList.Clear();
				}

				OptionData option = null;
				string[] arrSelectedValue = null;

				// The cell text is split on commas to find which assertions are already chosen.
				if(!string.IsNullOrEmpty(strSelectedValue))
				{
					arrSelectedValue = strSelectedValue.Split(new char[] { ',' });
				}

				// Six assertion options, all unselected at first, in a fixed order that sets the
				// order of the joined cell text.
				option = new OptionData();
				option.Text = ResourceHelper.GetString("Cntl_Assert_EO");
				option.IsSelected = false;
				relevantAssertionsList.Add(option);

				option = new OptionData();
				option.Text = ResourceHelper.GetString("Cntl_Assert_RO");
				option.IsSelected = false;
				relevantAssertionsList.Add(option);

				option = new OptionData();
				option.Text = ResourceHelper.GetString("Cntl_Assert_CO");
				option.IsSelected = false;
				relevantAssertionsList.Add(option);

				option = new OptionData();
				option.Text = ResourceHelper.GetString("Cntl_Assert_AV");
				option.IsSelected = false;
				relevantAssertionsList.Add(option);

				option = new OptionData();
				option.Text = ResourceHelper.GetString("Cntl_Assert_CU");
				option.IsSelected = false;
				relevantAssertionsList.Add(option);

				option = new OptionData();
				option.Text = ResourceHelper.GetString("Cntl_Assert_UC");
				option.IsSelected = false;
				relevantAssertionsList.Add(option);

				// An option is selected when a trimmed part of the cell text equals its text
				// exactly, with case mattering. "X, Y" selects both X and Y.
				if(arrSelectedValue != null && arrSelectedValue.Length > 0)
				{
					foreach(OptionData item in relevantAssertionsList)
					{
						foreach(string text in arrSelectedValue)
						{
							if(item.Text == text.Trim())
							{
								item.IsSelected = true;
								break;
							}
						}
					}
				}
			}
			catch(Exception exception)
			{
				throw exception;
			}
		}

		#endregion Method
		
		#region eventhandler

        /// <summary>
        ///  Gets the ESC key when it is pressed and calls the Cancel button;
        ///  Alt+N calls the Save button
        /// </summary>
        /// <param name="msg"></param>
        /// <param name="keyData"></param>
        /// <returns></returns>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            try
            {
                // Acts only for the two message codes tested here. Escape clicks Cancel and Alt+N
                // clicks Save, and the base call still runs, so the key is passed on as well.
                if (msg.Msg == 256 || msg.Msg == 260)
                {
                    if (keyData == Keys.Escape)
                    {
                        btnCancel.PerformClick();
                    }
                    else if (keyData == (Keys.N| Keys.Alt))
                    {
                        btnSave.PerformClick();
                    }
                }
                return base.ProcessCmdKey(ref msg, keyData);
            }
            catch (Exception ex)
            {
                Galdalin.CommonLibrary.Tracing.GaldalinTrace.WriteException(ex);
                throw;
            }
        }

        /// <summary>
        /// This method is used to handle the expand/collapse button click
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
		private void btnExpandCollapse_Click(object sender, EventArgs e)
		{
			try
			{
				// Set before populating, so the saved risk is not reapplied and the checks come
				// only from selectedAuditArea.
				isListPopulated = true;
				PopulateAuditArea();

				// Toggles the list. When it becomes visible it is placed directly under the
				// summary box and brought above the panel's other controls.
				lstAuditArea.Visible = !lstAuditArea.Visible;
				if (lstAuditArea.Visible == true)
				{
					lstAuditArea.Left = txtAudit.Left;
					lstAuditArea.Top = txtAudit.Bottom;

					lstAuditArea.BringToFront();
				}

				// Focus is given even when hiding, so a later focus loss raises Leave, which hides
				// the list.
				lstAuditArea.Focus();
			}
			catch (Exception ex)
			{
				throw ex;
			}
		}

        /// <summary>
        /// Hide the list when audit area list loses focus
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
		private void lstAuditArea_Leave(object sender, EventArgs e)
		{
			// Also wired to pnlSave's Click and the control's own Click, so clicking those areas
			// closes the list.
			try
			{
				ResetAuditArea();
			}
			catch (Exception ex)
			{
				throw ex;
			}
		}

        /// <summary>
        /// This method is used to handle save button click
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
		private void btnSave_Click(object sender, EventArgs e)
		{
            // Each check below that fails returns, leaving the form unchanged.
            using (new FunctionTimer())
            {
                try
                {
                    // Stops the save when the licence check for this module fails.
                    if (!Factory.GetLicenceCheck().IsLicenceAvailable(KCLicenceCheckModule.GenerateExe, true))
                    {
                        return;
                    }

                    
                    // check if the Risk is to be updated on FSL or Specific Cycle
                    if (m_InfoToRiskPane.BinderType == BinderType.EngagementBinder)
                    {
                        if (this.RiskDetailData.RiskLevelType == RiskType.GeneralRisk || this.RiskDetailData.RiskLevelType == RiskType.TransactionCycle)
                            return;
                    }
                    else if (m_InfoToRiskPane.BinderType == BinderType.KBAScanTemplate)
                    {
                        if (this.RiskDetailData.RiskLevelType == RiskType.FSLevelRisk || this.RiskDetailData.RiskLevelType == RiskType.SpecificRisk)
                            return;
                    }


                    // Check if the KBA502 is in the binder
                    BinderServices binderService = new BinderServices();
                    // The binder must contain the workpaper checked by IsBinderContainsKBA502.
                    // Otherwise an error is shown.
                    if (!binderService.IsBinderContainsKBA502(this.m_InfoToRiskPane.BinderID, this.m_InfoToRiskPane.WorkingTitleID, "PRIMARYMAJORCONTAINERLIST"))
                    {
                        MessageBox.Show(ResourceHelper.GetString("Msg_RiskKBA502NA"), 
                            ResourceHelper.GetMessageCaption(), MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return;
                    }

                    
                    // check if the Workpaper, on which Workpaper Identified in is defined, is checked out
                    FlowInfo oFlowInfo = RiskDetailData.GetSourceData();
                    if ( oFlowInfo != null && !string.IsNullOrEmpty(oFlowInfo.WorkpaperInstanceID) ) 
                    {
                        // Check if the Workpaper is checked out (the one whose ContentControl value we need to edit)
                        if ( !BinderServices.IsUserHasCurrentEditorRight(this.m_InfoToRiskPane.BinderID, oFlowInfo.WorkpaperInstanceID) )
                        {
                            string strTempWorkpaperNameWithIndex = binderService.GetIndexAndNameOfWorkpaper(this.m_InfoToRiskPane.BinderID, oFlowInfo.WorkpaperInstanceID);
                            MessageBox.Show("You must be the current editor of workpaper " + strTempWorkpaperNameWithIndex + " in order to add a risk.", 
                                ResourceHelper.GetMessageCaption(), MessageBoxButtons.OK, MessageBoxIcon.Error);
                            return;
                        }
                    }
                    else if (!binderService.IsUserHasCurrentEditorRightForKBA502(
                        this.m_InfoToRiskPane.BinderID, this.m_InfoToRiskPane.WorkingTitleID, "PRIMARYMAJORCONTAINERLIST"))
                    {
                        string strTempKBA502WorkpaperNameWithIndex = binderService.GetIndexAndNameOfKBA502(
                            this.m_InfoToRiskPane.BinderID, this.m_InfoToRiskPane.WorkingTitleID, "PRIMARYMAJORCONTAINERLIST");
                        MessageBox.Show("You must be the current editor of workpaper " + strTempKBA502WorkpaperNameWithIndex + " in order to add a risk.", 
                            ResourceHelper.GetMessageCaption(), MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return;
                    }

                    
                    // If workpaper state is not checked out. Disabling risk wizard in CheckedIn mode.
                    if (!BinderServices.IsRiskWorkpaperStateForEditing(this.m_InfoToRiskPane.BinderID, 
                        this.m_InfoToRiskPane.WorkingTitleID, "PRIMARYMAJORCONTAINERLIST", true))
                    {
                        return;
                    }

                    #region Risk Validation
                    // check if the old risk name is linked in the RAWPs
                    if (this.m_EditMode)    // if we are updating the risk rather than adding
                    {
                        if (!BinderServices.IsUserHasCurrentEditorRightForLinkedRiskAuditProgram(
                                this.m_InfoToRiskPane.BinderID, 
                                this.m_InfoToRiskPane.WorkingTitleID, 
                                m_OldRiskName,           // we need old risk name to see if its linked in a RAWP or not
                                true))
                        {
                            return;
                        }
                    }

                    // Full validation with messages. The first missing field stops the save.
                    if (RequiredFieldValidation(true))
                    {
                        #region Addition if Risk does not exists
                        // The RiskDetailData getter refreshes the model before it is serialized
                        // and sent.
                        ClientServices.RefreshRisk(this.m_InfoToRiskPane.BinderID, this.m_InfoToRiskPane.WorkingTitleID,
                            this.m_InfoToRiskPane.WorkpaperInstanceID, this.RiskDetailData.Serialize());
                        #endregion Addition if Risk does not exists

                        #region UI Reset
                        // ResetUI already ends by calling ResetRiskDetail, so the model is
                        // replaced and the form repainted twice.
                        this.ResetUI();
                        this.ResetRiskDetail();

                        this.BringToFront();

                        // After ResetUI, m_EditMode is false, so the host always receives false
                        // here.
                        if (this.OnEnableDisableRiskDeleteButton != null)
                            OnEnableDisableRiskDeleteButton(this.m_EditMode);

                        // Tells the host that a risk was saved.
                        if (this.OnRiskAdded != null)
                            this.OnRiskAdded();
                        #endregion UI Reset
                    }
                    #endregion Risk Validation
                }
                catch (Exception ex)
                {
                    // Errors are logged only, so the form stays as it was.
                    GaldalinTrace.WriteException(ex);
                }
            } //FunctionTimer
		}

        /// <summary>
        /// This method is used to handle cancel button click
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
		private void btnCancel_Click(object sender, EventArgs e)
		{
            using (new FunctionTimer())
            {
                try
                {
                    // An edited risk with changes is reloaded from storage by Id and repainted,
                    // and stays in edit mode.
                    if (this.IsEditMode && this.IsValueChanged())
                    {
                        string strRiskDetail = ClientServices.GetRiskDetail(this.m_InfoToRiskPane.WorkingTitleID,
                            this.m_InfoToRiskPane.BinderID, null, null, this.m_RiskDetailData.Id);

                        if (!string.IsNullOrEmpty(strRiskDetail))
                        {
                            this.m_RiskDetailData = new RiskDetail();
                            // The stored text is deserialized into a fresh object, with true
                            // passed as the second argument.
                            this.m_RiskDetailData.Deserialize(strRiskDetail, true);

                            // Assigning through the property repaints the form from the reloaded
                            // data.
                            RiskDetailData = this.m_RiskDetailData;
                        }
                    }
                    else
                    {
                        // A new risk, or an edited one without changes, is cleared. ResetUI also
                        // turns edit mode off.
                        ResetUI();
                        this.m_RiskDetailData = new RiskDetail();
                    }

                    // The host's delete button is always disabled after a cancel.
                    if (this.OnEnableDisableRiskDeleteButton != null)
                        OnEnableDisableRiskDeleteButton(false);
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                }
            } //FunctionTimer
		}

        /// <summary>
        /// Handler for list item check changed event
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
		private void lstAuditArea_ItemCheck(object sender, ItemCheckEventArgs e)
		{
			try
			{
				// Ignores the unchecks that ResetUI makes.
				if (m_CleanUpUI)
				{
					return;
				}

				// ItemCheck fires before the state changes, so e.NewValue is the state the item is
				// about to take.
				if (e.NewValue == CheckState.Checked)
				{
					AuditAreaData aaData = lstAuditArea.Items[e.Index] as AuditAreaData;

					// Add to selected auditareas list
					bool isMatchFound = false;

					// The area is added to the selection unless an entry with the same Key and
					// Industry, trimmed and upper-cased, is already there.
					if (selectedAuditArea.Count == 0)
					{
						selectedAuditArea.Add(aaData);
					}
					else
					{
						foreach (AuditAreaData item in selectedAuditArea)
						{
							if (item.Key.Trim().ToUpper() == aaData.Key.Trim().ToUpper()
								&& item.Industry.Trim().ToUpper() == aaData.Industry.Trim().ToUpper())
							{
								isMatchFound = true;

								break;
							}
						}

						if (!isMatchFound)
						{
							selectedAuditArea.Add(aaData);
						}
					}

					// The placeholder row holds strings, not an IAuditArea. The first real area
					// therefore clears it.
					if (gridAuditArea.Rows.Count > 0)
					{
						if (!(gridAuditArea.Rows[0].Cells[0].Value is IAuditArea))
						{
							gridAuditArea.Rows.Clear();
						}
					}

					// Grid Audit Area Add
					bool isFoundAlreadyInGrid = false;
					// The grid is searched for the area, matching Key upper-cased but not trimmed,
					// and Industry trimmed and upper-cased.
					for (int i = 0; i < gridAuditArea.Rows.Count; i++)
					{
						if ((gridAuditArea.Rows[i].Cells[0].Value as AuditAreaData).Key.ToUpper()
							== aaData.Key.ToUpper() 
							&& (gridAuditArea.Rows[i].Cells[0].Value as AuditAreaData).Industry.Trim().ToUpper()
							== aaData.Industry.Trim().ToUpper())
						{
							isFoundAlreadyInGrid = true;
							break;
						}
					}

					if (!isFoundAlreadyInGrid)
					{
						// A new row holds the area object in column 0 and an empty assertions
						// cell.
						gridAuditArea.Rows.Add(new object[] { aaData });

						// Only while loading a saved risk: the new row's assertion cell is filled
						// from the stored entry for the same Key and Industry.
						if (!this.isListPopulated && m_RiskDetailData.AuditAreaReleventAssertionList != null)
						{
							if (m_RiskDetailData.AuditAreaReleventAssertionList.Count > 0)
							{
								DataGridViewRow row = gridAuditArea.Rows[gridAuditArea.Rows.Count - 1];

								foreach (AuditAreaReleventAssertion item in m_RiskDetailData.AuditAreaReleventAssertionList)
								{
									if ((item.AuditArea.Key.Trim().ToUpper() == aaData.Key.Trim().ToUpper())
										&& (item.AuditArea.Industry.Trim().ToUpper() == aaData.Industry.Trim().ToUpper()))
									{
										row.Cells[1].Value = item.GetReleventAssertionsText();
									}
								}
							}
						}
					}
				}
				else
				{
					AuditAreaData aaData = lstAuditArea.Items[e.Index] as AuditAreaData;

					// When editing, an uncheck first asks whether the risk is linked in program
					// steps. The area's name fills the message.
					if (m_EditMode)
					{
						string linkedProgramStepsInfo = ClientServices.IsRiskLinkedInProgramSteps(this.m_InfoToRiskPane.BinderID,
						this.m_InfoToRiskPane.WorkingTitleID, null, null, this.m_RiskDetailData.Id);

						ErrorInfo errInfo = new ErrorInfo();
						if (!string.IsNullOrEmpty(linkedProgramStepsInfo))
							errInfo.DeSerialize(linkedProgramStepsInfo);

						// A non-NoError result means links exist. Answering No sets e.NewValue
						// back to Checked, which cancels the uncheck, and returns before any list
						// is touched.
						if (errInfo.ErrorType != ErrorType.NoError)
						{
							if (MessageBox.Show(string.Format(ResourceHelper.GetString("Msg_Risk_Update_Ps_Link"),
								aaData.Name, aaData.Name), ResourceHelper.GetMessageCaption(), MessageBoxButtons.YesNo) == DialogResult.No)
							{
								e.NewValue = CheckState.Checked;
								return;
							}
						}
					}

					// Remove From selected auditareas list
					int counter = -1;
					foreach (AuditAreaData item in selectedAuditArea)
					{
						counter++;

						if (item.Key.Trim().ToUpper() == aaData.Key.Trim().ToUpper()
							&& item.Industry.Trim().ToUpper() == aaData.Industry.Trim().ToUpper())
						{
							selectedAuditArea.RemoveAt(counter);
							break;
						}
					}

					// The grid row for the same Key and Industry is removed, keeping rows aligned
					// with selectedAuditArea.
					for (int i = 0; i < gridAuditArea.Rows.Count; i++)
					{
						if ((gridAuditArea.Rows[i].Cells[0].Value as AuditAreaData).Key.ToUpper()
							== aaData.Key.ToUpper()
							&& (gridAuditArea.Rows[i].Cells[0].Value as AuditAreaData).Industry.Trim().ToUpper() 
							== aaData.Industry.Trim().ToUpper())
						{
							gridAuditArea.Rows.RemoveAt(i);
							break;
						}
					}
				}

				// The summary box joins the selected names with commas, for example
				// "Cash,Payroll". Setting its text fires txtBox_TextChanged, which reruns
				// validation.
				if (selectedAuditArea.Count != 0)
				{
					StringBuilder tempText = new StringBuilder();
					foreach (IAuditArea item in selectedAuditArea)
					{
						tempText.Append(item.Name + ",");
					}

					txtAudit.Text = tempText.ToString().TrimEnd(new char[] { ',' });

					txtAudit.ForeColor = Color.Black;
					gridAuditArea.ForeColor = Color.Black;
					gridAuditArea.Enabled = true;
				}
				else
				{
					// With no area left, the grid is empty after the removal above. The
					// placeholder row is added back and the grid disabled.
					txtAudit.Text = ResourceHelper.GetString("DefaultAuditText");
					txtAudit.ForeColor = Color.DarkGray;

					gridAuditArea.Rows.Add(new[] { ResourceHelper.GetString("DefaultAuditGridText"), ResourceHelper.GetString("DefaultAuditText") });
					gridAuditArea.ForeColor = Color.DarkGray;
					gridAuditArea.Enabled = false;
				}
			}
			catch (Exception ex)
			{
				throw ex;
			}
		}

        /// <summary>
        /// This event handler is used to handle enter of txt box
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
		private void Text_Enter(object sender, EventArgs e)
		{
			try
			{
				// Entering a box that shows the placeholder clears it and switches to black text.
				if (((TextBox)sender).Text.Trim() == ResourceHelper.GetString("DefaultText"))
				{
					((TextBox)sender).Text = string.Empty;
					((TextBox)sender).ForeColor = Color.Black;
				}
			}
			catch (Exception ex)
			{
				throw ex;
			}
		}

        /// <summary>
        /// This event handler is used to handle loss of focus for the text fiels
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
		private void txtBox_LostFocus(object sender, EventArgs e)
		{
			try
			{
                // Leaving a box that is empty or only spaces restores the grey placeholder.
                if (((TextBox)sender).Text.Trim().Equals(String.Empty) == true)
                {
                    ((TextBox)sender).Text = ResourceHelper.GetString("DefaultText");
                    ((TextBox)sender).ForeColor = Color.DarkGray;
                }
			}
			catch (Exception ex)
			{
				throw ex;
			}
		}

        /// <summary>
        /// This method is used to handle help button
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
		private void picHelp_Click(object sender, EventArgs e)
		{
            try
            {
                // Hides the audit-area list before showing the help topic for the current risk
                // type. Other risk types show no help.
                ResetAuditArea();

                if (m_InfoToRiskPane.RiskType == RiskType.SpecificRisk)
                {
                    HelpManager.DisplayHelp("ADD_SPECIFIC_RISK");
                }
                else if (m_InfoToRiskPane.RiskType == RiskType.FSLevelRisk)
                {
                    HelpManager.DisplayHelp("ADD_FINANCIAL_STATEMENT_LEVEL_RISK");
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
		}

        /// <summary>
        /// This event handler is used to handle update of cell value from floatie
        /// </summary>
        /// <param name="columnId"></param>
        /// <param name="m_optionList"></param>
        /// <param name="commentText"></param>
        /// <param name="referenceObject"></param>
		private void floatieUI_OnUpdateCellDataFromFlotie(string columnId, OptionDataList m_optionList, string commentText, object referenceObject)
		{
			try
			{
				// A column id that is not a number is read as 0.
				int columnIndex = CommonFunctions.GetIntSafely(columnId, 0);
				StringBuilder selectedText = new StringBuilder();

				// For the risk grid, the first selected option's text is written into the clicked
				// column of row 0.
				if (((DataGridView)referenceObject).Name == gridRiskAssessment.Name)
				{
					foreach (OptionData item in m_optionList)
					{
						if (item.IsSelected)
						{
							gridRiskAssessment.Rows[0].Cells[columnIndex].Value = item.Text;
							break;
						}
					}

					// Editing IR or CR recomputes RMM once both are set. For example, IR Max with
					// CR Low writes Mod. Editing RMM itself does not trigger this.
					if (columnId != RMM.Index.ToString())
					{
						if (gridRiskAssessment.Rows[0].Cells[0].Value.ToString() != ResourceHelper.GetString("DefaultRiskAssementGridText") &&
							gridRiskAssessment.Rows[0].Cells[1].Value.ToString() != ResourceHelper.GetString("DefaultRiskAssementGridText"))
						{
							gridRiskAssessment.Rows[0].Cells[2].Value = RecommendRMM(
								gridRiskAssessment.Rows[0].Cells[0].Value.ToString(), gridRiskAssessment.Rows[0].Cells[1].Value.ToString());
						}
					}
				}
				else if (((DataGridView)referenceObject).Name == gridAuditArea.Name)
				{
					((DataGridView)referenceObject).ForeColor = Color.Black;

					foreach (OptionData item in m_optionList)
					{
						if (item.IsSelected)
						{
							selectedText.Append(item.Text + ",");
						}
					}

					// The text is written into the first selected cell, which is the assertions
					// cell that was clicked. For example, two selected options "A" and "B" give
					// "A,B".
					gridAuditArea.SelectedCells[0].Value = selectedText.ToString().TrimEnd(new char[] { ',' });

					// Assertions count toward the required fields, so the Save state is refreshed.
					RequiredFieldValidation(false);
					EnableDisableSaveButton(isAllRequiredFieldsContainsValue);
				}

				// The popup closes once its value has been applied.
				if (this.floatieUI != null)
				{
					this.floatieUI.HandleFloatieClose();
				}
			}
			catch (Exception ex)
			{
				throw ex;
			}
		}

        /// <summary>
        /// This nethod is used to handle cell click
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
		private void gridRiskAssessment_CellClick(object sender, DataGridViewCellEventArgs e)
		{
			try
			{
                // Both grids use this handler. The row and column stay 0 when nothing is selected.
                int selectedRow = 0;
                int selectedColumn = 0;

                if (((DataGridView)sender).SelectedCells != null
                    && ((DataGridView)sender).SelectedCells.Count > 0)
                {
                    selectedRow = e.RowIndex;
                    selectedColumn = e.ColumnIndex;
                }

				// A click on a header gives index -1 and is ignored.
				if (selectedRow == -1 || selectedColumn == -1)
				{
					return;
				}

				// The audit-area name column is not editable. Only the assertions column opens a
				// popup.
				if (((DataGridView)sender).Name == gridAuditArea.Name && selectedColumn == 0)
				{
					return;
				}

                string selectedValue = string.Empty;

                // The current cell text decides which options start selected.
                if (((DataGridView)sender).Rows[selectedRow].Cells[selectedColumn].Value != null)
				{
                    selectedValue= ((DataGridView)sender).Rows[selectedRow].Cells[selectedColumn].Value.ToString();
				}

				// A new popup is created on each click. CellDataId carries the column index as a
				// string back to the update callback.
				this.floatieUI = new FloatieUI();
				FloatieUserControl tempControl = new FloatieUserControl();
				this.floatieUI.CellDataId = selectedColumn.ToString();
				this.floatieUI.OnUpdateCellDataFromFlotie += new UpdateCellDataFromFlotie(floatieUI_OnUpdateCellDataFromFlotie);

                if (((DataGridView)sender).Name == gridRiskAssessment.Name)
				{
					this.floatieUI.ReferenceObject = gridRiskAssessment;
					tempControl.OptionControlType = ControlType.Option;
                    // Only the RMM column gets a recommended answer, computed from the current IR
                    // and CR cells.
                    tempControl.RecommendedAnswer = e.ColumnIndex == RMM.Index ? RecommendRMM(gridRiskAssessment.Rows[0].Cells[0].Value.ToString(),
                        gridRiskAssessment.Rows[0].Cells[1].Value.ToString()) : string.Empty;

                    // Single-choice option list for IR, CR or RMM.
                    PopulateOptionsList(selectedValue);					
					tempControl.OptionList = optionList;
				}
                else if (((DataGridView)sender).Name == gridAuditArea.Name)
				{
                    // Multi-choice check box list of the six assertions.
                    CreateRelevantAssertionsList(selectedValue);
					this.floatieUI.ReferenceObject = gridAuditArea;
					tempControl.OptionControlType = ControlType.Checkbox;
					tempControl.RecommendedAnswer = string.Empty;

					tempControl.OptionList = relevantAssertionsList;
				}

				// The popup opens at the mouse cursor.
				Point mousePosition = Cursor.Position;

				this.floatieUI.AddControl(tempControl);
				this.floatieUI.Location = mousePosition;
				this.floatieUI.Show();
			}
			catch (Exception ex)
			{
				throw ex;
			}
		}

        /// <summary>
        /// This method is ued to handle grid resize event
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
		private void grid_Resize(object sender, EventArgs e)
		{
			try
			{
				// Splits the width evenly on each resize, without _scaleFactor. A width of 285
				// over three columns gives 95 each.
				foreach (DataGridViewTextBoxColumn dataGridView in ((DataGridView)sender).Columns)
				{
					dataGridView.Width = ((DataGridView)sender).Width / ((DataGridView)sender).Columns.Count;
				}
			}
			catch (Exception ex)
			{
				throw ex;
			}
		}

        /// <summary>
        /// This method is used to handle selected index change
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void lstAuditArea_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                // Runs after each click in the list, since CheckOnClick makes one click both
                // select and check. This refreshes the Save state.
                RequiredFieldValidation(false);
                EnableDisableSaveButton(isAllRequiredFieldsContainsValue);
            }
            catch(Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        /// <summary>
        /// This event handler is used to handle dropdown event
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
		private void cmbWorkpaper_DropDown(object sender, EventArgs e)
		{
            using (new FunctionTimer())
            {
                try
                {
                    // Hides the area list and rebuilds the combo items before the dropdown opens.
                    ResetAuditArea();
                    PopulateWorkpaperList();
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                }
            } //FunctionTimer
		}

        /// <summary>
        /// This event handler is used to handle text box change event
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void txtBox_TextChanged(object sender, EventArgs e)
        {
            try
            {
                // Only when the user is in the box: a placeholder text is cleared and the text
                // turns black. Clearing raises TextChanged again, this time with empty text.
                if (((TextBox)sender).Focused)
                {
                    if (((TextBox)sender).Text == ResourceHelper.GetString("DefaultText"))
                    {
                        ((TextBox)sender).Clear();
                    }

                    ((TextBox)sender).ForeColor = Color.Black;
                }

                // Programmatic text changes also rerun silent validation.
                RequiredFieldValidation(false);
                EnableDisableSaveButton(isAllRequiredFieldsContainsValue);
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        /// <summary>
        /// This event handler is used to handle checked changed event
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void checkBox_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                // Checking Fraud forces Significant on and locks it, since a fraud risk is also
                // significant here.
                if (chkFraudRisk.Checked)
                {
                    chkSignificantRisk.Checked = true;
                    chkSignificantRisk.Enabled = false;
                }

                // When Fraud is unchecked, Significant is unlocked but stays checked. Setting
                // Significant above re-enters this handler.
                if (!chkSignificantRisk.Enabled && chkSignificantRisk.Checked && !chkFraudRisk.Checked)
                {
                    chkSignificantRisk.Enabled = true;
                }

                // Every type or approach change refreshes the Save state.
                RequiredFieldValidation(false);
                EnableDisableSaveButton(isAllRequiredFieldsContainsValue);
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        private void InsertRiskDetail_Resize(object sender, EventArgs e)
        {
        }

        private void panContainer_Click(object sender, EventArgs e)
        {
            // Clicking an empty area of the panel closes the audit-area list.
            ResetAuditArea();
        }

        // Blocks invalid characters from being typed in the risk name
        private void txtName_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Setting Handled drops the typed character. Pasted or programmatic text is filtered
            // in txtName_TextChanged instead.
            if (CommonFunctions.InvalidInputChar.Contains(e.KeyChar))
            {
                e.Handled = true;
            }
        }

        private void txtName_TextChanged(object sender, EventArgs e)
        {
            // Captured before the placeholder is cleared; when the placeholder is cleared the
            // captured text is emptied too, so the placeholder is not written back.
            string _tempRiskName = ((TextBox)sender).Text;
            
            // When the user is typing in the box, the placeholder is cleared and the text switches
            // to black.
            if (((TextBox)sender).Focused)
            {
                if (_tempRiskName == ResourceHelper.GetString("DefaultText"))
                {
                    ((TextBox)sender).Clear();
                    // Emptied so that the placeholder is not written back below.
                    _tempRiskName = string.Empty;
                }
                
                ((TextBox)sender).ForeColor = Color.Black;
            }

            // remove all invalid chars from the specific risk name
            ((TextBox)sender).Text = CommonFunctions.RemoveInvalidInputChar(_tempRiskName);

            // Runs after the name has been filtered, so the duplicate-name and empty checks see
            // the final text.
            RequiredFieldValidation(false);
            EnableDisableSaveButton(isAllRequiredFieldsContainsValue);
        }

        /// <summary>
        /// Whenever the panel's client area changes, for example when a scrollbar appears, the
        /// warning label is allowed to grow only to the visible width.
        /// </summary>
        private void pnlContainer_ClientSizeChanged(object sender, EventArgs e)
        {
            this.lblRequired.AutoSize = true;
            // The width is the client width minus the label's left offset, for example 309 − 4 =
            // 305. The height limit of 10000 lets the text wrap onto as many lines as needed.
            this.lblRequired.MaximumSize = new System.Drawing.Size((sender as Control).ClientSize.Width - this.lblRequired.Left, 10000);
        }

		#endregion eventhandler
	}
}
