/*
 * A dialog edits roll-forward settings for several selected workpaper rows at once and writes the
 * result back into those same DataRowView objects. On load it first derives flags from the rows
 * (whether any row forbids roll-forward edits, and whether the rows carry Excel extensions), then
 * sets each control from the first row: where every row agrees, the control shows that value;
 * where they disagree, radio groups are cleared and check boxes become indeterminate. OK copies
 * the control states back into every row, leaving fields alone whose group has no choice. A
 * TreeView supplied by the caller is borrowed as a drop-down picker for the tab location. It is
 * added to this form hidden and handed back, with its handlers detached, when the form closes.
 */
using System;
using System.Windows.Forms;
using System.Data;
using Galdalin.CommonLibrary;
using System.Collections;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.DXErrorProvider;
using Galdalin.CommonLibrary.Tracing;

namespace DorraVia
{
    /// <summary>
    /// Summary description for EditMultipleOptions.
    /// </summary>
    public partial class EditMultipleOptionsforKC : System.Windows.Forms.Form, System.Windows.Forms.IMessageFilter
    {
        /// <summary>
        /// Holds DataRowView items. Every check reads it and RefreshRowViwList writes into it.
        /// InitializeOtherOption indexes item 0, so an empty list ends in an exception that is
        /// caught and shown.
        /// </summary>
        private ArrayList m_RowViewList;
        /// <summary>
        /// The caller's tree. The constructor adds it to this form's Controls and the FormClosing
        /// handler removes it again.
        /// </summary>
        private TreeView m_TreeView;
        private string m_TemplateFilePath;
        /// <summary>
        /// Set by SetKCExcelWpState. It is true once an Excel-extension row is found and every row
        /// has that same extension, compared case-insensitively. When it is true, the responses and
        /// customization groups are hidden.
        /// </summary>
        private bool m_bIsALLKCExcelWorkpapers;
        /// <summary>
        /// True when at least one row's wpDotExt is one of the six Excel extensions.
        /// InitializeOtherOption uses it to choose between its two branches, and
        /// RdBtReplaceRFinLKCC_CheckedChanged checks it before enabling PanelCustomization.
        /// </summary>
        private bool m_bISKCExcelPresent;


        /// <summary>
        /// Cleared by SetRollForwardState as soon as one row's canSetRFOptions converts to false.
        /// It then disables the roll-forward groups.
        /// </summary>
        private bool m_canSetRFOptions = true;

        /// <summary>
        /// Read by PreFilterMessage, which starts F1 help only while this is true.
        /// </summary>
        public bool m_bEditOpen = true;

        /// <summary>
        /// Created in the constructor and used there for two label texts.
        /// </summary>
        public GaldalinResManager resourceMgr;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="pRowViwList">List of DataRowviews</param>
        /// <param name="pTabTreeView">TreeView</param>
        /// <param name="pTemplateFile">sTemplatefile</param>
        public EditMultipleOptionsforKC(ArrayList pRowViwList, TreeView pTabTreeView, string pTemplateFile)
        {
            m_RowViewList = pRowViwList;
            m_TemplateFilePath = pTemplateFile;

            InitializeComponent();
            // Called before the resource manager is created and before the two strings are read
            // below.
            GaldalinResManager.SetThreadCulture();
            resourceMgr = new GaldalinResManager("DorraVia.Helper.Resources.Resources", System.Reflection.Assembly.GetExecutingAssembly());

            // The borrowed tree stays hidden until buttonTreeView_Click toggles it. With Dock set
            // to None, the Left, Top, Width and Height values assigned there take effect instead
            // of being overridden by docking.
            m_TreeView = pTabTreeView;
            this.Controls.Add(m_TreeView);
            m_TreeView.Visible = false;
            m_TreeView.Scrollable = true;
            m_TreeView.Dock = DockStyle.None;

            // These handlers copy the chosen node into textBoxTab.
            // EditMultipleOptionsforKC_FormClosing unsubscribes them.
            m_TreeView.KeyUp += new KeyEventHandler(m_TreeView_KeyUp);
            m_TreeView.AfterSelect += new TreeViewEventHandler(m_TreeView_AfterSelect);

            this.labelCustomization.Text = resourceMgr.GetString("LABEL_CUSTOMIZATION_TEXT");
            this.ChkBxMergeRowCust.Text = resourceMgr.GetString("LABEL_MERGE_ROW_CUSTOMIZATION");
        }

        /// <summary>
        /// ReEvaluates the messages before they are dispatched on the recieving window procedure
        /// </summary>
        /// <param name="m">Message</param>
        /// <returns>Boolean based on key pressed</returns>

        public bool PreFilterMessage(ref Message m)
        {
            // Masking WParam with Keys.KeyCode keeps only the key-code bits before the comparison
            // with F1.
            Keys keyCode = (Keys)(int)m.WParam & Keys.KeyCode; //to ensure Control+F1 works
            // 0x100 is the Win32 WM_KEYDOWN message. Because the filter sees messages for the
            // whole application, the ActiveForm check limits help to times when this dialog is the
            // active form.
            if (m.Msg == 0x100 && keyCode == Keys.F1 && m_bEditOpen && EditMultipleOptionsforKC.ActiveForm == this)
            {
                //user clicked F1
                Galdalin.CommonLibrary.HTML5Help.Html5Help.GetHelpTopic(Galdalin.CommonLibrary.HTML5Help.Html5Help.GetMainHelpPath, 635);
            }
            // Returning false never consumes the message, so F1 and every other key still reach
            // their target control after help is opened.
            return false;
        }

        private void EditMultipleOptionsforKC_Load(object sender, System.EventArgs e)
        {
            // Registers this form as an application-wide message filter, so PreFilterMessage sees
            // messages from then on.
            System.Windows.Forms.Application.AddMessageFilter(this);
            try
            {
                // The two state methods set m_canSetRFOptions, m_bISKCExcelPresent and
                // m_bIsALLKCExcelWorkpapers. InitializeProperty reads all three, so they must run
                // first.
                SetRollForwardState();
                SetKCExcelWpState();
                InitializeProperty();

                // Replaces the designer resource text of the warning label with the message
                // resource.
                this.labelKCWarning.Text = DorraVia.Helper.Messages.MessageResources.Msg_KC_Workpaper_Interdependent_Warning;
            }
            catch (Exception f)
            {
                GaldalinTrace.WriteException(f);
                KtMessageBox.ShowError(f.Message);
            }
        }

        private void SetRollForwardState()
        {
            try
            {
                object objRF = null;
                // Reset first, so the flag ends false only if some row in the current list forbids
                // roll-forward edits.
                m_canSetRFOptions = true;

                foreach (DataRowView dr in this.m_RowViewList)
                {
                    objRF = dr["canSetRFOptions"];

                    // The first row whose value converts to false clears the flag. For rows true,
                    // false, true, the loop stops at the second row with the flag false.
                    if ((objRF != null) && (!Convert.ToBoolean(objRF)))
                    {
                        m_canSetRFOptions = false;
                        break; //no need to check anymore
                    }
                }
            }
            catch (Exception e)
            {
                GaldalinTrace.WriteException(e);
                KtMessageBox.ShowError(e.Message);
            }
        }

        /// <summary>
        /// Returns true when the rows disagree: at least one row's field text differs from pValue,
        /// ignoring case through ToUpper. A one-row list returns false, and so does an empty one,
        /// because the loop never runs. For rollForward texts "1", "1", "2" and pValue "1", it
        /// returns true at the third row. On an exception it shows the message and returns false.
        /// </summary>
        private bool CheckForChangeInOption(string pFieldName, string pValue)
        {
            try
            {
                //If only one rec is selected and we intialized the Option with that value.
                if (this.m_RowViewList.Count == 1)
                {
                    return false;
                }

                bool chkFlag = false;

                for (int i = 0; i < this.m_RowViewList.Count; i++)
                {
                    // Values are compared as strings, so numeric and boolean columns are matched
                    // by their text form.
                    if (((DataRowView)this.m_RowViewList[i]).Row[pFieldName].ToString().ToUpper() != pValue.ToUpper())
                    {
                        chkFlag = true;
                        break;
                    }
                }
                return chkFlag;
            }
            catch (Exception e)
            {
                GaldalinTrace.WriteException(e);
                KtMessageBox.ShowError(e.Message);
            }
            return false;
        }

        /// <summary>
        /// Works like CheckForChangeInOption, but skips rows whose wpDotExt is an Excel extension,
        /// so only non-Excel rows can make a field count as mixed. For rows .docx=1 and .xlsx=0
        /// with pValue "1", it returns false.
        /// </summary>
        private bool CheckForChangeInOptionWithExcel(string pFieldName, string pValue)
        {
            try
            {
                //If only one rec is selected and we intialized the Option with that value.
                if (this.m_RowViewList.Count == 1)
                {
                    return false;
                }
                DataRowView drv = null; ;
                bool chkExcelFlag = false;

                for (int i = 0; i < this.m_RowViewList.Count; i++)
                {
                    drv = (DataRowView)this.m_RowViewList[i];
                    string strTemp = drv["wpDotExt"].ToString();
                    // Excel extensions are matched case-insensitively, so ".XLSX" is also skipped.
                    if (string.Compare(strTemp, ".xls", true) != 0 && string.Compare(strTemp, ".xlt", true) != 0 &&
                        string.Compare(strTemp, ".xlsx", true) != 0 && string.Compare(strTemp, ".xltx", true) != 0 &&
                        string.Compare(strTemp, ".xltm", true) != 0 && string.Compare(strTemp, ".xlsm", true) != 0)
                    {
                        if (drv.Row[pFieldName].ToString().ToUpper() != pValue.ToUpper())
                        {
                            chkExcelFlag = true;
                            break;
                        }
                    }
                }
                return chkExcelFlag;
            }
            catch (Exception e)
            {
                GaldalinTrace.WriteException(e);
                KtMessageBox.ShowError(e.Message);
            }
            return false;
        }

        /// <summary>
        /// Wraps InitializeOtherOption in a second exception handler.
        /// </summary>
        private void InitializeProperty()
        {
            try
            {
                InitializeOtherOption();
            }
            catch (Exception e)
            {
                GaldalinTrace.WriteException(e);
                KtMessageBox.ShowError(e.Message);
            }
        }


        private void InitializeOtherOption()
        {
            try
            {
                // Row 0 is the reference. Each check compares the other rows against row 0's own
                // value, so "no change" means every row equals row 0.
                DataRowView rowView = (DataRowView)this.m_RowViewList[0];
                if (!m_bISKCExcelPresent)
                {
                    // No Excel rows: every group is loaded from all rows.
                    if (!CheckForChangeInOption("rollForward", rowView["rollForward"].ToString()))
                    {
                        // Any rollForward value other than RF_INCLUDE_IN_RF selects the replace
                        // option. Checking either radio fires its CheckedChanged handler, which
                        // clears or sets the four customization boxes. Those boxes are loaded
                        // further down, so their stored values overwrite what the handler did.
                        if (Convert.ToInt32(rowView["rollForward"]) == ConstValues.RF_INCLUDE_IN_RF)
                        {
                            this.RdBtIncludeRollforward.Checked = true;
                        }
                        else
                        {
                            this.RdBtReplaceRFinLKCC.Checked = true;
                        }
                    }
                    else
                    {
                        // With mixed values both radios stay clear. RefreshRowViwList then keeps
                        // iRF at -1 and leaves each row's rollForward as it was.
                        this.RdBtIncludeRollforward.Checked = false;
                        this.RdBtReplaceRFinLKCC.Checked = false;
                    }


                    if (!CheckForChangeInOption("responses", rowView["responses"].ToString()))
                    {
                        int RSP = Convert.ToInt32(rowView["responses"]);
                        // Any responses value other than RSP_USE_RFS and RSP_KP_ARSP selects
                        // reset.
                        if (RSP == ConstValues.RSP_USE_RFS)
                        {
                            this.RdBtUseResRFSet.Checked = true;
                        }
                        else if (RSP == ConstValues.RSP_KP_ARSP)
                        {
                            this.RdBtKeepARes.Checked = true;
                        }
                        else
                        {
                            this.RdBtResetAllRes.Checked = true;
                        }
                    }
                    else
                    {
                        // Mixed responses leave all three radios clear, so the rows' responses
                        // values are not rewritten on OK.
                        this.RdBtUseResRFSet.Checked = false;
                        this.RdBtKeepARes.Checked = false;
                        this.RdBtResetAllRes.Checked = false;
                    }

                    if (!m_canSetRFOptions)
                    {
                        this.panel1.Enabled = false;
                        this.label7.Enabled = false;
                        this.PanelResponses.Enabled = false;
                        this.PanelCustomization.Enabled = false;

                        this.labelReponses.Enabled = false;
                        this.labelCustomization.Enabled = false;
                        this.RdBtResetAllRes.Checked = false;
                        this.RdBtUseResRFSet.Checked = false;
                        this.RdBtKeepARes.Checked = false;
                        this.ChkBxKeepAuditPrgs.Checked = false;
                        this.ChkBxKeepCustPrgs.Checked = false;
                        this.ChkBxKeepModPrgs.Checked = false;
                        this.ChkBxMergeRowCust.Checked = false;
                    }

                    // A boolean true in this column has the text "True". Only that value disables
                    // the responses group.
                    if (rowView["disableResponses"].ToString() == "True")
                    {
                        this.labelReponses.Enabled = false;
                        this.PanelResponses.Enabled = false;
                    }

                    if (!CheckForChangeInOption("MergeRowCustomizations", rowView["MergeRowCustomizations"].ToString()))
                    {
                        if (Convert.ToInt32(rowView["MergeRowCustomizations"]) == 0)
                        {
                            this.ChkBxMergeRowCust.Checked = false;
                        }
                        else
                        {
                            this.ChkBxMergeRowCust.Checked = true;
                        }
                    }
                    else
                    {
                        // Indeterminate marks a value that differs across rows.
                        ChkBxMergeRowCust.CheckState = CheckState.Indeterminate;
                    }

                    // Setting this box fires ChkBxKeepAuditPrgs_CheckedChanged, which enables
                    // ChkBxKeepModPrgs or disables and clears it. ChkBxKeepModPrgs is loaded after
                    // this, so its stored value is the one that remains.
                    if (!CheckForChangeInOption("KeepProgramSteps", rowView["KeepProgramSteps"].ToString()))
                    {
                        if (Convert.ToInt32(rowView["KeepProgramSteps"]) == 0)
                        {
                            this.ChkBxKeepAuditPrgs.Checked = false;
                        }
                        else
                        {
                            ChkBxKeepAuditPrgs.Checked = true;
                        }
                    }
                    else
                    {
                        ChkBxKeepAuditPrgs.CheckState = CheckState.Indeterminate;
                    }

                    if (!CheckForChangeInOption("KeepCustomProgramSteps", rowView["KeepCustomProgramSteps"].ToString()))
                    {
                        if (Convert.ToInt32(rowView["KeepCustomProgramSteps"]) == 0)
                        {
                            this.ChkBxKeepCustPrgs.Checked = false;
                        }
                        else
                        {
                            ChkBxKeepCustPrgs.Checked = true;
                        }
                    }
                    else
                    {
                        ChkBxKeepCustPrgs.CheckState = CheckState.Indeterminate;
                    }
                    if (!CheckForChangeInOption("KeepModifiedProgramSteps", rowView["KeepModifiedProgramSteps"].ToString()))
                    {
                        if (Convert.ToInt32(rowView["KeepModifiedProgramSteps"]) == 0)
                        {
                            this.ChkBxKeepModPrgs.Checked = false;
                        }
                        else
                        {
                            ChkBxKeepModPrgs.Checked = true;
                        }
                    }
                    else
                    {
                        ChkBxKeepModPrgs.CheckState = CheckState.Indeterminate;
                    }
                    // The tab text is copied only when every row has the same tabLocation. The
                    // GUID goes into Tag only when tabGUID also agrees, so Tag stays unset when
                    // the locations match but the GUIDs differ.
                    if (!CheckForChangeInOption("tabLocation", rowView["tabLocation"].ToString()))
                    {
                        this.textBoxTab.Text = rowView["tabLocation"] == null ? string.Empty : rowView["tabLocation"].ToString();
                        if (!CheckForChangeInOption("tabGUID", rowView["tabGUID"].ToString()))
                        {
                            this.textBoxTab.Tag = rowView["tabGUID"] == null ? string.Empty : rowView["tabGUID"].ToString();
                        }
                    }
                }
                else  //KC excel present in the filtered document.
                {
                    // At least one Excel row: the tab and roll-forward choice are loaded for all
                    // rows, and the remaining groups depend on the mix below.
                    if (!CheckForChangeInOption("tabLocation", rowView["tabLocation"].ToString()))
                    {
                        this.textBoxTab.Text = rowView["tabLocation"] == null ? string.Empty : rowView["tabLocation"].ToString();
                        if (!CheckForChangeInOption("tabGUID", rowView["tabGUID"].ToString()))
                        {
                            this.textBoxTab.Tag = rowView["tabGUID"] == null ? string.Empty : rowView["tabGUID"].ToString();
                        }
                    }

                    if (!CheckForChangeInOption("rollForward", rowView["rollForward"].ToString()))
                    {
                        if (Convert.ToInt32(rowView["rollForward"]) == ConstValues.RF_INCLUDE_IN_RF)
                        {
                            this.RdBtIncludeRollforward.Checked = true;
                        }
                        else
                        {
                            this.RdBtReplaceRFinLKCC.Checked = true;
                        }
                    }
                    else
                    {
                        this.RdBtIncludeRollforward.Checked = false;
                        this.RdBtReplaceRFinLKCC.Checked = false;
                    }

                    // Here only the workpapers group is disabled. The response and customization
                    // groups are handled by the branches below.
                    if (!m_canSetRFOptions)
                    {
                        this.panel1.Enabled = false;
                        this.label7.Enabled = false;

                    }

                    // When every row is Excel, no response radio is set, so iRSP stays -1 on OK.
                    // The customization fields are skipped for Excel rows anyway, which leaves
                    // responses and customization untouched in every row.
                    if (m_bIsALLKCExcelWorkpapers) //KC with all Excel workpapers
                    {
                        this.PanelResponses.Hide();
                        this.PanelCustomization.Hide();
                        labelReponses.Hide();
                        labelCustomization.Hide();
                        this.RdBtResetAllRes.Hide();
                        this.RdBtUseResRFSet.Hide();
                        this.RdBtKeepARes.Hide();
                        ChkBxKeepAuditPrgs.Hide();
                        ChkBxKeepCustPrgs.Hide();
                        ChkBxKeepModPrgs.Hide();
                        ChkBxMergeRowCust.Hide();
                    }
                    else //KC with mix of KC Excel and non-excel workpapers 
                    {
                        // When the replace radio is checked, this block is skipped. The groups
                        // keep the state RdBtReplaceRFinLKCC_CheckedChanged gave them: enabled,
                        // with all four boxes checked.
                        if (!this.RdBtReplaceRFinLKCC.Checked)
                        {
                            this.PanelResponses.Enabled = false;
                            this.PanelCustomization.Enabled = false;
                            labelReponses.Enabled = false;
                            labelCustomization.Enabled = false;

                            // The Excel-aware check ignores Excel rows, so an Excel row's response
                            // value never makes the group look mixed.
                            if (!CheckForChangeInOptionWithExcel("responses", rowView["responses"].ToString()))
                            {
                                int RSP = Convert.ToInt32(rowView["responses"]);
                                if (RSP == ConstValues.RSP_USE_RFS)
                                {
                                    this.RdBtUseResRFSet.Checked = true;
                                }
                                else if (RSP == ConstValues.RSP_KP_ARSP)
                                {
                                    this.RdBtKeepARes.Checked = true;
                                }
                                else
                                {
                                    this.RdBtResetAllRes.Checked = true;
                                }
                            }
                            else
                            {
                                this.RdBtUseResRFSet.Checked = false;
                                this.RdBtKeepARes.Checked = false;
                                this.RdBtResetAllRes.Checked = false;
                            }

                            if (!CheckForChangeInOptionWithExcel("MergeRowCustomizations", rowView["MergeRowCustomizations"].ToString()))
                            {
                                if (Convert.ToInt32(rowView["MergeRowCustomizations"]) == 0)
                                {
                                    this.ChkBxMergeRowCust.Checked = false;
                                }
                                else
                                {
                                    this.ChkBxMergeRowCust.Checked = true;
                                }
                            }
                            else
                            {
                                ChkBxMergeRowCust.CheckState = CheckState.Indeterminate;
                            }

                            if (!CheckForChangeInOptionWithExcel("KeepProgramSteps", rowView["KeepProgramSteps"].ToString()))
                            {
                                if (Convert.ToInt32(rowView["KeepProgramSteps"]) == 0)
                                {
                                    this.ChkBxKeepAuditPrgs.Checked = false;
                                }
                                else
                                {
                                    ChkBxKeepAuditPrgs.Checked = true;
                                }
                            }
                            else
                            {
                                ChkBxKeepAuditPrgs.CheckState = CheckState.Indeterminate;
                            }

                            if (!CheckForChangeInOptionWithExcel("KeepCustomProgramSteps", rowView["KeepCustomProgramSteps"].ToString()))
                            {
                                if (Convert.ToInt32(rowView["KeepCustomProgramSteps"]) == 0)
                                {
                                    this.ChkBxKeepCustPrgs.Checked = false;
                                }
                                else
                                {
                                    ChkBxKeepCustPrgs.Checked = true;
                                }
                            }
                            else
                            {
                                ChkBxKeepCustPrgs.CheckState = CheckState.Indeterminate;
                            }
                            if (!CheckForChangeInOptionWithExcel("KeepModifiedProgramSteps", rowView["KeepModifiedProgramSteps"].ToString()))
                            {
                                if (Convert.ToInt32(rowView["KeepModifiedProgramSteps"]) == 0)
                                {
                                    this.ChkBxKeepModPrgs.Checked = false;
                                }
                                else
                                {
                                    ChkBxKeepModPrgs.Checked = true;
                                }
                            }
                            else
                            {
                                ChkBxKeepModPrgs.CheckState = CheckState.Indeterminate;
                            }
                        }
                    }
                }

            }
            catch (Exception e)
            {
                GaldalinTrace.WriteException(e);
                KtMessageBox.ShowError(e.Message);
            }
        }

        #region UIEvents

        private void OKbutton_Click(object sender, System.EventArgs e)
        {
            try
            {
                // Write-back runs before DialogResult is set. RefreshRowViwList catches its own
                // exceptions, so the dialog still closes with OK if writing fails part-way.
                this.RefreshRowViwList();
                this.DialogResult = DialogResult.OK;
                Close();
            }
            catch (Exception f)
            {
                GaldalinTrace.WriteException(f);
                KtMessageBox.ShowError(f.Message);
            }
        }

        private void Cancelbutton_Click(object sender, System.EventArgs e)
        {
            try
            {
                // Cancel never calls RefreshRowViwList, so the rows keep their values.
                this.DialogResult = DialogResult.Cancel;
                Close();
            }
            catch (Exception f)
            {
                GaldalinTrace.WriteException(f);
                KtMessageBox.ShowError(f.Message);
                // Close is tried again after a failure, so the dialog still ends.
                Close();
            }
        }

        private void Helpbutton_Click(object sender, System.EventArgs e)
        {
            try
            {
                // Help errors are only traced, with no message box.
                Galdalin.CommonLibrary.HTML5Help.Html5Help.GetHelpTopic(Galdalin.CommonLibrary.HTML5Help.Html5Help.GetMainHelpPath, 653);
            }
            catch (Exception f)
            {
                GaldalinTrace.WriteException(f);
            }
        }

        private void EditMultipleOptionsforKC_MouseClick(object sender, System.Windows.Forms.MouseEventArgs e)
        {
        }

        #endregion

        private void EditMultipleOptionsforKC_FormClosing(object sender, System.Windows.Forms.FormClosingEventArgs e)
        {
            try
            {
                //remove tree view before closing edit form so it is still avail when form is visible
                this.Controls.Remove(m_TreeView);
                m_TreeView.SendToBack();
                m_TreeView.Visible = true;
                m_TreeView.Scrollable = false;
                // Removing a new delegate for the same method and target matches the earlier
                // subscription by delegate equality. After this, the tree no longer calls into
                // this form.
                m_TreeView.KeyUp -= new KeyEventHandler(m_TreeView_KeyUp);
                m_TreeView.AfterSelect -= new TreeViewEventHandler(m_TreeView_AfterSelect);
            }
            catch (Exception f)
            {
                GaldalinTrace.WriteException(f);
                KtMessageBox.ShowError(f.Message);
            }
        }

        private void RdBtIncludeRollforward_CheckedChanged(object sender, EventArgs e)
        {
            // Reacts only when this radio becomes checked. Clearing all four boxes means OK writes
            // false into the customization fields of non-Excel rows.
            if (this.RdBtIncludeRollforward.Checked)
            {
                this.PanelCustomization.Enabled = false;
                this.ChkBxKeepAuditPrgs.Checked = false;
                this.ChkBxMergeRowCust.Checked = false;
                this.ChkBxKeepCustPrgs.Checked = false;
                this.ChkBxKeepModPrgs.Checked = false;
            }
        }

        private void RdBtReplaceRFinLKCC_CheckedChanged(object sender, EventArgs e)
        {
            // Runs on both check and uncheck. Without Excel rows it enables the customization
            // panel either way.
            if (!m_bISKCExcelPresent)
            {
                this.PanelCustomization.Enabled = true;
            }

            if (this.RdBtReplaceRFinLKCC.Checked)
            {
                // Setting CheckState to Checked clears any Indeterminate state from a mixed load,
                // so every box becomes plainly checked.
                this.ChkBxKeepAuditPrgs.CheckState = CheckState.Checked;
                this.ChkBxMergeRowCust.CheckState = CheckState.Checked;
                this.ChkBxKeepCustPrgs.CheckState = CheckState.Checked;
                this.ChkBxKeepModPrgs.CheckState = CheckState.Checked;

                this.ChkBxKeepAuditPrgs.Checked = true;
                this.ChkBxMergeRowCust.Checked = true;
                this.ChkBxKeepCustPrgs.Checked = true;
                this.ChkBxKeepModPrgs.Checked = true;

                // Choosing replace re-enables every group and box, including ones
                // InitializeOtherOption disabled for the Excel mix.
                this.PanelResponses.Enabled = true;
                this.PanelCustomization.Enabled = true;
                this.labelReponses.Enabled = true;
                this.labelCustomization.Enabled = true;
                this.ChkBxKeepAuditPrgs.Enabled = true;
                this.ChkBxMergeRowCust.Enabled = true;
                this.ChkBxKeepCustPrgs.Enabled = true;
                this.ChkBxKeepModPrgs.Enabled = true;
            }
        }

        #region Supporting Methods

        /// <summary>
        /// Write the data back to the RowView
        /// </summary>
        private void RefreshRowViwList()
        {
            try
            {
                // -1 means no radio is chosen in that group. That row field is then left
                // unchanged. For example, with Include checked and no response radio chosen, every
                // row gets rollForward = RF_INCLUDE_IN_RF and keeps its own responses.
                int iRF = -1;
                int iRSP = -1;

                foreach (DataRowView drw in this.m_RowViewList)
                {
                    if (this.RdBtIncludeRollforward.Checked)
                    {
                        iRF = ConstValues.RF_INCLUDE_IN_RF;
                    }
                    else if (this.RdBtReplaceRFinLKCC.Checked)
                    {
                        iRF = ConstValues.RF_REPLACE_WITH_LKCC;
                    }

                    if (this.RdBtUseResRFSet.Checked)
                    {
                        iRSP = ConstValues.RSP_USE_RFS;
                    }
                    else if (this.RdBtKeepARes.Checked)
                    {
                        iRSP = ConstValues.RSP_KP_ARSP;
                    }
                    else if (this.RdBtResetAllRes.Checked)
                    {
                        iRSP = ConstValues.RSP_RST_ARSP;
                    }

                    if (iRF != -1)
                    {
                        drw["rollForward"] = iRF;
                    }

                    if (iRSP != -1)
                    {
                        drw["responses"] = iRSP;
                    }

                    // The customization fields are written only for rows whose extension is not
                    // one of the six Excel ones.
                    string strTemp = drw["wpDotExt"].ToString();
                    if (string.Compare(strTemp, ".xls", true) != 0 && string.Compare(strTemp, ".xlt", true) != 0 &&
                        string.Compare(strTemp, ".xlsx", true) != 0 && string.Compare(strTemp, ".xltx", true) != 0 &&
                        string.Compare(strTemp, ".xltm", true) != 0 && string.Compare(strTemp, ".xlsm", true) != 0)
                    {
                        // A CheckBox reports Checked as true for both the Checked and
                        // Indeterminate states. A box left indeterminate after a mixed load
                        // therefore writes true to every non-Excel row.
                        drw["MergeRowCustomizations"] = ChkBxMergeRowCust.Checked;
                        drw["KeepProgramSteps"] = ChkBxKeepAuditPrgs.Checked;
                        drw["KeepCustomProgramSteps"] = ChkBxKeepCustPrgs.Checked;
                        drw["KeepModifiedProgramSteps"] = ChkBxKeepModPrgs.Checked;
                    }
                    // Empty text, as after a mixed-location load, leaves tabLocation and tabGUID
                    // alone.
                    if (this.textBoxTab.Text.Trim() != string.Empty)
                    {
                        drw["tabLocation"] = this.textBoxTab.Text;
                        // When the locations matched but the GUIDs did not, Tag is still null. In
                        // that case only tabLocation is written.
                        if (this.textBoxTab.Tag != null)
                        {
                            drw["tabGUID"] = this.textBoxTab.Tag.ToString();
                        }
                    }
                }
            }
            catch (Exception e)
            {
                GaldalinTrace.WriteException(e);
                KtMessageBox.ShowError(e.Message);
            }
        }
        #endregion

        private void ChkBxKeepAuditPrgs_CheckedChanged(object sender, EventArgs e)
        {
            // The modified-steps option depends on audit programs. Indeterminate counts as
            // checked, so it enables the option too. Unchecking disables and clears it, and OK
            // then writes false for it.
            if (ChkBxKeepAuditPrgs.Checked == true)
            {
                ChkBxKeepModPrgs.Enabled = true;
            }
            else
            {
                ChkBxKeepModPrgs.Enabled = false;
                ChkBxKeepModPrgs.Checked = false;
            }
        }

        private void buttonTreeView_Click(object sender, System.EventArgs e)
        {
            try
            {
                //show tree view
                if (this.m_TreeView.Visible)
                {
                    this.m_TreeView.Visible = false;
                }
                else
                {
                    this.m_TreeView.Visible = true;
                }
                // The tree and textBoxTab both sit directly in this form's Controls, so their
                // coordinates share one space. The tree opens just below the box, at the box's
                // width of 170.
                this.m_TreeView.Left = this.textBoxTab.Left;
                this.m_TreeView.Top = textBoxTab.Top + textBoxTab.Height;
                // Brought to the front so it draws over the labels and panels it overlaps.
                m_TreeView.BringToFront();
                this.m_TreeView.Width = 170;
                this.m_TreeView.Height = 100;
                this.m_TreeView.Scrollable = true;

                //highlight the treenode and set it to selected node
                if ((this.textBoxTab.Tag == null) || this.textBoxTab.Tag.ToString() == string.Empty)
                {
                    this.m_TreeView.SelectedNode = null;
                    return;
                }
                // Tag holds a GUID string. A value that is not a GUID throws FormatException,
                // which is caught and shown below.
                Guid guidTab = new Guid(this.textBoxTab.Tag.ToString());
                // Searches the whole tree recursively. The loop after it checks only the top-level
                // nodes.
                this.SelectTreeNode(this.m_TreeView.Nodes, guidTab);
                foreach (TreeNode tn in this.m_TreeView.Nodes)
                {
                    // Node Tags are compared as Guid objects. Guid.CompareTo(object) returns 1 for
                    // a null Tag and throws ArgumentException for a non-Guid Tag, which the catch
                    // handles.
                    if (guidTab.CompareTo(tn.Tag) == 0)
                    {
                        this.m_TreeView.SelectedNode = tn;
                        break;
                    }
                }
                // Gives the tree focus, so arrow keys and Enter reach it and m_TreeView_KeyUp can
                // commit the choice.
                this.m_TreeView.Select();
            }
            catch (Exception f)
            {
                GaldalinTrace.WriteException(f);
                KtMessageBox.ShowError(f.Message);
            }
        }

        /// <summary>
        /// Select a tree node so it is highlighted when tree is opened
        /// </summary>
        /// <param name="nodesParent">this.m_TreeView.Nodes</param>
        /// <param name="guidTab">guidTab</param>
        private bool SelectTreeNode(TreeNodeCollection nodesParent, Guid guidTab)
        {
            // A depth-first, parent-first search. The first matching node becomes SelectedNode,
            // and true is passed back up through each recursion level to stop the remaining loops.
            // It returns false when no node matches or an exception occurs.
            try
            {
                foreach (TreeNode tn in nodesParent)
                {
                    if (guidTab.CompareTo(tn.Tag) == 0)
                    {
                        this.m_TreeView.SelectedNode = tn;
                        return true;
                    }
                    else if (tn.Nodes != null)
                    {
                        if (this.SelectTreeNode(tn.Nodes, guidTab))
                        {
                            return true;
                        }
                    }
                }
            }
            catch (Exception f)
            {
                GaldalinTrace.WriteException(f);
                KtMessageBox.ShowError(f.Message);
            }
            return false;
        }

        /// <summary>
        /// Save selected tree node when enter key pressed
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">e</param>
        private void m_TreeView_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            try
            {
                // Only Enter with a selected node commits. Because the node's Tag is parsed as a
                // GUID, a Tag whose text is not a GUID throws and is caught.
                if (e.KeyCode == Keys.Return && this.m_TreeView.SelectedNode != null)
                {
                    Guid guidTab = new Guid(this.m_TreeView.SelectedNode.Tag.ToString());
                    this.textBoxTab.Text = this.m_TreeView.SelectedNode.Text;
                    // "B" is the brace-wrapped GUID format. The Guid constructor accepts it, so
                    // buttonTreeView_Click can parse the stored Tag again.
                    this.textBoxTab.Tag = guidTab.ToString("B");
                }
                // Any key release hides the tree, not only Enter.
                if (this.m_TreeView.Visible)
                {
                    this.m_TreeView.Visible = false;
                }
            }
            catch (Exception f)
            {
                GaldalinTrace.WriteException(f);
                KtMessageBox.ShowError(f.Message);
            }
        }

        /// <summary>
        /// Save selected node in tree when clicked
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">e</param>
        private void m_TreeView_AfterSelect(object sender, System.Windows.Forms.TreeViewEventArgs e)
        {
            try
            {
                // Only mouse selections commit. Selections made in code, such as SelectedNode
                // assignments in buttonTreeView_Click, do not report ByMouse, so they do not
                // overwrite the text box.
                if ((e.Action == TreeViewAction.ByMouse) && this.m_TreeView.SelectedNode != null)
                {
                    Guid guidTab = new Guid(this.m_TreeView.SelectedNode.Tag.ToString());
                    this.textBoxTab.Text = this.m_TreeView.SelectedNode.Text;
                    this.textBoxTab.Tag = guidTab.ToString("B");
                    if (this.m_TreeView.Visible)
                    {
                        this.m_TreeView.Visible = false;
                    }
                }
            }
            catch (Exception f)
            {
                GaldalinTrace.WriteException(f);
                KtMessageBox.ShowError(f.Message);
            }
        }

        private void SetKCExcelWpState()
        {
            try
            {
                // Both flags are reset so they describe only the current list.
                m_bISKCExcelPresent = false;
                m_bIsALLKCExcelWorkpapers = false;

                foreach (DataRowView drw in this.m_RowViewList)
                {
                    string strTemp = drw["wpDotExt"].ToString();
                    if (string.Compare(strTemp, ".xls", true) == 0 || string.Compare(strTemp, ".xlt", true) == 0 ||
                        string.Compare(strTemp, ".xlsx", true) == 0 || string.Compare(strTemp, ".xltx", true) == 0 ||
                        string.Compare(strTemp, ".xltm", true) == 0 || string.Compare(strTemp, ".xlsm", true) == 0)
                    {
                        m_bISKCExcelPresent = true;
                        // Compares every row's extension with this Excel row's. For rows .xlsx and
                        // .docx, the first row sets present, the check finds .docx differs, and
                        // the loop goes on with all still false. A single .xls row returns no
                        // change, so all becomes true.
                        if (!CheckForChangeInOption("wpDotExt", drw["wpDotExt"].ToString()))
                        {
                            m_bIsALLKCExcelWorkpapers = true;
                            break;
                        }
                    }
                }                
            }
            catch (Exception e)
            {
                GaldalinTrace.WriteException(e);
                KtMessageBox.ShowError(e.Message);
            }  
        }

        private void textBoxTab_MouseClick(object sender, MouseEventArgs e)
        {
            try
            {
                // Clicking the read-only box goes through buttonTreeView_Click, so it toggles the
                // same drop-down.
                this.buttonTreeView.PerformClick();
            }
            catch (Exception f)
            {
                GaldalinTrace.WriteException(f);
                KtMessageBox.ShowError(f.Message);
            }
        }

        private void Control_Click(object sender, System.EventArgs e)
        {
            try
            {
                // The designer wires this to the labels, panels, many option controls and the form
                // itself, so a click on those closes an open drop-down.
                if (this.m_TreeView.Visible)
                {
                    this.m_TreeView.Visible = false;
                }
            }
            catch (Exception f)
            {
                GaldalinTrace.WriteException(f);
                KtMessageBox.ShowError(f.Message);
            }
        }
    }
}
