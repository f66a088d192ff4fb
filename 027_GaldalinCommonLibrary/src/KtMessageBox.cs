using Galdalin.TorreZa.Common;
using System.Windows.Forms;

using Galdalin.CommonLibrary.Helper.Resources;

namespace Galdalin.CommonLibrary
{
    /// <summary>
    /// Wrapper over the Application message box.s
    /// </summary>
    public static class KtMessageBox
    {
        /// <summary>
        /// Displays a message with a variety of of button and icon combinations.
        /// </summary>
        /// <param name="strMessage">The message to display.</param>
        /// <param name="buttons">Determines the button(s) to display.</param>
        /// <param name="icon">Determines the icon to display.</param>
        /// <returns>Which button was pressed: see DialogResult</returns>
        public static DialogResult Show(string strMessage, MessageBoxButtons buttons, MessageBoxIcon icon)
        {
            // Every message box here is shown inside a KTCriticalAction scope, and the using block
            // disposes it after the dialog closes, including when Show throws.
            using (new KTCriticalAction())
            {
                // The product caption always comes from resources, so callers supply only the
                // message, buttons and icon.
                return AppMessageBox.Show(strMessage, Resources.KtMessageBox_Caption, buttons, icon);
            }
        }
        #region Public Methods

        /// <summary>
        /// Shows modal Error message.
        /// </summary>
        /// <param name="strMessage">Error message to display.</param>
        /// <returns>Which button was pressed: see DialogResult</returns>
        public static DialogResult ShowError(string strMessage)
        {
            // The error dialog is also wrapped as a critical action, so the scope stays open for
            // as long as the modal box waits for the user.
            using (new KTCriticalAction())
            {
                return AppMessageBox.ShowError(strMessage, Resources.KtMessageBox_Caption);
            }

        }
        /// <summary>
        /// Shows modal informational message.
        /// </summary>
        /// <param name="strMessage">Information message to display.</param>
        /// <returns>Which button was pressed: see DialogResult</returns>
        public static DialogResult ShowInfo(string strMessage)
        {
            // The informational dialog gets the same critical-action scope and resource caption as
            // the other overloads, so every box from this class is marked and titled the same way.
            using (new KTCriticalAction())
            {
                return AppMessageBox.ShowInfo(strMessage, Resources.KtMessageBox_Caption);
            }
        }
        #region Public Methods

        /// <summary>
        /// Displays a message with an info icon and both an OK and a Cancel button.
        /// </summary>
        /// <param name="strMessage">Message to display.</param>
        /// <param name="icon">icon MessageBoxIcon</param>
        /// <returns>Which button was pressed: see DialogResult</returns>
        /// <remarks>If you are going to show an error icon use ShowError() a method on this object because it launches a debugger to help identify
        /// the cause of an error.</remarks>
        public static DialogResult ShowOKCancel(string strMessage, MessageBoxIcon icon)
        {
            // The scope is opened before the modal call and closed after it returns, so the
            // marking lasts exactly as long as the box is open.
            using (new KTCriticalAction())
            {
                return AppMessageBox.ShowOKCancel(strMessage, Resources.KtMessageBox_Caption, icon);
            }
        }

        /// <summary>
        /// Displays a message with an info icon and both an OK and help button.
        /// </summary>
        /// <param name="strMessage">Message to display.</param>
        /// <param name="icon">icon MessageBoxIcon</param>
        /// <returns>Which button was pressed: see DialogResult</returns>
        /// <remarks>If you are going to show an error icon use ShowError() a method on this object because it launches a debugger to help identify
        /// the cause of an error.</remarks>
        public static DialogResult ShowOKHelp(string strMessage, MessageBoxIcon icon)
        {
            // The icon is passed through unchanged, so an error icon here does not take the
            // ShowError path.
            using (new KTCriticalAction())
            {
                return AppMessageBox.ShowOKHelp(strMessage, Resources.KtMessageBox_Caption, icon);
            }
        }

        /// <summary>
        /// Displays a message with an info icon and both a "Yes" and a "No".
        /// </summary>
        /// <param name="strMessage">Message to display.</param>
        /// <param name="icon">icon MessageBoxIcon</param>
        /// <returns>Which button was pressed: see DialogResult</returns>
        /// <remarks>If you are going to show an error icon use ShowError() a method on this object because it launches a debugger to help identify
        /// the cause of an error.</remarks>
        public static DialogResult ShowYesNo(string strMessage, MessageBoxIcon icon)
        {
            // The icon is passed through as given, so callers choose it for this Yes and No box.
            using (new KTCriticalAction())
            {
                return AppMessageBox.ShowYesNo(strMessage, Resources.KtMessageBox_Caption, icon);
            }
        }

        /// <summary>
        /// Displays a message with an info icon and both a "Yes" and a "No" and sets the given button as the "Default"
        /// </summary>
        /// <param name="strMessage">Message to display.</param>
        /// <param name="icon">icon MessageBoxIcon</param>
        /// <param name="defaultButton">Which is the default button on div MessageBox</param>
        /// <returns>Which button was pressed: see DialogResult</returns>
        /// <remarks>If you are going to show an error icon use ShowError() a method on this object because it launches a debugger to help identify
        /// the cause of an error.</remarks>
        public static DialogResult ShowYesNo(string strMessage, MessageBoxIcon icon, MessageBoxDefaultButton defaultButton)
        {
            // The default button is forwarded unchanged, so a caller can make No the default for
            // destructive prompts.
            using (new KTCriticalAction())
            {
                return AppMessageBox.ShowYesNo(strMessage, Resources.KtMessageBox_Caption, icon, defaultButton);
            }
        }
        #endregion

        #endregion
    }
}
