using System.ComponentModel;
using System.Windows.Forms;
using DevExpress.XtraEditors.DXErrorProvider;

namespace Galdalin.Engagement.UI.CommonLogin
{
    partial class CommonLoginView
    {
        private IContainer components = null;

        private Button _changepasswordButton;
        private DevExpress.XtraEditors.TextEdit _userIdTextBox;
        private DevExpress.XtraEditors.TextEdit _passwordTextBox;
        private Button _cancelButton;
        private BindingSource _bindingSource;
        private DXErrorProvider _dxErrorProvider;
        private Button _okButton;
        private TableLayoutPanel _tableLayoutPanel;
        private DevExpress.XtraEditors.LabelControl _userIdLabel;
        private DevExpress.XtraEditors.LabelControl _passwordLabelControl;
        private DevExpress.XtraEditors.LabelControl _locationLabel;
        private DevExpress.XtraEditors.LabelControl _productNameLabel;
        private DevExpress.XtraEditors.LabelControl _spaceLabel;
        private DevExpress.XtraEditors.ComboBoxEdit _locationComboBoxEdit;
        private DevExpress.XtraEditors.LabelControl _versionLabel;
        private DevExpress.XtraEditors.LabelControl _copywriteLabel;

        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(CommonLoginView));
            _okButton = new System.Windows.Forms.Button();
            _changepasswordButton = new System.Windows.Forms.Button();
            _userIdTextBox = new DevExpress.XtraEditors.TextEdit();
            _passwordTextBox = new DevExpress.XtraEditors.TextEdit();
            _cancelButton = new System.Windows.Forms.Button();
            _bindingSource = new System.Windows.Forms.BindingSource(this.components);
            _dxErrorProvider = new DevExpress.XtraEditors.DXErrorProvider.DXErrorProvider(this.components);
            _tableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            _userIdLabel = new DevExpress.XtraEditors.LabelControl();
            _passwordLabelControl = new DevExpress.XtraEditors.LabelControl();
            _locationLabel = new DevExpress.XtraEditors.LabelControl();
            _productNameLabel = new DevExpress.XtraEditors.LabelControl();
            _spaceLabel = new DevExpress.XtraEditors.LabelControl();
            _locationComboBoxEdit = new DevExpress.XtraEditors.ComboBoxEdit();
            _versionLabel = new DevExpress.XtraEditors.LabelControl();
            _copywriteLabel = new DevExpress.XtraEditors.LabelControl();
            ((System.ComponentModel.ISupportInitialize)(_userIdTextBox.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(_passwordTextBox.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(_bindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(_dxErrorProvider)).BeginInit();
            _tableLayoutPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(_locationComboBoxEdit.Properties)).BeginInit();
            SuspendLayout();
            // 
            // _okButton
            // 
            _okButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            _okButton.Location = new System.Drawing.Point(462, 174);
            _okButton.Margin = new System.Windows.Forms.Padding(4);
            _okButton.Name = "_okButton";
            _okButton.Size = new System.Drawing.Size(154, 24);
            _okButton.TabIndex = 8;
            _okButton.Text = "OK";
            _okButton.UseVisualStyleBackColor = true;
            _okButton.Click += new System.EventHandler(OkButton_Click);
            // 
            // _changepasswordButton
            // 
            _changepasswordButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            _changepasswordButton.Location = new System.Drawing.Point(462, 206);
            _changepasswordButton.Margin = new System.Windows.Forms.Padding(4);
            _changepasswordButton.Name = "_changepasswordButton";
            _changepasswordButton.Size = new System.Drawing.Size(154, 24);
            _changepasswordButton.TabIndex = 9;
            _changepasswordButton.Text = "Change Password ...";
            _changepasswordButton.UseVisualStyleBackColor = true;
            _changepasswordButton.Click += new System.EventHandler(ChangePasswordButton_Click);
            // 
            // _userIdTextBox
            // 
            _userIdTextBox.Location = new System.Drawing.Point(115, 174);
            _userIdTextBox.Margin = new System.Windows.Forms.Padding(4);
            _userIdTextBox.Name = "_userIdTextBox";
            _userIdTextBox.Size = new System.Drawing.Size(339, 22);
            _userIdTextBox.TabIndex = 3;
            // 
            // _passwordTextBox
            // 
            _passwordTextBox.Location = new System.Drawing.Point(115, 206);
            _passwordTextBox.Margin = new System.Windows.Forms.Padding(4);
            _passwordTextBox.Name = "_passwordTextBox";
            _passwordTextBox.Properties.MaxLength = 128;
            _passwordTextBox.Properties.UseSystemPasswordChar = true;
            _passwordTextBox.Size = new System.Drawing.Size(339, 22);
            _passwordTextBox.TabIndex = 5;
            // 
            // _cancelButton
            // 
            _cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            _cancelButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            _cancelButton.Location = new System.Drawing.Point(462, 238);
            _cancelButton.Margin = new System.Windows.Forms.Padding(4);
            _cancelButton.Name = "_cancelButton";
            _cancelButton.Size = new System.Drawing.Size(154, 24);
            _cancelButton.TabIndex = 10;
            _cancelButton.Text = "Cancel";
            _cancelButton.UseVisualStyleBackColor = true;
            // 
            // _dxErrorProvider
            // 
            _dxErrorProvider.ContainerControl = this;
            // 
            // _tableLayoutPanel
            // 
            _tableLayoutPanel.ColumnCount = 5;
            _tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            _tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 91F));
            _tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 347F));
            _tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 165F));
            _tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            _tableLayoutPanel.Controls.Add(_userIdTextBox, 2, 3);
            _tableLayoutPanel.Controls.Add(_passwordTextBox, 2, 4);
            _tableLayoutPanel.Controls.Add(_userIdLabel, 1, 3);
            _tableLayoutPanel.Controls.Add(_passwordLabelControl, 1, 4);
            _tableLayoutPanel.Controls.Add(_locationLabel, 1, 5);
            _tableLayoutPanel.Controls.Add(_productNameLabel, 1, 1);
            _tableLayoutPanel.Controls.Add(_spaceLabel, 1, 2);
            _tableLayoutPanel.Controls.Add(_locationComboBoxEdit, 2, 5);
            _tableLayoutPanel.Controls.Add(_changepasswordButton, 3, 4);
            _tableLayoutPanel.Controls.Add(_okButton, 3, 3);
            _tableLayoutPanel.Controls.Add(_cancelButton, 3, 5);
            _tableLayoutPanel.Controls.Add(_versionLabel, 1, 6);
            _tableLayoutPanel.Controls.Add(_copywriteLabel, 1, 7);
            _tableLayoutPanel.Location = new System.Drawing.Point(0, -1);
            _tableLayoutPanel.Name = "_tableLayoutPanel";
            _tableLayoutPanel.RowCount = 9;
            _tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            _tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 128F));
            _tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            _tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 32F));
            _tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 32F));
            _tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 32F));
            _tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 32F));
            _tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 32F));
            _tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            _tableLayoutPanel.Size = new System.Drawing.Size(660, 350);
            _tableLayoutPanel.TabIndex = 0;
            // 
            // _userIdLabel
            // 
            _userIdLabel.AllowHtmlString = true;
            _userIdLabel.AllowHtmlTextInToolTip = DevExpress.Utils.DefaultBoolean.True;
            _userIdLabel.Appearance.Options.UseTextOptions = true;
            _userIdLabel.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            _userIdLabel.CausesValidation = false;
            _userIdLabel.Location = new System.Drawing.Point(23, 173);
            _userIdLabel.Name = "_userIdLabel";
            _userIdLabel.Size = new System.Drawing.Size(83, 16);
            _userIdLabel.TabIndex = 2;
            _userIdLabel.Text = "<color=red>*</color> Login name:";
            // 
            // _passwordLabelControl
            // 
            _passwordLabelControl.AllowHtmlString = true;
            _passwordLabelControl.Appearance.Options.UseTextOptions = true;
            _passwordLabelControl.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            _passwordLabelControl.Location = new System.Drawing.Point(23, 205);
            _passwordLabelControl.Name = "_passwordLabelControl";
            _passwordLabelControl.Size = new System.Drawing.Size(72, 16);
            _passwordLabelControl.TabIndex = 4;
            _passwordLabelControl.Text = "   Password:";
            // 
            // _locationLabel
            // 
            _locationLabel.AllowHtmlString = true;
            _locationLabel.Appearance.Options.UseTextOptions = true;
            _locationLabel.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            _locationLabel.Location = new System.Drawing.Point(23, 237);
            _locationLabel.Name = "_locationLabel";
            _locationLabel.Size = new System.Drawing.Size(64, 16);
            _locationLabel.TabIndex = 6;
            _locationLabel.Text = "<color=red>*</color> Location:";
            // 
            // _productNameLabel
            // 
            _productNameLabel.AllowHtmlString = true;
            _productNameLabel.AllowHtmlTextInToolTip = DevExpress.Utils.DefaultBoolean.True;
            _productNameLabel.Appearance.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            _productNameLabel.Appearance.ForeColor = System.Drawing.Color.CornflowerBlue;
            _productNameLabel.Appearance.Options.UseFont = true;
            _productNameLabel.Appearance.Options.UseForeColor = true;
            _productNameLabel.Appearance.Options.UseTextOptions = true;
            _productNameLabel.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            _productNameLabel.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            _productNameLabel.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            _productNameLabel.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            _tableLayoutPanel.SetColumnSpan(_productNameLabel, 2);
            _productNameLabel.Dock = System.Windows.Forms.DockStyle.Fill;
            _productNameLabel.Location = new System.Drawing.Point(23, 23);
            _productNameLabel.Name = "_productNameLabel";
            _productNameLabel.Size = new System.Drawing.Size(432, 122);
            _productNameLabel.TabIndex = 0;
            _productNameLabel.Text = "MELRILIX ® <br>ProSystem <i>fx ®</i><br>Engagement";
            // 
            // _spaceLabel
            // 
            _spaceLabel.AllowHtmlString = true;
            _spaceLabel.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            _tableLayoutPanel.SetColumnSpan(_spaceLabel, 2);
            _spaceLabel.Location = new System.Drawing.Point(23, 151);
            _spaceLabel.Name = "_spaceLabel";
            _spaceLabel.Size = new System.Drawing.Size(432, 16);
            _spaceLabel.TabIndex = 1;
            _spaceLabel.Text = "space or messages ";
            // 
            // _locationComboBoxEdit
            // 
            _locationComboBoxEdit.Location = new System.Drawing.Point(114, 237);
            _locationComboBoxEdit.Name = "_locationComboBoxEdit";
            _locationComboBoxEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[]
            {
                new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)
            });
            _locationComboBoxEdit.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            _locationComboBoxEdit.Size = new System.Drawing.Size(341, 22);
            _locationComboBoxEdit.TabIndex = 7;
            // 
            // _versionLabel
            // 
            _versionLabel.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            _tableLayoutPanel.SetColumnSpan(_versionLabel, 2);
            _versionLabel.Location = new System.Drawing.Point(23, 269);
            _versionLabel.Name = "_versionLabel";
            _versionLabel.Size = new System.Drawing.Size(432, 16);
            _versionLabel.TabIndex = 11;
            _versionLabel.Text = "version";
            // 
            // _copywriteLabel
            // 
            _copywriteLabel.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            _tableLayoutPanel.SetColumnSpan(_copywriteLabel, 2);
            _copywriteLabel.Location = new System.Drawing.Point(23, 301);
            _copywriteLabel.Name = "_copywriteLabel";
            _copywriteLabel.Size = new System.Drawing.Size(432, 16);
            _copywriteLabel.TabIndex = 12;
            _copywriteLabel.Text = "copywrite";
            // 
            // CommonLoginView
            // 
            AcceptButton = _okButton;
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            BackColor = System.Drawing.SystemColors.Window;
            CancelButton = _cancelButton;
            ClientSize = new System.Drawing.Size(661, 349);
            Controls.Add(_tableLayoutPanel);
            FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            Margin = new System.Windows.Forms.Padding(4);
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "CommonLoginView";
            SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            Text = "Login";
            ((System.ComponentModel.ISupportInitialize)(_userIdTextBox.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(_passwordTextBox.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(_bindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(_dxErrorProvider)).EndInit();
            _tableLayoutPanel.ResumeLayout(false);
            _tableLayoutPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(_locationComboBoxEdit.Properties)).EndInit();
            ResumeLayout(false);
        }
    }
}
