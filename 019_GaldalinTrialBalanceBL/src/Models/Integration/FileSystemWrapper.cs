/*
 * Sends file and folder operations through IWrapFileSystem to System.IO, so code that uses the
 * interface can run against a substitute. Folder results come back as DirectoryInfoWrapper.
 * Readers and writers are returned open, and the caller must dispose them.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using PostSharp.Patterns.Diagnostics;
using Galdalin.TrialBalance.BL.Interfaces.Integration.Wrappers;

namespace Galdalin.TrialBalance.BL.Models.Integration
{
    [Log(AttributeExclude = true)]
    public class FileSystemWrapper : IWrapFileSystem
    {
        #region IWrapFileSystem Members

        /// <summary>
        /// Directory.CreateDirectory also creates any missing parent folders and returns the folder
        /// that is already there, so an existing path does not fail.
        /// </summary>
        public IWrapDirectoryInfo CreateDirectory(string path)
        {
            return new DirectoryInfoWrapper(Directory.CreateDirectory(path));
        }
        public string CombinePath(string path1, string path2)
        {
            return Path.Combine(path1, path2);
        }
        /// <summary>
        /// This overload creates the file or overwrites an existing one.
        /// </summary>
        public TextWriter GetTextWriter(string path)
        {
            return new StreamWriter(path);
        }
        /// <summary>
        /// With append true, text is added to an existing file; with false, the file is replaced;
        /// in both cases a missing file is created.
        /// </summary>
        public TextWriter GetTextWriter(string path, bool append)
        {
            return new StreamWriter(path, append);
        }
        public TextReader GetTextReader(string path)
        {
            return new StreamReader(path);
        }
        public bool DirectoryExists(string path)
        {
            return Directory.Exists(path);
        }
        /// <summary>
        /// Existence is not checked, so a missing path still yields a wrapper whose FullName is
        /// set.
        /// </summary>
        public IWrapDirectoryInfo GetDirectory(string path)
        {
            return new DirectoryInfoWrapper(new DirectoryInfo(path));
        }
        public void DeleteDirectory(string path)
        {
            // Deletes recursively, so every file and subfolder goes too; DirectoryInfo.Delete
            // throws if the folder does not exist.
            new DirectoryInfoWrapper(new DirectoryInfo(path)).Delete(true);
        }
        public void Copy(string sourceFileName, string destinationFileName)
        {
            // Throws if the destination already exists; CopyOverwrite replaces it instead.
            File.Copy(sourceFileName, destinationFileName);
        }
        public void CopyOverwrite(string sourceFileName, string destinationFileName)
        {
            File.Copy(sourceFileName, destinationFileName, true);
        }
        public List<string> AllFileNamesIn(string tempDbPath)
        {
            // Lists only files directly in the folder, not in subfolders, each prefixed with the
            // given folder path.
            return Directory.EnumerateFiles(tempDbPath).ToList();
        }
        public string FileName(string filePath)
        {
            return Path.GetFileName(filePath);
        }
        /// <summary>
        /// True when either a file or a folder is at the path.
        /// </summary>
        public bool Exists(string path)
        {
            return File.Exists(path) || Directory.Exists(path);
        }
        public void Delete(string filePath)
        {
            File.Delete(filePath);
        }

        #endregion
    }
}
