/*
 * Wraps ClipboardHelper's text calls so that clipboard failures reach the user as messages rather
 * than raw exceptions. SetText turns the open-clipboard error into an ErrorMessageException for
 * the caller and reports any other failure itself. GetText reports an ExternalException by naming
 * the window that holds the clipboard when it can, then returns null.
 */
using Galdalin.CommonLibrary;
using Galdalin.CommonLibrary.Tracing;

namespace Galdalin.TrialBalance.Infrastructure.Helpers
{
    public static class EnhancedClipboardHelper
    {
        /// <summary>
        /// HRESULT compared against ExternalException.ErrorCode; unchecked lets the hex literal
        /// with its high bit set fit in a signed int.
        /// </summary>
        private const int OpenClipboardFailed = unchecked((int)0x800401D0);

        public static void SetText(string text)
        {
            try
            {
                ClipboardHelper.SetText(text);
            }
            catch (System.Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                var externalException = ex as System.Runtime.InteropServices.ExternalException;
                // Only this error code becomes an ErrorMessageException for the caller; every
                // other failure is shown here and the method returns normally.
                if (externalException != null && externalException.ErrorCode == OpenClipboardFailed)
                {
                    throw new ErrorMessageException(MessageId.ClipboardNotAvailable, Microsoft.VisualBasic.MsgBoxStyle.Exclamation);
                }
                AppMessageBox.ShowError(Reflector.GetFunctionName(true), ex);
            }
        }

        public static string GetText()
        {
            // Stays null when reading fails, so callers must handle a null result.
            string result = null;
            try
            {
                result = ClipboardHelper.GetText();
            }
            catch (System.Runtime.InteropServices.ExternalException ex)
            {
                GaldalinTrace.WriteException(ex);
                // Open Clipbpard failed
                var sb = new System.Text.StringBuilder();
                //http://msdn.microsoft.com/en-us/library/windows/desktop/ms649037.aspx
                var activeWindow = Galdalin.CommonLibrary.Win32Api.User32.GetOpenClipboardWindow();
                if (System.IntPtr.Zero != activeWindow)
                {
                    // Copies up to 500 characters of the caption of the window holding the
                    // clipboard into sb; when no such window is found sb stays empty and the
                    // unknown-window message is shown instead.
                    Galdalin.CommonLibrary.Win32Api.User32.GetWindowCaption(activeWindow, sb, 500);
                }
                if (!string.IsNullOrEmpty(sb.ToString()))
                {
                    // See if we can tell the user who has it open.
                    System.Windows.Forms.MessageBox.Show(sb + ErrorHandler.GetMessage(MessageId.ClipboardOpenByOtherWindow, ""));
                }
                else
                {
                    // Some windows we can't get the caption from easily.
                    ErrorHandler.DisplayMessageBox(MessageId.ClipboardOpenByUnknownWindow);
                }
            }

            return result;
        }
    }
}
