using System.Windows.Forms;
using Galdalin.KnowledgeCoach.Interface;

namespace Galdalin.KnowledgeCoach.Word.UI
{
    /// <summary>
    /// The notice the Word workpaper (012, 013) shows once every roll-forward customization is resolved (declared nowhere
    /// in the tree): a small topmost window with the Msg_CustomizationComplete text and an OK button.
    /// </summary>
    public class MsgCustomizationComplete : Form
    {
        public MsgCustomizationComplete()
        {
            Text = ResourceHelper.GetMessageCaption();
            Width = 360;
            Height = 140;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterScreen;
            var ok = new Button { Text = "OK", Dock = DockStyle.Bottom };
            ok.Click += delegate { Close(); };
            Controls.Add(new Label { Text = ResourceHelper.GetString("Msg_CustomizationComplete"), Dock = DockStyle.Fill });
            Controls.Add(ok);
            AcceptButton = ok;
        }
    }
}
