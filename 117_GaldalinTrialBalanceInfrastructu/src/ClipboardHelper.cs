/*
 * Wraps the Windows Forms clipboard to place an image loaded from a file, place text, or read text
 * back. Each method catches its own failures and reports them differently: SetImage returns an
 * error string, SetText shows a message, and GetText names the window holding the clipboard open
 * and returns null.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Forms;
using Microsoft.VisualBasic;
using PostSharp.Patterns.Diagnostics;
using Galdalin.CommonLibrary;
using Galdalin.CommonLibrary.Tracing;
using Galdalin.CommonLibrary.Win32Api;

namespace Galdalin.TrialBalance.Infrastructure
{
    [Trace]
    public static class ClipboardHelper
    {
        /// <summary>
        /// Copies an image file to the clipboard.
        /// </summary>
        /// <param name="strImageFile">Name of the image file.</param>
        public static string SetImage(ref string strImageFile)
        {
            try
            {
                // Stays empty on success, so an empty return means the image was placed; on
                // failure it becomes "TypeName: message", for example "FileNotFoundException: …".
                var strResult = string.Empty;

                try
                {
                    Clipboard.Clear();

                    var imgImage = Image.FromFile(strImageFile);

                    Clipboard.SetImage(imgImage);
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                    strResult = $"{ex.GetType().Name}: {ex.Message}";
                }

                return strResult;
            }
            catch (Exception ex)
            {
                return (string) ErrorHandler.HandleUnhandledExceptionAndReturn(ex, true);
            }
        }

        /// <summary>
        /// Copies the text to the clipboard.
        /// </summary>
        /// <param name="strText">The text to copy.</param>
        public static void SetText(string strText)
        {
            try
            {
                try
                {
                    Clipboard.Clear();

                    // Clear runs before this check, so null or empty text empties the clipboard
                    // rather than leaving older content there.
                    if (!string.IsNullOrEmpty(strText))
                    {
                        Clipboard.SetText(strText);
                    }
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                    // Only this one error code becomes the ClipboardNotAvailable message. Because
                    // it is thrown inside the catch block, it escapes this handler and reaches the
                    // outer catch below.
                    if (ex is ExternalException ee && ee.ErrorCode == -2147221040)
                    {
                        throw new ErrorMessageException(MessageId.ClipboardNotAvailable, MsgBoxStyle.Exclamation);
                    }

                    // Any other failure is shown under the calling function's name and then
                    // swallowed.
                    AppMessageBox.ShowError(Reflector.GetFunctionName(true), ex);
                }
            }
            catch (Exception ex)
            {
                ErrorHandler.HandleUnhandledException(ex, true);
            }
        }

        /// <summary>
        /// Gets the text from the clipboard.
        /// </summary>
        public static string GetText()
        {
            try
            {
                try
                {
                    try
                    {
                        return Clipboard.GetText();
                    }
                    catch (ExternalException ex)
                    {
                        GaldalinTrace.WriteException(ex);
                        var sbText = new StringBuilder();
                        // When reading fails, the window currently holding the clipboard open is
                        // looked up so the message can name it.
                        var hWin = User32.GetOpenClipboardWindow(); // see http://support.microsoft.com/kb/311364

                        if (IntPtr.Zero != hWin)
                        {
                            // Copies at most 500 characters of the caption; with no window the
                            // builder stays empty and the generic message is used.
                            User32.GetWindowCaption(hWin, sbText, 500);
                        }

                        if (!string.IsNullOrEmpty(sbText.ToString()))
                        {
                            MessageBox.Show(sbText + ErrorHandler.GetMessage(MessageId.ClipboardOpenByOtherWindow, ""));
                        }
                        else
                        {
                            ErrorHandler.DisplayMessageBox(MessageId.ClipboardOpenByUnknownWindow);
                        }

                        // Null rather than an empty string marks a failed read, so callers can
                        // tell it apart from a clipboard with no text.
                        return null;
                    }
                }
                catch (Exception ex)
                {
                    // Catches failures other than ExternalException, including any raised while
                    // showing the messages above.
                    return (string) ErrorHandler.HandleUnhandledExceptionAndReturn(ex);
                }
            }
            catch (Exception ex)
            {
                return (string) ErrorHandler.HandleUnhandledExceptionAndReturn(ex);
            }
        }
    }
}
