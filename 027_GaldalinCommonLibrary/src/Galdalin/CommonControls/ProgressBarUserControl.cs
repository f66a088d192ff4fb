/*
 * Wraps a single docked WinForms ProgressBar and exposes methods to set its range, move its value
 * and make it visible. Each public method checks InvokeRequired and, off the UI thread, calls
 * itself again through Invoke with the same arguments, so the ProgressBar properties are only set
 * on the owning thread.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Galdalin.CommonLibrary.Tracing;

namespace Galdalin.CommonControls {
    public class ProgressBarUserControl : UserControl {
        private IContainer components;
        private ProgressBar ctlProgressBar;

        internal delegate void EventInitializeProgressStatus(int iMinProgressRange, int iMaxProgressRange, int iDefaultProgress);

        internal delegate void EventUpdataProgressStatus(int iProgressValue);

        internal delegate void DelegateShowControl();

        public ProgressBarUserControl() {
            using (new FunctionTimer(5)) {
                InitializeComponent();
            }
        }

        private void ProgressBar_Load(object sender, System.EventArgs e) {
            using (new FunctionTimer(5)) {
            }
        }

        #region Other Public Methods

        /// <summary>
        /// Update Progress Bar status.
        /// </summary>
        /// <param name="iProgressValue"></param>
        [FunctionTimer]
        public void UpdateProgressStatus(int iProgressValue) {
            if (InvokeRequired) {
                Invoke(new EventUpdataProgressStatus(UpdateProgressStatus), new object[] {iProgressValue});
            }
            else if (ctlProgressBar.Value < ctlProgressBar.Maximum) {
                ctlProgressBar.Value = iProgressValue;
            }
        }

        [FunctionTimer]
        public void ResetProgressStatus(int iMinProgressRange, int iMaxProgressRange, int iDefaultProgress) {
            if (InvokeRequired) {
                Invoke(new EventInitializeProgressStatus(ResetProgressStatus),
                       new object[] {iMinProgressRange, iMaxProgressRange, iDefaultProgress});
            }
            else {
                // Minimum and Maximum are set before Value so the default is checked against the
                // new range rather than the old one.
                ctlProgressBar.Minimum = iMinProgressRange;
                ctlProgressBar.Maximum = iMaxProgressRange;
                ctlProgressBar.Value = iDefaultProgress;
            }
        }


        [FunctionTimer]
        public void ShowControl() {
            if (InvokeRequired) {
                Invoke(new DelegateShowControl(ShowControl));
            }
            else {
                Visible = true;
            }
        }

        #endregion

        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent() {
            this.ctlProgressBar = new ProgressBar();
            this.SuspendLayout();
            // 
            // ctlProgressBar
            // 
            this.ctlProgressBar.Dock = DockStyle.Fill;
            this.ctlProgressBar.Location = new Point(0, 0);
            this.ctlProgressBar.Name = "ctlProgressBar";
            this.ctlProgressBar.Size = new Size(366, 28);
            this.ctlProgressBar.TabIndex = 0;
            // 
            // ProgressBar
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.ctlProgressBar);
            this.Name = "ProgressBar";
            this.Size = new Size(366, 28);
            this.Load += new System.EventHandler(this.ProgressBar_Load);
            this.ResumeLayout(false);
        }
    }
}
