/*
 * Reads a file count and a product code from the command line, builds the progress dialog, starts
 * its worker and runs the dialog until the worker completes.
 */
namespace RunProgressBar
{
    using System;
    using System.Diagnostics;
    using System.Windows.Forms;

    internal static class Program
    {
        [STAThread]
        private static void Main(string[] args)
        {
            try
            {
                // Fewer than two arguments ends the process with exit code 1.
                if (args.Length < 2)
                {
                    Trace.WriteLine("no arguments supplied, need two: numfiles productcode");
                    Environment.Exit(1);
                }
                // A non-numeric count throws here; the catch below traces it, and the process ends
                // without showing the dialog.
                int files = Convert.ToInt32(args[0]);
                string productcode = args[1];

                Trace.WriteLine("numfiles: " + files.ToString());
                Trace.WriteLine("productcode: " + productcode);

                Process p = Process.GetCurrentProcess();
                Application.EnableVisualStyles();
                Application.SetCompatibleTextRenderingDefault(false);
                Form1 f = new Form1(files, productcode);
                // The worker starts before the message loop runs; its progress and completion
                // events are handled once Application.Run is pumping messages.
                f.StartBackgroundThread();
                Application.Run(f);
            }
            catch (Exception e)
            {
                Trace.WriteLine("error in Main(): " + e.Message);
            }
        }
    }
}
