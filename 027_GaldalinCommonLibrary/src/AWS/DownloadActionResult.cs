/*
 * Lists the outcomes of a download, which IDownloader.Download returns wrapped in a Result.
 */
namespace Galdalin.CommonLibrary.AWS;

public enum DownloadActionResult
{
	None,
	DownloadedToCacheAndCopied,
	CopiedFromCache,
	NoCopyHashesMatch
}
