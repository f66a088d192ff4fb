namespace Galdalin.CommonLibrary.Infrastructure.Requests;

public enum RequestResult
{
	/// <summary>
	/// Continue is zero and so the default result.
	/// </summary>
	Continue,
	Abort,
	Completed,
	// The results below are returned by 019's request handlers and numbered nowhere in the tree: each takes the next
	// number, colliding with no other.
	NotFound = 3,
	Success = 4,
	OK = 5,
	Failure = 6,
	Succeeded = 7,
	Unsuccessful = 8,
	Failed = 9,
	Handled = 10,
	Successful = 11,
	FailNoChange = 12,
	Cancel = 13,
	TrialBalanceNotFoundError = 14,
	DataError = 15,
	// The results below are returned by 148's request handlers and numbered nowhere in the tree: each takes the next
	// number, colliding with no other.
	Error = 16,
	Ok = 17,
	ValidationFailure = 18,
	Processed = 19,
	NotHandled = 20,
	Hit = 21,
	Done = 22,
	CompletedOk = 23,
	CompleteSuccess = 24,
	BadParameter = 25,
	Accepted = 26,
	Updated = 27,
	Unauthorized = 28,
	SuccessWithData = 29,
	SuccessWithAction = 30,
	SuccessHandled = 31,
	Sent = 32,
	Okay = 33,
	MalformedRequest = 34,
	HasError = 35,
	Executed = 36,
	Complete = 37,
	Acknowledge = 38,
	// The result 136's account API takes as a failed request, numbered nowhere in the tree: the next number.
	NotExecuted = 39
}
