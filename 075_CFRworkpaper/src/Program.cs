using System;
using System.Windows.Forms;

namespace CFRworkpaper
{
    /// <summary>
    /// Starts the single form on an STA thread, which Windows Forms dialogs such as the folder
    /// browser require.
    /// </summary>
    static class Program
    {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new FormCFRworkpaper());
        }
    }
}
