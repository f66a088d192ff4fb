using System;
using System.Windows.Forms;
using Galdalin.KnowledgeCoach.Interface;

namespace Galdalin.KnowledgeCoach.Word.UI.CustomForms
{
    /// <summary>
    /// The warning the Word workpaper (012, 013) shows before a tailoring question's answer is changed (declared nowhere
    /// in the tree): Yes writes the new answer, No keeps the previous one; the link raises FloatieLinkClicked with the
    /// cell's ids, whose handler shows the rules the answer drives.
    /// </summary>
    public class TailoringChangeNotification : Form
    {
        public event FloatieLinkClickHandler FloatieLinkClicked;

        public string TableId { get; set; }
        public string RowId { get; set; }
        public string CellId { get; set; }

        public TailoringChangeNotification()
        {
            Text = ResourceHelper.GetMessageCaption();
            Width = 420;
            Height = 170;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            var link = new LinkLabel { Text = "View the rules this answer affects", Dock = DockStyle.Top, Height = 24 };
            link.LinkClicked += delegate
            {
                if (FloatieLinkClicked != null)
                    FloatieLinkClicked(this, new FloatieLinkLabelLinkClickedEventArgs(TableId, RowId, CellId));
            };
            var buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 36, FlowDirection = FlowDirection.RightToLeft };
            buttons.Controls.Add(new Button { Text = "No", DialogResult = DialogResult.No });
            buttons.Controls.Add(new Button { Text = "Yes", DialogResult = DialogResult.Yes });
            Controls.Add(new Label { Text = "Changing this answer changes the tailoring of the workpaper. Do you want to change it?", Dock = DockStyle.Fill });
            Controls.Add(link);
            Controls.Add(buttons);
        }
    }
}
