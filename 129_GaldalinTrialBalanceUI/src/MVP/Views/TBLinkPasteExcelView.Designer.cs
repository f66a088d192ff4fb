using Galdalin.CommonLibrary.CommonUI;
using Galdalin.TrialBalance.BL.Enums;
using Galdalin.TrialBalance.Infrastructure;
using Galdalin.TrialBalance.UI.MVP.IViews;
using Galdalin.TrialBalance.UI.MVP.Presenters;
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using OperatorOptions = Galdalin.TrialBalance.BL.Enums.TBLinkInsert.OperatorOptions;
using PasteOptions = Galdalin.TrialBalance.BL.Enums.TBLinkInsert.PasteOptions;
using SignOptions = Galdalin.TrialBalance.BL.Enums.TBLinkInsert.SignOptions;

namespace Galdalin.TrialBalance.UI.MVP.Views
{
    public class TBLinkPasteExcelView : TBLinkPasteExcelView_Base, ITBLinkPasteExcelView, IGenericBaseView<TBLinkPasteExcelPresenter>
    {
        private const int _formId = 1300;
        private string[] visualControls;
        private System.ComponentModel.IContainer components;

        #region "Windows Designer Generated Code "
        public TBLinkPasteExcelView() : base()
        {
            // This call is required by the Windows Form Designer.
            InitializeComponent();

            visualControls = new string[] { "components", "ToolTipMain", "OB_None", "OB_Add", "OB_Subtract", "OB_Multiply", "OB_Divide", "Frame2", "OB_Normal", "OB_Inverse", "OB_Absolute", "Frame4", "CB_OK", "CB_Cancel", "txt_rounding", "chk_Rounding", "vs_Rounding", "chkRange", "OB_Paste_Sum", "OB_Paste", "Frame1" };

            _noneRadioButton.Tag = OperatorOptions.None;
            _addRadioButton.Tag = OperatorOptions.Add;
            _subtractRadioButton.Tag = OperatorOptions.Subtract;
            _multiplyRadioButton.Tag = OperatorOptions.Multiply;
            _divideRadioButton.Tag = OperatorOptions.Divide;
        }

        //Required by the Windows Form Designer
        public System.Windows.Forms.ToolTip ToolTipMain;

        public System.Windows.Forms.RadioButton _noneRadioButton;

        public System.Windows.Forms.RadioButton _addRadioButton;

        public System.Windows.Forms.RadioButton _subtractRadioButton;

        public System.Windows.Forms.RadioButton _multiplyRadioButton;

        public System.Windows.Forms.RadioButton _divideRadioButton;

        public System.Windows.Forms.GroupBox _operatorOptionsGroupBox;

        public System.Windows.Forms.RadioButton _actualRadioButton;

        public System.Windows.Forms.RadioButton _reverseSignRadioButton;

        public System.Windows.Forms.RadioButton _absoluteValueRadioButton;

        public System.Windows.Forms.GroupBox _signOptionsGroupBox;

        public System.Windows.Forms.Button _okButton;

        public System.Windows.Forms.Button _cancelButton;

        public System.Windows.Forms.CheckBox _roundingCheckBox;

        public System.Windows.Forms.CheckBox _useRangeCheckBox;

        public System.Windows.Forms.RadioButton _pasteSumRadioButton;

        public System.Windows.Forms.RadioButton _pasteRadioButton;

        public System.Windows.Forms.GroupBox _pasteOptionsGroupBox;

        private System.Windows.Forms.NumericUpDown _roundingOptionsNumericUpDown;

        [System.Diagnostics.DebuggerStepThrough()]
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TBLinkPasteExcelView));
            this.ToolTipMain = new System.Windows.Forms.ToolTip(components);
            this._operatorOptionsGroupBox = new System.Windows.Forms.GroupBox();
            this._noneRadioButton = new System.Windows.Forms.RadioButton();
            this._addRadioButton = new System.Windows.Forms.RadioButton();
            this._subtractRadioButton = new System.Windows.Forms.RadioButton();
            this._multiplyRadioButton = new System.Windows.Forms.RadioButton();
            this._divideRadioButton = new System.Windows.Forms.RadioButton();
            this._signOptionsGroupBox = new System.Windows.Forms.GroupBox();
            this._actualRadioButton = new System.Windows.Forms.RadioButton();
            this._reverseSignRadioButton = new System.Windows.Forms.RadioButton();
            this._absoluteValueRadioButton = new System.Windows.Forms.RadioButton();
            this._okButton = new System.Windows.Forms.Button();
            this._cancelButton = new System.Windows.Forms.Button();
            this._roundingCheckBox = new System.Windows.Forms.CheckBox();
            this._pasteOptionsGroupBox = new System.Windows.Forms.GroupBox();
            this._useRangeCheckBox = new System.Windows.Forms.CheckBox();
            this._pasteSumRadioButton = new System.Windows.Forms.RadioButton();
            this._pasteRadioButton = new System.Windows.Forms.RadioButton();
            this._roundingOptionsNumericUpDown = new System.Windows.Forms.NumericUpDown();
            this._operatorOptionsGroupBox.SuspendLayout();
            this._signOptionsGroupBox.SuspendLayout();
            this._pasteOptionsGroupBox.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._roundingOptionsNumericUpDown)).BeginInit();
            this.SuspendLayout();
            // 
            // _operatorOptionsGroupBox
            // 
            this._operatorOptionsGroupBox.BackColor = System.Drawing.SystemColors.Control;
            this._operatorOptionsGroupBox.Controls.Add(this._noneRadioButton);
            this._operatorOptionsGroupBox.Controls.Add(this._addRadioButton);
            this._operatorOptionsGroupBox.Controls.Add(this._subtractRadioButton);
            this._operatorOptionsGroupBox.Controls.Add(this._multiplyRadioButton);
            this._operatorOptionsGroupBox.Controls.Add(this._divideRadioButton);
            this._operatorOptionsGroupBox.ForeColor = System.Drawing.SystemColors.ControlText;
            this._operatorOptionsGroupBox.Location = new System.Drawing.Point(8, 74);
            this._operatorOptionsGroupBox.Name = "_operatorOptionsGroupBox";
            this._operatorOptionsGroupBox.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._operatorOptionsGroupBox.Size = new System.Drawing.Size(145, 116);
            this._operatorOptionsGroupBox.TabIndex = 7;
            this._operatorOptionsGroupBox.TabStop = false;
            this._operatorOptionsGroupBox.Text = "Operator Options";
            // 
            // _noneRadioButton
            // 
            this._noneRadioButton.BackColor = System.Drawing.SystemColors.Control;
            this._noneRadioButton.Cursor = System.Windows.Forms.Cursors.Default;
            this._noneRadioButton.ForeColor = System.Drawing.SystemColors.ControlText;
            this._noneRadioButton.Location = new System.Drawing.Point(8, 17);
            this._noneRadioButton.Name = "_noneRadioButton";
            this._noneRadioButton.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._noneRadioButton.Size = new System.Drawing.Size(129, 17);
            this._noneRadioButton.TabIndex = 8;
            this._noneRadioButton.TabStop = true;
            this._noneRadioButton.Text = "&None";
            this._noneRadioButton.UseVisualStyleBackColor = false;
            this._noneRadioButton.CheckedChanged += new System.EventHandler(this.OperatorOptions_CheckedChanged);
            // 
            // _addRadioButton
            // 
            this._addRadioButton.BackColor = System.Drawing.SystemColors.Control;
            this._addRadioButton.Cursor = System.Windows.Forms.Cursors.Default;
            this._addRadioButton.ForeColor = System.Drawing.SystemColors.ControlText;
            this._addRadioButton.Location = new System.Drawing.Point(8, 35);
            this._addRadioButton.Name = "_addRadioButton";
            this._addRadioButton.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._addRadioButton.Size = new System.Drawing.Size(121, 17);
            this._addRadioButton.TabIndex = 9;
            this._addRadioButton.Text = "&Add";
            this._addRadioButton.UseVisualStyleBackColor = false;
            this._addRadioButton.CheckedChanged += new System.EventHandler(this.OperatorOptions_CheckedChanged);
            // 
            // _subtractRadioButton
            // 
            this._subtractRadioButton.BackColor = System.Drawing.SystemColors.Control;
            this._subtractRadioButton.Cursor = System.Windows.Forms.Cursors.Default;
            this._subtractRadioButton.ForeColor = System.Drawing.SystemColors.ControlText;
            this._subtractRadioButton.Location = new System.Drawing.Point(8, 53);
            this._subtractRadioButton.Name = "_subtractRadioButton";
            this._subtractRadioButton.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._subtractRadioButton.Size = new System.Drawing.Size(89, 17);
            this._subtractRadioButton.TabIndex = 10;
            this._subtractRadioButton.Text = "Su&btract";
            this._subtractRadioButton.UseVisualStyleBackColor = false;
            this._subtractRadioButton.CheckedChanged += new System.EventHandler(this.OperatorOptions_CheckedChanged);
            // 
            // _multiplyRadioButton
            // 
            this._multiplyRadioButton.BackColor = System.Drawing.SystemColors.Control;
            this._multiplyRadioButton.Cursor = System.Windows.Forms.Cursors.Default;
            this._multiplyRadioButton.ForeColor = System.Drawing.SystemColors.ControlText;
            this._multiplyRadioButton.Location = new System.Drawing.Point(8, 71);
            this._multiplyRadioButton.Name = "_multiplyRadioButton";
            this._multiplyRadioButton.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._multiplyRadioButton.Size = new System.Drawing.Size(81, 17);
            this._multiplyRadioButton.TabIndex = 11;
            this._multiplyRadioButton.Text = "&Multiply";
            this._multiplyRadioButton.UseVisualStyleBackColor = false;
            this._multiplyRadioButton.CheckedChanged += new System.EventHandler(this.OperatorOptions_CheckedChanged);
            // 
            // _divideRadioButton
            // 
            this._divideRadioButton.BackColor = System.Drawing.SystemColors.Control;
            this._divideRadioButton.Cursor = System.Windows.Forms.Cursors.Default;
            this._divideRadioButton.ForeColor = System.Drawing.SystemColors.ControlText;
            this._divideRadioButton.Location = new System.Drawing.Point(8, 88);
            this._divideRadioButton.Name = "_divideRadioButton";
            this._divideRadioButton.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._divideRadioButton.Size = new System.Drawing.Size(65, 17);
            this._divideRadioButton.TabIndex = 12;
            this._divideRadioButton.Text = "&Divide";
            this._divideRadioButton.UseVisualStyleBackColor = false;
            this._divideRadioButton.CheckedChanged += new System.EventHandler(this.OperatorOptions_CheckedChanged);
            // 
            // _signOptionsGroupBox
            // 
            this._signOptionsGroupBox.BackColor = System.Drawing.SystemColors.Control;
            this._signOptionsGroupBox.Controls.Add(this._actualRadioButton);
            this._signOptionsGroupBox.Controls.Add(this._reverseSignRadioButton);
            this._signOptionsGroupBox.Controls.Add(this._absoluteValueRadioButton);
            this._signOptionsGroupBox.ForeColor = System.Drawing.SystemColors.ControlText;
            this._signOptionsGroupBox.Location = new System.Drawing.Point(161, 75);
            this._signOptionsGroupBox.Name = "_signOptionsGroupBox";
            this._signOptionsGroupBox.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._signOptionsGroupBox.Size = new System.Drawing.Size(137, 114);
            this._signOptionsGroupBox.TabIndex = 13;
            this._signOptionsGroupBox.TabStop = false;
            this._signOptionsGroupBox.Text = "Sign Options";
            // 
            // _actualRadioButton
            // 
            this._actualRadioButton.BackColor = System.Drawing.SystemColors.Control;
            this._actualRadioButton.Cursor = System.Windows.Forms.Cursors.Default;
            this._actualRadioButton.ForeColor = System.Drawing.SystemColors.ControlText;
            this._actualRadioButton.Location = new System.Drawing.Point(10, 17);
            this._actualRadioButton.Name = "_actualRadioButton";
            this._actualRadioButton.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._actualRadioButton.Size = new System.Drawing.Size(113, 25);
            this._actualRadioButton.TabIndex = 14;
            this._actualRadioButton.TabStop = true;
            this._actualRadioButton.Text = "A&ctual";
            this._actualRadioButton.UseVisualStyleBackColor = false;
            this._actualRadioButton.CheckedChanged += new System.EventHandler(this.Actual_CheckedChanged);
            // 
            // _reverseSignRadioButton
            // 
            this._reverseSignRadioButton.BackColor = System.Drawing.SystemColors.Control;
            this._reverseSignRadioButton.Cursor = System.Windows.Forms.Cursors.Default;
            this._reverseSignRadioButton.ForeColor = System.Drawing.SystemColors.ControlText;
            this._reverseSignRadioButton.Location = new System.Drawing.Point(10, 42);
            this._reverseSignRadioButton.Name = "_reverseSignRadioButton";
            this._reverseSignRadioButton.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._reverseSignRadioButton.Size = new System.Drawing.Size(105, 17);
            this._reverseSignRadioButton.TabIndex = 15;
            this._reverseSignRadioButton.Text = "R&everse sign";
            this._reverseSignRadioButton.UseVisualStyleBackColor = false;
            this._reverseSignRadioButton.CheckedChanged += new System.EventHandler(this.ReverseSign_CheckedChanged);
            // 
            // _absoluteValueRadioButton
            // 
            this._absoluteValueRadioButton.BackColor = System.Drawing.SystemColors.Control;
            this._absoluteValueRadioButton.Cursor = System.Windows.Forms.Cursors.Default;
            this._absoluteValueRadioButton.ForeColor = System.Drawing.SystemColors.ControlText;
            this._absoluteValueRadioButton.Location = new System.Drawing.Point(10, 63);
            this._absoluteValueRadioButton.Name = "_absoluteValueRadioButton";
            this._absoluteValueRadioButton.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._absoluteValueRadioButton.Size = new System.Drawing.Size(113, 17);
            this._absoluteValueRadioButton.TabIndex = 16;
            this._absoluteValueRadioButton.Text = "Absolute &value";
            this._absoluteValueRadioButton.UseVisualStyleBackColor = false;
            this._absoluteValueRadioButton.CheckedChanged += new System.EventHandler(this.AbsoluteValue_CheckedChanged);
            // 
            // _okButton
            // 
            this._okButton.BackColor = System.Drawing.SystemColors.Control;
            this._okButton.Cursor = System.Windows.Forms.Cursors.Default;
            this._okButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            this._okButton.ForeColor = System.Drawing.SystemColors.ControlText;
            this._okButton.Location = new System.Drawing.Point(212, 7);
            this._okButton.Name = "_okButton";
            this._okButton.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._okButton.Size = new System.Drawing.Size(89, 24);
            this._okButton.TabIndex = 1;
            this._okButton.Text = "OK";
            this._okButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this._okButton.UseVisualStyleBackColor = false;
            this._okButton.Click += new System.EventHandler(this.OkButton_Click);
            // 
            // _cancelButton
            // 
            this._cancelButton.BackColor = System.Drawing.SystemColors.Control;
            this._cancelButton.Cursor = System.Windows.Forms.Cursors.Default;
            this._cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this._cancelButton.ForeColor = System.Drawing.SystemColors.ControlText;
            this._cancelButton.Location = new System.Drawing.Point(212, 35);
            this._cancelButton.Name = "_cancelButton";
            this._cancelButton.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._cancelButton.Size = new System.Drawing.Size(89, 24);
            this._cancelButton.TabIndex = 2;
            this._cancelButton.Text = "Cancel";
            this._cancelButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this._cancelButton.UseVisualStyleBackColor = false;
            this._cancelButton.Click += new System.EventHandler(this.CancelButton_Click);
            // 
            // _roundingCheckBox
            // 
            this._roundingCheckBox.BackColor = System.Drawing.SystemColors.Control;
            this._roundingCheckBox.Cursor = System.Windows.Forms.Cursors.Default;
            this._roundingCheckBox.ForeColor = System.Drawing.SystemColors.ControlText;
            this._roundingCheckBox.Location = new System.Drawing.Point(11, 194);
            this._roundingCheckBox.Name = "_roundingCheckBox";
            this._roundingCheckBox.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._roundingCheckBox.Size = new System.Drawing.Size(79, 19);
            this._roundingCheckBox.TabIndex = 17;
            this._roundingCheckBox.Text = "&Rounding";
            this._roundingCheckBox.UseVisualStyleBackColor = false;
            this._roundingCheckBox.CheckStateChanged += new System.EventHandler(this.Rounding_CheckStateChanged);
            // 
            // _pasteOptionsGroupBox
            // 
            this._pasteOptionsGroupBox.BackColor = System.Drawing.SystemColors.Control;
            this._pasteOptionsGroupBox.Controls.Add(this._useRangeCheckBox);
            this._pasteOptionsGroupBox.Controls.Add(this._pasteSumRadioButton);
            this._pasteOptionsGroupBox.Controls.Add(this._pasteRadioButton);
            this._pasteOptionsGroupBox.ForeColor = System.Drawing.SystemColors.ControlText;
            this._pasteOptionsGroupBox.Location = new System.Drawing.Point(8, 5);
            this._pasteOptionsGroupBox.Name = "_pasteOptionsGroupBox";
            this._pasteOptionsGroupBox.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._pasteOptionsGroupBox.Size = new System.Drawing.Size(145, 65);
            this._pasteOptionsGroupBox.TabIndex = 3;
            this._pasteOptionsGroupBox.TabStop = false;
            this._pasteOptionsGroupBox.Text = "Paste Options";
            // 
            // _useRangeCheckBox
            // 
            this._useRangeCheckBox.BackColor = System.Drawing.Color.Transparent;
            this._useRangeCheckBox.Checked = true;
            this._useRangeCheckBox.CheckState = System.Windows.Forms.CheckState.Checked;
            this._useRangeCheckBox.Cursor = System.Windows.Forms.Cursors.Default;
            this._useRangeCheckBox.ForeColor = System.Drawing.SystemColors.ControlText;
            this._useRangeCheckBox.Location = new System.Drawing.Point(89, 31);
            this._useRangeCheckBox.Name = "_useRangeCheckBox";
            this._useRangeCheckBox.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._useRangeCheckBox.Size = new System.Drawing.Size(62, 32);
            this._useRangeCheckBox.TabIndex = 6;
            this._useRangeCheckBox.Text = "&Use Range";
            this._useRangeCheckBox.UseVisualStyleBackColor = false;
            // 
            // _pasteSumRadioButton
            // 
            this._pasteSumRadioButton.BackColor = System.Drawing.SystemColors.Control;
            this._pasteSumRadioButton.Cursor = System.Windows.Forms.Cursors.Default;
            this._pasteSumRadioButton.ForeColor = System.Drawing.SystemColors.ControlText;
            this._pasteSumRadioButton.Location = new System.Drawing.Point(9, 38);
            this._pasteSumRadioButton.Name = "_pasteSumRadioButton";
            this._pasteSumRadioButton.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._pasteSumRadioButton.Size = new System.Drawing.Size(82, 17);
            this._pasteSumRadioButton.TabIndex = 5;
            this._pasteSumRadioButton.Text = "Paste &Sum";
            this._pasteSumRadioButton.UseVisualStyleBackColor = false;
            this._pasteSumRadioButton.CheckedChanged += new System.EventHandler(this.PasteSum_CheckedChanged);
            // 
            // _pasteRadioButton
            // 
            this._pasteRadioButton.BackColor = System.Drawing.SystemColors.Control;
            this._pasteRadioButton.Cursor = System.Windows.Forms.Cursors.Default;
            this._pasteRadioButton.ForeColor = System.Drawing.SystemColors.ControlText;
            this._pasteRadioButton.Location = new System.Drawing.Point(9, 20);
            this._pasteRadioButton.Name = "_pasteRadioButton";
            this._pasteRadioButton.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._pasteRadioButton.Size = new System.Drawing.Size(64, 17);
            this._pasteRadioButton.TabIndex = 4;
            this._pasteRadioButton.TabStop = true;
            this._pasteRadioButton.Text = "&Paste";
            this._pasteRadioButton.UseVisualStyleBackColor = false;
            this._pasteRadioButton.CheckedChanged += new System.EventHandler(this.Paste_CheckedChanged);
            // 
            // _roundingOptionsNumericUpDown
            // 
            this._roundingOptionsNumericUpDown.Location = new System.Drawing.Point(97, 194);
            this._roundingOptionsNumericUpDown.Maximum = new decimal(new int[] {
            9,
            0,
            0,
            0});
            this._roundingOptionsNumericUpDown.Minimum = new decimal(new int[] {
            9,
            0,
            0,
            -2147483648});
            this._roundingOptionsNumericUpDown.Name = "_roundingOptionsNumericUpDown";
            this._roundingOptionsNumericUpDown.ReadOnly = true;
            this._roundingOptionsNumericUpDown.Size = new System.Drawing.Size(40, 20);
            this._roundingOptionsNumericUpDown.TabIndex = 18;
            this._roundingOptionsNumericUpDown.ValueChanged += new System.EventHandler(this.RoundingPrecision_ValueChanged);
            // 
            // TBLinkPasteExcelView
            // 
            this.AcceptButton = this._okButton;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.CancelButton = this._cancelButton;
            this.ClientSize = new System.Drawing.Size(309, 224);
            this.Controls.Add(this._roundingOptionsNumericUpDown);
            this.Controls.Add(this._operatorOptionsGroupBox);
            this.Controls.Add(this._signOptionsGroupBox);
            this.Controls.Add(this._okButton);
            this.Controls.Add(this._cancelButton);
            this.Controls.Add(this._roundingCheckBox);
            this.Controls.Add(this._pasteOptionsGroupBox);
            this.Cursor = System.Windows.Forms.Cursors.Default;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Location = new System.Drawing.Point(2, 14);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(315, 252);
            this.Name = "TBLinkPasteExcelView";
            this.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Paste TB Link";
            this.Closed += new System.EventHandler(this.Form_Closed);
            this.Load += new System.EventHandler(this.Form_Load);
            this._operatorOptionsGroupBox.ResumeLayout(false);
            this._signOptionsGroupBox.ResumeLayout(false);
            this._pasteOptionsGroupBox.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this._roundingOptionsNumericUpDown)).EndInit();
            this.ResumeLayout(false);
        }
        #endregion "Windows Form Designer generated code "

        private void CancelButton_Click(object eventSender, EventArgs eventArgs)
        {
            try
            {
                Dispose();
            }
            catch (Exception ex)
            {
            }
        }

        private void OkButton_Click(Object eventSender, System.EventArgs eventArgs)
        {
            try
            {
                _presenter.HandleOk();
            }
            catch (Exception ex)
            {
                DialogResult = DialogResult.None;
                MessageBox.Show(this, ex.Message, Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void Rounding_CheckStateChanged(System.Object eventSender, System.EventArgs eventArgs)
        {
            try
            {
                _presenter.HandleRounding_Changed();
            }
            catch (Exception ex)
            {
            }
        }

        private void Form_Closed(System.Object eventSender, System.EventArgs eventArgs)
        {
            try
            {
                Dispose();
            }
            catch (Exception ex)
            {
            }
        }

        private void AbsoluteValue_CheckedChanged(System.Object eventSender, System.EventArgs eventArgs)
        {
            try
            {
                if (((RadioButton)eventSender).Checked)
                {
                    _presenter.HandleSignOption_Changed();
                }
            }
            catch (Exception ex)
            {
            }
        }

        private void ReverseSign_CheckedChanged(System.Object eventSender, System.EventArgs eventArgs)
        {
            try
            {
                if (((RadioButton)eventSender).Checked)
                {
                    _presenter.HandleSignOption_Changed();
                }
            }
            catch (Exception ex)
            {
            }
        }

        private void Actual_CheckedChanged(System.Object eventSender, System.EventArgs eventArgs)
        {
            try
            {
                if (((RadioButton)eventSender).Checked)
                {
                    _presenter.HandleSignOption_Changed();
                }
            }
            catch (Exception ex)
            {
            }
        }

        private void Paste_CheckedChanged(System.Object eventSender, System.EventArgs eventArgs)
        {
            try
            {
                if (((RadioButton)eventSender).Checked)
                {
                    _presenter.HandlePasteOption_Changed();
                    _useRangeCheckBox.Enabled = false;
                }
            }
            catch (Exception ex)
            {
            }
        }

        private void PasteSum_CheckedChanged(System.Object eventSender, System.EventArgs eventArgs)
        {
            try
            {
                if (((RadioButton)eventSender).Checked)
                {
                    _presenter.HandlePasteOption_Changed();
                    _useRangeCheckBox.Enabled = true;
                }
            }
            catch (Exception ex)
            {
            }
        }

        private void RoundingPrecision_ValueChanged(object sender, EventArgs e)
        {
            try
            {
                _presenter.HandleRoundingPrecision_Changed();
            }
            catch (Exception ex)
            {
            }
        }

        private void OperatorOptions_CheckedChanged(System.Object sender, System.EventArgs e)
        {
            try
            {
                if (((RadioButton)sender).Checked)
                {
                    _presenter.HandleOperatorOption_Changed();
                }
            }
            catch (Exception ex)
            {
            }
        }

        public void Form_Load(Object sender, EventArgs e)
        {
            try
            {
                LoadLocale();
                Icon = GlobalResources.MainIcon;
            }
            catch (Exception ex)
            {
            }
        }

        private void LoadLocale()
        {
            Text = Localizer.GetFormText(_formId, 1100);
            _pasteOptionsGroupBox.Text = Localizer.GetFormText(_formId, 1105);
            _operatorOptionsGroupBox.Text = Localizer.GetFormText(_formId, 1110);
            _signOptionsGroupBox.Text = Localizer.GetFormText(_formId, 1115);
            _pasteRadioButton.Text = Localizer.GetFormText(_formId, 1120);
            _pasteSumRadioButton.Text = Localizer.GetFormText(_formId, 1125);
            _useRangeCheckBox.Text = Localizer.GetFormText(_formId, 1130);
            _noneRadioButton.Text = Localizer.GetFormText(_formId, 1135);
            _addRadioButton.Text = Localizer.GetFormText(_formId, 1140);
            _subtractRadioButton.Text = Localizer.GetFormText(_formId, 1145);
            _multiplyRadioButton.Text = Localizer.GetFormText(_formId, 1150);
            _divideRadioButton.Text = Localizer.GetFormText(_formId, 1155);
            _actualRadioButton.Text = Localizer.GetFormText(_formId, 1160);
            _reverseSignRadioButton.Text = Localizer.GetFormText(_formId, 1165);
            _absoluteValueRadioButton.Text = Localizer.GetFormText(_formId, 1170);
            _okButton.Text = Localizer.GetFormText(_formId, 1175);
            _cancelButton.Text = Localizer.GetFormText(_formId, 1180);
        }

        public bool Rounding { get { return _roundingCheckBox.Checked; } set { _roundingCheckBox.Checked = value; } }

        public int RoundingPrecision { get { return (int)_roundingOptionsNumericUpDown.Value; } set { _roundingOptionsNumericUpDown.Value = value; } }

        public bool RoundingPrecisionEnabled { set { _roundingOptionsNumericUpDown.Enabled = value; } }

        public bool UseRange { get { return _useRangeCheckBox.Checked; } set { _useRangeCheckBox.Checked = value; } }

        public PasteOptions PasteOption
        {
            get { return Paste ? PasteOptions.Paste : PasteOptions.PasteSum; }
            set
            {
                Paste = (value == PasteOptions.Paste);
                PasteSum = (value == PasteOptions.PasteSum);
            }
        }

        private bool Paste { get { return _pasteRadioButton.Checked; } set { _pasteRadioButton.Checked = value; } }

        private bool PasteSum { get { return _pasteSumRadioButton.Checked; } set { _pasteSumRadioButton.Checked = value; } }

        public SignOptions SignOption
        {
            get { return SignOptionsReverse ? SignOptions.Reverse : SignOptionsAbsolute ? SignOptions.Absolute : SignOptions.Actual; }
            set
            {
                SignOptionsAbsolute = (value == SignOptions.Absolute);
                SignOptionsActual = (value == SignOptions.Actual);
                SignOptionsReverse = (value == SignOptions.Reverse);
            }
        }

        private bool SignOptionsActual { get { return _actualRadioButton.Checked; } set { _actualRadioButton.Checked = value; } }

        private bool SignOptionsReverse { get { return _reverseSignRadioButton.Checked; } set { _reverseSignRadioButton.Checked = value; } }

        private bool SignOptionsAbsolute { get { return _absoluteValueRadioButton.Checked; } set { _absoluteValueRadioButton.Checked = value; } }

        public OperatorOptions OperatorOption
        {
            get { return _operatorOptionsGroupBox.Controls.Cast<RadioButton>().Where(radioButton => radioButton.Checked).Select(radioButton => (OperatorOptions)radioButton.Tag).FirstOrDefault(); }
            set
            {
                foreach (RadioButton radioButton in _operatorOptionsGroupBox.Controls.Cast<RadioButton>().Where(radioButton => (OperatorOptions)radioButton.Tag == value))
                {
                    radioButton.Checked = true;
                    break;
                }
            }
        }

    }
}
