/*
 * Supplies download settings read from one registry key, falling back to defaults when a value is
 * absent: the profile name and the cache root folder. It also builds a per-user mutex name in the
 * Global namespace.
 */
using System;
using System.IO;

namespace Galdalin.CommonLibrary.AWS
{
    public class AwsDownloadConfiguration : IDownloadConfiguration
    {
        public const string DefaultProfile = "Anonymous";
        public const string ProfileRegistryKey = @"PFXENGAGEMENT30/DownloadCache";
        public const string ProfileValueName = @"";
        public const string DownloadCacheFileSystemRootValue = @"FileSystemRoot";
        /// <summary>
        /// Set by the constructor to a Download-Cache folder under the local product directory. It
        /// is used only when the registry has no FileSystemRoot value.
        /// </summary>
        public string DefaultDownloadCacheFileSystemRoot;

        /// <summary>
        /// The action is ignored, so every action gets the same profile.
        /// </summary>
        public string GetProfile(AwsAction action)
        {
            return RegistryHelper.GetStringSafely(ProfileRegistryKey, ProfileValueName, DefaultProfile);
        }

        public string GetCacheFileSystemRoot()
        {
            return RegistryHelper.GetStringSafely(ProfileRegistryKey, DownloadCacheFileSystemRootValue, DefaultDownloadCacheFileSystemRoot);
        }

        public string GetGlobalMutexName()
        {
            // Including the user name gives each user a separate mutex, while the Global prefix
            // makes it visible across sessions.
            return MutexHelper.PurifyMutexName($@"Global\awsdownloader-{Environment.UserName}");
        }

        public AwsDownloadConfiguration()
        {
            DefaultDownloadCacheFileSystemRoot = Path.Combine(AppDataHelper.LocalProductDir, @"Download-Cache");
        }
    }
}
