namespace Galdalin.CommonLibrary.Infrastructure.Requests;

public enum RequestResult
{
	/// <summary>
	/// Continue is zero and so the default result.
	/// </summary>
	Continue,
	Abort,
	Completed
}
