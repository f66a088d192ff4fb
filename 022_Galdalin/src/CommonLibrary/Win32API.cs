using System;
using System.Runtime.InteropServices;

namespace Galdalin.CommonLibrary
{
    /// <summary>
    /// The Windows API calls 022's forms make (system menu items of the template generator's window, shell file icons
    /// of the insert-workpaper dialog); declared nowhere in the tree. User32/Shell32 entry points with their values.
    /// </summary>
    internal static class Win32API
    {
        [DllImport("user32.dll")]
        public static extern int GetSystemMenu(IntPtr hWnd, int bRevert);

        [DllImport("user32.dll")]
        public static extern int EnableMenuItem(int hMenu, int uIDEnableItem, int uEnable);

        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
        public struct SHFILEINFO
        {
            public IntPtr hIcon;
            public int iIcon;
            public uint dwAttributes;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 260)]
            public string szDisplayName;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 80)]
            public string szTypeName;
        }

        [Flags]
        public enum SHGFI : uint
        {
            SHGFI_ICON = 0x000000100,
            SHGFI_SMALLICON = 0x000000001,
            SHGFI_USEFILEATTRIBUTES = 0x000000010
        }

        public enum FileAttributes : uint
        {
            FILE_ATTRIBUTE_NORMAL = 0x00000080
        }

        [DllImport("shell32.dll", CharSet = CharSet.Auto)]
        public static extern IntPtr SHGetFileInfo(string pszPath, uint dwFileAttributes, ref SHFILEINFO psfi, uint cbFileInfo, uint uFlags);
    }
}
