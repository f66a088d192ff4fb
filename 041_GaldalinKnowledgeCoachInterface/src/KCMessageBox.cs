/*
 * Shows Windows Forms message boxes, one of them with custom Retry button text. That Show stores
 * the text in a static field, hooks CBT events on the current thread and shows a RetryCancel box.
 * When the box activates, the hook writes the text onto the Retry button, and the hook is removed
 * once the modal box returns. The shorter overloads chain into the three-argument one, which logs
 * failures and returns Cancel.
 */
using System;
using System.Windows.Forms;
using System.Runtime.InteropServices;

namespace Galdalin.KnowledgeCoach.Interface {
    public class KCMessageBox {
        /// <summary>
        /// Kept in a static field so the garbage collector cannot free the delegate while native
        /// code still holds a pointer to it.
        /// </summary>
        private static HookProc dlgHookProc = null;
        /// <summary>
        /// These are Win32 values: the CBT hook type, its activate code, and the dialog item ID of
        /// the Retry button.
        /// </summary>
        private const long WH_CBT = 5;
        private const long HCBT_ACTIVATE = 5;
        private const int ID_BUT_RETRY = 4;
        private static string BUT_RETRY = String.Empty;
        private static int _hook = 0;

        private delegate int HookProc(int nCode, IntPtr wParam, IntPtr lParam);

        [DllImport("kernel32.dll")]
        static extern uint GetCurrentThreadId();
        [DllImport("User32.dll")]
        private static extern int CallNextHookEx(int idHook, int nCode, IntPtr wParam, IntPtr lParam);

        
        [DllImport("user32.dll", CharSet = CharSet.Auto)]
        public static extern bool UnhookWindowsHookEx(int idHook);

        
        [DllImport("user32.dll", CharSet = CharSet.Auto)]
        static extern int SetWindowsHookEx(int idHook, HookProc lpfn, IntPtr hInstance, int threadId);
        
        
        [DllImport("User32.dll")] 
        private static extern bool SetDlgItemText(IntPtr hWnd, int nIDDlgItem, string lpString);



        private static int DialogHookProc(int nCode, IntPtr wParam, IntPtr lParam) {
            // Negative codes go straight to the next hook; for HCBT_ACTIVATE, wParam is the handle
            // of the dialog being activated.
            if (nCode < 0) {
                return CallNextHookEx(_hook, nCode, wParam, lParam);
            } else if (nCode == HCBT_ACTIVATE) {
                // change the retry button text here
                SetDlgItemText(wParam, ID_BUT_RETRY, BUT_RETRY);
            }
            return CallNextHookEx(_hook, nCode, wParam, lParam);
        }

        public static DialogResult Show(string MessageText, string Caption, string buttonText, MessageBoxIcon MessageIcon) {
            DialogResult res;
            try {
                // Stored the button text
                BUT_RETRY = buttonText;

                dlgHookProc = new HookProc(KCMessageBox.DialogHookProc);

                // A null module handle together with the current thread ID limits the hook to this
                // thread, where MessageBox.Show creates its dialog.
                _hook = SetWindowsHookEx((int)WH_CBT, dlgHookProc, IntPtr.Zero, (int)GetCurrentThreadId());
                res = MessageBox.Show(MessageText, Caption, MessageBoxButtons.RetryCancel, MessageIcon);
                // MessageBox.Show is modal, so the unhook runs only after the user closes the box.
                UnhookWindowsHookEx(_hook);

                
            } catch (Exception ex) {
                throw ex;
            }
            return res;
        }

        /// <summary>
        /// Show message box with just text
        /// </summary>
        public static DialogResult Show(string message) {
            try {
                return KCMessageBox.Show(message, string.Empty);
            }
            catch (Exception ex) {
                CommonLibrary.Tracing.GaldalinTrace.WriteException(ex);
            }
            return DialogResult.Cancel;
        }

        /// <summary>
        /// Show message box with message and caption(default is OK). Mimic MessageBox.Show()
        /// </summary>
        public static DialogResult Show(string message, string msgCaption) {
            try {
                return KCMessageBox.Show(message, msgCaption, MessageBoxButtons.OK);
            } catch (Exception ex) {
                CommonLibrary.Tracing.GaldalinTrace.WriteException(ex);
            }
            return DialogResult.Cancel;
        }

        /// <summary>
        /// MB that can work with Word2007
        /// </summary>
        public static DialogResult Show(string message, string msgCaption, MessageBoxButtons msgButton) {
            // A topmost owner form keeps the box in front of other windows; the using block
            // disposes the form once the box closes.
            using (Form mbParent = new Form { TopMost = true }) {
                try {
                    return MessageBox.Show(mbParent, message, msgCaption, msgButton);
                } catch (Exception ex) {
                    CommonLibrary.Tracing.GaldalinTrace.WriteException(ex);
                }
            }
            return DialogResult.Cancel;
        }
    }
}
