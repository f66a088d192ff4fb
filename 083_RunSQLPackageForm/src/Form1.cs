namespace RunSQLPackage_Form
{
    using System;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Drawing;
    using System.Windows.Forms;

    /// <summary>
    /// Progress window for UI level 5 and above, laid out like the installer's extraction window
    /// (RunProgressBar): a marquee runs while DoWork publishes the dacpac on a background worker, and
    /// the window hides and ends the message loop once the publish returns.
    /// </summary>
    public class Form1 : Form
    {
        private IContainer components = null;
        private ProgressBar progressBar1;
        internal BackgroundWorker backgroundWorker1;
        private Label label1;
        internal string strLocation;
        internal string strDacPac;
        internal string strSqlServer;
        internal string strTargetDB;

        public Form1(string location, string dacpac, string sqlserver, string targetdb)
        {
            this.InitializeComponent();
            this.strLocation = location;
            this.strDacPac = dacpac;
            this.strSqlServer = sqlserver;
            this.strTargetDB = targetdb;
            this.label1.Text = "Upgrading database " + targetdb;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.progressBar1 = new ProgressBar();
            this.backgroundWorker1 = new BackgroundWorker();
            this.label1 = new Label();
            this.SuspendLayout();
            this.progressBar1.Location = new Point(0x25, 0x1b);
            this.progressBar1.Name = "progressBar1";
            this.progressBar1.Size = new Size(230, 0x12);
            this.progressBar1.Style = ProgressBarStyle.Marquee;
            this.progressBar1.TabIndex = 0;
            this.backgroundWorker1.DoWork += new DoWorkEventHandler(this.backgroundWorker1_DoWork);
            this.backgroundWorker1.RunWorkerCompleted += new RunWorkerCompletedEventHandler(this.backgroundWorker1_RunWorkerCompleted);
            this.label1.AutoSize = true;
            this.label1.Location = new Point(0x22, 9);
            this.label1.Name = "label1";
            this.label1.TabIndex = 1;
            base.AutoScaleDimensions = new SizeF(6f, 13f);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.CausesValidation = false;
            this.ClientSize = new Size(0x13f, 0x4c);
            this.ControlBox = false;
            this.Controls.Add(this.label1);
            this.Controls.Add(this.progressBar1);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "Form1";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Database Upgrade";
            this.TopMost = true;
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        /// <summary>
        /// Runs on a thread-pool thread, so it must not touch label1 or progressBar1. An exception
        /// thrown here is caught by BackgroundWorker and handed to RunWorkerCompleted as e.Error.
        /// That handler does not read e.Error, so the window closes whether the publish succeeds or
        /// fails.
        /// </summary>
        private void backgroundWorker1_DoWork(object sender, DoWorkEventArgs e)
        {
            Trace.WriteLine("in bw_DoWork()");
            DoWork dw = new DoWork();
            dw.RunExeWithParameters(strLocation, strDacPac, strSqlServer, strTargetDB);
        }

        /// <summary>
        /// Raised on the UI thread when the worker was started from it. ExitThread ends the message
        /// loop running on that thread.
        /// </summary>
        private void backgroundWorker1_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            Trace.WriteLine("in bw_RunWorkerCompleted");
            this.Visible = false;
            Application.ExitThread();
        }

        internal void StartBackgroundThread()
        {
            Trace.WriteLine("in StartBackgroundThread()");
            // RunWorkerAsync throws InvalidOperationException if the worker is already busy. Here
            // that is only traced.
            try { backgroundWorker1.RunWorkerAsync(); }
            catch (Exception ex)
            {
                Trace.WriteLine("error starting background thread: " + ex.Message);
            }
        }
    }
}
