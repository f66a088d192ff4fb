using System.Windows.Forms;

namespace Galdalin.CommonControls
{
    /// <summary>
    /// Progress bar the knowledge-coach panes show while they load program steps: reset to a range and step, then
    /// moved to a value.
    /// </summary>
    public class ProgressBarControl : UserControl
    {
        private readonly ProgressBar m_progressBar = new ProgressBar();

        public ProgressBarControl()
        {
            m_progressBar.Dock = DockStyle.Fill;
            this.Controls.Add(m_progressBar);
        }

        /// <summary>Sets the range and the step, and moves the bar to the start.</summary>
        public void ResetProgressStatus(int minimum, int maximum, int step)
        {
            m_progressBar.Minimum = minimum;
            m_progressBar.Maximum = maximum;
            m_progressBar.Step = step;
            m_progressBar.Value = m_progressBar.Minimum;
        }

        /// <summary>Moves the bar to the given value.</summary>
        public void UpdateProgressStatus(int value)
        {
            m_progressBar.Value = value;
        }
    }
}
