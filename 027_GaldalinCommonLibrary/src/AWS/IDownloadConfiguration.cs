/*
 * Gives the download code a profile for each action, the cache root and a global mutex name.
 */
namespace Galdalin.CommonLibrary.AWS;

public interface IDownloadConfiguration
{
	string GetProfile(AwsAction action);
	string GetCacheFileSystemRoot();
	string GetGlobalMutexName();
}
