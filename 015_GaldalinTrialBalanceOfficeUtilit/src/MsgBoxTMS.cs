using System.Drawing;
using System.Windows.Forms;

namespace Galdalin.TrialBalance.OfficeUtility
{
    /// <summary>
    /// The "too many styles" choice box of ExcelUtility: a caption, a message, a note and three
    /// choices, each a button text with a line of help under it. Action is the number (1 to 3) of
    /// the choice clicked, 0 when the box is closed without one.
    /// </summary>
    public class MsgBoxTMS : Form
    {
        public int Action { get; private set; }

        public MsgBoxTMS(string sCaption, string sMessage, string sNote,
                         string sChoice1, string sChoice1Help,
                         string sChoice2, string sChoice2Help,
                         string sChoice3, string sChoice3Help, bool bWPClosing)
        {
            Text = sCaption;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterScreen;
            MaximizeBox = false;
            MinimizeBox = false;
            ClientSize = new Size(480, 330);

            var panel = new FlowLayoutPanel { Dock = DockStyle.Fill, FlowDirection = FlowDirection.TopDown, Padding = new Padding(10), WrapContents = false };
            panel.Controls.Add(new Label { Text = sMessage, AutoSize = true, MaximumSize = new Size(450, 0) });
            panel.Controls.Add(new Label { Text = sNote, AutoSize = true, MaximumSize = new Size(450, 0) });
            AddChoice(panel, 1, sChoice1, sChoice1Help);
            AddChoice(panel, 2, sChoice2, sChoice2Help);
            AddChoice(panel, 3, sChoice3, sChoice3Help);
            Controls.Add(panel);
        }

        void AddChoice(FlowLayoutPanel panel, int action, string sText, string sHelp)
        {
            var button = new Button { Text = sText, AutoSize = true };
            button.Click += (s, e) => { Action = action; DialogResult = DialogResult.OK; };
            panel.Controls.Add(button);
            panel.Controls.Add(new Label { Text = sHelp, AutoSize = true, MaximumSize = new Size(450, 0) });
        }
    }
}
