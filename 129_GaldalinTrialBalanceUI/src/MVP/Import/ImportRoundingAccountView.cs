/*
 * A modal dialog that collects an account number and a description for a new rounding account. OK
 * stays disabled until both boxes hold non-blank text. Clicking OK copies the trimmed values into
 * the public fields and runs Validate, and DialogResult is set only when that passes. Each
 * validation failure is thrown as an exception, caught in the click handler and shown to the user.
 * The caller reads AccountNumber and Description after ShowDialog returns OK.
 */
using Galdalin.CommonLibrary.CommonUI;
using Galdalin.TrialBalance.BL;
using Galdalin.TrialBalance.Infrastructure;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using UpgradeHelpers.VB6.Gui;

namespace Galdalin.TrialBalance.UI.MVP.Import
{
    public class ImportRoundingAccountView : System.Windows.Forms.Form
    {
        private const int FormId = 5500;

        /// <summary>
        /// Optional check from the caller; when null, Validate skips the duplicate test.
        /// </summary>
        private readonly Func<string, bool> _isDuplicate;

        /// <summary>
        /// Empty until OK is clicked, then set to the trimmed text on every click, even when
        /// validation then fails.
        /// </summary>
        public string AccountNumber;
        public string Description;

        private string[] visualControls;
        private System.ComponentModel.IContainer components;

        // Controls
        private ToolTip _toolTipMain;
        private Button _okButton;
        private Button _cancelButton;
        private TextBox _descriptionTextBox;
        private TextBox _accountNumberTextBox;
        private Label _descriptionLabel;
        private Label _accountNumberLabel;
        private ListViewHelper _listViewHelper1;

        public ImportRoundingAccountView(Func<string, bool> isDuplicate)
        {
            AccountNumber = string.Empty;
            Description = string.Empty;
            visualControls = new string[] { "components", "ToolTipMain", "cmdOK", "cmdCancel", "txtDescription", "txtAccount", "lblDescription", "lblAccountNumber", "listViewHelper1" };
            {
                _isDuplicate = isDuplicate;

                InitializeComponent();
            }
        }

        /// <summary>
        /// Runs after InitializeComponent has built the controls; disables OK again and puts focus
        /// in the account number box.
        /// </summary>
        private void Form_Load(object sender, EventArgs e)
        {
            {
                LoadLocale();

                _okButton.Enabled = false;
                Icon = GlobalResources.MainIcon;

                _accountNumberTextBox.Focus();
                _accountNumberTextBox.Select();
            }
        }

        /// <summary>
        /// Replaces the designer's default texts with localized strings looked up by FormId 5500
        /// and a per-control id.
        /// </summary>
        private void LoadLocale()
        {
            {
                Text = Localizer.GetFormText(FormId, 3090);

                _accountNumberLabel.Text = Localizer.GetFormText(FormId, 3095) /* Account Number: */;
                _descriptionLabel.Text = Localizer.GetFormText(FormId, 3100) /* Description: */;

                _okButton.Text = Localizer.GetFormText(FormId, 3105) /* &OK */;
                _cancelButton.Text = Localizer.GetFormText(FormId, 3110);
            }
        }

        private void AccountNumberTextBox_TextChanged(Object eventSender, EventArgs eventArgs)
        {
            {
                EnableDisableOkButton();
            }
        }

        private void DescriptionTextBox_TextChanged(Object eventSender, EventArgs eventArgs)
        {
            {
                EnableDisableOkButton();
            }
        }

        /// <summary>
        /// Trimmed text must be non-empty in both boxes, so account "100" with description "   "
        /// keeps OK disabled.
        /// </summary>
        private void EnableDisableOkButton()
        {
            {
                _okButton.Enabled = _accountNumberTextBox.Text.Trim().Length > 0 && _descriptionTextBox.Text.Trim().Length > 0;
            }
        }

        private void OkButton_Click(Object eventSender, EventArgs eventArgs)
        {
            {
                // Validate reports each failure by throwing; its message is shown and DialogResult
                // stays unset, so the dialog stays open for correction.
                try
                {
                    AccountNumber = _accountNumberTextBox.Text.Trim();
                    Description = _descriptionTextBox.Text.Trim();
                    if (Validate(AccountNumber, Description))
                    {
                        DialogResult = DialogResult.OK;
                    }
                }
                catch (ErrorMessageException ex)
                {
                    ex.DisplayErrorMessage();
                }
                catch (Exception ex)
                {
                    // Any other exception is shown in a plain error box titled with the form's
                    // caption.
                    MessageBox.Show(this, ex.Message, Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }

        }

        /// <summary>
        /// Checks run in this order: account number characters, description characters, emptiness,
        /// then duplicates. The first failure throws, so one message appears per click. It returns
        /// true or throws and never returns false.
        /// </summary>
        private bool Validate(string accountNumber, string description)
        {
            {
                if (InvalidCharacters.IsInvalidAccountNumber(accountNumber) != 0)
                {
                    throw new ErrorMessageException(MessageId.InvalidAccountNumberCharacters, Microsoft.VisualBasic.MsgBoxStyle.Critical);
                }

                if (InvalidCharacters.IsInvalidAccountDescription(description) != 0)
                {
                    throw new ErrorMessageException(MessageId.InvalidAccountDescriptionCharacters, Microsoft.VisualBasic.MsgBoxStyle.Critical);
                }

                // Normally unreachable from the UI, because OK is disabled while either trimmed
                // box is blank; the duplicate test below receives the trimmed account number.
                if (accountNumber.Length <= 0 || description.Length <= 0)
                {
                    throw new ErrorMessageException(MessageId.AccountNumberAndDescriptionEmpty);
                }
                else if (_isDuplicate != null && _isDuplicate(accountNumber))
                {
                    throw new ErrorMessageException(MessageId.AccountNumberExists);
                }

                return true;
            }

        }

        /// <summary>
        /// Builds and lays out the controls and wires the Load and both TextChanged handlers. The
        /// Cancel button's DialogResult closes the dialog without running Validate, and it is also
        /// the form's CancelButton, so Esc triggers it.
        /// </summary>
        [System.Diagnostics.DebuggerStepThrough()]
        private void InitializeComponent()
        {
            {
                components = new System.ComponentModel.Container();
                _toolTipMain = new System.Windows.Forms.ToolTip(components);
                _okButton = new System.Windows.Forms.Button();
                _cancelButton = new System.Windows.Forms.Button();
                _descriptionTextBox = new System.Windows.Forms.TextBox();
                _accountNumberTextBox = new System.Windows.Forms.TextBox();
                _descriptionLabel = new System.Windows.Forms.Label();
                _accountNumberLabel = new System.Windows.Forms.Label();
                _listViewHelper1 = new UpgradeHelpers.VB6.Gui.ListViewHelper(components);
                ((System.ComponentModel.ISupportInitialize)(this._listViewHelper1)).BeginInit();
                SuspendLayout();

                this.BackColor = System.Drawing.SystemColors.Control;
                this.Location = new Point(374, 271);

                this.Text = "Add Rounding Account";

                this.AutoScaleDimensions = new System.Drawing.SizeF((float)8, (float)16);
                this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
                this.MaximizeBox = false;
                this.MinimizeBox = false;

                this.StartPosition = FormStartPosition.CenterParent;
                this.RightToLeft = RightToLeft.No;
                this.ClientSize = new System.Drawing.Size(416, 150);
                this.AcceptButton = _okButton;
                this.CancelButton = _cancelButton;
                this.Cursor = System.Windows.Forms.Cursors.Default;
                this.Margin = new Padding(4);
                this.Name = "ImportRoundingAccountView";
                this.Load += new System.EventHandler(this.Form_Load);

                _okButton.BackColor = System.Drawing.SystemColors.Control;
                _okButton.ForeColor = System.Drawing.SystemColors.ControlText;
                _okButton.Name = "_okButton";
                _okButton.Text = "&OK";
                _okButton.Size = new System.Drawing.Size(95, 32);
                _okButton.Location = new System.Drawing.Point(203, 108);
                _okButton.Enabled = false;
                _okButton.TabIndex = 2;
                _okButton.RightToLeft = System.Windows.Forms.RightToLeft.No;
                _okButton.Cursor = System.Windows.Forms.Cursors.Default;
                _okButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
                _okButton.UseVisualStyleBackColor = false;
                _okButton.Margin = new Padding(4);
                _okButton.Click += new System.EventHandler(this.OkButton_Click);

                _cancelButton.BackColor = System.Drawing.SystemColors.Control;
                _cancelButton.ForeColor = System.Drawing.SystemColors.ControlText;
                _cancelButton.Name = "_cancelButton";
                _cancelButton.DialogResult = DialogResult.Cancel;
                _cancelButton.Text = "&Cancel";
                _cancelButton.Size = new System.Drawing.Size(95, 32);
                _cancelButton.Location = new System.Drawing.Point(307, 108);
                _cancelButton.TabIndex = 3;
                _cancelButton.RightToLeft = System.Windows.Forms.RightToLeft.No;
                _cancelButton.Cursor = System.Windows.Forms.Cursors.Default;
                _cancelButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
                _cancelButton.UseVisualStyleBackColor = false;
                _cancelButton.Margin = new Padding(4);

                _descriptionTextBox.Size = new System.Drawing.Size(267, 22);
                _descriptionTextBox.Location = new System.Drawing.Point(135, 54);
                _descriptionTextBox.AcceptsReturn = true;
                _descriptionTextBox.BackColor = System.Drawing.SystemColors.Window;
                _descriptionTextBox.ForeColor = System.Drawing.SystemColors.WindowText;
                _descriptionTextBox.MaxLength = 0;
                _descriptionTextBox.Name = "_descriptionTextBox";
                _descriptionTextBox.TabIndex = 1;
                _descriptionTextBox.Cursor = System.Windows.Forms.Cursors.IBeam;
                _descriptionTextBox.RightToLeft = System.Windows.Forms.RightToLeft.No;
                _descriptionTextBox.Margin = new Padding(4);
                _descriptionTextBox.TextChanged += new System.EventHandler(this.DescriptionTextBox_TextChanged);

                _accountNumberTextBox.Size = new System.Drawing.Size(267, 22);
                _accountNumberTextBox.Location = new System.Drawing.Point(135, 20);
                _accountNumberTextBox.AcceptsReturn = true;
                _accountNumberTextBox.BackColor = System.Drawing.SystemColors.Window;
                _accountNumberTextBox.ForeColor = System.Drawing.SystemColors.WindowText;
                _accountNumberTextBox.MaxLength = 0;
                _accountNumberTextBox.Name = "_accountNumberTextBox";
                _accountNumberTextBox.TabIndex = 0;
                _accountNumberTextBox.Cursor = System.Windows.Forms.Cursors.IBeam;
                _accountNumberTextBox.RightToLeft = System.Windows.Forms.RightToLeft.No;
                _accountNumberTextBox.Margin = new Padding(4);
                _accountNumberTextBox.TextChanged += new System.EventHandler(this.AccountNumberTextBox_TextChanged);

                _descriptionLabel.Text = "Description:";
                _descriptionLabel.Name = "_descriptionLabel";
                _descriptionLabel.Size = new System.Drawing.Size(97, 21);
                _descriptionLabel.Location = new System.Drawing.Point(9, 59);
                _descriptionLabel.TabIndex = 5;
                _descriptionLabel.BackColor = System.Drawing.SystemColors.Control;
                _descriptionLabel.ForeColor = System.Drawing.SystemColors.ControlText;
                _descriptionLabel.Cursor = System.Windows.Forms.Cursors.Default;
                _descriptionLabel.RightToLeft = System.Windows.Forms.RightToLeft.No;
                _descriptionLabel.Margin = new Padding(4, 0, 4, 0);

                _accountNumberLabel.Text = "Account Number:";
                _accountNumberLabel.Name = "_accountNumberLabel";
                _accountNumberLabel.Size = new System.Drawing.Size(173, 21);
                _accountNumberLabel.Location = new System.Drawing.Point(9, 30);
                _accountNumberLabel.TabIndex = 4;
                _accountNumberLabel.BackColor = System.Drawing.SystemColors.Control;
                _accountNumberLabel.ForeColor = System.Drawing.SystemColors.ControlText;
                _accountNumberLabel.Cursor = System.Windows.Forms.Cursors.Default;
                _accountNumberLabel.RightToLeft = System.Windows.Forms.RightToLeft.No;
                _accountNumberLabel.Margin = new Padding(4, 0, 4, 0);
                this.Controls.Add(_okButton);
                this.Controls.Add(_cancelButton);
                this.Controls.Add(_descriptionTextBox);
                this.Controls.Add(_accountNumberTextBox);
                this.Controls.Add(_descriptionLabel);
                this.Controls.Add(_accountNumberLabel);
                ((System.ComponentModel.ISupportInitialize)(this._listViewHelper1)).EndInit();
                ResumeLayout(false);
                PerformLayout();
            }
        }
    }
}
