// The two user32 calls 124's COM status sink (ComStatusSink.UpdateStatus) makes to post a sync job's progress message
// to the window that has the given caption. Added for 124.
using System;
using System.Runtime.InteropServices;

namespace Galdalin.CommonLibrary.Win32Api
{
    public static partial class User32
    {
        /// <summary>FindWindow by caption alone (no class name).</summary>
        [DllImport("user32.dll", EntryPoint = "FindWindow", SetLastError = true, CharSet = CharSet.Auto)]
        public static extern IntPtr FindWindowByCaption(IntPtr ZeroOnly, string lpWindowName);

        [DllImport("user32.dll", SetLastError = true)]
        [return: MarshalAs(UnmanagedType.Bool)]
        public static extern bool PostMessage(HandleRef hWnd, uint Msg, IntPtr wParam, IntPtr lParam);
    }
}
