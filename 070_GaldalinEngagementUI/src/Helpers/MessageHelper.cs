/*
 * Implements IMessageHelper by passing the message, optional caption, buttons and icon straight to
 * AppMessageBox.Show and returning its DialogResult.
 */
using System.Windows.Forms;

using Galdalin.CommonLibrary;

namespace Galdalin.Engagement.UI.Helpers
{
	public class MessageHelper  : IMessageHelper
	{
		public DialogResult Show(string message, string caption = null, MessageBoxButtons messageBoxButtons = MessageBoxButtons.OK,
			MessageBoxIcon messageBoxIcon = MessageBoxIcon.None )
		{
			return AppMessageBox.Show(message, caption, messageBoxButtons, messageBoxIcon);
		}
	}
}
