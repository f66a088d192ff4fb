/*
 * Holds an error to show the user later. The error comes from one of three sources: a MessageId
 * with a message box style and an optional owner window, a literal text, or a wrapped exception.
 * Each constructor stores the name from Reflector.GetFunctionName(1) and writes a trace entry at
 * once, so tracing happens when the exception is created, not when it is caught.
 * DisplayErrorMessage later picks the first available source and shows it.
 */
using System;
using System.Windows.Forms;
using Microsoft.VisualBasic;
using VB = Microsoft.VisualBasic;
using Galdalin.CommonLibrary;
using Galdalin.CommonLibrary.Tracing;

namespace Galdalin.TrialBalance.Infrastructure
{
	public partial class ErrorMessageException : ApplicationException, IDisplayableException
	{
		readonly string _message;
		readonly MessageId _messageId;
		readonly VB.MsgBoxStyle _style;
		readonly string _functionName;
		readonly IWin32Window _parentWindow;

		public ErrorMessageException(MessageId messageId) : base(messageId.ToString())
		{
			_messageId = messageId;
			_functionName = Reflector.GetFunctionName(1);
			GaldalinTrace.WriteFunctionCall(string.Format("{0}({1})", messageId, Convert.ToInt32(messageId)));
		}

		public ErrorMessageException(MessageId messageId, MsgBoxStyle style) : base(messageId.ToString())
		{
			_messageId = messageId;
			_style = style;
			_functionName = Reflector.GetFunctionName(1);
			GaldalinTrace.WriteFunctionCall(string.Format("{0} ({1})", messageId, Convert.ToInt32(messageId)));
		}

		public ErrorMessageException(MessageId messageId, MsgBoxStyle style, IWin32Window parentWindow) : base(messageId.ToString())
		{
			_messageId = messageId;
			_style = style;
			_functionName = Reflector.GetFunctionName(1);
			_parentWindow = parentWindow;
			GaldalinTrace.WriteFunctionCall(string.Format("{0} ({1})", messageId, Convert.ToInt32(messageId)));
		}

		public ErrorMessageException(string message) : base(message)
		{
			_messageId = MessageId.Empty;
			_style = MsgBoxStyle.Critical;
			_message = message;
			_functionName = Reflector.GetFunctionName(1);
			GaldalinTrace.WriteFunctionCall(string.Format("{0}", message));
		}

        public ErrorMessageException(Exception innerException) 
            : base(innerException.Message, innerException)
        {
			_functionName = Reflector.GetFunctionName(1);
			// Unlike the other constructors, this one traces the whole exception object, including
			// the inner exception the base call has just set.
			GaldalinTrace.WriteException(this);
		}

		/// <summary>
		/// Checks run in a fixed order: display disabled, then a positive message id, then
		/// non-empty text, then an inner exception. The first match wins, so an id hides any text
		/// or inner exception. The dialog result comes back as an int, or 0 when nothing is shown
		/// or the display throws, because the empty catch swallows every error.
		/// </summary>
		public int DisplayErrorMessage()
		{
			try
			{
				if (_strategy == ErrorMessageExceptionStrategy.DisableDisplayMessage)
				{
					return 0;
				}
				if (_messageId > 0)
				{
					return ErrorHandler.DisplayMessageBoxWithParent(_messageId, _style, _parentWindow);
				}
				if (!string.IsNullOrEmpty(_message))
				{
					return (int)AppMessageBox.ShowError(_message, Localizer.GetMessage(MessageId.GaldalinEngagement_Dup2));
				}
				if (InnerException != null)
				{
					return (int)AppMessageBox.ShowError(_functionName, InnerException, Localizer.GetMessage(MessageId.GaldalinEngagement_Dup2));
				}
			}
			catch
			{
			}
			return 0;
		}
	}
}
