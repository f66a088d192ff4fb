using System;
using System.Linq;
using System.Windows.Forms;

namespace VSTOCleaner
{
    /// <summary>
    /// Reads the command line, then runs the form on the STA thread that Windows Forms requires.
    /// </summary>
    static class Program
    {
        #region "Program entry"

        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            // Variable to hold the silent switch from a calling batch.
            // This can be left as blank when manually double-clicking the VSTOCleaner.exe
            // to run it as it was built for a silent mode and non-silent mode.

            foreach (string arg in args)
            {
                // Only an exact, lower-case "-s" turns silent mode on. Any other argument is
                // ignored, and repeating "-s" has no further effect.
                if (arg == "-s")
                {
                    // Set the silent switch variable (this will process the switch and set the clean window to not be displayed)
                    ClassSilent.IsSilent = true;
                }
            }

            // These two calls must come before the first form is created.
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new FormVSTOCleaner());
        }
        
        #endregion
    }
}
