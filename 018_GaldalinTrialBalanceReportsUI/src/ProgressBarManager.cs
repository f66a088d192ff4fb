using System;
using Galdalin.CommonControls;

namespace Galdalin.TrialBalance.Reports.UI
{
    /// <summary>
    /// The progress window the report build shows (034, 140, 147): Show opens it, Update moves it
    /// (0-100), UnloadBar closes it. Drives 027's ProgressBarForm.
    /// </summary>
    public class ProgressBarManager
    {
        private ProgressBarForm form;

        public void Show()
        {
            form = new ProgressBarForm();
            form.ResetProgressStatus(0, 100, 0);
            form.ShowForm();
        }

        public void Update(int progress)
        {
            if (form != null && !form.IsDisposed)
                form.UpdateProgressStatus(Math.Min(progress, 100));
        }

        public void UnloadBar()
        {
            if (form != null && !form.IsDisposed)
                form.Close();
            form = null;
        }

        /// <summary>
        /// Loading the data sets takes the bar to 30; the refresh/render steps then take factor x range
        /// on top of that (callers pass factors 0.33 .. 1.2 of a 60-point range).
        /// </summary>
        public static int CalcPercentInRefresh(double factor, double range)
        {
            return (int)Math.Min(100, 30 + factor * range);
        }
    }
}
