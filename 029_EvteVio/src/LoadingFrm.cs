using System.Windows.Forms;

namespace EvteVio
{
    /// <summary>
    /// The "loading" window (not in the tree) that ConfigurationFrm shows modally while its worker thread loads
    /// the directory data, and closes when the worker is done.
    /// </summary>
    internal class LoadingFrm : Form
    {
        public LoadingFrm()
        {
            FormBorderStyle = FormBorderStyle.FixedDialog;
            ControlBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new System.Drawing.Size(240, 60);
            Controls.Add(new Label { Text = "Loading...", Dock = DockStyle.Fill, TextAlign = System.Drawing.ContentAlignment.MiddleCenter });
        }
    }
}
