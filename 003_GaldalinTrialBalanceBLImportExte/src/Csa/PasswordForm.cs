// The password prompt CsaPassword shows for a password-protected CSA client file; declared nowhere in the tree. It asks
// for the password (masked) and closes with OK or Cancel; CsaPassword compares what was typed with the file's password.
using System.Windows.Forms;

namespace Galdalin.TrialBalance.BL.ImportExternal.Csa
{
    internal class PasswordForm : Form
    {
        private readonly TextBox _password = new TextBox { Left = 12, Top = 32, Width = 260, UseSystemPasswordChar = true };

        public PasswordForm()
        {
            var ok = new Button { Text = "OK", Left = 116, Top = 64, DialogResult = DialogResult.OK };
            var cancel = new Button { Text = "Cancel", Left = 197, Top = 64, DialogResult = DialogResult.Cancel };
            Text = "Password";
            ClientSize = new System.Drawing.Size(284, 99);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterScreen;
            MinimizeBox = MaximizeBox = false;
            AcceptButton = ok;
            CancelButton = cancel;
            Controls.AddRange(new Control[] { new Label { Text = "This CSA client file is password protected. Password:", Left = 12, Top = 10, Width = 260 }, _password, ok, cancel });
        }

        public string Password => _password.Text;
    }
}
