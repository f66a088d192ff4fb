/*
 * Entry point that allows one running wizard per machine by claiming a named system-wide mutex. If
 * this process created the mutex, it starts the wizard form and blocks in the message loop until
 * the form closes. Otherwise a localized "already running" error is shown and the process exits.
 * Exceptions are sent to the trace, and the mutex handle is closed on every path.
 */
namespace Galdalin.TB.Conversion.Wizard
{
    using System;
    using System.Threading;
    using System.Windows.Forms;

    using Galdalin.CommonLibrary.Tracing;
    using Galdalin.TB.Conversion.Wizard.Properties;
    using PostSharp.Patterns.Diagnostics;
    using PostSharp.Patterns.Diagnostics.Backends.CategoryBased;

    /// <summary>
    /// Program class
    /// </summary>
    internal static class Program
    {
        /// <summary>
        /// Unique system wide mutex to ensure only one TBCW runs at a time
        /// </summary>
        private const string MutexName = "{7B46B6FD-ED0C-43ff-9ECC-10C9FFA4BB38}";

        [Log]
        [STAThread]
        private static void Main()
        {
            Mutex mMutex = null;
            try
            {
                var initiallyOwned = false;
                // Because ownership is requested, the out value is true only when this call
                // created the named mutex; it is false when the name already exists.
                mMutex = new Mutex(true, MutexName, out initiallyOwned);

                if (initiallyOwned)
                {
                    // These settings must come before the first window is created, which is why
                    // they precede Application.Run.
                    Application.EnableVisualStyles();
                    Application.SetCompatibleTextRenderingDefault(false);
                    Application.Run(new TBConversionWizard());
                }
                else
                {
                    var errMsg = Resources.ResourceManager.GetString("STR_ERR_APP_ALREADY_RUNNING");
                    var caption = Resources.ResourceManager.GetString("STR_CAPTION");
                    MessageBox.Show
                        (errMsg, caption, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
            catch (Exception e)
            {
                // Exceptions are traced instead of rethrown, so the process still ends normally.
                GaldalinTrace.WriteException(e);
            }
            finally
            {
                try
                {
                    // ApplicationException from closing the mutex is caught, and only its message
                    // is traced.
                    mMutex.Close();
                }
                catch (ApplicationException ae)
                {
                    GaldalinTrace.WriteLine(ae.Message);
                }
            }
        }
    }
}
