/*
 * Edits a set of options for one or more grid rows (roll-forward choice, replacement file, keep
 * answers, keep comments, merge, overwrite and tab location) and writes the choices back into the
 * DataRowView objects it was given. On Load, a series of Set* scans looks at every row and folds
 * it into restriction flags. InitializeProperty then fills the controls from the first row, but
 * only where every row agrees. ResizeFormBasedOnKTWp uses those same flags to hide, move or
 * disable controls, and the starting checkbox states are recorded last. OK validates the input and
 * copies the choices into every row; Cancel leaves the rows untouched. The caller's TreeView is
 * borrowed as a tab drop-down: it is attached in the constructor and handed back in FormClosing
 * with its handlers removed.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using Galdalin.CommonLibrary.Tracing;
using Galdalin.CommonLibrary;
using System.IO;
using DorraVia.Helper.Resources;
using DorraVia.Helper.Messages;
using Galdalin.CommonLibrary.HTML5Help;
using Galdalin.Engagement.DataAccess;

namespace DorraVia
{
    public partial class EditMutipleOptions : System.Windows.Forms.Form, System.Windows.Forms.IMessageFilter
    {
        #region private members

        /// <summary>
        /// Rows being edited. Index 0 is the reference row that every other row is compared
        /// against, and all rows are written by RefreshRowViwList when OK is pressed.
        /// </summary>
        ArrayList m_RowViewList;
        /// <summary>
        /// Tree supplied by the caller. It is added to this form's Controls in the constructor and
        /// removed again in FormClosing, so it is only borrowed while the dialog is open.
        /// </summary>
        private TreeView m_TreeView = null;
        /// <summary>
        /// Used as the starting folder for Browse, but only when every row is in ONLYKT mode.
        /// </summary>
        string m_TemplateFilePath;
        /// <summary>
        /// Set by SetKTExcelWpState when any Standard-type row has an Excel extension. While it is
        /// true, panelKT is kept disabled even when a radio handler would otherwise enable it.
        /// </summary>
        bool m_bIsKTExcelWorkpaper = false;
        /// <summary>
        /// True when any row has disableDoNotIncludeInRF set. The Not-Include radio is then neither
        /// preselected nor enabled.
        /// </summary>
        bool m_NoteForNextPeriod = false;
        /// <summary>
        /// Decided by SetDisplayMode. It drives which controls are hidden, which help topic is
        /// opened, and whether the KT checkboxes are loaded.
        /// </summary>
        private DisplayColumnMode m_DisplayMode = DisplayColumnMode.NONE;
        /// <summary>
        /// Cleared when any row disables overwrite or has one of the types listed in
        /// SetOverwriteState. When it is false, the Overwrite checkbox is neither filled nor
        /// enabled.
        /// </summary>
        private bool m_OverwriteEnableState = true;
        /// <summary>
        /// Starts true and becomes false once a scanned row has overwrite false. It becomes the
        /// Overwrite checkbox's initial value.
        /// </summary>
        private bool m_AllSelectedItemsOverwriteSet = true;
        /// <summary>
        /// Cleared when any row is a URL, External, QB or Form type. When it is false, the
        /// file-replace and placeholder choices are disabled and the file name is not loaded.
        /// </summary>
        private bool m_ManualReportPlaceholderType = true;
        /// <summary>
        /// Cleared when any row forbids roll-forward changes or is a PBC or Linked type. When it is
        /// false, the whole roll-forward panel is disabled and no radio is preselected.
        /// </summary>
        private bool m_canSetRFOptions = true;
        /// <summary>
        /// Cleared when any row has canSetKeepAnswerCommentOptions false. The keep-answers and
        /// keep-comments boxes are then neither loaded nor enabled.
        /// </summary>
        private bool m_AccessKeepCommentsAnswer = true;
        /// <summary>
        /// Cleared when any row has disableTabSelection set. It also decides what the tree button
        /// reverts to when Overwrite is unchecked.
        /// </summary>
        private bool m_TabEnableState = true;
        /// <summary>
        /// Snapshots of the four checkboxes, taken at the end of Load. A checkbox's value is
        /// written to the rows only if the user changed it away from its snapshot.
        /// </summary>
        private bool m_InitKeepAns = false;
        private bool m_InitKeepComment = false;
        private bool m_InitMerge = false;
        private bool m_InitOverwrite = false;
        /// <summary>
        /// Built in Load from Application.StartupPath plus a trailing backslash and a file name.
        /// </summary>
        private string m_strHelpFilePath = string.Empty;
        /// <summary>
        /// Public switch read by PreFilterMessage. F1 opens help only while it is true.
        /// </summary>
        public bool m_bEditOpen = true;
        #endregion

        #region constructor
        /// <summary>
        /// The rows are stored before InitializeComponent, but the tree can only be attached after
        /// it, once this form's control collection is set up. SetCaptionText runs last so that
        /// resource captions replace the designer's blank or placeholder texts.
        /// </summary>
        public EditMutipleOptions(ArrayList pRowViwList, TreeView pTabTreeView, string pTemplateFile)
        {
            m_RowViewList = pRowViwList;
            m_TemplateFilePath = pTemplateFile;
            InitializeComponent();
            m_TreeView = pTabTreeView;
            // The tree starts hidden and undocked, and it is positioned under textBoxTab each time
            // buttonTreeView is clicked.
            this.Controls.Add(m_TreeView);
            m_TreeView.Visible = false;
            m_TreeView.Scrollable = true;
            m_TreeView.Dock = DockStyle.None;
            // These two handlers are removed again in FormClosing. Without that, the caller's tree
            // would keep calling into this form after it closes.
            m_TreeView.KeyUp += new KeyEventHandler(m_TreeView_KeyUp);
            m_TreeView.AfterSelect += new TreeViewEventHandler(m_TreeView_AfterSelect);
            SetCaptionText();
        }
        #endregion

        #region Public Method
        /// <summary>
        /// IMessageFilter hook. Once Load registers it, it sees every message queued on the
        /// application thread, not just this form's messages.
        /// </summary>
        public bool PreFilterMessage(ref System.Windows.Forms.Message m)
        {
            // The low 16 bits of WParam carry the virtual-key code of a key message.
            System.Windows.Forms.Keys keyPressed = (System.Windows.Forms.Keys)((int)(long)m.WParam & 0xFFFF);
            // 0x0100 is WM_KEYDOWN. The ActiveForm test stops F1 pressed in another window of the
            // application from opening this dialog's help.
            if (m.Msg == 0x0100 && keyPressed == System.Windows.Forms.Keys.F1 && m_bEditOpen &&
                (object)System.Windows.Forms.Form.ActiveForm == this)
            {
                // Opens the same topic that the Help button uses outside ONLYKT mode.
                Html5Help.GetHelpTopic(Html5Help.GetMainHelpPath, 635);    
            }
            // Returning false never swallows a message: F1 and every other key still reach their
            // normal handlers.
            return false;
        }
        #endregion

        #region private method

        /// <summary>
        /// The KT checkboxes are loaded only when every row is a KT row. This depends on
        /// m_DisplayMode having already been set by SetDisplayMode during Load.
        /// </summary>
        private void InitializeProperty()
        {
            try
            {
                InitializeOtherOption();
                if (m_DisplayMode == DisplayColumnMode.ONLYKT)
                    InitializeKTOption();
            }
            catch (Exception exp)
            {
                GaldalinTrace.WriteException(exp);
                KtMessageBox.ShowError(exp.Message);
            }
        }

        /// <summary>
        /// Fills the roll-forward, file, overwrite and tab controls from the first row. A field is
        /// shown only when CheckForChangeInOption finds every other row holding the same value,
        /// ignoring case. An empty row list makes the index below throw; the catch logs it and
        /// shows the message.
        /// </summary>
        private void InitializeOtherOption()
        {
            try
            {
                DataRowView dataRowView = (DataRowView)m_RowViewList[0];
                if (m_canSetRFOptions)
                {
                    // With a single row CheckForChangeInOption returns false, so the value is
                    // always used. With several rows, a radio is still preselected only in the
                    // single-row branch below.
                    if (!CheckForChangeInOption("rollForward", dataRowView["rollForward"].ToString()))
                    {
                        int rollForwad = Convert.ToInt32(dataRowView["rollForward"]);
                        // With several rows no visible radio is checked, so the hidden rdbTemp,
                        // which the designer checks, stays selected. RefreshRowViwList then sees
                        // -1 and leaves each row's rollForward value alone.
                        if (m_RowViewList.Count <= 1)
                        {
                            // Order matters. Not-Include is skipped when a row forbids it, and the
                            // replace-in-RF value maps to the file radio only when file
                            // replacement is allowed. A value matching none of the branches leaves
                            // the hidden rdbTemp selected.
                            if (!m_NoteForNextPeriod && rollForwad == ConstValues.RF_DO_NOT_RF)
                                radioButtonRFNotInclude.Checked = true;
                            else if (rollForwad == ConstValues.RF_INCLUDE_IN_RF)
                                radioButtonRFInclude.Checked = true;
                            else if (m_ManualReportPlaceholderType && rollForwad == ConstValues.RF_REPLACE_IN_RF)
                                radioButtonRFWithFile.Checked = true;
                            else if (rollForwad == ConstValues.RF_REPLACE_WITH_PLACEHOLDER)
                                radioButtonRFReplacePlaceHld.Checked = true;
                            else if (rollForwad == ConstValues.RF_REPLACE_WITH_KT)
                                radioButtonRFKTTemplate.Checked = true;
                        }
                    }
                }
                //Replace RFfile with
                if (m_ManualReportPlaceholderType && !CheckForChangeInOption("replaceFileWith", dataRowView["replaceFileWith"].ToString()))
                    textBoxFileName.Text = dataRowView["replaceFileWith"] == null ? string.Empty : dataRowView["replaceFileWith"].ToString();
                //Overwrite
                if (m_OverwriteEnableState)
                    checkBoxOverwrite.Checked = m_AllSelectedItemsOverwriteSet;
                //Tab Location
                if (!CheckForChangeInOption("tabLocation", dataRowView["tabLocation"].ToString()))
                {
                    // The DBNull of an empty cell is not null, but DBNull.ToString() yields an
                    // empty string. The GUID goes into Tag only when all rows agree on it too;
                    // otherwise Tag stays null and the tree opens with no node selected.
                    textBoxTab.Text = dataRowView["tabLocation"] == null ? string.Empty : dataRowView["tabLocation"].ToString();
                    if (!CheckForChangeInOption("tabGUID", dataRowView["tabGUID"].ToString()))
                        textBoxTab.Tag = dataRowView["tabGUID"] == null ? string.Empty : dataRowView["tabGUID"].ToString();
                }
               
            }
            catch (Exception exp)
            {
                GaldalinTrace.WriteException(exp);
                KtMessageBox.ShowError(exp.Message);
            }
        }

        /// <summary>
        /// Only a single row is loaded. With several rows the boxes stay unchecked, and that
        /// unchecked state becomes the snapshot.
        /// </summary>
        private void InitializeKTOption()
        {
            try
            {
                if (m_RowViewList.Count <= 1)
                {
                    DataRowView dataRowView = (DataRowView)m_RowViewList[0];
                    // The bool casts throw for a DBNull cell; the catch below reports the
                    // exception and the remaining boxes are not loaded.
                    if (m_AccessKeepCommentsAnswer && !CheckForChangeInOption("keepAnswers", dataRowView["keepAnswers"].ToString()))
                        checkBoxKeepAns.Checked = (bool)dataRowView["keepAnswers"];
                    if (m_AccessKeepCommentsAnswer && !CheckForChangeInOption("keepComments", dataRowView["keepComments"].ToString()))
                        checkBoxKeepComment.Checked = (bool)dataRowView["keepComments"];
                    if (!CheckForChangeInOption("mergePriorRowCustomization", dataRowView["mergePriorRowCustomization"].ToString()))
                        checkBoxMerge.Checked = (bool)dataRowView["mergePriorRowCustomization"];
                }
            }
            catch (Exception exp)
            {
                GaldalinTrace.WriteException(exp);
                KtMessageBox.ShowError(exp.Message);
            }
        }

        //refresh row list with selected options
        private void RefreshRowViwList()
        {
            // The roll-forward value depends only on the radios, so it is the same for every row.
            // The checkbox values are written per row, only where they changed since Load.
            try
            {
                int rollForword = -1;
                foreach (DataRowView dataRowView in m_RowViewList)
                {
                    if (radioButtonRFNotInclude.Checked)
                        rollForword = ConstValues.RF_DO_NOT_RF;
                    else if (radioButtonRFInclude.Checked)
                        rollForword = ConstValues.RF_INCLUDE_IN_RF;
                    else if (radioButtonRFWithFile.Checked)
                        rollForword = ConstValues.RF_REPLACE_IN_RF;
                    else if (radioButtonRFReplacePlaceHld.Checked)
                        rollForword = ConstValues.RF_REPLACE_WITH_PLACEHOLDER;
                    else if (radioButtonRFKTTemplate.Checked)
                        rollForword = ConstValues.RF_REPLACE_WITH_KT;
                    // -1 means no visible roll-forward radio is checked, which is the multi-row
                    // case with mixed values. rollForward and the file path are then left as each
                    // row had them.
                    if (rollForword != -1)
                    {
                        // The file name is written together with rollForward. It is empty unless
                        // the file radio is checked, because radioButtonRFWithFile_CheckedChanged
                        // clears the text whenever that radio is unchecked.
                        dataRowView["rollForward"] = rollForword;
                        dataRowView["replaceFileWith"] = textBoxFileName.Text;
                    }
                    // The checkboxes are written only when their state differs from the one set at load.
                    if (checkBoxKeepAns.Checked != m_InitKeepAns)
                        dataRowView["keepAnswers"] = checkBoxKeepAns.Checked;
                    // Example: with two rows, one keeping comments and one not, the box loads
                    // unchecked. Checking it writes true to both rows; leaving it unchecked writes
                    // nothing.
                    if (checkBoxKeepComment.Checked != m_InitKeepComment)
                        dataRowView["keepComments"] = checkBoxKeepComment.Checked;
                    if (checkBoxMerge.Checked != m_InitMerge)
                        dataRowView["mergePriorRowCustomization"] = checkBoxMerge.Checked;
                    if (checkBoxOverwrite.Checked != m_InitOverwrite)
                        dataRowView["overwrite"] = checkBoxOverwrite.Checked;
                    // A blank tab box means the rows disagreed and no tab was picked, so each row
                    // keeps its own tab. The GUID text from the tree is in braced "B" format.
                    if (textBoxTab.Text.Trim() != string.Empty)
                    {
                        dataRowView["tabLocation"] = textBoxTab.Text;
                        if (textBoxTab.Tag != null)
                            dataRowView["tabGUID"] = textBoxTab.Tag.ToString();
                    }
                }
            }
            catch (Exception exp)
            {
                GaldalinTrace.WriteException(exp);
                KtMessageBox.ShowError(exp.Message);
            }
        }
        #endregion

        #region Button Click

        /// <summary>
        /// The rows are changed only after validation passes. A failed validation leaves the dialog
        /// open with the rows untouched.
        /// </summary>
        private void buttonOK_Click(object sender, EventArgs e)
        {
            try
            {
                if (!ValidateInput())
                    return;

                RefreshRowViwList();
                // buttonOK has no DialogResult in the designer, so it is set here before closing.
                DialogResult = DialogResult.OK;
                Close();
            }
            catch (Exception exp)
            {
                GaldalinTrace.WriteException(exp);
                KtMessageBox.ShowError(exp.Message);
            }
        }

        /// <summary>
        /// Checked only when the file radio is selected: the name must be non-blank and must exist
        /// on disk. An exception also yields false, which keeps the dialog open.
        /// </summary>
        private bool ValidateInput()
        {
            try
            {
                if (radioButtonRFWithFile.Checked)
                {
                    if (textBoxFileName.Text.Trim() == string.Empty)
                    {
                        KtMessageBox.ShowError(MessageResources.Msg_RollForward_MustSpecifyFile);
                        textBoxFileName.Focus();
                        return false;
                    }
                    if (!File.Exists(textBoxFileName.Text))
                    {
                        KtMessageBox.ShowError(MessageResources.Msg_RollForward_InvalidPath);
                        textBoxFileName.Focus();
                        return false;
                    }
                }
                return true;
            }
            catch (Exception exp)
            {
                GaldalinTrace.WriteException(exp);
                KtMessageBox.ShowError(exp.Message);
            }
            return false;
        }

        /// <summary>
        /// RefreshRowViwList is not called, so none of the rows change. Close is repeated in the
        /// catch so the dialog still closes after an error.
        /// </summary>
        private void buttonCancel_Click(object sender, EventArgs e)
        {
            try
            {
                DialogResult = DialogResult.Cancel;
                Close();
            }
            catch (Exception exp)
            {
                GaldalinTrace.WriteException(exp);
                KtMessageBox.ShowError(exp.Message);
                Close();
            }
        }

        /// <summary>
        /// ONLYKT mode opens a different topic from the mixed and non-KT modes. Errors are only
        /// traced, with no message box.
        /// </summary>
        private void buttonHelp_Click(object sender, EventArgs e)
        {
            try
            {
                if (m_DisplayMode == DisplayColumnMode.ONLYKT)
                    Html5Help.GetHelpTopic(Html5Help.GetMainHelpPath, 654);
                else
                    Html5Help.GetHelpTopic(Html5Help.GetMainHelpPath, 635);
            }
            catch (Exception exp)
            {
                GaldalinTrace.WriteException(exp);
            }
        }

        /// <summary>
        /// Only fills textBoxFileName; whether the file exists is checked later, by ValidateInput
        /// on OK.
        /// </summary>
        private void buttonBrowse_Click(object sender, EventArgs e)
        {
            try
            {
                OpenFileDialog fileDialog = new OpenFileDialog();
                // Outside ONLYKT mode no starting folder is set, and RestoreDirectory puts the
                // process's current folder back after the dialog.
                if (m_DisplayMode == DisplayColumnMode.ONLYKT)
                    fileDialog.InitialDirectory = m_TemplateFilePath;
                fileDialog.Filter = "All files (*.*)|*.*";
                fileDialog.FilterIndex = 3;
                fileDialog.RestoreDirectory = true;
                if (fileDialog.ShowDialog() == DialogResult.OK)
                    textBoxFileName.Text = fileDialog.FileName;
            }
            catch (Exception exp)
            {
                GaldalinTrace.WriteException(exp);
                KtMessageBox.ShowError(exp.Message);
            }
        }
        #endregion
        /// <summary>
        /// Runs once, before the form is shown. The order of steps is fixed: the Set* scans must
        /// finish before InitializeProperty reads their flags, and ResizeFormBasedOnKTWp needs them
        /// too.
        /// </summary>
        private void EditMutipleOptions_Load(object sender, EventArgs e)
        {
            // Registering the filter is what makes PreFilterMessage receive F1 presses.
            Application.AddMessageFilter(this);
            m_strHelpFilePath = Application.StartupPath;
            // Adds a separator only when StartupPath lacks one, so that "eemain.chm" is joined as
            // a file inside that folder.
            if (m_strHelpFilePath[m_strHelpFilePath.Length - 1] != '\\')
                m_strHelpFilePath += '\\';
            m_strHelpFilePath += "eemain.chm";
            try
            {
                SetRollForwardState();
                SetOverwriteState();
                SetTabSelectionState();
                SetKTExcelWpState();
                SetManualReportPlaceholderType();
                SetNoteForNextPeriod();
                // SetDisplayMode must run before InitializeProperty, which loads the KT boxes only
                // in ONLYKT mode.
                SetDisplayMode();
                SetAccessKeepCommentsAnswer();
                InitializeProperty();
                ResizeFormBasedOnKTWp();
                // The snapshot is taken after loading and after any CheckedChanged handlers fired
                // by it. That way only the user's own edits count as changes in RefreshRowViwList.
                m_InitKeepAns = checkBoxKeepAns.Checked;
                m_InitKeepComment = checkBoxKeepComment.Checked;
                m_InitMerge = checkBoxMerge.Checked;
                m_InitOverwrite = checkBoxOverwrite.Checked;
            }
            catch (Exception exp)
            {
                GaldalinTrace.WriteException(exp);
                KtMessageBox.ShowError(exp.Message);
            }
        }

        /// <summary>
        /// Starts as true and stops at the first row whose workpaperType is URL, External, any QB
        /// type or Form. A row with an empty or DBNull type is skipped, because DBNull's text is
        /// empty.
        /// </summary>
        private void SetManualReportPlaceholderType()
        {
            try
            {
                object type = null;

                m_ManualReportPlaceholderType = true;
                foreach (DataRowView dataRowView in m_RowViewList)
                {
                    type = dataRowView["workpaperType"];

                    if (type != null && type.ToString() != string.Empty)
                        if(Convert.ToInt32(type) == Convert.ToInt32(DBAccessMgr.WorkpaperType.URL) ||
                           Convert.ToInt32(type) == Convert.ToInt32(DBAccessMgr.WorkpaperType.External) ||
                           Convert.ToInt32(type) == Convert.ToInt32(DBAccessMgr.WorkpaperType.QBSummary) ||
                           Convert.ToInt32(type) == Convert.ToInt32(DBAccessMgr.WorkpaperType.QBCompact) ||
                           Convert.ToInt32(type) == Convert.ToInt32(DBAccessMgr.WorkpaperType.QBDetail) ||
                           Convert.ToInt32(type) == Convert.ToInt32(DBAccessMgr.WorkpaperType.QBBudgetComparison) ||
                           Convert.ToInt32(type) == Convert.ToInt32(DBAccessMgr.WorkpaperType.Form))
                        {
                            m_ManualReportPlaceholderType = false;
                            break;
                        }
                }
            }
            catch (Exception exp)
            {
                GaldalinTrace.WriteException(exp);
                KtMessageBox.ShowError(exp.Message);
            }
        }

        /// <summary>
        /// Any single row that forbids the keep-answer/comment options disables them for the whole
        /// selection.
        /// </summary>
        private void SetAccessKeepCommentsAnswer()
        {
            try
            {
                object accessKeepCommentsAnswer = null;

                m_AccessKeepCommentsAnswer = true;
                foreach (DataRowView dataRowView in m_RowViewList)
                {
                    accessKeepCommentsAnswer = dataRowView["canSetKeepAnswerCommentOptions"];

                    if (accessKeepCommentsAnswer != null && !Convert.ToBoolean(accessKeepCommentsAnswer))
                    {
                        m_AccessKeepCommentsAnswer = false;
                        break;
                    }
                }
            }
            catch (Exception exp)
            {
                GaldalinTrace.WriteException(exp);
                KtMessageBox.ShowError(exp.Message);
            }
        }

        /// <summary>
        /// A row counts as KT when its table has no workpaperType column, when the value is empty,
        /// or when it is Standard. An exception returns false, so such a row is counted as non-KT.
        /// </summary>
        private bool CheckForKTWpInRow(DataRowView pRowView)
        {
            try
            {
                bool bKTType = false;
                object type = null;
                if (pRowView.Row.Table.Columns.Contains("workpaperType"))
                {
                    type = pRowView.Row["workpaperType"];
                    if (type == null || type.ToString() == string.Empty ||
                        Convert.ToInt32(type) == Convert.ToInt32(DBAccessMgr.WorkpaperType.Standard))
                    {
                        bKTType = true;
                    }
                }
                else
                {
                    bKTType = true;
                }

                return bKTType;
            }
            catch (Exception exp)
            {
                GaldalinTrace.WriteException(exp);
                KtMessageBox.ShowError(exp.Message);
            }
            return false;
        }

        /// <summary>
        /// Example: three rows with two KT and one non-KT give KTANDNONKT. An empty list gives
        /// ONLYKT, because 0 equals the count of 0.
        /// </summary>
        private void SetDisplayMode()
        {
            try
            {
                int KTWPCount = 0;
                int NonKTWPCount = 0;
                foreach (DataRowView dataRowView in m_RowViewList)
                {
                    if (CheckForKTWpInRow(dataRowView))
                        KTWPCount++;
                    else
                        NonKTWPCount++;
                }

                if (KTWPCount == m_RowViewList.Count)
                    m_DisplayMode = DisplayColumnMode.ONLYKT;
                else if (NonKTWPCount == m_RowViewList.Count)
                    m_DisplayMode = DisplayColumnMode.ONLYNONKT;
                else
                    m_DisplayMode = DisplayColumnMode.KTANDNONKT;
            }
            catch (Exception exp)
            {
                GaldalinTrace.WriteException(exp);
                KtMessageBox.ShowError(exp.Message);
            }
        }

        /// <summary>
        /// Each row first updates the all-overwrite flag, then can end the scan through
        /// disableOverwrite or its type. After a break, later rows' overwrite values are not read.
        /// That does not matter, because the checkbox is then neither loaded nor enabled.
        /// </summary>
        private void SetOverwriteState()
        {
            try
            {
                object type = null;
                m_OverwriteEnableState = true;
                foreach (DataRowView dataRowView in m_RowViewList)
                {
                    type = dataRowView["overwrite"];
                    if (type != null && m_AllSelectedItemsOverwriteSet && !Convert.ToBoolean(type))
                        m_AllSelectedItemsOverwriteSet = false;

                    type = dataRowView["disableOverwrite"];
                    if (type != null && type.ToString() != string.Empty && Convert.ToBoolean(type))
                    {
                        m_OverwriteEnableState = false;
                        break;
                    }
                    if (m_OverwriteEnableState)
                    {
                        type = dataRowView["workpaperType"];
                        if (type != null && type.ToString() != string.Empty)
                        {
                            if (Convert.ToInt32(type) == Convert.ToInt32(DBAccessMgr.WorkpaperType.URL) ||
                                Convert.ToInt32(type) == Convert.ToInt32(DBAccessMgr.WorkpaperType.External) ||
                                Convert.ToInt32(type) == Convert.ToInt32(DBAccessMgr.WorkpaperType.PBCSummary) ||
                                Convert.ToInt32(type) == Convert.ToInt32(DBAccessMgr.WorkpaperType.PBCDetail) ||
                                Convert.ToInt32(type) == Convert.ToInt32(DBAccessMgr.WorkpaperType.PBCCompact) ||
                                Convert.ToInt32(type) == Convert.ToInt32(DBAccessMgr.WorkpaperType.PBCReport) ||
                                Convert.ToInt32(type) == Convert.ToInt32(DBAccessMgr.WorkpaperType.QBSummary) ||
                                Convert.ToInt32(type) == Convert.ToInt32(DBAccessMgr.WorkpaperType.QBCompact) ||
                                Convert.ToInt32(type) == Convert.ToInt32(DBAccessMgr.WorkpaperType.QBDetail) ||
                                Convert.ToInt32(type) == Convert.ToInt32(DBAccessMgr.WorkpaperType.QBBudgetComparison) ||
                                Convert.ToInt32(type) == Convert.ToInt32(DBAccessMgr.WorkpaperType.Form) ||
                                Convert.ToInt32(type) == Convert.ToInt32(DBAccessMgr.WorkpaperType.LinkedAsset) ||
                                Convert.ToInt32(type) == Convert.ToInt32(DBAccessMgr.WorkpaperType.LinkedPBC) ||
                                Convert.ToInt32(type) == Convert.ToInt32(DBAccessMgr.WorkpaperType.QBCrossClient) ||
                                Convert.ToInt32(type) == Convert.ToInt32(DBAccessMgr.WorkpaperType.LinkedReport))
                            {
                                m_OverwriteEnableState = false;
                                break;
                            }
                        }
                    }
                }
            }
            catch (Exception exp)
            {
                GaldalinTrace.WriteException(exp);
                KtMessageBox.ShowError(exp.Message);
            }
        }

        /// <summary>
        /// A row that forbids roll-forward changes, or is a PBC, Linked or QBCrossClient type,
        /// disables the roll-forward choices for the whole selection.
        /// </summary>
        private void SetRollForwardState()
        {
            try
            {
                object type = null;
                object workpaperType = null;
                m_canSetRFOptions = true;
                foreach (DataRowView dataRowView in m_RowViewList)
                {
                    type = dataRowView["canSetRFOptions"];
                    workpaperType = dataRowView["workpaperType"];
                    if (type != null && !Convert.ToBoolean(type))
                    {
                        m_canSetRFOptions = false;
                        break;
                    }
                    if (workpaperType != null && workpaperType.ToString() != string.Empty)
                    {
                        if (Convert.ToInt32(workpaperType) == Convert.ToInt32(DBAccessMgr.WorkpaperType.PBCCompact) ||
                            Convert.ToInt32(workpaperType) == Convert.ToInt32(DBAccessMgr.WorkpaperType.PBCDetail) ||
                            Convert.ToInt32(workpaperType) == Convert.ToInt32(DBAccessMgr.WorkpaperType.PBCSummary) ||
                            Convert.ToInt32(workpaperType) == Convert.ToInt32(DBAccessMgr.WorkpaperType.PBCReport) ||
                            Convert.ToInt32(workpaperType) == Convert.ToInt32(DBAccessMgr.WorkpaperType.LinkedAsset) ||
                            Convert.ToInt32(workpaperType) == Convert.ToInt32(DBAccessMgr.WorkpaperType.LinkedPBC) ||
                            Convert.ToInt32(workpaperType) == Convert.ToInt32(DBAccessMgr.WorkpaperType.QBCrossClient) ||
                            Convert.ToInt32(workpaperType) == Convert.ToInt32(DBAccessMgr.WorkpaperType.LinkedReport))
                        {
                            m_canSetRFOptions = false;
                            break;
                        }
                    }
                }
            }
            catch (Exception exp)
            {
                GaldalinTrace.WriteException(exp);
                KtMessageBox.ShowError(exp.Message);
            }
        }

        /// <summary>
        /// Any single row with disableDoNotIncludeInRF set is enough to block the Not-Include
        /// choice.
        /// </summary>
        private void SetNoteForNextPeriod()
        {
            try
            {
                object type = null;

                m_NoteForNextPeriod = false;
                foreach (DataRowView dataRowView in m_RowViewList)
                {
                    type = dataRowView["disableDoNotIncludeInRF"];
                    if (type != null && Convert.ToBoolean(type))
                    {
                        m_NoteForNextPeriod = true;
                        break;
                    }
                }
            }
            catch (Exception exp)
            {
                GaldalinTrace.WriteException(exp);
                KtMessageBox.ShowError(exp.Message);
            }
        }

        /// <summary>
        /// This scan has no try/catch of its own. An exception here goes to Load's catch and skips
        /// every setup step after it.
        /// </summary>
        private void SetTabSelectionState()
        {
            object type = null;

            m_TabEnableState = true;
            foreach (DataRowView dataRowView in m_RowViewList)
            {
                type = dataRowView["disableTabSelection"];
                if (type != null && Convert.ToBoolean(type))
                {
                    m_TabEnableState = false;
                    break;
                }
            }
        }

        /// <summary>
        /// Example: a Standard-type row with ".XLSX" matches, because the comparison ignores case,
        /// so the flag becomes true. Once set, it stays true for the rest of the scan.
        /// </summary>
        private void SetKTExcelWpState()
        {
            try
            {
                object type = null;

                m_bIsKTExcelWorkpaper = false;
                foreach (DataRowView dataRowView in m_RowViewList)
                {
                    bool bExcelWp = false;
                    string extension = dataRowView["wpDotExt"].ToString();
                    type = dataRowView["workpaperType"];

                    if (string.Compare(extension, ".xls", true) == 0 ||
                       string.Compare(extension, ".xlt", true) == 0 ||
                       string.Compare(extension, ".xlsx", true) == 0 ||
                       string.Compare(extension, ".xltx", true) == 0 ||
                       string.Compare(extension, ".xltm", true) == 0 ||
                       string.Compare(extension, ".xlsm", true) == 0)
                        bExcelWp = true;

                    if (type != null && type.ToString() != string.Empty && Convert.ToInt32(type) == Convert.ToInt32(DBAccessMgr.WorkpaperType.Standard))
                    {
                        if (bExcelWp)
                            m_bIsKTExcelWorkpaper = true;
                    }
                }
            }
            catch (Exception exp)
            {
                GaldalinTrace.WriteException(exp);
                KtMessageBox.ShowError(exp.Message);
            }
        }

        /// <summary>
        /// Resize the form to hide controls if rows are from KTWP or non-KTWP
        /// </summary>
        private void ResizeFormBasedOnKTWp()
        {
            try
            {
                // Disabling the panel disables every roll-forward radio and the file controls
                // inside it.
                if (!m_canSetRFOptions)
                    panelGeneralOption.Enabled = false;
                //When selected workpapers are KTWps , set mode to ONLY KT.
                if (m_DisplayMode == DisplayColumnMode.ONLYKT)
                {
                    // The placeholder radio is hidden and the rows below it move up one slot. Each
                    // Top is read before it is overwritten: the file box and Browse take the file
                    // radio's old Top, the file radio takes the KT radio's, and the KT radio takes
                    // the hidden placeholder's.
                    radioButtonRFReplacePlaceHld.Visible = false;

                    textBoxFileName.Top = radioButtonRFWithFile.Top;
                    buttonBrowse.Top = radioButtonRFWithFile.Top;
                    radioButtonRFWithFile.Top = radioButtonRFKTTemplate.Top;
                    radioButtonRFKTTemplate.Top = radioButtonRFReplacePlaceHld.Top;
                    // The panel, the controls below it and the form all shrink or move by the
                    // hidden radio's height, so no gap is left.
                    panelGeneralOption.Height = panelGeneralOption.Height - (radioButtonRFReplacePlaceHld.Height);
                    panelKT.Top = panelKT.Top - (radioButtonRFReplacePlaceHld.Height);
                    panelBottom.Top = panelBottom.Top - (radioButtonRFReplacePlaceHld.Height);

                    this.Height = this.Height - (radioButtonRFReplacePlaceHld.Height);
                }
                else if (m_DisplayMode == DisplayColumnMode.ONLYNONKT)
                {
                    // Non-KT rows have no KT options, so both the KT-template radio and the whole
                    // KT panel are hidden.
                    radioButtonRFKTTemplate.Visible = false;
                    panelKT.Visible = false;

                    //Making Roll Forward to Replace with file option in the togo
                    textBoxFileName.Top = radioButtonRFWithFile.Top;
                    buttonBrowse.Top = radioButtonRFWithFile.Top;
                    radioButtonRFWithFile.Top = radioButtonRFKTTemplate.Top;

                    //Setting the panel GeneralProprerty
                    panelGeneralOption.Height = panelGeneralOption.Height - (radioButtonRFKTTemplate.Height);
                    // The bottom panel moves into the space freed by panelKT, less one radio
                    // height. The form shrinks by both amounts.
                    panelBottom.Top = panelKT.Top - (radioButtonRFKTTemplate.Height);
                    this.Height = this.Height - (panelKT.Height) - (radioButtonRFKTTemplate.Height);
                }
                else if (m_DisplayMode == DisplayColumnMode.KTANDNONKT)
                {
                    // In mixed mode the KT-only choices stay visible but disabled, because they
                    // cannot apply to every row.
                    radioButtonRFReplacePlaceHld.Enabled = false;
                    radioButtonRFKTTemplate.Enabled = false;
                    panelKT.Enabled = false;
                }

                // These restrictions come after the layout changes, so they apply in every display
                // mode.
                if (!m_OverwriteEnableState)
                    checkBoxOverwrite.Enabled = false;
                // File replacement and placeholder replacement are both disabled, along with the
                // file name box and Browse.
                if (!m_ManualReportPlaceholderType)
                {
                    radioButtonRFReplacePlaceHld.Enabled = false;
                    radioButtonRFWithFile.Enabled = false;
                    buttonBrowse.Enabled = false;
                    textBoxFileName.Enabled = false;
                }
                if(m_bIsKTExcelWorkpaper)
                    panelKT.Enabled = false;
                if (m_NoteForNextPeriod)
                    radioButtonRFNotInclude.Enabled = false;
                if(!m_AccessKeepCommentsAnswer)
                {
                    checkBoxKeepAns.Enabled = false;
                    checkBoxKeepComment.Enabled = false;
                }
                // Hides the drop-down and disables its button. checkBoxOverwrite_CheckedChanged
                // also consults m_TabEnableState, so it cannot re-enable the button.
                if (!m_TabEnableState)
                {
                    m_TreeView.Visible = false;
                    buttonTreeView.Enabled = false;
                }
            }
            catch (Exception exp)
            {
                GaldalinTrace.WriteException(exp);
                KtMessageBox.ShowError(exp.Message);
            }
        }

        /// <summary>
        /// Returns true when any row from index 1 onward differs from pValue, the first row's
        /// value, ignoring case. Example: "A", "a", "B" gives true at the third row. A single row
        /// or an empty list gives false, and so does an exception.
        /// </summary>
        private bool CheckForChangeInOption(string pFieldName, string pValue)
        {
            try
            {
                if (m_RowViewList.Count == 1)
                    return false;
                bool bValueChange = false;
                for (int i = 1; i < m_RowViewList.Count; i++)
                {
                    if (((DataRowView)m_RowViewList[i]).Row[pFieldName].ToString().ToUpper() != pValue.ToUpper())
                    {
                        bValueChange = true;
                        break;
                    }
                }
                return bValueChange;
            }
            catch (Exception exp)
            {
                GaldalinTrace.WriteException(exp);
                KtMessageBox.ShowError(exp.Message);
            }
            return false;
        }

        /// <summary>
        /// Toggles the borrowed tree as a 170×100 drop-down under textBoxTab, matching the box's
        /// width. Bringing it to the front lets it draw over the panels below.
        /// </summary>
        private void buttonTreeView_Click(object sender, EventArgs e)
        {
            try
            {
                if (m_TreeView.Visible == true)
                    m_TreeView.Visible = false;
                else
                    m_TreeView.Visible = true;
                m_TreeView.Left = textBoxTab.Left;
                m_TreeView.Top = textBoxTab.Top + textBoxTab.Height;
                m_TreeView.BringToFront();
                panelGeneralOption.SendToBack();
                m_TreeView.Width = 170;
                m_TreeView.Height = 100;
                m_TreeView.Scrollable = true;
                // With no GUID in Tag, the selection is cleared and the tree gets no focus.
                if (textBoxTab.Tag == null || textBoxTab.Tag.ToString() == string.Empty)
                {
                    m_TreeView.SelectedNode = null;
                    return;
                }
                // Tag text must parse as a GUID, or the constructor throws and the catch reports
                // it. The tree's node Tags must hold Guid values, because Guid.CompareTo throws
                // for any other non-null type.
                Guid tabGUID = new Guid(textBoxTab.Tag.ToString());
                // Setting SelectedNode here does not come through as a mouse action, so
                // m_TreeView_AfterSelect leaves the text box alone.
                SelectTreeNode(m_TreeView.Nodes, tabGUID);
                foreach (TreeNode node in m_TreeView.Nodes)
                {
                    if (tabGUID.CompareTo(node.Tag) == 0)
                    {
                        m_TreeView.SelectedNode = node;
                        break;
                    }
                }
                // Giving the tree focus lets the Enter key reach m_TreeView_KeyUp.
                m_TreeView.Select();
            }
            catch (Exception exp)
            {
                GaldalinTrace.WriteException(exp);
                KtMessageBox.ShowError(exp.Message);
            }
        }

        /// <summary>
        /// Depth-first search that selects the first node whose Tag equals the GUID and stops. It
        /// returns false when nothing matches or when an exception is caught.
        /// </summary>
        private bool SelectTreeNode(System.Windows.Forms.TreeNodeCollection nodesParent, Guid guidTab)
        {
            try
            {
                foreach (TreeNode node in nodesParent)
                {
                    if (guidTab.CompareTo(node.Tag) == 0)
                    {
                        m_TreeView.SelectedNode = node;
                        return true;
                    }
                    else if (node.Nodes != null && SelectTreeNode(node.Nodes, guidTab))
                        return true;
                }
            }
            catch (Exception exp)
            {
                GaldalinTrace.WriteException(exp);
                KtMessageBox.ShowError(exp.Message);
            }
            return false;
        }

        /// <summary>
        /// Enter commits the selected node's text and its GUID in braced "B" form. Any key release
        /// hides the drop-down, whether Enter or not.
        /// </summary>
        private void m_TreeView_KeyUp(object sender, KeyEventArgs e)
        {
            try
            {
                if (e.KeyCode == Keys.Return && m_TreeView.SelectedNode != null)
                {
                    Guid guid = new Guid(m_TreeView.SelectedNode.Tag.ToString());
                    textBoxTab.Text = m_TreeView.SelectedNode.Text;
                    textBoxTab.Tag = guid.ToString("B");
                }
                if (m_TreeView.Visible == true)
                    m_TreeView.Visible = false;
            }
            catch (Exception exp)
            {
                GaldalinTrace.WriteException(exp);
                KtMessageBox.ShowError(exp.Message);
            }
        }

        /// <summary>
        /// Only mouse selections commit and close the drop-down. Keyboard and programmatic
        /// selections wait for Enter in m_TreeView_KeyUp.
        /// </summary>
        private void m_TreeView_AfterSelect(object sender, TreeViewEventArgs e)
        {
            try
            {
                if (e.Action == TreeViewAction.ByMouse && m_TreeView.SelectedNode != null)
                {
                    Guid guid = new Guid(m_TreeView.SelectedNode.Tag.ToString());
                    textBoxTab.Text = m_TreeView.SelectedNode.Text;
                    textBoxTab.Tag = guid.ToString("B");
                    if (m_TreeView.Visible == true)
                        m_TreeView.Visible = false;
                }
            }
            catch (Exception exp)
            {
                GaldalinTrace.WriteException(exp);
                KtMessageBox.ShowError(exp.Message);
            }
        }

        /// <summary>
        /// Wired to the form, its panels and most of the option controls, so clicking anywhere else
        /// closes the drop-down.
        /// </summary>
        private void Control_MouseClick(object sender, MouseEventArgs e)
        {
            try
            {
                if (m_TreeView.Visible == true)
                    m_TreeView.Visible = false;
            }
            catch (Exception exc)
            {
                GaldalinTrace.WriteException(exc);
                KtMessageBox.ShowError(exc.Message);
            }
        }

        /// <summary>
        /// Hands the tree back in a neutral state for the caller: detached, visible, not
        /// scrollable, and without this form's handlers.
        /// </summary>
        private void EditMutipleOptions_FormClosing(object sender, FormClosingEventArgs e)
        {
            try
            {
                this.Controls.Remove(m_TreeView);
                m_TreeView.SendToBack();
                m_TreeView.Visible = true;
                m_TreeView.Scrollable = false;
                m_TreeView.KeyUp -= new KeyEventHandler(m_TreeView_KeyUp);
                m_TreeView.AfterSelect -= new TreeViewEventHandler(m_TreeView_AfterSelect);
            }
            catch (Exception exc)
            {
                GaldalinTrace.WriteException(exc);
                KtMessageBox.ShowError(exc.Message);
            }
        }

        /// <summary>
        /// Unchecking clears and disables the file name, so no stale path is written to the rows.
        /// Checking enables the file controls and clears keep answers and keep comments.
        /// </summary>
        private void radioButtonRFWithFile_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                if (!radioButtonRFWithFile.Checked)
                {
                    textBoxFileName.Text = string.Empty;
                    buttonBrowse.Enabled = false;
                    textBoxFileName.Enabled = false;
                }
                else
                {
                    buttonBrowse.Enabled = true;
                    textBoxFileName.Enabled = true;
                    checkBoxKeepAns.Checked = false;
                    checkBoxKeepComment.Checked = false;
                }
            }
            catch (Exception exc)
            {
                GaldalinTrace.WriteException(exc);
                KtMessageBox.ShowError(exc.Message);
            }
        }

        /// <summary>
        /// Leaving the KT-template choice clears Merge and disables the KT panel. Choosing it
        /// re-enables the panel unless a KT Excel workpaper is selected.
        /// </summary>
        private void radioButtonRFKTTemplate_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                if (!radioButtonRFKTTemplate.Checked)
                {
                    checkBoxKeepAns.Checked = checkBoxKeepAns.Checked;
                    checkBoxKeepComment.Checked = checkBoxKeepComment.Checked;
                    checkBoxMerge.Checked = false;
                    panelKT.Enabled = false;
                }
                else
                {
                    if(!m_bIsKTExcelWorkpaper)
                        panelKT.Enabled = true;
                    checkBoxMerge.Enabled = true;
                }
            }
            catch (Exception exp)
            {
                GaldalinTrace.WriteException(exp);
                KtMessageBox.ShowError(exp.Message);
            }
        }

        /// <summary>
        /// The read-only tab box acts like the drop-down's button, so clicking it opens or closes
        /// the tree.
        /// </summary>
        private void textBoxTab_MouseClick(object sender, MouseEventArgs e)
        {
            try
            {
                buttonTreeView.PerformClick();
            }
            catch (Exception exp)
            {
                GaldalinTrace.WriteException(exp);
                KtMessageBox.ShowError(exp.Message);
            }
        }

        /// <summary>
        /// Called from the constructor, after InitializeComponent has created the controls. It
        /// replaces the designer texts with resource strings.
        /// </summary>
        private void SetCaptionText()
        {
            try
            {
                Text = Resources.EDIT_FORM_CAPTION;
                buttonBrowse.Text = Resources.BROWSE_CAPTION;
                buttonOK.Text = Resources.OK_CAPTION;
                buttonCancel.Text = Resources.CANCEL_CAPTION;
                buttonHelp.Text = Resources.HELP_CAPTION;
                radioButtonRFWithFile.Text = Resources.EDIT_REPLACERFFILE_CAPTION;
                radioButtonRFKTTemplate.Text = Resources.EDIT_REPLACERFKT_CAPTION;
                radioButtonRFReplacePlaceHld.Text = Resources.EDIT_REPLACERFPLACEHLD_CAPTION;
                radioButtonRFInclude.Text = Resources.EDIT_INCLUDERF_CAPTION;
                radioButtonRFNotInclude.Text = Resources.EDIT_NOINCLUDERF_CAPTION;
                checkBoxMerge.Text = Resources.EDIT_MERGECUSTOM_CAPTION;
                checkBoxKeepComment.Text = Resources.COLUMN_KEEPCOMMENTS_CAPTION;
                checkBoxKeepAns.Text = Resources.COLUMN_KEEPANS_CAPTION;
                checkBoxOverwrite.Text = Resources.COLUMN_OVERWRITE_CAPTION;
            }
            catch (Exception exp)
            {
                GaldalinTrace.WriteException(exp);
                KtMessageBox.ShowError(exp.Message);
            }
        }

        /// <summary>
        /// Takes effect only in ONLYKT mode. Include enables the KT panel, unless a KT Excel
        /// workpaper is selected, but keeps Merge disabled. Leaving Include disables the panel.
        /// </summary>
        private void radioButtonRFInclude_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                if (m_DisplayMode == DisplayColumnMode.ONLYKT)
                {
                    if (!radioButtonRFInclude.Checked)
                    {
                        checkBoxKeepAns.Checked = checkBoxKeepAns.Checked;
                        checkBoxKeepComment.Checked = checkBoxKeepComment.Checked;
                        panelKT.Enabled = false;
                    }
                    else
                    {
                        if(!m_bIsKTExcelWorkpaper)
                            panelKT.Enabled = true;
                        checkBoxMerge.Enabled = false;
                    }
                }
            }
            catch (Exception exp)
            {
                GaldalinTrace.WriteException(exp);
                KtMessageBox.ShowError(exp.Message);
            }
        }

        /// <summary>
        /// Not including a row in roll-forward clears keep answers and keep comments. Unchecking
        /// this radio restores nothing.
        /// </summary>
        private void radioButtonRFNotInclude_CheckedChanged(object sender, EventArgs e)
        {
            if (radioButtonRFNotInclude.Checked)
            {
                checkBoxKeepAns.Checked = false;
                checkBoxKeepComment.Checked = false;
            }
        }

        /// <summary>
        /// While Overwrite is checked the tab drop-down button is disabled. Unchecking it lets
        /// m_TabEnableState decide. An already open tree is not hidden.
        /// </summary>
        private void checkBoxOverwrite_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                if (!checkBoxOverwrite.Checked)
                    buttonTreeView.Enabled = m_TabEnableState;
                else
                    buttonTreeView.Enabled = false;
            }
            catch (Exception exp)
            {
                GaldalinTrace.WriteException(exp);
                KtMessageBox.ShowError(exp.Message);
            }
        }
   
     }
}
