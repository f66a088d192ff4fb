/*
 * Edits one risk that is tied to major programs and their compliance requirements, moving it
 * between a detail object and a form of text boxes, check boxes, two grids and a workpaper combo.
 * Assigning RiskDetailData runs SetRiskDetailData, which pushes the object into the controls and
 * reloads the program list and workpapers from the binder services. Reading RiskDetailData runs
 * GetRiskDetailData, which writes the controls back into the same object. Clicking a grid cell
 * opens a FloatieUI picker whose callback writes the choice into the cell. Almost every edit calls
 * RequiredFieldValidation(false) to switch Save on or off, and Save checks editor rights, sends
 * the serialized detail to ClientServices.RefreshRiskDetail, resets the form and raises
 * OnRiskAdded.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Galdalin.CommonControls;
using Galdalin.CommonLibrary.Tracing;
using Galdalin.KnowledgeCoach.ControlLibrary;
using Galdalin.KnowledgeCoach.Interface;
using Galdalin.KnowledgeCoach.PersistentBDS;
using Galdalin.KnowledgeCoach.Services;

namespace Galdalin.KnowledgeCoach.TitleControlLibrary
{
    public partial class ComplianceRequirementRisk : UserControl, IRiskUserControl
    {
        #region class data

        /// <summary>
        /// The risk being edited. SetRiskDetailData reads it into the controls, GetRiskDetailData
        /// overwrites it from them, and the RiskDetailData property does both, so it is the only
        /// record of what will be saved.
        /// </summary>
        MajorProgramComReqRiskDetail m_RiskDetailData;
        /// <summary>
        /// The workpaper matching the pane's WorkingWorkpaperInstanceID, found by
        /// PopulateWorkpaperList. It is the default combo choice for a new risk, and IsValueChanged
        /// counts any other chosen workpaper as a change.
        /// </summary>
        BaseWorkpaperDefinition m_OwnerWorkpaperDefinition = null;
        /// <summary>
        /// Selects which branch IsValueChanged takes and whether btnSave_Click also checks rights
        /// on the linked audit program. ResetUI sets it back to false.
        /// </summary>
        bool m_EditMode;
        /// <summary>
        /// Source of BinderID, WorkingTitleID, RiskType and the workpaper IDs used by every service
        /// call here. The constructor sets it before SetRiskDetailData, which reads it straight
        /// away.
        /// </summary>
        IInfoToRiskPane m_InfoToRiskPane;
        /// <summary>
        /// Risk name as it stood when a stored risk was loaded. btnSave_Click passes it to the
        /// editor-rights check in edit mode, so a renamed risk is still checked under the name it
        /// was saved with.
        /// </summary>
        string m_OldRiskName = string.Empty;
        /// <summary>
        /// The picker opened by the most recent grid cell click. The update callback uses it to
        /// close that picker.
        /// </summary>
        private Galdalin.KnowledgeCoach.ControlLibrary.FloatieUI floatieUI = null;
        /// <summary>
        /// Scaling factor recorded by ScaleControl and applied to column widths by
        /// ScaleGridColumns.
        /// </summary>
        private SizeF _scaleFactor;

        /// <summary>
        /// Raised with no arguments after a successful save, once the form has been reset.
        /// </summary>
        public event RiskAdded OnRiskAdded;
        public event EnableDisableRiskDeleteButton OnEnableDisableRiskDeleteButton;

        #endregion class data

        #region Constructor

        /// <summary>
        /// Builds the control for a pane. Any exception is traced and swallowed, so a failure
        /// partway through leaves a control that is only partly initialised.
        /// </summary>
        public ComplianceRequirementRisk(IInfoToRiskPane infoToRiskPane)
        {
            try
            {
                // Controls must exist before the extra handlers below are attached and before any
                // text is set.
                InitializeComponent();

                // These run alongside the designer's handlers on txtName. KeyPress blocks invalid
                // characters as they are typed, and the TextChanged handler strips any that arrive
                // by other routes.
                this.txtName.KeyPress += new KeyPressEventHandler(txtName_KeyPress);
                this.txtName.TextChanged += new EventHandler(txtName_TextChanged);

                // Must run before SetRiskDetailData, which matches stored risk types against the
                // check box captions set here.
                SetControlText();
                m_InfoToRiskPane = infoToRiskPane;
                m_RiskDetailData = new MajorProgramComReqRiskDetail();
                // Loads an empty detail, which puts placeholders in the text boxes and fills the
                // program list, grids and workpaper combo.
                SetRiskDetailData();

                // Runs after InitializeComponent so that it scales the designer's 50-pixel column
                // widths.
                ScaleGridColumns();
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        #endregion Constructor

        #region private methods

        /// <summary>
        /// Sets the control text from Resource file.
        /// </summary>
        private void SetControlText()
        {            
            // Labels that get a three-space prefix are the ones the designer also prefixes. Those
            // with an image drawn at the top-left keep their text clear of it this way. The check
            // box captions set here are what the risk type strings are built from.
            this.lblAffectedComplaince.Text = "   " + ResourceHelper.GetString("Cntl_CRRisk_Caption");
            this.lblWorkpaper.Text = ResourceHelper.GetString("Cntl_WP_Identified");
            this.chkFraudRisk.Text = ResourceHelper.GetString("Cntl_Fraud");
            this.chkSignificantRisk.Text = ResourceHelper.GetString("Cntl_Significant");
            this.lblTypeOfRisk.Text = "   " + ResourceHelper.GetString("Cntl_RiskType");
            this.lblRiskDescription.Text = "   " + ResourceHelper.GetString("Cntl_RiskDesc");
            this.lblRiskName.Text = "   " + ResourceHelper.GetString("Cntl_RiskName");
            this.lblMajorProgram.Text = "   " + ResourceHelper.GetString("Cntl_MajorProgram");
            this.chkDualPurpose.Text = ResourceHelper.GetString("Cntl_Dual_Purpose");
            this.chkSubCompliance.Text = ResourceHelper.GetString("Cntl_Subs_Compl");
            this.btnCancel.Text = ResourceHelper.GetString("Cntl_Cancel");
            this.btnSave.Text = ResourceHelper.GetString("Cntl_Save_Text");
            this.lblMitigateRisk.Text = ResourceHelper.GetString("Cntl_Mitigate_Risk");
            this.lblRiskAssessment.Text = ResourceHelper.GetString("Cntl_Comb_RiskAss");
            this.lblPlannedAuditApproach.Text = "   " + ResourceHelper.GetString("Cntl_Plan_AudAppr");
            this.lblDecProc.Text = ResourceHelper.GetString("Cntl_Comm_Plan_AudAppr");
            this.txtMajorProgram.Text = ResourceHelper.GetString("Const_ChooseAllThatApply");
        }

        /// <summary>
        /// Resets the UI.
        /// </summary>
        public void ResetUI()
        {
            try
            {
                // The program summary box goes back to its placeholder, and greying it marks it as
                // placeholder text rather than a value.
                this.txtMajorProgram.Text = ResourceHelper.GetString("DefaultAuditText");
                this.txtMajorProgram.ForeColor = Color.DarkGray;

                // Clears every program check. These calls go through lstMajorProgram_ItemCheck,
                // which rewrites txtMajorProgram and the requirements grid as each box changes.
                for (int i = 0; i < this.lstMajorProgram.Items.Count; i++)
                {
                    this.lstMajorProgram.SetItemCheckState(i, CheckState.Unchecked);
                }

                this.txtName.Text = ResourceHelper.GetString("DefaultText");
                this.txtName.ForeColor = Color.DarkGray;
                this.txtName.Enabled = true;
                
                this.txtDescription.Text = ResourceHelper.GetString("DefaultText");
                this.txtDescription.ForeColor = Color.DarkGray;

                this.chkFraudRisk.Checked = false;
                this.chkSignificantRisk.Checked = false;
                this.chkOther.Checked = false;
                this.chkAcctEstimate.Checked = false;

                // The combo uses DropDownList style. The selected index set a few lines below is
                // what actually determines the selection.
                this.cmbWorkpaper.Text = ResourceHelper.GetString("DefaultAuditText");

                this.txtMitigateRisk.Text = ResourceHelper.GetString("DefaultText");
                this.txtMitigateRisk.ForeColor = Color.DarkGray;

                // Cleared before the owner workpaper is selected, so the form reads as a new risk
                // from this point on.
                m_EditMode = false;
                    
                this.cmbWorkpaper.SelectedIndex = -1;

                // Selects the workpaper the risk pane belongs to by comparing InstanceIDs. If
                // there is no owner, the combo is left with no selection.
                if (m_OwnerWorkpaperDefinition != null)
                {
                    for (int i = 0; i < this.cmbWorkpaper.Items.Count; i++)
                    {
                        if (((BaseWorkpaperDefinition)(this.cmbWorkpaper.Items[i])).InstanceID == m_OwnerWorkpaperDefinition.InstanceID)
                        {
                            this.cmbWorkpaper.SelectedIndex = i;
                            break;
                        }
                    }
                }

                this.chkDualPurpose.Checked = false;
                this.chkSubCompliance.Checked = false;

                this.txtComment.Text = ResourceHelper.GetString("DefaultText");
                this.txtComment.ForeColor = Color.DarkGray;

                // Placeholder row: the first cell holds text rather than a
                // MajorProgramRiskAssociation. FillGridwithMajorPrograms detects this and clears
                // it before adding program rows.
                this.gridRequirementsAffected.Rows.Add(ResourceHelper.GetString("DefaultAuditGridText"), ResourceHelper.GetString("DefaultAuditText"));

                this.gridRequirementsAffected.ForeColor = Color.DarkGray;
                this.gridRiskAssessment.Rows.Clear();
                this.gridRiskAssessment.Rows.Add(ResourceHelper.GetString("DefaultRiskAssementGridText"), ResourceHelper.GetString("DefaultRiskAssementGridText"), ResourceHelper.GetString("DefaultRiskAssementGridText"));

                // Assigning through the RiskDetailData property runs SetRiskDetailData again on an
                // empty detail. That reloads programs and workpapers and re-runs validation, so
                // this step comes after the direct resets above.
                ResetRiskDetail();
                ResetMajorProgram();
                this.txtMajorProgram.Focus();
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        /// <summary>
        /// Creates the compliance requirement list.
        /// </summary>
        /// <param name="strSelectedValue">The string selected value.</param>
        /// <param name="majorProgramRiskData">The major program risk data.</param>
        /// <returns>option data list</returns>
        private OptionDataList CreateComplianceRequirementList(string strSelectedValue, MajorProgramRiskAssociation majorProgramRiskData)
        {
            // Turns one program's compliance requirements into picker options, ticking those
            // already named in the cell. Exceptions are rethrown to the caller.
            try
            {
                OptionDataList optionList = new OptionDataList();
                OptionData optionData = null;
                string[] arrSelectedValue = null;

                if (!string.IsNullOrEmpty(strSelectedValue))
                {
                    // The cell text is a list of requirement names joined by FloatieSeparator.
                    // Null or empty text leaves every option unticked.
                    arrSelectedValue = strSelectedValue.Split(Constants.FloatieSeparator);
                }

                // There is one option per requirement, in the program's own order, with
                // AuditArea.ToString() as the option text.
                foreach (AuditAreaReleventAssertion compReq in majorProgramRiskData.ComplianceRequirementList)
                {
                    optionData = new OptionData();
                    optionData.Text = compReq.AuditArea.ToString();
                    optionData.IsSelected = false;
                    optionList.Add(optionData);
                }

                // Marks an option selected when a trimmed token equals its text exactly, case
                // included. For example, a cell holding X and Y joined by the separator ticks the
                // options whose text is X or Y.
                if (arrSelectedValue != null && arrSelectedValue.Length > 0)
                {
                    foreach (OptionData data in optionList)
                    {
                        foreach (string selectedValue in arrSelectedValue)
                        {
                            if (data.Text == selectedValue.Trim())
                            {
                                data.IsSelected = true;
                                break;
                            }
                        }
                    }
                }

                return optionList;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Populates the options list.
        /// </summary>
        /// <param name="strText">The STR text.</param>
        /// <returns>option data list</returns>
        private OptionDataList PopulateOptionsList(string strText)
        {
            // Builds the four fixed risk-level options for the IR, CR and RMM cells and ticks the
            // one matching the current cell value.
            try
            {
                if (!string.IsNullOrEmpty(strText))
                {
                    strText = strText.Trim().ToUpper();
                }

                // Option order is fixed: Cntl_Romm_Max, Cntl_Romm_SBM, Cntl_Romm_Mod,
                // Cntl_Romm_Low. The comparison ignores case and surrounding spaces. A null value
                // selects no option.
                OptionDataList optionList = new OptionDataList();
                OptionData optionData = null;

                optionData = new OptionData();
                optionData.Text = ResourceHelper.GetString("Cntl_Romm_Max");                
                if (strText == optionData.Text.ToUpper())
                {
                    optionData.IsSelected = true;
                }
                else
                {
                    optionData.IsSelected = false;
                }

                optionList.Add(optionData);

                optionData = new OptionData();
                optionData.Text = ResourceHelper.GetString("Cntl_Romm_SBM");
                if (strText == optionData.Text.ToUpper())
                {
                    optionData.IsSelected = true;
                }
                else
                {
                    optionData.IsSelected = false;
                }

                optionList.Add(optionData);

                optionData = new OptionData();
                optionData.Text = ResourceHelper.GetString("Cntl_Romm_Mod");
                if (strText == optionData.Text.ToUpper())
                {
                    optionData.IsSelected = true;
                }
                else
                {
                    optionData.IsSelected = false;
                }

                optionList.Add(optionData);

                optionData = new OptionData();
                optionData.Text = ResourceHelper.GetString("Cntl_Romm_Low");
                if (strText == optionData.Text.ToUpper())
                {
                    optionData.IsSelected = true;
                }
                else
                {
                    optionData.IsSelected = false;
                }

                optionList.Add(optionData);

                return optionList;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Recommends the RMM.
        /// </summary>
        /// <param name="strIR">The STR ir.</param>
        /// <param name="strCR">The STR cr.</param>
        /// <returns>recomended RMM</returns>
        private string RecommendRMM(string strIR, string strCR)
        {
            // Suggests the combined risk (RMM) from inherent (IR) and control (CR) risk values,
            // comparing them ignoring case and surrounding spaces. If either value is null or
            // empty, the result is empty.
            string strRMM = string.Empty;

            try
            {
                if (string.IsNullOrEmpty(strCR) || string.IsNullOrEmpty(strIR))
                {
                    strRMM = string.Empty;
                }
                else if (strIR.Trim().ToUpper().Equals(strCR.Trim().ToUpper()))
                {
                    strRMM = strIR;
                }
                else
                {
                    // Equal IR and CR values have already been handled above by returning IR. Each
                    // of these blocks covers one IR value. For example, IR Max with CR Low gives
                    // Mod, and IR Max with CR SBM or Mod gives Max.
                    if (strIR.Trim().ToUpper().Equals("MAX")) //MAX
                    {
                        if (strCR.Trim().ToUpper().Equals("LOW"))
                        {
                            strRMM = "Mod";
                        }
                        else if (strCR.Trim().ToUpper().Equals("SBM") || strCR.Trim().ToUpper().Equals("MAX") || strCR.Trim().ToUpper().Equals("MOD"))
                        {
                            strRMM = "Max";
                        }
                    }

                    // With IR SBM: CR Max gives Max, CR Mod gives SBM, and CR Low gives Mod. CR
                    // SBM never reaches this point, because equal values are handled earlier.
                    if (strIR.Trim().ToUpper().Equals("SBM"))//SBM
                    {
                        if (strCR.Trim().ToUpper().Equals("MAX"))
                        {
                            strRMM = "Max";
                        }
                        else if (strCR.Trim().ToUpper().Equals("MOD"))
                        {
                            strRMM = "SBM";
                        }
                        else if (strCR.Trim().ToUpper().Equals("LOW") || strCR.Trim().ToUpper().Equals("SBM"))
                        {
                            strRMM = "Mod";
                        }
                    }

                    // With IR Mod: CR Max or SBM gives Mod, and CR Low gives Low.
                    if (strIR.Trim().ToUpper().Equals("MOD"))//MOD
                    {
                        if (strCR.Trim().ToUpper().Equals("MAX") || strCR.Trim().ToUpper().Equals("SBM"))
                        {
                            strRMM = "Mod";
                        }
                        else if (strCR.Trim().ToUpper().Equals("LOW") || strCR.Trim().ToUpper().Equals("MOD"))
                        {
                            strRMM = "Low";
                        }
                    }

                    // With IR Low: CR Max or SBM gives Mod, and CR Mod gives Low. Any value other
                    // than Max, SBM, Mod or Low leaves the result empty.
                    if (strIR.Trim().ToUpper().Equals("LOW"))
                    {
                        if (strCR.Trim().ToUpper().Equals("MAX") || strCR.Trim().ToUpper().Equals("SBM"))
                        {
                            strRMM = "Mod";
                        }
                        else if (strCR.Trim().ToUpper().Equals("LOW") || strCR.Trim().ToUpper().Equals("MOD"))
                        {
                            strRMM = "Low";
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }

            // Trimming matters in the equal-values case, which returns IR as it was passed in. For
            // example, " Low " comes back as "Low".
            return strRMM.Trim();
        }

        /// <summary>
        /// Enables the disable save button.
        /// </summary>
        /// <param name="isEnabled">if set to <c>true</c> [is enabled].</param>
        private void EnableDisableSaveButton(bool isEnabled)
        {
            try
            {
                // This is the only place the Save button is enabled or disabled.
                // RequiredFieldValidation decides the value.
                this.btnSave.Enabled = isEnabled;
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        /// <summary>
        /// Fills the grid with major programs.
        /// </summary>
        /// <param name="selectedMajorProgramList">The selected major programs.</param>
        /// <param name="loadCompReqList">if set to <c>true</c> [load comp req list].</param>
        private void FillGridwithMajorPrograms(MajorProgramListData selectedMajorProgramList, bool loadCompReqList)
        {
            #region check for empty collection, and update and return
            // With no selected programs, the grid goes back to the single grey placeholder row.
            if (selectedMajorProgramList == null || selectedMajorProgramList.Count == 0)
            {
                this.gridRequirementsAffected.Rows.Clear();
                this.gridRequirementsAffected.Rows.Add(ResourceHelper.GetString("DefaultAuditGridText"), ResourceHelper.GetString("DefaultAuditText"));
                this.gridRequirementsAffected.ForeColor = Color.DarkGray;
                return;
            }
            #endregion check for empty collection, and update and return

            // Clears the placeholder row the first time real programs arrive. After that, existing
            // program rows are kept, so their chosen requirements survive.
            if (this.gridRequirementsAffected.Rows.Count > 0 && !(this.gridRequirementsAffected.Rows[0].Cells[0].Value is MajorProgramRiskAssociation))
            {
                this.gridRequirementsAffected.Rows.Clear();
                this.gridRequirementsAffected.ForeColor = Color.Black;
            }

            bool isAlreadyExists;
            DataGridViewRow dataGridRow=null;
            string strCompReqList = null;
            string strCompReqSelectedlist = string.Empty;

            // Merges the selection into the grid. Matching rows, compared by Key ignoring case and
            // spaces, are updated, and new programs get a row holding the placeholder requirement
            // text. The loop casts every row's first cell, so the placeholder must already be
            // gone.
            foreach (MajorProgramRiskAssociation selectedProgram in selectedMajorProgramList)
            {
                isAlreadyExists = false;
                for (int gridCnt = 0; gridCnt < this.gridRequirementsAffected.Rows.Count; gridCnt++)
                {
                    dataGridRow = this.gridRequirementsAffected.Rows[gridCnt];
                    if (((MajorProgramRiskAssociation)dataGridRow.Cells[0].Value).Key.Trim().ToUpper() == selectedProgram.Key.Trim().ToUpper())
                    {
                        // Only PopulateMajorProgram passes true. It swaps in the freshly loaded
                        // program object and trims the requirement text to names that still exist.
                        if (loadCompReqList)
                        {
                            dataGridRow.Cells[0].Value = selectedProgram;
                            if (selectedProgram.ComplianceRequirementList.Count > 0)
                            {
                                
                                strCompReqList = null;

                                strCompReqSelectedlist = string.Empty;

                                // A placeholder or empty cell counts as nothing chosen. In that
                                // case the cell is left as it is.
                                strCompReqList = ((dataGridRow.Cells[1].Value != null && !string.IsNullOrEmpty(dataGridRow.Cells[1].Value.ToString())
                                    && dataGridRow.Cells[1].Value.ToString() != ResourceHelper.GetString("DefaultAuditText"))
                                    ? dataGridRow.Cells[1].Value.ToString() : string.Empty);

                                // Keeps the chosen names that still appear in the program's
                                // requirement list. For example, if the cell names A and B and the
                                // program now has only A and C, the cell becomes A.
                                if (!string.IsNullOrEmpty(strCompReqList))
                                {
                                    foreach (AuditAreaReleventAssertion compReqID in selectedProgram.ComplianceRequirementList)
                                    {
                                        if (CommonFunctions.CompareValueInFloatieString(strCompReqList, compReqID.AuditArea.Name))
                                        {
                                            strCompReqSelectedlist += compReqID.AuditArea.Name + Constants.FloatieSeparator;
                                        }
                                    }

                                    // Removes the trailing separator added after the last kept
                                    // name.
                                    strCompReqSelectedlist = strCompReqSelectedlist.TrimEnd(new char[] { Constants.FloatieSeparator });

                                    dataGridRow.Cells[1].Value = strCompReqSelectedlist;
                                }
                            }
                            else
                            {
                                // A program with no requirements gets its cell reset to the
                                // placeholder.
                                dataGridRow.Cells[1].Value = ResourceHelper.GetString("DefaultAuditText");
                            }
                        }

                        isAlreadyExists = true;
                        break;
                    }
                }

                // New programs get a row with the placeholder, which RequiredFieldValidation
                // treats as unfinished.
                if (!isAlreadyExists)
                {
                    this.gridRequirementsAffected.Rows.Add(selectedProgram, ResourceHelper.GetString("DefaultAuditText"));
                }
            }

            // Removes rows for programs that are no longer selected, walking backwards so that
            // RemoveAt does not shift rows still to be checked. For example, rows P1 and P2 with
            // selection P2 and P3 end as P2 then P3.
            for (int gridCnt = this.gridRequirementsAffected.Rows.Count - 1; gridCnt >= 0; gridCnt--)
            {
                if (selectedMajorProgramList[((MajorProgramRiskAssociation)this.gridRequirementsAffected.Rows[gridCnt].Cells[0].Value).Key] == null)
                {
                    this.gridRequirementsAffected.Rows.RemoveAt(gridCnt);
                }
            }
        }

        /// <summary>
        /// Populates the major program.
        /// </summary>
        private void PopulateMajorProgram()
        {
            try
            {
                MajorProgramListData allMajorProgramList = new MajorProgramListData();
                MajorProgramListData selectedMajorProgramList = new MajorProgramListData();
                StringBuilder sbSelectedMapName = new StringBuilder();
                // Reloads every major program for the binder and title from their serialized form,
                // so the list reflects programs added or removed elsewhere.
                allMajorProgramList.DeSerialize((ClientServices.GetAllMajorProgramDetails(m_InfoToRiskPane.BinderID, m_InfoToRiskPane.WorkingTitleID)));

                // Remembers current checks before the list is cleared, so they can be restored
                // onto the freshly loaded objects.
                foreach (MajorProgramRiskAssociation informedProgram in this.lstMajorProgram.CheckedItems)
                {
                    selectedMajorProgramList.Add(informedProgram);
                }

                this.lstMajorProgram.Items.Clear();
                if (allMajorProgramList.Count > 0)
                {
                    // The handler is detached while items are re-added, so any check events raised
                    // by adding do not append names to txtMajorProgram or rebuild the grid item by
                    // item.
                    lstMajorProgram.ItemCheck -= new ItemCheckEventHandler(lstMajorProgram_ItemCheck);
                    foreach (MajorProgramRiskAssociation program in allMajorProgramList)
                    {
                        // A program stays checked if its Key was checked before. Its name is added
                        // to the summary, and its entry in the selection is replaced with the
                        // newly loaded object.
                        if (selectedMajorProgramList[program.Key] != null)
                        {
                            this.lstMajorProgram.Items.Add(program, true);
                            sbSelectedMapName.Append(program.Name + Constants.FloatieSeparator);
                            selectedMajorProgramList.SetMajorProgramRiskAssociation(program.Key, program);
                        }
                        else
                        {
                            this.lstMajorProgram.Items.Add(program);
                        }
                    }
                    lstMajorProgram.ItemCheck += new ItemCheckEventHandler(lstMajorProgram_ItemCheck);
                }
                else
                {
                    // With no programs available, the summary box shows the greyed placeholder.
                    this.lstMajorProgram.Items.Clear();
                    this.txtMajorProgram.Text = ResourceHelper.GetString("DefaultAuditText");
                    this.txtMajorProgram.ForeColor = Color.DarkGray;
                }

                // Drops selections whose program no longer exists, walking backwards so that
                // RemoveAt does not skip entries.
                if (selectedMajorProgramList.Count > 0)
                {
                    for (int i = selectedMajorProgramList.Count - 1; i >= 0; i--)
                    {
                        if (allMajorProgramList[selectedMajorProgramList[i].Key] == null)
                        {
                            selectedMajorProgramList.RemoveAt(i);
                        }
                    }
                }

                // update the text box
                if (!string.IsNullOrEmpty(sbSelectedMapName.ToString()))
                {
                    // The summary box shows the checked names joined by the separator. If nothing
                    // was re-checked, it keeps its current text.
                    this.txtMajorProgram.Text = sbSelectedMapName.ToString().TrimEnd(new char[] { Constants.FloatieSeparator });
                    this.txtMajorProgram.ForeColor = Color.Black;
                }

                // Passing true makes the grid swap in the fresh program objects and drop
                // requirement names that no longer exist.
                FillGridwithMajorPrograms(selectedMajorProgramList, true);
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        /// <summary>
        /// Populates the workpaper list.
        /// </summary>
        private void PopulateWorkpaperList()
        {
            using (new FunctionTimer())
            {
                try
                {
                    // The workpapers come from local storage, and their display names come from
                    // the binder service's serialized list.
                    BinderServices bndrSrvs = new BinderServices();
                    BaseWorkpaperDefinitionList tempList = DataStorage.GetWorkpapersForBinder(new BinderInfo(m_InfoToRiskPane.BinderID, string.Empty, string.Empty, string.Empty));
                    string strWPInfo = bndrSrvs.GetAllWorkpaperInfoInBinder(m_InfoToRiskPane.BinderID);
                    WorkpaperInformationList wpList = new WorkpaperInformationList();

                    // The list is reloaded only when its size changes. The item count must equal
                    // the number of binder workpapers, otherwise the list is rebuilt.
                    if (tempList != null && tempList.Count == this.cmbWorkpaper.Items.Count)
                    {
                        return;
                    }

                    // If the service returns no text, the name list stays empty, and each
                    // workpaper falls back to its InstanceID as its name further down.
                    if (!string.IsNullOrEmpty(strWPInfo))
                    {
                        wpList.DeSerialize(strWPInfo);
                    }

                    if (tempList != null && tempList.Count > 0)
                    {
                        // store the selected item.
                        BaseWorkpaperDefinition selectedItem = (this.cmbWorkpaper.Items.Count > 0 ? ((BaseWorkpaperDefinition)this.cmbWorkpaper.SelectedItem) : null);
                        // The previous selection has already been saved above, because clearing
                        // the items loses it.
                        this.cmbWorkpaper.Items.Clear();

                        // Only workpapers of the working title, compared ignoring case and spaces,
                        // are offered in the combo.
                        foreach (BaseWorkpaperDefinition workpaper in tempList)
                        {
                            if (workpaper.TitleID.Trim().ToUpper() == this.m_InfoToRiskPane.WorkingTitleID.Trim().ToUpper())
                            {
                                WorkpaperInformation wpInfo = wpList.GetWorkpaperByInstanceID(workpaper.InstanceID.ToString());
                                workpaper.WorkpaperName = wpInfo != null ? wpInfo.WorkpaperName : workpaper.InstanceID.ToString();
                                this.cmbWorkpaper.Items.Add(workpaper);
                            }
                        }

                        // get the owner workpaper definition from the workpaper list.
                        this.m_OwnerWorkpaperDefinition = tempList.SearchBasedOnInstanceId(new Guid(m_InfoToRiskPane.WorkingWorkpaperInstanceID));

                        // Restores the previous choice if it is still in the list. Otherwise, when
                        // there was no previous choice, it picks the owner workpaper, or the first
                        // item if there is no owner. A previous choice that has gone leaves
                        // nothing selected.
                        for (int itemCnt = 0; itemCnt < cmbWorkpaper.Items.Count; itemCnt++)
                        {
                            // check whether any item was selected before
                            if (selectedItem != null)
                            {
                                // check to see whether the W/P that was currently selected is still in the list 
                                if (((BaseWorkpaperDefinition)cmbWorkpaper.Items[itemCnt]).InstanceID == selectedItem.InstanceID)
                                {
                                    cmbWorkpaper.SelectedIndex = itemCnt;
                                    break;
                                }
                            }
                            else
                            {
                                // if the user has not selected anything, select the default workpaper.
                                if (m_OwnerWorkpaperDefinition != null)
                                {
                                    if (((BaseWorkpaperDefinition)cmbWorkpaper.Items[itemCnt]).InstanceID == m_OwnerWorkpaperDefinition.InstanceID)
                                    {
                                        cmbWorkpaper.SelectedIndex = itemCnt;
                                        break;
                                    }
                                }
                                else // by default select the first item in the combo box.
                                {
                                    cmbWorkpaper.SelectedIndex = 0;
                                }
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                    // Traced and then rethrown, so SetRiskDetailData also fails and its caller
                    // sees the exception.
                    throw;
                }
            }
        }

        /// <summary>
        /// Resets the risk detail.
        /// </summary>
        private void ResetRiskDetail()
        {
            try
            {
                // Goes through the property setter, which reloads the form from the empty detail.
                this.RiskDetailData = new MajorProgramComReqRiskDetail();
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Resets the major program.
        /// </summary>
        private void ResetMajorProgram()
        {
            try
            {
                // Hides the dropdown program list. control_Click calls this for clicks anywhere
                // else in the form.
                if (this.lstMajorProgram.Visible == true)
                {
                    this.lstMajorProgram.Visible = false;
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Determines whether [is value changed].
        /// </summary>
        /// <returns>
        /// 	<c>true</c> if [is value changed]; otherwise, <c>false</c>.
        /// </returns>
        public bool IsValueChanged()
        {
            try
            {
                // A new risk counts as changed as soon as any field leaves its placeholder or
                // default. This covers text, check boxes, a workpaper other than the owner, or any
                // risk grid cell.
                if (!this.IsEditMode)
                {
                    // A text box holding the placeholder or nothing counts as untouched. Any other
                    // text counts as a change.
                    if ((!this.txtName.Text.Equals(ResourceHelper.GetString("DefaultText")) && !this.txtName.Text.Equals(string.Empty))
                        || (!this.txtDescription.Text.Equals(ResourceHelper.GetString("DefaultText")) && !this.txtDescription.Text.Equals(string.Empty))
                        || !this.txtMitigateRisk.Text.Equals(ResourceHelper.GetString("DefaultText")) && !this.txtMitigateRisk.Text.Equals(string.Empty)
                        || !this.txtComment.Text.Equals(ResourceHelper.GetString("DefaultText")) && !this.txtComment.Text.Equals(string.Empty)
                        || (!this.txtMajorProgram.Text.Equals(ResourceHelper.GetString("DefaultAuditText")) && !this.txtMajorProgram.Text.Equals(string.Empty)))
                    {
                        return true;
                    }
                    else if (chkFraudRisk.Checked || chkSignificantRisk.Checked || chkOther.Checked || chkAcctEstimate.Checked || chkDualPurpose.Checked || chkSubCompliance.Checked)
                    {
                        return true;
                    }
                    else if (this.cmbWorkpaper.SelectedIndex != -1 && ((BaseWorkpaperDefinition)this.cmbWorkpaper.Items[this.cmbWorkpaper.SelectedIndex]).InstanceID != this.m_OwnerWorkpaperDefinition.InstanceID)
                    {
                        return true;
                    }
                    else if (this.gridRiskAssessment.Rows[0].Cells[0].Value.ToString() != ResourceHelper.GetString("DefaultRiskAssementGridText")
                        || this.gridRiskAssessment.Rows[0].Cells[1].Value.ToString() != ResourceHelper.GetString("DefaultRiskAssementGridText")
                        || this.gridRiskAssessment.Rows[0].Cells[2].Value.ToString() != ResourceHelper.GetString("DefaultRiskAssementGridText"))
                    {
                        return true;
                    }
                }
                else if (m_RiskDetailData != null)
                {
                    // In edit mode, each control is compared with the stored detail. A control
                    // still showing its placeholder never counts as changed.
                    string strSelectedMajorMapName = string.Empty;
                    

                    #region check for text boxes
                    // For example, clearing the description back to its placeholder is not
                    // reported, but any other new text is.
                    if (!this.txtName.Text.Equals(m_RiskDetailData.Name) && !this.txtName.Text.Equals(ResourceHelper.GetString("DefaultText")) ||
                        !this.txtDescription.Text.Equals(m_RiskDetailData.Description) && !this.txtDescription.Text.Equals(ResourceHelper.GetString("DefaultText")) ||
                        !this.txtMitigateRisk.Text.Equals(m_RiskDetailData.MitigateRisk) && !this.txtMitigateRisk.Text.Equals(ResourceHelper.GetString("DefaultText")) ||
                        !this.txtComment.Text.Equals(m_RiskDetailData.Comment) && !this.txtComment.Text.Equals(ResourceHelper.GetString("DefaultText")))
                    {
                        return true;
                    }
                    #endregion check for text boxes

                    #region check risk types
                    // If the stored types are exactly one entry equal to "fraud", ignoring case,
                    // the type comparison is skipped altogether.
                    if (m_RiskDetailData.Types.Count() == 1 && m_RiskDetailData.Types.Contains("fraud", StringComparer.OrdinalIgnoreCase))
                    {
                        // no op
                    }
                    else
                    {
                        // Stored types hold check box captions with the mnemonic '&' removed, so
                        // each box is compared by that same stripped caption.
                        if ((m_RiskDetailData.Types.Contains(chkFraudRisk.Text.Trim().Replace("&", "")) && !chkFraudRisk.Checked) ||
                            (!m_RiskDetailData.Types.Contains(chkFraudRisk.Text.Trim().Replace("&", "")) && chkFraudRisk.Checked) ||
                            (m_RiskDetailData.Types.Contains(chkOther.Text.Trim().Replace("&", "")) && !chkOther.Checked) ||
                            (!m_RiskDetailData.Types.Contains(chkOther.Text.Trim().Replace("&", "")) && chkOther.Checked) ||
                            (m_RiskDetailData.Types.Contains(chkSignificantRisk.Text.Trim().Replace("&", "")) && !chkSignificantRisk.Checked) ||
                            (!m_RiskDetailData.Types.Contains(chkSignificantRisk.Text.Trim().Replace("&", "")) && chkSignificantRisk.Checked))
                        {
                            return true;
                        }
                    }
                    #endregion check risk types

                    #region check other conditions

                    // The two test check boxes are compared directly with the stored flags.
                    if (!this.chkDualPurpose.Checked.Equals(m_RiskDetailData.DualPurposeTest) ||
                        !this.chkSubCompliance.Checked.Equals(m_RiskDetailData.SubComplTest))
                    {
                        return true;
                    }

                    // A grid cell counts as changed only when it differs from the stored value and
                    // is not the placeholder.
                    if ((this.gridRiskAssessment.Rows[0].Cells[0].Value.ToString() != m_RiskDetailData.IR && this.gridRiskAssessment.Rows[0].Cells[0].Value.ToString() != ResourceHelper.GetString("DefaultRiskAssementGridText"))
                        || (this.gridRiskAssessment.Rows[0].Cells[1].Value.ToString() != m_RiskDetailData.CR && this.gridRiskAssessment.Rows[0].Cells[1].Value.ToString() != ResourceHelper.GetString("DefaultRiskAssementGridText"))
                        || (this.gridRiskAssessment.Rows[0].Cells[2].Value.ToString() != m_RiskDetailData.RMM && this.gridRiskAssessment.Rows[0].Cells[2].Value.ToString() != ResourceHelper.GetString("DefaultRiskAssementGridText")))
                    {
                        return true;
                    }
                    #endregion check other conditions

                    #region check for major program selection changed
                    // Rebuilds the expected summary from the stored programs that appear in the
                    // list, in stored order, and compares it with the summary box. The same
                    // programs shown in another order also count as a change.
                    if (this.m_RiskDetailData.MajorProgramRiskAssociationList != null && this.m_RiskDetailData.MajorProgramRiskAssociationList.Count > 0)
                    {
                        foreach (MajorProgramRiskAssociation programInformedObj in m_RiskDetailData.MajorProgramRiskAssociationList)
                        {
                            for (int lstCnt = 0; lstCnt < this.lstMajorProgram.Items.Count; lstCnt++)
                            {
                                if (Convert.ToString(this.lstMajorProgram.Items[lstCnt]).Trim().ToUpper() == programInformedObj.Name.Trim().ToUpper())
                                {
                                    strSelectedMajorMapName += programInformedObj.Name + Constants.FloatieSeparator;
                                }
                            }
                        }

                        if (this.txtMajorProgram.Text != strSelectedMajorMapName.TrimEnd(new char[] { Constants.FloatieSeparator }) && !this.txtMajorProgram.Text.Equals(ResourceHelper.GetString("DefaultAuditText")))
                        {
                            return true;
                        }
                    }
                    #endregion
                }
            }
            catch (Exception ex)
            {
                // Any exception during the checks is traced, and the method then answers false.
                GaldalinTrace.WriteException(ex);
            }

            return false;
        }

        /// <summary>
        /// Required field validation.
        /// </summary>
        /// <returns>true if all required fields passed validation false otherwise</returns>
        private bool RequiredFieldValidation(bool ShowMessage)
        {

            // Has two modes. With ShowMessage true, it stops at the first missing field, shows a
            // message, focuses that field and returns false. With false, it only records whether
            // all fields pass, enables or disables Save to match, and returns true.
            using (new FunctionTimer(ShowMessage.ToString()))
            {

                try
                {
                    bool isRequiredFieldSelection = true;

                    // The name is missing if it is blank or still the placeholder.
                    if (this.txtName.Text.Trim() == ResourceHelper.GetString("DefaultText") || this.txtName.Text.Trim() == string.Empty)
                    {
                        if (ShowMessage)
                        {
                            System.Windows.Forms.MessageBox.Show(ResourceHelper.GetString("Msg_Input_Empty"), ResourceHelper.GetMessageCaption());
                            this.txtName.Focus();
                            return false;
                        }

                        isRequiredFieldSelection = false;
                    }

                    // The service is given the risk's Id along with the name. A duplicate only
                    // stops the save in message mode and does not affect the Save button in silent
                    // mode.
                    if (ClientServices.IsDuplicateRiskName(m_InfoToRiskPane.BinderID, m_InfoToRiskPane.WorkingTitleID, m_RiskDetailData.Id, txtName.Text))
                    {
                        if (ShowMessage)
                        {
                            System.Windows.Forms.MessageBox.Show(ResourceHelper.GetString("Msg_Duplicate_Risk_Name"), ResourceHelper.GetMessageCaption());
                            this.txtName.Focus();
                            return false;
                        }
                    }

                    if (this.txtDescription.Text.Trim() == ResourceHelper.GetString("DefaultText") || this.txtDescription.Text.Trim() == string.Empty)
                    {
                        if (ShowMessage)
                        {
                            System.Windows.Forms.MessageBox.Show(ResourceHelper.GetString("Msg_Input_Empty"), ResourceHelper.GetMessageCaption());
                            this.txtDescription.Focus();
                            return false;
                        }

                        isRequiredFieldSelection = false;
                    }

                    // At least one of the four risk-type boxes must be ticked.
                    if (!this.chkFraudRisk.Checked && !this.chkSignificantRisk.Checked && !this.chkOther.Checked && !this.chkAcctEstimate.Checked)
                    {
                        if (ShowMessage)
                        {
                            System.Windows.Forms.MessageBox.Show(ResourceHelper.GetString("Msg_Input_Empty"), ResourceHelper.GetMessageCaption());
                            this.chkSignificantRisk.Focus();
                            return false;
                        }

                        isRequiredFieldSelection = false;
                    }

                    // At least one major program must be checked.
                    if (this.lstMajorProgram.CheckedItems.Count <= 0)
                    {
                        if (ShowMessage)
                        {
                            System.Windows.Forms.MessageBox.Show(ResourceHelper.GetString("Msg_Input_Empty"), ResourceHelper.GetMessageCaption());
                            this.txtMajorProgram.Focus();
                            return false;
                        }

                        isRequiredFieldSelection = false;
                    }

                    // Every requirements row must hold a program object and a requirement cell
                    // that is not null, not empty and not the placeholder. The placeholder row
                    // therefore always fails.
                    for (int i = 0; i < this.gridRequirementsAffected.Rows.Count; i++)
                    {
                        if (this.gridRequirementsAffected.Rows[i].Cells[0].Value.ToString() == ResourceHelper.GetString("DefaultAuditGridText")
                            || this.gridRequirementsAffected.Rows[i].Cells[0].Value == null
                            || !(this.gridRequirementsAffected.Rows[0].Cells[0].Value is MajorProgramRiskAssociation)
                            || (this.gridRequirementsAffected.Rows[i].Cells[1].Value == null
                                || (this.gridRequirementsAffected.Rows[i].Cells[1].Value.ToString() == ResourceHelper.GetString("DefaultAuditText"))
                                || (this.gridRequirementsAffected.Rows[i].Cells[1].Value.ToString() == string.Empty)))
                        {
                            if (ShowMessage)
                            {
                                System.Windows.Forms.MessageBox.Show(ResourceHelper.GetString("Msg_Input_Empty"), ResourceHelper.GetMessageCaption());
                                this.txtMajorProgram.Focus();
                                return false;
                            }

                            isRequiredFieldSelection = false;
                        }
                    }

                    // Reached only when no message was shown, so Save matches the silent result.
                    EnableDisableSaveButton(isRequiredFieldSelection);

                    // Returns true here even if a field failed in silent mode. Only message mode
                    // returns false.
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
        /// Sets the risk detail data.
        /// </summary>
        public void SetRiskDetailData()
        {
            using (new FunctionTimer())
            {
                try
                {

                    // If the detail is null, for example because the setter received another
                    // RiskDetail subtype, the form is left unchanged.
                    if (m_RiskDetailData == null)
                    {
                        return;
                    }

                    // The risk level type always comes from the pane, not from the stored detail.
                    m_RiskDetailData.RiskLevelType = m_InfoToRiskPane.RiskType;

                    if (m_RiskDetailData.Name == null || m_RiskDetailData.Name.Trim() == string.Empty)
                    {
                        this.txtName.Text = ResourceHelper.GetString("DefaultText");
                        this.txtName.ForeColor = Color.DarkGray;
                    }
                    else
                    {
                        this.txtName.Text = m_RiskDetailData.Name;
                        // Captured only when a stored name exists. For a new risk it keeps its
                        // earlier value.
                        m_OldRiskName = this.txtName.Text;
                        this.txtName.ForeColor = Color.Black;
                    }

                    if (m_RiskDetailData.Description == null || m_RiskDetailData.Description.Trim() == string.Empty)
                    {
                        this.txtDescription.Text = ResourceHelper.GetString("DefaultText");
                        this.txtDescription.ForeColor = Color.DarkGray;
                    }
                    else
                    {
                        this.txtDescription.Text = m_RiskDetailData.Description;
                        this.txtDescription.ForeColor = Color.Black;
                    }

                    if (m_RiskDetailData.MitigateRisk == null || m_RiskDetailData.MitigateRisk.Trim() == string.Empty)
                    {
                        this.txtMitigateRisk.Text = ResourceHelper.GetString("DefaultText");
                        this.txtMitigateRisk.ForeColor = Color.DarkGray;
                    }
                    else
                    {
                        this.txtMitigateRisk.Text = m_RiskDetailData.MitigateRisk;
                        this.txtMitigateRisk.ForeColor = Color.Black;
                    }

                    if (m_RiskDetailData.Comment == null || m_RiskDetailData.Comment.Trim() == string.Empty)
                    {
                        this.txtComment.Text = ResourceHelper.GetString("DefaultText");
                        this.txtComment.ForeColor = Color.DarkGray;
                    }
                    else
                    {
                        this.txtComment.Text = m_RiskDetailData.Comment;
                        this.txtComment.ForeColor = Color.Black;
                    }

                    // Setting Checked here raises checkBox_CheckedChanged, which also runs
                    // validation.
                    this.chkDualPurpose.Checked = this.m_RiskDetailData.DualPurposeTest;
                    this.chkSubCompliance.Checked = this.m_RiskDetailData.SubComplTest;

                    // Significant is set before Fraud. If Fraud is stored without Significant, the
                    // Fraud box's handler then ticks Significant and disables it.
                    this.chkSignificantRisk.Checked = m_RiskDetailData.Types.Contains(this.chkSignificantRisk.Text.Trim().Replace("&", ""));
                    this.chkFraudRisk.Checked = m_RiskDetailData.Types.Contains(this.chkFraudRisk.Text.Trim().Replace("&", ""));
                    this.chkOther.Checked = m_RiskDetailData.Types.Contains(this.chkOther.Text.Trim().Replace("&", ""));
                    this.chkAcctEstimate.Checked = m_RiskDetailData.Types.Contains(this.chkAcctEstimate.Text.Trim().Replace("&", ""));

                    // Reloads the program list before stored programs are re-checked by name
                    // below.
                    PopulateMajorProgram();

                    // Matches stored programs to list items by name, ignoring case and spaces.
                    // Each SetItemCheckState call goes through lstMajorProgram_ItemCheck, which
                    // updates the summary box and adds grid rows.
                    if (m_RiskDetailData.MajorProgramRiskAssociationList!=null && m_RiskDetailData.MajorProgramRiskAssociationList.Count > 0)
                    {
                        foreach (MajorProgramRiskAssociation programInformedObj in m_RiskDetailData.MajorProgramRiskAssociationList)
                        {
                            for (int lstCnt = 0; lstCnt < this.lstMajorProgram.Items.Count; lstCnt++)
                            {
                                if (Convert.ToString(this.lstMajorProgram.Items[lstCnt]).Trim().ToUpper() == programInformedObj.Name.Trim().ToUpper())
                                {
                                    this.lstMajorProgram.SetItemCheckState(lstCnt, CheckState.Checked);
                                }
                            }
                        }
                    }

                    string strSelectedCompReq = string.Empty;

                    // Writes the stored requirement names into each program row, joined by the
                    // separator. This overwrites what FillGridwithMajorPrograms put there.
                    for (int gridRowCnt = 0; gridRowCnt < this.gridRequirementsAffected.Rows.Count; gridRowCnt++)
                    {
                        if (this.gridRequirementsAffected.Rows[gridRowCnt].Cells[0].Value is MajorProgramRiskAssociation)
                        {
                            strSelectedCompReq=string.Empty;
                            // Looks up the stored entry by the row program's Key, so each program
                            // row is expected to have a matching stored entry.
                            foreach (AuditAreaReleventAssertion compReq in m_RiskDetailData.MajorProgramRiskAssociationList[((MajorProgramRiskAssociation)this.gridRequirementsAffected.Rows[gridRowCnt].Cells[0].Value).Key].ComplianceRequirementList)
                            {
                                strSelectedCompReq += compReq.AuditArea.Name + Constants.FloatieSeparator;
                            }

                            strSelectedCompReq = strSelectedCompReq.TrimEnd(new char[] { Constants.FloatieSeparator });

                            this.gridRequirementsAffected.Rows[gridRowCnt].Cells[1].Value = strSelectedCompReq;
                        }
                    }

                    // The risk grid always holds exactly one row. Empty stored values are shown as
                    // the placeholder.
                    this.gridRiskAssessment.Rows.Clear();
                    this.gridRiskAssessment.Rows.Add((string.IsNullOrEmpty(m_RiskDetailData.IR) ? ResourceHelper.GetString("DefaultRiskAssementGridText") : m_RiskDetailData.IR),
                        (string.IsNullOrEmpty(m_RiskDetailData.CR) ? ResourceHelper.GetString("DefaultRiskAssementGridText") : m_RiskDetailData.CR),
                        (string.IsNullOrEmpty(m_RiskDetailData.RMM) ? ResourceHelper.GetString("DefaultRiskAssementGridText") : m_RiskDetailData.RMM));

                    // Must run before the workpaper selection below so that the combo items exist.
                    PopulateWorkpaperList();

                    // Edit mode with no stored workpaper picks the first combo item.
                    if (string.IsNullOrEmpty(m_RiskDetailData.WorkpaperIdentifedID) && this.IsEditMode)
                    {
                        this.cmbWorkpaper.SelectedIndex = 0;
                    }
                    else
                    {
                        // A stored workpaper is matched by InstanceID, ignoring case, or by
                        // reference tag and data binding details. Without a stored ID, the owner
                        // workpaper is chosen.
                        for (int cmbCnt = 0; cmbCnt < this.cmbWorkpaper.Items.Count; cmbCnt++)
                        {
                            BaseWorkpaperDefinition workpaperdef = this.cmbWorkpaper.Items[cmbCnt] as BaseWorkpaperDefinition;
                            if (!string.IsNullOrEmpty(m_RiskDetailData.WorkpaperIdentifedID))
                            {
                                if (m_RiskDetailData.WorkpaperIdentifedID.Trim().ToUpper() == workpaperdef.InstanceID.ToString().Trim().ToUpper()
                                    || m_RiskDetailData.WorkpaperInfoForRiskIdentified.IsEqual(workpaperdef.ReferenceTag, workpaperdef.DataBindingInfo.DataBindingKey, workpaperdef.DataBindingInfo.MajorContainerList))
                                {
                                    this.cmbWorkpaper.SelectedIndex = cmbCnt;
                                    break;
                                }
                            }
                            else if (this.m_OwnerWorkpaperDefinition != null && workpaperdef.InstanceID == m_OwnerWorkpaperDefinition.InstanceID)
                            {
                                this.cmbWorkpaper.SelectedIndex = cmbCnt;
                                break;
                            }
                        }
                    }

                    // Silent validation makes the Save button match the newly loaded values.
                    RequiredFieldValidation(false);
                    this.txtName.Focus();
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                    throw;
                }
            }
        }
        #endregion private methods

        #region public methods / properties

        #region public methods

        /// <summary>
        /// Fills the risk detail data from the UI.
        /// </summary>
        public void GetRiskDetailData()
        {
            try
            {
                string strSelectedValue = null;

                // Does nothing on a null detail. Otherwise, every field below is overwritten from
                // the controls.
                if (m_RiskDetailData == null)
                {
                    return;
                }

                // The program association list is rebuilt from the checked items, skipping any Key
                // already present.
                if (m_RiskDetailData.MajorProgramRiskAssociationList!=null && m_RiskDetailData.MajorProgramRiskAssociationList.Count > 0)
                {
                    m_RiskDetailData.MajorProgramRiskAssociationList.Clear();
                }

                foreach (MajorProgramRiskAssociation mapProgram in this.lstMajorProgram.CheckedItems)
                {
                    if (m_RiskDetailData.MajorProgramRiskAssociationList[mapProgram.Key] == null)
                    {
                        m_RiskDetailData.MajorProgramRiskAssociationList.Add(mapProgram);
                    }
                }

                // Placeholder text is stored as an empty string, so it is never saved as a real
                // value.
                m_RiskDetailData.Name = this.txtName.Text.Trim() == ResourceHelper.GetString("DefaultText") ? string.Empty : txtName.Text; ;
                m_RiskDetailData.Description = this.txtDescription.Text.Trim() == ResourceHelper.GetString("DefaultText") ? string.Empty : this.txtDescription.Text;
                m_RiskDetailData.RiskLevelType = m_InfoToRiskPane.RiskType;
                m_RiskDetailData.MitigateRisk = this.txtMitigateRisk.Text.Trim() == ResourceHelper.GetString("DefaultText") ? string.Empty : this.txtMitigateRisk.Text;

                #region Fill Risk Type in m_RiskDetailData
                // Types are rebuilt from the ticked boxes' captions with '&' removed, in the order
                // Significant, Fraud, Other, Accounting estimate.
                m_RiskDetailData.Types.Clear();
                if (this.chkSignificantRisk.Checked)
                {
                    m_RiskDetailData.Types.Add(this.chkSignificantRisk.Text.Trim().Replace("&", ""));
                }

                if (this.chkFraudRisk.Checked)
                {
                    m_RiskDetailData.Types.Add(this.chkFraudRisk.Text.Trim().Replace("&", ""));
                }

                if (this.chkOther.Checked)
                {
                    m_RiskDetailData.Types.Add(this.chkOther.Text.Trim().Replace("&", ""));
                }

                if (this.chkAcctEstimate.Checked)
                {
                    m_RiskDetailData.Types.Add(this.chkAcctEstimate.Text.Trim().Replace("&", ""));
                }
                #endregion
                
                m_RiskDetailData.DualPurposeTest = this.chkDualPurpose.Checked;
                m_RiskDetailData.SubComplTest = this.chkSubCompliance.Checked;

                m_RiskDetailData.Comment = this.txtComment.Text.Trim() == ResourceHelper.GetString("DefaultText") ? string.Empty : this.txtComment.Text;

                
                #region Fill Risk Assessment columns information.
                // A placeholder cell leaves the stored IR, CR or RMM as it was instead of clearing
                // it.
                strSelectedValue = this.gridRiskAssessment.Rows[0].Cells[0].Value.ToString();
                if (!string.IsNullOrEmpty(strSelectedValue) && strSelectedValue != ResourceHelper.GetString("DefaultRiskAssementGridText"))
                {
                    m_RiskDetailData.IR = strSelectedValue;
                }

                strSelectedValue = this.gridRiskAssessment.Rows[0].Cells[1].Value.ToString();
                if (!string.IsNullOrEmpty(strSelectedValue) && strSelectedValue != ResourceHelper.GetString("DefaultRiskAssementGridText"))
                {
                    m_RiskDetailData.CR = strSelectedValue;
                }

                strSelectedValue = this.gridRiskAssessment.Rows[0].Cells[2].Value.ToString();
                if (!string.IsNullOrEmpty(strSelectedValue) && strSelectedValue != ResourceHelper.GetString("DefaultRiskAssementGridText"))
                {
                    m_RiskDetailData.RMM = strSelectedValue;
                }
                #endregion

                #region get the work paper details
                // Copies the chosen workpaper's ID, reference tag and binding details. With no
                // selection, the stored workpaper fields are unchanged.
                if (cmbWorkpaper.SelectedItem != null)
                {
                    BaseWorkpaperDefinition selectedItem = this.cmbWorkpaper.SelectedItem as BaseWorkpaperDefinition;
                    if (selectedItem != null)
                    {
                        m_RiskDetailData.WorkpaperIdentifedID = selectedItem.InstanceID.ToString();
                        this.m_RiskDetailData.WorkpaperInfoForRiskIdentified.WorkpaperReferenceTag = selectedItem.ReferenceTag;
                        this.m_RiskDetailData.WorkpaperInfoForRiskIdentified.DataBindingInfo.DataBindingKey = selectedItem.DataBindingInfo.DataBindingKey;
                        this.m_RiskDetailData.WorkpaperInfoForRiskIdentified.DataBindingInfo.MajorContainerList = selectedItem.DataBindingInfo.MajorContainerList;
                    }
                }
                #endregion

                
                #region update compilace requirement selections
                strSelectedValue = null;
                DataGridViewRow gridrow = null;
                MajorProgramRiskAssociation majorProgramEntry = null;
                // Each row's first cell is cast to MajorProgramRiskAssociation, so the loop
                // expects program rows, not the placeholder row.
                for (int gridCnt = 0; gridCnt < this.gridRequirementsAffected.Rows.Count; gridCnt++)
                {
                    gridrow = this.gridRequirementsAffected.Rows[gridCnt];
                    strSelectedValue = (gridrow.Cells[1].Value != null && !string.IsNullOrEmpty(gridrow.Cells[1].Value.ToString())) ? gridrow.Cells[1].Value.ToString() : string.Empty;
                    // If the row's program is not among the checked programs, its requirement list
                    // is left alone.
                    majorProgramEntry = m_RiskDetailData.MajorProgramRiskAssociationList[(((MajorProgramRiskAssociation)gridrow.Cells[0].Value).Key)];
                    if (majorProgramEntry != null)
                    {
                        // Removes requirements not named in the cell from the stored entry. For
                        // example, with A, B and C and a cell naming A and C, B is removed.
                        // Walking backwards keeps the indices valid if this also shrinks the row's
                        // list.
                        for (int i = ((MajorProgramRiskAssociation)gridrow.Cells[0].Value).ComplianceRequirementList.Count - 1; i >= 0; i--)
                        {
                            AuditAreaReleventAssertion selectedComplianceRequirement = ((MajorProgramRiskAssociation)gridrow.Cells[0].Value).ComplianceRequirementList[i];
                            if (!CommonFunctions.CompareValueInFloatieString(strSelectedValue, selectedComplianceRequirement.AuditArea.Name))
                            {
                                majorProgramEntry.ComplianceRequirementList.Remove(selectedComplianceRequirement);
                            }
                        }
                    }

                }
                #endregion
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Records the factor used to scale this control so that ScaleGridColumns can scale the
        /// columns, which the base scaling does not change.
        /// </summary>
        protected override void ScaleControl(SizeF factor, BoundsSpecified specified)
        {
            base.ScaleControl(factor, specified);
            _scaleFactor = factor;
        }

        /// <summary>
        /// Each width is the designer width times the horizontal factor, rounded. For example, 50
        /// at a factor of 1.5 becomes 75. grid_Resize later overwrites these when a grid is
        /// resized.
        /// </summary>
        private void ScaleGridColumns()
        {
            try
            {
                this.colMajorProgram.Width = (int)Math.Round(this.colMajorProgram.Width * _scaleFactor.Width);
                this.colComplianceRequirements.Width = (int)Math.Round(this.colComplianceRequirements.Width * _scaleFactor.Width);
                this.IR.Width = (int)Math.Round(this.IR.Width * _scaleFactor.Width);
                this.RMM.Width = (int)Math.Round(this.RMM.Width * _scaleFactor.Width);
                this.CR.Width = (int)Math.Round(this.CR.Width * _scaleFactor.Width);
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        #endregion public methods


        #region public properties

        /// <summary>
        /// Gets or sets the risk detail data.
        /// </summary>
        /// <value>The risk detail data.</value>
        public RiskDetail RiskDetailData
        {
            // Setting the property replaces the detail and refreshes the whole form from it.
            set
            {
                // A RiskDetail that is not a MajorProgramComReqRiskDetail becomes null here, and
                // SetRiskDetailData then does nothing.
                m_RiskDetailData = value as MajorProgramComReqRiskDetail;
                SetRiskDetailData();
            }
            // Each read first copies the controls into the detail, so reading has side effects and
            // returns the same object each time.
            get
            {
                GetRiskDetailData();
                return m_RiskDetailData;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is edit mode.
        /// </summary>
        /// <value><c>true</c> if this instance is edit mode; otherwise, <c>false</c>.</value>
        public bool IsEditMode
        {
            set
            {
                m_EditMode = value;
            }
            get
            {
                return m_EditMode;
            }
        }

        #endregion public properties

        #endregion public methods / Properties

        #region event handlers

        /// <summary>
        /// Selecting a list item re-runs silent validation.
        /// </summary>
        private void lstMajorProgram_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                RequiredFieldValidation(false);
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        private void ComplianceRequirementRisk_Resize(object sender, EventArgs e)
        {
            try
            {
                // The scrolling panel fills everything above the Save bar. For example, 845 minus
                // 38 gives 807.
                this.pnlContainer.Height = this.Height - this.pnlSave.Height;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// A text box left blank gets its grey placeholder back, which the rest of the code reads
        /// as empty.
        /// </summary>
        private void txtBox_LostFocus(object sender, EventArgs e)
        {
            try
            {
                if (((TextBox)sender).Text.Trim() == string.Empty)
                {
                    ((TextBox)sender).Text = ResourceHelper.GetString("DefaultText");
                    ((TextBox)sender).ForeColor = Color.DarkGray;
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        /// <summary>
        /// On entering a text box that shows the placeholder, it is cleared and turned black so the
        /// user types into an empty box.
        /// </summary>
        private void Text_Enter(object sender, EventArgs e)
        {
            try
            {
                if (((TextBox)sender).Text.Trim() == ResourceHelper.GetString("DefaultText"))
                {
                    ((TextBox)sender).Text = string.Empty;
                    ((TextBox)sender).ForeColor = Color.Black;
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        /// <summary>
        /// Shared by the name and description boxes.
        /// </summary>
        private void txtBox_TextChanged(object sender, EventArgs e)
        {
            try
            {
                // Only a change while the box has focus counts as typing. Programmatic changes
                // keep their colour but are still validated.
                if (((TextBox)sender).Focused)
                {
                    // Calling Clear raises this handler again with empty text, and validation then
                    // runs on that.
                    if (((TextBox)sender).Text == ResourceHelper.GetString("DefaultText"))
                    {
                        ((TextBox)sender).Clear();
                    }

                    ((TextBox)sender).ForeColor = Color.Black;
                }

                RequiredFieldValidation(false);
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        /// <summary>
        /// Discards edits by resetting the form.
        /// </summary>
        private void btnCancel_Click(object sender, EventArgs e)
        {
            using (new FunctionTimer())
            {
                try
                {
                    ResetUI();
                    // Replaces the field directly, without going through the setter, so the form
                    // is not reloaded a second time.
                    m_RiskDetailData = new MajorProgramComReqRiskDetail();
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                }
            }
        }

        /// <summary>
        /// Checks run in order: each selected program's KBA502 presence and its editing state,
        /// editor rights collected across all programs, linked audit-program rights in edit mode,
        /// and finally required fields with messages. Any failure returns before anything is saved.
        /// Exceptions are traced and not rethrown.
        /// </summary>
        private void btnSave_Click(object sender, EventArgs e)
        {
            using (new FunctionTimer())
            {
                try
                {
                    BinderServices bndrSrvs = new BinderServices();
                    // Reading the property copies the controls into the detail first, so the
                    // programs checked here are the ones currently ticked.
                    MajorProgramListData informedPrograms = (RiskDetailData as MajorProgramComReqRiskDetail).MajorProgramRiskAssociationList;
                    string errKbas = string.Empty;
                    foreach (MajorProgramRiskAssociation program in informedPrograms)
                    {
                        // A program without a KBA502 workpaper stops the save at once with an
                        // error message.
                        if (!bndrSrvs.IsBinderContainsKBA502(this.m_InfoToRiskPane.BinderID, this.m_InfoToRiskPane.WorkingTitleID, program.Key))
                        {
                            System.Windows.Forms.MessageBox.Show(ResourceHelper.GetString("Msg_RiskKBA502NA"), ResourceHelper.GetMessageCaption(), MessageBoxButtons.OK, MessageBoxIcon.Error);
                            return;
                        }

                        if (!BinderServices.IsRiskWorkpaperStateForEditing(m_InfoToRiskPane.BinderID, m_InfoToRiskPane.WorkingTitleID, program.Key, true))
                        {
                            return;
                        }

                        // Missing editor rights are collected for all programs first, so that one
                        // message can list every affected workpaper.
                        if (!bndrSrvs.IsUserHasCurrentEditorRightForKBA502(m_InfoToRiskPane.BinderID, m_InfoToRiskPane.WorkingTitleID, program.Key))
                        {
                            string strKBAName = bndrSrvs.GetIndexAndNameOfKBA502(m_InfoToRiskPane.BinderID, m_InfoToRiskPane.WorkingTitleID, program.Key);
                            errKbas = errKbas + strKBAName + System.Environment.NewLine;
                        }
                    }

                    if (string.IsNullOrEmpty(errKbas) == false)
                    {
                        System.Windows.Forms.MessageBox.Show("You cannot modify risks because you are not the current editor for the following summary of risk assessment workpapers. Become the current editor before adding or editing a risk." + System.Environment.NewLine + errKbas, ResourceHelper.GetMessageCaption(), MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return;
                    }

                    #region user check for editing the file
                    // In edit mode, rights are checked under the name the risk was loaded with,
                    // not the edited name.
                    if (m_EditMode)
                    {
                        if (!BinderServices.IsUserHasCurrentEditorRightForLinkedRiskAuditProgram(this.m_InfoToRiskPane.BinderID, m_InfoToRiskPane.WorkingTitleID, m_OldRiskName, true))
                        {
                            return;
                        }
                    }

                    #endregion

                    if (RequiredFieldValidation(true))
                    {
                        // Reads the property again, which re-collects the controls, and sends the
                        // serialized detail.
                        ClientServices.RefreshRiskDetail(this.m_InfoToRiskPane.BinderID, m_InfoToRiskPane.WorkingTitleID, m_InfoToRiskPane.WorkpaperInstanceID, RiskDetailData.Serialize());
                        ResetUI();
                        ResetRiskDetail();
                        this.BringToFront();
                        // The event is raised only after a successful save and reset, and only if
                        // something has subscribed.
                        if (OnRiskAdded != null)
                        {
                            OnRiskAdded();
                        }
                    }
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                }
            }
        }

        /// <summary>
        /// Splits the grid width evenly across its columns using integer division. For example, 293
        /// pixels over 3 columns gives 97 each, and over 2 columns gives 146.
        /// </summary>
        private void grid_Resize(object sender, EventArgs e)
        {
            try
            {
                foreach (DataGridViewTextBoxColumn dgvColumn in ((DataGridView)sender).Columns)
                {
                    dgvColumn.Width = ((DataGridView)sender).Width / ((DataGridView)sender).Columns.Count;
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Handles clicks on both grids. It opens a single-select level picker for the risk grid or
        /// a multi-select requirement picker for the requirements grid, at the cursor.
        /// </summary>
        private void gridRiskAssessment_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            try
            {
                int rowIndex = 0;
                int colIndex = 0;

                OptionDataList optionList = null;

                // If no cell is selected, both indices stay 0, so the click acts on the first
                // cell.
                if (((DataGridView)sender).SelectedCells != null && ((DataGridView)sender).SelectedCells.Count > 0)
                {
                    rowIndex = e.RowIndex;
                    colIndex = e.ColumnIndex;
                }


                // Header clicks report index -1 and open no picker.
                if (rowIndex == -1 || colIndex == -1)
                {

                    return;
                }


                // The program column of the requirements grid is not editable through a picker.
                if ((((DataGridView)sender).Name == this.gridRequirementsAffected.Name) && colIndex == 0)
                {
                    return;
                }

                string strSelectedValue = string.Empty;

                if (((DataGridView)sender).Rows[rowIndex].Cells[colIndex].Value != null)
                {
                    strSelectedValue = ((DataGridView)sender).Rows[rowIndex].Cells[colIndex].Value.ToString();
                }

                // A new picker is made on each click, and the field keeps only the latest one.
                this.floatieUI = new FloatieUI();
                FloatieUserControl floatieUserCtrl = new FloatieUserControl();

                // The clicked column index travels as text and comes back as columnId in the
                // update callback.
                floatieUI.CellDataId = colIndex.ToString();

                floatieUI.OnUpdateCellDataFromFlotie += new UpdateCellDataFromFlotie(floatieUI_OnUpdateCellDataFromFlotie);

                if (((DataGridView)sender).Name == this.gridRiskAssessment.Name)
                {
                    floatieUI.ReferenceObject = this.gridRiskAssessment;
                    floatieUserCtrl.OptionControlType = ControlType.SingleSelect;
                    // Only the RMM column gets a suggested answer, worked out from the current IR
                    // and CR cells.
                    floatieUserCtrl.RecommendedAnswer = (e.ColumnIndex == RMM.Index ? RecommendRMM(this.gridRiskAssessment.Rows[0].Cells[0].Value.ToString(), this.gridRiskAssessment.Rows[0].Cells[1].Value.ToString()) : string.Empty);
                    optionList = PopulateOptionsList(strSelectedValue);
                    floatieUserCtrl.OptionList = optionList;
                }
                else if (((DataGridView)sender).Name == this.gridRequirementsAffected.Name)
                {
                    // Clicking a requirement cell first refreshes programs, so the options reflect
                    // the program's current requirements.
                    if (colIndex == 1)
                    {
                        PopulateMajorProgram();
                    }

                    // The placeholder row holds text, not a program, so it opens no picker.
                    MajorProgramRiskAssociation selectedMajorProgramRow = (this.gridRequirementsAffected.Rows[rowIndex].Cells[0].Value as MajorProgramRiskAssociation);
                    if (selectedMajorProgramRow == null)
                    {
                        return;
                    }
                    

                    optionList = CreateComplianceRequirementList(strSelectedValue, selectedMajorProgramRow);

                    // An empty option list shows an information message, and the check below then
                    // stops before anything is shown.
                    if (optionList == null || optionList.Count == 0)
                    {
                        System.Windows.Forms.MessageBox.Show(ResourceHelper.GetString("Cntl_EmptyFlotie_Message"), ResourceHelper.GetMessageCaption(), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    }

                    floatieUI.ReferenceObject = this.gridRequirementsAffected;
                    floatieUserCtrl.OptionControlType = ControlType.MultiSelect;
                    floatieUserCtrl.RecommendedAnswer = "  ";
                    floatieUserCtrl.OptionList = optionList;
                }

                // Also stops the risk grid path if no options were built.
                if (optionList == null || optionList.Count == 0)
                {
                    return;
                }

                // The picker opens at the mouse pointer's screen position.
                Point p = Cursor.Position;

                floatieUI.AddControl(floatieUserCtrl);

                this.floatieUI.Location = p;
                this.floatieUI.Show();

                RequiredFieldValidation(false);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Writes the picker's choice back into whichever grid opened it, then closes the picker
        /// and re-runs validation. Exceptions are traced and swallowed.
        /// </summary>
        private void floatieUI_OnUpdateCellDataFromFlotie(string columnId, OptionDataList m_optionList, string commentText, object referenceObject)
        {
            try
            {
                // Falls back to column 0 if the id does not parse.
                int iCol = CommonFunctions.GetIntSafely(columnId, 0);
                StringBuilder selectedValue = new StringBuilder();

                if (((DataGridView)referenceObject).Name == this.gridRiskAssessment.Name)
                {
                    foreach (OptionData data in m_optionList)
                    {
                        if (data.IsSelected)
                        {
                            // Single-select: the first selected option's text goes into the
                            // clicked column of the only row.
                            this.gridRiskAssessment.Rows[0].Cells[iCol].Value = data.Text;
                            break;
                        }
                    }

                    // Changing IR or CR re-suggests RMM, but only when both are set. For example,
                    // IR Max and CR Low put Mod in RMM. Choosing RMM directly keeps the user's
                    // choice.
                    if (columnId != this.RMM.Index.ToString() && this.gridRiskAssessment.Rows[0].Cells[0].Value.ToString() != ResourceHelper.GetString("DefaultRiskAssementGridText") && this.gridRiskAssessment.Rows[0].Cells[1].Value.ToString() != ResourceHelper.GetString("DefaultRiskAssementGridText"))
                    {
                        this.gridRiskAssessment.Rows[0].Cells[2].Value = RecommendRMM(this.gridRiskAssessment.Rows[0].Cells[0].Value.ToString(), this.gridRiskAssessment.Rows[0].Cells[1].Value.ToString());
                    }
                }
                else if (((DataGridView)referenceObject).Name == this.gridRequirementsAffected.Name)
                {
                    ((DataGridView)referenceObject).ForeColor = Color.Black;
                    foreach (OptionData data in m_optionList)
                    {
                        if (data.IsSelected)
                        {
                            selectedValue.Append(data.Text + Constants.FloatieSeparator);
                        }
                    }

                    // The requirement names are joined by the separator into the first selected
                    // cell. Choosing none puts the placeholder back.
                    this.gridRequirementsAffected.SelectedCells[0].Value = string.IsNullOrEmpty(selectedValue.ToString()) ? ResourceHelper.GetString("DefaultAuditText") : selectedValue.ToString().TrimEnd(new char[] { Constants.FloatieSeparator });

                }

                if (this.floatieUI != null)
                {
                    this.floatieUI.HandleFloatieClose();
                }

                RequiredFieldValidation(false);
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        /// <summary>
        /// ItemCheck fires before the check state changes, so CheckedItems does not yet reflect
        /// this click. The code therefore adds the item explicitly, or skips it explicitly, when
        /// building the new selection.
        /// </summary>
        private void lstMajorProgram_ItemCheck(object sender, ItemCheckEventArgs e)
        {
            try
            {
                MajorProgramListData selectedMajorProgramList = new MajorProgramListData();

                // Appends the newly checked name to the summary, or replaces the placeholder with
                // it.
                if (e.NewValue == CheckState.Checked)
                {
                    if (this.txtMajorProgram.Text.Trim() != ResourceHelper.GetString("DefaultAuditText"))
                    {
                        this.txtMajorProgram.Text += Constants.FloatieSeparator + ((MajorProgramRiskAssociation)this.lstMajorProgram.Items[e.Index]).Name;
                    }
                    else
                    {
                        this.txtMajorProgram.Text = ((MajorProgramRiskAssociation)this.lstMajorProgram.Items[e.Index]).Name;
                    }

                    // The new selection is the current checks plus the item being checked.
                    foreach (MajorProgramRiskAssociation mapProgram in this.lstMajorProgram.CheckedItems)
                    {
                        selectedMajorProgramList.Add(mapProgram);
                    }

                    selectedMajorProgramList.Add(((MajorProgramRiskAssociation)this.lstMajorProgram.Items[e.Index]));

                    this.txtMajorProgram.ForeColor = Color.Black;
                }
                else if (e.NewValue == CheckState.Unchecked)
                {
                    // The new selection is the current checks minus the item being unchecked,
                    // matched by Key. If nothing remains, the placeholder returns.
                    StringBuilder sbSelectedMapName = new StringBuilder();

                    foreach (MajorProgramRiskAssociation mapProgram in this.lstMajorProgram.CheckedItems)
                    {
                        if (mapProgram.Key.Trim().ToUpper() != ((MajorProgramRiskAssociation)this.lstMajorProgram.Items[e.Index]).Key.Trim().ToUpper())
                        {
                            sbSelectedMapName.Append(mapProgram.Name + Constants.FloatieSeparator);
                            selectedMajorProgramList.Add(mapProgram);
                        }
                    }

                    if (!string.IsNullOrEmpty(sbSelectedMapName.ToString()))
                    {
                        this.txtMajorProgram.Text = sbSelectedMapName.ToString().TrimEnd(new char[] { Constants.FloatieSeparator });
                        this.txtMajorProgram.ForeColor = Color.Black;
                    }
                    else
                    {
                        this.txtMajorProgram.Text = ResourceHelper.GetString("DefaultAuditText");
                        this.txtMajorProgram.ForeColor = Color.DarkGray;
                    }
                }

                // Passing false keeps existing requirement text on rows that remain. Any other new
                // state leaves the selection empty, so the grid falls back to the placeholder row.
                FillGridwithMajorPrograms(selectedMajorProgramList, false);

                RequiredFieldValidation(false);
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        /// <summary>
        /// Clicking anywhere else in the form closes the program dropdown.
        /// </summary>
        private void control_Click(object sender, EventArgs e)
        {
            try
            {
                ResetMajorProgram();
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        /// <summary>
        /// Also wired to the summary text box. The program list is refreshed each time before it is
        /// shown or hidden.
        /// </summary>
        private void btnExpandCollapse_Click(object sender, EventArgs e)
        {
            try
            {
                PopulateMajorProgram();
                this.lstMajorProgram.Visible = !this.lstMajorProgram.Visible;
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        /// <summary>
        /// Shared by the four type boxes and the two test boxes.
        /// </summary>
        private void checkBox_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                // Fraud implies Significant: ticking Fraud ticks Significant and locks it.
                if (this.chkFraudRisk.Checked)
                {
                    this.chkSignificantRisk.Checked = true;
                    this.chkSignificantRisk.Enabled = false;
                }

                // Once Fraud is cleared, Significant is unlocked but stays ticked.
                if (!this.chkSignificantRisk.Enabled && this.chkSignificantRisk.Checked && !this.chkFraudRisk.Checked)
                {
                    this.chkSignificantRisk.Enabled = true;
                }

                RequiredFieldValidation(false);
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        /// <summary>
        /// Drops typed characters found in CommonFunctions.InvalidInputChar before they reach the
        /// box.
        /// </summary>
        private void txtName_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (CommonFunctions.InvalidInputChar.Contains(e.KeyChar))
            {
                e.Handled = true;
            }
        }

        /// <summary>
        /// Runs after the designer's txtBox_TextChanged handler on the same box.
        /// </summary>
        private void txtName_TextChanged(object sender, EventArgs e)
        {
            string enteredText = ((TextBox)sender).Text;
            // The placeholder is cleared only while typing. The text is then rewritten without
            // invalid characters, which also catches input that bypasses KeyPress, such as pasted
            // text.
            if (((TextBox)sender).Focused)
            {
                if (enteredText == ResourceHelper.GetString("DefaultText"))
                {
                    ((TextBox)sender).Clear();
                    enteredText = string.Empty;
                }

                ((TextBox)sender).ForeColor = Color.Black;
            }
            ((TextBox)sender).Text = CommonFunctions.RemoveInvalidInputChar(enteredText);
            RequiredFieldValidation(false);
        }

        #endregion event handlers

        private void pnlContainer_Paint(object sender, PaintEventArgs e)
        {

        }

        /// <summary>
        /// Lets the notice label grow in height while capping its width at the panel's client width
        /// minus its left offset, so the text wraps. For example, a width of 318 with left 3 gives
        /// a maximum of 315.
        /// </summary>
        private void pnlContainer_ClientSizeChanged(object sender, EventArgs e)
        {
            this.lblRequired.AutoSize = true;
            this.lblRequired.MaximumSize = new System.Drawing.Size(((Control)sender).ClientSize.Width - this.lblRequired.Left, 10000);
        }


    }
}
