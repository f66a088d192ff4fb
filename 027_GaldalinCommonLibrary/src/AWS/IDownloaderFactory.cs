/*
 * Produces an IDownloader instance for callers that need one.
 */
namespace Galdalin.CommonLibrary.AWS;

public interface IDownloaderFactory
{
	IDownloader GetDownloader();
}
