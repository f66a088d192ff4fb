/*
 * Gathers the Win32 constants and P/Invoke imports the splash screen needs to load a bitmap
 * resource, turn it into a brush and create a popup window. `Open` in the main partial calls
 * `LoadBitmap`, `CreatePatternBrush`, `DeleteObject`, `LoadCursor`, `GetSystemMetrics` and
 * `CreateWindowEx`. `DefWindowProc` serves as the window procedure. The culture strings here
 * choose which bitmap `Open` loads.
 */
using System;
using System.Runtime.InteropServices;

namespace MELRILIX.CommonUIFramework.Shell.StartupSplashScreen
{
    public partial class StartupSplashScreen
    {
        /// <summary>
        /// Values passed as a DIB usage flag say whether the colour table holds RGB values (0) or
        /// palette indices (1).
        /// </summary>
        public enum DibColorTableType
        {
            DIB_RGB_COLORS = 0x00, /* color table in RGBs */
            DIB_PAL_COLORS = 0x01, /* color table in palette indices */
        }

        /// <summary>
        /// Zero is the `biCompression` value for an uncompressed bitmap.
        /// </summary>
        public const int BI_RGB = 0;

        /// <summary>
        /// `Open` compares `ProductCultureName` with these strings using `string.Equals`, which is
        /// exact and case-sensitive, so `en-ca` matches neither.
        /// </summary>
        public const string ENGLISH_CANADA = "en-CA";
        public const string ENGLISH_US = "en-US";

        private const uint GMEM_MOVEABLE = 0x0002;

        internal static class NativeMethods
        {
            /// <summary>
            /// The name is taken as an `IntPtr` so a numeric resource ID can be passed. `Open`
            /// passes 101, 102 or 103 this way. The call returns a zero handle when the resource is
            /// not found.
            /// </summary>
            [DllImport("User32.dll", CharSet = CharSet.Unicode)]
            internal static extern IntPtr LoadBitmap(IntPtr hInstance, IntPtr lpBitmapName);

            [DllImport("Gdi32.dll")]
            internal static extern bool DeleteObject(IntPtr hObject);

            [DllImport("Gdi32.dll")]
            internal static extern IntPtr CreatePatternBrush(IntPtr hbmp);

            //Create device dependent brushes even from DIBs
            [DllImport("gdi32")]
            public static extern IntPtr CreateDIBPatternBrush(IntPtr hPackedDIB, int wUsage);

            /// <summary>
            /// Returns the new window's handle, or zero if creation fails.
            /// </summary>
            [DllImport("User32.dll", CharSet = CharSet.Unicode)]
            internal static extern IntPtr CreateWindowEx(
                uint dwExStyle,
                string lpClassName,
                string lpWindowName,
                uint dwStyle,
                int x,
                int y,
                int nWidth,
                int nHeight,
                IntPtr hWndParent,
                IntPtr hMenu,
                IntPtr hInstance,
                IntPtr lpParam);

            /// <summary>
            /// Its signature matches the `WindowProc` delegate, so `Open` wraps it as the splash
            /// window's procedure and every message gets default handling, including background
            /// painting with the class brush.
            /// </summary>
            [DllImport("User32.dll", CharSet = CharSet.Unicode)]
            internal static extern IntPtr DefWindowProc(
                IntPtr hWnd,
                int Msg,
                IntPtr wParam,
                IntPtr lParam);

            [DllImport("User32.dll", CharSet = CharSet.Unicode)]
            internal static extern IntPtr LoadCursor(IntPtr hInstance, IntPtr lpCursorName);

            [DllImport("User32.dll")]
            internal static extern int GetSystemMetrics(int nIndex);

            [DllImport("Kernel32.dll")]
            private static extern void Sleep(int nIndex);

            [DllImport("kernel32.dll")]
            private static extern IntPtr CopyMemory(IntPtr destination, IntPtr source, uint length);

            [DllImport("kernel32.dll")]
            private static extern IntPtr FindResource(IntPtr hModule, int lpName, int lpType);

            [DllImport("kernel32.dll", CharSet = CharSet.Unicode)]
            private static extern IntPtr FindResource(IntPtr hModule, int lpName, string lpType);

            [DllImport("kernel32.dll")]
            private static extern IntPtr GlobalAlloc(uint uFlags, uint dwBytes);

            [DllImport("kernel32.dll")]
            private static extern IntPtr GlobalFree(IntPtr hMem);

            [DllImport("kernel32.dll")]
            private static extern IntPtr GlobalLock(IntPtr hMem);

            [DllImport("kernel32.dll")]
            private static extern IntPtr GlobalUnlock(IntPtr hMem);

            /// <summary>
            /// `ZeroMemory` is a macro in the Windows headers, so the import binds to the
            /// `RtlZeroMemory` export instead.
            /// </summary>
            [DllImport("kernel32", CharSet = CharSet.Ansi, ExactSpelling = true, EntryPoint = "RtlZeroMemory")]
            public static extern void ZeroMemory(IntPtr pointer, int size);

            [DllImport("kernel32.dll", SetLastError = true)]
            private static extern IntPtr LoadResource(IntPtr hModule, IntPtr hResInfo);

            [DllImport("kernel32.dll")]
            private static extern IntPtr LockResource(IntPtr hResData);

            [DllImport("kernel32.dll", SetLastError = true)]
            private static extern uint SizeofResource(IntPtr hModule, IntPtr hResInfo);
      }

        /// <summary>
        /// Mirrors the Win32 `BOOL` convention of 0 for false and 1 for true.
        /// </summary>
        private enum Bool
        {
            False = 0,
            True = 1
        }
    }
}
