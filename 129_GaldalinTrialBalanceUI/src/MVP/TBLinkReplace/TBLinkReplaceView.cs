/*
 * A modal dialog where the user picks a trial balance to replace link names with, and chooses
 * whether the replacement applies to selected links only or to all links. Control events are
 * passed to the presenter. The presenter reads and writes the dialog's state through the
 * TrialBalance, TrialBalances and LinkReplaceType properties. OK calls the presenter's HandleOk
 * and then closes the form. Cancel is the form's CancelButton. Help opens a topic that depends on
 * whether the presenter's command context is hosted by Excel.
 */
using System;
using System.Drawing;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Linq;
using UpgradeHelpers.Helpers;

 using Galdalin.TrialBalance.UI.UserControls;
 using static Galdalin.TrialBalance.UI.UpgradeSupport.UpgradeSupportHelper;
using Galdalin.TrialBalance.UI.MVP.Views;
using Galdalin.CommonLibrary.CommonUI;
using Galdalin.CommonLibrary.HTML5Help;
using Galdalin.TrialBalance.Infrastructure;
using Galdalin.TrialBalance.BL.Models.TBLinkReplace;

namespace Galdalin.TrialBalance.UI.MVP.TBLinkReplace
{
	public class TBLinkReplaceView : TBLinkReplaceView_Base, ITBLinkReplaceView
	{		
		public TBLinkReplaceView()
        {
			InitializeComponent();
		}
		
		/// <summary>
		/// Runs after InitializeComponent has built the controls, so the localized texts replace
		/// the designer's English defaults.
		/// </summary>
		public void Form_Load(Object sender, EventArgs e)
        {
			LoadLocale();            
            this.Icon = GlobalResources.MainIcon;
		}

        private void LoadLocale()
        {
            // Each text is looked up by the same form key plus a control-specific key.
            Text = Localizer.GetFormText(Forms.frmlinkreplacemgr, FormControls.linkreplacemgr_Form);
            _replaceWithLabel.Text = Localizer.GetFormText(Forms.frmlinkreplacemgr, FormControls.linkreplacemgr_ReplaceTBLinkWith);
            _applyToFrame.Text = Localizer.GetFormText(Forms.frmlinkreplacemgr, FormControls.linkreplacemgr_ApplyTo);
            _selectedLinksRadioButton.Text = Localizer.GetFormText(Forms.frmlinkreplacemgr, FormControls.linkreplacemgr_SelectedLinksOnly);
            _allLinksRadioButton.Text = Localizer.GetFormText(Forms.frmlinkreplacemgr, FormControls.linkreplacemgr_AllLinks);
            _okButton.Text = Localizer.GetFormText(Forms.frmlinkreplacemgr, FormControls.linkreplacemgr_Ok);
            _cancelButton.Text = Localizer.GetFormText(Forms.frmlinkreplacemgr, FormControls.linkreplacemgr_Cancel);
            _helpButton.Text = Localizer.GetFormText(Forms.frmlinkreplacemgr, FormControls.linkreplacemgr_help);
        }
        private void TrialBalanceCombo_SelectedIndexChanged(System.Object sender, EventArgs e)
        {
            _presenter.HandleTrialBalance_Changed();
        }

		/// <summary>
		/// Both radio buttons sit in one group box, so a switch unchecks one and checks the other,
		/// and the presenter is notified twice.
		/// </summary>
		private void SelectedLinksRadioButton_CheckChanged(Object eventSender, EventArgs eventArgs)
		{
			_presenter.HandleLinkReplaceType_Changed();
		}

		private void AllLinksRadioButton_CheckedChanged(Object sender, EventArgs e)
        {
            _presenter.HandleLinkReplaceType_Changed();
		}

		/// <summary>
		/// HandleOk runs before Close, so the presenter can still read the selection. If HandleOk
		/// throws, the form stays open.
		/// </summary>
		private void OkButton_Click(Object eventSender, EventArgs eventArgs)
        {
            _presenter.HandleOk();
            Close();
        }

		private void HelpButton_Click(Object eventSender, EventArgs eventArgs)
        {
            this.LaunchHelp();
		}

        /// <summary>
        /// Raised when the user presses F1, giving the same topic as the Help button.
        /// </summary>
        private void Form_HelpRequested(object sender, HelpEventArgs hlpevent)
        {
            this.LaunchHelp();
        }

        private void LaunchHelp()
        {
            Html5Help.GetHelpTopic(Html5Help.GetMainHelpPath, _presenter.CommandContext.HostedByExcel ? 
                (int)Html5HelpTopic.HostedByExcel_LinkReplaceMgr : (int)Html5HelpTopic.Standalone_LinkReplaceMgr);
        }

        #region Full View
        public TrialBalanceLinkReplaceViewModel TrialBalance
        {
            // SelectedIndex -1 means nothing is chosen, which yields null. The cast assumes every
            // combo item is a TrialBalanceLinkReplaceViewModel.
            get { return (_trialBalanceCombo.SelectedIndex == -1) ? null : (TrialBalanceLinkReplaceViewModel)_trialBalanceCombo.SelectedItem; }
            set { _trialBalanceCombo.SelectedItem = value; }
        }

        public IEnumerable<TrialBalanceLinkReplaceViewModel> TrialBalances
        {
            // Write-only: the combo binds to this sequence and shows each item's Display member.
            set { _trialBalanceCombo.DataSource = value; }
        }

		public LinkReplaceType LinkReplaceType
		{
			// Any state other than the selected-links button being checked reads as All, including
			// when neither button is checked.
			get { return (_selectedLinksRadioButton.Checked ? LinkReplaceType.Selected : LinkReplaceType.All); }
			set
			{
				// Values other than Selected and All fall through and leave both buttons
				// unchanged.
				switch (value)
				{
					case LinkReplaceType.Selected:
						_selectedLinksRadioButton.Checked = true;
						break;
					case LinkReplaceType.All:
						_allLinksRadioButton.Checked = true;
						break;
				}
			}
        }
        #endregion

        #region Windows Form Designer generated code		
		[System.Diagnostics.DebuggerStepThrough]
		private void InitializeComponent()
		{
			this._helpButton = new System.Windows.Forms.Button();
			this._applyToFrame = new System.Windows.Forms.GroupBox();
			this._selectedLinksRadioButton = new System.Windows.Forms.RadioButton();
			this._allLinksRadioButton = new System.Windows.Forms.RadioButton();
			this._cancelButton = new System.Windows.Forms.Button();
			this._okButton = new System.Windows.Forms.Button();
			this._replaceWithLabel = new System.Windows.Forms.Label();
            this._trialBalanceCombo = new ComboBoxEx();
			this._applyToFrame.SuspendLayout();
			this.SuspendLayout();
			this._helpButton.BackColor = System.Drawing.SystemColors.Control;
			this._helpButton.Cursor = System.Windows.Forms.Cursors.Default;
			this._helpButton.ForeColor = System.Drawing.SystemColors.ControlText;
			this._helpButton.Location = new System.Drawing.Point(284, 74);
			this._helpButton.Name = "_helpButton";
			this._helpButton.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._helpButton.Size = new System.Drawing.Size(73, 25);
			this._helpButton.TabIndex = 5;
			this._helpButton.Text = "&Help";
			this._helpButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
			this._helpButton.UseVisualStyleBackColor = false;
			this._helpButton.Click += new System.EventHandler(this.HelpButton_Click);
			this._applyToFrame.BackColor = System.Drawing.SystemColors.Control;
            this._applyToFrame.Controls.Add(this._selectedLinksRadioButton);
            this._applyToFrame.Controls.Add(this._allLinksRadioButton);
			this._applyToFrame.ForeColor = System.Drawing.SystemColors.ControlText;
			this._applyToFrame.Location = new System.Drawing.Point(15, 56);
			this._applyToFrame.Name = "_applyToFrame";
			this._applyToFrame.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._applyToFrame.Size = new System.Drawing.Size(263, 78);
			this._applyToFrame.TabIndex = 2;
			this._applyToFrame.TabStop = false;
			this._applyToFrame.Text = "Apply to:";
			this._selectedLinksRadioButton.BackColor = System.Drawing.SystemColors.Control;
			this._selectedLinksRadioButton.Cursor = System.Windows.Forms.Cursors.Default;
			this._selectedLinksRadioButton.ForeColor = System.Drawing.SystemColors.ControlText;
			this._selectedLinksRadioButton.Location = new System.Drawing.Point(6, 19);
			this._selectedLinksRadioButton.Name = "_selectedLinksRadioButton";
			this._selectedLinksRadioButton.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._selectedLinksRadioButton.Size = new System.Drawing.Size(209, 25);
			this._selectedLinksRadioButton.TabIndex = 0;
			this._selectedLinksRadioButton.TabStop = true;
			this._selectedLinksRadioButton.Text = "Selected links only";
			this._selectedLinksRadioButton.UseVisualStyleBackColor = false;
			this._selectedLinksRadioButton.CheckedChanged += new System.EventHandler(this.SelectedLinksRadioButton_CheckChanged);
            this._allLinksRadioButton.BackColor = System.Drawing.SystemColors.Control;
			this._allLinksRadioButton.Cursor = System.Windows.Forms.Cursors.Default;
			this._allLinksRadioButton.ForeColor = System.Drawing.SystemColors.ControlText;
			this._allLinksRadioButton.Location = new System.Drawing.Point(6, 49);
			this._allLinksRadioButton.Name = "_allLinksRadioButton";
			this._allLinksRadioButton.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._allLinksRadioButton.Size = new System.Drawing.Size(209, 25);
			this._allLinksRadioButton.TabIndex = 1;
			this._allLinksRadioButton.TabStop = true;
			this._allLinksRadioButton.Text = "All links in the workpaper";
			this._allLinksRadioButton.UseVisualStyleBackColor = false;
			this._allLinksRadioButton.CheckedChanged += new System.EventHandler(this.AllLinksRadioButton_CheckedChanged);
			this._cancelButton.BackColor = System.Drawing.SystemColors.Control;
			this._cancelButton.Cursor = System.Windows.Forms.Cursors.Default;
			this._cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this._cancelButton.ForeColor = System.Drawing.SystemColors.ControlText;
			this._cancelButton.Location = new System.Drawing.Point(284, 43);
			this._cancelButton.Name = "_cancelButton";
			this._cancelButton.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._cancelButton.Size = new System.Drawing.Size(73, 25);
			this._cancelButton.TabIndex = 4;
			this._cancelButton.Text = "&Cancel";
            this._cancelButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
			this._cancelButton.UseVisualStyleBackColor = false;
			this._okButton.BackColor = System.Drawing.SystemColors.Control;
			this._okButton.Cursor = System.Windows.Forms.Cursors.Default;
			this._okButton.ForeColor = System.Drawing.SystemColors.ControlText;
			this._okButton.Location = new System.Drawing.Point(284, 12);
			this._okButton.Name = "_okButton";
			this._okButton.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._okButton.Size = new System.Drawing.Size(73, 25);
			this._okButton.TabIndex = 3;
			this._okButton.Text = "&OK";
			this._okButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
			this._okButton.UseVisualStyleBackColor = false;
			this._okButton.Click += new System.EventHandler(this.OkButton_Click);
			this._replaceWithLabel.BackColor = System.Drawing.SystemColors.Control;
			this._replaceWithLabel.Cursor = System.Windows.Forms.Cursors.Default;
			this._replaceWithLabel.ForeColor = System.Drawing.SystemColors.ControlText;
			this._replaceWithLabel.Location = new System.Drawing.Point(12, 9);
			this._replaceWithLabel.Name = "_replaceWithLabel";
			this._replaceWithLabel.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._replaceWithLabel.Size = new System.Drawing.Size(153, 17);
			this._replaceWithLabel.TabIndex = 0;
			this._replaceWithLabel.Text = "Replace TB Link Name With:";
            this._trialBalanceCombo.DisplayMember = "Display";
            this._trialBalanceCombo.DrawMode = DrawMode.OwnerDrawFixed;
            this._trialBalanceCombo.DropDownStyle = ComboBoxStyle.DropDownList;
            this._trialBalanceCombo.FormattingEnabled = true;
            this._trialBalanceCombo.Location = new System.Drawing.Point(15, 29);
            this._trialBalanceCombo.Name = "_trialBalanceCombo";
            this._trialBalanceCombo.ShowToolTip = false;
            this._trialBalanceCombo.Size = new System.Drawing.Size(263, 21);
            this._trialBalanceCombo.TabIndex = 1;
            this._trialBalanceCombo.SelectedIndexChanged += TrialBalanceCombo_SelectedIndexChanged;
			this.AcceptButton = this._okButton;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.SystemColors.Control;
			this.CancelButton = this._cancelButton;
			this.ClientSize = new System.Drawing.Size(367, 150);
            this.Controls.Add(this._trialBalanceCombo);
            this.Controls.Add(this._helpButton);
			this.Controls.Add(this._cancelButton);
			this.Controls.Add(this._okButton);
			this.Controls.Add(this._replaceWithLabel);
			this.Controls.Add(this._applyToFrame);
			this.Cursor = System.Windows.Forms.Cursors.Default;
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Location = new System.Drawing.Point(2, 18);
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.MinimumSize = new System.Drawing.Size(383, 188);
			this.Name = "TBLinkReplaceView";
			this.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Replace TB Links";
			this.Load += new System.EventHandler(this.Form_Load);
			this.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.Form_HelpRequested);
			this._applyToFrame.ResumeLayout(false);
			this.ResumeLayout(false);
		}
		private System.ComponentModel.IContainer components;
        private string[] visualControls = new System.String[] { "components", "ToolTipMain", "cmdHelp", "opt_trialbalance", "OB_Selected", "OB_All", "Frame1", "cmd_Cancel", "cmd_Ok", "PVCmbTB", "lbl_Selected" };
		/// <summary>
		/// Owner-drawn, drop-down-list only, so the user can pick but not type a name.
		/// </summary>
		private Galdalin.TrialBalance.UI.UserControls.ComboBoxEx _trialBalanceCombo;
		private System.Windows.Forms.Button _helpButton;
		private System.Windows.Forms.RadioButton _allLinksRadioButton;
		private System.Windows.Forms.GroupBox _applyToFrame;
		private System.Windows.Forms.Button _cancelButton;
		private System.Windows.Forms.Button _okButton;
		private System.Windows.Forms.Label _replaceWithLabel;
		private System.Windows.Forms.RadioButton _selectedLinksRadioButton;
		#endregion
	}
    /// <summary>
    /// Fixes the generic base form's presenter type to TBLinkReplacePresenter.
    /// </summary>
    public class TBLinkReplaceView_Base : GenericBaseFormView<TBLinkReplacePresenter>
    {
        public TBLinkReplaceView_Base() { }
    }
}
