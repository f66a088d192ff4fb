using System;
using System.Windows.Forms;
using QuaneDor.UI;

namespace QuaneDor
{
    /// <summary>
    /// The Delete Binders Utility: opens the binder list; the grid layout and the deletion logs go beside the program.
    /// </summary>
    internal static class Program
    {
        /// <summary>Folder of the saved grid layout and the deletion logs.</summary>
        internal static string OutputPath { get { return Application.StartupPath; } }

        /// <summary>The user the deletions are logged and the binders locked for.</summary>
        internal static string LoggedInUserFullName { get { return Environment.UserName; } }

        [STAThread]
        private static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new DeleteBinders());
        }
    }
}
