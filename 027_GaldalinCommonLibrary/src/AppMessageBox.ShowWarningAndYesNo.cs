// AppMessageBox overloads that 148's add-workpapers and sync classes call (see AppMessageBox.cs).
using System.Windows.Forms;

namespace Galdalin.CommonLibrary
{
    public static partial class AppMessageBox
    {
        public static DialogResult ShowWarning(string text)
        {
            return MessageBox.Show(text, string.Empty, MessageBoxButtons.OK, MessageBoxIcon.Warning);
        }

        public static DialogResult ShowYesNo(string text, MessageBoxIcon icon)
        {
            return MessageBox.Show(text, string.Empty, MessageBoxButtons.YesNo, icon);
        }
    }
}
