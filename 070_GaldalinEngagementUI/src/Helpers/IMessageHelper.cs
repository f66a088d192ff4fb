/*
 * Puts message display behind an interface; only the message is required, and by default the
 * caption is null, with an OK button and no icon.
 */
using System.Windows.Forms;

namespace Galdalin.Engagement.UI.Helpers
{
	public interface IMessageHelper
	{
		/// <summary>
		/// Encapsulate MessageBox.Show 
		/// </summary>
		DialogResult Show(
			string message,
			string caption = null,
			MessageBoxButtons messageBoxButtons = MessageBoxButtons.OK,
			MessageBoxIcon messageBoxIcon = MessageBoxIcon.None);
	}
}
