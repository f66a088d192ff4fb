// AppMessageBox and UnhandledExceptionForm: named by KtMessageBox and ExceptionDisplayer (AppMessageBox also by many
// other parts); declared nowhere in the tree. Only the overloads 027 calls.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Galdalin.CommonLibrary
{
    /// <summary>The product's message boxes.</summary>
    public static partial class AppMessageBox
    {
        public static DialogResult Show(string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon)
        {
            return MessageBox.Show(text, caption, buttons, icon);
        }

        public static DialogResult ShowError(string text)
        {
            return MessageBox.Show(text, string.Empty, MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        public static DialogResult ShowError(string text, string caption)
        {
            return MessageBox.Show(text, caption, MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        /// <summary>Shows the exception's message under the caption (where it was caught).</summary>
        public static DialogResult ShowError(string caption, Exception ex)
        {
            return MessageBox.Show(ex == null ? string.Empty : ex.Message, caption, MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        /// <summary>Shows the exception's message, with the function it was caught in, under the caption.</summary>
        public static DialogResult ShowError(string functionName, Exception ex, string caption)
        {
            return MessageBox.Show(functionName + ": " + (ex == null ? string.Empty : ex.Message), caption, MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        public static DialogResult ShowInfo(string text, string caption)
        {
            return MessageBox.Show(text, caption, MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        public static DialogResult ShowOKCancel(string text, string caption, MessageBoxIcon icon)
        {
            return MessageBox.Show(text, caption, MessageBoxButtons.OKCancel, icon);
        }

        /// <summary>An OK box with a Help button.</summary>
        public static DialogResult ShowOKHelp(string text, string caption, MessageBoxIcon icon)
        {
            return MessageBox.Show(text, caption, MessageBoxButtons.OK, icon, MessageBoxDefaultButton.Button1, 0, true);
        }

        public static DialogResult ShowYesNo(string text, string caption, MessageBoxIcon icon)
        {
            return MessageBox.Show(text, caption, MessageBoxButtons.YesNo, icon);
        }

        public static DialogResult ShowYesNo(string text, string caption, MessageBoxIcon icon, MessageBoxDefaultButton defaultButton)
        {
            return MessageBox.Show(text, caption, MessageBoxButtons.YesNo, icon, defaultButton);
        }
    }
}

namespace Galdalin.CommonLibrary.CommonUI
{
    /// <summary>Shows an unhandled exception in full (type, message, stack) with an OK button.</summary>
    internal class UnhandledExceptionForm : Form
    {
        public UnhandledExceptionForm(Exception ex, int skipFrames)
        {
            Text = ex.GetType().FullName;
            StartPosition = FormStartPosition.CenterScreen;
            ClientSize = new Size(600, 400);

            var ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Dock = DockStyle.Bottom };
            var details = new TextBox
            {
                Multiline = true,
                ReadOnly = true,
                ScrollBars = ScrollBars.Both,
                Dock = DockStyle.Fill,
                Text = ex.ToString()
            };

            Controls.Add(details);
            Controls.Add(ok);
            AcceptButton = ok;
        }
    }
}
