/*
 * WinForms dialog that shows the six trial balance options as checkboxes and exposes them as bool
 * properties over each checkbox's Checked state, so the presenter reads and writes the controls
 * directly. On load it sets the icon and replaces the designer captions with localized text. The
 * Help button and F1 open the same help topic. OK calls the presenter's HandleOk, and the
 * DialogResult values on OK and Cancel close the dialog.
 */
using Galdalin.CommonLibrary.CommonUI;
using Galdalin.CommonLibrary.HTML5Help;
using System;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;
using Galdalin.TrialBalance.Infrastructure;
using Galdalin.TrialBalance.UI.MVP.IViews;
using Galdalin.TrialBalance.UI.MVP.Views;

namespace Galdalin.TrialBalance.UI.MVP.TrialBalanceProperties
{
    public class TrialBalancePropertiesView : TrialBalancePropertiesViewBase, ITrialBalancePropertiesView, IGenericBaseView<TrialBalancePropertiesPresenter>
    {
        private Button _helpButton;
        private Button _cancelButton;
        private Button _okButton;
        private CheckBox _hideNetIncomeCheckBox;
        private CheckBox _hideHeaderCheckBox;
        private CheckBox _printBlackWhiteCheckBox;
        private CheckBox _showJournalEntriesCheckBox;
        private CheckBox _hideEmptyAccountsCheckBox;
        private CheckBox _hideEmptyGroupsCheckBox;

        #region public properties

        /// <summary>
        /// These properties have no backing fields: the checkbox is the only store, so writing a
        /// property also raises that checkbox's events, as HideEmptyAccounts does below.
        /// </summary>
        public bool HideEmptyGroups
        {
            get => _hideEmptyGroupsCheckBox.Checked;
            set => _hideEmptyGroupsCheckBox.Checked = value;
        }

        public bool HideEmptyAccounts
        {
            get => _hideEmptyAccountsCheckBox.Checked;
            set => _hideEmptyAccountsCheckBox.Checked = value;
        }

        public bool HideHeader
        {
            get => _hideHeaderCheckBox.Checked;
            set => _hideHeaderCheckBox.Checked = value;
        }

        public bool HideNetIncome
        {
            get => _hideNetIncomeCheckBox.Checked;
            set => _hideNetIncomeCheckBox.Checked = value;
        }

        public bool ShowJournalEntries
        {
            get => _showJournalEntriesCheckBox.Checked;
            set => _showJournalEntriesCheckBox.Checked = value;
        }

        public bool PrintBlackWhite
        {
            get => _printBlackWhiteCheckBox.Checked;
            set => _printBlackWhiteCheckBox.Checked = value;
        }

        #endregion

        public TrialBalancePropertiesView()
        {
            InitializeComponent();
        }

        #region event handlers

        /// <summary>
        /// Wired to Load in InitializeComponent, so captions are localized only when the form
        /// loads; until then the designer texts remain.
        /// </summary>
        public void Form_Load(Object eventSender, EventArgs eventArgs)
        {
            Icon = GlobalResources.MainIcon;

            LoadLocale();
        }

        void LoadLocale()
        {
            Text = Localizer.GetFormText((int)FormNameId.frmTrialBalanceProperties, (int) CaptionId.frmTrialBalanceProperties);
            _hideEmptyGroupsCheckBox.Text = Localizer.GetFormText((int)FormNameId.frmTrialBalanceProperties, (int)CaptionId.cmdHideEmptyGroups);
            _hideEmptyAccountsCheckBox.Text = Localizer.GetFormText((int)FormNameId.frmTrialBalanceProperties, (int)CaptionId.cmdHideEmptyAccounts);
            _hideHeaderCheckBox.Text = Localizer.GetFormText((int)FormNameId.frmTrialBalanceProperties, (int)CaptionId.cmdHideHeader);
            _hideNetIncomeCheckBox.Text = Localizer.GetFormText((int)FormNameId.frmTrialBalanceProperties, (int)CaptionId.cmdHideNetIncome);
            _showJournalEntriesCheckBox.Text = Localizer.GetFormText((int)FormNameId.frmTrialBalanceProperties, (int)CaptionId.cmdShowJournalEntries);
            _printBlackWhiteCheckBox.Text = Localizer.GetFormText((int)FormNameId.frmTrialBalanceProperties, (int)CaptionId.cmdPrintBlackWhite);
            _okButton.Text = Localizer.GetFormText((int)FormNameId.frmTrialBalanceProperties, (int)CaptionId.cmdOk);
            _cancelButton.Text = Localizer.GetFormText((int)FormNameId.frmTrialBalanceProperties, (int)CaptionId.cmdCancel);
            _helpButton.Text = Localizer.GetFormText((int)FormNameId.frmTrialBalanceProperties, (int)CaptionId.cmdHelp);
        }

        /// <summary>
        /// Checking "Hide zero balance accounts" clears "Show JE details", and unchecking it leaves
        /// that box as it is; in both cases the JE checkbox ends up enabled. The handler also runs
        /// when RefreshView sets HideEmptyAccounts. For a model with both flags true, the accounts
        /// flag first clears JE, then RefreshView sets JE back to true. For a read-only model, the
        /// final EnableControls(false) disables the box again.
        /// </summary>
        void HideEmptyAccountsCheckBox_CheckStateChanged(Object eventSender, EventArgs eventArgs)
        {
            if (HideEmptyAccounts)
            {
                ShowJournalEntries = false;
                _showJournalEntriesCheckBox.Enabled = true;
            }
            else
            {
                _showJournalEntriesCheckBox.Enabled = true;
            }
        }

        void HelpButton_Click(Object eventSender, EventArgs eventArgs)
        {
            LaunchHelp();
        }

        void Form_HelpRequested(Object sender, HelpEventArgs hlpevent)
        {
            LaunchHelp();
        }

        /// <summary>
        /// The Help button and the form's HelpRequested (F1) event both come here, so they open the
        /// same topic.
        /// </summary>
        void LaunchHelp()
        {
            Html5Help.GetHelpTopic(Html5Help.GetMainHelpPath, (int) GuideTopics.TB_TB_PROPERTIES);
        }

        /// <summary>
        /// Runs before the button's DialogResult.OK closes the dialog, so the model holds the
        /// checkbox values by the time the dialog returns OK; Cancel has no handler and leaves the
        /// model unchanged.
        /// </summary>
        void OkButton_Click(Object eventSender, EventArgs eventArgs)
        {
            _presenter.HandleOk();
        }

        #endregion

        /// <summary>
        /// Cancel and Help stay enabled, so a read-only dialog can still be closed or its help
        /// opened.
        /// </summary>
        public void EnableControls(bool enable)
        {
            _hideEmptyGroupsCheckBox.Enabled = enable;
            _hideEmptyAccountsCheckBox.Enabled = enable;
            _hideHeaderCheckBox.Enabled = enable;
            _hideNetIncomeCheckBox.Enabled = enable;
            _printBlackWhiteCheckBox.Enabled = enable;
            _showJournalEntriesCheckBox.Enabled = enable;
            _okButton.Enabled = enable;
        }

        /// <summary>
        /// Designer-style layout; AcceptButton and CancelButton map Enter and Esc to OK and Cancel,
        /// so Enter also goes through OkButton_Click.
        /// </summary>
        [DebuggerStepThrough]
        private void InitializeComponent()
        {
            _helpButton = new Button();
            _cancelButton = new Button();
            _okButton = new Button();
            _hideNetIncomeCheckBox = new CheckBox();
            _hideHeaderCheckBox = new CheckBox();
            _printBlackWhiteCheckBox = new CheckBox();
            _showJournalEntriesCheckBox = new CheckBox();
            _hideEmptyAccountsCheckBox = new CheckBox();
            _hideEmptyGroupsCheckBox = new CheckBox();
            GroupBox frame = new GroupBox();
            frame.SuspendLayout();
            SuspendLayout();
            //
            // _helpButton
            //
            _helpButton.BackColor = SystemColors.Control;
            _helpButton.Cursor = Cursors.Default;
            _helpButton.ForeColor = SystemColors.ControlText;
            _helpButton.Location = new Point(260, 64);
            _helpButton.Name = "_helpButton";
            _helpButton.RightToLeft = RightToLeft.No;
            _helpButton.Size = new Size(76, 24);
            _helpButton.TabIndex = 9;
            _helpButton.Text = "&Help";
            _helpButton.TextImageRelation = TextImageRelation.ImageAboveText;
            _helpButton.UseVisualStyleBackColor = false;
            _helpButton.Click += new EventHandler(HelpButton_Click);
            //
            // _cancelButton
            //
            _cancelButton.BackColor = SystemColors.Control;
            _cancelButton.Cursor = Cursors.Default;
            _cancelButton.DialogResult = DialogResult.Cancel;
            _cancelButton.ForeColor = SystemColors.ControlText;
            _cancelButton.Location = new Point(260, 36);
            _cancelButton.Name = "_cancelButton";
            _cancelButton.RightToLeft = RightToLeft.No;
            _cancelButton.Size = new Size(76, 24);
            _cancelButton.TabIndex = 8;
            _cancelButton.Text = "Cancel";
            _cancelButton.TextImageRelation = TextImageRelation.ImageAboveText;
            _cancelButton.UseVisualStyleBackColor = false;
            //
            // _okButton
            //
            _okButton.BackColor = SystemColors.Control;
            _okButton.Cursor = Cursors.Default;
            _okButton.DialogResult = DialogResult.OK;
            _okButton.ForeColor = SystemColors.ControlText;
            _okButton.Location = new Point(260, 8);
            _okButton.Name = "_okButton";
            _okButton.RightToLeft = RightToLeft.No;
            _okButton.Size = new Size(76, 24);
            _okButton.TabIndex = 7;
            _okButton.Text = "OK";
            _okButton.TextImageRelation = TextImageRelation.ImageAboveText;
            _okButton.UseVisualStyleBackColor = false;
            _okButton.Click += new EventHandler(OkButton_Click);
            //
            // _frame
            //
            frame.BackColor = SystemColors.Control;
            frame.Controls.Add(_hideNetIncomeCheckBox);
            frame.Controls.Add(_hideHeaderCheckBox);
            frame.Controls.Add(_printBlackWhiteCheckBox);
            frame.Controls.Add(_showJournalEntriesCheckBox);
            frame.Controls.Add(_hideEmptyAccountsCheckBox);
            frame.Controls.Add(_hideEmptyGroupsCheckBox);
            frame.ForeColor = SystemColors.ControlText;
            frame.Location = new Point(8, 2);
            frame.Name = "_frame";
            frame.RightToLeft = RightToLeft.No;
            frame.Size = new Size(245, 152);
            frame.TabIndex = 0;
            frame.TabStop = false;
            //
            // _hideNetIncomeCheckBox
            //
            _hideNetIncomeCheckBox.BackColor = SystemColors.Control;
            _hideNetIncomeCheckBox.Cursor = Cursors.Default;
            _hideNetIncomeCheckBox.ForeColor = SystemColors.ControlText;
            _hideNetIncomeCheckBox.Location = new Point(12, 82);
            _hideNetIncomeCheckBox.Name = "_hideNetIncomeCheckBox";
            _hideNetIncomeCheckBox.RightToLeft = RightToLeft.No;
            _hideNetIncomeCheckBox.Size = new Size(224, 18);
            _hideNetIncomeCheckBox.TabIndex = 4;
            _hideNetIncomeCheckBox.Text = "Hide &net (income) loss calculation";
            _hideNetIncomeCheckBox.UseVisualStyleBackColor = false;
            //
            // _hideHeaderCheckBox
            //
            _hideHeaderCheckBox.BackColor = SystemColors.Control;
            _hideHeaderCheckBox.Cursor = Cursors.Default;
            _hideHeaderCheckBox.ForeColor = SystemColors.ControlText;
            _hideHeaderCheckBox.Location = new Point(12, 59);
            _hideHeaderCheckBox.Name = "_hideHeaderCheckBox";
            _hideHeaderCheckBox.RightToLeft = RightToLeft.No;
            _hideHeaderCheckBox.Size = new Size(224, 18);
            _hideHeaderCheckBox.TabIndex = 3;
            _hideHeaderCheckBox.Text = "Hide h&eader information";
            _hideHeaderCheckBox.UseVisualStyleBackColor = false;
            //
            // _printBlackWhiteCheckBox
            //
            _printBlackWhiteCheckBox.BackColor = SystemColors.Control;
            _printBlackWhiteCheckBox.Cursor = Cursors.Default;
            _printBlackWhiteCheckBox.ForeColor = SystemColors.ControlText;
            _printBlackWhiteCheckBox.Location = new Point(12, 126);
            _printBlackWhiteCheckBox.Name = "_printBlackWhiteCheckBox";
            _printBlackWhiteCheckBox.RightToLeft = RightToLeft.No;
            _printBlackWhiteCheckBox.Size = new Size(224, 18);
            _printBlackWhiteCheckBox.TabIndex = 6;
            _printBlackWhiteCheckBox.Text = "&Print as black and white";
            _printBlackWhiteCheckBox.UseVisualStyleBackColor = false;
            //
            // _showJournalEntriesCheckBox
            //
            _showJournalEntriesCheckBox.BackColor = SystemColors.Control;
            _showJournalEntriesCheckBox.Cursor = Cursors.Default;
            _showJournalEntriesCheckBox.ForeColor = SystemColors.ControlText;
            _showJournalEntriesCheckBox.Location = new Point(12, 104);
            _showJournalEntriesCheckBox.Name = "_showJournalEntriesCheckBox";
            _showJournalEntriesCheckBox.RightToLeft = RightToLeft.No;
            _showJournalEntriesCheckBox.Size = new Size(224, 18);
            _showJournalEntriesCheckBox.TabIndex = 5;
            _showJournalEntriesCheckBox.Text = "Show &JE details";
            _showJournalEntriesCheckBox.UseVisualStyleBackColor = false;
            //
            // _hideEmptyAccountsCheckBox
            //
            _hideEmptyAccountsCheckBox.BackColor = SystemColors.Control;
            _hideEmptyAccountsCheckBox.Cursor = Cursors.Default;
            _hideEmptyAccountsCheckBox.ForeColor = SystemColors.ControlText;
            _hideEmptyAccountsCheckBox.Location = new Point(12, 37);
            _hideEmptyAccountsCheckBox.Name = "_hideEmptyAccountsCheckBox";
            _hideEmptyAccountsCheckBox.RightToLeft = RightToLeft.No;
            _hideEmptyAccountsCheckBox.Size = new Size(224, 18);
            _hideEmptyAccountsCheckBox.TabIndex = 2;
            _hideEmptyAccountsCheckBox.Text = "Hide zero balance &accounts";
            _hideEmptyAccountsCheckBox.UseVisualStyleBackColor = false;
            _hideEmptyAccountsCheckBox.CheckStateChanged += new EventHandler(HideEmptyAccountsCheckBox_CheckStateChanged);
            //
            // _hideEmptyGroupsCheckBox
            //
            _hideEmptyGroupsCheckBox.BackColor = SystemColors.Control;
            _hideEmptyGroupsCheckBox.Cursor = Cursors.Default;
            _hideEmptyGroupsCheckBox.ForeColor = SystemColors.ControlText;
            _hideEmptyGroupsCheckBox.Location = new Point(12, 14);
            _hideEmptyGroupsCheckBox.Name = "_hideEmptyGroupsCheckBox";
            _hideEmptyGroupsCheckBox.RightToLeft = RightToLeft.No;
            _hideEmptyGroupsCheckBox.Size = new Size(231, 18);
            _hideEmptyGroupsCheckBox.TabIndex = 1;
            _hideEmptyGroupsCheckBox.Text = "Hide &zero balance groups and subgroups";
            _hideEmptyGroupsCheckBox.UseVisualStyleBackColor = false;
            //
            // TrialBalancePropertiesView
            //
            AcceptButton = _okButton;
            AutoScaleDimensions = new SizeF(6f, 13f);
            AutoScaleMode = AutoScaleMode.Font;
            BackColor = SystemColors.Control;
            CancelButton = _cancelButton;
            ClientSize = new Size(342, 161);
            Controls.Add(_helpButton);
            Controls.Add(_cancelButton);
            Controls.Add(_okButton);
            Controls.Add(frame);
            Cursor = Cursors.Default;
            FormBorderStyle = FormBorderStyle.FixedSingle;
            Location = new Point(3, 19);
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "TrialBalancePropertiesView";
            RightToLeft = RightToLeft.No;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = "Trial Balance Properties";
            Load += new EventHandler(Form_Load);
            HelpRequested += new HelpEventHandler(Form_HelpRequested);
            frame.ResumeLayout(false);
            ResumeLayout(false);
        }
    }
}
