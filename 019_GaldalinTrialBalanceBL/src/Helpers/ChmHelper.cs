namespace Galdalin.TrialBalance.BL.Helpers
{
    using System;
    using System.IO;
    using System.Windows.Forms;
    using Galdalin.CommonLibrary.Tracing;
    using Galdalin.TrialBalance.Infrastructure;
    using UpgradeHelpers.WinAPI.PInvoke.SafeNative;

    /// <summary>
    ///     Wrapper class for Microsoft Html Help dlls HHA.DLL and HHCTRL.OCX.
    /// </summary>
    public static class ChmHelper
    {
        /// <summary>
        /// Holds the handle of the last help window opened through DisplayAndSaveEEMainHelpContext;
        /// zero after it is closed.
        /// </summary>
        private static int latestHWnd;

        /// <summary>
        /// Full path of the eemain.chm help file in the application folder.</summary>
        private static string EEMainChmPath
        {
            get { return Path.Combine(GlobalPaths.AppPath, "eemain.chm"); }
        }

        private static int LatestHWnd
        {
            get { return latestHWnd; }
            set { latestHWnd = value; }
        }

        #region HelpDisplayMethods
        /// <summary>
        /// Displays and saves the pop up help window - by eemain.chm
        /// </summary>
        public static void DisplayAndSaveEEMainHelpContext(IntPtr hwndCaller, int contextCode)
        {
            LatestHWnd = DisplayEEMainHelpContext(hwndCaller, contextCode);
        }

        /// <summary>
        /// Displays the pop up help window
        /// </summary>
        public static int DisplayEEMainHelpContext(IntPtr hwndCaller, int contextCode)
        {
            // The ">Second" suffix asks HTML Help to open the file in the window type named
            // Second.
            return DisplayHelpContext(hwndCaller.ToInt32(), contextCode, EEMainChmPath + ">Second");
        }

        private static int DisplayHelpContext(int hwndCaller, int contextCode, string path)
        {
            int result;
            using (new FunctionTimer(contextCode.ToString()))
            {
                // Command 15 is HH_HELP_CONTEXT, so contextCode must be a numeric topic ID mapped
                // in the help file.
                result = hhctrl.HtmlHelp(hwndCaller, ref path, 15, contextCode);
            }

            return result;
        }

        /// <summary>
        /// Generically displays the help file, based upon the currently active control - its helpcontext value.
        /// We need the app to be awke so that GetFocus() gets the activer control in the appliaction.
        /// </summary>
        public static void DisplayEEMainHelpTopic()
        {
            // The focused control's handle is passed so HTML Help can look up that control's help
            // context; with no focus this is zero.
            var windowHandle = user32.GetFocus();
            var path = Path.Combine(GlobalPaths.AppPath, "eemain.chm");

            // Command 0 is HH_DISPLAY_TOPIC, which opens the file at its default topic.
            hhctrl.HtmlHelp(windowHandle, ref path, 0, 0);
        }
        #endregion

        #region HelpCloseMethods
        /// <summary>
        /// Closes the instantiated help window globally
        /// </summary>
        public static void CloseSavedHelpWindow(IntPtr parentWindowHandle)
        {
            var hwndHelp = LatestHWnd;
            // The handle goes by ref so that a closed window leaves zero in the saved field.
            CloseHelpWindow(parentWindowHandle, ref hwndHelp);
            LatestHWnd = hwndHelp;
        }

        /// <summary>
        /// Closes the instantiated help window.
        /// </summary>
        public static void CloseHelpWindow(IntPtr parentWindowHandle, ref int hwndHelp)
        {
            // Nothing is closed when the handle is zero or no longer names a window.
            if (user32.IsWindow(hwndHelp) != 0)
            {
                var path = string.Empty;
                // Command 18 is HH_CLOSE_ALL, which closes every HTML Help window of this process,
                // not only hwndHelp.
                hhctrl.HtmlHelp(parentWindowHandle.ToInt32(), ref path, 18, 0);
                hwndHelp = 0;
                GlobalFunctions.Delay(DateTime.FromOADate(1)); // necessary to get the Help window to close, or off screen at least -- 
                // otherwise window only closes when it gets focus.
            }
        }
        #endregion
    }
}
