/*
 * Provides a small fixed-size progress window that the user cannot close. The Closing handler
 * cancels every close until CloseWindow is true, and once the native window exists, a message hook
 * greys out the Close item of its system menu each time the window is shown. Callers reach the
 * progress bar inside the hosted user control through the ProgressBar property, and set
 * CloseWindow to true before calling Close to dismiss the window.
 */
namespace Galdalin.KnowledgeCoach.Word
{
    using System;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Interop;
    using System.ComponentModel;
    using Galdalin.CommonLibrary.Tracing;

    public class TransWindow : Window
    {
        #region Constructor
        /// <summary>
        /// Created by the field initializer before the constructor body runs, so it exists when it
        /// is assigned as Content.
        /// </summary>
        private UserControl2 con = new UserControl2();
        public TransWindow()
        {
            try
            {                
                this.InitializeComponent();
                this.Content = con;
                this.Closing += new System.ComponentModel.CancelEventHandler(TransWindow_Closing);
                // Starts false, so every close is refused until the owner sets it to true.
                this.CloseWindow = false;
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        /// <summary>
        /// Cancels the close while CloseWindow is false; this applies to a user close and a
        /// programmatic Close alike.
        /// </summary>
        void TransWindow_Closing(object sender, CancelEventArgs e)
        {
            try
            {
                if (this.CloseWindow == false)
                {
                    e.Cancel = true;
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        #region Members
        /// <summary>
        /// Exposes the progress bar of the hosted control so callers can update it directly.
        /// </summary>
        public ProgressBar ProgressBar
        {
            get { return this.con.prgBarControl; }
            set { this.con.prgBarControl = value; }
        }

        public bool CloseWindow
        {
            get;
            set;
        }
        
        #endregion
        private void InitializeComponent()
        {
            try
            {
                this.Title = "Syvalor fx Knowledge Coach";
                this.Height = 150;
                this.Width = 300;
                this.WindowStartupLocation = System.Windows.WindowStartupLocation.CenterScreen;
                this.ShowInTaskbar = false;                
                this.WindowStyle = System.Windows.WindowStyle.ToolWindow;
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        /// <summary>
        /// Runs once the window's HwndSource exists, which DisableCloseButton needs before it can
        /// attach its hook.
        /// </summary>
        protected override void OnSourceInitialized(EventArgs e)
        {
            try
            {                
                WindowsHelper.DisableCloseButton(this);
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }
        #endregion
    }

    /// <summary>
    /// Uses the user32 system-menu functions to grey out a WPF window's Close command.
    /// </summary>
    public static class WindowsHelper
    {
        const UInt32 MF_BYCOMMAND = 0x00000000;
        const UInt32 MF_GRAYED = 0x00000001;
        const UInt32 MF_ENABLED = 0x00000000;
        const UInt32 SC_CLOSE = 0xF060;
        const int WM_SHOWWINDOW = 0x00000018;
        const int WM_CLOSE = 0x10;

        [System.Runtime.InteropServices.DllImport("user32.dll")]
        private static extern IntPtr GetSystemMenu(IntPtr hWnd, bool bRevert);
        [System.Runtime.InteropServices.DllImport("user32.dll")]
        private static extern bool EnableMenuItem(IntPtr hMenu, UInt32 uIDEnableItem, UInt32 uEnable);

        /// <summary>
        /// Called for every message of the window. On WM_SHOWWINDOW it greys SC_CLOSE, so the
        /// setting is reapplied each time the window is shown. It leaves handled unchanged and
        /// returns zero, so normal processing continues.
        /// </summary>
        private static IntPtr hwndSourceHook(IntPtr hwnd, int msg, IntPtr wParam, IntPtr lParam, ref bool handled)
        {
            if (msg == WM_SHOWWINDOW)
            {
                 IntPtr ptrMenu = GetSystemMenu(hwnd, false);

                if (ptrMenu != IntPtr.Zero)
                {
                    EnableMenuItem(ptrMenu, SC_CLOSE, MF_GRAYED);
                }
            }

            return IntPtr.Zero;
        }

        public static void DisableCloseButton(Window window)
        {
            WindowInteropHelper wih = new WindowInteropHelper(window);
            var h = wih.Handle;
            // If the window has no HwndSource yet, no hook is added and the close button stays
            // enabled.
            HwndSource src = PresentationSource.FromVisual(window) as HwndSource;
            if (src != null)
            {
                src.AddHook(new HwndSourceHook(hwndSourceHook));
            }  
        }       
    }
}
