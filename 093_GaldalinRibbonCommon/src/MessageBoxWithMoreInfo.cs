/*
 * Shows a modal dialog with a main message, a read-only details box that the More Info button
 * shows or hides, and a "Don't show this message again" check box. The static Show overloads
 * build, show and dispose the form. Only the overload with an out parameter keeps the check box
 * visible and reports its state.
 */
using System;
using System.Windows.Forms;
using Galdalin.CommonLibrary.Tracing;

namespace Galdalin.Ribbon.Common
{
    public partial class MessageBoxWithMoreInfo : Form
    {
        /// <summary>
        /// Text passed here replaces the resource text that InitializeComponent loads, so these
        /// assignments must come after that call.
        /// </summary>
        public MessageBoxWithMoreInfo(string mainText, string moreInfo)
        {
            InitializeComponent();
            this.lblSecondaryMessage.Text = mainText;
            this.txtMoreInfo.Text = moreInfo;
        }

        private void MessageBoxWithMoreInfo_Load(object sender, EventArgs e)
        {
            try
            {
                this.Text = "ProSystem fx Knowledge Coach";
                // Load toggles the details panel once through the button handler, so the dialog's
                // opening height comes from that toggle.
                btnMoreInfo_Click(this.btnMoreInfo, null);
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        public static void Show(string mainText, string moreInfo)
        {
            try
            {
                using (MessageBoxWithMoreInfo boxInfo = new MessageBoxWithMoreInfo(mainText, moreInfo))
                {
                    boxInfo.chkDontShow.Visible = false;
                    boxInfo.ShowDialog();
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        public static void Show(string mainText, string moreInfo, out bool bDontShow)
        {
            bDontShow = false;
            try
            {
                using (MessageBoxWithMoreInfo boxInfo = new MessageBoxWithMoreInfo(mainText, moreInfo))
                {
                    boxInfo.ShowDialog();
                    // Read inside the using block, before the form is disposed; if anything
                    // throws, the out value stays false.
                    bDontShow = boxInfo.IsDontShowChecked;
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        public bool IsDontShowChecked
        {
            get { return this.chkDontShow.Checked; }
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            try
            {
                this.Close();
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        private void btnMoreInfo_Click(object sender, EventArgs e)
        {
            try
            {
                this.panel3.Visible = !this.panel3.Visible;
                if (this.panel3.Visible)
                {
                    // 535 and 228 exceed the 507 and 200 pixel client heights (details panel 307
                    // plus top panels 159 and 41) by the same 28.
                    this.Height = 535;
                }
                else
                {
                    this.Height = 228;
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        private void btnMoreInfo_MouseClick(object sender, MouseEventArgs e)
        {

        }
    }
}
