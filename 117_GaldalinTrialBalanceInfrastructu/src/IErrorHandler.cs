using Microsoft.VisualBasic;

namespace Galdalin.TrialBalance.Infrastructure
{
	/// <summary>
	/// Message text is looked up by MessageId, so callers pass ids rather than literal strings.
	/// </summary>
	public interface IErrorHandler
	{
		/// <summary>
		/// Gets (but doesn't show) the message associated with the given messageId.
		/// You can then display the message yourself.
		/// addlInfo = additional information you want to pass in, to be put into the message.
		/// </summary>
		string GetMessage(MessageId messageId, string addlInfo = "");

		/// <summary>
		/// Displays a standard message box with the text looked up for the given message id.
		/// </summary>
		int DisplayMessageBox(MessageId id);

		/// <summary>
		/// Displays a standard message box with the text looked up for the given message id.
		/// </summary>
		int DisplayMessageBox(MessageId messageId, MsgBoxStyle messageBoxStyle);

		/// <summary>
		/// Displays a standard message box with the text looked up for the given message id.
		/// </summary>
		int DisplayMessageBox(MessageId messageId, MsgBoxStyle messageBoxStyle, string additionalInfo);

		/// <summary>
		/// Displays a standard message box with the text looked up for the given message id.
		/// </summary>
		int DisplayMessageBox(MessageId messageId, MsgBoxStyle messageBoxStyle, string additionalInfo, string caption);
	}
}
