// AppMessageBox overload that 103's legacy reports call (see AppMessageBox.cs).
using System;
using System.Windows.Forms;

namespace Galdalin.CommonLibrary
{
    public static partial class AppMessageBox
    {
        /// <summary>Shows the exception's message.</summary>
        public static DialogResult ShowError(Exception ex)
        {
            return MessageBox.Show(ex == null ? string.Empty : ex.Message, string.Empty, MessageBoxButtons.OK, MessageBoxIcon.Error);
        }
    }
}
