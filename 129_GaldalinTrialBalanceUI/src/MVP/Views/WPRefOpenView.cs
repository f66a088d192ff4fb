// The open-by-workpaper-reference dialog that WPRefOpenOrchestrator shows: its source is not in the tree. In its
// plainest working form, after its sibling WPRefInsertView: it lists the binder's workpapers by index and name; Open
// (or a double-click) hands the selected one to the presenter and closes with OK, Cancel closes without a choice.
using System;
using System.Collections;
using System.Linq;
using System.Windows.Forms;
using Galdalin.TrialBalance.UI.MVP.IViews;

namespace Galdalin.TrialBalance.UI.MVP.Views
{
    public class WPRefOpenView : OpenWPRefView_Base, IWPRefOpenView
    {
        private readonly ListView _workpaperListView = new ListView { Name = "_workpaperListView", Dock = DockStyle.Fill, View = View.Details, FullRowSelect = true, MultiSelect = false, HideSelection = false };
        private readonly Button _openButton = new Button { Name = "_openButton", Text = "&Open" };
        private readonly Button _cancelButton = new Button { Name = "_cancelButton", Text = "Cancel", DialogResult = DialogResult.Cancel };

        public WPRefOpenView()
        {
            Text = "Open Workpaper";
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new System.Drawing.Size(315, 319);
            _workpaperListView.Columns.Add("Index", 78);
            _workpaperListView.Columns.Add("Name", 230);
            _workpaperListView.DoubleClick += OpenButton_Click;
            _openButton.Click += OpenButton_Click;
            var buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, AutoSize = true };
            buttons.Controls.Add(_cancelButton);
            buttons.Controls.Add(_openButton);
            Controls.Add(_workpaperListView);
            Controls.Add(buttons);
            AcceptButton = _openButton;
            CancelButton = _cancelButton;
        }

        private ListViewItem Selected => _workpaperListView.SelectedItems.Cast<ListViewItem>().FirstOrDefault();

        public string WorkpaperIndex => Selected?.Text ?? string.Empty;

        public string WorkpaperName => Selected?.SubItems[1].Text ?? string.Empty;

        public void PopulateListView(IOrderedEnumerable<DictionaryEntry> sortedDictionary)
        {
            _workpaperListView.Items.Clear();
            foreach (var entry in sortedDictionary)
                _workpaperListView.Items.Add(new ListViewItem(new[] { Convert.ToString(entry.Key), Convert.ToString(entry.Value) }));
        }

        public void SelectFirstItemOfListView()
        {
            if (_workpaperListView.Items.Count > 0) _workpaperListView.Items[0].Selected = true;
        }

        private void OpenButton_Click(object sender, EventArgs e)
        {
            if (Selected == null) return;
            _presenter.HandleOK();
            DialogResult = DialogResult.OK;
            Close();
        }
    }
}
