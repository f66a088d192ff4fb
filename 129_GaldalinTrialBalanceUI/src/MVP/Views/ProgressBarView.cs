// The trial balance progress window that ProgressBarOrchestrator drives: its source is not in the tree. It shows a
// modeless bar and moves it to the percentage it is given.
using System;
using System.Windows.Forms;

namespace Galdalin.TrialBalance.UI.MVP.Views
{
    public class ProgressBarView : Form
    {
        private readonly ProgressBar _progressBar = new ProgressBar { Name = "_progressBar", Dock = DockStyle.Fill, Minimum = 0, Maximum = 100 };

        public ProgressBarView()
        {
            FormBorderStyle = FormBorderStyle.FixedDialog;
            ControlBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterScreen;
            ClientSize = new System.Drawing.Size(300, 24);
            Controls.Add(_progressBar);
        }

        public void ShowBar()
        {
            Show();
        }

        /// <summary>Moves the bar to the percentage (kept within 0..100).</summary>
        public void Update(int percent)
        {
            _progressBar.Value = Math.Max(_progressBar.Minimum, Math.Min(_progressBar.Maximum, percent));
            _progressBar.Refresh();
        }
    }
}
