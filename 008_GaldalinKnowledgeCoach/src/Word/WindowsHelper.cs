/*
 * Greys out the Close item of a WPF window's system menu, which also disables its title-bar close
 * button. DisableCloseButton adds a message hook to the window's HwndSource, and the hook
 * reapplies the greying each time the window receives WM_SHOWWINDOW.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Interop;

namespace Galdalin.KnowledgeCoach.Word
{
    /// <summary>
    /// Helper to disable close button in a window
    /// </summary>
    public static class WindowsHelper
    {
        private const uint MF_BYCOMMAND = 0x00000000;
        private const uint MF_GRAYED = 0x00000001;
        private const uint MF_ENABLED = 0x00000000;
        private const uint SC_CLOSE = 0x0000F060;
        private const int WM_SHOWWINDOW = 24;
        private const int WM_CLOSE = 16;


        [DllImport("user32.dll", CallingConvention = CallingConvention.Winapi)]
        private static extern IntPtr GetSystemMenu(IntPtr hWnd, bool bRevert);

        [DllImport("user32.dll", CallingConvention = CallingConvention.Winapi)]
        private static extern bool EnableMenuItem(IntPtr hMenu, uint uIDEnableItem, uint uEnable);



        static IntPtr hwndSourceHook(IntPtr hwnd, int msg, IntPtr wParam, IntPtr lParam,
        ref bool handled)
        {



            switch (msg)
            {
                case WM_SHOWWINDOW:
                            IntPtr hMenu = GetSystemMenu(hwnd, false);
                            if (hMenu != IntPtr.Zero)
                            {
                                // MF_BYCOMMAND is zero, so MF_GRAYED alone makes SC_CLOSE be read
                                // as a command identifier rather than a menu position.
                                EnableMenuItem(hMenu, SC_CLOSE, MF_GRAYED);
                            }
                    break;
                default:
                    break;
            }

            // handled stays false, so WPF still processes every message normally.
            return IntPtr.Zero;
        }

        public static void DisableCloseButton(Window window)
        {
            // Get the window handle 
            var wndHelper = new WindowInteropHelper(window);
            IntPtr hWnd = wndHelper.Handle;

            // Get an HWND hook so we can receive window messages.
            var hwndSource = PresentationSource.FromVisual(window) as HwndSource;
            // Before the window has a native source, as in a constructor, the lookup yields null
            // and no hook is added; TransWindow calls this from OnSourceInitialized.
            if (hwndSource != null)
            {
                hwndSource.AddHook(new HwndSourceHook(hwndSourceHook));
            }
        }


    }
}
