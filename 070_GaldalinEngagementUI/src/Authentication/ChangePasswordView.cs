/*
 * Runs a modal Windows Forms dialog in which the user enters a login name, the old password and a
 * new password twice, with an optional list of password rules showing which ones pass. The caller
 * hands over a view model with Set and a presenter with Attach, then calls DataBind, which throws
 * if no view model was set. DataBind binds every control by property name through one
 * BindingSource that holds that single view model, and sizes the form from the message and the
 * rule count. Clicking OK copies the editor values into the view model and then calls the
 * presenter's SubmitChanges.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraEditors.Repository;

namespace Galdalin.Engagement.UI.Authentication
{
    using DevExpress.XtraEditors;
    using Galdalin.Engagement.UI.Infrastructure;

    public class ChangePassWordView : Form, IChangePasswordView
    {
        /// <summary>
        /// Stays null until Attach is called, and the OK click handler dereferences it.
        /// </summary>
        private IChangePasswordPresenter _presenter;
        /// <summary>
        /// Assigned by Set; DataBind and the old-password KeyUp handler both read it.
        /// </summary>
        private ChangePasswordViewModel _viewModel;

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Button _submitButton;
        private System.Windows.Forms.Button _cancelButton;
        private DevExpress.XtraEditors.TextEdit _existingPasswordTextBox;
        private DevExpress.XtraEditors.TextEdit _newPasswordTextBox;
        private DevExpress.XtraEditors.TextEdit _verifyNewPasswordTextBox;
        private DevExpress.XtraEditors.TextEdit _userIdTextBox;
        private DevExpress.XtraEditors.DXErrorProvider.DXErrorProvider _dxErrorProvider;
        private BindingSource _bindingSource;
        private Panel panel6;
        private Panel panel5;
        private Panel panel4;
        private Panel panel3;
        private Panel panel2;
        private LabelControl _userIdLabel;
        private LabelControl _verifyNewPasswordLabel;
        private LabelControl _newPasswordLabel;
        private LabelControl _existingPasswordLabel;
        private DevExpress.XtraEditors.TextEdit _formMessage;
        private LabelControl _passwordRulesLabel;
        private TableLayoutPanel _tableLayoutPanel;
        private Panel _passwordRulesPanel;
        private GridControl _gridControl;
        private GridView _gridView;
        private GridColumn passedColumn;
        private RepositoryItemCheckEdit _passedCheckEdit;
        private GridColumn _ruleTextColumn;

        public ChangePassWordView()
        {
            InitializeComponent();
        }

        public void Set(ChangePasswordViewModel viewModel)
        {
            _viewModel = viewModel;
        }

        public void Attach(IChangePasswordPresenter presenter)
        {
            _presenter = presenter;
        }

        /// <summary>
        /// Each helper clears its control's bindings before adding new ones, so calling DataBind
        /// again rebinds without stacking duplicate bindings.
        /// </summary>
        public void DataBind()
        {
            if (_viewModel == null)
            {
                throw new Exception("Set view model before binding");
            }
            
            DataBindings.Clear();
            _bindingSource.Clear();
            // Giving the type first sets the list schema, and adding the single instance makes it
            // the current item that every property-name binding resolves against.
            _bindingSource.DataSource = typeof(ChangePasswordViewModel);
            _bindingSource.Add(_viewModel);

            // The title binds straight to the view model rather than through the BindingSource.
            DataBindings.Add("Text", _viewModel, "FormTitle", true, DataSourceUpdateMode.OnPropertyChanged);
            
            DataBindFormMessage();
            DataBindUserId();
            DataBindExistingPassword();
            DataBindNewPassword();
            DataBindVerifyPassword();
            DataBindOkButton();
            DataBindCancelButton();
            DataBindPasswordRules();

            // The error provider takes its per-property errors from the same BindingSource, so the
            // errors line up with the bound editors.
            _dxErrorProvider.DataSource = _bindingSource;
            _dxErrorProvider.ContainerControl = this;

            // Sizes are fixed here at bind time, so a later change to FormMessage or to the rule
            // count takes effect only after DataBind runs again. For example, with rules shown, 3
            // results and an empty message the height is 332 + 3 × 19 = 389; a non-empty message
            // gives 360 + 57 = 417. With rules hidden the height is 280 or 318. A null message
            // counts as non-empty here.
            Height = _viewModel.ValidationResults.Count > 0 && _viewModel.ShowPasswordRuleValidations 
                ? (_viewModel.FormMessage == string.Empty ? 332 : 360) + (_viewModel.ValidationResults.Count * 19)
                : (_viewModel.FormMessage == string.Empty ? 280 : 318);
            _tableLayoutPanel.Height = _viewModel.FormMessage == string.Empty ? 220 : 250;
            // Places the rules panel just under the table, whose height also depends on whether
            // the message row is used.
            _passwordRulesPanel.Location = _viewModel.FormMessage == string.Empty ? new Point(0, 226) : new Point(0, 255);
            // The panel gets 30 pixels for its label plus 19 per rule row, so 3 rules give 87; a
            // height of 0 hides it.
            _passwordRulesPanel.Height = _viewModel.ValidationResults.Count > 0 && _viewModel.ShowPasswordRuleValidations
                ? 30 + (_viewModel.ValidationResults.Count * 19)
                : 0;
        }

        private void DataBindPasswordRules()
        {
            _passwordRulesLabel.DataBindings.Clear();
            _passwordRulesLabel.DataBindings.Add(
                "Text",
                _bindingSource,
                "PasswordRulesLabelText",
                true,
                DataSourceUpdateMode.OnPropertyChanged);
            _passwordRulesLabel.DataBindings.Add(
                "Visible",
                _bindingSource,
                "ShowPasswordRuleValidations",
                true,
                DataSourceUpdateMode.OnPropertyChanged);

            // Setting the source to null first makes the grid drop its old source before it takes
            // the current ValidationResults list.
            _gridControl.DataSource = null;
            _gridControl.DataSource = _viewModel.ValidationResults;
            _gridControl.DataBindings.Clear();
            _gridControl.DataBindings.Add("Visible", 
                                        _bindingSource, 
                                        "ShowPasswordRuleValidations", 
                                        true, 
                                        DataSourceUpdateMode.OnPropertyChanged);
        }

        private void DataBindCancelButton()
        {
            _cancelButton.DataBindings.Clear();
            _cancelButton.DataBindings.Add("Text", _bindingSource, "CancelButtonText", true, DataSourceUpdateMode.OnPropertyChanged);
        }

        private void DataBindOkButton()
        {
            _submitButton.DataBindings.Clear();
            // Enabled follows EnableChangePassword on each change notification, which can override
            // a direct call to the EnableChangePassword method.
            _submitButton.DataBindings.Add("Enabled", _bindingSource, "EnableChangePassword", true, DataSourceUpdateMode.OnPropertyChanged);
            _submitButton.DataBindings.Add("Text", _bindingSource, "SubmitButtonText", true, DataSourceUpdateMode.OnPropertyChanged);
        }

        private void DataBindFormMessage()
        {
            _formMessage.DataBindings.Clear();
            _formMessage.DataBindings.Add("Text", _bindingSource, "FormMessage", true, DataSourceUpdateMode.OnPropertyChanged);
            // Visibility is read once from the current message and is not bound.
            _formMessage.Visible = _viewModel.FormMessage != string.Empty;
        }

        private void DataBindUserId()
        {
            _userIdTextBox.DataBindings.Clear();
            _userIdTextBox.DataBindings.Add("EditValue", _bindingSource, "UserId", true, DataSourceUpdateMode.OnPropertyChanged);
            // The view model's constants replace the 128 set in the designer.
            _userIdTextBox.Properties.MaxLength = ChangePasswordViewModel.UserIdMaxLength;
            // The box is editable only when it is empty at bind time, so a user id the view model
            // already supplies locks it.
            _userIdTextBox.Enabled = string.IsNullOrEmpty(_userIdTextBox.Text);
        }

        private void DataBindExistingPassword()
        {
            _existingPasswordTextBox.DataBindings.Clear();
            _existingPasswordTextBox.DataBindings.Add("EditValue", _bindingSource, "ExistingPassword", true, DataSourceUpdateMode.OnPropertyChanged);
            _existingPasswordTextBox.Properties.MaxLength = ChangePasswordViewModel.PasswordMaxLength;
        }

        private void DataBindNewPassword()
        {
            _newPasswordTextBox.DataBindings.Clear();
            _newPasswordTextBox.DataBindings.Add("EditValue", _bindingSource, "NewPassword", true, DataSourceUpdateMode.OnPropertyChanged);
            _newPasswordTextBox.Properties.MaxLength = ChangePasswordViewModel.PasswordMaxLength;
        }

        private void DataBindVerifyPassword()
        {
            // The verify box starts disabled; NewPasswordTextBox_KeyUp enables it once the new
            // password has text.
            _verifyNewPasswordLabel.DataBindings.Clear();
            _verifyNewPasswordTextBox.DataBindings.Clear();
            _verifyNewPasswordTextBox.DataBindings.Add("EditValue", _bindingSource, "VerifyPassword", true, DataSourceUpdateMode.OnPropertyChanged);
            _verifyNewPasswordTextBox.Properties.MaxLength = ChangePasswordViewModel.PasswordMaxLength;
            _verifyNewPasswordTextBox.Enabled = false;
        }

        /// <summary>
        /// Switches to DPI scaling from the designer's None just before the dialog opens, and
        /// blocks until the dialog closes.
        /// </summary>
        void IChangePasswordView.ShowDialog()
        {
            AutoScaleMode = AutoScaleMode.Dpi;
            ShowDialog();
        }

        void IChangePasswordView.Close()
        {
            Close();
        }

        public void EnableChangePassword(bool enable)
        {
            _submitButton.Enabled = enable;
        }

        private void VerifyPasswordButton_Click(object sender, EventArgs e)
        {
            // Runs before SubmitChanges so the presenter works on the latest input instead of
            // waiting for bindings to push it.
            this.WriteAllToViewModel();
            _presenter.SubmitChanges();
        }

        /// <summary>
        /// The eye image sits at the far edge, so a press within the right-most 30 pixels shows the
        /// text as plain characters; MouseUp masks it again.
        /// </summary>
        private void ExistingPasswordTextBox_Properties_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.X > _existingPasswordTextBox.Width - 30)
            {
                _existingPasswordTextBox.Properties.UseSystemPasswordChar = false;
            }
        }

        private void ExistingPasswordTextBox_Properties_MouseUp(object sender, MouseEventArgs e)
        {
            _existingPasswordTextBox.Properties.UseSystemPasswordChar = true;
        }

        private void NewPasswordTextBox_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.X > _newPasswordTextBox.Width - 30)
            {
                _newPasswordTextBox.Properties.UseSystemPasswordChar = false;
            }
        }

        private void NewPasswordTextBox_MouseUp(object sender, MouseEventArgs e)
        {
            _newPasswordTextBox.Properties.UseSystemPasswordChar = true;
        }

        private void VerifyNewPasswordTextBox_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.X > _verifyNewPasswordTextBox.Width - 30)
            {
                _verifyNewPasswordTextBox.Properties.UseSystemPasswordChar = false;
            }
        }

        private void VerifyNewPasswordTextBox_MouseUp(object sender, MouseEventArgs e)
        {
            _verifyNewPasswordTextBox.Properties.UseSystemPasswordChar = true;
        }

        /// <summary>
        /// Runs on each key release, so clearing the new password disables the verify box again.
        /// </summary>
        private void NewPasswordTextBox_KeyUp(object sender, KeyEventArgs e)
        {
            if (_newPasswordTextBox.Text.Length > 0)
            {
                _verifyNewPasswordTextBox.Enabled = true;
            }
            else
            {
                _verifyNewPasswordTextBox.Enabled = false;
            }
        }

        private void ExistingPasswordTextBox_KeyUp(object sender, KeyEventArgs e)
        {
            // Clears the error on the old password as soon as the user types, then raises a change
            // notification so the bound error display refreshes.
            _viewModel.SetError("ExistingPassword", "");
            _viewModel.OnPropertyChanged("ExistingPasswordTextBox_KeyUp");
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the layout: a five-row table for the message and the four inputs, a rules panel
        /// with a read-only grid whose Pass and Text columns bind to ValidationResults items by
        /// field name, and a bottom panel with OK and Cancel set as the accept and cancel buttons.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ChangePassWordView));
            this._cancelButton = new System.Windows.Forms.Button();
            this._submitButton = new System.Windows.Forms.Button();
            this._existingPasswordTextBox = new DevExpress.XtraEditors.TextEdit();
            this._newPasswordTextBox = new DevExpress.XtraEditors.TextEdit();
            this._verifyNewPasswordTextBox = new DevExpress.XtraEditors.TextEdit();
            this._userIdTextBox = new DevExpress.XtraEditors.TextEdit();
            this._dxErrorProvider = new DevExpress.XtraEditors.DXErrorProvider.DXErrorProvider(this.components);
            this._bindingSource = new System.Windows.Forms.BindingSource(this.components);
            this._passwordRulesLabel = new DevExpress.XtraEditors.LabelControl();
            this._tableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this.panel5 = new System.Windows.Forms.Panel();
            this._verifyNewPasswordLabel = new DevExpress.XtraEditors.LabelControl();
            this.panel4 = new System.Windows.Forms.Panel();
            this._newPasswordLabel = new DevExpress.XtraEditors.LabelControl();
            this.panel3 = new System.Windows.Forms.Panel();
            this._existingPasswordLabel = new DevExpress.XtraEditors.LabelControl();
            this.panel2 = new System.Windows.Forms.Panel();
            this._userIdLabel = new DevExpress.XtraEditors.LabelControl();
            this._formMessage = new DevExpress.XtraEditors.TextEdit();
            this.panel6 = new System.Windows.Forms.Panel();
            this._passwordRulesPanel = new System.Windows.Forms.Panel();
            this._gridControl = new DevExpress.XtraGrid.GridControl();
            this._gridView = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.passedColumn = new DevExpress.XtraGrid.Columns.GridColumn();
            this._passedCheckEdit = new DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit();
            this._ruleTextColumn = new DevExpress.XtraGrid.Columns.GridColumn();
            ((System.ComponentModel.ISupportInitialize)(this._existingPasswordTextBox.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._newPasswordTextBox.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._verifyNewPasswordTextBox.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._userIdTextBox.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._dxErrorProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._bindingSource)).BeginInit();
            this._tableLayoutPanel.SuspendLayout();
            this.panel5.SuspendLayout();
            this.panel4.SuspendLayout();
            this.panel3.SuspendLayout();
            this.panel2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._formMessage.Properties)).BeginInit();
            this.panel6.SuspendLayout();
            this._passwordRulesPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._gridControl)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._gridView)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._passedCheckEdit)).BeginInit();
            this.SuspendLayout();
            // 
            // _cancelButton
            // 
            this._cancelButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this._cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this._cancelButton.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._cancelButton.Location = new System.Drawing.Point(526, 2);
            this._cancelButton.Margin = new System.Windows.Forms.Padding(4);
            this._cancelButton.Name = "_cancelButton";
            this._cancelButton.Size = new System.Drawing.Size(60, 30);
            this._cancelButton.TabIndex = 1;
            this._cancelButton.Text = "Cancel";
            this._cancelButton.UseVisualStyleBackColor = true;
            // 
            // _submitButton
            // 
            this._submitButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this._submitButton.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._submitButton.Location = new System.Drawing.Point(458, 2);
            this._submitButton.Margin = new System.Windows.Forms.Padding(4);
            this._submitButton.Name = "_submitButton";
            this._submitButton.Size = new System.Drawing.Size(60, 30);
            this._submitButton.TabIndex = 0;
            this._submitButton.Text = "OK";
            this._submitButton.UseVisualStyleBackColor = true;
            this._submitButton.Click += new System.EventHandler(this.VerifyPasswordButton_Click);
            // 
            // _existingPasswordTextBox
            // 
            this._existingPasswordTextBox.Location = new System.Drawing.Point(4, 22);
            this._existingPasswordTextBox.Margin = new System.Windows.Forms.Padding(4);
            this._existingPasswordTextBox.Name = "_existingPasswordTextBox";
            this._existingPasswordTextBox.Properties.Appearance.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._existingPasswordTextBox.Properties.Appearance.Options.UseFont = true;
            this._existingPasswordTextBox.Properties.ContextImage = ((System.Drawing.Image)(resources.GetObject("_existingPasswordTextBox.Properties.ContextImage")));
            this._existingPasswordTextBox.Properties.ContextImageAlignment = DevExpress.XtraEditors.ContextImageAlignment.Far;
            this._existingPasswordTextBox.Properties.MaxLength = 128;
            this._existingPasswordTextBox.Properties.UseSystemPasswordChar = true;
            this._existingPasswordTextBox.Properties.MouseDown += new MouseEventHandler(this.ExistingPasswordTextBox_Properties_MouseDown);
            this._existingPasswordTextBox.Properties.MouseUp += new MouseEventHandler(this.ExistingPasswordTextBox_Properties_MouseUp);
            this._existingPasswordTextBox.Size = new System.Drawing.Size(561, 26);
            this._existingPasswordTextBox.TabIndex = 1;
            this._existingPasswordTextBox.KeyUp += new KeyEventHandler(this.ExistingPasswordTextBox_KeyUp);
            // 
            // _newPasswordTextBox
            // 
            this._newPasswordTextBox.Location = new System.Drawing.Point(4, 22);
            this._newPasswordTextBox.Margin = new System.Windows.Forms.Padding(4);
            this._newPasswordTextBox.Name = "_newPasswordTextBox";
            this._newPasswordTextBox.Properties.Appearance.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._newPasswordTextBox.Properties.Appearance.Options.UseFont = true;
            this._newPasswordTextBox.Properties.ContextImage = ((System.Drawing.Image)(resources.GetObject("_newPasswordTextBox.Properties.ContextImage")));
            this._newPasswordTextBox.Properties.ContextImageAlignment = DevExpress.XtraEditors.ContextImageAlignment.Far;
            this._newPasswordTextBox.Properties.MaxLength = 128;
            this._newPasswordTextBox.Properties.UseSystemPasswordChar = true;
            this._newPasswordTextBox.Size = new System.Drawing.Size(561, 26);
            this._newPasswordTextBox.TabIndex = 1;
            this._newPasswordTextBox.KeyUp += new KeyEventHandler(this.NewPasswordTextBox_KeyUp);
            this._newPasswordTextBox.MouseDown += new MouseEventHandler(this.NewPasswordTextBox_MouseDown);
            this._newPasswordTextBox.MouseUp += new MouseEventHandler(this.NewPasswordTextBox_MouseUp);
            // 
            // _verifyNewPasswordTextBox
            // 
            this._verifyNewPasswordTextBox.Location = new System.Drawing.Point(4, 22);
            this._verifyNewPasswordTextBox.Margin = new System.Windows.Forms.Padding(4);
            this._verifyNewPasswordTextBox.Name = "_verifyNewPasswordTextBox";
            this._verifyNewPasswordTextBox.Properties.ContextImage = ((System.Drawing.Image)(resources.GetObject("_verifyNewPasswordTextBox.Properties.ContextImage")));
            this._verifyNewPasswordTextBox.Properties.ContextImageAlignment = DevExpress.XtraEditors.ContextImageAlignment.Far;
            this._verifyNewPasswordTextBox.Properties.MaxLength = 128;
            this._verifyNewPasswordTextBox.Properties.UseSystemPasswordChar = true;
            this._verifyNewPasswordTextBox.Size = new System.Drawing.Size(561, 22);
            this._verifyNewPasswordTextBox.TabIndex = 1;
            this._verifyNewPasswordTextBox.MouseDown += new MouseEventHandler(this.VerifyNewPasswordTextBox_MouseDown);
            this._verifyNewPasswordTextBox.MouseUp += new MouseEventHandler(this.VerifyNewPasswordTextBox_MouseUp);
            // 
            // _userIdTextBox
            // 
            this._userIdTextBox.Location = new System.Drawing.Point(4, 22);
            this._userIdTextBox.Margin = new System.Windows.Forms.Padding(4);
            this._userIdTextBox.Name = "_userIdTextBox";
            this._userIdTextBox.Properties.Appearance.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._userIdTextBox.Properties.Appearance.Options.UseFont = true;
            this._userIdTextBox.Size = new System.Drawing.Size(561, 26);
            this._userIdTextBox.TabIndex = 1;
            // 
            // _dxErrorProvider
            // 
            this._dxErrorProvider.ContainerControl = this;
            // 
            // _passwordRulesLabel
            // 
            this._passwordRulesLabel.Location = new System.Drawing.Point(15, 2);
            this._passwordRulesLabel.Name = "_passwordRulesLabel";
            this._passwordRulesLabel.Size = new System.Drawing.Size(92, 16);
            this._passwordRulesLabel.TabIndex = 0;
            this._passwordRulesLabel.Text = "Password rules:";
            //
            //_tableLayoutPanel
            //
            this._tableLayoutPanel.BackColor = System.Drawing.SystemColors.Control;
            this._tableLayoutPanel.ColumnCount = 3;
            this._tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 8F));
            this._tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 576F));
            this._tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 8F));
            this._tableLayoutPanel.Controls.Add(this.panel5, 1, 4);
            this._tableLayoutPanel.Controls.Add(this.panel4, 1, 3);
            this._tableLayoutPanel.Controls.Add(this.panel3, 1, 2);
            this._tableLayoutPanel.Controls.Add(this.panel2, 1, 1);
            this._tableLayoutPanel.Controls.Add(this._formMessage, 1, 0);
            this._tableLayoutPanel.Dock = System.Windows.Forms.DockStyle.Top;
            this._tableLayoutPanel.Location = new System.Drawing.Point(0, 0);
            this._tableLayoutPanel.Name = "_tableLayoutPanel";
            this._tableLayoutPanel.RowCount = 5;
            this._tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 53F));
            this._tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 53F));
            this._tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 53F));
            this._tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 53F));
            this._tableLayoutPanel.Size = new System.Drawing.Size(592, 250);
            this._tableLayoutPanel.TabIndex = 0;
            // 
            // panel5
            // 
            this.panel5.Controls.Add(this._verifyNewPasswordTextBox);
            this.panel5.Controls.Add(this._verifyNewPasswordLabel);
            this.panel5.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel5.Location = new System.Drawing.Point(11, 188);
            this.panel5.Name = "panel5";
            this.panel5.Size = new System.Drawing.Size(570, 59);
            this.panel5.TabIndex = 4;
            // 
            // _verifyNewPasswordLabel
            // 
            this._verifyNewPasswordLabel.AllowHtmlString = true;
            this._verifyNewPasswordLabel.Appearance.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._verifyNewPasswordLabel.Appearance.Options.UseFont = true;
            this._verifyNewPasswordLabel.Location = new System.Drawing.Point(4, 3);
            this._verifyNewPasswordLabel.Name = "_verifyNewPasswordLabel";
            this._verifyNewPasswordLabel.Size = new System.Drawing.Size(154, 20);
            this._verifyNewPasswordLabel.TabIndex = 0;
            this._verifyNewPasswordLabel.Text = "&Confirm new password:";
            // 
            // panel4
            // 
            this.panel4.Controls.Add(this._newPasswordTextBox);
            this.panel4.Controls.Add(this._newPasswordLabel);
            this.panel4.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel4.Location = new System.Drawing.Point(11, 135);
            this.panel4.Name = "panel4";
            this.panel4.Size = new System.Drawing.Size(570, 47);
            this.panel4.TabIndex = 3;
            // 
            // _newPasswordLabel
            // 
            this._newPasswordLabel.AllowHtmlString = true;
            this._newPasswordLabel.Appearance.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._newPasswordLabel.Appearance.Options.UseFont = true;
            this._newPasswordLabel.Location = new System.Drawing.Point(3, 3);
            this._newPasswordLabel.Name = "_newPasswordLabel";
            this._newPasswordLabel.Size = new System.Drawing.Size(100, 20);
            this._newPasswordLabel.TabIndex = 0;
            this._newPasswordLabel.Text = "&New password:";
            // 
            // panel3
            // 
            this.panel3.Controls.Add(this._existingPasswordTextBox);
            this.panel3.Controls.Add(this._existingPasswordLabel);
            this.panel3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel3.Location = new System.Drawing.Point(11, 82);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(570, 47);
            this.panel3.TabIndex = 2;
            // 
            // _existingPasswordLabel
            // 
            this._existingPasswordLabel.AllowHtmlString = true;
            this._existingPasswordLabel.Appearance.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._existingPasswordLabel.Appearance.Options.UseFont = true;
            this._existingPasswordLabel.Location = new System.Drawing.Point(4, 3);
            this._existingPasswordLabel.Name = "_existingPasswordLabel";
            this._existingPasswordLabel.Size = new System.Drawing.Size(94, 20);
            this._existingPasswordLabel.TabIndex = 0;
            this._existingPasswordLabel.Text = "&Old password:";
            //
            //panel2
            //
            this.panel2.Controls.Add(this._userIdTextBox);
            this.panel2.Controls.Add(this._userIdLabel);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel2.Location = new System.Drawing.Point(11, 29);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(570, 47);
            this.panel2.TabIndex = 1;
            //
            //_userIdLabel
            //
            this._userIdLabel.AllowHtmlString = true;
            this._userIdLabel.Appearance.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._userIdLabel.Appearance.Options.UseFont = true;
            this._userIdLabel.Location = new System.Drawing.Point(4, 3);
            this._userIdLabel.Name = "_userIdLabel";
            this._userIdLabel.Size = new System.Drawing.Size(81, 20);
            this._userIdLabel.TabIndex = 0;
            this._userIdLabel.Text = "&Login name:";
            // 
            // _formMessage
            // 
            this._formMessage.Dock = System.Windows.Forms.DockStyle.Fill;
            this._formMessage.Location = new System.Drawing.Point(11, 3);
            this._formMessage.Name = "_formMessage";
            this._formMessage.Properties.Appearance.BackColor = System.Drawing.SystemColors.Control;
            this._formMessage.Properties.Appearance.Font = new System.Drawing.Font("Segoe UI", 9F);
            this._formMessage.Properties.Appearance.Options.UseBackColor = true;
            this._formMessage.Properties.Appearance.Options.UseFont = true;
            this._formMessage.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this._formMessage.Properties.ContextImage = ((System.Drawing.Image)(resources.GetObject("_formMessage.Properties.ContextImage")));
            this._formMessage.Size = new System.Drawing.Size(570, 24);
            this._formMessage.TabIndex = 5;
            //
            //panel6
            //
            this.panel6.Controls.Add(this._cancelButton);
            this.panel6.Controls.Add(this._submitButton);
            this.panel6.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel6.Location = new System.Drawing.Point(0, 315);
            this.panel6.Name = "panel6";
            this.panel6.Size = new System.Drawing.Size(592, 38);
            this.panel6.TabIndex = 2;
            // 
            // _passwordRulesPanel
            // 
            this._passwordRulesPanel.Anchor = (((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this._passwordRulesPanel.AutoSize = true;
            this._passwordRulesPanel.Controls.Add(this._passwordRulesLabel);
            this._passwordRulesPanel.Controls.Add(this._gridControl);
            this._passwordRulesPanel.Location = new System.Drawing.Point(0, 246);
            this._passwordRulesPanel.Name = "_passwordRulesPanel";
            this._passwordRulesPanel.Size = new System.Drawing.Size(592, 70);
            this._passwordRulesPanel.TabIndex = 1;
            // 
            // _gridControl
            // 
            this._gridControl.Anchor = (((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this._gridControl.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._gridControl.Location = new System.Drawing.Point(15, 19);
            this._gridControl.MainView = this._gridView;
            this._gridControl.Name = "_gridControl";
            this._gridControl.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this._passedCheckEdit});
            this._gridControl.Size = new System.Drawing.Size(561, 45);
            this._gridControl.TabIndex = 1;
            this._gridControl.TabStop = false;
            this._gridControl.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this._gridView});
            // 
            // _gridView
            // 
            this._gridView.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.passedColumn,
            this._ruleTextColumn});
            this._gridView.GridControl = this._gridControl;
            this._gridView.Name = "_gridView";
            this._gridView.OptionsBehavior.AlignGroupSummaryInGroupRow = DevExpress.Utils.DefaultBoolean.False;
            this._gridView.OptionsBehavior.AllowAddRows = DevExpress.Utils.DefaultBoolean.False;
            this._gridView.OptionsBehavior.AllowDeleteRows = DevExpress.Utils.DefaultBoolean.False;
            this._gridView.OptionsBehavior.AllowFixedGroups = DevExpress.Utils.DefaultBoolean.False;
            this._gridView.OptionsBehavior.AllowGroupExpandAnimation = DevExpress.Utils.DefaultBoolean.False;
            this._gridView.OptionsBehavior.AllowPartialGroups = DevExpress.Utils.DefaultBoolean.False;
            this._gridView.OptionsBehavior.AutoPopulateColumns = false;
            this._gridView.OptionsBehavior.AutoSelectAllInEditor = false;
            this._gridView.OptionsBehavior.AutoUpdateTotalSummary = false;
            this._gridView.OptionsBehavior.Editable = false;
            this._gridView.OptionsBehavior.FocusLeaveOnTab = true;
            this._gridView.OptionsBehavior.ReadOnly = true;
            this._gridView.OptionsCustomization.AllowColumnMoving = false;
            this._gridView.OptionsCustomization.AllowColumnResizing = false;
            this._gridView.OptionsCustomization.AllowFilter = false;
            this._gridView.OptionsCustomization.AllowGroup = false;
            this._gridView.OptionsCustomization.AllowQuickHideColumns = false;
            this._gridView.OptionsCustomization.AllowSort = false;
            this._gridView.OptionsDetail.EnableMasterViewMode = false;
            this._gridView.OptionsDetail.ShowDetailTabs = false;
            this._gridView.OptionsDetail.SmartDetailExpand = false;
            this._gridView.OptionsNavigation.UseTabKey = false;
            this._gridView.OptionsSelection.EnableAppearanceFocusedCell = false;
            this._gridView.OptionsSelection.EnableAppearanceFocusedRow = false;
            this._gridView.OptionsSelection.EnableAppearanceHideSelection = false;
            this._gridView.OptionsSelection.UseIndicatorForSelection = false;
            this._gridView.OptionsView.ShowColumnHeaders = false;
            this._gridView.OptionsView.ShowDetailButtons = false;
            this._gridView.OptionsView.ShowFilterPanelMode = DevExpress.XtraGrid.Views.Base.ShowFilterPanelMode.Never;
            this._gridView.OptionsView.ShowGroupExpandCollapseButtons = false;
            this._gridView.OptionsView.ShowGroupPanel = false;
            this._gridView.OptionsView.ShowIndicator = false;
            this._gridView.OptionsView.ShowVerticalLines = DevExpress.Utils.DefaultBoolean.False;
            // 
            // passedColumn
            // 
            this.passedColumn.Caption = "Passed";
            this.passedColumn.ColumnEdit = this._passedCheckEdit;
            this.passedColumn.FieldName = "Pass";
            this.passedColumn.MaxWidth = 35;
            this.passedColumn.MinWidth = 35;
            this.passedColumn.Name = "passedColumn";
            this.passedColumn.OptionsColumn.AllowEdit = false;
            this.passedColumn.Visible = true;
            this.passedColumn.VisibleIndex = 0;
            this.passedColumn.Width = 35;
            // 
            // _passedCheckEdit
            // 
            this._passedCheckEdit.AutoHeight = false;
            this._passedCheckEdit.Caption = "";
            this._passedCheckEdit.CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.UserDefined;
            this._passedCheckEdit.GlyphAlignment = DevExpress.Utils.HorzAlignment.Near;
            this._passedCheckEdit.Name = "_passedCheckEdit";
            this._passedCheckEdit.PictureChecked = ((System.Drawing.Image)(resources.GetObject("_passedCheckEdit.PictureChecked")));
            this._passedCheckEdit.PictureUnchecked = ((System.Drawing.Image)(resources.GetObject("_passedCheckEdit.PictureUnchecked")));
            // 
            // _ruleTextColumn
            // 
            this._ruleTextColumn.Caption = "Rule";
            this._ruleTextColumn.FieldName = "Text";
            this._ruleTextColumn.Name = "_ruleTextColumn";
            this._ruleTextColumn.Visible = true;
            this._ruleTextColumn.VisibleIndex = 1;
            // 
            // ChangePassWordView
            // 
            this.AcceptButton = this._submitButton;
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.CancelButton = this._cancelButton;
            this.ClientSize = new System.Drawing.Size(592, 353);
            this.Controls.Add(this.panel6);
            this.Controls.Add(this._tableLayoutPanel);
            this.Controls.Add(this._passwordRulesPanel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Margin = new System.Windows.Forms.Padding(4);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ChangePassWordView";
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Change Password";
            this.TopMost = true;
            ((System.ComponentModel.ISupportInitialize)(this._existingPasswordTextBox.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._newPasswordTextBox.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._verifyNewPasswordTextBox.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._userIdTextBox.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._dxErrorProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._bindingSource)).EndInit();
            this._tableLayoutPanel.ResumeLayout(false);
            this.panel5.ResumeLayout(false);
            this.panel5.PerformLayout();
            this.panel4.ResumeLayout(false);
            this.panel4.PerformLayout();
            this.panel3.ResumeLayout(false);
            this.panel3.PerformLayout();
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this._formMessage.Properties)).EndInit();
            this.panel6.ResumeLayout(false);
            this._passwordRulesPanel.ResumeLayout(false);
            this._passwordRulesPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this._gridControl)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._gridView)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._passedCheckEdit)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
