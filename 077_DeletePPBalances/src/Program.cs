using System;
using System.Windows.Forms;

namespace DeletePPBalances
{
    static class Program
    {
        /// <summary>
        /// Windows Forms controls and dialogs need a single-threaded apartment on this thread.
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.Run(new FormDeletePPBalances());
        }
    }
}
