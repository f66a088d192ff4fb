/*
 * Cache contract keyed by Uri and request: look up metadata, fetch by request, copy to a target
 * path, and store a response of untyped object together with its AwsInfo.
 */
using System;

namespace Galdalin.CommonLibrary.AWS;

public interface IDownloadCache
{
	Result<DownloadMetadata> GetMetadata(Uri uri);

	Result<DownloadMetadata> GetObject(DownloadRequest request);

	ActionResult Copy(DownloadMetadata metadata, string targetPath);

	Result<DownloadMetadata> Store(DownloadRequest request, object response, AwsInfo awsInfo);
}
