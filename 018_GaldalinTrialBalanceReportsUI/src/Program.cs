/*
 * Starts the Windows Forms app: reads five positional command-line arguments, converts the fourth
 * and fifth to numbers, and opens the report window with them.
 */
using PostSharp;
using System;
using System.Windows.Forms;

namespace Galdalin.TrialBalance.Reports.UI {
    internal static class Program {
        /// <summary>
        ///  The main entry point for the application.
        /// </summary>
        [STAThread]
        private static void Main(string[] args) {
            // With fewer than five arguments, a message box shows and the app exits; extra
            // arguments are ignored.
            if (args.Length < 5) {
                MessageBox.Show("No binder id provided.", "Northwind Audit Suite", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return;
            }

            string bindings = args[0];
            string teamServerCabinet = args[1];
            string rptTableViewerRow = args[2];
            // Non-numeric or out-of-range text throws here, e.g. a user id of 40000 exceeds
            // Int16's 32767 maximum.
            int firmID = Convert.ToInt32(args[3]);
            short userID = Convert.ToInt16(args[4]);

            // Rendering settings must be set before Application.Run creates the first form.
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new ReportMain(bindings, teamServerCabinet, rptTableViewerRow, firmID, userID));
        }
    }
}
