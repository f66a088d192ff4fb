using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace AppCheckerUI
{
    /// <summary>
    /// A window that shows a report as read-only text; the menu's profile, health and help windows are made
    /// from it.
    /// </summary>
    public class FrmReport : Form
    {
        protected FrmReport(string title, IEnumerable<string> lines)
        {
            Text = title;
            Size = new Size(640, 480);
            StartPosition = FormStartPosition.CenterParent;
            Controls.Add(new TextBox
            {
                Dock = DockStyle.Fill,
                Multiline = true,
                ReadOnly = true,
                ScrollBars = ScrollBars.Both,
                WordWrap = false,
                Font = new Font(FontFamily.GenericMonospace, 9f),
                Text = string.Join("\r\n", lines),
            });
        }

        public void Open()
        {
            Show();
        }
    }
}
