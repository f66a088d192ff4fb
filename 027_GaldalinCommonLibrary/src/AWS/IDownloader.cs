/*
 * Runs one DownloadRequest and returns a DownloadActionResult wrapped in a Result.
 */
namespace Galdalin.CommonLibrary.AWS;

public interface IDownloader
{
	Result<DownloadActionResult> Download(DownloadRequest request);
}
