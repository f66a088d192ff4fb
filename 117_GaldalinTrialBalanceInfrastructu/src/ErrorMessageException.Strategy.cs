// An error whose message is not to be shown: 085's Word workpaper refresh throws it to stop a refresh the user is
// not to be told about (ErrorMessageExceptionStrategy.DisableDisplayMessage); declared nowhere in the tree.
// DisplayErrorMessage shows nothing for it and returns 0, as it does where nothing was shown.
using Galdalin.CommonLibrary;
using Galdalin.CommonLibrary.Tracing;

namespace Galdalin.TrialBalance.Infrastructure
{
	// Numbered nowhere in the tree: the default (0) shows the message as before.
	public enum ErrorMessageExceptionStrategy
	{
		DisplayMessage = 0,
		DisableDisplayMessage = 1
	}

	public partial class ErrorMessageException
	{
		readonly ErrorMessageExceptionStrategy _strategy;

		public ErrorMessageException(MessageId messageId, ErrorMessageExceptionStrategy strategy) : base(messageId.ToString())
		{
			_messageId = messageId;
			_strategy = strategy;
			_functionName = Reflector.GetFunctionName(1);
			GaldalinTrace.WriteFunctionCall(string.Format("{0} ({1})", messageId, System.Convert.ToInt32(messageId)));
		}
	}
}
