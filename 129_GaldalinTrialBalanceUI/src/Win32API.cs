// Win32API: the Windows API call TransparentSelfClosingForm makes to queue its own close; declared nowhere in the
// tree for this namespace (117's Win32API holds constants only). Where user32 is not there (Mono off Windows), the
// close it queues goes through the window's own WinForms message loop instead.
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace Galdalin.TrialBalance.UI
{
    internal static class Win32API
    {
        private const uint WM_CLOSE = 0x0010;

        [DllImport("user32.dll", EntryPoint = "PostMessage")]
        private static extern bool User32PostMessage(IntPtr hWnd, uint Msg, IntPtr wParam, IntPtr lParam);

        internal static bool PostMessage(IntPtr hWnd, uint Msg, IntPtr wParam, IntPtr lParam)
        {
            try
            {
                return User32PostMessage(hWnd, Msg, wParam, lParam);
            }
            catch (Exception e) when (e is EntryPointNotFoundException || e is DllNotFoundException)
            {
                var form = Control.FromHandle(hWnd) as Form;
                if (form == null || Msg != WM_CLOSE) return false;
                form.BeginInvoke(new Action(form.Close));
                return true;
            }
        }
    }
}
