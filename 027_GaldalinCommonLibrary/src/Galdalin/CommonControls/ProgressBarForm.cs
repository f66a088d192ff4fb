/*
 * Shows a small fixed tool window with no control box that wraps one ProgressBarUserControl and
 * closes itself when progress reaches the stored maximum. Callers on any thread call
 * ResetProgressStatus first to set the range and remembered maximum, then ShowForm, then
 * UpdateProgressStatus as work advances. Each public method re-enters itself through Invoke when
 * called off the UI thread, so the form and control are only touched on the thread that owns them.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Galdalin.CommonLibrary.Tracing;

namespace Galdalin.CommonControls {
    public class ProgressBarForm : Form {
        private int mp;
        private IContainer components;
        private ProgressBarUserControl progressBarControl1;

        public int MaxProgressRange {
            get {
                return mp;
            }
            set {
                mp = value;
            }
        }

        internal delegate void DelegateUpdateProgressStatus(int iProgressValue);

        internal delegate void DelegateResetProgressStatus(int iMinProgressRange,
                                                           int iMaxProgressRange,
                                                           int iDefaultProgress);

        internal delegate void DelegateShowForm();

        public ProgressBarForm() {
            InitializeComponent ();
        }

        private void ProgressBarForm_Load(object sender, System.EventArgs e) {}

        /// <summary>
        /// Update Progress Bar status.
        /// </summary>
        /// <param name="iProgressValue"></param>
        [FunctionTimer]
        public void UpdateProgressStatus(int iProgressValue) {
            // Invoke blocks the calling worker until the UI thread has run this same method with
            // the same value, so the update is applied before the caller continues.
            if (InvokeRequired) {
                Invoke(new DelegateUpdateProgressStatus(UpdateProgressStatus), new object[] {iProgressValue});
            }
            else {
                progressBarControl1.UpdateProgressStatus(iProgressValue);
                // Closing needs an exact match: after ResetProgressStatus(0, 100, 0), values 50
                // and 99 leave the form open and 100 closes it. Before any reset MaxProgressRange
                // is 0, so an update of 0 closes the form.
                if (MaxProgressRange == iProgressValue) {
                    Close();
                }
            }
        }

        /// <summary>
        /// Reset Progress Bar status.
        /// </summary>
        /// <param name="iMinProgressRange"></param>
        /// <param name="iMaxProgressRange"></param>
        /// <param name="iDefaultProgress"></param>
        public void ResetProgressStatus(int iMinProgressRange, int iMaxProgressRange, int iDefaultProgress) {
            if (InvokeRequired) {
                Invoke(new DelegateResetProgressStatus(ResetProgressStatus),
                       new object[] {iMinProgressRange, iMaxProgressRange, iDefaultProgress});
            }
            else {
                progressBarControl1.ResetProgressStatus(iMinProgressRange, iMaxProgressRange, iDefaultProgress);
                // Stored after the control's range is set, so later updates compare against the
                // new maximum; if the default already equals it, the form closes at once.
                MaxProgressRange = iMaxProgressRange;
                if (MaxProgressRange == iDefaultProgress) {
                    Close();
                }
            }
        }

        public void ShowForm() {
            if (InvokeRequired) {
                Invoke(new DelegateShowForm(ShowForm));
            }
            else {
                Show();
            }
        }

        #region Overrides

        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion

        private void InitializeComponent() {
            this.progressBarControl1 = new ProgressBarUserControl();
            this.SuspendLayout();
            // 
            // progressBarControl1
            // 
            this.progressBarControl1.Dock = DockStyle.Fill;
            this.progressBarControl1.Location = new Point(0, 0);
            this.progressBarControl1.Name = "progressBarControl1";
            this.progressBarControl1.Size = new Size(516, 27);
            this.progressBarControl1.TabIndex = 0;
            // 
            // ProgressBarForm
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(516, 27);
            this.ControlBox = false;
            this.Controls.Add(this.progressBarControl1);
            this.FormBorderStyle = FormBorderStyle.FixedToolWindow;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ProgressBarForm";
            this.ShowIcon = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Load += new System.EventHandler(this.ProgressBarForm_Load);
            this.ResumeLayout(false);
        }
    }
}
