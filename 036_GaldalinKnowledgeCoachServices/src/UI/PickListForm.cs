// The plain dialog frame the services' pick dialogs below share (their own forms are declared nowhere in the tree):
// a prompt, one list (single choice, or check boxes for several) and OK/Cancel. OK is enabled once something is
// chosen.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace Galdalin.KnowledgeCoach.Services.UI
{
    public class PickListForm : Form
    {
        protected readonly Label PromptLabel = new Label { Dock = DockStyle.Top, Height = 36 };
        protected readonly ListBox ItemList;
        protected readonly Button OkButton = new Button { Text = "OK", DialogResult = DialogResult.OK, Enabled = false };
        protected readonly Button CancelButtonControl = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel };

        public PickListForm(string caption, string prompt, bool checkBoxes)
        {
            Text = caption;
            PromptLabel.Text = prompt;
            ItemList = checkBoxes ? new CheckedListBox { CheckOnClick = true } : new ListBox();
            ItemList.Dock = DockStyle.Fill;
            ItemList.DisplayMember = "Text";
            var buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 34, FlowDirection = FlowDirection.RightToLeft };
            buttons.Controls.Add(CancelButtonControl);
            buttons.Controls.Add(OkButton);
            Controls.Add(ItemList);
            Controls.Add(PromptLabel);
            Controls.Add(buttons);
            AcceptButton = OkButton;
            CancelButton = CancelButtonControl;
            StartPosition = FormStartPosition.CenterParent;
            Width = 420;
            Height = 360;
            if (checkBoxes)
                ((CheckedListBox)ItemList).ItemCheck += (s, e) => BeginInvokeIfCreated(UpdateOk);
            else
                ItemList.SelectedIndexChanged += (s, e) => UpdateOk();
            ItemList.DoubleClick += (s, e) => { if (!checkBoxes && OkButton.Enabled) { DialogResult = DialogResult.OK; Close(); } };
        }

        private void BeginInvokeIfCreated(Action action)
        {
            if (IsHandleCreated) BeginInvoke(action); else action();
        }

        protected void UpdateOk()
        {
            OkButton.Enabled = ChosenItems.Any();
        }

        /// <summary>Adds one entry: what is shown and the value it stands for.</summary>
        protected void AddItem(string text, object value)
        {
            ItemList.Items.Add(new PickItem { Text = text, Value = value });
        }

        /// <summary>The values chosen: the checked ones, or the selected one.</summary>
        protected IEnumerable<object> ChosenItems
        {
            get
            {
                var checkedList = ItemList as CheckedListBox;
                IEnumerable<object> items = checkedList != null ? checkedList.CheckedItems.Cast<object>() : ItemList.SelectedItems.Cast<object>();
                return items.Cast<PickItem>().Select(i => i.Value).ToList();
            }
        }

        protected object ChosenItem
        {
            get { return ChosenItems.FirstOrDefault(); }
        }

        public class PickItem
        {
            public string Text { get; set; }
            public object Value { get; set; }
            public override string ToString() { return Text; }
        }
    }
}
