/*
 * A modal dialog offers three check edits that share RadioGroupIndex 0, so they act as one radio
 * group, plus OK and Cancel buttons. Callers attach a view model and a presenter first, then call
 * DataBind, then ShowDialog. Each check edit is bound to a view model property and writes back on
 * every change. Clicking a label flips its paired check edit, and the buttons hand the decision to
 * the presenter. On load, text resources are reapplied for the current UI culture.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using System.Threading;
using System.Windows.Forms;
using DevExpress.Utils.Behaviors;
using DevExpress.XtraEditors;
using PostSharp.Aspects;
using Galdalin.CommonLibrary;

namespace Galdalin.Engagement.UI.DoubleClickCFRBinderMessage
{
    [LogExceptions]
    public class DoubleClickCfrBinderMessageView : Form, IDoubleClickCfrBinderMessageView
    {
        #region Fields

        /// <summary>
        /// Receives the OK and Cancel clicks, so it must be attached before the dialog is shown.
        /// </summary>
        private IDoubleClickCfrBinderMessagePresenter _presenter;
        /// <summary>
        /// The binding source for DataBind, so it must be attached before DataBind runs.
        /// </summary>
        private DoubleClickCfrBinderMessageViewModel _viewModel;
        private System.ComponentModel.IContainer components;
        private DevExpress.XtraEditors.LabelControl _labelControl1;
        private DevExpress.XtraEditors.SimpleButton _cancelButton;
        private DevExpress.XtraEditors.SimpleButton _okButton;
        private System.Windows.Forms.PictureBox _pictureBox1;
        private DevExpress.Utils.Behaviors.BehaviorManager _behaviorManager1;
        private DevExpress.XtraEditors.LabelControl _actionLabel;
        private DevExpress.XtraEditors.CheckEdit _synchronizeAndOpenLfrCheckEdit;
        private DevExpress.XtraEditors.CheckEdit _openLfrCheckEdit;
        private DevExpress.XtraEditors.CheckEdit _viewBinderContentsCheckEdit;
        private DevExpress.XtraEditors.LabelControl _synchronizeAndOpenLfrLabel;
        private DevExpress.XtraEditors.LabelControl _openLfrBinderLabel;
        private DevExpress.XtraEditors.LabelControl _viewBinderContentsLabel;

        #endregion

        #region Constructors

        public DoubleClickCfrBinderMessageView()
        {
            InitializeComponent();
        }

        #endregion

        #region Public Methods

        public void Attach(DoubleClickCfrBinderMessageViewModel viewModel)
        {
            _viewModel = viewModel;
        }

        public void Attach(IDoubleClickCfrBinderMessagePresenter presenter)
        {
            _presenter = presenter;
        }

        /// <summary>
        /// Explicit implementation so the interface's void ShowDialog maps to Form.ShowDialog,
        /// which blocks until the form closes.
        /// </summary>
        void IDoubleClickCfrBinderMessageView.ShowDialog()
        {
            ShowDialog();
        }

        void IDoubleClickCfrBinderMessageView.Close()
        {
            Close();
        }

        /// <summary>
        /// Each binding is cleared before it is added, because WinForms throws when a second
        /// binding targets the same property; this makes repeated calls safe. OnPropertyChanged
        /// pushes each toggle to the view model at once, not on validation.
        /// </summary>
        public void DataBind()
        {
            _synchronizeAndOpenLfrCheckEdit.DataBindings.Clear();
            _synchronizeAndOpenLfrCheckEdit.DataBindings.Add(
                "EditValue", _viewModel, "SynchronizeAndOpen", false, DataSourceUpdateMode.OnPropertyChanged);

            _openLfrCheckEdit.DataBindings.Clear();
            _openLfrCheckEdit.DataBindings.Add(
                "EditValue", _viewModel, "OpenLfr", false, DataSourceUpdateMode.OnPropertyChanged);

            _viewBinderContentsCheckEdit.DataBindings.Clear();
            _viewBinderContentsCheckEdit.DataBindings.Add(
                "EditValue", _viewModel, "ViewBinderContents", false, DataSourceUpdateMode.OnPropertyChanged);
        }
        
        #endregion

        #region Event Methods

        /// <summary>
        /// The OK button has no DialogResult, so the dialog stays open unless the presenter closes
        /// it.
        /// </summary>
        private void OKButton_Click(object sender, EventArgs e)
        {
            _presenter.Ok();
        }

        /// <summary>
        /// The Cancel button carries DialogResult.Cancel, so the modal form closes after this
        /// handler returns.
        /// </summary>
        private void CancelButton_Click(object sender, EventArgs e)
        {
            _presenter.Cancel();
        }

        /// <summary>
        /// Because the check edits share a radio group, checking this one unchecks the others, and
        /// the bindings carry each change to the view model.
        /// </summary>
        private void SynchronizeAndOpenLfrLabel_Click(object sender, EventArgs e)
        {
            _synchronizeAndOpenLfrCheckEdit.Checked = !_synchronizeAndOpenLfrCheckEdit.Checked;
        }

        private void OpenLfrLabel_Click(object sender, EventArgs e)
        {
            _openLfrCheckEdit.Checked = !_openLfrCheckEdit.Checked;
        }

        private void ViewBinderContentsLabel_Click(object sender, EventArgs e)
        {
            _viewBinderContentsCheckEdit.Checked = !_viewBinderContentsCheckEdit.Checked;
        }

        /// <summary>
        /// Text follows the culture set here at load time rather than at construction. Only direct
        /// child controls are re-localized, not nested controls or the form itself.
        /// </summary>
        private void DoubleClickCfrBinderMessageView_Load(object sender, EventArgs e)
        {
            GaldalinResManager.SetThreadCulture();
            var cultureName = Thread.CurrentThread.CurrentUICulture.Name;
            ComponentResourceManager componentResourceManager = new ComponentResourceManager(GetType());
            foreach (Control control in this.Controls)
                componentResourceManager.ApplyResources(control, control.Name, new CultureInfo(cultureName));
        }

        #endregion

        #region Private Methods

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// AcceptButton and CancelButton route Enter and Esc to the OK and Cancel click handlers.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(DoubleClickCfrBinderMessageView));
            this._labelControl1 = new DevExpress.XtraEditors.LabelControl();
            this._cancelButton = new DevExpress.XtraEditors.SimpleButton();
            this._okButton = new DevExpress.XtraEditors.SimpleButton();
            this._pictureBox1 = new System.Windows.Forms.PictureBox();
            this._behaviorManager1 = new DevExpress.Utils.Behaviors.BehaviorManager();
            this._actionLabel = new DevExpress.XtraEditors.LabelControl();
            this._synchronizeAndOpenLfrCheckEdit = new DevExpress.XtraEditors.CheckEdit();
            this._openLfrCheckEdit = new DevExpress.XtraEditors.CheckEdit();
            this._viewBinderContentsCheckEdit = new DevExpress.XtraEditors.CheckEdit();
            this._synchronizeAndOpenLfrLabel = new DevExpress.XtraEditors.LabelControl();
            this._openLfrBinderLabel = new DevExpress.XtraEditors.LabelControl();
            this._viewBinderContentsLabel = new DevExpress.XtraEditors.LabelControl();
            ((System.ComponentModel.ISupportInitialize)(this._pictureBox1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._behaviorManager1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._synchronizeAndOpenLfrCheckEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._openLfrCheckEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._viewBinderContentsCheckEdit.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // _labelControl1
            // 
            this._labelControl1.Appearance.Font = ((System.Drawing.Font)(resources.GetObject("_labelControl1.Appearance.Font")));
            this._labelControl1.Appearance.Options.UseFont = true;
            resources.ApplyResources(this._labelControl1, "_labelControl1");
            this._labelControl1.Name = "_labelControl1";
            // 
            // _cancelButton
            // 
            this._cancelButton.ButtonStyle = DevExpress.XtraEditors.Controls.BorderStyles.HotFlat;
            this._cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            resources.ApplyResources(this._cancelButton, "_cancelButton");
            this._cancelButton.Name = "_cancelButton";
            this._cancelButton.Click += new System.EventHandler(this.CancelButton_Click);
            // 
            // _okButton
            // 
            this._okButton.ButtonStyle = DevExpress.XtraEditors.Controls.BorderStyles.HotFlat;
            resources.ApplyResources(this._okButton, "_okButton");
            this._okButton.Name = "_okButton";
            this._okButton.Click += new System.EventHandler(this.OKButton_Click);
            // 
            // _pictureBox1
            // 
            this._pictureBox1.BackColor = System.Drawing.Color.Transparent;
            this._pictureBox1.Image = global::Galdalin.Engagement.UI.Properties.Resources.info_button_32;
            resources.ApplyResources(this._pictureBox1, "_pictureBox1");
            this._pictureBox1.Name = "_pictureBox1";
            this._pictureBox1.TabStop = false;
            // 
            // _actionLabel
            // 
            this._actionLabel.Appearance.Font = ((System.Drawing.Font)(resources.GetObject("_actionLabel.Appearance.Font")));
            this._actionLabel.Appearance.Options.UseFont = true;
            this._actionLabel.Appearance.Options.UseTextOptions = true;
            this._actionLabel.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Top;
            resources.ApplyResources(this._actionLabel, "_actionLabel");
            this._actionLabel.Name = "_actionLabel";
            // 
            // _synchronizeAndOpenLfrCheckEdit
            // 
            resources.ApplyResources(this._synchronizeAndOpenLfrCheckEdit, "_synchronizeAndOpenLfrCheckEdit");
            this._synchronizeAndOpenLfrCheckEdit.Name = "_synchronizeAndOpenLfrCheckEdit";
            this._synchronizeAndOpenLfrCheckEdit.Properties.AllowHtmlDraw = DevExpress.Utils.DefaultBoolean.True;
            this._synchronizeAndOpenLfrCheckEdit.Properties.Appearance.Font = ((System.Drawing.Font)(resources.GetObject("_synchronizeAndOpenLfrCheckEdit.Properties.Appearance.Font")));
            this._synchronizeAndOpenLfrCheckEdit.Properties.Appearance.ForeColor = ((System.Drawing.Color)(resources.GetObject("_synchronizeAndOpenLfrCheckEdit.Properties.Appearance.ForeColor")));
            this._synchronizeAndOpenLfrCheckEdit.Properties.Appearance.Options.UseFont = true;
            this._synchronizeAndOpenLfrCheckEdit.Properties.Appearance.Options.UseForeColor = true;
            this._synchronizeAndOpenLfrCheckEdit.Properties.Caption = resources.GetString("_synchronizeAndOpenLfrCheckEdit.Properties.Caption");
            this._synchronizeAndOpenLfrCheckEdit.Properties.CheckStyle = unchecked((DevExpress.XtraEditors.Controls.CheckStyles)(-1));
            this._synchronizeAndOpenLfrCheckEdit.Properties.RadioGroupIndex = 0;
            this._synchronizeAndOpenLfrCheckEdit.TabStop = false;
            // 
            // _openLfrCheckEdit
            // 
            resources.ApplyResources(this._openLfrCheckEdit, "_openLfrCheckEdit");
            this._openLfrCheckEdit.Name = "_openLfrCheckEdit";
            this._openLfrCheckEdit.Properties.AllowHtmlDraw = DevExpress.Utils.DefaultBoolean.True;
            this._openLfrCheckEdit.Properties.Appearance.Font = ((System.Drawing.Font)(resources.GetObject("_openLfrCheckEdit.Properties.Appearance.Font")));
            this._openLfrCheckEdit.Properties.Appearance.ForeColor = ((System.Drawing.Color)(resources.GetObject("_openLfrCheckEdit.Properties.Appearance.ForeColor")));
            this._openLfrCheckEdit.Properties.Appearance.Options.UseFont = true;
            this._openLfrCheckEdit.Properties.Appearance.Options.UseForeColor = true;
            this._openLfrCheckEdit.Properties.Caption = resources.GetString("_openLfrCheckEdit.Properties.Caption");
            this._openLfrCheckEdit.Properties.CheckStyle = unchecked((DevExpress.XtraEditors.Controls.CheckStyles)(-1));
            this._openLfrCheckEdit.Properties.RadioGroupIndex = 0;
            this._openLfrCheckEdit.TabStop = false;
            // 
            // _viewBinderContentsCheckEdit
            // 
            resources.ApplyResources(this._viewBinderContentsCheckEdit, "_viewBinderContentsCheckEdit");
            this._viewBinderContentsCheckEdit.Name = "_viewBinderContentsCheckEdit";
            this._viewBinderContentsCheckEdit.Properties.AllowHtmlDraw = DevExpress.Utils.DefaultBoolean.True;
            this._viewBinderContentsCheckEdit.Properties.Appearance.Font = ((System.Drawing.Font)(resources.GetObject("_viewBinderContentsCheckEdit.Properties.Appearance.Font")));
            this._viewBinderContentsCheckEdit.Properties.Appearance.ForeColor = ((System.Drawing.Color)(resources.GetObject("_viewBinderContentsCheckEdit.Properties.Appearance.ForeColor")));
            this._viewBinderContentsCheckEdit.Properties.Appearance.Options.UseFont = true;
            this._viewBinderContentsCheckEdit.Properties.Appearance.Options.UseForeColor = true;
            this._viewBinderContentsCheckEdit.Properties.Caption = resources.GetString("_viewBinderContentsCheckEdit.Properties.Caption");
            this._viewBinderContentsCheckEdit.Properties.CheckStyle = unchecked((DevExpress.XtraEditors.Controls.CheckStyles)(-1));
            this._viewBinderContentsCheckEdit.Properties.RadioGroupIndex = 0;
            this._viewBinderContentsCheckEdit.TabStop = false;
            // 
            // _synchronizeAndOpenLfrLabel
            // 
            this._synchronizeAndOpenLfrLabel.AllowHtmlString = true;
            resources.ApplyResources(this._synchronizeAndOpenLfrLabel, "_synchronizeAndOpenLfrLabel");
            this._synchronizeAndOpenLfrLabel.Name = "_synchronizeAndOpenLfrLabel";
            this._synchronizeAndOpenLfrLabel.Click += new System.EventHandler(this.SynchronizeAndOpenLfrLabel_Click);
            // 
            // _openLfrBinderLabel
            // 
            this._openLfrBinderLabel.AllowHtmlString = true;
            resources.ApplyResources(this._openLfrBinderLabel, "_openLfrBinderLabel");
            this._openLfrBinderLabel.Name = "_openLfrBinderLabel";
            this._openLfrBinderLabel.Click += new System.EventHandler(this.OpenLfrLabel_Click);
            // 
            // _viewBinderContentsLabel
            // 
            this._viewBinderContentsLabel.AllowHtmlString = true;
            resources.ApplyResources(this._viewBinderContentsLabel, "_viewBinderContentsLabel");
            this._viewBinderContentsLabel.Name = "_viewBinderContentsLabel";
            this._viewBinderContentsLabel.Click += new System.EventHandler(this.ViewBinderContentsLabel_Click);
            // 
            // DoubleClickCfrBinderMessageView
            // 
            this.AcceptButton = this._okButton;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackColor = System.Drawing.SystemColors.Window;
            this.CancelButton = this._cancelButton;
            this.Controls.Add(this._viewBinderContentsCheckEdit);
            this.Controls.Add(this._openLfrCheckEdit);
            this.Controls.Add(this._synchronizeAndOpenLfrCheckEdit);
            this.Controls.Add(this._actionLabel);
            this.Controls.Add(this._pictureBox1);
            this.Controls.Add(this._okButton);
            this.Controls.Add(this._cancelButton);
            this.Controls.Add(this._labelControl1);
            this.Controls.Add(this._synchronizeAndOpenLfrLabel);
            this.Controls.Add(this._openLfrBinderLabel);
            this.Controls.Add(this._viewBinderContentsLabel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DoubleClickCfrBinderMessageView";
            this.ShowIcon = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.Load += new System.EventHandler(this.DoubleClickCfrBinderMessageView_Load);
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            ((System.ComponentModel.ISupportInitialize)(this._pictureBox1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._behaviorManager1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._synchronizeAndOpenLfrCheckEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._openLfrCheckEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._viewBinderContentsCheckEdit.Properties)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        #endregion
    }
}
