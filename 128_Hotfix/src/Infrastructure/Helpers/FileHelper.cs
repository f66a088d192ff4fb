/*
 * Static file-system helpers that write bytes to a file, copy and delete files, and build assembly
 * strong names and GAC file paths. Writing and copying first clear the read-only attribute on an
 * existing target, because File.Delete and an overwriting File.Copy fail on read-only files.
 */
namespace Hotfix.Infrastructure.Helpers
{
    using System;
    using System.IO;

    public class FileHelper
    {
        public static void StreamByteArrayToFile(string path, byte[] bytes, DateTime lastWriteTimeUtc)
        {
            StreamByteArrayToFile(path, bytes);

            // This is set after the write stream has closed, so the write itself cannot overwrite
            // the timestamp.
            File.SetLastWriteTimeUtc(path, lastWriteTimeUtc);
        }

        public static void StreamByteArrayToFile(string path, byte[] bytes)
        {
            if (File.Exists(path))
            {
                RemoveReadOnlyAttribute(path);
                File.Delete(path);
            }

            using (FileStream streamFile = File.Create(path))
            {
                streamFile.Write(bytes, 0, bytes.Length);
            }
        }

        public static string MakeAssemblyStrongName(string fileNameWithoutExtension, string version, string culture, string publicKeyToken)
        {
            return string.Format("{0}, Version={1}, Culture={2}, PublicKeyToken={3}", fileNameWithoutExtension, version, culture, publicKeyToken);
        }

        public static void DeleteFiles(string dirPath, string filePattern)
        {
            if (!Directory.Exists(dirPath))
            {
                // A missing directory is a no-op rather than an error.
                return;
            }

            foreach (string file in Directory.GetFiles(dirPath, filePattern))
            {
                File.Delete(file);
            }
        }

        public static void RemoveReadOnlyAttribute(string filePath)
        {
            if (File.Exists(filePath))
            {
                File.SetAttributes(filePath, File.GetAttributes(filePath) & ~FileAttributes.ReadOnly);
            }
        }

        public static void CopyFile(string sourceFilePath, string destFilePath)
        {
            RemoveReadOnlyAttribute(destFilePath);
            File.Copy(sourceFilePath, destFilePath, true);
        }

        public static string BuildGacFilePath(string platform, string assemblyFileName, string assemblyVersion, string publicKeyToken)
        {
            var dirWindows = Environment.GetFolderPath(Environment.SpecialFolder.Windows);
            var assemblyFileNameWithoutExtension = Path.GetFileNameWithoutExtension(assemblyFileName);
            return string.Format(@"{0}\Microsoft.NET\assembly\GAC_{1}\{2}\v{3}_{4}__{5}\{2}.dll"
                , dirWindows
                , platform
                , assemblyFileNameWithoutExtension
                , "4.0"
                , assemblyVersion
                , publicKeyToken
                );
        }
    }
}
