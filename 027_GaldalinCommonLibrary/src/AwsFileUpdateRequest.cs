/*
 * Describes one file kept in step with a copy in an S3 bucket: its local path, how to check it,
 * which bucket and key to fetch, and which registry entries may override the key and the interval
 * or record the last update time.
 */
using System;
using System.IO;

namespace Galdalin.CommonLibrary
{
    public class AwsFileUpdateRequest
    {
        public string LocalTargetFilePath { get; set; }
        public Func<string, bool> ValidateFile { get; set; }

        public string AwsBaseUrl { get; set; }
        public string AwsBucket { get; set; }
        public string AwsKey { get; set; }

        /// <summary>
        /// Computed from LocalTargetFilePath on every read; it is null when that path is null or a
        /// root.
        /// </summary>
        public string LocalTargetFileDir => Path.GetDirectoryName(LocalTargetFilePath);

        // Default used if there are no overrides in the registry
        public int IntervalMinutes { get; set; }

        public string HklmRegistryKey { get; set; }
        public string HkcuRegistryKey { get; set; }
        public string AwsKeyOverrideRegistryEntry { get; set; }
        public string IntervalMinutesOverrideRegistryEntry { get; set; }

        public string TimestampRegistryEntry { get; set; }
    }
}
