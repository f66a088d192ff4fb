/*
 * A modal error dialog with Break, Retry and Cancel buttons. Launch builds it with a caption and
 * message, shows it modally and returns the choice. Each button's click handler records its result
 * and closes the form. On load, the button captions are replaced with localized text, and a shared
 * callback is invoked if one is set.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;
using App.Resources;
using PostSharp.Aspects;
using Galdalin.TrialBalance.Infrastructure;
using static Galdalin.TrialBalance.Infrastructure.GlobalEnums;

namespace Galdalin.TrialBalance.UI.Forms
{
    [ExceptionHandler]
    public class FormCustom3ButtonError : Form
    {
        /// <summary>
        /// Starts as Cancel, so closing by the title bar or in any other way that skips the button
        /// handlers reports Cancel.
        /// </summary>
        private EnumMessageResult _messageResult = EnumMessageResult.Cancel;
        private IContainer components;
        private string[] visualControls = new string[] { "components", "_breakButton", "_retryButton", "_cancelButton", "_messagePictureBox", "_messageLabel" };
        private Button _retryButton;
        private Button _breakButton;
        private Button _cancelButton;
        private PictureBox _messagePictureBox;
        private Label _messageLabel;

        public static EnumMessageResult Launch(string caption, string message)
        {
            using (var formCustom3ButtonError = new FormCustom3ButtonError(caption, message))
            {
                formCustom3ButtonError.ShowDialog();
                // The result is read after ShowDialog returns but before the form is disposed at
                // the end of the using block.
                return formCustom3ButtonError._messageResult;
            }
        }

        public FormCustom3ButtonError(string caption, string message)
        {
            InitializeComponent();
            Text = caption;
            // Replaces the designer image with an icon from the application resources.
            _messagePictureBox.Image = Resources.icoW95MBX03_ICO.ToBitmap();
            _messageLabel.Text = message;
        }

        private void Form_Load(object sender, EventArgs e)
        {
            LoadLocale();

            if (DelegateInstances.BringOfficeToTop != null)
            {
                DelegateInstances.BringOfficeToTop();
            }
        }

        private void LoadLocale()
        {
            // These replace the designer captions on every load, so button text should be changed
            // in the localized resources, not in InitializeComponent.
            _breakButton.Text = Localizer.GetFormText(6500, 3920);
            _retryButton.Text = Localizer.GetFormText(6500, 3905);
            _cancelButton.Text = Localizer.GetFormText(6500, 3915);
        }

        private void Retry_Click(object eventSender, EventArgs eventArgs)
        {
            _messageResult = EnumMessageResult.Retry;
            Close();
        }

        private void Break_Click(object eventSender, EventArgs eventArgs)
        {
            _messageResult = EnumMessageResult.Break;
            Close();
        }

        private void Cancel_Click(object eventSender, EventArgs eventArgs)
        {
            _messageResult = EnumMessageResult.Cancel;
            Close();
        }

        /// <summary>
        /// Designer layout: Enter chooses Retry through AcceptButton, and Escape chooses Cancel
        /// through CancelButton.
        /// </summary>
        [DebuggerStepThrough]
        private void InitializeComponent()
        {
            var resources = new ComponentResourceManager(typeof(FormCustom3ButtonError));
            _breakButton = new Button();
            _retryButton = new Button();
            _cancelButton = new Button();
            _messagePictureBox = new PictureBox();
            _messageLabel = new Label();
            ((ISupportInitialize)_messagePictureBox).BeginInit();
            SuspendLayout();

            _breakButton.BackColor = SystemColors.Control;
            _breakButton.Cursor = Cursors.Default;
            _breakButton.ForeColor = SystemColors.ControlText;
            _breakButton.Location = new Point(256, 168);
            _breakButton.Name = "_breakButton";
            _breakButton.RightToLeft = RightToLeft.No;
            _breakButton.Size = new Size(89, 25);
            _breakButton.TabIndex = 2;
            _breakButton.Text = "&Break";
            _breakButton.TextImageRelation = TextImageRelation.ImageAboveText;
            _breakButton.UseVisualStyleBackColor = false;
            _breakButton.Click += new EventHandler(Break_Click);

            _retryButton.BackColor = SystemColors.Control;
            _retryButton.Cursor = Cursors.Default;
            _retryButton.ForeColor = SystemColors.ControlText;
            _retryButton.Location = new Point(160, 168);
            _retryButton.Name = "_retryButton";
            _retryButton.RightToLeft = RightToLeft.No;
            _retryButton.Size = new Size(89, 25);
            _retryButton.TabIndex = 1;
            _retryButton.Text = "&Retry";
            _retryButton.TextImageRelation = TextImageRelation.ImageAboveText;
            _retryButton.UseVisualStyleBackColor = false;
            _retryButton.Click += new EventHandler(Retry_Click);

            _cancelButton.BackColor = SystemColors.Control;
            _cancelButton.Cursor = Cursors.Default;
            _cancelButton.DialogResult = DialogResult.Cancel;
            _cancelButton.ForeColor = SystemColors.ControlText;
            _cancelButton.Location = new Point(352, 168);
            _cancelButton.Name = "_cancelButton";
            _cancelButton.RightToLeft = RightToLeft.No;
            _cancelButton.Size = new Size(89, 25);
            _cancelButton.TabIndex = 3;
            _cancelButton.Text = "&Cancel";
            _cancelButton.TextImageRelation = TextImageRelation.ImageAboveText;
            _cancelButton.UseVisualStyleBackColor = false;
            _cancelButton.Click += new EventHandler(Cancel_Click);

            _messagePictureBox.Cursor = Cursors.Default;
            _messagePictureBox.Image = (Image)resources.GetObject("_messagePictureBox.Image");
            _messagePictureBox.Location = new Point(8, 16);
            _messagePictureBox.Name = "_messagePictureBox";
            _messagePictureBox.Size = new Size(32, 32);
            _messagePictureBox.TabIndex = 3;
            _messagePictureBox.TabStop = false;

            _messageLabel.BackColor = SystemColors.Control;
            _messageLabel.Cursor = Cursors.Default;
            _messageLabel.ForeColor = SystemColors.ControlText;
            _messageLabel.Location = new Point(40, 8);
            _messageLabel.Name = "_messageLabel";
            _messageLabel.RightToLeft = RightToLeft.No;
            _messageLabel.Size = new Size(393, 145);
            _messageLabel.TabIndex = 0;

            AcceptButton = _retryButton;
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            BackColor = SystemColors.Control;
            CancelButton = _cancelButton;
            ClientSize = new Size(445, 198);
            Controls.Add(_breakButton);
            Controls.Add(_retryButton);
            Controls.Add(_cancelButton);
            Controls.Add(_messagePictureBox);
            Controls.Add(_messageLabel);
            Cursor = Cursors.Default;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            KeyPreview = true;
            Location = new Point(3, 22);
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "FormCustom3ButtonError";
            RightToLeft = RightToLeft.No;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterScreen;
            Load += new EventHandler(Form_Load);
            ((ISupportInitialize)_messagePictureBox).EndInit();
            ResumeLayout(false);
        }
    }
}
