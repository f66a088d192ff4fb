// Stands in for DevComponents.DotNetBar.BalloonTip (DevComponents.DotNetBar2): a balloon tooltip component with a
// caption and text per control. Showing it opens a small topmost window with the control's caption and text beside the
// control; it closes itself after AutoCloseTimeOut seconds.
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

namespace DevComponents.DotNetBar
{
    public class BalloonTip : Component
    {
        private readonly Dictionary<Control, string> captions = new Dictionary<Control, string>();
        private readonly Dictionary<Control, string> texts = new Dictionary<Control, string>();

        public int AutoCloseTimeOut { get; set; }
        public int DefaultBalloonWidth { get; set; }
        public bool ShowBalloonOnFocus { get; set; }

        /// <summary>The balloon window last shown (null before the first ShowBalloon).</summary>
        public Form BalloonControl { get; private set; }

        public void SetBalloonCaption(Control control, string caption) { captions[control] = caption; }
        public void SetBalloonText(Control control, string text) { texts[control] = text; }

        public void ShowBalloon(Control control)
        {
            string caption, text;
            captions.TryGetValue(control, out caption);
            texts.TryGetValue(control, out text);
            BalloonControl = new Form
            {
                Text = caption ?? string.Empty,
                Width = DefaultBalloonWidth > 0 ? DefaultBalloonWidth : 200,
                Height = 100,
                FormBorderStyle = FormBorderStyle.FixedToolWindow,
                ShowInTaskbar = false,
                StartPosition = FormStartPosition.Manual,
                Location = control.PointToScreen(new System.Drawing.Point(0, control.Height)),
            };
            BalloonControl.Controls.Add(new Label { Text = text ?? string.Empty, Dock = DockStyle.Fill });
            if (AutoCloseTimeOut > 0)
            {
                Form balloon = BalloonControl;
                var timer = new Timer { Interval = AutoCloseTimeOut * 1000 };
                timer.Tick += delegate { timer.Dispose(); balloon.Close(); };
                timer.Start();
            }
            BalloonControl.Show();
        }
    }
}
