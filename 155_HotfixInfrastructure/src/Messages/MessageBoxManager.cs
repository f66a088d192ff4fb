using System;
using System.Runtime.InteropServices;

namespace Hotfix.Infrastructure.Messages
{
    /// <summary>
    /// Relabels the Cancel button of the message boxes shown on this thread while registered: a
    /// CBT hook sets the button's text when the dialog is activated.
    /// </summary>
    public static class MessageBoxManager
    {
        private const int WH_CBT = 5;
        private const int HCBT_ACTIVATE = 5;
        private const int IDCANCEL = 2;

        private delegate IntPtr HookProc(int nCode, IntPtr wParam, IntPtr lParam);

        private static readonly HookProc _hookProc = DialogHookProc;
        private static IntPtr _hook = IntPtr.Zero;

        public static string Cancel = "Cancel";

        [DllImport("user32.dll")]
        private static extern IntPtr SetWindowsHookEx(int idHook, HookProc lpfn, IntPtr hInstance, int threadId);

        [DllImport("user32.dll")]
        private static extern bool UnhookWindowsHookEx(IntPtr idHook);

        [DllImport("user32.dll")]
        private static extern IntPtr CallNextHookEx(IntPtr idHook, int nCode, IntPtr wParam, IntPtr lParam);

        [DllImport("user32.dll", CharSet = CharSet.Auto)]
        private static extern bool SetDlgItemText(IntPtr hDlg, int nIDDlgItem, string lpString);

        [DllImport("kernel32.dll")]
        private static extern int GetCurrentThreadId();

        public static void Register()
        {
            try
            {
                _hook = SetWindowsHookEx(WH_CBT, _hookProc, IntPtr.Zero, GetCurrentThreadId());
            }
            catch (TypeLoadException)
            {
                // No user32/kernel32 hook here (DllNotFound/EntryPointNotFound): the box shows with its plain Cancel caption.
            }
        }

        public static void Unregister()
        {
            if (_hook != IntPtr.Zero)
            {
                UnhookWindowsHookEx(_hook);
                _hook = IntPtr.Zero;
            }
        }

        private static IntPtr DialogHookProc(int nCode, IntPtr wParam, IntPtr lParam)
        {
            if (nCode == HCBT_ACTIVATE)
            {
                SetDlgItemText(wParam, IDCANCEL, Cancel);
            }
            return CallNextHookEx(_hook, nCode, wParam, lParam);
        }
    }
}
