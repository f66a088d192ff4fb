// The TB link date format dialog that TBLinkDateFormatOrchestrator shows: its source is not in the tree. In its
// plainest working form it offers the locale's long and short date formats (117's Localizer); OK keeps the selected
// one for GetDateType, Cancel leaves it empty (no format picked).
using System;
using System.Windows.Forms;
using Galdalin.TrialBalance.Infrastructure;
using Galdalin.TrialBalance.UI.MVP.IViews;

namespace Galdalin.TrialBalance.UI.MVP.Views
{
    public class TBLinkDateFormatView : TBLinkDateFormatView_Base, ITBLinkDateFormatView
    {
        private readonly ListBox _formatListBox = new ListBox { Name = "_formatListBox", Dock = DockStyle.Fill };
        private readonly Button _okButton = new Button { Name = "_okButton", Text = "OK" };
        private readonly Button _cancelButton = new Button { Name = "_cancelButton", Text = "Cancel", DialogResult = DialogResult.Cancel };
        private string _dateType = string.Empty;

        public TBLinkDateFormatView()
        {
            Text = "Date Format";
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new System.Drawing.Size(260, 200);
            _okButton.Click += OkButton_Click;
            _formatListBox.DoubleClick += OkButton_Click;
            var buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, AutoSize = true };
            buttons.Controls.Add(_cancelButton);
            buttons.Controls.Add(_okButton);
            Controls.Add(_formatListBox);
            Controls.Add(buttons);
            AcceptButton = _okButton;
            CancelButton = _cancelButton;
        }

        public void Form_Load()
        {
            _formatListBox.Items.Clear();
            foreach (var format in new[] { Localizer.DateFormatLong, Localizer.DateFormatShort })
                if (!string.IsNullOrEmpty(format) && !_formatListBox.Items.Contains(format)) _formatListBox.Items.Add(format);
            if (_formatListBox.Items.Count > 0) _formatListBox.SelectedIndex = 0;
        }

        /// <summary>The format picked with OK; empty when the dialog was cancelled.</summary>
        public string GetDateType() => _dateType;

        private void OkButton_Click(object sender, EventArgs e)
        {
            if (_formatListBox.SelectedItem == null) return;
            _presenter?.HandleOK();
            _dateType = (string)_formatListBox.SelectedItem;
            DialogResult = DialogResult.OK;
            Close();
        }
    }
}
