/*
 * Small file-system helpers for overwriting a file with a byte array, clearing read-only flags
 * before deletes and copies, deleting files by pattern, and formatting an assembly's strong name
 * or its GAC path under the v4.0 layout.
 */
using System;
using System.IO;

namespace Hotfix.Infrastructure.Helpers
{
    public class FileHelper
    {
        public static void StreamByteArrayToFile(string path, byte[] bytes, DateTime lastWriteTimeUtc)
        {
            StreamByteArrayToFile(path, bytes);
            // The timestamp is set only after the write has closed the stream, since the write
            // itself would leave the current time.
            File.SetLastWriteTimeUtc(path, lastWriteTimeUtc);
        }

        public static void StreamByteArrayToFile(string path, byte[] bytes)
        {
            if (File.Exists(path))
            {
                // Read-only is cleared first so the delete succeeds; the file is then recreated
                // from scratch rather than truncated.
                RemoveReadOnlyAttribute(path);
                File.Delete(path);
            }

            using (var fs = File.Create(path))
            {
                fs.Write(bytes, 0, bytes.Length);
            }
        }

        public static string MakeAssemblyStrongName(string fileNameWithoutExtension, string version, string culture, string publicKeyToken)
        {
            return string.Format("{0}, Version={1}, Culture={2}, PublicKeyToken={3}", fileNameWithoutExtension,
                                 version, culture, publicKeyToken);
        }

        public static void DeleteFiles(string dirPath, string filePattern)
        {
            if (!Directory.Exists(dirPath))
            {
                return;
            }

            // A missing directory has already returned quietly; only files directly in dirPath
            // match, and subfolders are not searched.
            var files = Directory.GetFiles(dirPath, filePattern);
            foreach (var file in files)
            {
                File.Delete(file);
            }
        }

        public static void RemoveReadOnlyAttribute(string filePath)
        {
            if (File.Exists(filePath))
            {
                FileAttributes currentAttributes = File.GetAttributes(filePath);
                const FileAttributes filterAttributes = FileAttributes.ReadOnly;
                // Only the ReadOnly bit is cleared; every other attribute is kept.
                File.SetAttributes(filePath, currentAttributes & ~filterAttributes);
            }
        }

        public static void CopyFile(string sourceFilePath, string destFilePath)
        {
            // File.Copy with overwrite fails on a read-only target, so the flag is cleared first.
            RemoveReadOnlyAttribute(destFilePath);
            File.Copy(sourceFilePath, destFilePath, true);
        }

        public static string BuildGacFilePath(string platform, string assemblyFileName, string assemblyVersion, string publicKeyToken)
        {
            var assemblyFileNameWithoutExt = Path.GetFileNameWithoutExtension(assemblyFileName);

            var dataPath =
                string.Format(
                                 "{0}\\Microsoft.NET\\assembly\\GAC_{1}\\{2}\\v{3}_{4}__{5}\\{2}.dll",
                                 Environment.GetFolderPath(Environment.SpecialFolder.Windows),
                              platform,
                              assemblyFileNameWithoutExt,
                              "4.0",
                              assemblyVersion,
                              publicKeyToken);
            return dataPath;
        }
    }
}
