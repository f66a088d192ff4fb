using System.Runtime.InteropServices;

namespace CollapsiblePanel
{
    /// <summary>
    /// The Windows API call the collapsible panel makes to follow the system's menu settings (menu animation, menu
    /// underlines); declared nowhere in the tree. The user32 entry point and the SPI values of the Windows API.
    /// </summary>
    internal static class Win32API
    {
        public enum SPI
        {
            SPI_GETMENUANIMATION = 0x1002,
            SPI_GETMENUUNDERLINES = 0x100A
        }

        [DllImport("user32.dll")]
        public static extern bool SystemParametersInfo(int uiAction, int uiParam, ref bool pvParam, int fWinIni);
    }
}
