// User32 of Galdalin.CommonLibrary.Win32Api: named by 106 (AutoAppProxy), 117 (ClipboardHelper) and other parts;
// declared nowhere in the tree. Written by the 084/106/117 helper with the members those two parts call; partial so
// that other parts add theirs in files of their own.
using System;
using System.Runtime.InteropServices;
using System.Text;

namespace Galdalin.CommonLibrary.Win32Api
{
    public static partial class User32
    {
        [DllImport("user32.dll", SetLastError = true, CharSet = CharSet.Auto)]
        public static extern IntPtr FindWindow(string lpClassName, string lpWindowName);

        [DllImport("user32.dll", SetLastError = true)]
        public static extern IntPtr GetOpenClipboardWindow();

        /// <summary>Copies the window's title into lpString (at most nMaxCount characters).</summary>
        [DllImport("user32.dll", EntryPoint = "GetWindowText", SetLastError = true, CharSet = CharSet.Auto)]
        public static extern int GetWindowCaption(IntPtr hWnd, StringBuilder lpString, int nMaxCount);
    }
}
