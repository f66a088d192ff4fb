using System;
using System.Collections;
using System.Collections.Specialized;
using System.Windows.Forms;
using Galdalin.TrialBalance.LegacyReports;
using Galdalin.TrialBalance.UI.MVP.IViews;

namespace Galdalin.TrialBalance.UI.MVP.Views
{
    // The legacy report columns (format) dialog that LegacyReportColumnsOrchestrator and LegacyReportFormatOrchestrator
    // open from the report properties and report create dialogs; its source is not in the tree. In its plainest
    // working form it lists the report's columns (the caller's collection of CellInfo, by name), all ticked; OK keeps
    // the ticked ones in their order, Cancel leaves the collection as it was.
    public class LegacyReportColumnsView : LegacyReportFormatView_Base, ILegacyReportColumnsView
    {
        private readonly CheckedListBox _columnsList = new CheckedListBox { Dock = DockStyle.Fill, CheckOnClick = true };
        private string _binderGuid;
        private bool _calledByLeadsheetProperty;
        private bool _isReEntry;

        public LegacyReportColumnsView()
        {
            var buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, AutoSize = true };
            var cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel };
            var ok = new Button { Text = "OK" };
            ok.Click += OK_Click;
            buttons.Controls.Add(cancel);
            buttons.Controls.Add(ok);
            Controls.Add(_columnsList);
            Controls.Add(buttons);
            AcceptButton = ok;
            CancelButton = cancel;
            Text = "Columns";
            StartPosition = FormStartPosition.CenterParent;
        }

        public bool IncludeDetails { get; set; }

        public OrderedDictionary ParentColumnCollection { get; set; }

        public void SetBinderGuid(string binderGuid) => _binderGuid = binderGuid;

        public void SetbCalledByLeadsheetProperty(bool calledByLeadsheetProperty) => _calledByLeadsheetProperty = calledByLeadsheetProperty;

        public void SetbIsReEntry(bool isReEntry, OrderedDictionary columnCollection)
        {
            _isReEntry = isReEntry;
            ParentColumnCollection = columnCollection;
        }

        public void Form_Load()
        {
            _columnsList.Items.Clear();
            if (ParentColumnCollection == null) return;
            foreach (DictionaryEntry entry in ParentColumnCollection)
            {
                _columnsList.Items.Add(new ColumnItem(entry.Key, entry.Value), true);
            }
        }

        private void OK_Click(object sender, EventArgs e)
        {
            if (ParentColumnCollection != null)
            {
                var chosen = new OrderedDictionary();
                foreach (ColumnItem item in _columnsList.CheckedItems) chosen.Add(item.Key, item.Value);
                ParentColumnCollection = chosen;
            }

            DialogResult = DialogResult.OK;
            Close();
        }

        private sealed class ColumnItem
        {
            public ColumnItem(object key, object value) { Key = key; Value = value; }

            public object Key { get; }

            public object Value { get; }

            public override string ToString() => (Value as CellInfo)?.Name ?? Convert.ToString(Key);
        }
    }
}
