/*
 * Serves as the login dialog. The caller attaches a presenter and a view model, calls DataBind,
 * and only then opens the dialog through the interface ShowDialog, which refuses to open until
 * both are attached. DataBind ties every control to the one view-model instance through a single
 * BindingSource, so edits flow back as properties change. The OK and change-password clicks first
 * copy the control values into the view model, then hand control to the presenter.
 */
using System;
using System.Windows.Forms;
using Galdalin.Engagement.BL.ApplicationSetting;
using Galdalin.Engagement.UI.Common;
using Galdalin.Engagement.UI.CommonLogin;

namespace Galdalin.Engagement.UI.CommonLogin
{
    public partial class CommonLoginView : Form, ICommonLoginView
    {
        public CommonLoginView()
        {
            InitializeComponent();
            // Replaces the icon that InitializeComponent loaded from the form's resources.
            Icon = Properties.Resources.fensaTiaENGAGEMENT_icon;
        }
       
        public void Attach(ICommonLoginPresenter presenter)
        {
            _presenter = presenter;
        }
       
        public void Attach(CommonLoginViewModel viewModel)
        {
            _viewModel = viewModel;
        }

     
        /// <summary>
        /// Throws if no view model is attached. Each control's bindings are cleared before new ones
        /// are added, so a second call rebinds instead of binding the same property twice.
        /// </summary>
        public void DataBind()
        {
            if (_viewModel == null)
            {
                throw new Exception("Attach view model first");
            }
            _bindingSource.Clear();
            // Typing the source by CommonLoginViewModel lets the property names resolve. Adding
            // the one instance makes it the current item that every binding reads.
            _bindingSource.DataSource = typeof(CommonLoginViewModel);
            _bindingSource.Add(_viewModel);

            DataBindings.Clear();
            DataBindings.Add("Text", _bindingSource, "FormTitle", true, DataSourceUpdateMode.OnPropertyChanged);

            _productNameLabel.DataBindings.Clear();
            _productNameLabel.DataBindings.Add("Text", _bindingSource, "ProductName", true, DataSourceUpdateMode.OnPropertyChanged);

            _spaceLabel.DataBindings.Clear();
            _spaceLabel.DataBindings.Add("Text", _bindingSource, "Messages", true, DataSourceUpdateMode.OnPropertyChanged);

            _userIdLabel.DataBindings.Clear();
            _userIdLabel.DataBindings.Add("Text", _bindingSource, "UserIdLabel", true, DataSourceUpdateMode.OnPropertyChanged);

            _userIdTextBox.DataBindings.Clear();
            _userIdTextBox.DataBindings.Add("EditValue", _bindingSource, "UserId", true, DataSourceUpdateMode.OnPropertyChanged);
            // The view model's length limits override the designer values, such as the designer's
            // password limit of 128.
            _userIdTextBox.Properties.MaxLength = CommonLoginViewModel.UserIdMaxLength;

            _passwordLabelControl.DataBindings.Clear();
            _passwordLabelControl.DataBindings.Add("Text", _bindingSource, "PasswordLabel", true, DataSourceUpdateMode.OnPropertyChanged);

            _passwordTextBox.DataBindings.Clear();
            _passwordTextBox.DataBindings.Add("EditValue", _bindingSource, "Password", true, DataSourceUpdateMode.OnPropertyChanged);
            _passwordTextBox.Properties.UseSystemPasswordChar = true;
            _passwordTextBox.Properties.MaxLength= CommonLoginViewModel.PasswordMaxLength;

            _locationLabel.DataBindings.Clear();
            _locationLabel.DataBindings.Add("Text", _bindingSource, "LocationLabel", true, DataSourceUpdateMode.OnPropertyChanged);
            // The label and the combo box are both bound to ShowLocation, so the location row
            // shows or hides as one unit.
            _locationLabel.DataBindings.Add("Visible", _bindingSource, "ShowLocation", true, DataSourceUpdateMode.OnPropertyChanged);

            _locationComboBoxEdit.DataBindings.Clear();
            _locationComboBoxEdit.DataBindings.Add("Visible", _bindingSource, "ShowLocation", true, DataSourceUpdateMode.OnPropertyChanged);
           
            _changepasswordButton.DataBindings.Clear();
            _changepasswordButton.DataBindings.Add("Text", _bindingSource, "ChangePasswordButtonText", true, DataSourceUpdateMode.OnPropertyChanged);

            _okButton.DataBindings.Clear();
            _okButton.DataBindings.Add("Text", _bindingSource, "OkButtonText", true, DataSourceUpdateMode.OnPropertyChanged);
            _okButton.DataBindings.Add("Enabled", _bindingSource, "EnableLogin", true, DataSourceUpdateMode.OnPropertyChanged);

            _cancelButton.DataBindings.Clear();
            _cancelButton.DataBindings.Add("Text", _bindingSource, "CancelButtonText", true, DataSourceUpdateMode.OnPropertyChanged);
           
            _changepasswordButton.DataBindings.Clear();
            _changepasswordButton.DataBindings.Add("Text", _bindingSource, "ChangePasswordButtonText", true, DataSourceUpdateMode.OnPropertyChanged);

            _versionLabel.DataBindings.Clear();
            _versionLabel.DataBindings.Add("Text", _bindingSource, "VersionText", true, DataSourceUpdateMode.OnPropertyChanged);

            _copywriteLabel.DataBindings.Clear();
            _copywriteLabel.DataBindings.Add("Text", _bindingSource, "CopywriteText", true, DataSourceUpdateMode.OnPropertyChanged);

            // Points the error provider at the same binding source, so errors for bound properties
            // appear beside their editors.
            _dxErrorProvider.DataSource = _bindingSource;
            _dxErrorProvider.ContainerControl = this;
            // Scaling switches from None to Dpi only after all bindings are in place.
            AutoScaleMode = AutoScaleMode.Dpi;
        }
    
        /// <summary>
        /// Explicit interface member. Both checks run before the modal Form.ShowDialog, which
        /// blocks until the form closes, for example through the Cancel button's DialogResult.
        /// </summary>
        void ICommonLoginView.ShowDialog()
        {
            if (_presenter == null)
            {
                throw new Exception("attach presenter first");
            }
            if (_viewModel == null)
            {
                throw new Exception("attach view model first");
            }
            ShowDialog();
        }
      
        void ICommonLoginView.Close()
        {
            Close();
        }

      
        /// <summary>
        /// Focuses the form first, then moves the caret into the login name box.
        /// </summary>
        public void SetInitialFocus()
        {
            Focus();
            _userIdTextBox.Focus();
        }

        
        private void OkButton_Click(object sender, EventArgs e)
        {
            // Copies the current control values into the view model before the presenter acts, so
            // authentication works on what is on screen.
            this.WriteAllToViewModel();
            _presenter.SubmitAuthentication();
        }
     
       private void ChangePasswordButton_Click(object sender, EventArgs e)
        {
            this.WriteAllToViewModel();
            _presenter.LaunchChangePassword(string.Empty);
        }

        /// <summary>
        /// The components container owns the binding source and the error provider, so disposing it
        /// releases them too.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Both fields are set only by Attach and stay null until then; DataBind and ShowDialog
        /// check for that.
        /// </summary>
        private ICommonLoginPresenter _presenter;
        private CommonLoginViewModel _viewModel;
    }
}
