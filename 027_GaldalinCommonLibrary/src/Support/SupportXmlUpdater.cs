using System;
using System.IO;
using System.Security.Cryptography;
using System.Linq;
using Galdalin.CommonLibrary;
using PostSharp.Patterns.Diagnostics;

namespace Galdalin.CommonLibrary.Support
{
    public class SupportXmlUpdater
    {
        private const string RegistryEntry = "EngagementSupportXmlHttp";

        // Amazon Aws folder
        public const string AmazonAwsFolder = "https://downloads.example/engagement/download/Galdalin.Engagement.Support.xml/";

        // Amazon Aws url
        public const string AmazonAwsUrl = AmazonAwsFolder + SupportXmlVersion.CurrentFilename;

        // this field is used to cache the current url so we don't have to constantly check on it
        // because checking on it happens a ton for each on-screen object
        private static string _activeUrl = null;

        private readonly FileDownloader _downloader;
        private readonly string _localFilePath;
        private readonly string _sourceLocation;

        public SupportXmlUpdater(string sourceLocation, string localFilePath, FileDownloader downloader)
        {
            _sourceLocation = sourceLocation;
            _localFilePath = localFilePath;
            _downloader = downloader;
        }

        public static string ActiveHttpUrl
        {
            // Cached for the process lifetime, so a registry change is only seen after a restart.
            // The default applies when the entry is absent.
            get
            {
                // If we've already queried this value then just return the last value to avoid querying a bunch of times
                // due to the on-screen dialog objects each having to constantly check the url
                return _activeUrl ??
                    (_activeUrl = RegistryHelper.GetStringSafely(
                        RegKeys.HKLM_WM,
                        RegistryEntry,
                        AmazonAwsUrl));
            }
        }

        /// <summary>
        /// Does nothing when the resolved URL is empty, so an empty registry value turns updating
        /// off.
        /// </summary>
        public static void UpdateUsingActiveHttpUrl()
        {
            // Check the Windows Registry for a user overriden URL
            if (!string.IsNullOrEmpty(ActiveHttpUrl))
            {
                var updater = new SupportXmlUpdater(
                    ActiveHttpUrl,
                    SupportXmlLoader.LocalFilePath,                    
                    new FileDownloader(FileDownloader.DownloadFileViaHttp));
                updater.UpdateFile();
            }
        }

        public void UpdateFile()
        {
            UpdateFile(_sourceLocation, _localFilePath);
        }

        private void UpdateFile(string sourceLocation, string targetFilePath)
        {
            var targetDir = Path.GetDirectoryName(targetFilePath);
            // GetDirectoryName returns null for a root path; CreateDirectory also creates any
            // missing parent folders.
            if (targetDir != null && !Directory.Exists(targetDir))
            {
                Directory.CreateDirectory(targetDir);
            }

            // The temp file is deleted on dispose, including when the download, load or replace
            // throws.
            using (var tempFile = new SelfDeletingTempFile())
            {
                _downloader.Download(sourceLocation, tempFile.Path);

                // A null source hash counts as unchanged, so a download that leaves no temp file
                // skips the replace; a missing target counts as different, so the first run always
                // installs the file.
                if (IsHashDifferent(tempFile.Path, targetFilePath))
                {
                    // Validate that this is valid XML specific to our product
                    SupportXmlLoader.LoadFromLocalFile(tempFile.Path);

                    // Only replace the file if the newly downloaded file is different than the existing local support file
                    ReplaceFile(tempFile.Path, targetFilePath);
                }
            }
        }

        [Log(AttributeExclude = true)]
        private static void ReplaceFile(string sourceFilePath, string targetFilePath)
        {
            // File.Move throws if the target exists, so the old copy must be removed first;
            // between the two calls there is briefly no local file.
            File.Delete(targetFilePath);
            File.Move(sourceFilePath, targetFilePath);
        }

        /// <summary>
        /// Logging is excluded on these helpers.
        /// </summary>
        [Log(AttributeExclude = true)]
        private bool IsHashDifferent(string sourceFilePath, string targetFilePath)
        {
            var isDifferent = false;
            var sourceHash = GetFileHash(sourceFilePath);
            var targetHash = GetFileHash(targetFilePath);

            if (sourceHash != null)
            {
                // If there is no target file then there is no target hash
                if (targetHash == null || !sourceHash.SequenceEqual(targetHash))
                {
                    isDifferent = true;
                }
            }

            return isDifferent;
        }

        /// <summary>
        /// Returns null when the file does not exist.
        /// </summary>
        [Log(AttributeExclude = true)]
        private byte[] GetFileHash(string filepath)
        {
            byte[] hash = null;

            // If the file doesn't exist then there is no hash (return null)
            if (File.Exists(filepath))
            {
                // If it does exist then open it and calculate its hash
                using (var md5 = MD5.Create())
                    using (var stream = File.OpenRead(filepath))
                    {
                        hash = md5.ComputeHash(stream);
                    }
            }

            return hash;
        }
    }
}
