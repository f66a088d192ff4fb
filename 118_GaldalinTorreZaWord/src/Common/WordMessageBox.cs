/*
 * Shows message boxes from Word, each titled with the application name resource. Every method
 * wraps the matching AppMessageBox call in two scopes: a WordScreenUpdating created with
 * TempSetting.OnNow_RestoreWhenDisposed and a KTCriticalAction. Both are disposed in reverse order
 * when the call returns or throws. The DialogResult from AppMessageBox is passed back unchanged.
 */
using System;
using System.Windows.Forms;
using Galdalin.CommonLibrary;

namespace Galdalin.TorreZa.Word.Common
{
    /// <summary>
    /// CKL message box
    /// </summary>
    /// <remarks><code>
    /// <table>
    ///   <tr><td><strong>Version</strong></td><td><strong>Description</strong></td></tr>
    /// 	<tr><td>v9.10.8000</td><td>Use AppMessageBox</td></tr>
    /// </table>
    /// </code></remarks>
    static class WordMessageBox
    {
        public static DialogResult Show(string strMessage, MessageBoxButtons buttons, MessageBoxIcon icon)
        {
            // Both scopes stay open while the modal dialog waits for the user; the result is taken
            // first and returned only after both scopes are disposed.
            using (new WordScreenUpdating(TempSetting.OnNow_RestoreWhenDisposed))
            using (new TorreZa.Common.KTCriticalAction())
            {
                return AppMessageBox.Show(strMessage, TorreZa.Word.Helper.Resources.Resources.ApplicationName, buttons, icon);
            }
        }

        /// <summary>
        /// Same scoping as Show, but the buttons and icon are left to AppMessageBox.ShowError.
        /// </summary>
        public static DialogResult ShowError(string strMessage)
        {
            using (new WordScreenUpdating(TempSetting.OnNow_RestoreWhenDisposed))
            using (new TorreZa.Common.KTCriticalAction())
            {
                return AppMessageBox.ShowError(strMessage, TorreZa.Word.Helper.Resources.Resources.ApplicationName);
            }
        }

        public static DialogResult ShowInfo(string strMessage)
        {
            using (new WordScreenUpdating(TempSetting.OnNow_RestoreWhenDisposed))
            using (new TorreZa.Common.KTCriticalAction())
            {
                return AppMessageBox.ShowInfo(strMessage, TorreZa.Word.Helper.Resources.Resources.ApplicationName);
            }
        }

        public static DialogResult ShowOKCancel(string strMessage, MessageBoxIcon icon)
        {
            using (new WordScreenUpdating(TempSetting.OnNow_RestoreWhenDisposed))
            using (new TorreZa.Common.KTCriticalAction())
            {
                return AppMessageBox.ShowOKCancel(strMessage, TorreZa.Word.Helper.Resources.Resources.ApplicationName, icon);
            }
        }

        public static DialogResult ShowOKHelp(string strMessage, MessageBoxIcon icon)
        {
            using (new WordScreenUpdating(TempSetting.OnNow_RestoreWhenDisposed))
            using (new TorreZa.Common.KTCriticalAction())
            {
                return AppMessageBox.ShowOKHelp(strMessage, TorreZa.Word.Helper.Resources.Resources.ApplicationName, icon);
            }
        }

        public static DialogResult ShowYesNo(string strMessage, MessageBoxIcon icon)
        {
            using (new WordScreenUpdating(TempSetting.OnNow_RestoreWhenDisposed))
            using (new TorreZa.Common.KTCriticalAction())
            {
                return AppMessageBox.ShowYesNo(strMessage, TorreZa.Word.Helper.Resources.Resources.ApplicationName, icon);
            }
        }

        /// <summary>
        /// Same as the other ShowYesNo, except the caller also picks the dialog's default button.
        /// </summary>
        public static DialogResult ShowYesNo(string strMessage, MessageBoxIcon icon, MessageBoxDefaultButton defaultButton)
        {
            using (new WordScreenUpdating(TempSetting.OnNow_RestoreWhenDisposed))
            using (new TorreZa.Common.KTCriticalAction())
            {
                return AppMessageBox.ShowYesNo(strMessage, TorreZa.Word.Helper.Resources.Resources.ApplicationName, icon, defaultButton);
            }
        }
    }
}
