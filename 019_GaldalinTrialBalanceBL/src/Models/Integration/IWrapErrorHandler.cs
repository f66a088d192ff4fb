/*
 * Contract for showing a message box by MessageId, optionally with a Visual Basic style, extra
 * text and caption, each returning an int result. It also fetches a message's text.
 */
using Galdalin.TrialBalance.Infrastructure;
using Microsoft.VisualBasic;

namespace Galdalin.TrialBalance.BL.Models.Integration
{
	public interface IWrapErrorHandler
	{
		int DisplayMessageBox(MessageId id);
		int DisplayMessageBox(MessageId messageId, MsgBoxStyle messageBoxStyle);
		int DisplayMessageBox(MessageId messageId, MsgBoxStyle messageBoxStyle, string additionalInfo, string caption);
		string GetMessage(MessageId messageId, string additionalInfo = "");
	}
}
