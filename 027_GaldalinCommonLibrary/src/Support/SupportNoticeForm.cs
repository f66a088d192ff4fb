/*
 * Shows one support notice as a fixed-size dialog and reports back when the user submits it. The
 * constructor stores the notice and callback, and InitializeComponent builds a table layout filled
 * with sample text. On Load, the notice's fields replace that text, and any field left empty hides
 * and collapses its control. The form height then changes by however much the top table panel grew
 * or shrank. Link clicks open URLs through Process.Start, and the submit button hands the notice
 * to the callback.
 */
using Galdalin.CommonLibrary.CommonUI;
using System;
using System.Diagnostics;
using System.Drawing;
using System.Globalization;
using System.Threading;
using System.Windows.Forms;

namespace Galdalin.CommonLibrary.Support
{
    public class SupportNoticeForm : Form
    {
        private readonly ISupportNotice _notice;
        private readonly Action<ISupportNotice> _onSubmit;
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.LinkLabel _linkReadMore;
        private System.Windows.Forms.LinkLabel _linkContactUs;
        private System.Windows.Forms.ToolTip _toolTipMain;
        private CommonUI.GrowLabel _detailsTextGrowLabel;
        private System.Windows.Forms.TableLayoutPanel _topPanel;
        private System.Windows.Forms.Label _labelContactUsDetails;
        private System.Windows.Forms.Label _labelSupportCode;
        private System.Windows.Forms.Panel _bottomPanel;
        private System.Windows.Forms.Button btnClose;
        private System.Windows.Forms.PictureBox _noticeIcon;
        private CommonUI.GrowLabel _summaryTextGrowLabel;
        private System.Windows.Forms.Button _btnSubmit;

        public SupportNoticeForm(ISupportNotice notice, Action<ISupportNotice> onSubmit)
        {
            _notice = notice;
            _onSubmit = onSubmit;
            InitializeComponent();
        }

        /// <summary>
        /// Warning and Information have their own bitmaps; every other icon value falls back to the
        /// Error image.
        /// </summary>
        private Bitmap NoticeIconImage
        {
            get
            {
                Bitmap image;
                switch (_notice.Icon)
                {
                    case SupportNoticeIcon.Warning:
                        image = Helper.Resources.Resources.Warning;
                        break;
                    case SupportNoticeIcon.Information:
                        image = Helper.Resources.Resources.Information;
                        break;
                    default:
                        image = Helper.Resources.Resources.Error;
                        break;
                }
                return image;
            }
        }

        /// <summary>
        /// The panel height is read before the labels are filled so the difference can be applied
        /// to the form. Example: a panel of 159 that grows to 200 gives an offset of 41, so a
        /// client height of 207 becomes 248.
        /// </summary>
        private void SupportNoticeForm_Load(object sender, EventArgs e)
        {
            // dynamic layout
            var tableLayoutHeight = _topPanel.Height;
            _noticeIcon.Image = NoticeIconImage;
            InitializeLabel(_summaryTextGrowLabel, _notice.Summary);
            // Appending a newline means the text is never empty, so the details label always stays
            // visible.
            InitializeLabel(_detailsTextGrowLabel, _notice.Details + Environment.NewLine);
            InitializeLinkLabel(_linkReadMore, _notice.ReadMorePrompt, _notice.ReadMoreUrl + _notice.ReadMoreParams);
            InitializeLinkLabel(_linkContactUs, _notice.ContactUsPrompt, _notice.ContactUsUrl);
            InitializeLabel(_labelContactUsDetails, _notice.ContactUsDetails);
            // The support code line appears only when SupportCode is non-empty; a null prefix is
            // treated as empty.
            var supportCodeDetails = !string.IsNullOrEmpty(_notice.SupportCode) ? (_notice.SupportCodePrefix ?? string.Empty) + (_notice.SupportCode ?? string.Empty) : string.Empty;
            InitializeLabel(_labelSupportCode, supportCodeDetails);
            InitializeButton(_btnSubmit, _notice.SubmitButtonText, _notice.SubmitButtonToolTip);
            var tableLayoutHeightOffset = _topPanel.Height - tableLayoutHeight;
            ClientSize = new System.Drawing.Size(ClientSize.Width, ClientSize.Height + tableLayoutHeightOffset);
            Icon = GlobalResources.MainIcon;
            // This runs after the notice text is set, so resources it applies to the form come
            // afterwards.
            LoadLocale();
        }

        private void LoadLocale()
        {
            GaldalinResManager.SetThreadCulture();
            var _Culture = Thread.CurrentThread.CurrentUICulture.Name;
            // The caption string chosen by IsCorpSystem is also the resource name applied for the
            // current UI culture.
            var resManager = new System.ComponentModel.ComponentResourceManager(this.GetType());
            if (Infrastructure.Localization.IsCorpSystem)
            {
                resManager.ApplyResources(this, Helper.Resources.Resources.EngagementMessageBox_CORP_Caption, new CultureInfo(_Culture));
                this.Text = Helper.Resources.Resources.EngagementMessageBox_CORP_Caption;
            }
            else
            {
                resManager.ApplyResources(this, Helper.Resources.Resources.EngagementMessageBox_Caption, new CultureInfo(_Culture));
                this.Text = Helper.Resources.Resources.EngagementMessageBox_Caption;
            }
        }

        /// <summary>
        /// Null text becomes empty. A hidden label loses AutoSize and gets zero height so its table
        /// row collapses and the height offset on Load shrinks.
        /// </summary>
        private void InitializeLabel(Label label, string text)
        {
            label.Visible = !string.IsNullOrEmpty(text);
            label.Text = text ?? string.Empty;
            if (!label.Visible)
            {
                label.AutoSize = false;
                label.Height = 0;
            }
        }

        /// <summary>
        /// A link with text but no URL stays visible but disabled. The URL, when present, becomes
        /// the tooltip.
        /// </summary>
        private void InitializeLinkLabel(LinkLabel linkLabel, string text, string url)
        {
            linkLabel.Visible = !string.IsNullOrEmpty(text);
            linkLabel.Enabled = !string.IsNullOrEmpty(text) && !string.IsNullOrEmpty(url);
            linkLabel.Text = text ?? string.Empty;
            if (!string.IsNullOrEmpty(url))
            {
                _toolTipMain.SetToolTip(linkLabel, url);
            }
            if (!linkLabel.Visible)
            {
                linkLabel.AutoSize = false;
                linkLabel.Height = 0;
            }
        }

        /// <summary>
        /// Visibility and enabled state depend only on the button text; the tooltip is optional.
        /// </summary>
        private void InitializeButton(Button button, string text, string toolTipText)
        {
            button.Visible = !string.IsNullOrEmpty(text);
            button.Enabled = !string.IsNullOrEmpty(text);
            button.Text = text ?? string.Empty;
            if (!string.IsNullOrEmpty(toolTipText))
            {
                _toolTipMain.SetToolTip(button, toolTipText);
            }
            if (!button.Visible)
            {
                button.AutoSize = false;
                button.Height = 0;
            }
        }

        private void LinkOpenSupportCase_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // putting the error code in the clipboard is a convenience
            ClipboardHelper.SetText(_notice.Key);
            Process.Start(_notice.ContactUsUrl);
        }

        private void LinkReadMore_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // The URL is built the same way as on Load, by concatenating ReadMoreUrl and
            // ReadMoreParams.
            Process.Start(_notice.ReadMoreUrl + _notice.ReadMoreParams);
        }

        private void _btnSubmit_Click(object sender, EventArgs e)
        {
            // With a null callback, submitting does nothing, and the dialog stays open either way.
            _onSubmit?.Invoke(_notice);
        }

        protected override void Dispose(bool disposing)
        {
            // components owns the tooltip, so disposing it releases the tooltip too.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The third column takes the remaining width. btnClose is the CancelButton with
        /// DialogResult Cancel, so Close or Escape ends ShowDialog.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SupportNoticeForm));
            this._linkReadMore = new System.Windows.Forms.LinkLabel();
            this._linkContactUs = new System.Windows.Forms.LinkLabel();
            this._toolTipMain = new System.Windows.Forms.ToolTip(this.components);
            this._topPanel = new System.Windows.Forms.TableLayoutPanel();
            this._labelSupportCode = new System.Windows.Forms.Label();
            this._labelContactUsDetails = new System.Windows.Forms.Label();
            this._noticeIcon = new System.Windows.Forms.PictureBox();
            this._btnSubmit = new System.Windows.Forms.Button();
            this._bottomPanel = new System.Windows.Forms.Panel();
            this.btnClose = new System.Windows.Forms.Button();
            this._detailsTextGrowLabel = new CommonUI.GrowLabel();
            this._summaryTextGrowLabel = new CommonUI.GrowLabel();
            _topPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._noticeIcon)).BeginInit();
            this._bottomPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // _linkReadMore
            // 
            this._linkReadMore.AutoSize = true;
            this._linkReadMore.Dock = System.Windows.Forms.DockStyle.Fill;
            this._linkReadMore.Location = new System.Drawing.Point(214, 50);
            this._linkReadMore.Margin = new System.Windows.Forms.Padding(4, 1, 4, 4);
            this._linkReadMore.Name = "_linkReadMore";
            this._linkReadMore.Size = new System.Drawing.Size(262, 13);
            this._linkReadMore.TabIndex = 24;
            this._linkReadMore.TabStop = true;
            this._linkReadMore.Text = "Read more about this in our knowledge base";
            this._linkReadMore.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.LinkReadMore_LinkClicked);
            // 
            // _linkContactUs
            // 
            this._linkContactUs.AutoSize = true;
            this._linkContactUs.Dock = System.Windows.Forms.DockStyle.Fill;
            this._linkContactUs.Location = new System.Drawing.Point(78, 75);
            this._linkContactUs.Margin = new System.Windows.Forms.Padding(4, 8, 4, 4);
            this._linkContactUs.Name = "_linkContactUs";
            this._linkContactUs.Size = new System.Drawing.Size(128, 26);
            this._linkContactUs.TabIndex = 25;
            this._linkContactUs.TabStop = true;
            this._linkContactUs.Text = "Open a support case";
            this._linkContactUs.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.LinkOpenSupportCase_LinkClicked);
            // 
            // _topPanel
            // 
            this._topPanel.AutoSize = true;
            this._topPanel.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this._topPanel.BackColor = System.Drawing.SystemColors.Window;
            this._topPanel.ColumnCount = 3;
            this._topPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this._topPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this._topPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this._topPanel.Controls.Add(this._labelSupportCode, 2, 4);
            this._topPanel.Controls.Add(this._linkContactUs, 1, 3);
            this._topPanel.Controls.Add(this._labelContactUsDetails, 2, 3);
            this._topPanel.Controls.Add(this._noticeIcon, 0, 1);
            this._topPanel.Controls.Add(this._detailsTextGrowLabel, 2, 1);
            this._topPanel.Controls.Add(this._summaryTextGrowLabel, 1, 1);
            this._topPanel.Controls.Add(this._linkReadMore, 2, 2);
            this._topPanel.Controls.Add(this._btnSubmit, 2, 5);
            this._topPanel.Dock = System.Windows.Forms.DockStyle.Top;
            this._topPanel.Location = new System.Drawing.Point(0, 0);
            this._topPanel.Margin = new System.Windows.Forms.Padding(0);
            this._topPanel.MinimumSize = new System.Drawing.Size(240, 0);
            this._topPanel.Name = "_topPanel";
            this._topPanel.RowCount = 7;
            this._topPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 12F));
            this._topPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._topPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._topPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._topPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._topPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._topPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 12F));
            this._topPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this._topPanel.Size = new System.Drawing.Size(480, 159);
            this._topPanel.TabIndex = 2;
            // 
            // _labelSupportCode
            // 
            this._labelSupportCode.AutoSize = true;
            this._labelSupportCode.Dock = System.Windows.Forms.DockStyle.Fill;
            this._labelSupportCode.Location = new System.Drawing.Point(214, 105);
            this._labelSupportCode.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this._labelSupportCode.Name = "_labelSupportCode";
            this._labelSupportCode.Size = new System.Drawing.Size(262, 13);
            this._labelSupportCode.TabIndex = 27;
            this._labelSupportCode.Text = "Support Code: A1A1-A1A1A";
            // 
            // _labelContactUsDetails
            // 
            this._labelContactUsDetails.AutoSize = true;
            this._labelContactUsDetails.Dock = System.Windows.Forms.DockStyle.Fill;
            this._labelContactUsDetails.Location = new System.Drawing.Point(214, 75);
            this._labelContactUsDetails.Margin = new System.Windows.Forms.Padding(4, 8, 4, 4);
            this._labelContactUsDetails.Name = "_labelContactUsDetails";
            this._labelContactUsDetails.Size = new System.Drawing.Size(262, 26);
            this._labelContactUsDetails.TabIndex = 26;
            this._labelContactUsDetails.Text = "When opening a support case, please paste the Support Code (below) into the \'Deta" +
    "iled Description\'";
            // 
            // _noticeIcon
            // 
            this._noticeIcon.Location = new System.Drawing.Point(16, 28);
            this._noticeIcon.Margin = new System.Windows.Forms.Padding(16);
            this._noticeIcon.Name = "_noticeIcon";
            this._topPanel.SetRowSpan(this._noticeIcon, 4);
            this._noticeIcon.Size = new System.Drawing.Size(42, 42);
            this._noticeIcon.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this._noticeIcon.TabIndex = 21;
            this._noticeIcon.TabStop = false;
            // 
            // _btnSubmit
            // 
            this._btnSubmit.AutoSize = true;
            this._btnSubmit.Location = new System.Drawing.Point(213, 121);
            this._btnSubmit.Name = "_btnSubmit";
            this._btnSubmit.Size = new System.Drawing.Size(127, 23);
            this._btnSubmit.TabIndex = 29;
            this._btnSubmit.Text = "Submit error logs...";
            this._btnSubmit.UseVisualStyleBackColor = true;
            this._btnSubmit.Click += new System.EventHandler(this._btnSubmit_Click);
            // 
            // _bottomPanel
            // 
            this._bottomPanel.BackColor = System.Drawing.SystemColors.ButtonFace;
            this._bottomPanel.Controls.Add(this.btnClose);
            this._bottomPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
            this._bottomPanel.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._bottomPanel.Location = new System.Drawing.Point(0, 158);
            this._bottomPanel.Margin = new System.Windows.Forms.Padding(0);
            this._bottomPanel.Name = "_bottomPanel";
            this._bottomPanel.Size = new System.Drawing.Size(480, 49);
            this._bottomPanel.TabIndex = 1;
            // 
            // btnClose
            // 
            this.btnClose.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.btnClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnClose.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnClose.Location = new System.Drawing.Point(381, 11);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(87, 27);
            this.btnClose.TabIndex = 11;
            this.btnClose.Text = "&Close";
            this.btnClose.UseVisualStyleBackColor = true;
            // 
            // _detailsTextGrowLabel
            // 
            this._detailsTextGrowLabel.Dock = System.Windows.Forms.DockStyle.Fill;
            this._detailsTextGrowLabel.Location = new System.Drawing.Point(214, 16);
            this._detailsTextGrowLabel.Margin = new System.Windows.Forms.Padding(4, 4, 4, 1);
            this._detailsTextGrowLabel.MinimumSize = new System.Drawing.Size(0, 32);
            this._detailsTextGrowLabel.Name = "_detailsTextGrowLabel";
            this._detailsTextGrowLabel.Size = new System.Drawing.Size(262, 32);
            this._detailsTextGrowLabel.TabIndex = 23;
            this._detailsTextGrowLabel.Text = "These are the details.";
            // 
            // _summaryTextGrowLabel
            // 
            this._summaryTextGrowLabel.Dock = System.Windows.Forms.DockStyle.Fill;
            this._summaryTextGrowLabel.Location = new System.Drawing.Point(78, 16);
            this._summaryTextGrowLabel.Margin = new System.Windows.Forms.Padding(4);
            this._summaryTextGrowLabel.MinimumSize = new System.Drawing.Size(0, 32);
            this._summaryTextGrowLabel.Name = "_summaryTextGrowLabel";
            this._topPanel.SetRowSpan(this._summaryTextGrowLabel, 2);
            this._summaryTextGrowLabel.Size = new System.Drawing.Size(128, 32);
            this._summaryTextGrowLabel.TabIndex = 22;
            this._summaryTextGrowLabel.Text = "This is the summary";
            // 
            // SupportNoticeForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackColor = System.Drawing.Color.White;
            this.CancelButton = this.btnClose;
            this.ClientSize = new System.Drawing.Size(480, 207);
            this.Controls.Add(this._bottomPanel);
            this.Controls.Add(this._topPanel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Margin = new System.Windows.Forms.Padding(2);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SupportNoticeForm";
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.Text = "Example Workpaper Suite";
            this.Load += new System.EventHandler(this.SupportNoticeForm_Load);
            _topPanel.ResumeLayout(false);
            _topPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this._noticeIcon)).EndInit();
            this._bottomPanel.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
