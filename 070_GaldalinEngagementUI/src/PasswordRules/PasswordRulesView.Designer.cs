namespace Galdalin.Engagement.UI.PasswordRules
{
  partial class PasswordRulesView
  {
    private System.ComponentModel.IContainer components = null;

    private System.Windows.Forms.Button _okButton;
    private System.Windows.Forms.Button _cancelButton;
    private System.Windows.Forms.CheckBox _minimumCharacterCheckbox;
    private System.Windows.Forms.CheckBox _oneUpperCaseCheckbox;
    private System.Windows.Forms.CheckBox _oneLowerCaseCheckbox;
    private System.Windows.Forms.CheckBox _onedigitCheckbox;
    private System.Windows.Forms.CheckBox _specialcharaterCheckbox;
    private System.Windows.Forms.CheckBox _staffmembernameCheckbox;
    private System.Windows.Forms.NumericUpDown _minimumCharacterSpinner;
    private System.Windows.Forms.Label _maxcharater2Label;
    private System.Windows.Forms.CheckBox _historicalReuseCheckBox;
    private System.Windows.Forms.NumericUpDown _historicalPasswordCountUpDown;
    private System.Windows.Forms.Label _labelHistoricalReuseSuffixLabel;
    private System.Windows.Forms.CheckBox _passwordExpireInDaysCheckBox;
    private System.Windows.Forms.NumericUpDown _expireDaysSpinner;
    private System.Windows.Forms.Label _daysLabel;
    private DevExpress.XtraEditors.GroupControl _rulesGroupControl;
    private System.Windows.Forms.BindingSource _bindingSource;

    protected override void Dispose(bool disposing)
    {
      if (disposing && (this.components != null))
      {
        this.components.Dispose();
      }
      base.Dispose(disposing);
    }

    private void InitializeComponent()
    {
      this.components = new System.ComponentModel.Container();
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PasswordRulesView));
      this._okButton = new System.Windows.Forms.Button();
      this._cancelButton = new System.Windows.Forms.Button();
      this._minimumCharacterCheckbox = new System.Windows.Forms.CheckBox();
      this._oneUpperCaseCheckbox = new System.Windows.Forms.CheckBox();
      this._oneLowerCaseCheckbox = new System.Windows.Forms.CheckBox();
      this._onedigitCheckbox = new System.Windows.Forms.CheckBox();
      this._specialcharaterCheckbox = new System.Windows.Forms.CheckBox();
      this._staffmembernameCheckbox = new System.Windows.Forms.CheckBox();
      this._minimumCharacterSpinner = new System.Windows.Forms.NumericUpDown();
      this._maxcharater2Label = new System.Windows.Forms.Label();
      this._historicalReuseCheckBox = new System.Windows.Forms.CheckBox();
      this._historicalPasswordCountUpDown = new System.Windows.Forms.NumericUpDown();
      this._labelHistoricalReuseSuffixLabel = new System.Windows.Forms.Label();
      this._passwordExpireInDaysCheckBox = new System.Windows.Forms.CheckBox();
      this._expireDaysSpinner = new System.Windows.Forms.NumericUpDown();
      this._daysLabel = new System.Windows.Forms.Label();
      this._rulesGroupControl = new DevExpress.XtraEditors.GroupControl();
      this._bindingSource = new System.Windows.Forms.BindingSource(this.components);
      ((System.ComponentModel.ISupportInitialize)(this._minimumCharacterSpinner)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this._historicalPasswordCountUpDown)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this._expireDaysSpinner)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this._rulesGroupControl)).BeginInit();
      this._rulesGroupControl.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this._bindingSource)).BeginInit();
      this.SuspendLayout();
      // 
      // _okButton
      // 
      this._okButton.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this._okButton.Location = new System.Drawing.Point(206, 240);
      this._okButton.Name = "_okButton";
      this._okButton.Size = new System.Drawing.Size(86, 23);
      this._okButton.TabIndex = 0;
      this._okButton.Text = "OK";
      this._okButton.UseVisualStyleBackColor = true;
      this._okButton.Click += new System.EventHandler(this.OkButton_Click);
      // 
      // _cancelButton
      // 
      this._cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
      this._cancelButton.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this._cancelButton.Location = new System.Drawing.Point(298, 240);
      this._cancelButton.Name = "_cancelButton";
      this._cancelButton.Size = new System.Drawing.Size(89, 23);
      this._cancelButton.TabIndex = 1;
      this._cancelButton.Text = "Cancel";
      this._cancelButton.UseVisualStyleBackColor = true;
      // 
      // _minimumCharacterCheckbox
      // 
      this._minimumCharacterCheckbox.AutoSize = true;
      this._minimumCharacterCheckbox.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this._minimumCharacterCheckbox.Location = new System.Drawing.Point(10, 34);
      this._minimumCharacterCheckbox.Name = "_minimumCharacterCheckbox";
      this._minimumCharacterCheckbox.Size = new System.Drawing.Size(65, 19);
      this._minimumCharacterCheckbox.TabIndex = 2;
      this._minimumCharacterCheckbox.Text = "At least";
      this._minimumCharacterCheckbox.UseVisualStyleBackColor = true;
      // 
      // _oneUpperCaseCheckbox
      // 
      this._oneUpperCaseCheckbox.AutoSize = true;
      this._oneUpperCaseCheckbox.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this._oneUpperCaseCheckbox.Location = new System.Drawing.Point(10, 58);
      this._oneUpperCaseCheckbox.Name = "_oneUpperCaseCheckbox";
      this._oneUpperCaseCheckbox.Size = new System.Drawing.Size(229, 19);
      this._oneUpperCaseCheckbox.TabIndex = 3;
      this._oneUpperCaseCheckbox.Text = "At least 1 upper case character (A to Z)";
      this._oneUpperCaseCheckbox.UseVisualStyleBackColor = true;
      // 
      // _oneLowerCaseCheckbox
      // 
      this._oneLowerCaseCheckbox.AutoSize = true;
      this._oneLowerCaseCheckbox.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this._oneLowerCaseCheckbox.Location = new System.Drawing.Point(10, 80);
      this._oneLowerCaseCheckbox.Name = "_oneLowerCaseCheckbox";
      this._oneLowerCaseCheckbox.Size = new System.Drawing.Size(223, 19);
      this._oneLowerCaseCheckbox.TabIndex = 4;
      this._oneLowerCaseCheckbox.Text = "At least 1 lower case character (a to z)";
      this._oneLowerCaseCheckbox.UseVisualStyleBackColor = true;
      // 
      // _onedigitCheckbox
      // 
      this._onedigitCheckbox.AutoSize = true;
      this._onedigitCheckbox.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this._onedigitCheckbox.Location = new System.Drawing.Point(10, 102);
      this._onedigitCheckbox.Name = "_onedigitCheckbox";
      this._onedigitCheckbox.Size = new System.Drawing.Size(141, 19);
      this._onedigitCheckbox.TabIndex = 5;
      this._onedigitCheckbox.Text = "At least 1 digit (0 to 9)";
      this._onedigitCheckbox.UseVisualStyleBackColor = true;
      // 
      // _specialcharaterCheckbox
      // 
      this._specialcharaterCheckbox.AutoSize = true;
      this._specialcharaterCheckbox.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this._specialcharaterCheckbox.Location = new System.Drawing.Point(10, 125);
      this._specialcharaterCheckbox.Name = "_specialcharaterCheckbox";
      this._specialcharaterCheckbox.Size = new System.Drawing.Size(256, 19);
      this._specialcharaterCheckbox.TabIndex = 6;
      this._specialcharaterCheckbox.Text = "At least 1 special character (space is special)";
      this._specialcharaterCheckbox.UseVisualStyleBackColor = true;
      // 
      // _staffmembernameCheckbox
      // 
      this._staffmembernameCheckbox.AutoSize = true;
      this._staffmembernameCheckbox.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this._staffmembernameCheckbox.Location = new System.Drawing.Point(10, 147);
      this._staffmembernameCheckbox.Name = "_staffmembernameCheckbox";
      this._staffmembernameCheckbox.Size = new System.Drawing.Size(254, 19);
      this._staffmembernameCheckbox.TabIndex = 7;
      this._staffmembernameCheckbox.Text = "Must not contain staff member login name";
      this._staffmembernameCheckbox.UseVisualStyleBackColor = true;
      // 
      // _minimumCharacterSpinner
      // 
      this._minimumCharacterSpinner.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this._minimumCharacterSpinner.Location = new System.Drawing.Point(74, 33);
      this._minimumCharacterSpinner.Maximum = new decimal(new int[] { 128, 0, 0, 0 });
      this._minimumCharacterSpinner.Minimum = new decimal(new int[] { 13, 0, 0, 0 });
      this._minimumCharacterSpinner.Name = "_minimumCharacterSpinner";
      this._minimumCharacterSpinner.Size = new System.Drawing.Size(45, 23);
      this._minimumCharacterSpinner.TabIndex = 9;
      this._minimumCharacterSpinner.Value = new decimal(new int[] { 13, 0, 0, 0 });
      // 
      // _maxcharater2Label
      // 
      this._maxcharater2Label.AutoSize = true;
      this._maxcharater2Label.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this._maxcharater2Label.Location = new System.Drawing.Point(119, 35);
      this._maxcharater2Label.Name = "_maxcharater2Label";
      this._maxcharater2Label.Size = new System.Drawing.Size(215, 15);
      this._maxcharater2Label.TabIndex = 10;
      this._maxcharater2Label.Text = "characters (maximum characters = 128)";
      // 
      // _historicalReuseCheckBox
      // 
      this._historicalReuseCheckBox.AutoSize = true;
      this._historicalReuseCheckBox.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this._historicalReuseCheckBox.Location = new System.Drawing.Point(10, 170);
      this._historicalReuseCheckBox.Margin = new System.Windows.Forms.Padding(2);
      this._historicalReuseCheckBox.Name = "_historicalReuseCheckBox";
      this._historicalReuseCheckBox.Size = new System.Drawing.Size(166, 19);
      this._historicalReuseCheckBox.TabIndex = 11;
      this._historicalReuseCheckBox.Text = "No historical reuse for last ";
      this._historicalReuseCheckBox.UseVisualStyleBackColor = true;
      // 
      // _historicalPasswordCountUpDown
      // 
      this._historicalPasswordCountUpDown.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this._historicalPasswordCountUpDown.Location = new System.Drawing.Point(177, 169);
      this._historicalPasswordCountUpDown.Margin = new System.Windows.Forms.Padding(2);
      this._historicalPasswordCountUpDown.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
      this._historicalPasswordCountUpDown.Name = "_historicalPasswordCountUpDown";
      this._historicalPasswordCountUpDown.Size = new System.Drawing.Size(47, 23);
      this._historicalPasswordCountUpDown.TabIndex = 12;
      this._historicalPasswordCountUpDown.Value = new decimal(new int[] { 1, 0, 0, 0 });
      // 
      // _labelHistoricalReuseSuffixLabel
      // 
      this._labelHistoricalReuseSuffixLabel.AutoSize = true;
      this._labelHistoricalReuseSuffixLabel.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this._labelHistoricalReuseSuffixLabel.Location = new System.Drawing.Point(230, 171);
      this._labelHistoricalReuseSuffixLabel.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
      this._labelHistoricalReuseSuffixLabel.Name = "_labelHistoricalReuseSuffixLabel";
      this._labelHistoricalReuseSuffixLabel.Size = new System.Drawing.Size(62, 15);
      this._labelHistoricalReuseSuffixLabel.TabIndex = 13;
      this._labelHistoricalReuseSuffixLabel.Text = "passwords";
      // 
      // _passwordExpireInDaysCheckBox
      // 
      this._passwordExpireInDaysCheckBox.AutoSize = true;
      this._passwordExpireInDaysCheckBox.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this._passwordExpireInDaysCheckBox.Location = new System.Drawing.Point(10, 191);
      this._passwordExpireInDaysCheckBox.Margin = new System.Windows.Forms.Padding(2);
      this._passwordExpireInDaysCheckBox.Name = "_passwordExpireInDaysCheckBox";
      this._passwordExpireInDaysCheckBox.Size = new System.Drawing.Size(259, 19);
      this._passwordExpireInDaysCheckBox.TabIndex = 15;
      this._passwordExpireInDaysCheckBox.Text = "Require staff to change their password every";
      this._passwordExpireInDaysCheckBox.UseVisualStyleBackColor = true;
      // 
      // _expireDaysSpinner
      // 
      this._expireDaysSpinner.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this._expireDaysSpinner.Location = new System.Drawing.Point(270, 190);
      this._expireDaysSpinner.Margin = new System.Windows.Forms.Padding(2);
      this._expireDaysSpinner.Name = "_expireDaysSpinner";
      this._expireDaysSpinner.Size = new System.Drawing.Size(50, 23);
      this._expireDaysSpinner.TabIndex = 16;
      // 
      // _daysLabel
      // 
      this._daysLabel.AutoSize = true;
      this._daysLabel.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this._daysLabel.Location = new System.Drawing.Point(325, 193);
      this._daysLabel.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
      this._daysLabel.Name = "_daysLabel";
      this._daysLabel.Size = new System.Drawing.Size(31, 15);
      this._daysLabel.TabIndex = 17;
      this._daysLabel.Text = "days";
      // 
      // _rulesGroupControl
      // 
      this._rulesGroupControl.AppearanceCaption.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this._rulesGroupControl.AppearanceCaption.Options.UseFont = true;
      this._rulesGroupControl.Controls.Add(this._minimumCharacterCheckbox);
      this._rulesGroupControl.Controls.Add(this._daysLabel);
      this._rulesGroupControl.Controls.Add(this._oneUpperCaseCheckbox);
      this._rulesGroupControl.Controls.Add(this._expireDaysSpinner);
      this._rulesGroupControl.Controls.Add(this._oneLowerCaseCheckbox);
      this._rulesGroupControl.Controls.Add(this._passwordExpireInDaysCheckBox);
      this._rulesGroupControl.Controls.Add(this._onedigitCheckbox);
      this._rulesGroupControl.Controls.Add(this._specialcharaterCheckbox);
      this._rulesGroupControl.Controls.Add(this._labelHistoricalReuseSuffixLabel);
      this._rulesGroupControl.Controls.Add(this._staffmembernameCheckbox);
      this._rulesGroupControl.Controls.Add(this._historicalPasswordCountUpDown);
      this._rulesGroupControl.Controls.Add(this._minimumCharacterSpinner);
      this._rulesGroupControl.Controls.Add(this._historicalReuseCheckBox);
      this._rulesGroupControl.Controls.Add(this._maxcharater2Label);
      this._rulesGroupControl.Location = new System.Drawing.Point(10, 10);
      this._rulesGroupControl.Margin = new System.Windows.Forms.Padding(2);
      this._rulesGroupControl.Name = "_rulesGroupControl";
      this._rulesGroupControl.Size = new System.Drawing.Size(378, 225);
      this._rulesGroupControl.TabIndex = 18;
      this._rulesGroupControl.Text = "Staff login passwords must meet the following rules: ";
      // 
      // PasswordRulesView
      // 
      this.AcceptButton = this._okButton;
      this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
      this.CancelButton = this._cancelButton;
      this.ClientSize = new System.Drawing.Size(398, 269);
      this.Controls.Add(this._rulesGroupControl);
      this.Controls.Add(this._cancelButton);
      this.Controls.Add(this._okButton);
      this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
      this.MaximizeBox = false;
      this.MinimizeBox = false;
      this.Name = "PasswordRulesView";
      this.ShowIcon = false;
      this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
      this.Text = "Staff Login Password Rules";
      ((System.ComponentModel.ISupportInitialize)(this._minimumCharacterSpinner)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this._historicalPasswordCountUpDown)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this._expireDaysSpinner)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this._rulesGroupControl)).EndInit();
      this._rulesGroupControl.ResumeLayout(false);
      this._rulesGroupControl.PerformLayout();
      ((System.ComponentModel.ISupportInitialize)(this._bindingSource)).EndInit();
      this.ResumeLayout(false);
    }
  }
}
