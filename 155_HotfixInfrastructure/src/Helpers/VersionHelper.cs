using System;
using System.Diagnostics;
using System.IO;

namespace Hotfix.Infrastructure.Helpers
{
    public class VersionHelper
    {
        public static Version EmptyVersion = new Version("0.0.0.0");

        public static Version MakeVersionFromString(string versionString)
        {
            return new Version(!string.IsNullOrEmpty(versionString) ? versionString : "0.0.0.0");
        }

        public static Version MakeVersionFromStringOrNull(string versionString)
        {
            // Null, empty or any string Version cannot parse gives null.
            Version version;
            return Version.TryParse(versionString, out version) ? version : null;
        }

        public static Version GetFileVersionSafely(string path)
        {
            FileVersionInfo fileVersion = File.Exists(path) ? FileVersionInfo.GetVersionInfo(path) : null;
            // A missing file, or a file without a version resource, gives 0.0.0.0.
            return MakeVersionFromString(fileVersion == null ? null : fileVersion.FileVersion);
        }
    }
}
