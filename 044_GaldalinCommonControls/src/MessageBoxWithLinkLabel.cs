using System.Drawing;
using System.Windows.Forms;

namespace Galdalin.CommonControls
{
    /// <summary>
    /// The product's message box whose message may hold a link (declared nowhere in the tree; 038 and 012 show it when a
    /// risk kind does not fit the binder): a bold header over the message, an OK button, the caption as title.
    /// </summary>
    public class MessageBoxWithLinkLabel : Form
    {
        public DialogResult ShowMessage(string header, string message, string caption)
        {
            Text = caption;
            Width = 460;
            Height = 200;
            StartPosition = FormStartPosition.CenterParent;
            var ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Dock = DockStyle.Bottom };
            Controls.Add(new LinkLabel { Text = message, Dock = DockStyle.Fill });
            Controls.Add(new Label { Text = header, Dock = DockStyle.Top, Height = 36, Font = new Font(Font, FontStyle.Bold) });
            Controls.Add(ok);
            AcceptButton = ok;
            return ShowDialog();
        }
    }
}
