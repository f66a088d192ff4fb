/*
 * Shows a dialog where the user either inserts a copy of the selected table row or picks a new row
 * type from a list, and stores the choice for the caller to read through the public properties. A
 * constructor builds the controls, fills the list with the row types the data access layer offers
 * for the snapshot's table, preselects an entry that matches the selected row, and decides whether
 * copying is allowed. Radio-button and list events all go through EnableCopyRow and
 * EnableDisableOptions, which keep the list and the sign-off checkbox in step. OK records the
 * chosen type and flags; Cancel clears the type; both close the form.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Galdalin.TorreZa.DataAccess;
using Galdalin.TorreZa.Word.Properties;
using Galdalin.TorreZa.Word.BusinessLogic;
using Galdalin.CommonLibrary;
using Galdalin.CommonLibrary.Tracing;
using System.IO;
namespace Galdalin.TorreZa.Word.UserInterface
{
    public class InsertRow : System.Windows.Forms.Form
    {
        /// <summary>
        /// Empty until OK_Click stores an enum name such as "ProgramStep"; Cancel_Click resets it
        /// to empty, so an empty value after the dialog closes means no row type was chosen.
        /// </summary>
        private string m_selectedRowType = string.Empty;
        /// <summary>
        /// Enum name of the selected document row, set only by EnableDisable; OK_Click returns it
        /// when the list is disabled because the copy option is in effect.
        /// </summary>
        private string m_rowType = string.Empty;
        /// <summary>
        /// These two names are const because TranslateNameToRowType uses them as switch case
        /// labels; they are also the display text compared in EnableDisableOptions.
        /// </summary>
        private const string m_strConstProgramStepName = "Program Step";
        private const string m_strConstQuestionName = "Question";

        //m_CurrentSelectedRowTypeName is used to check the row type of 
        // the Selected row in the document.
        private string m_CurrentSelectedRowTypeName = "";

        //Help file path
        string m_strHelpFilePath = string.Empty;

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.ComboBox RowTypeList;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.CheckBox IncludeStepCheck;
        private System.Windows.Forms.RadioButton RestartOption;
        private System.Windows.Forms.RadioButton ContinueOption;
        private System.Windows.Forms.Label TableTemplateLabel;
        private System.Windows.Forms.RadioButton CopyRowOption;
        private System.Windows.Forms.Button Cancel;
        private System.Windows.Forms.Button OK;
        private System.Windows.Forms.Button Help;
        private System.Windows.Forms.RadioButton NewRowOption;
        /// <summary>
        /// True when the copy option is in effect; set by EnableDisable and by both radio-button
        /// handlers, and read through CopyRow.
        /// </summary>
        private bool m_CopyRow;
        private bool m_bIncludeSignoff;
        private bool m_bRestartNumbering;

        /// <summary>
        /// Disposes the designer container, if one was created, before letting the base form
        /// release its own controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Sets up every control. The numbering label and both numbering radio buttons are created
        /// disabled and hidden, and the sign-off checkbox starts checked but disabled until
        /// EnableDisableOptions enables it; KeyPreview lets the form see F1 before the focused
        /// control does.
        /// </summary>
        private void InitializeComponent()
        {
            this.RowTypeList = new System.Windows.Forms.ComboBox();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.IncludeStepCheck = new System.Windows.Forms.CheckBox();
            this.RestartOption = new System.Windows.Forms.RadioButton();
            this.ContinueOption = new System.Windows.Forms.RadioButton();
            this.TableTemplateLabel = new System.Windows.Forms.Label();
            this.CopyRowOption = new System.Windows.Forms.RadioButton();
            this.Cancel = new System.Windows.Forms.Button();
            this.OK = new System.Windows.Forms.Button();
            this.Help = new System.Windows.Forms.Button();
            this.NewRowOption = new System.Windows.Forms.RadioButton();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // RowTypeList
            // 
            this.RowTypeList.DropDownHeight = 300;
            this.RowTypeList.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.RowTypeList.FormattingEnabled = true;
            this.RowTypeList.IntegralHeight = false;
            this.RowTypeList.Location = new System.Drawing.Point(29, 72);
            this.RowTypeList.Name = "RowTypeList";
            this.RowTypeList.Size = new System.Drawing.Size(280, 21);
            this.RowTypeList.TabIndex = 2;
            this.RowTypeList.SelectedIndexChanged += new System.EventHandler(this.RowTypeList_SelectedIndexChanged);
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.IncludeStepCheck);
            this.groupBox1.Location = new System.Drawing.Point(12, 99);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(297, 49);
            this.groupBox1.TabIndex = 3;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Options";
            // 
            // IncludeStepCheck
            // 
            this.IncludeStepCheck.AutoSize = true;
            this.IncludeStepCheck.Checked = true;
            this.IncludeStepCheck.CheckState = System.Windows.Forms.CheckState.Checked;
            this.IncludeStepCheck.Enabled = false;
            this.IncludeStepCheck.Location = new System.Drawing.Point(6, 19);
            this.IncludeStepCheck.Name = "IncludeStepCheck";
            this.IncludeStepCheck.Size = new System.Drawing.Size(121, 17);
            this.IncludeStepCheck.TabIndex = 3;
            this.IncludeStepCheck.Text = "&Include step sign-off";
            this.IncludeStepCheck.UseVisualStyleBackColor = true;
            // 
            // RestartOption
            // 
            this.RestartOption.AutoSize = true;
            this.RestartOption.Enabled = false;
            this.RestartOption.Location = new System.Drawing.Point(60, 148);
            this.RestartOption.Name = "RestartOption";
            this.RestartOption.Size = new System.Drawing.Size(111, 17);
            this.RestartOption.TabIndex = 2;
            this.RestartOption.Text = "&Restart numbering";
            this.RestartOption.UseVisualStyleBackColor = true;
            this.RestartOption.Visible = false;
            // 
            // ContinueOption
            // 
            this.ContinueOption.AutoSize = true;
            this.ContinueOption.Checked = true;
            this.ContinueOption.Enabled = false;
            this.ContinueOption.Location = new System.Drawing.Point(29, 150);
            this.ContinueOption.Name = "ContinueOption";
            this.ContinueOption.Size = new System.Drawing.Size(125, 17);
            this.ContinueOption.TabIndex = 1;
            this.ContinueOption.TabStop = true;
            this.ContinueOption.Text = "&Continue previous list";
            this.ContinueOption.UseVisualStyleBackColor = true;
            this.ContinueOption.Visible = false;
            // 
            // TableTemplateLabel
            // 
            this.TableTemplateLabel.AutoSize = true;
            this.TableTemplateLabel.Enabled = false;
            this.TableTemplateLabel.Location = new System.Drawing.Point(7, 152);
            this.TableTemplateLabel.Name = "TableTemplateLabel";
            this.TableTemplateLabel.Size = new System.Drawing.Size(132, 13);
            this.TableTemplateLabel.TabIndex = 0;
            this.TableTemplateLabel.Text = "Outline numbering options:";
            this.TableTemplateLabel.Visible = false;
            // 
            // CopyRowOption
            // 
            this.CopyRowOption.Checked = true;
            this.CopyRowOption.Location = new System.Drawing.Point(12, 12);
            this.CopyRowOption.Name = "CopyRowOption";
            this.CopyRowOption.Size = new System.Drawing.Size(256, 24);
            this.CopyRowOption.TabIndex = 0;
            this.CopyRowOption.TabStop = true;
            this.CopyRowOption.Text = "In&sert a copy of the selected row ";
            this.CopyRowOption.UseVisualStyleBackColor = true;
            this.CopyRowOption.CheckedChanged += new System.EventHandler(this.CopyRowOption_CheckedChanged);
            // 
            // Cancel
            // 
            this.Cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.Cancel.Location = new System.Drawing.Point(147, 168);
            this.Cancel.Name = "Cancel";
            this.Cancel.Size = new System.Drawing.Size(75, 23);
            this.Cancel.TabIndex = 5;
            this.Cancel.Text = "Cancel";
            this.Cancel.UseVisualStyleBackColor = true;
            this.Cancel.Click += new System.EventHandler(this.Cancel_Click);
            // 
            // OK
            // 
            this.OK.Location = new System.Drawing.Point(60, 168);
            this.OK.Name = "OK";
            this.OK.Size = new System.Drawing.Size(75, 23);
            this.OK.TabIndex = 4;
            this.OK.Text = "OK";
            this.OK.UseVisualStyleBackColor = true;
            this.OK.Click += new System.EventHandler(this.OK_Click);
            // 
            // Help
            // 
            this.Help.Location = new System.Drawing.Point(234, 168);
            this.Help.Name = "Help";
            this.Help.Size = new System.Drawing.Size(75, 23);
            this.Help.TabIndex = 6;
            this.Help.Text = "&Help";
            this.Help.UseVisualStyleBackColor = true;
            this.Help.Click += new System.EventHandler(this.Help_Click);
            // 
            // NewRowOption
            // 
            this.NewRowOption.Location = new System.Drawing.Point(12, 42);
            this.NewRowOption.Name = "NewRowOption";
            this.NewRowOption.Size = new System.Drawing.Size(256, 24);
            this.NewRowOption.TabIndex = 1;
            this.NewRowOption.Text = "Insert a &new TorreZa row ";
            this.NewRowOption.UseVisualStyleBackColor = true;
            this.NewRowOption.CheckedChanged += new System.EventHandler(this.NewRowOption_CheckedChanged);
            // 
            // InsertRow
            // 
            this.AcceptButton = this.OK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.Cancel;
            this.ClientSize = new System.Drawing.Size(324, 202);
            this.Controls.Add(this.RowTypeList);
            this.Controls.Add(this.RestartOption);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.ContinueOption);
            this.Controls.Add(this.TableTemplateLabel);
            this.Controls.Add(this.CopyRowOption);
            this.Controls.Add(this.Cancel);
            this.Controls.Add(this.OK);
            this.Controls.Add(this.Help);
            this.Controls.Add(this.NewRowOption);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "InsertRow";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Insert TorreZa Row";
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.InsertRow_KeyDown);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        /// <summary>
        /// Holds the Restart numbering radio button's state as captured by OK_Click; it can also be
        /// set from outside.
        /// </summary>
        public bool RestartNumbering
        {
            get
            {
                return m_bRestartNumbering;
            }
            set
            {
                m_bRestartNumbering = value;
            }
        }

        /// <summary>
        /// Determines whether proposed row will be inserted with sign-off entry fields, 
        /// or sign-off fields for either Concluded Fully or Not Concluded Fully.
        /// </summary>
        public bool IsIncludeSignoff
        {
            get
            {
                return m_bIncludeSignoff;
            }
        }

        /// <summary>
        /// Gets the type of row to be inserted.
        /// </summary>
        public string SelectedRowType
        {
            get
            {
                return m_selectedRowType;
            }
        }

        public bool CopyRow
        {
            get
            {
                return m_CopyRow;
            }
        }

        /// <summary>
        /// Builds the dialog with no selected row: the list is loaded from an empty snapshot and
        /// copying is turned off, so the user can only pick a new row type.
        /// </summary>
        public InsertRow()
        {
            using (FunctionTimer Timer = new FunctionTimer())
            {
                try
                {
                    InitializeComponent();

                    // OK stays disabled until the list has a selected entry;
                    // RowTypeList_SelectedIndexChanged turns it back on once binding or
                    // preselection sets an index.
                    OK.Enabled = false;

                    LoadRowTypes(new SelectionSnapshot());

                    EnableCopyRow(false);

                    m_strHelpFilePath = System.IO.Path.Combine(
                        Globals.ThisDocument.ApplicationPath,
                        HelpFileManager.m_strWMHelpFile);
                }
                catch (Exception ex)
                {
                    Galdalin.CommonLibrary.Tracing.GaldalinTrace.WriteException(ex);
                    throw;
                }
            }
        }

        /// <summary>
        /// Builds the dialog for a selection. EnableDisable reads snap.WpRow.Type without a null
        /// check, so this overload needs a snapshot with a row; otherwise the exception is traced
        /// and rethrown.
        /// </summary>
        public InsertRow(SelectionSnapshot snap)
        {
            using (FunctionTimer Timer = new FunctionTimer())
            {
                try
                {
                    InitializeComponent();

                    OK.Enabled = false;

                    LoadRowTypes(snap);

                    EnableDisable(snap);

                    m_strHelpFilePath = System.IO.Path.Combine(
                        Globals.ThisDocument.ApplicationPath,
                        HelpFileManager.m_strWMHelpFile);
                }
                catch (Exception ex)
                {
                    Galdalin.CommonLibrary.Tracing.GaldalinTrace.WriteException(ex);
                    throw;
                }
            }
        }

        /// <summary>
        /// Binds the list to display names and preselects one. Program Step and Question rows
        /// preselect their own name; every other row type preselects Comment; if the wanted name is
        /// not in the list, the selection the binding left stays.
        /// </summary>
        private void LoadRowTypes(SelectionSnapshot snap)
        {
            using (FunctionTimer Timer = new FunctionTimer())
            {
                try
                {
                    // Clearing the data source first lets the method rebind a fresh list when the
                    // control already has one.
                    RowTypeList.DataSource = null;

                    // The table is identified by parsing the snapshot's table-level bookmark as a
                    // Guid, so a bookmark string that is not in Guid format throws here.
                    ArrayList arrRowType = Globals.ThisDocument.KTDataAccess.GetAvailableRowTypes(new Guid(snap.TableLevelBookmark), Globals.ThisDocument.KTWorkpaperMode);

                    // Replaces each boxed RowType with its display name in place, so the list
                    // shows text such as "Table Header" rather than enum names.
                    TranslateRowTypeArrayToNameArray(ref arrRowType);

                    RowTypeList.DataSource = arrRowType;

                    if (snap.WpRow != null)
                    {
                        // Remembered as a display name; the copy branch of EnableDisableOptions
                        // compares against it.
                        m_CurrentSelectedRowTypeName = TranslateRowTypeToName(snap.WpRow.Type);

                        int iFoundIndex = -1;

                        if (snap.WpRow.Type == RowType.ProgramStep || snap.WpRow.Type == RowType.Question)
                        {
                            iFoundIndex = RowTypeList.FindStringExact(m_CurrentSelectedRowTypeName);
                        }
                        else
                        {
                            iFoundIndex = RowTypeList.FindStringExact(TranslateRowTypeToName(RowType.Comment));
                        }

                        // FindStringExact returns -1 when no entry matches, in which case the
                        // current selection is left unchanged.
                        if (iFoundIndex > -1)
                        {
                            RowTypeList.SelectedIndex = iFoundIndex;
                        }
                    }
                }
                catch (Exception ex)
                {
                    Galdalin.CommonLibrary.Tracing.GaldalinTrace.WriteException(ex);
                    throw;
                }
            }
        }

        /// <summary>
        ///Enable/Disable the insert row dialog box options when a new row is inserted(Using Insert New Row option.
        /// </summary>
        /// <param name="snap"></param>

        private void EnableDisable(SelectionSnapshot snap)
        {

            using (FunctionTimer Timer = new FunctionTimer())
            {

                try
                {
                    // Copy is allowed only when the row's enum name is Question, Answer or
                    // Generic; for any other row type the dialog falls back to new-row mode.
                    m_rowType = snap.WpRow.Type.ToString();

                    if (m_rowType.Equals(m_strConstQuestionName) ||
                        m_rowType.Equals("Answer") || m_rowType.Equals("Generic"))
                    {
                        m_CopyRow = true;
                    }
                    else
                    {
                        m_CopyRow = false;
                    }


                    EnableCopyRow(m_CopyRow);
                }
                catch (Exception ex)
                {
                    Galdalin.CommonLibrary.Tracing.GaldalinTrace.WriteException(ex);
                    throw;
                }
            }
        }

        /// <summary>
        /// Enable/Disable the CopyRow option 
        /// </summary>
        /// <param name="CopyRow"></param>
        private void EnableCopyRow(bool CopyRow)
        {
            // The order of steps matters because setting Checked raises the radio buttons'
            // CheckedChanged handlers, which also change the list and options.
            try
            {
                if (CopyRow)
                {
                    //Clieked on Insert a copy of the selected row
                    CopyRowOption.Enabled = true;
                    // The designer already sets CopyRowOption checked, so this assignment may
                    // raise no event; the list is therefore disabled and the options refreshed
                    // explicitly below.
                    CopyRowOption.Checked = true;
                    RowTypeList.Enabled = false;
                    EnableDisableOptions();

                }
                else
                {
                    // Click on Insert a new TorreZa row
                    CopyRowOption.Enabled = false;
                    // CopyRowOption is disabled before being unchecked, so its CheckedChanged
                    // handler, which acts only while the option is enabled, does nothing here.
                    CopyRowOption.Checked = false;
                    // If NewRowOption was not already checked, this raises its handler, which
                    // enables the list, clears m_CopyRow and refreshes the options.
                    NewRowOption.Checked = true;
                    RowTypeList.Enabled = true;
                    // Options are refreshed only when the list has a selection, since the new-row
                    // branch of EnableDisableOptions reads the selected value.
                    if (RowTypeList.SelectedIndex > -1)
                    {
                        EnableDisableOptions();
                    }
                }
            }
            catch (Exception ex)
            {
                Galdalin.CommonLibrary.Tracing.GaldalinTrace.WriteException(ex);
                throw;
            }
        }

        /// <summary>
        /// The result is always an enum name: with the list enabled, the display name is mapped
        /// back, e.g. "Program Step" gives RowType.ProgramStep and then "ProgramStep"; with the
        /// list disabled, the selected row's own name is reused. The sign-off and restart flags are
        /// captured at the same time.
        /// </summary>
        private void OK_Click(object sender, System.EventArgs e)
        {
            using (FunctionTimer Timer = new FunctionTimer())
            {
                try
                {
                    // The list's enabled state, not m_CopyRow, decides which source is used.
                    if (RowTypeList.Enabled)
                    {
                        m_selectedRowType = TranslateNameToRowType(RowTypeList.SelectedValue.ToString()).ToString();
                    }
                    else
                    {
                        m_selectedRowType = m_rowType;
                    }

                    m_bIncludeSignoff = IncludeStepCheck.Checked;
                    m_bRestartNumbering = RestartOption.Checked;
                    // No DialogResult is assigned here, unlike the Cancel button, so
                    // SelectedRowType is what tells OK apart from Cancel.
                    Close();
                }
                catch (Exception ex)
                {
                    Galdalin.CommonLibrary.Tracing.GaldalinTrace.WriteException(ex);
                    throw;
                }
            }
        }

        private void Cancel_Click(object sender, System.EventArgs e)
        {
            using (FunctionTimer Timer = new FunctionTimer())
            {
                try
                {
                    // Escape also reaches this handler because the button is the form's
                    // CancelButton.
                    m_selectedRowType = string.Empty;
                    Close();
                }
                catch (Exception ex)
                {
                    Galdalin.CommonLibrary.Tracing.GaldalinTrace.WriteException(ex);
                    throw;
                }
            }
        }

        /// <summary>
        /// Opens the Insert New Row help topic; failures are traced but not rethrown, so a missing
        /// help file leaves the dialog usable.
        /// </summary>
        private void Help_Click(object sender, System.EventArgs e)
        {
            using (FunctionTimer Timer = new FunctionTimer())
            {
                try
                {
                    HelpFileManager help = new HelpFileManager(m_strHelpFilePath);
                    help.ShowHTMLHelp(Convert.ToInt32(HelpFileManager.KT_HH_HelpTopic.KT_Topic_InsertNewRow), 0);



                }
                catch (Exception ex)
                {
                    Galdalin.CommonLibrary.Tracing.GaldalinTrace.WriteException(ex);
                }
            }
        }

        private void RowTypeList_SelectedIndexChanged(object sender, System.EventArgs e)
        {

            try
            {
                // OK is enabled exactly when an entry is selected; an index of -1 means no
                // selection.
                OK.Enabled = (RowTypeList.SelectedIndex != -1);
                EnableDisableOptions();
            }
            catch (Exception ex)
            {
                Galdalin.CommonLibrary.Tracing.GaldalinTrace.WriteException(ex);
                throw;
            }

        }

        /// <summary>
        /// CheckedChanged fires both when the option is checked and when it is unchecked; only the
        /// checked case switches to new-row mode.
        /// </summary>
        private void NewRowOption_CheckedChanged(object sender, System.EventArgs e)
        {
            try
            {
                if (NewRowOption.Checked == true)
                {
                    RowTypeList.Enabled = true;
                    m_CopyRow = false;
                    EnableDisableOptions();
                }
            }
            catch (Exception ex)
            {
                Galdalin.CommonLibrary.Tracing.GaldalinTrace.WriteException(ex);
                throw;
            }
        }

        /// <summary>
        /// Unlike the new-row handler, this one tests Enabled rather than Checked, so it also runs
        /// when the option is being unchecked while enabled.
        /// </summary>
        private void CopyRowOption_CheckedChanged(object sender, System.EventArgs e)
        {
            try
            {
                if (CopyRowOption.Enabled == true)
                {
                    RowTypeList.Enabled = false;
                    m_CopyRow = true;
                    EnableDisableOptions();
                }
            }
            catch (Exception ex)
            {
                Galdalin.CommonLibrary.Tracing.GaldalinTrace.WriteException(ex);
                throw;
            }

        }

        /// <summary>
        /// Decides which options apply. In copy mode it keys on the remembered name of the selected
        /// document row; in new-row mode it keys on the list's selected display name. Program Step
        /// enables both the sign-off checkbox and the numbering label, Question enables only the
        /// label, and any other type disables both. All comparisons ignore case.
        /// </summary>
        private void EnableDisableOptions()
        {
            try
            {
                if (CopyRowOption.Checked == true)
                {
                    // Compares against the enum's ToString form, e.g. "ProgramStep", while the
                    // remembered name is a display name produced by TranslateRowTypeToName.
                    if (string.Compare(m_CurrentSelectedRowTypeName, RowType.ProgramStep.ToString(), true) == 0)
                    {
                        IncludeStepCheck.Enabled = true;
                        TableTemplateLabel.Enabled = true;
                    }
                    else if (string.Compare(m_CurrentSelectedRowTypeName, RowType.Question.ToString(), true) == 0)
                    {
                        IncludeStepCheck.Enabled = false;
                        TableTemplateLabel.Enabled = true;
                    }
                    else
                    {
                        IncludeStepCheck.Enabled = false;
                        TableTemplateLabel.Enabled = false;
                    }


                }
                else
                {
                    // SelectedValue may be null when nothing is selected; it is then read as an
                    // empty name.
                    if (string.Compare(Convert.ToString(RowTypeList.SelectedValue), m_strConstProgramStepName, true) == 0)
                    {
                        // User selects Program Step
                        IncludeStepCheck.Enabled = true;
                        TableTemplateLabel.Enabled = true;
                    }
                    else if (string.Compare(Convert.ToString(RowTypeList.SelectedValue), m_strConstQuestionName, true) == 0)
                    {
                        // User selects Question
                        IncludeStepCheck.Enabled = false;
                        TableTemplateLabel.Enabled = true;
                    }
                    else
                    {
                        // User selects Answer or Related Workpaper or Generic or Finding Conclusion
                        IncludeStepCheck.Enabled = false;
                        TableTemplateLabel.Enabled = false;
                    }
                }
            }
            catch (Exception ex)
            {
                Galdalin.CommonLibrary.Tracing.GaldalinTrace.WriteException(ex);
                throw;
            }
        }

        /// <summary>
        /// Gets the InsertRow name object for stored rowtype values.
        /// </summary>

        private string TranslateRowTypeToName(RowType rowType)
        {
            string strRowTypeName;

            try
            {
                switch (rowType)
                {
                    case RowType.TableHeader:
                        strRowTypeName = "Table Header";
                        break;
                    case RowType.TableSectionHeader:
                        strRowTypeName = "Table Section Header";
                        break;
                    case RowType.Text:
                        strRowTypeName = "Text";
                        break;
                    case RowType.ProgramStep:
                        strRowTypeName = m_strConstProgramStepName;
                        break;
                    case RowType.Question:
                        strRowTypeName = m_strConstQuestionName;
                        break;
                    case RowType.Comment:
                        strRowTypeName = "Comment";
                        break;
                    case RowType.RelatedWorkpaper:
                        strRowTypeName = "Related Workpaper";
                        break;
                    case RowType.Generic:
                        strRowTypeName = "Generic";
                        break;
                    case RowType.Spacer:
                        strRowTypeName = "Spacer";
                        break;
                    case RowType.TableBottom:
                        strRowTypeName = "Table Bottom";
                        break;
                    case RowType.Undefined:
                        strRowTypeName = "Undefined";
                        break;
                    default:
                        strRowTypeName = "";
                        break;
                }
            }
            catch (Exception ex)
            {
                Galdalin.CommonLibrary.Tracing.GaldalinTrace.WriteException(ex);
                throw;
            }
            return strRowTypeName;
        }

        /// <summary>
        /// Inverse of TranslateRowTypeToName for the listed names. Matching is exact and
        /// case-sensitive, and any unknown name, including an empty one, maps to Undefined.
        /// </summary>
        private RowType TranslateNameToRowType(string strRowTypeName)
        {
            RowType eRowType;

            try
            {
                switch (strRowTypeName)
                {
                    case "Table Header":
                        eRowType = RowType.TableHeader;
                        break;
                    case "Table Section Header":
                        eRowType = RowType.TableSectionHeader;
                        break;
                    case "Text":
                        eRowType = RowType.Text;
                        break;
                    case m_strConstProgramStepName:
                        eRowType = RowType.ProgramStep;
                        break;
                    case m_strConstQuestionName:
                        eRowType = RowType.Question;
                        break;
                    case "Comment":
                        eRowType = RowType.Comment;
                        break;
                    case "Related Workpaper":
                        eRowType = RowType.RelatedWorkpaper;
                        break;
                    case "Generic":
                        eRowType = RowType.Generic;
                        break;
                    case "Spacer":
                        eRowType = RowType.Spacer;
                        break;
                    case "Table Bottom":
                        eRowType = RowType.TableBottom;
                        break;
                    case "Undefined":
                        eRowType = RowType.Undefined;
                        break;
                    default:
                        eRowType = RowType.Undefined;
                        break;
                }
            }
            catch (Exception ex)
            {
                Galdalin.CommonLibrary.Tracing.GaldalinTrace.WriteException(ex);
                throw;
            }
            return eRowType;
        }

        /// <summary>
        /// Rewrites the list in place, so it holds boxed RowType values before the call and strings
        /// after it; an element that is not a RowType throws InvalidCastException, which is traced
        /// and rethrown.
        /// </summary>
        private void TranslateRowTypeArrayToNameArray(ref ArrayList arrRowType)
        {
            try
            {
                for (int i = 0; i < arrRowType.Count; i++)
                {
                    RowType rowType = (RowType)arrRowType[i];
                    arrRowType[i] = TranslateRowTypeToName(rowType);
                }
            }
            catch (Exception ex)
            {
                Galdalin.CommonLibrary.Tracing.GaldalinTrace.WriteException(ex);
                throw;
            }
        }

        /// <summary>
        /// Reverses TranslateRowTypeArrayToNameArray in place, turning each display name into a
        /// boxed RowType; a non-string element throws on the cast.
        /// </summary>
        private void TranslateNameArrayToRowTypeArray(ref ArrayList arrName)
        {
            try
            {
                for (int i = 0; i < arrName.Count; i++)
                {
                    string strElm = (string)arrName[i];
                    arrName[i] = TranslateNameToRowType(strElm);
                }
            }
            catch (Exception ex)
            {
                Galdalin.CommonLibrary.Tracing.GaldalinTrace.WriteException(ex);
                throw;
            }
        }

        /// <summary>
        /// F1 opens the same help topic as the Help button; KeyPreview routes the key here
        /// whichever control has focus, and help failures are traced without being rethrown.
        /// </summary>
        private void InsertRow_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.F1)
            {
                try
                {
                    HelpFileManager help = new HelpFileManager(m_strHelpFilePath);
                    help.ShowHTMLHelp(Convert.ToInt32(HelpFileManager.KT_HH_HelpTopic.KT_Topic_InsertNewRow), 0);

                }
                catch (Exception ex)
                {
                    Galdalin.CommonLibrary.Tracing.GaldalinTrace.WriteException(ex);
                }
            }
        }

    }
}
