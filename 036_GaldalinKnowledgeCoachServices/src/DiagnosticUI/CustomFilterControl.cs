// The diagnostic summary's filter drop-down (declared nowhere in the tree): opened at the mouse, it lists the
// visible tabs or workpapers with check boxes (the chosen ones checked) and, on OK, raises EventHUpdateControl with
// the list of the ids (Tag) checked as its sender.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace Galdalin.KnowledgeCoach.Services.DiagnosticUI
{
    public class CustomFilterControl : Form
    {
        public event EventHandler EventHUpdateControl;

        public CustomFilterControl(List<SelectOption> options, Point location, int shift)
        {
            FormBorderStyle = FormBorderStyle.SizableToolWindow;
            StartPosition = FormStartPosition.Manual;
            Location = location;
            Width = 320;
            Height = 300;
            var list = new CheckedListBox { Dock = DockStyle.Fill, CheckOnClick = true };
            List<SelectOption> shown = options.Where(o => o.Visible).ToList();
            foreach (SelectOption option in shown)
                list.Items.Add(option.IndexName, option.Select);
            var ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Dock = DockStyle.Bottom };
            ok.Click += (s, e) =>
            {
                List<string> chosen = list.CheckedIndices.Cast<int>().Select(i => shown[i].Tag).ToList();
                if (chosen.Count > 0 && EventHUpdateControl != null)
                    EventHUpdateControl(chosen, EventArgs.Empty);
            };
            Controls.Add(list);
            Controls.Add(ok);
            AcceptButton = ok;
        }
    }
}
