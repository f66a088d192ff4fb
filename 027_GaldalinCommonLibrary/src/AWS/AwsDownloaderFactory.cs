/*
 * Builds a fresh downloader on every call, passing one shared configuration to the credential
 * factory, the cache and the downloader, along with a URI translator and an MD5 file hasher.
 */
using Galdalin.CommonLibrary.Hash;

namespace Galdalin.CommonLibrary.AWS
{
	public class AwsDownloaderFactory : IDownloaderFactory
	{
		public IDownloader GetDownloader()
		{
			var configuration = new AwsDownloadConfiguration();

			var credentialFactory = new CredentialFactory(configuration);
			var serializer = new DownloadMetadataSerializer();
			var fileSystem = new FileSystem();
			var cache = new AwsDownloadCache(configuration, serializer, fileSystem);
			var uriTranslator = new AwsUriTranslator();
			var hasher = new MD5FileHasher();

			var downloader = new AwsDownloader(credentialFactory, cache, uriTranslator, hasher, configuration);

			return downloader;
		}
	}
}
