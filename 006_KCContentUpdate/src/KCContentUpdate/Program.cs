using KCContentUpdate.Properties;
using System;
using System.Windows.Forms;

namespace KCContentUpdate
{
    static class Program
    {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main()
        {
            // Visual styles must be enabled before any window is created, which is why this runs
            // ahead of Application.Run.
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            // The message loop runs until this form closes, and then the process exits.
            Application.Run(new frmMainNew());
        }
    }
}
