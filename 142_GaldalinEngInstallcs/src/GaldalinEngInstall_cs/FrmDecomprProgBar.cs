/*
 * Uncompresses files and folders with the Windows compact tool, either behind a small progress
 * dialog or silently, and logs each outcome to the installer session and a text log. session,
 * location, the two lists and _event must be set before StartBackgroundWorker is called. The
 * DoWork handler then runs on a worker thread, reports progress that the form shows in its bar and
 * label, and appends the collected log to location. On completion the form hides, signals _event
 * so a waiting thread can continue, and ends the message loop of the thread running the form.
 */
using Microsoft.Deployment.WindowsInstaller;
using System;
using System.Collections;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Windows.Forms;

namespace GaldalinEngInstall_cs
{
    public class FrmDecomprProgBar : Form
    {
        /// <summary>
        /// Used only to pass to DecompressFile, which writes to its log and needs it non-null.
        /// </summary>
        internal Session session = null;
        /// <summary>
        /// Must be non-null before the worker completes; it is set once to release whoever waits
        /// for the decompression to finish.
        /// </summary>
        internal AutoResetEvent _event = null;
        /// <summary>
        /// Path of an existing log file; when no file exists there, the collected log is not
        /// written anywhere.
        /// </summary>
        internal string location = null;

        /// <summary>
        /// Files count toward the progress bar; folders are processed after them with no progress
        /// updates.
        /// </summary>
        internal ArrayList arrlstFiles = new ArrayList();
        internal ArrayList arrlstFolders = new ArrayList();

        /// <summary>
        /// Filled on the worker thread and written once at the end of the run.
        /// </summary>
        StringBuilder log = new StringBuilder();

        private System.ComponentModel.IContainer components = null;
        private Label lblDecompr;
        private ProgressBar progressBar1;
        internal BackgroundWorker backgroundWorker1;


        public FrmDecomprProgBar()
        {
            InitializeComponent();
        }


        /// <summary>
        /// Progress is reported before each file from the count already done. With 4 files the bar
        /// shows 0, 0, 25, 50 and 75, and the folders add no further updates. Each item's result
        /// from DecompressFile, either a message line or the text ERROR, is appended to the log.
        /// </summary>
        private void backgroundWorker1_DoWork(object sender, System.ComponentModel.DoWorkEventArgs e) 
        {
            DoWork dw = new DoWork();
            int progressCount = 0;
            int tot = arrlstFiles.Count;
            log.Append(Environment.NewLine + "Decompression started: " + DateTime.Now.ToString());
            backgroundWorker1.ReportProgress(progressCount);
            foreach (string file in arrlstFiles)
            {
                log.Append(dw.DecompressFile(session, file));
                double percentProgress = ((double)progressCount / tot) * (double)100;
                backgroundWorker1.ReportProgress((int)percentProgress);
                progressCount++;
            }
            foreach (string folder in arrlstFolders)
            {
                log.Append(dw.DecompressFile(session, folder));
            }
            log.Append(Environment.NewLine + "Decompression ended: " + DateTime.Now.ToString());
            // An exception escaping here or from DecompressFile ends this handler, and the
            // BackgroundWorker passes it to RunWorkerCompleted through e.Error.
            this.AppendLog(location, log.ToString());
        }

        /// <summary>
        /// Runs through the synchronization context captured by RunWorkerAsync; under a WinForms
        /// message loop that is the form's thread, so the controls can be set directly.
        /// </summary>
        private void backgroundWorker1_ProgressChanged(object sender, System.ComponentModel.ProgressChangedEventArgs e)
        {
            progressBar1.Value = e.ProgressPercentage;
            lblDecompr.Text = e.ProgressPercentage.ToString() + " % complete";
        }

        /// <summary>
        /// Runs whether the work succeeded or threw. e.Error is not inspected, so the waiting
        /// thread is released either way.
        /// </summary>
        private void backgroundWorker1_RunWorkerCompleted(object sender, System.ComponentModel.RunWorkerCompletedEventArgs e) 
        {
            this.Visible = false;
            _event.Set();
            Application.ExitThread();
        }

        /// <summary>
        /// A second call while the worker is still busy throws InvalidOperationException, which is
        /// only traced.
        /// </summary>
        internal void StartBackgroundWorker()
        {
            try
            {
                backgroundWorker1.RunWorkerAsync();
            }
            catch (Exception ex)
            {
                Trace.WriteLine("error starting background thread: " + ex.Message);
            }
        }


        /// <summary>
        /// Appends only to a file that already exists. The writer is opened outside the try, so an
        /// error opening it reaches DoWork.
        /// </summary>
        private void AppendLog(string location, string logtext) 
        {
            if (File.Exists(location))
            {
                StreamWriter sw = new StreamWriter(location, true);
                try
                {
                    sw.WriteLine(logtext);
                    sw.Close();
                }
                catch (Exception ex)
                {
                    Trace.WriteLine("error writing to log: " + ex.Message);
                }
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        private void InitializeComponent()
        {
            this.lblDecompr = new System.Windows.Forms.Label();
            this.progressBar1 = new System.Windows.Forms.ProgressBar();
            this.backgroundWorker1 = new System.ComponentModel.BackgroundWorker();
            this.SuspendLayout();
            // 
            // lblDecompr
            // 
            this.lblDecompr.AutoSize = true;
            this.lblDecompr.Location = new System.Drawing.Point(41, 9);
            this.lblDecompr.Name = "lblDecompr";
            this.lblDecompr.Size = new System.Drawing.Size(141, 13);
            this.lblDecompr.TabIndex = 0;
            this.lblDecompr.Text = "Decompressing databases...";
            // 
            // progressBar1
            // 
            this.progressBar1.Location = new System.Drawing.Point(44, 36);
            this.progressBar1.Name = "progressBar1";
            this.progressBar1.Size = new System.Drawing.Size(218, 23);
            this.progressBar1.TabIndex = 1;
            // 
            // backgroundWorker1
            // 
            this.backgroundWorker1.WorkerReportsProgress = true;
            this.backgroundWorker1.DoWork += new System.ComponentModel.DoWorkEventHandler(this.backgroundWorker1_DoWork);
            this.backgroundWorker1.ProgressChanged += new System.ComponentModel.ProgressChangedEventHandler(this.backgroundWorker1_ProgressChanged);
            this.backgroundWorker1.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.backgroundWorker1_RunWorkerCompleted);
            // 
            // FrmDecomprProgBar
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CausesValidation = false;
            this.ClientSize = new System.Drawing.Size(309, 71);
            this.ControlBox = false;
            this.Controls.Add(this.progressBar1);
            this.Controls.Add(this.lblDecompr);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Location = new System.Drawing.Point(280, 620);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FrmDecomprProgBar";
            this.ShowInTaskbar = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Engagement Database Decompression";
            this.TopMost = true;
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
    }


    /// <summary>
    /// Holds no per-instance state; the two static prefixes tag the lines this class writes to the
    /// installer log.
    /// </summary>
    class DoWork
    {
        static string debuginfomethodmsg = "--GaldalinLog->>information: ";
        static string debugerrormsg = "--GaldalinLog->>error in CA method: ";

        /// <summary>
        /// Silent counterpart of the form's worker: it handles files first, then folders, with no
        /// progress reporting. On an exception it traces the message and returns an empty string.
        /// </summary>
        internal string CallDecompressFileSilent(ArrayList files, ArrayList folders, Session s)
        {

            StringBuilder log = new StringBuilder();
            log.Append(Environment.NewLine + "Decompression started: " + DateTime.Now.ToString());
            try
            {


                foreach (string file in files)
                {
                    log.Append(DecompressFile(s, file));
                }
                foreach (string folder in folders)
                {
                    log.Append(DecompressFile(s, folder));
                }
                log.Append(Environment.NewLine + "Decompression ended: " + DateTime.Now.ToString());

                return log.ToString();
            }
            catch (Exception ex)
            {
                Trace.WriteLine("error in CallDecompressFileSilent(): " + ex.Message);
                log.Append("error in CallDecompressFileSilent(): " + ex.Message);
                return "";
            }
        }

        /// <summary>
        /// Runs compact with /U on one path from the system directory, hidden and with output
        /// redirected, and blocks until it exits. Exit code 0 returns a success line. Any other
        /// exit code or any exception is logged to the session and returns the literal ERROR.
        /// </summary>
        internal string DecompressFile(Session session, string file)
        {
            string log = "";
            try
            {

                System.Diagnostics.ProcessStartInfo psInfo = new System.Diagnostics.ProcessStartInfo("compact.exe");
                psInfo.WorkingDirectory = Environment.SystemDirectory;
                psInfo.CreateNoWindow = true;
                psInfo.RedirectStandardOutput = true;
                psInfo.UseShellExecute = false;
                psInfo.WindowStyle = System.Diagnostics.ProcessWindowStyle.Hidden;
                psInfo.ErrorDialog = true;
                // The quotes keep paths with spaces whole: for C:\Data\a b.mdf the arguments
                // become /U "C:\Data\a b.mdf".
                psInfo.Arguments = "/U \"" + file + "\"";

                Trace.WriteLine("psInfo.Arguments: " + psInfo.Arguments);

                System.Diagnostics.Process process = System.Diagnostics.Process.Start(psInfo);
                // Waits with no timeout, so the calling thread stays blocked until compact exits.
                process.WaitForExit();

                if (process.ExitCode == 0)
                {
                    session.Log(debuginfomethodmsg + "Successfully decompressed " + file);
                    log = Environment.NewLine + "Successfully decompressed " + file;
                    return log;
                }
                else
                {
                    session.Log(debugerrormsg + "A problem was found decompressing " + file);
                    log = Environment.NewLine + "A problem was found decompressing " + file;
                    return "ERROR";
                }

            }
            catch (Exception ex)
            {
                Trace.WriteLine(debugerrormsg + MethodInfo.GetCurrentMethod().Name + ex.Message);
                session.Log(debugerrormsg + MethodInfo.GetCurrentMethod().Name + " Message: " + ex.Message);
                log = log + debugerrormsg + MethodInfo.GetCurrentMethod().Name + " Message: " + ex.Message + Environment.NewLine;
                Trace.WriteLine("error error: " + ex.Message);
                return "ERROR";
            }
        }
    }
}
