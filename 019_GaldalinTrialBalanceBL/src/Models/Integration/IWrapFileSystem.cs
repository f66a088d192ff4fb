/*
 * Contract over file and directory work: combining paths, existence checks, text readers and
 * writers, copying with or without overwrite, deleting, listing file names in a folder and taking
 * a file name from a path. CreateDirectory and GetDirectory return IWrapDirectoryInfo, which can
 * delete that directory itself.
 */
using System.Collections.Generic;
using System.IO;

namespace Galdalin.TrialBalance.BL.Models.Integration
{
	public interface IWrapFileSystem
	{
		IWrapDirectoryInfo CreateDirectory(string path);
		string CombinePath(string path1, string path2);
		TextWriter GetTextWriter(string path);
		TextReader GetTextReader(string path);
		bool DirectoryExists(string path);
		IWrapDirectoryInfo GetDirectory(string path);
		bool Exists(string path);
		void Delete(string filePath);
		TextWriter GetTextWriter(string path, bool append);
		void DeleteDirectory(string path);
		void Copy(string sourceFileName, string destinationFileName);
		void CopyOverwrite(string sourceFileName, string destinationFileName);
		List<string> AllFileNamesIn(string tempDbPath);
		string FileName(string filePath);
	}
}
