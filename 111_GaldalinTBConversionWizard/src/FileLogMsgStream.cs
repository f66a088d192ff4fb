/*
 * Wraps the base file log stream so that a failed open or write does not end the conversion at
 * once. While the base call returns false, the user is asked to close the log file and can retry
 * with OK. Cancel stops the loop and passes false back to the caller.
 */
namespace Galdalin.TB.Conversion.Wizard
{
    using System.Windows.Forms;

    using PostSharp.Patterns.Diagnostics;
    using PostSharp.Patterns.Diagnostics.Backends.CategoryBased;

    /// <summary>
    /// File log message stream
    /// </summary>
    internal class FileLogMsgStream : FileLogStream
    {
        [Log]
        public FileLogMsgStream(string _filename)
        : base(_filename)
        {
        }

        public override bool Open()
        {
            bool retval;
            // Each pass retries base.Open; only a true result or Cancel ends the loop.
            do
            {
                retval = base.Open();
                if (!retval && MessageBox.Show("Please close the Trial Balance " +
                    "Conversion Log file for the conversion process to continue.",
                    Application.ProductName,
                    MessageBoxButtons.OKCancel)
                    == DialogResult.Cancel)
                    break;
            }
            while (!retval);
            return retval;
        }

        public override bool Close()
        {
            return base.Close();
        }

        public override bool WriteLine(string _line)
        {
            bool retval;
            // The same line is handed to base.WriteLine on every retry, so a failed write is
            // repeated rather than skipped.
            do
            {
                retval = base.WriteLine(_line);
                if (!retval && MessageBox.Show("Please close the Trial Balance " +
                    "Conversion Log file for the conversion process to continue.",
                    Application.ProductName,
                    MessageBoxButtons.OKCancel)
                    == DialogResult.Cancel)
                    break;
            }
            while (!retval);
            return retval;
        }
    }
}
