/*
 * An invisible, borderless form that is shown modally and closes itself as soon as it loads.
 * ShowModalAndClose times the call, creates and disposes the form, and logs any exception instead
 * of rethrowing it. The load handler posts WM_CLOSE to the form's own window, so the close is
 * handled by the modal message loop once loading has finished. Closing and disposal are both
 * traced in the quiet UI category.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using PostSharp.Aspects;
using Galdalin.CommonLibrary;
using Galdalin.CommonLibrary.Tracing;

namespace Galdalin.TrialBalance.UI.Forms
{
    [ExceptionHandler]
    public class TransparentSelfClosingForm : Form
    {
        /// <summary>
        /// The Win32 WM_CLOSE message identifier.
        /// </summary>
        private const uint WM_CLOSE = 0x0010;

        private IContainer components = null;

        public static void ShowModalAndClose()
        {
            using (new FunctionTimer())
            {
                try
                {
                    using (var form = new TransparentSelfClosingForm())
                    {
                        form.ShowDialog();
                    }
                }
                catch (Exception ex)
                {
                    Galdalin.CommonLibrary.Tracing.GaldalinTrace.WriteException(ex);
                }
            }
        }

        public TransparentSelfClosingForm()
        {
            InitializeComponent();
        }

        private void TransparentSelfClosingForm_Load(object sender, EventArgs e)
        {
            try
            {
                GaldalinTrace.WriteFunctionCall(TraceCategory.UIQuiet);
                // Posting rather than sending queues the close, so it runs after Load returns and
                // the modal loop is running, instead of closing the form partway through loading.
                Win32API.PostMessage(Handle, WM_CLOSE, IntPtr.Zero, IntPtr.Zero);
            }
            catch (Exception ex)
            {
                Galdalin.CommonLibrary.Tracing.GaldalinTrace.WriteException(ex);
            }
        }

        private void TransparentSelfClosingForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            GaldalinTrace.WriteFunctionCall(TraceCategory.UIQuiet, e.CloseReason.ToString());
        }

        protected override void Dispose(bool disposing)
        {
            GaldalinTrace.WriteFunctionCall(TraceCategory.UIQuiet, disposing.ToString());
            if (disposing && components != null) components.Dispose();
            base.Dispose(disposing);
        }

        /// <summary>
        /// Zero opacity with no border, icon or taskbar entry keeps the brief modal display hidden
        /// from the user.
        /// </summary>
        private void InitializeComponent()
        {
            SuspendLayout();
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(124, 42);
            FormBorderStyle = FormBorderStyle.None;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "TransparentSelfClosingForm";
            Opacity = 0D;
            ShowIcon = false;
            ShowInTaskbar = false;
            FormClosed += new FormClosedEventHandler(TransparentSelfClosingForm_FormClosed);
            Load += new EventHandler(TransparentSelfClosingForm_Load);
            ResumeLayout(false);
        }
    }
}
