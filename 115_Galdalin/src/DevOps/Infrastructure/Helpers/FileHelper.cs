/*
 * Static file-system helpers used across the infrastructure. Several of them clear the read-only
 * attribute before deleting or overwriting, because File.Delete and overwriting copies throw on
 * read-only files.
 */
using System.IO;

namespace Galdalin.DevOps.Infrastructure.Helpers
{
    public class FileHelper
    {
        public static void StreamByteArrayToFile(string path, byte[] bytes, System.DateTime lastWriteTimeUtc)
        {
            // The timestamp is set after the write's stream is closed, otherwise the write would
            // overwrite it.
            StreamByteArrayToFile(path, bytes);
            File.SetLastWriteTimeUtc(path, lastWriteTimeUtc);
        }

        public static void StreamByteArrayToFile(string path, byte[] bytes)
        {
            if (File.Exists(path))
            {
                RemoveReadOnlyAttribute(path);
                File.Delete(path);
            }
            using (var fs = File.Create(path))
            {
                // A null array throws here, after File.Create has already left an empty file.
                fs.Write(bytes, 0, bytes.Length);
            }
        }

        public static string MakeAssemblyStrongName(string fileNameWithoutExtension, string version, string culture,
            string publicKeyToken)
        {
            return $"{fileNameWithoutExtension}, Version={version}, Culture={culture}, PublicKeyToken={publicKeyToken}";
        }

        public static void DeleteFiles(string dirPath, string filePattern)
        {
            if (!Directory.Exists(dirPath))
            {
                return;
            }
            // Matches the wildcard pattern in the top folder only; subfolders are untouched.
            var fileList = Directory.GetFiles(dirPath, filePattern);
            foreach (var file in fileList)
            {
                File.Delete(file);
            }
        }

        public static void RemoveReadOnlyAttribute(string filePath)
        {
            if (File.Exists(filePath))
            {
                // Clears only the ReadOnly bit and keeps every other attribute; a missing file is
                // ignored.
                File.SetAttributes(filePath, File.GetAttributes(filePath) & ~FileAttributes.ReadOnly);
            }
        }

        public static void CopyFile(string sourceFilePath, string destFilePath)
        {
            RemoveReadOnlyAttribute(destFilePath);
            File.Copy(sourceFilePath, destFilePath, true);
        }

        public static string BuildGacFilePath(string platform, string assemblyFileName,
            string assemblyVersion, string publicKeyToken)
        {
            return $"{System.Environment.GetFolderPath(System.Environment.SpecialFolder.Windows)}" +
                   $"\\Microsoft.NET\\assembly\\GAC_{platform}\\{Path.GetFileNameWithoutExtension(assemblyFileName)}" +
                   $"\\{"v4.0"}_{assemblyVersion}__{publicKeyToken}\\{Path.GetFileNameWithoutExtension(assemblyFileName)}.dll";
        }

        public static void DeleteFolderContent(string dir, bool bDeleteSubFolders)
        {
            string[] files = Directory.GetFiles(dir);
            foreach (string file in files)
            {
                File.SetAttributes(file, FileAttributes.Normal);
                File.Delete(file);
            }
            string[] subFolder = Directory.GetDirectories(dir);
            foreach (string folder in subFolder)
            {
                // Depth-first: a subfolder is emptied before it is removed, so the non-recursive
                // Directory.Delete succeeds; with the flag false the folder tree stays but loses
                // every file.
                DeleteFolderContent(folder, bDeleteSubFolders);
                if (bDeleteSubFolders && Directory.Exists(folder)) Directory.Delete(folder);
            }
        }

        public static void DeleteEntireFolder(string rootDir)
        {
            if (!Directory.Exists(rootDir)) return;
            // Clearing attributes first lets read-only files go before the recursive delete.
            DeleteFolderContent(rootDir, true);
            Directory.Delete(rootDir, true);
        }

        public static string ReadTextToEnd(string fileName)
        {
            string contents;
            using (TextReader reader = new StreamReader(fileName))
            {
                contents = reader.ReadToEnd();
                reader.Close();
            }
            return contents;
        }
    }
}
