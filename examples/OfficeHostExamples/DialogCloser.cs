// Plays the user in front of the host: every window the product opens modally (its message boxes and dialogs) is
// printed and closed a moment after it opens, as a user reading it and pressing OK would.
using System;
using System.Reflection;
using System.Windows.Forms;

namespace OfficeHostExamples
{
    public static class DialogCloser
    {
        private static Timer timer;

        public static void Start()
        {
            timer = new Timer { Interval = 300 };
            timer.Tick += delegate
            {
                foreach (Form form in Application.OpenForms)
                {
                    if (!form.Visible) continue;
                    // Mono's message box keeps its text in a private field; other forms show their controls' text.
                    FieldInfo text = form.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
                    Console.WriteLine("[window] " + form.Text + ": " + (text != null ? text.GetValue(form) : ControlsText(form)));
                    form.Close();
                    break;
                }
            };
            timer.Start();
        }

        private static string ControlsText(Control control)
        {
            string text = "";
            foreach (Control child in control.Controls)
                text += (child.Text.Length > 0 ? child.Text + " | " : "") + ControlsText(child);
            return text;
        }
    }
}
