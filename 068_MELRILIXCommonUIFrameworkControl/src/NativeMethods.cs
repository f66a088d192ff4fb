/*
 * Win32 imports that read and write a window's 32-bit attribute chosen by index; SetWindowLong
 * returns the previous value.
 */
using System;
using System.Runtime.InteropServices;

namespace MELRILIX.CommonUIFramework.Controls
{
    internal static class NativeMethods
    {
        [DllImport("user32.dll", EntryPoint = "GetWindowLong")]
        internal static extern int GetWindowLong(IntPtr hWnd, int nIndex);

        [DllImport("user32.dll", EntryPoint = "SetWindowLong")]
        internal static extern int SetWindowLong(IntPtr hWnd, int nIndex, int dwNewLong);
    }
}
