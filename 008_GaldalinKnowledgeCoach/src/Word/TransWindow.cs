/*
 * Small tool window that hosts a progress bar and cannot be closed by the user. Once the native
 * window exists, the close button is greyed through WindowsHelper. The Closing handler cancels
 * every close until code sets CloseWindow to true, so callers must set that flag before calling
 * Close.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Interop;
using System.ComponentModel;
using Galdalin.CommonLibrary.Tracing;

namespace Galdalin.KnowledgeCoach.Word
{
    public class TransWindow : Window
    {
        /// <summary>
        /// Progress bar
        /// </summary>
        public ProgressBar ProgressBar
        {
            get
            {
                // Forwards to the bar inside the hosted control that is set as Content in the
                // constructor.
                return con.prgBarControl;
            }
            set
            {
                con.prgBarControl = value;
            }
        }

        /// <summary>
        /// To ensure window doesn't get closed.
        /// </summary>
        public bool CloseWindow
        {
            get;
            set;
        }

        UserControl2 con = new UserControl2();
        public TransWindow()
        {
            try
            {
                InitializeComponent();

                this.Content = con;
                this.Closing += new CancelEventHandler(TransWindow_Closing);
                this.CloseWindow = false;
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        /// <summary>
        /// Ensure Close doesn't get triggered.
        /// </summary>
        /// <param name="sender">Object that triggers the event.</param>
        /// <param name="e">Event argument received.</param>
        void TransWindow_Closing(object sender, CancelEventArgs e)
        {
            try
            {
                // Cancelling here also stops Close calls made from code, not only closes started
                // by the user.
                if (this.CloseWindow == false)
                    e.Cancel = true;
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        void InitializeComponent()
        {
            try
            {
                this.Title = "Prosystem fx Knowledge Coach";
                this.Height = 150;
                this.Width = 300;
                this.WindowStartupLocation = WindowStartupLocation.CenterScreen;
                this.ShowInTaskbar = false;
                this.WindowStyle = WindowStyle.ToolWindow;
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        protected override void OnSourceInitialized(EventArgs e)
        {
            // Runs after the native window handle is created, which DisableCloseButton needs in
            // order to find the HwndSource it hooks.
            try
            {
                 //Disable close button
                WindowsHelper.DisableCloseButton(this);
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }
    }
}
