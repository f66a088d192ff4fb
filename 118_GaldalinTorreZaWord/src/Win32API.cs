using System;
using System.Runtime.InteropServices;

namespace CollapsiblePanel
{
    /// <summary>
    /// The Windows API call the collapsible panel makes to follow the system's menu animation (scroll or fade);
    /// declared nowhere in the tree. The user32 entry point and the SPI values of the Windows API.
    /// </summary>
    internal static class Win32API
    {
        public const int SPI_GETMENUANIMATION = 0x1002;
        public const int SPI_GETMENUFADE = 0x1012;

        [DllImport("user32.dll")]
        public static extern bool SystemParametersInfo(int uiAction, int uiParam, ref bool pvParam, int fWinIni);
    }
}

namespace Galdalin.TorreZa.Word.UserInterface
{
    /// <summary>The Windows API call the floaties make to repaint at once; the user32 entry point.</summary>
    internal static class Win32API
    {
        [DllImport("user32.dll")]
        public static extern bool UpdateWindow(IntPtr hWnd);
    }
}
