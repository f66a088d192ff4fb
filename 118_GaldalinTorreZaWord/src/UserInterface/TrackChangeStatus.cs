/*
 * Asks the user whether to change an on/off setting of the workpaper, picking the message for
 * Module 1 or 2 from resources according to Status, and labelling the buttons to match. The caller
 * reads OK from the "Turn" button as a request to switch, and Cancel from the "Leave" button as
 * keeping the current state.
 */
using System;
using System.Windows.Forms;
using Galdalin.CommonLibrary.Tracing;

namespace Galdalin.TorreZa.Word.UserInterface
{
	public partial class TrackChangeStatus : Form
	{
		public TrackChangeStatus(bool Status, int Module)
		{
            using (FunctionTimer lTimer = new FunctionTimer(3u))
            {
                try
                {
                    InitializeComponent();

                    Text = Galdalin.TorreZa.Word.Helper.Messages.Galdalin_TorreZa_Word_MessageResources.TITLE_KTStandAlone;
                    // Any other Module value keeps the label text set in the designer.
                    switch (Module)
                    {
                        case 1:
                            lblMessage.Text = Status ? Galdalin.TorreZa.Word.Helper.Messages.Galdalin_TorreZa_Word_MessageResources.Msg_TrackChangeOn : Galdalin.TorreZa.Word.Helper.Messages.Galdalin_TorreZa_Word_MessageResources.Msg_TrackChangeOff;
                            break;
                        case (2):
                            lblMessage.Text = Status ? Galdalin.TorreZa.Word.Helper.Messages.Galdalin_TorreZa_Word_MessageResources.Msg_ShowAllReviewerOn : Galdalin.TorreZa.Word.Helper.Messages.Galdalin_TorreZa_Word_MessageResources.Msg_ShowAllReviewerOff;
                            break;
                    }

                    // These captions replace the designer's captions and follow Status.
                    cmdOpposite.Text = Status ? "Turn off" : "Turn on";
                    cmdCurrent.Text = Status ? "Leave on" : "Leave off";
                }
                catch (Exception e)
                {
                    GaldalinTrace.WriteException(e);
                }
            }
		}
		private void cmdCurrent_Click(object sender, System.EventArgs e)
		{
			// Setting DialogResult closes a form shown modally and returns this value to the
			// caller.
			this.DialogResult = DialogResult.Cancel;
		}

		private void cmdOpposite_Click(object sender, System.EventArgs e)
		{
			this.DialogResult = DialogResult.OK;
		}
	}
}
