/*
 * Shows a small topmost dialog during file extraction. The constructor stores the file count and
 * product code. StartBackgroundThread then runs the folder watch on the worker's thread. Progress
 * reports update label1, and completion hides the dialog and ends its message loop. The bar is a
 * marquee, so the percentage appears only as label text.
 */
namespace RunProgressBar
{
    using System;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Drawing;
    using System.Windows.Forms;

    public class Form1 : Form
    {
        private IContainer components = null;
        private ProgressBar progressBar1;
        internal BackgroundWorker backgroundWorker1;
        internal Label label1;
        private Label label2;
        internal int intFiles;
        internal string strProductCode;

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
            this.label2 = new Label();
            this.SuspendLayout();
            this.progressBar1.Location = new Point(0x25, 0x1b);
            this.progressBar1.Name = "progressBar1";
            this.progressBar1.Size = new Size(230, 0x12);
            this.progressBar1.Style = ProgressBarStyle.Marquee;
            this.progressBar1.TabIndex = 0;
            this.backgroundWorker1.WorkerReportsProgress = true;
            this.backgroundWorker1.DoWork += new DoWorkEventHandler(this.backgroundWorker1_DoWork);
            this.backgroundWorker1.RunWorkerCompleted += new RunWorkerCompletedEventHandler(this.backgroundWorker1_RunWorkerCompleted);
            this.backgroundWorker1.ProgressChanged += new ProgressChangedEventHandler(this.backgroundWorker1_ProgressChanged);
            this.label1.AutoSize = true;
            this.label1.Location = new Point(0x22, 0x36);
            this.label1.Name = "label1";
            this.label1.Size = new Size(0, 13);
            this.label1.TabIndex = 1;
            this.label2.AutoSize = true;
            this.label2.Location = new Point(0x22, 9);
            this.label2.Name = "label2";
            this.label2.Size = new Size(0x77, 13);
            this.label2.TabIndex = 2;
            this.label2.Text = "Extracting files for setup";
            base.AutoScaleDimensions = new SizeF(6f, 13f);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.CausesValidation = false;
            this.ClientSize = new Size(0x13f, 0x4c);
            this.ControlBox = false;
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.progressBar1);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.Location = new Point(0x118, 620);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "Form1";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.SizeGripStyle = SizeGripStyle.Hide;
            this.StartPosition = FormStartPosition.Manual;
            this.Text = "Windows Installer File Extraction";
            this.TopMost = true;
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        public Form1(int files, string productcode)
        {
            this.InitializeComponent();
            this.intFiles = files;
            this.strProductCode = productcode;
        }

        private void backgroundWorker1_DoWork(object sender, DoWorkEventArgs e)
        {
            Trace.WriteLine("in bw_DoWork()");
            DoWork t = new DoWork();
            t.WatchTempFolder(this, intFiles, strProductCode);
        }

        private void backgroundWorker1_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            // A report of zero or less blanks the label instead of showing "0%".
            if (e.ProgressPercentage > 0)
            {
                label1.Text = e.ProgressPercentage + "% of files extracted.";
            }
            else
            {
                label1.Text = "";
            }
        }

        private void backgroundWorker1_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            Trace.WriteLine("in bw_RunWorkerCompleted");
            this.Visible = false;
            // Ends the message loop started by Application.Run in Main, so the program exits once
            // watching stops.
            Application.ExitThread();
        }

        internal void StartBackgroundThread()
        {
            Trace.WriteLine("in StartBackgroundThread()");
            // RunWorkerAsync throws if the worker is already busy; the failure is only traced, and
            // the dialog stays open with no progress.
            try { backgroundWorker1.RunWorkerAsync(); }
            catch (Exception ex)
            {
                Trace.WriteLine("error starting background thread: " + ex.Message);
            }
        }
    }
}
